/*
 * Holds one tagged reading: device number, time, temperature, humidity and a short tag name.
 * SetTagType turns a single tag byte into both a private enumDataType value and the matching
 * TagName text, and TagDataTable shows that text in its Tag Name column. The device number is what
 * TagDataTable compares to decide which device's columns a record fills.
 */
using System;
using System.ComponentModel;

namespace LMView
{
    public class TaggedData
    {
        int iDeviceNumber;

        public int DeviceNumber
        {
            get { return iDeviceNumber; }
            set { iDeviceNumber = value; }
        }

        /// <summary>
        /// TAG and NORMAL share the value 0x11, so an enumDataType holding 0x11 does not tell them
        /// apart. Each Description matches the TagName text that SetTagType sets for that member.
        /// </summary>
        public enum enumDataType
        {
            [Description("Tag")]
            TAG = 0x11,
            [Description("N")]
            NORMAL = 0x11,
            [Description("A1")]
            ALARM_1SET = 0x01,
            [Description("B1")]
            ALARM_1RESET = 0x02,
            [Description("A2")]
            ALARM_2SET = 0x03,
            [Description("B2")]
            ALARM_2RESET = 0x04,
            [Description("A3")]
            ALARM_3SET = 0x05,
            [Description("B3")]
            ALARM_3RESET = 0x06,
            [Description("A4")]
            ALARM_4SET = 0x07,
            [Description("B4")]
            ALARM_4RESET = 0x08,
            [Description("A5")]
            ALARM_5SET = 0x09,
            [Description("B5")]
            ALARM_5RESET = 0x0A,
            [Description("A6")]
            ALARM_6SET = 0x0B,
            [Description("B6")]
            ALARM_6RESET = 0x0C,
            [Description("A7")]
            ALARM_7SET = 0x0D,
            [Description("B7")]
            ALARM_7RESET = 0x0E,
            [Description("A8")]
            ALARM_8SET = 0x0F,
            [Description("B8")]
            ALARM_8RESET = 0x10
        }

        DateTime dtTagTime;
        double dTagTempValue;
        double dTagHumValue;
        string sTagName;
        /// <summary>
        /// Set only by SetTagType; no member of this class exposes it.
        /// </summary>
        enumDataType eDataType;

        public DateTime TagTime
        {
            get { return dtTagTime; }
            set { dtTagTime = value; }
        }

        public Double TagTempValue
        {
            get { return dTagTempValue; }
            set { dTagTempValue = value; }
        }

        public Double TagHumValue
        {
            get { return dTagHumValue; }
            set { dTagHumValue = value; }
        }

        public string TagName
        {
            get { return sTagName; }
            set { sTagName = value; }
        }

        /// <summary>
        /// Bytes 161–168 (0xA1–0xA8) map to alarm sets A1–A8 and 177–184 (0xB1–0xB8) to resets
        /// B1–B8, with the low hex digit giving the alarm number; e.g. 163 gives ALARM_3SET and
        /// "A3". Byte 193 gives TAG named "Tag".
        /// </summary>
        public void SetTagType(byte tagChar)
        {
            switch (tagChar)
            {
                case 161: eDataType = enumDataType.ALARM_1SET; TagName = "A1"; break;
                case 177: eDataType = enumDataType.ALARM_1RESET; TagName = "B1"; break;
                case 162: eDataType = enumDataType.ALARM_2SET; TagName = "A2"; break;
                case 178: eDataType = enumDataType.ALARM_2RESET; TagName = "B2"; break;
                case 163: eDataType = enumDataType.ALARM_3SET; TagName = "A3"; break;
                case 179: eDataType = enumDataType.ALARM_3RESET; TagName = "B3"; break;
                case 164: eDataType = enumDataType.ALARM_4SET; TagName = "A4"; break;
                case 180: eDataType = enumDataType.ALARM_4RESET; TagName = "B4"; break;
                case 165: eDataType = enumDataType.ALARM_5SET; TagName = "A5"; break;
                case 181: eDataType = enumDataType.ALARM_5RESET; TagName = "B5"; break;
                case 166: eDataType = enumDataType.ALARM_6SET; TagName = "A6"; break;
                case 182: eDataType = enumDataType.ALARM_6RESET; TagName = "B6"; break;
                case 167: eDataType = enumDataType.ALARM_7SET; TagName = "A7"; break;
                case 183: eDataType = enumDataType.ALARM_7RESET; TagName = "B7"; break;
                case 168: eDataType = enumDataType.ALARM_8SET; TagName = "A8"; break;
                case 184: eDataType = enumDataType.ALARM_8RESET; TagName = "B8"; break;
                case 193: eDataType = enumDataType.TAG; TagName = "Tag"; break;
                // Any unlisted byte also gives TAG but with the name "N", so only TagName
                // separates it from byte 193.
                default:
                    eDataType = enumDataType.TAG; TagName = "N"; break;
            }
        }
    }
}
