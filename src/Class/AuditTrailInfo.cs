using System;

namespace LMView.Class
{
    /// <summary>
    /// This class contains audit trail information that is required to create batch reports
    /// </summary>
    public class AuditTrailInfo
    {
        #region Public Methods
        /// <summary>
        /// Assigns default values to all audit trail parameters
        /// </summary>
        public AuditTrailInfo()
        {
            user = "";
            activity = "";
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// <para>
        /// The start time of an activity
        /// </para>
        /// </summary>
        public DateTime ReportStartTime
        {
            // A DateTime property that is never set stays DateTime.MinValue.
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
        }
        }

        /// <summary>
        /// <para>
        /// The stop time of an activity
        /// </para>
        /// </summary>
        public DateTime ReportStopTime
        {
            get
            {
                return stopTime;
            }
            set
            {
                stopTime = value;
            }
        }

        /// <summary>
        /// <para>
        /// User that performed the activity
        /// </para>
        /// </summary>
        public string User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }

        /// <summary>
        /// <para>
        /// String stating the type of activity performed
        /// </para>
        /// </summary>
        public string Activity
        {
            get
            {
                return activity;
            }
            set
            {
                activity = value;
            }
        }
        #endregion

        #region Private Members
        private DateTime startTime;
        private DateTime stopTime;
        private string user;
        private string activity;
        #endregion
    }
}
