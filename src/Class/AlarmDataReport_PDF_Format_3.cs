using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

using iTextSharp.text;
using iTextSharp.text.pdf;

using ZedGraph;

using GraphicsUtility.CLASS;
using GraphicsUtility.UI;
using LMView.Class;

namespace LMView.Class
{
    /// <summary>
    /// Same layout as Format 2, except that per-channel precision is read from the alarm table and
    /// there is no trend graph.
    /// </summary>
    class AlarmDataReport_PDF_Format_3 : AlarmDataReport
    {
        #region Variable Declaration

        /// <summary>
        /// Overwritten by SetMargins before any rows are counted.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        #endregion



        /// <summary>
        /// Setting the margins of the page according to the number of channels to display in each report page.
        /// </summary>
        /// <param name="document"></param>
        private void SetMargins(iTextSharp.text.Document document)
        {
            // Writes a shared static; all readers of MAXIMUM_CHANNELS_FOR_PAGE see 20 after this
            // call.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            // Margins are scaled from the page size before SetPageSize, so they come from the
            // previous orientation.
            float documentWidth = document.PageSize.Width;
            float documentHeight = document.PageSize.Height;


            //If the number of channels is greater than the portrait limit, we need to switch to landscape
            if ((BatchAlarmDataTable.Columns.Count - 1) > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                // Landscape has a budget of 43 rows per page and portrait 66, counting date
                // banners as two.
                maxRecordPerPage = 43;
                document.SetPageSize(PageSize.A4.Rotate());

                // Width and height are those of the previous page, so a change of orientation
                // scales margins from the old dimensions.
                document.SetMargins(
                                    documentWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    documentWidth  * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    documentHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    documentHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            else
            {
                maxRecordPerPage = 66;
                document.SetPageSize(PageSize.A4);

                //Seeting the margins accordin gto the orientation of the page
                document.SetMargins(
                                    documentWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    documentWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    documentHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    documentHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }




            //Check if this report is a combined report
            if (ReportInputs.IsCombineReport)
            {
                // A combined report writes a centred title on the current page instead of starting
                // a new page.
                document.Add(new Paragraph("\n"));
                Paragraph paragraph = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);

                paragraph.SetAlignment("CENTER");

                document.Add(paragraph);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                // The new page takes the page size and margins set above.
                document.NewPage();
                // An empty paragraph makes sure the new page is not skipped as blank.
                document.Add(new Paragraph(""));
            }
        }


        /// <summary>
        /// Function that generate create a pdf report of alarm data from the given tables.
        /// </summary>
        /// <param name="document"></param>
        internal override void Generate(iTextSharp.text.Document document)
        {
            // Any failure while building the tables is swallowed; this format does not go on to
            // draw a graph.
            try
            {
                int iPageCount, iRem;
                // Pages are channel count divided by the per-page maximum, rounded up; 21 channels
                // give 2 pages.
                iPageCount = Math.DivRem((BatchDataTable.Columns.Count - 1), ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out iRem);

                if (iRem > 0)
                    iPageCount++;

                // channel index to use while constructing data table.
                int iChannelIndex = 1;

                // generate multiple tables for each report page.
                // each report page consists of a fixed column wise channels.
                for (int pageIndex = 0; pageIndex < iPageCount; pageIndex++)
                {
                    // Starts each channel page on a fresh page or under a repeated title.
                    SetMargins(document);
                    // A failure on one channel page is swallowed and iChannelIndex is still
                    // advanced, so the next page moves on to the following channels.
                    try
                    {
                        // create a separate chapter for each page.
                        Chapter chapter = new Chapter("", 1);
                        // Do not include chapter number in the heading trail.
                        chapter.NumberDepth = 0;
                        // Create new section for each report page.
                        Section chapterSection = chapter.AddSection("", 0);

                        // first column reserved for time stamp
                        int rows = BatchAlarmDataTable.Rows.Count;
                        // Cols ends up as the number of channel columns on this page, without the
                        // timestamp column.
                        int cols = BatchAlarmDataTable.Columns.Count;

                        // if channels per page is less than the maximum channels per page, then no need to add extra channel.
                        if (((BatchAlarmDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE) > 0)
                        {
                            // add extra column for time stamp field.
                            if ((pageIndex + 1) == iPageCount)
                                cols = BatchAlarmDataTable.Columns.Count - 1 - (pageIndex * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                            else
                                cols = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                        }
                        else
                        {
                            // With fewer channels than one page holds, every column except the
                            // timestamp is shown.
                            cols--;
                        }

                        // create table object.
                        PdfPTable reportEntryTable = new PdfPTable(cols + 1);
                        reportEntryTable.WidthPercentage = 98f;
                        reportEntryTable.HorizontalAlignment = Element.ALIGN_CENTER;
                        reportEntryTable.SpacingBefore = 3f;

                        // Print the header is each page.
                        reportEntryTable.HeaderRows = 1;

                        // The header row holds "Time" followed by one label per channel.
                        string[] rowEntry = new string[cols + 1];

                        rowEntry[0] = "Time";

                        // construct the table data for each report page.
                        // setup the device, channel name, tag and unit in the header of each channel column.
                        int j = 1;
                        // Data columns start at 1 after the timestamp; the channel and alarm
                        // tables are indexed 0-based, hence i - 1.
                        for (int i = iChannelIndex; i < cols + iChannelIndex; i++)
                        {
                            rowEntry[j++] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i - 1].ToString() + " \n " +
                                            this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() + " \n " +
                                            this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1].ToString() + " \n " +
                                            this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1].ToString();
                        }

                        // write the header row for each page.
                        this.ReportFormat.createTableHeaders(reportEntryTable, rowEntry);

                        // Day is -1 so the first row always gets a date banner.
                        DateTime CurrentDateStamp = new DateTime();
                        int day = -1;

                        // Each page starts with the full row budget; banners reduce it.
                        int currentPageRecordCount = maxRecordPerPage;

                        // Counts rows in the current chunk and is reset on each flush.
                        int numberOfRecordsPrinted = 0;
                        // initialize the table data from the multiple channel tables.
                        for (int i = 0; i < BatchAlarmDataTable.Rows.Count; i++)
                        {
                            numberOfRecordsPrinted++;
                            string dataValue = null;

                            // A timestamp not in DATE_TIME_FORMAT throws and ends this channel
                            // page.
                            CurrentDateStamp = DateTime.ParseExact(BatchAlarmDataTable.Rows[i][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                            // check month and year name, insert day of the week display.
                            if ((int)(CurrentDateStamp.Ticks / TimeSpan.TicksPerDay) != day)
                            {
                                dataValue = CurrentDateStamp.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);

                                Chunk chunk = new Chunk(dataValue, ReportConstants.DATA_TABLE_HEADER_FONT);
                                Phrase phrase = new Phrase(chunk);

                                PdfPCell cell = new PdfPCell(phrase);

                                cell.BackgroundColor = BaseColor.LightGray;
                                cell.Border = 0;
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                // The banner spans the timestamp column and all channel columns on
                                // this page.
                                cell.Colspan = cols + 1;

                                reportEntryTable.AddCell(cell);

                                day = (int)(CurrentDateStamp.Ticks / TimeSpan.TicksPerDay);

                                // A banner uses two records of the page budget.
                                currentPageRecordCount -= 2;
                            }

                            // set the time stamp for the current record.
                            dataValue = CurrentDateStamp.ToString(ReportConstants.TIME_STAMP_FORMAT);

                            // draw an highlight block for date and time field for every 5 records for easy readability.
                            BaseColor color = ((i + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;               // set cell interval to highlight the cell, if reached the end of block cell interval


                            ReportFormat.createCell(reportEntryTable, dataValue, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                                                    color, 0, 1, 5, 8f);

                            // Create Cell for each channels of this row.
                            for (int k = iChannelIndex; k < cols + iChannelIndex; k++)
                            {
                                // Get the actual value of each channel at the perticular row.
                                double number = double.Parse(BatchAlarmDataTable.Rows[i][k].ToString());


                                // Variable meant for text color property.
                                Font fontStyle = ReportConstants.DATA_TABLE_TEXT_FONT;

                                // Check if it is not higher alarm.
                                if (double.Parse(this.AlarmDataTable.Rows[1][k - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][k - 1].ToString()))
                                {
                                    // Check if the value is exceeded or below the specified range set by the user.
                                    if (number > double.Parse(this.AlarmDataTable.Rows[0][k - 1].ToString()) ||
                                        number < double.Parse(this.AlarmDataTable.Rows[1][k - 1].ToString()))
                                    {
                                        // If higher alarm, change the font.
                                        fontStyle = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                                else
                                {
                                    // Check if the value is exceeded or below the specified range set by the user.
                                    if (number < double.Parse(this.AlarmDataTable.Rows[0][k - 1].ToString()) ||
                                        number > double.Parse(this.AlarmDataTable.Rows[1][k - 1].ToString()))
                                    {
                                        fontStyle = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }




                                // set the value of the cell in the specified format.
                                String value = String.Format(ReportInputs.GetPrecision, number);

                                // A fourth alarm-table row, when present, gives a per-channel
                                // decimal count that replaces the global precision; a non-integer
                                // there throws.
                                if (AlarmDataTable.Rows.Count > 3)
                                    value = String.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][k - 1].ToString())), number);
                                // The shading rule is the same as for the timestamp cell.
                                color = ((i + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : null;
                                // set cell interval to highlight the cell, if reached the end of block cell interval

                                ReportFormat.createCell(reportEntryTable, value, false, fontStyle,
                                                        color, 0, 1, 5, 8f);
                            }

                            // print the row if it is processing a fixed header page.
                            if (ReportInputs.IsCombineReport == false && ReportInputs.IsFixedHeader == true)
                            {
                                // Flushes when the budget is used up or on the last row.
                                if (numberOfRecordsPrinted >= currentPageRecordCount || BatchAlarmDataTable.Rows.Count == i + 1)
                                {
                                    document.Add(reportEntryTable);
                                    // DeleteBodyRows keeps the header row so the table can be
                                    // reused for the next page.
                                    reportEntryTable.DeleteBodyRows();

                                    //start a new page for the remaining records
                                    if (BatchAlarmDataTable.Rows.Count != i + 1)
                                        SetMargins(document);

                                    // The budget is reset because the new page has no banner yet;
                                    // the next day change adds one.
                                    currentPageRecordCount = maxRecordPerPage;

                                    numberOfRecordsPrinted = 0;
                                }
                            }
                        }

                        // write the resultant row data into the report document.
                        if (ReportInputs.IsCombineReport || ReportInputs.IsFixedHeader == false)
                            document.Add(reportEntryTable);


                        // Moves to the first channel of the next page.
                        iChannelIndex = iChannelIndex + ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    catch (Exception ex)
                    {
                        iChannelIndex = iChannelIndex + ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                }
            }
            catch (Exception ex)
            {
            }

        }



        /// <summary>
        /// Stand alone alarm data report is not supported by this format.
        /// </summary>
        /// <returns></returns>
        internal override string Generate()
        {
            // This format only writes into a caller's document; the string overload always throws.
            throw new NotSupportedException();
        }


        /// <summary>
        /// Setting the margins of the page according to the number of channels to display in each report page.
        /// </summary>
        /// <param name="document"></param>
        private void SetGraphMargins(iTextSharp.text.Document document)
        {
            // Margins are scaled from the page size before it is changed.
            float documentWidth = document.PageSize.Width;
            float documentHeight = document.PageSize.Height;


            document.SetPageSize(PageSize.A4.Rotate());

            document.SetMargins(
                                documentWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                documentWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                documentHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                documentHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            // A combined report returns to portrait when the channels fit and repeats the title.
            if (ReportInputs.IsCombineReport)
            {
                //If the channels fit in portrait, switch back to portrait
                if ((BatchDataTable.Columns.Count - 1) <= ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                {
                    document.SetPageSize(PageSize.A4);

                    //Seeting the margins accordin gto the orientation of the page
                    document.SetMargins(
                                        documentWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                        documentWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                        documentHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                        documentHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                }

                document.Add(new Paragraph("\n"));
                Paragraph paragraph = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);

                paragraph.SetAlignment("CENTER");

                document.Add(paragraph);
                document.Add(new Paragraph("\n"));
            }
        }
        


        /// <summary>
        /// Function that generates the graph and pusblish into the pdf document.
        /// </summary>
        /// <param name="document"></param>
        internal void GenerateGraph(iTextSharp.text.Document document)
        {
            // Page setup runs outside the try, so its exceptions propagate.
            SetGraphMargins(document);

            try
            {

                // create graph object for the current view of report.



                Graph graph = new Graph();

                ZedGraphControl tempGraph = null;
                if (MarkerDataTable == null || !IsGraphWithMarker)
                    tempGraph = graph.getGraph(BatchAlarmDataTable, AlarmDataTable, null, "", GraphConstants.ChartType.line, false, false, null, ReportConstants.DATE_TIME_FORMAT);
                else
                    tempGraph = graph.getGraph(BatchAlarmDataTable, AlarmDataTable, MarkerDataTable, "", GraphConstants.ChartType.line, true, false, null, ReportConstants.DATE_TIME_FORMAT);

                // The fixed control size sets the image resolution.
                tempGraph.Height = 350;
                tempGraph.Width = 700;

                // convert the zed-graph object into a image object for writing to document.
                Image graphImage = Image.GetInstance(ReportConstants.ToPng(tempGraph.GetImage()));

                // create graph as a separate chapter.
                Chapter graphChapter = new Chapter("", 1);
                // Do not include chapter number in the heading trail.
                graphChapter.NumberDepth = 0;
                // Create new section for each graph.
                Section graphChapterSection = graphChapter.AddSection("", 0);


                Chapter graphLegendChapter = new Chapter("", 1);
                graphLegendChapter.NumberDepth = 0;
                Section graphLegendChapterSection = graphLegendChapter.AddSection("", 0);


                // get the series informations of the loaded plot data.
                List<SeriesInfo> seriesInformationList = graph.getSeriesInfo();

                // create a table to print the legend information separately.
                Table table = new Table(10);
                table.Padding = 1f;
                table.TableFitsPage = true;
                table.AutoFillEmptyCells = false;
                table.Width = 98f;
                table.Border = 0;
                table.SetAlignment("CENTER");

                // color key for the channels color of each series included in the plot data.
                foreach (SeriesInfo seriesInformation in seriesInformationList)
                {
                    // convert the series color into a object type understandable by the pdf-doc.
                    iTextSharp.text.BaseColor seriesColor = new iTextSharp.text.BaseColor(seriesInformation.Color().ToArgb());

                    // Create chunk-type font to print the legends of the plot.
                    Chunk chunk = new Chunk(seriesInformation.Name(), FontFactory.GetFont("Helvetica", 8f, 0, seriesColor));

                    Cell cell = new Cell(chunk);

                    cell.Leading = 10f;
                    cell.HorizontalAlignment = 5;
                    cell.Border = 0;

                    table.AddCell(cell);

                }

                // print the graph and legends into the same document unless it is a separate page.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(graphImage);
                }
                else
                {
                    graphChapterSection.Add(graphImage);
                    graphChapterSection.Indentation = 50f;
                    graphLegendChapterSection.Add(table);
                    document.Add(graphChapter);
                    document.Add(graphLegendChapter);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
