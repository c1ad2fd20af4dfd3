/*
 * Abstract base for the Statistical Calculations report. It keeps a report name, page-margin
 * fractions and a fixed ReportType. Its factory chooses the PDF subclass from the global
 * ReportConstants.REPORT_TEMPLATES setting.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    abstract class StatisticalCalculationsReport : ReportTypes
    {
        string strReportName = "Statistical Calculations";
        /// <summary>
        /// Fractions of the page size, read through ReportConstants margin indices and multiplied
        /// by the page width or height in the subclass's SetMargins.
        /// </summary>
        float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f };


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

        /// <summary>
        /// Reports AVERAGE_REPORT whatever ReportName is set to.
        /// </summary>
        public override ReportConstants.ReportType ReportType { get { return ReportConstants.ReportType.AVERAGE_REPORT; } }

        abstract internal override void Generate(Document document);

        abstract internal override string Generate();

        /// <summary>
        /// FORMAT_3 and FORMAT_4 share the Format_3 class. Any non-PDF format, or a template not
        /// listed, returns null.
        /// </summary>
        internal static StatisticalCalculationsReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new StatisticalCalculationsReport_PDF_Format_1();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new StatisticalCalculationsReport_PDF_Format_2();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 || ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new StatisticalCalculationsReport_PDF_Format_3();
            }
            
            return null;
        }
    }
}
