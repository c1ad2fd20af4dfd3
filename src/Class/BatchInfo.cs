using System.Collections.Generic;

namespace LMView.Class
{
    /// <summary>
    /// This class contains batch information that is required to create batch reports.
    /// </summary>
    public class BatchInfo
    {
        #region Public Methods
        /// <summary>
        /// Constructor
        /// </summary>
        public BatchInfo()
        {
            batchName = "";
            operatorName = "";
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// <para>
        /// Time Interval on which data is recorded on a device in Seconds
        /// </para>
        /// </summary>
        public int StoreInterval
        {
            // Stored in seconds between recorded samples; the setter accepts any value, including
            // zero or negative.
            get {
                return storeInterval;
            }
            set
            {
                storeInterval = value;
        }
        }

        /// <summary>
        /// <para>
        /// Date and time at which data started getting recorded on a device
        /// </para>
        /// </summary>
        public long BatchStartTime
        {
            // A long, unlike the DateTime properties in the other info classes; callers decide
            // what the number means.
            get
            {
                return batchStartTime;
            }
            set
            {
                batchStartTime = value;
            }
        }

        /// <summary>
        /// <para>
        /// Date and time at which data recording stopped
        /// </para>
        /// </summary>
        public long BatchStopTime
        {
            get
            {
                return batchStopTime;
            }
            set
            {
                batchStopTime = value;
            }
        }

        /// <summary>
        /// <para>
        /// Name of the batch
        /// </para>
        /// </summary>
        public string BatchName
        {
            get
            {
                return batchName;
            }
            set
            {
                batchName = value;
            }
        }

        /// <summary>
        /// <para>
        /// Operator Running the Batch
        /// </para>
        /// </summary>
        public string OperatorName
        {
            get
            {
                return operatorName;
            }
            set
            {
                operatorName = value;
            }
        }

        /// <summary>
        /// <para>
        /// User specified field in the format of key/value pair
        /// </para>
        /// </summary>
        public KeyValuePair<string, string> Field1
        {
            // A default KeyValuePair has null key and value when it is never assigned.
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// User specified field in the format of key/value pair
        /// </para>
        /// </summary>
        public KeyValuePair<string, string> Field2
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// User specified field in the format of key/value pair
        /// </para>
        /// </summary>
        public KeyValuePair<string, string> Field3
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// User specified field in the format of key/value pair
        /// </para>
        /// </summary>
        public KeyValuePair<string, string> Field4
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// User specified field in the format of key/value pair
        /// </para>
        /// </summary>
        public KeyValuePair<string, string> Field5
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// User specified field in the format of key/value pair
        /// </para>
        /// </summary>
        public KeyValuePair<string, string> Field6
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// List of all the batch fields stored with this batch info
        /// </para>
        /// </summary>
        public List<KeyValuePair<string, string>> BatchFields
        {
            // Starts as an empty list, but the setter can replace it with null.
            get {
            return batchFields;
            }
            set {
                batchFields = value;
            }
        }
        #endregion

        #region Private Members
        private int storeInterval;
        private long batchStartTime;
        private long batchStopTime;
        private string batchName;
        private string operatorName;
        private List<KeyValuePair<string, string>> batchFields = new List<KeyValuePair<string, string>>();
        #endregion
    }
}
