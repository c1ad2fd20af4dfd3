using System;

namespace LMView.Class
{
    /// <summary>
    /// This class contains device information that is required to create batch reports.
    /// </summary>
    public class DeviceInfo
    {
        #region Public Properties
        /// <summary>
        /// <para>
        /// Device Name for Header Title
        /// </para>
        /// </summary>
        public string DeviceName
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Company Name
        /// </para>
        /// </summary>
        public string CompanyName
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Product Code
        /// </para>
        /// </summary>
        public string ProductCode
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Serial Number
        /// </para>
        /// </summary>
        public string SerialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Version Number of the Device
        /// </para>
        /// </summary>
        public string VersionNumber
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Mode the data is stored in, after packing
        /// </para>
        /// </summary>
        public Char DataFormat
        {
            // A single character code is stored here, and callers interpret it.
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Accuracy of the LogMole iPRO device
        /// </para>
        /// </summary>
        public string Accuracy
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Calibration certificate number of the device
        /// </para>
        /// </summary>
        public string CalibrationCertificateNumber
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Date upto which calibration certificate is valid
        /// </para>
        /// </summary>
        public string CalibrationCertificateValidityUpto
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Calibrated by
        /// </para>
        /// </summary>
        public string CalibratedBy
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Type of sensor (Applicable for f0 logmate)
        /// </para>
        /// </summary>
        public ReportConstants.enumSensorType SensorType
        {
            // Defaults to TYPE_UNIVERSAL when it is never set.
            get
            {
                return enumSensorType;
            }
            set
            {
                enumSensorType = value;
            }
        }

        /// <summary>
        /// <para>
        /// Type of sensor description (This is applicable for f0 logmate only)
        /// </para>
        /// </summary>
        internal string GetSensorType
        {
            // Returns the enum's description text for display.
            get 
            {
                return ReportConstants.GetEnumDescription((Enum)SensorType);
            }
        }
        #endregion

        #region Private Members
        ReportConstants.enumSensorType enumSensorType = ReportConstants.enumSensorType.TYPE_UNIVERSAL;
        #endregion
    }
}
