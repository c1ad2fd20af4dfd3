/*
 * Abstract base for lethality hold-time reports. It stores page margin fractions and a report
 * name, fixes the report type, and leaves both Generate overloads to subclasses. A static factory
 * picks the PDF subclass from the global template setting.
 */
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing.Imaging;
using iTextSharp.text.xml;


namespace LMView.Class
{
    abstract class LethalityHoldTimeReport : ReportTypes
    {
        #region CLASS VARIABLES AND PROPERTIES

        /// <summary>
        /// Four page margin fractions, each scaled by page size when a subclass applies them.
        /// </summary>
        private float[] fPageMargins = { (float)0.08, (float)0.03, (float)0.02, (float)0.02};
        private string strReportName = "Lethality Calculations";

        #endregion

        #region GENERATE PDF SECTIONS

        internal abstract override  void Generate(Document document);

        internal abstract override string Generate();

        #endregion

        #region PROPERTIES

        public float[] Margins
        {
            get { return fPageMargins; }
            set { fPageMargins = value; }
        }
        public override string ReportName
        {
            get { return strReportName; }
            set { strReportName = value; }
        }

        public override ReportConstants.ReportType ReportType
        {
            // Fixed for every subclass, whatever ReportName has been set to.
            get { return ReportConstants.ReportType.F0_FH_REPORT; }
        }

        #endregion

        /// <summary>
        /// FORMAT_1 gets the subclass with header, footer and logo. FORMAT_2, FORMAT_3 and FORMAT_4
        /// all share the second subclass.
        /// </summary>
        internal static LethalityHoldTimeReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                // Template has header, footer and logo in pdf, PDF_Format_1 class
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new LethalityHoldTimeReport_PDF_Format_1();

                // Templates without header, footer and logo in pdf, PDF_Format_2 class
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2 ||
                         ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 ||
                         ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new LethalityHoldTimeReport_PDF_Format_2();
            }
            // Reached for any non-PDF format or any other template value, so callers must check
            // for null.
            return null;


        }
    }
}
