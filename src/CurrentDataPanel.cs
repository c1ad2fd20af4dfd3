/*
 * Builds a top-down panel of large value labels into the right half of a SplitContainer and
 * refreshes them from readings pushed in by the caller, moving onto the UI thread when needed.
 * setUnit picks °C or °F from the batch and must run before readings arrive for the conversion to
 * apply; without a batch the unit stays Celsius. When setSave is on and CSVFile is set, each
 * reading is also appended as a CSV line.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The live values of the connected logger in the right panel: temperature, humidity where the
    /// logger has it, and battery; each update may also be saved as a CSV line.
    /// </summary>
    public class CurrentDataPanel
    {
        protected readonly LittleMasterDevice device;
        private readonly BatchConfiguration batchConfiguration;
        /// <summary>
        /// These labels are built by the static Value because field initializers may not use
        /// instance members.
        /// </summary>
        protected readonly Label temperature = Value("temperature");
        protected readonly Label humidity = Value("humidity");
        protected readonly Label battery = Value("battery");
        private string unit = "C";

        public bool setSave { get; set; }
        public StreamWriter CSVFile { get; set; }

        public CurrentDataPanel(LittleMasterDevice device, BatchConfiguration batchConfiguration)
        {
            this.device = device;
            this.batchConfiguration = batchConfiguration;
        }

        private static Label Value(string name)
        {
            return new Label { Name = name, AutoSize = true, Font = new Font("Tahoma", 24, FontStyle.Bold), ForeColor = Color.DarkSlateBlue, Margin = new Padding(20) };
        }

        public SplitContainer getCurrentDataPanel(SplitContainer sc)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, BackColor = Color.LightGoldenrodYellow, Name = "currentData" };
            panel.Controls.Add(new Label { Text = "Current Data", AutoSize = true, Font = new Font("Tahoma", 12, FontStyle.Bold) });
            panel.Controls.Add(temperature);
            // The humidity label is placed only when the device supports humidity, but it is still
            // updated with each reading.
            if (device.SupportsHumidity())
                panel.Controls.Add(humidity);
            panel.Controls.Add(battery);
            sc.Panel2.Controls.Add(panel);
            return sc;
        }

        /// <summary>Shows values[0] temperature (C), values[1] humidity, values[2] battery; callable from any thread.</summary>
        public virtual void setCurrentValues(double[] values)
        {
            Show(() =>
            {
                // values[0] arrives in Celsius; for example 25 becomes 25 × 1.8 + 32 = 77.00 °F.
                double t = unit == "F" ? values[0] * 1.8 + 32 : values[0];
                temperature.Text = "Temperature : " + t.ToString("0.00") + " °" + unit;
                humidity.Text = "Humidity : " + values[1].ToString("0.00") + " %RH";
                battery.Text = "Battery : " + values[2].ToString("0.00") + " V";
            });
            // The CSV line holds the time, the raw Celsius temperature and the humidity, without
            // the shown unit or the battery.
            if (setSave && CSVFile != null)
                CSVFile.WriteLine(DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT) + "," + values[0] + "," + values[1]);
        }

        /// <summary>Takes the temperature unit of the logger's batch.</summary>
        public void setUnit()
        {
            unit = batchConfiguration != null && batchConfiguration.getUnit() == Constants.UNIT_FAHRENHEIT ? "F" : "C";
        }

        protected void Show(Action update)
        {
            // Invoke is used only when the label's handle exists and the caller is off the UI
            // thread; before the handle exists the update runs directly on the calling thread.
            if (temperature.IsHandleCreated && temperature.InvokeRequired)
                temperature.Invoke(update);
            else
                update();
        }
    }
}
