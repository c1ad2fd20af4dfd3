/*
 * Renders a hold-time report into an iTextSharp Document as two chapters. The first is a
 * per-channel statistics table with a min/max summary. The second is an acceptance-criteria table
 * followed by formula, conclusion and comments headings. Generate receives the document, chooses
 * A4 portrait or landscape from the channel count, and copies the display format and, for Fh or Fd
 * reports, the Z value and temperatures into fields. generateHoldTimeReport builds a
 * BatchChannelStatistics from the batch data and keeps it in a field, and
 * generateHoldTimeConclusionPage reads that same object, so the two must run in this order. Each
 * chapter reaches the document only as its method's last step, so an early return adds nothing.
 */
using System;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Globalization;

namespace LMView.Class
{
    /// <summary>
    /// Only the Document overload of Generate produces output; the string overload throws.
    /// </summary>
    class HoldTimeReport_PDF_Format_1 : HoldTimeReport
    {
        /// <summary>
        /// Set at the start of Generate and read by SetMargins and both page builders; nothing here
        /// creates, opens or closes it.
        /// </summary>
        Document document;

        /// <summary>
        /// Composite format string from ReportInputs.GetPrecision; each summary number is passed to
        /// string.Format as argument {0}, so the format needs that placeholder for the number to
        /// appear.
        /// </summary>
        string dataDisplayFormat;
        /// <summary>
        /// Flag for Is F0 Report
        /// </summary>
        bool bISF0Report;
        /// <summary>
        /// The Z value and the base and calculation temperatures are filled by Generate from the Fh
        /// or Fd inputs; when neither flag is set they keep their current values, which are zero on
        /// a fresh instance.
        /// </summary>
        double dZValue;
        double dBaseTemperature;
        double dCalculationTemperature;
        /// <summary>
        /// Batch channel statistics object
        /// </summary>
        BatchChannelStatistics batchChannelStatistics = null;

        /// <summary>
        /// Switches to A4 landscape when there are more channel columns than
        /// MAXIMUM_CHANNELS_FOR_PORTRAIT, otherwise A4 portrait, and sets margins as fractions of
        /// the page: left and right scale the width, top and bottom the height.
        /// </summary>
        void SetMargins()
        {
            // Width and height are read before SetPageSize runs, so the fractions scale the page
            // size the document had on entry; for example a left fraction of 0.05 on a
            // 595-point-wide page gives a 29.75-point margin.
            float w = document.PageSize.Width;
            float h = document.PageSize.Height;

            // The comparison is strict, so a channel count equal to the limit stays portrait.
            if (ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
                document.SetMargins(w * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                w * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                h * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                h * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(iTextSharp.text.PageSize.A4);
                document.SetMargins(w * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                w * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                h * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                h * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }      
        }


        /// <summary>
        /// This funcition is used to generate hold time report in pdf format 
        /// </summary>
        internal override void Generate(Document document)
        {
            // Any exception during generation is passed on to the caller, and the document keeps
            // whatever was added before it.
            try
            {
                // Stored first because SetMargins and both page methods read the field rather than
                // a parameter.
                this.document = document;                
                // set page size and margins to the document
                SetMargins();
                dataDisplayFormat= ReportInputs.GetPrecision;
                // IsF0Report is not tested here, so a plain F0 report leaves the Z value and
                // temperatures unchanged.
                if (ReportInputs.IsF0FhReport)
                {
                    dZValue = ReportInputs.ZValue;
                    dBaseTemperature = ReportInputs.BaseTemperature;
                    dCalculationTemperature = ReportInputs.CalculationTemperature;
                }

                // This block runs after the Fh block, so if both flags are true the Fd inputs win.
                if (ReportInputs.IsFdReport)
                {
                    dZValue = ReportInputs.ZValueForFd;
                    dBaseTemperature = ReportInputs.BaseTemperatureForFd;
                    dCalculationTemperature = ReportInputs.CalculationTemperatureForFd;
                }

                // The conclusion page reuses the statistics object that generateHoldTimeReport
                // creates, so this order is required.
                generateHoldTimeReport();
                generateHoldTimeConclusionPage();

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This function is used to add hold time details to hold time report in pdf
        /// </summary>
        void generateHoldTimeReport()
        {
            // Empty title and NumberDepth 0 keep any chapter number or heading off the page; the
            // content goes into an untitled section.
            Chapter holdTimeChapter = new Chapter("", 1);
            holdTimeChapter.NumberDepth = 0;
            Section section = holdTimeChapter.AddSection("", 0);
            // One column per HoldTimeStatisticsParameter value plus the leading channel-name
            // column; the header row and each data row fill exactly this many cells.
            int numberOfColumns = Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter)).Length + 1; // +1 for channel name

             // column is created for each channel - channel headers
            int totalColumns = ChannelDataTable.Columns.Count;
            int[] columnWidths = new int[] {10, 12, 12, 10, 10, 10, 10, 10, 10};
           
            // cerate table
            PdfPTable table = new PdfPTable(numberOfColumns);
            table.WidthPercentage = 100;
            table.HorizontalAlignment = Element.ALIGN_CENTER;
            // The first row is repeated at the top of each page the table spans.
            table.HeaderRows = 1;

            // cell table header for column
            string[] headers = new string[numberOfColumns]; 
             int index = 0;
             headers[index++] = "Channel";
             // Walks the enum in declaration order, the same order used for the data cells below,
             // so each header sits over its values.
             foreach (ReportConstants.HoldTimeStatisticsParameter type in Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter)))
             {
                 // The F0_VALUE label follows the report kind: IsF0Report is tested first, then
                 // IsF0FhReport, and any other report is labelled Fd.
                 if (type == ReportConstants.HoldTimeStatisticsParameter.F0_VALUE)
                 {
                     if(ReportInputs.IsF0Report)
                        headers[index++] = "F0 Value";
                     else if(ReportInputs.IsF0FhReport)
                        headers[index++] = "Fh Value";
                     else
                        headers[index++] = "Fd Value";

                 }
                 else
                 {
                      headers[index++] = ReportConstants.getHoldTimeStatisticsLabel(type);
                 }  
             }
            ReportFormat.createTableHeaders(table, headers);

            // Kept in the field so generateHoldTimeConclusionPage reads the same results; the Z
            // value and base temperature are set before the statistics are requested.
            batchChannelStatistics = new BatchChannelStatistics(BatchDataTable, SelectedChannels);
            batchChannelStatistics.setZValue(dZValue);
            batchChannelStatistics.setBaseTemperature(dBaseTemperature, ReportInputs.IsHoleBatchF0Calculation);

            ChannelStatistics[] holdTimeStatistics = batchChannelStatistics.getHoldTimeChannelStatistics();

            // A null result ends the method before document.Add, so this chapter is left out
            // entirely, while Generate still goes on to the conclusion page.
            if (holdTimeStatistics == null) return;
             
            // Each ChannelDataTable column is one channel, and holdTimeStatistics[i] is read with
            // the same index, so the statistics array needs an entry for every column, in the same
            // order.
            for (int i = 0; i < ChannelDataTable.Columns.Count; i++)
            {
                string name = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i].ToString();
                ReportFormat.createCell(table, name, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5,
                    ReportConstants.REPORT_TABLE_LEADING);
                foreach (ReportConstants.HoldTimeStatisticsParameter type in Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter)))
                {
                    string cVal = "";
                      
                        // Start, stop and duration are treated as DateTime ticks of 100 ns. A
                        // 90-minute duration is 54,000,000,000 ticks, which a format of HH:mm
                        // shows as 01:30. A time-only format shows a duration of a day or more
                        // without its whole days.
                        if(type==ReportConstants.HoldTimeStatisticsParameter.HOLD_START_TIME ||
                            type==ReportConstants.HoldTimeStatisticsParameter.HOLD_STOP_TIME  ||
                            type==ReportConstants.HoldTimeStatisticsParameter.HOLD_DURATION)
                             cVal = new DateTime((long)(holdTimeStatistics[i].getParameterValue(type))).ToString(ReportConstants.getHoldTimeStatisticsFormat(type));
                        else 
                            cVal = string.Format(ReportConstants.getHoldTimeStatisticsFormat(type), holdTimeStatistics[i].getParameterValue(type));

                    ReportFormat.createCell(table, cVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5,
                        ReportConstants.REPORT_TABLE_LEADING);
                }
            }

            // The blank paragraph puts a line of space above the table.
            section.Add(new Paragraph(" "));
            section.Add(table);

            // Minimum and maximum are seeded from the first channel. Strict < and > keep the
            // earliest channel when values tie. An empty array throws here, and the exception is
            // passed on by the catch in Generate.
            double holdTimeMin = holdTimeStatistics[0].getMinVal();
            double holdTimeMax = holdTimeStatistics[0].getMaxVal();
            int minHoldTimeChannelIndex=0;
            int maxHoldTimeChannelIndex=0;

            double F0ValueMin = holdTimeStatistics[0].getF0Value();
            double F0ValueMax = holdTimeStatistics[0].getF0Value();
            int minF0ChannelIndex = 0;
            int maxF0ChannelIndex = 0;

             // This pass starts at 0, so the first channel is compared with its own seed values,
             // which changes nothing.
             for (int i = 0; i < holdTimeStatistics.Length; i++)
             {
                 // The hold-time extremes come from two different calls: the smallest per-channel
                 // getMinVal and the largest per-channel getMaxVal, which may be on different
                 // channels.
                 if (holdTimeStatistics[i].getMinVal() < holdTimeMin)
                 {
                     holdTimeMin = holdTimeStatistics[i].getMinVal();
                     minHoldTimeChannelIndex = i;
                 }
                 if (holdTimeStatistics[i].getMaxVal() > holdTimeMax)
                 {
                     holdTimeMax = holdTimeStatistics[i].getMaxVal();
                     maxHoldTimeChannelIndex = i;
                 }
             }

             // Lethality extremes use getF0Value for both minimum and maximum, whatever the report
             // kind.
             for (int i = 0; i < holdTimeStatistics.Length; i++)
             {
                 if (holdTimeStatistics[i].getF0Value() < F0ValueMin)
                 {
                     F0ValueMin = holdTimeStatistics[i].getF0Value();
                     minF0ChannelIndex = i;
                 }
                 if (holdTimeStatistics[i].getF0Value() > F0ValueMax)
                 {
                     F0ValueMax = holdTimeStatistics[i].getF0Value();
                     maxF0ChannelIndex = i;
                 }
             }
             totalColumns = 5;
             numberOfColumns = 2;

            // Two columns at half the page width: each label cell is followed by its value cell,
            // so every pair of createCell calls forms one row.
            PdfPTable holdTimeMinMax = new PdfPTable(numberOfColumns);
            holdTimeMinMax.WidthPercentage = 50;
            holdTimeMinMax.HorizontalAlignment = Element.ALIGN_CENTER;
            holdTimeMinMax.SpacingBefore = 3;

            // The winning indices are positions in the statistics array, reused as
            // ChannelDataTable column indices to read the channel number; int.Parse throws
            // FormatException if that cell is not an integer, and the exception leaves through
            // Generate.
            int minHoldTimeChannelNumber = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minHoldTimeChannelIndex].ToString());
            int maxHoldTimeChannelNumber = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxHoldTimeChannelIndex].ToString());
            int minF0ChannelNumber = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minF0ChannelIndex].ToString());
            int maxF0ChannelNumber = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxF0ChannelIndex].ToString());

            // Hold Time Min
            ReportFormat.createCell(holdTimeMinMax, "Hold Time Min. ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2);
            ReportFormat.createCell(holdTimeMinMax, " " + string.Format(dataDisplayFormat, holdTimeMin) + " at Ch " + minHoldTimeChannelNumber.ToString(),
                false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0);

            // Hold Time Max
           ReportFormat.createCell(holdTimeMinMax, "Hold Time Max. ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2);
            ReportFormat.createCell(holdTimeMinMax, " " + string.Format(dataDisplayFormat, holdTimeMax) + " at Ch " + maxHoldTimeChannelNumber.ToString(),
                false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0);

            // Hold Time Deviation
            ReportFormat.createCell(holdTimeMinMax, "Hold Time Max. Deviation ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2);
            // Deviation is maximum minus minimum, e.g. 121.4 and 120.6 give 0.8 before formatting.
            ReportFormat.createCell(holdTimeMinMax, " " + string.Format(dataDisplayFormat, (holdTimeMax - holdTimeMin)) ,
                false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0); 
       
             // F0 Min
           if (ReportInputs.IsF0Report)
           {
               ReportFormat.createCell(holdTimeMinMax, "Min. Lethality (F0) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2);
               ReportFormat.createCell(holdTimeMinMax, " " + string.Format(dataDisplayFormat, F0ValueMin) + " at Ch " + minF0ChannelNumber.ToString(),
                   false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0);

               // F0 Max
               ReportFormat.createCell(holdTimeMinMax, "Max. Lethality (F0) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2);
               ReportFormat.createCell(holdTimeMinMax, " " + string.Format(dataDisplayFormat, F0ValueMax) + " at Ch " + maxF0ChannelNumber.ToString(),
                   false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0);
           }
           else if (ReportInputs.IsF0FhReport)
           {
               ReportFormat.createCell(holdTimeMinMax, "Min. Lethality (Fh) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2);
               ReportFormat.createCell(holdTimeMinMax, " " + string.Format(dataDisplayFormat, F0ValueMin) + " at Ch " + minF0ChannelNumber.ToString(),
                   false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0);

               // F0 Max
               ReportFormat.createCell(holdTimeMinMax, "Max. Lethality (Fh) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2);
               ReportFormat.createCell(holdTimeMinMax, " " + string.Format(dataDisplayFormat, F0ValueMax) + " at Ch " + maxF0ChannelNumber.ToString(),
                   false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0);
           }
           else
           {
               ReportFormat.createCell(holdTimeMinMax, "Min. Lethality (Fd) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2);
               ReportFormat.createCell(holdTimeMinMax, " " + string.Format(dataDisplayFormat, F0ValueMin) + " at Ch " + minF0ChannelNumber.ToString(),
                   false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0);

               // F0 Max
               ReportFormat.createCell(holdTimeMinMax, "Max. Lethality (Fd) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2);
               ReportFormat.createCell(holdTimeMinMax, " " + string.Format(dataDisplayFormat, F0ValueMax) + " at Ch " + maxF0ChannelNumber.ToString(),
                   false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0);
           }         
            section.Add(holdTimeMinMax);

            // Only here does the chapter reach the document.
            document.Add(holdTimeChapter);
        }

        /// <summary>
        /// This function is used to add hold time values to hold time report sheet
        /// </summary>
        void generateHoldTimeConclusionPage()
        {
            // Builds the second chapter the same unnumbered way from the batchChannelStatistics
            // field; if generateHoldTimeReport has not run, the field is still null and the call
            // below throws NullReferenceException.
            Chapter holdTimeChapter = new Chapter("", 1);
            holdTimeChapter.NumberDepth = 0;
            Section section = holdTimeChapter.AddSection("", 0);

            iTextSharp.text.Paragraph para = new iTextSharp.text.Paragraph("      "); 

            ChannelStatistics[] holdTimeStatistics = batchChannelStatistics.getHoldTimeChannelStatistics();

            // A null result returns before document.Add, so no conclusion chapter is written; an
            // empty array throws at the next line.
            if (holdTimeStatistics == null)
                return;

            double holdTimeMin = holdTimeStatistics[0].getMinVal();
            double holdTimeMax = holdTimeStatistics[0].getMaxVal();
            int minHoldTimeChannelIndex=0;
            int maxHoldTimeChannelIndex = 0;

            double F0ValueMin = holdTimeStatistics[0].getF0Value();
            double F0ValueMax = holdTimeStatistics[0].getF0Value();
            int minF0ChannelIndex=0;
            int maxF0ChannelIndex = 0;

            // These loops start at 1 because the seeds already hold entry 0; ties keep the earlier
            // channel, as in the first chapter.
            for (int i = 1; i < holdTimeStatistics.Length; i++)
            {
                if (holdTimeStatistics[i].getMinVal() < holdTimeMin)
                {
                    holdTimeMin = holdTimeStatistics[i].getMinVal();
                    minHoldTimeChannelIndex  = i;
                }
                if (holdTimeStatistics[i].getMaxVal() > holdTimeMax)
                {
                    holdTimeMax = holdTimeStatistics[i].getMaxVal();
                    maxHoldTimeChannelIndex = i;
                }
            }

            for (int i = 1; i < holdTimeStatistics.Length; i++)
            {
                if (holdTimeStatistics[i].getF0Value() < F0ValueMin)
                {
                    F0ValueMin = holdTimeStatistics[i].getF0Value();
                    minF0ChannelIndex = i;
                }
                if (holdTimeStatistics[i].getF0Value() > F0ValueMax)
                {
                    F0ValueMax = holdTimeStatistics[i].getF0Value();
                    maxF0ChannelIndex = i;
                }
            }


            // holdtime total days
            long htd = holdTimeStatistics[minF0ChannelIndex].getHoldDuration();
            // Start time, stop time and the duration above all come from the channel with the
            // lowest lethality value, not from the channels holding the hold-time extremes.
            long htStartTime = holdTimeStatistics[minF0ChannelIndex].getHoldStartTime();
            long htStopTime = holdTimeStatistics[minF0ChannelIndex].getHoldStopTime();
            
            int numberOfColumns = 3;
            // Three columns: parameter label, acceptance criterion from ReportInputs, and the
            // measured value; each row adds exactly three cells in that order.
            PdfPTable table = new PdfPTable(numberOfColumns);
            table.WidthPercentage = 60;
            table.HorizontalAlignment = Element.ALIGN_CENTER;
            table.SpacingBefore = 0;
            table.HeaderRows = 1;

            string[] headers = { "Parameter", "Acceptance Criteria", "Actual Value" };
            ReportFormat.createTableHeaders(table, headers);
            string value = null;
            ReportFormat.createCell(table, "Sterilization Temperature Min.", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0);
            // A NaN criterion or NaN measured value prints -NA- instead of a number.
            value = (Double.IsNaN(ReportInputs.SterilizationTemperatureMin) ? "-NA-" : string.Format(dataDisplayFormat, ReportInputs.SterilizationTemperatureMin));
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);
            // The measured temperature minimum and maximum are the smallest getMinVal and the
            // largest getMaxVal across all channels.
            value = (Double.IsNaN(holdTimeMin) ? "-NA-" : string.Format(dataDisplayFormat, holdTimeMin));
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);

            ReportFormat.createCell(table, "Sterilization Temperature Max.", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0);
            value = (Double.IsNaN(ReportInputs.SterilizationTemperatureMax) ? "-NA-" : string.Format(dataDisplayFormat, ReportInputs.SterilizationTemperatureMax));
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);
            value = (Double.IsNaN(holdTimeMax) ? "-NA-" : string.Format(dataDisplayFormat, holdTimeMax));
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);

            ReportFormat.createCell(table, "Sterilization Start Time", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0);
            // Start and stop times have no criterion, so the middle column is a fixed -NA-.
            value = "-NA-";
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);
            // The invariant culture keeps the date text independent of the machine's regional
            // settings.
            value = new DateTime(htStartTime).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);

            ReportFormat.createCell(table, "Sterilization Stop Time", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0);
            value = "-NA-";
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);
            value = new DateTime(htStopTime).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);

            DateTime  delayedHoldSTATIM = new DateTime(0);

            ReportFormat.createCell(table, "Sterilization Total Time Min.", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0);
            // The criterion is a count of minutes held as text; null or empty gives -NA-.
            if (ReportInputs.SterilizationHoldTime != null && ReportInputs.SterilizationHoldTime != "")
            {

                // Minutes become ticks as 60 seconds times 10,000,000 ticks per second, so "15"
                // gives 9,000,000,000 ticks, shown through a DateTime with TIME_STAMP_FORMAT. Text
                // that is not an integer makes long.Parse throw, and the exception leaves through
                // Generate.
                long stHT= long.Parse(ReportInputs.SterilizationHoldTime) * 60 * 10000000;
                delayedHoldSTATIM = new DateTime(stHT);
                ReportFormat.createCell(table, delayedHoldSTATIM.ToString(ReportConstants.TIME_STAMP_FORMAT), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);
                
            }
            else
            {
                ReportFormat.createCell(table, " -NA- ", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);
            }

            // The measured total time is the hold duration of the lowest-lethality channel,
            // formatted the same way.
            delayedHoldSTATIM = new DateTime(htd);
            ReportFormat.createCell(table, delayedHoldSTATIM.ToString(ReportConstants.TIME_STAMP_FORMAT), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);
            // HoldTime Total days
  
            ReportFormat.createCell(table, "Minimum Lethality Value", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0);
            // The minimum lethality criterion comes from F0_FhValueMin for every report kind.
            value = (Double.IsNaN(ReportInputs.F0_FhValueMin) ? "-NA-" : string.Format(dataDisplayFormat, ReportInputs.F0_FhValueMin));
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);
            value = (Double.IsNaN(F0ValueMin) ? "-NA-" : string.Format(dataDisplayFormat, F0ValueMin));
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);

          
            ReportFormat.createCell(table, "Maximum Lethality Value", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0);
            // Maximum lethality has no acceptance criterion in this layout.
            ReportFormat.createCell(table, " -NA- ", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);
            value = (Double.IsNaN(F0ValueMax) ? "-NA-" : string.Format(dataDisplayFormat, F0ValueMax));
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);

            ReportFormat.createCell(table, "Control Channel", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0);
            value = (" -NA- ");
            ReportFormat.createCell(table, value, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);

            // Fills the third column of the Control Channel row; iTextSharp does not draw a last
            // row that has fewer cells than the table has columns.
            ReportFormat.createCell(table, "  ", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1);

            section.Add(new Paragraph(" "));
            section.Add(table);
            // Adds blank space between the table and the formula heading.
            section.Add(para);

            // A new section titled for the lethality formula; depth 0 keeps it unnumbered.
            section = holdTimeChapter.AddSection("Formula for Lethality :", 0);
            para = new Paragraph("\n\n");
            Image img = null;
            {
                // Any exception while building the image is discarded, leaving img null, so the
                // section keeps only its title and blank lines.
                try
                {
                    System.IO.MemoryStream memStream = new System.IO.MemoryStream();
                    img = iTextSharp.text.Image.GetInstance(memStream.GetBuffer());
                }
                catch (Exception)
                {
                }
                if (img != null)
                {
                    section.Add(img);
                    img.IndentationLeft = 80;
                }
            }
            section.Add(para);
            // The same Paragraph instance is added five times to leave blank writing space under
            // the Conclusion heading.
            Section emptySec = holdTimeChapter.AddSection("Conclusion :", 0);
            para = new Paragraph("      ");
            emptySec.Add(para);
            emptySec.Add(para);
            emptySec.Add(para);
            emptySec.Add(para);
            emptySec.Add(para);

            // The Comments section holds only its title.
            Section conclusionSec = holdTimeChapter.AddSection("Comments : ", 0);

            // The whole conclusion chapter is added to the document only at this point.
            document.Add(holdTimeChapter);
        }

        /// <summary>
        /// Text output is not offered by this layout; callers must use the Document overload.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
