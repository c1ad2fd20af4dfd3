/*
 * Renders a PDF report into memory with iTextSharp and returns its bytes. GenerateReport either
 * hands off to the audit-trail path, or validates the inherited data tables and builds Stage
 * objects from the caller's StageInfo list. It then writes a title page (or sizes the first page
 * when the title is skipped), each stage's report sections and the observation conclusion into one
 * document. While writing, it records the page where each section starts. Unless combined output
 * or index skipping is requested, those entries become a separate index PDF that is merged in
 * front of the report. The shared Header_Footer object gets the current report name and stage note
 * before each section, so page headers follow the content.
 */
using LMView.Class;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;

namespace LMView.Class
{
    public class PDFReport : ReportGenerator
    {
        #region Class Variables

        #region Private


        /// <summary>
        /// Filled by the caller through GetStageInfo and turned into lstStage by SetStages.
        /// </summary>
        private List<StageInfo> lstStageInfo;
        private ReportFormat objReportFormat;
        private ReportInputs objReportInputs;
        private Header_Footer objHeaderFooter;
        private ObservationConclusion objObservationConclustion;
        /// <summary>
        /// Set by SetStages and read by setFristPageMargin, so SetStages must run first.
        /// </summary>
        private List<Stage> lstStage;

        /// <summary>
        /// Reason from the last failed ValidateInputs check, which GenerateReport logs.
        /// </summary>
        string strMessage = "";
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Pre-creates the batch, device and audit-trail info objects; the data tables still have
        /// to be assigned by the caller before GenerateReport.
        /// </summary>
        public PDFReport()
        {
            this.BatchInfo = new BatchInfo();
            this.DeviceInfo = new List<DeviceInfo>();
            this.AuditTrailInfo = new AuditTrailInfo();
            lstStageInfo = new List<StageInfo>();
            objReportFormat = new ReportFormat();
            objReportInputs = new ReportInputs();
            objHeaderFooter = Header_Footer.GetInstance();
            objObservationConclustion = ObservationConclusion.GetInstance(ReportConstants.ReportFormat.PDF);
        }

        #endregion


        public override List<StageInfo> GetStageInfo()
        {
            return lstStageInfo;
        }

        public override ReportFormat GetReportFormat()
        {
            return objReportFormat;
        }

        public override ReportInputs ReportInputs()
        {
            return objReportInputs;
        }

        public override Header_Footer GetHeader_Footer()
        {
            return objHeaderFooter;
        }

        public override ObservationConclusion GetObservationConclustion()
        {
            return objObservationConclustion;
        }

        public override string ReportImagePath { get; set; }
        public override string ReportImageWebPath { get; set; }

        /// <summary>
        /// Asks the shared factory for the PDF variant of the requested report type.
        /// </summary>
        public override ReportTypes ReportTypes(ReportConstants.ReportType reportType)
        {
            return global::LMView.Class.ReportTypes.GetInstance(reportType, ReportConstants.ReportFormat.PDF);
        }

        /// <summary>
        /// Checks the required inputs in order and stops at the first null, leaving its message in
        /// strMessage; the audit-trail path does not call this, so these tables are only mandatory
        /// for normal reports.
        /// </summary>
        private bool ValidateInputs()
        {
            if (this.BatchInfo == null)
            {
                strMessage = "BatchInfo class object not initialized.";
                return false;
            }
            else if (this.DeviceInfo == null)
            {
                strMessage = "DeviceInfo class object not initialized.";
                return false;
            }
            else if (this.BatchDataTable == null)
            {
                strMessage = "Batch DataTable object not initialized.";
                return false;
            }
            else if (this.AlarmDataTable == null)
            {
                strMessage = "Alarm DataTable object not initialized.";
                return false;
            }
            else if (this.BatchAlarmDataTable == null)
            {
                strMessage = "Alarm DataTable object not initialized.";
                return false;
            }
            else if (this.ChannelDataTable == null)
            {
                strMessage = "Channel DataTable class object not initialized.";
                return false;
            }
            return true;
        }

        public override byte[] GenerateReport()
        {
            // Audit-trail reports skip the batch and alarm table checks and use their own writer
            // path.
            if (objReportInputs.IsAuditTrailDLLReport)
                return GenerateAuditTrailReport();

            ReportLogger.Write("PDFReport @ GenerateReport() ------------------------");

            if (!ValidateInputs())
            {
                ReportLogger.Write("PDFReport @ ValidationInputs() False : " +strMessage);
                return null;
            }

            // Stages must exist before setFristPageMargin, which reads the first stage's first
            // report type.
            lstStage = SetStages();

            //Creating iTextSharp Section dictionary for pdf index page
            Dictionary<string, int> dicIndexList = new Dictionary<string, int>();

            // Maps each section title to the page where it starts; keys must be unique, since Add
            // throws on a repeated title.
            MemoryStream msReport = new MemoryStream();
            Document document = new Document();
            PdfWriter writer = PdfWriter.GetInstance(document, msReport);
            writer.SetLinearPageMode();
            // Keeps msReport open after document.Close so its bytes can still be read or merged.
            writer.CloseStream = false;
            
            ReportUtilityEventHelper helper = new ReportUtilityEventHelper();
            helper.IsSecureVersion = this.objReportInputs.IsSecureVersion;
            helper.HeaderFooter = this.objHeaderFooter;

            // The helper receives the writer's page events; its IsReportInfoOn flag is switched on
            // later, at a point that depends on where report info should appear.
            writer.PageEvent = helper;

            try
            {
                // The header/footer object gets the batch data, device info and inputs before any
                // header or footer is set.
                objHeaderFooter.BatchDataTable = this.BatchDataTable;
                objHeaderFooter.BatchInfo = this.BatchInfo;
                objHeaderFooter.GetDeviceInfo = this.DeviceInfo;
                objHeaderFooter.ReportInputs = this.objReportInputs;
                if (objReportInputs.IsTittlePageSkip)
                {


                    // Page size and margins are chosen before document.Open so iText applies them
                    // to the first page; with no title page, the first report decides the
                    // orientation.
                    setFristPageMargin(document);

                    // this is added for show Report Name on Page Header if Title Page is skipped

                    if (this.lstStage.Count > 0)
                    {
                        if (this.lstStage[0].ReportTypes.Count > 0)
                        {
                            // With no title page, the header shows the first report's name; an
                            // empty stage or report list leaves the name unchanged.
                            objHeaderFooter.ReportName = this.lstStage[0].ReportTypes[0].ReportName;
                        }
                    }

                    objHeaderFooter.SetHeader(document);
                    objHeaderFooter.SetFooter(document);

                    document.Open();
                }
                else
                {
                    // With a title page, the document opens at its default size and the title
                    // report renders first.
                    document.Open();

                    objHeaderFooter.SetHeader(document);
                    objHeaderFooter.SetFooter(document);


                    TitleReport objTitle = TitleReport.GetInstance(ReportConstants.ReportFormat.PDF);
                    objTitle.BatchInfo = this.BatchInfo;
                    objTitle.DeviceInfo = this.DeviceInfo;
                    objTitle.ReportFormat = objReportFormat;
                    objTitle.ReportInputs = objReportInputs;

                    objTitle.TempAlarmInfo = this.TempAlarmConfig;
                    objTitle.RHAlarmInfo = this.RHAlarmConfig;
                    objTitle.lstBatchData1 = this.lstBatchData1;
                    objTitle.lstTaggedData1 = this.lstTaggedData1;
                    objTitle.dtFilterMinDateTime = this.dtFilterMinDateTime;
                    objTitle.dtFilterMaxDateTime = this.dtFilterMaxDateTime;

                    objTitle.Generate(document);
                }
                // For report info on every page, the flag is turned on before any report section
                // is written; combined reports never turn it on.
                if (!objReportInputs.IsCombineReport && objHeaderFooter.IsFixedPageFooterWithReportInfo && objHeaderFooter.ReportInfoOnPage == ReportConstants.ReportInfoOn.AllPage)
                    helper.IsReportInfoOn = true;

                foreach (Stage objStage in lstStage)
                {
                    // In combined mode, graphs are moved to the end of each stage's list, and the
                    // header is not reset for each section below.
                    if (objReportInputs.IsCombineReport)
                        objStage.ReportTypes = UpdateStageReportTypes(objStage.ReportTypes);

                    foreach (ReportTypes objReportType in objStage.ReportTypes)
                    {
                        // The index key is the report name, with " - " and the stage note added
                        // unless the note is Default; for example, Alarm Report in stage Cold
                        // gives Alarm Report - Cold, pointing one page past the current one. A
                        // repeated key makes Add throw, which ends generation in the catch below.
                        objHeaderFooter.StageNote = objStage.Note;
                        objHeaderFooter.ReportName = objReportType.ReportName;
                        if (!objReportInputs.IsCombineReport)
                            objHeaderFooter.SetHeader(document);

                        //Adding Sub-Indexing Values here
                        if (objStage.Note == "Default")
                            dicIndexList.Add(objReportType.ReportName, writer.PageNumber + 1);
                        else
                            dicIndexList.Add(objReportType.ReportName + " - " + objStage.Note, writer.PageNumber + 1);

                        // The page count is saved so a section that adds no page can be detected
                        // afterwards.
                        int iPerviousPageNumber = writer.PageNumber;

                        // Audit-trail sections get only the audit-trail table; every other section
                        // gets the shared settings plus this stage's tables.
                        if (objReportInputs.IsAuditTrailDLLReport)
                            objReportType.AudittrailDataTable = this.AudittrailDataTable;
                        else
                        {
                            objReportType.BatchInfo = this.BatchInfo;
                            objReportType.DeviceInfo = this.DeviceInfo;
                            objReportType.lstEnabledDevices = this.lstEnabledDevice;
                            objReportType.strRHUnitType = strRHUnitType;
                            objReportType.strTempUnitType = strTempUnitType;
                            objReportType.TempAlarmInfo = this.TempAlarmConfig;
                            objReportType.RHAlarmInfo = this.RHAlarmConfig;
                            objReportType.dtFilterMinDateTime = this.dtFilterMinDateTime;
                            objReportType.dtFilterMaxDateTime = this.dtFilterMaxDateTime;


                            objReportType.BatchDataTable = objStage.BatchDataTable;
                            objReportType.AlarmDataTable = objStage.AlarmDataTable;
                            objReportType.BatchAlarmDataTable = objStage.BatchAlarmDataTable;
                            objReportType.ChannelDataTable = objStage.ChannelDataTable;
                            objReportType.AcknowledgeAlarmDataTable = objStage.AcknowledgeAlarmDataTable;
                            objReportType.FilteredBatchDataTable = this.FilteredBatchDataTable;
                            objReportType.MKTDataTable = this.MKTDataTable;
                            objReportType.CustomDataTable = this.CustomDataTable;
                            objReportType.MarkerDataTable = this.MarkerDataTable;
                            objReportType.EventDataTable = this.EventDataTable;
                            objReportType.AudittrailDataTable = this.AudittrailDataTable;
                            objReportType.AnnotationDataTable = this.AnnotationDataTable;
                            objReportType.QualityBatchDataTable = this.QualityBatchDataTable;
                        }
                        objReportType.ReportFormat = objReportFormat;
                        objReportType.ReportInputs = objReportInputs;
                        objReportType.Generate(document);

                        int iCurrentPageNumber = writer.PageNumber;

                        // If the writer's page number did not move, the section produced no new
                        // page and its index entry is dropped: 4 before and 4 after removes the
                        // entry.
                        if (iPerviousPageNumber == iCurrentPageNumber)
                        {
                            if (objStage.Note == "Default")
                                dicIndexList.Remove(objReportType.ReportName);
                            else
                                dicIndexList.Remove(objReportType.ReportName + " - " + objStage.Note);
                        }
                    }
                }

                // The conclusion gets its own header name and is written last.
                objHeaderFooter.ReportName = "Observation Conclusion";
                if (!objReportInputs.IsCombineReport)
                    objHeaderFooter.SetHeader(document);

                objObservationConclustion.ReportInputs = this.objReportInputs;
                objObservationConclustion.Generate(document);

                // For report info on the last page only, the flag is turned on after all content
                // has been written.
                if (!objReportInputs.IsCombineReport && objHeaderFooter.IsFixedPageFooterWithReportInfo && objHeaderFooter.ReportInfoOnPage == ReportConstants.ReportInfoOn.LastPage)
                    helper.IsReportInfoOn = true;
            }
            catch (Exception exp)
            {
                // Errors are shown in a dialog only for interactive runs, but they are always
                // logged; the document is still closed, and whatever was written is returned.
                if (!objReportInputs.IsAutoGenerated)
                    MessageBox.Show("Error during generate report.\r\n" + exp.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReportLogger.Write("PDFReport @ GenerateReport() Exception : " + exp.ToString());
            }
            finally
            {
                // Closing finishes the PDF in msReport; because CloseStream is false, the stream
                // itself stays usable.
                document.Close();
            }
            byte[] bytes = null;

            // Combined or index-skipped output is the report alone; otherwise a separate index PDF
            // is built and placed before the report pages.
            if (objReportInputs.IsCombineReport || objReportInputs.IsIndexSkip)
            {
                bytes = msReport.ToArray();
            }
            else
            {
                MemoryStream msIndex = generateIndexPage(dicIndexList);
                MemoryStream msCombine = combinePdfFiles(msIndex, msReport);
                // A failed merge gives null bytes rather than the unindexed report.
                bytes = msCombine != null ? msCombine.ToArray() : null;
            }

            if (bytes == null)
                ReportLogger.Write("PDFReport @ GenerateReport() ------------------------ Return Null");
            else
                ReportLogger.Write("PDFReport @ GenerateReport() ------------------------ Return " + bytes.Length.ToString() + " bytes");
            return bytes;
        }

        /// <summary>
        /// Writes an audit-trail PDF: a title page, then each stage's report sections with only the
        /// audit-trail table, using the same page-tracking index as GenerateReport. It throws when
        /// no audit-trail table is set; errors during writing are swallowed, and the partial
        /// document is still returned.
        /// </summary>
        private byte[] GenerateAuditTrailReport()
        {
            if (this.AudittrailDataTable == null)
                throw new Exception("AuditTrail DataTable is null.");

            lstStage = SetStages();
            Dictionary<string, int> dicIndexList = new Dictionary<string, int>();
            MemoryStream msReport = new MemoryStream();
            Document document = new Document();
            PdfWriter writer = PdfWriter.GetInstance(document, msReport);
            writer.SetLinearPageMode();
            writer.CloseStream = false;
            ReportUtilityEventHelper helper = new ReportUtilityEventHelper();
            writer.PageEvent = helper;


            // Here the document opens before the footer and header are set, and no first-page
            // sizing is done.
            document.Open();

            try
            {
                objHeaderFooter.BatchDataTable = this.BatchDataTable;
                objHeaderFooter.BatchInfo = this.BatchInfo;
                objHeaderFooter.GetDeviceInfo = this.DeviceInfo;
                objHeaderFooter.AuditTrailInfo = this.AuditTrailInfo;
                objHeaderFooter.ReportInputs = this.objReportInputs;
                objHeaderFooter.SetFooter(document);
                objHeaderFooter.SetHeader(document);

                TitleReport objTitle = TitleReport.GetInstance(ReportConstants.ReportFormat.PDF);
                objTitle.BatchInfo = this.BatchInfo;
                objTitle.DeviceInfo = this.DeviceInfo;
                objTitle.AuditTrailInfo = this.AuditTrailInfo;
                objTitle.ReportFormat = objReportFormat;
                objTitle.ReportInputs = objReportInputs;
                objTitle.Generate(document);

                foreach (Stage objStage in lstStage)
                {
                    foreach (ReportTypes objReportType in objStage.ReportTypes)
                    {
                        objHeaderFooter.StageNote = objStage.Note;
                        objHeaderFooter.ReportName = objReportType.ReportName;
                        objHeaderFooter.SetHeader(document);

                        //Adding Sub-Indexing Values here
                        string strIndexKey = objStage.Note == "Default" ? objReportType.ReportName : objReportType.ReportName + " - " + objStage.Note;
                        dicIndexList.Add(strIndexKey, writer.PageNumber + 1);
                        int iPerviousPageNumber = writer.PageNumber;

                        // Only the audit-trail table is passed; the report type's other tables are
                        // left as they are.
                        objReportType.AudittrailDataTable = this.AudittrailDataTable;

                        objReportType.ReportFormat = objReportFormat;
                        objReportType.ReportInputs = objReportInputs;
                        objReportType.Generate(document);

                        int iCurrentPageNumber = writer.PageNumber;

                        // Sections that add no page are removed from the index, as in
                        // GenerateReport.
                        if (iPerviousPageNumber == iCurrentPageNumber)
                            dicIndexList.Remove(strIndexKey);
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                document.Close();
            }

            // The index and merge are built first; the flags below then decide whether the merged
            // or the plain report is returned.
            MemoryStream msIndex = generateIndexPage(dicIndexList);
            MemoryStream msCombine = combinePdfFiles(msIndex, msReport);
            byte[] bytes = null;

            if (objReportInputs.IsCombineReport || objReportInputs.IsIndexSkip)
                bytes = msReport.ToArray();
            else
                bytes = msCombine.ToArray();
            return bytes;
        }

        /// <summary>
        /// Creates one Stage per StageInfo with its times, interval, note and report types; for
        /// audit-trail reports the stage tables stay unset, otherwise each stage points at the same
        /// report-wide tables.
        /// </summary>
        private List<Stage> SetStages()
        {
            lstStage = new List<Stage>();

            foreach (StageInfo objStageInfo in lstStageInfo)
            {
                Stage objStage = new Stage();
                objStage.StartTime = objStageInfo.StartTime;
                objStage.EndTime = objStageInfo.EndTime;
                objStage.Interval = objStageInfo.Interval;
                objStage.Note = objStageInfo.Note;
                if (!objReportInputs.IsAuditTrailDLLReport)
                {
                    objStage.BatchDataTable = this.BatchDataTable;
                    objStage.AlarmDataTable = this.AlarmDataTable;
                    objStage.BatchAlarmDataTable = this.BatchAlarmDataTable;
                    objStage.ChannelDataTable = this.ChannelDataTable;
                    objStage.AcknowledgeAlarmDataTable = this.AcknowledgeAlarmDataTable;
                }
                objStage.ReportTypes = objStageInfo.ReportTypes;
                lstStage.Add(objStage);
            }
            return lstStage;
        }

        #region Add An Index Page

        /// <summary>
        /// Builds a standalone A4 PDF listing each index entry with a running number, its title and
        /// its page number; any error is ignored, and the stream is returned as written so far.
        /// </summary>
        private MemoryStream generateIndexPage(Dictionary<string, int> dicIndexList)
        {
            
            MemoryStream msIndex = new MemoryStream();
            try
            {
                Document document = new Document(PageSize.A4);
                PdfWriter writer = PdfWriter.GetInstance(document, msIndex);
                writer.SetLinearPageMode();
                writer.CloseStream = false;

                //Set Margin
                float PageWidth = document.PageSize.Width;
                float PageHeight = document.PageSize.Height;
                // Each margin is the page width or height times a fraction from
                // TITLE_PAGE_MARGINS.
                document.SetMargins(
                    PageWidth * ReportConstants.TITLE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    PageWidth * ReportConstants.TITLE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    PageHeight * ReportConstants.TITLE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    PageHeight * ReportConstants.TITLE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                
                

                document.Open();

                // A chapter with number depth 0 shows no number, and the three blank paragraphs
                // push the table down from the top margin.
                Chapter indexChapter = new Chapter("", 1);
                indexChapter.NumberDepth = 0;
               
                Section indexSection = indexChapter.AddSection("", 0);

                Paragraph space = new Paragraph("      ");
                indexSection.Add(space);
                indexSection.Add(space);
                indexSection.Add(space);

                // Two extra rows hold the Index title and the column headings.
                int totalItems = dicIndexList.Count + 2;
                int iCloumns = 3;

                Table indexTable = new Table(iCloumns, totalItems);
                indexTable.Padding = 3;
                indexTable.TableFitsPage = true;
                indexTable.Width = 90f;
                indexTable.SetAlignment("CENTER");

                //Setting the Cell Width For Each Column
                int width1 = (int)indexTable.Width * 15 / 100, width2 = (int)indexTable.Width - (width1 * 2);
                // With width 90, the outer columns get 90 * 15 / 100 = 13 in integer arithmetic
                // and the middle one 90 - 26 = 64, so the contents column takes most of the table.
                int[] widths = new int[3] { width1, width2, width1 };
                indexTable.SetWidths(widths);

                //Table Header                
                Cell cell = new Cell(new Phrase("Index", ReportConstants.INDEX_HEADER_FONT));
                // The title cell spans all three columns; alignment 1 centres it.
                cell.Colspan = 3;
                cell.HorizontalAlignment = 1;
                indexTable.AddCell(cell);

                //Table SubHeader
                objReportFormat.createCell(indexTable, "Sr.No.", true, ReportConstants.INDEX_TABLE_HEADER_FONT, BaseColor.LightGray, 1, 1, 1, 10);
                objReportFormat.createCell(indexTable, "Contents", true, ReportConstants.INDEX_TABLE_HEADER_FONT, BaseColor.LightGray, 1, 1, 1, 10);
                objReportFormat.createCell(indexTable, "Page No.", true, ReportConstants.INDEX_TABLE_HEADER_FONT, BaseColor.LightGray, 1, 1, 1, 10);

                //Tables
                int iIndex = 1;
                foreach (KeyValuePair<string, int> dictemp in dicIndexList)
                {

                    string reportname = dictemp.Key;
                    int pageno = dictemp.Value;

                    // Each entry fills one row: a serial number starting at 1, the title, and the
                    // recorded page number.
                    objReportFormat.createCell(indexTable, (iIndex++).ToString() + "", false, ReportConstants.INDEX_TABLE_FONT, null, 1, 1, 1, 10);
                    objReportFormat.createCell(indexTable, reportname, false, ReportConstants.INDEX_TABLE_FONT, null, 1, 0, 1, 10);
                    objReportFormat.createCell(indexTable, pageno.ToString() + "", false, ReportConstants.INDEX_TABLE_FONT, null, 1, 1, 1, 10);
                }

                indexSection.Add(indexTable);
                document.Add(indexChapter);
                // Closing writes the index; because CloseStream is false, msIndex stays readable
                // for the merge.
                document.Close();
            }
            catch (Exception)
            {
                
            }
            return msIndex;
        }

        #endregion

        #region Combimbing Master and Index Stream

        /// <summary>
        /// Merges two PDFs with PdfCopyFields, putting the pages of the first argument before those
        /// of the second; GenerateReport passes the index first. Each input is rewound to position
        /// 0 because the writer left it at its end, and it is disposed once added. Returns null if
        /// reading or merging fails.
        /// </summary>
        private MemoryStream combinePdfFiles(MemoryStream msReport, MemoryStream msIndex)
        {

            MemoryStream[] arrMemoryStream  = { msReport, msIndex };
            
            try
            {

                //Reset Memory Stream Position
                using (MemoryStream outputMemoryStream = new MemoryStream())
                {
                    PdfCopyFields copyFields = new PdfCopyFields(outputMemoryStream);
                    foreach (MemoryStream memoryStream in arrMemoryStream)
                    {
                        memoryStream.Position = 0;
                        copyFields.AddDocument(new PdfReader(memoryStream));
                        memoryStream.Dispose();
                    }
                    // Closing the copier finishes the merged PDF in outputMemoryStream before it
                    // is returned.
                    copyFields.Close();

                    return outputMemoryStream;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion


        /// <summary>
        /// Returns a new list with the same report types in their original relative order, but with
        /// every DATA_GRAPH moved after all other types: Alarm, Graph, MKT becomes Alarm, MKT,
        /// Graph.
        /// </summary>
        private List<ReportTypes> UpdateStageReportTypes(List<ReportTypes> lstReportType)
        {
            List<ReportTypes> lstCombineReportTypes = new List<ReportTypes>();

            List<ReportTypes> lstALLGraphs = new List<ReportTypes>();
            
            //Combining all reports types
            foreach (ReportTypes tempReportType in lstReportType)
            {
                if (tempReportType.ReportType == ReportConstants.ReportType.DATA_GRAPH)
                    lstALLGraphs.Add(tempReportType);
                else
                    lstCombineReportTypes.Add(tempReportType);
            }

            lstCombineReportTypes.AddRange(lstALLGraphs);
            
            return lstCombineReportTypes;
        }

        /// <summary>
        /// Chooses the first page's size and margins from the first stage's first report type when
        /// no title page is printed; with no stages or no report types, it leaves the document's
        /// default layout.
        /// </summary>
        private void setFristPageMargin(Document document)
        {
            if (this.lstStage.Count > 0)
            {
                if (this.lstStage[0].ReportTypes.Count > 0)
                {
                    ReportConstants.ReportType reporttype = this.lstStage[0].ReportTypes[0].ReportType;

                    // These tabular types start on portrait A4.
                    if (reporttype == ReportConstants.ReportType.ALARM_REPORT ||
                        reporttype == ReportConstants.ReportType.MKT_REPORT ||
                        reporttype == ReportConstants.ReportType.AVERAGE_REPORT ||
                        reporttype == ReportConstants.ReportType.AUDITTRAIL_REPORT ||
                        reporttype == ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT ||
                        reporttype == ReportConstants.ReportType.EVENT_REPORT ||
                        reporttype == ReportConstants.ReportType.CUSTOM_REPORT ||
                        reporttype == ReportConstants.ReportType.OBSERVATION_CONCLUSION)
                    {
                        //Portrait Page
                        document.SetPageSize(PageSize.A4);
                        document.SetMargins(
                       document.PageSize.Width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                       document.PageSize.Width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                       document.PageSize.Height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                       document.PageSize.Height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                    }
                    else if (reporttype == ReportConstants.ReportType.DATA_GRAPH)
                    {
                        //Landscape Page
                        document.SetPageSize(PageSize.A4.Rotate());
                        document.SetMargins(
                        document.PageSize.Width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                        document.PageSize.Width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                        document.PageSize.Height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                        document.PageSize.Height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

                    }
                    else
                    {
                        // For other types, the stage's batch table is first copied onto the report
                        // type so its column count can be checked.
                        this.lstStage[0].ReportTypes[0].BatchDataTable = this.lstStage[0].BatchDataTable;

                        // Landscape is used when the batch table, with one column left out of the
                        // count, has more than MAXIMUM_CHANNELS_FOR_PORTRAIT columns; otherwise
                        // the page is portrait.
                        if (this.BatchDataTable != null && 
                            (this.lstStage[0].ReportTypes[0].BatchDataTable.Columns.Count - 1) > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                        {
                            //Landscape Page
                            document.SetPageSize(PageSize.A4.Rotate());
                            document.SetMargins(
                            document.PageSize.Width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                            document.PageSize.Width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                            document.PageSize.Height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                            document.PageSize.Height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                        }
                        else
                        {
                            //Portrait Page
                            document.SetPageSize(PageSize.A4);
                            document.SetMargins(
                         document.PageSize.Width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                         document.PageSize.Width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                         document.PageSize.Height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                         document.PageSize.Height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                        }
                    }
                }
            }

        }
    }
}
