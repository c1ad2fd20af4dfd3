/*
 * Writes the MKT result table into a PDF document. Generate first sets A4 portrait margins through
 * SetMargins, then builds a three-column table with a parameter block for activation energy,
 * followed by one row per MKT data column giving the channel name, the value from calculateMKT and
 * the channel unit. In combined reports the title and table go straight into the document;
 * otherwise the table is wrapped in a chapter. Only the Document overload produces output, and the
 * string overload throws.
 */
using System;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class MKTReport_PDF_Format_1 : MKTReport
    {
        /************************************************************************
        * As we are using the standard fonts and page size for reports, we need *
        *   to find the proper way to handle the page margins.                  *
        ************************************************************************/

        private void SetMargins(Document document)
        {
            // Width and height are read before the page size is set to A4, so the margins scale
            // from the page size in effect when the call starts.
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;

            document.SetPageSize(PageSize.A4);
            document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            // In a combined report the title is written inline; otherwise no title or page break
            // is added here.
            if (ReportInputs.IsCombineReport)
            {
                // Combine Report, Statistics starts from same page where Temperature Details Reports ends.
                document.Add(new Paragraph("\n"));
                Paragraph titlePageTopic = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                titlePageTopic.SetAlignment(ReportConstants.TITLE_PAGE_TOPIC_ALIGNMENT);
                document.Add(titlePageTopic);
                document.Add(new Paragraph("\n"));
            }
        }


        internal override void Generate(Document document)
        {

            // With no MKT data, nothing is written, not even margins or a title.
            if (MKTDataTable == null)
                return;

            try
            {
                SetMargins(document);

                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;

                Section mSection = chapter.AddSection("", 0);

                // Parameter, value and unit columns are shared by both header blocks and the
                // channel rows.
                int columns = 3;
                PdfPTable mtable = new PdfPTable(columns);
                mtable.WidthPercentage = 65;
                mtable.HorizontalAlignment = Element.ALIGN_CENTER;
                mtable.SpacingBefore = 3f;
                PdfPTable mtable1 = new PdfPTable(columns);
                mtable1.WidthPercentage = 65;
                mtable1.HorizontalAlignment = Element.ALIGN_CENTER;

                // Layout order is a gray header row, the activation-energy row, then a light-gray
                // header row for the channel results.
                ReportFormat.createCell(mtable, "Parameter", true, ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.Gray, 0, 1, ReportConstants.TABLE_ALLLMT_BW, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(mtable, "Value", true, ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.Gray, 0, 1, ReportConstants.TABLE_ALLLMT_BW, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(mtable, "Unit", true, ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.Gray, 0, 1, ReportConstants.TABLE_ALLLMT_BW, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(mtable, "Activation Energy", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, ReportConstants.TABLE_ALLLMT_BW, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(mtable, ReportInputs.ActivityEnergy.ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, ReportConstants.TABLE_ALLLMT_BW, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(mtable, "K Cal/mol", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, ReportConstants.TABLE_ALLLMT_BW, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(mtable, "Channel No", true, ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, ReportConstants.TABLE_ALLLMT_BW, -1, 3);
                ReportFormat.createCell(mtable, "Value", true, ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, ReportConstants.TABLE_ALLLMT_BW, -1, 3);
                ReportFormat.createCell(mtable, "Unit", true, ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, ReportConstants.TABLE_ALLLMT_BW, -1, 3);
                // Each MKT data column is paired with the ChannelDataTable column at the same
                // index for its name and unit. calculateMKT averages over every row of that column
                // and rounds the result to two decimals.
                for (int cnl = 0; cnl < MKTDataTable.Columns.Count; cnl++)
                {
                    double mktCap = calculateMKT(cnl);
                    ReportFormat.createCell(mtable, ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][cnl].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, ReportConstants.TABLE_ALLLMT_BW, -1, 3);
                    // The standard fixed-point format prints the already-rounded MKT value.
                    ReportFormat.createCell(mtable, String.Format("{0:F}", mktCap), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, ReportConstants.TABLE_ALLLMT_BW, -1, 3);
                    ReportFormat.createCell(mtable, ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][cnl].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, ReportConstants.TABLE_ALLLMT_BW, -1, 3);
                }

                // Combined reports add the table directly after the inline title; otherwise it
                // goes into the chapter's section and the chapter is added once.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(mtable);
                }
                else
                {
                    mSection.Add(mtable);

                    document.Add(chapter);
                }
            }
            catch (Exception ex)
            {
                // A bare throw passes the exception to the caller with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Not used by this report format.
        /// </summary>
        /// <returns></returns>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }

    }
}
