/*
 * Gathers operator readings and the logger's error counts, judges each against limits loaded from
 * an XML file, and lists every verdict as a PASS or FAIL line. LoadLimits must succeed before Run
 * does anything. Run then checks that a logger is connected, validates the four battery and
 * current boxes, reads the device's error flags once, and adds one line per check in a fixed
 * order. The calibration boxes are read last, and a fit line is added only when every pair parses.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The factory job card: the acceptance checks of an XML limits file on the operator's battery
    /// and current readings and the connected logger's error counts, and the humidity line fit of
    /// the calibration readings.
    /// </summary>
    public class LMJobCard_New : Form
    {
        private readonly LMView lmView;
        /// <summary>
        /// Indexed by position: 0 and 1 are the battery before and after the switch press, 2 the
        /// battery before insertion, and 3 the current. Run reads them by these indexes.
        /// </summary>
        private readonly TextBox[] batteryAndCurrent = new TextBox[4];
        /// <summary>
        /// Parallel to rhCounts: entry i here holds the temperature, and entry i of rhCounts the
        /// count, taken at the i-th standard humidity.
        /// </summary>
        private readonly TextBox[] temperatures = new TextBox[JobCardConstants.CALIBRATION_DATA_COUNT];
        private readonly TextBox[] rhCounts = new TextBox[JobCardConstants.CALIBRATION_DATA_COUNT];
        private readonly ListBox results = new ListBox { Name = "results", Location = new Point(12, 230), Size = new Size(456, 120) };
        /// <summary>
        /// Stays null until a limits file is chosen, and Run refuses to check while it is null.
        /// </summary>
        private AcceptanceFile acceptance;

        public LMJobCard_New(LMView lmView)
        {
            this.lmView = lmView;
            Text = "Job Card";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(480, 400);
            string[] labels = { "Battery before switch pressed (V)", "Battery after switch pressed (V)", "Battery before inserting in LM (V)", "Current of LM" };
            for (int i = 0; i < labels.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + 28 * i), AutoSize = true });
                // Boxes sit 28 pixels apart and 3 pixels above their labels, so row i's text lines
                // up with its box.
                batteryAndCurrent[i] = new TextBox { Name = "value" + i, Location = new Point(240, 12 + 28 * i), Width = 80 };
                Controls.Add(batteryAndCurrent[i]);
            }
            for (int i = 0; i < JobCardConstants.CALIBRATION_DATA_COUNT; i++)
            {
                Controls.Add(new Label { Text = JobCardConstants.STANDAR_HUMIDITY_Y[i] + " %RH : temperature, RH count", Location = new Point(12, 130 + 28 * i), AutoSize = true });
                temperatures[i] = new TextBox { Name = "temperature" + i, Location = new Point(240, 127 + 28 * i), Width = 80 };
                rhCounts[i] = new TextBox { Name = "rhCount" + i, Location = new Point(330, 127 + 28 * i), Width = 80 };
                Controls.Add(temperatures[i]);
                Controls.Add(rhCounts[i]);
            }
            Button limits = new Button { Text = "Load Limits...", Name = "limits", Location = new Point(12, 360), Width = 110 };
            Button run = new Button { Text = "Run Checks", Name = "run", Location = new Point(300, 360), Width = 80 };
            Button close = new Button { Text = "Close", Location = new Point(388, 360), Width = 80 };
            limits.Click += (s, e) => LoadLimits();
            run.Click += (s, e) => Run();
            close.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { results, limits, run, close });
        }

        private void LoadLimits()
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = "XML files (*.xml)|*.xml", Title = "Acceptance Limits" };
            // Cancelling the dialog keeps any limits loaded before.
            if (dialog.ShowDialog() == DialogResult.OK)
                acceptance = new AcceptanceFile(File.ReadAllText(dialog.FileName));
        }

        private void Run()
        {
            // Each run starts from an empty list, so verdicts from earlier runs do not pile up.
            results.Items.Clear();
            if (acceptance == null || Constants.OFFLINE || lmView.littleMasterMain == null || lmView.littleMasterMain.littleMasterDevice == null)
            {
                MyMessageBox.ShowBox("Load the acceptance limits and connect a LittleMaster first.", "Job Card", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return;
            }
            // All four boxes are checked before any is parsed, so one bad entry stops the run with
            // no verdict shown.
            foreach (TextBox box in batteryAndCurrent)
                if (!Constants.IsNumeric(box.Text))
                {
                    MyMessageBox.ShowBox("Battery voltages and current must be numeric.", "Job Card", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return;
                }
            double before = double.Parse(batteryAndCurrent[0].Text), after = double.Parse(batteryAndCurrent[1].Text);
            // The array is split into four 16-bit counts at byte offsets 0, 2, 4 and 6, each in
            // the machine's byte order, so it must hold at least eight bytes.
            byte[] errors = lmView.littleMasterMain.littleMasterDevice.getErrorFlags();
            Result("Battery before switch pressed", acceptance.isValid_BVBeforeSwitchPressed(before));
            Result("Battery after switch pressed", acceptance.isValid_BVAfterSwitchPressed(after));
            Result("Battery drop on switch press", acceptance.isValid_BVDiffAfterBeforeSwitchPressed(before, after));
            Result("Battery before inserting in LM", acceptance.isValid_BVBeforeInsertInLM(double.Parse(batteryAndCurrent[2].Text)));
            Result("Current of LM", acceptance.isValid_CurrentOfLM(double.Parse(batteryAndCurrent[3].Text)));
            // The counts reach the limits as their decimal text.
            Result("Temperature errors", acceptance.isValid_NoOfErrorInTemperatureMeasurement(BitConverter.ToInt16(errors, 0).ToString()));
            Result("RH errors", acceptance.isValid_NoOfErrorInRHMeasurement(BitConverter.ToInt16(errors, 2).ToString()));
            Result("LRC errors", acceptance.isValid_NoOfErrorInLRC(BitConverter.ToInt16(errors, 4).ToString()));
            Result("Battery errors", acceptance.isValid_NoOfErrorInBattery(BitConverter.ToInt16(errors, 6).ToString()));

            double[] t = new double[temperatures.Length], counts = new double[rhCounts.Length];
            // If any temperature or count does not parse, the run ends here without a fit line,
            // leaving the nine verdicts already listed.
            for (int i = 0; i < t.Length; i++)
                if (!double.TryParse(temperatures[i].Text, out t[i]) || !double.TryParse(rhCounts[i].Text, out counts[i]))
                    return;
            Calibration calibration = new Calibration(t, counts);
            results.Items.Add("RH fit : slope " + calibration.slope_m + ", intercept " + calibration.intercept_c);
        }

        private void Result(string check, bool passed)
        {
            results.Items.Add(check + " : " + (passed ? "PASS" : "FAIL"));
        }
    }
}
