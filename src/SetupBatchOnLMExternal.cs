/*
 * Loads a connected device's batch configuration into editable fields, checks the operator's
 * changes and writes them back to the device. Load fills the controls from batchConfig and the
 * device, starts a one-second timer that advances a local copy of the clock, and leaves the fields
 * locked until Edit unlocks them according to where the device clock sits relative to the batch
 * start and stop. Configure Batch validates, copies the fields into batchConfig and sends it. In
 * multiple-device mode it then prompts for the next device and swaps littleMasterMain,
 * littleMasterDevice and batchConfig to that device. The interval spinners, the date popup and
 * calculateNumberOfReadings all read and write batchConfig as the working copy, so the interval
 * and start time must be stored there before reading counts are computed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LMView
{
    public partial class SetupBatchOnLMExternal : Form
    {
        /// <summary>
        /// Owning view; the source of littleMasterMain, and the target for the fallback display,
        /// going offline and downloading.
        /// </summary>
        private LMView lmDisp;
        /// <summary>
        /// Replaced by a new instance for each further device in multiple-device mode.
        /// </summary>
        private LittleMasterMain littleMasterMain= null;
        /// <summary>
        /// Taken from littleMasterMain and re-read whenever that instance is replaced.
        /// </summary>
        private LittleMasterDevice littleMasterDevice= null;
        /// <summary>
        /// Working copy of the batch settings; start, stop and interval are written here while the
        /// user edits, before Configure sends it to the device.
        /// </summary>
        private BatchConfiguration batchConfig;
        /// <summary>
        /// Minimum store interval in seconds, raised to 3 on load for supported-sensor codes 'B'
        /// and 'H'; used in both the interval checks and their messages.
        /// </summary>
        private int iMinBatchIntervalInSecound = 1;
        /// <summary>
        /// This and the two buttons below are rebuilt on every callSelectDateTime call and live on
        /// the popup form.
        /// </summary>
        private DateTimePicker dateTimePicker;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Date chosen in the popup, or prefilled by the start and stop buttons; read by the
        /// ValueChanged helpers after OK.
        /// </summary>
        private DateTime selectedDateTime;
        /// <summary>
        /// Local clock behind the Current box; advanced one second per timer tick and compared with
        /// the start time during validation.
        /// </summary>
        private DateTime currentDateTime;
        /// <summary>
        /// Tag "CurrentTime", "StartTime" or "StopTime" that tells form_Load and btnOK_Click which
        /// box the popup edits; it is null until a date button is clicked.
        /// </summary>
        private String dateUpdate = null;
        private Form form;
        /// <summary>
        /// Sensor code and maximum reading count of the last accepted device;
        /// validateDeviceForMultipleBatch requires the next device to match both.
        /// </summary>
        private char cPrevDeviceSencerType;
        private int iPrevDeviceMaxNoOfReadings;
        private bool bIsMultipleDeviceSetup;
        /// <summary>
        /// True after load; cleared after the first successful multi-device configuration, so later
        /// devices skip full validation and only get a name-length check.
        /// </summary>
        private bool bIsValidationRequired;
        /// <summary>
        /// Set only when the device accepted the configuration; it gates the move to the next
        /// device.
        /// </summary>
        private bool bBatchConfigured;

        /// <summary>
        /// The device must already be connected, because the main object, the device and its batch
        /// configuration are fetched here; the controls are filled later in Load.
        /// </summary>
        public SetupBatchOnLMExternal(LMView lmdisp, bool bMultipleSetup)
        {
            InitializeComponent();            
            lmDisp = lmdisp;
            littleMasterMain = lmdisp.littleMasterMain;
            littleMasterDevice = littleMasterMain.littleMasterDevice;
            batchConfig = littleMasterDevice.getBatchConfiguration();
            bIsMultipleDeviceSetup = bMultipleSetup;
        }

        /// <summary>
        /// Fills every control from batchConfig and the device, then locks the form; fields are
        /// unlocked only through Edit.
        /// </summary>
        private void SetupBatchOnLM_Load(object sender, EventArgs e)
        {
            try
            {
                // To populate Sensor types from the sensor type enum
                String[] enumSensorTypeNames = System.Enum.GetNames(typeof(enumSensorType)).ToArray();
                // Names are added in enum declaration order, so a combo index maps directly to an
                // enum value in the casts at 745 and in singleDeviceBatchConfig.
                cmbSensorType.Items.AddRange(enumSensorTypeNames);

                txtBoxNumOfReadings.Enabled = false;
                txtBoxNumOfReadings.BackColor = Color.White;
                // The WinForms timer ticks on the UI thread every 1000 ms and calls
                // currentTimeUpdate; it is not stored in a field.
                Timer t = new Timer();
                t.Enabled = true;
                t.Interval = 1000;
                t.Tick += new EventHandler(currentTimeUpdate);

                txtBoxID.Text = batchConfig.getOperatorName();
                txtBoxBatchName.Text = batchConfig.getBatchName();
                // The box first shows the device clock, but the ticking copy starts at 759 from
                // the configuration's current time, so the first tick replaces this text.
                txtBoxCurrentTime.Text = littleMasterDevice.getDeviceRTC().ToString("dd-MMM-yyyy HH:mm:ss");
                txtBoxStartTime.Text = new DateTime(batchConfig.getStartTime()).ToString("dd-MMM-yyyy HH:mm:ss");
                txtBoxStopTime.Text = new DateTime(batchConfig.getStopTime()).ToString("dd-MMM-yyyy HH:mm:ss");
                // 'C' selects index 0 ("Deg C"); any other unit selects "Deg F".
                cmbTempUnit.SelectedIndex = (batchConfig.getUnit() == 'C') ? 0 : 1;
                rbPermenantOn.Checked = (batchConfig.getDisplayPermenantOn() == true) ? true : false;
                // Interval seconds become milliseconds for TimeSpan; for example 3725 s gives
                // 3,725,000 ms, which splits into 1 h, 2 m and 5 s. Hours is the 0–23 component,
                // so whole days are not shown.
                Int64 ticks = batchConfig.getInterval() * 1000L;
                // The spinners are set before their ValueChanged handlers are attached at 755, so
                // loading does not run the wrap and clamp logic or rewrite the interval.
                hourNumUpDown.Value = TimeSpan.FromMilliseconds(ticks).Hours;
                minNumUpDown.Value = TimeSpan.FromMilliseconds(ticks).Minutes;
                secNumUpDown.Value = TimeSpan.FromMilliseconds(ticks).Seconds;
                // The computed count may raise a capacity warning; the box is then overwritten
                // with the device's stored count.
                calculateNumberOfReadings();                
                txtBoxNumOfReadings.Text = batchConfig.getNumberOfReadings().ToString(); 

                // The stored sensor type is cast straight to a combo index, relying on the enum
                // order used at 722.
                cmbSensorType.SelectedIndex = (int)(batchConfig.getTypeOfSensor());
                txtBoxRangeLow.Text = batchConfig.getRangeLow().ToString();
                txtBoxSpan.Text = batchConfig.getSpan().ToString();
                txtBoxMultiplier.Text = batchConfig.getMultiplier().ToString();
                txtBoxOffset.Text = batchConfig.getOffset().ToString();
                 
                txtBoxNumOfReadings.Enabled = false;                
              
                // The first Configure press in multiple-device mode must run full validation.
                bIsValidationRequired = true;

                hourNumUpDown.ValueChanged += new EventHandler(hourNumUpDown_ValueChanged);
                minNumUpDown.ValueChanged += new EventHandler(minNumUpDown_ValueChanged);
                secNumUpDown.ValueChanged += new EventHandler(secNumUpDown_ValueChanged);
                
                currentDateTime = new DateTime(batchConfig.getCurrentTime());
                // Everything starts locked; the Edit button is not touched by makeEnabled and
                // stays available.
                makeEnabled(false);

                // For sensor codes 'B' and 'H' the minimum interval is 3 s. Because the seconds
                // handler is already attached, raising the spinner to 3 runs updateInterval and
                // calculateNumberOfReadings, storing 3 s in batchConfig.
                if (littleMasterDevice.getSupportedSensors() == 'B' || littleMasterDevice.getSupportedSensors() == 'H')
                {
                    if (hourNumUpDown.Value == 0 && minNumUpDown.Value == 0 && secNumUpDown.Value < 3)
                        secNumUpDown.Value = 3;
                    iMinBatchIntervalInSecound = 3;
                }
            }
            catch (Exception exc)
            {
                // Any failure while loading shows only the message; controls after the failing
                // step stay unfilled.
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Adds 10,000,000 ticks, which is one second at 100 ns per tick, and redisplays the value.
        /// </summary>
        private void currentTimeUpdate(object sender, EventArgs e)
        {
            currentDateTime = new DateTime(currentDateTime.Ticks + 10000000L);
            txtBoxCurrentTime.Text = currentDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            makeEnabled(false);
            Close();
        }
        private void btnReset_Click(object sender, EventArgs e)
        {
            reset();
        }

        /// <summary>
        /// Clears only the ID, name, alarm and readings boxes; times, interval, unit, display mode
        /// and calibration values keep their values.
        /// </summary>
        private void reset()
        {
            txtBoxID.Text = "";
            txtBoxBatchName.Text = "";   
            txtBoxAlarmTemHigh.Text = "";
            txtBoxAlarmTemLow.Text = "";
            txtBoxNumOfReadings.Text = "";
        }
        /// <summary>
        /// In single mode it validates and then configures. In multiple mode the first press
        /// validates, configures the current device and prompts for the next one; later presses
        /// only check name lengths before configuring the newly attached device.
        /// </summary>
        private void cmdConfigureBatch_Click(object sender, EventArgs e)
        {
            if (!bIsMultipleDeviceSetup)
            {
                if (validateInputData())
                    singleDeviceBatchConfig();
            }
            else
            {
                if (bIsValidationRequired)
                {
                    if (validateInputData())
                    {
                        singleDeviceBatchConfig();
                        // Stops here when the write failed, the user declined permanent display or
                        // the calibration values did not parse.
                        if (!bBatchConfigured)
                            return;
                        multipleDeviceBatchConfig();
                        // From now on only ID and batch name are editable, and validation is
                        // reduced to the length check below.
                        bIsValidationRequired = false;
                        makeEnableForMultiDevice();
                    }
                }
                else
                {
                    if (txtBoxID.Text.TrimEnd().Length > 10 || txtBoxBatchName.Text.TrimEnd().Length > 10)
                    {
                        MyMessageBox.ShowBox("ID Number and Batch Name must be less then or equal to 10 \ncharacters", "Information",
                                              MyMessageBox.MyMessageButtons.OK,
                                              MyMessageBox.MyMessageIcon.Information);
                        return;
                    }
                    singleDeviceBatchConfig();
                    if (!bBatchConfigured)
                        return;
                    multipleDeviceBatchConfig();
                    makeEnableForMultiDevice();
                }
            }
        }
        /// <summary>
        /// Copies the form into batchConfig and sends it to the device; bBatchConfigured reports
        /// success to the caller.
        /// </summary>
        private void singleDeviceBatchConfig()
        {
            // Cleared first, so every early return or failed write leaves it false.
            bBatchConfigured = false;
            // Permanent display asks for confirmation; No unlocks the fields and returns before
            // anything is written.
            if (rbPermenantOn.Checked == true)
            {
                DialogResult dr = MyMessageBox.ShowBox("Battery life will be significantly reduce. " +
                                                       "\nDo you want to continue with this configruation."
                                                       , "Information", MyMessageBox.MyMessageButtons.YesNo,
                                                       MyMessageBox.MyMessageIcon.Information);
                switch (dr)
                {
                    case DialogResult.Yes:
                        break;
                    case DialogResult.No:
                        makeEnabled(true);
                        return;
                }
            }

            // Pads to exactly 10 characters by appending the tail of a 10-space string; for
            // example "AB" takes Substring(2), which is 8 spaces. A trimmed length over 10 would
            // make Substring throw, so both callers check the length first.
            batchConfig.setOperatorName(txtBoxID.Text.TrimEnd() + ("          ").Substring(txtBoxID.Text.TrimEnd().Length));
            batchConfig.setBatchName(txtBoxBatchName.Text.TrimEnd() + ("          ").Substring(txtBoxBatchName.Text.TrimEnd().Length));
            // The times are parsed back from the display boxes, so only whole seconds survive, and
            // the text must parse in the current culture.
            batchConfig.setStartTime(DateTime.Parse(txtBoxStartTime.Text).Ticks);
            batchConfig.setStopTime(DateTime.Parse(txtBoxStopTime.Text).Ticks);
            batchConfig.setCurrentTime(DateTime.Parse(txtBoxCurrentTime.Text).Ticks);
            // Index 0 is stored as 'C', anything else as 'F', matching Load.
            batchConfig.setUnit((cmbTempUnit.SelectedIndex == 0) ? 'C' : 'F');
            batchConfig.setDisplayPermenantOn(rbPermenantOn.Checked);

            //Batch Prameters
            batchConfig.setTypeOfSensor((enumSensorType)cmbSensorType.SelectedIndex);
            // double.TryParse rejects empty or non-numeric text. These calibration fields are not
            // checked in validateInputData.
            double rangeLow, span, offset, multiplier;
            if (!double.TryParse(txtBoxRangeLow.Text, out rangeLow) || !double.TryParse(txtBoxSpan.Text, out span)
                || !double.TryParse(txtBoxOffset.Text, out offset) || !double.TryParse(txtBoxMultiplier.Text, out multiplier))
            {
                MyMessageBox.ShowBox("Calibration values must be numeric", "Error",
                                     MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                // This return comes before the try block, so the dialog stays open even in single
                // mode.
                return;
            }
            batchConfig.setRangeLow(rangeLow);
            batchConfig.setSpan(span);
            batchConfig.setOffset(offset);
            batchConfig.setMultiplier(multiplier);

            // Recomputes the interval from the spinners just before sending, so the device gets
            // what is currently displayed.
            updateInterval();

            try
            {
                // The device write; on success the flag is set and the form locked before the
                // confirmation box.
                littleMasterDevice.setUpBatchConfiguration(batchConfig);
                bBatchConfigured = true;
                makeEnabled(false);
                MyMessageBox.ShowBox("Batch configured sucessfully.", "Batch Config", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            }
            catch (Exception)
            {
                // Any exception from the write falls back to the main view's display;
                // bBatchConfigured stays false.
                lmDisp.showSingleMEIData();
            }
            finally
            {
                // Runs after both success and failure of the write, so single mode closes the
                // dialog either way.
                if (!bIsMultipleDeviceSetup)
                    this.Close();
            }
        }

        /// <summary>
        /// Asks the user to attach another device, reconnects, checks that it matches the previous
        /// one and loads its configuration. A missing device, a mismatch or an exception calls this
        /// method again; it ends when a matching device is loaded or the user cancels.
        /// </summary>
        private void multipleDeviceBatchConfig()
        {
            try
            {
                // The snapshot is taken only when a device is present; after a mismatch the device
                // is set to null at 939, so the retry keeps the snapshot of the last accepted
                // device.
                if (littleMasterDevice != null)
                {
                    cPrevDeviceSencerType = littleMasterDevice.getSupportedSensors();
                    iPrevDeviceMaxNoOfReadings = littleMasterDevice.getMaxNumberOfReadings();
                }
                DialogResult dr = MyMessageBox.ShowBox("Do you want setup batch on other device. " +
                                                       "\nplease attach new device and click OK button.", "Multiple Batch Setup",
                                                       MyMessageBox.MyMessageButtons.OKCancel,
                                                       MyMessageBox.MyMessageIcon.Information);
                switch (dr)
                {
                    case DialogResult.OK:
                        // The old connection is set offline and its port closed before a new main
                        // instance is created for the newly attached device.
                        littleMasterMain.setOffline(true);
                        littleMasterMain.closeCommPort();
                        littleMasterMain = null;
                        littleMasterMain = new LittleMasterMain(lmDisp); // new instance

                        littleMasterMain.setOffline(Constants.OFFLINE);
                        littleMasterDevice = littleMasterMain.littleMasterDevice;
                        // A null device means the new connection found no usable device; the user
                        // is asked to attach one again.
                        if (littleMasterDevice == null)
                        {
                            MyMessageBox.ShowBox("Batch Setup not possible. " +
                                                       "\nConnected device has communication problem.", "Multiple Batch Setup",
                                                       MyMessageBox.MyMessageButtons.OK,
                                                       MyMessageBox.MyMessageIcon.Information);
                            multipleDeviceBatchConfig();
                            return;
                        }
                        if (!validateDeviceForMultipleBatch(littleMasterDevice))
                        {
                            MyMessageBox.ShowBox("Batch Setup not possible. " +
                                                       "\nConnected device has different configuration from batch setup.", "Multiple Batch Setup",
                                                       MyMessageBox.MyMessageButtons.OK,
                                                       MyMessageBox.MyMessageIcon.Information);
                            littleMasterDevice = null;
                            multipleDeviceBatchConfig();
                            return;
                        }

                        // batchConfig now belongs to the new device, while the form fields keep
                        // the previous entries; the next Configure press writes those fields into
                        // this object.
                        batchConfig = littleMasterDevice.getBatchConfiguration();

                        DateTime deviceTime = littleMasterDevice.getDeviceRTC();
                        // The batch counts as running only when the device clock lies strictly
                        // between the start and stop ticks.
                        if (batchConfig.getStartTime() < deviceTime.Ticks && deviceTime.Ticks < batchConfig.getStopTime())
                        {
                            DialogResult dr2 = MyMessageBox.ShowBox("Batch is Running. " +
                                                       "\nDo you want to stop batch for batch configuration.", "Stop Batch",
                                                       MyMessageBox.MyMessageButtons.YesNo,
                                                       MyMessageBox.MyMessageIcon.Information);
                            switch (dr2)
                            {
                                case DialogResult.Yes:
                                    bool batchStopped = littleMasterMain.stopBatch();
                                    // Fields unlock only if stopping the batch succeeded.
                                    makeEnabled(batchStopped);
                                    Logger.Log("    ****    Stopped the batch. Not Downloaded    ****    ");
                                    break;
                                case DialogResult.No:
                                    makeEnabled(false);
                                    Logger.Log("    ****    Batch not Stopped and Not Downloaded    ****    ");
                                    break;
                            }
                        }                       
                        break;
                    case DialogResult.Cancel:
                        // Cancel ends the multi-device loop, closes this dialog and takes the main
                        // view offline.
                        this.Close();
                        lmDisp.goOffline();
                        break;
                }
            }
            catch (Exception) 
            {
                // Any communication exception shows error C0007 and restarts the prompt for a
                // device.
                MyMessageBox.ShowBox("Error : C0007\nError Communicating With Device....", "LittleMaster",
                     MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                multipleDeviceBatchConfig();
            }           
        }

        /// <summary>
        /// A device qualifies only when both its supported-sensor code and its maximum reading
        /// count equal the saved snapshot.
        /// </summary>
        private bool validateDeviceForMultipleBatch(LittleMasterDevice objLittleMasterDevice)
        {            
            if (cPrevDeviceSencerType != objLittleMasterDevice.getSupportedSensors())
                return false;
            else if (iPrevDeviceMaxNoOfReadings != objLittleMasterDevice.getMaxNumberOfReadings())
                return false;
            else
                return true;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, which shows its own
        /// message and returns false.
        /// </summary>
        private bool validateInputData()
        {
            // Trailing spaces are trimmed before the 10-character limit, matching the padding
            // applied in singleDeviceBatchConfig.
            if (txtBoxID.Text.TrimEnd().Length > 10)
            {
                MyMessageBox.ShowBox("ID Number must be less then or equal to 10 \ncharacters", "Information",
                                      MyMessageBox.MyMessageButtons.OK,
                                      MyMessageBox.MyMessageIcon.Information);
                return false;
            }
            else if (txtBoxBatchName.Text.TrimEnd().Length > 10)
            {
                MyMessageBox.ShowBox("Batch Name must be less then or equal to 10 \ncharacters", "Information",
                                      MyMessageBox.MyMessageButtons.OK,
                                      MyMessageBox.MyMessageIcon.Information);
                return false;
            }
            else
            {
                // Hours, minutes and seconds are checked in that order.
                if (!Constants.IsNumeric(hourNumUpDown.Value.ToString()))
                {
                    MyMessageBox.ShowBox("Hour must be numeric", "Error",
                                        MyMessageBox.MyMessageButtons.OK,
                                        MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (!Constants.IsNumeric(minNumUpDown.Value.ToString()))
                {
                    MyMessageBox.ShowBox("Minute must be numeric", "Error",
                                        MyMessageBox.MyMessageButtons.OK,
                                        MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (!Constants.IsNumeric(secNumUpDown.Value.ToString()))
                {
                    MyMessageBox.ShowBox("Seconds must be numeric", "Error",
                                        MyMessageBox.MyMessageButtons.OK,
                                        MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
               
                // hr holds hours, min total minutes and sec total seconds; for example 1 h 2 m 5 s
                // gives hr 1, min 62, sec 3725.
                int hr, min, sec;                
                hr = (int)hourNumUpDown.Value;
                min = hr * 60 + (int)minNumUpDown.Value;
                sec = min * 60 + (int)secNumUpDown.Value;


                if (hr == 0 && min == 0 && sec == 0)
                {
                    MyMessageBox.ShowBox("Store Interval must be greater than or equal \nto " + iMinBatchIntervalInSecound + " seconds. Please Enter Again.",
                                       "Error", MyMessageBox.MyMessageButtons.OK,
                                       MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (hr == 0 && min== 0 && sec < iMinBatchIntervalInSecound)
                {
                    MyMessageBox.ShowBox("Store Interval must be greater than or equal \nto " + iMinBatchIntervalInSecound + " seconds. Please Enter Again.",
                                        "Error", MyMessageBox.MyMessageButtons.OK,
                                        MyMessageBox.MyMessageIcon.Error);
                    return false;
                }                
                else if ((hr >= 18 && min > 0) || (hr >= 18 && sec < iMinBatchIntervalInSecound))
                {
                    MyMessageBox.ShowBox("Store Interval must be less than 18 hours \nPlease Enter Again",
                                        "Error", MyMessageBox.MyMessageButtons.OK,
                                        MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (txtBoxID.Text.Length == 0)
                {
                    MyMessageBox.ShowBox("Operator Name can not be blank", "Error",
                                     MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (txtBoxBatchName.Text.Length == 0)
                {
                    MyMessageBox.ShowBox("Batch Name can not be blank", "Error",
                                     MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (txtBoxAlarmTemHigh.Text.Length == 0)
                {
                    MyMessageBox.ShowBox("Alarm Temperature High can not be blank", "Error",
                                     MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (txtBoxAlarmTemLow.Text.Length == 0)
                {
                    MyMessageBox.ShowBox("Alarm Temperature Low can not be blank", "Error",
                                     MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (!Constants.IsNumeric(txtBoxAlarmTemHigh.Text))
                {
                    MyMessageBox.ShowBox("Alarm Temperature High must be numeric", "Error",
                                     MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (!Constants.IsNumeric(txtBoxAlarmTemLow.Text))
                {
                    MyMessageBox.ShowBox("Alarm Temperature Low must be numeric", "Error",
                                     MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else
                {
                    // Index 0 (Celsius) is checked against the Celsius limits; any other index
                    // uses the Fahrenheit limits.
                    if (cmbTempUnit.SelectedIndex == 0)
                    {
                        if (double.Parse(txtBoxAlarmTemHigh.Text) > Constants.TEMPERATURE_HIGH_RANGE)
                        {
                            MyMessageBox.ShowBox("Alarm Temperature High must be less than or equal \nto " + Constants.TEMPERATURE_HIGH_RANGE + ".", "Error",
                                            MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return false;
                        }
                        if (double.Parse(txtBoxAlarmTemLow.Text) < Constants.TEMPERATURE_LOW_RANGE)
                        {
                            MyMessageBox.ShowBox("Alarm Temperature Low must be grater than or equal \nto " + Constants.TEMPERATURE_LOW_RANGE + ".", "Error",
                                            MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return false;
                        }
                    }
                    else
                    {
                        if (double.Parse(txtBoxAlarmTemHigh.Text) > Constants.TEMPERATURE_F_HIGH_RANGE)
                        {
                            MyMessageBox.ShowBox("Alarm Temperature High must be less than or equal \nto " + Constants.TEMPERATURE_F_HIGH_RANGE + ".", "Error",
                                            MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return false;
                        }
                        if (double.Parse(txtBoxAlarmTemLow.Text) < Constants.TEMPERATURE_F_LOW_RANGE)
                        {
                            MyMessageBox.ShowBox("Alarm Temperature Low must be grater than or equal \nto " + Constants.TEMPERATURE_F_LOW_RANGE + ".", "Error",
                                            MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return false;
                        }
                    }
                    // High must be strictly greater than low; equal values are rejected.
                    if (double.Parse(txtBoxAlarmTemHigh.Text) <= double.Parse(txtBoxAlarmTemLow.Text))
                    {
                        MyMessageBox.ShowBox("Alarm High Value can not be lass than or equal \nto Alarm Low Value", "Error",
                                         MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if (batchConfig.getStartTime() < currentDateTime.Ticks)
                    {
                        MyMessageBox.ShowBox("Start time can not be earlier than current time", "Input Error Message",
                                              MyMessageBox.MyMessageButtons.OK,
                                              MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if (batchConfig.getStopTime() < (batchConfig.getStartTime() + TimeSpan.FromSeconds(batchConfig.getInterval()).Ticks))
                    {
                        MyMessageBox.ShowBox("Stop time can not be earlier than (start time + interval)", "Input Error Message",
                                              MyMessageBox.MyMessageButtons.OK,
                                              MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if (!calculateNumberOfReadings())
                        return false;
                    else
                        return true;
                }
            }
        }

        /// <summary>
        /// Keeps seconds in 0–59 and prevents an all-zero interval. Setting Value inside the
        /// handler raises ValueChanged again, so the nested call re-checks the new value.
        /// </summary>
        private void secNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (secNumUpDown.Value < 0)
            {
                secNumUpDown.Value = secNumUpDown.Maximum - 1;
            }

            // With minutes and hours at zero, zero seconds becomes 1.
            if (secNumUpDown.Value == 0 && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
            {
                secNumUpDown.Value = 1;
            }

            // Reaching the maximum of 60 wraps to 0 without carrying into minutes; if minutes and
            // hours are zero, the nested call at 1161 then turns it into 1.
            if (secNumUpDown.Value == secNumUpDown.Maximum)
            {
                secNumUpDown.Value = 0;
            }
             
            // Every change rewrites the stored interval and recomputes the reading count, which
            // may show the capacity warning.
            updateInterval();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// Keeps minutes in 0–59 and prevents an all-zero interval, carrying into hours at 60.
        /// </summary>
        private void minNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (minNumUpDown.Value < 0)
            {
                minNumUpDown.Value = minNumUpDown.Maximum - 1;
            }

            if (secNumUpDown.Value == 0 && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
            {
                // All zero is corrected by setting minutes, not seconds, to 1.
                minNumUpDown.Value = 1;
            }

            // For example 0 h 59 m stepped up becomes 60; the hour goes to 1, which runs the hour
            // handler first, and then minutes become 0.
            if (minNumUpDown.Value == minNumUpDown.Maximum)
            {                
                hourNumUpDown.Value = hourNumUpDown.Value + 1;
                minNumUpDown.Value = 0;
            }
            
            updateInterval();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// Wraps hours at 24 and prevents an all-zero interval; the spinner is read-only for
        /// typing, so only its arrows change it.
        /// </summary>
        private void hourNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (hourNumUpDown.Value < 0)
                hourNumUpDown.Value = hourNumUpDown.Maximum - 1;

            if (secNumUpDown.Value == 0 && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
                hourNumUpDown.Value = 1;

            // 24 becomes 0; the nested call then sets hour 1 if minutes and seconds are also zero.
            if (hourNumUpDown.Value == 24)
                hourNumUpDown.Value = 0;

            updateInterval();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// Locks or unlocks the editable controls together; cmdEdit and btnExit are not affected.
        /// On unlock, focus moves to the ID box with its text selected.
        /// </summary>
        private void makeEnabled(Boolean value)
        {
            txtBoxID.Enabled = value;
            txtBoxBatchName.Enabled = value;
            txtBoxAlarmTemHigh.Enabled = value;
            txtBoxAlarmTemLow.Enabled = value;
            hourNumUpDown.Enabled = value;
            minNumUpDown.Enabled = value;
            secNumUpDown.Enabled = value;
            txtBoxNumOfReadings.Enabled = value;
            btnCurrentDateTime.Enabled = value;
            btnStartDateTime.Enabled = value;
            btnStopDateTime.Enabled = value;
            btnClockDateTime.Enabled = value;
            groupBoxDisplay.Enabled = value;
            // Whatever the value, the readings box stays disabled because it only shows the
            // computed count.
            txtBoxNumOfReadings.Enabled = false;            
            cmbSensorType.Enabled = value;
            txtBoxRangeLow.Enabled = value;
            txtBoxSpan.Enabled = value;
            txtBoxOffset.Enabled = value;
            txtBoxMultiplier.Enabled = value;

            btnReset.Enabled = value;
            cmdConfigureBatch.Enabled = value;
            if (value)
            {
                txtBoxID.SelectAll();
                txtBoxID.Focus();
            }
        }

        /// <summary>
        /// For later devices only ID and batch name can change; Configure stays available and Edit
        /// is turned off.
        /// </summary>
        private void makeEnableForMultiDevice()
        {
            makeEnabled(false);
            txtBoxID.Enabled = true;
            txtBoxBatchName.Enabled = true;
            cmdConfigureBatch.Enabled = true;            
            cmdEdit.Enabled = false;
        }

        /// <summary>
        /// Decides how editing proceeds from the device clock: before start, between start and
        /// stop, or after stop. A clock exactly equal to the start or the stop tick matches none of
        /// the branches, and nothing happens.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            DateTime deviceTime = littleMasterDevice.getDeviceRTC();

            // The batch has not started yet; Yes unlocks the fields for reconfiguration.
            if (deviceTime.Ticks < batchConfig.getStartTime())
            {
                DialogResult dr = MyMessageBox.ShowBox("Batch is configured to start at " +
                                                        new DateTime(batchConfig.getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT) +
                                                        " \nDo you want to reconfigure?", "User Input",
                                        MyMessageBox.MyMessageButtons.YesNo,
                                        MyMessageBox.MyMessageIcon.Information);
                switch (dr)
                {
                    case DialogResult.Yes:
                        makeEnabled(true);
                        break;
                    case DialogResult.No:
                        makeEnabled(false);
                        break;
                }
            }
            else if (batchConfig.getStartTime() < deviceTime.Ticks && deviceTime.Ticks < batchConfig.getStopTime())
            {
                DialogResult dr = MyMessageBox.ShowBox("Batch is Running\nWill You Like To...",
                                                        "Confirm Download",
                                                        MyMessageBox.MyMessageButtons.StopBatch,
                                                        MyMessageBox.MyMessageIcon.Information);

                switch (dr)
                {
                    case DialogResult.Abort: //Button1 = Stop batch
                        // Abort stands for "stop batch"; the fields unlock only if the stop
                        // succeeded.
                        bool batchStopped = littleMasterMain.stopBatch();
                        makeEnabled(batchStopped);
                        Logger.Log("    ****    Stopped the batch. Not Downloaded    ****    ");
                        break;
                    case DialogResult.Retry: //Button2 = Stop & Download Batch
                        // Retry closes this dialog first, then stops the batch and starts the main
                        // view's download.
                        this.Close();               
                        littleMasterMain.stopBatch();
                        lmDisp.downloadStoredBatchFromLMButton_Click(sender, e);
                        makeEnabled(true);
                        Logger.Log("    ****    Batch stopped and Downloaded    ****    ");
                        break;
                    case DialogResult.Cancel: //Button3 = Cancel;
                        makeEnabled(false);
                        Logger.Log("    ****    Batch not Stopped and Not Downloaded    ****    ");
                        break;
                }
            }
            else if (deviceTime.Ticks > batchConfig.getStopTime()) //To cover the case after batch is stopped but client has not done downloading batch.
            {
                DialogResult dr = MyMessageBox.ShowBox("Please ensure that current batch is downloaded.\nIf not then data will be lost.\nDo you want to download it first?", "Confirm Download", MyMessageBox.MyMessageButtons.YesNoCancel, MyMessageBox.MyMessageIcon.Information);
                switch (dr)
                {
                    case DialogResult.Yes:
                        // Yes lets the user choose an .lm file; the main object's FILE_NAME is set
                        // before the download reads it. The fields unlock whether or not a file
                        // was saved.
                        SaveFileDialog lmFileSaver = new SaveFileDialog();
                        lmFileSaver.RestoreDirectory = true;
                        lmFileSaver.Title = "Save LM File";
                        lmFileSaver.FileName = "";
                        lmFileSaver.Filter = "LM File|*.lm";

                        if (lmFileSaver.ShowDialog() == DialogResult.OK)
                        {
                            if (lmFileSaver.FileName != "")
                            {
                                littleMasterMain.FILE_NAME = lmFileSaver.FileName;
                                littleMasterMain.downloadBatch();
                            }
                        }
                        makeEnabled(true);
                        break;
                    case DialogResult.No:
                        makeEnabled(true);
                        break;
                    case DialogResult.Cancel:
                        makeEnabled(false);
                        break;
                }
            }
        }

        /// <summary>
        /// Count = (stop from the box − stored start) ÷ interval ticks, plus 1, using integer
        /// division. For example start 10:00:00, stop 10:01:00 and interval 10 s give 600,000,000 /
        /// 100,000,000 = 6, plus 1 = 7 readings. Start comes from batchConfig while stop comes from
        /// the text box.
        /// </summary>
        private Boolean calculateNumberOfReadings()
        {

            int iNumOfReadings = (int)(((DateTime.Parse(txtBoxStopTime.Text).Ticks - batchConfig.getStartTime())) / TimeSpan.FromSeconds(batchConfig.getInterval()).Ticks) + 1;

            //Need to calculate number of readings based on start and stop time. Not on LittleMaster receveid data.
            txtBoxNumOfReadings.Text = "" + iNumOfReadings;

            int maxNumberOfEntries = littleMasterDevice.getMaxNumberOfEntries();
            // Sensor code 'B' halves the capacity; for example 1000 entries become 500.
            if (littleMasterDevice.getSupportedSensors() == 'B')
                maxNumberOfEntries = maxNumberOfEntries / 2;
            // A count equal to the capacity is accepted; only a larger count warns, restores the
            // configuration's total and returns false.
            if (iNumOfReadings > maxNumberOfEntries)
            {
                MyMessageBox.ShowBox("Number of Readings must be less than " + maxNumberOfEntries + "\nEither set the appropriate start and/or stop time or \nincrease the interval", "Warning Message",
                                      MyMessageBox.MyMessageButtons.OK,
                                      MyMessageBox.MyMessageIcon.Information);

                txtBoxNumOfReadings.Text = "" + batchConfig.getTotalNumberOfReadings();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Stores the spinner total in seconds; for example 0 h 1 m 30 s gives 90.
        /// </summary>
        private void updateInterval()
        {
            int hr, min, sec;            
            hr = (int)hourNumUpDown.Value;
            min = hr * 60 + (int)minNumUpDown.Value;
            sec = min * 60 + (int)secNumUpDown.Value;
            batchConfig.setInterval(sec);
        }

        /// <summary>
        /// Sets the stop time so the batch fills the device: start + interval × (maxReadings − 1).
        /// For example 60 s with 100 readings gives start + 99 minutes. Both batchConfig and the
        /// box are updated.
        /// </summary>
        private void updateStopTime()
        {
            updateInterval();
            Double interval = Convert.ToDouble(batchConfig.getInterval());
            Double noOfReading = Convert.ToDouble(littleMasterDevice.getMaxNumberOfReadings() - 1);
            Int64 stopTime = batchConfig.getStartTime() + TimeSpan.FromSeconds(interval * noOfReading).Ticks;
            batchConfig.setStopTime(stopTime);
            txtBoxStopTime.Text = new DateTime(stopTime).ToString("dd-MMM-yyyy HH:mm:ss");
        }

        /// <summary>
        /// ShowDialog is modal, so 1381 runs after the popup closes; on Cancel it shows whatever
        /// selectedDateTime last held.
        /// </summary>
        private void btnCurrentDateTime_Click(object sender, EventArgs e)
        {
            dateUpdate = "CurrentTime";
            callSelectDateTime();
            txtBoxCurrentTime.Text = selectedDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
        }

        private void btnStartDateTime_Click(object sender, EventArgs e)
        {
            // The popup's initial value comes from the Start box in form_Load; this prefill is
            // what selectedDateTime holds if the popup is cancelled.
            selectedDateTime = new DateTime(batchConfig.getStartTime());
            dateUpdate = "StartTime";
            callSelectDateTime();
        }

        private void btnStopDateTime_Click(object sender, EventArgs e)
        {
            // Prefill = start + interval × maxReadings; as with start, the picker itself is
            // initialised from the Stop box in form_Load.
            Int64 sTime = batchConfig.getStartTime() + TimeSpan.FromSeconds(batchConfig.getInterval() * littleMasterDevice.getMaxNumberOfReadings()).Ticks;
            selectedDateTime = new DateTime(sTime);
            dateUpdate = "StopTime";
            callSelectDateTime();
        }

        /// <summary>
        /// Builds a fresh modal date popup on each call, closing any earlier one first; dateUpdate
        /// must be set beforehand, because form_Load and btnOK_Click branch on it.
        /// </summary>
        private void callSelectDateTime()
        {
            try
            {
                if (form != null) 
                    form.Close();
            }
            catch (Exception) { }
            
            form = new Form();
            btnOK = new Button();
            dateTimePicker = new DateTimePicker();
            btnCancel = new Button();
            this.SuspendLayout();
                                    
            // form
            // 
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new Size(236, 249);
            form.Name = "SelectDateTime";
            form.Text = "Select Date Time";
            form.Load += new System.EventHandler(form_Load);
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(25, 211);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(84, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // dateTimePicker
            // 
            dateTimePicker.CustomFormat = "dd-MMM-yyyy                  HH:mm:ss";
            dateTimePicker.Format = DateTimePickerFormat.Custom;
            dateTimePicker.Location = new System.Drawing.Point(25, 23);
            dateTimePicker.Name = "dateTimePicker";
            dateTimePicker.Size = new System.Drawing.Size(184, 20);
            dateTimePicker.TabIndex = 1;            
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(131, 211);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(78, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);

            form.Controls.Add(btnOK);
            form.Controls.Add(btnCancel);
            form.Controls.Add(dateTimePicker);
            form.StartPosition = FormStartPosition.CenterParent;            
            // Blocks until OK or Cancel closes the popup; btnOK_Click applies the choice before
            // this returns.
            form.ShowDialog();
        }

        /// <summary>
        /// Seeds the picker by parsing the box that matches dateUpdate; calling Equals on a null
        /// tag would throw.
        /// </summary>
        private void form_Load(object sender, EventArgs e)
        {            
            if(dateUpdate.Equals("CurrentTime"))
                dateTimePicker.Value = DateTime.Parse(txtBoxCurrentTime.Text);
            if (dateUpdate.Equals("StartTime"))
                dateTimePicker.Value = DateTime.Parse(txtBoxStartTime.Text);
            if (dateUpdate.Equals("StopTime"))
                dateTimePicker.Value = DateTime.Parse(txtBoxStopTime.Text);

        }

        /// <summary>
        /// The value is captured before the popup closes, then passed to the update method for the
        /// tagged box.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            selectedDateTime = dateTimePicker.Value;
            form.Close();
            if(dateUpdate.Equals("CurrentTime"))
                CurrentTimeValueChange();
            if (dateUpdate.Equals("StartTime"))
                StartTimeValueChanged();
            if (dateUpdate.Equals("StopTime"))
                StopTimeValueChanged();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            form.Close();
        }
       
        /// <summary>
        /// Sets both the box and the ticking clock, so later ticks continue from the chosen time.
        /// </summary>
        private void CurrentTimeValueChange()
        {
            txtBoxCurrentTime.Text = selectedDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
            currentDateTime = selectedDateTime;
        }

        /// <summary>
        /// A new start overwrites any stop chosen earlier: updateStopTime resets it to full device
        /// capacity before the count is recomputed.
        /// </summary>
        private void StartTimeValueChanged()
        {            
            batchConfig.setStartTime(selectedDateTime.Ticks);
            txtBoxStartTime.Text = selectedDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
            updateStopTime();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// A stop at or before the start is replaced by start + interval × maxReadings; for example
        /// start 10:00, a 60 s interval and 100 readings give 11:40.
        /// </summary>
        private void StopTimeValueChanged()
        {
            Int64 endTime = selectedDateTime.Ticks;
            if(endTime <= batchConfig.getStartTime()){
                endTime = batchConfig.getStartTime() + TimeSpan.FromSeconds(batchConfig.getInterval() * littleMasterDevice.getMaxNumberOfReadings()).Ticks;
            }
            batchConfig.setStopTime(endTime);
            txtBoxStopTime.Text = new DateTime(endTime).ToString("dd-MMM-yyyy HH:mm:ss");
            calculateNumberOfReadings();
        }

        private void btnClockDateTime_Click(object sender, EventArgs e)
        {
            // This sets the current, start and stop boxes to the PC clock, and the start and stop
            // times in batchConfig to match.
            currentDateTime = DateTime.Now;
            // Start and stop become the same instant, so the stop-time check in validateInputData
            // fails until a later stop time is picked.
            batchConfig.setStartTime(currentDateTime.Ticks);
            batchConfig.setStopTime(currentDateTime.Ticks);
            txtBoxCurrentTime.Text = currentDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
            txtBoxStartTime.Text = currentDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
            txtBoxStopTime.Text = currentDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
        }
    }
}
