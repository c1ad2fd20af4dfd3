/*
 * Renders batch records as a PDF table, one row per record: quality and batch columns, the time,
 * then one value column per channel, with a grey date row whenever the date changes. SetMargins
 * picks landscape or portrait A4 from the channel count, sets the per-page row budget, and either
 * adds a centred title (combined report) or opens a new page. Generate calls it first, builds
 * headers from the channel name, tag and unit rows, and marks values outside the alarm limits with
 * the alarm font. In a standalone fixed-header report the table is added and emptied each time the
 * budget runs out; otherwise it is added once.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace LMView.Class
{
    internal class SummaryReport_PDF_Format_1_3 : SummaryReport
    {
        /// <summary>
        /// SetMargins overwrites this with 43 (landscape) or 73 (portrait) before Generate first
        /// reads it, and again on every page change.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        /// <summary>
        /// Must run before any content for a page is added: iText applies SetPageSize and
        /// SetMargins to the next page it opens, which is why the non-combined branch calls NewPage
        /// after setting them.
        /// </summary>
        private void SetMargins(Document document)
        {
            var width = document.PageSize.Width;
            var height = document.PageSize.Height;

            // Column 0 holds the timestamp, so the channel count is Columns.Count - 1; for
            // example, 12 columns means 11 channels, compared against the portrait limit.
            if (BatchDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 73;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // In a combined report no new page is opened here; the report name is written as a
            // centred title between blank lines.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));

                Paragraph pg = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                pg.SetAlignment("CENTER");
                document.Add(pg);

                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        /// <summary>
        /// Generate the report to Pdf Writter stream.
        /// </summary>
        /// <param name='document'>
        /// Document.
        /// </param>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                Chapter dataChapter = new Chapter("", 1);
                dataChapter.NumberDepth = 0;

                Section dataSection = dataChapter.AddSection("", 0);

                int intNumberRows = BatchDataTable.Rows.Count;
                int intNumberColumns = BatchDataTable.Columns.Count;

                // Three leading columns (quality, batch no, time) plus one per channel: a
                // BatchDataTable of 5 columns (timestamp + 4 channels) gives 3 + 4 = 7 table
                // columns.
                PdfPTable table = new PdfPTable(intNumberColumns + 2);
                table.WidthPercentage = 98f;
                table.HorizontalAlignment = Element.ALIGN_CENTER;
                table.SpacingBefore = 3f;
                // The first row is marked as a header, so iText repeats it whenever the table
                // breaks across pages.
                table.HeaderRows = 1;

                string[] headerDescription = new string[intNumberColumns + 2];
                headerDescription[0] = "Quality";
                headerDescription[1] = "Batch No";
                headerDescription[2] = "Time";

                // Channel column N of BatchDataTable maps to column N - 1 of ChannelDataTable;
                // each header cell stacks name, tag and unit on three lines.
                for (int intChannelNo = 1; intChannelNo < intNumberColumns; intChannelNo++)
                {
                    headerDescription[intChannelNo + 2] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][intChannelNo - 1].ToString() + " \n "
                                                        + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][intChannelNo - 1].ToString() + " \n "
                                                        + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][intChannelNo - 1].ToString();
                }

                this.ReportFormat.createTableHeaders(table, headerDescription);

                DateTime dtNextDay = new DateTime();
                // Null until the first record, so the first record always gets a date row.
                DateTime? prevDay = null;

                // Rows still allowed on this page, lowered by the date rows; reset to
                // maxRecordPerPage after every flush.
                int DataPerPage = maxRecordPerPage;
                int dataRowCount = 0;

                for (int recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                {
                    dataRowCount++;

                    // Each timestamp must match DATE_TIME_FORMAT exactly. A mismatch throws, and
                    // the catch passes it on to the caller.
                    dtNextDay = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                    string strData = null;

                    // A grey date row is inserted whenever the date differs from the previous
                    // row. Each one costs two rows of the page budget.
                    if (dtNextDay.Date != prevDay)
                    {
                        strData = dtNextDay.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);

                        Chunk dateChunk = new Chunk(strData, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase dayPhrase = new Phrase(dateChunk);
                        PdfPCell dayCell = new PdfPCell(dayPhrase);
                        dayCell.BackgroundColor = BaseColor.LightGray;
                        dayCell.Border = Rectangle.NO_BORDER;
                        dayCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        dayCell.Colspan = intNumberColumns + 2;
                        table.AddCell(dayCell);

                        prevDay = dtNextDay.Date;
                        DataPerPage = DataPerPage - 2;
                    }

                    strData = dtNextDay.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    // Every fifth record (recNo 4, 9, 14...) gets the block background; recNo
                    // counts across the whole batch, so the banding does not restart on a new
                    // page.
                    BaseColor BACKGROUND_COLOR = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                    if (QualityBatchDataTable != null)
                    {
                        // Quality and batch number come from the first QualityBatchDataTable row
                        // whose column 0 text equals this record's timestamp text exactly; no
                        // match or no table gives two blank cells.
                        var RowSelected = QualityBatchDataTable.Rows.Cast<DataRow>().Where(row => row[0].ToString() == BatchDataTable.Rows[recNo][0].ToString()).ToList();
                        if (RowSelected.Count > 0)
                        {
                            this.ReportFormat.createCell(table, RowSelected[0][1].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, BACKGROUND_COLOR, 0, 1, 5, 8);
                            this.ReportFormat.createCell(table, RowSelected[0][2].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, BACKGROUND_COLOR, 0, 1, 5, 8);
                        }
                        else
                        {
                            this.ReportFormat.createCell(table, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, BACKGROUND_COLOR, 0, 1, 5, 8);
                            this.ReportFormat.createCell(table, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, BACKGROUND_COLOR, 0, 1, 5, 8);
                        }
                    }
                    else
                    {
                        this.ReportFormat.createCell(table, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, BACKGROUND_COLOR, 0, 1, 5, 8);
                        this.ReportFormat.createCell(table, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, BACKGROUND_COLOR, 0, 1, 5, 8);
                    }

                    this.ReportFormat.createCell(table, strData, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, BACKGROUND_COLOR, 0, 1, 5, 8);

                    // double.Parse uses the current culture, so stored values must use its decimal
                    // separator or this throws.
                    for (int intIndex = 1; intIndex < intNumberColumns; intIndex++)
                    {
                        double dblCellValue = double.Parse(BatchDataTable.Rows[recNo][intIndex].ToString());
                        iTextSharp.text.Font font = ReportConstants.DATA_TABLE_TEXT_FONT;

                        // Alarm rows 0 and 1 may hold the limits in either order; the smaller acts
                        // as the low limit. With 8 and 2 in either order, 1 or 9 is alarmed while
                        // 2, 5 and 8 are not.
                        if (double.Parse(this.AlarmDataTable.Rows[1][intIndex - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][intIndex - 1].ToString()))
                        {
                            if (dblCellValue > double.Parse(this.AlarmDataTable.Rows[0][intIndex - 1].ToString()) ||
                                dblCellValue < double.Parse(this.AlarmDataTable.Rows[1][intIndex - 1].ToString()))
                            {
                                font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            if (dblCellValue < double.Parse(this.AlarmDataTable.Rows[0][intIndex - 1].ToString()) ||
                                dblCellValue > double.Parse(this.AlarmDataTable.Rows[1][intIndex - 1].ToString()))
                            {
                                font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }

                        // The value is formatted through the composite format string from
                        // GetPrecision.
                        string strOutputPort = string.Format(this.ReportInputs.GetPrecision, dblCellValue);

                        BACKGROUND_COLOR = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                        this.ReportFormat.createCell(table, strOutputPort, false, font, BACKGROUND_COLOR, 0, 1, 5, 8);
                    }

                    if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                    {
                        // A page is flushed when the records since the last flush reach the
                        // remaining budget, or at the last record. Portrait with one date row: 73
                        // - 2 = 71 records.
                        if (dataRowCount >= DataPerPage || BatchDataTable.Rows.Count == recNo + 1)
                        {
                            document.Add(table);
                            // Only body rows are removed; the header row stays, so the next chunk
                            // starts with it.
                            table.DeleteBodyRows();
                            // SetMargins opens the next page; it is skipped after the last record,
                            // so no trailing page is started.
                            if (BatchDataTable.Rows.Count != recNo + 1)
                                SetMargins(document);

                            DataPerPage = maxRecordPerPage;
                            dataRowCount = 0;
                        }
                    }
                }

                // Combined or non-fixed-header reports add the whole table once; iText splits it
                // across pages and repeats the header row.
                if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader)
                    document.Add(table);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Only the Document overload produces this format; this form always throws
        /// NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
