/*
 * Shows a dialog whose Run button asks the connected logger to perform its ramp test and puts the
 * returned text in a label. Close ends the dialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>The factory ramp test of the connected logger and its result.</summary>
    public class RampTest : Form
    {
        private readonly Label result = new Label { Name = "result", Location = new Point(12, 12), Size = new Size(356, 60) };

        public RampTest()
        {
            Text = "Ramp Test";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 110);
            Button run = new Button { Text = "Run", Name = "run", Location = new Point(212, 78) };
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(293, 78) };
            run.Click += (s, e) => Run();
            close.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { result, run, close });
        }

        private void Run()
        {
            // The main window is fetched through LMViewContainer when Run is clicked rather than
            // passed in, so each run sees the current connection.
            LMView lmView = LMViewContainer.Get();
            // When offline or without a device, the label shows a notice instead of calling the
            // device.
            if (Constants.OFFLINE || lmView.littleMasterMain == null || lmView.littleMasterMain.littleMasterDevice == null)
                result.Text = "No LittleMaster connected.";
            else
                result.Text = lmView.littleMasterMain.littleMasterDevice.RampTest();
        }
    }
}
