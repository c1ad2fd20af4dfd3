/*
 * Builds a PDF summary table with one row per device: serial number, then minimum and maximum with
 * their times, average, mean ± standard deviation and mean kinetic temperature for temperature,
 * plus the same six figures without MKT for humidity. Readings are cut to the
 * dtFilterMinDateTime–dtFilterMaxDateTime window and converted to the selected units first. The
 * product code of the first enabled device decides whether the table has 8 or 14 columns; other
 * devices are padded or cut to match. calculateMKT and computeStdDev do the arithmetic, skipping
 * NaN readings. Exceptions in Generate are logged, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    /// <summary>
    /// Summary report pdf format_2.
    /// </summary>
    internal class SummaryReport_PDF_Format_2 : SummaryReport
    {
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        Chapter dataChapter = null;
        Section dataSection = null;

        /// <summary>
        /// Always landscape A4. It also assigns 20 to the static
        /// ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, which any code reading that field sees from
        /// then on. Width and height are read before the rotation, so margins scale from the size
        /// in effect when this is called.
        /// </summary>
        private void SetMargins(Document document)
        {
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            var width = document.PageSize.Width;
            var height = document.PageSize.Height;
            maxRecordPerPage = 43;
            document.SetPageSize(PageSize.A4.Rotate());
            document.SetMargins(width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
        }

        /// <summary>
        /// Generate the report to Pdf Writter stream.
        /// </summary>
        /// <param name='document'>
        /// Document.
        /// </param>
        internal override void Generate(Document document)
        {
            try
            {
                ReportLogger.Write("SummmaryReport_PDF_Format_2 @ Generate() ------------------------ ");

                SetMargins(document);

                // Spacer paragraph added after the section title.
                Paragraph pgempty = new Paragraph("  ");

                Chapter dataChapter = new Chapter("", 1);
                dataChapter.NumberDepth = 0;
                // With no enabled devices the chapter stays empty but is still added to the
                // document.
                if (lstEnabledDevices != null && lstEnabledDevices.Count > 0)
                {
                    // Only the first enabled device's product code sets the layout; devices of the
                    // other kind are padded or cut below.
                    string productcode = lstEnabledDevices[0].ProductCode;
                    int numHeaderColumns = 0;
                    string[] headerDescription;
                    string[] headerDescriptionInDataTableRange;
                    // Temperature-only: 8 columns and no humidity headers. Otherwise 8 temperature
                    // + 6 humidity = 14 columns, with the humidity headers passed separately to
                    // createTableHeadersWithTwoCOlor.
                    if (productcode == Constants.PQS_TEMP_PRODUCT_CODE || productcode == Constants.NONPQS_TEMP_PRODUCT_CODE)
                    {
                        string sTempUnitType = Constants.GetEnumDescription(strTempUnitType);
                        numHeaderColumns = 8;
                        headerDescription = new string[]{
                                                            "Serial No.",
                                                            "Minimum\n" + sTempUnitType,
                                                            "Time of Min.",
                                                            "Maximum\n" + sTempUnitType,
                                                            "Time of Max.",
                                                            "Average\n"+ sTempUnitType,
                                                            "Mean±Std Dev\n" + sTempUnitType,
                                                            "MKT\n" + sTempUnitType
                        };
                        headerDescriptionInDataTableRange = new string[]
                        {
                        };
                    }
                    else
                    {
                        string sTempUnitType = Constants.GetEnumDescription(strTempUnitType);
                        string sRHUnitType = Constants.GetEnumDescription(strRHUnitType);
                        numHeaderColumns = 14;
                        headerDescription = new string[]{
                                                            "Serial No.",
                                                            "Minimum\n" + sTempUnitType,
                                                            "Time of Min.",
                                                            "Maximum\n" + sTempUnitType,
                                                            "Time of Max.",
                                                            "Average\n"+ sTempUnitType,
                                                            "Mean±Std Dev\n" + sTempUnitType,
                                                            "MKT\n" + sTempUnitType
                        };
                        headerDescriptionInDataTableRange = new string[]
                        {
                                "Minimum\n" + sRHUnitType,
                                "Time of Min.",
                                "Maximum\n" + sRHUnitType,
                                "Time of Max.",
                                "Average\n" + sRHUnitType,
                                "Mean±Std Dev\n" + sRHUnitType
                        };
                    }

                    Paragraph sum_Title = new Paragraph("Summary data:", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                    Section sumSection = dataChapter.AddSection(sum_Title, 0);
                    sumSection.Add(pgempty);


                    // The cells added per device must equal numHeaderColumns. That is 1 serial + 7
                    // temperature cells, plus 6 humidity cells when the table has humidity
                    // columns.
                    PdfPTable sumTable = new PdfPTable(numHeaderColumns);
                    sumTable.WidthPercentage = 100;
                    sumTable.HorizontalAlignment = Element.ALIGN_CENTER;
                    sumTable.SpacingBefore = 3f;
                    this.ReportFormat.createTableHeadersWithTwoCOlor(sumTable, headerDescription, headerDescriptionInDataTableRange);

                    string sCompare = "";
                    // Walks the channels in column order; the device row of ChannelDataTable gives
                    // each channel's serial number. A summary row is written only when the serial
                    // differs from the previous channel's, so channels from devices X, X, Y give
                    // two rows, while X, Y, X would give three.
                    for (int channelIndex = 1; channelIndex < BatchAlarmDataTable.Columns.Count; channelIndex++)
                    {
                        // Serial number, channel number and Actual channel.
                        string sDeviceName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][channelIndex - 1].ToString();
                        LMDevice lmDevice = lstEnabledDevices.Where(x => x.SerialNumber == sDeviceName).FirstOrDefault();
                        string sChannelNoAsInSensor = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][channelIndex - 1].ToString();
                        if (sDeviceName != sCompare)
                        {
                            sCompare = sDeviceName;
                            this.ReportFormat.createCell(sumTable, lmDevice.SerialNumber.ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                            // Copies the device's readings, keeps those inside the filter window
                            // with both ends inclusive, and sorts by time, so ties for min or max
                            // below resolve to the earliest reading.
                            List<BatchData> lstDeviceBatchData = new List<BatchData>(lmDevice.BatchData1);
                            var lstBatchDataForComputation = lstDeviceBatchData.Where(x => x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime).OrderBy(x => x.DataTime).ToList();
                            List<BatchData> lstBatchDataWithAlarm = new List<BatchData>();

                            foreach (BatchData b in lstBatchDataForComputation)
                            {
                                // Converted copies are built instead of changing the device's own
                                // readings; MKT below uses the unconverted list.
                                BatchData bWithAlarm = new BatchData();
                                bWithAlarm.DataTime = b.DataTime;
                                if (lmDevice.ProductCode == Constants.PQS_TEMP_PRODUCT_CODE || lmDevice.ProductCode == Constants.NONPQS_TEMP_PRODUCT_CODE)
                                {
                                    bWithAlarm.TempValue = Constants.ConvertToUnit(b.TempValue, 0, strTempUnitType);
                                }
                                else
                                {
                                    bWithAlarm.TempValue = Constants.ConvertToUnit(b.TempValue, 0, strTempUnitType);
                                    bWithAlarm.HumValue = Constants.ConvertToUnit(b.TempValue, b.HumValue, strRHUnitType);
                                }

                                lstBatchDataWithAlarm.Add(bWithAlarm);
                            }

                            //Temperature
                            string sminTempVal = "-";
                            string smaxTempVal = "-";
                            string saggTempVal = "-";
                            string saggTempStdDevVal = "-";
                            string sMKT = "-";
                            BatchData bTempMin = new BatchData();
                            BatchData bTempMax = new BatchData();
                            if (lstBatchDataWithAlarm.Any())
                            {
                                // NaN readings are filtered out before Min. The matching row is
                                // found with Equals, which unlike == treats NaN as equal to NaN,
                                // so even an all-NaN series yields a row.
                                double minTempValue = lstBatchDataWithAlarm.Select(y => y.TempValue).Where(v => !Double.IsNaN(v)).DefaultIfEmpty(Double.NaN).Min();
                                bTempMin = lstBatchDataWithAlarm.FirstOrDefault(x => x.TempValue.Equals(minTempValue));
                                double maxTempValue = lstBatchDataWithAlarm.Max(y => y.TempValue);
                                bTempMax = lstBatchDataWithAlarm.FirstOrDefault(x => x.TempValue.Equals(maxTempValue));

                                sminTempVal = Constants.GetFormatedValue(Convert.ToString(bTempMin.TempValue));
                                smaxTempVal = Constants.GetFormatedValue(Convert.ToString(bTempMax.TempValue));
                                saggTempVal = Constants.GetFormatedValue(Convert.ToString(lstBatchDataWithAlarm.Average(x => x.TempValue)));
                                // The standard deviation is measured from the converted readings
                                // around the same average shown in the previous cell.
                                saggTempStdDevVal = saggTempVal + " ± " + Constants.GetFormatedValue(Convert.ToString(computeStdDev(lstBatchDataWithAlarm, lstBatchDataWithAlarm.Average(x => x.TempValue)))) + " Σ";
                                // MKT is computed from the raw, unconverted readings, and only the
                                // result is converted to the selected unit.
                                sMKT = Constants.GetFormatedValue(Convert.ToString(Constants.ConvertToUnit(calculateMKT(lstBatchDataForComputation, ReportInputs.ActivityEnergy), 0, strTempUnitType)));
                            }
                            this.ReportFormat.createCell(sumTable, sminTempVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                            // Time cells use DATE_TIME_FORMAT; the null checks cover
                            // FirstOrDefault finding no match.
                            this.ReportFormat.createCell(sumTable, bTempMin == null ? null : bTempMin.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                            this.ReportFormat.createCell(sumTable, smaxTempVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                            this.ReportFormat.createCell(sumTable, bTempMax == null ? null : bTempMax.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                            this.ReportFormat.createCell(sumTable, saggTempVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                            this.ReportFormat.createCell(sumTable, saggTempStdDevVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                            this.ReportFormat.createCell(sumTable, sMKT, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);

                            // The device's own product code, not the first device's, picks padding
                            // or humidity figures; a humidity device in an 8-column table adds no
                            // humidity cells.
                            if (lmDevice.ProductCode == Constants.PQS_TEMP_PRODUCT_CODE || lmDevice.ProductCode == Constants.NONPQS_TEMP_PRODUCT_CODE)
                            {
                                // Humidity columns of the table stay blank for a temperature-only device.
                                for (int padIndex = 8; padIndex < numHeaderColumns; padIndex++)
                                    this.ReportFormat.createCell(sumTable, "-", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                            }
                            else if (numHeaderColumns > 8)
                            {
                                //Humidity
                                string sminHumVal = "-";
                                string smaxHumVal = "-";
                                string saggHumVal = "-";
                                string saggHumStdDevVal = "-";
                                BatchData bHumMin = new BatchData();
                                BatchData bHumMax = new BatchData();
                                if (lstBatchDataWithAlarm.Any())
                                {
                                    // Same rules as the temperature figures: NaN is skipped for
                                    // the minimum, and the earliest reading wins ties.
                                    double minHumValue = lstBatchDataWithAlarm.Select(y => y.HumValue).Where(v => !Double.IsNaN(v)).DefaultIfEmpty(Double.NaN).Min();
                                    bHumMin = lstBatchDataWithAlarm.FirstOrDefault(x => x.HumValue.Equals(minHumValue));
                                    double maxHumValue = lstBatchDataWithAlarm.Max(y => y.HumValue);
                                    bHumMax = lstBatchDataWithAlarm.FirstOrDefault(x => x.HumValue.Equals(maxHumValue));

                                    sminHumVal = Constants.GetFormatedValue(Convert.ToString(bHumMin.HumValue));
                                    smaxHumVal = Constants.GetFormatedValue(Convert.ToString(bHumMax.HumValue));
                                    saggHumVal = Constants.GetFormatedValue(Convert.ToString(lstBatchDataWithAlarm.Average(x => x.HumValue)));
                                    // Passing true makes computeStdDev read HumValue instead of
                                    // TempValue.
                                    saggHumStdDevVal = saggHumVal + " ± " + Constants.GetFormatedValue(Convert.ToString(computeStdDev(lstBatchDataWithAlarm, lstBatchDataWithAlarm.Average(x => x.HumValue), true))) + " Σ";
                                }
                                this.ReportFormat.createCell(sumTable, sminHumVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                                this.ReportFormat.createCell(sumTable, bHumMin == null ? null : bHumMin.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                                this.ReportFormat.createCell(sumTable, smaxHumVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                                this.ReportFormat.createCell(sumTable, bHumMax == null ? null : bHumMax.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                                this.ReportFormat.createCell(sumTable, saggHumVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                                this.ReportFormat.createCell(sumTable, saggHumStdDevVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10, 3f);
                            }
                        }
                    }

                    // The table goes into the section only after every device row is added; the
                    // chapter with its section is then added to the document.
                    sumSection.Add(sumTable);
                }
                document.Add(dataChapter);
            }
            catch (Exception ex)
            {
                // Any exception ends the report here with only a log entry; the chapter is not
                // added then, and the caller sees no error.
                ReportLogger.Write("SummaryReport_PDF_Format_2 @ Generate() Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Mean kinetic temperature from readings in degrees Celsius and an activation energy in
        /// kJ/mol, matching the gas constant 0.0083144 kJ/(mol·K): MKT = (Ea/R) / -ln(mean of
        /// exp(-Ea/(R·T))) with T in kelvin, converted back to Celsius and rounded to two decimals.
        /// One reading of 25 gives T = 298.15, the log of the mean is -Ea/(R·298.15), and the
        /// result is 298.15 - 273.15 = 25. NaN readings are skipped and not counted. Exceptions are
        /// logged and 0.0 is returned.
        /// </summary>
        public static double calculateMKT(List<BatchData> lstBatchDataWithAlarm, double activationEnergy)
        {
            double MKTValue = 0.0;
            try
            {
                double ea = activationEnergy;
                double rConstant = 0.0083144;

                // n is the total count; readings whose value is NaN are skipped, so actualn can be
                // smaller.
                int n = lstBatchDataWithAlarm.Count;
                int actualn = 0;
                double deltaHbyR = -ea / rConstant;

                double sigmaval = 0;

                for (int i = 0; i < n; i++)
                {
                    double Texp = lstBatchDataWithAlarm[i].TempValue;

                    if (Double.IsNaN(Texp))
                        continue;

                    Texp = Texp + 273.15;
                    double delTbyTmean = Texp * rConstant;

                    double numerator = -ea;

                    double factorval = numerator / delTbyTmean;

                    double powval = Math.Exp(factorval);

                    sigmaval += powval;
                    actualn++;
                }

                double avgsigmaval = (sigmaval) / actualn;

                double kval = Math.Log(avgsigmaval);

                // For a positive activation energy, deltaHbyR is negative, and the log of a mean
                // of values below 1 is negative, so the ratio is a positive kelvin temperature.
                MKTValue = deltaHbyR / kval;
                MKTValue = MKTValue - 273.15;

                // Rounds by formatting and parsing, both in the current culture.
                MKTValue = double.Parse(String.Format("{0:0.00}", MKTValue));
            }
            catch (Exception ex)
            {
                Logger.Log("PDFReport @ calculateMKT Exception : " + ex.ToString());
            }
            return MKTValue;
        }

        /// <summary>
        /// Population standard deviation: the square root of the summed squared deviations from the
        /// given average, divided by the count of non-NaN values. Values 1, 2, 3 with average 2
        /// give sqrt(2 / 3) ≈ 0.816. With no non-NaN values this is 0 / 0, so NaN is returned, not
        /// an exception.
        /// </summary>
        private double computeStdDev(List<BatchData> lstBatchDataWithAlarm, double average, bool isHumidity = false)
        {
            double stdDev = 0;
            double sigmadelT = 0;
            int actcount = 0;
            try
            {
                for (int i = 0; i < lstBatchDataWithAlarm.Count; i++)
                {
                    double Texp = isHumidity ? lstBatchDataWithAlarm[i].HumValue : lstBatchDataWithAlarm[i].TempValue;

                    if (Double.IsNaN(Texp))
                        continue;

                    actcount++;
                    sigmadelT += (Texp - average) * (Texp - average);
                }

                stdDev = Math.Sqrt(sigmadelT / actcount);
            }
            catch (Exception ex)
            {
                Logger.Log("PDFReport @ computeStdDev Exception : " + ex.ToString());
            }
            return stdDev;
        }

        /// <summary>
        /// Only the Document overload is supported; this form always throws.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
