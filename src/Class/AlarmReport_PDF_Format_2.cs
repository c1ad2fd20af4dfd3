/*
 * Renders a per-device alarm summary from the set and reset tags recorded on each enabled device.
 * Generate(Document) walks the channel columns, and each time the device name changes it adds a
 * temperature section with one row per TempAlarmInfo entry. Unless the product code marks the
 * device as temperature-only, a humidity section for RHAlarmInfo follows. Each row counts set tags
 * in the date filter window, shows the earliest one, and gets time in alarm from
 * CalculateTotalTime, which pairs each set with the next later reset. All sections go into one
 * chapter added at the end.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
namespace LMView.Class
{
    class AlarmReport_PDF_Format_2 : AlarmReport
    {
        #region [Methods]

        #region [Private Methods]
        /// <summary>
        /// Same margin and title handling as in the first PDF format: margins scale with the page
        /// size held on entry, and combined reports get their centred title here, before any table.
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
        /// Failures here are written to ReportLogger and not passed on. Because the chapter is
        /// added only at the end, an exception part-way leaves the document with no alarm tables,
        /// though a combined-report title may already be written.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                ReportLogger.Write("Alarm_PDF_Format_2 @ Generate() ------------------------ ");
                SetMargins(document);
                // One unnumbered chapter collects every device section and is added once, after
                // the loop.
                Chapter chapAlarmDataTable = new Chapter("", 1);
                chapAlarmDataTable.NumberDepth = 0;

                // With no enabled devices the chapter stays empty but is still added.
                if (lstEnabledDevices != null && lstEnabledDevices.Count > 0)
                {
                    string strPreviousDeviceName = String.Empty;
                    // Seven headers, matching the seven cells written for each alarm row.
                    string[] columnnames = new string[] { "Alarm No.", "Alarm Type", "Event Type",  "Total Time", 
                                                          "First Triggered\ntime", "No. of Occurences", "Alarm Status" };

                    // Column 0 is skipped, and channel i maps to ChannelDataTable column i - 1.
                    // Tables are built only when the device name differs from the previous
                    // column's, so adjacent channels of one device share one pair of tables.
                    for (int i = 1; i < BatchAlarmDataTable.Columns.Count; i++)
                    {
                        string sDeviceName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i - 1].ToString();
                        // The device is matched by SerialNumber against the name read from the
                        // channel table, and the first match is used.
                        LMDevice lmDevice = lstEnabledDevices.Where(x => x.SerialNumber == sDeviceName).FirstOrDefault();
                        if (sDeviceName != strPreviousDeviceName)
                        {
                            strPreviousDeviceName = sDeviceName;
                            Paragraph objDeviceHeaderPara = new Paragraph(sDeviceName + " - Temperature:", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT);
                            Section secAlarmDataTable = chapAlarmDataTable.AddSection(objDeviceHeaderPara, 0);
                            PdfPTable pqstable = new PdfPTable(7);
                            pqstable.WidthPercentage = 95;
                            pqstable.HorizontalAlignment = 1;
                            pqstable.SpacingBefore = 3f;
                            ReportFormat.createTableHeaders(pqstable, columnnames);
                            List<BatchData> lstTaggedData = new List<BatchData>(lmDevice.TaggedData1.Where(x => x.GetDataType() == BatchData.enumDataType.ALARM_1SET
                                                                                                       || x.GetDataType() == BatchData.enumDataType.ALARM_2SET
                                                                                                       || x.GetDataType() == BatchData.enumDataType.ALARM_3SET
                                                                                                       || x.GetDataType() == BatchData.enumDataType.ALARM_4SET
                                                                                                       || x.GetDataType() == BatchData.enumDataType.ALARM_1RESET
                                                                                                       || x.GetDataType() == BatchData.enumDataType.ALARM_2RESET
                                                                                                       || x.GetDataType() == BatchData.enumDataType.ALARM_3RESET
                                                                                                       || x.GetDataType() == BatchData.enumDataType.ALARM_4RESET
                                                                                                       || (x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime)));
                            // Keeps only records inside the date filter window. Together with the
                            // filter above, the list ends up as every tagged record in the window
                            // whatever its type, and the TagValue tests below pick out each
                            // alarm's entries.
                            lstTaggedData = new List<BatchData>(lstTaggedData.Where(x => x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime));
                            //temp alarms
                            foreach (AlarmConfiguration almInfo in this.TempAlarmInfo)
                            {
                                // Temperature alarms use "A" plus the alarm number as their set
                                // tag, so alarm 2 counts records tagged "A2".
                                string strAlarmTag = "A" + almInfo.getAlarmNo().ToString();
                                // Every set record in the window counts as one occurrence, and the
                                // status column reads Alarm whenever this count is above zero.
                                int iTotalSet = lstTaggedData.Where(x => x.TagValue == strAlarmTag).Count();
                                BatchData batch = null;
                                if (lstTaggedData.Count > 0)
                                {
                                    // The earliest set in the window is the first triggered time,
                                    // and with no set the cell shows "-".
                                    batch = lstTaggedData.Where(x => x.TagValue == strAlarmTag).OrderBy(y => y.DataTime).FirstOrDefault();
                                }
                                string dataTimeFirst = batch == null ? "-" : batch.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT);
                                // Passing true selects the temperature tag numbering inside
                                // CalculateTotalTime.
                                TimeSpan timeTotal = CalculateTotalTime(lstTaggedData, almInfo, true, lmDevice);

                                // Seven cells fill one row: tag, type (0 is High, else Low), event
                                // type (0 is Single, else Cumulative), total time, first trigger,
                                // count and status.
                                ReportFormat.createCell(pqstable, strAlarmTag, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable, almInfo.getAlarmType() == 0 ? "High" : "Low", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable, almInfo.getEventType() == 0 ? "Single" : "Cumulative", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable, timeTotal.Days.ToString() + " dd " + timeTotal.Hours.ToString() + " hr " + timeTotal.Minutes.ToString() + " mn " + timeTotal.Seconds.ToString() + " sc", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable, dataTimeFirst, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable, iTotalSet.ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable, iTotalSet > 0 ? "Alarm" : "OK", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                            }
                            secAlarmDataTable.Add(pqstable);

                            // Temperature-only product codes get no humidity table. continue moves
                            // to the next column, and because the device name is already recorded,
                            // that device's adjacent channels add nothing more.
                            if (lmDevice.ProductCode == Constants.PQS_TEMP_PRODUCT_CODE || lmDevice.ProductCode == Constants.NONPQS_TEMP_PRODUCT_CODE)
                            {
                                continue;
                            }
                            Paragraph objDataHeaderPara = new Paragraph(sDeviceName + " - Humidity:", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT);
                            Section secAlarmDataTable2 = chapAlarmDataTable.AddSection(objDataHeaderPara, 0);
                            PdfPTable pqstable2 = new PdfPTable(7);
                            pqstable2.WidthPercentage = 95;
                            pqstable2.HorizontalAlignment = 1;
                            pqstable2.SpacingBefore = 3f;
                            ReportFormat.createTableHeaders(pqstable2, columnnames);

                            // The list is rebuilt from TaggedData1 and narrowed to the same time
                            // window for the humidity alarms.
                            lstTaggedData = new List<BatchData>(lmDevice.TaggedData1.Where(x => x.GetDataType() == BatchData.enumDataType.ALARM_5SET
                                                                                             || x.GetDataType() == BatchData.enumDataType.ALARM_6SET
                                                                                             || x.GetDataType() == BatchData.enumDataType.ALARM_7SET
                                                                                             || x.GetDataType() == BatchData.enumDataType.ALARM_8SET
                                                                                             || x.GetDataType() == BatchData.enumDataType.ALARM_5RESET
                                                                                             || x.GetDataType() == BatchData.enumDataType.ALARM_6RESET
                                                                                             || x.GetDataType() == BatchData.enumDataType.ALARM_7RESET
                                                                                             || x.GetDataType() == BatchData.enumDataType.ALARM_8RESET
                                                                                             || (x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime)));
                            lstTaggedData = new List<BatchData>(lstTaggedData.Where(x => x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime));
                            //rh alarms
                            foreach (AlarmConfiguration almInfo in this.RHAlarmInfo)
                            {
                                // Humidity alarm numbers are shifted by 4 to form the tag, so
                                // humidity alarm 1 matches "A5". CalculateTotalTime applies the
                                // same offset when given false.
                                string strAlarmTag = "A" + (almInfo.getAlarmNo() + 4);
                                int iTotalSet = lstTaggedData.Where(x => x.TagValue == strAlarmTag).Count();
                                BatchData batch = null;
                                if (lstTaggedData.Count > 0)
                                {
                                    batch = lstTaggedData.Where(x => x.TagValue == strAlarmTag).OrderBy(y => y.DataTime).FirstOrDefault();
                                }
                                string dataTimeFirst = batch == null ? "-" : batch.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT);
                                TimeSpan timeTotal = CalculateTotalTime(lstTaggedData, almInfo, false, lmDevice);
                                ReportFormat.createCell(pqstable2, strAlarmTag, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable2, almInfo.getAlarmType() == 0 ? "High" : "Low", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable2, almInfo.getEventType() == 0 ? "Single" : "Cumulative", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable2, timeTotal.Days.ToString() + " dd " + timeTotal.Hours.ToString() + " hr " + timeTotal.Minutes.ToString() + " mn " + timeTotal.Seconds.ToString() + " sc", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable2, dataTimeFirst, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable2, iTotalSet.ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(pqstable2, iTotalSet > 0 ? "Alarm" : "OK", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                            }
                            secAlarmDataTable2.Add(pqstable2);
                        }
                    }
                }
                // The chapter is added even when no device section was built.
                document.Add(chapAlarmDataTable);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller carries on with the
                // document.
                ReportLogger.Write("SummaryReport_PDF_Format_2 @ Generate() Exception : " + ex.ToString());
            }
        }
        /// <summary>
        /// Sums, per alarm, the time from each set tag to the reset that ends it. isTemp chooses
        /// the tag numbering, and objLmDevice supplies the batch samples used to close a set with
        /// no reset.
        /// </summary>
        private TimeSpan CalculateTotalTime(List<BatchData> lstTaggedData, AlarmConfiguration alarmInfo, bool isTemp, LMDevice objLmDevice)
        {
            try
            {
                string strAlarmSetTagValue = "";
                string strAlarmResetTagValue = "";
                // Set tags start with "A" and reset tags with "B" and share the number:
                // temperature alarm 3 uses "A3"/"B3", humidity alarm 2 uses "A6"/"B6".
                if (isTemp)
                {
                    strAlarmSetTagValue = "A" + alarmInfo.getAlarmNo().ToString();
                    strAlarmResetTagValue = "B" + alarmInfo.getAlarmNo().ToString();
                }
                else
                {
                    int idRHAlarmOffset = alarmInfo.getAlarmNo() + 4;
                    strAlarmSetTagValue = "A" + idRHAlarmOffset.ToString();
                    strAlarmResetTagValue = "B" + idRHAlarmOffset.ToString();
                }

                // Both lists are sorted by time so the loop below can take resets from the front.
                List<BatchData> lstAlarmSet = lstTaggedData.Where(x => x.TagValue == strAlarmSetTagValue).OrderBy(y => y.DataTime).ToList();
                List<BatchData> lstAlarmReset = lstTaggedData.Where(x => x.TagValue == strAlarmResetTagValue).OrderBy(y => y.DataTime).ToList();

                TimeSpan totaltime;
                totaltime = new TimeSpan();

                // Example: sets at 08:00 and 10:00, resets at 07:00 and 09:00. For 08:00 the 07:00
                // reset is dropped and 09:00 is taken, adding 1 hr. For 10:00 no reset is left, so
                // it is measured to the last sample. With two sets before a single reset, only the
                // first set is paired with it.
                for (int j = 0; j < lstAlarmSet.Count; j++)
                {
                    BatchData AlarmSet = lstAlarmSet[j];
                    BatchData AlarmReset = null;
                    // Each set consumes the earliest remaining reset that comes after the set;
                    // resets at or before the set are discarded.
                    while (lstAlarmReset.Count > 0 && lstAlarmReset[0].DataTime <= AlarmSet.DataTime)
                    {
                        lstAlarmReset.RemoveAt(0);
                    }
                    if (lstAlarmReset.Count > 0)
                    {
                        AlarmReset = new BatchData();
                        AlarmReset = lstAlarmReset[0];
                        lstAlarmReset.Remove(AlarmReset);
                    }

                    // A set with no later reset is counted instead up to the last batch sample
                    // in the filter window. Example: set
                    // 08:00, no reset, last sample 12:30 adds 4 hr 30 mn.
                    if (AlarmReset != null && AlarmReset.DataTime > AlarmSet.DataTime)
                    {
                        //add to total time, normal calculation
                        totaltime += AlarmReset.DataTime.Subtract(AlarmSet.DataTime);
                    }
                    else
                    {
                        //add to total time, exceeds the data range of the batch, compute until the data's end
                        var toCompute = objLmDevice.BatchData1.Where(y => y.DataTime >= dtFilterMinDateTime && y.DataTime <= dtFilterMaxDateTime).ToList();
                        // If the window holds no samples, Max throws and the catch returns zero
                        // for this alarm, dropping time already summed.
                        DateTime dtMaxDateofList = toCompute.Max(y => y.DataTime);
                        BatchData batch = toCompute.Where(x => x.DataTime == dtMaxDateofList).FirstOrDefault();
                        totaltime += batch.DataTime.Subtract(AlarmSet.DataTime);
                    }
                }
                return totaltime;
            }
            catch (Exception)
            {
                // Any failure gives a zero span, which prints as "0 dd 0 hr 0 mn 0 sc".
                return new TimeSpan();
            }
        }
        /// <summary>
        /// Readings beginning with UNDER or OVER are returned unchanged. Anything else must parse
        /// as a double and is formatted with the report's GetPrecision format string.
        /// </summary>
        private string GetDataValue(string strValue)
        {
            if (strValue.StartsWith("UNDER") || (strValue.StartsWith("OVER")))
            {
                return strValue;
            }
            else
            {

                return String.Format(this.ReportInputs.GetPrecision, double.Parse(strValue));
            }
        }
        #endregion [Internal Methods]

        #endregion [Methods]

        /// <summary>
        /// Only the Document overload renders this format; the string overload throws.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
