/*
 * Holds one stage's time window, sampling interval, note and data tables for reporting. Setting
 * BatchDataTable or BatchAlarmDataTable first adjusts StartTime and EndTime to the table's
 * timestamps, unless Note is "Default". It then replaces the table with a copy that keeps every
 * Interval-th row falling inside [StartTime, EndTime]. So StartTime, EndTime, Interval and Note
 * must be set before either table, and the two setters share and may change the same window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace LMView.Class
{
    class Stage
    {
        DataTable batchDataTable;
        DataTable channelDataTable;
        DataTable batchAlarmDataTable;
        DataTable alarmDataTable;
        DataTable ackAlarmDataTable;

        List<ReportTypes> lstReportTypes;

        internal DateTime StartTime { get; set; }
        internal DateTime EndTime { get; set; }
        internal int Interval { get; set; }
        internal string Note { get; set; }

        internal List<ReportTypes> ReportTypes
        {
            get { return lstReportTypes; }
            set { 
                lstReportTypes = value;
                
            }
        }
 
        internal DataTable BatchDataTable
        {
            get { return batchDataTable; }
            set {
                batchDataTable = value;
                // Requires a non-empty table whose first and last rows bound its time range, since
                // Rows[0] and the last row are read directly. StartTime is reset to the first
                // timestamp unless it lies in [first, last), and EndTime is reset to the last when
                // it is not after StartTime. For example, data from 08:00 to 12:00 with a window
                // of 07:00 to 06:00 becomes 08:00 to 12:00. With Note "Default" the window is used
                // as given.
                if (Note!="Default")
                {
                    DateTime minTimestamp = DateTime.ParseExact(value.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                    DateTime maxTimestamp = DateTime.ParseExact(value.Rows[value.Rows.Count - 1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                    if (StartTime < minTimestamp || StartTime >= maxTimestamp)
                        StartTime = minTimestamp;

                    if (EndTime <= StartTime)
                        EndTime = maxTimestamp;
                }

                // The stored table is replaced by the filtered, down-sampled copy, so the getter
                // never returns the table that was assigned.
                batchDataTable = GetBatchDataTable(batchDataTable); 
            }
        }

        internal DataTable ChannelDataTable
        {
            get { return channelDataTable; }
            set { channelDataTable = value; }
        }

        internal DataTable AlarmDataTable
        {
            get { return alarmDataTable; }
            set { alarmDataTable = value; }
        }

        internal DataTable BatchAlarmDataTable
        {
            get { return batchAlarmDataTable; }
            set {
                batchAlarmDataTable = value;

                if (Note != "Default")
                {
                    DateTime minTimestamp = DateTime.ParseExact(value.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                    DateTime maxTimestamp = DateTime.ParseExact(value.Rows[value.Rows.Count - 1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                    // Same clamping as BatchDataTable. The window it starts from may already have
                    // been changed by an earlier BatchDataTable assignment.
                    if (StartTime < minTimestamp || StartTime >= maxTimestamp)
                        StartTime = minTimestamp;

                    if (EndTime <= StartTime)
                        EndTime = maxTimestamp;
                }

                batchAlarmDataTable = GetBatchDataTable(batchAlarmDataTable);
            }
        }

        internal DataTable AcknowledgeAlarmDataTable
        {
            get { return ackAlarmDataTable; }
            set { ackAlarmDataTable = value; }
        }

        #region | Data Member |

        /// <summary>
        /// Builds an empty table with the same column names, types and captions, then imports rows
        /// 0, Interval, 2×Interval and so on, keeping those whose timestamp lies within the window,
        /// ends included. Sampling happens before filtering, so with Interval 3 only rows 0, 3, 6,
        /// ... are candidates. Interval must be at least 1, since the index advances by it.
        /// </summary>
        DataTable GetBatchDataTable(DataTable objDataTable)
        {
            DataTable newDataTable = new DataTable();

            foreach (DataColumn dataColumn in objDataTable.Columns)
            {
                DataColumn column = new DataColumn(dataColumn.ColumnName, dataColumn.DataType);
                column.Caption = dataColumn.Caption;
                newDataTable.Columns.Add(column);
            }
 
            for (int rowIndex = 0; rowIndex < objDataTable.Rows.Count; rowIndex += Interval)
            {
                DateTime tstamp = DateTime.ParseExact(objDataTable.Rows[rowIndex][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                if (tstamp >= StartTime && tstamp <= EndTime)
                {
                    newDataTable.ImportRow(objDataTable.Rows[rowIndex]);
                }
            }

            return newDataTable;
        }

        #endregion
    }
}
