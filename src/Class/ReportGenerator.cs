/*
 * Holds every table, list and setting one report run needs (batch, channel, alarm, MKT, event and
 * audit trail data, batch and device info, units, filter range) as settable properties, and picks
 * a concrete generator by output format. Callers get an instance from GetInstance, fill the
 * properties, then call GenerateReport for the finished bytes. Subclasses supply the report type
 * object, header and footer, format, inputs, stages and image paths through the abstract members.
 */
namespace LMView.Class
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public abstract class ReportGenerator
    {
        #region Properties

        /// <summary>
        /// Plain auto-properties: the generator keeps whatever table the caller assigns, null
        /// included, with no copying or channel filtering. ReportTypes, by contrast, filters
        /// several of these tables as they are assigned to it.
        /// </summary>
        public DataTable BatchDataTable
        {
            get; set;
        }

        public DataTable ChannelDataTable
        {
            get; set;
        }

        public DataTable AlarmDataTable
        {
            get; set;
        }

        public DataTable BatchAlarmDataTable
        {
            get; set;
        }

        public DataTable AcknowledgeAlarmDataTable
        {
            get; set;
        }

        public DataTable FilteredBatchDataTable
        {
            get; set;
        }

        public DataTable MKTDataTable
        {
            get; set;
        }

        public DataTable CustomDataTable
        {
            get; set;
        }

        public DataTable MarkerDataTable
        {
            get; set;
        }

        public DataTable EventDataTable
        {
            get; set;
        }

        public DataTable AudittrailDataTable
        {
            get; set;
        }
        public DataTable AnnotationDataTable
        {
            get; set;
        }
        public DataTable QualityBatchDataTable
        {
            get; set;
        }

        public BatchInfo BatchInfo
        {
            get; set;
        }

        public List<DeviceInfo> DeviceInfo
        {
            get; set;
        }

        public List<LMDevice> lstEnabledDevice
        {
            get; set;
        }

        public List<AlarmConfiguration> TempAlarmConfig
        {
            get; set;
        }

        public List<AlarmConfiguration> RHAlarmConfig
        {
            get; set;
        }

        public List<BatchData> lstBatchData1
        {
            get; set;
        }

        public List<BatchData> lstTaggedData1
        {
            get;
            set;
        }

        public Constants.enumDataUnit strTempUnitType
        {
            get; set;
        }

        public Constants.enumDataUnit strRHUnitType
        {
            get; set;
        }

        /// <summary>
        /// Bounds of the time window for filtered data; if never assigned they hold
        /// DateTime.MinValue, the default for the struct.
        /// </summary>
        public DateTime dtFilterMinDateTime
        {
            get;
            set;
        }
        public DateTime dtFilterMaxDateTime
        {
            get;
            set;
        }

        public AuditTrailInfo AuditTrailInfo
        {
            get;
            set;
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// This method will return byte array of generated
        /// report
        /// </summary>
        /// <returns></returns>
        public abstract byte[] GenerateReport();

        /// <summary>
        /// Maps a report type to the report object for this generator's format; which object is
        /// returned is left to the subclass.
        /// </summary>
        public abstract ReportTypes ReportTypes(ReportConstants.ReportType reportType);

        public abstract Header_Footer GetHeader_Footer();

        public abstract ObservationConclusion GetObservationConclustion();

        public abstract ReportFormat GetReportFormat();

        public abstract ReportInputs ReportInputs();

        public abstract List<StageInfo> GetStageInfo();

        /// <summary>
        /// Abstract, so each subclass provides the storage for both image paths; the base class
        /// holds no value of its own.
        /// </summary>
        public abstract string ReportImagePath
        {
            get;
            set;
        }
        public abstract string ReportImageWebPath
        {
            get;
            set;
        }
        #endregion

        #region Non Abstract Methods

        /// <summary>
        /// Builds a new generator on every call: CSVReport, PDFReport or HTMLReport. Any other
        /// format value returns null, so check the result before calling GenerateReport.
        /// </summary>
        public static ReportGenerator GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.CSV)
                return new CSVReport();
            else if (reportFormat == ReportConstants.ReportFormat.PDF)
                return new PDFReport();
            else if (reportFormat == ReportConstants.ReportFormat.HTML)
                return new HTMLReport();
            else
                return null;
        }

        #endregion
    }
}
