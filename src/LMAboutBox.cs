/*
 * Shows a fixed dialog with the program name and Application.ProductVersion. The OK button's
 * DialogResult closes it when shown modally, and Enter presses OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>The program's name and version.</summary>
    public class LMAboutBox : Form
    {
        public LMAboutBox()
        {
            Text = "About LittleMaster";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(300, 110);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(210, 76) };
            Controls.AddRange(new Control[] { new Label { Text = "LMView\nLittleMaster data logger software\nVersion " + Application.ProductVersion, Location = new Point(12, 12), Size = new Size(276, 56), Name = "about" }, ok });
            AcceptButton = ok;
        }
    }
}
