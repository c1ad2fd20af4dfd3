/*
 * Shows an analysis dialog and finds the periods in which logged temperature lay outside the alarm
 * limits. showAnalysis builds a modal form three quarters the size of the given LMView and calls
 * showBatchData before showing it. AnalysisData_ scans the rows of the LittleMasterDataTable that
 * fall inside its filter range and classifies each temperature with checkStatus against the low
 * and high alarm limits from LittleMasterFileData. It groups runs of out-of-limit readings into
 * Analysis_Data periods. AnalysisData turns those periods into a DataTable with fixed columns plus
 * one column per quantity chosen in the table model's column list.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using System.Collections;


namespace LMView
{
    /// <summary>
    /// This class show analysis window.
    /// </summary>
    public class Analysis
    {
        /// <summary>
        /// The table model supplies rows, filter bounds and chosen columns; the file data supplies
        /// the unit and the alarm limits.
        /// </summary>
        private LittleMasterDataTable littleMasterTableModel;
        private LittleMasterFileData littleMasterFileData;
        private LMView lmDisp;
        private Form frmAnalysis;
        /// <summary>
        /// Used only as a suffix in the analysis table's name.
        /// </summary>
        private int tableCount = 0;
        private long dataCount = 0;

        /// <summary>
        /// arrAnalysis_Data holds the periods from the latest AnalysisData_ run; each run replaces
        /// it with a new empty array.
        /// </summary>
        public Analysis_Data structAnalysis_Data;

        public Analysis_Data[] arrAnalysis_Data;

        /// <summary>
        /// Same field numbering as the table model's columns, used both to read cells and to map
        /// chosen fields to analysis columns.
        /// </summary>
        private const int DATE_AND_TIME_FIELD = 0;
        private const int TEMPERATURE_DEGC_FIELD = 1;
        private const int HUMIDITY_FIELD = 2;
        private const int TEMPERATURE_DEGF_FIELD = 3;
        private const int TEMPERATURE_DEGK_FIELD = 4;
        private const int DEW_POINT_DEGC_FIELD = 5;
        private const int DEW_POINT_DEGF_FIELD = 6;

        public Analysis(LittleMasterDataTable objLittleMasterTableModel, LittleMasterFileData objLittleMasterFileData)
        {
            this.littleMasterTableModel = objLittleMasterTableModel;
            this.littleMasterFileData = objLittleMasterFileData;
        }
        /// <summary>
        /// show analysis window
        /// </summary>
        /// <param name="lmdisp"></param>
        public void showAnalysis(LMView lmdisp)
        {
            this.lmDisp = lmdisp;
            this.frmAnalysis = new Form();

            this.frmAnalysis.AutoScaleDimensions = new SizeF(6F, 13F);

            // Three quarters of the LMView window in each dimension; for example, 1200 by 800
            // gives 900 by 600.
            this.frmAnalysis.Size = new System.Drawing.Size(lmdisp.Width * 75 / 100, lmdisp.Height * 75 / 100);
            this.frmAnalysis.StartPosition = FormStartPosition.CenterScreen;
            this.frmAnalysis.AutoScaleMode = AutoScaleMode.Font;
            this.frmAnalysis.Name = "Analysis";
            this.frmAnalysis.Text = "Analysis";
            this.frmAnalysis.ResumeLayout(false);
            // showBatchData runs before ShowDialog, which blocks until the user closes the form.
            this.showBatchData();
            this.frmAnalysis.ShowDialog();
        }
        /// <summary>
        /// clear and reload data table
        /// </summary>
        public void showBatchData()
        {
            MessageBox.Show("code update required");
        }
        /// <summary>
        /// Applies sorting, colors and Tahoma fonts to a DataGrid and its table style, and hides
        /// row headers.
        /// </summary>
        private void setDataGridControl(DataGrid dataGrid, DataGridTableStyle aGridTableStyle)
        {
            aGridTableStyle.AllowSorting = true;

            aGridTableStyle.AlternatingBackColor = System.Drawing.Color.LightGoldenrodYellow;
            aGridTableStyle.BackColor = System.Drawing.Color.White;
            dataGrid.BackgroundColor = System.Drawing.Color.LightGoldenrodYellow;
            dataGrid.CaptionBackColor = System.Drawing.Color.LightGoldenrodYellow;
            dataGrid.CaptionFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            dataGrid.CaptionForeColor = System.Drawing.Color.DarkSlateBlue;
            dataGrid.FlatMode = true;
            dataGrid.Font = new System.Drawing.Font("Tahoma", 8F);
            aGridTableStyle.HeaderBackColor = System.Drawing.Color.Maroon;
            aGridTableStyle.HeaderFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            aGridTableStyle.HeaderForeColor = System.Drawing.Color.LightGoldenrodYellow;
            dataGrid.ParentRowsBackColor = System.Drawing.Color.BurlyWood;
            dataGrid.ParentRowsForeColor = System.Drawing.Color.DarkSlateBlue;
            aGridTableStyle.SelectionBackColor = System.Drawing.Color.DarkSlateBlue;
            aGridTableStyle.SelectionForeColor = System.Drawing.Color.GhostWhite;


            aGridTableStyle.RowHeadersVisible = false;

        }

        /// <summary>
        /// Turns off the new-row line, row headers and multi-selection, and disables header visual
        /// styles so custom header colors can show.
        /// </summary>
        private void setDataGridViewControl(DataGridView dataGridView)
        {
            dataGridView.AllowUserToAddRows = false;
            dataGridView.RowHeadersVisible = false;
            dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            dataGridView.MultiSelect = false;
            dataGridView.EnableHeadersVisualStyles = false;
        }
        /// <summary>
        /// build table of out of limit periods
        /// </summary>
        /// <returns></returns>
        public DataTable AnalysisData()
        {
            // Five fixed columns come first, then one per chosen field in column-list order; the
            // date field and unknown numbers add nothing. A field listed twice would make
            // Columns.Add throw, since the column name would repeat.
            DataTable dataTable = new DataTable("DATA_ANALYSIS" + tableCount.ToString());
            dataTable.Columns.Add("Sr.No");
            dataTable.Columns.Add("Out of Limit");
            dataTable.Columns.Add("Start Time");
            dataTable.Columns.Add("End Time");
            dataTable.Columns.Add("Intervel");

            foreach (int column in this.littleMasterTableModel.getColmunList())
            {
                switch (column)
                {
                    case TEMPERATURE_DEGC_FIELD:
                        dataTable.Columns.Add("Temperature (C)");
                        break;
                    case HUMIDITY_FIELD:
                        dataTable.Columns.Add("Humidity (%RH)");
                        break;
                    case TEMPERATURE_DEGF_FIELD:
                        dataTable.Columns.Add("Temperature (F)");
                        break;
                    case TEMPERATURE_DEGK_FIELD:
                        dataTable.Columns.Add("Temperature (K)");
                        break;
                    case DEW_POINT_DEGC_FIELD:
                        dataTable.Columns.Add("Dew Point (C)");
                        break;
                    case DEW_POINT_DEGF_FIELD:
                        dataTable.Columns.Add("Dew Point (F)");
                        break;
                    default:
                        break;
                }
            }

            // The periods are recomputed on every call, which also replaces arrAnalysis_Data.
            Analysis_Data[] analysisDataList = AnalysisData_();

            foreach (Analysis_Data analysisData in analysisDataList)
            {
                DataRow dataRow = dataTable.NewRow();

                // Each period contributes one row, and its quantities are the values at the
                // period's first reading.
                dataRow["Sr.No"] = analysisData.srNo;
                dataRow["Out of Limit"] = analysisData.OutOfLimit;
                dataRow["Start Time"] = analysisData.startTime;
                dataRow["End Time"] = analysisData.endTime;
                dataRow["Intervel"] = analysisData.Intervel;
                foreach (int column in this.littleMasterTableModel.getColmunList())
                {
                    switch (column)
                    {
                        case TEMPERATURE_DEGC_FIELD:
                            dataRow["Temperature (C)"] = analysisData.dTempC;
                            break;
                        case HUMIDITY_FIELD:
                            dataRow["Humidity (%RH)"] = analysisData.dHum;
                            break;
                        case TEMPERATURE_DEGF_FIELD:
                            dataRow["Temperature (F)"] = analysisData.dTempF;
                            break;
                        case TEMPERATURE_DEGK_FIELD:
                            dataRow["Temperature (K)"] = analysisData.dTempK;
                            break;
                        case DEW_POINT_DEGC_FIELD:
                            dataRow["Dew Point (C)"] = analysisData.dDewPointC;
                            break;
                        case DEW_POINT_DEGF_FIELD:
                            dataRow["Dew Point (F)"] = analysisData.dDewPointF;
                            break;
                        default:
                            break;
                    }
                }

                dataTable.Rows.Add(dataRow);
            }

            return dataTable;
        }
        public Analysis_Data[] AnalysisData_()
        {
            // Running state: status is the class of the previous in-range row, j is the index of
            // the newest period, srNo is that period's number counting from 1, and b_Flag guards
            // the one-time close of the first period. Because status starts as "In", a first
            // reading already out of limits opens a period at once.
            arrAnalysis_Data = new Analysis_Data[0];

            ArrayList arrlst = new ArrayList();

            DateTime recordStart = littleMasterTableModel.filterMinDateTime;
            DateTime recordEnd = littleMasterTableModel.filterMaxDateTime;
            DateTime tempDateTime = recordStart;
            string status = "In"; string tempstatus;
            bool b_Flag = true;
            int srNo = 0; int j = -1; 
            double value = 0;
            for (int i = 0; i < this.littleMasterTableModel.getDataLength(); i++)
            {
                // Rows outside the filter range are skipped without touching status, so they
                // neither open nor close a period.
                tempDateTime = (DateTime)((object)this.littleMasterTableModel.getValueAt(i, DATE_AND_TIME_FIELD));
           
                if (((tempDateTime.Ticks < this.littleMasterTableModel.filterMinDateTime.Ticks) || (tempDateTime.Ticks > this.littleMasterTableModel.filterMaxDateTime.Ticks)))
                    continue;
                ArrayList arrlst1 = new ArrayList();
                 // The unit decides whether the Celsius or the Fahrenheit column is compared with
                 // the alarm limits.
                 if (littleMasterFileData.getUnit() == 'C')
                            value = (double)this.littleMasterTableModel.getValueAt(i, TEMPERATURE_DEGC_FIELD);
                        else
                            value = (double)this.littleMasterTableModel.getValueAt(i, TEMPERATURE_DEGF_FIELD);
                      tempstatus = checkStatus(value);
                // Example with limits 2 to 8 and readings 5, 1, 1, 5, 9 at 10:00 to 10:40 in
                // ten-minute steps: period 1 (Min) runs from 10:10 to 10:30, and period 2 (Max)
                // runs from 10:40 to the end of the filter.
                if ((tempstatus != status))
                {
                    // Closes the first period once, on the first status change after it opened,
                    // and then leaves b_Flag false. Its interval is measured from
                    // arrAnalysis_Data[0], which is the same period because j is 0 while srNo is
                    // 1.
                    if (((srNo == 1) 
                            & b_Flag))
                    {
                        arrAnalysis_Data[j].endTime = tempDateTime;
                        // The tick difference becomes a DateTime counted from the start of year 1
                        // before INTERVAL_FORMAT renders it; for example, a 90-minute period
                        // becomes 01:30 on the first day.
                        arrAnalysis_Data[j].Intervel = new System.DateTime((tempDateTime.Ticks - arrAnalysis_Data[0].startTime.Ticks)).ToString(Constants.INTERVAL_FORMAT);
                        b_Flag = false;
                    }

                    // From the second period on, the open period is closed here, before any new one
                    // opens at the same timestamp.
                    if ((srNo > 1) && (status != "In"))
                    {
                        arrAnalysis_Data[j].endTime = tempDateTime;
                        arrAnalysis_Data[j].Intervel = new System.DateTime((tempDateTime.Ticks - arrAnalysis_Data[j].startTime.Ticks)).ToString(Constants.INTERVAL_FORMAT);
                    }

                    if (((tempstatus == "Min") 
                                || (tempstatus == "Max")))
                    {
                        // A new period opens when the status turns to Min or Max. Array.Resize
                        // copies into a larger array each time, and because Analysis_Data is a
                        // struct, the assignments below set fields directly on the array element.
                        Array.Resize(ref arrAnalysis_Data, (arrAnalysis_Data.Length + 1));
                        j = (j + 1);
                        arrAnalysis_Data[j].srNo = (srNo = (srNo + 1));
                        arrAnalysis_Data[j].OutOfLimit = tempstatus;
                        arrAnalysis_Data[j].startTime = tempDateTime;

                        // Stores the chosen fields' values at the period's first reading; later
                        // readings in the period do not change them.
                        foreach (int column in this.littleMasterTableModel.getColmunList())
                        {
                            switch (column)
                            {
                                case TEMPERATURE_DEGC_FIELD:
                                    arrAnalysis_Data[j].dTempC = (double)this.littleMasterTableModel.getValueAt(i, column);
                                    break;
                                case HUMIDITY_FIELD:
                                    arrAnalysis_Data[j].dHum = (double)this.littleMasterTableModel.getValueAt(i, column);
                                    break;
                                case TEMPERATURE_DEGF_FIELD:
                                    arrAnalysis_Data[j].dTempF = (double)this.littleMasterTableModel.getValueAt(i, column);
                                    break;
                                case TEMPERATURE_DEGK_FIELD:
                                    arrAnalysis_Data[j].dTempK = (double)this.littleMasterTableModel.getValueAt(i, column);
                                    break;
                                case DEW_POINT_DEGC_FIELD:
                                    arrAnalysis_Data[j].dDewPointC = (double)this.littleMasterTableModel.getValueAt(i, column);
                                    break;
                                case DEW_POINT_DEGF_FIELD:
                                    arrAnalysis_Data[j].dDewPointF = (double)this.littleMasterTableModel.getValueAt(i, column);
                                    break;
                                default:
                                    // Here continue only moves on to the next column, the same as
                                    // break.
                                    continue;
                            }
                        }
                    }
                }
             // Updated only for rows inside the filter range.
             status = tempstatus;
                }
            // A period still open after the last row ends at the filter's maximum time, not at the
            // last reading. Example: readings leave the limits at 10:00 and never return, and the
            // filter ends at 12:00, giving one period from 10:00 to 12:00.
            if (((status == "Min") 
                        || (status == "Max")))
            {
                arrAnalysis_Data[j].endTime = recordEnd;
                arrAnalysis_Data[j].Intervel = new System.DateTime((recordEnd.Ticks - arrAnalysis_Data[j].startTime.Ticks)).ToString(Constants.INTERVAL_FORMAT);
            }

            return arrAnalysis_Data;
        }
        public string checkStatus(double value)
        {
            // A value equal to either limit counts as In; below the low limit is Min and above the
            // high limit is Max. The limits are read again on every call.
            double lowerLimit = littleMasterFileData.getAlarmTempLow();
                double upperLimit = littleMasterFileData.getAlarmTempHigh();
                if ((value < lowerLimit))
                    return "Min";
                else 
                    if ((value > upperLimit))
                        return "Max";
                    else
                        return "In";
        }
        /// <summary>
        /// One out-of-limit period: its number, Min or Max, start and end times, formatted length,
        /// and the chosen quantities at its start. endTime and Intervel keep their default values
        /// until the period is closed.
        /// </summary>
        public struct Analysis_Data
        {
            public int srNo;
            public string OutOfLimit;//string in,min, Max
            public DateTime startTime;
            public DateTime endTime;
            public string Intervel;
            public double dTempC;
            public double dHum;
            public double dTempF;
            public double dTempK;
            public double dDewPointC;
            public double dDewPointF;
        }
    }
}
