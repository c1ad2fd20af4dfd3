/*
 * Builds PDF tables for custom reports and sends the report named "Tags" down a separate path. For
 * other reports, Generate lays out every CustomDataTable column in one striped table. For "Tags",
 * the columns after the first two are split into blocks of MAXIMUM_CHANNELS_FOR_PAGE. Each block
 * becomes its own table with a tag legend, alarm-number and time columns, and a date banner row
 * whenever the day changes. SetMargins runs before each table and also writes 20 into the static
 * MAXIMUM_CHANNELS_FOR_PAGE, which the block split reads, so that value is shared with any other
 * code using ReportConstants.
 */
using System;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class CustomReport_PDF_Format_2 : CustomReport
    {
        private void SetMargins(Document document)
        {
            // This is a static write, so it changes the block width for every reader of this
            // constant. GenerateDataTagReport computes its block count before its first call here,
            // so that count uses whatever value the constant held beforehand.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            // The margins are fractions of the page size in effect before SetPageSize below; the
            // new size applies from the next page iText starts.
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
           // Unlike the first custom format, every column counts here, including the first.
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
           // The title is written on every call in combined mode, so the tag report repeats it
           // above each column block.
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

            // An exact, case-sensitive name match selects the column-block layout; every other
            // name gets a single table.
            if (ReportName == "Tags")
            {
                GenerateDataTagReport(document);
            }
            else 
            {

            try {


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

                string[] headerText = new string[colCount];
                for (int i = 0; i < colCount; i++)
                {
                    headerText[i] = CustomDataTable.Columns[i].Caption;
                }

               float fontSize = 8;
               ReportFormat.createTableHeaders(pdfTable, headerText);
                // Only non-TAG rows advance this counter, read before incrementing, so every fifth
                // non-TAG row is shaded. TAG rows are grey and leave the count alone.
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
                        ReportFormat.createCell(pdfTable, data, false, ReportConstants.DATA_TABLE_TEXT_FONT, rowBGColor, 0, 1, 5, fontSize);
                    }
                }
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(pdfTable);
                }
                else
                {
                    // The blank paragraph goes ahead of the table only in the chapter layout;
                    // combined reports add the table directly.
                    section.Add(new Paragraph(" "));
                    section.Add(pdfTable);
                    document.Add(chapter);
                }
            }
            catch (Exception ex)
            {
            }
        }
        }

        /// <summary>
        /// Genarate the Chapter of the Date Tag Report in accordance with the properties set for this project.
        /// </summary>
        /// <param name="document"></param>
        private void GenerateDataTagReport(Document document)
        {
            try
            {
                int remainder;
                // The number of page blocks is a ceiling division over the channel columns,
                // excluding the first two (alarm number and time). For example, 45 columns gives
                // 43 channels, which with a limit of 20 is 3 blocks (20, 20, 3). If the limit were
                // still unset, the division would throw and the error would be rethrown.
                int loop = Math.DivRem(CustomDataTable.Columns.Count - 2, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out remainder);
                // A partial block still gets its own table, hence the round-up. With exactly two
                // columns, the quotient and remainder are both 0, so loop stays 0 and nothing is
                // written.
                if (remainder > 0)
                    loop++;
                // Index of the first channel column in the current block; columns 0 and 1 are
                // written separately in every block.
                int column = 2;
                for (int l = 0; l < loop; l++)
                {

                    // Called once per block, so each block re-applies the orientation and, in
                    // combined mode, re-adds the title.
                    SetMargins(document);
                    Chapter chapter = new Chapter("", 1);
                    chapter.NumberDepth = 0;
                    Section section = chapter.AddSection("", 0);

                    Paragraph dataAlarmTagTitle = new Paragraph("Tags and its description", ReportConstants.DATA_TABLE_HEADER_FONT);
                    Paragraph dataHighTempBand = new Paragraph("A1,A2,A3,A4 : Temperature Alarm has triggered;         B1,B2,B3,B4 : Temperature alarm is restored;", ReportConstants.DATA_TABLE_TEXT_FONT);
                    Paragraph dataHighRHBand = new Paragraph("A5,A6,A7,A8 : Humidity Alarm has triggered;                B5,B6,B7,B8 : Humidity alarm is restored;", ReportConstants.DATA_TABLE_TEXT_FONT);
                    Paragraph dataTag = new Paragraph("Tag : Special Tag entered by the user.", ReportConstants.DATA_TABLE_TEXT_FONT);
                    section.Add(dataAlarmTagTitle);
                    section.Add(dataHighTempBand);
                    // The humidity legend line is left out when DeviceInfo is null or empty, or
                    // when the first device's product code matches either of the two TEMP product
                    // codes in Constants. Only DeviceInfo[0] is checked.
                    if (this.DeviceInfo != null && this.DeviceInfo.Count > 0)
                    {
                        if (this.DeviceInfo[0].ProductCode != Constants.PQS_TEMP_PRODUCT_CODE &&
                            this.DeviceInfo[0].ProductCode != Constants.NONPQS_TEMP_PRODUCT_CODE)
                        {
                            section.Add(dataHighRHBand);
                        }
                    }
                    section.Add(dataTag);

                    int rowCount = CustomDataTable.Rows.Count;
                    int colCount = CustomDataTable.Columns.Count;
                    // Full blocks take MAXIMUM_CHANNELS_FOR_PAGE channels and the last block takes
                    // what is left: with 45 columns and a limit of 20, l = 2 gives 45 - 2 - 40 =
                    // 3. With fewer channels than the limit, the single block takes them all; for
                    // example, 12 columns give 10.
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
                    // Two leading columns for alarm number and time, plus the channels of this
                    // block.
                    PdfPTable pdfTable = new PdfPTable(2 + colCount);
                    pdfTable.WidthPercentage = 100;
                    pdfTable.HorizontalAlignment = Element.ALIGN_CENTER;
                    pdfTable.SpacingBefore = 3;
                    pdfTable.HeaderRows = 1;

                    string[] headerText = new string[2 + colCount];

                    headerText[0] = "Alarm No.";
                    headerText[1] = "Time";
                    
                    int count = 2;
                    // Copies the captions of columns column through column + colCount - 1. For a
                    // 45-column table, the second block therefore shows columns 22 to 41.
                    for (int i = column; i < colCount + column; i++)
                    {
                        headerText[count++] = CustomDataTable.Columns[i].Caption;

                    }

                    ReportFormat.createTableHeaders(pdfTable, headerText);

                    int alternate = 1;

                    DateTime sampleTime = new DateTime();
                    // Reset for each block, so the first row of every block gets a date banner
                    // even when its date matches the previous block's last row.
                    int referenceDay = -1;
                    // Every block walks all rows again; only the channel columns change from block
                    // to block.
                    for (int i = 0; i < rowCount; i++)
                    {
                        // Column 1 must hold a timestamp in DATE_TIME_FORMAT exactly. Any row that
                        // fails to parse ends the whole report, and the error is rethrown to the
                        // caller.
                        sampleTime = DateTime.ParseExact(CustomDataTable.Rows[i][1].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        string format = ReportConstants.DATE_TIME_FORMAT;
                        // The banner uses only the part of DATE_TIME_FORMAT before the first
                        // space, or the whole format if it has no space.
                        string[] formats = format.Split(' ');

                        string sampleTimeString = null;

                        // A full-width date banner is inserted whenever the date changes.
                        if ((int)(sampleTime.Ticks / TimeSpan.TicksPerDay) != referenceDay)
                        {
                            sampleTimeString = sampleTime.ToString(formats[0], System.Globalization.CultureInfo.InvariantCulture);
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
                            // Whole days since DateTime.MinValue. Comparing this number rather
                            // than full timestamps ignores the time of day.
                            referenceDay = (int)(sampleTime.Ticks / TimeSpan.TicksPerDay);
                        }
                        // The time column shows the parsed value reformatted with
                        // TIME_STAMP_FORMAT in the current culture, not the raw text of column 1.
                        sampleTimeString = sampleTime.ToString(ReportConstants.TIME_STAMP_FORMAT);
                        BaseColor rowBGColor = null;
                        if (CustomDataTable.Rows[i][0].ToString() == "TAG")
                            rowBGColor = BaseColor.Gray;
                        else
                            rowBGColor = ((alternate++ % 5) == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : null);
                        // Column 0 is written as text. Column 1 is replaced by the formatted time
                        // on the next line.
                        ReportFormat.createCell(pdfTable, CustomDataTable.Rows[i][0].ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, rowBGColor, 0, 1, 5, 8);
                        ReportFormat.createCell(pdfTable, sampleTimeString, false, ReportConstants.DATA_TABLE_TEXT_FONT, rowBGColor, 0, 1, 5, 8);
                        for (int j = column; j < colCount + column; j++)
                        {
                            string data = CustomDataTable.Rows[i][j].ToString();
                            ReportFormat.createCell(pdfTable, data, false, ReportConstants.DATA_TABLE_TEXT_FONT, rowBGColor, 0, 1, 5, 8);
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
                    // Moves to the first channel column of the next block, matching the block size
                    // used for colCount.
                    column = column + ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }
            }
            catch (Exception ex)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
