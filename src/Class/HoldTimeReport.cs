/*
 * Chooses the PDF layout for a hold-time report. GetInstance reads the report format and the
 * global REPORT_TEMPLATES setting and returns a concrete HoldTimeReport_PDF_Format class, or null
 * for any non-PDF format. Subclasses supply both Generate methods. This class holds the page
 * margins and report name as mutable per-instance state and fixes ReportType to HOLD_TIME_REPORT.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

using LMView.Class;

namespace LMView.Class
{
    /// <summary>
    /// Base class for hold-time reports, with a factory that picks the layout.
    /// </summary>
    abstract class HoldTimeReport : ReportTypes
    {
        // default margins of the hold time report.
        private float[] fPageMargins = {0.08f, 0.03f, 0.02f, 0.02f};

        // default report name for hold time report
        private string strReportName = "Hold Time Report";

        internal static HoldTimeReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {

            // CSV and HTML fall through to null, so callers must handle a missing report.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new HoldTimeReport_PDF_Format_1();
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new HoldTimeReport_PDF_Format_2();
                // FORMAT_3 and FORMAT_4 both reuse the Format_2 layout.
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3)
                    return new HoldTimeReport_PDF_Format_2();
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new HoldTimeReport_PDF_Format_2();
            }
            return null;
        }

        internal abstract override string Generate();
        internal abstract override void Generate(Document document);

        /// <summary>
        /// Four values in left, right, top, bottom order, matching ReportConstants' margin indexes;
        /// the setter keeps the caller's array itself.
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
                return ReportConstants.ReportType.HOLD_TIME_REPORT;
            }
        }


    }
}
