/*
 * Builds the PDF body of an interval calculations report as two centred tables. First it sets page
 * margins as fractions of the page size and, for a combined report, writes a title. Table 1 gives
 * one row per channel from the full-batch statistics of BatchChannelStatistics, with a shaded
 * label each time the device changes. Table 2 scans those records for the extreme minimum, maximum
 * and averages and shows each extreme's device, channel, tag, value and time. Both tables go into
 * a chapter, or straight into the document when the report is combined.
 */
using System;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Drawing;
using System.Globalization;

namespace LMView.Class
{
    /// <summary>
    /// PDF variant of the interval calculations report. It uses the base class's channel, batch and
    /// alarm tables, its ReportFormat cell helpers and its Margins array.
    /// </summary>
    class IntervalCalculationsReport_PDF_Format_3 : IntervalCalculationsReport
    {
        /// <summary>
        /// Turns the Margins fractions into points by multiplying by page width or height: a
        /// fraction of 0.03 on a 595-point-wide page gives 17.85 points. For a combined report it
        /// then writes the title, so it has to run before any table content is added.
        /// </summary>
        private void SetMargins(Document document)
        {
            float w = document.PageSize.Width;
            float h = document.PageSize.Height;

            document.SetMargins(w * Margins[ReportConstants.RIGHT_MARGIN_INDEX], w * Margins[ReportConstants.RIGHT_MARGIN_INDEX], h * Margins[ReportConstants.TOP_MARGIN_INDEX], h * Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);


            ///Adding part name for combination report
            if (ReportInputs.IsCombineReport)
            {
                // The blank paragraphs before and after the title set it off from the sections of
                // the combined report around it.
                document.Add(new Paragraph("\n"));
                Paragraph TitlePage = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                TitlePage.SetAlignment("CENTER");
                document.Add(TitlePage);
                document.Add(new Paragraph("\n"));
            }

        }
        
        

        #region GENERATE PDF SECTIONS

        /// <summary>
        /// Any exception thrown here is passed on to the caller.
        /// </summary>
        internal override void Generate(Document document)
        {
            // The catch block uses a bare throw, so any failure reaches the caller with its
            // original stack trace.
            try
            {
                this.SetMargins(document);

                #region INTERVAL CALCULATION TABLE_1


                // NumberDepth 0 stops iTextSharp from printing a chapter number, so the empty
                // title leaves no visible heading.
                Chapter ChapBody = new Chapter("", 1);
                ChapBody.NumberDepth = 0;


                // The section is numbered at depth 0 as well, so it adds no heading or number of
                // its own. It holds both tables in a standalone report.
                Section sec1 = ChapBody.AddSection("", 0);


                ///define the number of colums and allocate the table width
                int ColumnsNo = Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)).Length + 1;
                // One column per statistics parameter plus a leading "Channel" column, so the
                // headers array and every data row must have exactly this many cells.
                int SelChn = SelectedChannels.Length+1;
                PdfPTable table = new PdfPTable(ColumnsNo);
                // 65% of the text width, with HorizontalAlignment 1, which is iTextSharp's centre
                // alignment.
                table.WidthPercentage = 65;
                table.HorizontalAlignment = 1;
                table.SpacingBefore = 3;


                ///creating headers for the table
                string[] headers = new string[ColumnsNo];
                // index starts at 0 and is post-incremented, so "Channel" goes into slot 0 and the
                // enum labels fill slots 1..N in enum declaration order, the same order the data
                // loop below uses.
                int index = 0;
                headers[index++] = "Channel";
                foreach (ReportConstants.ChannelStatisticsParameter enumNames in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                {
                    headers[index++] = ReportConstants.getChannelStatisticsLabel(enumNames);
                }


                this.ReportFormat.createTableHeaders(table, headers);
                
                

                // Statistics are worked out over the whole batch for the selected channels. The
                // array that comes back is indexed in parallel with ChannelDataTable's columns:
                // record i belongs to column i.
                BatchChannelStatistics batchChannelStatObj = new BatchChannelStatistics(this.BatchDataTable, this.AlarmDataTable, this.SelectedChannels);

                ChannelStatistics[] chnStatisticRecords = batchChannelStatObj.getFullBatchChannelStatistics();


                string lbl = "";
                // Each column of ChannelDataTable is one channel. Its rows hold device, name,
                // number and tag at the ReportConstants index positions, so the loop walks
                // channels in column order.
                for (int i = 0; i < ChannelDataTable.Columns.Count; i++)
                {
                    string DeviceName = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i].ToString();

                    // lbl keeps the previous device name, so a shaded device label is written only
                    // when the name changes from the column before. Channels of one device that
                    // sit next to each other fall under one label, but a device that shows up
                    // again after another device gets a second label.
                    if (DeviceName != lbl)
                    {
                        ReportFormat.createCell(table, DeviceName, true, ReportConstants.DATA_TABLE_TEXT_FONT, iTextSharp.text.BaseColor.LightGray, 0, 1, Element.ALIGN_MIDDLE, ReportConstants.REPORT_TABLE_LEADING, 3f, 6);
                        lbl = DeviceName;
                    }

                    string ChannelName = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i].ToString();

                    ReportFormat.createCell(table, ChannelName, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, ReportConstants.REPORT_TABLE_LEADING, 1f);


                    foreach (ReportConstants.ChannelStatisticsParameter enumNames in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                    {

                        string valueString = "";

                        // The two time parameters come back as DateTime tick counts. They are cast
                        // to long and formatted in the invariant culture, so the output does not
                        // depend on the machine's locale.
                        if (enumNames == ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE_TIME ||
                            enumNames == ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE_TIME)
                            valueString = new DateTime((long)chnStatisticRecords[i].getParameterValue(enumNames)).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                        else
                        {
                            // The report-wide precision format is the default. When AlarmDataTable
                            // has more than 3 rows, row 3 holds an integer per channel column that
                            // replaces it. For example, "2" in column i formats that channel with
                            // GetPrecision(2). int.Parse throws if the cell is not an integer.
                            valueString = string.Format(ReportInputs.GetPrecision, chnStatisticRecords[i].getParameterValue(enumNames));

                            if (AlarmDataTable.Rows.Count > 3)
                                valueString = string.Format(ReportConstants.GetPrecision(int.Parse(this.AlarmDataTable.Rows[3][i].ToString())), chnStatisticRecords[i].getParameterValue(enumNames));
                        }

                        ReportFormat.createCell(table, valueString, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, ReportConstants.REPORT_TABLE_LEADING, 1f);
                    }


                }

                 ///Add Table to report
                    sec1.Add(new Paragraph(" "));
                    sec1.Add(table);

                #endregion

                #region  INTERVAL CALCULATION TABLE-2


                // Each running extreme starts at record 0, so at least one record is required. An
                // empty array throws IndexOutOfRangeException here.
                double minSummary = chnStatisticRecords[0].getMinVal();
                double maxSummary = chnStatisticRecords[0].getMaxVal();
                double minAverage = chnStatisticRecords[0].getAverage();
                double maxAverage = chnStatisticRecords[0].getAverage();
                int minSummaryIndex = 0;
                int maxSummaryIndex = 0;
                int minAverageIndex = 0;
                int maxAverageIndex = 0;

                // Strict < and > mean a tie keeps the earliest channel. With minimums [5, 3, 3],
                // minSummaryIndex ends up 1, not 2.
                for (int i = 1; i < chnStatisticRecords.Length; i++)
                {
                    if (chnStatisticRecords[i].getMinVal() < minSummary)
                    {
                        minSummary = chnStatisticRecords[i].getMinVal();
                        minSummaryIndex = i;
                    }
                    if (chnStatisticRecords[i].getMaxVal() > maxSummary)
                    {

                        maxSummary = chnStatisticRecords[i].getMaxVal();
                        maxSummaryIndex = i;
                    }
                    if (chnStatisticRecords[i].getAverage() < minAverage)
                    {
                        minAverage = chnStatisticRecords[i].getAverage();
                        minAverageIndex = i;
                    }
                    if (chnStatisticRecords[i].getAverage() > maxAverage)
                    {
                        maxAverage = chnStatisticRecords[i].getAverage();
                        maxAverageIndex = i;
                    }
                }





                ///define the number of colums and allocate the table width
                 SelChn = 5;
                 // Table 2 has a fixed layout: a label column and four columns for summary min,
                 // summary max, average min and average max. Every row below must add exactly five
                 // cells.
                 ColumnsNo = 5;
                 PdfPTable table2 = new PdfPTable(ColumnsNo);
                 table2.WidthPercentage = 75;
                 table2.HorizontalAlignment = 1;
                 table2.SpacingBefore = 3;


                 // The channel number text is parsed as an integer. A non-numeric entry in the
                 // channel-number row throws FormatException.
                 int minSummaryChannel = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minSummaryIndex].ToString());
                 int maxSummaryChannel = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxSummaryIndex].ToString());
                 int minAverageChannel = chnStatisticRecords[minAverageIndex].getChannelIndex();
                 int maxAverageChannel = chnStatisticRecords[maxAverageIndex].getChannelIndex();
               


                 ///creating headers for the table
                   headers = new string[ColumnsNo];

                   headers[0] = ".";
                   headers[1] = "Summary Min";
                   headers[2] = "Summary Max";
                   headers[3] = "Average Min";
                   headers[4] = "Average Max";

                 


                   this.ReportFormat.createTableHeaders(table2, headers);



                   // Each row begins with a label cell in the header font, followed by one cell
                   // per extreme in header order. Device, number and tag are all looked up by the
                   // index that the scan above found.
                   this.ReportFormat.createCell(table2, "Device Name", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][minSummaryIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][maxSummaryIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][minAverageIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][maxAverageIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);

                   this.ReportFormat.createCell(table2, "Channel No.", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minSummaryIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxSummaryIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minAverageIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxAverageIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);

                   this.ReportFormat.createCell(table2, "Channel Tag", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][minSummaryIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][maxSummaryIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][minAverageIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][maxAverageIndex].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);


                   this.ReportFormat.createCell(table2, "Value", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, Element.ALIGN_UNDEFINED, 8, 1f);

                   // The precision rule from table 1 applies again here, each value using row 3 of
                   // the column of the channel that produced it.
                   if (AlarmDataTable.Rows.Count > 3)
                   {
                       this.ReportFormat.createCell(table2, string.Format(ReportConstants.GetPrecision(int.Parse(this.AlarmDataTable.Rows[3][minSummaryIndex].ToString())), chnStatisticRecords[minSummaryIndex].getMinVal()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                       this.ReportFormat.createCell(table2, string.Format(ReportConstants.GetPrecision(int.Parse(this.AlarmDataTable.Rows[3][maxSummaryIndex].ToString())), chnStatisticRecords[maxSummaryIndex].getMaxVal()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                       this.ReportFormat.createCell(table2, string.Format(ReportConstants.GetPrecision(int.Parse(this.AlarmDataTable.Rows[3][minAverageIndex].ToString())), chnStatisticRecords[minAverageIndex].getAverage()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                       this.ReportFormat.createCell(table2, string.Format(ReportConstants.GetPrecision(int.Parse(this.AlarmDataTable.Rows[3][maxAverageIndex].ToString())), chnStatisticRecords[maxAverageIndex].getAverage()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   }

                   else
                   {
                       this.ReportFormat.createCell(table2,string.Format(ReportInputs.GetPrecision, chnStatisticRecords[minSummaryIndex].getMinVal()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                       this.ReportFormat.createCell(table2,string.Format(ReportInputs.GetPrecision, chnStatisticRecords[maxSummaryIndex].getMaxVal()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                       this.ReportFormat.createCell(table2,string.Format(ReportInputs.GetPrecision, chnStatisticRecords[minAverageIndex].getAverage()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                       this.ReportFormat.createCell(table2, string.Format(ReportInputs.GetPrecision,chnStatisticRecords[maxAverageIndex].getAverage()), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   }

                   this.ReportFormat.createCell(table2, "Time", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, Element.ALIGN_UNDEFINED, 8, 1f);
                   // Only the summary extremes carry a timestamp, taken from the tick count of the
                   // winning record's minimum or maximum.
                   this.ReportFormat.createCell(table2, new DateTime(chnStatisticRecords[minSummaryIndex].getMinValueTime()).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, new DateTime(chnStatisticRecords[maxSummaryIndex].getMaxValueTime()).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);

                   // An average has no single moment, so these two placeholders fill the last two
                   // Time cells and bring the row up to five.
                   this.ReportFormat.createCell(table2, "--", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                   this.ReportFormat.createCell(table2, "--", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8, 1f);
                 

                    Console.Out.WriteLine("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
                   Console.Out.WriteLine(minSummaryChannel);
                   Console.Out.WriteLine(maxSummaryChannel);
                   Console.Out.WriteLine(minAverageChannel);
                   Console.Out.WriteLine(maxAverageChannel);
                   Console.Out.WriteLine(chnStatisticRecords.Length);


                   // A combined report adds both tables directly to the document, and the chapter
                   // is not added. A standalone report adds the
                   // chapter, with both tables, instead.
                   if (ReportInputs.IsCombineReport)
                   {

                       // table was already added to sec1, but sec1's chapter is never added in
                       // this branch, so each table is rendered once.
                       document.Add(table);
                       document.Add(table2);
                   }
                   else
                   {
                       // table2 goes into the same section right after table, and adding the
                       // chapter renders both together.
                       sec1.Add(table2);
                       document.Add(ChapBody);
                   }
                #endregion
            }


            catch (Exception e)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Only the Document overload produces output for this format. Callers must pass a
        /// Document.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
