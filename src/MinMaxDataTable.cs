/*
 * Builds a six-row summary per enabled device and selected column: time and value of the minimum,
 * time and value of the maximum, the average, and the mean kinetic temperature. Every figure uses
 * only LittleMasterDataTable rows whose time lies inside its filterMinDateTime to
 * filterMaxDateTime range, bounds included. That time is read from device 0, column 0. The min and
 * max methods also leave the matching row time in minDateTime or maxDateTime, which getValueAt
 * reads right after the call. As with the channel table, initColumnList and setColumnList must
 * run, and the named columns must exist, before loadDataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LMView
{
    class MinMaxDataTable : DataTable
    {
        List<int> columnList;

        private const int DATE_AND_TIME_FIELD = 0;
        private const int TEMPERATURE_DEGC_FIELD = 1;
        private const int HUMIDITY_FIELD = 2;
        private const int TEMPERATURE_DEGF_FIELD = 3;
        private const int TEMPERATURE_DEGK_FIELD = 4;
        private const int DEW_POINT_DEGC_FIELD = 5;
        private const int DEW_POINT_DEGF_FIELD = 6;

        private LittleMasterFileData littleMasterFileData;
        private LittleMasterDataTable littleMasterDataTable;

        private List<LMDevice> lstLMDevice;

        /// <summary>
        /// Starting value for the reported min and max times; it is what they show when no row
        /// qualifies.
        /// </summary>
        private long stopDateTime;

        private long minDateTime;

        private long maxDateTime;

        /// <summary>
        /// Activation energy in kJ/mol for MKT; set it through setActivationEnergy before any MKT
        /// row is built.
        /// </summary>
        private double activationEnergy;

        public MinMaxDataTable(LittleMasterFileData littleMasterFileData, LittleMasterDataTable littleMasterDataTable)
        {
            this.littleMasterFileData = littleMasterFileData;
            this.littleMasterDataTable = littleMasterDataTable;
            lstLMDevice = littleMasterFileData.getEnableLMDevices();
        }

        public int getRowCount()
        {
            return 6;
        }

        public void initColumnList()
        {
            columnList = new List<int>();

        }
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

        public int getColumnCount()
        {
            // MovingAverage Column
            int iColumnCount = 1;

            foreach (LMDevice lmDevice in lstLMDevice)
            {
                iColumnCount += lmDevice.getBatchChannelCount();
            }

            return iColumnCount;
        }

        public String getColumnName(int column)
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

        public String getRowHeader(int row)
        {
            // Rows 1 and 3 have no header because they hold the values under the Minimum and
            // Maximum time rows.
            switch (row)
            {
                case 0:
                    return "Minimum";
                case 1:
                    return "";

                case 2:
                    return "Maximum";
                case 3:
                    return "";

                case 4:
                    return "Average";
                case 5:
                    return "MKT";
                default:
                    return "";
            }
        }

        public Object getValueAt(int iDeviceNo, int iRow, int iCol)
        {
            String strDateTime = "";
            if (lstLMDevice != null)
            {
                if (iRow == 0)
                {
                    // Called only for its side effect on minDateTime; row 1 calls getMinimum again
                    // to show the value itself.
                    getMinimum(iDeviceNo, iCol);
                    strDateTime = new DateTime(minDateTime).ToString(Constants.DATE_AND_TIME_FORMAT);
                    return strDateTime;
                }
                else if (iRow == 1)
                    return Constants.GetFormatedValue(Convert.ToString(getMinimum(iDeviceNo, iCol)));
                else if (iRow == 2)
                {
                    // Same pattern as row 0, using getMaximum and maxDateTime.
                    getMaximum(iDeviceNo, iCol);
                    strDateTime = new DateTime(maxDateTime).ToString(Constants.DATE_AND_TIME_FORMAT);
                    return strDateTime;
                }
                else if (iRow == 3)
                    return Constants.GetFormatedValue(Convert.ToString(getMaximum(iDeviceNo, iCol)));
                else if (iRow == 4)
                    return Constants.GetFormatedValue(Convert.ToString(getAverage(iDeviceNo, iCol)));
                else if (iRow == 5)
                {
                    // MKT is computed only for temperature columns; humidity and dew point cells
                    // show a dash.
                    if (getColumnName(iCol) == "Humidity (%RH)" ||
                         getColumnName(iCol) == "Dew Point (C)" ||
                         getColumnName(iCol) == "Dew Point (F)")
                        return "-";
                    return Constants.GetFormatedValue(Convert.ToString(getCalculatetedMKT(iDeviceNo, iCol)));
                }
            }
            return null;
        }

        public void loadDataTable()
        {
            try
            {
                base.Clear();

                DataRow dr;
                int iColumnCount = this.Columns.Count - 1;
                iColumnCount = columnList.Count;
                for (int j = 0; j < getRowCount(); j++)
                {
                    dr = NewRow();
                    for (int i = 0; i < lstLMDevice.Count; i++)
                    {
                        LMDevice lmDevice = lstLMDevice[i];
                        // Starts at k = 1, skipping the first selected id, so columnList[0] is
                        // expected to be the date column. The shared Date And Time cell is then
                        // set to "--" once per row.
                        for (int k = 1; k < iColumnCount; k++)
                        {
                            dr[lmDevice.SerialNumber + "\n" + getColumnName(columnList[k])] = ((Object)getValueAt(i, j, columnList[k]));
                        }

                    }

                    dr["Date And Time"] = "--";
                    this.Rows.Add(dr);
                }

            }
            catch (Exception e)
            {
                // Unlike the channel table, a failure here reaches the caller.
                throw;
            }
        }

        public double getMinimum(int iDeviceNo, int iColumn)
        {
            // An empty table returns 0 without touching minDateTime, so a following time read
            // shows the time left by an earlier call.
            if (littleMasterDataTable.getRowCount() == 0)
            {
                return 0;
            }
            double dMinimumValue = double.MaxValue;
            minDateTime = stopDateTime;
            for (int row = 0; row < littleMasterDataTable.getRowCount(); row++)
            {
                DateTime dateTime = (DateTime)littleMasterDataTable.getValueAt(0, row, 0);

                if (dateTime.Ticks >= littleMasterDataTable.filterMinDateTime.Ticks && dateTime.Ticks <= littleMasterDataTable.filterMaxDateTime.Ticks)
                {
                    double value = (double)littleMasterDataTable.getValueAt(iDeviceNo, row, iColumn);
                    // For LMExternal devices, values at or below DATA_UNDER_VALUE/10, or at or
                    // above DATA_OVER_VALUE/10, are skipped and take no part in the minimum.
                    if (Constants.LMDeviceType == Constants.LMType.LMExternal && (value <= Constants.DATA_UNDER_VALUE / 10 || value >= Constants.DATA_OVER_VALUE / 10))
                    {
                        continue;
                    }
                    // The strict comparison keeps the earliest row on ties. For example, readings
                    // 4.0, 3.5, 3.5 give 3.5 with the time of the second row.
                    if (value < dMinimumValue)
                    {
                        dMinimumValue = value;
                        minDateTime = dateTime.Ticks;
                    }
                }


            }
            // If rows exist but none lies inside the filter, or all are skipped, the result is NaN
            // and the time stays at stopDateTime.
            if (dMinimumValue == double.MaxValue) dMinimumValue = double.NaN;

            return dMinimumValue;
        }

        public double getMaximum(int iDeviceNo, int iColumn)
        {
            if (littleMasterDataTable.getRowCount() == 0)
            {
                return 0;
            }
            double dMaximumValue = double.MinValue;
            maxDateTime = stopDateTime;
            for (int row = 0; row < littleMasterDataTable.getRowCount(); row++)
            {
                DateTime dateTime = (DateTime)littleMasterDataTable.getValueAt(0, row, 0);
                if (dateTime.Ticks >= littleMasterDataTable.filterMinDateTime.Ticks && dateTime.Ticks <= littleMasterDataTable.filterMaxDateTime.Ticks)
                {
                    double value = (double)littleMasterDataTable.getValueAt(iDeviceNo, row, iColumn);
                    if (Constants.LMDeviceType == Constants.LMType.LMExternal && (value <= Constants.DATA_UNDER_VALUE / 10 || value >= Constants.DATA_OVER_VALUE / 10))
                    {
                        continue;
                    }
                    // Mirrors getMinimum: strict greater-than keeps the earliest of equal maxima,
                    // and no qualifying row gives NaN.
                    if (value > dMaximumValue)
                    {
                        dMaximumValue = value;
                        maxDateTime = dateTime.Ticks;
                    }
                }


            }
            if (dMaximumValue == double.MinValue) dMaximumValue = double.NaN;
            return dMaximumValue;
        }

        public double getAverage(int iDeviceNo, int iColumn)
        {
            int iCtr = 0;
            if (littleMasterDataTable.getRowCount() == 0)
            {
                return 0;
            }
            double dSumValue = 0;
            for (int row = 0; row < littleMasterDataTable.getRowCount(); row++)
            {
                DateTime dateTime = (DateTime)littleMasterDataTable.getValueAt(0, row, 0);
                if (dateTime.Ticks >= littleMasterDataTable.filterMinDateTime.Ticks && dateTime.Ticks <= littleMasterDataTable.filterMaxDateTime.Ticks)
                {
                    double value = (double)littleMasterDataTable.getValueAt(iDeviceNo, row, iColumn);
                    if (Constants.LMDeviceType == Constants.LMType.LMExternal && (value <= Constants.DATA_UNDER_VALUE / 10 || value >= Constants.DATA_OVER_VALUE / 10))
                    {
                        continue;
                    }
                    dSumValue += value;
                    iCtr++;
                }

            }
            // iCtr stays 0 when nothing qualifies, so 0.0 / 0 gives NaN rather than an exception.
            // For example, 20.0, 22.0 and 24.0 give 66.0 / 3 = 22.0.
            dSumValue /= iCtr;
            return dSumValue;

        }

        /// <summary>
        /// MKT = -(E/R) / ln(mean of exp(-E/(R*T))) in kelvin, converted back to the column's
        /// unit and kept to two decimals. R is in kJ/(mol*K), so E is in kJ/mol.
        /// </summary>
        public double getCalculatetedMKT(int iDeviceNo, int column)
        {
            double dActivationEnergy = activationEnergy;
            double dUniversalGasConstant = 0.0083144;
            int iRowCount = littleMasterDataTable.getRowCount();
            int count = 0;
            // E / R in kelvin; for example, E = 83.144 kJ/mol gives 83.144 / 0.0083144 = 10000.
            double dExponent = -dActivationEnergy / dUniversalGasConstant;
            double dExponentSum = 0;
            for (int row = 0; row < iRowCount; row++)
            {
                DateTime dateTime = (DateTime)littleMasterDataTable.getValueAt(0, row, 0);
                // Every row inside the time filter counts here; no LMExternal range check is made.
                if (dateTime.Ticks >= littleMasterDataTable.filterMinDateTime.Ticks && dateTime.Ticks <= littleMasterDataTable.filterMaxDateTime.Ticks)
                {
                    double dReading = (double)littleMasterDataTable.getValueAt(iDeviceNo, row, column);
                    // Converts to kelvin: Fahrenheit via (r − 32) / 1.8 + 273.15, Kelvin as is,
                    // and any other column treated as Celsius plus 273.15. For example, 77 F gives
                    // 298.15 K.
                    double dValue = column == TEMPERATURE_DEGF_FIELD ? (dReading - 32) / 1.8 + 273.15 : column == TEMPERATURE_DEGK_FIELD ? dReading : dReading + 273.15;
                    double dValue1 = dValue * dUniversalGasConstant;
                    double dValue2 = -dActivationEnergy;
                    double dValue3 = dValue2 / dValue1;
                    double dValue4 = Math.Exp(dValue3);
                    dExponentSum += dValue4;
                    count++;
                }
            }
            // With no qualifying rows, count is 0 and the result becomes NaN. An activation energy
            // of 0 makes every term 1 and the log 0, so the result is NaN too.
            double dValue5 = dExponentSum / count;
            double dValue6 = Math.Log(dValue5);
            // For a single reading the mean equals that one exponential, so the log cancels and
            // MKT equals the reading: -10000 / (-10000 / 298.15) = 298.15 K.
            double dValue7 = dExponent / dValue6;
            dValue7 -= 273.15;
            // Converts back from Celsius to the column's unit; for example, 25 C becomes 77 F or
            // 298.15 K.
            if (column == TEMPERATURE_DEGF_FIELD) dValue7 = dValue7 * 1.8 + 32;
            else if (column == TEMPERATURE_DEGK_FIELD) dValue7 += 273.15;
            // Formats to two decimals and parses back with the same current culture, so 25.456
            // becomes 25.46.
            dValue7 = double.Parse(String.Format("{0:0.00}", dValue7));
            return dValue7;
        }

        public void setActivationEnergy(double dActivationEnergy)
        {
            this.activationEnergy = dActivationEnergy;
        }
    }
}
