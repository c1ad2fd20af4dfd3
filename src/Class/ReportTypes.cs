/*
 * Base for each kind of report (data, graph, alarm, statistics, lethality, MKT, event, audit
 * trail, summary). Each report renders either into an iTextSharp document or to a string. The
 * class holds the inputs a report needs. Several DataTable setters do not store the table they are
 * given but build a new copy with only the columns flagged in SelectedChannels, so
 * SelectedChannels has to be set before those tables are assigned. A static factory uses the
 * report type to pick the concrete class, which then resolves the output format itself.
 */
namespace LMView.Class
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Collections;

    public abstract class ReportTypes
    {
        #region Private Members

        /// <summary>
        /// Backing fields for the setters that filter by channel; each holds the filtered copy, or
        /// null when the assigned table was null or had no rows.
        /// </summary>
        private DataTable batchDataTable;
        private DataTable channelDataTable;
        private DataTable alarmDataTable;
        private DataTable filteredBatchDataTable;
        private DataTable mktDataTable;
        private DataTable batchAlarmDataTable;
        /// <summary>
        /// Stored unfiltered: its setter keeps the assigned table as it is.
        /// </summary>
        private DataTable acknowldgeAlarmDataTable;

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Two rendering paths: the overload that takes a Document adds content to a PDF being
        /// built, and the other returns the report as a string.
        /// </summary>
        internal abstract void Generate( iTextSharp.text.Document document );

        internal abstract String Generate();
        #endregion

        #region Properties

        internal BatchInfo BatchInfo
        {
            get; set;
        }

        internal List<DeviceInfo> DeviceInfo
        {
            get; set;
        }

        internal List<LMDevice> lstEnabledDevices
        {
            get; set;
        }

        public Constants.enumDataUnit strTempUnitType
        {
            get; set;
        }

        public Constants.enumDataUnit strRHUnitType
        {
            get; set;
        }

        public List<AlarmConfiguration> TempAlarmInfo
        {
            get; set;
        }

        public List<AlarmConfiguration> RHAlarmInfo
        {
            get; set;
        }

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

        /// <summary>
        /// Assigning runs GetBatchDataTableOfSelectedChannels, so the getter returns a new table,
        /// not the one assigned. For a non-empty table, SelectedChannels must already be set or the
        /// setter throws a NullReferenceException.
        /// </summary>
        internal DataTable BatchDataTable
        {
            get
            {
                return batchDataTable;
            }
            set
            {
                batchDataTable = GetBatchDataTableOfSelectedChannels( value );
            }
        }

        /// <summary>
        /// Filtered with the layout that has no leading column: channel i maps directly to column
        /// i.
        /// </summary>
        internal DataTable ChannelDataTable
        {
            get
            {
                return channelDataTable;
            }
            set
            {
                channelDataTable = GetChannelDataTableOfSelectedChannels( value );
            }
        }

        internal DataTable AlarmDataTable
        {
            get
            {
                return alarmDataTable;
            }
            set
            {
                alarmDataTable = GetAlarmDataTableOfSelectedChannels( value );
            }
        }

        /// <summary>
        /// Filtered with the batch layout (column 0 kept, channel i at column i + 1), not the alarm
        /// layout, so the incoming table needs a leading column before its channel columns.
        /// </summary>
        internal DataTable BatchAlarmDataTable
        {
            get
            {
                return batchAlarmDataTable;
            }
            set
            {
                batchAlarmDataTable = GetBatchDataTableOfSelectedChannels( value );
            }
        }

        internal DataTable AcknowledgeAlarmDataTable
        {
            get
            {
                return acknowldgeAlarmDataTable;
            }
            set
            {
                acknowldgeAlarmDataTable = value;
            }
        }

        internal DataTable FilteredBatchDataTable
        {
            get
            {
                return filteredBatchDataTable;
            }
            set
            {
                filteredBatchDataTable = GetBatchDataTableOfSelectedChannels( value );
            }
        }

        /// <summary>
        /// With the FORMAT_2 template the table is stored as given; with any other template it is
        /// filtered by channel, one column per channel. The template is checked when the table is
        /// assigned, so changing REPORT_TEMPLATES afterwards does not filter it again.
        /// </summary>
        internal DataTable MKTDataTable
        {
            get
            {
                return mktDataTable;
            }
            set
            {
                if ( ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2 )
                    mktDataTable = value;
                else
                    mktDataTable = GetMKTDataTableOfSelectedChannels( value );
            }
        }

        internal DataTable CustomDataTable
        {
            get; set;
        }

        internal DataTable EventDataTable
        {
            get; set;
        }

        internal DataTable AudittrailDataTable
        {
            get; set;
        }

        internal DataTable MarkerDataTable
        {
            get; set;
        }
        internal DataTable AnnotationDataTable
        {
            get; set;
        }

        internal DataTable QualityBatchDataTable
        {
            get; set;
        }

        internal ReportFormat ReportFormat
        {
            get; set;
        }

        internal ReportInputs ReportInputs
        {
            get; set;
        }

        internal Stage Stage
        {
            get; set;
        }

        /// <summary>
        /// One bit per channel; true keeps that channel's column in the filtered tables. Length
        /// sets how many channel columns the filters walk, so each incoming table needs at least
        /// that many.
        /// </summary>
        public BitArray SelectedChannels
        {
            get;
            set;
        }

        internal string ReportImagePath
        {
            get;
            set;
        }

        internal string ReportImageWebPath
        {
            get;
            set;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// In this method will copy of reqired selected channel column data in data table
        /// and return;
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private DataTable GetBatchDataTableOfSelectedChannels( DataTable dataTable )
        {
            // Null or empty input gives null, not an empty table, so code that reads
            // BatchDataTable and the other filtered tables must handle null.
            if ( dataTable == null || dataTable.Rows.Count == 0 )
                return null;

            DataTable copyOfDataTable = new DataTable();
            // Column 0 is always copied; in this layout it comes before the channel columns.
            DataColumn column = new DataColumn( dataTable.Columns[0].ColumnName, dataTable.Columns[0].DataType );
            column.Caption = dataTable.Columns[0].Caption;
            copyOfDataTable.Columns.Add( column );

            for ( int columnCount = 0; columnCount < SelectedChannels.Length; columnCount++ )
            {
                if ( !SelectedChannels[columnCount] )
                    continue;

                // The leading column shifts channel i to column i + 1. Example: SelectedChannels =
                // [true, false, true] copies columns 0, 1 and 3. If a set bit points past the
                // table's last column, IndexOutOfRangeException is thrown.
                column = new DataColumn( dataTable.Columns[columnCount + 1].ColumnName, dataTable.Columns[columnCount + 1].DataType );
                column.Caption = dataTable.Columns[columnCount + 1].Caption;
                copyOfDataTable.Columns.Add( column );
            }

            foreach ( DataRow dRow in dataTable.Rows )
            {
                DataRow row = copyOfDataTable.NewRow();
                foreach ( DataColumn dColumn in copyOfDataTable.Columns )
                {
                    // Rows are rebuilt value by value, matched by column name; only each column's
                    // name, type and caption are carried over from the source.
                    row[dColumn.ColumnName] = dRow[dColumn.ColumnName];
                }
                copyOfDataTable.Rows.Add( row );
            }
            return copyOfDataTable;
        }
        /// <summary>
        /// In this method will copy of reqired selected channel column data in data table
        /// and return;
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private DataTable GetChannelDataTableOfSelectedChannels( DataTable dataTable )
        {
            if ( dataTable == null || dataTable.Rows.Count == 0 )
                return null;

            DataTable copyOfDataTable = new DataTable();

            // Here channel i maps straight to column i: [true, false, true] keeps columns 0 and 2.
            // If no bit is set, the result keeps the row count but has no columns.
            for ( int columnCount = 0; columnCount < SelectedChannels.Length; columnCount++ )
            {
                if ( !SelectedChannels[columnCount] )
                    continue;

                DataColumn column = new DataColumn( dataTable.Columns[columnCount].ColumnName, dataTable.Columns[columnCount].DataType );
                column.Caption = dataTable.Columns[columnCount].Caption;
                copyOfDataTable.Columns.Add( column );
            }

            foreach ( DataRow dRow in dataTable.Rows )
            {
                DataRow row = copyOfDataTable.NewRow();
                foreach ( DataColumn dColumn in copyOfDataTable.Columns )
                {
                    row[dColumn.ColumnName] = dRow[dColumn.ColumnName];
                }
                copyOfDataTable.Rows.Add( row );
            }

            return copyOfDataTable;
        }

        /// <summary>
        /// In this method will copy of reqired selected channel column data in data table
        /// and return;
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private DataTable GetAlarmDataTableOfSelectedChannels( DataTable dataTable )
        {
            // Same layout as the channel filter, one column per channel with no leading column,
            // and the same copying steps.
            if ( dataTable == null || dataTable.Rows.Count == 0 )
                return null;

            DataTable copyOfDataTable = new DataTable();

            for ( int columnCount = 0; columnCount < SelectedChannels.Length; columnCount++ )
            {
                if ( !SelectedChannels[columnCount] )
                    continue;

                DataColumn column = new DataColumn( dataTable.Columns[columnCount].ColumnName, dataTable.Columns[columnCount].DataType );
                column.Caption = dataTable.Columns[columnCount].Caption;
                copyOfDataTable.Columns.Add( column );
            }

            foreach ( DataRow dRow in dataTable.Rows )
            {
                DataRow row = copyOfDataTable.NewRow();
                foreach ( DataColumn dColumn in copyOfDataTable.Columns )
                {
                    row[dColumn.ColumnName] = dRow[dColumn.ColumnName];
                }
                copyOfDataTable.Rows.Add( row );
            }

            return copyOfDataTable;
        }

        /// <summary>
        /// In this method will copy of reqired selected channel column data in data table
        /// and return;
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private DataTable GetMKTDataTableOfSelectedChannels( DataTable dataTable )
        {
            // Same column-for-channel copy as the alarm filter; the MKTDataTable setter only
            // reaches it when the template is not FORMAT_2.
            if ( dataTable == null || dataTable.Rows.Count == 0 )
                return null;

            DataTable copyOfDataTable = new DataTable();

            for ( int columnCount = 0; columnCount < SelectedChannels.Length; columnCount++ )
            {
                if ( !SelectedChannels[columnCount] )
                    continue;

                DataColumn column = new DataColumn( dataTable.Columns[columnCount].ColumnName, dataTable.Columns[columnCount].DataType );
                column.Caption = dataTable.Columns[columnCount].Caption;
                copyOfDataTable.Columns.Add( column );
            }

            foreach ( DataRow dRow in dataTable.Rows )
            {
                DataRow row = copyOfDataTable.NewRow();
                foreach ( DataColumn dColumn in copyOfDataTable.Columns )
                {
                    row[dColumn.ColumnName] = dRow[dColumn.ColumnName];
                }
                copyOfDataTable.Rows.Add( row );
            }

            return copyOfDataTable;
        }

        #endregion

        #region Non Abstract Methods

        /// <summary>
        /// Calls GetInstance on the concrete report class that matches the type and passes the
        /// format along, so that class returns its implementation for that format. Any report type
        /// not listed here returns null.
        /// </summary>
        internal static ReportTypes GetInstance( ReportConstants.ReportType reportType,
                                         ReportConstants.ReportFormat reportFormat )
        {
            if ( reportType == ReportConstants.ReportType.DATA_REPORT )
                return DataReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.DATA_GRAPH )
                return DataGraph.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.ALARM_REPORT )
                return AlarmReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.ALARM_DATA_REPORT )
                return AlarmDataReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.ALARM_DATA_GRAPH )
                return AlarmDataGraph.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.AVERAGE_REPORT )
                return StatisticalCalculationsReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT )
                return IntervalCalculationsReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.STABILITY_UNIFORMITY_REPORT )
                return StabilityUniformityReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.F0_FH_REPORT )
                return LethalityHoldTimeReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.HOLD_TIME_REPORT )
                return HoldTimeReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.MKT_REPORT )
                return MKTReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.CUSTOM_REPORT )
                return CustomReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.EVENT_REPORT )
                return EventReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.AUDITTRAIL_REPORT )
                return AudittrailReport.GetInstance( reportFormat );
            else if ( reportType == ReportConstants.ReportType.SUMMARY_REPORT )
                return SummaryReport.GetInstance( reportFormat );
            else
                return null;
        }

        #region Properties

        /// <summary>
        /// Virtual, so a concrete report can override them; here they simply store whatever is
        /// assigned.
        /// </summary>
        public virtual String ReportName
        {
            get; set;
        }

        public virtual bool IsGraphWithMarker
        {
            get; set;
        }

        public virtual ReportConstants.ReportType ReportType
        {
            get; set;
        }

        #endregion

        #endregion
    }
}
