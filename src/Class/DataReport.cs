/*
 * Abstract base for data reports. It holds the report name and four margin fractions, fixes the
 * report type to DATA_REPORT, and picks a concrete PDF formatter from the global template and
 * industry settings in ReportConstants. Subclasses supply both Generate overloads.
 */
using System.Windows.Forms;
using GraphicsUtility.CLASS;
using GraphicsUtility.UI;
using iTextSharp.text.pdf;
using ZedGraph;
using iTextSharp.text;

namespace LMView.Class
{
    abstract class DataReport : ReportTypes
    {
        /// <summary>
        /// These are four page-margin fractions, readable and replaceable through the Margins
        /// property.
        /// </summary>
        private float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f };
        private string strReportName = "Data Report";

        internal override abstract void Generate(iTextSharp.text.Document document);
        internal override abstract string Generate();

        /// <summary>
        /// Only the PDF format is handled. FORMAT_1 gives Format_1 for Pharma and Tyre and
        /// Format_1_3 for Rubber, and FORMAT_2 gives Format_2 for any industry. FORMAT_3 and
        /// FORMAT_4 give Format_3 for Pharma and Tyre and Format_3_3 for Rubber. Any other format,
        /// template or industry falls through to null, which callers must check.
        /// </summary>
        internal static DataReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                {
                    if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Pharma)
                        return new DataReport_PDF_Format_1();
                    else if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Tyre)
                        return new DataReport_PDF_Format_1();
                    else if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Rubber)
                        return new DataReport_PDF_Format_1_3();
                }
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                {
                    return new DataReport_PDF_Format_2();
                }
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 || ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                {
                    if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Pharma)
                        return new DataReport_PDF_Format_3();
                    else if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Tyre)
                        return new DataReport_PDF_Format_3();
                    else if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Rubber)
                        return new DataReport_PDF_Format_3_3();
                }
            }

            return null;
        }

        public float[] Margins
        {
            get { return fPageMargins; }
            set { fPageMargins = value; }
        }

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
        /// The report type is always DATA_REPORT, and there is no setter.
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.DATA_REPORT;
            }
        }
    }
}
