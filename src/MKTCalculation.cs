/*
 * Asks for an activation energy, defaulting to 83.144. On Calculate it passes the number to the
 * main window's showMKTdata and closes as OK; Cancel closes without recalculating.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>Asks the activation energy and recalculates the MKT row of the min/max grid.</summary>
    public class MKTCalculation : Form
    {
        private readonly TextBox activationEnergy = new TextBox { Text = "83.144", Location = new Point(160, 12), Width = 100, Name = "activationEnergy" };

        public MKTCalculation(LMView lmView)
        {
            Text = "Mean Kinetic Temperature Calculation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(280, 80);
            Button ok = new Button { Text = "Calculate", Location = new Point(104, 46), Name = "ok" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(185, 46) };
            ok.Click += (s, e) =>
            {
                // A non-numeric entry only shows an error and leaves the dialog open for
                // correction.
                if (!Constants.IsNumeric(activationEnergy.Text))
                {
                    MyMessageBox.ShowBox("Activation Energy value must be numeric.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return;
                }
                lmView.showMKTdata(double.Parse(activationEnergy.Text));
                // Setting DialogResult closes the modal dialog. It comes after showMKTdata, so the
                // grid is updated first.
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { new Label { Text = "Activation Energy (kJ/mol)", Location = new Point(12, 15), AutoSize = true }, activationEnergy, ok, cancel });
            // Enter clicks Calculate and Escape clicks Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
