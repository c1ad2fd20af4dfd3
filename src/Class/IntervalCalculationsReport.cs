/*
 * Base for interval-calculation reports: GetInstance picks a concrete PDF class from the global
 * REPORT_TEMPLATES setting, and the base holds page margins, a settable report name and a fixed
 * report type.
 */
using iTextSharp.text;

namespace LMView.Class
{
    abstract class IntervalCalculationsReport : ReportTypes
    {
        #region Internal Members

        internal abstract override void Generate(Document document);
        internal abstract override string Generate();

        internal static IntervalCalculationsReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            // Only PDF is handled; FORMAT_3 and FORMAT_4 share one class, and any other format or
            // template returns null, so callers need to check the result.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new IntervalCalculationsReport_PDF_Format_1();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new IntervalCalculationsReport_PDF_Format_2();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 ||
                    ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new IntervalCalculationsReport_PDF_Format_3();
            }

            return null;
        }

        /// <summary>
        /// Margins of the interval Calculations report
        /// </summary>
        public float [] Margins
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
        /// Interval Calculations report name
        /// </summary>
        public override string ReportName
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
        /// Indicates Interval Calculations report type
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                // There is no setter; the type reported is AVERAGE_SUMMARY_REPORT.
                return ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT;
            }
        }       
        #endregion
        #region Private Members

        /// <summary>
        /// Four page-fraction defaults; Margins hands out this array itself, so changing its
        /// elements changes this instance's margins.
        /// </summary>
        private float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f };
        private string strReportName = "Interval Calculations";

        #endregion
    }
}
