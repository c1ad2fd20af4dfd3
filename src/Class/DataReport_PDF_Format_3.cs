/*
 * Renders batch data as PDF tables, one per group of ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE
 * channels, each with a time column and the group's channel values for every record. For each
 * group, Generate calls SetMargins to set orientation and the page budget and to open a page or
 * write a title, then writes date rows, time cells and values. Each value's text and font are
 * driven by AlarmDataTable. Rows 0 and 1 hold the limits, an optional row 2 names a channel type
 * that turns readings near 0 or 100 into state words, and an optional row 3 gives a precision per
 * channel.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using DevComponents.DotNetBar;
using iTextSharp.text;
using iTextSharp.text.pdf;


namespace LMView.Class
{
    class DataReport_PDF_Format_3 : DataReport
    {
        #region Variables Declaration
        /// <summary>
        /// SetMargins overwrites this with 43 or 66 before it is read.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        Chapter dataChapter = null;
        Section dataSection = null;
        #endregion

        #region Private Method

        /// <summary>
        /// Sets orientation, margins and maxRecordPerPage, then writes a centred title in a
        /// combined report or starts a new page otherwise. Generate calls it at the start of every
        /// channel group and after each page flush except the last.
        /// </summary>
        private void SetMargins(Document document)
        {
            // This assignment changes the shared static limit on every call, and so affects any
            // other code that reads it.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            // These sizes are read before SetPageSize, so the margin fractions scale with the page
            // size the document had on entry.
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;
            // The count includes the timestamp column, so landscape starts once the channel count
            // reaches the portrait maximum.
            if (this.BatchDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;

                document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
                document.SetMargins(
                             width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                             width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                             height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                             height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]
                             );
            }
            else
            {
                maxRecordPerPage = 66;

                document.SetPageSize(iTextSharp.text.PageSize.A4);
                document.SetMargins(
                             width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                             width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                             height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                             height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]
                             );
            }

            // A combined report stays on the current page and gets a centred title instead of a
            // page break.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));

                var title = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");
                document.Add(title);

                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }
        #endregion

        #region Protected Method

        internal override void Generate(Document document)
        {
            try
            {
                int extranChannels;

                // The channel count divided by the limit, rounded up: 30 channels with a limit of
                // 20 give DivRem 1 with remainder 10, so 2 groups. The limit read here is the
                // value before SetMargins sets it to 20.
                int pageCount = Math.DivRem(this.BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out extranChannels);
                if (extranChannels > 0) pageCount++;

                // startColumn is the first BatchDataTable channel column of the current group,
                // moving 1, 21, 41 with a limit of 20.
                int startColumn = 1;
                for (int pageCntr = 0; pageCntr < pageCount; pageCntr++)
                {
                    SetMargins(document);

                    var dataChapter = new Chapter("", 1);
                    dataChapter.NumberDepth = 0;
                    var dataSection = dataChapter.AddSection("", 0);

                    // records are contain in rows
                    int recordsCount = BatchDataTable.Rows.Count;
                    //Columns are contain batch no, alarm and channels
                    int columnsCount = BatchDataTable.Columns.Count;

                    // column count depends upon the remaining selected channels
                    if ((BatchDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                    {
                        if (pageCntr + 1 == pageCount)
                            columnsCount = BatchDataTable.Columns.Count - 1 - (pageCntr * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                        else
                            columnsCount = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        columnsCount--;
                    }

                    // The table has one time column plus the group's channels.
                    PdfPTable dataTable = new PdfPTable(columnsCount + 1);
                    dataTable.WidthPercentage = 98;
                    dataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                    dataTable.SpacingBefore = 3f;
                    dataTable.HeaderRows = 1;

                    //Add Headers Row for table
                    string[] headers = new string[columnsCount + 1];
                    headers[0] = "\n Time \n";
                    int headerIndex = 1;
                    for (int col = startColumn; col < columnsCount + startColumn; col++)
                    {
                        // Channel column col of BatchDataTable maps to column col - 1 of
                        // ChannelDataTable; each header lists device, name, tag and unit on
                        // separate lines.
                        headers[headerIndex++] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][col - 1].ToString() + " \n " +
                                                this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][col - 1].ToString() + " \n " +
                                                 this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][col - 1].ToString() + " \n " +
                                                 this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][col - 1].ToString();

                    }

                    ReportFormat.createTableHeaders(dataTable, headers);

                    // Date tracking and page budget restart for each group, so each group's table
                    // carries its own date rows.
                    DateTime prevDateTime = DateTime.MinValue;
                    int recordsLeftForPage = maxRecordPerPage;
                    int recordsOnPage = 0;

                    for (int recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                    {
                        recordsOnPage++;


                        // A timestamp not in DATE_TIME_FORMAT makes ParseExact throw and ends the
                        // report.
                        DateTime date = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                        string dateStr = null;

                        //Date Change report add date stamp row

                        if (date.Date != prevDateTime)
                        {
                            dateStr = date.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);

                            var dateChunk = new Chunk(dateStr, ReportConstants.DATA_TABLE_HEADER_FONT);
                            var datePharason = new Phrase(dateChunk);
                            var dateCell = new PdfPCell(datePharason);
                            dateCell.BackgroundColor = BaseColor.LightGray;
                            dateCell.Border = 0;
                            dateCell.HorizontalAlignment = Element.ALIGN_CENTER;
                            dateCell.Colspan = columnsCount + 1;
                            dataTable.AddCell(dateCell);

                            prevDateTime = date.Date;

                            recordsLeftForPage -= 2;//date stamp contribute two rows
                        }


                        //Time Row
                        dateStr = date.ToString(ReportConstants.TIME_STAMP_FORMAT);
                        // Records at recNo 4, 9, 14 and so on get the block background.
                        BaseColor bgColour = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                        this.ReportFormat.createCell(dataTable, dateStr, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);

                        //Actual Channel data on row
                        for (int channelNo = startColumn; channelNo < columnsCount + startColumn; channelNo++)
                        {
                            // Every channel value is parsed as a number, whatever its type, so
                            // non-numeric text throws here.
                            var value = double.Parse(BatchDataTable.Rows[recNo][channelNo].ToString());
                            Font drawFont = ReportConstants.DATA_TABLE_TEXT_FONT;

                            // The report-wide precision gives the default text; the branches below
                            // may replace it.
                            var val = string.Format(this.ReportInputs.GetPrecision, value);
                            // With only two alarm rows, the limit check in the else branch is the
                            // only rule. From three rows, row 2 selects the channel type. From
                            // four rows, row 3's integer goes through ReportConstants.GetPrecision
                            // and replaces the report-wide format.
                            if (this.AlarmDataTable.Rows.Count > 2)
                            {
                                if (this.AlarmDataTable.Rows.Count > 3)
                                    val = string.Format(ReportConstants.GetPrecision(int.Parse(this.AlarmDataTable.Rows[3][channelNo - 1].ToString())), value);
                                // Contact channels read OFF for values strictly between -10 and 10
                                // and ON strictly between 90 and 110; a value such as 50 keeps its
                                // formatted number. No limit check is made here, so these channels
                                // keep the normal font.
                                if (this.AlarmDataTable.Rows[2][channelNo - 1].ToString() == "POT_FR_CONTACT")
                                {
                                    if (value > -10 && value < 10) val = "OFF";
                                    if (value > 90 && value < 110) val = "ON";

                                }
                                else if (this.AlarmDataTable.Rows[2][channelNo - 1].ToString() == "TTL_LEVEL")
                                {
                                    if (value > -10 && value < 10) val = "LOW";
                                    if (value > 90 && value < 110) val = "HIGH";

                                }
                                else
                                {
                                    // Check whether value is exceeding the high low alarm settings
                                    if (double.Parse(this.AlarmDataTable.Rows[1][channelNo - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][channelNo - 1].ToString()))
                                    {
                                        if (value > double.Parse(this.AlarmDataTable.Rows[0][channelNo - 1].ToString()) ||
                                            value < double.Parse(this.AlarmDataTable.Rows[1][channelNo - 1].ToString()))
                                        {
                                            drawFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                    else
                                    {
                                        if (value < double.Parse(this.AlarmDataTable.Rows[0][channelNo - 1].ToString()) ||
                                            value > double.Parse(this.AlarmDataTable.Rows[1][channelNo - 1].ToString()))
                                        {
                                            drawFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Check whether value is exceeding the high low alarm settings
                                if (double.Parse(this.AlarmDataTable.Rows[1][channelNo - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][channelNo - 1].ToString()))
                                {

                                    if (value > double.Parse(this.AlarmDataTable.Rows[0][channelNo - 1].ToString()) ||
                                        value < double.Parse(this.AlarmDataTable.Rows[1][channelNo - 1].ToString()))
                                    {
                                        drawFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                                else
                                {
                                    if (value < double.Parse(this.AlarmDataTable.Rows[0][channelNo - 1].ToString()) ||
                                        value > double.Parse(this.AlarmDataTable.Rows[1][channelNo - 1].ToString()))
                                    {
                                        drawFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                            }

                            bgColour = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                            this.ReportFormat.createCell(dataTable, val, false, drawFont, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);
                        }

                        // Fixed-header paging covers only non-combined reports. A page part is
                        // written when the budget runs out or after the group's last record.
                        if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                        {
                            if (recordsOnPage >= recordsLeftForPage || this.BatchDataTable.Rows.Count == recNo + 1)
                            {
                                //Add records to document for record page
                                document.Add(dataTable);
                                // The header row is kept, so the next part of the table starts
                                // with it.
                                dataTable.DeleteBodyRows();
                                // No page is started after the group's last record; the next group
                                // opens its own.
                                if (this.BatchDataTable.Rows.Count != (recNo + 1)) SetMargins(document);
                                recordsLeftForPage = maxRecordPerPage;
                                recordsOnPage = 0;
                            }
                        }

                    }

                    // In the other modes each group's full table is added once, and iTextSharp
                    // splits it over pages.
                    if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader) document.Add(dataTable);
                    // Advances to the first channel column of the next group.
                    startColumn = startColumn + ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// String output is not available for this format; the call always throws
        /// NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
