/*
 * Writes batch data into an iText PDF as a table: a Time column followed by one column per
 * channel, each headed by the channel's name, tag and unit. Generate first calls SetMargins to
 * choose the orientation and a per-page row budget, then walks the batch rows. It inserts a grey
 * date band whenever the calendar day changes, shades every fifth row and prints out-of-limit
 * values in the alarm font. A standalone report with a fixed header flushes the table page by page
 * and runs SetMargins again before each following page. Otherwise the whole table is added once at
 * the end.
 */
using System.Globalization;
using System.Windows.Forms;
using GraphicsUtility.CLASS;
using GraphicsUtility.UI;
using iTextSharp.text.pdf;
using ZedGraph;
using System;
using System.Drawing;
using iTextSharp.text;

namespace LMView.Class
{
    class DataReport_PDF_Format_1 : DataReport
    {
        /// <summary>
        /// This is the number of data rows allowed on a page. SetMargins overwrites it with 43 or
        /// 73 before any row is written.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        /// <summary>
        /// Tables with more than MAXIMUM_CHANNELS_FOR_PORTRAIT columns besides Time go landscape
        /// with 43 rows per page, and narrower ones go portrait with 73. Margin sizes come from the
        /// page dimensions on entry, before SetPageSize. Standalone reports open a new page here,
        /// so each call from the paging loop starts a fresh page.
        /// </summary>
        private void SetMargins(Document document)
        {
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;

            if ((BatchDataTable.Columns.Count - 1) > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(
                    width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 73;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(
                    width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }



            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph ReportName1 = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                ReportName1.SetAlignment("CENTER");
                document.Add(ReportName1);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        internal override void Generate(iTextSharp.text.Document document)
        {

            try
            {

                SetMargins(document);

                Chapter test = new Chapter("", 1);
                test.NumberDepth = 0;
                Section sec = test.AddSection("", 0);


                int totRows = BatchDataTable.Rows.Count;
                int totColumns = BatchDataTable.Columns.Count;

                // The table has one column per batch column. HeaderRows 1 makes the header repeat
                // on each page and keeps it when DeleteBodyRows clears the data rows.
                iTextSharp.text.pdf.PdfPTable table = new iTextSharp.text.pdf.PdfPTable(totColumns);
                table.WidthPercentage = 98f;
                table.HorizontalAlignment = 1;
                table.SpacingBefore = 3f;
                table.HeaderRows = 1;
                String[] columschema = new string[totColumns];
                columschema[0] = "Time";


                // Batch column i is described by ChannelDataTable column i-1, because batch column
                // 0 is Time. The name, tag and unit come from fixed rows of that table, joined
                // with line breaks.
                for (int i = 1; i < totColumns; i++)
                {
                    columschema[i] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() + " \n " +
                        this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1].ToString() + " \n " +
                        this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1].ToString();
                }

                this.ReportFormat.createTableHeaders(table, columschema);

                DateTime ts = new DateTime();
                // currentDay counts whole days in ticks, and its start value of -1 forces a date
                // band before the first row. maxRecords is the current page's row budget, and
                // currentPageRecords counts the data rows written to that page.
                int currentDay = -1;
                int maxRecords = maxRecordPerPage;
                int currentPageRecords = 0;

                // Creating Rows 
                for (int dRow = 0; dRow < BatchDataTable.Rows.Count; dRow++)
                {
                    currentPageRecords++;

                    // Time is always the first column. ParseExact is used to prime the DateTime Object
                    ts = DateTime.ParseExact(BatchDataTable.Rows[dRow][0].ToString(),
                        ReportConstants.DATE_TIME_FORMAT,
                        CultureInfo.InvariantCulture);

                    string time;

                    //BlockDateTime
                    if (((int)(ts.Ticks / TimeSpan.TicksPerDay)) != currentDay)
                    {
                        // A new day gets a grey band that spans all columns, and the band costs
                        // two rows of the page budget. The first page always pays this cost, and
                        // later pages pay it only when a day change falls on them. For example, a
                        // portrait first page flushes after 71 data rows instead of 73.
                        time = ts.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk chunk = new Chunk(time, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase phrase = new Phrase(chunk);
                        PdfPCell cell = new PdfPCell(phrase);
                        cell.BackgroundColor = iTextSharp.text.BaseColor.LightGray;
                        cell.Border = 0;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        // The number of columns to span
                        cell.Colspan = totColumns;
                        table.AddCell(cell);

                        currentDay = (int)(ts.Ticks / TimeSpan.TicksPerDay);
                        maxRecords -= 2;
                    }

                    // Formating Time
                    time = ts.ToString(ReportConstants.TIME_STAMP_FORMAT);

                    // Every fifth row (indices 4, 9, 14 and so on) is shaded with
                    // BLOCK_CELL_BACKGROUND, and the value cells below repeat the same test.
                    iTextSharp.text.BaseColor GridBackcolor = (dRow + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                    // Creating PdfPCell for TIme Cell and adding it in table
                    this.ReportFormat.createCell(table, time, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, GridBackcolor, Cell.NO_BORDER, Cell.ALIGN_CENTER, Cell.ALIGN_MIDDLE, 8.0f);

                    // Creating PdfPCell for Channel values cell and adding it in table
                    for (int col = 1; col < totColumns; col++)
                    {
                        // Each channel value must parse as a double; a non-numeric cell throws out
                        // of Generate.
                        double value = double.Parse(BatchDataTable.Rows[dRow][col].ToString());
                        // AlarmDataTable rows 0 and 1 hold two limits per channel, in either
                        // order. When row 1 is smaller, row 0 is the upper limit; otherwise row 0
                        // is the lower limit. For example, row 0 = 80 and row 1 = 20 flags values
                        // above 80 or below 20, and a value equal to a limit is never flagged.
                        iTextSharp.text.Font CellText = ReportConstants.DATA_TABLE_TEXT_FONT;

                        // Highlighting Alarm Text
                        if (double.Parse(this.AlarmDataTable.Rows[1][col - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][col - 1].ToString()))
                        {
                            if (value > double.Parse(this.AlarmDataTable.Rows[0][col - 1].ToString()) || value < double.Parse(this.AlarmDataTable.Rows[1][col - 1].ToString()))
                            {
                                CellText = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            if (value < double.Parse(this.AlarmDataTable.Rows[0][col - 1].ToString()) || value > double.Parse(this.AlarmDataTable.Rows[1][col - 1].ToString()))
                            {
                                CellText = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }

                        // GetPrecision is used as a composite format string, so it needs a {0}
                        // placeholder to show the value.
                        string formated = string.Format(this.ReportInputs.GetPrecision, value);

                        iTextSharp.text.BaseColor ValBackcolor = (dRow + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                        this.ReportFormat.createCell(table, formated, false, CellText, ValBackcolor, Cell.NO_BORDER, Cell.ALIGN_CENTER, Cell.ALIGN_MIDDLE, 8.0f);
                    }

                    // Paging applies only to standalone fixed-header reports. A full page or the
                    // last row flushes the table to the document and clears its body rows, and the
                    // repeated header stays for the next page.
                    if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                    {
                        if (currentPageRecords >= maxRecords || BatchDataTable.Rows.Count == (dRow + 1))
                        {
                            document.Add(table);
                            // Clearing the table & its rows
                            table.DeleteBodyRows();

                            if (!(BatchDataTable.Rows.Count == (dRow + 1))) SetMargins(document);
                            //If this is the last sheet, then there will be no next page. And also setting margins on same page gives error. Infact its a waste of time.
                            maxRecords = maxRecordPerPage;
                            currentPageRecords = 0;
                        }
                    }
                }
                // This test is the exact complement of the paging test, so the table is added here
                // once whenever the loop did not flush it. A standalone fixed-header report with
                // no rows adds no table at all.
                if (this.ReportInputs.IsCombineReport || this.ReportInputs.IsFixedHeader != true)
                    document.Add(table);


            }
            catch (Exception ex)
            {
                throw;
            }


        }

        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
