/*
 * Builds an HTML report as UTF-8 bytes. The caller fills the stage list, format and input objects
 * exposed by the getters, plus the inherited data tables, then calls GenerateReport.
 * GenerateReport checks that the core inputs are present and turns each StageInfo into a Stage
 * that shares the report-wide tables. It then appends the title markup, each stage's report-type
 * sections in order, and the observation conclusion into one string. Report-type objects come from
 * ReportTypes, which asks the shared factory for the HTML variant; each one receives the stage
 * tables and image paths just before it generates.
 */
using LMView.Class;
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;


namespace LMView.Class
{
    public class HTMLReport : ReportGenerator
    {
        #region Class Variables

        #region Private

        private Header_Footer objHeaderFotter;
        private ObservationConclusion objObservationConclustion;
        private String sImagePath = "";

        /// <summary>
        /// Filled by the caller through GetStageInfo; each entry becomes one Stage when
        /// GenerateReport runs.
        /// </summary>
        private List<StageInfo> lstStageInfo;
        private ReportFormat objReportFormat;
        private ReportInputs objReportInputs;
        /// <summary>
        /// Rebuilt by every SetStages call; GenerateReport works on the returned list through its
        /// own local variable.
        /// </summary>
        private List<Stage> lstStage;

        /// <summary>
        /// Holds the reason for the last failed ValidateInputs check; GenerateReport returns null
        /// without reading it.
        /// </summary>
        string strMessage = "";

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Starts with empty batch and device info objects, so those two checks pass unless the
        /// caller sets them to null; the data tables are not created here and must be assigned
        /// before GenerateReport.
        /// </summary>
        public HTMLReport() 
        {
            this.BatchInfo = new BatchInfo();
            this.DeviceInfo = new List<DeviceInfo>();
            lstStageInfo = new List<StageInfo>();
            objReportFormat = new ReportFormat();
            objReportInputs = new ReportInputs();
            objHeaderFotter = Header_Footer.GetInstance();
            objObservationConclustion = ObservationConclusion.GetInstance(ReportConstants.ReportFormat.HTML);
        }

        #endregion

        public override List<StageInfo> GetStageInfo()
        {
            return lstStageInfo;
        }

        public override ReportFormat GetReportFormat()
        {
            return objReportFormat;
        }

        public override ReportInputs ReportInputs()
        {
            return objReportInputs;
        }

        public override Header_Footer GetHeader_Footer()
        {
            return null;
        }

        public override ObservationConclusion GetObservationConclustion()
        {
            return objObservationConclustion;
        }

        public override string ReportImagePath
        {
            get
            {
                return sImagePath;
            }
            // Stores the folder with an Images subfolder appended and creates that subfolder when
            // it is missing, so the getter returns the derived path: setting Out gives
            // Out\Images\, and report types receive that value.
            set
            {
                sImagePath = value;
                // create directory "Images" if not found...
                if (!Directory.Exists(sImagePath + "\\" + "Images"))
                    Directory.CreateDirectory(sImagePath + "\\" + "Images");
                sImagePath = sImagePath + "\\" + "Images" + "\\";
            }
        }

        public override string ReportImageWebPath { get; set; }

        public override ReportTypes ReportTypes(ReportConstants.ReportType reportType)
        {
            // Asks the shared factory for the HTML variant of the requested report type.
            return global::LMView.Class.ReportTypes.GetInstance(reportType, ReportConstants.ReportFormat.HTML);
        }

        /// <summary>
        /// Checks the required inputs in a fixed order and stops at the first null, recording its
        /// message; the batch-alarm, acknowledge and other tables are not checked here.
        /// </summary>
        private bool ValidateInputs()
        {
            if (this.BatchInfo == null)
            {
                strMessage = "BatchInfo class object not initialized.";
                return false;
            }
            else if (this.DeviceInfo == null)
            {
                strMessage = "DeviceInfo class object not initialized.";
                return false;
            }
            else if (this.BatchDataTable == null)
            {
                strMessage = "Batch DataTable object not initialized.";
                return false;
            }
            else if (this.AlarmDataTable == null)
            {
                strMessage = "Alarm DataTable object not initialized.";
                return false;
            }
            else if (this.ChannelDataTable == null)
            {
                strMessage = "Channel DataTable class object not initialized.";
                return false;
            }
            return true;
        }

        public override byte[] GenerateReport()
        {
            // Returns null, not an empty array, when a required input is missing.
            if (!ValidateInputs())
                return null;

            ReportLogger.Write("HTMLReport @ GenerateReport() ------------------------");
            // Stages are built here, after the caller has set the data tables, because each Stage
            // takes the table references current at this moment.
            List<Stage> lstStage = SetStages();
            string sFileContent = "";

            TitleReport objTitle = TitleReport.GetInstance(ReportConstants.ReportFormat.HTML);
            objTitle.BatchInfo = this.BatchInfo;
            objTitle.DeviceInfo = this.DeviceInfo;
            objTitle.ReportFormat = objReportFormat;
            objTitle.ReportInputs = objReportInputs;
            sFileContent += objTitle.Generate();

            // Sections are appended in stage order, and within a stage in the order of its
            // report-type list.
            foreach (Stage objStage in lstStage)
            {
                foreach (ReportTypes objReportTypes in objStage.ReportTypes)
                {
                    objReportTypes.BatchInfo = this.BatchInfo;
                    objReportTypes.DeviceInfo = this.DeviceInfo;
                    objReportTypes.BatchDataTable = objStage.BatchDataTable;
                    objReportTypes.AlarmDataTable = objStage.AlarmDataTable;
                    objReportTypes.BatchAlarmDataTable = objStage.BatchAlarmDataTable;
                    objReportTypes.ChannelDataTable = objStage.ChannelDataTable;
                    objReportTypes.AcknowledgeAlarmDataTable = objStage.AcknowledgeAlarmDataTable;
                    objReportTypes.FilteredBatchDataTable = this.FilteredBatchDataTable;
                    objReportTypes.MKTDataTable = this.MKTDataTable;
                    objReportTypes.CustomDataTable = this.CustomDataTable;
                    objReportTypes.MarkerDataTable = this.MarkerDataTable;
                    objReportTypes.EventDataTable = this.EventDataTable;
                    objReportTypes.AudittrailDataTable = this.AudittrailDataTable;
                    objReportTypes.AnnotationDataTable = this.AnnotationDataTable;
                    objReportTypes.QualityBatchDataTable = this.QualityBatchDataTable;
                    objReportTypes.ReportFormat = objReportFormat;
                    objReportTypes.ReportInputs = objReportInputs;
                    objReportTypes.Stage = objStage;
                    objReportTypes.ReportImagePath = ReportImagePath;
                    objReportTypes.ReportImageWebPath = ReportImageWebPath;

                    // A failing section is logged and skipped, so the remaining sections and the
                    // conclusion are still written.
                    try
                    {
                        ReportLogger.Write("HTMLReport @ Generate() ------------------------" + objReportTypes.ReportName);
                        sFileContent += objReportTypes.Generate();
                    }
                    catch (Exception exp)
                    {
                        ReportLogger.Write("HTMLReport @ GenerateReport() Exception : " + exp.ToString());
                    }
                }
            }

            
            // The observation conclusion closes the document, after every stage.
            sFileContent += objObservationConclustion.Generate();
            ReportLogger.Write("HTMLReport @ Generate() ------------------------ sFileContent.Length = " + sFileContent.Length.ToString());
            // The whole markup is encoded as UTF-8 in one step, so the byte count can exceed the
            // logged character count when the text holds non-ASCII characters.
            byte[] bytes = Encoding.UTF8.GetBytes(sFileContent);

            if (bytes == null)
                ReportLogger.Write("HTMLReport @ GenerateReport() ------------------------ Return Null");
            else
                ReportLogger.Write("HTMLReport @ GenerateReport() ------------------------ Return " + bytes.Length.ToString() + " bytes");
            return bytes;
        }

        /// <summary>
        /// Creates one Stage per StageInfo, copying the times, interval, note and report types, and
        /// pointing every stage at the same report-wide tables; an empty StageInfo list yields no
        /// stages, so the report holds only the title and conclusion.
        /// </summary>
        private List<Stage> SetStages()
        {
            lstStage = new List<Stage>();

            foreach (StageInfo objStageInfo in lstStageInfo)
            {
                Stage objStage = new Stage();
                objStage.StartTime = objStageInfo.StartTime;
                objStage.EndTime = objStageInfo.EndTime;
                objStage.Interval = objStageInfo.Interval;
                objStage.Note = objStageInfo.Note;
                objStage.BatchDataTable = this.BatchDataTable;
                objStage.AlarmDataTable = this.AlarmDataTable;
                objStage.BatchAlarmDataTable = this.BatchAlarmDataTable;
                objStage.ChannelDataTable = this.ChannelDataTable;
                objStage.AcknowledgeAlarmDataTable = this.AcknowledgeAlarmDataTable;
                objStage.ReportTypes = objStageInfo.ReportTypes;
                lstStage.Add(objStage);
            }
            return lstStage;
        }
    }
}
