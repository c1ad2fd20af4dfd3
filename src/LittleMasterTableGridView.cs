/*
 * Produces reports from a LittleMasterDataTable: a CSV export of several prepared DataTables, plus
 * minimum, maximum, average and MKT statistics over the model's rows inside its filter range.
 * setLittleMasterTableModel must run before any statistic, since each one reads rows through the
 * model's getRowCount and two-argument getValueAt. getMinimum and getMaximum record the time of
 * the value they found in shared state that minmaxDateTime returns, so that call must follow the
 * statistic it refers to. exportToCSV works only on the tables passed in and reports success or an
 * IO failure with a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LMView
{
    public class LittleMasterTableGridView
    {
        /// <summary>
        /// Model whose rows and filter range every statistic reads; null until
        /// setLittleMasterTableModel runs.
        /// </summary>
        private LittleMasterDataTable littleMasterTableModel;
        /// <summary>
        /// Tick count derived from the model's end date. It is the starting value for the time
        /// recorded by getMinimum and getMaximum.
        /// </summary>
        private long stopDateTime;
        /// <summary>
        /// Ticks of the row where the last getMinimum or getMaximum call found its value. Both
        /// methods share it, so each call overwrites the other's result.
        /// </summary>
        private long minDateTime;

        public LittleMasterTableGridView()
        {
        }

        public void setLittleMasterTableModel(LittleMasterDataTable lmTableMode)
        {
            littleMasterTableModel = lmTableMode;
            // Scales getEndDate() by 10000 and adds a fixed tick offset, giving a value that
            // minmaxDateTime can turn into a DateTime.
            stopDateTime = (littleMasterTableModel.getEndDate() * 10000) + 621356166000000000;
        }

        /// <summary>
        /// Writes, in order: the batch table rows, the temperature alarm table with headers, the
        /// humidity alarm table when it is not null, a fixed note line, the data table with
        /// headers, and the min/max table with row labels. Blank lines separate the sections. An
        /// existing file is overwritten. Only IOException is caught; other exceptions reach the
        /// caller.
        /// </summary>
        public void exportToCSV(System.Data.DataTable TempAlarmdataTable, System.Data.DataTable RHAlarmdataTable, System.Data.DataTable batchTable, System.Data.DataTable dataTable, System.Data.DataTable minmaxTable, double activationEnergy, String csvFileName)
        {
            try
            {
                StreamWriter csvFile = new StreamWriter(csvFileName, false);

                int colCount = batchTable.Columns.Count;
                // Batch table rows are written without a header row, and DBNull cells become empty
                // fields between commas.
                foreach (System.Data.DataRow dataRow in batchTable.Rows)
                {
                    for (int col = 0; col < colCount; col++)
                    {
                        if (!Convert.IsDBNull(dataRow[col]))
                        {
                            csvFile.Write(dataRow[col].ToString());
                        }

                        if (col < colCount - 1)
                        {
                            csvFile.Write(",");
                        }
                    }

                    csvFile.Write(csvFile.NewLine);
                }
                csvFile.Write(csvFile.NewLine);
                int noOfCols = TempAlarmdataTable.Columns.Count;
                int alarmRow = 0;
                int columnHeaderRows = 0;
                // The number of header lines comes from splitting the last column's name on
                // newlines, so the table needs at least one column or this index throws. Example:
                // a last column named with a serial number, a newline and Temperature (C) gives
                // two header lines.
                columnHeaderRows = TempAlarmdataTable.Columns[noOfCols - 1].ColumnName.Split('\n').Length;

                csvFile.Write("Temperature Alarm Config");
                csvFile.Write(csvFile.NewLine);

                for (int headerRow = 0; headerRow < columnHeaderRows; headerRow++)
                {
                    for (int col = 0; col < noOfCols; col++)
                    {
                        string header = "";
                        string[] sa = TempAlarmdataTable.Columns[col].ColumnName.Split('\n');
                        // A column whose name has fewer parts than the header line count gets an
                        // empty cell on the missing lines.
                        if (sa.Length > headerRow)
                            header = sa[headerRow];
                        csvFile.Write(header);
                        // Each header cell, the last included, is followed by a comma and a space.
                        // Data rows instead put a bare comma only between cells.
                        csvFile.Write(", ");
                    }
                    csvFile.Write(csvFile.NewLine);

                }

                colCount = TempAlarmdataTable.Columns.Count;
                foreach (System.Data.DataRow dataRow in TempAlarmdataTable.Rows)
                {
                    for (int col = 0; col < colCount; col++)
                    {
                        if (!Convert.IsDBNull(dataRow[col]))
                        {
                            csvFile.Write(dataRow[col].ToString());
                        }

                        if (col < colCount - 1)
                        {
                            csvFile.Write(",");
                        }
                    }

                    csvFile.Write(csvFile.NewLine);
                }
                csvFile.Write(csvFile.NewLine);

                // The humidity section is skipped entirely when no humidity table is passed.
                if (RHAlarmdataTable != null)
                {
                    int rhnoOfCols = RHAlarmdataTable.Columns.Count;
                    int rhalarmRow = 0;
                    int rhcolumnHeaderRows = 0;
                    rhcolumnHeaderRows = RHAlarmdataTable.Columns[rhnoOfCols - 1].ColumnName.Split('\n').Length;

                    csvFile.Write("Humidity Alarm Config");
                    csvFile.Write(csvFile.NewLine);

                    for (int headerRow = 0; headerRow < rhcolumnHeaderRows; headerRow++)
                    {
                        for (int col = 0; col < rhnoOfCols; col++)
                        {
                            string header = "";
                            string[] sa = RHAlarmdataTable.Columns[col].ColumnName.Split('\n');
                            if (sa.Length > headerRow)
                                header = sa[headerRow];
                            csvFile.Write(header);
                            csvFile.Write(", ");
                        }
                        csvFile.Write(csvFile.NewLine);

                    }

                    rhnoOfCols = RHAlarmdataTable.Columns.Count;
                    foreach (System.Data.DataRow dataRow in RHAlarmdataTable.Rows)
                    {
                        for (int col = 0; col < rhnoOfCols; col++)
                        {
                            if (!Convert.IsDBNull(dataRow[col]))
                            {
                                csvFile.Write(dataRow[col].ToString());
                            }

                            if (col < rhnoOfCols - 1)
                            {
                                csvFile.Write(",");
                            }
                        }

                        csvFile.Write(csvFile.NewLine);
                    }
                    csvFile.Write(csvFile.NewLine);
                }
                csvFile.Write("Note: Irrespective of Unit(s) selected for report. Configuration is always reported in Deg C for Temperature and %RH for humidity.");
                csvFile.Write(csvFile.NewLine);
                csvFile.Write(csvFile.NewLine);

                int noOfColumns = dataTable.Columns.Count;
                int row = 0;
                int columnHeaderRow = 0;
                // Same multi-line header layout as the alarm sections, sized by the data table's
                // last column.
                columnHeaderRow = dataTable.Columns[noOfColumns - 1].ColumnName.Split('\n').Length;
                for (int headerRow = 0; headerRow < columnHeaderRow; headerRow++)
                {
                    for (int col = 0; col < noOfColumns; col++)
                    {
                        string header = "";
                        string[] sa = dataTable.Columns[col].ColumnName.Split('\n');
                        if (sa.Length > headerRow)
                            header = sa[headerRow];
                        csvFile.Write(header);
                        csvFile.Write(", ");
                    }
                    csvFile.Write(csvFile.NewLine);
                }
                csvFile.Write(csvFile.NewLine);
                
                colCount = dataTable.Columns.Count;
                foreach (System.Data.DataRow dataRow in dataTable.Rows)
                {
                    for (int col = 0; col < colCount; col++)
                    {
                        // Only column 1 of the data table gets the apostrophe prefix; the other
                        // columns are written as they are.
                        if (col == 1)
                        {
                            //Printing the DateTime as text 
                            if (!Convert.IsDBNull(dataRow[col]))
                            {
                               
                                csvFile.Write("'"+dataRow[col].ToString());
                            }
                        }
                        else
                        {
                            if (!Convert.IsDBNull(dataRow[col]))
                            {
                                csvFile.Write(dataRow[col].ToString());
                            }
                        }
                        if (col < colCount - 1)
                        {
                            csvFile.Write(",");
                        }
                    }

                    csvFile.Write(csvFile.NewLine);
                }

                // Together with the following Write of NewLine, this leaves blank lines between
                // the data rows and the min/max section.
                csvFile.WriteLine();

                colCount = minmaxTable.Columns.Count;
                csvFile.Write(csvFile.NewLine);

                row = 0;
                foreach (System.Data.DataRow dataRow in minmaxTable.Rows)
                {
                    // Only the first six rows get a label cell from getRowHeader. A seventh or
                    // later row starts directly with its data, so its cells sit one column further
                    // left than those above.
                    if (row < 6)
                    {
                        csvFile.Write(getRowHeader(row));
                        csvFile.Write(",");
                    }
                    for (int col = 0; col < colCount; col++)
                    {
                        //Printing the DateTime as text 
                        if (!Convert.IsDBNull(dataRow[col]))
                        {
                            // Every non-null min/max cell, numeric or not, is prefixed with an
                            // apostrophe.
                            csvFile.Write("'"+ dataRow[col].ToString());
                        }
                        if (col < colCount - 1)
                        {
                            csvFile.Write(",");
                        }
                    }

                    csvFile.Write(csvFile.NewLine);
                    row++;
                }

                // Close flushes and releases the file before the success message is shown.
                csvFile.Close();
                MyMessageBox.ShowBox(csvFileName + " \ncsv File Created.", "CSV Report",
                       MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);

            }
            catch (IOException io)
            {
                // The IO error text goes to the log, and the user sees only a generic message.
                Logger.Log(io.Message);
                MyMessageBox.ShowBox("CSV report is not generated due to Error.", "Error",
                    MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            }

        }

        /// <summary>
        /// Labels for the six min/max rows: rows 0, 2, 4 and 5 have names, while rows 1 and 3 and
        /// any higher row get an empty label.
        /// </summary>
        public string getRowHeader(int row)
        {
            switch (row)
            {
                case 0:
                    return "Minimum";
                case 1:
                    return "";
                case 2:
                    return "Maximum";
                case 3:
                    return "";
                case 4:
                    return "Average";
                case 5:
                    return "MKT";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Computes MKT = (−ΔH/R) / ln(mean of exp(−ΔH/(value × R))) over the filtered rows, with R
        /// = 0.0083144 and ΔH taken from activationEnergy. Example: a single value of 300 with ΔH =
        /// 83.144 gives exp(−33.333); the log brings back −33.333, and −10000 / −33.333 = 300. A
        /// constant series therefore returns that constant.
        /// </summary>
        public double calculateMKT(double activationEnergy, int column)
        {
            double deltaH = activationEnergy;
            double R = 0.0083144;

            int rowCount = littleMasterTableModel.getRowCount();

            int validCount = 0;

            double deltaRbyH = -deltaH / R;
            double exponentTotal = 0;
            for (int row = 0; row < rowCount; row++)
            {
                // Reads through the model's two-argument getValueAt and applies the same inclusive
                // filter range as loadDataTable.
                DateTime dt = ((DateTime)littleMasterTableModel.getValueAt(row, 0));
                if (dt.Ticks >= littleMasterTableModel.filterMinDateTime.Ticks &&
                    dt.Ticks <= littleMasterTableModel.filterMaxDateTime.Ticks)
                {
                    double value = ((double)littleMasterTableModel.getValueAt(row, column));
                    double InKplus273byValue = value * R;
                    double negativeValue = -deltaH;
                    double minusdeltaHDividebyvalueDegreeC = negativeValue / (InKplus273byValue);
                    double exponent = Math.Exp(minusdeltaHDividebyvalueDegreeC);
                    exponentTotal = exponentTotal + exponent;
                    validCount++;
                }
            }

            // When no row lies inside the filter, validCount is 0 and the division gives NaN.
            double meanExponentTotalNo = exponentTotal / validCount;
            double log = Math.Log(meanExponentTotalNo);
            double MKT = deltaRbyH / log;
            // Rounds by formatting with F (the current culture's default decimal digits) and
            // parsing back; with two digits, 300.4567 becomes 300.46.
            MKT = double.Parse(string.Format("{0:F}", MKT));

            return MKT;
        }

        /// <summary>
        /// Returns 0.0 for an empty model. When rows exist but none fall in the filter, it returns
        /// double.MaxValue and leaves minDateTime at stopDateTime. On a tie the first such row is
        /// kept, since only a strictly smaller value replaces the current one.
        /// </summary>
        public double getMinimum(int column)
        {
            if (littleMasterTableModel.getRowCount() == 0)
                return 0.0;

            double dMinValue = double.MaxValue;
            minDateTime = stopDateTime;
            for (int i = 0; i < littleMasterTableModel.getRowCount(); i++)
            {
                DateTime dt = ((DateTime)littleMasterTableModel.getValueAt(i, 0));
                if (dt.Ticks >= littleMasterTableModel.filterMinDateTime.Ticks &&
                    dt.Ticks <= littleMasterTableModel.filterMaxDateTime.Ticks)
                {
                    double current = ((double)littleMasterTableModel.getValueAt(i, column));
                    if (current < dMinValue)
                    {
                        dMinValue = current;
                        minDateTime = dt.Ticks;
                    }
                }
            }

            return dMinValue;
        }

        /// <summary>
        /// Mirror of getMinimum: it returns double.MinValue when no row passes the filter and keeps
        /// the first of equal maxima. It writes the same minDateTime field, so minmaxDateTime
        /// reports whichever of the two ran last.
        /// </summary>
        public double getMaximum(int column)
        {
            if (littleMasterTableModel.getRowCount() == 0)
                return 0.0;

            double dMaxValue = double.MinValue;
            minDateTime = stopDateTime;
            for (int i = 0; i < littleMasterTableModel.getRowCount(); i++)
            {
                DateTime dt = ((DateTime)littleMasterTableModel.getValueAt(i, 0));
                if (dt.Ticks >= littleMasterTableModel.filterMinDateTime.Ticks &&
                    dt.Ticks <= littleMasterTableModel.filterMaxDateTime.Ticks)
                {
                    double current = ((double)littleMasterTableModel.getValueAt(i, column));
                    if (current > dMaxValue)
                    {
                        dMaxValue = current;
                        minDateTime = dt.Ticks;
                    }
                }
            }

            return dMaxValue;
        }

        /// <summary>
        /// Arithmetic mean of the filtered values, rounded the same way as calculateMKT, and 0 for
        /// an empty model. Example: 20.1, 20.2 and 20.4 average 20.2333, returned as 20.23 with two
        /// digits.
        /// </summary>
        public double getAverage(int column)
        {
            int count = (0);

            if (littleMasterTableModel.getRowCount() == 0)
                return 0;

            double sum = 0.0;

            for (int i = 0; i < littleMasterTableModel.getRowCount(); i++)
            {
                DateTime dt = ((DateTime)littleMasterTableModel.getValueAt(i, 0));
                if (dt.Ticks >= littleMasterTableModel.filterMinDateTime.Ticks &&
                    dt.Ticks <= littleMasterTableModel.filterMaxDateTime.Ticks)
                {
                    double value = ((double)littleMasterTableModel.getValueAt(i, column));
                    sum = sum + value;
                    count++;
                }
            }

            // If rows exist but none pass the filter, count is 0 and 0.0 / 0 gives NaN.
            sum = sum / (count);

            return double.Parse(string.Format("{0:F}", sum));
        }

        /// <summary>
        /// Builds a DateTime from the ticks recorded by the last getMinimum or getMaximum call.
        /// Before either has run, minDateTime is still 0, which gives DateTime.MinValue.
        /// </summary>
        public DateTime minmaxDateTime()
        {
            return new DateTime(minDateTime);
        }
    }
}
