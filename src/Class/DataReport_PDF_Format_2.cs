/*
 * Renders the batch data as PDF tables with a time column followed by channel columns. The
 * channels are split into groups of ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, and each group
 * becomes its own table covering every record. For each group, Generate calls SetMargins, which
 * chooses orientation and records per page and either starts a new page or writes the title.
 * Generate then fills the table row by row, paging it itself in fixed-header mode. Readings that
 * begin with UNDER or OVER are printed as text; all others are formatted with the report
 * precision. GetDataTables separately splits a batch table by columns into standalone DataTables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using DevComponents.DotNetBar;
using iTextSharp.text;
using iTextSharp.text.pdf;


namespace LMView.Class
{
    class DataReport_PDF_Format_2 : DataReport
    {
        #region Variables Declaration
        /// <summary>
        /// SetMargins replaces this with 43 or 66 before any group reads it.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        Chapter dataChapter = null;
        Section dataSection = null;
        #endregion
        #region Private Method

        /// <summary>
        /// Sets orientation, margins and maxRecordPerPage, then either writes a centred title
        /// (combined report) or starts a new page. Generate calls it once per channel group and
        /// again after each page flush except the last.
        /// </summary>
        private void SetMargins(Document document)
        {
            // Every call writes 20 into the shared static
            // ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, and any other code reading it sees that
            // value.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            // Width and height are read before SetPageSize, so margins are scaled by the page size
            // in effect when the call began.
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;
            // The column count compared here includes the timestamp column, so landscape is chosen
            // once the channel count reaches the portrait maximum.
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

            // A combined report gets the title on the current page instead of a page break.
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
        /// <summary>
        /// Splits a table by channel columns into tables that each repeat column 0, with name, type
        /// and caption copied, and then copy every row's values by column name. colNumber is tested
        /// before a column is added, so a table closes only after it holds more than
        /// MAXIMUM_CHANNELS_FOR_PAGE channels: with a limit of 20, 45 channels split into 21, 21
        /// and 3. A table with no more than limit + 1 columns comes back as the only entry, as the
        /// same instance.
        /// </summary>
        private List<DataTable> GetDataTables(DataTable batchDataTable)
        {
            List<DataTable> dataTables = new List<DataTable>();
            if (batchDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE + 1)
            {
                int colNumber = 0;
                DataTable tempTable = new DataTable();
                DataColumn column = new DataColumn(batchDataTable.Columns[0].ColumnName, batchDataTable.Columns[0].DataType);
                column.Caption = batchDataTable.Columns[0].Caption;
                tempTable.Columns.Add(column);

                for (int colIndex = 1; colIndex < batchDataTable.Columns.Count; colIndex++)
                {
                    // The current table is full: its rows are copied, it is stored, and a fresh
                    // table is started with its own copy of column 0.
                    if (colNumber > ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE)
                    {
                        foreach (DataRow r in batchDataTable.Rows)
                        {
                            DataRow rNew = tempTable.NewRow();
                            foreach (DataColumn c in tempTable.Columns)
                            {
                                rNew[c.ColumnName] = r[c.ColumnName];
                            }
                            tempTable.Rows.Add(rNew);
                        }

                        dataTables.Add(tempTable);
                        tempTable = new DataTable();
                        column = new DataColumn(batchDataTable.Columns[0].ColumnName, batchDataTable.Columns[0].DataType);
                        column.Caption = batchDataTable.Columns[0].Caption;
                        tempTable.Columns.Add(column);
                        colNumber = 0;
                    }
                    column = new DataColumn(batchDataTable.Columns[colIndex].ColumnName, batchDataTable.Columns[colIndex].DataType);
                    column.Caption = batchDataTable.Columns[colIndex].Caption;
                    tempTable.Columns.Add(column);
                    colNumber++;
                }

                // The last partial group is stored here. After any flush the loop adds a column
                // before it ends, so colNumber is at least 1.
                if (colNumber > 0)
                {
                    foreach (DataRow r in batchDataTable.Rows)
                    {
                        DataRow rNew = tempTable.NewRow();
                        foreach (DataColumn c in tempTable.Columns)
                        {
                            rNew[c.ColumnName] = r[c.ColumnName];
                        }
                        tempTable.Rows.Add(rNew);
                    }
                    dataTables.Add(tempTable);
                }
            }
            else
                dataTables.Add(batchDataTable);

            return dataTables;
        }
        #endregion

        #region Protected Method

        /// <summary>
        /// Builds one table per channel group. Each group starts with SetMargins, reads every
        /// record again, and keeps its own date tracking and page budget.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                int extranChannels;

                // pageCount is the number of channel groups, the channel count divided by the
                // limit and rounded up: 45 channels with a limit of 20 give DivRem 2 with
                // remainder 5, so 3 groups. It uses the limit as it stands here, because
                // SetMargins only sets it to 20 later.
                int pageCount = Math.DivRem(this.BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out extranChannels);
                if (extranChannels > 0) pageCount++;

                // startColumn is the BatchDataTable column holding the group's first channel: 1,
                // 21, 41 with a limit of 20.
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

                    // One time column plus the group's channel columns.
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
                        // ChannelDataTable column col - 1 describes BatchDataTable column col;
                        // each header stacks device, name, tag and unit.
                        headers[headerIndex++] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][col - 1].ToString() + " \n " +
                                                this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][col - 1].ToString() + " \n " +
                                                 this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][col - 1].ToString() + " \n " +
                                                 this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][col - 1].ToString();

                    }

                    ReportFormat.createTableHeaders(dataTable, headers);

                    // DateTime.MinValue makes the first record of every group open with a date
                    // row, so each group's table repeats the date rows.
                    DateTime prevDateTime = DateTime.MinValue;
                    int recordsLeftForPage = maxRecordPerPage;
                    int recordsOnPage = 0;

                    for (int recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                    {
                        recordsOnPage++;


                        DateTime date = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                        // Splitting on spaces makes element 0 the text up to the first space, and
                        // that part alone formats the date row below.
                        string[] dateTimeFormats = ReportConstants.DATE_TIME_FORMAT.Split(' ');

                        string dateStr = null;

                        //Date Change report add date stamp row

                        if (date.Date != prevDateTime)
                        {
                            dateStr = date.ToString(dateTimeFormats[0], CultureInfo.InvariantCulture);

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
                        // Records at recNo 4, 9, 14 and so on are shaded.
                        BaseColor bgColour = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                        this.ReportFormat.createCell(dataTable, dateStr, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);

                        //Actual Channel data on row
                        for (int channelNo = startColumn; channelNo < columnsCount + startColumn; channelNo++)
                        {
                            // drawFont is never changed in this format, so channel values always
                            // use the normal text font and no alarm limits are checked.
                            Font drawFont = ReportConstants.DATA_TABLE_TEXT_FONT;

                            var val = "-";
                            // Out-of-range markers starting with UNDER or OVER are printed
                            // unchanged. Any other value goes through double.Parse in the current
                            // culture and throws if it is not numeric.
                            if (BatchDataTable.Rows[recNo][channelNo].ToString().StartsWith("UNDER") || BatchDataTable.Rows[recNo][channelNo].ToString().StartsWith("OVER"))
                            {
                                val = BatchDataTable.Rows[recNo][channelNo].ToString();
                            }
                            else
                            {
                                var value = double.Parse(BatchDataTable.Rows[recNo][channelNo].ToString());
                                val = string.Format(this.ReportInputs.GetPrecision, value);
                            }

                            bgColour = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                            this.ReportFormat.createCell(dataTable, val, false, drawFont, bgColour, Element.ALIGN_LEFT, 1, 5, 8f);
                        }

                        // Fixed-header paging applies only to non-combined reports. The table is
                        // written when the page budget is used up or after the group's last
                        // record.
                        if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                        {
                            if (recordsOnPage >= recordsLeftForPage || this.BatchDataTable.Rows.Count == recNo + 1)
                            {
                                //Add records to document for record page
                                document.Add(dataTable);
                                // The header row survives DeleteBodyRows, so the continuation
                                // starts with the same header.
                                dataTable.DeleteBodyRows();
                                // No page is opened after a group's last record; the next group's
                                // own SetMargins call opens one.
                                if (this.BatchDataTable.Rows.Count != (recNo + 1)) SetMargins(document);
                                recordsLeftForPage = maxRecordPerPage;
                                recordsOnPage = 0;
                            }
                        }

                    }

                    // In the other modes each group's whole table is added at once, and iTextSharp
                    // splits it across pages.
                    if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader) document.Add(dataTable);
                    // Moves on to the first channel of the next group.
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
        /// This format has no string output; the call always throws NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
