/*
 * Gates the logger's calibration controls behind the admin password. Pressing OK or Enter runs
 * CheckPassword, which compares the typed text with UpdatePassword.Stored(). On a match it reveals
 * the calibration panel and fills it through ShowCurrent. From the panel, Write sends a new scale
 * and offset for the chosen parameter and Restore Defaults resets the logger; both then redisplay
 * the values read back from the device. Factory Calibration only shows the factory bytes in a
 * message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Calibrate LM: asks the admin password, then shows the logger's scale and offset, writes new
    /// ones for temperature or humidity, restores the defaults and shows the factory calibration.
    /// </summary>
    public class CalibrationPassword : Form
    {
        private readonly LittleMasterDevice device;
        private readonly TextBox password = new TextBox { Name = "password", Location = new Point(100, 12), Width = 150, UseSystemPasswordChar = true };
        /// <summary>
        /// Holds every calibration control. It stays hidden until CheckPassword accepts the
        /// password, and nothing in this class hides it again.
        /// </summary>
        private readonly Panel calibration = new Panel { Location = new Point(0, 44), Size = new Size(380, 190), Visible = false };
        private readonly Label current = new Label { Name = "current", Location = new Point(12, 6), Size = new Size(356, 36) };
        /// <summary>
        /// DropDownList allows only the listed items, so SelectedIndex 0 means Temperature and 1
        /// means Humidity; that index is what Write passes to the device.
        /// </summary>
        private readonly ComboBox parameter = new ComboBox { Name = "parameter", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 46), Width = 150 };
        private readonly TextBox scale = new TextBox { Name = "scale", Location = new Point(100, 74), Width = 80, Text = "1" };
        private readonly TextBox offset = new TextBox { Name = "offset", Location = new Point(100, 102), Width = 80, Text = "0" };

        public CalibrationPassword(LittleMasterDevice device)
        {
            this.device = device;
            Text = "Calibrate LM";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 240);
            Button ok = new Button { Text = "OK", Name = "ok", Location = new Point(270, 10) };
            ok.Click += (s, e) => CheckPassword();
            Controls.AddRange(new Control[] { new Label { Text = "Password", Location = new Point(12, 15), AutoSize = true }, password, ok, calibration });
            // Makes Enter in the password box act as OK.
            AcceptButton = ok;

            parameter.Items.AddRange(new object[] { "Temperature", "Humidity" });
            // Starts with Temperature selected, so Write always has a parameter index to send.
            parameter.SelectedIndex = 0;
            Button write = new Button { Text = "Write", Name = "write", Location = new Point(12, 140) };
            Button restore = new Button { Text = "Restore Defaults", Name = "restore", Location = new Point(100, 140), Width = 120 };
            Button factory = new Button { Text = "Factory Calibration", Name = "factory", Location = new Point(230, 140), Width = 130 };
            write.Click += (s, e) => Write();
            // Redisplays after restoring so the label shows the values the logger now reports.
            restore.Click += (s, e) => { device.restoreDefaultSettings(); ShowCurrent(); };
            // BitConverter.ToString prints the bytes as hyphen-separated hex pairs, e.g. 0A-1F.
            factory.Click += (s, e) => MyMessageBox.ShowBox("Factory calibration : " + BitConverter.ToString(device.readFactoryCalibration()), "Calibrate LM",
                MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            calibration.Controls.AddRange(new Control[] { current, new Label { Text = "Parameter", Location = new Point(12, 49), AutoSize = true }, parameter,
                new Label { Text = "Scale", Location = new Point(12, 77), AutoSize = true }, scale,
                new Label { Text = "Offset", Location = new Point(12, 105), AutoSize = true }, offset, write, restore, factory });
        }

        private void CheckPassword()
        {
            // A missing stored password (null) rejects every entry, including an empty one.
            string stored = UpdatePassword.Stored();
            if (stored == null || password.Text != stored)
            {
                MyMessageBox.ShowBox("Invalid password.", "Calibrate LM", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            // Locking the box after success leaves the panel open for the rest of the form's life.
            password.Enabled = false;
            calibration.Visible = true;
            ShowCurrent();
        }

        /// <summary>The logger keeps offsets x100 and scales x1000.</summary>
        private void ShowCurrent()
        {
            double[] values = device.getScaleAndOffset();
            // Array order is temperature offset, temperature scale, humidity offset, humidity
            // scale. For example, raw {250, 1000, -50, 998} shows temperature scale 1, offset 2.5
            // and humidity scale 0.998, offset -0.5.
            current.Text = string.Format("Temperature : scale {0}, offset {1}\nHumidity : scale {2}, offset {3}", values[1] / 1000, values[0] / 100, values[3] / 1000, values[2] / 100);
        }

        private void Write()
        {
            // Both fields must pass before anything is sent, so a bad offset also blocks a good
            // scale.
            if (!Constants.IsNumeric(scale.Text) || !Constants.IsNumeric(offset.Text))
            {
                MyMessageBox.ShowBox("Scale and offset must be numeric.", "Calibrate LM", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            // The device's current four values are read again and passed along with the new pair;
            // ShowCurrent then reads back what the logger holds.
            device.setScaleAndOffset(parameter.SelectedIndex, double.Parse(scale.Text), double.Parse(offset.Text), device.getScaleAndOffset());
            ShowCurrent();
        }
    }
}
