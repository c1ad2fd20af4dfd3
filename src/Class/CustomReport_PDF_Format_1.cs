/*
 * Renders a custom report's data table as a single PDF table, with every column of CustomDataTable
 * in order and its captions as a repeating header row. SetMargins runs first: it picks A4
 * landscape or portrait from the column count, sets the margins and a per-page record count, and
 * in combined-report mode writes a centred title. Generate then fills the table row by row. In
 * combined mode it adds the table straight to the document; otherwise it wraps it in an unnumbered
 * chapter. The string overload is not supported and throws.
 */
using System;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class CustomReport_PDF_Format_1 : CustomReport
    {
        /// <summary>
        /// Default comes from ReportConstants; SetMargins overwrites it with 45 for landscape or 75
        /// for portrait.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        private void SetMargins(Document document)
        {
            // Width and height are read before SetPageSize, so the margins are fractions of the
            // page size already in effect, not of the size chosen below. iText applies a new page
            // size from the next page it starts.
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            // The first column is left out of the count, so landscape is chosen only when the
            // remaining columns exceed MAXIMUM_CHANNELS_FOR_PORTRAIT.
            if ((CustomDataTable.Columns.Count - 1) > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 45;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 75;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph reportTitle = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                reportTitle.SetAlignment("CENTER");
                document.Add(reportTitle);
                document.Add(new Paragraph("\n"));
            }
        }

        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;
                Section section = chapter.AddSection("", 0);

                int rowCount = CustomDataTable.Rows.Count;
                int colCount = CustomDataTable.Columns.Count;
                PdfPTable pdfTable = new PdfPTable(colCount);
                pdfTable.WidthPercentage = 98;
                pdfTable.HorizontalAlignment = Element.ALIGN_CENTER;
                pdfTable.SpacingBefore = 3;
                // The first row, which holds the captions, repeats at the top of each page the
                // table spans.
                pdfTable.HeaderRows = 1;

                string[] headerText = new string[colCount];
                for (int i = 0; i < colCount; i++)
                {
                    headerText[i] = CustomDataTable.Columns[i].Caption;
                }

               float fontSize = 8;
                ReportFormat.createTableHeaders(pdfTable, headerText);
                // Only non-TAG rows advance this counter, and it is read before it increments, so
                // the 5th, 10th and later non-TAG rows get BLOCK_CELL_BACKGROUND. TAG rows are
                // grey and leave the count alone: for rows N,N,TAG,N,N,N, the sixth row is shaded.
                int alternate = 1;
                for (int i = 0; i < rowCount; i++)
                {
                    BaseColor rowBGColor = null;
                    if (CustomDataTable.Rows[i][0].ToString() == "TAG")
                        rowBGColor = BaseColor.Gray;
                    else
                        rowBGColor = ((alternate++ % 5) == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : null);

                    // Each data row adds exactly colCount cells, which keeps it aligned with the
                    // header in the colCount-column table.
                    for (int j = 0; j < colCount; j++)
                    {
                        string data = CustomDataTable.Rows[i][j].ToString();
                        ReportFormat.createCell(pdfTable, data, false, ReportConstants.DATA_TABLE_TEXT_FONT, rowBGColor, 0, 1, 5, fontSize);
                    }
                }
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(pdfTable);
                }
                else
                {
                    section.Add(pdfTable);
                    document.Add(chapter);
                }
            }
            catch (Exception ex)
            {
            }
        }

        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
