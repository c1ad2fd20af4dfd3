/*
 * Loads the logger's current alarm settings into a grid of rows: four for temperature and, when
 * the device supports humidity, four more. On Next it validates every set point, writes both lists
 * to the device and opens the batch set-up dialog. Rows keep their order in a shared list,
 * temperature first, and Next and SetMinMax index that list directly. The device is read in the
 * constructor, so it must be connected beforehand.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The alarms of an LM or LMPro logger: four temperature alarms, and four humidity alarms for a
    /// temperature and humidity logger, each with type, event, set point and delay. They are checked
    /// against the logger's ranges, written to it, and the batch set-up follows.
    /// </summary>
    public class SetupAlarmOnLM : Form
    {
        private readonly LMView lmView;
        private readonly bool multipleDevices;
        private readonly LittleMasterDevice device;
        /// <summary>
        /// Each entry holds the type, event, set point, hours and minutes controls in that order.
        /// Entries 0 to 3 are temperature and 4 to 7 are humidity.
        /// </summary>
        private readonly List<Control[]> rows = new List<Control[]>();

        public SetupAlarmOnLM(LMView lmView, bool multipleDevices, bool minMaxButton)
        {
            this.lmView = lmView;
            this.multipleDevices = multipleDevices;
            // lmView.littleMasterMain and its device must both be set, or construction fails here.
            device = lmView.littleMasterMain.littleMasterDevice;
            BatchConfiguration config = device.getBatchConfiguration();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            Size = new Size(767, 330);

            string[] headers = { "Alarm", "Type", "Event", "Set Point", "Delay (h)", "Delay (min)" };
            for (int i = 0; i < headers.Length; i++)
                Controls.Add(new Label { Text = headers[i], Location = new Point(12 + 120 * i, 10), AutoSize = true });
            AddRows(config.getlstTempAlarmConfig(), "A", "(C)", 0);
            if (device.SupportsHumidity())
                AddRows(config.getlstRHAlarmConfig(), "A", "(%RH)", 4);

            Button next = new Button { Text = "Next", Name = "next", Location = new Point(560, 260) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(650, 260) };
            next.Click += (s, e) => Next();
            Controls.Add(next);
            Controls.Add(cancel);
            CancelButton = cancel;
            if (minMaxButton)
            {
                Button minMax = new Button { Text = "Min/Max", Name = "minMax", Location = new Point(12, 260) };
                minMax.Click += (s, e) => SetMinMax();
                Controls.Add(minMax);
            }
        }

        private void AddRows(List<AlarmConfiguration> alarms, string prefix, string unit, int first)
        {
            // Each group always gets four rows; a logger with fewer alarms gets default-built
            // configurations for the missing ones.
            for (int i = 0; i < 4; i++)
            {
                // Rows are 26 pixels apart, counted across both groups: the first humidity row,
                // with first = 4, sits at 35 + 104 = 139.
                int y = 35 + 26 * (first + i);
                AlarmConfiguration alarm = i < alarms.Count ? alarms[i] : new AlarmConfiguration();
                ComboBox type = new ComboBox { Name = "type" + (first + i), DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(132, y), Width = 100 };
                type.Items.AddRange(new object[] { "High", "Low" });
                // Alarm type 1 selects Low and any other value selects High. Likewise, event type
                // 1 selects Cumulative and anything else selects Single.
                type.SelectedIndex = alarm.getAlarmType() == 1 ? 1 : 0;
                ComboBox alarmEvent = new ComboBox { Name = "event" + (first + i), DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(252, y), Width = 100 };
                alarmEvent.Items.AddRange(new object[] { "Single", "Cumulative" });
                alarmEvent.SelectedIndex = alarm.getEventType() == 1 ? 1 : 0;
                TextBox setPoint = new TextBox { Name = "setPoint" + (first + i), Text = alarm.getSetPoint().ToString(), Location = new Point(372, y), Width = 100 };
                // A delay above the box's maximum, 99 hours or 59 minutes, is shown as 0, since
                // NumericUpDown rejects a value above Maximum.
                NumericUpDown hours = new NumericUpDown { Name = "delayH" + (first + i), Maximum = 99, Value = alarm.getAlarmDelayHR() > 99 ? 0 : alarm.getAlarmDelayHR(), Location = new Point(492, y), Width = 60 };
                NumericUpDown minutes = new NumericUpDown { Name = "delayM" + (first + i), Maximum = 59, Value = alarm.getAlarmDelayMN() > 59 ? 0 : alarm.getAlarmDelayMN(), Location = new Point(612, y), Width = 60 };
                Controls.Add(new Label { Text = prefix + (first + i + 1) + " " + unit, Location = new Point(12, y + 3), AutoSize = true });
                Controls.AddRange(new Control[] { type, alarmEvent, setPoint, hours, minutes });
                rows.Add(new Control[] { type, alarmEvent, setPoint, hours, minutes });
            }
        }

        /// <summary>Alarm 1 at the logger's highest temperature, alarm 2 at its lowest.</summary>
        private void SetMinMax()
        {
            ((ComboBox)rows[0][0]).SelectedIndex = 0;
            // Only the form changes here; the device is written only when Next succeeds.
            rows[0][2].Text = Constants.TEMPERATURE_HIGH_RANGE.ToString();
            ((ComboBox)rows[1][0]).SelectedIndex = 1;
            rows[1][2].Text = Constants.TEMPERATURE_LOW_RANGE.ToString();
        }

        private void Next()
        {
            List<AlarmConfiguration> temperature = new List<AlarmConfiguration>(), humidity = new List<AlarmConfiguration>();
            // Rows are checked in order, and the first invalid set point stops everything, so the
            // device is written only when all rows pass.
            for (int i = 0; i < rows.Count; i++)
            {
                // From index 4 on, rows are humidity and are checked against the humidity range
                // instead of the temperature range.
                bool isHumidity = i >= 4;
                double low = isHumidity ? Constants.RH_LOW_RANGE : Constants.TEMPERATURE_LOW_RANGE;
                double high = isHumidity ? Constants.RH_HIGH_RANGE : Constants.TEMPERATURE_HIGH_RANGE;
                string text = rows[i][2].Text;
                if (!Constants.IsNumeric(text))
                {
                    // The alarm number in messages is the row's place overall, so humidity alarms
                    // are named 5 to 8.
                    MyMessageBox.ShowBox("Alarm " + (i + 1) + " Set Point must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return;
                }
                double setPoint = double.Parse(text);
                // Both bounds are inclusive: a set point equal to low or high is accepted.
                if (setPoint < low || setPoint > high)
                {
                    MyMessageBox.ShowBox("Alarm " + (i + 1) + " Set Point must be between " + low + " and " + high + ".", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return;
                }
                AlarmConfiguration alarm = new AlarmConfiguration();
                // Numbering restarts per group: row index 4 becomes humidity alarm 4 % 4 + 1 = 1.
                alarm.setAlarmNo(i % 4 + 1);
                // The combo index is stored directly: 0 for High or Single and 1 for Low or
                // Cumulative, matching how the values were loaded.
                alarm.setAlarmType(((ComboBox)rows[i][0]).SelectedIndex);
                alarm.setEventType(((ComboBox)rows[i][1]).SelectedIndex);
                alarm.setSetPoint(setPoint);
                alarm.setAlarmDelayHR((int)((NumericUpDown)rows[i][3]).Value);
                alarm.setAlarmDelayMN((int)((NumericUpDown)rows[i][4]).Value);
                (isHumidity ? humidity : temperature).Add(alarm);
            }
            device.setUpAlarmConfiguration(temperature, humidity);
            SetupBatchOnLM setupBatchOnLM = new SetupBatchOnLM(lmView, multipleDevices);
            setupBatchOnLM.StartPosition = FormStartPosition.CenterScreen;
            setupBatchOnLM.Text = "Setup Batch";
            // The batch dialog opens modally over the main window. Once it returns, this dialog
            // closes as OK, whatever the batch dialog's result.
            setupBatchOnLM.ShowDialog(lmView);
            DialogResult = DialogResult.OK;
        }
    }
}
