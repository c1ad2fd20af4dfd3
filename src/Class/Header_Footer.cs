/*
 * Builds a report's page header and footer from application settings. SetHeader joins the HEADER
 * setting with ReportName, SetFooter puts the FOOTER setting before a page number, and
 * FooterFields lists the report name, print time and batch name. The data properties are filled in
 * by the caller; of them only ReportName and BatchInfo are read here. Missing settings read as
 * empty strings through Setting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using iTextSharp.text;

namespace LMView.Class
{
    /// <summary>
    /// The page header and footer of a report, from the HEADER, FOOTER and FOOTER_WITH_REPORT_INFO
    /// settings.
    /// </summary>
    public class Header_Footer
    {
        /// <summary>A footer field printed as "Name : Value".</summary>
        public class FooterField
        {
            private readonly string name, value;
            public FooterField(string name, string value) { this.name = name; this.value = value; }
            public string Name() { return name; }
            public string Value() { return value; }
        }

        public static Header_Footer GetInstance()
        {
            return new Header_Footer();
        }

        public DataTable BatchDataTable { get; set; }
        public BatchInfo BatchInfo { get; set; }
        public List<DeviceInfo> GetDeviceInfo { get; set; }
        public ReportInputs ReportInputs { get; set; }
        public AuditTrailInfo AuditTrailInfo { get; set; }
        public string ReportName { get; set; }
        public string StageNote { get; set; }

        public bool IsFixedPageFooterWithReportInfo
        {
            // Only the text "true", in any letter case, turns this on; a missing setting reads as
            // false.
            get { return Setting(Constants.FOOTER_WITH_REPORT_INFO_KEY).Equals("true", StringComparison.OrdinalIgnoreCase); }
        }

        public ReportConstants.ReportInfoOn ReportInfoOnPage
        {
            // Always LastPage, whatever the settings say.
            get { return ReportConstants.ReportInfoOn.LastPage; }
        }

        public void SetHeader(Document document)
        {
            string text = Setting(Constants.HEADER_KEY);
            if (!string.IsNullOrEmpty(ReportName))
                text = text.Length > 0 ? text + " - " + ReportName : ReportName;
            document.Header = new HeaderFooter(new Phrase(text, ReportConstants.TABLE_TEXT_FONT), false) { Border = Rectangle.BOTTOM_BORDER };
        }

        public void SetFooter(Document document)
        {
            // The true argument makes iTextSharp number the footer, so the page number follows
            // "Page ".
            document.Footer = new HeaderFooter(new Phrase(Setting(Constants.FOOTER_KEY) + "   Page ", ReportConstants.TABLE_TEXT_FONT), true) { Border = Rectangle.TOP_BORDER };
        }

        /// <summary>The report information printed at the foot of the page.</summary>
        public List<FooterField> FooterFields()
        {
            List<FooterField> fields = new List<FooterField>();
            fields.Add(new FooterField("Report", ReportName ?? ""));
            // Stamped with the time this method runs, not with any batch time.
            fields.Add(new FooterField("Printed On", DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT)));
            if (BatchInfo != null)
                fields.Add(new FooterField("Batch", BatchInfo.BatchName));
            return fields;
        }

        private static string Setting(string key)
        {
            // Returns an empty string for a missing key, so callers can use Length or Equals
            // without a null check.
            return ConfigurationManager.AppSettings[key] ?? "";
        }
    }
}
