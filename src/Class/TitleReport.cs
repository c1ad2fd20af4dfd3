/*
 * Defines the base for title reports. It has an abstract pair of Generate methods and a factory
 * that picks a concrete PDF title layout from the configured template. Settable properties hold
 * batch, device, alarm, audit, filter and format data for the concrete layouts to read; they are
 * plain holders with no checks.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    public abstract class TitleReport
    {
        #region Data Members

        /// <summary>
        /// Default page margins as four fractions, not absolute sizes; only the Margins setter
        /// replaces them.
        /// </summary>
        private float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f };
        private long lVersionNo = -1;
        private string strReportName = "";

        #endregion

        #region Abstract Methods

        /// <summary>
        /// The document overload writes into an iText document; the string overload returns a text
        /// form of the report.
        /// </summary>
        internal abstract void Generate(Document document);
        internal abstract string Generate();

        #endregion

        #region Static Methods

        /// <summary>
        /// Report Template
        /// </summary>
        /// <param name="reportFormat">Output format of the report.</param>
        /// <returns>The title report for the configured template, or null.</returns>
        internal static TitleReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            // Only PDF has title layouts. Any other format, or a template outside FORMAT_1 to
            // FORMAT_4, gives null, so callers must check the result. The template is read from
            // the static ReportConstants.REPORT_TEMPLATES at call time, and FORMAT_3 and FORMAT_4
            // share one layout.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new TitleReport_PDF_Format_1();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new TitleReport_PDF_Format_2();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3
                    || ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new TitleReport_PDF_Format_3();
                else
                    return null;
            }
            else
                return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the array itself, so changing an element through it changes this report's
        /// margins.
        /// </summary>
        public float[] Margins //Physical measurements of a Page.
        {
            get { return this.fPageMargins; }
            set { this.fPageMargins = value; }
        }

        /// <summary>
        /// Defaults to an empty string, not null.
        /// </summary>
        public string ReportName
        {
            get { return this.strReportName; }
            set { this.strReportName = value; }
        }

        internal BatchInfo BatchInfo
        {
            get;
            set;
        }

        internal List<DeviceInfo> DeviceInfo
        {
            get;
            set;
        }

        internal List<AlarmConfiguration> TempAlarmInfo
        {
            get;
            set;
        }

        internal List<AlarmConfiguration> RHAlarmInfo
        {
            get;
            set;
        }

        internal List<BatchData> lstBatchData1
        {
            get;
            set;
        }

        internal List<BatchData> lstTaggedData1
        {
            get;
            set;
        }

        internal DateTime dtFilterMinDateTime
        {
            get;
            set;
        }

        internal DateTime dtFilterMaxDateTime
        {
            get;
            set;
        }

        internal AuditTrailInfo AuditTrailInfo
        {
            get;
            set;
        }

        internal ReportFormat ReportFormat
        {
            get;
            set;
        }

        internal ReportInputs ReportInputs
        {
            get;
            set;
        }
        #endregion
    }
}
