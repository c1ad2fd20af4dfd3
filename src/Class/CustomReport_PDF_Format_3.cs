/*
 * Builds PDF tables for custom reports and sends the report named "Data with Tags" down a separate
 * path. Other reports go into one table holding every CustomDataTable column. That table gets a
 * placeholder row of dashes when there is no data, and fixed 15/85 widths when there are exactly
 * two columns. "Data with Tags" splits the columns after the first two into blocks of
 * MAXIMUM_CHANNELS_FOR_PAGE. Each block repeats column 0 and a formatted time, and inserts a date
 * banner row whenever the day changes. SetMargins runs before each table and writes 20 into the
 * static MAXIMUM_CHANNELS_FOR_PAGE that the block split reads. Errors on both table paths are
 * rethrown to the caller.
 */
using System;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class CustomReport_PDF_Format_3 : CustomReport
    {
        private void SetMargins(Document document)
        {
            // This is a static write shared with all other readers of the constant.
            // GenerateDataTagReport computes its block count before the first call here, so that
            // count uses the value set earlier.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            // The margins are fractions of the page size in effect before SetPageSize below; the
            // new size takes effect on the next page.
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            if (CustomDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(PageSize.A4);
                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // The title is written on every call in combined mode, so each column block of the tag
            // report repeats it.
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
            // An exact, case-sensitive name match selects the column-block layout.
            if (ReportName == "Data with Tags")
            {
                GenerateDataTagReport(document);
            }else 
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
                pdfTable.HeaderRows = 1;
                // Fixed 15/85 widths assume a two-column table, so they apply only to two columns.
                if (colCount == 2)
                    pdfTable.SetWidths(new int[] { 15, 85 });

                string[] headerText = new string[colCount];
                for (int i = 0; i < colCount; i++)
                {
                    headerText[i] = CustomDataTable.Columns[i].Caption;
                }

                ReportFormat.createTableHeaders(pdfTable, headerText);
                // When there are no rows, one row of "-" cells, one per column, goes under the
                // header instead.
                if (CustomDataTable.Rows.Count > 0)
                {
                    // Only non-TAG rows advance this counter, read before incrementing, so every
                    // fifth non-TAG row is shaded and TAG rows stay grey.
                    int alternate = 1;
                    for (int i = 0; i < rowCount; i++)
                    {

                        BaseColor rowBGColor = null;
                        if (CustomDataTable.Rows[i][0].ToString() == "TAG")
                            rowBGColor = BaseColor.Gray;
                        else
                            rowBGColor = ((alternate++ % 5) == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : null);

                        for (int j = 0; j < colCount; j++)
                        {
                            string data = CustomDataTable.Rows[i][j].ToString();
                            ReportFormat.createCell(pdfTable, data, false, ReportConstants.DATA_TABLE_TEXT_FONT, rowBGColor, 0, 1, 5, 8f);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < colCount; j++)
                    {
                        ReportFormat.createCell(pdfTable, "-", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, 8f);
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
                throw;
            }
            }
        }

        private void GenerateDataTagReport(Document document)
        {
            try
            {
                int remainder;
                // This is a ceiling division of the channel columns by the block size: 45 columns
                // with a limit of 20 give 3 blocks of 20, 20 and 3. With exactly two columns, loop
                // is 0 and nothing is written.
                int loop = Math.DivRem(CustomDataTable.Columns.Count - 2, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out remainder);
                if (remainder > 0)
                    loop++;
                // Index of the first channel column in the current block; columns 0 and 1 are
                // handled separately in every block.
                int column = 2;
                for (int l = 0; l < loop; l++)
                {

                    // Called once per block, so each block re-applies the orientation and, in
                    // combined mode, re-adds the title.
                    SetMargins(document);
                    Chapter chapter = new Chapter("", 1);
                    chapter.NumberDepth = 0;
                    Section section = chapter.AddSection("", 0);

                    int rowCount = CustomDataTable.Rows.Count;
                    int colCount = CustomDataTable.Columns.Count;
                    // Full blocks take the limit and the last block takes the remainder: with 45
                    // columns, l = 2 gives 45 - 2 - 40 = 3. Below the limit, the one block takes
                    // every channel.
                    if ((CustomDataTable.Columns.Count - 2) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                    {
                        if ((l + 1) == loop)
                            colCount = CustomDataTable.Columns.Count - 2 - (l * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                        else
                            colCount = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        colCount = colCount - 2;
                    }
                    PdfPTable pdfTable = new PdfPTable(2 + colCount);
                    pdfTable.WidthPercentage = 98;
                    pdfTable.HorizontalAlignment = Element.ALIGN_CENTER;
                    pdfTable.SpacingBefore = 3;
                    pdfTable.HeaderRows = 1;

                    string[] headerText = new string[2 + colCount];

                    // The first two headers are the table's own captions for columns 0 and 1,
                    // repeated in every block.
                    headerText[0] = CustomDataTable.Columns[0].Caption;
                    headerText[1] = CustomDataTable.Columns[1].Caption;

                    int count = 2;
                    for (int i = column; i < colCount + column; i++)
                    {
                        headerText[count++] = CustomDataTable.Columns[i].Caption;
                    }
                    ReportFormat.createTableHeaders(pdfTable, headerText);

                    int alternate = 1;

                    DateTime sampleTime = new DateTime();
                    // Reset for each block, so every block opens with a date banner.
                    int referenceDay = -1;
                    // Each block walks all rows again and shows a different slice of channel
                    // columns.
                    for (int i = 0; i < rowCount; i++)
                    {
                        // Column 1 must parse with DATE_TIME_FORMAT in the invariant culture. A
                        // failure aborts the report with an exception.
                        sampleTime = DateTime.ParseExact(CustomDataTable.Rows[i][1].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);

                        string sampleTimeString = null;

                        // A new date banner appears only when the date differs from the
                        // previous row's.
                        if ((int)(sampleTime.Ticks / TimeSpan.TicksPerDay) != referenceDay)
                        {
                            sampleTimeString = sampleTime.ToString(ReportConstants.DATE_STAMP_FORMAT, System.Globalization.CultureInfo.InvariantCulture);

                            Chunk chunk = new Chunk(sampleTimeString, ReportConstants.DATA_TABLE_HEADER_FONT);
                            Phrase phrase = new Phrase(chunk);
                            PdfPCell cell = new PdfPCell(phrase);
                            cell.BackgroundColor = BaseColor.LightGray;
                            cell.Border = 0;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                            // The banner spans all colCount + 2 columns, so it fills exactly one
                            // table row.
                            cell.Colspan = colCount + 2;
                            pdfTable.AddCell(cell);
                            // Whole days since DateTime.MinValue, so rows on the same date share
                            // one banner regardless of time.
                            referenceDay = (int)(sampleTime.Ticks / TimeSpan.TicksPerDay);
                        }
                        // The time cell is reformatted with TIME_STAMP_FORMAT in the current
                        // culture rather than copied from column 1.
                        sampleTimeString = sampleTime.ToString(ReportConstants.TIME_STAMP_FORMAT);
                        BaseColor rowBGColor = null;
                        if (CustomDataTable.Rows[i][0].ToString() == "TAG")
                            rowBGColor = BaseColor.Gray;
                        else
                            rowBGColor = ((alternate++ % 5) == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : null);
                        ReportFormat.createCell(pdfTable, CustomDataTable.Rows[i][0].ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, rowBGColor, 0, 1, 5, 8.0f);
                        ReportFormat.createCell(pdfTable, sampleTimeString, false, ReportConstants.DATA_TABLE_TEXT_FONT, rowBGColor, 0, 1, 5, 8.0f);
                        for (int j = column; j < colCount + column; j++)
                        {
                            string data = CustomDataTable.Rows[i][j].ToString();
                            ReportFormat.createCell(pdfTable, data, false, ReportConstants.DATA_TABLE_TEXT_FONT, rowBGColor, 0, 1, 5, 8.0f);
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
                    // Moves to the first channel column of the next block, using the same block
                    // size as the colCount calculation.
                    column = column + ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
