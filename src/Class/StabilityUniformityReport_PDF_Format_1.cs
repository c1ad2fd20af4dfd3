/*
 * Renders the Stability & Uniformity report into an iTextSharp document. The main table has one
 * row per batch record (time, each channel's value in an alarm font when out of limits, and the
 * record's average across channels) and ends with a row of per-channel averages. A six-column
 * summary follows: stability is the spread (max minus min) of the per-channel averages, and
 * uniformity is the spread of the per-record averages. SetMargins picks portrait or landscape from
 * the channel count and sets maxRecordPerPage, which Generate uses to cut the table into
 * page-sized chunks when the report stands alone with fixed headers. Exceptions are logged and
 * swallowed, so anything already added to the document stays there.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Globalization;
using System.Linq;

namespace LMView.Class
{
    class StabilityUniformityReport_PDF_Format_1 : StabilityUniformityReport
    {
        /// <summary>
        /// Page chunk limit for fixed-header mode. SetMargins overwrites it on every call, so
        /// Generate must call SetMargins before reading it.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        /// <summary>
        /// Chooses the orientation and the chunk limit from the channel count, then either writes a
        /// centred chapter title in combined mode or starts a new page. Width and height are read
        /// before SetPageSize, so the margin fractions are applied to the page size in effect when
        /// the call is made.
        /// </summary>
        private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;

            // The first batch column is the timestamp, so Columns.Count - 1 is the number of
            // channel columns. For example, 12 columns means 11 channels are compared against the
            // portrait limit.
            if ((BatchDataTable.Columns.Count - 1) > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;

                // Change page layout to Landscape for more channels
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 73;

                // Change page layout to Portrait for minimum channels
                document.SetPageSize(PageSize.A4);
                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // In combined mode the report continues on the current page under its own title.
            // Otherwise NewPage starts a fresh page, so the page size and margins set above apply
            // from there.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph chapterTitle = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                chapterTitle.SetAlignment("CENTER");
                document.Add(chapterTitle);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        internal override void Generate(Document document)
        {
            try
            {
                ReportLogger.Write("StabilityUniformityReport_PDF_Format_1 @ Generate() ------------------------ ");

                // Despite the names, minVals collects the per-channel averages from the final row,
                // which give stability. maxVals collects each record's average across channels,
                // which gives uniformity.
                List<double> minVals = new List<double>();
                List<double> maxVals = new List<double>();

                // Must run before breakPageRowCount is set below, because that value is copied
                // from maxRecordPerPage.
                SetMargins(document);

                Chapter chapter = new Chapter(new Paragraph(""), 1);
                chapter.NumberDepth = 0;
                Section section = chapter.AddSection(new Paragraph(""), 0);

                int rows = BatchDataTable.Rows.Count;
                int columns = BatchDataTable.Columns.Count;

                // One column for time, one per channel (columns - 1) and one for the record
                // average, so columns + 1 in total. For example, time plus 4 channels gives 6
                // table columns.
                PdfPTable datatable = new PdfPTable(columns + 1);
                datatable.WidthPercentage = 98f;
                datatable.HorizontalAlignment = 1;
                datatable.SpacingBefore = 3;
                // Marks the first row as a header, which iTextSharp repeats on each page the table
                // spans and keeps when DeleteBodyRows clears the body.
                datatable.HeaderRows = 1;
                
                BatchRecordStatistics batchRecordStatistics = new BatchRecordStatistics(BatchDataTable, ChannelDataTable, SelectedChannels);
                BatchChannelStatistics batchChannelStatistics = new BatchChannelStatistics(BatchDataTable, SelectedChannels);
                // The final Average row writes one cell per entry of cs between its label and the
                // "---" cell. It fills the row exactly only when cs has one entry per channel
                // column.
                ChannelStatistics[] cs = batchChannelStatistics.getFullBatchChannelStatistics();

                /*-------------------------Header Row-------------------------*/

                string[] tableHeader = new string[columns + 1];
                tableHeader[0] = "Time";

                // ChannelDataTable has no time column, so table column Ch reads its name, tag and
                // unit from channel column Ch - 1.
                for (int Ch = 1; Ch < columns; Ch++)
                    tableHeader[Ch] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][Ch - 1] + " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][Ch - 1] + " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][Ch - 1];
                    
                tableHeader[columns] = "Average";

                ReportFormat.createTableHeaders(datatable, tableHeader);

                DateTime timeStamp = new DateTime();
                // Holds a day number (ticks / TicksPerDay). Starting at -1 guarantees that the
                // first record always gets a date banner.
                int day = -1;

                // Row budget for the current chunk, reduced by 2 for each date banner. For
                // example, in landscape (43) with one date change in the chunk, the chunk is
                // flushed after 41 records.
                int breakPageRowCount = maxRecordPerPage;

                // Number of records added to the current chunk. Date banners are not counted here;
                // they are charged to breakPageRowCount instead.
                int numberofrowsperpage = 0;

                /*--------------------------Report Data Rows--------------------------*/

                for (int row = 0; row < BatchDataTable.Rows.Count; row++)
                {
                    numberofrowsperpage++;

                    // A timestamp that does not match DATE_TIME_FORMAT throws here and ends the
                    // whole report through the catch below.
                    timeStamp = DateTime.ParseExact(BatchDataTable.Rows[row][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                    string stringValue = null;
                    BaseColor color;
                    // A date banner row is added whenever the date changes.
                    if ((int)(timeStamp.Ticks / TimeSpan.TicksPerDay) != day)
                    {
                        stringValue = timeStamp.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk chunk = new Chunk(stringValue, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase ph = new Phrase(chunk);
                        PdfPCell newCell = new PdfPCell(ph);
                        newCell.BackgroundColor = BaseColor.LightGray;
                        newCell.Border = 0;//PdfPCell.NO_BORDER; // = 0
                        newCell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                        newCell.Colspan = columns + 1;//In case you need to set colspan
                        datatable.AddCell(newCell);
                        day = (int)(timeStamp.Ticks / TimeSpan.TicksPerDay);
                        breakPageRowCount -= 2; // Added because taking two extra rows column name and average data headers
                    }

                    stringValue = timeStamp.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    // Shades every fifth record (zero-based rows 4, 9, 14, ...) to make long
                    // tables easier to read.
                    color = ((row + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                    ReportFormat.createCell(datatable, stringValue, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, color, 0, 1, 5);

                    // Second Loop till columns
                    for (int Ch = 1; Ch < columns; Ch++)
                    {
                        // double.Parse without a provider uses the current culture, unlike the
                        // invariant-culture timestamp parsing.
                        double val = double.Parse(BatchDataTable.Rows[row][Ch].ToString());

                        Font colFont = ReportConstants.DATA_TABLE_TEXT_FONT;
                        // AlarmDataTable rows 0 and 1 hold the two limits for channel Ch - 1, in
                        // either order. Both branches flag a value outside the interval between
                        // them. For example, limits 50 and 20 flag 55 and 15 but not 30. When the
                        // two limits are equal, any other value is flagged.
                        if (double.Parse(AlarmDataTable.Rows[1][Ch - 1].ToString()) < double.Parse(AlarmDataTable.Rows[0][Ch - 1].ToString()))
                        {
                            if (val > double.Parse(AlarmDataTable.Rows[0][Ch - 1].ToString()) || val < double.Parse(AlarmDataTable.Rows[1][Ch - 1].ToString()))
                            {
                                colFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            if (val < double.Parse(AlarmDataTable.Rows[0][Ch - 1].ToString()) || val > double.Parse(AlarmDataTable.Rows[1][Ch - 1].ToString()))
                            {
                                colFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        // GetPrecision is used as a composite format string, so it sets the
                        // decimals shown for every value in this report.
                        string stringVal = String.Format(ReportInputs.GetPrecision, val);
                        color = ((row + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                        ReportFormat.createCell(datatable, stringVal, false, colFont, color, 0, 1, 5);
                    }

                    // compute(row) must run before getAverage, which returns the result for the
                    // row last computed.
                    batchRecordStatistics.compute(row);

                    double average = batchRecordStatistics.getAverage();
                    // A NaN average is stored too, so it takes part in the Min/Max used for
                    // uniformity.
                    maxVals.Add(average);

                    string averageStringVal;

                    if (!Double.IsNaN(average))
                        averageStringVal = String.Format(ReportInputs.GetPrecision, average);
                    else
                        averageStringVal = "--";

                    // Reuses the shading colour computed for the channel cells, so the average
                    // cell matches its row.
                    ReportFormat.createCell(datatable, averageStringVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    
                    // Only the last record adds the per-channel average row, in every mode.
                    if (BatchDataTable.Rows.Count == row + 1)
                    {
                        // Closing row: the "Average" label, each channel's batch-wide average
                        // (also collected into minVals), and "---" under the record-average
                        // column.
                        ReportFormat.createCell(datatable, "Average", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, ReportConstants.BLOCK_CELL_BACKGROUND, 0, 1, 5);
                        for (int i = 0; i < cs.Length; i++)
                        {
                            minVals.Add(Convert.ToDouble(cs[i].getParameterValue(ReportConstants.ChannelStatisticsParameter.AVERAGE)));
                            string stringValue1 = string.Format(ReportInputs.GetPrecision, cs[i].getParameterValue(ReportConstants.ChannelStatisticsParameter.AVERAGE));
                            ReportFormat.createCell(datatable, stringValue1, false, ReportConstants.DATA_TABLE_TEXT_FONT, ReportConstants.BLOCK_CELL_BACKGROUND, 0, 1, 5);
                        }

                        ReportFormat.createCell(datatable, "---", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, ReportConstants.BLOCK_CELL_BACKGROUND, 0, 1, 5);
                    }

                    // Chunked output applies only to a standalone report with fixed headers. In
                    // every other mode the full table is added once after the loop.
                    if (!ReportInputs.IsCombineReport && ReportInputs.IsFixedHeader)
                    {
                        // The chunk is flushed when the page is full or at the last record.
                        if (numberofrowsperpage >= breakPageRowCount || BatchDataTable.Rows.Count == row + 1)
                        {
                            document.Add(datatable);
                            // Clears the rows that were just written but keeps the header row, so
                            // the next chunk starts with the same column headings.
                            datatable.DeleteBodyRows();

                            // Because this branch only runs outside combined mode, SetMargins
                            // starts the next page and refreshes maxRecordPerPage. It is skipped
                            // after the last record so that no empty trailing page is created.
                            if( BatchDataTable.Rows.Count != row + 1)
                                SetMargins(document);

                            breakPageRowCount = maxRecordPerPage;
                            numberofrowsperpage = 0;
                        }
                    }
                }

                // In these modes nothing was flushed inside the loop, so the whole table,
                // including the final Average row, is added here.
                if (ReportInputs.IsCombineReport || !ReportInputs.IsFixedHeader)
                    document.Add(datatable);


                // Summary of the stability and uniformity

                double averageMin = minVals.Count > 0 ? minVals.Min() : 0;
                // With no data rows the final Average row is never written, so both lists are
                // empty, the fallbacks give 0, and stability and uniformity print as 0.
                double averageMax = minVals.Count > 0 ? minVals.Max() : 0;
                double recordAverageMin = maxVals.Count > 0 ? maxVals.Min() : 0;
                double recordAverageMax = maxVals.Count > 0 ? maxVals.Max() : 0;

                // For example, channel averages 20.1, 20.9 and 20.4 give a stability of 0.8.
                // Record averages ranging from 19.8 to 20.5 give a uniformity of 0.7.
                double stability = averageMax - averageMin;
                double uniformity = recordAverageMax - recordAverageMin;

                rows = 2;
                columns = 6;

                // Summary table with one header row and one value row. The values are written in
                // the same order as the six headers: the channel-average max, min and stability,
                // then the record-average max, min and uniformity.
                datatable = new PdfPTable(columns);
                datatable.WidthPercentage = 75f;
                datatable.HorizontalAlignment = 1;
                datatable.SpacingBefore = 3;

                tableHeader = new string[columns];
                tableHeader[0] = "Average Max";
                tableHeader[1] = "Average Min";
                tableHeader[2] = "Stability";
                tableHeader[3] = "Average Max";
                tableHeader[4] = "Average Min";
                tableHeader[5] = "Uniformity";

                ReportFormat.createTableHeaders(datatable, tableHeader);

                ReportFormat.createCell(datatable, string.Format(ReportInputs.GetPrecision, averageMax), false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, 5, 8f, 1f);
                ReportFormat.createCell(datatable, string.Format(ReportInputs.GetPrecision, averageMin), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f, 1f);
                ReportFormat.createCell(datatable, string.Format(ReportInputs.GetPrecision, stability), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f, 1f);
                ReportFormat.createCell(datatable, string.Format(ReportInputs.GetPrecision, recordAverageMax), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f, 1f);
                ReportFormat.createCell(datatable, string.Format(ReportInputs.GetPrecision, recordAverageMin), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f, 1f);
                ReportFormat.createCell(datatable, string.Format(ReportInputs.GetPrecision, uniformity), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f, 1f);

                document.Add(new Paragraph(" "));
                document.Add(datatable);
            }
            catch (Exception exception)
            {
                // The error is only logged. The caller is not told, and the document keeps
                // whatever this report added before the failure.
                ReportLogger.Write("StabilityUniformityReport_PDF_Format_1 @ Generate() Exception : " + exception.ToString());
            }
        }

        /// <summary>
        /// This report has no string output; only the Document overload produces it.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }

}
