using System;
using System.Collections.Generic;

namespace LMView.Class
{
    /// <summary>
    /// This class contains stage information that is required to create batch reports.
    /// </summary>
    public class StageInfo
    {
        #region Public Properties
        /// <summary>
        /// <para>
        /// Start time of the stage
        /// </para>
        /// </summary>
        public DateTime StartTime
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// End Time of the Stage
        /// </para>
        /// </summary>
        public DateTime EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Sampling interval of the current stage
        /// </para>
        /// </summary>
        public int Interval
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// Engineering Notes
        /// </para>
        /// </summary>
        public string Note
        {
            get;
            set;
        }

        /// <summary>
        /// <para>
        /// List of reports that have to be generated for this stage info
        /// </para>
        /// </summary>
        public List<ReportTypes> ReportTypes
        {
            // Null until assigned; nothing here creates an empty list.
            get;
            set;
        }
        #endregion
    }
}
