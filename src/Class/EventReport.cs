/*
 * Base for event reports, with a factory that returns EventReport_PDF_Format_1 for the PDF format
 * and null for any other, plus a default title, margin fractions and the EVENT_REPORT type.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    abstract class EventReport : ReportTypes
    {
        /// <summary>
        /// Default margin fractions exposed through Margins; the PDF subclass takes its margins
        /// from ReportConstants instead.
        /// </summary>
        float[] fPageMargins = new float[] { .08f, .03f, .02f, .02f };
        internal abstract override void Generate(Document document);
        internal abstract override string Generate();

        string strReportName = "Event Report";

        internal static EventReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                return new EventReport_PDF_Format_1();
            }
            return null;
        }

        public float[] Margins
        {
            get { return fPageMargins; }
            set { fPageMargins = value; }
        }

        public override string ReportName { get { return strReportName; } set { strReportName = value; } }

        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.EVENT_REPORT; }
        }
    }
}
