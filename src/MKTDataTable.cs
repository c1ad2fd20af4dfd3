/*
 * Builds a temperature table with one column per enabled device, taken from the file data given to
 * the constructor. loadDataTable clears the rows, finds the shortest batch among the devices with
 * getDataLength, and walks that many sample indices. Each row's time comes from the first device,
 * and the row is kept only when that time lies inside the inclusive filter window. Each kept row
 * gets one cell per device, read through getValueAt and named by serial number, a newline and the
 * Celsius column name, so those columns must already exist in the table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LMView
{
    class MKTDataTable : DataTable
    {
        LittleMasterFileData littleMasterFileData;
        List<LMDevice> lstLMDevice;
        DateTime filterMinDate, filterMaxDate;

        #region Constructor

        public MKTDataTable(LittleMasterFileData littleMasterFileData)
        {
            this.littleMasterFileData = littleMasterFileData;
            // Every later method reads this one list; it is not fetched again.
            this.lstLMDevice = littleMasterFileData.getEnableLMDevices();
        }

        #endregion

        #region Table Properties

        public int getColumnCount()
        {
            return 1; //its a MKT data table with only one column
        }

        /// <summary>
        /// Set by getDataLength to the BatchDateTime array of the device with the shortest batch.
        /// </summary>
        DateTime[] date = null;


        /// <summary>
        /// Returns the smallest batch count across devices, so every device has a sample at each
        /// index below it; e.g. counts 120, 95 and 110 give 95. With no devices it returns
        /// int.MaxValue. It also stores the time array of the device that set the minimum in date,
        /// keeping the first device on ties.
        /// </summary>
        public int getDataLength()
        {
            int dataLen = int.MaxValue;

            foreach (LMDevice dev in lstLMDevice)
            {
                int temp = dev.getBatchDataCount();
                if (dataLen > temp)
                {
                    dataLen = temp;
                    date = dev.BatchDateTime;
                }
            }

            return dataLen;
        }

        /// <summary>
        /// Any exception, such as an index past a device's batch, yields null, as does any column
        /// other than date or Celsius. Celsius is read from channel 0 of the device's batch and
        /// rounded to two decimals by formatting and parsing it back; e.g. 23.456 becomes 23.46.
        /// </summary>
        public object getValueAt(int iDeviceNo, int row, int col)
        {
            try
            {
                switch (col)
                {
                    case DATE_AND_TIME_FIELD:
                        return lstLMDevice[iDeviceNo].BatchDateTime[row];
                    case TEMPERATURE_DEGC_FIELD:
                        return double.Parse(String.Format("{0:0.00}", lstLMDevice[iDeviceNo].BatchData[0][row]));
                }
            }
            catch
            { }
            
            return null;
        }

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
        /// Both bounds start as DateTime.MinValue; until the maximum is set, loadDataTable keeps
        /// only samples stamped exactly MinValue.
        /// </summary>
        public DateTime filterMinDateTime
        {
            get
            {
                return this.filterMinDate;
            }
            set
            {
                this.filterMinDate = value;
            }
        }

        public DateTime filterMaxDateTime
        {
            get
            {
                return this.filterMaxDate;
            }
            set
            {
                this.filterMaxDate = value;
            }           
        }
        #endregion

        #region SensiTarmDataTable Methods

        const int DATE_AND_TIME_FIELD = 0, TEMPERATURE_DEGC_FIELD = 1, HUMIDITY_FIELD = 2, TEMPERATURE_DEGF_FIELD = 3, TEMPERATURE_DEGK_FIELD = 4, DEW_POINT_DEGC_FIELD = 5, DEW_POINT_DEGF_FIELD = 6;        

        public void loadDataTable()
        {            
            Clear();
            if (this.lstLMDevice.Count == 0)
                return;
            DataRow dr;
            int col = this.getColumnCount();
            // The limit is recomputed on every pass. The row time is read from device 0 only, so
            // every device's values are placed against the first device's timestamps.
            for (int i = 0; i < this.getDataLength(); i++)
            {
                DateTime date = (DateTime)this.getValueAt(0, i, 0);

                if (date.Ticks >= this.filterMinDateTime.Ticks && date.Ticks <= this.filterMaxDateTime.Ticks)
                {
                    dr = NewRow();

                    for (int j = 0; j < this.lstLMDevice.Count ; j++)
                    {
                        LMDevice device = this.lstLMDevice[j];

                        // Indexing a DataRow by a column name the table lacks throws, so these
                        // columns must be added before loading. The "F" format uses the current
                        // culture's default number of decimal digits.
                        dr[device.SerialNumber + "\n" + getColumnName(TEMPERATURE_DEGC_FIELD)] = double.Parse(String.Format("{0:F}", getValueAt(j, i,TEMPERATURE_DEGC_FIELD)));
                    }
                    Rows.Add(dr);
                }
            }
        }

        #endregion

    }
}
