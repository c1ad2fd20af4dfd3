/*
 * Renders batch data as PDF tables, giving each group of channels its own table that repeats the
 * Quality, Batch No and Time columns. Generate loops over the groups. For each group it calls
 * SetMargins to choose the orientation and begin a page or title, builds a header from
 * ChannelDataTable, then walks every BatchDataTable row. Along the way it adds a day separator
 * when the date changes, looks up quality and batch number in QualityBatchDataTable, and formats
 * each reading using AlarmDataTable. A standalone report with a fixed header is flushed page by
 * page; otherwise each group's table is added once.
 */
using System;
using System.Linq;
using System.Data;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Globalization;

namespace LMView.Class
{
    class DataReport_PDF_Format_3_3 : DataReport
    {
        /// <summary>
        /// Row budget per page before a fixed-header table is flushed; SetMargins overwrites it
        /// with 43 for landscape or 66 for portrait.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        private Chapter dataChapter = null;
        private Section dataSection = null;

        /// <summary>
        /// Prepares the page for the next table. It writes 20 into the static
        /// ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, which is shared with any code reading it
        /// later. It picks landscape when BatchDataTable has more columns than
        /// MAXIMUM_CHANNELS_FOR_PORTRAIT, and sets the matching row budget. Margins are fractions
        /// of the width and height read before SetPageSize runs. Each call also either writes the
        /// centered report title (combined report) or starts a new page.
        /// </summary>
        private void SetMargins(Document document)
        {
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            float iPageWidth = document.PageSize.Width;
            float iPageHeight = document.PageSize.Height;
            if (BatchDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(iPageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                iPageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                iPageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                iPageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 66;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(iPageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                iPageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                iPageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                iPageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph lReportNameParagraph = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                lReportNameParagraph.SetAlignment("CENTER");
                document.Add(lReportNameParagraph);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                // In a standalone report this is what puts each channel group, and each flushed
                // chunk, on a fresh page.
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        /// <summary>
        /// Channels are split into groups of MAXIMUM_CHANNELS_FOR_PAGE, and each group gets its own
        /// full table over all rows. Any exception is passed on to the caller.
        /// </summary>
        internal override void Generate(Document document)
        {
           
            {
                try
                {
                    // iChPagewise is the BatchDataTable column of the first channel in the current
                    // group; it starts at 1 because column 0 holds the timestamp.
                    int iMod = 0; int iChPagewise = 1;
                    // The group count is the channel count (Columns.Count - 1) rounded up over the
                    // group size, e.g. 45 columns with groups of 20 gives 44 / 20 = 2 remainder 4,
                    // so 3 groups.
                    int iChannelPage = Math.DivRem(BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out iMod);
                    if (iMod > 0) iChannelPage++;
                    for (int cPage = 0; cPage < iChannelPage; cPage++)
                    {
                        SetMargins(document);

                        Chapter dataChapter = new Chapter("", 1);
                        dataChapter.NumberDepth = 0;
                        Section dataSection = dataChapter.AddSection("", 0);

                        int Row = BatchDataTable.Rows.Count;
                        int Column = BatchDataTable.Columns.Count;

                        // Column becomes this group's channel count. It is a full group, or the
                        // remainder on the last group (44 channels, third group: 44 - 2 * 20 = 4),
                        // or all channels when there are fewer than a full group.
                        if ((BatchDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                        {
                            if (cPage + 1 == iChannelPage)
                                Column = (BatchDataTable.Columns.Count - 1) - (cPage * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                            else
                                Column = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                        }
                        else
                        {
                            Column--;

                        }

                        // Three leading columns plus one per channel in the group; HeaderRows = 1
                        // makes iText repeat the header row wherever the table breaks across
                        // pages.
                        PdfPTable lTable = new PdfPTable(Column + 3);
                        lTable.WidthPercentage = 98;
                        lTable.HorizontalAlignment = Element.ALIGN_CENTER;
                        lTable.SpacingBefore = 3;
                        lTable.HeaderRows = 1;

                        string[] cellsData = new string[Column + 3];

                        cellsData[0] = "Quality";
                        cellsData[1] = "Batch No";
                        cellsData[2] = "Time";

                        int j1 = 3;

                        for (int j = iChPagewise; j < Column + iChPagewise; j++)
                        {
                            // ChannelDataTable has no timestamp column, so it is indexed at j - 1;
                            // each header stacks device, channel name, tag and unit on separate
                            // lines.
                            cellsData[j1++] = ((ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][j - 1]).ToString()
                                + " \n " + (ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][j - 1]).ToString()
                                + " \n " + (ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][j - 1]).ToString()
                                + " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][j - 1].ToString());
                        }

                        ReportFormat.createTableHeaders(lTable, cellsData);

                        DateTime dtRowDateTime = new DateTime();
                        int iDayOFrow = -1;
                        // cRow is the row budget left on the current page and cCellCount the rows
                        // written since the last flush; each day separator costs two rows of
                        // budget.
                        int cRow = maxRecordPerPage;
                        int cCellCount = 0;

                        for (var recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                        {
                            cCellCount++;

                            // The first column must parse exactly with DATE_TIME_FORMAT in the
                            // invariant culture, or the FormatException ends the report.
                            dtRowDateTime = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                            string strDateStamp = null;

                            // A separator is added whenever the calendar day differs from the
                            // previous row. The first row always gets one because iDayOFrow starts
                            // at -1.
                            if ((int)(dtRowDateTime.Ticks / TimeSpan.TicksPerDay) != iDayOFrow)
                            {
                                strDateStamp = dtRowDateTime.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                                Chunk lChkDateStamp = new Chunk(strDateStamp, ReportConstants.DATA_TABLE_HEADER_FONT);
                                Phrase lPhraseDateStamp = new Phrase(lChkDateStamp);
                                PdfPCell lCellDateStamp = new PdfPCell(lPhraseDateStamp);
                                lCellDateStamp.BackgroundColor = BaseColor.LightGray;
                                lCellDateStamp.Border = 0;
                                lCellDateStamp.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                lCellDateStamp.Colspan = Column + 3;
                                lTable.AddCell(lCellDateStamp);

                                // Ticks / TicksPerDay counts whole days since 0001-01-01, so every
                                // timestamp on the same calendar date yields the same number.
                                iDayOFrow = (int)(dtRowDateTime.Ticks / TimeSpan.TicksPerDay);
                                cRow -= 2;
                            }

                            // The variable is reused for the Time column; no culture is passed
                            // here, so the current culture applies.
                            strDateStamp = dtRowDateTime.ToString(ReportConstants.TIME_STAMP_FORMAT);

                            // Every fifth data row is shaded (recNo 4, 9, 14...); separator rows
                            // are not counted.
                            BaseColor lColor = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                            // Matches QualityBatchDataTable rows whose parsed timestamp has the
                            // same ticks as this row; columns 1 and 2 of the first match fill
                            // Quality and Batch No. Every quality row is parsed again for each
                            // batch row.
                            var lBatchData = QualityBatchDataTable.Rows.Cast<DataRow>().Where(drow =>
                                DateTime.ParseExact(drow[0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks.
                                Equals(DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks)).ToList();

                            if (lBatchData.Count > 0)
                            {
                                ReportFormat.createCell(lTable, lBatchData[0][1].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, lColor,
                                0, 1, 5, 8f);
                                ReportFormat.createCell(lTable, lBatchData[0][2].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, lColor,
                                0, 1, 5, 8f);
                            }
                            else
                            {
                                // Blank cells keep the row aligned with the header when no quality
                                // row matches.
                                ReportFormat.createCell(lTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, lColor,
                                0, 1, 5, 8f);
                                ReportFormat.createCell(lTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, lColor,
                                0, 1, 5, 8f);
                            }


                            ReportFormat.createCell(lTable, strDateStamp, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, lColor,
                                0, 1, 5, 8f);

                            for (int columnNo = iChPagewise; columnNo < Column + iChPagewise; columnNo++)
                            {
                                // Readings are parsed with the current culture; a non-numeric
                                // value throws.
                                Double dData = Double.Parse(BatchDataTable.Rows[recNo][columnNo].ToString());
                                Font lCellTextFontC = ReportConstants.DATA_TABLE_TEXT_FONT;
                                // Defaults to what we set it to if there is no alarm set.
                                String lDataString = String.Format(ReportInputs.GetPrecision, dData);

                                // AlarmDataTable is read at column columnNo - 1: rows 0 and 1 hold
                                // two limits, row 2 a channel type, row 3 a precision index. Rows
                                // 2 and 3 are used only when they exist.
                                if (AlarmDataTable.Rows.Count > 2)
                                {
                                    // See if there's a precision value for this channel.
                                    if (AlarmDataTable.Rows.Count > 3)
                                        lDataString = String.Format(ReportConstants.GetPrecision(Int32.Parse(AlarmDataTable.Rows[3][columnNo - 1].ToString())), dData);

                                    // Contact and TTL channels show a state word. Readings
                                    // strictly between -10 and 10 become OFF/LOW and strictly
                                    // between 90 and 110 become ON/HIGH; other values keep the
                                    // formatted number, and neither type gets the alarm font.
                                    if (AlarmDataTable.Rows[2][columnNo - 1].ToString() == @"POT_FR_CONTACT")
                                    {
                                        if (dData > -10 && dData < 10)
                                            lDataString = "OFF";
                                        if (dData > 90 && dData < 110)
                                            lDataString = "ON";
                                    }
                                    else if (AlarmDataTable.Rows[2][columnNo - 1].ToString() == @"TTL_LEVEL")
                                    {
                                        if (dData > -10 && dData < 10)
                                            lDataString = "LOW";
                                        if (dData > 90 && dData < 110)
                                            lDataString = "HIGH";
                                    }
                                    else
                                    {
                                        // The limits may be stored in either order; both branches
                                        // use the alarm font for a reading outside the range
                                        // between them, e.g. limits 100 and 0 with a reading of
                                        // 120. Equal limits flag every value except that one.
                                        if (Double.Parse(AlarmDataTable.Rows[1][columnNo - 1].ToString())
                                            < Double.Parse(AlarmDataTable.Rows[0][columnNo - 1].ToString()))
                                        {
                                            if (dData > Double.Parse(AlarmDataTable.Rows[0][columnNo - 1].ToString())
                                                || dData < Double.Parse(AlarmDataTable.Rows[1][columnNo - 1].ToString()))
                                            {
                                                lCellTextFontC = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                            }
                                        }
                                        else
                                        {
                                            if (dData < Double.Parse(AlarmDataTable.Rows[0][columnNo - 1].ToString())
                                                || dData > Double.Parse(AlarmDataTable.Rows[1][columnNo - 1].ToString()))
                                            {
                                                lCellTextFontC = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Just go off max/min values.
                                    if (Double.Parse(AlarmDataTable.Rows[1][columnNo - 1].ToString())
                                        < Double.Parse(AlarmDataTable.Rows[0][columnNo - 1].ToString()))
                                    {
                                        if (dData > Double.Parse(AlarmDataTable.Rows[0][columnNo - 1].ToString())
                                            || dData < Double.Parse(AlarmDataTable.Rows[1][columnNo - 1].ToString()))
                                        {
                                            lCellTextFontC = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                    else
                                    {
                                        if (dData < Double.Parse(AlarmDataTable.Rows[0][columnNo - 1].ToString())
                                            || dData > Double.Parse(AlarmDataTable.Rows[1][columnNo - 1].ToString()))
                                        {
                                            lCellTextFontC = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                }

                                lColor = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                                ReportFormat.createCell(lTable, lDataString, false, lCellTextFontC, lColor, 0, 1, 5, 8f);
                            }

                            if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                            {
                                // When the rows since the last flush reach the budget, or the last
                                // row is written, the table is added and its body rows are deleted
                                // so only the header remains for the next chunk. SetMargins then
                                // starts a new page unless that was the last row.
                                if (cCellCount >= cRow || BatchDataTable.Rows.Count == recNo + 1)
                                {
                                    document.Add(lTable);
                                    lTable.DeleteBodyRows();
                                    if (!(BatchDataTable.Rows.Count == recNo + 1)) SetMargins(document);
                                    cRow = maxRecordPerPage;
                                    cCellCount = 0;
                                }
                            }
                        }


                        // Otherwise the whole group is added at once and iText splits it across
                        // pages.
                        if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader)
                            document.Add(lTable);


                        iChPagewise += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }

                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Only the Document overload produces output.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
