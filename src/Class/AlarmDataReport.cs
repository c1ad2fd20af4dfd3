using System;

namespace LMView.Class
{
    /// <summary>
    /// Base class where the functionality and parameters that are neccessary to generate the alarm data report are kept.
    /// </summary>
    internal abstract class AlarmDataReport : ReportTypes
    {
        /// <summary>
        /// Top, bottom, left and right margin for the page.
        /// </summary>
        public float[] Margins
        {
            get
            {
                return fPageMargins;
            }
            set
            {
                fPageMargins = value;
            }
        }

        /// <summary>
        /// Name of the report, which is displayed in the 1st page.
        /// This name is unique for all report, and can be used to get all the details of that particular report through the report manager.
        /// </summary>
        public override String ReportName
        {
            get
            {
                return strReportName;
            }
            set
            {
                strReportName = value;
            }
        }

        /// <summary>
        /// Get type of report to be generated. Its alarm data report.
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.ALARM_DATA_REPORT;
            }
        }

        /// <summary>
        /// Stores the margin required for the current page. These four fields represent the top, bottom, left and right 
        /// margin for the page.
        /// </summary>
        private float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };

        /// <summary>
        /// Name of the report, which can be displayed in the 1st page.
        /// This name is unique for all report, and can be used to get all the details of that particular report, through the report manager.
        /// </summary>
        private String strReportName = "Alarm Data Report";

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmDataReport"/> class.
        /// This is a protected constructor.
        /// </summary>
        protected AlarmDataReport() { }

        /// <summary>
        /// Generate the Report (PDF) /CSV
        /// </summary>
        internal static AlarmDataReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            // Only PDF output is supported; any other format, or a PDF template outside formats 1
            // to 4, yields null, so callers must check the result before use.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                {
                    return new AlarmDataReport_PDF_Format_1();
                }
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2 ||
                         ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 ||
                         ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                {
                    // Formats 2, 3 and 4 all share the format 3 table layout.
                    return new AlarmDataReport_PDF_Format_3();
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the report content into the given open iTextSharp document.
        /// </summary>
        internal abstract override void Generate(iTextSharp.text.Document document);

        /// <summary>
        /// Text (CSV) output entry point; the shown PDF subclass throws NotSupportedException here.
        /// </summary>
        internal abstract override String Generate();
    }
}
