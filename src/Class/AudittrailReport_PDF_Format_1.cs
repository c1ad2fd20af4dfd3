/*
 * Writes the audit trail PDF table: one column per column of AudittrailDataTable, the captions as
 * a header row, and each row's values as plain cells. Generate returns at once when there is no
 * data table. Otherwise SetMargins chooses portrait or landscape A4 from the column count and, in
 * a combined report, adds the centered title. The table is then built and placed either directly
 * in the document or inside an unnumbered chapter.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;

namespace LMView.Class
{
    class AudittrailReport_PDF_Format_1 : AudittrailReport
    {

        // Set Margins 
        #region Set Page Margins

        private void SetMargins(iTextSharp.text.Document document)
        {
            // Width and height are captured before SetPageSize, so the margins are fractions of
            // the page size on entry rather than of the new A4 page.
            Single width = document.PageSize.Width;
            Single height = document.PageSize.Height;

            if (AudittrailDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(PageSize.A4.Rotate());

                document.SetMargins(
                    width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(PageSize.A4);

                document.SetMargins(
                    width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph reportName = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                reportName.SetAlignment("CENTER");
                document.Add(reportName);
                document.Add(new Paragraph("\n"));
            }
        }

        #endregion Set Page Margins


        #region Generate

        //Check if data table not exist return
        internal override void Generate(Document document)
        {
            // Returning before SetMargins means a missing table changes neither page size nor
            // margins and adds no title.
            if (AudittrailDataTable == null) return;
            // Any exception is passed on to the caller. Because the table is added last, a failure leaves out
            // the whole table but keeps any title already written.
            try
            {
                SetMargins(document);
                //get number of column
                #region Normal Report
                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;
                Section section = chapter.AddSection("", 0);
                int rows = AudittrailDataTable.Rows.Count;
                int columns = AudittrailDataTable.Columns.Count;
                // Report Header Heading
                PdfPTable pdfTable1 = new PdfPTable(columns);
                pdfTable1.WidthPercentage = 98;
                pdfTable1.HorizontalAlignment = Element.ALIGN_CENTER;
                // HeaderRows = 1 makes iTextSharp repeat the table's first row at the top of every
                // page.
                pdfTable1.HeaderRows = 1;
                string[] columnList = new string[columns];
                for (int k = 0; k < columns; k++)
                {
                    columnList[k] = AudittrailDataTable.Columns[k].Caption;
                }
                ReportFormat.createTableHeaders(pdfTable1, columnList);

                // Cells are added row by row across all columns, so each data row fills one table
                // row. With no data rows, a single line of "-" placeholders is written so the
                // table still shows one body row.
                if (rows > 0)
                {
                    for (int i = 0; i < rows; i++)
                    {
                        // color is null for every row and is passed unchanged to createCell, the
                        // same as for the placeholder cells below.
                        iTextSharp.text.BaseColor color = null;

                        for (int k = 0; k < columns; k++)
                        {

                            string cellValue = AudittrailDataTable.Rows[i][k].ToString();
                            ReportFormat.createCell(pdfTable1, cellValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, color, 0, 1, 5, 8);
                        }
                    }
                }
                else
                {
                    for (int k = 0; k < columns; k++)
                    {
                        ReportFormat.createCell(pdfTable1, "-", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, 8);
                    }
                }
                // In a combined report the table is placed right under the title from SetMargins;
                // otherwise it goes into the chapter's section and the chapter is added.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(pdfTable1);
                }
                else
                {
                    section.Add(pdfTable1);
                    document.Add(chapter);
                }
                #endregion

            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Generate
        /// <summary>
        /// Only the Document overload produces output; this one always throws
        /// NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
