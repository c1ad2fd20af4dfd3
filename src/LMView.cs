/*
 * Runs the main window of a desktop viewer that opens recorded batch files of temperature and
 * humidity readings and also drives a connected measuring device. On load it sets date and decimal
 * formats from the app settings and sizes the toolbar from the screen. It then disables most
 * actions and either starts the live readout (online, non-default device type) or opens a file
 * named in a startup text file. Opening a file checks its MD5, parses it on a BackgroundWorker,
 * builds six parallel tables with matching per-device columns (initDataTables), fills them
 * (loadDataTables) and merges readings and tags into the grid (showBatchData). Live mode is a
 * second worker that polls the device every ten seconds; almost every device action first cancels
 * it and closes the online CSV writer. The state is shared through instance fields
 * (littleMasterMain, littleMasterFileData, the data tables) and static Constants flags such as
 * OFFLINE.
 */
using AuditTrail;
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Threading;
using System.Windows.Forms;
using com.dalrodor.databaseutil;
using global::LMView.UI;
using GraphicsUtility.UI;

namespace LMView
{

    /// <summary>
    /// Main form, created as an MDI container. Its left split panel holds either the device (MEI)
    /// panel or the offline panel for a file. Its right panel holds the live readout, a loading
    /// picture, or the batch grid with a min/max grid below it.
    /// </summary>
    public class LMView : Form
    {
        private ToolStripMenuItem aboutLittleMasterMenuItem;
        private delegate void AddINContainer(SplitContainer sc);

        private ToolStripButton calculateMKTButton;
        private ToolStripMenuItem calibrateLMMenuItem;
        private bool openFile = false;
        private string lmFileName = "";
        private IContainer components = null;
        private ToolStripMenuItem configurationMenuItem;
        /// <summary>
        /// Unit of the temperature columns now shown. initDataTables and GetLmData set it from the
        /// file's unit, and btnOk_Click sets it from the Select Unit dialog. It is passed to
        /// GenerateReport so the report labels match the grid.
        /// </summary>
        private Constants.enumDataUnit strTempType = Constants.enumDataUnit.Temp_C;
        /// <summary>
        /// Unit of the humidity-side columns. It stays Humidity_RH unless the Select Unit dialog
        /// picks a dew-point option, which sets Dew_Point_C or Dew_Point_F. It is passed to
        /// GenerateReport together with strTempType.
        /// </summary>
        private Constants.enumDataUnit strRHType = Constants.enumDataUnit.Humidity_RH;
        private ToolStripMenuItem connectToLittleMasterMenuItem;
        private ToolStripButton connectToLMButton;
        private ToolStripButton exitLMButton;
        private ToolStripButton exportToCSVButton;
        private ToolStripMenuItem generatePDFToolStripMenuItem;
        private ToolStripMenuItem generatsHTMLReportToolStripMenuItem;
        private ToolStripMenuItem jobCardToolStripMenuItem;
        private ToolStripButton downloadStoredBatchFromLMButton;
        private ToolStripMenuItem downloadBatchFromLMMenuItem;
        private ToolStripButton downloadedBatchesButton;
        private ToolStripMenuItem dataFormatsMenuItem;
        private ToolStripButton currentDataButton;
        private ToolStripMenuItem changePasswordMenuItem;
        private ToolStripMenuItem activityMenuItem;
        private ToolStripMenuItem convertsUnitsMenuItem;
        private ToolStripMenuItem databaseBackupMenuItem;
        private ToolStripMenuItem databaseRestoreMenuItem;
        private ToolStripMenuItem exportMenuItem;
        private ToolStripMenuItem exportToCSVToolStripMenuItem;
        private ToolStripMenuItem fileMenuItem;
        private ContextMenuStrip contextMenuStrip1;
        private OpenFileDialog openFileDialog;
        private List<DataGridTextBoxColumn> lstDataGridTextBoxColumn = null;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem exitMenuItem1;

        private ToolStripButton goOfflineButton;
        private ToolStripMenuItem goOfflineMenuItem;
        private ToolStripMenuItem filterTablToolStripMenuItem;
        private ToolStripButton filterTabularDataButton;
        private ToolStripMenuItem factoryMenuItem;
        private ToolStripMenuItem helpMenuItem;

        private ToolStripButton unitConversionButton;
        private ToolStripMenuItem logoutMenuItem;
        private ToolStripMenuItem littleMasterHelpMenuItem;
        private ToolStripButton lmHelpButton;
        private ToolStripMenuItem viewAuditTrailMenuItem;
        private ToolStripMenuItem toolMenuItem;
        private ToolStripButton PDFReportButton;
        private ToolStripButton viewGraphButton;
        private ToolStripMenuItem viewGraphToolStripMenuItem;
        private ToolStripLabel space1Label;
        private ToolStripLabel space2Label;
        private ToolStripLabel space3Label;
        private ToolStripLabel space4Label;
        private ToolStripLabel space5Label;
        private ToolStripMenuItem lmMenuItem;
        private ToolStripMenuItem updateAdminPasswordMenuItem;
        private ToolStripMenuItem openDownloadedBatchMenuItem;
        private ToolStripMenuItem rampTestMenuItem;
        private ToolStripMenuItem selectUnitsToolStripMenuItem;
        private ToolStripMenuItem setupLittleMasterMenuItem;
        private ToolStripButton setupBatchButton;
        private ToolStripSeparator sep1MenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripSeparator sep0MenuItem;
        private ToolStripSeparator exitToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem3;
        private SplitContainer splitContainer1;
        private DataGridViewX dataGrid;
        private DataGridViewX minMaxDataGrid;
        private DataGrid tagDataGrid;
        private MenuStrip menuStripLMDisp;
        private ToolStripMenuItem offlineMenuItem;
        private ToolStrip toolStripLMDisp;
        private ToolStripLabel messageLabel;
        /// <summary>
        /// Display copy of the merged readings and tag rows, built by showBatchData with a leading
        /// Sr.No column and formatted string values. It is bound to dataGrid, used by the CSV
        /// export, and returned by littleMasterTable(). It is null until the first batch is shown.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Holds only the tagged rows of the same merged data, with the same columns as dt. After
        /// each rebuild it is stored as dtDataTagDataTable for the PDF report.
        /// </summary>
        private DataTable dtForTagReport;
        /// <summary>
        /// Min/max display table built by setMinMaxDataGrid: a leading Header column with each
        /// row's label, followed by copies of every min/max column as text.
        /// </summary>
        private DataTable mmdt;
        private System.Windows.Forms.Timer onlineTimer;
        private ToolStripMenuItem stopBatchMenuItem;
        private ToolStripButton stopBatchButton;
        private ToolStripMenuItem setupBatchOnMultipleDeviceMenuItem;
        private ToolStripButton setupBatchMultipleDeviceButton;
        private ToolStripLabel spaceLabel6;
        /// <summary>
        /// Tag table for the open file. Its columns are date, one extra column registered as field
        /// 7, then the same per-device columns as the main table, so its device columns sit one
        /// position further right.
        /// </summary>
        private TagDataTable dtTagDataTable;
        private DataTable dtDataTagDataTable;
        /// <summary>
        /// Same rows and columns as dt but without Sr.No. It is rebuilt with every showBatchData
        /// call and passed to the PDF report.
        /// </summary>
        private DataTable dtBatchAlarmDataTable;
        /// <summary>
        /// Live-readout worker, static so it is reachable without the form instance.
        /// showCurrentData creates a new one each time. Every device action checks IsBusy and calls
        /// CancelAsync before it uses the port.
        /// </summary>
        public static BackgroundWorker bw;
        private MinMaxDataTable dtMinMaxDataTable;
        private Thread currentDataThread;
        private AlarmDataTable dtAlarmDataTable;
        private ChannelDataTable dtChannelDataTable;
        private MKTDataTable dtMKTDataTable;
        /// <summary>
        /// CSV writer for live readings. The live loop hands it to the current-data panel, and
        /// every stop path closes it when saveOnlineData is true.
        /// </summary>
        private StreamWriter onlineSW;
        private ToolStripLabel lblUserName;
        private PictureBox loadingPicBox;
        #region Days Variables
        /// <summary>
        /// Field indexes passed to setColumnList and getColumnName of the table classes. The same
        /// index selects both the column-list entry and its heading text. The tag tables also
        /// register index 7 as a plain literal.
        /// </summary>
        const int DATE_AND_TIME_FIELD = 0;
        const int TEMPERATURE_DEGC_FIELD = 1;
        const int HUMIDITY_FIELD = 2;
        const int TEMPERATURE_DEGF_FIELD = 3;
        const int TEMPERATURE_DEGK_FIELD = 4;
        const int DEW_POINT_DEGC_FIELD = 5;
        const int DEW_POINT_DEGF_FIELD = 6;
        /// <summary>
        /// The Select Unit dialog and its controls are stored as fields because the CheckedChanged
        /// and button handlers read them after selectUnitForm returns. selectUnitForm rebuilds them
        /// all every time it runs.
        /// </summary>
        private Form selectUnit;
        private RadioButton ckbTempC;
        private RadioButton ckbTempF;
        private RadioButton ckbTempK;
        private Button btnOk;
        private Button btnCancel;
        private RadioButton chkDewPointF;
        private RadioButton chkDewPointC;
        private RadioButton ckbHumRH;
        private GroupBox grpTemp;
        private GroupBox grpRH;
        #endregion


        public LMView()
        {
            this.InitializeComponent();

            // Hands the list of audit activities to the AuditTrail library before any audit dialog
            // or logout entry can use it.
            AuditTrail.Constants.ListOfApplicationEnumActivity = Constants.getViewAuditTrailActivitys();

            // Registers this instance with LMViewContainer, so other classes can reach the main
            // form through it.
            LMViewContainer.Set(this);

            var db = AppDatabase.GetInstance();
            // The splash dialog runs modally on its own thread set to STA, which WinForms dialogs
            // require. The constructor waits about half a second, and the finally block aborts the
            // thread whether or not Start succeeded. A second half-second pause follows before
            // layout.
            var th = new Thread(DoSplash);
            try
            {
                th.SetApartmentState(ApartmentState.STA);
                th.Start();
                Thread.Sleep(500);
            }
            catch (Exception er)
            {
                Logger.Log("Spleash load error : " + er.ToString());
            }
            finally
            {
                th.Abort();
            }

            Thread.Sleep(500);

            // Fills the screen the form is on, except 40 pixels at the bottom. For example, a
            // 1920x1080 screen gives bounds of 1920x1040 at the screen origin.
            this.SetBounds(Screen.GetBounds(this).X, Screen.GetBounds(this).Y, Screen.GetBounds(this).Width , Screen.GetBounds(this).Height - 40);
            this.Text = "LMView";
            toolStripLMDisp.Height = 50;

            openFile = false;
        }


        /// <summary>
        /// Runs on the splash thread and blocks on ShowDialog until the splash closes or the thread
        /// is aborted. Errors from creating or showing the dialog are ignored, so a failed splash
        /// never reaches the form.
        /// </summary>
        private void DoSplash()
        {
            try
            {
                Logger.Log("DoSplash");
                Splash splash = new Splash();
                splash.ShowDialog();
            }
            catch (Exception)
            {
            }

        }

        private void LMDisp_Load(object sender, EventArgs e)
        {

            // GUISetup must come first because it sets the global date and decimal formats that
            // every table built later formats with.
            GUISetup();
            Logger.Log("");
            Logger.Log("**********************************************************************");
            Logger.Log("");
            Logger.Log("LittleMaster System Started : " + DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));
            Logger.Log("");
            Logger.Log("**********************************************************************");
            Logger.Log("");
            // auditTrailControl returns true with no condition, so this branch always runs after
            // the UI has been put in its restricted state.
            if (auditTrailControl())
            {
                // The device session is created with a reference to this form and told the current
                // offline flag. Live polling starts only when online and the device type is not
                // DEFAULT.
                littleMasterMain = new LittleMasterMain(this);
                littleMasterMain.setOffline(Constants.OFFLINE);

                if (!Constants.OFFLINE && Constants.LMDeviceType != Constants.LMType.DEFAULT)
                {
                    showCurrentData();
                }
                else
                {
                    try
                    {
                        // Relative path, so it is resolved against the process working directory.
                        // Only the first line is read. It must name an existing file, otherwise
                        // nothing is opened and the window stays empty.
                        string startupFile = "UniversalFilePathToOpen.txt";
                        if (File.Exists(startupFile))
                        {
                            using (StreamReader srTemp = new StreamReader(startupFile))
                            {
                                string fName = srTemp.ReadLine();
                                if (!string.IsNullOrWhiteSpace(fName))
                                {
                                    if (File.Exists(fName))
                                    {
                                        openDownloadedBatch(fName);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while reading the startup file ends Load silently. The form
                        // still shows in its restricted state.
                        return;
                    }
                }
            }
        }

        private void GUISetup()
        {
            // Overwrites the "LMView" title that the constructor set.
            this.Text = "LMView_E051";

            string dateFormat = ConfigurationManager.AppSettings[Constants.DATE_FORMAT_KEY];
            // An empty setting selects format 0. Otherwise the text is parsed as an Int16 index,
            // so "2" selects dateFormats[2]. A missing key gives null, which is not equal to ""
            // but Convert.ToInt16 turns it into 0, so it also selects index 0. Non-numeric text
            // throws and stops Load.
            Constants.DATE_AND_TIME_FORMAT = (dateFormat == "") ? Constants.dateFormats[0] : Constants.dateFormats[Convert.ToInt16(dateFormat)];

            string decimalFormat = ConfigurationManager.AppSettings[Constants.DECIMAL_FORMAT_KEY];
            // Same rule as the date format: an empty or missing setting gives decimalFormats[0],
            // and a number picks that index.
            Constants.DECIMAL_FORMAT = (decimalFormat == "") ? Constants.decimalFormats[0] : Constants.decimalFormats[Convert.ToInt16(decimalFormat)];

            // Scales the menu height as 24 pixels per 1024 pixels of screen height, using integer
            // division. A 1080-pixel-tall screen gives 25920 / 1024 = 25 pixels.
            int menuStripHeight = (Screen.GetBounds(this).Height * 24 / 1024);
            menuStripLMDisp.Height = menuStripHeight;

            // Scales the button edge as 47 pixels per 1280 pixels of screen width. A 1920-wide
            // screen gives 90240 / 1280 = 70 after integer division. The strip becomes 73 pixels
            // tall, and every button and spacer below is sized 70x70.
            int toolStripHeight = (Screen.GetBounds(this).Width * 47 / 1280);
            toolStripLMDisp.Height = toolStripHeight + 3;

            toolStripLMDisp.ImageScalingSize = new Size(toolStripHeight, toolStripHeight);
            connectToLMButton.Size = new Size(toolStripHeight, toolStripHeight);
            goOfflineButton.Size = new Size(toolStripHeight, toolStripHeight);

            space1Label.Size = new Size(toolStripHeight, toolStripHeight);

            setupBatchButton.Size = new Size(toolStripHeight, toolStripHeight);
            downloadedBatchesButton.Size = new Size(toolStripHeight, toolStripHeight);
            downloadBatchFromLMMenuItem.Size = new Size(toolStripHeight, toolStripHeight);
            stopBatchButton.Size = new Size(toolStripHeight, toolStripHeight);

            space2Label.Size = new Size(toolStripHeight, toolStripHeight);

            viewGraphButton.Size = new Size(toolStripHeight, toolStripHeight);
            exportToCSVButton.Size = new Size(toolStripHeight, toolStripHeight);
            PDFReportButton.Size = new Size(toolStripHeight, toolStripHeight);

            space3Label.Size = new Size(toolStripHeight, toolStripHeight);
            currentDataButton.Size = new Size(toolStripHeight, toolStripHeight);
            filterTabularDataButton.Size = new Size(toolStripHeight, toolStripHeight);
            space4Label.Size = new Size(toolStripHeight, toolStripHeight);
            calculateMKTButton.Size = new Size(toolStripHeight, toolStripHeight);
            unitConversionButton.Size = new Size(toolStripHeight, toolStripHeight);
            space5Label.Size = new Size(toolStripHeight, toolStripHeight);
            lmHelpButton.Size = new Size(toolStripHeight, toolStripHeight);
            exitLMButton.Size = new Size(toolStripHeight, toolStripHeight);

            spaceLabel6.Size = new Size(toolStripHeight, toolStripHeight);

            //resize the splitter for container in online mode.
            splitContainer2.SplitterDistance = this.Width / 5;
            // Hides the Factory menu, so Ramp Test and JobCard can't be reached from the menu bar.
            factoryMenuItem.Visible = false;
        }

        /// <summary>
        /// Puts the UI into its restricted state: File menu and user label hidden, data, export and
        /// device buttons disabled, admin password item hidden. Load calls it, and logout calls it
        /// again to return to the same state. It returns true with no condition, so the check in
        /// Load always passes.
        /// </summary>
        private bool auditTrailControl()
        {
          

            fileMenuItem.Visible = false;

            lblUserName.Visible = false;

            dataFormatsMenuItem.Enabled = false;

            viewGraphButton.Enabled = false;
            filterTabularDataButton.Enabled = false;
            exportToCSVButton.Enabled = false;
            PDFReportButton.Enabled = false;

            currentDataButton.Enabled = false;
            connectToLMButton.Enabled = false;
            goOfflineButton.Enabled = false;
            

            setupBatchButton.Enabled = false;
            setupBatchMultipleDeviceButton.Enabled = false;
            stopBatchButton.Enabled = false;

            downloadStoredBatchFromLMButton.Enabled = false;

            calculateMKTButton.Enabled = false;

            updateAdminPasswordMenuItem.Visible = false;
            return true;
        }

        /// <summary>
        /// Shared by the toolbar open button and the Offline menu's Open Downloaded Batch item. It
        /// asks for a .lm file and passes it to openDownloadedBatch. Any exception, including one
        /// from the integrity check, is swallowed.
        /// </summary>
        private void downloadedBatchesMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Title = "Open LM File";
                openFileDialog.FileName = "";
                openFileDialog.Filter = "LM File|*.lm";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (openFileDialog.FileName != "")
                    {
                        openDownloadedBatch(openFileDialog.FileName);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Loads the given file into a new LittleMasterDataTable and returns it. The table has the
        /// date, the file's native temperature column and, for sensor type 'B', humidity, one set
        /// per enabled device. It also overwrites FILE_NAME, littleMasterFileData and
        /// littleMasterDataTable, so the form's main table now belongs to this file while the other
        /// tables are left as they were.
        /// </summary>
        public DataTable GetLmData(string fileName)
        {
            DataTable dataTable = new DataTable();
            littleMasterMain.FILE_NAME = fileName;
            LittleMasterFile myLittleMasterFile = new LittleMasterFile(littleMasterMain.FILE_NAME, "r");
            littleMasterFileData = new LittleMasterFileData(littleMasterMain.FILE_NAME);
            littleMasterDataTable = new LittleMasterDataTable(littleMasterFileData);
            // Stored start and stop values are scaled by Constants.TEN_THOUSAND and shifted by a
            // fixed tick offset to become DateTime ticks. This gives the first filter window,
            // which tag times may widen below.
            littleMasterDataTable.filterMinDateTime = new DateTime(littleMasterFileData.getStartTime() * Constants.TEN_THOUSAND + 621356166000000000L);
            littleMasterDataTable.filterMaxDateTime = new DateTime(littleMasterFileData.getStopTime() * Constants.TEN_THOUSAND + 621356166000000000L);

            littleMasterDataTable.initColumnList();
            littleMasterDataTable.setColumnList(DATE_AND_TIME_FIELD);
            // The file's unit picks the single temperature field, Celsius or Fahrenheit. If it is
            // neither, no temperature field is registered. Both checks run independently, so at
            // most one matches.
            if (littleMasterFileData.getUnit() == Constants.UNIT_CELCIUS)
            {
                littleMasterDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
                strTempType = Constants.enumDataUnit.Temp_C;
            }

            if (littleMasterFileData.getUnit() == Constants.UNIT_FAHRENHEIT)
            {
                littleMasterDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
                strTempType = Constants.enumDataUnit.Temp_F;
            }

            // Sensor type 'B' adds humidity. Any other value leaves a temperature-only layout.
            if (littleMasterFileData.getSupportedSensors() == 'B')
            {
                littleMasterDataTable.setColumnList(HUMIDITY_FIELD);
                strRHType = Constants.enumDataUnit.Humidity_RH;
            }

            littleMasterDataTable.Columns.Add(littleMasterDataTable.getColumnName(DATE_AND_TIME_FIELD), System.Type.GetType("System.String"));
            // Only the first and last tag of each device are compared, so each TaggedData list is
            // taken to be in time order. A tag outside the batch's start and stop pulls the window
            // out to include it.
            foreach (LMDevice myLMDevice in littleMasterFileData.getEnableLMDevices())
            {
                if (myLMDevice.TaggedData.Count > 0)
                {
                    if (myLMDevice.TaggedData[0].TagTime < littleMasterDataTable.filterMinDateTime)
                        littleMasterDataTable.filterMinDateTime = myLMDevice.TaggedData[0].TagTime;
                    if (myLMDevice.TaggedData[myLMDevice.TaggedData.Count - 1].TagTime > littleMasterDataTable.filterMaxDateTime)
                        littleMasterDataTable.filterMaxDateTime = myLMDevice.TaggedData[myLMDevice.TaggedData.Count - 1].TagTime;
                }

                if (myLMDevice.BatchConfiguration.getUnit() == Constants.UNIT_CELCIUS)
                {
                    // Column names are "serial\nfield", and the caption adds the operator name as
                    // a middle line. A serial S1 with operator OP gives the caption
                    // "S1\nOP\n<field>". Two enabled devices with the same serial and field would
                    // give the same name, and Columns.Add would throw DuplicateNameException.
                    littleMasterDataTable.Columns.Add(myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD);
                }

                if (myLMDevice.BatchConfiguration.getUnit() == Constants.UNIT_FAHRENHEIT)
                {
                    littleMasterDataTable.Columns.Add(myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD);
                }

                if (myLMDevice.SupportedSensors == 'B')
                {
                    littleMasterDataTable.Columns.Add(myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD);
                }
            }
            // Fills the rows only after every column exists, because the columns are added here
            // while loadDataTable fills the rows.
            littleMasterDataTable.loadDataTable(false);

            return littleMasterDataTable;
        }

        /// <summary>
        /// FILE_NAME is set before anything else because the background loader reads the path from
        /// littleMasterMain rather than taking it as an argument.
        /// </summary>
        public void openDownloadedBatch(string fileName)
        {
            littleMasterMain.FILE_NAME = fileName;
            LittleMasterFile myLittleMasterFile = new LittleMasterFile(littleMasterMain.FILE_NAME, "r");
            // When the MD5 check fails, only an error is shown. The tables and grid already on
            // screen stay as they are, but FILE_NAME already points at the rejected file.
            if (!myLittleMasterFile.checkMD5())
            {
                MyMessageBox.ShowBox("Can not open selected file. File is Altered.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            }
            else
                downloadedBatches();
        }

        /// <summary>
        /// Handles both the toolbar Connect button and the Offline menu item. The old session's
        /// port is closed and the session dropped before a new one is created. Any exception is
        /// swallowed and leaves the form without live polling.
        /// </summary>
        private void connectToLittleMasterMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (littleMasterMain != null)
                {
                    littleMasterMain.closeCommPort();
                    littleMasterMain = null;
                }
                littleMasterMain = new LittleMasterMain(this);

                littleMasterMain.setOffline(Constants.OFFLINE);

                if (!Constants.OFFLINE && Constants.LMDeviceType != Constants.LMType.DEFAULT)
                    showCurrentData();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Public entry that creates a new session and starts live polling when online with a
        /// non-default device type. Unlike the Connect handler, it does not close a previous
        /// session's port first.
        /// </summary>
        public void ConnectDevice()
        {
            littleMasterMain = new LittleMasterMain(this);
            littleMasterMain.setOffline(Constants.OFFLINE);

            if (!Constants.OFFLINE && Constants.LMDeviceType != Constants.LMType.DEFAULT)
                showCurrentData();
        }

        /// <summary>
        /// After the formats dialog closes, everything is rebuilt from the current file data with
        /// the new global formats. initDataTables resets the columns to the file's own units, so
        /// choices made in Select Units are replaced. showBatchData(true) clears the right panel
        /// before drawing the grid again.
        /// </summary>
        private void dateFormatsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                frmDateFormats = new DataFormats(this);
                frmDateFormats.StartPosition = FormStartPosition.CenterScreen;
                frmDateFormats.ShowDialog();

                initDataTables(littleMasterFileData);
                loadDataTables();
                showMultipleMEIData();
                showBatchData(true);
            }
            catch (Exception)
            {
                MyMessageBox.ShowBox("Error during data formating.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            }
        }

        /// <summary>
        /// Shared by the Export menu, the CSV toolbar button and the context menu. It prompts for
        /// an activation energy, suggesting 83.144. Non-numeric text shows an error and calls this
        /// handler again. After that nested call returns, this call does nothing more because the
        /// export sits in the else branch, so only one export runs per valid entry.
        /// </summary>
        private void exportMenuItem_Click(object sender, EventArgs e)
        {
            double defActivationEnergy = 83.144;
            InputBoxResult ibResult = InputBox.Show("Input Activation Energy :", "Mean Kinetic Temperature Calculation", defActivationEnergy.ToString());
            if (ibResult.ReturnCode == DialogResult.OK)
            {
                if (!Constants.IsNumeric(ibResult.Text))
                {
                    MyMessageBox.ShowBox("Activation Energy value must be numeric.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    exportMenuItem_Click(sender, e);
                }
                else
                {
                    // Recomputes the min/max grid with the entered energy before the save dialog
                    // opens, so the grid on screen reflects the entry even if the save is
                    // cancelled.
                    showMKTdata(double.Parse(ibResult.Text));
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = "csv files (*.csv)|*.csv";
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.RestoreDirectory = true;

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // dt is null until a batch has been shown, and then nothing is written.
                        // Batch settings and both alarm configuration tables are exported together
                        // with the readings and the min/max table.
                        if (saveFileDialog.FileName != "" && dt != null)
                        {
                            DataTable dtBatchConfig = littleMasterFileData.BatchConfigurationDataTable();
                            DataTable dtTempAlarmConfig = littleMasterFileData.TempAlarmConfigurationDataTable();
                            DataTable dtRHAlarmConfig = littleMasterFileData.RHAlarmConfigurationDataTable();

                            LittleMasterTableGridView littleMasterTableGridView = new LittleMasterTableGridView();
                            littleMasterTableGridView.exportToCSV(dtTempAlarmConfig, dtRHAlarmConfig, dtBatchConfig, dt, dtMinMaxDataTable, defActivationEnergy, saveFileDialog.FileName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes all current tables, both unit choices and the main table's filter window to the
        /// report dialog. With no file loaded, reading those values throws, and the empty catch
        /// turns the click into a no-op.
        /// </summary>
        private void PDFReportButton_Click(object sender, EventArgs e)
        {
            try
            {
                GenerateReport generateReport = new GenerateReport(littleMasterDataTable, dtAlarmDataTable,
                    dtBatchAlarmDataTable, dtChannelDataTable, dtMKTDataTable, dtDataTagDataTable,
                    dtTagDataTable, littleMasterFileData, Constants.ReportFormat.PDF, strTempType, strRHType,
                    littleMasterDataTable.filterMinDateTime, littleMasterDataTable.filterMaxDateTime);

                generateReport.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        private void viewGraphButton_Click(object sender, EventArgs e)
        {
            try
            {
                 // dtForGrph and dtTagRepGrh are the form's own table objects, not copies. The NaN
                 // writes and AcceptChanges below stay in those tables after the graph closes.
                 DataTable dtForGrph = littleMasterDataTable;
                foreach (DataColumn col in dtForGrph.Columns)
                {
                    // For each column, the rows whose cell in that column reads "UNDER" or "OVER"
                    // are collected, and column index 1 of each is set to double.NaN. The graph
                    // then has no numeric value there.
                    List<DataRow> rowlist = dtForGrph.AsEnumerable().Where(x => x.Field<string>(col.ColumnName) == "UNDER" || x.Field<string>(col.ColumnName) == "OVER").ToList();
                    for (int i = 0; i < rowlist.Count; i++)
                        rowlist[i][1] = double.NaN;
                    dtForGrph.AcceptChanges();
                }

                DataTable dtTagRepGrh = dtTagDataTable;
                foreach (DataColumn col in dtTagRepGrh.Columns)
                {
                    List<DataRow> rowlist = dtTagRepGrh.AsEnumerable().Where(x => x.Field<string>(col.ColumnName) == "UNDER" || x.Field<string>(col.ColumnName) == "OVER").ToList();
                    for (int i = 0; i < rowlist.Count; i++)
                        rowlist[i][1] = double.NaN;
                    dtTagRepGrh.AcceptChanges();
                }
                // The graph gets the cleaned readings, the alarm table and the tag table
                // separately, with the marker chart type and the current global date format.
                Graph myGraph = new Graph(dtForGrph, dtAlarmDataTable,
                    dtTagRepGrh, "", GraphicsUtility.UI.GraphConstants.ChartType.Markers, false, null, Constants.DATE_AND_TIME_FORMAT, false, true, false);

                myGraph.Show();
            }
            catch (Exception es)
            {
                System.Windows.Forms.MessageBox.Show(es.Message);
            }
        }

        /// <summary>
        /// Modal filter dialog given this form, the file data and the main table. The filter window
        /// it sets on the main table is copied to the MKT and tag tables by the next
        /// loadDataTables.
        /// </summary>
        private void filterTabularDataButton_Click(object sender, EventArgs e)
        {
            frmFilterTableData = new FilterTableData(this,littleMasterFileData, littleMasterDataTable);
            frmFilterTableData.StartPosition = FormStartPosition.CenterScreen;
            frmFilterTableData.ShowDialog(this);
        }

        private void calculateMKTButton_Click(object sender, EventArgs e)
        {
            frmMKTCalculation = new MKTCalculation(this);
            frmMKTCalculation.StartPosition = FormStartPosition.CenterScreen;
            frmMKTCalculation.ShowDialog(this);
        }

        private void unitConversionButton_Click(object sender, EventArgs e)
        {
            frmUnitConverter = new UnitConverter();
            frmUnitConverter.StartPosition = FormStartPosition.CenterScreen;
            frmUnitConverter.ShowDialog(this);
        }

        /// <summary>
        /// Shutdown order: close the device port, request cancellation of the live worker, suspend
        /// the low-battery flasher thread, close every other open form, then close this one.
        /// FormClosing repeats the port and worker steps.
        /// </summary>
        private void exitLMButton_Click(object sender, EventArgs e)
        {
            if (littleMasterMain != null)
            {
                littleMasterMain.closeCommPort();

                if (bw != null && bw.IsBusy)
                    bw.CancelAsync();

                if (littleMasterMain.lowBatteryLabelFlasher != null && littleMasterMain.lowBatteryLabelFlasher.IsAlive)
                {
                    littleMasterMain.lowBatteryLabelFlasher.Suspend();
                }

            }
            try
            {
                // Closing a form while enumerating Application.OpenForms can change the collection
                // and throw. The catch lets Close() below still run in that case.
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Equals(this))
                    {
                        form.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
            Close();
        }

        /// <summary>
        /// Attached to the batch grid's MouseUp. A right-button release shows the context menu at
        /// the click point, relative to the grid.
        /// </summary>
        private void listViewContextMenu(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Show((Control)sender, e.X, e.Y);
            }
        }

        /// <summary>
        /// Needs a loaded file, because the dialog reads the sensor type from littleMasterFileData
        /// and the current column list from the main table.
        /// </summary>
        private void selectUnitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectUnitForm();
        }

        private void updateAdminPassButton_Click(object sender, EventArgs e)
        {
            frmUpdatePassword = new UpdatePassword();
            frmUpdatePassword.StartPosition = FormStartPosition.CenterScreen;
            frmUpdatePassword.ShowDialog(this);
        }

        private void generatsHTMLReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        private void generatePDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PDFReportButton_Click(sender, e);
        }

        /// <summary>
        /// Acts only while online. It stops the live loop, closes the CSV writer, swaps the right
        /// panel for the device panel and reads the batch configuration from the device before any
        /// setup dialog opens.
        /// </summary>
        private void setupBatchButton_Click(object sender, EventArgs e)
        {
            if (!Constants.OFFLINE)
            {
                if (bw != null && bw.IsBusy)
                    bw.CancelAsync();
                if (saveOnlineData)
                    onlineSW.Close();

                showSingleMEIData();

                littleMasterMain.littleMasterDevice.readBatchConfiguration();


                //1.)Devices like LogHIC need not receive the Setup Alarms
                //2.)For such devices, the Setup Batch is equated to the
                //Setup Alarms Functionality
                //3.)Devices like Little Master / Junior Master / Little Master Gallery / Little Master Education
                //  will use seperate Setup Batch and Setup Alarms
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                {
                    SetupBatchOnLMExternal setupBatchOnLM = new SetupBatchOnLMExternal(this, false);
                    setupBatchOnLM.StartPosition = FormStartPosition.CenterScreen;
                    setupBatchOnLM.Text = "Setup Batch";
                    setupBatchOnLM.ShowDialog(this);
                }
                else
                {
                    bool minMaxButton;

                    // Only the two temperature product codes in Constants get the min/max option,
                    // and then the alarm dialog is enlarged to 767x350 to make room for it. Every
                    // other code uses the dialog's own size.
                    string sPC = littleMasterMain.littleMasterDevice.getProductCode();
                    if (sPC == Constants.PQS_TEMP_PRODUCT_CODE || sPC == Constants.NONPQS_TEMP_PRODUCT_CODE)
                    {
                        minMaxButton = true;
                    }
                    else
                    {
                        minMaxButton = false;
                    }

                    SetupAlarmOnLM setupAlarmOnLM = new SetupAlarmOnLM(this, false,minMaxButton);
                    if(minMaxButton)
                    {
                        setupAlarmOnLM.Size = new Size(767, 350);
                    }
                    setupAlarmOnLM.StartPosition = FormStartPosition.CenterScreen;
                    setupAlarmOnLM.Text = "Setup Alarm";
                    setupAlarmOnLM.ShowDialog(this);
                }

            }
        }

        /// <summary>
        /// Same flow as setupBatchButton_Click, but both setup dialogs receive true for their
        /// second argument, for the multiple-device mode.
        /// </summary>
        private void setupBatchMultipleDeviceButton_Click(object sender, EventArgs e)
        {
            if (!Constants.OFFLINE)
            {
                if (bw != null && bw.IsBusy)
                    bw.CancelAsync();
                if (saveOnlineData)
                    onlineSW.Close();

                showSingleMEIData();
                littleMasterMain.littleMasterDevice.readBatchConfiguration();

                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                {
                    SetupBatchOnLMExternal setupBatchOnLM = new SetupBatchOnLMExternal(this, true);
                    setupBatchOnLM.StartPosition = FormStartPosition.CenterScreen;
                    setupBatchOnLM.Text = "Setup Batch";
                    setupBatchOnLM.ShowDialog(this);
                }
                else
                {
                    bool minMaxButton;

                    string sPC = littleMasterMain.littleMasterDevice.getProductCode();
                    if (sPC == Constants.PQS_TEMP_PRODUCT_CODE || sPC == Constants.NONPQS_TEMP_PRODUCT_CODE)
                    {
                        minMaxButton = true;
                    }
                    else
                    {
                        minMaxButton = false;
                    }

                    SetupAlarmOnLM setupAlarmOnLM = new SetupAlarmOnLM(this, true, minMaxButton);
                    if (minMaxButton)
                    {
                        setupAlarmOnLM.Size = new Size(767, 350);
                    }
                    setupAlarmOnLM.StartPosition = FormStartPosition.CenterScreen;
                    setupAlarmOnLM.Text = "Setup Alarm";
                    setupAlarmOnLM.ShowDialog(this);
                }

            }

        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void filterTablToolStripMenuItem_Click(object sender, EventArgs e)
        {
            filterTabularDataButton_Click(sender, e);
        }

        private void LMDisp_ResizeEnd(object sender, EventArgs e)
        {
        }

        private void calibrateLMMenuItem_Click(object sender, EventArgs e)
        {
            calibrateLMButton_Click(sender, e);
        }

        private void updateAdminPasswordMenuItem_Click(object sender, EventArgs e)
        {
            updateAdminPassButton_Click(sender, e);
        }


        /// <summary>
        /// Download flow after an optional low-battery warning. Yes appends this device's batch to
        /// an existing .lm file after compatibility checks, No writes a new file, and Cancel does
        /// nothing. Both paths reopen the file through downloadedBatches when it exists afterwards.
        /// </summary>
        public void downloadStoredBatchFromLMButton_Click(object sender, EventArgs e)
        {
            DialogResult result;
            //check battery status
            if (littleMasterMain.littleMasterDevice.batteryLow())
            {
                DialogResult resultContinue = MyMessageBox.ShowBox("Battery Low.\nPlease replace the battery after download completed or \nbefore start new batch.", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                if (resultContinue == DialogResult.Cancel)
                {
                    goOffline();
                    return;
                }
            }


            result = MyMessageBox.ShowBox("Do you want to download data in existing file.", "LittleMaster", MyMessageBox.MyMessageButtons.YesNoCancel, MyMessageBox.MyMessageIcon.Warning);
            if (result == DialogResult.Yes)
            {
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Title = "Open LM File";
                openFileDialog.FileName = "";
                openFileDialog.Filter = "LM File|*.lm";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (openFileDialog.FileName != "")
                    {
                        littleMasterMain.FILE_NAME = openFileDialog.FileName;
                        // The existing file is parsed into littleMasterFileData before the checks.
                        // A rejected file therefore still replaces the parsed data held by the
                        // form, though the grid is not rebuilt.
                        littleMasterFileData = new LittleMasterFileData(littleMasterMain.FILE_NAME);

                        // Four checks must pass before appending: same sensor type, same fifth
                        // character of the product code, same batch start time, and same interval.
                        // For example, codes "ABCD1xx" and "WXYZ1yy" both give "1" and pass. A
                        // code shorter than five characters makes Substring throw.
                        if (littleMasterFileData.getSupportedSensors() !=
                            littleMasterMain.littleMasterDevice.getSupportedSensors())
                        {
                            MyMessageBox.ShowBox(
                                "Can not download in this file. \nBecause device parameters does not match.", "Error",
                                MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return;
                        }
                        if (littleMasterFileData.getProductCode().Substring(4, 1) !=
                            littleMasterMain.littleMasterDevice.getProductCode().Substring(4, 1))
                        {
                            MyMessageBox.ShowBox(
                                "Can not download in this file. \nBecause device parameters does not match.", "Error",
                                MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return;
                        }
                        // The file's start value is converted to ticks the same way as in
                        // initDataTables before it is compared with the device's start time, which
                        // is already in ticks.
                        if (littleMasterFileData.getStartTime() * Constants.TEN_THOUSAND + 621356166000000000L !=
                            littleMasterMain.littleMasterDevice.getBatchConfiguration().getStartTime())
                        {
                            MyMessageBox.ShowBox(
                                "Can not download in this file. \nBecause device parameters does not match.", "Error",
                                MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return;
                        }
                        if (littleMasterFileData.getInterval() !=
                            littleMasterMain.littleMasterDevice.getBatchConfiguration().getInterval())
                        {
                            MyMessageBox.ShowBox(
                                "Can not download in this file. \nBecause device parameters does not match.", "Error",
                                MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return;
                        }
                        // Every device already in the file counts, enabled or not. A serial
                        // already present refuses the download, so each device's data can be
                        // appended to a file at most once.
                        foreach (LMDevice myLMDevice in littleMasterFileData.getLMDevices())
                        {
                            if (myLMDevice.SerialNumber == littleMasterMain.littleMasterDevice.getSerialNumber())
                            {
                                MyMessageBox.ShowBox(
                                    "Can not download in this file. \nBecause same device data exist in this file.",
                                    "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                                return;
                            }
                        }
                        // Marks the device session so downloadBatchFromLM adds to the chosen file
                        // instead of starting a new one.
                        littleMasterMain.littleMasterDevice.IsMultipleDeviceFile = true;

                        try
                        {
                            littleMasterMain.downloadBatchFromLM();
                        }
                        catch (Exception ex)
                        {
                            // Any download error is logged with code C0005, shown to the user, and
                            // the form switches to offline before returning.
                            Logger.Log("Error : Download Stored Batch From LM : " + ex.Message);
                            MyMessageBox.ShowBox("Error : C0005\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                            Logger.Log("Error : C0005");
                            goOffline();
                            return;
                        }

                        if (File.Exists(littleMasterMain.FILE_NAME))
                            downloadedBatches();
                    }
                }
            }

            if (result == DialogResult.No)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.Title = "Save LM File";
                saveFileDialog.FileName = "";
                saveFileDialog.Filter = "LM File|*.lm";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (saveFileDialog.FileName != "")
                    {
                        // Repaints the form after the save dialog closes and before the download
                        // starts on this thread.
                        this.Refresh();
                        try
                        {
                            downloadStoredBatchFromLM(saveFileDialog.FileName);
                        }
                        catch (Exception)
                        {
                            // downloadStoredBatchFromLM has already reported the error and gone
                            // offline before it rethrew. Returning here only skips reopening the
                            // file.
                            return;
                        }

                        if (File.Exists(littleMasterMain.FILE_NAME))
                            downloadedBatches();
                    }
                }
            }
            if (result == DialogResult.Cancel)
            {
            }
        }

        /// <summary>
        /// Stops the live loop and closes the CSV writer, then deletes any existing file at the
        /// target path. A fresh download therefore never mixes with older content. On failure it
        /// logs, warns, goes offline and rethrows so the caller can skip the reload.
        /// </summary>
        public void downloadStoredBatchFromLM(string lmFile)
        {
            if (bw != null && bw.IsBusy)
                bw.CancelAsync();
            if (saveOnlineData)
                onlineSW.Close();
            showSingleMEIData();

            littleMasterMain.FILE_NAME = lmFile;
            if (File.Exists(littleMasterMain.FILE_NAME))
                File.Delete(littleMasterMain.FILE_NAME);

            try
            {
                littleMasterMain.downloadBatchFromLM();
            }
            catch (Exception ex)
            {
                Logger.Log("Error : Download Stored Batch From LM : " + ex.Message);
                MyMessageBox.ShowBox("Error : C0005\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                Logger.Log("Error : C0005");
                goOffline();
                throw;
            }
        }

        /// <summary>
        /// Shared by the toolbar and the menu Go Offline items. If the live worker is still
        /// finishing its cancellation, Connect stays disabled. bw_RunWorkerCompleted re-enables it
        /// once the worker ends cancelled, so a new connection can't start while the old loop is
        /// still running.
        /// </summary>
        public void goOfflineButton_Click(object sender, EventArgs e)
        {
            string serialNumber = "";
            try
            {
                if (littleMasterMain.littleMasterDevice != null)
                    serialNumber = littleMasterMain.littleMasterDevice.getSerialNumber();

                goOffline();

                if (bw != null)
                {
                    if (bw.CancellationPending)
                    {
                        connectToLMButton.Enabled = false;
                        connectToLittleMasterMenuItem.Enabled = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Does nothing when already offline. Otherwise the order is: request worker cancellation,
        /// close the CSV writer, set the global OFFLINE flag, close the port, tell the session,
        /// clear the status text, show the device panel. CancelAsync only requests a stop, so the
        /// worker may still be inside its ten-second sleep afterwards.
        /// </summary>
        public void goOffline()
        {
            if (!Constants.OFFLINE)
            {
                if (bw != null && bw.IsBusy)
                    bw.CancelAsync();

                if (saveOnlineData)
                    onlineSW.Close();

                Constants.OFFLINE = true;

                littleMasterMain.closeCommPort();
                littleMasterMain.setOffline(true);

                messageLabel.Text = "";

                showSingleMEIData();
            }
        }

        /// <summary>
        /// At most one live loop runs: a busy worker makes this return at once. The right panel is
        /// cleared, the session builds its current-data panel into the split container, and a new
        /// worker is created with its handlers attached before RunWorkerAsync starts it.
        /// </summary>
        public void showCurrentData()
        {
            if (bw != null && bw.IsBusy)
                return;
            try
            {
                splitContainer2.Panel2.Controls.Clear();
            }
            catch
            {
                // ignored
            }
            setDataVisibleProperty(false);

            showSingleMEIData();

            littleMasterMain.getCurrentDataPanel(splitContainer2);

            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            bw.DoWork += showCurrentData;
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;

            bw.RunWorkerAsync("LittleMaster to worker");
        }

        /// <summary>
        /// Runs on the worker thread. Each pass reads current values from the device, updates the
        /// panel for the device type, works out whether a batch is running, logs the first two
        /// values, sleeps ten seconds and calls itself again. The loop ends only at a cancellation
        /// check or when an exception is caught.
        /// </summary>
        private void showCurrentData(object sender, DoWorkEventArgs e)
        {
            if (bw.CancellationPending)
            {
                // Setting e.Cancel is what makes RunWorkerCompleted see Cancelled as true. The
                // nested calls share the same e, so a cancellation found deep in the chain still
                // reaches the completion handler.
                e.Cancel = true;
            }
            else
            {
                try
                {
                    double[] currentData = littleMasterMain.littleMasterDevice.getCurrentData();

                    if (saveOnlineData)
                    {
                        littleMasterMain.currentDataPanel.setSave = true;
                        littleMasterMain.currentDataPanel.CSVFile = onlineSW;
                    }


                    if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    {
                        littleMasterMain.digitalDataPanel.setCurrentValues(currentData);
                    }
                    else
                    {
                        littleMasterMain.currentDataPanel.setCurrentValues(currentData);
                        littleMasterMain.currentDataPanel.setUnit();
                    }

                    // Device time is taken as PC time minus Constants.DeviceTimeDiff. With a
                    // 5-minute difference, a PC clock of 11:58 gives 11:53. That lies inside a
                    // 10:00 to 12:00 batch, so IsBatchRunning is set to true. Both bounds are
                    // strict.
                    DateTime systemTime = DateTime.Now - Constants.DeviceTimeDiff;
                    if (littleMasterMain.littleMasterDevice.getBatchConfiguration().getStartTime() < systemTime.Ticks
                             && systemTime.Ticks < littleMasterMain.littleMasterDevice.getBatchConfiguration().getStopTime())
                        littleMasterMain.littleMasterDevice.IsBatchRunning = true;
                    else
                        littleMasterMain.littleMasterDevice.IsBatchRunning = false;

                    // This call runs on the worker thread. StopBatchEnable marshals the button
                    // change to the UI thread with Invoke.
                    StopBatchEnable(littleMasterMain.littleMasterDevice.IsBatchRunning);


                    Constants.TODAY = System.DateTime.Now;
                    // Indexes 0 and 1 are logged. A reading with fewer than two values throws here
                    // and ends the loop through the catch below.
                    Logger.Log(Constants.TODAY.ToString("dd-MMM-yyyy HH:mm:ss") + "\t\t" + currentData[0].ToString() + "\t\t" + currentData[1].ToString());
                    Thread.Sleep(10000);
                    showCurrentData(sender, e);
                }
                catch (Exception)
                {
                    // A read failure requests cancellation but returns without setting e.Cancel.
                    // RunWorkerCompleted therefore takes its final branch and switches the form to
                    // offline.
                    if (bw != null && bw.IsBusy)
                        bw.CancelAsync();

                    if (saveOnlineData)
                        onlineSW.Close();
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread because the worker was started from it. After a cancellation it
        /// re-enables Connect only when the form is already offline. A normal finish, which also
        /// follows a read failure, logs C0006 and goes offline.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                if (Constants.OFFLINE)
                {
                    connectToLMButton.Enabled = true;
                    connectToLittleMasterMenuItem.Enabled = true;
                }
                Logger.Log("You cancelled!");

                if (saveOnlineData)
                    onlineSW.Close();
            }
            else if (e.Error != null)
            {
                Logger.Log("Worker exception: " + e.Error);
            }
            else
            {
                Logger.Log("Complete - " + e.Result);
                Logger.Log("Error : C0006 Cancel");
                goOffline();
            }
        }

        private static void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Logger.Log("Reached " + e.ProgressPercentage + "%");
        }

        /// <summary>
        /// After stopping the batch, the stop button is disabled. If live polling runs again, it
        /// sets the button from the device's running state.
        /// </summary>
        private void stopBatchButton_Click(object sender, EventArgs e)
        {
            if (!Constants.OFFLINE)
            {
                if (bw != null && bw.IsBusy)
                    bw.CancelAsync();
                if (saveOnlineData)
                    onlineSW.Close();

                showSingleMEIData();

                littleMasterMain.stopBatch();
                stopBatchButton.Enabled = false;
            }
        }

        private void calibrateLMButton_Click(object sender, EventArgs e)
        {
            // The calibration dialog gets the session's device object directly. It is null if no
            // session or device exists, and the click then throws.
            frmCalibrationPassword = new CalibrationPassword(littleMasterMain.littleMasterDevice);
            frmCalibrationPassword.StartPosition = FormStartPosition.CenterScreen;
            frmCalibrationPassword.ShowDialog(this);
        }

        /// <summary>
        /// Each call creates a new worker: DoWork parses the file off the UI thread, and the
        /// completion handler builds the tables on it. Call it from the UI thread so the completion
        /// runs there.
        /// </summary>
        public void downloadedBatches()
        {
            BackgroundWorker LoadDataWorker = new BackgroundWorker();
            LoadDataWorker.DoWork += LoadDataWorker_DoWork;
            LoadDataWorker.RunWorkerCompleted += LoadDataWorker_RunWorkerCompleted;
            LoadDataWorker.RunWorkerAsync();
        }

        private void LoadDataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                loadingPicBox.Visible = false;

                string prouductCode = littleMasterFileData.getProductCode();
                // A product code starting with "999" is cut to its first five characters before
                // lookup. "99912XYZ" becomes "99912", while other codes must match
                // Constants.supportedProductCodes whole. A code shorter than three characters
                // throws and is only logged.
                if (prouductCode.Substring(0, 3) == "999")
                {
                    prouductCode = prouductCode.Substring(0, 5);
                }

                if(Constants.supportedProductCodes.Contains(prouductCode))
                {
                    setDataVisibleProperty(true);

                    // Device buttons follow the current online state, while the data buttons were
                    // just enabled for the loaded file.
                    setVisibleProperty(Constants.OFFLINE);

                    downloadedBatchesButton.Enabled = true;
                    offlineMenuItem.Enabled = true;

                    initDataTables(littleMasterFileData);
                    loadDataTables();
                    // With no readings, only an error is shown. The grid and offline panel are not
                    // rebuilt, and the right panel keeps the loading area cleared by DoWork.
                    if (littleMasterDataTable.Rows.Count == 0)
                    {
                        MyMessageBox.ShowBox("No data to display.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    }
                    else
                    {
                        showMultipleMEIData();
                        showBatchData(false);
                    }
                }
                else
                {
                    // An unsupported code re-enables opening another file and leaves the tables
                    // untouched. The session is told the current offline state again.
                    downloadedBatchesButton.Enabled = true;
                    offlineMenuItem.Enabled = true;

                    littleMasterMain.setOffline(Constants.OFFLINE);
                    MessageBox.Show("Invalid Product code.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    Logger.Log("Warning : Invalid Product code.");
                }
            }
            catch (Exception ex)
            {

                Logger.Log("LMView @ LoadDataWorker_RunWorkerCompleted Exception : " + ex.ToString());
            }
          
        }

        private void LoadDataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Invoke blocks the worker until the UI changes finish: both panels cleared, the
                // loading picture centred and shown, and the data, open and connect controls
                // disabled.
                this.Invoke(new MethodInvoker(() =>
                {
                    try
                    {
                        splitContainer2.Panel1.Controls.Clear();
                        splitContainer2.Panel2.Controls.Clear();

                        splitContainer2.Panel2.Controls.Add(loadingPicBox);
                        // Centres the picture by halving both sizes. An 800x600 panel with the
                        // 287x141 picture gives a left of 400 - 143 = 257 and a top of 300 - 70 =
                        // 230.
                        int loadingPicLeft = splitContainer2.Panel2.Width / 2 - loadingPicBox.Width / 2;
                        int loadingPicTop = splitContainer2.Panel2.Height / 2 - loadingPicBox.Height / 2;
                        loadingPicBox.Location = new Point(loadingPicLeft, loadingPicTop);
                    }
                    catch
                    {
                        // ignored
                    }

                    loadingPicBox.Visible = true;
                    setDataVisibleProperty(false);
                    setVisibleProperty(true);

                    downloadedBatchesButton.Enabled = false;
                    connectToLMButton.Enabled = false;
                    offlineMenuItem.Enabled = false;
                }));
                // Resets the MKT activation energy, so each newly opened file starts with a
                // min/max table computed with energy 0 until the user enters one.
                activationEnergy = 0;

                // Parsing happens here on the worker thread. The completion handler reads the
                // result from the field. If parsing fails, the error is logged and the completion
                // handler works with the previous file data.
                littleMasterFileData = new LittleMasterFileData(littleMasterMain.FILE_NAME);
               
            }
            catch (Exception ex)
            {

                Logger.Log("LMView @ LoadDataWorker_DoWork Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Builds all six tables from the file data. The column lists follow the file-level unit
        /// and sensor type, while the columns themselves follow each enabled device's own settings.
        /// The main, alarm, channel, min/max and tag tables must keep the same device order,
        /// because captions and loaders pair columns by position.
        /// </summary>
        public void initDataTables(LittleMasterFileData littleMasterFileData)
        {
            littleMasterDataTable = new LittleMasterDataTable(littleMasterFileData);
            dtMinMaxDataTable = new MinMaxDataTable(littleMasterFileData, littleMasterDataTable);
            dtAlarmDataTable = new AlarmDataTable(littleMasterFileData);
            dtChannelDataTable = new ChannelDataTable(littleMasterFileData);
            dtMKTDataTable = new MKTDataTable(littleMasterFileData);
            dtTagDataTable = new TagDataTable(littleMasterFileData);

            // The main, MKT and tag tables all start with the batch's own start and stop as their
            // filter window. Tag times found in the device loop can widen it.
            littleMasterDataTable.filterMinDateTime = new DateTime(littleMasterFileData.getStartTime() * Constants.TEN_THOUSAND + 621356166000000000L);
            littleMasterDataTable.filterMaxDateTime = new DateTime(littleMasterFileData.getStopTime() * Constants.TEN_THOUSAND + 621356166000000000L);

            dtMKTDataTable.filterMinDateTime = new DateTime(littleMasterFileData.getStartTime() * Constants.TEN_THOUSAND + 621356166000000000L);
            dtMKTDataTable.filterMaxDateTime = new DateTime(littleMasterFileData.getStopTime() * Constants.TEN_THOUSAND + 621356166000000000L);

            dtTagDataTable.filterMinDateTime = new DateTime(littleMasterFileData.getStartTime() * Constants.TEN_THOUSAND + 621356166000000000L);
            dtTagDataTable.filterMaxDateTime = new DateTime(littleMasterFileData.getStopTime() * Constants.TEN_THOUSAND + 621356166000000000L);

            littleMasterDataTable.initColumnList();
            dtMinMaxDataTable.initColumnList();
            dtAlarmDataTable.initColumnList();
            dtChannelDataTable.initColumnList();
            dtTagDataTable.initColumnList();

            // Passes the current activation energy, which is 0 after a fresh load, to the min/max
            // table before its columns are set.
            dtMinMaxDataTable.setActivationEnergy(activationEnergy);

            littleMasterDataTable.setColumnList(DATE_AND_TIME_FIELD);
            dtMinMaxDataTable.setColumnList(DATE_AND_TIME_FIELD);
            dtTagDataTable.setColumnList(DATE_AND_TIME_FIELD);
            // The tag table registers field 7 after the date. It gets a matching column right
            // after the date column further down, which shifts all its device columns one place to
            // the right.
            dtTagDataTable.setColumnList(7);

            if (littleMasterFileData.getUnit() == Constants.UNIT_CELCIUS)
            {
                strTempType = Constants.enumDataUnit.Temp_C;
                littleMasterDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
                dtMinMaxDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
                dtAlarmDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
                dtChannelDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
                dtTagDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
            }

            if (littleMasterFileData.getUnit() == Constants.UNIT_FAHRENHEIT)
            {
                strTempType = Constants.enumDataUnit.Temp_F;
                littleMasterDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
                dtMinMaxDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
                dtAlarmDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
                dtChannelDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
                dtTagDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
            }

            if (littleMasterFileData.getSupportedSensors() == 'B')
            {
                strRHType = Constants.enumDataUnit.Humidity_RH;
                littleMasterDataTable.setColumnList(HUMIDITY_FIELD);
                dtMinMaxDataTable.setColumnList(HUMIDITY_FIELD);
                dtAlarmDataTable.setColumnList(HUMIDITY_FIELD);
                dtChannelDataTable.setColumnList(HUMIDITY_FIELD);
                dtTagDataTable.setColumnList(HUMIDITY_FIELD);
            }

            littleMasterDataTable.Columns.Add(littleMasterDataTable.getColumnName(DATE_AND_TIME_FIELD), System.Type.GetType("System.String"));
            dtMinMaxDataTable.Columns.Add(dtMinMaxDataTable.getColumnName(DATE_AND_TIME_FIELD), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(DATE_AND_TIME_FIELD), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(7), System.Type.GetType("System.String"));

            // Only enabled devices add columns. Two enabled Celsius devices with sensor type 'B'
            // give the main table date, S1 temperature, S1 humidity, S2 temperature, S2 humidity.
            // The alarm and channel tables have no date column, just the device columns.
            foreach (LMDevice myLMDevice in littleMasterFileData.getEnableLMDevices())
            {
                if (myLMDevice.TaggedData.Count > 0)
                {
                    if (myLMDevice.TaggedData[0].TagTime < littleMasterDataTable.filterMinDateTime)
                        littleMasterDataTable.filterMinDateTime = myLMDevice.TaggedData[0].TagTime;
                    if (myLMDevice.TaggedData[myLMDevice.TaggedData.Count - 1].TagTime > littleMasterDataTable.filterMaxDateTime)
                        littleMasterDataTable.filterMaxDateTime = myLMDevice.TaggedData[myLMDevice.TaggedData.Count - 1].TagTime;
                    // Whenever a device has tags, the widened window is copied to the MKT and tag
                    // tables. loadDataTables copies it again before loading.
                    dtMKTDataTable.filterMinDateTime = littleMasterDataTable.filterMinDateTime;
                    dtTagDataTable.filterMinDateTime = littleMasterDataTable.filterMinDateTime;
                    dtMKTDataTable.filterMaxDateTime = littleMasterDataTable.filterMaxDateTime;
                    dtTagDataTable.filterMaxDateTime = littleMasterDataTable.filterMaxDateTime;
                }

                if (myLMDevice.BatchConfiguration.getUnit() == Constants.UNIT_CELCIUS)
                {
                    littleMasterDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD);

                    dtAlarmDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)));
                    dtChannelDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)));

                    dtMinMaxDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD);
                }

                if (myLMDevice.BatchConfiguration.getUnit() == Constants.UNIT_FAHRENHEIT)
                {
                    littleMasterDataTable.Columns.Add(myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD);

                    dtAlarmDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD)));
                    dtChannelDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD)));
                    dtMinMaxDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(TEMPERATURE_DEGF_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD);
                }

                if (myLMDevice.SupportedSensors == 'B')
                {
                    littleMasterDataTable.Columns.Add(myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD);

                    dtAlarmDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD)));
                    dtChannelDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD)));
                    dtMinMaxDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(HUMIDITY_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD);
                }
                // The MKT table gets one Double column per enabled device, always named with the
                // Celsius heading, whatever unit the device records in.
                dtMKTDataTable.Columns.Add(myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD), System.Type.GetType("System.Double"));
                dtMKTDataTable.Columns[dtMKTDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD);
            }

        }

        /// <summary>
        /// Rewrites captions after operator names change, walking every device in the file.
        /// columnIndex advances once per field. The main table uses the value before the increment
        /// and the tag table the value after, which absorbs the tag table's extra column. One
        /// device with fields date, temp, humidity maps main columns 1 and 2 to tag columns 2 and
        /// 3.
        /// </summary>
        public void updateCaptionOfDataTables()
        {
            try
            {
                int columnIndex = 1;
                int columnIndexMKT = 0;
                foreach (LMDevice myLMDevice in littleMasterFileData.getLMDevices())
                {
                    for (int columnList = 1; columnList < littleMasterDataTable.getColmunList().Count; columnList++)
                    {
                        littleMasterDataTable.Columns[columnIndex].Caption = (myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(littleMasterDataTable.getColmunList()[columnList]));
                        dtTagDataTable.Columns[++columnIndex].Caption = (myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(littleMasterDataTable.getColmunList()[columnList]));
                    }
                    // MKT captions advance one column per device from index 0. Any indexing error
                    // ends the loop and is swallowed, so the remaining captions keep their old
                    // text.
                    dtMKTDataTable.Columns[columnIndexMKT++].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD);
                }
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The main table's filter window is copied to the MKT and tag tables before loading. A
        /// filter set through FilterTableData therefore applies to all three tables. The main table
        /// loads first, before the tables built from it.
        /// </summary>
        public void loadDataTables()
        {
            dtMKTDataTable.filterMaxDateTime = littleMasterDataTable.filterMaxDateTime;
            dtMKTDataTable.filterMinDateTime = littleMasterDataTable.filterMinDateTime;

            dtTagDataTable.filterMaxDateTime = littleMasterDataTable.filterMaxDateTime;
            dtTagDataTable.filterMinDateTime = littleMasterDataTable.filterMinDateTime;

            littleMasterDataTable.loadDataTable(false);
            dtAlarmDataTable.loadDataTable();
            dtChannelDataTable.loadDataTable();
            dtMinMaxDataTable.loadDataTable();
            dtMKTDataTable.loadDataTable();
            dtTagDataTable.loadDataTable();
        }

        /// <summary>
        /// Replaces the left panel with the offline panel the session builds for this file. Any
        /// error leaves the left panel empty.
        /// </summary>
        public void showMultipleMEIData()
        {
            try
            {
                splitContainer2.Panel1.Controls.Clear();
                splitContainer2.Panel1.Controls.Add(littleMasterMain.getOfflinePanel(splitContainer2, this, littleMasterFileData));
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Stops the live loop, then builds a display grid from the main and tag tables merged into
        /// one table. tableCount goes up with each call, so the tables get new names such as
        /// LM_DATA1, then LM_DATA2. The right panel is cleared first only when isFilter is true,
        /// which is the path for every rebuild after the first.
        /// </summary>
        public void showBatchData(bool isFilter)
        {
            if (bw != null && bw.IsBusy)
                bw.CancelAsync();

            tableCount++;
            try
            {
                if (isFilter)
                {
                    splitContainer2.Panel2.Controls.Clear();
                }
            }
            catch
            {
                // ignored
            }

            DataTable dtLitteMasterTable = new DataTable();
            // The main table is merged first, so the merged table begins with exactly its columns
            // in the same order. The copy loop below reads merged cells by the main table's column
            // indexes and relies on that.
            dtLitteMasterTable.Merge(littleMasterDataTable);
            dtLitteMasterTable.Merge(dtTagDataTable);

            // Readings and tags are interleaved by parsing each "Date And Time" with the current
            // global format and invariant culture. A value written in another format throws here.
            dtLitteMasterTable = dtLitteMasterTable.AsEnumerable().OrderBy(row => DateTime.ParseExact((string)row.Field<string>("Date And Time"), Constants.DATE_AND_TIME_FORMAT, CultureInfo.InvariantCulture)).CopyToDataTable();

            if (dtLitteMasterTable.Rows.Count == 0)
                setDataVisibleProperty(false);

            Label lblData = new Label();
            lblData.BackColor = Color.LightGoldenrodYellow;
            lblData.Dock = DockStyle.Top;
            lblData.TextAlign = ContentAlignment.MiddleLeft;
            lblData.Font = new Font("Tahoma", 9, FontStyle.Bold);
            lblData.ForeColor = Color.DarkSlateBlue;
            lblData.Height = 20;

            dataGrid = new DataGridViewX();
            minMaxDataGrid = new DataGridViewX();

            dataGrid.Location = new Point(0, lblData.Height);
            // Label at the top, 20 pixels tall, then the data grid down to 100 pixels above the
            // panel bottom, then the min/max grid 120 pixels tall. In a 600-pixel panel they take
            // 0-20, 20-500 and 500-620.
            dataGrid.Size = new Size(splitContainer2.Panel2.Width, splitContainer2.Panel2.Height - 120);
            dataGrid.TabIndex = 0;
            dataGrid.BackgroundColor = Color.LightGoldenrodYellow;

            minMaxDataGrid.Location = new Point(0, splitContainer2.Panel2.Height - 100);
            minMaxDataGrid.Size = new Size(splitContainer2.Panel2.Width, 120);
            minMaxDataGrid.TabIndex = 2;
            minMaxDataGrid.BackgroundColor = Color.LightGoldenrodYellow;

            splitContainer2.Panel2.Controls.Add(lblData);
            splitContainer2.Panel2.Controls.Add(dataGrid);
            splitContainer2.Panel2.Controls.Add(minMaxDataGrid);

            // The min/max grid is filled before dt is rebuilt. It depends only on
            // dtMinMaxDataTable and the current activation energy.
            setMinMaxDataGrid(minMaxDataGrid);

            dt = new System.Data.DataTable("LM_DATA" + tableCount.ToString());
            dtForTagReport = new System.Data.DataTable("LM_DATA" + tableCount.ToString());
            dtBatchAlarmDataTable = new System.Data.DataTable("BatchAlarmDataTable");
            dt.Columns.Add("Sr.No");
            dtForTagReport.Columns.Add("Sr.No");
            // Every table column is copied by name and caption. In dt and dtForTagReport each sits
            // one index to the right because of the leading Sr.No column.
            for (int column = 0; column < this.littleMasterDataTable.Columns.Count; column++)
            {
                dt.Columns.Add(littleMasterDataTable.Columns[column].ColumnName);
                dtForTagReport.Columns.Add(littleMasterDataTable.Columns[column].ColumnName);
                dt.Columns[dt.Columns.Count - 1].Caption = littleMasterDataTable.Columns[column].Caption;
                dtForTagReport.Columns[dtForTagReport.Columns.Count - 1].Caption = littleMasterDataTable.Columns[column].Caption;

                //For Batch Alaram DataTable
                dtBatchAlarmDataTable.Columns.Add(littleMasterDataTable.Columns[column].ColumnName);
                dtBatchAlarmDataTable.Columns[dtBatchAlarmDataTable.Columns.Count - 1].Caption = littleMasterDataTable.Columns[column].Caption;
            }

            long srNo = 0;
            for (int rowCount = 0; rowCount < dtLitteMasterTable.Rows.Count; ++rowCount)
            {
                DataRow newRow = dt.NewRow();
                DataRow newBatchAlarmRow = dtBatchAlarmDataTable.NewRow();
                DataRow rowFortagReport = dtForTagReport.NewRow();

                // Rows without a tag name are readings and get a running number. Tagged rows show
                // their tag name in Sr.No and don't advance the count. For reading, tag A1,
                // reading the result is 1, A1, 2, and dataCount becomes 2.
                if (string.IsNullOrWhiteSpace(Convert.ToString(dtLitteMasterTable.Rows[rowCount]["Tag Name"])))
                {

                    newRow["Sr.No"] = ++srNo;
                    rowFortagReport["Sr.No"] = srNo;
                }
                else
                {
                    newRow["Sr.No"] = dtLitteMasterTable.Rows[rowCount]["Tag Name"];
                    rowFortagReport["Sr.No"] = dtLitteMasterTable.Rows[rowCount]["Tag Name"];
                }

                newRow["Date And Time"] = dtLitteMasterTable.Rows[rowCount]["Date And Time"];
                newBatchAlarmRow["Date And Time"] = dtLitteMasterTable.Rows[rowCount]["Date And Time"];
                rowFortagReport["Date And Time"] = dtLitteMasterTable.Rows[rowCount]["Date And Time"];

                for (int column = 1; column < this.littleMasterDataTable.Columns.Count; column++)
                {
                    // Cell values are passed through Constants.GetFormatedValue as text, so the
                    // grid and export show the global decimal format rather than the raw stored
                    // numbers.
                    newRow[littleMasterDataTable.Columns[column].ColumnName] = Constants.GetFormatedValue(Convert.ToString(dtLitteMasterTable.Rows[rowCount][column]));
                    newBatchAlarmRow[littleMasterDataTable.Columns[column].ColumnName] = Constants.GetFormatedValue(Convert.ToString(dtLitteMasterTable.Rows[rowCount][column]));
                    rowFortagReport[littleMasterDataTable.Columns[column].ColumnName] = Constants.GetFormatedValue(Convert.ToString(dtLitteMasterTable.Rows[rowCount][column]));
                }

                dt.Rows.Add(newRow);
                dtBatchAlarmDataTable.Rows.Add(newBatchAlarmRow);

                // Only tagged rows go into the tag report table, while dt and the batch alarm
                // table receive every row.
                if (!string.IsNullOrWhiteSpace(Convert.ToString(dtLitteMasterTable.Rows[rowCount]["Tag Name"])))
                {
                    dtForTagReport.Rows.Add(rowFortagReport);
                }
            }
            dataCount = srNo;
            setDataGridViewControl(dataGrid);

            // The label prefers the batch name stored in the file and falls back to the file name.
            // The count shown is readings only, without tags.
            lblData.Text = "Batch name : " + (littleMasterFileData != null ? littleMasterFileData.getBatchName() : Path.GetFileName(littleMasterMain.FILE_NAME)) + "     Number of readings : " + dataCount + "     Timezone : " + Constants.offlineTimezoneID;

            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = Color.White;
            cellStyle.Font = new Font("Tahoma", 8, FontStyle.Regular);
            cellStyle.ForeColor = Color.Black;
            cellStyle.SelectionBackColor = Color.White;
            cellStyle.SelectionForeColor = Color.Black;

            for (int columnCount = 0; columnCount < dt.Columns.Count; columnCount++)
            {

                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = dt.Columns[columnCount].ColumnName;
                column.DataPropertyName = dt.Columns[columnCount].ColumnName;
                column.HeaderText = dt.Columns[columnCount].Caption;

                // Widths 55, 125 and 120 match those used for the min/max grid. The two grids
                // therefore line up column for column, and the scroll handlers can keep one
                // horizontal offset for both.
                if (columnCount == 0)
                    column.Width = 55;
                else if (columnCount == 1)
                    column.Width = 125;
                else
                {
                    column.Width = 120;
                }

                column.DefaultCellStyle = cellStyle;
                column.ReadOnly = true;

                dataGrid.Columns.Add(column);
            }
            dataGrid.DataSource = dt;
           
            dtDataTagDataTable = dtForTagReport;
            // Handlers are attached to the newly created grid, so repeated rebuilds don't stack
            // them on the same control.
            dataGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(DataGrid_CellFormatting);
            dataGrid.MouseUp += new MouseEventHandler(this.listViewContextMenu);
            dataGrid.KeyDown += dataGrid_KeyDown;
            dataGrid.Scroll += dataGrid_Scroll;
            minMaxDataGrid.Scroll += minMaxDataGrid_Scroll;
            dataGrid.ClearSelection();
        }
        private void SetTagRows(List<DataRow> lstTaggedDataRow, DataTable dt, DataTable dtBatchAlarmDataTable)
        {
            if (lstTaggedDataRow.Count > 0)
            {
                foreach (DataRow taggedRow in lstTaggedDataRow)
                {

                    DataRow dtRow = dt.NewRow();
                    DataRow dtBatchRow = dtBatchAlarmDataTable.NewRow();
                    dtRow["Sr.No"] = taggedRow[1].ToString();

                    dtRow["Date And Time"] = DateTime.ParseExact(taggedRow[0].ToString(), Constants.DATE_AND_TIME_FORMAT, null).ToString(Constants.DATE_AND_TIME_FORMAT);
                    dtBatchRow["Date And Time"] = DateTime.ParseExact(taggedRow[0].ToString(), Constants.DATE_AND_TIME_FORMAT, null).ToString(Constants.DATE_AND_TIME_FORMAT);
                    for (int i = 2; i < dtTagDataTable.Columns.Count - 1; i++)
                    {
                        if (taggedRow[i].ToString() == "-" || taggedRow[i].ToString() == "")
                        {
                            dtRow[littleMasterDataTable.Columns[i].ColumnName] = "-";
                            dtBatchRow[littleMasterDataTable.Columns[i].ColumnName] = "-";
                        }
                        else
                        {
                            dtRow[littleMasterDataTable.Columns[i].ColumnName] = Constants.GetFormatedValue(taggedRow[i].ToString());
                            dtBatchRow[littleMasterDataTable.Columns[i].ColumnName] = Constants.GetFormatedValue(taggedRow[i].ToString());
                        }
                    }

                    dt.Rows.Add(dtRow);
                    dtBatchAlarmDataTable.Rows.Add(dtBatchRow);
                }
            }
        }

        /// <summary>
        /// Rows whose Sr.No is A1 to A8, B1 to B8 or "Tag" get a light blue background. In any
        /// cell, "OVER" is drawn red and "UNDER" green. A null cell value throws at ToString, and
        /// the catch leaves that cell's default style.
        /// </summary>
        private void DataGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex == dataGrid.Columns["Sr.No"].Index)
                {
                    if (e.Value != null)
                    {
                        var svalue = e.Value.ToString();
                        if (svalue == "A1" || svalue == "A2" || svalue == "A3" || svalue == "A4" || svalue == "A5" || svalue == "A6" || svalue == "A7" || svalue == "A8" ||
                           svalue == "B1" || svalue == "B2" || svalue == "B3" || svalue == "B4" || svalue == "B5" || svalue == "B6" || svalue == "B7" || svalue == "B8" ||
                           svalue == "Tag")
                        {
                            dataGrid.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightBlue;
                        }
                    }
                }
                if (e.Value.ToString() == "OVER")
                    e.CellStyle.ForeColor = Color.Red;

                if (e.Value.ToString() == "UNDER")
                    e.CellStyle.ForeColor = Color.Green;
            }
            catch (Exception)
            {

            }
        }

        private void dataGridView_Paint(object sender, PaintEventArgs e)
        {
            int count = 2;
            try
            {
                foreach (LMDevice myLMDevice in littleMasterFileData.getLMDevices())
                {
                    if (!myLMDevice.Enable)
                    {
                        continue;
                    }
                    int number = this.littleMasterDataTable.Columns.Count - 1;
                    number = number / littleMasterFileData.getEnableLMDevices().Count;
                    Rectangle r1 = dataGrid.GetCellDisplayRectangle(count, -1, true);

                    r1.X += 1;
                    r1.Y += 1;
                    r1.Width = r1.Width * number - 2;
                    r1.Height = Convert.ToInt32(r1.Height / 2) - 2;
                    e.Graphics.FillRectangle(new SolidBrush(dataGrid.ColumnHeadersDefaultCellStyle.BackColor), r1);
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString(myLMDevice.SerialNumber, new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Red), r1, format);
                    count += number;
                }
            }
            catch (Exception)
            {
            }
            
            
        }

        private void dataGridView_Paint1(object sender, PaintEventArgs e)
        {
            int count = 2;

            string[] strHourValue = { "1st", "2nd", "3rd", "4th" };
            for (int i = 0; i < dataGrid.Columns.Count; i = i + count)
            {
                Rectangle r1 = dataGrid.GetCellDisplayRectangle(i, -1, true);

                r1.X += 1;
                r1.Y += 1;
                r1.Width = r1.Width * count - 2;
                r1.Height = Convert.ToInt32(r1.Height / 2) - 2;

                e.Graphics.FillRectangle(new SolidBrush(dataGrid.ColumnHeadersDefaultCellStyle.BackColor), r1);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(strHourValue[i / count], new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Red), r1, format);
            }
        }

        /// <summary>
        /// Recomputes the min/max table with the current activation energy and copies it into mmdt
        /// as text. Each row is prefixed with getRowHeader's label, and the first column of the
        /// min/max table is expected to be named "Date And Time".
        /// </summary>
        public void setMinMaxDataGrid(DevComponents.DotNetBar.Controls.DataGridViewX dataGridView)
        {
            dataGridView.Columns.Clear();
            dtMinMaxDataTable.setActivationEnergy(activationEnergy);
            dtMinMaxDataTable.loadDataTable();
            mmdt = new System.Data.DataTable("MinMax" + tableCount.ToString());
            mmdt.Columns.Add("Header");
            for (int column = 0; column < dtMinMaxDataTable.Columns.Count; column++)
            {
                mmdt.Columns.Add(dtMinMaxDataTable.Columns[column].ColumnName);
                mmdt.Columns[mmdt.Columns.Count - 1].Caption = dtMinMaxDataTable.Columns[column].Caption;
            }

            for (int row = 0; row < dtMinMaxDataTable.Rows.Count; ++row)
            {
                DataRow newRow = mmdt.NewRow();
                newRow["Header"] = dtMinMaxDataTable.getRowHeader(row);
                newRow["Date And Time"] = dtMinMaxDataTable.Rows[row][0].ToString();
                for (int column = 1; column < dtMinMaxDataTable.Columns.Count; column++)
                {
                    newRow[dtMinMaxDataTable.Columns[column].ColumnName] = dtMinMaxDataTable.Rows[row][column].ToString();
                }

                mmdt.Rows.Add(newRow);
            }

            setDataGridViewControl(dataGridView);
            // Headers are hidden because the grid sits directly under the data grid, whose headers
            // already label the same columns.
            dataGridView.ColumnHeadersVisible = false;

            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = Color.White;
            cellStyle.Font = new Font("Tahoma", 8, FontStyle.Regular);
            cellStyle.ForeColor = Color.Black;
            cellStyle.SelectionBackColor = Color.White;
            cellStyle.SelectionForeColor = Color.Black;

            for (int columnCount = 0; columnCount < mmdt.Columns.Count; columnCount++)
            {

                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.DataPropertyName = mmdt.Columns[columnCount].ColumnName;
                column.Name = mmdt.Columns[columnCount].ColumnName;
                column.HeaderText = mmdt.Columns[columnCount].ColumnName;

                if (columnCount == 0)
                    column.Width = 55;
                else if (columnCount == 1)
                    column.Width = 125;
                else
                {
                    column.Width = 120;
                }

                column.DefaultCellStyle = cellStyle;
                column.ReadOnly = true;

                dataGridView.Columns.Add(column);
            }
            dataGridView.DataSource = mmdt;
            dataGridView.ClearSelection();
        }

        public void setMinMaxDataGrid(System.Windows.Forms.DataGrid dataGrid)
        {
            dataGrid.TableStyles.Clear();

            dtMinMaxDataTable.setActivationEnergy(activationEnergy);
            dtMinMaxDataTable.loadDataTable();

            mmdt = new DataTable("MinMax" + tableCount.ToString());
            mmdt.Columns.Add("Header");
            for (int column = 0; column < dtMinMaxDataTable.Columns.Count; column++)
            {
                mmdt.Columns.Add(dtMinMaxDataTable.Columns[column].ColumnName);
                mmdt.Columns[mmdt.Columns.Count - 1].Caption = dtMinMaxDataTable.Columns[column].Caption;
            }

            for (int row = 0; row < dtMinMaxDataTable.Rows.Count; ++row)
            {
                DataRow newRow = mmdt.NewRow();
                newRow["Header"] = dtMinMaxDataTable.getRowHeader(row);
                newRow["Date And Time"] = dtMinMaxDataTable.Rows[row][0].ToString();
                for (int column = 1; column < dtMinMaxDataTable.Columns.Count; column++)
                {
                    newRow[dtMinMaxDataTable.Columns[column].ColumnName] = dtMinMaxDataTable.Rows[row][column].ToString();
                }

                mmdt.Rows.Add(newRow);
            }

            DataGridTableStyle aGridTableStyle = new DataGridTableStyle();
            aGridTableStyle.MappingName = "MinMax" + tableCount.ToString();
            setDataGridControl((SizableColumnHeaderDataGrid)dataGrid, aGridTableStyle);

            dataGrid.ColumnHeadersVisible = false;
            dataGrid.CaptionVisible = false;

            for (int columnCount = 0; columnCount < mmdt.Columns.Count; columnCount++)
            {
                DataGridTextBoxColumn myColumn = new DataGridTextBoxColumn();

                myColumn.MappingName = mmdt.Columns[columnCount].ColumnName;
                if (columnCount == 0)
                    myColumn.Width = 55;
                else if (columnCount == 1)
                    myColumn.Width = 125;
                else
                {
                    myColumn.Width = 120;
                }

                myColumn.Alignment = HorizontalAlignment.Center;
                myColumn.TextBox.Enabled = false;
                myColumn.ReadOnly = true;

                aGridTableStyle.GridColumnStyles.Add(myColumn);
            }
            dataGrid.TableStyles.Add(aGridTableStyle);
            dataGrid.DataSource = mmdt;
        }

        public void setTagDataGrid(DataGrid dataGrid)
        {
            dataGrid.TableStyles.Clear();

            dtTagDataTable.loadDataTable();

            dt = new DataTable("TAG_DATA" + tableCount.ToString());
            dt.Columns.Add("Sr.No");

            for (int column = 0; column < dtTagDataTable.Columns.Count; column++)
            {
                dt.Columns.Add(dtTagDataTable.Columns[column].ColumnName);
                dt.Columns[dt.Columns.Count - 1].Caption = dtTagDataTable.Columns[column].Caption;
            }

            long srNo = 0;
            for (int row = 0; row < dtTagDataTable.Rows.Count; ++row)
            {
                DataRow newRow = dt.NewRow();
                newRow["Sr.No"] = ++srNo;
                newRow["Date And Time"] = DateTime.ParseExact(dtTagDataTable.Rows[row][0].ToString(), Constants.DATE_AND_TIME_FORMAT, null).ToString(Constants.DATE_AND_TIME_FORMAT);
                for (int column = 1; column < dtTagDataTable.Columns.Count; column++)
                {
                    newRow[dtTagDataTable.Columns[column].ColumnName] = dtTagDataTable.Rows[row][column].ToString();
                }

                dt.Rows.Add(newRow);
            }
            dataCount = srNo;

            DataGridTableStyle aGridTableStyle = new DataGridTableStyle();
            aGridTableStyle.MappingName = "TAG_DATA" + tableCount.ToString();
            setDataGridControl((SizableColumnHeaderDataGrid)dataGrid, aGridTableStyle);
            dataGrid.ColumnHeadersVisible = false;
            dataGrid.CaptionVisible = false;
            for (int columnCount = 0; columnCount < dt.Columns.Count; columnCount++)
            {
                DataGridTextBoxColumn myColumn = new DataGridTextBoxColumn();

                myColumn.MappingName = dt.Columns[columnCount].ColumnName;
                if (columnCount == 0)
                    myColumn.Width = 55;
                else if (columnCount == 1)
                    myColumn.Width = 125;
                else
                {
                    myColumn.Width = 120;
                }

                myColumn.Alignment = HorizontalAlignment.Center;
                myColumn.TextBox.Enabled = false;
                myColumn.ReadOnly = true;

                aGridTableStyle.GridColumnStyles.Add(myColumn);
            }
            dataGrid.TableStyles.Add(aGridTableStyle);
            dataGrid.DataSource = dt;
        }

        private void setDataGridControl(SizableColumnHeaderDataGrid dataGrid, DataGridTableStyle aGridTableStyle)
        {
            dataGrid.BackgroundColor = Color.LightGoldenrodYellow;
            dataGrid.CaptionBackColor = Color.LightGoldenrodYellow;
            dataGrid.CaptionFont = new Font("Tahoma", 9, FontStyle.Bold);
            dataGrid.CaptionForeColor = Color.DarkSlateBlue;
            dataGrid.CaptionText = "Batch name : " + Path.GetFileName(littleMasterMain.FILE_NAME) + "     Number of readings : " + dataCount + "     Timezone : " + Constants.offlineTimezoneID;
            dataGrid.FlatMode = true;
            dataGrid.Font = new Font("Tahoma", 8);
            dataGrid.ParentRowsBackColor = Color.BurlyWood;
            dataGrid.ParentRowsForeColor = Color.DarkSlateBlue;

            dataGrid.ColumnHeaderHeight = 50;

            aGridTableStyle.AllowSorting = true;
            aGridTableStyle.AlternatingBackColor = Color.LightGoldenrodYellow;
            aGridTableStyle.BackColor = Color.White;
            aGridTableStyle.HeaderBackColor = Color.Maroon;
            aGridTableStyle.HeaderFont = new Font("Tahoma", 9, FontStyle.Bold);
            aGridTableStyle.HeaderForeColor = Color.LightGoldenrodYellow;
            aGridTableStyle.SelectionBackColor = Color.DarkSlateBlue;
            aGridTableStyle.SelectionForeColor = Color.GhostWhite;
            aGridTableStyle.RowHeadersVisible = false;
        }

        /// <summary>
        /// Shared look for the data and min/max grids: read-only style, single-cell selection,
        /// wrapped bold headers.
        /// </summary>
        public void setDataGridViewControl(DevComponents.DotNetBar.Controls.DataGridViewX dataGridView)
        {
            dataGridView.AlternatingRowsDefaultCellStyle.BackColor = Color.LightGoldenrodYellow;
            dataGridView.BackgroundColor = Color.LightGoldenrodYellow;

            dataGridView.AllowUserToAddRows = false;
            dataGridView.RowHeadersVisible = false;
            dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Sunken;
            dataGridView.MultiSelect = false;
            
            dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataGridView.HighlightSelectedColumnHeaders = false;

            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle.Font = new Font("Tahoma", 9, FontStyle.Bold);
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewCellStyle.BackColor = Color.Maroon;
            dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            // Visual styles are switched off because otherwise WinForms ignores the maroon header
            // background set above.
            dataGridView.EnableHeadersVisualStyles = false;
            dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.Maroon;
        }

        /// <summary>
        /// Turns the seven actions that need a loaded batch on or off together: graph, CSV, PDF,
        /// filter, data formats, export and MKT.
        /// </summary>
        public void setDataVisibleProperty(bool visible)
        {
            viewGraphButton.Enabled = visible;
            exportToCSVButton.Enabled = visible;
            PDFReportButton.Enabled = visible;
            filterTabularDataButton.Enabled = visible;
            dataFormatsMenuItem.Enabled = visible;
            exportMenuItem.Enabled = visible;
            calculateMKTButton.Enabled = visible;
        }

        /// <summary>
        /// Device actions are enabled when online and Connect when offline, so each group is always
        /// the opposite of the other. Any exception is swallowed, which can leave some items
        /// unchanged.
        /// </summary>
        public void setVisibleProperty(bool offline)
        {
            try
            {
                goOfflineButton.Enabled = !offline;
                goOfflineMenuItem.Enabled = !offline;
                connectToLMButton.Enabled = offline;
                connectToLittleMasterMenuItem.Enabled = offline;
                currentDataButton.Enabled = !offline;
                lmMenuItem.Enabled = !offline;
                stopBatchButton.Enabled = !offline;
                stopBatchMenuItem.Enabled = !offline;
                setupBatchButton.Enabled = !offline;
                setupBatchMultipleDeviceButton.Enabled = !offline;
                setupLittleMasterMenuItem.Enabled = !offline;
                downloadStoredBatchFromLMButton.Enabled = !offline;
                downloadBatchFromLMMenuItem.Enabled = !offline;
                calibrateLMMenuItem.Enabled = !offline;
                if (littleMasterMain != null && littleMasterDevice != null)
                    StopBatchEnable(littleMasterMain.littleMasterDevice.IsBatchRunning);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Public helper that shuts off setup, download, stop, the device menu and the Tools menu
        /// in one call.
        /// </summary>
        public void setLMDispoVisibleProperty()
        {
            goOfflineMenuItem.Enabled = false;
            setupBatchButton.Enabled = false;
            setupBatchMultipleDeviceButton.Enabled = false;
            downloadStoredBatchFromLMButton.Enabled = false;
            stopBatchButton.Enabled = false;
            lmMenuItem.Enabled = false;
            toolMenuItem.Enabled = false;
        }

        /// <summary>
        /// Builds the Select Unit dialog from scratch on every call. Temperature radios sit in
        /// grpTemp and form one exclusive group. Humidity and the two dew-point radios are added
        /// straight to the dialog, only for sensor type 'B', and form a second group.
        /// </summary>
        private void selectUnitForm()
        {
            selectUnit = new Form();
            ckbTempC = new RadioButton();
            ckbTempF = new RadioButton();
            ckbTempK = new RadioButton();
            btnOk = new Button();
            btnCancel = new Button();
            chkDewPointF = new RadioButton();
            chkDewPointC = new RadioButton();
            ckbHumRH = new RadioButton();
            this.SuspendLayout();
            //
            // grpTemp
            //
            grpTemp = new GroupBox();
            grpTemp.Size = new Size(170, 160);
            //
            // grpRH
            //
            grpRH = new GroupBox();

            // 
            // ckbTempC
            // 
            ckbTempC.AutoSize = true;
            ckbTempC.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            ckbTempC.Location = new Point(50, 24);
            ckbTempC.Name = "ckbTempC";
            ckbTempC.Size = new Size(117, 17);
            ckbTempC.TabIndex = 0;
            ckbTempC.Text = "Temperature (C)";
            ckbTempC.UseVisualStyleBackColor = true;
            ckbTempC.CheckedChanged += new EventHandler(this.ckbTempC_CheckedChanged);
            // 
            // ckbTempF
            // 
            ckbTempF.AutoSize = true;
            ckbTempF.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            ckbTempF.Location = new Point(50, 71);
            ckbTempF.Name = "ckbTempF";
            ckbTempF.Size = new Size(116, 17);
            ckbTempF.TabIndex = 1;
            ckbTempF.Text = "Temperature (F)";
            ckbTempF.UseVisualStyleBackColor = true;
            ckbTempF.CheckedChanged += new EventHandler(this.ckbTempF_CheckedChanged);
            // 
            // ckbTempK
            // 
            ckbTempK.AutoSize = true;
            ckbTempK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            ckbTempK.Location = new Point(50, 119);
            ckbTempK.Name = "ckbTempK";
            ckbTempK.Size = new Size(117, 17);
            ckbTempK.TabIndex = 2;
            ckbTempK.Text = "Temperature (K)";
            ckbTempK.UseVisualStyleBackColor = true;
            ckbTempK.CheckedChanged += new EventHandler(this.ckbTempK_CheckedChanged);
            // 
            // btnOk
            // 
            btnOk.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            btnOk.Location = new Point(26, 309);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 3;
            btnOk.Text = "Ok";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            btnCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            btnCancel.Location = new Point(135, 309);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // chkDewPointF
            // 
            chkDewPointF.AutoSize = true;
            chkDewPointF.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            chkDewPointF.Location = new Point(50, 265);
            chkDewPointF.Name = "chkDewPointF";
            chkDewPointF.Size = new Size(99, 17);
            chkDewPointF.TabIndex = 7;
            chkDewPointF.Text = "DewPoint (F)";
            chkDewPointF.UseVisualStyleBackColor = true;
            chkDewPointF.CheckedChanged += new EventHandler(this.chkDewPointF_CheckedChanged);
            // 
            // chkDewPointC
            // 
            chkDewPointC.AutoSize = true;
            chkDewPointC.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            chkDewPointC.Location = new Point(50, 214);
            chkDewPointC.Name = "chkDewPointC";
            chkDewPointC.Size = new Size(100, 17);
            chkDewPointC.TabIndex = 6;
            chkDewPointC.Text = "DewPoint (C)";
            chkDewPointC.UseVisualStyleBackColor = true;
            chkDewPointC.CheckedChanged += new EventHandler(this.chkDewPointC_CheckedChanged);
            // 
            // ckbHumRH
            // 
            ckbHumRH.AutoSize = true;
            ckbHumRH.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            ckbHumRH.Location = new Point(50, 166);
            ckbHumRH.Name = "ckbHumRH";
            ckbHumRH.Size = new Size(113, 17);
            ckbHumRH.TabIndex = 5;
            ckbHumRH.Text = "Humidity (%RH)";
            ckbHumRH.UseVisualStyleBackColor = true;
            ckbHumRH.CheckedChanged += new EventHandler(this.ckbHumRH_CheckedChanged);
            // 
            // SelectUnit
            // 
            selectUnit.AutoScaleDimensions = new SizeF(6F, 13F);
            selectUnit.AutoScaleMode = AutoScaleMode.Font;
            selectUnit.Size = new Size(246, 388);
            selectUnit.MinimizeBox = false;
            selectUnit.MaximizeBox = false;
            if (littleMasterFileData.getSupportedSensors() == 'B')
            {
                selectUnit.Controls.Add(chkDewPointF);
                selectUnit.Controls.Add(chkDewPointC);
                selectUnit.Controls.Add(ckbHumRH);
            }
            grpTemp.Controls.Add(ckbTempC);
            grpTemp.Controls.Add(ckbTempF);
            grpTemp.Controls.Add(ckbTempK);
            selectUnit.Controls.Add(btnCancel);
            selectUnit.Controls.Add(btnOk);
            selectUnit.Controls.Add(grpTemp);

            selectUnit.Name = "SelectUnit";
            selectUnit.Text = "Select Unit";
            this.ResumeLayout(false);
            this.PerformLayout();

            // Pre-checks the radio for each field already in the main table's column list. Fields
            // missing from the list leave their radios unchecked.
            foreach (int columnList in littleMasterDataTable.getColmunList())
            {
                switch (columnList)
                {
                    case TEMPERATURE_DEGC_FIELD:
                        ckbTempC.Checked = true;
                        break;
                    case HUMIDITY_FIELD:
                        ckbHumRH.Checked = true;
                        break;
                    case TEMPERATURE_DEGF_FIELD:
                        ckbTempF.Checked = true;
                        break;
                    case TEMPERATURE_DEGK_FIELD:
                        ckbTempK.Checked = true;
                        break;
                    case DEW_POINT_DEGC_FIELD:
                        chkDewPointC.Checked = true;
                        break;
                    case DEW_POINT_DEGF_FIELD:
                        chkDewPointF.Checked = true;
                        break;
                }
            }

            selectUnit.StartPosition = FormStartPosition.CenterScreen;
            // Modal, so btnOk_Click or btnCancel_Click closes the dialog before this method
            // returns.
            selectUnit.ShowDialog(this);
        }

        private void ckbTempC_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        private void ckbTempF_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        private void ckbTempK_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        private void chkDewPointF_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        private void chkDewPointC_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        private void ckbHumRH_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        /// <summary>
        /// Ok is enabled while at least one radio in either group is checked. A checked radio can't
        /// be unchecked by clicking it, so once a choice exists Ok stays enabled.
        /// </summary>
        private void checkUnitSelection()
        {
            bool flag = false;
            if (ckbTempC.Checked)
                flag = true;
            if (ckbHumRH.Checked)
                flag = true;
            if (ckbTempF.Checked)
                flag = true;
            if (ckbTempK.Checked)
                flag = true;
            if (chkDewPointC.Checked)
                flag = true;
            if (chkDewPointF.Checked)
                flag = true;
            btnOk.Enabled = flag;

        }

        /// <summary>
        /// Rebuilds five of the six tables from scratch for the chosen units. The MKT table is left
        /// untouched. Unlike initDataTables, the chosen units apply to every enabled device
        /// whatever unit that device records in.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            littleMasterDataTable.initColumnList();
            dtMinMaxDataTable.initColumnList();
            dtChannelDataTable.initColumnList();
            dtAlarmDataTable.initColumnList();
            dtTagDataTable.initColumnList();

            littleMasterDataTable.Columns.Clear();
            dtMinMaxDataTable.Columns.Clear();
            dtAlarmDataTable.Columns.Clear();
            dtChannelDataTable.Columns.Clear();
            dtTagDataTable.Columns.Clear();

            littleMasterDataTable.setColumnList(DATE_AND_TIME_FIELD);
            dtMinMaxDataTable.setColumnList(DATE_AND_TIME_FIELD);
            dtTagDataTable.setColumnList(DATE_AND_TIME_FIELD);
            dtTagDataTable.setColumnList(7);
            // Fields are registered in a fixed order (C, RH, F, K, dew point C, dew point F), and
            // the same order is used for adding columns below. The column list and the column
            // positions must agree for caption updates to hit the right columns.
            if (ckbTempC.Checked)
            {
                // Each checked option overwrites the unit fields, so choosing Kelvin sets
                // strTempType to Temp_K and choosing dew point C sets strRHType to Dew_Point_C.
                strTempType = Constants.enumDataUnit.Temp_C;
                littleMasterDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
                dtMinMaxDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
                dtAlarmDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
                dtChannelDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
                dtTagDataTable.setColumnList(TEMPERATURE_DEGC_FIELD);
            }

            if (ckbHumRH.Checked)
            {
                strRHType = Constants.enumDataUnit.Humidity_RH;
                littleMasterDataTable.setColumnList(HUMIDITY_FIELD);
                dtMinMaxDataTable.setColumnList(HUMIDITY_FIELD);
                dtAlarmDataTable.setColumnList(HUMIDITY_FIELD);
                dtChannelDataTable.setColumnList(HUMIDITY_FIELD);
                dtTagDataTable.setColumnList(HUMIDITY_FIELD);
            }

            if (ckbTempF.Checked)
            {
                strTempType = Constants.enumDataUnit.Temp_F;
                littleMasterDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
                dtMinMaxDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
                dtAlarmDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
                dtChannelDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
                dtTagDataTable.setColumnList(TEMPERATURE_DEGF_FIELD);
            }

            if (ckbTempK.Checked)
            {
                strTempType = Constants.enumDataUnit.Temp_K;
                littleMasterDataTable.setColumnList(TEMPERATURE_DEGK_FIELD);
                dtMinMaxDataTable.setColumnList(TEMPERATURE_DEGK_FIELD);
                dtAlarmDataTable.setColumnList(TEMPERATURE_DEGK_FIELD);
                dtChannelDataTable.setColumnList(TEMPERATURE_DEGK_FIELD);
                dtTagDataTable.setColumnList(TEMPERATURE_DEGK_FIELD);
            }

            if (chkDewPointC.Checked)
            {
                strRHType = Constants.enumDataUnit.Dew_Point_C;
                littleMasterDataTable.setColumnList(DEW_POINT_DEGC_FIELD);
                dtMinMaxDataTable.setColumnList(DEW_POINT_DEGC_FIELD);
                dtAlarmDataTable.setColumnList(DEW_POINT_DEGC_FIELD);
                dtChannelDataTable.setColumnList(DEW_POINT_DEGC_FIELD);
                dtTagDataTable.setColumnList(DEW_POINT_DEGC_FIELD);
            }

            if (chkDewPointF.Checked)
            {
                strRHType = Constants.enumDataUnit.Dew_Point_F;
                littleMasterDataTable.setColumnList(DEW_POINT_DEGF_FIELD);
                dtMinMaxDataTable.setColumnList(DEW_POINT_DEGF_FIELD);
                dtAlarmDataTable.setColumnList(DEW_POINT_DEGF_FIELD);
                dtChannelDataTable.setColumnList(DEW_POINT_DEGF_FIELD);
                dtTagDataTable.setColumnList(DEW_POINT_DEGF_FIELD);
            }

            littleMasterDataTable.Columns.Add(littleMasterDataTable.getColumnName(DATE_AND_TIME_FIELD), System.Type.GetType("System.String"));
            dtMinMaxDataTable.Columns.Add(dtMinMaxDataTable.getColumnName(DATE_AND_TIME_FIELD), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(DATE_AND_TIME_FIELD), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(7), System.Type.GetType("System.String"));

            // Only enabled devices get columns. Each one adds, for every checked option and in the
            // same order as above, a column to all five tables.
            foreach (LMDevice myLMDevice in littleMasterFileData.getLMDevices())
            {
                if (!myLMDevice.Enable)
                {
                    continue;
                }

                if (ckbTempC.Checked)
                {
                    littleMasterDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD);

                    dtAlarmDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)));
                    dtChannelDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)));
                    dtMinMaxDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGC_FIELD);
                }

                if (ckbHumRH.Checked)
                {
                    littleMasterDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD)), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD);

                    dtAlarmDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD)));
                    dtChannelDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD)));
                    dtMinMaxDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(HUMIDITY_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(HUMIDITY_FIELD);
                }

                if (ckbTempF.Checked)
                {
                    littleMasterDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD)), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD);

                    dtAlarmDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD)));
                    dtChannelDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD)));
                    dtMinMaxDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(TEMPERATURE_DEGF_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGF_FIELD);
                }

                if (ckbTempK.Checked)
                {
                    littleMasterDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGK_FIELD)), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGK_FIELD);

                    dtAlarmDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGK_FIELD)));
                    dtChannelDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGK_FIELD)));
                    dtMinMaxDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(TEMPERATURE_DEGK_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGK_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(TEMPERATURE_DEGK_FIELD);
                }

                if (chkDewPointC.Checked)
                {
                    littleMasterDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGC_FIELD)), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGC_FIELD);

                    dtAlarmDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGC_FIELD)));
                    dtChannelDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGC_FIELD)));
                    dtMinMaxDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(DEW_POINT_DEGC_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGC_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGC_FIELD);
                }

                if (chkDewPointF.Checked)
                {
                    littleMasterDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGF_FIELD)), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGF_FIELD);

                    dtAlarmDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGF_FIELD)));
                    dtChannelDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGF_FIELD)));
                    dtMinMaxDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(DEW_POINT_DEGF_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add((myLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGF_FIELD)), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = myLMDevice.SerialNumber + "\n" + myLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(DEW_POINT_DEGF_FIELD);
                }
            }
            // The dialog is closed before reloading. The grid is rebuilt with isFilter true, so
            // the right panel is cleared first.
            selectUnit.Close();
            loadDataTables();
            showBatchData(true);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            selectUnit.Close();
        }

        /// <summary>
        /// Called before every device action: disables the data buttons, clears both panels and
        /// puts the session's device panel on the left. The batch grid is gone while the device is
        /// in use.
        /// </summary>
        public void showSingleMEIData()
        {
            setDataVisibleProperty(false);
            try
            {
                splitContainer2.Panel1.Controls.Clear();
                splitContainer2.Panel2.Controls.Clear();
            }
            catch
            {
                // ignored
            }
            splitContainer2.Panel1.Controls.Add(littleMasterMain.getMEIPanel(splitContainer2));
        }

        /// <summary>
        /// Stores the energy for later rebuilds and recomputes the min/max grid at once. If no
        /// batch grid exists yet, minMaxDataGrid is null and the error text is shown in a message
        /// box.
        /// </summary>
        public void showMKTdata(double actEnergy)
        {
            try
            {
                activationEnergy = actEnergy;
                setMinMaxDataGrid(minMaxDataGrid);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Public so other classes can post status text in the toolbar with their own colour and
        /// font. Errors are ignored.
        /// </summary>
        public void setMessageLabel(string msg, Color cl, Font fnt)
        {
            try
            {
                messageLabel.Text = msg;
                messageLabel.Font = fnt;
                messageLabel.ForeColor = cl;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the formatted display copy with Sr.No, not the main table itself. Use
        /// getLittleMasterTableModel for the main table.
        /// </summary>
        public DataTable littleMasterTable()
        {
            return dt;
        }

        public DataTable minMaxTable()
        {
            return dtMinMaxDataTable;
        }

        public LittleMasterFileData getLittleMasterFileData()
        {
            return littleMasterFileData;
        }

        public LittleMasterDataTable getLittleMasterTableModel()
        {
            return littleMasterDataTable;
        }


        private void aboutLittleMasterMenuItem_Click(object sender, EventArgs e)
        {
            LMAboutBox lMAboutBox = new LMAboutBox();
            lMAboutBox.StartPosition = FormStartPosition.CenterScreen;
            lMAboutBox.ShowDialog();
        }

        /// <summary>
        /// Opens the help file from the application folder through its shell association, and only
        /// shows a notice when the file is missing.
        /// </summary>
        private void lmHelpButton_Click(object sender, EventArgs e)
        {
            if (File.Exists(Application.StartupPath + "\\LMView.chm"))
                Process.Start(Application.StartupPath + "\\LMView.chm");
            else
                MyMessageBox.ShowBox("Help file not found.", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
        }

        /// <summary>
        /// The ramp test opens non-modally as a window owned by this form, so the main window stays
        /// usable.
        /// </summary>
        private void rampTestMenuItem_Click(object sender, EventArgs e)
        {
            frmRampTest = new RampTest();
            frmRampTest.StartPosition = FormStartPosition.CenterScreen;
            frmRampTest.Show(this);
        }

        private void jobCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmJobCard = new LMJobCard_New(this);
            frmJobCard.Show(this);
        }

        private void viewAuditTrailMenuItem_Click(object sender, EventArgs e)
        {
            AuditTrail.AuditTrail auditTrail = new AuditTrail.AuditTrail();
            auditTrail.StartPosition = FormStartPosition.CenterScreen;
            auditTrail.ShowDialog();
        }

        /// <summary>
        /// Backup and restore are handled entirely by DatabaseADO. This form only forwards the
        /// click.
        /// </summary>
        private void databaseBackupMenuItem_Click(object sender, EventArgs e)
        {
            DatabaseADO databaseADO = new DatabaseADO();
            databaseADO.DatabaseBackup();
        }

        private void databaseRestoreMenuItem_Click(object sender, EventArgs e)
        {
            DatabaseADO databaseADO = new DatabaseADO();
            databaseADO.DatabaseRestore();
        }

        private void usersMenuItem_Click(object sender, EventArgs e)
        {
            AuditTrail.ManageUser manageUser = new AuditTrail.ManageUser();
            manageUser.StartPosition = FormStartPosition.CenterScreen;
            manageUser.ShowDialog();
        }

        private void activityMenuItem_Click(object sender, EventArgs e)
        {
            
            AuditTrail.ActivityAuthorization activityAuthorization = new AuditTrail.ActivityAuthorization(Constants.getAuditTrailActivitys());
            activityAuthorization.StartPosition = FormStartPosition.CenterScreen;
            activityAuthorization.ShowDialog();
        }

        private void changePasswordMenuItem_Click(object sender, EventArgs e)
        {
            AuditTrail.UpdatePassword updatePass = new AuditTrail.UpdatePassword();
            updatePass.StartPosition = FormStartPosition.CenterScreen;
            updatePass.ShowDialog();
        }

        /// <summary>
        /// The user is read before logoff, so the Logout audit entry can still record the user's ID
        /// and login name with the current tick count. Logoff then runs again with no condition,
        /// the device goes offline, and the UI returns to its restricted state.
        /// </summary>
        private void logoutMenuItem_Click(object sender, EventArgs e)
        {
            User loggedInUser = null;
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
            {
                loggedInUser = ApplicationSystem.getCurrentStatus().getLoggedInUser();
                ApplicationSystem.logoff();
                AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, loggedInUser.getUid(), com.dalrodor.audittrail.enumActivity.Logout, loggedInUser.getLoginID() + " logged out.", "", "");
            }
            lblUserName.Text = "";
            ApplicationSystem.logoff();
            if (littleMasterMain != null)
            {
                goOffline();
                showSingleMEIData();
            }
            auditTrailControl();
        }

        private void exitMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void currentDataButton_Click(object sender, EventArgs e)
        {
            showCurrentData();
        }

        /// <summary>
        /// Returns the tag rows whose first cell, parsed with the current format and culture, falls
        /// in [startTime, endTime). A tag at exactly endTime is left out, so for 10:00 to 11:00 a
        /// tag at 10:00 is included and one at 11:00 is not.
        /// </summary>
        public List<DataRow> GetTagData(DateTime startTime, DateTime endTime)
        {
            List<DataRow> lst = new List<DataRow>();
            foreach (DataRow dr in dtTagDataTable.Rows)
            {
                DateTime rowDt = DateTime.ParseExact(dr[0].ToString(), Constants.DATE_AND_TIME_FORMAT, null);

                if (rowDt >= startTime && rowDt < endTime)
                    lst.Add(dr);
            }

            if (lst.Count > 1)
            {
                // When there is more than one match, the rows are sorted by the raw first cell,
                // compared as text rather than as a parsed date.
                IEnumerable<DataRow> query = lst.OrderBy(taggedRow => taggedRow.ItemArray[0]);
                List<DataRow> sortedLst = new List<DataRow>();
                foreach (DataRow dr in query)
                    sortedLst.Add(dr);

                return sortedLst;
            }
            else
                return lst;
        }

        /// <summary>
        /// Runs for every way of closing, including the window's close box. With no session nothing
        /// is stopped. Otherwise it closes the port, closes the CSV writer, requests worker
        /// cancellation and suspends the battery flasher.
        /// </summary>
        private void LMView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (littleMasterMain == null)
                return;
            littleMasterMain.closeCommPort();

            if (saveOnlineData)
                onlineSW.Close();

            if (bw != null && bw.IsBusy)
                bw.CancelAsync();

            if (littleMasterMain.lowBatteryLabelFlasher != null && littleMasterMain.lowBatteryLabelFlasher.IsAlive)
            {
                littleMasterMain.lowBatteryLabelFlasher.Suspend();
            }
        }

        private void FileSystemAccess()
        {

            DirectoryInfo dInfo = new DirectoryInfo(Application.StartupPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();

            String UN = System.Environment.UserDomainName + "\\" + System.Environment.UserName;

            dSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(UN, FileSystemRights.Modify, AccessControlType.Allow));

            dInfo.SetAccessControl(dSecurity);
            MessageBox.Show("Permissions Altered Successfully");
        }

        /// <summary>
        /// Alt+Shift+E opens the data editor unless the first device's product code is the PQS
        /// temperature code. On OK the edited devices replace those in the file data, and the new
        /// file is opened through openDownloadedBatch, so its MD5 is checked again.
        /// </summary>
        private void dataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt && e.Shift && e.KeyCode == Keys.E)
            {
                string productCode = this.littleMasterFileData.getLMDevices().FirstOrDefault().ProductCode;
                if (productCode != Constants.PQS_TEMP_PRODUCT_CODE)
                {
                    UI.UpdateLMData exUpdate = new UI.UpdateLMData(this, this.littleMasterFileData);
                    if (exUpdate.ShowDialog() == DialogResult.OK)
                    {
                        this.littleMasterFileData.setLMDevices(exUpdate.GetUpdatedLMDevices());
                        this.openDownloadedBatch(exUpdate.GetUpdatedLMFileName());
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the min/max grid under the data grid when the data grid scrolls sideways. This
        /// works because both grids use the same column widths.
        /// </summary>
        private void dataGrid_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                this.minMaxDataGrid.HorizontalScrollingOffset = e.NewValue;
            }
        }

        /// <summary>
        /// The reverse link: scrolling the min/max grid sideways moves the data grid to the same
        /// offset.
        /// </summary>
        private void minMaxDataGrid_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                this.dataGrid.HorizontalScrollingOffset = e.NewValue;
            }
        }

        private void configurationMenuItem_Click(object sender, EventArgs e)
        {
            AuditTrail.UpdateConfiguration update = new AuditTrail.UpdateConfiguration();
            update.ShowDialog();
        }

        /// <summary>
        /// Public stop for other classes. Same steps as the Stop button, but it leaves the button's
        /// state alone.
        /// </summary>
        public void StopBatch()
        {
            if (!Constants.OFFLINE)
            {
                if (bw != null && bw.IsBusy)
                    bw.CancelAsync();
                if (saveOnlineData)
                    onlineSW.Close();
                showSingleMEIData();
                littleMasterMain.stopBatch();
            }
        }

        /// <summary>
        /// Called from the live worker thread, so the change is marshalled with Invoke. Invoke
        /// blocks the worker until the UI thread has applied it.
        /// </summary>
        private void StopBatchEnable(bool isEnable)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                stopBatchButton.Enabled = isEnable;
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Several controls share handlers: both Go Offline items use
        /// goOfflineButton_Click, Setup LittleMaster uses setupBatchButton_Click, and the CSV
        /// button and context item use exportMenuItem_Click. The loading picture starts hidden
        /// inside the right panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LMView));
            this.menuStripLMDisp = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAuditTrailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.databaseBackupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.databaseRestoreMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activityMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sep0MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.changePasswordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logoutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.offlineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToLittleMasterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goOfflineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataFormatsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openDownloadedBatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sep1MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lmMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupLittleMasterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupBatchOnMultipleDeviceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrateLMMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadBatchFromLMMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.stopBatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertsUnitsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateAdminPasswordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutLittleMasterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.littleMasterHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.factoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rampTestMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jobCardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLMDisp = new System.Windows.Forms.ToolStrip();
            this.downloadedBatchesButton = new System.Windows.Forms.ToolStripButton();
            this.space1Label = new System.Windows.Forms.ToolStripLabel();
            this.viewGraphButton = new System.Windows.Forms.ToolStripButton();
            this.filterTabularDataButton = new System.Windows.Forms.ToolStripButton();
            this.exportToCSVButton = new System.Windows.Forms.ToolStripButton();
            this.PDFReportButton = new System.Windows.Forms.ToolStripButton();
            this.space2Label = new System.Windows.Forms.ToolStripLabel();
            this.connectToLMButton = new System.Windows.Forms.ToolStripButton();
            this.goOfflineButton = new System.Windows.Forms.ToolStripButton();
            this.space3Label = new System.Windows.Forms.ToolStripLabel();
            this.currentDataButton = new System.Windows.Forms.ToolStripButton();
            this.setupBatchButton = new System.Windows.Forms.ToolStripButton();
            this.setupBatchMultipleDeviceButton = new System.Windows.Forms.ToolStripButton();
            this.stopBatchButton = new System.Windows.Forms.ToolStripButton();
            this.downloadStoredBatchFromLMButton = new System.Windows.Forms.ToolStripButton();
            this.space4Label = new System.Windows.Forms.ToolStripLabel();
            this.calculateMKTButton = new System.Windows.Forms.ToolStripButton();
            this.unitConversionButton = new System.Windows.Forms.ToolStripButton();
            this.space5Label = new System.Windows.Forms.ToolStripLabel();
            this.lmHelpButton = new System.Windows.Forms.ToolStripButton();
            this.exitLMButton = new System.Windows.Forms.ToolStripButton();
            this.spaceLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.messageLabel = new System.Windows.Forms.ToolStripLabel();
            this.lblUserName = new System.Windows.Forms.ToolStripLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.selectUnitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exportToCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generatsHTMLReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generatePDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.filterTablToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.loadingPicBox = new System.Windows.Forms.PictureBox();
            this.menuStripLMDisp.SuspendLayout();
            this.toolStripLMDisp.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStripLMDisp
            // 
            this.menuStripLMDisp.BackColor = System.Drawing.Color.White;
            this.menuStripLMDisp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.offlineMenuItem,
            this.lmMenuItem,
            this.toolMenuItem,
            this.helpMenuItem,
            this.factoryMenuItem});
            this.menuStripLMDisp.Location = new System.Drawing.Point(0, 0);
            this.menuStripLMDisp.MdiWindowListItem = this.offlineMenuItem;
            this.menuStripLMDisp.Name = "menuStripLMDisp";
            this.menuStripLMDisp.Size = new System.Drawing.Size(1026, 24);
            this.menuStripLMDisp.TabIndex = 0;
            this.menuStripLMDisp.Text = "menuStripLMDisp";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewAuditTrailMenuItem,
            this.databaseBackupMenuItem,
            this.databaseRestoreMenuItem,
            this.usersMenuItem,
            this.activityMenuItem,
            this.configurationMenuItem,
            this.sep0MenuItem,
            this.changePasswordMenuItem,
            this.logoutMenuItem,
            this.exitMenuItem1});
            this.fileMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new System.Drawing.Size(38, 20);
            this.fileMenuItem.Text = "&File";
            // 
            // viewAuditTrailMenuItem
            // 
            this.viewAuditTrailMenuItem.Name = "viewAuditTrailMenuItem";
            this.viewAuditTrailMenuItem.Size = new System.Drawing.Size(176, 22);
            this.viewAuditTrailMenuItem.Text = "&View Audit Trail";
            this.viewAuditTrailMenuItem.Click += new System.EventHandler(this.viewAuditTrailMenuItem_Click);
            // 
            // databaseBackupMenuItem
            // 
            this.databaseBackupMenuItem.Name = "databaseBackupMenuItem";
            this.databaseBackupMenuItem.Size = new System.Drawing.Size(176, 22);
            this.databaseBackupMenuItem.Text = "Database &Backup";
            this.databaseBackupMenuItem.Click += new System.EventHandler(this.databaseBackupMenuItem_Click);
            // 
            // databaseRestoreMenuItem
            // 
            this.databaseRestoreMenuItem.Name = "databaseRestoreMenuItem";
            this.databaseRestoreMenuItem.Size = new System.Drawing.Size(176, 22);
            this.databaseRestoreMenuItem.Text = "Database &Restore";
            this.databaseRestoreMenuItem.Click += new System.EventHandler(this.databaseRestoreMenuItem_Click);
            // 
            // usersMenuItem
            // 
            this.usersMenuItem.Name = "usersMenuItem";
            this.usersMenuItem.Size = new System.Drawing.Size(176, 22);
            this.usersMenuItem.Text = "&Users";
            this.usersMenuItem.Click += new System.EventHandler(this.usersMenuItem_Click);
            // 
            // activityMenuItem
            // 
            this.activityMenuItem.Name = "activityMenuItem";
            this.activityMenuItem.Size = new System.Drawing.Size(176, 22);
            this.activityMenuItem.Text = "&Activity";
            this.activityMenuItem.Click += new System.EventHandler(this.activityMenuItem_Click);
            // 
            // configurationMenuItem
            // 
            this.configurationMenuItem.Name = "configurationMenuItem";
            this.configurationMenuItem.Size = new System.Drawing.Size(176, 22);
            this.configurationMenuItem.Text = "C&onfiguration";
            this.configurationMenuItem.Click += new System.EventHandler(this.configurationMenuItem_Click);
            // 
            // sep0MenuItem
            // 
            this.sep0MenuItem.Name = "sep0MenuItem";
            this.sep0MenuItem.Size = new System.Drawing.Size(173, 6);
            // 
            // changePasswordMenuItem
            // 
            this.changePasswordMenuItem.Name = "changePasswordMenuItem";
            this.changePasswordMenuItem.Size = new System.Drawing.Size(176, 22);
            this.changePasswordMenuItem.Text = "&Change Password";
            this.changePasswordMenuItem.Click += new System.EventHandler(this.changePasswordMenuItem_Click);
            // 
            // logoutMenuItem
            // 
            this.logoutMenuItem.Name = "logoutMenuItem";
            this.logoutMenuItem.Size = new System.Drawing.Size(176, 22);
            this.logoutMenuItem.Text = "&Logout";
            this.logoutMenuItem.Click += new System.EventHandler(this.logoutMenuItem_Click);
            // 
            // exitMenuItem1
            // 
            this.exitMenuItem1.Name = "exitMenuItem1";
            this.exitMenuItem1.Size = new System.Drawing.Size(176, 22);
            this.exitMenuItem1.Text = "&Exit";
            this.exitMenuItem1.Click += new System.EventHandler(this.exitMenuItem1_Click);
            // 
            // offlineMenuItem
            // 
            this.offlineMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToLittleMasterMenuItem,
            this.goOfflineMenuItem,
            this.dataFormatsMenuItem,
            this.exportMenuItem,
            this.openDownloadedBatchMenuItem,
            this.sep1MenuItem,
            this.exitMenuItem});
            this.offlineMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.offlineMenuItem.Name = "offlineMenuItem";
            this.offlineMenuItem.Size = new System.Drawing.Size(55, 20);
            this.offlineMenuItem.Text = "&Offline";
            // 
            // connectToLittleMasterMenuItem
            // 
            this.connectToLittleMasterMenuItem.Name = "connectToLittleMasterMenuItem";
            this.connectToLittleMasterMenuItem.Size = new System.Drawing.Size(210, 22);
            this.connectToLittleMasterMenuItem.Text = "&Connect To LittleMaster";
            this.connectToLittleMasterMenuItem.Click += new System.EventHandler(this.connectToLittleMasterMenuItem_Click);
            // 
            // goOfflineMenuItem
            // 
            this.goOfflineMenuItem.Name = "goOfflineMenuItem";
            this.goOfflineMenuItem.Size = new System.Drawing.Size(210, 22);
            this.goOfflineMenuItem.Text = "&Go Offline";
            this.goOfflineMenuItem.Click += new System.EventHandler(this.goOfflineButton_Click);
            // 
            // dataFormatsMenuItem
            // 
            this.dataFormatsMenuItem.Name = "dataFormatsMenuItem";
            this.dataFormatsMenuItem.Size = new System.Drawing.Size(210, 22);
            this.dataFormatsMenuItem.Text = "&Data Formats";
            this.dataFormatsMenuItem.Click += new System.EventHandler(this.dateFormatsMenuItem_Click);
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Size = new System.Drawing.Size(210, 22);
            this.exportMenuItem.Text = "&Export";
            this.exportMenuItem.Click += new System.EventHandler(this.exportMenuItem_Click);
            // 
            // openDownloadedBatchMenuItem
            // 
            this.openDownloadedBatchMenuItem.Name = "openDownloadedBatchMenuItem";
            this.openDownloadedBatchMenuItem.Size = new System.Drawing.Size(210, 22);
            this.openDownloadedBatchMenuItem.Text = "&Open Downloaded Batch";
            this.openDownloadedBatchMenuItem.Click += new System.EventHandler(this.downloadedBatchesMenuItem_Click);
            // 
            // sep1MenuItem
            // 
            this.sep1MenuItem.Name = "sep1MenuItem";
            this.sep1MenuItem.Size = new System.Drawing.Size(207, 6);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(210, 22);
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // lmMenuItem
            // 
            this.lmMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setupLittleMasterMenuItem,
            this.setupBatchOnMultipleDeviceMenuItem,
            this.calibrateLMMenuItem,
            this.downloadBatchFromLMMenuItem,
            this.toolStripMenuItem2,
            this.stopBatchMenuItem});
            this.lmMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmMenuItem.Name = "lmMenuItem";
            this.lmMenuItem.Size = new System.Drawing.Size(88, 20);
            this.lmMenuItem.Text = "&LittleMaster";
            // 
            // setupLittleMasterMenuItem
            // 
            this.setupLittleMasterMenuItem.Name = "setupLittleMasterMenuItem";
            this.setupLittleMasterMenuItem.Size = new System.Drawing.Size(227, 22);
            this.setupLittleMasterMenuItem.Text = "&Setup LittleMaster";
            this.setupLittleMasterMenuItem.Click += new System.EventHandler(this.setupBatchButton_Click);
            // 
            // setupBatchOnMultipleDeviceMenuItem
            // 
            this.setupBatchOnMultipleDeviceMenuItem.Name = "setupBatchOnMultipleDeviceMenuItem";
            this.setupBatchOnMultipleDeviceMenuItem.Size = new System.Drawing.Size(227, 22);
            this.setupBatchOnMultipleDeviceMenuItem.Text = "Setup &Multiple LittleMaster";
            this.setupBatchOnMultipleDeviceMenuItem.Click += new System.EventHandler(this.setupBatchMultipleDeviceButton_Click);
            // 
            // calibrateLMMenuItem
            // 
            this.calibrateLMMenuItem.Name = "calibrateLMMenuItem";
            this.calibrateLMMenuItem.Size = new System.Drawing.Size(227, 22);
            this.calibrateLMMenuItem.Text = "&Calibrate LM";
            this.calibrateLMMenuItem.Click += new System.EventHandler(this.calibrateLMMenuItem_Click);
            // 
            // downloadBatchFromLMMenuItem
            // 
            this.downloadBatchFromLMMenuItem.Name = "downloadBatchFromLMMenuItem";
            this.downloadBatchFromLMMenuItem.Size = new System.Drawing.Size(227, 22);
            this.downloadBatchFromLMMenuItem.Text = "&Download Batch From LM";
            this.downloadBatchFromLMMenuItem.Click += new System.EventHandler(this.downloadStoredBatchFromLMButton_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(224, 6);
            // 
            // stopBatchMenuItem
            // 
            this.stopBatchMenuItem.Name = "stopBatchMenuItem";
            this.stopBatchMenuItem.Size = new System.Drawing.Size(227, 22);
            this.stopBatchMenuItem.Text = "Stop &Batch";
            this.stopBatchMenuItem.Click += new System.EventHandler(this.stopBatchButton_Click);
            // 
            // toolMenuItem
            // 
            this.toolMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.convertsUnitsMenuItem,
            this.updateAdminPasswordMenuItem});
            this.toolMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolMenuItem.Name = "toolMenuItem";
            this.toolMenuItem.Size = new System.Drawing.Size(49, 20);
            this.toolMenuItem.Text = "&Tools";
            // 
            // convertsUnitsMenuItem
            // 
            this.convertsUnitsMenuItem.Name = "convertsUnitsMenuItem";
            this.convertsUnitsMenuItem.Size = new System.Drawing.Size(211, 22);
            this.convertsUnitsMenuItem.Text = "&Converts Units";
            this.convertsUnitsMenuItem.Click += new System.EventHandler(this.unitConversionButton_Click);
            // 
            // updateAdminPasswordMenuItem
            // 
            this.updateAdminPasswordMenuItem.Name = "updateAdminPasswordMenuItem";
            this.updateAdminPasswordMenuItem.Size = new System.Drawing.Size(211, 22);
            this.updateAdminPasswordMenuItem.Text = "&Update Admin Password";
            this.updateAdminPasswordMenuItem.Click += new System.EventHandler(this.updateAdminPasswordMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutLittleMasterMenuItem,
            this.littleMasterHelpMenuItem});
            this.helpMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpMenuItem.Text = "&Help";
            // 
            // aboutLittleMasterMenuItem
            // 
            this.aboutLittleMasterMenuItem.Name = "aboutLittleMasterMenuItem";
            this.aboutLittleMasterMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutLittleMasterMenuItem.Text = "&About LittleMaster";
            this.aboutLittleMasterMenuItem.Click += new System.EventHandler(this.aboutLittleMasterMenuItem_Click);
            // 
            // littleMasterHelpMenuItem
            // 
            this.littleMasterHelpMenuItem.Name = "littleMasterHelpMenuItem";
            this.littleMasterHelpMenuItem.Size = new System.Drawing.Size(180, 22);
            this.littleMasterHelpMenuItem.Text = "Little &Master Help";
            this.littleMasterHelpMenuItem.Click += new System.EventHandler(this.lmHelpButton_Click);
            // 
            // factoryMenuItem
            // 
            this.factoryMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rampTestMenuItem,
            this.jobCardToolStripMenuItem});
            this.factoryMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryMenuItem.Name = "factoryMenuItem";
            this.factoryMenuItem.Size = new System.Drawing.Size(60, 20);
            this.factoryMenuItem.Text = "F&actory";
            // 
            // rampTestMenuItem
            // 
            this.rampTestMenuItem.Name = "rampTestMenuItem";
            this.rampTestMenuItem.Size = new System.Drawing.Size(132, 22);
            this.rampTestMenuItem.Text = "&Ramp Test";
            this.rampTestMenuItem.Click += new System.EventHandler(this.rampTestMenuItem_Click);
            // 
            // jobCardToolStripMenuItem
            // 
            this.jobCardToolStripMenuItem.Name = "jobCardToolStripMenuItem";
            this.jobCardToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.jobCardToolStripMenuItem.Text = "JobCard";
            this.jobCardToolStripMenuItem.Click += new System.EventHandler(this.jobCardToolStripMenuItem_Click);
            // 
            // toolStripLMDisp
            // 
            this.toolStripLMDisp.BackColor = System.Drawing.Color.White;
            this.toolStripLMDisp.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripLMDisp.ImageScalingSize = new System.Drawing.Size(43, 43);
            this.toolStripLMDisp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadedBatchesButton,
            this.space1Label,
            this.viewGraphButton,
            this.filterTabularDataButton,
            this.exportToCSVButton,
            this.PDFReportButton,
            this.space2Label,
            this.connectToLMButton,
            this.goOfflineButton,
            this.space3Label,
            this.currentDataButton,
            this.setupBatchButton,
            this.setupBatchMultipleDeviceButton,
            this.stopBatchButton,
            this.downloadStoredBatchFromLMButton,
            this.space4Label,
            this.calculateMKTButton,
            this.unitConversionButton,
            this.space5Label,
            this.lmHelpButton,
            this.exitLMButton,
            this.spaceLabel6,
            this.messageLabel,
            this.lblUserName});
            this.toolStripLMDisp.Location = new System.Drawing.Point(0, 24);
            this.toolStripLMDisp.Name = "toolStripLMDisp";
            this.toolStripLMDisp.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStripLMDisp.Size = new System.Drawing.Size(1026, 50);
            this.toolStripLMDisp.TabIndex = 1;
            this.toolStripLMDisp.Text = "toolStripLMDisp";
            // 
            // downloadedBatchesButton
            // 
            this.downloadedBatchesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.downloadedBatchesButton.Image = global::LMView.Properties.Resources.OpenFile;
            this.downloadedBatchesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.downloadedBatchesButton.Name = "downloadedBatchesButton";
            this.downloadedBatchesButton.Size = new System.Drawing.Size(47, 47);
            this.downloadedBatchesButton.Text = "Open Downloaded  Batches";
            this.downloadedBatchesButton.Click += new System.EventHandler(this.downloadedBatchesMenuItem_Click);
            // 
            // space1Label
            // 
            this.space1Label.Name = "space1Label";
            this.space1Label.Size = new System.Drawing.Size(37, 47);
            this.space1Label.Text = "          ";
            // 
            // viewGraphButton
            // 
            this.viewGraphButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewGraphButton.Image = global::LMView.Properties.Resources.Graph;
            this.viewGraphButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewGraphButton.Name = "viewGraphButton";
            this.viewGraphButton.Size = new System.Drawing.Size(47, 47);
            this.viewGraphButton.Text = "View Graph";
            this.viewGraphButton.Click += new System.EventHandler(this.viewGraphButton_Click);
            // 
            // filterTabularDataButton
            // 
            this.filterTabularDataButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.filterTabularDataButton.Image = global::LMView.Properties.Resources.filter;
            this.filterTabularDataButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.filterTabularDataButton.Name = "filterTabularDataButton";
            this.filterTabularDataButton.Size = new System.Drawing.Size(47, 47);
            this.filterTabularDataButton.Text = "FilterTabularData";
            this.filterTabularDataButton.Click += new System.EventHandler(this.filterTabularDataButton_Click);
            // 
            // exportToCSVButton
            // 
            this.exportToCSVButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportToCSVButton.Image = global::LMView.Properties.Resources.excel;
            this.exportToCSVButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportToCSVButton.Name = "exportToCSVButton";
            this.exportToCSVButton.Size = new System.Drawing.Size(47, 47);
            this.exportToCSVButton.Text = "Export To CSV";
            this.exportToCSVButton.Click += new System.EventHandler(this.exportMenuItem_Click);
            // 
            // PDFReportButton
            // 
            this.PDFReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PDFReportButton.Image = global::LMView.Properties.Resources.Pdf;
            this.PDFReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PDFReportButton.Name = "PDFReportButton";
            this.PDFReportButton.Size = new System.Drawing.Size(47, 47);
            this.PDFReportButton.Text = "PDF Report";
            this.PDFReportButton.Click += new System.EventHandler(this.PDFReportButton_Click);
            // 
            // space2Label
            // 
            this.space2Label.Name = "space2Label";
            this.space2Label.Size = new System.Drawing.Size(37, 47);
            this.space2Label.Text = "          ";
            // 
            // connectToLMButton
            // 
            this.connectToLMButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.connectToLMButton.Image = global::LMView.Properties.Resources.Portable_Device;
            this.connectToLMButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.connectToLMButton.Name = "connectToLMButton";
            this.connectToLMButton.Size = new System.Drawing.Size(47, 47);
            this.connectToLMButton.Text = "Connect To LittleMaster";
            this.connectToLMButton.Click += new System.EventHandler(this.connectToLittleMasterMenuItem_Click);
            // 
            // goOfflineButton
            // 
            this.goOfflineButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.goOfflineButton.Image = global::LMView.Properties.Resources.Offline;
            this.goOfflineButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.goOfflineButton.Name = "goOfflineButton";
            this.goOfflineButton.Size = new System.Drawing.Size(47, 47);
            this.goOfflineButton.Text = "Go Offline";
            this.goOfflineButton.Click += new System.EventHandler(this.goOfflineButton_Click);
            // 
            // space3Label
            // 
            this.space3Label.Name = "space3Label";
            this.space3Label.Size = new System.Drawing.Size(37, 47);
            this.space3Label.Text = "          ";
            // 
            // currentDataButton
            // 
            this.currentDataButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.currentDataButton.Image = global::LMView.Properties.Resources.thermometer;
            this.currentDataButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.currentDataButton.Name = "currentDataButton";
            this.currentDataButton.Size = new System.Drawing.Size(47, 47);
            this.currentDataButton.Text = "Current Data";
            this.currentDataButton.Click += new System.EventHandler(this.currentDataButton_Click);
            // 
            // setupBatchButton
            // 
            this.setupBatchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setupBatchButton.Image = global::LMView.Properties.Resources.setupLM1;
            this.setupBatchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.setupBatchButton.Name = "setupBatchButton";
            this.setupBatchButton.Size = new System.Drawing.Size(47, 47);
            this.setupBatchButton.Text = "Setup Batch";
            this.setupBatchButton.ToolTipText = "Setup Batch On Single Device";
            this.setupBatchButton.Click += new System.EventHandler(this.setupBatchButton_Click);
            // 
            // setupBatchMultipleDeviceButton
            // 
            this.setupBatchMultipleDeviceButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setupBatchMultipleDeviceButton.Image = global::LMView.Properties.Resources.setupLM2;
            this.setupBatchMultipleDeviceButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.setupBatchMultipleDeviceButton.Name = "setupBatchMultipleDeviceButton";
            this.setupBatchMultipleDeviceButton.Size = new System.Drawing.Size(47, 47);
            this.setupBatchMultipleDeviceButton.Text = "Setup Batch On Multiple Device";
            this.setupBatchMultipleDeviceButton.ToolTipText = "Setup Batch On Multiple Device";
            this.setupBatchMultipleDeviceButton.Click += new System.EventHandler(this.setupBatchMultipleDeviceButton_Click);
            // 
            // stopBatchButton
            // 
            this.stopBatchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stopBatchButton.Image = global::LMView.Properties.Resources.StopBatch;
            this.stopBatchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stopBatchButton.Name = "stopBatchButton";
            this.stopBatchButton.Size = new System.Drawing.Size(47, 47);
            this.stopBatchButton.Text = "Stop Running Batch";
            this.stopBatchButton.Click += new System.EventHandler(this.stopBatchButton_Click);
            // 
            // downloadStoredBatchFromLMButton
            // 
            this.downloadStoredBatchFromLMButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.downloadStoredBatchFromLMButton.Image = global::LMView.Properties.Resources.Download;
            this.downloadStoredBatchFromLMButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.downloadStoredBatchFromLMButton.Name = "downloadStoredBatchFromLMButton";
            this.downloadStoredBatchFromLMButton.Size = new System.Drawing.Size(47, 47);
            this.downloadStoredBatchFromLMButton.Text = "Download Batch from LM";
            this.downloadStoredBatchFromLMButton.Click += new System.EventHandler(this.downloadStoredBatchFromLMButton_Click);
            // 
            // space4Label
            // 
            this.space4Label.Name = "space4Label";
            this.space4Label.Size = new System.Drawing.Size(37, 47);
            this.space4Label.Text = "          ";
            // 
            // calculateMKTButton
            // 
            this.calculateMKTButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.calculateMKTButton.Image = global::LMView.Properties.Resources.Stop1;
            this.calculateMKTButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.calculateMKTButton.Name = "calculateMKTButton";
            this.calculateMKTButton.Size = new System.Drawing.Size(47, 47);
            this.calculateMKTButton.Text = "Calculate Mean Kinetic Temperature";
            this.calculateMKTButton.Click += new System.EventHandler(this.calculateMKTButton_Click);
            // 
            // unitConversionButton
            // 
            this.unitConversionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.unitConversionButton.Image = global::LMView.Properties.Resources.Calculator;
            this.unitConversionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.unitConversionButton.Name = "unitConversionButton";
            this.unitConversionButton.Size = new System.Drawing.Size(47, 47);
            this.unitConversionButton.Text = "Unit Conversion";
            this.unitConversionButton.Click += new System.EventHandler(this.unitConversionButton_Click);
            // 
            // space5Label
            // 
            this.space5Label.Name = "space5Label";
            this.space5Label.Size = new System.Drawing.Size(37, 47);
            this.space5Label.Text = "          ";
            // 
            // lmHelpButton
            // 
            this.lmHelpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lmHelpButton.Image = global::LMView.Properties.Resources.Help;
            this.lmHelpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lmHelpButton.Name = "lmHelpButton";
            this.lmHelpButton.Size = new System.Drawing.Size(47, 47);
            this.lmHelpButton.Text = "LM Help";
            this.lmHelpButton.Click += new System.EventHandler(this.lmHelpButton_Click);
            // 
            // exitLMButton
            // 
            this.exitLMButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exitLMButton.Image = global::LMView.Properties.Resources.Exit;
            this.exitLMButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exitLMButton.Name = "exitLMButton";
            this.exitLMButton.Size = new System.Drawing.Size(47, 47);
            this.exitLMButton.Text = "Exit LM";
            this.exitLMButton.Click += new System.EventHandler(this.exitLMButton_Click);
            // 
            // spaceLabel6
            // 
            this.spaceLabel6.Name = "spaceLabel6";
            this.spaceLabel6.Size = new System.Drawing.Size(37, 47);
            this.spaceLabel6.Text = "          ";
            // 
            // messageLabel
            // 
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(0, 47);
            // 
            // lblUserName
            // 
            this.lblUserName.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.ForeColor = System.Drawing.Color.Red;
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(83, 16);
            this.lblUserName.Text = "UserName";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewGraphToolStripMenuItem,
            this.exitToolStripMenuItem,
            this.selectUnitsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exportToCSVToolStripMenuItem,
            this.generatePDFToolStripMenuItem,
            this.toolStripMenuItem3,
            this.filterTablToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(204, 154);
            // 
            // viewGraphToolStripMenuItem
            // 
            this.viewGraphToolStripMenuItem.Name = "viewGraphToolStripMenuItem";
            this.viewGraphToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.viewGraphToolStripMenuItem.Text = "View Graph";
            this.viewGraphToolStripMenuItem.Click += new System.EventHandler(this.viewGraphButton_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(200, 6);
            // 
            // selectUnitsToolStripMenuItem
            // 
            this.selectUnitsToolStripMenuItem.Name = "selectUnitsToolStripMenuItem";
            this.selectUnitsToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.selectUnitsToolStripMenuItem.Text = "Select Units";
            this.selectUnitsToolStripMenuItem.Click += new System.EventHandler(this.selectUnitsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(200, 6);
            // 
            // exportToCSVToolStripMenuItem
            // 
            this.exportToCSVToolStripMenuItem.Name = "exportToCSVToolStripMenuItem";
            this.exportToCSVToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.exportToCSVToolStripMenuItem.Text = "Export To CSV";
            this.exportToCSVToolStripMenuItem.Click += new System.EventHandler(this.exportMenuItem_Click);
            // 
            // generatsHTMLReportToolStripMenuItem
            // 
            this.generatsHTMLReportToolStripMenuItem.Name = "generatsHTMLReportToolStripMenuItem";
            this.generatsHTMLReportToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.generatsHTMLReportToolStripMenuItem.Text = "Generate HTML Report";
            this.generatsHTMLReportToolStripMenuItem.Click += new System.EventHandler(this.generatsHTMLReportToolStripMenuItem_Click);
            // 
            // generatePDFToolStripMenuItem
            // 
            this.generatePDFToolStripMenuItem.Name = "generatePDFToolStripMenuItem";
            this.generatePDFToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.generatePDFToolStripMenuItem.Text = "Generate PDF Report";
            this.generatePDFToolStripMenuItem.Click += new System.EventHandler(this.generatePDFToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(200, 6);
            // 
            // filterTablToolStripMenuItem
            // 
            this.filterTablToolStripMenuItem.Name = "filterTablToolStripMenuItem";
            this.filterTablToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.filterTablToolStripMenuItem.Text = "Filter Table Data";
            this.filterTablToolStripMenuItem.Click += new System.EventHandler(this.filterTablToolStripMenuItem_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 74);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.loadingPicBox);
            this.splitContainer2.Size = new System.Drawing.Size(1026, 271);
            this.splitContainer2.SplitterDistance = 190;
            this.splitContainer2.SplitterWidth = 10;
            this.splitContainer2.TabIndex = 3;
            // 
            // loadingPicBox
            // 
            this.loadingPicBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingPicBox.BackColor = System.Drawing.Color.Transparent;
            this.loadingPicBox.Image = global::LMView.Properties.Resources.Loading;
            this.loadingPicBox.Location = new System.Drawing.Point(353, 119);
            this.loadingPicBox.Name = "loadingPicBox";
            this.loadingPicBox.Size = new System.Drawing.Size(287, 141);
            this.loadingPicBox.TabIndex = 0;
            this.loadingPicBox.TabStop = false;
            this.loadingPicBox.Visible = false;
            // 
            // LMView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1026, 345);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.toolStripLMDisp);
            this.Controls.Add(this.menuStripLMDisp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStripLMDisp;
            this.Name = "LMView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "LMView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LMView_FormClosing);
            this.Load += new System.EventHandler(this.LMDisp_Load);
            this.ResizeEnd += new System.EventHandler(this.LMDisp_ResizeEnd);
            this.menuStripLMDisp.ResumeLayout(false);
            this.menuStripLMDisp.PerformLayout();
            this.toolStripLMDisp.ResumeLayout(false);
            this.toolStripLMDisp.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private LittleMasterDevice littleMasterDevice;
        /// <summary>
        /// Device session object. It is created on Load, replaced on every connect, and holds the
        /// port, the device, the panels and FILE_NAME, the path the background loader reads.
        /// </summary>
        public LittleMasterMain littleMasterMain;
        /// <summary>
        /// Parsed data of the open file. It is replaced by LoadDataWorker_DoWork, by GetLmData and
        /// by the existing-file download path, and read by nearly every table and report method.
        /// </summary>
        private LittleMasterFileData littleMasterFileData;
        /// <summary>
        /// Main readings table. Its filter window is the reference that loadDataTables copies to
        /// the MKT and tag tables.
        /// </summary>
        public LittleMasterDataTable littleMasterDataTable;

        private MEIPanel meiPanel;
        /// <summary>
        /// Dialog fields hold only the most recent instance, and a new one is created on each open.
        /// </summary>
        private RampTest frmRampTest;
        private DataFormats frmDateFormats;
        private LMGraph frmLMGraph;
        private FilterTableData frmFilterTableData;
        private MKTCalculation frmMKTCalculation;
        private UnitConverter frmUnitConverter;
        private SetupBatchOnLM frmSetupBatchOnLM;
        private CalibrationPassword frmCalibrationPassword;
        private UpdatePassword frmUpdatePassword;
        private Form frmAnalysis;
        private LMJobCard_New frmJobCard;
        private string sOldValue = "0";
        private bool bGoOffline = false;
        private bool bEditMode = false;
        private User user = null;
        private ToolStripButton toolStripButton1;
        private ToolStripMenuItem usersMenuItem;
        private SplitContainer splitContainer2;
        /// <summary>
        /// MKT activation energy used to build the min/max table. DoWork resets it to 0 for each
        /// new file, and showMKTdata sets it.
        /// </summary>
        private double activationEnergy = 0;

        /// <summary>
        /// Reading count from the last showBatchData (tags excluded), shown in the batch label.
        /// </summary>
        private long dataCount = 0;
        /// <summary>
        /// Goes up with each showBatchData call and is used as the suffix for the names of the
        /// display tables.
        /// </summary>
        int tableCount = 0;

        /// <summary>
        /// When true, the live loop gives onlineSW to the current-data panel as its CSV target, and
        /// every stop path closes the writer.
        /// </summary>
        private bool saveOnlineData = false;
    }
}
