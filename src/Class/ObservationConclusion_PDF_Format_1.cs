/*
 * Writes an Observation and a Conclusion heading with their texts into an iTextSharp document as
 * one unnumbered chapter, or as a bare section in a combined report. Generate stores the document
 * in a field, then runs SetMargins and GenerateObservationConclusion in that order, both of which
 * use that field. Exceptions are logged and swallowed, so the rest of the report goes on without
 * this part.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    internal class ObservationConclusion_PDF_Format_1 : ObservationConclusion
    {
        #region Constructor
        #endregion

        #region VARIABLES
        /// <summary>
        /// Assigned in Generate(Document) before either helper runs; both helpers dereference it.
        /// </summary>
        Document document;
        #endregion

        #region METHODS
        /// <summary>
        /// This method set the margins for document as per the page margin percentage
        /// </summary>    
        private void SetMargins()
        {           
            // Margins are fractions of the page size on entry, read before switching to A4: width
            // scales left and right, height scales top and bottom.
            float fHeight = document.PageSize.Width;
            float fWidth = document.PageSize.Height;

            document.SetPageSize(PageSize.A4);

            document.SetMargins(fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                        fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                        fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                        fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            if (ReportInputs.IsCombineReport)
            {
                // Report Name                
                document.Add(new Paragraph("\n"));

                Paragraph paragraphReportName = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                paragraphReportName.SetAlignment("CENTER");

                document.Add(paragraphReportName);
                document.Add(new Paragraph("\n"));
            }
        }

        internal override void Generate(Document document)
        {
            try
            {
                ReportLogger.Write("ObservationConclusion_PDF_Format_1 @ Generate() ------------------------ ");
                this.document = document;
                // The section is skipped only when both texts are null or both are empty; any
                // other mix, such as one null and one empty, still renders.
                if (Observation != null || Conclusion != null)
                {
                    if (Observation != "" || Conclusion != "")
                    {
                        // Set Margins
                        SetMargins();
                        GenerateObservationConclusion();
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is only logged; anything already added to the document stays
                // there.
                ReportLogger.Write("ObservationConclusion_PDF_Format_1 @ Generate() Exception : " + e.ToString());
            }
        }

        private void GenerateObservationConclusion()
        {           
            Chapter observationConclusionChapter = new Chapter("", 1);
            observationConclusionChapter.NumberDepth = 0;
            Section observationConclusionSection = observationConclusionChapter.AddSection("", 0);

            // The same blank paragraph instance is added three times to space out the headings.
            Paragraph spaceParagraph = new Paragraph("      ");
            observationConclusionSection.Add(spaceParagraph);

            Paragraph observationParagraph = new Paragraph("Observation :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
            observationConclusionSection.Add(observationParagraph);
            Paragraph observationTextParagraph = new Paragraph(Observation, ReportConstants.TITLE_PAGE_TEXT_FONT);
            observationConclusionSection.Add(observationTextParagraph);

            observationConclusionSection.Add(spaceParagraph);
            observationConclusionSection.Add(spaceParagraph);

            Paragraph conclusionParagraph = new Paragraph("Conclusion :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
            observationConclusionSection.Add(conclusionParagraph);
            Paragraph conclusionTextParagraph = new Paragraph(Conclusion, ReportConstants.TITLE_PAGE_TEXT_FONT);
            observationConclusionSection.Add(conclusionTextParagraph);

            // A combined report receives only the section; a stand-alone report receives the whole
            // chapter.
            if (ReportInputs.IsCombineReport)
                document.Add(observationConclusionSection);
            else
                document.Add(observationConclusionChapter);
        }        

        internal override string Generate()
        {
            // Only the Document overload renders; this string form always throws.
            throw new NotSupportedException();
        }   
        #endregion
    }
}
