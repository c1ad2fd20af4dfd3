/*
 * Builds a fixed-size dialog from a text, a caption, an icon and a choice of buttons, then sizes
 * it around them. The constructor places the text and an empty button row. ShowBox adds the icon
 * and buttons, lays out and waits modally, then returns the pressed button's DialogResult.
 * ShowMessage lays out with no icon or buttons and returns the open, modeless window. LayOut must
 * run after all buttons are added, because it measures them.
 */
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
            messageLabel.Text = text;
            messageLabel.Location = new Point(60, 20);
            // The text wraps at 420 pixels, and the label takes exactly the measured size.
            messageLabel.Size = TextRenderer.MeasureText(text, Font, new Size(420, 0), TextFormatFlags.WordBreak);
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            // 47 is the bottom of the 32-pixel icon placed at 15, so the buttons start 15 pixels
            // below whichever is lower, the text or the icon.
            buttonPanel.Location = new Point(0, System.Math.Max(messageLabel.Bottom, 47) + 15);
            Controls.Add(messageLabel);
            Controls.Add(buttonPanel);
        }

        /// <summary>Sizes the box from its text and buttons; the buttons sit in a row below the text.</summary>
        private void LayOut()
        {
            int width = 0, height = 0;
            foreach (Control button in buttonPanel.Controls)
            {
                // Widths add up because the buttons form one row, and the height is that of the
                // tallest button. One default 75 by 23 OK button with 3-pixel margins gives a
                // width of 81 and a height of 29.
                width += button.Width + button.Margin.Horizontal;
                height = System.Math.Max(height, button.Height + button.Margin.Vertical);
            }
            buttonPanel.Size = new Size(System.Math.Max(messageLabel.Right + 20, width + 20), height);
            // With no buttons, as in ShowMessage, no bottom gap is added.
            ClientSize = new Size(buttonPanel.Width, buttonPanel.Bottom + (height > 0 ? 10 : 0));
        }

        /// <summary>The text shown in the box.</summary>
        public string Message { get { return messageLabel.Text; } }

        public static DialogResult ShowBox(string text, string caption, MyMessageButtons buttons, MyMessageIcon icon)
        {
            // The using block disposes the box once ShowDialog returns.
            using (MyMessageBox box = new MyMessageBox(text, caption))
            {
                box.Controls.Add(new PictureBox { Image = IconOf(icon).ToBitmap(), Location = new Point(15, 15), Size = new Size(32, 32) });
                // The panel flows right to left, so the first button added ends up rightmost,
                // which puts Cancel on the right.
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
                        // The double ampersand displays as a single one. Callers tell Stop &
                        // Download by Retry and Stop by Abort.
                        box.AddButton("Stop && Download", DialogResult.Retry);
                        box.AddButton("Stop", DialogResult.Abort);
                        break;
                }
                box.LayOut();
                return box.ShowDialog();
            }
        }

        /// <summary>Shows a box with no buttons and returns it; the caller closes it.</summary>
        public static MyMessageBox ShowMessage(string text, string caption)
        {
            MyMessageBox box = new MyMessageBox(text, caption);
            box.LayOut();
            box.Show();
            // Refresh paints the box at once, so it appears while the caller goes on working on
            // the same thread.
            box.Refresh();
            return box;
        }

        private void AddButton(string text, DialogResult result)
        {
            Button button = new Button { Text = text, DialogResult = result };
            button.Width = System.Math.Max(75, TextRenderer.MeasureText(text.Replace("&&", "&"), button.Font).Width + 20);
            buttonPanel.Controls.Add(button);
            // Escape maps to a Cancel button. Enter maps to the last button added, which is the
            // leftmost one, such as OK, Yes or Stop.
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
                // Information and any other value fall back to the information icon.
                default: return SystemIcons.Information;
            }
        }
    }
}
