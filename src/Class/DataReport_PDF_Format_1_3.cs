/*
 * Renders the batch data as one PDF table with iTextSharp: a quality column, a batch number
 * column, a time column and one column per channel. SetMargins picks A4 portrait or landscape from
 * the channel count and sets how many records fit on a page, then either writes a centred title
 * (combined report) or starts a new page. Generate calls it first and again before each
 * continuation page. Rows sit under a grey date row whenever the calendar date changes, every
 * fifth record is shaded, and channel values outside their alarm limits use the alarm font.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using DevComponents.DotNetBar;
using iTextSharp.text;
using iTextSharp.text.pdf;


namespace LMView.Class
{
    class DataReport_PDF_Format_1_3 : DataReport
    {
        #region Variables Declaration
        /// <summary>
        /// Records allowed on a page before date rows are subtracted; SetMargins overwrites it with
        /// 43 or 73 before Generate reads it.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        #endregion
        
        #region Private Method

        /// <summary>
        /// Sets orientation, margins and maxRecordPerPage, then prepares the place where the next
        /// part of the table lands. Generate calls it once up front and again after each page flush
        /// except the last, so in a non-combined report each call opens a fresh page.
        /// </summary>
        private void SetMargins(Document document)
        {
            // Width and height are read before SetPageSize, so the margin fractions are scaled by
            // the page size the document had when this call began.
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;
            // Column 0 of BatchDataTable holds the timestamp, so Columns.Count - 1 is the channel
            // count; the page turns landscape only when that count exceeds the portrait maximum.
            if (this.BatchDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;

                document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
                document.SetMargins(
                             width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                             width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                             height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                             height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]
                             );
            }
            else
            {
                maxRecordPerPage = 73;

                document.SetPageSize(iTextSharp.text.PageSize.A4);
                document.SetMargins(
                             width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                             width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                             height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                             height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]
                             );
            }

            // In a combined report a centred title is written here instead of a page break, so the
            // table follows on the current page.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));

                var title = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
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
        #endregion

        #region Protected Method

        /// <summary>
        /// Any exception while building the table is passed on to the caller, so a bad row ends
        /// the report with whatever was already added and the caller learns of it.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                var dataChapter = new Chapter("", 1);
                dataChapter.NumberDepth = 0;
                var dataSection = dataChapter.AddSection("", 0);

                // records are contain in rows
                int recordsCount = this.BatchDataTable.Rows.Count;
                //Columns are contain batch no, alarm and channels
                int columnsCount = this.BatchDataTable.Columns.Count;

                // The three fixed columns (quality, batch number, time) plus columnsCount - 1
                // channel columns give columnsCount + 2; for example 9 data columns mean 8
                // channels and an 11-column table.
                PdfPTable dataTable = new PdfPTable(columnsCount + 2);
                dataTable.WidthPercentage = 98;
                dataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                dataTable.SpacingBefore = 3f;
                // With one header row, iTextSharp repeats that row on every page the table spans,
                // and DeleteBodyRows further down keeps it when a page is flushed.
                dataTable.HeaderRows = 1;

                //Add Headers Row for table
                string[] headers = new string[columnsCount + 2];
                headers[0] = "Quality";
                headers[1] = "Batch No";
                headers[2] = "Time";
                // Channel i is column i of BatchDataTable but column i - 1 of ChannelDataTable,
                // which has no timestamp column; each header stacks name, tag and unit on three
                // lines.
                for (int i = 1; i < columnsCount; i++)
                {
                    headers[i + 2] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() + " \n " +
                                     this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1].ToString() + " \n " +
                                     this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1].ToString();
                }

                ReportFormat.createTableHeaders(dataTable, headers);

                // Starting from DateTime.MinValue makes the first record's date differ, so the
                // table opens with a date row.
                DateTime prevDateTime = DateTime.MinValue;
                // recordsLeftForPage is the page budget, lowered by 2 for each date row, and
                // recordsOnPage counts data records since the last flush. Portrait example: a
                // first record on a new date leaves 71, so that page is flushed after its 71st
                // record.
                int recordsLeftForPage = maxRecordPerPage;
                int recordsOnPage = 0;

                for (int recNo = 0; recNo < this.BatchDataTable.Rows.Count; recNo++)
                {
                    recordsOnPage++;

                    // Column 0 must match DATE_TIME_FORMAT exactly; otherwise ParseExact throws a
                    // FormatException and the report stops.
                    var date = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(),
                                                    ReportConstants.DATE_TIME_FORMAT,
                                                    CultureInfo.InvariantCulture);

                    string dateStr = null;

                    //Date Change report add date stamp row
                    if (date.Date != prevDateTime)
                    {
                        dateStr = date.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);

                        var dateChunk = new Chunk(dateStr, ReportConstants.DATA_TABLE_HEADER_FONT);
                        var datePharason = new Phrase(dateChunk);
                        var dateCell = new PdfPCell(datePharason);
                        dateCell.BackgroundColor = BaseColor.LightGray;
                        dateCell.Border = 0;
                        dateCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        // The date row spans every column of the table.
                        dateCell.Colspan = columnsCount + 2;
                        dataTable.AddCell(dateCell);

                        prevDateTime = date.Date;
                        recordsLeftForPage -= 2; //date stamp contain two rows
                    }

                    //Time Row
                    dateStr = date.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    // Records at recNo 4, 9, 14 and so on get the block background; all other
                    // cells pass null.
                    BaseColor bgColour = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                    if (QualityBatchDataTable != null)
                    {
                        // Quality rows are matched to the record by the string form of column 0.
                        // Only the first match is used: its columns 1 and 2 fill the quality and
                        // batch cells. When there is no match, or no quality table at all, two
                        // blank cells keep the row aligned.
                        var markRows = (from DataRow a in QualityBatchDataTable.Rows where a[0].ToString() == BatchDataTable.Rows[recNo][0].ToString() select a).ToList<DataRow>();
                        if (markRows.Count > 0)
                        {

                            this.ReportFormat.createCell(dataTable, markRows[0][1].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);
                            this.ReportFormat.createCell(dataTable, markRows[0][2].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);
                        }
                        else
                        {
                            this.ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);
                            this.ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);
                        }
                    }
                    else
                    {
                        this.ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);
                        this.ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);
                    }

                    this.ReportFormat.createCell(dataTable, dateStr, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);

                    //Actual Channel data on row
                    for (int channelNo = 1; channelNo < columnsCount; channelNo++)
                    {
                        // double.Parse uses the current culture and throws on a value that is not
                        // numeric.
                        double value = double.Parse(BatchDataTable.Rows[recNo][channelNo].ToString());
                        Font drawFont = ReportConstants.DATA_TABLE_TEXT_FONT;

                        // Check whether value is exceeding the high low alarm settings
                        if (double.Parse(this.AlarmDataTable.Rows[1][channelNo - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][channelNo - 1].ToString()))
                        {
                            if (value > double.Parse(this.AlarmDataTable.Rows[0][channelNo - 1].ToString()) ||
                                value < double.Parse(this.AlarmDataTable.Rows[1][channelNo - 1].ToString()))
                            {
                                drawFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            if (value < double.Parse(this.AlarmDataTable.Rows[0][channelNo - 1].ToString()) ||
                                value > double.Parse(this.AlarmDataTable.Rows[1][channelNo - 1].ToString()))
                            {
                                drawFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }

                        // GetPrecision serves as the composite format string for the value.
                        var val = string.Format(this.ReportInputs.GetPrecision, value);
                        bgColour = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                        this.ReportFormat.createCell(dataTable, val, false, drawFont, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);
                    }

                    // Fixed-header paging applies to non-combined reports only. The table is
                    // written each time the page budget is used up, or when the last record is
                    // reached.
                    if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                    {
                        if (recordsOnPage >= recordsLeftForPage || this.BatchDataTable.Rows.Count == recNo + 1)
                        {
                            //Add records to document for record page
                            document.Add(dataTable);
                            // DeleteBodyRows keeps the header row, so the next page's part of the
                            // table starts with the same header.
                            dataTable.DeleteBodyRows();
                            // No page is started after the final part. prevDateTime is not reset
                            // here, so a continuation page gets a date row only when the date
                            // changes.
                            if (this.BatchDataTable.Rows.Count != (recNo + 1)) SetMargins(document);
                            recordsLeftForPage = maxRecordPerPage;
                            recordsOnPage = 0;
                        }
                    }
                }

                // In the other modes the whole table is added once and iTextSharp splits it across
                // pages. With fixed headers and no records, no table is added, because the flush
                // inside the loop never runs.
                if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader) document.Add(dataTable);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// This format does not produce a string report; the call always throws
        /// NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
