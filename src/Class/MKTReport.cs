using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

using iTextSharp.text;
using iTextSharp.text.pdf;
using ZedGraph;

namespace LMView.Class
{
    /// <summary>
    /// this class Generate the MKTReport Report as PDF format.
    /// This class provides the method to Generate MKTReport report.
    /// This class has a abstract method which is override by the child calss based on the format
    /// </summary>
    public abstract class MKTReport : ReportTypes
    {
        // and setting the document
        internal abstract override void Generate(Document document);

        internal abstract override string Generate();

        /// <summary>
        /// This method returns respective Class for generating MKT Report based on Report Format.
        /// </summary>
        /// <param name="reportFormat">Report Format as input to the Function.</param>
        /// <returns>Respective MKT Report Class as Output.</returns>
        internal static MKTReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {

            // Formats 3 and 4 share one MKT class. Any other template or format returns null.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new MKTReport_PDF_Format_1();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new MKTReport_PDF_Format_2();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 || ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new MKTReport_PDF_Format_3();
            }

            return null;
        }


        /// <summary>
        /// Report Margins that are to be Used while generating different reports.
        /// </summary>
        private float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };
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
        /// Overriding the base class Report Name Getter Setter methods.
        /// </summary>
        private string strReportName = "MKT Calculations";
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
        /// Overriding the base class Report Type Getter Setter methods.
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.MKT_REPORT;
            }
        }
        /// <summary>
        /// MKT Calculation function
        /// </summary>
        /// <param name="iColumn"></param>
        /// <returns></returns>
        internal double calculateMKT(int iColumn)
        {
            double deltaH = ReportInputs.ActivityEnergy;
            double r = 0.0083144;
            int iRows = this.MKTDataTable.Rows.Count;
            int iCount = 0;
            double mktaf = -deltaH / r;
            double productsum = 0;
            for (int i = 0; i < iRows; i++)
            {
                double temp = Convert.ToDouble(this.MKTDataTable.Rows[i][iColumn]) + 273.15;
                double sum = temp * r;
                double neSum = -deltaH;
                double indivSum = neSum / sum;
                double expNum = Math.Exp(indivSum);
                productsum += expNum;
                iCount++;
            }
            double mkt = productsum / iCount;
            double log = Math.Log(mkt);

            double finalsum = mktaf / log;
            //unit conversion
            finalsum = finalsum - 273.15;
            // Rounds to two decimals by round-tripping through the current culture's formatting.
            // This relies on the format and the parse using the same culture.
            finalsum = double.Parse(String.Format("{0:F}", finalsum)); //round to two decimal places
            return finalsum;
        }

    }
}
