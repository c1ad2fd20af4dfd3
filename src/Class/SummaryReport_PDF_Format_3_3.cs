/*
 * Renders batch data into a PDF as tables whose rows show quality text, batch number and time
 * before the channel readings. Channels are split into groups of at most
 * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, and each group gets its own table. For each group,
 * Generate calls SetMargins for orientation, margins and the row limit, builds headers from
 * ChannelDataTable, then walks BatchDataTable row by row. Quality and batch number come from the
 * QualityBatchDataTable row whose timestamp equals the batch row's. Channel text and alarm fonts
 * come from AlarmDataTable, whose columns are the channel columns shifted down by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

namespace LMView.Class
{
    /// <summary>
    /// A SummaryReport layout with three leading columns (quality, batch number, time) ahead of the
    /// channel values; it reads the data tables, ReportInputs and ReportFormat from its base.
    /// </summary>
    internal class SummaryReport_PDF_Format_3_3 : SummaryReport
    {
        #region Data Members

        /// <summary>
        /// Row limit for one chunk; SetMargins sets it to 43 in landscape or 66 in portrait before
        /// Generate reads it, so the initializer is overwritten before use.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        private Chapter dataChapter = null;
        private Section dataSection = null;

        #endregion

        #region Constructor

        public SummaryReport_PDF_Format_3_3()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets up the page for the next table or chunk: shared channel limit, A4 orientation from
        /// the column count, margins and row limit, then a title block or a page break. It is
        /// called once per group and again after each fixed-header chunk.
        /// </summary>
        private void SetMargins(Document document)
        {
            #region Max Channels per page

            // Writes a static on ReportConstants, shared beyond this instance. Generate's group
            // count is computed before the first call, from whatever value the static held then.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;                                    //To increase the number of channels per page in landscape mode, explicitly giving it.

            #endregion

            #region Height and Width of the document

            // Captured before SetPageSize below, so margins are fractions of the size in effect on
            // entry, not of the size set here.
            float fWidth = document.PageSize.Width;
            float fHeight = document.PageSize.Height;

            #endregion

            #region Change Page size and Page Orientation depending on the number of columns

            // Check Page Orientation 
            if (this.BatchDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                // Column count includes the timestamp column. Landscape holds fewer rows, hence 43
                // against 66 in portrait.
                maxRecordPerPage = 43;

                #region Landscape Oriented Page
                // iText applies page size and margins at the next page start: the NewPage below,
                // or the next page the document begins in combined mode.
                document.SetPageSize(PageSize.A4.Rotate());

                document.SetMargins(fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                #endregion

            }
            else
            {
                maxRecordPerPage = 66;

                #region Portrait Oriented Page
                document.SetPageSize(PageSize.A4);

                document.SetMargins(fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                   fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                   fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                   fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                #endregion

            }

            #endregion

            #region Setting Header and Page break

            // Combined mode forces no page; the table follows earlier content under a centred
            // ReportName title.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));  //Addding line for sperating legends and the header
                Paragraph name = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                name.SetAlignment("CENTER");
                document.Add(name);
                document.Add(new Paragraph("\n"));   //Addding line for segragting header and the table
            }
            else
            {
                document.NewPage();                   // break page as chapters are handled here
                document.Add(new Paragraph(""));      //  Adding a space in next page-- to ensure a new page is created.
            }

            #endregion
        }

        /// <summary>
        /// Writes one table per channel group with Quality, Batch No, Time, then the channel
        /// values. Any exception is passed on to the caller, so a failure ends the output there.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                #region Management Of Columns per page - if columns exceed Max channels

                int nRemainder;
                // Ceiling of channel columns over the per-page limit, with timestamp column 0
                // excluded. Example: 45 columns, limit 20: DivRem(44, 20) = 2 remainder 4, so 3
                // groups. Only a timestamp column gives 0 groups and no tables.
                int nPages = Math.DivRem(this.BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out nRemainder);
                if (nRemainder > 0) nPages++;
                #endregion

                #region Document Margin Setting

                #region Column Criteria related changes

                // BatchDataTable index of the group's first channel: 1, then 1 + limit, and so on.
                int nCount = 1;

                #endregion

                for (int i = 0; i < nPages; i++)
                {
                    #region Document Margin Setting

                    // Each group gets fresh page setup and, unless combined, a new page; this also
                    // resets maxRecordPerPage for the loop below.
                    SetMargins(document);

                    #endregion

                    #region Block 2. Report Detail Section

                    Chapter chapter = new Chapter("", 1);
                    chapter.NumberDepth = 0;
                    Section section = chapter.AddSection("", 0);
                    int nBatchData = this.BatchDataTable.Rows.Count;
                    int nChannelColumns = this.BatchDataTable.Columns.Count;

                    // Channels in this group: all channels when there is one group, otherwise the
                    // limit for full groups and the rest for the last. Example: 45 columns, limit
                    // 20, gives 20, 20, 4. With 21 columns this branch runs once and yields 20.
                    if ((this.BatchDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                    {
                        if ((i + 1) == nPages)
                            nChannelColumns = this.BatchDataTable.Columns.Count - 1 - (i * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                        else
                            nChannelColumns = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        nChannelColumns--;
                    }

                    #region Create Table headers

                    // Quality, Batch No and Time precede the channels, hence + 3. Each row must
                    // add exactly that many cells in this order, since PdfPTable fills the next
                    // free column.
                    PdfPTable table = new PdfPTable(nChannelColumns + 3);
                    table.WidthPercentage = 98f;
                    table.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.SpacingBefore = 3f;

                    // iText repeats this header row on every page the table spans, and
                    // DeleteBodyRows keeps it.
                    table.HeaderRows = 1;

                    string[] strHeader = new string[nChannelColumns + 3];
                    strHeader[0] = "Quality";
                    strHeader[1] = "Batch No";
                    strHeader[2] = "Time";
                    int nIndex = 3;

                    #region Create header texts

                    // ChannelDataTable has no timestamp column, so BatchDataTable column n reads
                    // its column n - 1. Each header holds device, channel name, tag and unit on
                    // separate lines.
                    for (int nChannelData = nCount; nChannelData < (nChannelColumns + nCount); nChannelData++)
                    {
                        strHeader[nIndex++] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][nChannelData - 1].ToString()
                             + " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][nChannelData - 1].ToString()
                             + " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][nChannelData - 1].ToString()
                             + " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][nChannelData - 1].ToString();
                    }

                    #endregion

                    this.ReportFormat.createTableHeaders(table, strHeader);

                    #endregion

                    #region Print Data as Rows

                    DateTime dtStartTime = new DateTime();
                    // -1 is never a day number, so the first row always gets a date heading.
                    int nPreviousDay = -1;
                    // Working budget for the current chunk; date bands lower it, and each flush
                    // restores it.
                    int nMaxRecordPerPage = maxRecordPerPage;
                    int nRecordCount = 0;
                    for (int nRecNo = 0; nRecNo < this.BatchDataTable.Rows.Count; nRecNo++)
                    {
                        nRecordCount++;
                        // Column 0 must match DATE_TIME_FORMAT exactly, or ParseExact throws
                        // FormatException and the report stops.
                        dtStartTime = DateTime.ParseExact(this.BatchDataTable.Rows[nRecNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                        #region Update date only when the date changes

                        string strCurrentTime = null;
                        // Whole days since DateTime.MinValue; rows on the same calendar day share
                        // this number whatever their time.
                        if ((int)(dtStartTime.Ticks / TimeSpan.TicksPerDay) != nPreviousDay)
                        {
                            strCurrentTime = dtStartTime.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                            Chunk chunk = new Chunk(strCurrentTime, ReportConstants.DATA_TABLE_HEADER_FONT);
                            Phrase phrase = new Phrase(chunk);
                            PdfPCell cell = new PdfPCell(phrase);
                            cell.BackgroundColor = BaseColor.LightGray;
                            cell.Border = ReportConstants.NO_BORDER;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                            // + 3 makes the date band span the three leading columns as well as
                            // the channels.
                            cell.Colspan = nChannelColumns + 3;
                            table.AddCell(cell);

                            nPreviousDay = (int)(dtStartTime.Ticks / TimeSpan.TicksPerDay);
                            // Each date band costs two rows of budget. Example: limit 66 with a
                            // band on the first row flushes after 64 data rows.
                            nMaxRecordPerPage = nMaxRecordPerPage - 2;
                        }

                        #endregion

                        #region Add Timestamp, batch no and quality

                        strCurrentTime = dtStartTime.ToString(ReportConstants.TIME_STAMP_FORMAT);
                        // Shading follows the overall record position (5th, 10th, ...), not the
                        // position within a chunk, so every group's table shades the same records.
                        BaseColor cellBGColor = ((nRecNo + 1) % 5) == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                        // Scans every QualityBatchDataTable row for a timestamp equal to this
                        // batch row's, to the tick. Both sides are reparsed for each row, so work
                        // grows with batch rows times quality rows. Any quality timestamp not in
                        // DATE_TIME_FORMAT throws.
                        List<DataRow> lstQualityData = this.QualityBatchDataTable.Rows.Cast<DataRow>()
                                .Where(drow => DateTime.ParseExact(drow[0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks ==
                                     DateTime.ParseExact(this.BatchDataTable.Rows[nRecNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks)
                                .ToList();

                        // If several quality rows share the timestamp, only the first is used.
                        // Column 1 is the quality text and column 2 the batch number.
                        if (lstQualityData.Count > 0)
                        {
                            this.ReportFormat.createCell(table, lstQualityData[0][1].ToString(), false, //Display Quality Text
                                ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBGColor,
                                ReportConstants.NO_BORDER, ReportConstants.DEFAULT_COLSPAN,
                                Element.ALIGN_MIDDLE,
                                8f);

                            this.ReportFormat.createCell(table, lstQualityData[0][2].ToString(), false, //Display Batch No
                                ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBGColor,
                                ReportConstants.NO_BORDER, ReportConstants.DEFAULT_COLSPAN,
                                Element.ALIGN_MIDDLE,
                                8f);
                        }
                        else
                        {
                            // With no match, two empty cells still go in, so Time and the channel
                            // values stay under their own headers.
                            this.ReportFormat.createCell(table, "", false, //Display Quality Text
                                ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBGColor,
                                ReportConstants.NO_BORDER, ReportConstants.DEFAULT_COLSPAN,
                                Element.ALIGN_MIDDLE,
                                8f);

                            this.ReportFormat.createCell(table, "", false, //Display Batch No
                                ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBGColor,
                                ReportConstants.NO_BORDER, ReportConstants.DEFAULT_COLSPAN,
                                Element.ALIGN_MIDDLE,
                                8f);
                        }

                        // Time goes after quality and batch number, following the header order.
                        this.ReportFormat.createCell(table, strCurrentTime, false,
                            ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBGColor,
                            ReportConstants.NO_BORDER, ReportConstants.DEFAULT_COLSPAN,
                            Element.ALIGN_MIDDLE,
                            8f);

                        #endregion

                        #region Add all data for the instance

                        for (int nChannelData = nCount; nChannelData < (nChannelColumns + nCount); nChannelData++)
                        {
                            // double.Parse uses the current culture, so stored values must use its
                            // decimal separator; an empty or non-numeric cell throws.
                            double dSensorValue = double.Parse(this.BatchDataTable.Rows[nRecNo][nChannelData].ToString());
                            Font fontStyle = ReportConstants.DATA_TABLE_TEXT_FONT;
                            // Report-wide precision is the default; AlarmDataTable row 3 can
                            // replace it per channel.
                            string strDecimalPoints = string.Format(this.ReportInputs.GetPrecision, dSensorValue);

                            // AlarmDataTable rows by index: 0 and 1 are limits, 2 a type string,
                            // and 3 an integer for ReportConstants.GetPrecision. Rows 0 and 1 are
                            // read on every path, so at least two rows are needed.
                            if (this.AlarmDataTable.Rows.Count > 2)
                            {
                                if (this.AlarmDataTable.Rows.Count > 3)
                                    strDecimalPoints = string.Format(ReportConstants.GetPrecision(
                                        int.Parse(this.AlarmDataTable.Rows[3][nChannelData - 1].ToString())), dSensorValue);

                                // Contact values strictly between -10 and 10 read OFF, and
                                // strictly between 90 and 110 read ON. Others, e.g. 50, keep their
                                // number, and this type never gets the alarm font.
                                if (this.AlarmDataTable.Rows[2][nChannelData - 1].ToString() == "POT_FR_CONTACT")
                                {
                                    if (dSensorValue > -10.0 && dSensorValue < 10.0)
                                        strDecimalPoints = "OFF";

                                    if (dSensorValue > 90.0 && dSensorValue < 110.0)
                                        strDecimalPoints = "ON";
                                }
                                else if (this.AlarmDataTable.Rows[2][nChannelData - 1].ToString() == "TTL_LEVEL")
                                {
                                    // Same bands as the contact case, labelled LOW and HIGH.
                                    if (dSensorValue > -10.0 && dSensorValue < 10.0)
                                        strDecimalPoints = "LOW";

                                    if (dSensorValue > 90.0 && dSensorValue < 110.0)
                                        strDecimalPoints = "HIGH";
                                }
                                else
                                {
                                    // Limits work in either order: if row 1 is below row 0, row 0
                                    // is the upper bound, otherwise the lower. Example: row 0 =
                                    // 30, row 1 = 10 puts 35 and 5 in the alarm font, but not 20
                                    // or 30. Values equal to a limit never alarm.
                                    if (double.Parse(this.AlarmDataTable.Rows[1][nChannelData - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][nChannelData - 1].ToString()))
                                    {
                                        if (dSensorValue > double.Parse(this.AlarmDataTable.Rows[0][nChannelData - 1].ToString()) ||
                                            dSensorValue < double.Parse(this.AlarmDataTable.Rows[1][nChannelData - 1].ToString()))
                                        {
                                            fontStyle = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                    else
                                    {
                                        if (dSensorValue < double.Parse(this.AlarmDataTable.Rows[0][nChannelData - 1].ToString()) ||
                                            dSensorValue > double.Parse(this.AlarmDataTable.Rows[1][nChannelData - 1].ToString()))
                                        {
                                            fontStyle = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The same either-order check, used when AlarmDataTable has no
                                // type or precision rows.
                                if (double.Parse(this.AlarmDataTable.Rows[1][nChannelData - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][nChannelData - 1].ToString()))
                                {
                                    if (dSensorValue > double.Parse(this.AlarmDataTable.Rows[0][nChannelData - 1].ToString()) ||
                                        dSensorValue < double.Parse(this.AlarmDataTable.Rows[1][nChannelData - 1].ToString()))
                                    {
                                        fontStyle = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                                else
                                {
                                    if (dSensorValue < double.Parse(this.AlarmDataTable.Rows[0][nChannelData - 1].ToString()) ||
                                        dSensorValue > double.Parse(this.AlarmDataTable.Rows[1][nChannelData - 1].ToString()))
                                    {
                                        fontStyle = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                            }

                            cellBGColor = ((nRecNo + 1) % 5) == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : null;

                            this.ReportFormat.createCell(table, strDecimalPoints, false,
                                fontStyle, cellBGColor,
                                ReportConstants.NO_BORDER, ReportConstants.DEFAULT_COLSPAN,
                                Element.ALIGN_MIDDLE,
                                8f);
                        }

                        #endregion

                        #region If page extends due to number of records exceeding the maximum number per page, add page break and reset to new page

                        // Manual chunking applies only to standalone fixed-header reports; other
                        // modes add the full table after the loop.
                        if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                        {
                            // Flush when the budget is reached or at the last record, leaving no
                            // rows behind after the loop.
                            if (nRecordCount >= nMaxRecordPerPage || this.BatchDataTable.Rows.Count == (nRecNo + 1))
                            {
                                document.Add(table);
                                // Clears written data rows but keeps the header, so the same table
                                // is reused for the next chunk.
                                table.DeleteBodyRows();

                                #region Changing page margins to accomodate 3 more lines for headers

                                // Skipped after the last record; otherwise SetMargins breaks the
                                // page so the next chunk starts on a new one.
                                if (this.BatchDataTable.Rows.Count != (nRecNo + 1))
                                    SetMargins(document);

                                #endregion

                                nMaxRecordPerPage = maxRecordPerPage;
                                // The day tracker persists, so a chunk opens with a date band only
                                // when its first row starts a new day.
                                nRecordCount = 0;
                            }
                        }

                        #endregion
                    }

                    #endregion

                    #region Add table to document

                    // Added whole here; iText splits the table across pages and repeats its header
                    // row.
                    if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader) document.Add(table);

                    #endregion

                    #endregion

                    #region Column Criteria related changes

                    // Moves to the first channel column of the next group.
                    nCount += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }

                #endregion

                #endregion
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }

        }

        /// <summary>
        /// Returns null: this PDF layout has no string output.
        /// </summary>
        internal override string Generate()
        {
            return null;
        }

        #endregion
    }
}
