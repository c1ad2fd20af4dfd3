/*
 * Shows a modal one-line text prompt and returns both the button pressed and the text. The text is
 * read after ShowDialog returns but inside the using block, before the form is disposed. It is
 * returned even on Cancel, so callers must check ReturnCode.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    public class InputBoxResult
    {
        public DialogResult ReturnCode { get; set; }
        public string Text { get; set; }
    }

    /// <summary>Asks for one line of text.</summary>
    public static class InputBox
    {
        public static InputBoxResult Show(string prompt, string title, string defaultText)
        {
            using (Form form = new Form())
            {
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ClientSize = new Size(360, 100);
                TextBox textBox = new TextBox { Text = defaultText, Location = new Point(12, 36), Width = 336, Name = "textBox" };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 66) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 66) };
                form.Controls.AddRange(new Control[] { new Label { Text = prompt, Location = new Point(12, 12), AutoSize = true }, textBox, ok, cancel });
                // The box starts with defaultText. Enter presses OK and Esc presses Cancel.
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                InputBoxResult result = new InputBoxResult();
                result.ReturnCode = form.ShowDialog();
                result.Text = textBox.Text;
                return result;
            }
        }
    }
}
