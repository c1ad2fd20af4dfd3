/*
 * Chooses the PDF layout for a custom report. GetInstance looks at the report format and the
 * global REPORT_TEMPLATES setting and returns a concrete CustomReport_PDF_Format class, or null
 * for any non-PDF format. Subclasses supply both Generate methods. This class keeps the page
 * margins and report name as mutable per-instance state and fixes ReportType to CUSTOM_REPORT.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

using LMView.Class;

namespace LMView.Class
{
    /// <summary>
    /// Base class for custom (tag) reports, with a factory that picks the layout.
    /// </summary>
    abstract class CustomReport : ReportTypes
    {
        // default margins of the custom report.
        private float[] fPageMargins = {0.08f, 0.03f, 0.02f, 0.02f};

        // default report name for custom report
        private string strReportName = "Custom Report";

        internal static CustomReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {

            // CSV and HTML fall through to null, so callers must handle a missing report.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new CustomReport_PDF_Format_1();
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new CustomReport_PDF_Format_2();
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3)
                    return new CustomReport_PDF_Format_3();
                // FORMAT_4 also gets the Format_3 layout.
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new CustomReport_PDF_Format_3();
            }
            return null;
        }

        internal abstract override string Generate();
        internal abstract override void Generate(Document document);

        /// <summary>
        /// Four values in left, right, top, bottom order, matching ReportConstants' margin indexes;
        /// the setter stores the caller's array itself, not a copy.
        /// </summary>
        internal float[] Margins
        {
            get
            {
                return this.fPageMargins;
            }
            set
            {
                this.fPageMargins = value;
            }
        }

        public override string ReportName
        {
            get
            {
                return this.strReportName;
            }
            set
            {
                this.strReportName = value;
            }
        }

        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.CUSTOM_REPORT;
            }
        }


    }
}
