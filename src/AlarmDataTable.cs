/*
 * Builds a DataTable of alarm set points for the enabled devices of a LittleMasterFileData, with
 * one row per alarm number 1 to 4. Callers call initColumnList and then setColumnList for each
 * wanted field. loadDataTable then clears the rows and fills each cell from getValueAt, writing
 * into a column named by the device serial number, a newline and the field's display name.
 * getValueAt reads temperature and humidity set points from each device's batch configuration and
 * derives Fahrenheit, Kelvin and dew point from them. Both methods swallow exceptions, so bad data
 * yields null cells or a partly filled table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace LMView
{
    /// <summary>
    /// This class is used to create DataTable of alarm for LogTable
    /// </summary>
    class AlarmDataTable : DataTable
    {
        /// <summary>
        /// Field numbers chosen through setColumnList, in the order they were added; loadDataTable
        /// fills cells in this order. It stays null until initColumnList runs, so that call must
        /// come first.
        /// </summary>
        private List<int> columnList;
        /// <summary>
        /// Field numbers shared by setColumnList, getColumnName and getValueAt; Analysis uses the
        /// same numbering for the same quantities.
        /// </summary>
        private const int DATE_AND_TIME_FIELD = 0;
        private const int TEMPERATURE_DEGC_FIELD = 1;
        private const int HUMIDITY_FIELD = 2;
        private const int TEMPERATURE_DEGF_FIELD = 3;
        private const int TEMPERATURE_DEGK_FIELD = 4;
        private const int DEW_POINT_DEGC_FIELD = 5;
        private const int DEW_POINT_DEGF_FIELD = 6;

        private LittleMasterFileData littleMasterFileData;
        /// <summary>
        /// Taken once in the constructor; the device index passed to getValueAt is a position in
        /// this list.
        /// </summary>
        private List<LMDevice> lstLMDevice;

        /// <summary>
        /// for calulation of dew point
        /// </summary>
        private double numerator;
        /// <summary>
        /// These fields hold only the most recent dew-point computation and are overwritten on
        /// every dew-point call; nothing else reads them.
        /// </summary>
        private double denominator;
        private double midNumerator1;
        private double midNumerator2;
        private double midDenominator1;
        private double middleValue1;
        private double middleValue2;
        private double dewPoint;
        private double dewPoint1;
        /// <summary>
        /// K is added to Celsius both for the Kelvin column and inside the dew-point formula, so
        /// changing it shifts both; B is the divisor applied to ln(RH) in that formula.
        /// </summary>
        private double K = 273.14;
        private int B = 5420;
        private double T, RH1, RH;

        public AlarmDataTable(LittleMasterFileData lmFileData)
        {
            littleMasterFileData = lmFileData;
            lstLMDevice =littleMasterFileData.getEnableLMDevices();
        }

        /// <summary>
        /// Get no of rows of LogTable.
        /// </summary>
        /// <returns></returns>
        public  int getRowCount()
        {
            // Four rows, one per alarm number 1 to 4; with no device list there are no rows.
            if (lstLMDevice == null)
                return 0;
            return 4;
        }

       

        public string getChannelTags(int modelIndex)
        {
            return "Ch  + batch.getBatchConfig().getChannelConfigs()[modelIndex].getChannelNumber()";
        }
        /// <summary>
        /// Get no of columns of LogTable.
        /// </summary>
        /// <returns></returns>
        public int getColumnCount()
        {
            // One column for date and time plus each device's batch channel count; this counts
            // channels, not the fields chosen in columnList.
            int iColumn = 1;//for date and time column
            foreach (LMDevice lmDevice in lstLMDevice)
            {
                iColumn += lmDevice.getBatchChannelCount();
            }
            return iColumn;
        }

        /// <summary>
        /// Initialize columnList;
        /// </summary>
        public void initColumnList()
        {
            columnList = new List<int>();
        }
        /// <summary>
        /// Set column which you want to add into table.
        /// </summary>
        /// <param name="column"></param>
        public void setColumnList(int column)
        {
            // Only the seven known field numbers are kept and any other value is ignored. Repeats
            // are not filtered, so a field added twice makes loadDataTable write the same cell
            // twice.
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
                default:
                    break;
            }
        }
        /// <summary>
        /// Get column name by column no.
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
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
      
        public Type getColumnClass(int col)
        {
                // Every field reports double, the date-and-time field included.
                return typeof(double);
        }
        /// <summary>
        /// It will return cell value of table.
        /// </summary>
        /// <param name="deviceno"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public object getValueAt(int iDeviceNo, int row, int col)
        {
            // Returns null for an unknown field and after any exception, such as an out-of-range
            // device index.
            double value = 0;
            try
            {
                switch (col)
                {
                    case DATE_AND_TIME_FIELD:
                        return lstLMDevice[iDeviceNo].BatchDateTime[row];

                    // Rows 0, 1 and 2 map to alarm numbers 1, 2 and 3, and any other row, negative
                    // ones included, maps to alarm 4. If no alarm has that number, FirstOrDefault
                    // yields null, getSetPoint throws and the catch makes the cell null.
                    // Formatting with two decimals and parsing back rounds the set point to
                    // hundredths, using the current culture both ways.
                    case TEMPERATURE_DEGC_FIELD:
                        if (row == 0)
                        {
                            AlarmConfiguration alarm =
                                lstLMDevice[iDeviceNo].BatchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 1).FirstOrDefault();
                            return double.Parse(string.Format("{0:0.00}", alarm.getSetPoint()));
                        }
                        else if (row == 1)
                        {
                            AlarmConfiguration alarm =
                                lstLMDevice[iDeviceNo].BatchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 2).FirstOrDefault();
                            return double.Parse(string.Format("{0:0.00}", alarm.getSetPoint()));
                        }
                        else if (row == 2)
                        {
                            AlarmConfiguration alarm =
                                lstLMDevice[iDeviceNo].BatchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 3).FirstOrDefault();
                            return double.Parse(string.Format("{0:0.00}", alarm.getSetPoint()));
                        }
                        else
                        {
                            AlarmConfiguration alarm =
                                lstLMDevice[iDeviceNo].BatchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 4).FirstOrDefault();
                            return double.Parse(string.Format("{0:0.00}", alarm.getSetPoint()));
                        }

                    // Same row-to-alarm mapping, taken from the RH alarm list.
                    case HUMIDITY_FIELD:
                        if (row == 0)
                        {
                            AlarmConfiguration alarm =
                                lstLMDevice[iDeviceNo].BatchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 1).FirstOrDefault();
                            return double.Parse(string.Format("{0:0.00}", alarm.getSetPoint()));
                        }
                        else if (row == 1)
                        {
                            AlarmConfiguration alarm =
                                lstLMDevice[iDeviceNo].BatchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 2).FirstOrDefault();
                            return double.Parse(string.Format("{0:0.00}", alarm.getSetPoint()));
                        }
                        else if (row == 2)
                        {
                            AlarmConfiguration alarm =
                                lstLMDevice[iDeviceNo].BatchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 3).FirstOrDefault();
                            return double.Parse(string.Format("{0:0.00}", alarm.getSetPoint()));
                        }
                        else
                        {
                            AlarmConfiguration alarm =
                                lstLMDevice[iDeviceNo].BatchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 4).FirstOrDefault();
                            return double.Parse(string.Format("{0:0.00}", alarm.getSetPoint()));
                        }

                    case TEMPERATURE_DEGF_FIELD:
                        // Built from the Celsius cell of the same row, then rounded to tenths; for
                        // example, 25.00 C gives 77.0 F. A null Celsius cell makes the cast throw,
                        // and the catch below turns that into null.
                        value = ((double)getValueAt(iDeviceNo, row, TEMPERATURE_DEGC_FIELD) * 1.8) + 32;
                        value = Math.Round(value * 10) / 10;
                        return (double.Parse(string.Format("{0:0.00}", value)));

                    case TEMPERATURE_DEGK_FIELD:
                        // Adds K, so 25.00 C gives 298.14, which rounds to 298.1.
                        value = ((double)getValueAt(iDeviceNo, row, TEMPERATURE_DEGC_FIELD)) + K;
                        value = Math.Round(value * 10) / 10;
                        return (double.Parse(string.Format("{0:0.00}", value)));

                    case DEW_POINT_DEGC_FIELD:
                        // Computes 1 / (1/(T+K) − ln(RH/100)/B) − K from the Celsius and humidity
                        // cells of the same row. Example: at 25 C and 50 %RH, 1/298.14 ≈ 0.0033541
                        // and ln(0.5)/5420 ≈ −0.0001279, so the denominator is ≈ 0.0034820, its
                        // inverse ≈ 287.19, and the dew point is about 14 C before rounding to
                        // tenths. A humidity of 0 makes the log negative infinity, so the result
                        // falls to −K and shows as −273.1.
                        numerator = 1;
                        midNumerator1 = 1;
                        T = (double)getValueAt(iDeviceNo, row, TEMPERATURE_DEGC_FIELD);
                        midDenominator1 = T + K;
                        middleValue1 = midNumerator1 / midDenominator1;
                        RH1 = (double)getValueAt(iDeviceNo, row, HUMIDITY_FIELD);
                        RH = RH1 / 100;
                        midNumerator2 = Math.Log(RH);
                        middleValue2 = midNumerator2 / B;
                        denominator = middleValue1 - middleValue2;
                        dewPoint1 = numerator / denominator;
                        dewPoint = dewPoint1 - K;
                        dewPoint = Math.Round(dewPoint * 10) / 10;
                        return (double.Parse(string.Format("{0:0.00}", dewPoint)));

                    case DEW_POINT_DEGF_FIELD:
                        // Converts the Celsius dew point with the temperature formula, so it
                        // inherits that value's rounding before being rounded again to tenths.
                        value = ((double)getValueAt(iDeviceNo, row, DEW_POINT_DEGC_FIELD) * 1.8) + 32;
                        value = Math.Round(value * 10) / 10;
                        return (double.Parse(string.Format("{0:0.00}", value)));

                    default:
                        break;
                }
            }
            catch (Exception exception)
            {

            }
            // Reached for unknown fields and after any swallowed exception.
            return null;
        }
        /// <summary>
        /// It will load data table according to selected column no.
        /// </summary>
        public void loadDataTable()
        {
            // Clear removes the old rows first, so repeated loads replace the table's contents
            // rather than append to them.
            Clear();
            try
            {
                DataRow dataRow;
                // Each row holds all devices side by side, with one cell per chosen field for each
                // device; for example, two devices with fields 1 and 2 give four cells per row.
                for (int row = 0; row < getRowCount(); row++)
                {
                    dataRow = NewRow();

                    for (int deviceNo = 0; deviceNo < lstLMDevice.Count; deviceNo++)
                    {
                        LMDevice lmDevice = lstLMDevice[deviceNo];
                        for (int colIndex = 0; colIndex < columnList.Count; colIndex++)
                        {
                            // The cell is addressed by name only and no column is added here, so a
                            // column with that name must already exist. Each value is formatted
                            // with two decimals and parsed back to a double.
                            dataRow[lmDevice.SerialNumber + "\n" + getColumnName(columnList[colIndex])] = double.Parse(string.Format("{0:F}", getValueAt(deviceNo, row, columnList[colIndex])));
                        }
                    }
                    // An exception anywhere ends the load silently: rows added before it stay, and
                    // the row being built is dropped.
                    Rows.Add(dataRow);
                }
            }
            catch (Exception exception)
            {

            }
        }

    }
}
