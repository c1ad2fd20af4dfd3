/*
 * Builds the interval calculations section of a PDF report with iTextSharp. Generate(Document)
 * first sets page margins (and, in a combined report, a centred title), then fills a table with
 * one row of statistics per channel. It then scans the per-channel results for the lowest minimum,
 * highest maximum, lowest average and highest average, and shows them in a five-column summary
 * table. Channel names, numbers and tags come from rows of ChannelDataTable, where each column is
 * a channel. Statistics come from BatchChannelStatistics at the same column position.
 */
using System;
using System.Drawing.Imaging;
using System.Globalization;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    /// <summary>
    /// Report format that writes its output only into an iTextSharp Document; the string-returning
    /// Generate is not supported.
    /// </summary>
    class IntervalCalculationsReport_PDF_Format_1 : IntervalCalculationsReport
    {
        /// <summary>
        /// Margins are stored as fractions of the page size, so each is scaled by page width or
        /// height; for example, 0.05 on a 595-point-wide page gives 29.75 points.
        /// </summary>
        private void SetMargins(Document document)
        {
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;

            // The left and right margins are both taken from the right-margin fraction.
            document.SetMargins(                
                 width * this.Margins[ReportConstants.RIGHT_MARGIN_INDEX],
                 width * this.Margins[ReportConstants.RIGHT_MARGIN_INDEX],
                 height * this.Margins[ReportConstants.TOP_MARGIN_INDEX],
                 height * this.Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);

            // In a combined report this section has no chapter of its own, so the report name is
            // written as a centred title with a blank line before and after it.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));

                Paragraph Title = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                Title.SetAlignment("CENTER");

                document.Add(Title);
                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Every failure is passed on to the caller, so if anything throws, the section is left out
        /// of the document.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                this.SetMargins(document);

                // An empty title with NumberDepth 0 keeps iText from printing a chapter number, so
                // the section carries no visible heading.
                Chapter calculationsChapter = new Chapter("", 1);
                calculationsChapter.NumberDepth = 0;
                Section calculationsParagraph = calculationsChapter.AddSection("", 0);

                // One column for the channel name plus one per statistics parameter; an enum with
                // six members gives seven columns.
                int columnCount = Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)).Length + 1;
                int rowCount = this.SelectedChannels.Length + 1;



                PdfPTable statisticsTable = new PdfPTable(columnCount);

                // The table takes 65% of the available width and is centred, since iText alignment
                // 1 means centre.
                statisticsTable.WidthPercentage = 65f;
                statisticsTable.HorizontalAlignment = 1;
                statisticsTable.SpacingBefore = 3f;

                // Header labels follow the enum's declared order, which is the same order the
                // per-channel loop below uses for its values.
                string[] headerColumns = new string[columnCount];
                int index = 0;

                headerColumns[index++] = "Channel";

                foreach (ReportConstants.ChannelStatisticsParameter value in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                {
                    headerColumns[index++] = ReportConstants.getChannelStatisticsLabel(value);
                }

                this.ReportFormat.createTableHeaders(statisticsTable, headerColumns);

                BatchChannelStatistics bcs = new BatchChannelStatistics(this.BatchDataTable, this.AlarmDataTable, this.SelectedChannels);

                // Results are read as cs[i] using the channel column position, so this array must
                // be in the same order as ChannelDataTable's columns and hold at least as many
                // entries.
                ChannelStatistics[] cs = bcs.getFullBatchChannelStatistics();

                // Each column of ChannelDataTable is one channel; its rows hold name, number, tag
                // and so on at fixed row indexes.
                for (int i = 0; i < this.ChannelDataTable.Columns.Count; i++)
				{

                    string txt = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i].ToString();

                    this.ReportFormat.createCell(statisticsTable, txt, false, ReportConstants.DATA_TABLE_TEXT_FONT, null ,0 ,1, 5, ReportConstants.REPORT_TABLE_LEADING);

                    foreach (ReportConstants.ChannelStatisticsParameter value in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                    {
                        string csvalue = "";

                        // Time parameters come back as a tick count held in a number, so they are
                        // cast to long and turned into a DateTime. Invariant culture keeps the
                        // text the same on any machine locale.
                        if (value == ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE_TIME || value == ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE_TIME)
                            csvalue = new DateTime((long)cs[i].getParameterValue(value)).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                        else
                            csvalue = string.Format(ReportInputs.GetPrecision, cs[i].getParameterValue(value));

                        this.ReportFormat.createCell(statisticsTable, csvalue, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    }
                }

                calculationsParagraph.Add(new Paragraph(" "));
                calculationsParagraph.Add(statisticsTable);

                //BatchAnalysis information
                double curMin, curMax, curAvgMin, curAvgMax;
                // The search starts from channel 0 and compares the rest against it; if cs is
                // empty this throws, and the whole section fails.
                curMin = cs[0].getMinVal();
                curMax = cs[0].getMaxVal();
                curAvgMin = cs[0].getAverage();
                curAvgMax = cs[0].getAverage();

                int minChIx, maxChIx, avgMinChIx, avgMaxChIx;
                minChIx = 0;
                maxChIx = 0;
                avgMinChIx = 0;
                avgMaxChIx = 0;

                // Comparisons are strict, so on a tie the earliest channel wins: minima of 3, 1, 1
                // give minChIx 1.
                for (int i = 1; i < cs.Length; i++)
                {
                    if(cs[i].getMinVal()<curMin)
                    {
                        curMin = cs[i].getMinVal();
                        minChIx = i;
                    }

                    if(cs[i].getMaxVal()>curMax) 
                    {
                        curMax = cs[i].getMaxVal();
                        maxChIx = i;
                    }

                    if (cs[i].getAverage() < curAvgMin)
                    {
                        curAvgMin = cs[i].getAverage();
                        avgMinChIx = i;
                    }

                    if (cs[i].getAverage() > curAvgMax)
                    {
                        curAvgMax = cs[i].getAverage();
                        avgMaxChIx = i;
                    }
                }

                rowCount = 5;
                columnCount = 5;

                PdfPTable batchAnalysisTable = new PdfPTable(columnCount);
                batchAnalysisTable.WidthPercentage = 75f;
                batchAnalysisTable.HorizontalAlignment = 1;
                batchAnalysisTable.SpacingBefore = 3f;

                // Int32.Parse throws a FormatException if the channel-number cell is not plain
                // integer text.
                int minChVal = Int32.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minChIx].ToString());
                int maxChVal = Int32.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxChIx].ToString());
                // The average channels are read from the statistics object's own channel index
                // rather than from ChannelDataTable.
                int avgMinChVal = cs[avgMinChIx].getChannelIndex();
                int avgMaxChVal = cs[avgMaxChIx].getChannelIndex();

                // The header array is reused at five entries; the first header sits above the
                // row-label column.
                headerColumns = new string[columnCount];
                headerColumns[0] = ".";
                headerColumns[1] = "Summary Min";
                headerColumns[2] = "Summary Max";
                headerColumns[3] = "Average Min";
                headerColumns[4] = "Average Max";
                this.ReportFormat.createTableHeaders(batchAnalysisTable, headerColumns);

                //Row 1
                this.ReportFormat.createCell(batchAnalysisTable, "Channel No.", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, 5, 8f, 1f);
                // PdfPTable fills cells left to right and wraps every five, so each row must be a
                // label followed by exactly four values. The order is min, max, average min,
                // average max.
                this.ReportFormat.createCell(batchAnalysisTable, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minChIx].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f,1f);
                this.ReportFormat.createCell(batchAnalysisTable, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxChIx].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f, 1f);
                this.ReportFormat.createCell(batchAnalysisTable, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][avgMinChIx].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f, 1f);
                this.ReportFormat.createCell(batchAnalysisTable, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][avgMaxChIx].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f, 1f);

                // Row 2
                this.ReportFormat.createCell(batchAnalysisTable, "Channel Tag", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, 5, 8f);
                // The tag row uses the same four channel positions as the number row, so the
                // columns stay aligned.
                this.ReportFormat.createCell(batchAnalysisTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][minChIx].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);
                this.ReportFormat.createCell(batchAnalysisTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][maxChIx].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);
                this.ReportFormat.createCell(batchAnalysisTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][avgMinChIx].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);
                this.ReportFormat.createCell(batchAnalysisTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][avgMaxChIx].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);

                //Row 3
                this.ReportFormat.createCell(batchAnalysisTable, "Value", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, -1, 8f);
                // Each value comes from the channel that won that comparison: the minimum of the
                // min channel, the maximum of the max channel, and so on.
                this.ReportFormat.createCell(batchAnalysisTable, string.Format(ReportInputs.GetPrecision, cs[minChIx].getMinVal()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);
                this.ReportFormat.createCell(batchAnalysisTable, string.Format(ReportInputs.GetPrecision, cs[maxChIx].getMaxVal()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);
                this.ReportFormat.createCell(batchAnalysisTable, string.Format(ReportInputs.GetPrecision, cs[avgMinChIx].getAverage()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);
                this.ReportFormat.createCell(batchAnalysisTable, string.Format(ReportInputs.GetPrecision, cs[avgMaxChIx].getAverage()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);

                //Row 4
                this.ReportFormat.createCell(batchAnalysisTable, "Time", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, -1, 8f);                this.ReportFormat.createCell(batchAnalysisTable, new DateTime(cs[minChIx].getMinValueTime()).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);
                // Only the minimum and maximum have a time; the timestamps are ticks, formatted
                // like the main table.
                this.ReportFormat.createCell(batchAnalysisTable, new DateTime(cs[maxChIx].getMaxValueTime()).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, 8f);

                // Averages have no single moment, so two placeholders fill the row out to its five
                // cells.
                this.ReportFormat.createCell(batchAnalysisTable, "--", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, 5, 8f);
                this.ReportFormat.createCell(batchAnalysisTable, "--", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, 5, 8f);

                //Test
                System.Console.Out.WriteLine("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
                System.Console.Out.WriteLine(minChVal);
                System.Console.Out.WriteLine(maxChVal);
                System.Console.Out.WriteLine(avgMinChVal);
                System.Console.Out.WriteLine(avgMaxChVal);
                System.Console.Out.WriteLine(cs.Length);

                // In a combined report both tables go straight into the document. Otherwise the summary
                // joins the chapter, and the chapter is added only here, after both tables are
                // built.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(statisticsTable);
                    document.Add(batchAnalysisTable);
                }
                else
                {
                    calculationsParagraph.Add(batchAnalysisTable);
                    document.Add(calculationsChapter);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This format produces output only into a Document, so there is no string form.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
