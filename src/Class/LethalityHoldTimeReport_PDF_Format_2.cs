/*
 * Builds the lethality (F0, Fh or Fd) section of a PDF report with iTextSharp. Generate stores the
 * target document and copies the Z value and temperatures for each requested report kind into
 * fields, then calls GenerateReport once per kind. GenerateReport gets per-channel lethality
 * series from BatchChannelStatistics and writes them as time-stamped tables, split into pages of
 * at most 20 channel columns. It then calls generateF0Graph, which adds a bar chart of each
 * channel's total lethality, a parameter table and the formula description. SetMargins picks
 * portrait or landscape A4 and writes either an inline title or a page break before each table
 * page.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using LMView.ChartGraph;
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ZedGraph;
namespace LMView.Class
{
   /// <summary>
   /// Format 2 implementation. The tables, graph and formula are all written through the document
   /// field, so Generate(Document) must run before any of the private methods.
   /// </summary>
   internal class LethalityHoldTimeReport_PDF_Format_2 : LethalityHoldTimeReport
    {

        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        /// <summary>
        /// Target document, set at the start of Generate and used by SetMargins and
        /// generateF0Graph, which take no document parameter.
        /// </summary>
        Document document;
        /// <summary>
        /// Z value, base temperature and calculation temperature for the report kind being written.
        /// Generate overwrites them before each GenerateReport call, and generateF0Graph prints
        /// them in its parameter table.
        /// </summary>
        private double dZValue;
        private double dBaseTemperature;
        private double dCalculationTemperature;
        


        /// <summary>
        /// Runs once per table page. It switches to landscape A4 when the channel table has more
        /// columns than fit in portrait, and to portrait A4 otherwise, with margins given as
        /// fractions of the page width and height.
        /// </summary>
        private void SetMargins()
        {
            // Resets the per-page channel limit that GenerateReport uses to split columns. It is
            // static and shared, so it stays 20 after this report as well.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            // Width and height are read before SetPageSize, so the margins are scaled from the
            // page size in effect when the call starts, not from the new one.
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            if (ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                     pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                     pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                     pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(PageSize.A4);

                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // In a combined report the section title is written inline below the previous content;
            // otherwise each table page starts on a new page.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph titlePageTopic = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                titlePageTopic.SetAlignment(ReportConstants.TITLE_PAGE_TOPIC_ALIGNMENT);
                document.Add(titlePageTopic);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }
        /// <summary>
        /// Method to generate the Lethality/(F0) Report.
        /// </summary>
        internal override void Generate(Document document)
        {
                // Must be set before GenerateReport runs, because that method reaches the document
                // only through this field.
                this.document = document;
                ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            // Both kinds may be requested. F0/Fh is written first, then Fd, each with its own Z
            // value and temperatures; the boolean tells the formula section which text to use.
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
        /// Writes the per-minute lethality table split into pages of channel columns, then the
        /// graph and formula. Any exception is passed on to the caller.
        /// </summary>
        private void GenerateReport(bool bISF0FhReport)
        {
            ChannelStatistics[] selectedChannelsF0Statistics = null;
            try
            {
                BatchChannelStatistics batchChannelStatistics = null;
                // When filtered calculation is on, the filtered table supplies both the statistics
                // and the row timestamps used below.
                if (ReportInputs.IsFilteredF0Calculation)
                    batchChannelStatistics = new BatchChannelStatistics(FilteredBatchDataTable, SelectedChannels);
                else
                    batchChannelStatistics = new BatchChannelStatistics(BatchDataTable, SelectedChannels);

                batchChannelStatistics.setZValue(dZValue);
                // Individual mode applies per-channel base and calculation temperatures. Otherwise
                // the batch-level setters are used, with the whole-batch flag passed through.
                if (ReportInputs.IsF0FDCalcIndividual)
                {
                    batchChannelStatistics.setIndividualBaseTemperature(dBaseTemperature);
                    batchChannelStatistics.setIndividualF0CalculationTemperature(dCalculationTemperature);
                }
                else
                {
                    batchChannelStatistics.setBaseTemperature(dBaseTemperature, ReportInputs.IsHoleBatchF0Calculation);
                    batchChannelStatistics.setF0CalculationTemperature(dCalculationTemperature, ReportInputs.IsHoleBatchF0Calculation);
                }
                selectedChannelsF0Statistics = batchChannelStatistics.getF0DataChannelStatistics();
                // Without statistics nothing is written for this kind, not even the graph.
                if (selectedChannelsF0Statistics == null)
                    return;

                // Pages are the ceiling of the channel count (batch columns minus one) over the
                // per-page limit. Example: 45 batch columns give 44 channels, and DivRem(44, 20)
                // is 2 remainder 4, so there are 3 pages.
                int reminder;

                // Calculating no.of partitions
                int partition = Math.DivRem(BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out reminder);

                if (reminder > 0)
                    partition++;

                // k is the 1-based position of the first channel on the current page: 1, 21 and 41
                // in the example above. Header i reads ChannelDataTable column i - 1, and data
                // reads statistics entry p - 1.
                int k = 1;

                for (int j = 0; j < partition; j++)
                {
                    // NumberDepth 0 keeps a chapter number from being printed. The chapter is only
                    // added to the document in the fixed-header layout.
                    Chapter chapter = new Chapter("", 1);
                    chapter.NumberDepth = 0;

                    Section section = chapter.AddSection("", 0);

                    SetMargins();

                    // In individual mode the row count is the longest channel series, because
                    // channels can differ in length. Otherwise every channel is taken to have the
                    // first channel's length.
                    int dRows = 0;
                    if (ReportInputs.IsF0FDCalcIndividual)
                        dRows = getNoOfDataRows(selectedChannelsF0Statistics);
                    else
                        dRows = selectedChannelsF0Statistics[0].getF0Values().Length;

                    int iColumns = BatchDataTable.Columns.Count;

                    // With 20 or more channels, full pages get 20 columns and the last page gets
                    // the rest (44 - 2*20 = 4 in the example). With fewer, all channels fit on one
                    // page; for example, 11 batch columns give 10 channel columns.
                    if ((BatchDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                    {
                        if ((j + 1) == partition)
                            iColumns = (BatchDataTable.Columns.Count - 1 - (j * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE));
                        else
                            iColumns = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        iColumns--;
                    }


                    // The extra column holds the time stamp. HeaderRows = 1 repeats the header row
                    // on each PDF page the table breaks across.
                    PdfPTable table = new PdfPTable(iColumns + 1);

                    table.WidthPercentage = 98;
                    table.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.SpacingBefore = 3f;
                    table.HeaderRows = 1;
                    string[] headers = new string[iColumns + 1];
                    headers[0] = "\n Time \n";

                    int index = 1;

                    for (int i = k; i < iColumns + k; i++)
                    {
                        // Each header shows the device name, the channel name and the word
                        // "minute", each on its own line.
                        headers[index++] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i - 1].ToString() + "\n"
                            + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() + "\nminute";
                    }

                    ReportFormat.createTableHeaders(table, headers);

                    DateTime dtEachRow;
                    // -1 never matches a real day number, so the first row always gets a date
                    // banner.
                    int prevDay = -1;
                    for (int i = 0; i < dRows; i++)
                    {
                        // Row time = first timestamp + (row + data start index) × (second
                        // timestamp − first timestamp), so a fixed sample interval taken from the
                        // first two rows is assumed, and at least two rows are needed. Example:
                        // 08:00:00 and 08:01:00 with start index 5 give 08:05:00 for row 0 and
                        // 08:06:00 for row 1.
                        if(ReportInputs.IsFilteredF0Calculation)
                            dtEachRow =new DateTime( DateTime.ParseExact(FilteredBatchDataTable.Rows[0][ReportConstants.BATCH_DATATABLE_TIMESTAMP_INDEX].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks + (i + batchChannelStatistics.getF0DataStartIndex()) * 
                                (DateTime.ParseExact(FilteredBatchDataTable.Rows[1][ReportConstants.BATCH_DATATABLE_TIMESTAMP_INDEX].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks - 
                                DateTime.ParseExact(FilteredBatchDataTable.Rows[0][ReportConstants.BATCH_DATATABLE_TIMESTAMP_INDEX].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks));
                        else
                        dtEachRow = new DateTime(DateTime.ParseExact(BatchDataTable.Rows[0][ReportConstants.BATCH_DATATABLE_TIMESTAMP_INDEX].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks + (i + batchChannelStatistics.getF0DataStartIndex()) *
                                (DateTime.ParseExact(BatchDataTable.Rows[1][ReportConstants.BATCH_DATATABLE_TIMESTAMP_INDEX].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks -
                                DateTime.ParseExact(BatchDataTable.Rows[0][ReportConstants.BATCH_DATATABLE_TIMESTAMP_INDEX].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks));

                        string strTimeStamp = null;

                        // A date banner row is inserted whenever the date changes.
                        if ((int)(dtEachRow.Ticks / TimeSpan.TicksPerDay) != prevDay)
                        {
                            strTimeStamp = dtEachRow.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);

                            Chunk chkTimeStamp = new Chunk(strTimeStamp, ReportConstants.DATA_TABLE_HEADER_FONT);
                            PdfPCell cellTS = new PdfPCell(new Phrase(chkTimeStamp));
                            cellTS.BackgroundColor = BaseColor.LightGray;
                            cellTS.Border = 0;
                            cellTS.HorizontalAlignment = Element.ALIGN_CENTER;
                            cellTS.Colspan = iColumns + 1;
                            table.AddCell(cellTS);

                            // The day number is the tick count divided by ticks per day, so the
                            // banner follows changes in the timestamp's calendar date.
                            prevDay = (int)(dtEachRow.Ticks / TimeSpan.TicksPerDay);
                        }
                        
                        strTimeStamp = dtEachRow.ToString(ReportConstants.TIME_STAMP_FORMAT);
                        ReportFormat.createCell(table, strTimeStamp, false, ReportConstants.DATA_TABLE_TEXT_FONT, BaseColor.LightGray, 0, 1, ReportConstants.TABLE_ALLLMT_BW, ReportConstants.REPORT_TABLE_LEADING );
                        

                        // n stays the data row index while p walks the channels on this page.
                        for (int p = k, n = i; p < iColumns + k; p++)
                        {
                            // In individual mode a shorter channel has no value past the end of
                            // its own array, and its cell is left blank.
                            string strCellDataValue = n < selectedChannelsF0Statistics[p - 1].getF0Values().Length
                                ? String.Format(ReportInputs.GetPrecision, selectedChannelsF0Statistics[p - 1].getF0Values()[n]) : "";
                            // Every fifth row (indexes 4, 9, 14 and so on) gets the block
                            // background; the other rows have none.
                            BaseColor strCellColor = ((n + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                            ReportFormat.createCell(table, strCellDataValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, strCellColor, 0, 1, ReportConstants.TABLE_ALLLMT_BW, ReportConstants.REPORT_TABLE_LEADING );
                        }
                    }
                    // The fixed-header layout puts the table into the chapter section after a
                    // blank line. Combined reports and non-fixed layouts add the table directly.
                    if (ReportInputs.IsCombineReport || !ReportInputs.IsFixedHeader)
                    {
                        document.Add(table);
                    }
                    else
                    {
                        section.Add(new Paragraph(" "));

                        section.Add(table);

                        document.Add(chapter);
                    }

                    // Moves k to the first channel of the next page.
                    k += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }
                // The graph and formula are written once per report kind, after all table pages.
                generateF0Graph(bISF0FhReport, selectedChannelsF0Statistics);
            }
            catch (Exception ex)
            { throw; }
        }

        /// <summary>
        /// Returns the length of the longest F0 series among the channels, or 0 for an empty array.
        /// </summary>
        private int getNoOfDataRows(ChannelStatistics[] selectedChannelsF0Statistics)
        {
            int dRows = 0;
            foreach (ChannelStatistics chanElem in selectedChannelsF0Statistics)
            {
                int ierror = chanElem.getF0Values().Length;
                if (ierror > dRows)
                    dRows = ierror;
            }
            return dRows;
        }

        private void generateF0Graph(bool bISF0FhReport, ChannelStatistics[] channelStatistics)
        {
            // The chart is drawn off-screen through a ZedGraph control and then turned into an
            // image for the PDF.
            ZedGraphControl zgc = new ZedGraphControl();
            GraphPane myPane = zgc.GraphPane;
            myPane.Title.Text = "Lethality Graph";
            myPane.XAxis.Title.Text = "Channels";
            myPane.YAxis.Title.Text = "Lethality Value";




            // One bar per channel, valued with the channel's total F0 and labelled from the
            // channel-number row of ChannelDataTable at the same index.
            double[] dvalues = new double[channelStatistics.Length];
            string[] stringLabel = new string[channelStatistics.Length];
            for (int j = 0; j < channelStatistics.Length; j++)
            {
                dvalues[j] = channelStatistics[j].getF0Value();
                stringLabel[j] = "Ch " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][j].ToString();
                
            }
            BarItem bar = null;

                // No X values are given, so bars are placed by index and named by the text labels
                // set below.
                bar = myPane.AddBar("Curve", null, dvalues, System.Drawing.Color.Blue);

                // Fill the bar with solid color
                bar.Bar.Fill.Type = ZedGraph.FillType.Solid;
                myPane.XAxis.MajorTic.IsBetweenLabels = true;
                myPane.XAxis.Scale.FontSpec.Angle = 90;
                myPane.XAxis.Scale.TextLabels = stringLabel;
                myPane.XAxis.Type = AxisType.Text;

            zgc.BackColor = System.Drawing.Color.White;

            zgc.BorderStyle = BorderStyle.FixedSingle;

            myPane.Legend.IsVisible = false;

            myPane.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.FromArgb(255, 255, 166), 90);
            myPane.Fill = new Fill(System.Drawing.Color.FromArgb(250, 250, 255));


            // Writes each bar's value on the chart using the precision format.
            BarItem.CreateBarLabels(myPane, false, ReportInputs.GetPrecisions);
            zgc.AxisChange();

            // The image is a fixed 520 × 300 pixels. If sizing the control throws, the method
            // returns and neither the graph nor the formula is written.
            int imageWidth = 520;
            int imageHeight = 300;
            try
            {

                zgc.Width = imageWidth;
                zgc.Height = imageHeight;
            }
            catch
            {
                return;
            }

            Image image = null;

            try
            {
                // If the image conversion throws, image stays null.
                image = Image.GetInstance(ReportConstants.ToPng(zgc.GetImage()));
            }
            catch (Exception ex) { }

            // Create a new Chapter instance.
            Chapter ichapter = new Chapter("", 0);
            ichapter.NumberDepth = 0;

            Section iSec = ichapter.AddSection("", 0);

            Paragraph ipara = new Paragraph("\n");
            iSec.Add(ipara);
            iSec.Add(image);

            // A wider indentation is used when the channel table exceeds the portrait limit,
            // matching the landscape page chosen in SetMargins.
            if (this.ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                iSec.Indentation = 60;
            else
                iSec.Indentation = 10;

            // Two-column, three-row parameter table holding the label and value for base
            // temperature, Z value and calculation temperature, in that order.
            int rows = 3;
            int columns = 2;
            Table table = new Table(columns, rows);
            table.Padding = 3;
            table.TableFitsPage = true;
            table.Width = 50;
            // Padding is set twice; the later value of 0 is the one in effect.
            table.Padding = 0;
            table.Alignment = Element.ALIGN_CENTER;
            table.Border = technikTableBorder.NoBorder;

            ReportFormat.createCell(table, "Base Temperature   ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
            ReportFormat.createCell(table, String.Format(ReportInputs.GetPrecision, dBaseTemperature), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);
            ReportFormat.createCell(table, "Z Value   ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
            ReportFormat.createCell(table, String.Format(ReportInputs.GetPrecision, dZValue), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);
            ReportFormat.createCell(table, "Lethality Calculation Temp.   ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
            ReportFormat.createCell(table, String.Format(ReportInputs.GetPrecision, dCalculationTemperature), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);

            iSec.Add(table);

            ipara = new Paragraph("\n\n");

            iSec.Add(ipara);

            Section eqSec = ichapter.AddSection("", 0);

            eqSec.Indentation = 0;

            Paragraph equationTitle;
            // The flag is true for the F0/Fh call and false for the Fd call.
            if (bISF0FhReport)
                equationTitle = new Paragraph("Formula for Lethality or Sterilization :");
            else
                equationTitle = new Paragraph("Formula for Depyrogenation :");

            Image eqImage = null;
            // Any failure here leaves eqImage null, and it is then skipped when the sections are
            // filled.
            try
            {
                MemoryStream memoryStream = new MemoryStream();

                eqImage = Image.GetInstance(memoryStream.GetBuffer());
            }
            catch (Exception ex) { }

            Section iTitle = ichapter.AddSection("", 0);

            iTitle.Indentation = 50;

            Section iSubTitle = ichapter.AddSection("", 0);
            iSubTitle.Indentation = 50;

            string desc = "\n\n";
            // The F0 or Fh wording depends on IsF0Report; the Fd wording is used for the
            // depyrogenation call.
            if (bISF0FhReport && ReportInputs.IsF0Report)
                desc += "Where,   F0 = number of equivalent minutes of steam sterilization at given base \n" +
                    "                       temperature.\n";
            else if (bISF0FhReport && !ReportInputs.IsF0Report)
                desc += "Where,   Fh = number of equivalent minutes of heat sterilization at given base \n" +
                    "                       temperature.\n";
            else
                desc += "Where,   Fd = number of equivalent minutes of steam depyrogenation at given base \n" +
                    "                       temperature.\n";
            desc += "                dt = the time interval between successive temperature measurements in second.\n" +
                    "                ta = the observed temperature at that particular time in °C.\n" +
                    "                tb = base temperature in °C.\n" +
                    "     \t           Z  = it is measured in °C, and is the reciprocal of the slope of the thermal \n" +
                    "                       death curve for the target microorganism or spore.";

            Paragraph eqDescription = new Paragraph(desc);

            // Combined reports add the formula title, image and description straight to the
            // document, so the chapter holding the chart and parameter table is added only in the
            // other branch. There, the items go into chapter sections and the chapter is added
            // once.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(equationTitle);
                if (eqImage != null)
                    document.Add(eqImage);
                document.Add(eqDescription);
            }
            else
            {
                eqSec.Add(equationTitle);

                if (eqImage != null)
                    iTitle.Add(eqImage);
                iSubTitle.Add(eqDescription);

                document.Add(ichapter);
            }

        }

        /// <summary>
        /// Not used by this report format.
        /// </summary>
        /// <returns></returns>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }        
    }
}
