/*
 * Builds the title page of a PDF report as one iTextSharp chapter. It holds, in this order, the
 * centered report title and company name, optional additional information, an optional batch
 * details list, a temperature alarm table, a humidity alarm table when the first device is not a
 * temperature-only product, an optional data logger table, and a summary of logged points inside
 * the filter range. Each part is appended to the chapter in call order, and the chapter reaches
 * the document only at the end. Input comes from inherited state, and table headers and cells come
 * from the ReportFormat helpers. Errors in Generate(Document) are logged, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    /// <summary>
    ///  Class for Title Report PDF Format
    /// </summary>
    class TitleReport_PDF_Format_2  : TitleReport
    {
        /// <summary>
        /// Method to Set Margins
        /// </summary>
        /// <param name="document">Document Object</param>
        private  void SetMargins(Document document)
        {
             // Margins holds fractions of the page size, so each margin scales with the page. For
             // example, a 0.05 fraction on a 600-point-wide page gives 30 points.
             float pageReportWidth = document.PageSize.Width;
             float pageReportHeight= document.PageSize.Height;
           
             // Left and right both take the RIGHT_MARGIN_INDEX fraction of the width, so the
             // content sits centered horizontally. Top and bottom use their own fractions of the
             // height.
             document.SetMargins(pageReportWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX], pageReportWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX], pageReportHeight * Margins[ReportConstants.TOP_MARGIN_INDEX], pageReportHeight * Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);
        }

        /// <summary>
        /// Method to Generate PDF Report
        /// </summary>
        /// <param name="document">Document Object</param>
        internal override void Generate(Document document)
        {              
            // Everything below builds one chapter. If anything throws before the final
            // document.Add, the document gets no title chapter at all, and the error is only
            // logged.
            try
            {
                // Report Title
                iTextSharp.text.Paragraph paragraphReportTitle = new iTextSharp.text.Paragraph(this.ReportInputs.ReportTitle, ReportConstants.REPORT_TITLE_FONT);         
                paragraphReportTitle.SetAlignment("CENTER");
                // The chapter number is 1, but NumberDepth 0 below hides the number, so the title
                // prints without a "1." prefix.
                Chapter chapterReportTitle = new Chapter(paragraphReportTitle, 1);
                chapterReportTitle.NumberDepth=0;

                // Company Name
                iTextSharp.text.Paragraph paragraphCompanyName = new iTextSharp.text.Paragraph(this.ReportInputs.CompanyName, ReportConstants.REPORT_SUB_TITLE_FONT);
                paragraphCompanyName.SetAlignment("CENTER");
                chapterReportTitle.Add(paragraphCompanyName);

                // This blank paragraph is reused as a vertical spacer and added to several
                // sections below.
                iTextSharp.text.Paragraph spaceline = new iTextSharp.text.Paragraph("  ");
                chapterReportTitle.Add(spaceline);


                // Additional Info
              
                if (this.ReportInputs.AdditionalInformation != "")
                {
                    // The section is created with number depth 0, so no section number is printed
                    // before the text. Null text also enters this block, because only the empty
                    // string is excluded.
                    iTextSharp.text.Paragraph paragraphAdditionalInfo = new iTextSharp.text.Paragraph(this.ReportInputs.AdditionalInformation, ReportConstants.TITLE_PAGE_TEXT_FONT);
                    Section sectionAdditionalInfo = chapterReportTitle.AddSection(paragraphAdditionalInfo, 0);
                    spaceline = new iTextSharp.text.Paragraph("  ");
                    sectionAdditionalInfo.Add(spaceline);
                }

                //Start And End TIme
                DateTime startTime = new DateTime(this.BatchInfo.BatchStartTime);
                DateTime stopTime = new DateTime(this.BatchInfo.BatchStopTime);

                // Invariant culture keeps the batch times the same whatever the machine's regional
                // settings are.
                string startTimeFormat = startTime.ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                string stopTimeFormat = stopTime.ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);

                // Batch / Test Details
                if (this.ReportInputs.IsBatchInfoInReport)
                {
                    iTextSharp.text.Paragraph paragraphBatchTestDetails ;

                    paragraphBatchTestDetails = new iTextSharp.text.Paragraph("Batch/Test Details :", ReportConstants.TITLE_PAGE_TOPIC_FONT);

                    Section sectionBatchTestDetails = chapterReportTitle.AddSection(paragraphBatchTestDetails, 0);

                    // Create List for Batch/ Test Details

                    iTextSharp.text.List ListBatchTestDetails = new iTextSharp.text.List(false, 10);

                    sectionBatchTestDetails.Add(spaceline);

                    iTextSharp.text.Paragraph ptype = new iTextSharp.text.Paragraph();
                    // Each of the six custom fields becomes a bold upper-cased key plus its value.
                    // The item joins the list only when the key is non-empty, so unused fields
                    // leave no blank "  : " line.
                    ptype.Add(new Chunk(this.BatchInfo.Field1.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    ptype.Add(new Chunk(this.BatchInfo.Field1.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if ( this.BatchInfo.Field1.Key.Length  > 0)
                       ListBatchTestDetails.Add(new  ListItem (ptype));

                    iTextSharp.text.Paragraph psubType = new iTextSharp.text.Paragraph();
                    psubType.Add(new Chunk(this.BatchInfo.Field2.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    psubType.Add(new Chunk(this.BatchInfo.Field2.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (this.BatchInfo.Field2.Key.Length > 0)
                    ListBatchTestDetails.Add(new ListItem(psubType));

                    iTextSharp.text.Paragraph pBatchSize = new iTextSharp.text.Paragraph();
                    pBatchSize .Add(new Chunk(this.BatchInfo.Field3.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    pBatchSize .Add(new Chunk(this.BatchInfo.Field3.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (this.BatchInfo.Field3.Key.Length > 0)
                    ListBatchTestDetails.Add(new ListItem(pBatchSize ));

                    iTextSharp.text.Paragraph psubName = new iTextSharp.text.Paragraph();
                    psubName.Add(new Chunk(this.BatchInfo.Field4.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    psubName.Add(new Chunk(this.BatchInfo.Field4.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (this.BatchInfo.Field4 .Key.Length > 0)
                    ListBatchTestDetails.Add(new ListItem(psubName));

                    iTextSharp.text.Paragraph psubSize = new iTextSharp.text.Paragraph();
                    psubSize.Add(new Chunk(this.BatchInfo.Field5.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    psubSize.Add(new Chunk(this.BatchInfo.Field5.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (this.BatchInfo.Field5.Key.Length > 0)
                    ListBatchTestDetails.Add(new ListItem(psubSize));

                    iTextSharp.text.Paragraph pMapRefNO = new iTextSharp.text.Paragraph();
                    pMapRefNO.Add(new Chunk(this.BatchInfo.Field6.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    pMapRefNO.Add(new Chunk(this.BatchInfo.Field6.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (this.BatchInfo.Field6.Key.Length > 0)
                    ListBatchTestDetails.Add(new ListItem(pMapRefNO));

                    // Start time, stop time and interval are always listed, unlike the six
                    // key-dependent fields above.
                    iTextSharp.text.Paragraph pStartDateTime = new iTextSharp.text.Paragraph();
                    pStartDateTime.Add(new Chunk("START DATE AND TIME : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    pStartDateTime.Add(new Chunk(startTimeFormat, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    ListBatchTestDetails.Add(new ListItem(pStartDateTime));

                    iTextSharp.text.Paragraph pStopDateTime = new iTextSharp.text.Paragraph();
                    pStopDateTime.Add(new Chunk("STOP DATE AND TIME : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    pStopDateTime.Add(new Chunk(stopTimeFormat, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    ListBatchTestDetails.Add(new ListItem(pStopDateTime));

                    iTextSharp.text.Paragraph pInterval = new iTextSharp.text.Paragraph();
                    pInterval.Add(new Chunk("INTERVAL (HH:MM:SS) : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    // Only the Hours, Minutes and Seconds parts are shown, each padded to two
                    // digits. For example, 3725 seconds gives "01:02:05". Whole days are not
                    // shown, so 90000 seconds (1 day 1 hour) prints "01:00:00".
                    string interval = string.Format("{0,0:00}:{1,0:00}:{2,0:00}",
                              TimeSpan.FromSeconds(this.BatchInfo.StoreInterval).Hours,
                              TimeSpan.FromSeconds(this.BatchInfo.StoreInterval).Minutes,
                              TimeSpan.FromSeconds(this.BatchInfo.StoreInterval).Seconds);

                    pInterval.Add(new Chunk(interval, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    ListBatchTestDetails.Add(new ListItem(pInterval));

                    // The spacer goes before the list and twice after it, which separates the list
                    // from the next section.
                    sectionBatchTestDetails.Add(ListBatchTestDetails);
                    sectionBatchTestDetails.Add(spaceline);
                    sectionBatchTestDetails.Add(spaceline);
                }

                // Both alarm tables use this column count. It must match the five header labels,
                // and each alarm row below makes exactly five createCell calls.
                int  COLUMN_COUNT  = 5;
                string[] TEMP_ALARM_HEADER = { "Alarm No.", "Alarm Type", "Event Type", "Set Point(C)", "Delay(hr:mm)" };

                    // Temperature Alarm Configuration
                    iTextSharp.text.Paragraph tempAlarmSettingsHeading = new iTextSharp.text.Paragraph("Temperature Alarm Config :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                    // The temperature alarm section is always added. With an empty TempAlarmInfo
                    // it shows only the header row.
                    Section tempAlarmconfigsection = chapterReportTitle.AddSection(tempAlarmSettingsHeading, 0);
                    tempAlarmconfigsection.Add(spaceline);

                  
                    // Create Table to show  Temp Alarm Configuration details 
                    var tempAlarmSettingTable = new PdfPTable(COLUMN_COUNT);
                    // The table takes 70% of the available width and is centered.
                    tempAlarmSettingTable.WidthPercentage = 70f;
                    tempAlarmSettingTable.HorizontalAlignment = Element.ALIGN_CENTER;
                    tempAlarmSettingTable.SpacingBefore = 3f;

                    // Method Invocation to Create Temp Alarm Configuration details Table headers
                    this.ReportFormat.createTableHeaders(tempAlarmSettingTable, TEMP_ALARM_HEADER);

                    foreach (AlarmConfiguration TempAlarmData in TempAlarmInfo)
                    {
                        // Alarm numbers are printed with an "A" prefix. Type 0 prints "High" and
                        // any other value "Low"; event type 0 prints "Single" and any other value
                        // "Cumulative".
                        this.ReportFormat.createCell(tempAlarmSettingTable, "A" + TempAlarmData.getAlarmNo().ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                        this.ReportFormat.createCell(tempAlarmSettingTable, TempAlarmData.getAlarmType() == 0 ? "High" : "Low", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                        this.ReportFormat.createCell(tempAlarmSettingTable, TempAlarmData.getEventType() == 0 ? "Single" : "Cumulative", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                        this.ReportFormat.createCell(tempAlarmSettingTable, TempAlarmData.getSetPoint().ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);

                        // The delay is hours and minutes joined by a colon, without zero padding.
                        this.ReportFormat.createCell(tempAlarmSettingTable, TempAlarmData.getAlarmDelayHR().ToString() + ":" + TempAlarmData.getAlarmDelayMN().ToString()
                          , false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10.0f, 3f);

                    }
                    tempAlarmconfigsection.Add(tempAlarmSettingTable);

                 // RH Alarm Configuration
                    string[] RH_ALARM_HEADER = { "Alarm No.", "Alarm Type", "Event Type","Set Point(%RH)", "Delay(hr:mm)" };

                    // Only the first device's product code decides whether humidity alarms are
                    // reported. The two temperature product codes take the empty branch, so no
                    // humidity section appears for them.
                    if (this.DeviceInfo != null && this.DeviceInfo.Count > 0)
                    {
                        // Temperature Device
                        if (this.DeviceInfo[0].ProductCode == Constants.PQS_TEMP_PRODUCT_CODE || this.DeviceInfo[0].ProductCode == Constants.NONPQS_TEMP_PRODUCT_CODE)
                        {

                        }
                        else
                        {

                            // The humidity heading and table are added only when there is at least
                            // one humidity alarm. Otherwise nothing is printed, not even the
                            // heading.
                            if (RHAlarmInfo != null && RHAlarmInfo.Count > 0)
                            {
                                iTextSharp.text.Paragraph RHAlarmSettingsHeading = new iTextSharp.text.Paragraph("Humidity Alarm Config :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                                Section RHAlarmconfigsection = chapterReportTitle.AddSection(RHAlarmSettingsHeading, 0);
                                RHAlarmconfigsection.Add(spaceline);

                                // Create Table to show RH Alarm Configuration details 
                                var RHAlarmSettingTable = new PdfPTable(COLUMN_COUNT);
                                RHAlarmSettingTable.WidthPercentage = 70f;
                                RHAlarmSettingTable.HorizontalAlignment = Element.ALIGN_CENTER;
                                RHAlarmSettingTable.SpacingBefore = 3f;

                                // Method Invocation to Create RH Alarm Configuration details Table headers
                                this.ReportFormat.createTableHeaders(RHAlarmSettingTable, RH_ALARM_HEADER);

                                foreach (AlarmConfiguration RHAlarmConfiData in RHAlarmInfo)
                                {
                                    // Humidity alarm numbers are shifted by 4 before printing, so
                                    // configured alarm 1 appears as "A5".
                                    int AlarmNumber = RHAlarmConfiData.getAlarmNo() + 4;
                                    this.ReportFormat.createCell(RHAlarmSettingTable, "A" + AlarmNumber.ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                    this.ReportFormat.createCell(RHAlarmSettingTable, RHAlarmConfiData.getAlarmType() == 0 ? "High" : "Low", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                    this.ReportFormat.createCell(RHAlarmSettingTable, RHAlarmConfiData.getEventType() == 0 ? "Single" : "Cumulative", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                    this.ReportFormat.createCell(RHAlarmSettingTable, RHAlarmConfiData.getSetPoint().ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                    this.ReportFormat.createCell(RHAlarmSettingTable, RHAlarmConfiData.getAlarmDelayHR().ToString() + ":" + RHAlarmConfiData.getAlarmDelayMN().ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);

                                }
                                RHAlarmconfigsection.Add(RHAlarmSettingTable);

                            }
                        }
                    }

                // The data logger table lists every device, one row per device, after a header row
                // of three columns.
                if (this.ReportInputs.IsDeviceInfoInReport &&  this.DeviceInfo.Count > 0)
                {
                    // Recorder Details
                    iTextSharp.text.Paragraph paragraphRecDetails = new iTextSharp.text.Paragraph("Data Logger Details :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                    Section sectionRecDetails = chapterReportTitle.AddSection(paragraphRecDetails, 0);

                    // Create List for Recorder Details
                    iTextSharp.text.List ListRecDetails = new iTextSharp.text.List(false, 10);
                    sectionRecDetails.Add(spaceline);

                    // Create Table to show Recorder details
                    int numberOfRows = this.DeviceInfo.Count + 1;
                    int numberOfColumns = 3;
                    var recTable = new PdfPTable(numberOfColumns);
                    recTable.WidthPercentage = 60f;
                    recTable.HorizontalAlignment = Element.ALIGN_CENTER; 
                    recTable.SpacingBefore = 3f;

                    string[] IMPORT_USER_SETTING_CONFIG_HEADER = {"Sr.No.","Serial Number","ID Name" };

                    // Method Invocation to Create Recorder details Table headers
                    this.ReportFormat.createTableHeaders(recTable, IMPORT_USER_SETTING_CONFIG_HEADER);

                    int counter = 1;
                    foreach (DeviceInfo recDetails in this.DeviceInfo)
                    {
                        // Sr. No.
                        this.ReportFormat.createCell(recTable, counter++.ToString ()??"", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);

                        // Serial No
                        this.ReportFormat.createCell(recTable, recDetails.SerialNumber, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);

                        // Device Name
                        this.ReportFormat.createCell(recTable, recDetails.DeviceName, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                    }
                    sectionRecDetails.Add(recTable);
                }  

                //Counting of Logged Data Points
                List<BatchData> lstBatchData;
                List<BatchData> lstBatchDataCount;

                // The filter and sort below run on a copy of lstBatchData1, so the shared list is
                // not reordered.
                lstBatchData = new List<BatchData> (this.lstBatchData1);

                // Both filter bounds are inclusive. Sorting by DataTime makes the first element
                // the earliest point and the last element the latest point.
                lstBatchDataCount = lstBatchData.Where(x => x.DataTime >= this.dtFilterMinDateTime &&
                                             x.DataTime <= this.dtFilterMaxDateTime).OrderBy(x => x.DataTime).ToList();

                // This inner try keeps a summary failure from losing the whole title page. If no
                // point falls in the filter range, lstBatchDataCount[0] throws. The heading
                // section is already attached by then, so the page shows the heading without a
                // table, and the rest of the chapter is still produced.
                try
                {
                    // Data Summary
                    iTextSharp.text.Paragraph paragraphDataCount = new iTextSharp.text.Paragraph("Logged Data Summary :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                    Section sectionDataCount = chapterReportTitle.AddSection(paragraphDataCount, 0);

                   // Create Table to show Data Summary
                    var dataCountTable = new PdfPTable(3);
                    dataCountTable.WidthPercentage = 65f;
                    dataCountTable.HorizontalAlignment = Element.ALIGN_CENTER;
                    // The larger spacing before (15 versus 3) separates this table from its
                    // heading, which has no spacer line of its own.
                    dataCountTable.SpacingBefore = 15f;

                    string[] DATA_SUMMARY_TABLE_HEADER = { "Data Points", "Starting Time", "Last Record Time" };

                    // Method Invocation to Create Data Summary Table headers
                    this.ReportFormat.createTableHeaders(dataCountTable, DATA_SUMMARY_TABLE_HEADER);


                    // These cells pass 0 instead of 1 for the sixth argument, and leading and
                    // padding values different from the alarm tables.
                    this.ReportFormat.createCell(dataCountTable, lstBatchDataCount.Count.ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);
                    // Unlike the batch times, these times are formatted without a culture
                    // argument, so they follow the current culture.
                    this.ReportFormat.createCell(dataCountTable, lstBatchDataCount[0].DataTime.ToString(ReportConstants.DATE_TIME_FORMAT), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);
                    this.ReportFormat.createCell(dataCountTable, lstBatchDataCount[lstBatchDataCount.Count - 1].DataTime.ToString(ReportConstants.DATE_TIME_FORMAT ), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);
                    sectionDataCount.Add(dataCountTable);
                    sectionDataCount.Add(spaceline);
                }
                catch (Exception exception)
                {
                    // Only the summary is lost here. Execution continues with the note and the
                    // document.Add call.
                    Logger.Log("PDFReport @ SetTittle DataSummary Exception : " + exception.ToString());
                }
                finally
                {
                    lstBatchData = null;
                    lstBatchDataCount = null;
                }
             
                // The note is added directly to the chapter, so it follows every section added
                // above.
                iTextSharp.text.Paragraph noteLine = new iTextSharp.text.Paragraph("Note: Irrespective of Unit(s) selected for report, Configuration is always reported in Deg C for Temperature and %RH for humidity.", ReportConstants.DATA_TABLE_TEXT_FONT);
                chapterReportTitle.Add(noteLine);
                // The fully built chapter is added in one call. Nothing from this method reaches
                // the document before this point.
                document.Add(chapterReportTitle);
            }
            catch (Exception exception)
            {
                Logger.Log("PDFReport @ SetTittle Exception : " + exception.ToString());
            }
        }   

        /// <summary>
        /// Only PDF generation into a supplied Document is supported. The parameterless overload
        /// always throws.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    } 
}
