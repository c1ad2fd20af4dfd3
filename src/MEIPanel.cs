/*
 * Builds a panel with one label describing the connected logger: its identity, its battery voltage
 * and low flag, and the batch settings and running state. The device is read once when the panel
 * is constructed, so the text does not follow later changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>The left panel: the connected logger's identity, battery and batch.</summary>
    public class MEIPanel : Panel
    {
        public MEIPanel(SplitContainer sc, LittleMasterDevice device, bool offline)
        {
            Dock = DockStyle.Fill;
            BackColor = Color.LightGoldenrodYellow;
            Label info = new Label { Dock = DockStyle.Fill, Font = new Font("Tahoma", 9), Name = "info", Padding = new Padding(10) };
            // When offline or without a device, the panel shows only a notice and never touches
            // the device.
            if (offline || device == null)
                info.Text = "No LittleMaster connected.";
            else
            {
                BatchConfiguration batch = device.getBatchConfiguration();
                // Start and stop times are taken as DateTime tick counts. The battery shows two
                // decimals, so 3.6 appears as 3.60.
                info.Text = "Product Code : " + device.getProductCode()
                    + "\nSerial No. : " + device.getSerialNumber()
                    + "\nVersion : " + device.getVersion()
                    + "\nBattery : " + device.getCurrentBatteryVoltage().ToString("0.00") + " V" + (device.batteryLow() ? " (Low)" : "")
                    + "\n\nBatch Name : " + batch.getBatchName()
                    + "\nOperator : " + batch.getOperatorName()
                    + "\nStart : " + new DateTime(batch.getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT)
                    + "\nStop : " + new DateTime(batch.getStopTime()).ToString(Constants.DATE_AND_TIME_FORMAT)
                    + "\nInterval : " + batch.getInterval() + " s"
                    + "\nReadings : " + batch.getNumberOfReadings()
                    + "\nState : " + (device.IsBatchRunning ? "Running" : "Not running");
            }
            Controls.Add(info);
        }
    }
}
