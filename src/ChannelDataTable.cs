/*
 * Fills a DataTable with a five-row header block for every enabled device: serial number, channel
 * number, channel label, operator name and unit text, one cell per selected column per device. The
 * caller first calls initColumnList, then setColumnList once for each wanted field id. Before
 * loadDataTable runs, DataTable columns must already exist, named as serial number plus newline
 * plus column name. This class adds rows but never adds columns.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LMView
{
    public class ChannelDataTable : DataTable
    {

        /// <summary>
        /// Field ids 0 to 6, used as column ids and mapped to header text by getColumnName.
        /// </summary>
        private const int DATE_AND_TIME_FIELD = 0;
        private const int TEMPERATURE_DEGC_FIELD = 1;
        private const int HUMIDITY_FIELD = 2;
        private const int TEMPERATURE_DEGF_FIELD = 3;
        private const int TEMPERATURE_DEGK_FIELD = 4;
        private const int DEW_POINT_DEGC_FIELD = 5;
        private const int DEW_POINT_DEGF_FIELD = 6;

        /// <summary>
        /// Row ids used by getValueAt; getRowCount returns 5, so rows 0 to 4 are filled.
        /// </summary>
        private const int DEVICE_NAME = 0;
        private const int CHANNEL_NUMBER = 1;
        private const int CHANNEL_NAME = 2;
        private const int CHANNEL_TAG = 3;
        private const int CHANNEL_UNIT = 4;

        private LittleMasterFileData littleMasterFileData;
        private List<LMDevice> lstLMDevice;
        private List<int> columnList;

        public ChannelDataTable(LittleMasterFileData lmFileData)
        {
            this.littleMasterFileData = lmFileData;
            lstLMDevice = littleMasterFileData.getEnableLMDevices();
        }

        public int getRowCount()
        {
            // With no device list there are no rows, so loadDataTable adds nothing.
            if (lstLMDevice == null)
                return 0;
            else
                return 5;
        }

        public string getChannelTags(int modelIndex)
        {
            return "Ch  + batch.getBatchConfig().getChannelConfigs()[modelIndex].getChannelNumber()";
        }

        public int getColumnCount()
        {
            int iColumnCount = 0;

            // Sums the number of channel arrays of each enabled device; a null device list throws
            // here.
            foreach (LMDevice lmDevice in lstLMDevice)
            {
                iColumnCount += lmDevice.getBatchChannelCount();
            }

            return iColumnCount;

        }

        public void initColumnList()
        {
            columnList = new List<int>();
        }

        public void setColumnList(int column)
        {
            // Only ids 0 to 6 are kept, in call order. Other values are ignored, and repeating an
            // id adds it again.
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

        public Type getColumnClass(int col)
        {
            return typeof(String);
        }

        /// <summary>
        /// The col argument is a field id, not a table column index. So the channel number and
        /// label rows show that id: for example, id 1 gives 1 and "Ch 1".
        /// </summary>
        public Object getValueAt(int iDeviceNo, int row, int col)
        {
            if (lstLMDevice != null)
            {
                switch (row)
                {
                    case DEVICE_NAME:
                        return lstLMDevice[iDeviceNo].SerialNumber;

                    case CHANNEL_NUMBER:
                        return col;

                    case CHANNEL_NAME:
                        return "Ch " + col;

                    case CHANNEL_TAG:
                        return lstLMDevice[iDeviceNo].BatchConfiguration.getOperatorName();

                    case CHANNEL_UNIT:
                        // The unit row reuses the field's header text, such as Temperature (C).
                        return getColumnName(col);

                    default:
                        return "";
                }
            }

            return null;

        }

        public void loadDataTable()
        {

            // Clears existing rows first so that repeated loads do not stack up.
            base.Clear();

            try
            {

                DataRow dr;
                for (int j = 0; j < getRowCount(); j++)
                {
                    dr = NewRow();
                    for (int i = 0; i < lstLMDevice.Count; i++)
                    {
                        LMDevice lmDevice = lstLMDevice[i];

                        for (int k = 0; k < columnList.Count; k++)
                        {
                            // Indexing a DataRow by a name that is not a column throws, and so
                            // does a null columnList. The empty catch then stops filling without
                            // notice and keeps only the rows already added.
                            dr[lmDevice.SerialNumber + "\n" + getColumnName(columnList[k])] = ((Object)getValueAt(i, j, columnList[k]));
                        }

                    }
                    this.Rows.Add(dr);
                }
            }
            catch (Exception e)
            {
            }

        }
    }
}
