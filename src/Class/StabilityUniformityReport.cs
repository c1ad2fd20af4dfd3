/*
 * Abstract base for the Stability & Uniformity report. Its static factory picks the concrete
 * subclass for the requested output format, and it keeps a report name that subclasses read and
 * callers may replace.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    abstract class StabilityUniformityReport : ReportTypes
    {
        string strReportName = "Stability & Uniformity";

        /// <summary>
        /// Returns the PDF or HTML subclass, and null for any other format, so callers must check
        /// the result before calling Generate.
        /// </summary>
        internal static StabilityUniformityReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                return new StabilityUniformityReport_PDF_Format_1();
            }
            else if (reportFormat == ReportConstants.ReportFormat.HTML)
            {
                return new StabilityUniformityReport_HTML_Format_1();
            }
            else
                return null;
        }

        public override string ReportName
        {
            get { return strReportName; }
            set { strReportName = value; }
        }

    }
}
