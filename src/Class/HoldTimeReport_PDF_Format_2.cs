/*
 * Builds a two-chapter hold-time PDF with iTextSharp: a per-channel statistics table with a
 * min/max summary, then a conclusion page comparing acceptance criteria from ReportInputs with
 * measured values. Generate is the entry point; it stores the document, sets page size and
 * margins, copies the precision format plus the Z value and temperatures for the report type, then
 * calls generateHoldTimeReport and generateHoldTimeConclusionPage in that order. The first method
 * creates batchChannelStatistics and the second reads it again, so the conclusion page relies on
 * the report page having run first. Tables are filled cell by cell through
 * ReportFormat.createCell, so each row is complete only after as many cells as the table has
 * columns.
 */
using System;
using iTextSharp.text;
using System.IO;
using iTextSharp.text.pdf;
using System.Globalization;

namespace LMView.Class
{
    class HoldTimeReport_PDF_Format_2 : HoldTimeReport
    {
        #region  Private Members

        /// <summary>
        /// Set by Generate before anything else; SetMargins reads its page size and both page
        /// builders add their chapters to it.
        /// </summary>
        private Document document;
        /// <summary>
        /// Null until generateHoldTimeReport builds it; generateHoldTimeConclusionPage calls
        /// getHoldTimeChannelStatistics on it again.
        /// </summary>
        private BatchChannelStatistics batchChannelStatistics = null;
        /// <summary>
        /// Taken from ReportInputs.GetPrecision and used as the String.Format pattern for every
        /// temperature and lethality value on both pages.
        /// </summary>
        private string dataDisplayFormat;

           // Required data for conclusion page calculations
        private double dZValue;
        /// <summary>
        /// Together with dZValue these stay at their defaults unless Generate sees an F0/Fh or Fd
        /// report; the Fd branch runs second, so its values win when both flags are true.
        /// </summary>
        private double dBaseTemperature;
        private double dCalculationTemperature;
        #endregion
        #region Public Methods

        // Function to set margin.
        private void SetMargins()
        {
            // Width and height are read before the page size changes, so each margin is a fraction
            // of the size the document had on entry.
            float Pagewidth = document.PageSize.Width;
            float Pageheight = document.PageSize.Height;

            // More channel columns than MAXIMUM_CHANNELS_FOR_PORTRAIT selects rotated A4 with the
            // landscape margin fractions; otherwise upright A4 with the portrait ones. Left and
            // right scale by width, top and bottom by height.
            if (ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(Pagewidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                Pagewidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                Pageheight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                Pageheight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(PageSize.A4);
                document.SetMargins(Pagewidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                Pagewidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                Pageheight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                Pageheight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
        }



        // Function to create document
        internal override void Generate(Document document)
        {
            try
            {
                // Must be assigned before SetMargins, which works on this field rather than on the
                // parameter.
                this.document = document;
                SetMargins();

                dataDisplayFormat = ReportInputs.GetPrecision;

                // Selects which Z value and temperatures feed the statistics; with neither flag
                // set the fields keep whatever they held.
                if (ReportInputs.IsF0FhReport)
                {
                    dZValue = ReportInputs.ZValue;
                    dBaseTemperature = ReportInputs.BaseTemperature;
                    dCalculationTemperature = ReportInputs.CalculationTemperature;
                }

                // Checked after the F0/Fh branch, so it overwrites those values when both flags
                // are set.
                if (ReportInputs.IsFdReport)
                {
                    dZValue = ReportInputs.ZValueForFd;
                    dBaseTemperature = ReportInputs.BaseTemperatureForFd;
                    dCalculationTemperature = ReportInputs.CalculationTemperatureForFd;
                }

                // Order matters: this call creates batchChannelStatistics, which the conclusion
                // page reuses.
                generateHoldTimeReport();
                generateHoldTimeConclusionPage();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        // Method to generate Hold Time Report
        private void generateHoldTimeReport()
        {
            int iColumns;

            Chapter chapter; // This is the main chapter
            iTextSharp.text.Section section;

            // One untitled chapter with one untitled section holds both tables; NumberDepth 0
            // keeps iTextSharp from printing chapter numbers.
            chapter = new Chapter("", 1);
            chapter.NumberDepth = 0;
            section = chapter.AddSection("", 0);

            // One column per HoldTimeStatisticsParameter value plus a leading Channel column; an
            // enum with six values gives a seven-column table.
            iColumns = ((ReportConstants.HoldTimeStatisticsParameter[])Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter))).Length + 1;

            PdfPTable alarmValueTable1 = new PdfPTable(iColumns);
            //table element width
            alarmValueTable1.WidthPercentage = 100;
            alarmValueTable1.HorizontalAlignment = Element.ALIGN_CENTER;
            // The first row is a header row, so iTextSharp repeats it on each page the table
            // spans.
            alarmValueTable1.HeaderRows = 1;
            string[] strHoldTimeTableHeaders = new string[iColumns];

            // Despite its name this is a running column index: slot 0 holds Channel, and each
            // parameter writes its label at nullValue + 1 before the index advances.
            int nullValue = 0;
            strHoldTimeTableHeaders[nullValue] = "Channel";
            foreach (ReportConstants.HoldTimeStatisticsParameter parameter in Enum.GetValues(
                                        typeof(ReportConstants.HoldTimeStatisticsParameter)))
            {
                // The F0_VALUE column is labelled by report type: F0 if IsF0Report, else Fh if
                // IsF0FhReport, otherwise Fd.
                if (parameter == ReportConstants.HoldTimeStatisticsParameter.F0_VALUE)
                {
                    if (ReportInputs.IsF0Report) strHoldTimeTableHeaders[nullValue + 1] = "F0 Value";
                    else if (ReportInputs.IsF0FhReport) strHoldTimeTableHeaders[nullValue + 1] = "Fh Value";
                    else strHoldTimeTableHeaders[nullValue + 1] = "Fd Value";
                }
                else
                { strHoldTimeTableHeaders[nullValue + 1] = ReportConstants.getHoldTimeStatisticsLabel(parameter); }

                nullValue++;
            }

            ReportFormat.createTableHeaders(alarmValueTable1, strHoldTimeTableHeaders);



            // IsFilteredF0Calculation switches the source to FilteredBatchDataTable; otherwise
            // BatchDataTable is used, both limited to SelectedChannels.
            if (ReportInputs.IsFilteredF0Calculation) batchChannelStatistics = new BatchChannelStatistics(FilteredBatchDataTable, SelectedChannels);
            else batchChannelStatistics = new BatchChannelStatistics(BatchDataTable, SelectedChannels);

            // Required data for conclusion page calculations
            batchChannelStatistics.setZValue(dZValue);
            // The Z value and base temperature are passed in before the statistics are read;
            // individual mode uses setIndividualBaseTemperature, otherwise setBaseTemperature also
            // gets the whole-batch flag.
            if (ReportInputs.IsF0FDCalcIndividual)
            {
                batchChannelStatistics.setIndividualBaseTemperature(dBaseTemperature);
            }
            else
            {
                batchChannelStatistics.setBaseTemperature(dBaseTemperature, ReportInputs.IsHoleBatchF0Calculation);
            }

            ChannelStatistics[] lstChannelStatistics = batchChannelStatistics.getHoldTimeChannelStatistics();
            // With no statistics the method returns before adding its chapter, so the document
            // gets no report page; the conclusion page repeats the same check.
            if (lstChannelStatistics == null) return;



            //Creating table cells for each row
            string deviceSerialNo = "";
            // Each channel column of ChannelDataTable gives one pass: an optional device cell, the
            // channel-name cell, then one cell per statistics parameter.
            for (int j = 0; j < ChannelDataTable.Columns.Count; j++)
            {
                //Values for serial no column
                string device = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][lstChannelStatistics[j].getChannelIndex() - 1].ToString();
                string channel = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][lstChannelStatistics[j].getChannelIndex() - 1].ToString();
                // A device cell is written only when the device text differs from the previous
                // channel's; devices A, A, B produce device cells before the first and third
                // channels only.
                if (device != deviceSerialNo)
                {
                    ReportFormat.createCell(alarmValueTable1, device, true, ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, 5, -1f, 3f, 9);
                    deviceSerialNo = device;
                }

                string chIndex = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][j].ToString();
                ReportFormat.createCell(alarmValueTable1, chIndex, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);

                // Values for showing channel parameters
                foreach (ReportConstants.HoldTimeStatisticsParameter parameter in Enum.GetValues(
                                                                        typeof(ReportConstants.HoldTimeStatisticsParameter)))
                {
                    string chValue;
                    // The three time parameters hold tick counts, so they are wrapped in a
                    // DateTime and formatted with that parameter's pattern; a duration of
                    // 18,000,000,000 ticks (1,800 s) prints as 00:30:00 under a time pattern.
                    if (parameter == ReportConstants.HoldTimeStatisticsParameter.HOLD_START_TIME
                        || parameter == ReportConstants.HoldTimeStatisticsParameter.HOLD_STOP_TIME
                        || parameter == ReportConstants.HoldTimeStatisticsParameter.HOLD_DURATION)
                        chValue = new DateTime((Int64)lstChannelStatistics[j].getParameterValue(parameter)).ToString(
                                    ReportConstants.getHoldTimeStatisticsFormat(parameter));
                    else
                        chValue = string.Format(ReportConstants.getHoldTimeStatisticsFormat(parameter),
                                        lstChannelStatistics[j].getParameterValue(parameter));

                    ReportFormat.createCell(alarmValueTable1, chValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);
                }
            }

            // The filled per-channel table goes into the section before the summary table is
            // built.
            section.Add(alarmValueTable1);

            // Finding min,max temperature value difference
            double minTemperature = lstChannelStatistics[0].getMinVal();
            double maxTemperature = lstChannelStatistics[0].getMaxVal();
            // minChannel, maxChannel and the F0 indexes are positions in lstChannelStatistics;
            // they are later used as column indexes into ChannelDataTable to look up channel
            // numbers.
            int minChannel = 0;
            int maxChannel = 0;
            double minF0 = lstChannelStatistics[0].getF0Value();
            double maxF0 = lstChannelStatistics[0].getF0Value();
            int minF0Ch = 0;
            int maxF0Ch = 0;

            // Strict < and > keep the earliest channel on ties; minima 120.5, 120.1, 120.1 select
            // index 1.
            for (int j = 0; j < lstChannelStatistics.Length; j++)
            {
                if (lstChannelStatistics[j].getMinVal() < minTemperature)
                {
                    minTemperature = lstChannelStatistics[j].getMinVal();
                    minChannel = j;
                }
                if (lstChannelStatistics[j].getMaxVal() > maxTemperature)
                {
                    maxTemperature = lstChannelStatistics[j].getMaxVal();
                    maxChannel = j;
                }
            }

            // Same scan over lethality values; minF0 and maxF0 feed the F0, Fh or Fd summary lines
            // below.
            for (int j = 0; j < lstChannelStatistics.Length; j++)
            {
                if (lstChannelStatistics[j].getF0Value() < minF0)
                {
                    minF0 = lstChannelStatistics[j].getF0Value();
                    minF0Ch = j;
                }
                if (lstChannelStatistics[j].getF0Value() > maxF0)
                {
                    maxF0 = lstChannelStatistics[j].getF0Value();
                    maxF0Ch = j;
                }
            }


            // The summary is a two-column table at half page width: label cell, then value cell.
            iColumns = 2;
            // Showing Hold Time Max, Min , Max Deviation
            PdfPTable holdTimeTable = new PdfPTable(iColumns);
            // Size of the table as the page
            holdTimeTable.WidthPercentage = 50;
            holdTimeTable.HorizontalAlignment = Element.ALIGN_CENTER;
            holdTimeTable.SpacingBefore = 3.0f;

            // Positions map to channel numbers through the CHANNELNUMBER row; int.Parse throws if
            // that cell does not hold an integer.
            int minCh = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minChannel].ToString());
            int maxCh = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxChannel].ToString());
            int minFCh = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minF0Ch].ToString());
            int maxFCh = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxF0Ch].ToString());

            // Each summary line reads as a label in the header font followed by "value at Ch N"
            // formatted with dataDisplayFormat.
            ReportFormat.createCell(holdTimeTable, "Hold Time Min.", false, ReportConstants.TABLE_HEADER_FONT,
                null, 0, 2, -1, 8f);
            ReportFormat.createCell(holdTimeTable, " " + String.Format(dataDisplayFormat, minTemperature) + " at Ch " + minCh.ToString(), false,
                ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);

            ReportFormat.createCell(holdTimeTable, "Hold Time Max.", false, ReportConstants.TABLE_HEADER_FONT,
                null, 0, 2, -1, 8f);
            ReportFormat.createCell(holdTimeTable, " " + String.Format(dataDisplayFormat, maxTemperature) + " at Ch " + maxCh.ToString(), false,
                ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);

            ReportFormat.createCell(holdTimeTable, "Hold Time Max. Deviation", false, ReportConstants.TABLE_HEADER_FONT,
                null, 0, 2, -1, 8f);
            // Max deviation is the spread across all channels, highest maximum minus lowest
            // minimum: 121.8 and 120.9 give 0.9.
            ReportFormat.createCell(holdTimeTable, " " + String.Format(dataDisplayFormat, maxTemperature - minTemperature), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);

            // Only the label differs between the F0, Fh and Fd branches; all three print the same
            // minF0 and maxF0 values and channels.
            if (ReportInputs.IsF0Report)
            {
                ReportFormat.createCell(holdTimeTable, "Min. Lethality (F0) ", false,
                    ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
                ReportFormat.createCell(holdTimeTable, " " + String.Format(dataDisplayFormat, minF0) + " at Ch " + minFCh.ToString(), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);

                ReportFormat.createCell(holdTimeTable, "Max. Lethality (F0) ", false,
                    ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
                ReportFormat.createCell(holdTimeTable, " " + String.Format(dataDisplayFormat, maxF0) + " at Ch " + maxFCh.ToString(), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);
            }
            else if (ReportInputs.IsF0FhReport)
            {
                ReportFormat.createCell(holdTimeTable, "Min. Lethality (Fh) ", false,
                    ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
                ReportFormat.createCell(holdTimeTable, " " + String.Format(dataDisplayFormat, minF0) + " at Ch " + minFCh.ToString(), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);

                ReportFormat.createCell(holdTimeTable, "Max. Lethality (Fh) ", false,
                    ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
                ReportFormat.createCell(holdTimeTable, " " + String.Format(dataDisplayFormat, maxF0) + " at Ch " + maxFCh.ToString(), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);
            }
            else // Fd value
            {
                ReportFormat.createCell(holdTimeTable, "Min. Lethality (Fd) ", false,
                    ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
                ReportFormat.createCell(holdTimeTable, " " + String.Format(dataDisplayFormat, minF0) + " at Ch " + minFCh.ToString(), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);

                ReportFormat.createCell(holdTimeTable, "Max. Lethality (Fd) ", false,
                    ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
                ReportFormat.createCell(holdTimeTable, " " + String.Format(dataDisplayFormat, maxF0) + " at Ch " + maxFCh.ToString(), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);
            }
            // Adding in a blank line for spacing
            section.Add((new Paragraph(" ")));


            // The chapter is added to the document only after both tables are in its section.
            section.Add(holdTimeTable);
            document.Add(chapter);// Adding the report data
        }


        // Method to generate Hold Time Report
        private void generateHoldTimeConclusionPage()
        {
            Chapter chapter; // This is the main chapter
            iTextSharp.text.Section section;
            iTextSharp.text.Paragraph emtyParagraph = new iTextSharp.text.Paragraph("      "); // ForLineGaps
            
            chapter = new Chapter("", 1);
            chapter.NumberDepth = 0;
            section = chapter.AddSection("", 0);


            // Reuses the statistics object built by generateHoldTimeReport rather than building a
            // new one.
            ChannelStatistics[] lstChStatistics = batchChannelStatistics.getHoldTimeChannelStatistics();
            if (lstChStatistics == null) return;


            // Finding min, max , F0 value , F0Max temperature channel
            double minTemp = lstChStatistics[0].getMinVal();
            double maxTemp = lstChStatistics[0].getMaxVal();
            int minChnl = 0;
            int maxChnl = 0;
            double minF0 = lstChStatistics[0].getF0Value();
            double maxF0 = lstChStatistics[0].getF0Value();
            int minF0Ch = 0;
            int maxF0Ch = 0;
            // Here the scans start at index 1, since index 0 already seeds the extremes; ties
            // still keep the earliest channel.
            for (int i = 1; i < lstChStatistics.Length; i++)
            {
                if (lstChStatistics[i].getMinVal() < minTemp)
                {
                    minTemp = lstChStatistics[i].getMinVal();
                    minChnl = i;
                }
                if (lstChStatistics[i].getMaxVal() > maxTemp)
                {
                    maxTemp = lstChStatistics[i].getMaxVal();
                    maxChnl = i;
                }
            }

            for (int i = 1; i < lstChStatistics.Length; i++)
            {
                if (lstChStatistics[i].getF0Value() < minF0)
                {
                    minF0 = lstChStatistics[i].getF0Value();
                    minF0Ch = i;
                }
                if (lstChStatistics[i].getF0Value() > maxF0)
                {
                    maxF0 = lstChStatistics[i].getF0Value();
                    maxF0Ch = i;
                }
            }

            // Hold start, stop and duration come from the channel with the lowest lethality, not
            // from the channels with the temperature extremes.
            long chHoldDuration = lstChStatistics[minF0Ch].getHoldDuration();
            long chHoldStartTime = lstChStatistics[minF0Ch].getHoldStartTime();
            long chHoldStopTime = lstChStatistics[minF0Ch].getHoldStopTime();
            int iColumns;
            // Building Sterilization Properties Table

            iColumns = 3;
            // Three columns (parameter, acceptance criterion, actual value), so every row below
            // takes exactly three createCell calls in that order.
            PdfPTable tablepropTable = new PdfPTable(iColumns);
            // Size of the table as the page
            tablepropTable.WidthPercentage = 60;
            tablepropTable.HorizontalAlignment = Element.ALIGN_CENTER;
            tablepropTable.SpacingBefore = 0.0f;
            // The header row repeats on each page the table spans.
            tablepropTable.HeaderRows = 1;


            string[] strConclusionContent = new string[iColumns];
            // Loading data into Conclusion Table

            strConclusionContent[0] = "Parameter";
            strConclusionContent[1] = "Acceptance Criteria";
            strConclusionContent[2] = "Actual Value";


            // Creating table headers
            ReportFormat.createTableHeaders(tablepropTable, strConclusionContent);

            string displayValue = null;


            ReportFormat.createCell(tablepropTable, "Sterilization Temperature Min.", false,
                ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8f);
            // NaN marks an unset criterion or value, and such cells print -NA- instead of a
            // number.
            displayValue = double.IsNaN(ReportInputs.SterilizationTemperatureMin) ? "-NA-" : String.Format(dataDisplayFormat, ReportInputs.SterilizationTemperatureMin);
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT,
                null, 0, 1, -1, 8f);


            displayValue = double.IsNaN(minTemp) ? "-NA-" : String.Format(dataDisplayFormat, minTemp);
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT,
                null, 0, 1, -1, 8f);


            ReportFormat.createCell(tablepropTable, "Sterilization Temperature Max.", false,
                ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8f);
            displayValue = double.IsNaN(ReportInputs.SterilizationTemperatureMax) ? "-NA-" : String.Format(dataDisplayFormat, ReportInputs.SterilizationTemperatureMax);
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT,
                null, 0, 1, -1, 8f);

            displayValue = double.IsNaN(maxTemp) ? "-NA-" : String.Format(dataDisplayFormat, maxTemp);
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT,
                null, 0, 1, -1, 8f);


            ReportFormat.createCell(tablepropTable, "Sterilization Start Time", false,
                ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8f);
            // Start and stop times have no acceptance criterion, so their middle cells are always
            // -NA-.
            displayValue = "-NA-";
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT,
                null, 0, 1, -1, 8f);


            // Ticks become a DateTime formatted with the invariant culture, so the text does not
            // change with regional settings.
            displayValue = (new DateTime(chHoldStartTime)).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT,
                null, 0, 1, -1, 8f);


            ReportFormat.createCell(tablepropTable, "Sterilization Stop Time", false,
                ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8f);
            displayValue = "-NA-";
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT,
                null, 0, 1, -1, 8f);

            displayValue = (new DateTime(chHoldStopTime)).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT,
                null, 0, 1, -1, 8f);

            DateTime temp = new DateTime(0);
            ReportFormat.createCell(tablepropTable, "Sterilization Total Time Min.", false,
                ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8f);
            // SterilizationHoldTime is read as whole minutes: minutes × 60 × 10,000,000 gives
            // ticks of 100 ns, so "90" gives 54,000,000,000 ticks and prints as 01:30:00 under a
            // time pattern; long.Parse throws on non-numeric text.
            if (ReportInputs.SterilizationHoldTime != null && ReportInputs.SterilizationHoldTime != "")
            {
                long ticks = long.Parse(ReportInputs.SterilizationHoldTime) * 60 * 10000000;

                temp = new DateTime(ticks);
                ReportFormat.createCell(tablepropTable, temp.ToString(ReportConstants.TIME_STAMP_FORMAT),
                    false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8f);
            }
            else
            {
                ReportFormat.createCell(tablepropTable, " -NA- ", false, ReportConstants.TABLE_TEXT_FONT,
                    null, 0, 1, -1, 8f);
            }

            // The measured hold duration, already in ticks, uses the same DateTime conversion and
            // format as the criterion beside it.
            temp = new DateTime(chHoldDuration);
            ReportFormat.createCell(tablepropTable, temp.ToString(ReportConstants.TIME_STAMP_FORMAT),
                false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8f);

            // Writing minimum Lethality value (F0)
            ReportFormat.createCell(tablepropTable, "Minimum Lethality Value", false,
                ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8f);
            // The only lethality criterion is F0_FhValueMin; the maximum row gets a fixed -NA-
            // criterion.
            displayValue = double.IsNaN(ReportInputs.F0_FhValueMin) ? "-NA-" : String.Format(dataDisplayFormat, ReportInputs.F0_FhValueMin);
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8f);
            displayValue = double.IsNaN(minF0) ? "-NA-" : String.Format(dataDisplayFormat, minF0);
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8f);

            // Writing Maximum Lethality value (F0)
            ReportFormat.createCell(tablepropTable, "Maximum Lethality Value", false,
                ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8f);
            ReportFormat.createCell(tablepropTable, " -NA- ", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8f);
            
            displayValue = double.IsNaN(maxF0) ? "-NA-" : String.Format(dataDisplayFormat, maxF0);
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8f);

            ReportFormat.createCell(tablepropTable, "Control Channel", false,
                ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8f);
            // The Control Channel row has a -NA- criterion and a blank actual-value cell, which
            // completes the row.
            displayValue = " -NA- ";
            ReportFormat.createCell(tablepropTable, displayValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8f);

            ReportFormat.createCell(tablepropTable, "  ", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8f);

            // A blank paragraph before the table and a spacing paragraph after it separate it from
            // the headings.
            section.Add((new Paragraph(" ")));

            section.Add(tablepropTable);
            section.Add(emtyParagraph);
           
            // Adding Conclusion Comments , Images
            iTextSharp.text.Section section1 = chapter.AddSection("Formula for Lethality :", 0);
            // Two newlines leave space below the formula section.
            emtyParagraph = new iTextSharp.text.Paragraph("\n\n");

            iTextSharp.text.Image formularImage = null;
            try
            {
                MemoryStream imgStream = new MemoryStream();
                formularImage = iTextSharp.text.Image.GetInstance(imgStream.GetBuffer());
            }
            catch (Exception e) { }
            // If creating the image throws, formularImage stays null and the section holds only
            // the spacing paragraph.
            if (formularImage != null)
            {
                section1.Add(formularImage);
                formularImage.IndentationLeft = 80;
            }
            section1.Add(emtyParagraph);

            // The Conclusion section gets five blank paragraphs of room; the same paragraph object
            // is added each time.
            iTextSharp.text.Section section2 = chapter.AddSection("Conclusion :", 0);
            emtyParagraph = new iTextSharp.text.Paragraph("      ");


            section2.Add(emtyParagraph);
            section2.Add(emtyParagraph);
            section2.Add(emtyParagraph);
            section2.Add(emtyParagraph);
            section2.Add(emtyParagraph);


            // The Comments heading is added with no content of its own.
            iTextSharp.text.Section section3 = chapter.AddSection("Comments : ", 0);
            // As on the report page, the chapter is added only after all its sections are built.
            document.Add(chapter);

        }
        #endregion
        #region Not in Use
        /// <summary>
        /// Only the Document overload is used by this report; the string-returning Generate always
        /// throws NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
