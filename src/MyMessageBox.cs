using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The program's message box: ShowBox waits for an answer, ShowMessage stays open until the
    /// caller closes it.
    /// </summary>
    public class MyMessageBox : Form
    {
        public enum MyMessageButtons { OK, OKCancel, YesNo, YesNoCancel, StopBatch }
        public enum MyMessageIcon { Error, Information, Question, Warning }

        private readonly Label messageLabel = new Label();
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();

        private MyMessageBox(string text, string caption)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            messageLabel.Text = text;
            messageLabel.AutoSize = true;
            messageLabel.MaximumSize = new Size(420, 0);
            messageLabel.Location = new Point(60, 20);
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.AutoSize = true;
            buttonPanel.Dock = DockStyle.Bottom;
            Controls.Add(messageLabel);
            Controls.Add(buttonPanel);
        }

        /// <summary>The text shown in the box.</summary>
        public string Message { get { return messageLabel.Text; } }

        public static DialogResult ShowBox(string text, string caption, MyMessageButtons buttons, MyMessageIcon icon)
        {
            using (MyMessageBox box = new MyMessageBox(text, caption))
            {
                box.Controls.Add(new PictureBox { Image = IconOf(icon).ToBitmap(), Location = new Point(15, 15), Size = new Size(32, 32) });
                switch (buttons)
                {
                    case MyMessageButtons.OK:
                        box.AddButton("OK", DialogResult.OK);
                        break;
                    case MyMessageButtons.OKCancel:
                        box.AddButton("Cancel", DialogResult.Cancel);
                        box.AddButton("OK", DialogResult.OK);
                        break;
                    case MyMessageButtons.YesNo:
                        box.AddButton("No", DialogResult.No);
                        box.AddButton("Yes", DialogResult.Yes);
                        break;
                    case MyMessageButtons.YesNoCancel:
                        box.AddButton("Cancel", DialogResult.Cancel);
                        box.AddButton("No", DialogResult.No);
                        box.AddButton("Yes", DialogResult.Yes);
                        break;
                    case MyMessageButtons.StopBatch:
                        box.AddButton("Cancel", DialogResult.Cancel);
                        box.AddButton("Stop && Download", DialogResult.Retry);
                        box.AddButton("Stop", DialogResult.Abort);
                        break;
                }
                return box.ShowDialog();
            }
        }

        /// <summary>Shows a box with no buttons and returns it; the caller closes it.</summary>
        public static MyMessageBox ShowMessage(string text, string caption)
        {
            MyMessageBox box = new MyMessageBox(text, caption);
            box.Show();
            box.Refresh();
            return box;
        }

        private void AddButton(string text, DialogResult result)
        {
            Button button = new Button { Text = text, DialogResult = result, AutoSize = true };
            buttonPanel.Controls.Add(button);
            if (result == DialogResult.Cancel)
                CancelButton = button;
            AcceptButton = button;
        }

        private static Icon IconOf(MyMessageIcon icon)
        {
            switch (icon)
            {
                case MyMessageIcon.Error: return SystemIcons.Error;
                case MyMessageIcon.Warning: return SystemIcons.Warning;
                case MyMessageIcon.Question: return SystemIcons.Question;
                default: return SystemIcons.Information;
            }
        }
    }
}
