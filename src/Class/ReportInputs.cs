/*
 * Carries the user's choices for one report: title and company text, numeric precision,
 * sterilization and lethality parameters, flags that turn report sections on or off, text
 * encoding, logo and time range. Most members are plain auto-properties. Precision and encoding
 * start with defaults, and two properties read and write static fields of ReportConstants, so they
 * are shared by every instance rather than stored per object.
 */
namespace LMView.Class
{
    using System;
    using System.Text;

    public class ReportInputs
    {
        #region Private Members

        /// <summary>
        /// Two decimal places by default, so both precision getters return two-place formats if
        /// SetPrecision is never assigned.
        /// </summary>
        private ReportConstants.Precision enumPrecision = ReportConstants.Precision.TWO_DECIMAL_PLACE;
        /// <summary>
        /// UTF-8 unless the caller assigns another Encoding through the Encoding property.
        /// </summary>
        private Encoding encoding = Encoding.UTF8;

        #endregion

        #region Properties

        public string ReportTitle
        {
            get; set;
        }

        public string CompanyName
        {
            get; set;
        }

        public string AdditionalInformation
        {
            get; set;
        }

        public long VersionNo
        {
            get; set;
        }

        /// <summary>
        /// Ordinary read/write property over enumPrecision; GetPrecision and GetPrecisions read
        /// whatever value it holds when they are called.
        /// </summary>
        public ReportConstants.Precision SetPrecision
        {
            get
            {
                return enumPrecision;
            }
            set
            {
                enumPrecision = value;
            }
        }

        /// <summary>
        /// Returns a composite format string for String.Format. For ONE_DECIMAL_PLACE it gives
        /// "{0:0.0}", so String.Format with 23.456 yields "23.5". Enum values not listed fall back
        /// to two places.
        /// </summary>
        internal string GetPrecision
        {
            get
            {
                switch ( enumPrecision )
                {
                    case ReportConstants.Precision.ZERO_DECIMAL_PLACE:
                        return "{0:0}";
                    case ReportConstants.Precision.ONE_DECIMAL_PLACE:
                        return "{0:0.0}";
                    case ReportConstants.Precision.TWO_DECIMAL_PLACE:
                        return "{0:0.00}";
                    case ReportConstants.Precision.THREE_DECIMAL_PLACE:
                        return "{0:0.000}";
                    default:
                        return "{0:0.00}";
                }
            }
        }

        /// <summary>
        /// Same choice as GetPrecision but as a standard numeric format for ToString:
        /// THREE_DECIMAL_PLACE gives "F3", so 23.4567.ToString("F3") yields "23.457". Unlisted
        /// values fall back to "F2". Keep both switches in step when adding a precision.
        /// </summary>
        internal string GetPrecisions
        {
            get
            {
                switch ( enumPrecision )
                {
                    case ReportConstants.Precision.ZERO_DECIMAL_PLACE:
                        return "F0";
                    case ReportConstants.Precision.ONE_DECIMAL_PLACE:
                        return "F1";
                    case ReportConstants.Precision.TWO_DECIMAL_PLACE:
                        return "F2";
                    case ReportConstants.Precision.THREE_DECIMAL_PLACE:
                        return "F3";
                    default:
                        return "F2";
                }
            }
        }

        public string ControlChannel
        {
            get;
            set;
        }
        public double BaseTemperature
        {
            get;
            set;
        }
        public double ZValue
        {
            get;
            set;
        }
        public double CalculationTemperature
        {
            get;
            set;
        }
        public double BaseTemperatureForFd
        {
            get;
            set;
        }
        public double ZValueForFd
        {
            get;
            set;
        }
        public double CalculationTemperatureForFd
        {
            get;
            set;
        }
        public double SterilizationTemperatureMin
        {
            get;
            set;
        }
        public double SterilizationTemperatureMax
        {
            get;
            set;
        }
        /// <summary>
        /// Held as text, not as a number or TimeSpan.
        /// </summary>
        public string SterilizationHoldTime
        {
            get;
            set;
        }
        public double F0_FhValueMin
        {
            get;
            set;
        }
        public bool IsF0FhReport
        {
            get;
            set;
        }
        public bool IsF0Report
        {
            get;
            set;
        }
        public bool IsFdReport
        {
            get;
            set;
        }
        public bool IsF0FDCalcIndividual
        {
            get;
            set;
        }
        public bool IsFilteredF0Calculation
        {
            get;
            set;
        }

        public bool IsHoleBatchF0Calculation
        {
            get;
            set;
        }

        public double ActivityEnergy
        {
            get;
            set;
        }
        /// <summary>
        /// Null is accepted and stored as is; the setter does no check.
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                return encoding;
            }
            set
            {
                encoding = value;
            }
        }

        public bool IsFixedPageFooterWithReportInfo
        {
            get; set;
        }

        public string UserName
        {
            get; set;
        }

        public bool IsBatchInfoInReport
        {
            get;
            set;
        }

        public bool IsDeviceInfoInReport
        {
            get;
            set;
        }
        public bool IsFixedHeader
        {
            get;
            set;
        }
        public bool IsCombineReport
        {
            get;
            set;
        }
        public bool IsIndexSkip
        {
            get;
            set;
        }
        public bool IsTittlePageSkip
        {
            get;
            set;
        }

        public bool IsAuditTrailDLLReport
        {
            get;
            set;
        }

        /// <summary>
        /// Forwards to the static ReportConstants.IsCumulativeCalculation, so the value is shared
        /// across the process and the last assignment from any ReportInputs is the one every report
        /// sees.
        /// </summary>
        public bool IsCumulativeCalculation
        {
            get
            {
                return ReportConstants.IsCumulativeCalculation;
            }
            set
            {
                ReportConstants.IsCumulativeCalculation = value;
            }
        }

        /// <summary>
        /// Also backed by a static field. ReportUtilityEventHelper reads
        /// ReportConstants.sReportGeneratedBy directly for its "Printed by" footer, so this setter
        /// decides that text.
        /// </summary>
        public string ReportGeneratedBy
        {
            get
            {
                return ReportConstants.sReportGeneratedBy;
            }
            set
            {
                ReportConstants.sReportGeneratedBy = value;
            }
        }

        public bool IsSecureVersion
        {
            get; set;
        }

        public DateTime ReportStartTime
        {
            get; set;
        }

        public DateTime ReportEndTime
        {
            get; set;
        }

        public bool TittlePageWithLogo
        {
            get;
            set;
        }

        public string ReportLogoPath
        {
            get;
            set;
        }

        public bool IsAutoGenerated
        {
            get;
            set;
        }

        #endregion
    }
}
