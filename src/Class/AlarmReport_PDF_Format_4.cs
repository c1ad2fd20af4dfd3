/*
 * Writes the acknowledged-alarm table of a PDF report, with one table column per column of
 * AcknowledgeAlarmDataTable and the column captions as a header row. Generate calls SetMargins
 * first, which picks landscape A4 when there are more columns than fit in portrait and, for a
 * combined report, writes a centered title. Generate then fills the table row by row and adds it
 * either directly to the document or inside an unnumbered chapter.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class AlarmReport_PDF_Format_4 : AlarmReport
    {
         // Set Margins 
        #region Set Page Margins
        private void SetMargins(iTextSharp.text.Document document)
        {
            // MAXIMUM_CHANNELS_FOR_PAGE is static shared state, so this assignment persists after
            // the report and is seen by any other code that reads it.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;      // set maximum channels displayed in report

            Single width = document.PageSize.Width;
            Single height = document.PageSize.Height;
            // Orientation depends only on the column count: more columns than
            // MAXIMUM_CHANNELS_FOR_PORTRAIT switches to rotated A4 with the landscape margin
            // fractions. The fractions apply to the page size the document had on entry, because
            // width and height were read before SetPageSize.
            if (AcknowledgeAlarmDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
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
                reportName.Alignment = Element.ALIGN_CENTER;
                document.Add(reportName);
                document.Add(new Paragraph("\n"));
            }
        }

        #endregion Set Page Margins

        #region Generate

        internal override void Generate(Document document)
        {
           
            // The empty catch swallows every exception. A failure after SetMargins leaves out the
            // table, possibly after the title was already added, and Generate still returns
            // normally.
            try
            {
                SetMargins(document);
                //get number of column
                #region Normal Report
                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;
                Section section = chapter.AddSection("", 0);   
                int rows = AcknowledgeAlarmDataTable.Rows.Count;
                int columns = AcknowledgeAlarmDataTable.Columns.Count;
                // Report Header Heading
                PdfPTable pdfTable1 = new PdfPTable(columns);
                pdfTable1.WidthPercentage = 98;
                pdfTable1.HorizontalAlignment = Element.ALIGN_CENTER;
                pdfTable1.SpacingBefore = 3;
                pdfTable1.HeaderRows = 1;
                // With exactly four columns, the relative widths 20:20:20:40 give the last column
                // 40% of the table width and the others 20% each; any other count keeps the equal
                // widths of the PdfPTable constructor.
                if (columns == 4)
                    pdfTable1.SetWidths(new int[] { 20, 20, 20, 40 });
                string[] columnList = new string[columns];
                for (int k = 0; k < columns; k++)
                {
                    columnList[k] = AcknowledgeAlarmDataTable.Columns[k].Caption;
                }
                ReportFormat.createTableHeaders(pdfTable1, columnList);

                // Cells are added in row-major order, so each data row fills exactly one table
                // row. An empty data table instead gets one row of "-" placeholders under the
                // header.
                if (rows > 0)
                {
                    for (int i = 0; i < rows; i++)
                    {
                        for (int k = 0; k < columns; k++)
                        {

                            string cellValue = AcknowledgeAlarmDataTable.Rows[i][k].ToString();
                            ReportFormat.createCell(pdfTable1, cellValue, false,
                            ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, 10);
                        }
                    }
                }
                else
                {
                    for (int k = 0; k < columns; k++)
                    {
                        ReportFormat.createCell(pdfTable1, "-", false,
                        ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, 10);
                    }
                }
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
            }
        }

        #endregion Generate
        internal override string Generate()
        {
            throw new NotSupportedException();
        }

       
    }
}
