using System;

namespace LMView.Class
{
    /// <summary>
    /// Base for the alarm graph sections; only PDF output is produced.
    /// </summary>
    internal abstract class AlarmDataGraph : ReportTypes
    {
        /// <summary>
        /// Width of the graph image.
        /// </summary>
        public int Width
        {
            get
            {
                return iWidth;
            }
            set
            {
                iWidth = value;
            }
        }

        /// <summary>
        /// Height of the graph image.
        /// </summary>
        public int Height
        {
            get
            {
                return iHeight;
            }
            set
            {
                iHeight = value;
            }
        }

        /// <summary>
        /// Top, bottom, left and right margin for the page.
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

        /// <summary>
        /// Name of the report, which is displayed in the 1st page.
        /// This name is unique for all report, and can be used to get all the details of that particular report through the report manager.
        /// </summary>
        public override String ReportName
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
        /// Get type of report to be generated. Its data graph.
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                // Reports DATA_GRAPH, not an alarm-specific type, so it is handled as a data graph
                // by type.
                return ReportConstants.ReportType.DATA_GRAPH;
            }
        }


        /// <summary>
        /// Stores the margin required for the current page.
        /// </summary>
        private float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };

        /// <summary>
        /// Name of the report, which can be displayed in the 1st page.
        /// This name is unique for all report, and can be used to get all the details of that particular report, through the report manager.
        /// </summary>
        private String strReportName = "Alarm Data Graph";

        /// <summary>
        /// Width of the graph image.
        /// </summary>
        private int iWidth = 750;

        /// <summary>
        /// Height of the graph image.
        /// </summary>
        private int iHeight = 375;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmDataGraph"/> class.
        /// This is a protected constructor.
        /// </summary>
        protected AlarmDataGraph() { }

        /// <summary>
        /// Generate the Report (PDF) /CSV
        /// </summary>
        internal static AlarmDataGraph GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            // Graphs exist only for PDF with templates 3 or 4; any other case returns null and
            // callers must check.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 ||
                    ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                {
                    // Rubber plants get the variant that also prints the annotation table.
                    if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Rubber)
                    {
                        return new AlarmDataGraph_PDF_Format_1_3();
                    }
                    // Non-rubber industries get the plain graph with a legend only.
                    return new AlarmDataGraph_PDF_Format_1();
                }
            }
            return null;
        }

        internal abstract override void Generate(iTextSharp.text.Document document);

        internal abstract override String Generate();
    }
}
