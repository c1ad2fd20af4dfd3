/*
 * Builds iTextSharp PDF tables from the batch records in BatchDataTable, one table row per record,
 * for two statistics report formats and one raw-value summary format. Each Generate(Document)
 * first calls its SetMargins, which sets the page margins and either writes a centred report title
 * (combined report) or moves to a fresh page. The table then gets a full-width date heading row
 * whenever the record's calendar day changes, and every fifth record is shaded. The finished table
 * is added to the document either whole or, for fixed-header reports, in page-sized chunks that
 * each start on a new page. SummaryReport.GetInstance is the factory that picks a summary report
 * class from the requested output format.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

using System.Windows.Forms;


using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    //##################################################################################
    internal class StatisticalCalculationsReport_PDF_Format_2 : StatisticalCalculationsReport
    {

        #region Constructors

        #endregion

        #region private functions

        /// <summary>
        /// Scales the fractions in Margins by the page width and height; the page size itself is
        /// not changed, so it keeps whatever the document already has. In a combined report it
        /// writes a blank line, the ReportName title centred, and another blank line before the
        /// table. Otherwise it adds no content and starts no new page. Generate calls it once,
        /// before building the table.
        /// </summary>
        private void SetMargins(Document document)
        {
            //document margins
            float fWidth = document.PageSize.Width;
            float fHeight = document.PageSize.Height;

            //setting margin for page. by default landscape margin is used.
            document.SetMargins(fWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX],
                                            fWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX],
                                            fHeight * Margins[ReportConstants.TOP_MARGIN_INDEX],
                                            fHeight * Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);

            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph title = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");

                document.Add(title);
                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Generates Statistical Calculation Report Format 2
        /// </summary>
        /// <param name="document"></param>
        internal override void Generate(Document document)
        {
            // Builds one unpaged statistics table covering every record; a FormatException from
            // date parsing or any iText error reaches the caller unchanged through the bare
            // rethrow, which keeps the original stack trace.
            try
            {
                SetMargins(document);

                // NumberDepth 0 stops iText from printing a chapter number. The chapter and its
                // section are used only for a non-combined report, where they wrap the table at
                // the end.
                Chapter c = new Chapter("", 1);
                c.NumberDepth = 0;
                Section s = c.AddSection("", 0);

                int batchTableCount = BatchDataTable.Rows.Count;
                // This must equal both the eleven header strings and the eleven cells written per
                // record (time plus ten values); a mismatch shifts later cells into the wrong
                // columns and rows.
                int tabColumnCount = 11;

                //To store header of the Pdf table.
                PdfPTable tab = new PdfPTable(tabColumnCount);
                tab.WidthPercentage = 98;
                tab.HorizontalAlignment = Element.ALIGN_CENTER;
                tab.SpacingBefore = 3;
                tab.HeaderRows = 1;//specifies that the first row is a header

                string[] phraseHeader ={"Time","Minimum","Min Channel","Maximum","Max Channel","Max-Min","Average","Std. Dev.","Max-Avg","Avg-Min","Cycle Time"};
                // createTableHeaders fills the first table row. Because this table is added in one
                // piece, iText repeats that header row at the top of each page the table runs
                // onto.
                this.ReportFormat.createTableHeaders(tab, phraseHeader);

                //adds data row wise
                DateTime batchRecordDate = new DateTime();
                // -1 matches no day number, so the first row always gets a date heading.
                int previousDay = -1;

                // One statistics object serves the whole loop. Its getters are only read after
                // compute has been called for the same row index.
                BatchRecordStatistics batchStatsData = new BatchRecordStatistics(BatchDataTable, ChannelDataTable,SelectedChannels);

                for (int iBatchDataRow = 0; iBatchDataRow < batchTableCount; iBatchDataRow++)
                {

                    // Column 0 must match DATE_TIME_FORMAT exactly under the invariant culture;
                    // otherwise ParseExact throws FormatException and the whole report is
                    // abandoned.
                    batchRecordDate = DateTime.ParseExact(BatchDataTable.Rows[iBatchDataRow][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                    string strStampingDate = null;

                    // A heading row is added whenever the date differs from the previous
                    // record's. The start value -1 guarantees a heading before the first record.
                    if ((int)(batchRecordDate.Ticks / TimeSpan.TicksPerDay) != previousDay)
                    {
                        //cell for showing date
                        strStampingDate = batchRecordDate.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk chunkDate = new Chunk(strStampingDate, ReportConstants.DATA_TABLE_HEADER_FONT);
                        PdfPCell cellDate = new PdfPCell(new Phrase(chunkDate));
                        cellDate.BackgroundColor = BaseColor.LightGray;
                        cellDate.Border = PdfPCell.NO_BORDER;
                        cellDate.HorizontalAlignment = Element.ALIGN_CENTER;
                        cellDate.SetLeading(12, 0); //line separator
                        // Spanning all eleven columns makes the heading fill one complete row, so
                        // the record's own cells start on a fresh row below it.
                        cellDate.Colspan = tabColumnCount;
                        tab.AddCell(cellDate);

                        // Ticks divided by TicksPerDay counts whole days since 0001-01-01. So
                        // records at 23:59 and at 00:01 the next morning get different day
                        // numbers, and the second one receives its own heading even though they
                        // are two minutes apart.
                        previousDay = (int)(batchRecordDate.Ticks / TimeSpan.TicksPerDay);
                    }

                    //cell for showing timestamp
                    strStampingDate = batchRecordDate.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    // The time cell always has a light grey background, whatever the five-row
                    // shading below. It is formatted without a culture argument, so it follows the
                    // current culture.
                    this.ReportFormat.createCell(tab, strStampingDate, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                        BaseColor.LightGray, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    //compute the statistical values
                    batchStatsData.compute(iBatchDataRow);

                    // Shading counts records across the whole table, not per day: indexes 4, 9, 14
                    // (the 5th, 10th and 15th records) get BLOCK_CELL_BACKGROUND. All other rows
                    // pass null for the background.
                    BaseColor cellBackground = ((iBatchDataRow + 1) % 5 == 0) ?
                        ReportConstants.BLOCK_CELL_BACKGROUND : null;

                    string strData = null;

                    // NaN is shown as "--". string.Format with no provider uses the current
                    // culture, so the decimal separator can differ from the invariant-culture
                    // dates.
                    double minVal = batchStatsData.getMinVal();
                    if (!double.IsNaN(minVal))
                        strData = string.Format(ReportInputs.GetPrecision, minVal);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    //Min Channel
                    this.ReportFormat.createCell(tab, batchStatsData.getMinChannelsString(), false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double maxVal = batchStatsData.getMaxVal();
                    if (!double.IsNaN(maxVal))
                        strData = string.Format(ReportInputs.GetPrecision, maxVal);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    //Max channel
                    this.ReportFormat.createCell(tab, batchStatsData.getMaxChannelsString(), false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    // A NaN on either side makes the difference NaN. So a missing minimum also
                    // turns Max-Min and Avg-Min into "--"; for example, max 12.5 with min NaN
                    // gives NaN, not 12.5.
                    double maxMinVal = maxVal - minVal;
                    if (!double.IsNaN(maxMinVal))
                        strData = string.Format(ReportInputs.GetPrecision, maxMinVal);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double averageVal = batchStatsData.getAverage();
                    if (!double.IsNaN(averageVal))
                        strData = string.Format(ReportInputs.GetPrecision, averageVal);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double stdDev = batchStatsData.getStdDev();
                    if (!double.IsNaN(stdDev))
                        strData = string.Format(ReportInputs.GetPrecision, stdDev);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    // Same NaN rule as above: maxVal 20 and averageVal 17.5 give 2.5, while a NaN
                    // average blanks both Max-Avg and Avg-Min.
                    double maxAvgVal = maxVal - averageVal;
                    if (!double.IsNaN(maxAvgVal))
                        strData = string.Format(ReportInputs.GetPrecision, maxAvgVal);
                    else
                        strData = "--";
                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double avgMinVal = averageVal - minVal;
                    if (!double.IsNaN(avgMinVal))
                        strData = string.Format(ReportInputs.GetPrecision, avgMinVal);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    //Cycle Time
                    batchRecordDate = new DateTime(iBatchDataRow * 
                        (batchTableCount < 2 ? 0 : DateTime.ParseExact((BatchDataTable.Rows[1][0]).ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks
                        - DateTime.ParseExact((BatchDataTable.Rows[0][0]).ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks));
                    // Cycle Time is the row index times the gap between the timestamps of rows 0
                    // and 1, stored as DateTime ticks so it prints with the time stamp format. For
                    // example, a 30 s gap on row 4 gives 120 s, which prints as 2 minutes. This
                    // reads rows 0 and 1 for every row when there are at least two records; a
                    // single record gets a cycle time of zero.
                    string reportingInterval = batchRecordDate.ToString(ReportConstants.TIME_STAMP_FORMAT);

                    // The DateTime constructor rejects negative ticks. If row 1's timestamp is
                    // earlier than row 0's, the cycle-time step throws ArgumentOutOfRangeException
                    // from the second record on. Row 0 still passes because its product is zero.
                    this.ReportFormat.createCell(tab, reportingInterval, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                }

                // In a combined report the table goes straight after the title written by
                // SetMargins; otherwise it is placed inside the chapter's section and the chapter
                // is added.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(tab);
                }
                else
                {
                    s.Add(tab);
                    document.Add(c);
                }
            }
            catch (Exception e)
            {
                throw;
            }
            finally
            {

            }

        }

        #endregion


        internal override string Generate()
        {
            throw new System.NotImplementedException();
        }

    }
    //##################################################################################
    internal class StatisticalCalculationsReport_PDF_Format_3 : StatisticalCalculationsReport
    {
        #region Variables

        /// <summary>
        /// This is the number of records allowed on one page before the table is flushed. The
        /// initial value is replaced by SetMargins (45 landscape, 75 portrait) before the loop
        /// reads it, because Generate calls SetMargins first.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        #endregion

        #region Constructors


        #endregion

        #region private functions

        /// <summary>
        /// Chooses the page orientation and margins, and sets maxRecordPerPage to match. Width and
        /// height are read before SetPageSize, so the margins are scaled by the page size in force
        /// when the call starts. Generate calls it at the start and again at every page break in
        /// fixed-header mode.
        /// </summary>
        private void SetMargins(Document document)
        {
            //document margins
            float fWidth = document.PageSize.Width;
            float fHeight = document.PageSize.Height;

            //setting margin for page. by default landscape margin is used.
            //When the number of channels exceeds the portrait maximum the report will be in
            // landscape format
            if (BatchDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 45;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                                fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                                fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                                fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {//otherwise portrait mode is used.
                maxRecordPerPage = 75;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                                fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                                fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                                fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // A combined report gets the centred title block. Otherwise NewPage starts a new page,
            // so every chunk written in fixed-header mode begins on a page of its own.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph title = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");
                document.Add(title);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }


        /// <summary>
        /// Produces the same eleven statistics columns as Format 2. When the report is neither
        /// combined nor fixed-header it adds the table once at the end; with a fixed header it
        /// writes the table in chunks, one page at a time.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                Chapter c = new Chapter("", 1);
                c.NumberDepth = 0;
                Section sec = c.AddSection("", 0);

                int batchTableCount = BatchDataTable.Rows.Count;

                int tabColumnCount = 11;


                //To store header of the Pdf table.
                PdfPTable tab = new PdfPTable(tabColumnCount);
                tab.WidthPercentage = 98;
                tab.HorizontalAlignment = Element.ALIGN_CENTER;
                tab.SpacingBefore = 3;
                tab.HeaderRows = 1;//specifies that the first row is a header

                string[] phraseHeader ={"Time","Minimum","Min Channel","Maximum","Max Channel","Max-Min","Average","Std. Dev.","Max-Avg","Avg-Min","Cycle Time"};
                this.ReportFormat.createTableHeaders(tab, phraseHeader);

                //adds data row wise
                DateTime batchRecordDate = new DateTime();
                // -1 never equals a day number, so the first record opens with a date
                // heading.
                int previousDay = -1;

                //For Max and Min calculation
                BatchRecordStatistics batchStatsData = new BatchRecordStatistics(BatchDataTable, ChannelDataTable, SelectedChannels);

                // iMaxRecordPerPage is the room left on the current page and shrinks with each
                // date heading. iRecordCount counts the records placed on the page. bNewPage
                // forces a date heading on the first record of each page, so every page shows its
                // date.
                int iMaxRecordPerPage = maxRecordPerPage;
                int iRecordCount = 0;
                bool bNewPage = true;

                for (int iBatchDataRow = 0; iBatchDataRow < batchTableCount; iBatchDataRow++)
                {
                    iRecordCount++;
                    batchRecordDate = DateTime.ParseExact(BatchDataTable.Rows[iBatchDataRow][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                    string strStampingDate = null;

                    // A heading is written on a day change or on the first record of a page, even
                    // when the day is the same as the last record on the previous page.
                    if ((int)(batchRecordDate.Ticks / TimeSpan.TicksPerDay) != previousDay || bNewPage)
                    {
                        //cell for showing date
                        strStampingDate = batchRecordDate.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk chunkDate = new Chunk(strStampingDate, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase dayPhrase = new Phrase(chunkDate);
                        PdfPCell cellDate = new PdfPCell(dayPhrase);
                        cellDate.BackgroundColor = BaseColor.LightGray;
                        cellDate.Border = PdfPCell.NO_BORDER;
                        cellDate.HorizontalAlignment = Element.ALIGN_CENTER;
                        cellDate.Colspan = tabColumnCount;
                        tab.AddCell(cellDate);

                        previousDay = (int)(batchRecordDate.Ticks / TimeSpan.TicksPerDay);
                        // Each heading is charged as two records of space. In portrait the budget
                        // of 75 drops to 73 after the page's first heading, and to 71 if the day
                        // also changes mid-page, so that page flushes after 71 records.
                        iMaxRecordPerPage -= 2;
                    }
                    // Cleared after the first record of a page, so later rows only get headings on
                    // a date change.
                    bNewPage = false;

                    //cell for showing timestamp
                    strStampingDate = batchRecordDate.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    this.ReportFormat.createCell(tab, strStampingDate, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                         BaseColor.LightGray, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    //compute the statistical values
                    batchStatsData.compute(iBatchDataRow);

                    // Shading uses the overall row index, so the pattern continues across page
                    // breaks rather than restarting on each page.
                    BaseColor cellBackground = ((iBatchDataRow + 1) % 5 == 0) ?
                        ReportConstants.BLOCK_CELL_BACKGROUND : null;

                    string strData = null;

                    double minVal = batchStatsData.getMinVal();
                    if (!double.IsNaN(minVal))
                        strData = string.Format(ReportInputs.GetPrecision, minVal);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    //Min Channel
                    this.ReportFormat.createCell(tab, batchStatsData.getMinChannelsString(), false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double maxVal = batchStatsData.getMaxVal();
                    if (!double.IsNaN(maxVal))
                        strData = string.Format(ReportInputs.GetPrecision, maxVal);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    //Max Channel
                    this.ReportFormat.createCell(tab, batchStatsData.getMaxChannelsString(), false, ReportConstants.DATA_TABLE_TEXT_FONT,
                      cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    // NaN in either operand yields "--" here, just as in Format 2.
                    double maxMinVal = maxVal - minVal;
                    if (!double.IsNaN(maxMinVal))
                        strData = string.Format(ReportInputs.GetPrecision, maxMinVal);
                    else
                        strData = "--";
                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double averageVal = batchStatsData.getAverage();
                    if (!double.IsNaN(averageVal))
                        strData = string.Format(ReportInputs.GetPrecision, averageVal);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double stdDev = batchStatsData.getStdDev();
                    if (!double.IsNaN(stdDev))
                        strData = string.Format(ReportInputs.GetPrecision, stdDev);
                    else
                        strData = "--";
                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double maxAvgVal = maxVal - averageVal;
                    if (!double.IsNaN(maxAvgVal))
                        strData = string.Format(ReportInputs.GetPrecision, maxAvgVal);
                    else
                        strData = "--";
                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double avgMinVal = averageVal - minVal;
                    if (!double.IsNaN(avgMinVal))
                        strData = string.Format(ReportInputs.GetPrecision, avgMinVal);
                    else
                        strData = "--";

                    this.ReportFormat.createCell(tab, strData, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                       cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    //Cycle Time
                    batchRecordDate = new DateTime(iBatchDataRow * (batchTableCount < 2 ? 0 : DateTime.ParseExact((BatchDataTable.Rows[1][0]).ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks
                        - DateTime.ParseExact((BatchDataTable.Rows[0][0]).ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks));
                    // Cycle Time is the row index times the gap between the timestamps of rows 0
                    // and 1, held as ticks so it formats like a time. For example, a 10 s gap on
                    // row 6 gives 60 s. Rows 0 and 1 are read on every pass when at least two
                    // records exist; a single record gets zero.
                    string reportingInterval = batchRecordDate.ToString(ReportConstants.TIME_STAMP_FORMAT);

                    // The cycle-time cell shares the statistics shading. A row 1 timestamp earlier
                    // than row 0 makes the DateTime constructor throw for every record after the
                    // first.
                    this.ReportFormat.createCell(tab, reportingInterval, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                         cellBackground, PdfPCell.NO_BORDER, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    // Paging by hand applies only to non-combined, fixed-header reports; the other
                    // cases add the table once after the loop.
                    if (!ReportInputs.IsCombineReport && ReportInputs.IsFixedHeader)
                    {

                        // The table is flushed when the page budget is used up or the last record
                        // has been written, so the final partial page is also emitted.
                        if (iRecordCount >= iMaxRecordPerPage || BatchDataTable.Rows.Count == (iBatchDataRow + 1))
                        {
                            // Adding the table writes the current chunk. DeleteBodyRows then
                            // removes the data rows but keeps the header row, so the next chunk
                            // starts with the same column headings.
                            document.Add(tab);
                            tab.DeleteBodyRows();

                            // SetMargins starts the next page and re-applies the page size. It is
                            // skipped after the last record, so nothing follows the final chunk.
                            if (!(BatchDataTable.Rows.Count == (iBatchDataRow + 1)))
                                SetMargins(document);

                            // The budget and count restart for the new page. Setting bNewPage
                            // makes its first record carry a date heading.
                            iMaxRecordPerPage = maxRecordPerPage;
                            iRecordCount = 0;
                            bNewPage = true;
                        }
                    }

                }

                // In fixed-header, non-combined mode every chunk has already been written inside
                // the loop, so the table is not added a second time.
                if (this.ReportInputs.IsCombineReport ||
                    (!this.ReportInputs.IsCombineReport && !this.ReportInputs.IsFixedHeader))
                {
                    document.Add(tab);
                }
            }
            catch (Exception e)
            {
                throw;
            }
            finally
            {

            }
        }

        #endregion

        internal override string Generate()
        {
            throw new System.NotImplementedException();
        }

    }

    //##################################################################################


    //##################################################################################

    /// <summary>
    /// Abstract class to generate report for eDAQ
    /// </summary>
    internal abstract class SummaryReport : ReportTypes
    {

        #region Constructors
        /// <summary>
        /// Four margin fractions of the page size, picked out by the ReportConstants margin index
        /// constants. SummaryReport_PDF_Format_1 takes its margins from ReportConstants and does
        /// not read this array.
        /// </summary>
        float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };
        /// <summary>
        /// The default title; SetMargins prints it above the table in a combined report. The
        /// ReportName setter can replace it.
        /// </summary>
        string strReportName = "Summary Report";

        #endregion

        #region public inherited functions

        /// <summary>
        /// Re-declaring both Generate overloads as abstract forces every concrete summary report to
        /// implement them itself.
        /// </summary>
        internal abstract override void Generate(Document document);
        internal abstract override string Generate();

        #endregion

        #region public static functions

        /// <summary>
        /// Gets the instance of the class based on the report format
        /// </summary>
        /// <param name="reportFormat"></param>
        /// <returns></returns>
        internal static SummaryReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            // Returns null for any format other than PDF, and for PDF unless the template is
            // FORMAT_2, so callers must check for null before use.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                // The template comes from the static ReportConstants.REPORT_TEMPLATES value, not
                // from an argument, so one setting applies to every call.
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                {
                    return new SummaryReport_PDF_Format_2();
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// The getter hands out the array itself, so changing its elements changes this report's
        /// margins; the setter replaces the whole array.
        /// </summary>
        public float[] Margins
        {
            get
            {
                return fPageMargins;
            }
            set
            {
                this.fPageMargins = value;
            }
        }

        public override string ReportName
        {
            get
            {
                return strReportName;
            }
            set
            {
                strReportName = value;
            }
        }

        /// <summary>
        /// Always DATA_REPORT; there is no setter.
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.DATA_REPORT;
            }

        }

        internal List<AlarmConfiguration> TempAlarmInfo { get; set; }
        internal List<AlarmConfiguration> RHAlarmInfo { get; set; }
        internal List<BatchData> lstBatchData1 { get; set; }
        internal List<BatchData> lstTaggedData1 { get; set; }
    }


    //##################################################################################


    //##################################################################################
    internal class SummaryReport_PDF_Format_1 : SummaryReport
    {
        #region Constructors
        /// <summary>
        /// This is the per-page record budget. SetMargins replaces it with 43 (landscape) or 73
        /// (portrait) before Generate's loop reads it.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        #endregion

        #region private functions

        /// <summary>
        /// Column 0 of BatchDataTable holds the time, so Columns.Count - 1 is the number of channel
        /// columns compared against the portrait limit. It otherwise follows the same title or
        /// new-page steps as the statistics format.
        /// </summary>
        private void SetMargins(Document document)
        {
            //document margins
            float fWidth = document.PageSize.Width;
            float fHeight = document.PageSize.Height;

            //setting margin for page. by default landscape margin is used.
            if (BatchDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                                fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                                fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                                fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 73;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                                fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                                fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                                fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph title = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");
                document.Add(title);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        /// <summary>
        /// Writes the raw channel values, one column per BatchDataTable column, and draws any value
        /// outside its channel's alarm band in the alarm font. Paging follows the statistics Format
        /// 3 rules, except that no heading is forced at the top of each page.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {

                //document margins
                SetMargins(document);

                Chapter c = new Chapter("", 1);
                c.NumberDepth = 0;
                Section s = c.AddSection("", 0);

                int batchTableCount = BatchDataTable.Rows.Count;
                // The table width follows BatchDataTable. ChannelDataTable and AlarmDataTable
                // therefore need at least Columns.Count - 1 columns, or the indexing below throws.
                int tabColumnCount = BatchDataTable.Columns.Count;



                //To store header of the Pdf table.
                PdfPTable tab = new PdfPTable(tabColumnCount);
                tab.WidthPercentage = 98;
                tab.HorizontalAlignment = Element.ALIGN_CENTER;
                tab.SpacingBefore = 3;
                tab.HeaderRows = 1;//specifies that the first row is a header

                string[] phraseHeader = new string[tabColumnCount];
                phraseHeader[0] = "Time";
                // Each channel header stacks the name, tag and unit rows of ChannelDataTable on
                // three lines. ChannelDataTable column i-1 describes BatchDataTable column i,
                // because column 0 of the batch table is the time.
                for (int i = 1; i < tabColumnCount; i++)
                {
                    phraseHeader[i] = (ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1]).ToString() + " \n " +
                        (ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1]).ToString() + " \n " +
                        (ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1]).ToString();
                }

                this.ReportFormat.createTableHeaders(tab, phraseHeader);

                //adds data row wise
                DateTime batchRecordDate = new DateTime();
                int previousDay = -1;
                int iMaxRecordPerPage = maxRecordPerPage;
                int iRecordCount = 0;



                for (int iBatchDataRow = 0; iBatchDataRow < batchTableCount; iBatchDataRow++)
                {
                    iRecordCount++;

                    batchRecordDate = DateTime.ParseExact(BatchDataTable.Rows[iBatchDataRow][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                    string strStampingDate = null;

                    // A heading row is added whenever the date changes. The start value -1
                    // makes the first record always get one. No heading is forced after a page
                    // break here.
                    if ((int)(batchRecordDate.Ticks / TimeSpan.TicksPerDay) != previousDay)
                    {
                        //cell for showing date
                        strStampingDate = batchRecordDate.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk chunkDate = new Chunk(strStampingDate, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase dayPhrase = new Phrase(chunkDate);
                        PdfPCell cellDate = new PdfPCell(dayPhrase);
                        cellDate.BackgroundColor = BaseColor.LightGray;
                        cellDate.Border = PdfPCell.NO_BORDER;
                        cellDate.HorizontalAlignment = Element.ALIGN_CENTER;
                        cellDate.Colspan = tabColumnCount;
                        tab.AddCell(cellDate);

                        previousDay = (int)(batchRecordDate.Ticks / TimeSpan.TicksPerDay);
                        // A date heading uses up two records of the page budget, so in portrait a
                        // page with one heading holds 71 records.
                        iMaxRecordPerPage -= 2;
                    }
                    //cell for showing timestamp
                    strStampingDate = batchRecordDate.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    // Unlike the statistics tables, the time cell here follows the five-row
                    // shading instead of always being grey.
                    BaseColor cellBackground = ((iBatchDataRow + 1) % 5 == 0) ?
                        ReportConstants.BLOCK_CELL_BACKGROUND : null;

                    // A fixed leading of 8 is used here in place of REPORT_TABLE_LEADING.
                    this.ReportFormat.createCell(tab, strStampingDate, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                        cellBackground, PdfPCell.NO_BORDER, 1, 5, 8);

                    for (int cnt = 1; cnt < tabColumnCount; cnt++)
                    {
                        // double.Parse uses the current culture. An empty or non-numeric cell
                        // throws FormatException, and the exception leaves Generate through the
                        // rethrow.
                        double data = double.Parse(BatchDataTable.Rows[iBatchDataRow][cnt].ToString());
                        iTextSharp.text.Font font = ReportConstants.DATA_TABLE_TEXT_FONT;

                        // AlarmDataTable rows 0 and 1 give two limits per channel. When row 1 is
                        // lower, row 0 is the upper limit: with row 0 = 30 and row 1 = 10, the
                        // values 35 and 5 are alarms and 20 is not.
                        if (double.Parse(this.AlarmDataTable.Rows[1][cnt - 1].ToString())
                                    < double.Parse(this.AlarmDataTable.Rows[0][cnt - 1].ToString()))
                        {
                            if (data > double.Parse(this.AlarmDataTable.Rows[0][cnt - 1].ToString()) ||
                                data < double.Parse(this.AlarmDataTable.Rows[1][cnt - 1].ToString()))
                            {
                                font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            // When row 0 is lower or the two are equal, row 1 is the upper limit.
                            // For example, with row 0 = 10 and row 1 = 30, the value 31 is an
                            // alarm; if both limits are 20, every value except exactly 20 is drawn
                            // as an alarm.
                            if (data < double.Parse(this.AlarmDataTable.Rows[0][cnt - 1].ToString()) ||
                                    data > double.Parse(this.AlarmDataTable.Rows[1][cnt - 1].ToString()))
                            {
                                font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        string decimalPoints = string.Format(this.ReportInputs.GetPrecision, data);

                        cellBackground = ((iBatchDataRow + 1) % 5 == 0) ?
                            ReportConstants.BLOCK_CELL_BACKGROUND : null;

                        this.ReportFormat.createCell(tab, decimalPoints, false, font,
                             cellBackground, PdfPCell.NO_BORDER, 1, 5, 8);

                    }

                    // Same chunking as Format 3, but with no forced heading at the top of a page.
                    // A page that continues the previous day therefore starts with no date row and
                    // keeps its full budget.
                    if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                    {

                        if (iRecordCount >= iMaxRecordPerPage || BatchDataTable.Rows.Count == (iBatchDataRow + 1))
                        {
                            document.Add(tab);
                            tab.DeleteBodyRows();

                            if (!(BatchDataTable.Rows.Count == (iBatchDataRow + 1)))
                                SetMargins(document);

                            iMaxRecordPerPage = maxRecordPerPage;
                            iRecordCount = 0;
                        }
                    }
                }
                // A fixed-header, non-combined report was fully written in the loop; every other
                // case adds the complete table here once.
                if (this.ReportInputs.IsCombineReport ||
                    (!this.ReportInputs.IsCombineReport && !this.ReportInputs.IsFixedHeader))
                    document.Add(tab);
            }
            catch (Exception e)
            {
                throw;

            }
            finally
            {

            }

        }


        internal override string Generate()
        {
            throw new System.NotImplementedException();
        }

        #endregion

    }

    //##################################################################################

}
