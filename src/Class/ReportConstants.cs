/*
 * Holds the report settings, layout values and fonts shared across the process. Most members are
 * public static fields rather than constants, so any code can change them at run time and every
 * later report sees the change. The date and time formats derive from
 * Constants.DATE_AND_TIME_FORMAT. Index fields tell report code where to find values in batch
 * tables, channel tables and margin arrays, and the fonts are created once through iTextSharp's
 * FontFactory. Helper methods turn enum values into labels and format strings, and images into PNG
 * bytes.
 */
using System;
using System.ComponentModel;
using System.IO;
using iTextSharp.text;

namespace LMView.Class
{
    /// <summary>
    /// Settings, layout values and fonts that every report section shares.
    /// </summary>
    public static class ReportConstants
    {
        /// <summary>
        /// Explicit values 0 to 2 keep each format's numeric code fixed even if the members are
        /// reordered.
        /// </summary>
        public enum ReportFormat { CSV = 0, PDF = 1, HTML = 2 }

        public enum ReportType
        {
            DATA_REPORT, DATA_GRAPH, ALARM_REPORT, ALARM_DATA_REPORT, ALARM_DATA_GRAPH, AVERAGE_REPORT,
            AVERAGE_SUMMARY_REPORT, STABILITY_UNIFORMITY_REPORT, F0_FH_REPORT, HOLD_TIME_REPORT, MKT_REPORT,
            CUSTOM_REPORT, EVENT_REPORT, AUDITTRAIL_REPORT, SUMMARY_REPORT, OBSERVATION_CONCLUSION
        }

        public enum ReportTemplates { FORMAT_1, FORMAT_2, FORMAT_3, FORMAT_4 }
        public enum ReportForIndustry { Pharma, Tyre, Rubber }
        public enum Precision { ZERO_DECIMAL_PLACE, ONE_DECIMAL_PLACE, TWO_DECIMAL_PLACE, THREE_DECIMAL_PLACE }
        public enum ReportInfoOn { AllPage, LastPage }
        public enum HeaderType { TEXT, IMAGE }

        public enum enumSensorType
        {
            [Description("Universal")]
            TYPE_UNIVERSAL
        }

        /// <summary>
        /// getChannelStatisticsLabel and ChannelStatistics.getParameterValue reach MKT through
        /// their default branch, so a member added here would also be treated as MKT there.
        /// </summary>
        public enum ChannelStatisticsParameter { MINIMUM_VALUE, MINIMUM_VALUE_TIME, MAXIMUM_VALUE, MAXIMUM_VALUE_TIME, AVERAGE, MKT }
        /// <summary>
        /// F0_VALUE is reached through the default branch of the label and value switches, so a new
        /// member would fall into it too.
        /// </summary>
        public enum HoldTimeStatisticsParameter { HOLD_START_TIME, HOLD_STOP_TIME, HOLD_DURATION, F0_VALUE }
        public enum PickReportParameter { }

        /// <summary>
        /// Read by the report factories' GetInstance; changing it switches the layout of every
        /// report created afterwards.
        /// </summary>
        public static ReportTemplates REPORT_TEMPLATES = ReportTemplates.FORMAT_2;
        public static ReportForIndustry REPORT_FOR_INDUSTRY = ReportForIndustry.Pharma;
        public static HeaderType CurrentHeaderType = HeaderType.TEXT;
        public static bool IsCumulativeCalculation;
        public static string sReportGeneratedBy = "";
        public static int MAXIMUM_CHANNELS_FOR_PAGE = 20;

        // Must equal Constants.DATE_AND_TIME_FORMAT: the tables hold their times as text in that format.
        public static string DATE_TIME_FORMAT { get { return Constants.DATE_AND_TIME_FORMAT; } }
        /// <summary>
        /// Splits the date-time format at its spaces: "dd/MM/yyyy HH:mm:ss" gives "dd/MM/yyyy" here
        /// and "HH:mm:ss" below. A format with no space makes TIME_STAMP_FORMAT throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static string DATE_STAMP_FORMAT { get { return DATE_TIME_FORMAT.Split(' ')[0]; } }
        public static string TIME_STAMP_FORMAT { get { return DATE_TIME_FORMAT.Split(' ')[1]; } }
        public static string TITLE_PAGE_TOPIC_ALIGNMENT = "center";

        /// <summary>
        /// The batch table keeps its time text in column 0. BatchRecordStatistics uses
        /// CHANNELNAME_INDEX as a row of the channel table, which holds one column per channel.
        /// </summary>
        public static int BATCH_DATATABLE_TIMESTAMP_INDEX = 0;
        public static int CHANNELDATATABLE_DEVICE_INDEX = 0;
        public static int CHANNELDATATABLE_CHANNELNUMBER_INDEX = 1;
        public static int CHANNELDATATABLE_CHANNELNAME_INDEX = 2;
        public static int CHANNELDATATABLE_CHANNELTAG_INDEX = 3;
        public static int CHANNELDATATABLE_CHANNELUNIT_INDEX = 4;

        /// <summary>
        /// Positions in the four-value margin arrays below and in the reports' Margins properties.
        /// </summary>
        public static int LEFT_MARGIN_INDEX = 0;
        public static int RIGHT_MARGIN_INDEX = 1;
        public static int TOP_MARGIN_INDEX = 2;
        public static int BOTTOM_MARGIN_INDEX = 3;
        /// <summary>
        /// The portrait and title arrays hold the same values as the default Margins of
        /// CustomReport and HoldTimeReport.
        /// </summary>
        public static float[] PORTRAIT_PAGE_MARGINS = { 0.08f, 0.03f, 0.02f, 0.02f };
        public static float[] LANDSCAPE_PAGE_MARGINS = { 0.05f, 0.03f, 0.03f, 0.03f };
        public static float[] TITLE_PAGE_MARGINS = { 0.08f, 0.03f, 0.02f, 0.02f };

        public static int MAXIMUM_CHANNELS_FOR_PORTRAIT = 6;
        public static int MAX_RECORDS_PER_PAGE = 40;
        public static int DEFAULT_COLSPAN = 1;
        public static int NO_BORDER = Rectangle.NO_BORDER;
        public static int TABLE_ALLLMT_BW = Element.ALIGN_MIDDLE;
        public static float REPORT_TABLE_LEADING = 1.1f;

        /// <summary>
        /// Each font is built once when the class loads and is shared by reference, so changing a
        /// property of one changes every table that uses it.
        /// </summary>
        public static Font REPORT_TITLE_FONT = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 18);
        public static Font REPORT_SUB_TITLE_FONT = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 14);
        public static Font TITLE_PAGE_TOPIC_FONT = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 13);
        public static Font TITLE_PAGE_SUB_TOPIC_FONT = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10);
        public static Font TITLE_PAGE_TEXT_FONT = FontFactory.GetFont(FontFactory.HELVETICA, 10);
        public static Font INDEX_HEADER_FONT = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 13);
        public static Font INDEX_TABLE_HEADER_FONT = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10);
        public static Font INDEX_TABLE_FONT = FontFactory.GetFont(FontFactory.HELVETICA, 10);
        public static Font TABLE_HEADER_FONT = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
        public static Font TABLE_TEXT_FONT = FontFactory.GetFont(FontFactory.HELVETICA, 8);
        public static Font DATA_TABLE_HEADER_FONT = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 7);
        public static Font DATA_TABLE_TEXT_FONT = FontFactory.GetFont(FontFactory.HELVETICA, 7);
        public static Font DATA_TABLE_TIME_STAMP_FONT = FontFactory.GetFont(FontFactory.HELVETICA, 7);
        public static Font DATA_TABLE_ALARM_TEXT_FONT = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 7, BaseColor.Red);
        public static BaseColor BLOCK_CELL_BACKGROUND = BaseColor.LightGray;

        /// <summary>A composite format with the given number of decimals, e.g. "{0:0.00}".</summary>
        public static string GetPrecision(int decimals)
        {
            // Zero or negative decimals give "{0:0}" and 3 gives "{0:0.000}", so
            // string.Format(GetPrecision(2), 3.14159) yields "3.14".
            return decimals <= 0 ? "{0:0}" : "{0:0." + new string('0', decimals) + "}";
        }

        public static string GetEnumDescription(Enum value)
        {
            return Constants.GetEnumDescription(value);
        }

        public static string getChannelStatisticsLabel(ChannelStatisticsParameter parameter)
        {
            // Any value not listed, including MKT, gets "MKT".
            switch (parameter)
            {
                case ChannelStatisticsParameter.MINIMUM_VALUE: return "Minimum";
                case ChannelStatisticsParameter.MINIMUM_VALUE_TIME: return "Minimum Time";
                case ChannelStatisticsParameter.MAXIMUM_VALUE: return "Maximum";
                case ChannelStatisticsParameter.MAXIMUM_VALUE_TIME: return "Maximum Time";
                case ChannelStatisticsParameter.AVERAGE: return "Average";
                default: return "MKT";
            }
        }

        public static string getHoldTimeStatisticsLabel(HoldTimeStatisticsParameter parameter)
        {
            switch (parameter)
            {
                case HoldTimeStatisticsParameter.HOLD_START_TIME: return "Hold Start Time";
                case HoldTimeStatisticsParameter.HOLD_STOP_TIME: return "Hold Stop Time";
                case HoldTimeStatisticsParameter.HOLD_DURATION: return "Hold Duration";
                default: return "F0 Value";
            }
        }

        /// <summary>
        /// Returns two kinds of format: date-time or time patterns for the time items and the
        /// duration, and the composite "{0:0.00}" for F0. The caller has to apply each kind its own
        /// way.
        /// </summary>
        public static string getHoldTimeStatisticsFormat(HoldTimeStatisticsParameter parameter)
        {
            switch (parameter)
            {
                case HoldTimeStatisticsParameter.HOLD_DURATION: return "HH:mm:ss";
                case HoldTimeStatisticsParameter.F0_VALUE: return "{0:0.00}";
                default: return DATE_TIME_FORMAT;
            }
        }

        public static string getPickReportLabel(PickReportParameter parameter)
        {
            return parameter.ToString();
        }

        /// <summary>The image as PNG bytes, the form iTextSharp's Image.GetInstance takes.</summary>
        public static byte[] ToPng(System.Drawing.Image image)
        {
            // The stream is disposed on return, after ToArray has already copied its contents into
            // the returned array.
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
