/*
 * Represents one logged record of a device: its time, temperature and humidity values, a remark
 * and an optional event marker. SetTagType turns a raw marker byte into both an enumDataType value
 * and the short label stored in TagValue. Those labels match the Description texts on the enum
 * members. All other properties pass values through with no validation.
 */
using System;
using System.ComponentModel;
namespace LMView
{
    public class BatchData
    {
        private int iDeviceNumber;
        private DateTime dtDataTime;
        private double dTempValue;
        private double dHumValue;
        /// <summary>
        /// Holds the default value 0 until SetTagType runs, and 0 matches no named enumDataType
        /// member.
        /// </summary>
        private enumDataType eDataType;
        private String sTagValue;
        private String sRemark;
        private bool bIsTagData;

        public int DeviceNumber
        {
            get { return iDeviceNumber; }
            set { iDeviceNumber = value; }
        }

        public DateTime DataTime
        {
            get { return dtDataTime; }
            set { dtDataTime = value; }
        }

        public double TempValue
        {
            get { return dTempValue; }
            set { dTempValue = value; }
        }

        public double HumValue
        {
            get { return dHumValue; }
            set { dHumValue = value; }
        }

        public string TagValue
        {
            get { return sTagValue; }
            set { sTagValue = value; }
        }

        public void SetTagType(byte tagChar)
        {
            // Codes 161 to 168 mark alarms 1 to 8 being set (labels A1 to A8), and codes 177 to
            // 184 mark the same alarms being reset (B1 to B8). Each reset code is 16 above its set
            // code: for example, 165 gives ALARM_5SET and A5, and 181 gives ALARM_5RESET and B5.
            switch (tagChar)
            {
                case 161:
                    this.eDataType = enumDataType.ALARM_1SET;
                    this.TagValue = "A1";
                    break;
                case 177:
                    this.eDataType = enumDataType.ALARM_1RESET;
                    this.TagValue = "B1";
                    break;
                case 162:
                    this.eDataType = enumDataType.ALARM_2SET;
                    this.TagValue = "A2";
                    break;
                case 178:
                    this.eDataType = enumDataType.ALARM_2RESET;
                    this.TagValue = "B2";
                    break;
                case 163:
                    this.eDataType = enumDataType.ALARM_3SET;
                    this.TagValue = "A3";
                    break;
                case 179:
                    this.eDataType = enumDataType.ALARM_3RESET;
                    this.TagValue = "B3";
                    break;
                case 164:
                    this.eDataType = enumDataType.ALARM_4SET;
                    this.TagValue = "A4";
                    break;
                case 180:
                    this.eDataType = enumDataType.ALARM_4RESET;
                    this.TagValue = "B4";
                    break;
                case 165:
                    this.eDataType = enumDataType.ALARM_5SET;
                    this.TagValue = "A5";
                    break;
                case 181:
                    this.eDataType = enumDataType.ALARM_5RESET;
                    this.TagValue = "B5";
                    break;
                case 166:
                    this.eDataType = enumDataType.ALARM_6SET;
                    this.TagValue = "A6";
                    break;
                case 182:
                    this.eDataType = enumDataType.ALARM_6RESET;
                    this.TagValue = "B6";
                    break;
                case 167:
                    this.eDataType = enumDataType.ALARM_7SET;
                    this.TagValue = "A7";
                    break;
                case 183:
                    this.eDataType = enumDataType.ALARM_7RESET;
                    this.TagValue = "B7";
                    break;
                case 168:
                    this.eDataType = enumDataType.ALARM_8SET;
                    this.TagValue = "A8";
                    break;
                case 184:
                    this.eDataType = enumDataType.ALARM_8RESET;
                    this.TagValue = "B8";
                    break;
                // Code 193 sets both the type TAG and the label Tag.
                case 193:
                    this.eDataType = enumDataType.TAG;
                    this.TagValue = "Tag";
                    break;
                // Any other byte also becomes TAG, but TagValue keeps whatever it held before,
                // which may be null.
                default:
                    this.eDataType = enumDataType.TAG;
                    break;
            }


        }
        public enumDataType GetDataType()
        {
            return this.eDataType;
        }

        public string Remark
        {
            get { return sRemark; }
            set { sRemark = value; }
        }

        /// <summary>
        /// Alarm members count up from 1 in set/reset pairs, so alarm n has SET = 2n - 1 and RESET
        /// = 2n. For example, ALARM_3SET = 5 and ALARM_3RESET = 6, up to ALARM_8RESET = 16.
        /// </summary>
        public enum enumDataType
        {
            /// <summary>
            /// TAG and NORMAL share the value 0x11, so they compare equal, and a stored value
            /// cannot tell which was meant. ToString or a Description lookup on that value yields
            /// only one of the two names.
            /// </summary>
            [Description("Tag")]
            TAG=0x11, 
            [Description("N")]
            NORMAL = 0x11,
            [Description("A1")]
            ALARM_1SET = 1,
            [Description("B1")]
            ALARM_1RESET,
            [Description("A2")]
            ALARM_2SET,
            [Description("B2")]
            ALARM_2RESET,
            [Description("A3")]
            ALARM_3SET,
            [Description("B3")]
            ALARM_3RESET,
            [Description("A4")]
            ALARM_4SET,
            [Description("B4")]
            ALARM_4RESET,
            [Description("A5")]
            ALARM_5SET,
            [Description("B5")]
            ALARM_5RESET,
            [Description("A6")]
            ALARM_6SET,
            [Description("B6")]
            ALARM_6RESET,
            [Description("A7")]
            ALARM_7SET,
            [Description("B7")]
            ALARM_7RESET,
            [Description("A8")]
            ALARM_8SET,
            [Description("B8")]
            ALARM_8RESET
        }
    }
}
