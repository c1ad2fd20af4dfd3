/*
 * A Windows Forms dialog loads a device's current batch settings, lets the user edit them, and
 * writes them back through clsSetUpBatchOnLM.configureBatch. The Load handler copies the helper's
 * underscore-suffixed fields into the controls and locks editing until Edit is pressed. Interval,
 * start and stop changes go into the shared BatchConfiguration, and the reading count is
 * recomputed after each change. Configure Batch copies the controls into the helper's plain-named
 * fields and sends them. In multiple-device mode, that step then walks the user through attaching
 * more devices, each of which must match the first device's sensor type and reading capacity.
 */
namespace LMView
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.IO.Ports;
    using System.Resources;
    using System.Runtime;
    using System.Security;
    using System.Security.Permissions;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// The start and stop times on this form are kept in two places at once: as tick counts in
    /// config and as "dd-MMM-yyyy HH:mm:ss" text in the text boxes, which are parsed back with
    /// DateTime.Parse. Any change to one must keep the other in step.
    /// </summary>
    public class SetupBatchOnLM : Form
    {
        private Button btnCancel;
        private Button btnExit;
        private Button btnOK;
        private Button btnReset;
        /// <summary>
        /// Batch settings read from the attached device. Start and stop are DateTime ticks, and the
        /// interval is in seconds, as passed to TimeSpan.FromSeconds. This object is replaced when
        /// another device is attached in multiple-device mode.
        /// </summary>
        private BatchConfiguration config;
        private IContainer components = null;
        /// <summary>
        /// Carries the values loaded from the device (the fields ending in an underscore) and the
        /// values to send (the plain-named fields). It is recreated for each new device.
        /// </summary>
        private clsSetUpBatchOnLM objSetUpBatchOnLM;
        /// <summary>
        /// The sensor type of the last device configured, compared against each newly attached
        /// device in validateDeviceForMultipleBatch.
        /// </summary>
        private char cPrevDeviceSencerType;
        private Button cmdConfigureBatch;
        private Button cmdEdit;
        private ComboBox cmbTempUnit;
        private ComboBox cmbTimeZone;
        private DateTimePicker dateTimePicker;
        /// <summary>
        /// Selects which text box seeds the picker popup and which handler applies its result:
        /// "CurrentTime", "StartTime" or "StopTime".
        /// </summary>
        private string dateUpdate = null;
        /// <summary>
        /// The device clock as this form tracks it. It is advanced one second per timer tick rather
        /// than re-read, and validateInputData uses it as the earliest allowed start time.
        /// </summary>
        private DateTime currentDateTime;
        private bool bIsMultipleDeviceSetup;
        /// <summary>
        /// True until the first device in a multiple-device run has passed full validation. After
        /// that, later devices only have their ID and name lengths checked.
        /// </summary>
        private bool bIsValidationRequired;
        /// <summary>
        /// Set by singleDeviceBatchConfig when the user declines the permanent-display warning, so
        /// the caller skips moving on to the next device.
        /// </summary>
        private bool bIsBatchConfigAborted;
        /// <summary>
        /// True while the Load handler fills the controls, so the time-zone handler does not
        /// overwrite the loaded start and stop times with the current time.
        /// </summary>
        private bool isPageload = false;
        private Button btnClockDateTime;
        private Button btnCurrentDateTime;
        private Button btnStartDateTime;
        private Button btnStopDateTime;
        private GroupBox groupBox1;
        private GroupBox groupBoxBatchType;
        private GroupBox groupBoxDateTime;
        private GroupBox groupBoxDisplay;
        private GroupBox gBoxBatchParameters;
        private GroupBox groupBoxReadings;
        private Label label1;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label2;
        private Label label3;
        private Label label5;
        private Label label8;
        private Label label9;
        /// <summary>
        /// The value picked in the date/time popup, or a seed value set by the Start and Stop
        /// buttons.
        /// </summary>
        private DateTime selectedDateTime;
        private Label lblSeconds;
        private Label lblMinute;
        private Label lblHour;
        private TimeZoneInfo timeZone;
        /// <summary>
        /// The smallest store interval, in seconds, that validateInputData accepts when hours and
        /// minutes are both zero.
        /// </summary>
        private int iMinBatchIntervalInSecound = 5;
        private TextBox txtBoxBatchName;
        private TextBox txtBoxCurrentTime;
        private TextBox txtBoxCurrentUTCTime;
        private TextBox txtBoxID;
        private TextBox txtBoxNumOfReadings;
        private TextBox txtBoxStartTime;
        private TextBox txtBoxStopTime;
        private NumericUpDown hourNumUpDown;
        private NumericUpDown minNumUpDown;
        private NumericUpDown secNumUpDown;
        private LittleMasterDevice littleMasterDevice;
        private LittleMasterMain littleMasterMain;
        private LMView lmDisp;
        /// <summary>
        /// The popup window from the latest callSelectDateTime call. It is rebuilt on every call.
        /// </summary>
        private Form form;
        private RadioButton rbAutoDisplay;
        private RadioButton rbPermenantOn;
        private RadioButton rbBatchTypeStopOnFull;
        private RadioButton rbBatchTypeRollOver;
        /// <summary>
        /// The maximum reading count of the last device configured, compared against each newly
        /// attached device.
        /// </summary>
        private int iPrevDeviceMaxNoOfReadings;

        /// <summary>
        /// The caller's LMView must already hold a connected LittleMasterMain, because the device,
        /// its configuration and the helper object are all taken from it here.
        /// </summary>
        public SetupBatchOnLM(LMView lmdisp, bool bMultipleSetup)
        {
            InitializeComponent();

            lmDisp = lmdisp;
            littleMasterMain = lmdisp.littleMasterMain;
            littleMasterDevice = littleMasterMain.littleMasterDevice;
            config = littleMasterDevice.getBatchConfiguration();
            objSetUpBatchOnLM = new clsSetUpBatchOnLM(littleMasterMain);

            bIsMultipleDeviceSetup = bMultipleSetup;
        }

        /// <summary>
        /// This button is hidden by InitializeComponent. If shown, it would display the current
        /// picker selection in both time boxes before the popup opens, and CurrentTimeValueChange
        /// would apply the choice again on OK.
        /// </summary>
        private void btnCurrentDateTime_Click(object sender, EventArgs e)
        {
            dateUpdate = "CurrentTime";
            callSelectDateTime();
            txtBoxCurrentTime.Text = selectedDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
            txtBoxCurrentUTCTime.Text = selectedDateTime.ToUniversalTime().ToString("dd-MMM-yyyy HH:mm:ss");
        }

        /// <summary>
        /// The popup's Load handler replaces this seed with the parsed start text, so this value
        /// only survives if the user cancels.
        /// </summary>
        private void btnStartDateTime_Click(object sender, EventArgs e)
        {
            selectedDateTime = new DateTime(config.getStartTime());
            dateUpdate = "StartTime";
            callSelectDateTime();
        }

        /// <summary>
        /// The seed stop time is start + interval × maximum readings. For example, a 10 s interval
        /// with 1000 readings gives 10,000 s after the start. As with the Start button, the popup
        /// shows the text box value instead.
        /// </summary>
        private void btnStopDateTime_Click(object sender, EventArgs e)
        {
            long lStopTime = config.getStartTime()
                    + TimeSpan.FromSeconds(
                    config.getInterval() * littleMasterDevice.getMaxNumberOfReadings()).Ticks;

            selectedDateTime = new DateTime(lStopTime);
            dateUpdate = "StopTime";
            callSelectDateTime();
        }

        /// <summary>
        /// Builds a fresh modal picker each time and blocks in ShowDialog until OK or Cancel closes
        /// it. The btnOK and btnCancel fields are reassigned to the popup's own buttons.
        /// </summary>
        private void callSelectDateTime()
        {
            try
            {
                // Closing any earlier popup ignores errors, such as when that window is already
                // disposed.
                if (form != null)
                    form.Close();
            }
            catch
            {
            }
            form = new Form();
            btnOK = new Button();
            dateTimePicker = new DateTimePicker();
            btnCancel = new Button();
            SuspendLayout();

            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new Size(236, 249);
            form.Name = "SelectDateTime";
            form.Text = "Select Date Time";
            form.Load += new EventHandler(form_Load);

            btnOK.Location = new Point(25, 211);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(84, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);

            // The custom format shows date and time together, so the single picker can edit both.
            dateTimePicker.CustomFormat = "dd-MMM-yyyy                  HH:mm:ss";
            dateTimePicker.Format = DateTimePickerFormat.Custom;
            dateTimePicker.Location = new Point(25, 23);
            dateTimePicker.Name = "dateTimePicker";
            dateTimePicker.Size = new Size(184, 20);
            dateTimePicker.TabIndex = 1;

            btnCancel.Location = new Point(131, 211);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(78, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            form.Controls.Add(btnOK);
            form.Controls.Add(btnCancel);
            form.Controls.Add(dateTimePicker);
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog();
        }

        /// <summary>
        /// Seeds the picker from the matching text box. This works because those boxes hold text in
        /// the same dd-MMM-yyyy HH:mm:ss form that DateTime.Parse reads back.
        /// </summary>
        private void form_Load(object sender, EventArgs e)
        {
            if (dateUpdate == "CurrentTime")
                dateTimePicker.Value = DateTime.Parse(txtBoxCurrentTime.Text);
            if (dateUpdate == "StartTime")
                dateTimePicker.Value = DateTime.Parse(txtBoxStartTime.Text);
            if (dateUpdate == "StopTime")
                dateTimePicker.Value = DateTime.Parse(txtBoxStopTime.Text);
        }

        /// <summary>
        /// The popup is closed before the change is applied, so any message box raised by the
        /// recount appears over the main form. A stop-time choice is ignored in RollOver mode,
        /// where the stop box is locked.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            selectedDateTime = dateTimePicker.Value;
            form.Close();

            if (dateUpdate == "CurrentTime")
                CurrentTimeValueChange();
            if (dateUpdate == "StartTime")
                StartTimeValueChanged();
            if (dateUpdate == "StopTime" && !rbBatchTypeRollOver.Checked)
                StopTimeValueChanged();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            form.Close();
        }

        /// <summary>
        /// Resetting currentDateTime makes the one-second timer count on from the chosen time.
        /// </summary>
        private void CurrentTimeValueChange()
        {
            txtBoxCurrentTime.Text = selectedDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
            txtBoxCurrentUTCTime.Text = selectedDateTime.ToUniversalTime().ToString("dd-MMM-yyyy HH:mm:ss");
            currentDateTime = selectedDateTime;
        }

        /// <summary>
        /// An empty handler wired in InitializeComponent. The working logic is in
        /// secNumUpDown_ValueChanged, which is attached in the Load handler.
        /// </summary>
        private void secNumUpDown_ValueChanged_1(object sender, EventArgs e)
        {
        }

        private void minNumUpDown_ValueChanged_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each combo item is a KeyValuePair whose Key is a Constants.enumTimeZone value. That
        /// value's description is used as the system time-zone id. Exceptions, such as an id the
        /// system does not know, leave the previous zone in place.
        /// </summary>
        private void cmbTimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int tzId = ((KeyValuePair<int, string>)cmbTimeZone.SelectedItem).Key;
                string strID = Constants.GetEnumDescription((Constants.enumTimeZone)tzId);
                timeZone = TimeZoneInfo.FindSystemTimeZoneById(strID);

                // After a user change, the current, start and stop boxes are all reset to now in
                // the new zone. config is not touched, only the text boxes.
                if (!isPageload)
                {
                    currentDateTime = DateTime.Now;
                    txtBoxCurrentTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy HH:mm:ss");
                    txtBoxCurrentUTCTime.Text = currentDateTime.ToUniversalTime().ToString("dd-MMM-yyyy HH:mm:ss");
                    txtBoxStartTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy HH:mm:ss");
                    if (!rbBatchTypeRollOver.Checked)
                    {
                        txtBoxStopTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy HH:mm:ss");
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Both batch-type radio buttons are wired to this handler, so it runs twice per switch and
        /// reads only the RollOver state. RollOver locks the stop box and shows a fixed date of
        /// 01-Jan-2099. Switching back re-enables the box but does not restore its earlier text.
        /// </summary>
        private void rbBatchTypeRollOver_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbBatchTypeRollOver.Checked)
                {
                    btnStopDateTime.Enabled = false;
                    txtBoxStopTime.Enabled = false;
                    txtBoxStopTime.Text = new DateTime(2099, 1, 1, 0, 0, 0).ToString("dd-MMM-yyyy HH:mm:ss");
                }
                else
                {
                    btnStopDateTime.Enabled = true;
                    txtBoxStopTime.Enabled = true;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The start time is stored in config first, because updateStopTime and
        /// calculateNumberOfReadings both read it from there.
        /// </summary>
        private void StartTimeValueChanged()
        {
            config.setStartTime(selectedDateTime.Ticks);
            txtBoxStartTime.Text = selectedDateTime.ToString("dd-MMM-yyyy HH:mm:ss");
            if (!rbBatchTypeRollOver.Checked)
            {
                updateStopTime();
            }
            calculateNumberOfReadings();
        }

        /// <summary>
        /// A stop time at or before the start is replaced by start + interval × maximum readings.
        /// For example, a 60 s interval with 500 readings gives a stop 30,000 s after the start.
        /// </summary>
        private void StopTimeValueChanged()
        {
            long stopTime = selectedDateTime.Ticks;
            if (stopTime <= config.getStartTime())
            {
                stopTime = config.getStartTime()
                    + TimeSpan.FromSeconds(
                    config.getInterval() * littleMasterDevice.getMaxNumberOfReadings()).Ticks;
            }
            config.setStopTime(stopTime);
            txtBoxStopTime.Text = new DateTime(stopTime).ToString("dd-MMM-yyyy HH:mm:ss");
            calculateNumberOfReadings();
        }

        /// <summary>
        /// Resets the tracked device clock to the PC clock, and moves the start and stop text to
        /// the same moment in the selected zone. The stop text is only moved when the batch type is
        /// not RollOver.
        /// </summary>
        private void btnClockDateTime_Click(object sender, EventArgs e)
        {
            currentDateTime = DateTime.Now;
            txtBoxCurrentTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy HH:mm:ss");
            txtBoxCurrentUTCTime.Text = currentDateTime.ToUniversalTime().ToString("dd-MMM-yyyy HH:mm:ss");
            txtBoxStartTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy HH:mm:ss");
            if (!rbBatchTypeRollOver.Checked)
            {
                txtBoxStopTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy HH:mm:ss");
            }
        }

        /// <summary>
        /// Releases designer components. The popup form and the Load handler's timer are not stored
        /// in components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer-built layout. The hour up-down has a maximum of 24, and minutes and seconds
        /// have a maximum of 60. The ValueChanged handlers treat reaching those maxima as a signal
        /// to wrap. The hidden current-time button and the shared batch-type handler are also set
        /// up here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetupBatchOnLM));
            this.cmdEdit = new System.Windows.Forms.Button();
            this.cmdConfigureBatch = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.groupBoxDisplay = new System.Windows.Forms.GroupBox();
            this.rbPermenantOn = new System.Windows.Forms.RadioButton();
            this.rbAutoDisplay = new System.Windows.Forms.RadioButton();
            this.groupBoxDateTime = new System.Windows.Forms.GroupBox();
            this.txtBoxCurrentUTCTime = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBoxStopTime = new System.Windows.Forms.TextBox();
            this.txtBoxStartTime = new System.Windows.Forms.TextBox();
            this.txtBoxCurrentTime = new System.Windows.Forms.TextBox();
            this.btnClockDateTime = new System.Windows.Forms.Button();
            this.btnStopDateTime = new System.Windows.Forms.Button();
            this.btnStartDateTime = new System.Windows.Forms.Button();
            this.btnCurrentDateTime = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBoxReadings = new System.Windows.Forms.GroupBox();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.lblMinute = new System.Windows.Forms.Label();
            this.lblHour = new System.Windows.Forms.Label();
            this.hourNumUpDown = new System.Windows.Forms.NumericUpDown();
            this.minNumUpDown = new System.Windows.Forms.NumericUpDown();
            this.secNumUpDown = new System.Windows.Forms.NumericUpDown();
            this.txtBoxNumOfReadings = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBoxID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBoxBatchName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbTempUnit = new System.Windows.Forms.ComboBox();
            this.gBoxBatchParameters = new System.Windows.Forms.GroupBox();
            this.cmbTimeZone = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxBatchType = new System.Windows.Forms.GroupBox();
            this.rbBatchTypeStopOnFull = new System.Windows.Forms.RadioButton();
            this.rbBatchTypeRollOver = new System.Windows.Forms.RadioButton();
            this.groupBoxDisplay.SuspendLayout();
            this.groupBoxDateTime.SuspendLayout();
            this.groupBoxReadings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hourNumUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secNumUpDown)).BeginInit();
            this.gBoxBatchParameters.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxBatchType.SuspendLayout();
            this.SuspendLayout();
            // 
            // hourNumUpDown
            // 
            this.hourNumUpDown.BackColor = System.Drawing.Color.White;
            this.hourNumUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hourNumUpDown.Location = new System.Drawing.Point(166, 32);
            this.hourNumUpDown.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.hourNumUpDown.Name = "hourNumUpDown";
            this.hourNumUpDown.ReadOnly = true;
            this.hourNumUpDown.Size = new System.Drawing.Size(34, 20);
            this.hourNumUpDown.TabIndex = 8;
            // 
            // rbAutoDisplay
            // 
            this.rbAutoDisplay.AutoSize = true;
            this.rbAutoDisplay.Checked = true;
            this.rbAutoDisplay.Location = new System.Drawing.Point(26, 19);
            this.rbAutoDisplay.Name = "rbAutoDisplay";
            this.rbAutoDisplay.Size = new System.Drawing.Size(117, 17);
            this.rbAutoDisplay.TabIndex = 0;
            this.rbAutoDisplay.TabStop = true;
            this.rbAutoDisplay.Text = "Auto Off Display";
            this.rbAutoDisplay.UseVisualStyleBackColor = true;
            // 
            // rbPermenantOn
            // 
            this.rbPermenantOn.AutoSize = true;
            this.rbPermenantOn.Location = new System.Drawing.Point(177, 19);
            this.rbPermenantOn.Name = "rbPermenantOn";
            this.rbPermenantOn.Size = new System.Drawing.Size(105, 17);
            this.rbPermenantOn.TabIndex = 1;
            this.rbPermenantOn.Text = "Permenant On";
            this.rbPermenantOn.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(23, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Store Interval";
            // 
            // groupBoxDisplay
            // 
            this.groupBoxDisplay.Controls.Add(this.rbPermenantOn);
            this.groupBoxDisplay.Controls.Add(this.rbAutoDisplay);
            this.groupBoxDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxDisplay.Location = new System.Drawing.Point(336, 251);
            this.groupBoxDisplay.Name = "groupBoxDisplay";
            this.groupBoxDisplay.Size = new System.Drawing.Size(294, 49);
            this.groupBoxDisplay.TabIndex = 10;
            this.groupBoxDisplay.TabStop = false;
            this.groupBoxDisplay.Text = "Display";
            // 
            // groupBoxDateTime
            // 
            this.groupBoxDateTime.Controls.Add(this.txtBoxCurrentUTCTime);
            this.groupBoxDateTime.Controls.Add(this.label3);
            this.groupBoxDateTime.Controls.Add(this.txtBoxStopTime);
            this.groupBoxDateTime.Controls.Add(this.txtBoxStartTime);
            this.groupBoxDateTime.Controls.Add(this.txtBoxCurrentTime);
            this.groupBoxDateTime.Controls.Add(this.btnClockDateTime);
            this.groupBoxDateTime.Controls.Add(this.btnStopDateTime);
            this.groupBoxDateTime.Controls.Add(this.btnStartDateTime);
            this.groupBoxDateTime.Controls.Add(this.btnCurrentDateTime);
            this.groupBoxDateTime.Controls.Add(this.label12);
            this.groupBoxDateTime.Controls.Add(this.label11);
            this.groupBoxDateTime.Controls.Add(this.label10);
            this.groupBoxDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxDateTime.Location = new System.Drawing.Point(336, 71);
            this.groupBoxDateTime.Name = "groupBoxDateTime";
            this.groupBoxDateTime.Size = new System.Drawing.Size(294, 170);
            this.groupBoxDateTime.TabIndex = 9;
            this.groupBoxDateTime.TabStop = false;
            this.groupBoxDateTime.Text = "Date And Time";
            // 
            // txtBoxCurrentUTCTime
            // 
            this.txtBoxCurrentUTCTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxCurrentUTCTime.Location = new System.Drawing.Point(89, 66);
            this.txtBoxCurrentUTCTime.Name = "txtBoxCurrentUTCTime";
            this.txtBoxCurrentUTCTime.ReadOnly = true;
            this.txtBoxCurrentUTCTime.Size = new System.Drawing.Size(120, 20);
            this.txtBoxCurrentUTCTime.TabIndex = 18;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(23, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "UTC";
            // 
            // groupBoxReadings
            // 
            this.groupBoxReadings.Controls.Add(this.lblSeconds);
            this.groupBoxReadings.Controls.Add(this.lblMinute);
            this.groupBoxReadings.Controls.Add(this.lblHour);
            this.groupBoxReadings.Controls.Add(this.hourNumUpDown);
            this.groupBoxReadings.Controls.Add(this.minNumUpDown);
            this.groupBoxReadings.Controls.Add(this.secNumUpDown);
            this.groupBoxReadings.Controls.Add(this.txtBoxNumOfReadings);
            this.groupBoxReadings.Controls.Add(this.label9);
            this.groupBoxReadings.Controls.Add(this.label5);
            this.groupBoxReadings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxReadings.Location = new System.Drawing.Point(13, 146);
            this.groupBoxReadings.Name = "groupBoxReadings";
            this.groupBoxReadings.Size = new System.Drawing.Size(294, 99);
            this.groupBoxReadings.TabIndex = 8;
            this.groupBoxReadings.TabStop = false;
            this.groupBoxReadings.Text = "Readings";
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeconds.Location = new System.Drawing.Point(252, 16);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(20, 13);
            this.lblSeconds.TabIndex = 11;
            this.lblSeconds.Text = "sc";
            // 
            // lblMinute
            // 
            this.lblMinute.AutoSize = true;
            this.lblMinute.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinute.Location = new System.Drawing.Point(212, 16);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(23, 13);
            this.lblMinute.TabIndex = 10;
            this.lblMinute.Text = "mn";
            // 
            // lblHour
            // 
            this.lblHour.AutoSize = true;
            this.lblHour.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHour.Location = new System.Drawing.Point(175, 16);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(18, 13);
            this.lblHour.TabIndex = 9;
            this.lblHour.Text = "hr";
            // 
            // minNumUpDown
            // 
            this.minNumUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.minNumUpDown.Location = new System.Drawing.Point(206, 32);
            this.minNumUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.minNumUpDown.Name = "minNumUpDown";
            this.minNumUpDown.Size = new System.Drawing.Size(36, 20);
            this.minNumUpDown.TabIndex = 7;
            this.minNumUpDown.ValueChanged += new System.EventHandler(this.minNumUpDown_ValueChanged_1);
            // 
            // secNumUpDown
            // 
            this.secNumUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secNumUpDown.Location = new System.Drawing.Point(248, 32);
            this.secNumUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.secNumUpDown.Name = "secNumUpDown";
            this.secNumUpDown.Size = new System.Drawing.Size(34, 20);
            this.secNumUpDown.TabIndex = 6;
            this.secNumUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.secNumUpDown.ValueChanged += new System.EventHandler(this.secNumUpDown_ValueChanged_1);
            // 
            // txtBoxNumOfReadings
            // 
            this.txtBoxNumOfReadings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxNumOfReadings.Location = new System.Drawing.Point(166, 66);
            this.txtBoxNumOfReadings.Name = "txtBoxNumOfReadings";
            this.txtBoxNumOfReadings.Size = new System.Drawing.Size(116, 20);
            this.txtBoxNumOfReadings.TabIndex = 4;

            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(23, 73);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(124, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Number Of Readings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(18, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID Number";
            // 
            // txtBoxID
            // 
            this.txtBoxID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxID.Location = new System.Drawing.Point(165, 31);
            this.txtBoxID.Name = "txtBoxID";
            this.txtBoxID.Size = new System.Drawing.Size(120, 20);
            this.txtBoxID.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(18, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Batch Name";
            // 
            // txtBoxBatchName
            // 
            this.txtBoxBatchName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxBatchName.Location = new System.Drawing.Point(165, 66);
            this.txtBoxBatchName.MaxLength = 100;
            this.txtBoxBatchName.Name = "txtBoxBatchName";
            this.txtBoxBatchName.Size = new System.Drawing.Size(120, 20);
            this.txtBoxBatchName.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(18, 106);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(130, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Unit Temperature C/F";
            // 
            // cmbTempUnit
            // 
            this.cmbTempUnit.Enabled = false;
            this.cmbTempUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbTempUnit.FormattingEnabled = true;
            this.cmbTempUnit.Items.AddRange(new object[] {
            "Deg C",
            "Deg F"});
            this.cmbTempUnit.Location = new System.Drawing.Point(165, 103);
            this.cmbTempUnit.Name = "cmbTempUnit";
            this.cmbTempUnit.Size = new System.Drawing.Size(120, 21);
            this.cmbTempUnit.TabIndex = 15;
            // 
            // gBoxBatchParameters
            // 
            this.gBoxBatchParameters.Controls.Add(this.cmbTempUnit);
            this.gBoxBatchParameters.Controls.Add(this.label8);
            this.gBoxBatchParameters.Controls.Add(this.txtBoxBatchName);
            this.gBoxBatchParameters.Controls.Add(this.label2);
            this.gBoxBatchParameters.Controls.Add(this.txtBoxID);
            this.gBoxBatchParameters.Controls.Add(this.label1);
            this.gBoxBatchParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gBoxBatchParameters.Location = new System.Drawing.Point(12, 12);
            this.gBoxBatchParameters.Name = "gBoxBatchParameters";
            this.gBoxBatchParameters.Size = new System.Drawing.Size(295, 134);
            this.gBoxBatchParameters.TabIndex = 0;
            this.gBoxBatchParameters.TabStop = false;
            this.gBoxBatchParameters.Text = "Batch Parameters";
            // 
            // cmbTimeZone
            // 
            this.cmbTimeZone.FormattingEnabled = true;
            this.cmbTimeZone.Location = new System.Drawing.Point(26, 19);
            this.cmbTimeZone.Name = "cmbTimeZone";
            this.cmbTimeZone.Size = new System.Drawing.Size(259, 21);
            this.cmbTimeZone.TabIndex = 11;
            this.cmbTimeZone.SelectedIndexChanged += new System.EventHandler(this.cmbTimeZone_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbTimeZone);
            this.groupBox1.Location = new System.Drawing.Point(336, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(294, 53);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "TimeZone";
            // 
            // groupBoxBatchType
            // 
            this.groupBoxBatchType.Controls.Add(this.rbBatchTypeStopOnFull);
            this.groupBoxBatchType.Controls.Add(this.rbBatchTypeRollOver);
            this.groupBoxBatchType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxBatchType.Location = new System.Drawing.Point(13, 251);
            this.groupBoxBatchType.Name = "groupBoxBatchType";
            this.groupBoxBatchType.Size = new System.Drawing.Size(294, 49);
            this.groupBoxBatchType.TabIndex = 11;
            this.groupBoxBatchType.TabStop = false;
            this.groupBoxBatchType.Text = "Batch Type";
            // 
            // btnCurrentDateTime
            // 
            this.btnCurrentDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCurrentDateTime.Image = global::LMView.Properties.Resources.Calendar;
            this.btnCurrentDateTime.Location = new System.Drawing.Point(253, 22);
            this.btnCurrentDateTime.Name = "btnCurrentDateTime";
            this.btnCurrentDateTime.Size = new System.Drawing.Size(32, 32);
            this.btnCurrentDateTime.TabIndex = 8;
            this.btnCurrentDateTime.UseVisualStyleBackColor = true;
            this.btnCurrentDateTime.Visible = false;
            this.btnCurrentDateTime.Click += new System.EventHandler(this.btnCurrentDateTime_Click);
            // 
            // btnStartDateTime
            // 
            this.btnStartDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartDateTime.Image = global::LMView.Properties.Resources.Calendar;
            this.btnStartDateTime.Location = new System.Drawing.Point(215, 91);
            this.btnStartDateTime.Name = "btnStartDateTime";
            this.btnStartDateTime.Size = new System.Drawing.Size(32, 32);
            this.btnStartDateTime.TabIndex = 9;
            this.btnStartDateTime.UseVisualStyleBackColor = true;
            this.btnStartDateTime.Click += new System.EventHandler(this.btnStartDateTime_Click);
            // 
            // txtBoxStopTime
            // 
            this.txtBoxStopTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxStopTime.Location = new System.Drawing.Point(89, 136);
            this.txtBoxStopTime.Name = "txtBoxStopTime";
            this.txtBoxStopTime.ReadOnly = true;
            this.txtBoxStopTime.Size = new System.Drawing.Size(120, 20);
            this.txtBoxStopTime.TabIndex = 16;
            // 
            // txtBoxStartTime
            // 
            this.txtBoxStartTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxStartTime.Location = new System.Drawing.Point(89, 98);
            this.txtBoxStartTime.Name = "txtBoxStartTime";
            this.txtBoxStartTime.ReadOnly = true;
            this.txtBoxStartTime.Size = new System.Drawing.Size(120, 20);
            this.txtBoxStartTime.TabIndex = 15;
            // 
            // txtBoxCurrentTime
            // 
            this.txtBoxCurrentTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxCurrentTime.Location = new System.Drawing.Point(89, 29);
            this.txtBoxCurrentTime.Name = "txtBoxCurrentTime";
            this.txtBoxCurrentTime.ReadOnly = true;
            this.txtBoxCurrentTime.Size = new System.Drawing.Size(120, 20);
            this.txtBoxCurrentTime.TabIndex = 14;
            // 
            // btnClockDateTime
            // 
            this.btnClockDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClockDateTime.Image = global::LMView.Properties.Resources.Clock;
            this.btnClockDateTime.Location = new System.Drawing.Point(215, 22);
            this.btnClockDateTime.Name = "btnClockDateTime";
            this.btnClockDateTime.Size = new System.Drawing.Size(32, 32);
            this.btnClockDateTime.TabIndex = 11;
            this.btnClockDateTime.UseVisualStyleBackColor = true;
            this.btnClockDateTime.Click += new System.EventHandler(this.btnClockDateTime_Click);
            // 
            // btnStopDateTime
            // 
            this.btnStopDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStopDateTime.Image = global::LMView.Properties.Resources.Calendar;
            this.btnStopDateTime.Location = new System.Drawing.Point(215, 129);
            this.btnStopDateTime.Name = "btnStopDateTime";
            this.btnStopDateTime.Size = new System.Drawing.Size(32, 32);
            this.btnStopDateTime.TabIndex = 10;
            this.btnStopDateTime.UseVisualStyleBackColor = true;
            this.btnStopDateTime.Click += new System.EventHandler(this.btnStopDateTime_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(23, 139);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(33, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Stop";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(23, 101);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(34, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Start";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(23, 36);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "Current";
            // 
            // cmdEdit
            // 
            this.cmdEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdEdit.Location = new System.Drawing.Point(146, 319);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(75, 23);
            this.cmdEdit.TabIndex = 3;
            this.cmdEdit.Text = "&Edit";
            this.cmdEdit.UseVisualStyleBackColor = true;
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // cmdConfigureBatch
            // 
            this.cmdConfigureBatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdConfigureBatch.Location = new System.Drawing.Point(240, 319);
            this.cmdConfigureBatch.Name = "cmdConfigureBatch";
            this.cmdConfigureBatch.Size = new System.Drawing.Size(106, 23);
            this.cmdConfigureBatch.TabIndex = 4;
            this.cmdConfigureBatch.Text = "&Configure Batch";
            this.cmdConfigureBatch.UseVisualStyleBackColor = true;
            this.cmdConfigureBatch.Click += new System.EventHandler(this.cmdConfigureBatch_Click);
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(461, 319);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnReset
            // 
            this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReset.Location = new System.Drawing.Point(362, 319);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "&Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // rbBatchTypeStopOnFull
            // 
            this.rbBatchTypeStopOnFull.AutoSize = true;
            this.rbBatchTypeStopOnFull.Checked = true;
            this.rbBatchTypeStopOnFull.Location = new System.Drawing.Point(177, 19);
            this.rbBatchTypeStopOnFull.Name = "rbBatchTypeStopOnFull";
            this.rbBatchTypeStopOnFull.Size = new System.Drawing.Size(95, 17);
            this.rbBatchTypeStopOnFull.TabIndex = 1;
            this.rbBatchTypeStopOnFull.TabStop = true;
            this.rbBatchTypeStopOnFull.Text = "Stop On Full";
            this.rbBatchTypeStopOnFull.UseVisualStyleBackColor = true;
            this.rbBatchTypeStopOnFull.CheckedChanged += new System.EventHandler(this.rbBatchTypeRollOver_CheckedChanged);
            // 
            // rbBatchTypeRollOver
            // 
            this.rbBatchTypeRollOver.AutoSize = true;
            this.rbBatchTypeRollOver.Location = new System.Drawing.Point(26, 19);
            this.rbBatchTypeRollOver.Name = "rbBatchTypeRollOver";
            this.rbBatchTypeRollOver.Size = new System.Drawing.Size(74, 17);
            this.rbBatchTypeRollOver.TabIndex = 0;
            this.rbBatchTypeRollOver.Text = "RollOver";
            this.rbBatchTypeRollOver.UseVisualStyleBackColor = true;
            this.rbBatchTypeRollOver.CheckedChanged += new System.EventHandler(this.rbBatchTypeRollOver_CheckedChanged);
            // 
            // SetupBatchOnLM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 354);
            this.Controls.Add(this.groupBoxBatchType);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxDisplay);
            this.Controls.Add(this.groupBoxDateTime);
            this.Controls.Add(this.groupBoxReadings);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.cmdConfigureBatch);
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.gBoxBatchParameters);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupBatchOnLM";
            this.Text = "Setup Batch On LM";
            this.Load += new System.EventHandler(this.SetupBatchOnLM_Load);
            this.groupBoxDisplay.ResumeLayout(false);
            this.groupBoxDisplay.PerformLayout();
            this.groupBoxDateTime.ResumeLayout(false);
            this.groupBoxDateTime.PerformLayout();
            this.groupBoxReadings.ResumeLayout(false);
            this.groupBoxReadings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hourNumUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secNumUpDown)).EndInit();
            this.gBoxBatchParameters.ResumeLayout(false);
            this.gBoxBatchParameters.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBoxBatchType.ResumeLayout(false);
            this.groupBoxBatchType.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Control values are loaded before the interval ValueChanged handlers are attached, so
        /// filling the up-downs does not write back into config. Any exception is only shown in a
        /// message box, which can leave later controls unfilled.
        /// </summary>
        private void SetupBatchOnLM_Load(object sender, EventArgs e)
        {
            try
            {
                isPageload = true;
                // The zone must be resolved before any text is formatted, because ConvertTime
                // below needs it.
                int tzId = objSetUpBatchOnLM.timeZoneSelection_;
                string strID = Constants.GetEnumDescription((Constants.enumTimeZone)tzId);
                timeZone = TimeZoneInfo.FindSystemTimeZoneById(strID);

                txtBoxNumOfReadings.Enabled = false;
                txtBoxNumOfReadings.BackColor = Color.White;

                // A local WinForms timer advances the displayed clock once per second through
                // currentTimeUpdate.
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                t.Enabled = true;
                t.Interval = 1000;
                t.Tick += new EventHandler(currentTimeUpdate);

                txtBoxID.Text = objSetUpBatchOnLM.operatorNameField_;
                txtBoxBatchName.Text = objSetUpBatchOnLM.batchNameField_;

                DateTime now = objSetUpBatchOnLM.currentDateField_;
                txtBoxCurrentTime.Text = TimeZoneInfo.ConvertTime(now, timeZone).ToString("dd-MMM-yyyy HH:mm:ss");
                txtBoxCurrentUTCTime.Text = now.ToUniversalTime().ToString("dd-MMM-yyyy HH:mm:ss");
                txtBoxStartTime.Text = objSetUpBatchOnLM.startDateField_.ToString("dd-MMM-yyyy HH:mm:ss");
                txtBoxStopTime.Text = objSetUpBatchOnLM.stopDateField_.ToString("dd-MMM-yyyy HH:mm:ss");
                cmbTempUnit.SelectedIndex = (objSetUpBatchOnLM.tempUnit_ == 'C') ? 0 : 1;

                if (objSetUpBatchOnLM.bDisplayPermenantOn)
                    rbPermenantOn.Checked = true;
                else
                    rbPermenantOn.Checked = false;

                if (objSetUpBatchOnLM.bBatchType)
                    rbBatchTypeRollOver.Checked = true;
                else
                    rbBatchTypeRollOver.Checked = false;

                long lInterval = objSetUpBatchOnLM.intervalField_;

                // The stored interval is in milliseconds and is split into its parts. For example,
                // 5,430,000 ms shows as 1 h 30 m 30 s. The Hours part is 0–23, which fits the
                // up-down's limit.
                hourNumUpDown.Value = TimeSpan.FromMilliseconds(lInterval).Hours;
                minNumUpDown.Value = TimeSpan.FromMilliseconds(lInterval).Minutes;
                secNumUpDown.Value = TimeSpan.FromMilliseconds(lInterval).Seconds;

                // The recount runs for its limit check, and then its text is replaced by the
                // reading count stored on the device.
                calculateNumberOfReadings();
                txtBoxNumOfReadings.Text = objSetUpBatchOnLM.numberOfReadingsField_.ToString();

                //list to store all timedzone
                Dictionary<int, string> lstTimeZone = new Dictionary<int, string>();
                // Only enum zones that the system can resolve are listed. Failed lookups are
                // skipped silently.
                foreach (int tzID in Enum.GetValues(typeof(Constants.enumTimeZone)))
                {
                    string strTimeZone = Constants.GetEnumDescription((Constants.enumTimeZone)tzID);
                    TimeZoneInfo t1;
                    try
                    {
                        t1 = TimeZoneInfo.FindSystemTimeZoneById(strTimeZone);
                        lstTimeZone.Add(tzID, t1.DisplayName);
                    }
                    catch (Exception) { }
                }

                cmbTimeZone.DataSource = new BindingSource(lstTimeZone, null);
                cmbTimeZone.DisplayMember = "Value";
                cmbTimeZone.ValueMember = "Key";

                string strIDLM = Constants.GetEnumDescription((Constants.enumTimeZone)tzId);
                TimeZoneInfo tzLM = TimeZoneInfo.FindSystemTimeZoneById(strIDLM);
                // KeyValuePair compares by value, so a newly built pair selects the matching bound
                // item. This raises SelectedIndexChanged while isPageload is still true.
                cmbTimeZone.SelectedItem = new KeyValuePair<int, string>(tzId, tzLM.DisplayName);

                txtBoxNumOfReadings.Enabled = false;
                bIsValidationRequired = true;

                hourNumUpDown.ValueChanged += new EventHandler(hourNumUpDown_ValueChanged);
                minNumUpDown.ValueChanged += new EventHandler(minNumUpDown_ValueChanged);
                secNumUpDown.ValueChanged += new EventHandler(secNumUpDown_ValueChanged);

                currentDateTime = objSetUpBatchOnLM.currentDateField_;
                // Editing stays locked until the user confirms through Edit.
                makeEnabled(false);

                // For sensor types 'B' and 'H', an interval under 3 s is raised to 3 s. Because
                // the handlers are already attached, this also updates config. The minimum
                // accepted by validation stays 5 s.
                if (objSetUpBatchOnLM.SupportedSensors_ == 'B' || objSetUpBatchOnLM.SupportedSensors_ == 'H')
                {
                    if (hourNumUpDown.Value == 0 && minNumUpDown.Value == 0 && secNumUpDown.Value < 3)
                        secNumUpDown.Value = 3;

                    iMinBatchIntervalInSecound = 5;
                }

                isPageload = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 10,000,000 ticks is one second, matching the timer's 1000 ms interval. The clock drifts
        /// from the device if timer ticks are delayed.
        /// </summary>
        private void currentTimeUpdate(object sender, EventArgs e)
        {
            currentDateTime = new DateTime((currentDateTime.Ticks + 10000000));
            txtBoxCurrentTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy HH:mm:ss");
            txtBoxCurrentUTCTime.Text = currentDateTime.ToUniversalTime().ToString("dd-MMM-yyyy HH:mm:ss");
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            makeEnabled(false);
            this.Close();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            reset();
        }

        /// <summary>
        /// Clears only the three text boxes. The times, interval and options stay as they are.
        /// </summary>
        private void reset()
        {
            txtBoxID.Text = "";
            txtBoxBatchName.Text = "";
            txtBoxNumOfReadings.Text = "";
        }

        /// <summary>
        /// In multiple-device mode, the first device gets full validation. Later rounds only check
        /// the 10-character limits and reuse the times, interval and options already on the form.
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
                // The validation flag is cleared only after the first device is configured and the
                // user has not aborted. It stays cleared for the rest of the run.
                if (bIsValidationRequired)
                {
                    if (validateInputData())
                    { 
                        singleDeviceBatchConfig();
                        if (!bIsBatchConfigAborted)
                        {
                            multipleDeviceBatchConfig();
                            bIsValidationRequired = false;
                            makeEnableForMultiDevice();
                        }
                    }
                }
                else if (txtBoxID.Text.TrimEnd().Length > 10 || txtBoxBatchName.Text.TrimEnd().Length > 10)
                {
                    MyMessageBox.ShowBox("ID Number and Batch Name must be less then or equal to 10 \ncharacters", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                }
                else
                {
                    singleDeviceBatchConfig();
                    if (!bIsBatchConfigAborted)
                    {
                        multipleDeviceBatchConfig();
                        makeEnableForMultiDevice();
                    }
                }
            }
        }

        /// <summary>
        /// Copies every control into the helper and calls configureBatch. On success, editing is
        /// locked again.
        /// </summary>
        private void singleDeviceBatchConfig()
        {
            bIsBatchConfigAborted = false;
            if (rbPermenantOn.Checked)
            {
                DialogResult dr = MyMessageBox.ShowBox("Battery life will be significantly reduce. \nDo you want to continue with this configruation."
                    , "Information", MyMessageBox.MyMessageButtons.YesNo, MyMessageBox.MyMessageIcon.Information);

                switch (dr)
                {
                    case DialogResult.Yes:
                        break;
                    case DialogResult.No:
                        makeEnabled(true);
                        bIsBatchConfigAborted = true;
                        return;
                }
            }
            
            // Pads to exactly ten characters. For example, "AB" becomes "AB" plus eight spaces.
            // Substring relies on the trimmed length being at most 10, which validation and the
            // multiple-device length check ensure.
            objSetUpBatchOnLM.operatorNameField = txtBoxID.Text.TrimEnd() + ("          ".Substring(txtBoxID.Text.TrimEnd().Length));
            objSetUpBatchOnLM.batchNameField = txtBoxBatchName.Text.TrimEnd() + ("          ".Substring(txtBoxBatchName.Text.TrimEnd().Length));

            // The boxes are parsed back as local times in the displayed form, and config is not
            // consulted here.
            objSetUpBatchOnLM.startDateField = DateTime.Parse(txtBoxStartTime.Text);
            objSetUpBatchOnLM.stopDateField = DateTime.Parse(txtBoxStopTime.Text);
            objSetUpBatchOnLM.currentDateField = DateTime.Parse(txtBoxCurrentTime.Text);
            objSetUpBatchOnLM.tempUnit = (cmbTempUnit.SelectedIndex == 0) ? 'C' : 'F';
            objSetUpBatchOnLM.bDisplayPermenantOn = rbPermenantOn.Checked;
            // SelectedValue is the Key of the bound pair, because ValueMember is "Key".
            objSetUpBatchOnLM.timeZoneSelection = (int)cmbTimeZone.SelectedValue;
            objSetUpBatchOnLM.bBatchType = rbBatchTypeRollOver.Checked;

            try
            {
                objSetUpBatchOnLM.configureBatch();
                makeEnabled(false);
            }
            catch (Exception)
            {
                // On failure, a single-device setup closes the form. In both modes the main view
                // refreshes. bIsBatchConfigAborted stays false here, so a multiple-device run
                // still goes on to the next device.
                if (!bIsMultipleDeviceSetup)
                    this.Close();
                lmDisp.showSingleMEIData();
            }
        }

        /// <summary>
        /// Switches to the next device. It reconnects through a new LittleMasterMain, checks that
        /// the device matches, and reloads config and the helper for it. The form is then left for
        /// the user to press Configure Batch again.
        /// </summary>
        private void multipleDeviceBatchConfig()
        {
            try
            {
                // When the previous attempt found no device, these values are kept, so the retry
                // still compares against the last device that was configured.
                if (littleMasterDevice != null)
                {
                    cPrevDeviceSencerType
                        = littleMasterDevice.getSupportedSensors();
                    iPrevDeviceMaxNoOfReadings
                        = littleMasterDevice.getMaxNumberOfReadings();
                }

                DialogResult dr = MyMessageBox.ShowBox("Do you want setup batch on other device. "
                        + "\nplease attach new device and click OK button."
                        , "Multiple Batch Setup", MyMessageBox.MyMessageButtons.OKCancel, MyMessageBox.MyMessageIcon.Information);

                switch (dr)
                {
                    case DialogResult.OK:

                        // The old connection is set offline and its port is closed before a new
                        // LittleMasterMain is built.
                        littleMasterMain.setOffline(true);
                        littleMasterMain.closeCommPort();

                        littleMasterMain = null;
                        littleMasterMain = new LittleMasterMain(lmDisp);
                        littleMasterMain.setOffline(Constants.OFFLINE);

                        littleMasterDevice = littleMasterMain.littleMasterDevice;

                        if (littleMasterDevice == null)
                        {
                            MyMessageBox.ShowBox("Batch Setup not possible. \nConnected device has communication problem."
                            , "Multiple Batch Setup", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                            // This retries by recursion while the user keeps choosing OK. When the
                            // recursive call returns, this call ends, since the retry has already
                            // handled the device.
                            multipleDeviceBatchConfig();
                            return;
                        }

                        // A mismatched device ends the run here. The form stays open with the old
                        // settings, and config still refers to the previous device.
                        if (!validateDeviceForMultipleBatch(littleMasterDevice))
                        {
                            MyMessageBox.ShowBox("Batch Setup not possible. \nConnected device has different configuration from batch setup."
                            , "Multiple Batch Setup", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                            return;
                        }

                        config = littleMasterDevice.getBatchConfiguration();
                        objSetUpBatchOnLM = new clsSetUpBatchOnLM(littleMasterMain);

                        // If the device clock lies strictly between the batch's start and stop, a
                        // batch is running. The user is asked whether to stop it, and the method
                        // returns either way without reconfiguring.
                        DateTime dt = littleMasterDevice.getDeviceRTC();
                        if (config.getStartTime() < dt.Ticks && dt.Ticks < config.getStopTime())
                        {
                            DialogResult dr1 = MyMessageBox.ShowBox("Batch is Running. \nDo you want to stop batch for batch configuration."
                                , "Stop Batch", MyMessageBox.MyMessageButtons.YesNo, MyMessageBox.MyMessageIcon.Information);

                            switch (dr1)
                            {
                                case DialogResult.Yes:
                                    bool bRet = littleMasterMain.stopBatch();
                                    makeEnabled(bRet);
                                    Logger.Log("    ****    Stopped the batch. Not Downloaded    ****    ");
                                    break;
                                case DialogResult.No:
                                    makeEnabled(false);
                                    Logger.Log("    ****    Batch not Stopped and Not Downloaded    ****    ");
                                    break;
                            }
                            return;
                        }
                        break;
                    // Cancel ends the run: the form closes and the main view goes offline.
                    case DialogResult.Cancel:
                        this.Close();
                        lmDisp.goOffline();
                        break;
                }
            }
            catch (Exception)
            {
                MyMessageBox.ShowBox("Error : C0007\nError Communicating With Device....", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                // Communication errors retry through recursion after each warning. Every failed
                // attempt adds one nested call.
                multipleDeviceBatchConfig();
            }
        }

        /// <summary>
        /// Devices match only when both the sensor type character and the maximum reading count are
        /// equal.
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
        /// The checks run in order and stop at the first failure, each with its own message. The
        /// order is: name lengths, numeric parts, interval range, blank fields, start time, then
        /// reading count.
        /// </summary>
        private bool validateInputData()
        {
            if (txtBoxID.Text.TrimEnd().Length > 10)
            {
                MyMessageBox.ShowBox("ID Number must be less then or equal to 10 \ncharacters", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return false;
            }

            if (txtBoxBatchName.Text.TrimEnd().Length > 10)
            {
                MyMessageBox.ShowBox("Batch Name must be less then or equal to 10 \ncharacters", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return false;
            }

            if (!Constants.IsNumeric(hourNumUpDown.Value.ToString()))
            {
                MyMessageBox.ShowBox("Hour must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }

            if (!Constants.IsNumeric(minNumUpDown.Value.ToString()))
            {
                MyMessageBox.ShowBox("Minute must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }

            if (!Constants.IsNumeric(secNumUpDown.Value.ToString()))
            {
                MyMessageBox.ShowBox("Seconds must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }

            // h is hours, m is total minutes and s is total seconds. For example, 0 h 2 m 5 s
            // gives m = 2 and s = 125.
            int h = (int)hourNumUpDown.Value;
            int m = (h * 60) + (int)minNumUpDown.Value;
            int s = (m * 60) + (int)secNumUpDown.Value;

            // The first two branches give the same message. Zero also fails the second test, since
            // 0 is less than the minimum.
            if (h == 0 && m == 0 && s == 0)
            {
                MyMessageBox.ShowBox("Store Interval must be greater than or equal \nto " + iMinBatchIntervalInSecound.ToString() + " seconds. Please Enter Again.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            else if (h == 0 && m == 0 && s < iMinBatchIntervalInSecound)
            {
                MyMessageBox.ShowBox("Store Interval must be greater than or equal \nto " + iMinBatchIntervalInSecound.ToString() + " seconds. Please Enter Again.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            else if ((h >= 18 && m > 0) || (h >= 18 && s < iMinBatchIntervalInSecound))
            {
                MyMessageBox.ShowBox("Store Interval must be less than 18 hours \nPlease Enter Again", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            // These checks use the untrimmed length, so text made only of spaces is not treated as
            // blank.
            if (txtBoxID.Text.Length == 0)
            {
                MyMessageBox.ShowBox("ID Number can not be blank", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            else if (txtBoxBatchName.Text.Length == 0)
            {
                MyMessageBox.ShowBox("Batch Name can not be blank", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }

            // The start stored in config must not be earlier than the tracked device clock
            // converted to the selected zone.
            long lStartTime = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).Ticks;

            if (config.getStartTime() < lStartTime)
            {
                MyMessageBox.ShowBox("Start time can not be earlier than current time", "Input Error Message",MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                
                return false;
            }

            if (!calculateNumberOfReadings())
                return false;
            return true;
        }

        /// <summary>
        /// Runs on every change after loading, and also when the handler itself sets the value,
        /// which re-enters it. For example, 0 h 0 m 59 s stepped up reaches 60, wraps to 0, and the
        /// re-entered call finds all zero and sets 1. Seconds do not carry into minutes.
        /// </summary>
        private void secNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (secNumUpDown.Value < 0)
            {
                secNumUpDown.Value = secNumUpDown.Maximum - 1;
            }

            if (secNumUpDown.Value == 0 && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
            {
                secNumUpDown.Value = 1;
            }

            if (secNumUpDown.Value == secNumUpDown.Maximum)
            {
                secNumUpDown.Value = 0;
            }
            updateInterval();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// Reaching 60 carries into the hour. For example, 0 h 59 m up gives 1 h 0 m. An all-zero
        /// interval forces one minute, not one second.
        /// </summary>
        private void minNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (minNumUpDown.Value < 0)
            {
                minNumUpDown.Value = minNumUpDown.Maximum - 1;
            }

            if (secNumUpDown.Value == 0 && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
            {
                minNumUpDown.Value = 1;
            }

            if (minNumUpDown.Value == minNumUpDown.Maximum)
            {
                hourNumUpDown.Value = hourNumUpDown.Value + 1;
                minNumUpDown.Value = 0;
            }
            updateInterval();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// 24 wraps to 0. With minutes and seconds at zero, the re-entered call then sees all zero
        /// and sets the hour to 1. For example, 23 h 0 m 0 s up ends at 1 h.
        /// </summary>
        private void hourNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (hourNumUpDown.Value < 0)
                hourNumUpDown.Value = hourNumUpDown.Maximum - 1;

            if (secNumUpDown.Value == 0 && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
                hourNumUpDown.Value = 1;
            if (hourNumUpDown.Value == 24)
                hourNumUpDown.Value = 0;

            updateInterval();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// Enables or disables every editing control together. The reading-count box is always
        /// disabled. The stop-time button and Edit are not changed here, and enabling moves focus
        /// to the ID box.
        /// </summary>
        private void makeEnabled(bool value)
        {
            txtBoxID.Enabled = value;
            txtBoxBatchName.Enabled = value;
            hourNumUpDown.Enabled = value;
            minNumUpDown.Enabled = value;
            secNumUpDown.Enabled = value;
            txtBoxNumOfReadings.Enabled = value;
            btnCurrentDateTime.Enabled = value;
            btnStartDateTime.Enabled = value;
            btnClockDateTime.Enabled = value;
            cmbTempUnit.Enabled = value;
            cmbTimeZone.Enabled = value;
            groupBoxDisplay.Enabled = value;
            groupBoxBatchType.Enabled = value;
            txtBoxNumOfReadings.Enabled = false;
            btnReset.Enabled = value;
            cmdConfigureBatch.Enabled = value;

            if (value)
            {
                txtBoxID.SelectAll();
                txtBoxID.Focus();
            }
        }

        /// <summary>
        /// For later devices in a multiple-device run, only the ID, name and Configure Batch are
        /// left usable.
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
        /// Compares the device clock with config's start and stop. Before the start, it offers
        /// reconfiguration. Strictly inside the window, it offers stop or stop-and-download. After
        /// the stop, it offers a download first. A clock exactly equal to start or stop matches no
        /// case.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            DateTime dtime = littleMasterDevice.getDeviceRTC();

            if (dtime.Ticks < config.getStartTime())
            {
                DialogResult dr = MyMessageBox.ShowBox(
                    "Batch is configured to start at " + this.objSetUpBatchOnLM.startDateField_.ToString() + " \nDo you want to reconfigure?",
                    "User Input",
                    MyMessageBox.MyMessageButtons.YesNo,
                    MyMessageBox.MyMessageIcon.Information);

                switch (dr)
                {
                    case DialogResult.Yes:
                        makeEnabled(true);
                        return;
                    case DialogResult.No:
                        makeEnabled(false);
                        return;
                }
            }

            if (config.getStartTime() < dtime.Ticks && dtime.Ticks < config.getStopTime())
            {
                DialogResult dr = MyMessageBox.ShowBox(
                    "Batch is Running\nWill You Like To...",
                    "Confirm Download",
                    MyMessageBox.MyMessageButtons.StopBatch,
                    MyMessageBox.MyMessageIcon.Information);

                switch (dr)
                {
                    // Abort stops the batch without downloading, and editing is enabled only if
                    // the stop succeeded.
                    case DialogResult.Abort:
                        bool bRet = littleMasterMain.stopBatch();
                        makeEnabled(bRet);
                        Logger.Log("    ****    Stopped the batch. Not Downloaded    ****    ");
                        return;
                    // Retry closes this form, stops the batch, and downloads it through the main
                    // view.
                    case DialogResult.Retry:
                        this.Close();
                        littleMasterMain.stopBatch();
                        lmDisp.downloadStoredBatchFromLMButton_Click(sender, e);
                        makeEnabled(true);
                        Logger.Log("    ****    Batch stopped and Downloaded    ****    ");
                        return;
                    case DialogResult.Cancel:
                        makeEnabled(false);
                        Logger.Log("    ****    Batch not Stopped and Not Downloaded    ****    ");
                        return;
                }
            }

            if (dtime.Ticks > config.getStopTime())
            {
                DialogResult dr = MyMessageBox.ShowBox(
                    "Please ensure that current batch is downloaded."
                    + "\nIf not then data will be lost."
                    + "\nDo you want to download it first?",
                    "Confirm Download",
                    MyMessageBox.MyMessageButtons.YesNoCancel,
                    MyMessageBox.MyMessageIcon.Information);
                switch (dr)
                {
                    case DialogResult.Yes:

                        // The download only runs when a file name was chosen. Editing is enabled
                        // whether or not it ran.
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.RestoreDirectory = true;
                        saveFileDialog.Title = "Save LM File";
                        saveFileDialog.FileName = "";
                        saveFileDialog.Filter = "LM File|*.lm";
                        // Show dialog 
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Get file name 
                            if (saveFileDialog.FileName != "")
                            {
                                littleMasterMain.FILE_NAME = saveFileDialog.FileName;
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
        /// For Stop On Full, the count is (stop − start) / interval + 1 with integer division. For
        /// example, start 10:00:00, stop 10:01:00 and a 10 s interval give 60/10 + 1 = 7. The limit
        /// comes from getMaxNumberOfEntries, and exceeding it returns false.
        /// </summary>
        private bool calculateNumberOfReadings()
        {
            if (!rbBatchTypeRollOver.Checked)
            {
                int iNumberOfReadings = ((int)((DateTime.Parse(txtBoxStopTime.Text).Ticks - config.getStartTime()) / TimeSpan.FromSeconds(config.getInterval()).Ticks)) + 1;
                txtBoxNumOfReadings.Text = iNumberOfReadings + "";

                int iMaxSupportedReading = 0;
                iMaxSupportedReading = littleMasterDevice.getMaxNumberOfEntries();
                if (iNumberOfReadings > iMaxSupportedReading)
                {
                    MyMessageBox.ShowBox("Number of Readings must be less than " + iMaxSupportedReading + "\nEither set the appropriate start and/or stop time or \nincrease the interval"
                        , "Warning Message"
                        , MyMessageBox.MyMessageButtons.OK
                        , MyMessageBox.MyMessageIcon.Information);
                    // After the warning, the box shows the device's stored total rather than the
                    // rejected count.
                    txtBoxNumOfReadings.Text = config.getTotalNumberOfReadings() + "";
                    return (false);
                }
            }
            else
            {
                int iMaxSupportedReading = 0;
                iMaxSupportedReading = littleMasterDevice.getMaxNumberOfEntries();
                txtBoxNumOfReadings.Text = iMaxSupportedReading.ToString();
                return true;
            }
            return true;
        }

        /// <summary>
        /// Stores the interval in seconds. For example, 1 h 2 m 3 s gives m = 62 and s = 3723.
        /// </summary>
        private void updateInterval()
        {
            int h = (int)hourNumUpDown.Value;
            int m = (h * 60) + (int)minNumUpDown.Value;
            int s = (m * 60) + (int)secNumUpDown.Value;

            config.setInterval(s);
        }

        /// <summary>
        /// Places the stop so that the maximum number of readings fits exactly: start + interval ×
        /// (max − 1), with the first reading at the start. For example, a 60 s interval with 100
        /// readings gives 5940 s, and the count formula then returns 100.
        /// </summary>
        private void updateStopTime()
        {
            updateInterval();
            double interval = Convert.ToDouble(config.getInterval());
            double maxReadings = Convert.ToDouble(littleMasterDevice.getMaxNumberOfReadings() - 1);
            long stopTime = config.getStartTime() +
                    TimeSpan.FromSeconds(interval * maxReadings).Ticks;
            config.setStopTime(stopTime);
            this.txtBoxStopTime.Text = new DateTime(stopTime).ToString("dd-MMM-yyyy HH:mm:ss");
        }
    }
}
