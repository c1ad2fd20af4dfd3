using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>The download progress window: a message and a bar from 0 to 100 %.</summary>
    public class progressBar : Form
    {
        /// <summary>A progress bar whose Position is its value in percent, shown as its text too.</summary>
        public class PercentBar : ProgressBar
        {
            public int Position { get { return Value; } set { Value = value; } }
        }

        public Label progressLabel = new Label { Location = new Point(12, 12), AutoSize = true };
        public PercentBar downloadProgressBar = new PercentBar { Location = new Point(12, 40), Size = new Size(336, 24), Minimum = 0, Maximum = 100 };

        public progressBar(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 76);
            Controls.Add(progressLabel);
            Controls.Add(downloadProgressBar);
        }
    }
}
