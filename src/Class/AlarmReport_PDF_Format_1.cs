 /*
  * Renders a PDF table of alarm events, one block per channel. Generate(Document) first calls
  * SetMargins, which sets an A4 page and, for combined reports, writes a centred title. It then
  * walks each channel column of BatchAlarmDataTable and reads that channel's name and high/low
  * limits from ChannelDataTable and AlarmDataTable one column to the left. Each channel's rows are
  * scanned in order to find spans where the value is out of range. Each span becomes an on/off
  * pair of table rows with values and duration, and a span still open after the last row ends at
  * the batch stop time.
  */
 namespace LMView.Class
{
    using System;
    using System.Globalization;


    using iTextSharp.text;
    using iTextSharp.text.pdf;

    class AlarmReport_PDF_Format_1 : AlarmReport
    {
        #region [Methods]

        #region [Private Methods]
        /// <summary>
        /// The margins are fractions of the page size the document has on entry, read before the
        /// switch to A4. This must run before the table is added, because in combined mode it
        /// writes the title into the flow first.
        /// </summary>
        private void SetMargins(Document document)
        {
            float _width = document.PageSize.Width;
            float _height = document.PageSize.Height;
            document.SetPageSize(PageSize.A4);
            document.SetMargins(_width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                _width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                _height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                _height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            // In a combined report the table gets no chapter, so this centred title between blank
            // paragraphs is the only heading above it.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph p = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                p.SetAlignment("CENTER");
                document.Add(p);
                document.Add(new Paragraph("\n"));
            }
        }
        #endregion [Private Methods]

        #region [Internal Methods]

        /// <summary>
        /// The table is added only after every channel has been processed, so a parse failure
        /// leaves no partial table, though in combined mode the title from SetMargins is already
        /// written.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);
                // This unnumbered chapter and its single empty section hold the table only in the
                // standalone case.
                Chapter chapAlarmDataTable = new Chapter("", 1);
                chapAlarmDataTable.NumberDepth = 0;
                Section secAlarmDataTable = chapAlarmDataTable.AddSection("", 0);

                // Six cells make one table row: each channel header fills one row and each alarm
                // event fills two.
                int pqs_total_columns = 6;
                PdfPTable pqstable = new PdfPTable(pqs_total_columns);
                pqstable.WidthPercentage = 90;
                pqstable.HorizontalAlignment = 1;
                pqstable.SpacingBefore = 3f;
                // Column 0 of BatchAlarmDataTable holds the timestamp text parsed for each event,
                // so channels start at 1. ChannelDataTable and AlarmDataTable have no such column,
                // hence the i - 1 index into them.
                for (int i = 1; i < BatchAlarmDataTable.Columns.Count; i++)
                {
                    string _channelName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString();
                    // Row 0 of AlarmDataTable is read as the high limit and row 1 as the low
                    // limit; a value that is not a number throws, and the outer catch passes it
                    // on to the caller.
                    double _alarmHigh = Double.Parse(this.AlarmDataTable.Rows[0][i - 1].ToString());
                    double _alarmLow = Double.Parse(this.AlarmDataTable.Rows[1][i - 1].ToString());
                    // GetPrecision is the format string handed to String.Format, so the value
                    // appears only where it has a {0} placeholder.
                    string strAlarmLow = String.Format(this.ReportInputs.GetPrecision, _alarmLow);
                    string strAlarmHigh = String.Format(this.ReportInputs.GetPrecision, _alarmHigh);

                    ReportFormat.createCell(pqstable, _channelName, true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10f);
                    ReportFormat.createCell(pqstable, "", true, ReportConstants.DATA_TABLE_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10f);
                    ReportFormat.createCell(pqstable, "Alarm High : ", true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10f);
                    ReportFormat.createCell(pqstable, strAlarmHigh, true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10f);
                    ReportFormat.createCell(pqstable, "Alarm Low : ", true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10f);
                    ReportFormat.createCell(pqstable, strAlarmLow, true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, BaseColor.LightGray, 0, 0, 5, 10f);
                    // This is per-channel scan state. hasAlarm marks an open out-of-range span,
                    // and ctr is the row where it began; only the first alarming row of a span
                    // sets ctr. alarmOnOFF marks that a later sample is back in range.
                    bool hasAlarm = false;
                    bool alarmOnOFF = false;
                    int ctr = 0;
                    for (int j = 0; j < BatchAlarmDataTable.Rows.Count; j++)
                    {
                        double _channelData = Double.Parse(BatchAlarmDataTable.Rows[j][i].ToString());
                        // With low below high, a sample alarms when it leaves the band from low to
                        // high. Example with limits 10 and 30: values 20, 35, 36, 25 in rows 0 to
                        // 3 open a span at row 1 (ctr = 1), keep it open at row 2 and close it at
                        // row 3.
                        if (_alarmLow < _alarmHigh)
                        {
                            if (_channelData < _alarmLow || _channelData > _alarmHigh)
                            {
                                if (!hasAlarm)
                                    ctr = j;
                                hasAlarm = true;
                            }
                            else
                            {
                                if (hasAlarm)
                                    alarmOnOFF = true;
                            }
                        }
                        else
                        {
                            // When low is not below high, the tests swap: a sample alarms if it is
                            // above the low limit or below the high limit. With low 5 and high 2,
                            // a value of 6 alarms and 3 does not.
                            if (_channelData > _alarmLow || _channelData < _alarmHigh)
                            {
                                if (!hasAlarm)
                                    ctr = j;
                                hasAlarm = true;
                            }
                            else
                            {
                                if (hasAlarm)
                                    alarmOnOFF = true;
                            }
                        }

                        // This is checked in the same iteration, so an event is written on the
                        // first sample back in range. Row j gives the off time and value, and row
                        // ctr gives the on time and value. Clearing both flags lets the next
                        // alarming sample open a new span.
                        if (hasAlarm && alarmOnOFF)
                        {
                            string strAlarmOnValue = String.Format(this.ReportInputs.GetPrecision, Double.Parse(BatchAlarmDataTable.Rows[ctr][i].ToString()));
                            string strAlarmOffValue = String.Format(this.ReportInputs.GetPrecision, _channelData);

                            DateTime alarmOnTime = DateTime.ParseExact(BatchAlarmDataTable.Rows[ctr][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                            DateTime alarmOffTime = DateTime.ParseExact(BatchAlarmDataTable.Rows[j][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                            // DATE_TIME_FORMAT must match the text in column 0, or ParseExact
                            // throws and the whole report fails.
                            TimeSpan resulttime = alarmOffTime.Subtract(alarmOnTime);

                            // Two six-cell rows per event: on time and value padded with two empty
                            // cells, then off time, off value and total time.
                            ReportFormat.createCell(pqstable, "Alarm On : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, alarmOnTime.ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, strAlarmOnValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, "Alarm Off : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, alarmOffTime.ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, strAlarmOffValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            ReportFormat.createCell(pqstable, "Total Time : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            // A span of 1 day 2 hours 5 minutes reads "1 dd 2 hr 5 mn 0 sc", and
                            // milliseconds are dropped.
                            ReportFormat.createCell(pqstable, resulttime.Days.ToString() + " dd " + resulttime.Hours.ToString() + " hr " + resulttime.Minutes.ToString() + " mn " + resulttime.Seconds.ToString() + " sc", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                            hasAlarm = false;
                            alarmOnOFF = false;
                        }
                    }

                    // A span still open after the last row takes its off value from the last row,
                    // but its off time from the batch stop time.
                    if (hasAlarm && !alarmOnOFF)
                    {
                        string strAlarmOnValue = String.Format(this.ReportInputs.GetPrecision, Double.Parse(BatchAlarmDataTable.Rows[ctr][i].ToString()));  
                        string strAlarmOffValue = String.Format(this.ReportInputs.GetPrecision, Double.Parse(BatchAlarmDataTable.Rows[BatchAlarmDataTable.Rows.Count - 1][i].ToString()));

                        DateTime alarmOnTime = DateTime.ParseExact(BatchAlarmDataTable.Rows[ctr][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                        // The single-argument DateTime constructor takes ticks, so BatchStopTime
                        // is read as a tick count.
                        DateTime alarmOffTime = new DateTime(this.BatchInfo.BatchStopTime);
                        TimeSpan resulttime = alarmOffTime.Subtract(alarmOnTime);

                        ReportFormat.createCell(pqstable, "Alarm On : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, DateTime.ParseExact(BatchAlarmDataTable.Rows[ctr][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).ToString(ReportConstants.DATE_TIME_FORMAT), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, strAlarmOnValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, "Alarm Off : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, new DateTime(this.BatchInfo.BatchStopTime).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, strAlarmOffValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, "Total Time : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                        ReportFormat.createCell(pqstable, resulttime.Days.ToString() + " dd " + resulttime.Hours.ToString() + " hr " + resulttime.Minutes.ToString() + " mn " + resulttime.Seconds.ToString() + " sc", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5, 10f);
                    }
                }

                // Combined reports place the table directly under the title from SetMargins, while
                // standalone reports wrap it in the chapter built above.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(pqstable);
                }
                else
                {
                    secAlarmDataTable.Add(pqstable);
                    document.Add(chapAlarmDataTable);
                }
            }
            catch (Exception)
            { 
                throw;
            }
        }

        #endregion [Internal Methods]

        #endregion [Methods]

        /// <summary>
        /// Only the Document overload renders this format; asking for a string result throws.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
