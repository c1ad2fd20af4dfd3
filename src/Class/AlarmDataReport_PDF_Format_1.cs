/*
 * Writes the alarm data as a PDF table: a Time column, then one column per channel headed by its
 * name, tag and unit. Values that fall outside their channel's two alarm limits are shown in the
 * alarm font. SetMargins picks portrait or landscape from the channel count, which also sets how
 * many rows fit on a page. It then either writes the combined-report title or starts a new page.
 * Generate adds a grey date row whenever the day changes and shades every fifth row. With a fixed
 * header outside combined mode, it writes the table in page-sized chunks and calls SetMargins
 * again between them; otherwise it adds the whole table once at the end. The text-only overload
 * throws.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Globalization;
using GraphicsUtility.CLASS;
using GraphicsUtility.UI;
using System.Windows.Forms;

namespace LMView.Class
{
    /// <summary>
    /// Class that generate the Alarm Data Report for the channel(s) having alarm/violation 
    /// present with different format, which can be used to store, or report.
    /// This class store the channel data along with the time stamp.
    /// This class is used to call the functionality to generate the Alarm Data Report for the channel(s) 
    /// where the alarms are present in normal fashion having channel name, unit and tag in the header 
    /// with alarm colour mentioned for the cell and having time stamp values.
    /// The value stored in the cell includes the precision value.
    /// </summary>
    internal class AlarmDataReport_PDF_Format_1 : AlarmDataReport
    {
        /// <summary>
        /// Setting the margin for the document
        /// </summary>
        private void SetMargins(Document document)
        {
            // The dimensions are read before the page size changes, so the margin fractions apply
            // to the page size on entry.
            float fWidth = document.PageSize.Width;
            float fHeight = document.PageSize.Height;

            // Column 0 holds the timestamp, so channels = columns − 1. Above the portrait limit,
            // the page turns to landscape with room for 43 rows; otherwise it stays portrait with
            // 73.
            if ((BatchAlarmDataTable.Columns.Count - 1) > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                // iText applies page size and margin changes from the next page, which is why
                // NewPage follows in the non-combined branch.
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

            // A combined report carries its own centred title. A standalone report instead opens a
            // new page, and the empty paragraph gives that page content.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));

                Paragraph title = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");
                document.Add(title);

                //Report TITLE END

                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        /// <summary>
        /// Overwritten by every SetMargins call, so Generate always sees 43 or 73, never this
        /// initial value.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        /// <summary>
        /// Generating the content of the Alarm data report
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                Chapter dataReport = new Chapter(String.Empty, 1);
                dataReport.NumberDepth = 0;

                Section dataReport1 = dataReport.AddSection(String.Empty, 0);

                int rowCount = BatchAlarmDataTable.Rows.Count;
                int colCount = BatchAlarmDataTable.Columns.Count;

                PdfPTable dataTable = new PdfPTable(colCount);
                dataTable.WidthPercentage = 98;
                dataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                dataTable.SpacingBefore = 3;
                // The header row repeats on each new page, and DeleteBodyRows below keeps it for
                // the next chunk.
                dataTable.HeaderRows = 1;  //1st row is considered as the header, while printing in the next apge

                // Create the header of the table
                String[] strHeader = new String[colCount];
                strHeader[0] = "Time";

                // The ChannelDataTable is laid out transposed: rows at fixed indices hold name,
                // tag and unit, and column j − 1 belongs to table column j.
                for (int j = 1; j < colCount; j++)
                    strHeader[j] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][j - 1].ToString() + " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][j - 1].ToString() + " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][j - 1].ToString();
                this.ReportFormat.createTableHeaders(dataTable, strHeader);

                //Report Generation start

                DateTime dtLast = new DateTime();
                // -1 never matches a day number, so the first row always gets a date heading.
                int dayLast = -1;
                int previousDateRec = 0;
                int itemsPerPage = maxRecordPerPage;

                for (int i = 0; i < BatchAlarmDataTable.Rows.Count; i++)
                {
                    previousDateRec++;
                    // The timestamp must match DATE_TIME_FORMAT exactly, or ParseExact throws and
                    // the exception goes back to the caller.
                    dtLast = DateTime.ParseExact(BatchAlarmDataTable.Rows[i][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                    String strDate = null;

                    // The day number is the whole days since DateTime.MinValue, so a change of
                    // calendar date starts a new full-width grey heading row.
                    if ((int)(dtLast.Ticks / TimeSpan.TicksPerDay) != dayLast)
                    {
                        strDate = (dtLast.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture)); //Insert the background color of the date heading
                        Chunk header = new Chunk(strDate, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase header1 = new Phrase(header);
                        PdfPCell header2 = new PdfPCell(header1);
                        header2.BackgroundColor = BaseColor.LightGray;
                        header2.Border = PdfPCell.NO_BORDER;
                        header2.HorizontalAlignment = Element.ALIGN_CENTER;
                        header2.Colspan = colCount;
                        dataTable.AddCell(header2);
                        dayLast = (int)(dtLast.Ticks / TimeSpan.TicksPerDay);
                        // Each heading takes the room of two data rows. For example, landscape
                        // allows 43; one heading leaves 41, so the chunk is flushed after its 41st
                        // data row.
                        itemsPerPage -= 2;
                    }
                    strDate = (dtLast.ToString(ReportConstants.TIME_STAMP_FORMAT));

                    // The shading counts from the first row of the whole report, not of each page,
                    // so rows 5, 10, 15 and so on are shaded.
                    BaseColor boolColor = ((i + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                    this.ReportFormat.createCell(dataTable, strDate, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, boolColor, 0, 1, Element.ALIGN_MIDDLE, 8f);

                    for (int j = 1; j < colCount; j++)
                    {
                        // Each cell value is parsed as a double; text that is not a number throws.
                        double strvalue = double.Parse(BatchAlarmDataTable.Rows[i][j].ToString());

                        iTextSharp.text.Font font = ReportConstants.DATA_TABLE_TEXT_FONT;

                        // Rows 0 and 1 of AlarmDataTable hold the channel's two limits, in either
                        // order. Either way a value strictly outside the band between them gets
                        // the alarm font. With limits 10 and 50, 60 and 5 are flagged, while 30,
                        // 10 and 50 are not.
                        if (double.Parse(AlarmDataTable.Rows[1][j - 1].ToString()) < 
                            double.Parse(AlarmDataTable.Rows[0][j - 1].ToString()))
                        {
                            if ((strvalue > double.Parse(AlarmDataTable.Rows[0][j - 1].ToString())) ||
                               (strvalue < double.Parse(AlarmDataTable.Rows[1][j - 1].ToString())))
                            {
                                font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            if ((strvalue < double.Parse(AlarmDataTable.Rows[0][j - 1].ToString())) ||
                               (strvalue > double.Parse(AlarmDataTable.Rows[1][j - 1].ToString())))
                            {
                                font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        // GetPrecision is used as the composite format string, so it controls the
                        // number of decimals shown.
                        String strValue = String.Format(ReportInputs.GetPrecision, strvalue);
                        boolColor = ((i + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                        this.ReportFormat.createCell(dataTable, strValue, false, font, boolColor, 0, 1, Element.ALIGN_MIDDLE, 8f);
                    }

                    // Chunked output applies only to standalone, fixed-header reports. A chunk is
                    // flushed when its rows fill the page allowance or when the last row has been
                    // written.
                    if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader && (previousDateRec >= itemsPerPage || BatchAlarmDataTable.Rows.Count == (i+1)))
                    {
                        document.Add(dataTable);
                        // The header row is kept and only data rows are cleared, so the same table
                        // object is reused for the next page.
                        dataTable.DeleteBodyRows();
                        // After the last row no new page is set up. dayLast is not reset, so a
                        // chunk that continues the same day starts without a date heading.
                        if (BatchAlarmDataTable.Rows.Count != (i + 1))
                            SetMargins(document);
                        itemsPerPage = maxRecordPerPage;
                        previousDateRec = 0;
                    }
                }

                // In combined or non-fixed-header mode the whole table is added once here. In
                // fixed-header mode the last chunk was already written in the loop, and with zero
                // rows nothing is added at all.
                if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader)
                    document.Add(dataTable);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This report has no text output; callers must use the Document overload.
        /// </summary>
        internal override String Generate()
        {
            throw new NotSupportedException();
        }
    }
}
