/*
 * Writes the event data to a PDF as a single table whose columns mirror EventDataTable. Generate
 * calls SetMargins to pick the orientation and, in a combined report, add the centered title. It
 * then builds the header from column captions and one cell per value, and adds the table either
 * directly or inside an unnumbered chapter.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class EventReport_PDF_Format_1 : EventReport
    {
        /// <summary>
        /// Same orientation and margin rule as the batch report, keyed on EventDataTable's column
        /// count, but a standalone report gets no new page here.
        /// </summary>
        private void SetMargins(Document document)
        {
            float popup_width = document.PageSize.Width;
            float popup_height = document.PageSize.Height;
            if (EventDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(popup_width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                popup_width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                popup_height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                popup_height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(PageSize.A4);
                document.SetMargins(popup_width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                popup_width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                popup_height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                popup_height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            if(this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph ReportNameParagraph = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                ReportNameParagraph.SetAlignment("CENTER");
                document.Add(ReportNameParagraph);
                document.Add(new Paragraph("\n"));
            }
        }
        internal override void Generate(Document document)
        {
            if (EventDataTable == null) return; // Just in case it was called and nothing exists.
            // Any exception inside is caught and dropped, so Generate returns normally and
            // whatever was already added stays in the document.
            try
            {
                SetMargins(document);

                Chapter dataChapter = new Chapter("", 1);
                // Empty titles with NumberDepth 0 mean the chapter and section add no numbering;
                // in a standalone report they only wrap the table.
                dataChapter.NumberDepth = 0;
                Section dataSection = dataChapter.AddSection("", 0);

                int Row = EventDataTable.Rows.Count;
                int Column = EventDataTable.Columns.Count;

                iTextSharp.text.pdf.PdfPTable lTable = new iTextSharp.text.pdf.PdfPTable(Column);
                lTable.WidthPercentage = 98;
                lTable.HorizontalAlignment = Element.ALIGN_CENTER;
                lTable.SpacingBefore = 3;
                lTable.HeaderRows = 1;

                // With exactly four columns the last gets twice the width of each other one
                // (20:20:20:40); other column counts get equal widths.
                if (Column == 4)
                    lTable.SetWidths(new int[] { 20, 20, 20, 40 });
  
                string[] cellsData = new string[Column];

                // Column captions form the header row, repeated on each page because HeaderRows is
                // 1.
                for (int c = 0; c < Column; c++)
                    cellsData[c] = EventDataTable.Columns[c].Caption;

                ReportFormat.createTableHeaders(lTable, cellsData);

                if (Row > 0)
                {
                    for (int r = 0; r < Row; r++)
                    {
                        // No shading here: every cell gets a null background.
                        BaseColor lColor = null;
                        for (int c = 0; c < Column; c++)
                        {
                            string str = EventDataTable.Rows[r][c].ToString();
                            ReportFormat.createCell(lTable, str, false, ReportConstants.DATA_TABLE_TEXT_FONT, lColor, 0, 1, 5, 8f);
                        }
                    }
                }
                else
                {
                    // An empty table gets a single row of dashes, one per column.
                    for (int c = 0; c < Column; c++)
                    {
                        ReportFormat.createCell(lTable, "-", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, 8f);
                    }
                }

                // A combined report adds the bare table after the title written by SetMargins; a
                // standalone one adds it through the chapter.
                if(this.ReportInputs.IsCombineReport)
                {
                    document.Add(lTable);
                }
                else
                {
                    dataSection.Add(lTable);
                    document.Add(dataChapter);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Only the Document overload writes output.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }

}
