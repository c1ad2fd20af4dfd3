/*
 * Builds the PDF alarm-event section of a report. For each data channel it writes the channel's
 * alarm limits, then every period in which its sampled values left the allowed band, with the
 * value and timestamp at entry and exit and the elapsed time. Generate calls SetMargins first,
 * because that step fixes page size and margins and, in a combined report, writes the title ahead
 * of the table. Generate walks BatchAlarmDataTable column by column: column 0 holds timestamps,
 * and column k pairs with column k-1 of ChannelDataTable and AlarmDataTable. All cells go into one
 * six-column table, which is added straight to the document in a combined report and wrapped in an
 * unnumbered chapter otherwise.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Globalization;

namespace LMView.Class
{
    class AlarmReport_PDF_Format_3 : AlarmReport
    {

        // Set Margins 
        #region Set Page Margins
        private void SetMargins(iTextSharp.text.Document document)
        {
            // Width and height are read before the page is set to A4, so the margins below are
            // fractions of the size the document had on entry. For example, a fraction of 0.05 on
            // a 600-point-wide page gives a 30-point margin.
            Single width = document.PageSize.Width;
            Single height = document.PageSize.Height;
            document.SetPageSize(PageSize.A4);

            document.SetMargins(
                width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            // When IsCombineReport is set, the report name is written as a centered title between
            // two blank paragraphs ahead of the table; otherwise nothing is added here.
            if (ReportInputs.IsCombineReport)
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
        internal override void Generate(Document document)
        {
            try
            {
                // SetMargins may already have added the title paragraphs. If anything below
                // throws, the catch passes it on to the caller.
                SetMargins(document);
                //get number of columns
                #region Normal Report
                Chapter chapter = new Chapter("", 1);
                // NumberDepth 0 stops iTextSharp from printing a chapter number; with its empty
                // title the chapter only holds the table in the stand-alone case.
                chapter.NumberDepth = 0;
                Section section = chapter.AddSection("", 0);
                int columns = BatchAlarmDataTable.Columns.Count * 3;
                // Report Header Heading
                int columnlength = 6;
                // Every block written below adds a whole number of six-cell rows (six per channel
                // line, twelve per alarm event), which keeps cells aligned; adding or removing a
                // single cell would shift every following row.
                PdfPTable pdfTable1 = new PdfPTable(columnlength);
                pdfTable1.WidthPercentage = 90;
                pdfTable1.HorizontalAlignment = Element.ALIGN_CENTER;
                // HeaderRows = 1 makes iTextSharp repeat the table's first row at the top of every
                // page; here that is the first row of cells written for the first channel.
                pdfTable1.HeaderRows = 1;
                // Upper Header
                string prevalue = "";
                // k starts at 1 because column 0 of BatchAlarmDataTable holds timestamps. Metadata
                // and limits for column k sit at column k-1 in ChannelDataTable and
                // AlarmDataTable, which therefore need at least Columns.Count - 1 columns.
                for (int k = 1; k < BatchAlarmDataTable.Columns.Count; k++)
                {
                    string deviceid = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][k - 1].ToString();
                    string nod = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][k - 1].ToString();
                    if (deviceid != prevalue)
                    {
                        ReportFormat.createCell(pdfTable1, deviceid, true, ReportConstants.DATA_TABLE_HEADER_FONT,
                                              BaseColor.Gray, 0, 1, 5, -1, 3, 6);
                        prevalue = deviceid;
                    }
                    // Channel Details
                    string chname = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][k - 1].ToString();
                    string tag = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][k - 1].ToString();
                    // Row 0 of AlarmDataTable is read as the high limit and row 1 as the low
                    // limit. Double.Parse uses the current culture and throws on text that is not
                    // a number, which ends the whole report through the rethrow.
                    double valalarmhigh = Double.Parse(AlarmDataTable.Rows[0][k - 1].ToString());
                    double valalarmlow = Double.Parse(AlarmDataTable.Rows[1][k - 1].ToString());
                    string value1 = string.Format(ReportInputs.GetPrecision, valalarmhigh);
                    string value2 = string.Format(ReportInputs.GetPrecision, valalarmlow);
                    // When AlarmDataTable has a fourth row, this channel's entry there is parsed
                    // as an integer and passed to ReportConstants.GetPrecision to pick a
                    // per-channel number format in place of the shared ReportInputs.GetPrecision
                    // format; the same choice is repeated for every value printed for the channel.
                    if (AlarmDataTable.Rows.Count > 3)
                    {
                        value1 = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][k - 1].ToString())), valalarmhigh);
                        value2 = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][k - 1].ToString())), valalarmlow);
                    }

                    // These six cells form the channel line: the name, an empty cell, then the
                    // labelled high and low limits.
                    ReportFormat.createCell(pdfTable1, chname, true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10, 1);
                    ReportFormat.createCell(pdfTable1, "", true, ReportConstants.DATA_TABLE_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10, 1);
                    ReportFormat.createCell(pdfTable1, "Alarm High : ", true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10);
                    ReportFormat.createCell(pdfTable1, value1.ToString(), true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10);
                    ReportFormat.createCell(pdfTable1, "Alarm Low : ", true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10);
                    ReportFormat.createCell(pdfTable1, value2.ToString(), true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10);
                    // ckon is set while the channel is out of range and ckoff once it returns;
                    // intaron holds the row where the current excursion began, and trt sums this
                    // channel's event durations. All four restart for each channel.
                    bool ckon = false;
                    bool ckoff = false;
                    int intaron = 0;
                    TimeSpan trt = new TimeSpan();
                    for (int i = 0; i < BatchAlarmDataTable.Rows.Count; i++)
                    {
                        double val = Double.Parse(BatchAlarmDataTable.Rows[i][k].ToString());
                        // With low below high, the normal band is low..high inclusive. For
                        // example, with low 10 and high 50, the values 60 and 5 raise the alarm,
                        // while 10, 30 and 50 do not.
                        if (valalarmlow < valalarmhigh)
                        {
                            if (val < valalarmlow || val > valalarmhigh)
                            {
                                // Only the first out-of-range row of an excursion is recorded, so
                                // further alarm rows keep the original start.
                                if (!ckon)
                                    intaron = i;
                                ckon = true;
                            }
                            else
                            {
                                // The first in-range row after an excursion closes it; in-range
                                // rows with no open excursion change nothing.
                                if (ckon)
                                    ckoff = true;
                            }
                        }
                        else
                        {
                            // When low is not below high, the limits are read the other way round.
                            // With low 50 and high 10, the values 60 and 5 are alarms while 10
                            // through 50 are normal; with equal limits only that exact value is
                            // normal.
                            if (val > valalarmlow || val < valalarmhigh)
                            {
                                if (!ckon)
                                    intaron = i;
                                ckon = true;
                            }
                            else
                            {
                                if (ckon)
                                    ckoff = true;
                            }
                        }

                        // An excursion is reported at its first in-range row: the on time and
                        // value come from row intaron, the off time and value from row i. For
                        // example, values 20, 60, 70, 30 with limits 10..50 give one event from
                        // row 1 (60) to row 3 (30).
                        if (ckon && ckoff)
                        {
                            string value11 = string.Format(ReportInputs.GetPrecision, Double.Parse(BatchAlarmDataTable.Rows[intaron][k].ToString()));
                            string value12 = string.Format(ReportInputs.GetPrecision, val);
                            if (AlarmDataTable.Rows.Count > 3)
                            {
                                value11 = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][k - 1].ToString())), Double.Parse(BatchAlarmDataTable.Rows[intaron][k].ToString()));
                                value12 = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][k - 1].ToString())), val);
                            }
                            // Timestamps in column 0 must match ReportConstants.DATE_TIME_FORMAT
                            // exactly, or ParseExact throws.
                            DateTime alarmon = DateTime.ParseExact(BatchAlarmDataTable.Rows[intaron][0].ToString(), ReportConstants.DATE_TIME_FORMAT,
                                                                CultureInfo.InvariantCulture);
                            DateTime alarmoff = DateTime.ParseExact(BatchAlarmDataTable.Rows[i][0].ToString(), ReportConstants.DATE_TIME_FORMAT,
                                                                CultureInfo.InvariantCulture);

                            TimeSpan ts2 = alarmoff.Subtract(alarmon);
                            // These twelve cells make two table rows: the on time and value with
                            // two blank cells, then the off time, the value and the duration.
                            ReportFormat.createCell(pdfTable1, "Alarm On : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                            ReportFormat.createCell(pdfTable1, alarmon.ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.DATA_TABLE_TEXT_FONT,
                                                     null, 0, 0, 5, 10, 1);
                            ReportFormat.createCell(pdfTable1, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                            ReportFormat.createCell(pdfTable1, value11, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                            ReportFormat.createCell(pdfTable1, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10);
                            ReportFormat.createCell(pdfTable1, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10);
                            ReportFormat.createCell(pdfTable1, "Alarm Off : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                            ReportFormat.createCell(pdfTable1, alarmoff.ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.DATA_TABLE_TEXT_FONT,
                                                     null, 0, 0, 5, 10, 1);
                            ReportFormat.createCell(pdfTable1, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                            ReportFormat.createCell(pdfTable1, value12, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                            ReportFormat.createCell(pdfTable1, "Total Time : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10);
                            // Only the days, hours, minutes and seconds parts are printed, so a
                            // span of 1 day 2:03:04.5 shows as "1 dd 2 hr 3 mn 4 sc" and
                            // sub-second time is dropped.
                            ReportFormat.createCell(pdfTable1, ts2.Days.ToString() + " dd " + ts2.Hours.ToString() + " hr " + ts2.Minutes.ToString() + " mn " + ts2.Seconds.ToString() + " sc",
                                                                 false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10);
                            trt += alarmoff.Subtract(alarmon);
                            // Clearing both flags lets the next out-of-range row start a new
                            // excursion with a fresh intaron.
                            ckon = false;
                            ckoff = false;

                        }
                    }

                    // An excursion still open after the last row is closed at the batch stop time,
                    // with the last row's value as its closing value.
                    if (ckon && !ckoff)
                    {
                        string value11 = string.Format(ReportInputs.GetPrecision, Double.Parse(BatchAlarmDataTable.Rows[intaron][k].ToString()));
                        string value12 = string.Format(ReportInputs.GetPrecision, Double.Parse(BatchAlarmDataTable.Rows[BatchAlarmDataTable.Rows.Count - 1][k].ToString()));
                        if (AlarmDataTable.Rows.Count > 3)
                        {
                            value11 = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][k - 1].ToString())), Double.Parse(BatchAlarmDataTable.Rows[intaron][k].ToString()));
                            value12 = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][k - 1].ToString())), Double.Parse(BatchAlarmDataTable.Rows[BatchAlarmDataTable.Rows.Count - 1][k].ToString()));
                        }
                        DateTime alarmon = DateTime.ParseExact(BatchAlarmDataTable.Rows[intaron][0].ToString(), ReportConstants.DATE_TIME_FORMAT,
                                                               CultureInfo.InvariantCulture);
                        // BatchInfo.BatchStopTime is passed to the DateTime constructor as a tick
                        // count, not parsed from text like the row timestamps.
                        DateTime alarmoff = new DateTime(BatchInfo.BatchStopTime);

                        TimeSpan ts2 = alarmoff.Subtract(alarmon);
                        ReportFormat.createCell(pdfTable1, "Alarm On : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                        ReportFormat.createCell(pdfTable1, DateTime.ParseExact(BatchAlarmDataTable.Rows[intaron][0].ToString(),
                                            ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).ToString(ReportConstants.DATE_TIME_FORMAT), false,
                                            ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                        ReportFormat.createCell(pdfTable1, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                        ReportFormat.createCell(pdfTable1, value11, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                        ReportFormat.createCell(pdfTable1, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10);
                        ReportFormat.createCell(pdfTable1, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10);
                        ReportFormat.createCell(pdfTable1, "Alarm On : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                        ReportFormat.createCell(pdfTable1, new DateTime(BatchInfo.BatchStopTime).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false,
                                                 ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10);
                        ReportFormat.createCell(pdfTable1, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                        ReportFormat.createCell(pdfTable1, value12, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10, 1);
                        ReportFormat.createCell(pdfTable1, "Total Time : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10);
                        ReportFormat.createCell(pdfTable1, ts2.Days.ToString() + " dd " + ts2.Hours.ToString() + " hr " + ts2.Minutes.ToString() + " mn " + ts2.Seconds.ToString() + " sc",
                                                                 false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10);
                        trt += alarmoff.Subtract(alarmon);

                    }

                }
                // In a combined report the table goes straight into the document under the title
                // from SetMargins; otherwise it is placed in the chapter's section and the chapter
                // is added.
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
        /// This format produces PDF content only through the Document overload; the parameterless
        /// overload always throws NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
