/*
 * Abstract base for the observation-and-conclusion report part: it holds the two free texts, a
 * margin array and a changeable report name, and fixes its report type. Subclasses supply both
 * Generate forms, and GetInstance chooses the subclass for a requested output format.
 */
using iTextSharp.text;

namespace LMView.Class
{
    public abstract class ObservationConclusion : ReportTypes
    {
        #region VARIABLES
        /// <summary>
        /// Four page-margin fractions; the setter replaces the array reference rather than copying
        /// it.
        /// </summary>
        private float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };

        private string strReportName = "Observation Conclusion";
        #endregion

        #region PROPERTIES
        public float[] Margins
        {
            set { fPageMargins = value; }
            get { return fPageMargins; }
        }

        public override string ReportName
        {
            set { strReportName = value; }
            get { return strReportName; }
        }

        public string Observation
        {
            set;
            get;
        }

        public string Conclusion
        {
            set;
            get;
        }

        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.OBSERVATION_CONCLUSION; }
        }
        #endregion

        #region ABSTRACT METHODS
        internal abstract override void Generate(Document document);

        internal abstract override string Generate();

        #endregion

        #region METHODS
        /// <summary>
        /// Only PDF has an implementation; any other format returns null, which callers must check.
        /// </summary>
        internal static ObservationConclusion GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
                return new ObservationConclusion_PDF_Format_1();
            else
                return null;
        }
        #endregion
    }
}
