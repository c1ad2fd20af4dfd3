/*
 * Builds a table of tagged records gathered from every enabled device, with one row per record and
 * a set of columns for each device. The caller first calls initColumnList and setColumnList to
 * choose the fields, then sets the filter window and calls loadDataTable. Each row's time comes
 * from its record. A row inside the inclusive window gets the tag name and the formatted time.
 * Under each device, the chosen fields are filled from getValueAt when the record belongs to that
 * device, and with "-" otherwise. Fahrenheit, Kelvin and dew point are derived on demand from the
 * stored Celsius and humidity values.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LMView
{
    public class TagDataTable : DataTable
    {
        #region Fields

        //List which contain the visible columns
        List<int> columnList;

        LittleMasterFileData littleMasterFileData;
        List<LMDevice> lstLMDevice;
        List<TaggedData> lstTaggedData;
        DateTime filterMinDate, filterMaxDate;
        DateTime[] date = null;
        double[] hum = null;

        double[] temp;
        /// <summary>
        /// K is the Celsius-to-Kelvin offset used here and B is the constant in the dew point
        /// formula. The other doubles hold intermediate dew point values between steps, so each dew
        /// point call overwrites them.
        /// </summary>
        double K = 273.14, numerator, denominator, midNumerator1, midNumerator2, midDenominator1, middleValue1, middleValue2, dewPoint, dewPoint1,T;
        double RH1, RH;
        int B = 5420;

        const int DATE_AND_TIME_FIELD = 0, TEMPERATURE_DEGC_FIELD = 1, HUMIDITY_FIELD = 2, TEMPERATURE_DEGF_FIELD = 3, TEMPERATURE_DEGK_FIELD = 4, DEW_POINT_DEGC_FIELD = 5, DEW_POINT_DEGF_FIELD = 6,TAG_NAME = 7;

        #endregion

        #region Constructor

        public TagDataTable(LittleMasterFileData lmFileData)
        {
            this.littleMasterFileData = lmFileData;
            this.lstLMDevice = littleMasterFileData.getEnableLMDevices();
            lstTaggedData = new List<TaggedData>();

            // Records are appended device by device in list order, so table row i is the i-th
            // record of this combined list.
            foreach (LMDevice dev in lstLMDevice)
            {
                lstTaggedData.AddRange(dev.TaggedData);
            }
            lstTaggedData = ArrangeTaggedData(lstTaggedData);
        }

        /// <summary>
        /// Returns the list it is given unchanged, so the order stays as built in the constructor.
        /// </summary>
        private List<TaggedData> ArrangeTaggedData(List<TaggedData> lstTaggedData)
        {
            return lstTaggedData;
        }

        /// <summary>
        /// Must run before setColumnList and loadDataTable, because both use columnList, which is
        /// null until this runs.
        /// </summary>
        public void initColumnList()
        {
            columnList = new List<int>();
        }

        /// <summary>
        /// Appends the code only when it is one of the eight known codes 0 to 7; any other value is
        /// ignored, and a duplicate is appended again. loadDataTable reads entries from index 2 on,
        /// so the order of these calls decides which fields fill the device columns.
        /// </summary>
        public void setColumnList(int column)
        {
            switch (column)
            {
                case TAG_NAME:
                    columnList.Add(column);
                    break;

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
        #endregion

        #region SensiTarmDataTable Properties

        public string getColumnName(int column)
        {
            switch (column)
            {
                case TAG_NAME:
                    return "Tag Name";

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
        /// Inverse of getColumnName. An unknown name returns 0, which is the same code as Date And
        /// Time.
        /// </summary>
        public int getColumnNumber(string column)
        {
            switch (column)
            {
                case "Tag Name":
                    return TAG_NAME;

                case "Date And Time":
                    return DATE_AND_TIME_FIELD;

                case "Temperature (C)":
                    return TEMPERATURE_DEGC_FIELD;

                case "Humidity (%RH)":
                    return HUMIDITY_FIELD;

                case "Temperature (F)":
                    return TEMPERATURE_DEGF_FIELD;

                case "Temperature (K)":
                    return TEMPERATURE_DEGK_FIELD;

                case "Dew Point (C)":
                    return DEW_POINT_DEGC_FIELD;

                case "Dew Point (F)":
                    return DEW_POINT_DEGF_FIELD;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// row indexes the combined tagged list. Derived fields call this method again for column 1
        /// (Celsius) and column 2 (humidity) and cast the result to double, so they work from the
        /// already formatted values. Any exception, including a bad index or a failed cast, makes
        /// the method return null, as an unknown column does.
        /// </summary>
        public object getValueAt(int row, int col)
        {
            double data = 0;
            try
            {
                switch (col)
                {
                    case TAG_NAME:
                        return lstTaggedData[row].TagName;

                    case DATE_AND_TIME_FIELD:
                        return lstTaggedData[row].TagTime;

                    case TEMPERATURE_DEGC_FIELD:
                        return Constants.GetFormatedValue(lstTaggedData[row].TagTempValue);

                    case HUMIDITY_FIELD:
                        return Constants.GetFormatedValue(lstTaggedData[row].TagHumValue);

                    case TEMPERATURE_DEGF_FIELD:
                        // e.g. 25 C gives 25 × 1.8 + 32 = 77. Multiplying by 100, rounding and
                        // dividing keeps two decimals, and Math.Round sends midpoints to the even
                        // neighbour by default.
                        data = ((double)getValueAt(row, 1) * 1.8) + 32.0;
                        data = Math.Round((data * 100)) / 100;
                        return Constants.GetFormatedValue(data);

                    case TEMPERATURE_DEGK_FIELD:
                        // The offset is 273.14, so 25 C gives 298.14.
                        data = ((double)getValueAt(row, 1) + 273.14);
                        data = Math.Round((data * 100)) / 100;
                        return Constants.GetFormatedValue(data);

                    // Dew point = 1 / (1/(T + K) − ln(RH/100)/B) − K. For T = 25 and RH = 50:
                    // 1/298.14 ≈ 0.0033541 and ln 0.5 / 5420 ≈ −0.0001279, so the denominator ≈
                    // 0.0034820, its inverse ≈ 287.19, and the result is about 14.05 C. An RH of 0
                    // makes the log negative infinity, which gives −273.14.
                    case DEW_POINT_DEGC_FIELD:
                        numerator = 1;
                        midNumerator1 = 1;

                        T = (double)getValueAt(row, 1);
                        midDenominator1 = T + K;
                        middleValue1 = midNumerator1 / midDenominator1;

                        RH1 = (double)getValueAt(row, 2);
                        RH = RH1 / 100;
                        midNumerator2 = Math.Log(RH);
                        middleValue2 = midNumerator2 / B;

                        denominator = middleValue1 - middleValue2;
                        dewPoint1 = numerator / denominator;
                        dewPoint = dewPoint1 - K;
                        dewPoint = Math.Round((dewPoint * 100)) / 100; 
                        return Constants.GetFormatedValue(dewPoint);

                    // Uses the same dew point steps as the Celsius case, then applies × 1.8 + 32,
                    // so the 14.05 C example becomes about 57.29 F.
                    case DEW_POINT_DEGF_FIELD:
                        numerator = 1;
                        midNumerator1 = 1;

                        T = (double)getValueAt(row, 1);
                        midDenominator1 = T + K;
                        middleValue1 = midNumerator1 / midDenominator1;

                        RH1 = (double)getValueAt(row, 2);
                        RH = RH1 / 100;
                        midNumerator2 = Math.Log(RH);
                        middleValue2 = midNumerator2 / B;

                        denominator = middleValue1 - middleValue2;
                        dewPoint1 = numerator / denominator;
                        dewPoint = dewPoint1 - K;
                        dewPoint = (dewPoint * 1.8) + 32.0;
                        dewPoint = Math.Round((dewPoint * 100)) / 100;
                        return Constants.GetFormatedValue(dewPoint);
                }
            }
            catch (Exception)
            { }

            return null;
        }
        public List<int> getColmunList()
        {
            return this.columnList;
        }

        /// <summary>
        /// One column for the sampling number plus each device's batch channel count; e.g. two
        /// devices with 2 channels each give 5.
        /// </summary>
        public int getColumnCount()
        {
            int iColumnCount = 1; //Sampling no field
            foreach (LMDevice dev in lstLMDevice)
            {
                iColumnCount += dev.getBatchChannelCount();
            }
            return iColumnCount;
        }

        /// <summary>
        /// Counts every tagged record across devices, whether or not it lies inside the filter
        /// window.
        /// </summary>
        public int getDataLength()
        {
            int dataLen = int.MaxValue;

            dataLen = lstTaggedData.Count;

            return dataLen;
        }

        public int getRowCount()
        {
            return getDataLength();
        }

        /// <summary>
        /// Both bounds default to DateTime.MinValue and are compared inclusively in loadDataTable.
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

        public void loadDataTable()
        {
            // Clear removes rows only. The columns stay and must include "Tag Name", "Date And
            // Time" and each device's serial-number-prefixed field columns, because assigning to a
            // missing column name throws.
            Clear();
            DataRow dr;
            int col = Columns.Count - 2;
            // Entries before index 2 are not written by the inner loop; tag name and time are
            // written above under fixed names.
            col = this.columnList.Count;
            for (int i = 0; i < this.getDataLength(); i++)
            {
                DateTime date = (DateTime)this.getValueAt(i, 0);

                if (date.Ticks >= this.filterMinDateTime.Ticks && date.Ticks <= this.filterMaxDateTime.Ticks)
                {
                    dr = NewRow();

                    dr["Tag Name"] = (string)getValueAt(i, TAG_NAME);
                    dr["Date And Time"] = date.ToString(Constants.DATE_AND_TIME_FORMAT);

                    for (int j = 0; j < lstLMDevice.Count; j++)
                    {
                        LMDevice device = lstLMDevice[j];
                        // A device with no tagged records gets no cells in the row, so its columns
                        // keep their default values.
                        if (device.TaggedData.Count > 0)
                        {
                            for (int k = 2; k < col; k++)
                            {
                                // A device is matched to the row's record through the device
                                // number of its first tagged record. e.g. a row from device 3
                                // fills only the columns of the device whose first record has
                                // number 3, and every other device with records shows "-".
                                if (device.TaggedData[0].DeviceNumber == lstTaggedData[i].DeviceNumber)
                                {
                                    dr[device.SerialNumber + "\n" + getColumnName(columnList[k])] = getValueAt(i, columnList[k]);

                                }
                                else
                                {
                                    dr[device.SerialNumber + "\n" + getColumnName(columnList[k])] = "-";
                                }
                            }
                        }
                    }
                    Rows.Add(dr);
                }
            }
        }

        #endregion

    }
}
