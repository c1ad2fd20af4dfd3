using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    /// <summary>
    /// This class provides functionality
    /// to Generate Lethality Report in PIE Format and F0 or Lethality Results Table Report in F0 Format
    /// </summary>
    public abstract class LethalityHoldTimeReport : ReportTypes
    {
        //We generate report based on document
        internal abstract override void Generate(Document document);

        /// <summary>
        /// Text generation exists in the base contract. The PDF formats implement only the Document
        /// overload.
        /// </summary>
        internal abstract override string Generate();

        /// <summary>
        /// This method returns respective Class for generating Lethality Report based on Report Format.
        /// </summary>
        /// <param name="reportFormat">Report Format as input to the Function.</param>
        /// <returns>Respective Lethality Report Class as Output.</returns>
        internal static LethalityHoldTimeReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new LethalityHoldTimeReport_PDF_Format_1();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new LethalityHoldTimeReport_PDF_Format_2();
                
            }
            return null;
        }

    }
}
