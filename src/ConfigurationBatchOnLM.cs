/*
 * Shows a fixed-size dialog with the logger's serial number and the batch settings read from the
 * device. Neither button has a click handler. Each button carries a DialogResult, so a modal
 * ShowDialog closes with OK for Download or Cancel, and the caller acts on the result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// First use of an LMDispo logger: shows the batch it was configured with; OK downloads it.
    /// </summary>
    public class ConfigurationBatchOnLM : Form
    {
        public ConfigurationBatchOnLM(LittleMasterMain littleMasterMain, LittleMasterDevice device)
        {
            // The batch is fetched once, and every line of the label below reads from it.
            BatchConfiguration batch = device.getBatchConfiguration();
            Text = "Configure Batch";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(320, 170);
            // Start and stop come from the device as ticks for DateTime(long). A value outside
            // DateTime's range throws ArgumentOutOfRangeException here.
            Controls.Add(new Label
            {
                Location = new Point(12, 12), Size = new Size(296, 110), Name = "batch",
                Text = "Serial No. : " + device.getSerialNumber()
                    + "\nBatch Name : " + batch.getBatchName()
                    + "\nOperator : " + batch.getOperatorName()
                    + "\nStart : " + new DateTime(batch.getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT)
                    + "\nStop : " + new DateTime(batch.getStopTime()).ToString(Constants.DATE_AND_TIME_FORMAT)
                    + "\nInterval : " + batch.getInterval() + " s"
            });
            Button ok = new Button { Text = "Download", DialogResult = DialogResult.OK, Location = new Point(152, 134) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 134) };
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter presses Download and Esc presses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
