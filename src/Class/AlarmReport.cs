/*
 * Abstract base for alarm reports. A static factory picks a concrete PDF report class from the
 * shared ReportConstants.REPORT_TEMPLATES setting. The base class also holds the page margins and
 * report name that callers can read or replace, and it fixes the report type to ALARM_REPORT.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

using LMView.Class;

namespace LMView.Class
{
    abstract class AlarmReport : ReportTypes
    {
        // default margins of the alarm report.
        private float[] fPageMargins = {0.08f, 0.03f, 0.02f, 0.02f};

        // default report name for alarm report
        private string strReportName = "Alarm Report";

        /// <summary>
        /// Only the PDF format is handled, and the template is read from the static setting, not
        /// from the argument. Any other format or an unmatched template returns null, so callers
        /// must check the result.
        /// </summary>
        internal static AlarmReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {

            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if(ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new AlarmReport_PDF_Format_1();
                
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new AlarmReport_PDF_Format_2();
                
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3)
                    return new AlarmReport_PDF_Format_4();
                
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new AlarmReport_PDF_Format_4();


            }            
            return null;
        }

        internal abstract override string Generate();
        internal abstract override void Generate(Document document);

        internal float[] Margins
        {
            get
            {
                return this.fPageMargins;
            }
            set
            {
                // The array is stored as given, with no null or length check.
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
                return ReportConstants.ReportType.ALARM_REPORT;
            }
        }


    }
}
