
/*
 * Declares the abstract base for audit trail reports and a factory that picks the concrete writer
 * from the requested output format and the globally set report template. The base also holds the
 * report's page margin fractions and name, each readable and replaceable through a property.
 */
namespace LMView.Class
{
    /// <summary>
    /// This class corresponds to creating report. It consists of methods to setting formatting styles and methods to generate and print report
    /// </summary>

    abstract class AudittrailReport : ReportTypes
    {

        #region Class Variables

        // Page margins and report name
        private float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f };

        private string strReportName = "Audit trail Report";


        #endregion Variables



        internal static AudittrailReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {

            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                // Every listed PDF template maps to the same AudittrailReport_PDF_Format_1; any
                // other template or format falls through to null, so callers must check the
                // result.
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1 ||
                ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2 ||
                ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3||
                ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new AudittrailReport_PDF_Format_1();
                
            }
            return null;


        }


        // Abstract methods to generate and publish reports
        #region Reports


        internal abstract override void Generate(iTextSharp.text.Document document);
        internal abstract override string Generate();

        #endregion Reports


        #region Properties
        /// <summary>
        /// The getter hands out the array itself, so changing its elements changes this report's
        /// margins.
        /// </summary>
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
        /// This value is fixed and read-only, and identifies every instance as an audit trail
        /// report.
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.AUDITTRAIL_REPORT;
            }
        }

        #endregion Properties

    }
}
