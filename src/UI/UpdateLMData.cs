/*
 * Shows the readings and tag events of every device in a loaded LM file in one editable grid,
 * writes accepted edits back into the device objects, and can save everything as a new .lm file.
 * On load, initDataTables builds two column-matched tables, one for readings and one for tags.
 * showBatchData merges them into one display table in which each reading row is followed by the
 * tags that fall before the next reading, and binds the grid to it. The edit handlers share
 * sOldValue so a rejected value can be put back, and they route each change by the row's Sr.No
 * cell: a number updates BatchData and a tag name updates TaggedData. Save writes a header, the
 * readings and the tags of each device at fixed byte offsets, then sets DialogResult.OK so the
 * caller can read GetUpdatedLMDevices and GetUpdatedLMFileName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace LMView.UI
{
    /// <summary>
    /// Must be built with the two-argument constructor for loading to work, because the
    /// parameterless one leaves objLMView and objLittleMasterFileData null and UpdateLMData_Load
    /// uses both.
    /// </summary>
    public class UpdateLMData : Form
    {
        private Button btnSave;
        private Button btnCancel;
        private DevComponents.DotNetBar.PanelEx panelBottom;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panelTop;

        /// <summary>
        /// Owning view; it sets this form's starting size and receives the grid through
        /// setDataGridViewControl.
        /// </summary>
        LMView objLMView = null;
        /// <summary>
        /// Reading rows: column 0 holds the date-time text, followed by one Double column per
        /// device channel in device order.
        /// </summary>
        LittleMasterDataTable littleMasterDataTable = null;
        /// <summary>
        /// Tag rows in the same device-column order as littleMasterDataTable but shifted right by
        /// one, because column 1 holds the tag name; values are strings so a "-" placeholder can be
        /// kept.
        /// </summary>
        TagDataTable dtTagDataTable = null;
        LittleMasterFileData objLittleMasterFileData = null;
        /// <summary>
        /// Devices whose BatchData and TaggedData the edit handlers change in place; lookups go by
        /// SerialNumber and the first match wins.
        /// </summary>
        List<LMDevice> objListLMDevice = null;
        /// <summary>
        /// Created in UpdateLMData_Load rather than by the designer, and placed into panelTop by
        /// showBatchData.
        /// </summary>
        DevComponents.DotNetBar.Controls.DataGridViewX dataGridView = null;
        /// <summary>
        /// Number of reading rows put into the grid by showBatchData; tag rows are not counted.
        /// </summary>
        long dataCount = 0;
        /// <summary>
        /// Cell text from before the current edit, captured on click or at edit start and written
        /// back when dataGridView_CellValueChanged rejects a value.
        /// </summary>
        string sOldValue = "";
        /// <summary>
        /// Path chosen in the save dialog; stays empty until a save reaches the write.
        /// </summary>
        string fileName = "";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public UpdateLMData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the device list once here. The form starts at 90% of the owner's size in each
        /// direction with integer division, so an owner of 1000 × 705 gives 900 × 634.
        /// </summary>
        public UpdateLMData(LMView owner, LittleMasterFileData littleMasterFileData)
        {
            InitializeComponent();
            objLMView = owner;
            objLittleMasterFileData = littleMasterFileData;
            objListLMDevice = littleMasterFileData.getLMDevices();
            this.Width = owner.Width*90/100;
            this.Height=owner.Height*90/100;
        }

        /// <summary>
        /// Order matters here. The tables must be built and loaded before showBatchData copies
        /// them, and the row-colouring handler is attached only around that call. The edit handlers
        /// are attached last, after the grid has been filled.
        /// </summary>
        private void UpdateLMData_Load(object sender, EventArgs e)
        {
            initDataTables();
            littleMasterDataTable.loadDataTable(true);
            dtTagDataTable.loadDataTable();

            dataGridView = new DevComponents.DotNetBar.Controls.DataGridViewX();
            dataGridView.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(dataGridView_DataBindingComplete);
            showBatchData();
            dataGridView.DataBindingComplete -= new DataGridViewBindingCompleteEventHandler(dataGridView_DataBindingComplete);

            dataGridView.DataError += new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            dataGridView.CellClick += new DataGridViewCellEventHandler(dataGridView_CellClick);
            dataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(dataGridView_CellBeginEdit);
            dataGridView.CellValueChanged += new DataGridViewCellEventHandler(dataGridView_CellValueChanged);
        }

        /// <summary>
        /// Adds columns to both tables in matching order: the date column (plus the tag-name column
        /// in the tag table), then for each device a temperature column in C or F and, for devices
        /// with SupportedSensors 'B', a column-2 channel. Each device column is named serial number
        /// + newline + column name, and dataGridView_CellValueChanged splits that back apart, so
        /// neither part may contain a newline. The caption adds the operator name as a middle line
        /// and is used only as the grid header.
        /// </summary>
        public void initDataTables()
        {
            littleMasterDataTable = new LittleMasterDataTable(objLittleMasterFileData);
            dtTagDataTable = new TagDataTable(objLittleMasterFileData);
            // The stored start and stop times are multiplied by 10000 to reach DateTime ticks of
            // 100 ns each, so one stored unit counts as one millisecond, and a fixed tick offset
            // is then added; both tables get the same limits.
            littleMasterDataTable.filterMinDateTime = new DateTime((objLittleMasterFileData.getStartTime() * 10000) + 621356166000000000);
            littleMasterDataTable.filterMaxDateTime = new DateTime((objLittleMasterFileData.getStopTime() * 10000) + 621356166000000000);
            dtTagDataTable.filterMinDateTime = new DateTime((objLittleMasterFileData.getStartTime() * 10000) + 621356166000000000);
            dtTagDataTable.filterMaxDateTime = new DateTime((objLittleMasterFileData.getStopTime() * 10000) + 621356166000000000);
            
            littleMasterDataTable.initColumnList();
            dtTagDataTable.initColumnList();
            littleMasterDataTable.setColumnList(0);
            dtTagDataTable.setColumnList(0);
            dtTagDataTable.setColumnList(7);

            // Column list 1 or 3 is chosen by the file's unit 'C' or 'F'; a unit that is neither
            // calls neither.
            if (objLittleMasterFileData.getUnit() == 'C')
            {
                littleMasterDataTable.setColumnList(1);
                dtTagDataTable.setColumnList(1);
            }
            else if (objLittleMasterFileData.getUnit() == 'F')
            {
                littleMasterDataTable.setColumnList(3);
                dtTagDataTable.setColumnList(3);
            }
            if (objLittleMasterFileData.getSupportedSensors() == 'B')
            {
                littleMasterDataTable.setColumnList(2);
                dtTagDataTable.setColumnList(2);
            }

            // The reading table gets its date column; the tag table gets the date and then the
            // column-7 entry, which showBatchData reads as the tag name at position 1.
            littleMasterDataTable.Columns.Add(littleMasterDataTable.getColumnName(0), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(0), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(7), System.Type.GetType("System.String"));
            // Units are checked per device, so one file can mix 'C' and 'F' devices. A device
            // whose unit is neither gets no temperature column, and every later device's columns
            // then sit one position earlier.
            foreach (LMDevice objLMDevice in objListLMDevice)
            {
                if (objLMDevice.BatchConfiguration.getUnit() == 'C')
                {
                    littleMasterDataTable.Columns.Add(objLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(1), System.Type.GetType("System.Double"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = objLMDevice.SerialNumber + "\n" + objLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(1);
                    // The tag copy reuses the reading column's name, so the two tables stay
                    // aligned column for column apart from the extra tag-name column.
                    dtTagDataTable.Columns.Add(objLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(1), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = objLMDevice.SerialNumber + "\n" + objLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(1);
                }
                if (objLMDevice.BatchConfiguration.getUnit() == 'F')
                {
                    littleMasterDataTable.Columns.Add(objLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(3), System.Type.GetType("System.Double"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = objLMDevice.SerialNumber + "\n" + objLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(3);
                    dtTagDataTable.Columns.Add(objLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(3), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = objLMDevice.SerialNumber + "\n" + objLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(3);
                }
                // Uses the device's own SupportedSensors, whereas the column-list choice above
                // used the file's; this column follows the same device's temperature column.
                if (objLMDevice.SupportedSensors == 'B')
                {
                    littleMasterDataTable.Columns.Add(objLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(2), System.Type.GetType("System.Double"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = objLMDevice.SerialNumber + "\n" + objLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(2);
                    dtTagDataTable.Columns.Add(objLMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(2), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = objLMDevice.SerialNumber + "\n" + objLMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(2);
                }
            }
        }

        /// <summary>
        /// Builds the display table from Sr.No followed by every reading-table column, copying
        /// captions so grid headers can show three lines. Reading row i gets Sr.No i + 1, and after
        /// it come the tag rows whose time lies in [row i, row i + 1), with the tag name in Sr.No.
        /// Tags before the first reading or at or after the last one get no row. For example,
        /// readings at 10:00 and 10:05 with a tag at 10:03 give the rows 1, the tag, 2.
        /// </summary>
        public void showBatchData()
        {
            dataGridView.Location = new System.Drawing.Point(0, 0);
            dataGridView.Size = new System.Drawing.Size(panelTop.Width, panelTop.Height);
            dataGridView.TabIndex = 0;
            panelTop.Controls.Add(dataGridView);

            DataTable dt = new DataTable("LM_DATA");
            // Columns added by name only are string columns, which lets tag rows hold "-" next to
            // numeric text.
            dt.Columns.Add("Sr.No");
            DataRow newRow;
            int i;

            for (int j = 0; j < littleMasterDataTable.Columns.Count; j++)
            {
                dt.Columns.Add(littleMasterDataTable.Columns[j].ColumnName);
                dt.Columns[dt.Columns.Count - 1].Caption = littleMasterDataTable.Columns[j].Caption;
            }

            for (i = 0; i < littleMasterDataTable.Rows.Count; i++)
            {
                newRow = dt.NewRow();
                newRow["Sr.No"] = i + 1;
                // Round-trips the text through DATE_AND_TIME_FORMAT, so a date not matching the
                // format throws FormatException and stops the build; the literal column name must
                // equal the reading table's column 0 name or the indexer throws.
                newRow["Date And Time"] = DateTime.ParseExact(littleMasterDataTable.Rows[i][0].ToString(), Constants.DATE_AND_TIME_FORMAT, null).ToString(Constants.DATE_AND_TIME_FORMAT);
                for (int j = 1; j < littleMasterDataTable.Columns.Count; j++)
                {
                    newRow[littleMasterDataTable.Columns[j].ColumnName] = Constants.GetFormatedValue(littleMasterDataTable.Rows[i][j].ToString());
                }
                dt.Rows.Add(newRow);
                if (i != littleMasterDataTable.Rows.Count - 1)
                {
                    DateTime oldBatchDateTime = DateTime.ParseExact(littleMasterDataTable.Rows[i][0].ToString(), Constants.DATE_AND_TIME_FORMAT, null);
                    DateTime newBatchDateTime = DateTime.ParseExact(littleMasterDataTable.Rows[i + 1][0].ToString(), Constants.DATE_AND_TIME_FORMAT, null);
                    // GetTagData scans the whole tag table for every reading, so the cost grows
                    // with readings × tags.
                    List<DataRow> lstTaggedData = GetTagData(oldBatchDateTime, newBatchDateTime);
                    if (lstTaggedData.Count > 0)
                    {
                        foreach (DataRow tagRow in lstTaggedData)
                        {
                            newRow = dt.NewRow();
                            newRow["Sr.No"] = tagRow[1].ToString();
                            newRow["Date And Time"] = DateTime.ParseExact(tagRow[0].ToString(), Constants.DATE_AND_TIME_FORMAT, null).ToString(Constants.DATE_AND_TIME_FORMAT);
                            // Tag column j fills reading column j - 1 because of the extra
                            // tag-name column: tag column 2 goes to reading column 1, the first
                            // device column. A "-" is kept as is instead of being formatted.
                            for (int j = 2; j < dtTagDataTable.Columns.Count; j++)
                            {
                                newRow[littleMasterDataTable.Columns[j - 1].ColumnName] = tagRow[j].ToString() == "-" ? "-" : Constants.GetFormatedValue(tagRow[j].ToString());
                            }
                            dt.Rows.Add(newRow);
                        }
                    }
                }
            }
            dataCount = i;
            objLMView.setDataGridViewControl(dataGridView);
            // One style object is shared by every column, and its selection colours equal the
            // normal colours, so a selected cell looks unselected.
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = Color.White;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = Color.White;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            // Columns are added by hand with DataPropertyName set to each display column's name,
            // so binding fills them, and the header shows the caption rather than the name. Sr.No
            // (55 wide) and Date And Time (125) stay read-only and frozen on the left; every
            // device column is 120 wide and editable.
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                DataGridViewTextBoxColumn dataGridCol = new DataGridViewTextBoxColumn();
                dataGridCol.DataPropertyName = dt.Columns[j].ColumnName;
                dataGridCol.Name = dt.Columns[j].ColumnName;
                dataGridCol.HeaderText = dt.Columns[j].Caption;
                if (j == 0) dataGridCol.Width = 55;
                else if (j == 1) dataGridCol.Width = 125;
                else dataGridCol.Width = 120;
                if ((dataGridCol.Name == "Sr.No") || (dataGridCol.Name == "Date And Time"))
                {
                    dataGridCol.ReadOnly = true;
                    dataGridCol.Frozen = true;
                }
                else
                {
                    dataGridCol.ReadOnly = false;
                    dataGridCol.Frozen = false;
                }
                dataGridCol.DefaultCellStyle = dataGridViewCellStyle1;
                dataGridView.Columns.Add(dataGridCol);
            }
            dataGridView.DataSource = dt;
        }

        /// <summary>
        /// Returns the tag rows with startTime &lt;= time &lt; endTime. When more than one matches,
        /// they are ordered by column 0 with the default comparer, which compares the stored date
        /// strings as text, so the order is chronological only as far as the format sorts that way.
        /// A single match or no match is returned in table order.
        /// </summary>
        public List<DataRow> GetTagData(DateTime startTime, DateTime endTime)
        {
            List<DataRow> listObjInDuration = new List<DataRow>();
            foreach (DataRow objTagData in dtTagDataTable.Rows)
            {
                // ParseExact throws on a tag date that does not match the format, and the
                // exception propagates out through showBatchData.
                DateTime taggedDate = DateTime.ParseExact(objTagData[0].ToString(), Constants.DATE_AND_TIME_FORMAT, null);
                if (taggedDate >= startTime && taggedDate < endTime)
                listObjInDuration.Add(objTagData);
            }

            if (listObjInDuration.Count > 1)
            {

                var studentDetails = from taggedRow in listObjInDuration
                    orderby taggedRow.ItemArray[0] ascending
                    select taggedRow;
                
                List<DataRow> listObjReturn = new List<DataRow>();
                foreach (var objStudent in studentDetails)
                {
                    listObjReturn.Add(objStudent);
                }
                return listObjReturn;
            }

            return listObjInDuration;
        }

        /// <summary>
        /// Context is a flags value, so its text is searched for "Parsing" instead of being
        /// compared for equality; other error kinds get no message, because having a handler
        /// attached replaces the grid's default error dialog.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            if (anError.Context.ToString().Contains(DataGridViewDataErrorContexts.Parsing.ToString()))
            {
                MessageBox.Show("Insert valid numeric value.", "Edit Data!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only device columns (index above 1) of data rows are handled. The check passes when the
        /// clicked column is the current cell's column; the cell's text is then kept in sOldValue,
        /// and a "-" cell is made read-only so placeholder cells cannot be edited. SelectedCells[0]
        /// is taken to be the clicked cell.
        /// </summary>
        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > 1 && e.RowIndex >= 0)
            {
                if (dataGridView.CurrentCell.ColumnIndex == dataGridView.Columns.IndexOf(dataGridView.Columns[e.ColumnIndex]))
                {
                    sOldValue = dataGridView.SelectedCells[0].Value.ToString();
                    if (sOldValue == "-")
                    {
                        var dgvCell = dataGridView[e.ColumnIndex, e.RowIndex];
                        dgvCell.ReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Captures the value again at edit start, which also covers edits begun from the keyboard
        /// where no click ran; Convert.ToString turns null into an empty string.
        /// </summary>
        private void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            sOldValue = Convert.ToString(dataGridView[e.ColumnIndex, e.RowIndex].Value);
        }


        /// <summary>
        /// Routes an edited value to the device data. The column name is split at the newline into
        /// serial number and channel name, and the row's Sr.No cell picks the target: a tag name
        /// updates the tag at the row's date and time, and anything else is treated as a reading
        /// row number. Any exception, such as items[1] missing for a name without a newline, or a
        /// failed conversion, ends in a message box showing its text.
        /// </summary>
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                String sValue = dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString();
                String sColumnName = dataGridView.Columns[e.ColumnIndex].Name;
                string[] items = sColumnName.Split("\n".ToCharArray());
                String serialNumber = items[0], columnName = items[1];
                LMDevice objLMDevice = objListLMDevice.FirstOrDefault(x => x.SerialNumber == serialNumber);

                // A non-numeric entry is reported and the cell is set back to sOldValue.
                if (!Constants.IsNumeric(sValue))
                {
                    MessageBox.Show("Insert valid numeric value.", "Edit Data!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dataGridView[e.ColumnIndex, e.RowIndex].Value = sOldValue;
                }

                String sRowType = dataGridView[0, e.RowIndex].Value.ToString();
                // These seventeen names are the same set that dataGridView_DataBindingComplete
                // colours and that GetTagByteValue encodes explicitly.
                if (sRowType == "A1" || sRowType == "A2" || sRowType == "A3" || sRowType == "A4" || sRowType == "A5" || sRowType == "A6" || sRowType == "A7" || sRowType == "A8" ||
                    sRowType == "B1" || sRowType == "B2" || sRowType == "B3" || sRowType == "B4" || sRowType == "B5" || sRowType == "B6" || sRowType == "B7" || sRowType == "B8" ||
                    sRowType == "Tag")
                {
                    // Tag rows are matched by the grid's date-and-time text in column 1, and their
                    // values get no range check here.
                    UpdateTaggedData(serialNumber, columnName, dataGridView[1, e.RowIndex].Value.ToString(), dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString(), sRowType);
                }
                else
                {
                    // The limits keep the value inside a short once saving scales it. External
                    // devices are scaled by 10 and allowed ±3276 (3276 × 10 = 32760); others are
                    // scaled by 100 and allowed ±327 (327 × 100 = 32700). Both stay under 32767.
                    // An out-of-range value is put back without a message and nothing is stored.
                    double dbVal = Convert.ToDouble(dataGridView[e.ColumnIndex, e.RowIndex].Value);
                    if (objLMDevice.DeviceType == Constants.LMType.LMExternal)
                    {
                        if ((dbVal < -3276) || (dbVal > 3276))
                        {
                            dataGridView[e.ColumnIndex, e.RowIndex].Value = sOldValue;
                            return;
                        }
                    }
                    else
                    {
                        if ((dbVal < -327) || (dbVal > 327))
                        {
                            dataGridView[e.ColumnIndex, e.RowIndex].Value = sOldValue;
                            return;
                        }
                    }
                    // Passes the Sr.No text, which on a reading row is its 1-based row number.
                    UpdateBatchData(serialNumber, columnName, dataGridView[0, e.RowIndex].Value.ToString(), dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString());
                }
            }
            catch(Exception objException)
            {
                MessageBox.Show(objException.Message);
            }
        }

        /// <summary>
        /// Writes one reading into the device, turning Sr.No 5 into index 4. Only a column name
        /// exactly "Temperature (C)" or "Temperature (F)" goes to BatchData[0], and every other
        /// column goes to BatchData[1]. Any parse, lookup or index failure is caught and ignored,
        /// leaving the device value unchanged.
        /// </summary>
        private void UpdateBatchData(String serialNumber, String columnName, String rowNo, String sValue)
        {
            try
            {
                int irowNo = Convert.ToInt32(rowNo);
                irowNo--;
                double dValue = Convert.ToDouble(sValue);
                LMDevice objLMDevice = objListLMDevice.FirstOrDefault(x => x.SerialNumber == serialNumber);
                if (columnName == "Temperature (C)" || columnName == "Temperature (F)")
                    objLMDevice.BatchData[0][irowNo] = dValue;
                else
                    objLMDevice.BatchData[1][irowNo] = dValue;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Finds the first tag of the given device whose time, formatted with DATE_AND_TIME_FORMAT,
        /// equals the grid's date text and whose name matches. Temperature columns set TagTempValue
        /// and the rest set TagHumValue. Failures, including no matching tag, are caught and
        /// ignored.
        /// </summary>
        private void UpdateTaggedData(String serialNumber, String columnName, String dateTime, String sValue, String sTagName)
        {
            try
            {
                double dValue = Convert.ToDouble(sValue);
                LMDevice objLMDevice = objListLMDevice.FirstOrDefault(x => x.SerialNumber == serialNumber);
                var taggedData = objLMDevice.TaggedData;
                TaggedData objTaggedData = taggedData.FirstOrDefault(x => x.TagTime.ToString(Constants.DATE_AND_TIME_FORMAT) == dateTime && x.TagName == sTagName);
                if (columnName == "Temperature (C)" || columnName == "Temperature (F)")
                    objTaggedData.TagTempValue = dValue;
                else
                    objTaggedData.TagHumValue = dValue;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns the device list read in the constructor, whose objects the edit handlers have
        /// changed in place; read it after the form ends with DialogResult.OK.
        /// </summary>
        public List<LMDevice> GetUpdatedLMDevices()
        {
            return objListLMDevice;
        }

        /// <summary>
        /// Empty string unless a save went through the write.
        /// </summary>
        public string GetUpdatedLMFileName()
        {
            return fileName;
        }

        /// <summary>
        /// Cancelling the file dialog returns early and leaves this form open for more edits. An OK
        /// with a name writes the file and stores the name. An OK with an empty name skips the
        /// write but still sets DialogResult.OK, so GetUpdatedLMFileName then returns an empty
        /// string. If writing throws, the exception leaves this method before DialogResult is set.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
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
                    updateLittleMasterFile(saveFileDialog.FileName);
                    fileName = saveFileDialog.FileName;
                }
            }
            else
                return;
            this.DialogResult = DialogResult.OK;
            // Removing through a new delegate works because delegates to the same method and
            // target compare equal.
            dataGridView.DataError -= new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            dataGridView.CellClick -= new DataGridViewCellEventHandler(dataGridView_CellClick);
            dataGridView.CellValueChanged -= new DataGridViewCellEventHandler(dataGridView_CellValueChanged);
        }

        /// <summary>
        /// Sets DialogResult.Cancel without touching the device data, so edits already made stay in
        /// the device objects.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            dataGridView.DataError -= new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            dataGridView.CellClick -= new DataGridViewCellEventHandler(dataGridView_CellClick);
            dataGridView.CellValueChanged -= new DataGridViewCellEventHandler(dataGridView_CellValueChanged);
        }

        /// <summary>
        /// Writes each device of the file data as one block: a header at fixed offsets from
        /// nOffset, readings from nOffset + 1024, then tag records and an end marker. The device
        /// count goes once at offset 16 and the first header starts at 18. After each device,
        /// nOffset becomes the file's length, so the next device's fields land at that length plus
        /// the same offsets. An MD5 is written after all devices, then the file is closed.
        /// </summary>
        public void updateLittleMasterFile(string saveFileName)
        {
            // ISO-8859-1 gives one byte per character, so each text field takes exactly as many
            // bytes as it has characters.
            Encoding enc = Encoding.GetEncoding("ISO-8859-1");
            LittleMasterFile lmFile = null;
            try
            {
                lmFile = new LittleMasterFile(saveFileName, "rw");
                long nOffset = 0;

                Logger.Log("Writing file headers Start Time :" + DateTime.Now.ToString("HH:mm:ss"));
                lmFile.seek(16);
                lmFile.writeShort((short)objLittleMasterFileData.getLMDevices().Count);

                for (int cbatch = 0; cbatch < objLittleMasterFileData.getLMDevices().Count; cbatch++)
                {
                    LMDevice lmDevice = objLittleMasterFileData.getLMDevices()[cbatch];
                    BatchConfiguration objBatchConfiguration = lmDevice.BatchConfiguration;

                    lmFile.seek(18 + nOffset);
                    lmFile.writeShort(1024); //device Start Data Index value 1024

                    lmFile.seek(20 + nOffset);
                    lmFile.writeShort((short)(lmDevice.getBatchChannelCount() * 2)); //Channel Count
                    lmFile.seek(22 + nOffset);
                    lmFile.writeShort(2);//Date Format
                    lmFile.writeChar((char)0xFFFE);

                    lmFile.seek(26 + nOffset);
                    string sFWVersion0 = "LMD1.0.1";
                    byte[] bFWVersion0 = enc.GetBytes(sFWVersion0);
                    lmFile.write(bFWVersion0);//F/W Version

                    lmFile.seek(31 + nOffset);
                    lmFile.writeChar(lmDevice.SupportedSensors);//Type Value                    

                    byte[] bBatchOperatorName = enc.GetBytes(objBatchConfiguration.getOperatorName());
                    lmFile.seek(34 + nOffset);
                    lmFile.write(bBatchOperatorName);// Operator Name                    

                    byte[] bBatchName = enc.GetBytes(lmDevice.BatchConfiguration.getBatchName());
                    lmFile.seek(44 + nOffset);
                    lmFile.write(bBatchName);//Batch ID                    

                    lmFile.seek(54 + nOffset);
                    lmFile.writeLong(objBatchConfiguration.getCurrentTime());//Current Time

                    lmFile.seek(62 + nOffset);
                    lmFile.writeLong(objBatchConfiguration.getStartTime());//Start Time

                    lmFile.seek(70 + nOffset);
                    lmFile.writeLong(objBatchConfiguration.getStopTime());//Stop Time

                    lmFile.seek(78 + nOffset);
                    lmFile.writeShort((short)objBatchConfiguration.getInterval());//Interval

                    // The field at 90 is written before the readings count at 86; each field has
                    // its own seek, so the write order does not change the layout.
                    lmFile.seek(90 + nOffset);
                    lmFile.writeShort((short)objBatchConfiguration.getTimeZoneSelection());

                    lmFile.seek(86 + nOffset);
                    lmFile.writeShort((short)objBatchConfiguration.getTotalNumberOfReadings()); //readings count

                    // Each alarm takes a 40-byte slot: type at +0, event type at +8, set point as
                    // a double at +16, delay hours at +24 and delay minutes at +32. Temperature
                    // alarms 1–4 start at 114, 154, 194 and 234, and humidity alarms 1–4 at 274,
                    // 314, 354 and 394. Alarm numbers 1 to 4 must all exist in each list, or
                    // FirstOrDefault yields null and the write throws.
                    AlarmConfiguration alarmConfigTemp1 = objBatchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 1).FirstOrDefault();
                    lmFile.seek(114 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp1.getAlarmType());//Temperature Alarm 1 Type

                    lmFile.seek(122 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp1.getEventType());//Temperature Alarm 1 Event Type

                    lmFile.seek(130 + nOffset);
                    lmFile.writeDouble(alarmConfigTemp1.getSetPoint());//Temperature Alarm 1 SetPoint

                    lmFile.seek(138 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp1.getAlarmDelayHR());//Temperature Alarm 1 Delay Hrs

                    lmFile.seek(146 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp1.getAlarmDelayMN());//Temperature Alarm 1 Delay Mins

                    AlarmConfiguration alarmConfigTemp2 = objBatchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 2).FirstOrDefault();
                    lmFile.seek(154 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp2.getAlarmType());//Temperature Alarm 2 Type

                    lmFile.seek(162 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp2.getEventType());//Temperature Alarm 2 Event Type

                    lmFile.seek(170 + nOffset);
                    lmFile.writeDouble(alarmConfigTemp2.getSetPoint());//Temperature Alarm 2 SetPoint

                    lmFile.seek(178 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp2.getAlarmDelayHR());//Temperature Alarm 2 Delay Hrs

                    lmFile.seek(186 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp2.getAlarmDelayMN());//Temperature Alarm 2 Delay Min

                    AlarmConfiguration alarmConfigTemp3 = objBatchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 3).FirstOrDefault();
                    lmFile.seek(194 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp3.getAlarmType());//Temperature Alarm 3 Type

                    lmFile.seek(202 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp3.getEventType());//Temperature Alarm 3 Event Type

                    lmFile.seek(210 + nOffset);
                    lmFile.writeDouble(alarmConfigTemp3.getSetPoint());//Temperature Alarm 3 SetPoint

                    lmFile.seek(218 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp3.getAlarmDelayHR());//Temperature Alarm 3 Delay Hrs

                    lmFile.seek(226 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp3.getAlarmDelayMN());//Temperature Alarm 3 Delay Min

                    AlarmConfiguration alarmConfigTemp4 = objBatchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 4).FirstOrDefault();
                    lmFile.seek(234 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp4.getAlarmType());//Temperature Alarm 4 Type

                    lmFile.seek(242 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp4.getEventType());//Temperature Alarm 4 Event Type

                    lmFile.seek(250 + nOffset);
                    lmFile.writeDouble(alarmConfigTemp4.getSetPoint());

                    lmFile.seek(258 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp4.getAlarmDelayHR());//Temperature Alarm 4 Delay Hrs

                    lmFile.seek(266 + nOffset);
                    lmFile.writeShort((short)alarmConfigTemp4.getAlarmDelayMN());//Temperature Alarm 4 Delay Min

                    AlarmConfiguration alarmConfigRH1 = objBatchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 1).FirstOrDefault();
                    lmFile.seek(274 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH1.getAlarmType());//Humidity Alarm 1 Type

                    lmFile.seek(282 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH1.getEventType());//Humidity Alarm 1 Event Type

                    lmFile.seek(290 + nOffset);
                    lmFile.writeDouble(alarmConfigRH1.getSetPoint());//Humidity Alarm 1 SetPoint

                    lmFile.seek(298 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH1.getAlarmDelayHR());//Humidity Alarm 1 Delay Hrs

                    lmFile.seek(306 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH1.getAlarmDelayMN());//Humidity Alarm 1 Delay Min

                    AlarmConfiguration alarmConfigRH2 = objBatchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 2).FirstOrDefault();
                    lmFile.seek(314 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH2.getAlarmType());//Humidity Alarm 2 Type

                    lmFile.seek(322 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH2.getEventType());//Humidity Alarm 2 Event Type

                    lmFile.seek(330 + nOffset);
                    lmFile.writeDouble(alarmConfigRH2.getSetPoint());//Humidity Alarm 2 SetPoint

                    lmFile.seek(338 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH2.getAlarmDelayHR());//Humidity Alarm 2 Delay Hrs

                    lmFile.seek(346 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH2.getAlarmDelayMN());//Humidity Alarm 2 Delay Min

                    AlarmConfiguration alarmConfigRH3 = objBatchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 3).FirstOrDefault();
                    lmFile.seek(354 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH3.getAlarmType());//Humidity Alarm 3 Type

                    lmFile.seek(362 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH3.getEventType());//Humidity Alarm 3 Event Type

                    lmFile.seek(370 + nOffset);
                    lmFile.writeDouble(alarmConfigRH3.getSetPoint());//Humidity Alarm 3 SetPoint

                    lmFile.seek(378 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH3.getAlarmDelayHR());//Humidity Alarm 3 Delay Hrs

                    lmFile.seek(386 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH3.getAlarmDelayMN());//Humidity Alarm 3 Delay Min

                    AlarmConfiguration alarmConfigRH4 = objBatchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 4).FirstOrDefault();
                    lmFile.seek(394 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH4.getAlarmType());//Humidity Alarm 4 Type

                    lmFile.seek(402 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH4.getEventType());//Humidity Alarm 4 Event Type

                    lmFile.seek(410 + nOffset);
                    lmFile.writeDouble(alarmConfigRH4.getSetPoint());//Humidity Alarm 4 SetPoint

                    lmFile.seek(418 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH4.getAlarmDelayHR());//Humidity Alarm 4 Delay Hrs

                    lmFile.seek(426 + nOffset);
                    lmFile.writeShort((short)alarmConfigRH4.getAlarmDelayMN());//Humidity Alarm 4 Delay Min

                    lmFile.seek(434 + nOffset);
                    // Unit code 0 for 'C'; any other unit, 'F' included, writes 15.
                    lmFile.writeShort((short)(objBatchConfiguration.getUnit() == 'C' ? 0 : 15));//Temperature unit type

                    lmFile.seek(440 + nOffset);
                    // Product code, serial number, firmware version and time zone name follow at
                    // 440, 446, 454 and 460, one byte per character.
                    String sProductCode = lmDevice.ProductCode;
                    byte[] bProductCode = enc.GetBytes(sProductCode);
                    lmFile.write(bProductCode);

                    lmFile.seek(440 + nOffset);

                    lmFile.seek(446 + nOffset);
                    String sSerailNumber = lmDevice.SerialNumber;
                    byte[] bSerialNumber = enc.GetBytes(sSerailNumber);
                    lmFile.write(bSerialNumber);

                    lmFile.seek(454 + nOffset);
                    String sFirmwareVersion = lmDevice.VersionNumber;
                    byte[] bFirmwareVersion = enc.GetBytes(sFirmwareVersion);
                    lmFile.write(bFirmwareVersion);

                    lmFile.seek(460 + nOffset);
                    // The time zone name comes from the shared Constants.objTimeZoneInfo, not from
                    // the device, so every device gets the same name.
                    String sTimeZone = Constants.objTimeZoneInfo.DisplayName;
                    byte[] bTimeZoneInfo = enc.GetBytes(sTimeZone);
                    lmFile.write(bTimeZoneInfo);

                    Logger.Log("End of Writing file headers Start Time :" + DateTime.Now.ToString("HH:mm:ss"));
                    // Reading scale: 10 for external devices and 100 for the rest, matching the
                    // edit limits in dataGridView_CellValueChanged.
                    double adcValue = 100;
                    if (lmDevice.DeviceType == Constants.LMType.LMExternal)
                        adcValue = 10;
                    lmFile.seek(1024 + nOffset);
                    // Readings and tags are built in memory and reach the file in one write after
                    // the loop.
                    MemoryStream memoryStream = new MemoryStream();
                    BinaryWriter writer = new BinaryWriter(memoryStream, enc);

                    char patternChar = 'N';
                    byte patternUnsignedByte = (byte)patternChar;
                    List<BatchData> batchData1 = lmDevice.BatchData1;
                    List<double[]> batchData = lmDevice.BatchData;

                    // One record per reading index j: the byte 'N', the bytes HexEncoding makes
                    // from the date as ddMMyy, then one short per channel in BatchData order. The
                    // count comes from BatchData[0], so BatchData1 needs at least that many
                    // entries for the dates.
                    for (int j = 0; j < lmDevice.BatchData[0].Length; j++)
                    {
                        writer.Write(patternUnsignedByte);
                        String batchTime = batchData1[j].DataTime.ToString("ddMMyy");
                        int iByteCount;
                        byte[] bytes = HexEncoding.GetBytes(batchTime, out iByteCount);
                        writer.Write(bytes);
                        for (int hexIndex = 0; hexIndex < batchData.Count; hexIndex++)
                        {
                            // Values are scaled, rounded to two decimals and then truncated toward
                            // zero by the short cast: 23.456 × 100 = 2345.6 is written as 2345,
                            // and -1.237 × 100 = -123.7 becomes -123. A scaled value of exactly
                            // 8000 is written as 8001.
                            double dblValue = batchData[hexIndex][j] * adcValue;
                            dblValue = Math.Round(dblValue, 2);
                            if (dblValue == 8000)
                                dblValue = 8001;
                            // BinaryWriter writes the short low byte first, so 2345 (0x0929)
                            // becomes the bytes 0x29 0x09.
                            writer.Write((short)dblValue);
                        }
                    }
                    var taggedData = lmDevice.TaggedData;
                    for (int i = 0; i < taggedData.Count; i++)
                    {
                        // Each tag record holds: the tag code, the RTC-formatted time, the tag
                        // code twice more, then the temperature and humidity scaled like the readings, as shorts.
                        writer.Write(GetTagByteValue(taggedData[i].TagName));

                        // The tag time is formatted with Constants.RTC_FORMAT and converted by
                        // HexEncoding, like the reading dates.
                        String rtcTagTime = taggedData[i].TagTime.ToString(Constants.RTC_FORMAT);
                        int iByteCount;
                        byte[] rtcTagTimeBytes = HexEncoding.GetBytes(rtcTagTime, out iByteCount);
                        writer.Write(rtcTagTimeBytes);

                        writer.Write(GetTagByteValue(taggedData[i].TagName));
                        writer.Write(GetTagByteValue(taggedData[i].TagName));
                        double dblTagTempValue = 0;
                        double dblTagHumValue = 0;
                        // Tag values are first rounded to a whole number with Math.Round's default
                        // to-even rule, so 2345.5 gives 2346 and 2344.5 gives 2344, and are then
                        // cast; unlike readings, 8000 is not changed to 8001.
                        dblTagTempValue = Math.Round(taggedData[i].TagTempValue*adcValue);
                        writer.Write((short)dblTagTempValue);                        
                        dblTagHumValue = Math.Round(taggedData[i].TagHumValue*adcValue);
                        writer.Write((short)dblTagHumValue);
                    }
                    // The end marker follows the device's tag records directly.
                    lmFile.write(memoryStream.ToArray());
                    lmFile.write(FileEndMarker());
                    // The next device's header offsets are taken from the length reached here.
                    nOffset = lmFile.getLength();
                }
                lmFile.writeMD5();
                lmFile.close();
                Logger.Log("End : " + DateTime.Now.ToString("HH:mm:ss") + ":" + DateTime.Now.Millisecond);
            }
            catch (Exception ex)
            {
                // On failure the file is closed and the original exception's message is logged
                // only if that close throws. The exception is then rethrown with throw;, which
                // keeps its stack trace.
                Logger.Log("Error while downloading the file....");
                try
                {
                    lmFile.close();
                }
                catch (Exception)
                {
                    Logger.Log("Error : " + ex.Message);
                }
                throw;
            }
            finally
            {
                // finally closes again on every path, including after a successful close, and logs
                // if that close throws.
                try
                {
                    lmFile.close();
                }
                catch (Exception)
                {
                    Logger.Log("Error Closing Downloaded File.");
                }
            }
        }

        /// <summary>
        /// Maps a tag name to a 16-bit code with 0x80 in the high byte, for example "B3" → 0x80B3;
        /// "Tag" and any unknown name give 0x80C1. Written through BinaryWriter, 0x80B3 lands as
        /// the bytes 0xB3 0x80.
        /// </summary>
        public UInt16 GetTagByteValue(string strTagName)
        {
            switch (strTagName)
            {
                case "A1": return 0x80A1;
                case "B1": return 0x80B1;
                case "A2": return 0x80A2;
                case "B2": return 0x80B2;
                case "A3": return 0x80A3;
                case "B3": return 0x80B3;
                case "A4": return 0x80A4;
                case "B4": return 0x80B4;
                case "A5": return 0x80A5;
                case "B5": return 0x80B5;
                case "A6": return 0x80A6;
                case "B6": return 0x80B6;
                case "A7": return 0x80A7;
                case "B7": return 0x80B7;
                case "A8": return 0x80A8;
                case "B8": return 0x80B8;
                case "Tag": return 0x80C1;
                default: return 0x80C1;
            }
        }

        /// <summary>
        /// Repeats the first two bytes of BitConverter's form of Constants.FileEndMarkerValue
        /// FileEndMarkerCount times, so a count of 3 gives 6 bytes. BitConverter follows the
        /// machine's byte order, which is little-endian on x86 and x64.
        /// </summary>
        private byte[] FileEndMarker()
        {
            byte[] byteEndMarker = new byte[2];
            byteEndMarker = BitConverter.GetBytes(Constants.FileEndMarkerValue);
            byte[] byteEndMarkerArray = new byte[2 * Constants.FileEndMarkerCount];

            for (int i = 0; i < byteEndMarkerArray.Length; i += 2)
            {
                byteEndMarkerArray[i] = byteEndMarker[0];
                byteEndMarkerArray[i + 1] = byteEndMarker[1];
            }
            return byteEndMarkerArray;
        }

        /// <summary>
        /// Colours every row whose Sr.No holds one of the seventeen tag names light sky blue and
        /// all other rows white; column 0 must hold a value in every row, since Value.ToString() is
        /// called on it.
        /// </summary>
        private void dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow dataGridViewRow in dataGridView.Rows)
            {
                DataGridViewCell dataGridViewCell = dataGridViewRow.Cells[0];
                String sRowType = dataGridViewCell.Value.ToString();
                if (sRowType == "A1" || sRowType == "A2" || sRowType == "A3" || sRowType == "A4" || sRowType == "A5" || sRowType == "A6" || sRowType == "A7" || sRowType == "A8" ||
                    sRowType == "B1" || sRowType == "B2" || sRowType == "B3" || sRowType == "B4" || sRowType == "B5" || sRowType == "B6" || sRowType == "B7" || sRowType == "B8" ||
                    sRowType == "Tag")
                    dataGridViewRow.DefaultCellStyle.BackColor = Color.LightSkyBlue;
                else
                    dataGridViewRow.DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 50-pixel bottom panel holding Save and Cancel centred in a two-column table
        /// of equal halves, and a top panel filling the rest that receives the grid in
        /// showBatchData; Load is wired to UpdateLMData_Load here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateLMData));
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelBottom = new DevComponents.DotNetBar.PanelEx();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelBottom.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSave.Location = new System.Drawing.Point(77, 13);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 24);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.Location = new System.Drawing.Point(331, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelBottom.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelBottom.Controls.Add(this.tableLayoutPanel1);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 323);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(508, 50);
            this.panelBottom.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelBottom.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelBottom.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelBottom.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelBottom.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelBottom.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelBottom.Style.GradientAngle = 90;
            this.panelBottom.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.btnSave, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(508, 50);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(508, 323);
            this.panelTop.TabIndex = 3;
            // 
            // UpdateLMData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 373);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UpdateLMData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update LM Data";
            this.Load += new System.EventHandler(this.UpdateLMData_Load);
            this.panelBottom.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
