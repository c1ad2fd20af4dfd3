/*
 * Abstract base for the data-graph report. It holds the report name, a default graph size and
 * page-margin fractions, reports its type as DATA_GRAPH, and leaves both Generate overloads to
 * subclasses. GetInstance picks the concrete PDF renderer from the static ReportConstants template
 * and industry settings.
 */
using System.Windows.Forms;
using GraphicsUtility.CLASS;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    abstract class DataGraph : ReportTypes
    {
        private float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };
        private string strReportName = "Data Graph";

        private int iWidth = 750;
        private int iHeight = 375;

        public int Width     { get { return iWidth; }  set { iWidth = value; }   }
        public int Height { get { return iHeight; } set { iHeight = value; } } 
        public float[] Margins    { get { return fPageMargins; } set { fPageMargins = value; } }

        public override string ReportName
        {
            get { return strReportName; }
            set { strReportName = value; }
        }

        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.DATA_GRAPH; }
        }

        /// <summary>
        /// Templates FORMAT_1, FORMAT_3 and FORMAT_4 share one choice: the _1_3 renderer for the
        /// Rubber industry, and the _1 renderer otherwise. FORMAT_2 has its own renderer. A non-PDF
        /// format or any other template returns null, so callers must check the result.
        /// </summary>
        internal static DataGraph GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                {
                    if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Rubber)
                        return new DataGraph_PDF_Format_1_3();
                    else
                        return new DataGraph_PDF_Format_1();
                }
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new DataGraph_PDF_Format_2();
                
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 || ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                {
                    if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Rubber)
                        return new DataGraph_PDF_Format_1_3();
                    else
                        return new DataGraph_PDF_Format_1();
                }
            }
            return null;
        }

        internal abstract override string Generate();

        internal abstract override void Generate(Document document);
    }

    
}
