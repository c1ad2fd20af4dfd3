/*
 * Renders a per-record statistics table. For each batch record it shows the time, the minimum and
 * maximum with the channels that hold them, Max-Min, the average, the standard deviation, Max-Avg,
 * Avg-Min and a nominal cycle time, with a date banner whenever the day changes.
 * BatchRecordStatistics is recomputed for each row before its getters are read. In combined mode
 * the table goes straight into the document after a title; otherwise it is wrapped in an
 * unnumbered chapter. Any exception is swallowed without logging.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Globalization;

namespace LMView.Class
{
    class StatisticalCalculationsReport_PDF_Format_1 : StatisticalCalculationsReport
    {
        /// <summary>
        /// Only sets margins from the Margins fractions and the current page size, plus a title in
        /// combined mode. The page size is never changed and no new page is started.
        /// </summary>
        private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;

            document.SetMargins(pageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX], pageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX], pageHeight * Margins[ReportConstants.TOP_MARGIN_INDEX], pageHeight * Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);

            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph chapterTitle = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                chapterTitle.SetAlignment("CENTER");
                document.Add(chapterTitle);
                document.Add(new Paragraph("\n"));
            }
        }

        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                Chapter chapter = new Chapter(new Paragraph(""), 1);
                // A NumberDepth of 0 keeps iTextSharp from printing a chapter number. The empty
                // section is where the table goes in standalone mode.
                chapter.NumberDepth = 0;
                Section section = chapter.AddSection(new Paragraph(""), 0);

                int rows = BatchDataTable.Rows.Count;
                // Must equal the number of header strings below; the date banner also spans this
                // many columns.
                int columns = 11;

                PdfPTable datatable = new PdfPTable(columns);
                datatable.WidthPercentage = 98f;
                datatable.HorizontalAlignment = 1;
                datatable.SpacingBefore = 3;
                datatable.HeaderRows = 1;

                /*-------------------------Header Row-------------------------*/

                string[] tableHeader =  {   "Time", "Minimum", "Min Channel", "Maximum",
                                            "Max Channel", "Max-Min", "Average", "Std. Dev.", 
                                            "Max-Avg", "Avg-Min", "Cycle Time" 
                                        };              

                ReportFormat.createTableHeaders(datatable, tableHeader);

                DateTime timeStamp = new DateTime();
                // Holds a day number (ticks / TicksPerDay). Starting at -1 forces a banner before
                // the first record.
                int day = -1;

                BatchRecordStatistics batchRecordStatistics = new BatchRecordStatistics(BatchDataTable, ChannelDataTable, SelectedChannels);

                /*--------------------------Report Data Rows--------------------------*/

                for (int row = 0; row < rows; row++)
                {
                    // A parse failure here goes to the empty catch. Since the table is only added
                    // after the loop, none of this report's table reaches the document.
                    timeStamp = DateTime.ParseExact(BatchDataTable.Rows[row][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                    string stringValue = null;

                    // A date banner appears on each date change, the same rule as in the
                    // stability report.
                    if ((int)(timeStamp.Ticks / TimeSpan.TicksPerDay) != day)
                    {
                        stringValue = timeStamp.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk chunk = new Chunk(stringValue, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase ph = new Phrase(chunk);
                        PdfPCell newCell = new PdfPCell(ph);
                        newCell.BackgroundColor = BaseColor.LightGray;
                        newCell.Border = 0;
                        newCell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                        newCell.Colspan = columns;//In case you need to set colspan
                        datatable.AddCell(newCell);
                        day = (int)(timeStamp.Ticks / TimeSpan.TicksPerDay);
                    }

                    stringValue = timeStamp.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    // The time cell is always light gray, while the other cells use the
                    // every-fifth-row shading below.
                    ReportFormat.createCell(datatable, stringValue, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, BaseColor.LightGray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    // Must run before the getters below, which return values for the row last
                    // computed.
                    batchRecordStatistics.compute(row);

                    BaseColor color = ((row + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                    string stringVal = null;

                    double minVal = batchRecordStatistics.getMinVal();
                    if (!Double.IsNaN(minVal))
                        stringVal = String.Format(ReportInputs.GetPrecision, minVal);
                    else
                        stringVal = "--";

                    ReportFormat.createCell(datatable, stringVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    ReportFormat.createCell(datatable, batchRecordStatistics.getMinChannelsString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double maxVal = batchRecordStatistics.getMaxVal();
                    if (!Double.IsNaN(maxVal))
                        stringVal = String.Format(ReportInputs.GetPrecision, maxVal);
                    else
                        stringVal = "--";

                    ReportFormat.createCell(datatable, stringVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    ReportFormat.createCell(datatable, batchRecordStatistics.getMaxChannelsString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    // If either operand is NaN the difference is NaN and prints as "--". The same
                    // holds for Max-Avg and Avg-Min.
                    double maxminVal = maxVal - minVal;
                    if (!Double.IsNaN(maxminVal))
                        stringVal = String.Format(ReportInputs.GetPrecision, maxminVal);
                    else
                        stringVal = "--";

                    ReportFormat.createCell(datatable, stringVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double avgVal = batchRecordStatistics.getAverage();
                    if (!Double.IsNaN(avgVal))
                        stringVal = String.Format(ReportInputs.GetPrecision, avgVal);
                    else
                        stringVal = "--";

                    ReportFormat.createCell(datatable, stringVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double stdDev = batchRecordStatistics.getStdDev();
                    if (!Double.IsNaN(stdDev))
                        stringVal = String.Format(ReportInputs.GetPrecision, stdDev);
                    else
                        stringVal = "--";

                    ReportFormat.createCell(datatable, stringVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    double maxAvg = maxVal - avgVal;
                    if (!Double.IsNaN(maxAvg))
                        stringVal = String.Format(ReportInputs.GetPrecision, maxAvg);
                    else
                        stringVal = "--";

                    ReportFormat.createCell(datatable, stringVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);


                    double avgMin = avgVal - minVal;
                    if (!Double.IsNaN(avgMin))
                        stringVal = String.Format(ReportInputs.GetPrecision, avgMin);
                    else
                        stringVal = "--";

                    ReportFormat.createCell(datatable, stringVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    // The cycle time is row times the gap between the first two rows, not the
                    // actual elapsed time. For example, 10-second samples give 00:00:30 at row 3.
                    // A single row gives 00:00:00, and a negative gap throws.
                    timeStamp = new DateTime(rows > 1 ? (DateTime.ParseExact(BatchDataTable.Rows[1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks - DateTime.ParseExact(BatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks) * row : 0);
                    string timeString = timeStamp.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    ReportFormat.createCell(datatable, timeString, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                }

                // Combined output adds the bare table under the title written by SetMargins.
                // Standalone output places the table in the section and adds the chapter.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(datatable);
                }
                else
                {
                    section.Add(datatable);
                    document.Add(chapter);
                }
            }
            catch (Exception)
            {
            }
        }

        internal override string Generate()
        {
            // This report has no string output; only the Document overload produces it.
            throw new NotSupportedException();
        }
    }
}
