/*
 * Holds one logger device's identity (product code, serial and version), its batch settings and
 * its downloaded readings. Readings are kept both as one double array per channel and as lists of
 * BatchData records. The counting helpers read the per-channel arrays, and IsDeviceWithDisplay
 * reads a flag from the product code.
 */
using System;
using System.Collections.Generic;

namespace LMView
{
    public class LMDevice
    {
        private DateTime[] arrDateTime;

        /// <summary>
        /// One array per channel. getBatchChannelCount is the list size and getBatchDataCount is
        /// the length of the first array, so all arrays are expected to be the same length.
        /// </summary>
        private List<double[]> lsBatchData = new List<double[]>();

        private List<TaggedData> lsTaggedData = new List<TaggedData>();

        private List<BatchData> lsBatchData1 = new List<BatchData>();

        private List<BatchData> lsTaggedData1 = new List<BatchData>();

        private BatchConfiguration objBatchConfiguration;

        private string sProductCode;

        private string sSerialNumber;

        private string sVersionNumber;

        private char cSupportedSensors;

        private bool bEnable;

        private Constants.LMType enumDeviceType;

        public LMDevice()
        {
        }

        public List<double[]> BatchData
        {
            set { lsBatchData = value; }
            get { return lsBatchData; }
        }

        public DateTime[] BatchDateTime
        {
            get { return arrDateTime; }
            set { arrDateTime = value; }
        }

        public int getBatchChannelCount()
        {
            return lsBatchData.Count;
        }

        public int getBatchDataCount()
        {
            // Returns 0 when no channel is loaded instead of indexing an empty list.
            if (lsBatchData.Count > 0)
                return lsBatchData[0].Length;
            else
                return 0;
        }

        public BatchConfiguration BatchConfiguration
        {
            get { return objBatchConfiguration; }
            set { objBatchConfiguration = value; }
        }

        public List<TaggedData> TaggedData
        {
            get { return lsTaggedData; }
            set { lsTaggedData = value; }
        }

        public List<BatchData> BatchData1
        {
            get { return lsBatchData1; }
            set
            {
                lsBatchData1 = value;
            }
        }

        public List<BatchData> TaggedData1
        {
            get { return lsTaggedData1; }
            set
            {
                lsTaggedData1 = value;
            }
        }

        public string ProductCode
        {
            get { return sProductCode; }
            set { sProductCode = value; }
        }

        public string SerialNumber
        {
            get { return sSerialNumber; }
            set { sSerialNumber = value; }
        }

        public string VersionNumber
        {
            get { return sVersionNumber; }
            set { sVersionNumber = value; }
        }

        public char SupportedSensors
        {
            get { return cSupportedSensors; }
            set { cSupportedSensors = value; }
        }

        public bool Enable
        {
            set { bEnable = value; }
            get { return bEnable; }
        }

        public bool IsDeviceWithDisplay()
        {
            // Reads only the second character: a code like X1... gives true, and X0... or any
            // other character gives false. A null code, or one shorter than two characters,
            // throws.
            String variableCheck = ProductCode.Substring(1, 1);
            switch (variableCheck)
            {
                case "0":
                    return false;
                case "1":
                    return true;
                default:
                    return false;
            }

        }

        public Constants.LMType DeviceType
        {
            get { return enumDeviceType; }
            set { enumDeviceType = value; }
        }

    }
}
