/*
 * A borderless, centred window with no taskbar entry. It shows the program name, a subtitle and
 * Application.ProductVersion in an 11-point label that fills it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>The window shown while the program starts.</summary>
    public class Splash : Form
    {
        public Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(360, 120);
            ShowInTaskbar = false;
            Controls.Add(new Label
            {
                Text = "LMView\nLittleMaster data logger software\nVersion " + Application.ProductVersion,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(Font.FontFamily, 11)
            });
        }
    }
}
