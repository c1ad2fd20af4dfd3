/*
 * Builds a DataTable of logger readings from the enabled devices of a LittleMasterFileData: one
 * row per sample time and, for each device, one column per selected field. Callers first run
 * initColumnList and setColumnList to choose field codes and set the filter range properties;
 * columns named the way loadDataTable expects must already exist. getValueAt reads raw temperature
 * and humidity for a device and derives Fahrenheit, Kelvin and dew point from them on each call.
 * loadDataTable walks rows up to the shortest device's sample count, keeps those whose time lies
 * inside the filter range, and fills cells by device serial number and field title.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace LMView
{
    public class LittleMasterDataTable : DataTable
    {
        /// <summary>
        /// Field codes chosen by setColumnList, in the order added. loadDataTable reads from index
        /// 1, so index 0 is expected to hold the date and time code. It is null until
        /// initColumnList runs.
        /// </summary>
        private List<int> columnList;
        /// <summary>
        /// Field codes 0 to 6 are shared by setColumnList, getColumnName, getColumnNumber and
        /// getValueAt. Changing one value changes both the column title and the value computed for
        /// it.
        /// </summary>
        private const int DATE_AND_TIME_FIELD = 0;
        private const int TEMPERATURE_DEGC_FIELD = 1;
        private const int HUMIDITY_FIELD = 2;
        private const int TEMPERATURE_DEGF_FIELD = 3;
        private const int TEMPERATURE_DEGK_FIELD = 4;
        private const int DEW_POINT_DEGC_FIELD = 5;
        private const int DEW_POINT_DEGF_FIELD = 6;
        public string DateTimeFormat { get; private set; } =
            "dd-MM-yyyy HH:mm:ss";

        /// <summary>
        /// Source of the devices, alarm limits and start and stop times. The accessors below
        /// delegate to it.
        /// </summary>
        private LittleMasterFileData littleMasterFileData;
        private List<LMDevice> lstLMDevice;
        private DateTime[] date = null;
        private double[] hum = null;
        /// <summary>
        /// Offset added to a Celsius reading to give Kelvin; the dew point formula uses it the same
        /// way.
        /// </summary>
        private double K = 273.14;
        /// <summary>
        /// Divisor applied to ln(RH) in the dew point formula of getValueAt.
        /// </summary>
        private int B = 5420;
        private double[] temp;
        /// <summary>
        /// Scratch values for the dew point cases of getValueAt. Each dew point call overwrites
        /// them, and nothing else reads them, so they hold only the last computation.
        /// </summary>
        private double numerator;
        private double denominator;
        private double midNumerator1;
        private double midNumerator2;
        private double midDenominator1;
        private double middleValue1;
        private double middleValue2;
        private double dewPoint;
        private double dewPoint1;
        private double T;
        private double RH1;
        private double RH;
        private DateTime filterMinDate;
        private DateTime filterMaxDate;

        /// <summary>
        /// Keeps only the devices that getEnableLMDevices returns. Device indexes used by
        /// getValueAt and loadDataTable are positions in that list.
        /// </summary>
        public LittleMasterDataTable(LittleMasterFileData lmFileData)
        {
            littleMasterFileData = lmFileData;
            lstLMDevice = littleMasterFileData.getEnableLMDevices();
        }

        /// <summary>
        /// Must run before setColumnList, which adds to the list created here. Calling it again
        /// discards earlier selections.
        /// </summary>
        public void initColumnList()
        {
            columnList = new List<int>();
        }

        /// <summary>
        /// Adds the code when it is one of the seven known field codes. Any other number is
        /// ignored, and a repeated code is added again.
        /// </summary>
        public void setColumnList(int column)
        {
            switch (column)
            {
                case DATE_AND_TIME_FIELD:
                    columnList.Add(column);
                    break;
                case TEMPERATURE_DEGC_FIELD:
                    columnList.Add(column);
                    break;
                case HUMIDITY_FIELD:
                    columnList.Add(column);
                    break;
                case TEMPERATURE_DEGF_FIELD:
                    columnList.Add(column);
                    break;
                case TEMPERATURE_DEGK_FIELD:
                    columnList.Add(column);
                    break;
                case DEW_POINT_DEGC_FIELD:
                    columnList.Add(column);
                    break;
                case DEW_POINT_DEGF_FIELD:
                    columnList.Add(column);
                    break;
            }
        }

        /// <summary>
        /// Maps a field code to the title used inside table column names. An unknown code gives an
        /// empty string.
        /// </summary>
        public string getColumnName(int column)
        {
            switch (column)
            {
                case DATE_AND_TIME_FIELD:
                    return "Date And Time";
                case TEMPERATURE_DEGC_FIELD:
                    return "Temperature (C)";
                case HUMIDITY_FIELD:
                    return "Humidity (%RH)";
                case TEMPERATURE_DEGF_FIELD:
                    return "Temperature (F)";
                case TEMPERATURE_DEGK_FIELD:
                    return "Temperature (K)";
                case DEW_POINT_DEGC_FIELD:
                    return "Dew Point (C)";
                case DEW_POINT_DEGF_FIELD:
                    return "Dew Point (F)";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Inverse of getColumnName. An unrecognised title returns 0, the same value as the date
        /// and time code, so a miss cannot be told apart from that field.
        /// </summary>
        public int getColumnNumber(string column)
        {
            switch (column)
            {
                case "Date And Time":
                    return DATE_AND_TIME_FIELD;
                case "Temperature (C)":
                    return TEMPERATURE_DEGC_FIELD;
                case "Temperature (F)":
                    return TEMPERATURE_DEGF_FIELD;
                case "Temperature (K)":
                    return TEMPERATURE_DEGK_FIELD;
                case "Dew Point (C)":
                    return DEW_POINT_DEGC_FIELD;
                case "Dew Point (F)":
                    return DEW_POINT_DEGF_FIELD;
                case "Humidity (%RH)":
                    return HUMIDITY_FIELD;
                default:
                    return 0;
            }
        }

        public object getValueAt(int row, int col)
        {
            return new object();
        }

        /// <summary>
        /// Returns a boxed DateTime for column 0 and a boxed double for the others. Any exception
        /// is passed on to the caller.
        /// </summary>
        public object getValueAt(int iDeviceNo, int row, int col)
        {
            double value = 0.0;
            try
            {
                switch (col)
                {
                    case DATE_AND_TIME_FIELD:
                        // Column 0 returns the device's own timestamp for that row. The row must
                        // be below that device's sample count, or the array access throws.
                        return lstLMDevice[iDeviceNo].BatchDateTime[row];

                    case TEMPERATURE_DEGC_FIELD:
                        // BatchData[0] holds the Celsius series and BatchData[1] the humidity
                        // series. The derived cases below unbox these results with a double cast,
                        // so they depend on GetFormatedValue returning a double.
                        return Constants.GetFormatedValue(lstLMDevice[iDeviceNo].BatchData[0][row]);

                    case HUMIDITY_FIELD:
                        return Constants.GetFormatedValue(lstLMDevice[iDeviceNo].BatchData[1][row]);

                    case TEMPERATURE_DEGF_FIELD:
                        // Example: 25 C gives 25 × 1.8 + 32 = 77 F, which is formatted again after
                        // conversion.
                        value = ((double)getValueAt(iDeviceNo, row, TEMPERATURE_DEGC_FIELD) * 1.8) + 32;
                        return Constants.GetFormatedValue(value);

                    case TEMPERATURE_DEGK_FIELD:
                        // Kelvin is the formatted Celsius value plus K, so 25 C gives 298.14.
                        value = ((double)getValueAt(iDeviceNo, row, TEMPERATURE_DEGC_FIELD) + K);
                        return Constants.GetFormatedValue(value);


                    case DEW_POINT_DEGC_FIELD:
                        // Dew point = 1 / (1/(T + K) − ln(RH/100)/B) − K. Example: T = 25 and RH =
                        // 50 give 1/298.14 = 0.0033541 and ln(0.5)/5420 = −0.0001279. The
                        // denominator is 0.0034820, 1/0.0034820 = 287.19, and 287.19 − 273.14 =
                        // 14.05 C.
                        numerator = 1;
                        midNumerator1 = 1;
                        T = ((double)getValueAt(iDeviceNo, row,
                            TEMPERATURE_DEGC_FIELD));
                        midDenominator1 = T + K;
                        middleValue1 = midNumerator1 / midDenominator1;

                        RH1 = (double)getValueAt(iDeviceNo, row, HUMIDITY_FIELD);
                        RH = RH1 / 100;

                        // At 100 %RH the log is 0 and the result equals T. At 0 %RH Math.Log
                        // returns negative infinity, the denominator becomes infinite, and the
                        // result is −K.
                        midNumerator2 = Math.Log(RH);
                        middleValue2 = midNumerator2 / B;

                        denominator = middleValue1 - middleValue2;


                        dewPoint1 = numerator / denominator;
                        dewPoint = dewPoint1 - K;
                        return Constants.GetFormatedValue(dewPoint);

                    case DEW_POINT_DEGF_FIELD:
                        numerator = 1;
                        midNumerator1 = 1;
                        T = ((double)getValueAt(iDeviceNo, row,
                            TEMPERATURE_DEGC_FIELD));
                        midDenominator1 = T + K;
                        middleValue1 = midNumerator1 / midDenominator1;

                        RH1 = (double)getValueAt(iDeviceNo, row, HUMIDITY_FIELD);
                        RH = RH1 / 100;

                        midNumerator2 = Math.Log(RH);
                        middleValue2 = midNumerator2 / B;

                        denominator = middleValue1 - middleValue2;


                        dewPoint1 = numerator / denominator;
                        // Same computation as the Celsius case, then converted with × 1.8 + 32, so
                        // the example above gives 14.05 × 1.8 + 32 = 57.29 F.
                        dewPoint = (dewPoint1 - K) * 1.8 + 32;
                        return Constants.GetFormatedValue(dewPoint);
                }
            }
            catch (Exception ex)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }
            // Reached only for a column code outside 0 to 6.
            return null;
        }

        public List<int> getColmunList()
        {
            return columnList;
        }

        public int getColumnCount()
        {
            // Counts one shared date and time column plus every channel of each enabled device,
            // regardless of what columnList selects.
            int columnCount = 1; //for DateAndTime.

            foreach (LMDevice lmDevice in lstLMDevice)
            {
                columnCount += lmDevice.getBatchChannelCount();
            }
            return columnCount;
        }

        public int getDataLength()
        {
            // The row count is the smallest sample count among the enabled devices, so every
            // device has a value for each row. With no devices it stays int.MaxValue.
            int iMinLength = int.MaxValue;
            foreach (LMDevice lmDevice in lstLMDevice)
            {
                int len = lmDevice.getBatchDataCount();
                if (iMinLength > len)
                {
                    iMinLength = len;
                    // Also records the timestamp array of the shortest device in date.
                    date = lmDevice.BatchDateTime;
                }
            }
            return iMinLength;
        }

        /// <summary>
        /// Same result as getDataLength, recomputed on every call.
        /// </summary>
        public int getRowCount()
        {
            return getDataLength();
        }

        /// <summary>
        /// This and the following accessors pass the file data's values through, apart from the
        /// long casts on the two times.
        /// </summary>
        public char getSupportedSensors()
        {
            return littleMasterFileData.getSupportedSensors();
        }

        public double getAlarmTempHigh()
        {
            return littleMasterFileData.getAlarmTempHigh();
        }

        public double getAlarmTempLow()
        {
            return littleMasterFileData.getAlarmTempLow();
        }

        public double getAlarmHumHigh()
        {
            return littleMasterFileData.getAlarmHumHigh();
        }

        public double getAlarmHumLow()
        {
            return littleMasterFileData.getAlarmHumLow();
        }

        public long getStartDate()
        {
            return (long)littleMasterFileData.getStartTime();
        }

        public long getEndDate()
        {
            // LittleMasterTableGridView scales this value into DateTime ticks.
            return (long)littleMasterFileData.getStopTime();
        }

        /// <summary>
        /// Inclusive lower bound, compared in ticks, for the rows loadDataTable keeps. The grid
        /// view's statistics apply the same bounds.
        /// </summary>
        public DateTime filterMinDateTime
        {
            get
            {
                return filterMinDate;
            }
            set
            {
                filterMinDate = value;
            }
        }

        /// <summary>
        /// Inclusive upper bound. While unset it is DateTime.MinValue, so a sample passes only if
        /// its own time is also DateTime.MinValue.
        /// </summary>
        public DateTime filterMaxDateTime
        {
            get
            {
                return filterMaxDate;
            }
            set
            {
                filterMaxDate = value;
            }
        }

        /// <summary>
        /// Rebuilds the rows from scratch: Clear removes the existing rows, then each sample row
        /// inside the filter range becomes one DataRow. isUpdateLMData decides how out-of-range
        /// external readings are stored: NaN when true, the text UNDER or OVER when false.
        /// </summary>
        public void loadDataTable(bool isUpdateLMData)
        {
            Clear();

            int colCount = Columns.Count - 1;
            // Overwrites the previous assignment; the inner loop runs over columnList entries, not
            // over table columns.
            colCount = columnList.Count;

            DataRow newRow;

            // getDataLength is evaluated again on every iteration. The device count test stops the
            // loop before it could use int.MaxValue from an empty device list.
            for (int row = 0; lstLMDevice.Count > 0 && row < getDataLength(); row++)
            {
                // Row times come from the first device only, and that one time decides the filter
                // for every device in the row.
                DateTime dt = ((DateTime)getValueAt(0, row, DATE_AND_TIME_FIELD));
                if (dt.Ticks >= filterMinDateTime.Ticks && dt.Ticks <= filterMaxDateTime.Ticks)
                {
                    newRow = NewRow();
                    // A column titled Date And Time must already exist; indexing a DataRow by a
                    // missing column name throws ArgumentException.
                    newRow["Date And Time"] = dt.ToString(Constants.DATE_AND_TIME_FORMAT);
                    for (int deviceCount = 0; deviceCount < lstLMDevice.Count; deviceCount++)
                    {
                        LMDevice lmDevice = lstLMDevice[deviceCount];
                        // Starts at 1 to skip the date and time entry assumed at columnList[0].
                        // Each cell's column name is the serial number, a newline, then the field
                        // title, such as Temperature (C).
                        for (int col = 1; col < colCount; col++)
                        {
                            // Range checks apply only when the global device type is LMExternal.
                            // Otherwise the boxed value from getValueAt is stored directly.
                            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                            {
                                double value = (double)getValueAt(deviceCount, row, columnList[col]);

                                if (isUpdateLMData)
                                {
                                    // The limits are DATA_UNDER_VALUE and DATA_OVER_VALUE divided
                                    // by 10, and both comparisons include the limit itself.
                                    if (value <= (Constants.DATA_UNDER_VALUE) / 10) //Data under range
                                        newRow[lmDevice.SerialNumber + "\n" + getColumnName(columnList[col])] = Double.NaN;
                                    else if (value >= (Constants.DATA_OVER_VALUE) / 10) //Data over range
                                        newRow[lmDevice.SerialNumber + "\n" + getColumnName(columnList[col])] = Double.NaN;
                                    else
                                        newRow[lmDevice.SerialNumber + "\n" + getColumnName(columnList[col])] = value;
                                }
                                else
                                {
                                    if (value <= (Constants.DATA_UNDER_VALUE) / 10) //Data under range
                                        newRow[lmDevice.SerialNumber + "\n" + getColumnName(columnList[col])] = "UNDER";
                                    else if (value >= (Constants.DATA_OVER_VALUE) / 10) //Data over range
                                        newRow[lmDevice.SerialNumber + "\n" + getColumnName(columnList[col])] = "OVER";
                                    else
                                        newRow[lmDevice.SerialNumber + "\n" + getColumnName(columnList[col])] = value;
                                }
                            }
                            else
                                newRow[lmDevice.SerialNumber + "\n" + getColumnName(columnList[col])] = getValueAt(deviceCount, row, columnList[col]);
                        }
                    }
                    // Rows outside the filter range are never created, so table row indexes stop
                    // matching sample indexes once any row is filtered out.
                    Rows.Add(newRow);
                }
            }
        }
    }
}
