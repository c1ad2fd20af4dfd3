/*
 * Renders lethality hold-time reports into an iTextSharp PDF document, once for F0/Fh and once for
 * Fd, depending on which of those kinds the report inputs request. Generate(Document) stores the
 * document, loads that kind's Z value and temperatures into fields, and calls GenerateReport.
 * GenerateReport computes per-channel statistics, sets page size and margins, writes a timestamped
 * table of lethality values, and then calls generateF0Graph. generateF0Graph adds a bar chart, a
 * table of the same parameters and the formula legend. Combined reports add content straight to
 * the document; otherwise it goes inside chapters.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using ZedGraph;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class LethalityHoldTimeReport_PDF_Format_1 : LethalityHoldTimeReport
    {
        /// <summary>
        /// Set only by Generate(Document); every other method writes into it, so that overload must
        /// run before anything else.
        /// </summary>
        Document document;
        /// <summary>
        /// This field and the next two hold the parameters of the kind being reported; Generate
        /// overwrites them before each GenerateReport call, and generateF0Graph prints them.
        /// </summary>
        double dZValue;
        double dBaseTemperature;
        double dCalculationTemperature;
        
        /// <summary>
        /// Picks landscape A4 when there are more channel columns than fit in portrait, then sets
        /// margins as fractions of page width and height; for combined reports it also writes the
        /// report title.
        /// </summary>
        private void SetMargins()
        {
            // Width and height are read before SetPageSize, so the margin fractions multiply the
            // page size the document had on entry.
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;

            if (ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(PageSize.A4.Rotate());

                document.SetMargins(width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(PageSize.A4);

                document.SetMargins(width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // Combined reports get no chapter, so the report name is written here as a centred
            // title with blank lines above and below.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph title = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");
                document.Add(title);
                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Both flags may be set, giving two reports in sequence, F0/Fh first and then Fd; with
        /// neither set nothing is written.
        /// </summary>
        internal override void Generate(Document document)
        {
            this.document = document;
            
            if (ReportInputs.IsF0FhReport)
            {
                dZValue = ReportInputs.ZValue;
                dBaseTemperature = ReportInputs.BaseTemperature;
                dCalculationTemperature = ReportInputs.CalculationTemperature;
                GenerateReport(true);
            }

            if (ReportInputs.IsFdReport)
            {
                dZValue = ReportInputs.ZValueForFd;
                dBaseTemperature = ReportInputs.BaseTemperatureForFd;
                dCalculationTemperature = ReportInputs.CalculationTemperatureForFd;
                GenerateReport(false);
            }
        }

        /// <summary>
        /// The flag is true for F0/Fh and false for Fd; it is only passed on to generateF0Graph to
        /// choose the formula heading and legend.
        /// </summary>
        private void GenerateReport(bool bISF0FhReport)
        {
            try
            {
                // An empty title with NumberDepth 0 keeps the chapter from showing a number; the
                // chapter is used only when the report is not combined.
                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;
                Section section1 = chapter.AddSection("", 0);
                BatchChannelStatistics bcs = null;
                // The same filtered/unfiltered choice drives the timestamp calculation below, so
                // the two must stay in step.
                if (ReportInputs.IsFilteredF0Calculation)
                    bcs = new BatchChannelStatistics(this.FilteredBatchDataTable, this.SelectedChannels);
                else
                    bcs = new BatchChannelStatistics(this.BatchDataTable, this.SelectedChannels);
                bcs.setZValue(dZValue);
                // Individual mode sets the temperatures per channel; otherwise they are set for
                // the batch, with IsHoleBatchF0Calculation passed through.
                if (ReportInputs.IsF0FDCalcIndividual)
                {
                    bcs.setIndividualBaseTemperature(dBaseTemperature);
                    bcs.setIndividualF0CalculationTemperature(dCalculationTemperature);
                }
                else
                {
                    bcs.setBaseTemperature(dBaseTemperature, ReportInputs.IsHoleBatchF0Calculation);
                    bcs.setF0CalculationTemperature(dCalculationTemperature, ReportInputs.IsHoleBatchF0Calculation);
                }

                ChannelStatistics[] selectedChannelsF0Statistics = bcs.getF0DataChannelStatistics();
                // With no statistics the method returns before margins, table or graph, so nothing
                // is written for this kind.
                if (selectedChannelsF0Statistics == null)
                    return;                

                SetMargins();
                int noOfRows = 0;
                // In individual mode channels can have different lengths and the row count is the
                // longest; otherwise it comes from the first channel.
                if(ReportInputs.IsF0FDCalcIndividual)
                    noOfRows = getNoOfDataRows(selectedChannelsF0Statistics); 
                else
                    noOfRows = selectedChannelsF0Statistics[0].getF0Values().Length;

                // One Time column plus one column per ChannelDataTable column; headers and cells
                // assume that table's columns follow the same order as the statistics array.
                int noOfColumns = ChannelDataTable.Columns.Count + 1;
                PdfPTable table = new PdfPTable(noOfColumns);
                table.WidthPercentage = 98f;
                table.HorizontalAlignment = Element.ALIGN_CENTER;
                table.SpacingBefore = 3f;
                // Marks the first row as a header, which iTextSharp repeats at the top of each
                // page the table spans.
                table.HeaderRows = 1;

                string[] sHeaders = new string[noOfColumns];
                sHeaders[0] = "\n Time \n";
                for (int index = 1; index < noOfColumns; index++)
                {
                    // Each channel header stacks device, channel name and the unit "minute" on
                    // three lines.
                    sHeaders[index] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][index - 1].ToString() + "\n" +
                                ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][index - 1].ToString() + "\n" +
                                "minute";
                }
                ReportFormat.createTableHeaders(table, sHeaders);

                DateTime dt = new DateTime();
                int prevDay = -1;
                for (int row = 0; row < noOfRows; row++)
                {
                    // Timestamp = first row time + (row + F0 start index) × (second row time −
                    // first row time). Example: rows at 10:00:00 and 10:00:10, start index 3, row
                    // 2 gives 10:00:50. At least two batch rows are read.
                    if (ReportInputs.IsFilteredF0Calculation)
                        dt = new DateTime(DateTime.ParseExact(FilteredBatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks +
                                          (row + bcs.getF0DataStartIndex()) * ((DateTime.ParseExact(FilteredBatchDataTable.Rows[1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks) -
                                          (DateTime.ParseExact(FilteredBatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks)));
                    else
                        dt = new DateTime(DateTime.ParseExact(BatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks +
                                          (row + bcs.getF0DataStartIndex()) * ((DateTime.ParseExact(BatchDataTable.Rows[1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks) -
                                          (DateTime.ParseExact(BatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks)));
                    string str = null;
                    // A full-width date band is added whenever the date changes from the
                    // previous row. prevDay starts at -1, so the first row always gets a band.
                    if ((int)(dt.Ticks / TimeSpan.TicksPerDay) != prevDay)
                    {
                        str = dt.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk chunk = new Chunk(str, ReportConstants.DATA_TABLE_HEADER_FONT);
                        PdfPCell cell = new PdfPCell(new Phrase(chunk));
                        cell.BackgroundColor = BaseColor.LightGray;
                        cell.Border = 0;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        cell.Colspan = noOfColumns;
                        table.AddCell(cell);
                        prevDay = (int)(dt.Ticks / TimeSpan.TicksPerDay);
                    }
                    // Unlike the date band, the time of day is formatted without an explicit
                    // culture.
                    str = dt.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    ReportFormat.createCell(table, str, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                                            BaseColor.LightGray, 0,
                                            1, 5,
                                            ReportConstants.REPORT_TABLE_LEADING);
                    foreach (ChannelStatistics cs in selectedChannelsF0Statistics)
                    {
                        // A channel with fewer values than noOfRows gets empty cells for the
                        // remaining rows.
                        str = row < cs.getF0Values().Length ? string.Format(ReportInputs.GetPrecision, cs.getF0Values()[row]) : "";
                        // Every fifth data row (row indexes 4, 9, 14, …) is shaded; other value
                        // cells get no background, while the time cell is always light gray.
                        BaseColor bgColor = (row + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                        ReportFormat.createCell(table, str, false, ReportConstants.DATA_TABLE_TEXT_FONT, bgColor,
                                            0, 1, 5,
                                            ReportConstants.REPORT_TABLE_LEADING);
                    }
                }

                // Combined reports add the table directly; otherwise it goes into the chapter's
                // section after a spacer paragraph.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(table);
                }
                else
                {
                    section1.Add(new Paragraph(" "));
                    section1.Add(table);
                    document.Add(chapter);
                }

                // The graph and formula follow the table in the document, after it has been added.
                generateF0Graph(bISF0FhReport, selectedChannelsF0Statistics);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the longest F0 value array among the channels; an empty array gives 0 rows.
        /// </summary>
        private int getNoOfDataRows(ChannelStatistics[] selectedChannelsF0Statistics)
        {
            int maxNumberOfRows = 0;
            foreach (ChannelStatistics cs in selectedChannelsF0Statistics)
            {
                int numRows = cs.getF0Values().Length;
                if (numRows > maxNumberOfRows)
                    maxNumberOfRows = numRows;
            }
            return maxNumberOfRows;
        }

        /// <summary>
        /// Draws one bar per channel whose height is that channel's overall value from getF0Value,
        /// labelled "Ch " plus the channel number from ChannelDataTable in the same order. It then
        /// adds the parameter table and formula text.
        /// </summary>
        private void generateF0Graph(bool bISF0FhReport, ChannelStatistics[] channelStatistics)
        {
            ZedGraphControl graph = new ZedGraphControl();

            GraphPane myPane = graph.GraphPane;

            // Set the titles and axis labels 
            myPane.Title.Text = "Lethality Graph";
            myPane.XAxis.Title.Text = "Channels";
            myPane.YAxis.Title.Text = "Lethality Value";

            // Although named x, this array is passed to AddBar as the Y values with null X, so
            // bars are placed by index and named through the text axis.
            double[] x = new double[channelStatistics.Length];
            string[] labels = new string[channelStatistics.Length];

            for (int index = 0; index < channelStatistics.Length; index++)
            {
                x[index] = channelStatistics[index].getF0Value();
                labels[index] = "Ch " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][index].ToString();
            }

            // Generate a bar graph
            BarItem myCurve = myPane.AddBar("Curve", null, x, System.Drawing.Color.Blue);
            myCurve.Bar.Fill.Type = ZedGraph.FillType.Solid;

            // Ticks sit between labels, and labels are rotated 90 degrees so long channel names
            // fit under narrow bars.
            myPane.XAxis.MajorTic.IsBetweenLabels = true;
            myPane.XAxis.Scale.FontSpec.Angle = 90f;
            myPane.XAxis.Scale.TextLabels = labels;
            myPane.XAxis.Type = AxisType.Text;

            graph.BackColor = System.Drawing.Color.White;
            graph.BorderStyle = BorderStyle.FixedSingle;

            myPane.Legend.IsVisible = false;

            // Fill the axis background with a gradient
            myPane.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.FromArgb(255, 255, 166), 90f);

            // Fill the pane background with a color
            myPane.Fill = new Fill(System.Drawing.Color.FromArgb(250, 250, 255));

            // Add a count label above each bar
            BarItem.CreateBarLabels(myPane, false, "f0");

            // Make sure the Y axis is rescaled to accommodate actual data
            graph.AxisChange();

            // The chart is rendered at a fixed 500 by 250 pixels; if setting the size throws, the
            // chart, parameter table and formula are all skipped.
            int width = 500;
            int height = 250;
            try
            {
                graph.Width = width;
                graph.Height = height;
            }
            catch
            {
                return;
            }

            // img stays null if rendering or PNG conversion fails.
            Image img = null;
            try
            {
                // Trick to get graph in pdf with out removing the title
                img = Image.GetInstance(ReportConstants.ToPng(graph.GetImage()));
            }
            catch (System.Exception)
            { }

            Chapter chapter = new Chapter("", 0);
            chapter.NumberDepth = 0;
            Section section1 = chapter.AddSection("", 0);
            Paragraph para = new Paragraph("\n");
            section1.Add(para);
            section1.Add(img);
            // Landscape pages get a larger indent for the chart section.
            if (this.ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                section1.Indentation = 60f;
            else
                section1.Indentation = 10f;

            // multilevel header table
            int MAXCOLUMNS = 3;
            int noOfColumns = 2;
            // Two columns by three rows: a label and its value for base temperature, Z value and
            // calculation temperature.
            Table mlTable = new Table(noOfColumns, MAXCOLUMNS);
            mlTable.Padding = 3f;
            mlTable.TableFitsPage = true;
            mlTable.Width = 50f;
            mlTable.Padding = 0f;
            mlTable.Alignment = 1;
            mlTable.Border = 0;

            ReportFormat.createCell(mlTable, "Base Temperature", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
            // Values use the same GetPrecision format as the data table cells.
            ReportFormat.createCell(mlTable, string.Format(ReportInputs.GetPrecision, dBaseTemperature), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);
            ReportFormat.createCell(mlTable, "Z Value", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
            ReportFormat.createCell(mlTable, string.Format(ReportInputs.GetPrecision, dZValue), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);            
            ReportFormat.createCell(mlTable, "Lethality Calculation Temp.", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
            ReportFormat.createCell(mlTable, string.Format(ReportInputs.GetPrecision, dCalculationTemperature), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);            
            section1.Add(mlTable);

            para = new Paragraph("\n\n");
            section1.Add(para);

            Section section2 = chapter.AddSection("", 0);
            section2.Indentation = 0f;
            Paragraph para12;
            // The heading names sterilization for F0/Fh and depyrogenation for Fd.
            if (bISF0FhReport)
                para12 = new Paragraph("Formula for Lethality or Sterilization :");
            else
                para12 = new Paragraph("Formula for Depyrogenation :");

            Image img2 = null;
            try
            {
                MemoryStream ms = new MemoryStream();
                img2 = Image.GetInstance(ms.GetBuffer());
            }
            catch (System.Exception)
            { }

            // Sections 3 and 4 are indented 50 points, setting the image and legend in from the
            // heading in section 2.
            Section section3 = chapter.AddSection("", 0);
            section3.Indentation = 50f;

            Section section4 = chapter.AddSection("", 0);
            section4.Indentation = 50f;

            string str = "\n\n";
            // The legend names F0 when this is an F0/Fh report and IsF0Report is set, Fh for an
            // F0/Fh report without it, and Fd otherwise.
            if (bISF0FhReport && this.ReportInputs.IsF0Report)
                str += "Where,   F0 = number of equivalent minutes of steam sterilization at given base \n                       temperature.\n";
            else if (bISF0FhReport && !this.ReportInputs.IsF0Report)
                str += "Where,   Fh = number of equivalent minutes of heat sterilization at given base \n                       temperature.\n";
            else
                str += "Where,   Fd = number of equivalent minutes of steam depyrogenation at given base \n                       temperature.\n";
            str += "                dt = the time interval between successive temperature measurements in second.\n                ta = the observed temperature at that particular time in °C.\n                tb = base temperature in °C.\n     \t           Z  = it is measured in °C, and is the reciprocal of the slope of the thermal \n                       death curve for the target microorganism or spore.";
            
            Paragraph para10 = new Paragraph(str);
            
            // Combined reports add heading, image and legend directly, so the section indentation
            // does not apply there.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(para12);
                if (img2 != null)
                    document.Add(img2);
                document.Add(para10);
            }
            else
            {
                section2.Add(para12);
                if (img2 != null)
                    section3.Add(img2);
                section4.Add(para10);
                document.Add(chapter);
            }
        }

        /// <summary>
        /// Only the Document overload produces output; this overload always throws
        /// NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
