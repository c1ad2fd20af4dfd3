/*
 * Turns a batch's recorded data into CSV bytes: batch-detail lines, three channel header rows, a
 * blank line, then one line per data row. GenerateReport first checks through ValidateInputs that
 * BatchInfo, DeviceInfo, BatchDataTable and ChannelDataTable are set. It then writes through a
 * StreamWriter into a MemoryStream, using the encoding and default number format of the
 * ReportInputs created in the constructor. Rows 3 and 2 of AlarmDataTable supply a precision code
 * and an input type per channel, which reformat a value or swap it for an ON/OFF or HIGH/LOW
 * label. A failed check or any exception while writing yields null instead of bytes.
 */
using System;
using System.Data;
using System.IO;
using System.Globalization;

namespace LMView.Class
{
    /// <summary>
    /// class CSV Report
    /// </summary>
    public class CSVReport : ReportGenerator
    {
        #region Constructor
        /// <summary>
        /// CSVReport Constructor
        /// </summary>
        public CSVReport()
        {
            // Starts with an empty batch holder and device list, so ValidateInputs finds them set
            // unless a caller replaces them with null.
            BatchInfo = new BatchInfo();
            DeviceInfo = new System.Collections.Generic.List<DeviceInfo>();
            objReportInputs = new ReportInputs();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Supplies the encoding and default value format that GenerateReport uses.
        /// </summary>
        ReportInputs objReportInputs;

        /// <summary>
        /// holds min max informations for all channels
        /// </summary>
        DataTable dtMinMaxDataTable = null;

        /// <summary>
        /// variable to hold message of report creation
        /// </summary>
        string strMessage = "";
        #endregion

        #region WebExcel Methods
        public void SetMinMaxDataTable(DataTable dtMinMaxDataTable)
        {
            this.dtMinMaxDataTable = dtMinMaxDataTable;
        }

        /// <summary>
        /// This method returns the stage details 
        /// </summary>
        /// <returns>StageInfo</returns>
        public override System.Collections.Generic.List<StageInfo> GetStageInfo()
        {
            // The CSV output has no stage, format, header/footer or observation section, so these
            // accessors return null and callers must handle that.
            return null;
        }

        /// <summary>
        /// This method returns the ReportFormats clas object 
        /// </summary>
        /// <returns>ReportFormat</returns>
        public override ReportFormat GetReportFormat()
        {
            return null;
        }

        /// <summary>
        /// This method returns the ReportInputs clas object 
        /// </summary>
        /// <returns>ReportInputs</returns>
        public override ReportInputs ReportInputs()
        {
            // Returns the same instance every time, so settings made on it carry into
            // GenerateReport.
            return objReportInputs;
        }

        /// <summary>
        /// This method returns the Header_Footer clas object 
        /// </summary>
        /// <returns>Header_Footer</returns>
        public override Header_Footer GetHeader_Footer()
        {
            return null;
        }

        /// <summary>
        /// This method returns the ObservationConclusion object 
        /// </summary>
        /// <returns>ObservationConclusion</returns>
        public override ObservationConclusion GetObservationConclustion()
        {
            return null;
        }

        /// <summary>
        /// This property holds the report image path
        /// </summary>
        public override string ReportImagePath
        {
            get;
            set;
        }

        /// <summary>
        /// This property holds the report image web path
        /// </summary>
        public override string ReportImageWebPath
        {
            get;
            set;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// This method Get reportType
        /// </summary>
        /// <returns>ReportTypes</returns>
        public override ReportTypes ReportTypes(ReportConstants.ReportType reportType)
        {
            // Hands off to the shared factory, always asking for the CSV variant of the requested
            // report type.
            return global::LMView.Class.ReportTypes.GetInstance(reportType, ReportConstants.ReportFormat.CSV);
        }

        /// <summary>
        /// This method validates the inputs to generate the report
        /// </summary>
        /// <returns>Boolean</returns>
        private bool ValidateInputs()
        {
            // The checks run in order and stop at the first missing object, leaving its message in
            // strMessage.
            if (this.BatchInfo == null)
            {
                strMessage = "BatchInfo class object not initialized.";
                return false;
            }

            if (this.DeviceInfo == null)
            {
                strMessage = "DeviceInfo class object not initialized.";
                return false;
            }

            if (BatchDataTable == null)
            {
                strMessage = "Batch DataTable object not initialized.";
                return false;
            }
           
            if (this.ChannelDataTable == null)
            {
                strMessage = "Channel DataTable class object not initialized.";
                return false;
            }            

            return true;
        }

        /// <summary>
        /// This method generates the csv report and returns its bytes
        /// </summary>
        /// <returns>byte array</returns>
        public override byte[] GenerateReport()
        {
            // Returns before anything is logged or allocated when a required input is missing.
            if (!ValidateInputs())
                return null;

            ReportLogger.Write("CSVReport @ GenerateReport() ------------------------");

            // A composite format string used for every value unless AlarmDataTable has a
            // per-channel precision row.
            string sPrecision = objReportInputs.GetPrecision;

            MemoryStream memoryStreamCSVData = new MemoryStream();
            StreamWriter csvWriter = new StreamWriter(memoryStreamCSVData, objReportInputs.Encoding);
            try
            {
                //write batch details
                csvWriter.Write("BATCH NAME :  , " + this.BatchInfo.BatchName); csvWriter.Write(csvWriter.NewLine);

                //write product information
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3)
                {
                    // FORMAT_3 writes every batch field pair with its key upper-cased, e.g.
                    // ("Product", "X") becomes "PRODUCT :  , X".
                    foreach (System.Collections.Generic.KeyValuePair<string, string> item in BatchInfo.BatchFields)
                    {
                        csvWriter.Write(item.Key.ToUpper() + " :  , " + item.Value); csvWriter.Write(csvWriter.NewLine);
                    }
                }
                else
                {
                    // Other templates write up to six fixed fields, skipping any whose key is
                    // null.
                    if (BatchInfo.Field1.Key != null) { csvWriter.Write(BatchInfo.Field1.Key.ToUpper() + " :  , " + BatchInfo.Field1.Value); csvWriter.Write(csvWriter.NewLine); }
                    if (BatchInfo.Field2.Key != null) { csvWriter.Write(BatchInfo.Field2.Key.ToUpper() + " :  , " + BatchInfo.Field2.Value); csvWriter.Write(csvWriter.NewLine); }
                    if (BatchInfo.Field3.Key != null) { csvWriter.Write(BatchInfo.Field3.Key.ToUpper() + " :  , " + BatchInfo.Field3.Value); csvWriter.Write(csvWriter.NewLine); }
                    if (BatchInfo.Field4.Key != null) { csvWriter.Write(BatchInfo.Field4.Key.ToUpper() + " :  , " + BatchInfo.Field4.Value); csvWriter.Write(csvWriter.NewLine); }
                    if (BatchInfo.Field5.Key != null) { csvWriter.Write(BatchInfo.Field5.Key.ToUpper() + " :  , " + BatchInfo.Field5.Value); csvWriter.Write(csvWriter.NewLine); }
                    if (BatchInfo.Field6.Key != null) { csvWriter.Write(BatchInfo.Field6.Key.ToUpper() + " :  , " + BatchInfo.Field6.Value); csvWriter.Write(csvWriter.NewLine); }
                }

                // Start and stop times are stored as tick counts and formatted with the invariant
                // culture, so the text does not depend on the machine's regional settings.
                csvWriter.Write("START DATE AND TIME :  , " + new DateTime(BatchInfo.BatchStartTime).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture)); csvWriter.Write(csvWriter.NewLine);
                csvWriter.Write("STOP DATE AND TIME :  , " + new DateTime(BatchInfo.BatchStopTime).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture)); csvWriter.Write(csvWriter.NewLine);
                csvWriter.Write(csvWriter.NewLine);

                //write headers
                int iColCount = BatchDataTable.Columns.Count;
                // Three header rows. Only the first carries the "Date Time" label, but every row
                // starts with a separator, so the channel cells line up with the data columns
                // after the timestamp column.
                for (int i = 0; i < 3; i++)
                {
                    if (i == 0)
                        csvWriter.Write("Date Time");
                    csvWriter.Write(", ");

                    for (int j = 0; j < this.ChannelDataTable.Columns.Count; j++)
                    {
                        // FORMAT_1 gives channel name then tag; any other template gives device
                        // then channel name. Row 2 is the unit in both, e.g. "Dev1", "Ch1", "C"
                        // for one channel in a non-FORMAT_1 template.
                        if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                        {
                            if (i == 0)
                                csvWriter.Write(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][j].ToString());
                            if (i == 1)
                                csvWriter.Write(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][j].ToString());
                        }
                        else
                        {
                            if (i == 0)
                                csvWriter.Write(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][j].ToString());
                            if (i == 1)
                                csvWriter.Write(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][j].ToString());
                        }

                        if (i == 2)
                            csvWriter.Write(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][j].ToString());
                        // Each channel cell is followed by ", ", so header rows end in a trailing
                        // separator, unlike data rows.
                        csvWriter.Write(", ");
                    }
                    csvWriter.Write(csvWriter.NewLine);
                }
                csvWriter.Write(csvWriter.NewLine);

                // write data rows.
                foreach (DataRow dt in BatchDataTable.Rows)
                {
                    // Column 0 is written as its plain string; every other column is parsed as a
                    // double and formatted. A DBNull cell stays empty but still gets its
                    // separator, which keeps later columns aligned.
                    for (int i = 0; i < iColCount; i++)
                    {
                        if (!Convert.IsDBNull(dt[i]))
                        {
                            if (i == 0)
                                csvWriter.Write(dt[i].ToString());
                            else
                            {
                                // double.Parse uses the current culture, so stored text must match
                                // it; a parse failure is caught below and the whole report becomes
                                // null.
                                double dTemp = double.Parse(dt[i].ToString());
                                string sTemp = string.Format(CultureInfo.InvariantCulture, sPrecision, dTemp);

                                // When AlarmDataTable has a fourth row, its per-channel precision
                                // code replaces the default format. Data column i reads channel
                                // column i - 1 because data column 0 has no channel entry.
                                // AlarmDataTable must be non-null here.
                                if (AlarmDataTable.Rows.Count > 3)
                                    sTemp = string.Format(CultureInfo.InvariantCulture, ReportConstants.GetPrecision(int.Parse
                                                    (AlarmDataTable.Rows[3][i - 1].ToString())), dTemp);

                                if (AlarmDataTable.Rows.Count > 2)
                                {
                                    // Row 2 holds the channel's input type. For contact and TTL
                                    // inputs, a value strictly between -10 and 10 becomes OFF or
                                    // LOW, and one strictly between 90 and 110 becomes ON or HIGH;
                                    // e.g. 99.8 gives "ON", while 50 keeps its formatted number.
                                    if (AlarmDataTable.Rows[2][i - 1].ToString() == "POT_FR_CONTACT")
                                    { //"POT_FR_CONTACT"
                                        if (dTemp > -10d && dTemp < 10d)
                                            sTemp = "OFF";
                                        if (dTemp > 90d && dTemp < 110d)
                                            sTemp = "ON";
                                    }
                                    else if (AlarmDataTable.Rows[2][i - 1].ToString() == "TTL_LEVEL")
                                    { //"TTL_LEVEL"
                                        if (dTemp > -10d && dTemp < 10d)
                                            sTemp = "LOW";
                                        if (dTemp > 90d && dTemp < 110d)
                                            sTemp = "HIGH";
                                    }
                                }

                                csvWriter.Write(sTemp);
                            }

                        }

                        // Separators go only between cells, so data lines have no trailing comma.
                        if (i < iColCount - 1)
                        {
                            csvWriter.Write(",");
                        }
                    }

                    csvWriter.Write(csvWriter.NewLine);
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and the report becomes null; the finally block still
                // closes both streams.
                ReportLogger.Write("CSVReport @ GenerateReport() Exception : " + e.ToString());
                return null;
            }
            finally
            {
                // Closing the writer flushes its buffered text into the MemoryStream.
                // MemoryStream.ToArray still works after the stream is closed, so the bytes can be
                // read below.
                csvWriter.Close();
                memoryStreamCSVData.Close();
            }

            return memoryStreamCSVData.ToArray();
        }
        #endregion
    }
}
