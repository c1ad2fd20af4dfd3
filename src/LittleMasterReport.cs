/*
 * Writes an HTML report for one logged batch to a StreamWriter supplied by the caller. The setters
 * must run before print: the writer, title, summary, company name, min/max table, MKT values and
 * chart path. setImportGraph must come before setLittleMasterTable, because the page total is
 * computed there. print writes a summary section with device, batch, alarm, observation, MKT and
 * conclusion blocks, then the data rows in pages of at most 30 rows, then an optional chart page.
 * Every page is a DIV whose CSS class forces a printed page break, and printPageFooter closes each
 * page and advances the page counter.
 */
using System;
using System.IO;
using System.Data;
using ZedGraph;
using System.Windows.Forms;


namespace LMView
{
    public class LittleMasterReport
    {

        /// <summary>
        /// Passed to LMGraph when the chart is drawn.
        /// </summary>
        private LittleMasterMain littleMasterMain;
        private LittleMasterFileData littleMasterFileData;
        /// <summary>
        /// Table model taken from the view. Its column names, split at newlines, give the stacked
        /// header rows of both tables, and setMkt computes the MKT from it.
        /// </summary>
        private LittleMasterDataTable littleMasterTableModel;
        /// <summary>
        /// printReportDetails pre-increments lineNumber and stops when it reaches this value, so a
        /// data page holds at most 30 rows, not 31.
        /// </summary>
        private const int maxEntriesPerPage = 31;
        /// <summary>
        /// Computed in setLittleMasterTable and printed as the "of N" part of every page footer.
        /// </summary>
        private int totalPages;
        /// <summary>
        /// Row counter for the current data page. printPageFooter sets it to maxEntriesPerPage,
        /// which ends the paging loop unless more rows remain.
        /// </summary>
        private int lineNumber;
        /// <summary>
        /// Starts at 0 and is increased by each footer. It is never reset, so it counts upward for
        /// the life of the instance.
        /// </summary>
        private int pageNumber;
        private StreamWriter printWriter;
        private string reportTitle;
        private string summary;
        private string calibrationCertificateNumber;
        private DateTime calibrationDueDate;
        private string calibratedBy;
        private string companyName;
        private bool isMkt = false;
        private DataTable littleMasterTable;
        /// <summary>
        /// Must have at least six rows, because the observations block reads rows 0 to 5. Column 0
        /// is skipped there.
        /// </summary>
        private DataTable minMaxTable;
        private double activationEnergy;
        private double mktC;
        private double mktF;
        private double mktK;
        private string chartPath;
        private bool importGraph = false;
        /// <summary>
        /// Takes the main object, the file data and the table model from the view at construction,
        /// so later changes to the view do not reach this report.
        /// </summary>
        public LittleMasterReport(LMView lmView)
        {
            littleMasterMain = lmView.littleMasterMain;
            littleMasterFileData = lmView.getLittleMasterFileData();
            littleMasterTableModel = lmView.getLittleMasterTableModel();

        }
        public void print()
        {
            // AutoFlush pushes every WriteLine to the stream at once. The explicit Flush calls
            // further down add nothing beyond that.
            printWriter.AutoFlush = true;
            printReportHeader();

            printReportDetails();

            // The chart page is written only when setImportGraph(true) was called. This has to
            // match the extra page counted in totalPages.
            if (importGraph) printChart();

            printReportFooter();
        }

        /// <summary>
        /// Writes the HTML head and the summary section. That section ends in two page footers, one
        /// after the alarm table and one after the conclusion, so it always accounts for two pages
        /// of the total. Only IOException is caught; any other exception, such as a null summary,
        /// goes out of print.
        /// </summary>
        private void printReportHeader()
        {
            printWriter.WriteLine("<html>");
            printWriter.WriteLine("<head>");
            printWriter.WriteLine("<title>" + reportTitle + "</title>");
            printWriter.WriteLine("<style> DIV.page { page-break-before: always } </STYLE>");
            printWriter.WriteLine("</head>");
            printWriter.WriteLine("<body>");
            printWriter.WriteLine("<center><h1>" + companyName + "</h1></center>");
            printWriter.WriteLine("<h2>" + reportTitle + "</h2>");
            // A null summary would throw here, so setSummary must be called, at least with an
            // empty string.
            if (!(summary.Equals("")))
            {
                printWriter.WriteLine("<h3><pre>" + summary + "</pre></h3>");
            }

            String productCode = null;
            String serialNumber = null;
            String version = null;
            try
            {
                printWriter.WriteLine("<h2>Device Information</h2>");
                printWriter.WriteLine("<table border = 1>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Product Code</td>");
                productCode = littleMasterFileData.getProductCode();
                printWriter.WriteLine("<td>" + productCode + "</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Serial Number</td>");
                serialNumber = littleMasterFileData.getSerialNumber();
                printWriter.WriteLine("<td>" + serialNumber + "</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Version</td>");
                version = littleMasterFileData.getVersionNumber();
                printWriter.WriteLine("<td>" + version + "</td>");
                printWriter.WriteLine("</tr>");
                // The three calibration rows appear only when a certificate number was set. The
                // due date and the name are printed without their own checks.
                if (calibrationCertificateNumber != null)
                {
                    printWriter.WriteLine("<tr>");
                    printWriter.WriteLine("<td>Calibration Certificate Number</td>");
                    printWriter.WriteLine("<td>" + calibrationCertificateNumber + "</td>");
                    printWriter.WriteLine("</tr>");
                    printWriter.WriteLine("<tr>");
                    printWriter.WriteLine("<td>Calibration Due On</td>");
                    printWriter.WriteLine("<td>" + calibrationDueDate.ToString(Constants.DATE_FORMAT) + "</td>");
                    printWriter.WriteLine("</tr>");
                    printWriter.WriteLine("<tr>");
                    printWriter.WriteLine("<td>Calibrated By</td>");
                    printWriter.WriteLine("<td>" + calibratedBy + "</td>");
                    printWriter.WriteLine("</tr>");
                }
                printWriter.WriteLine("</table>");
                printWriter.Flush();
                printWriter.WriteLine("<h2>Batch Parameters</h2>");
                printWriter.WriteLine("<table border = 1>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Batch Name : </td>");
                String batchName = littleMasterFileData.getBatchName();
                printWriter.WriteLine("<td>" + batchName + "</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Operator Name : </td>");
                String operatorName = littleMasterFileData.getOperatorName();
                printWriter.WriteLine("<td>" + operatorName + "</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Start Time: </td>");
                String batchStartDateTime = littleMasterFileData.getsStartTime();
                printWriter.WriteLine("<td>" + batchStartDateTime + "</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Stop Time: </td>");
                String batchStopDateTime = littleMasterFileData.getsStopTime();
                printWriter.WriteLine("<td>" + batchStopDateTime + "</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Store Interval: </td>");
                // Treats the interval as seconds and converts it to 100-ns ticks: multiplying by
                // 1000 gives milliseconds, and by 10000 gives ticks. For 90 seconds that is
                // 900,000,000 ticks. A DateTime with that value formats as 00:01:30 on its time
                // part, so intervals of a day or more spill into the date part.
                long BatchInterval = littleMasterFileData.getInterval() * 1000L * 10000L;
                Console.Write("Interval In the Report Dialog = " + BatchInterval.ToString());
                DateTime intervalTime = new DateTime(BatchInterval);
                Console.Write("Interval In the Report Dialog = " + intervalTime.ToString(Constants.INTERVAL_FORMAT));
                string Interval = intervalTime.ToString(Constants.INTERVAL_FORMAT);
                printWriter.WriteLine("<td>" + Interval + "</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("</table>");
                printWriter.Flush();
                printWriter.WriteLine("<h2>Alarm Set Points</h2>");
                printWriter.WriteLine("<table border = 1>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Parameter</td>");
                printWriter.WriteLine("<td>Alarm High</td>");
                printWriter.WriteLine("<td>Alarm Low</td>");
                printWriter.WriteLine("<td>Unit</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Temperature</td>");
                double tempHigh = littleMasterFileData.getAlarmTempHigh();
                printWriter.WriteLine("<td>" + tempHigh.ToString() + "</td>");
                double tempLow = littleMasterFileData.getAlarmTempLow();
                printWriter.WriteLine("<td>" + tempLow.ToString() + "</td>");
                char tempUnit = littleMasterFileData.getUnit();
                printWriter.WriteLine("<td>" + tempUnit.ToString() + "</td>");
                printWriter.WriteLine("</tr>");
                char SupportedSensors = littleMasterFileData.getSupportedSensors();

                // The humidity row is printed only for the sensor codes 'R' and 'B'.
                if (SupportedSensors == 'R' || SupportedSensors == 'B')
                {
                    printWriter.WriteLine("<tr>");
                    printWriter.WriteLine("<td>Humidity</td>");
                    double humHigh = littleMasterFileData.getAlarmHumHigh();
                    printWriter.WriteLine("<td>" + humHigh.ToString() + "</td>");
                    double humLow = littleMasterFileData.getAlarmHumLow();
                    printWriter.WriteLine("<td>" + humLow.ToString() + "</td>");
                    printWriter.WriteLine("<td>%RH</td>");
                    printWriter.WriteLine("</tr>");
                }
                printWriter.WriteLine("</table>");
                printWriter.Flush();
                printPageFooter();
                printPageHeader();
                int columns = littleMasterTableModel.Columns.Count;
                int templ = 0;
                // The number of header rows equals the number of newline-separated lines in the
                // last column's name. For a name like "Temp\n(C)" there are two rows. Columns with
                // fewer lines get empty cells; lines beyond that count are dropped.
                templ = littleMasterTableModel.Columns[columns - 1].ColumnName.Split("\n".ToCharArray()).Length;
                printWriter.WriteLine("<h2>Observations</h2>");
                printWriter.WriteLine("<table border = 1>");
                for (int i = 0; i < templ; i++)
                {
                    printWriter.WriteLine("<tr>");
                    if (i == 0) printWriter.WriteLine("<td>Parameter</td>");
                    else printWriter.WriteLine("<td></td>");
                    // Starts at column 1; the first cell of each row holds the "Parameter" label
                    // instead.
                    for (int j = 1; j < columns; j++)
                    {
                        String cell = "";
                        String[] strLine = littleMasterTableModel.Columns[j].ColumnName.Split("\n".ToCharArray());
                        if(strLine.Length > i)
                        cell = strLine[i];
                        printWriter.WriteLine("<td>" + cell + "</td>");
                    }
                    printWriter.WriteLine("</tr>");
                }
                // Six summary rows, labelled by getRowHeader, with unlabelled rows 1 and 3.
                for (int i = 0; i < 6; i++)
                {
                    printWriter.WriteLine("<tr>");
                    printWriter.WriteLine("<td>" + getRowHeader(i) + "</td>");
                    for (int j = 1; j < minMaxTable.Columns.Count; j++)
                    {
                        printWriter.WriteLine("<td>" + minMaxTable.Rows[i][j].ToString() + "</td>");
                    }
                    printWriter.WriteLine("</tr>");
                }

                printWriter.WriteLine("</table>");
                printWriter.Flush();

                // The values printed here come from setActivationEnergy and setMkt. setMKT only
                // turns this block on.
                if (isMkt)
                {
                    printWriter.WriteLine("<h2>Mean Kinetic Temperature</h2>");
                    printWriter.WriteLine("<body>Activation Energy: </body>");
                    printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                    printWriter.WriteLine("<body><font color=red><b>" + activationEnergy.ToString() + "</b></font></body>");
                    printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                    printWriter.WriteLine("<body>KCal/mol</body><p><p>");
                    printWriter.WriteLine("<body>MKT : </body>");
                    printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                    printWriter.WriteLine("<body><font color=red><b>" + mktC.ToString() + "</b></font></body>");
                    printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                    printWriter.WriteLine("<body>Deg C</body><p><p>");
                    printWriter.WriteLine("<body>MKT : </body>");
                    printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                    printWriter.WriteLine("<body><font color=red><b>" + mktF.ToString() + "</b></font></body>");
                    printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                    printWriter.WriteLine("<body>Deg F</body><p><p>");
                    printWriter.WriteLine("<body>MKT : </body>");
                    printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                    printWriter.WriteLine("<body><font color=red><b>" + mktK.ToString() + "</b></font></body>");
                    printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                    printWriter.WriteLine("<body>Deg K</body><p><p>");
                }

                printWriter.WriteLine("<h2>Conclusion : </h2>");
                printWriter.WriteLine("</br></br></br></br></br>");
                printWriter.WriteLine("</br></br></br></br></br>");
                printWriter.WriteLine("</br></br></br></br></br>");

                printWriter.WriteLine("</table>");
                printWriter.Flush();
                printPageFooter();
            }
            catch (IOException ex)
            {
                Console.Write(ex.Message);

            }
        }
        /// <summary>
        /// Writes the data rows 30 per page. For 65 rows the pages hold 30, 30 and 5 rows. The
        /// inner condition short-circuits, so the row index is not advanced when a page fills. With
        /// zero rows, one page containing only the header is written. Body cells start at column 1
        /// of the data table.
        /// </summary>
        private void printReportDetails()
        {
            printPageHeader();
            printWriter.WriteLine("<h2>Data Table</h2>");
            printTableHeader();

            int columns = littleMasterTable.Columns.Count;
            int rows = littleMasterTable.Rows.Count;
            int i1 = -1;

            lineNumber = 0;
            while (lineNumber < maxEntriesPerPage)
            {
                // lineNumber runs from 1 to 30 before the test fails at 31, which is what limits a
                // page to 30 rows.
                while (++lineNumber < maxEntriesPerPage && ++i1 < rows)
                {
                    printWriter.WriteLine("<tr>");
                    for (int j = 1; j < columns; j++)
                    {
                        printWriter.WriteLine("<td align=\"right\">" + littleMasterTable.Rows[i1][j] + "</td>");
                    }
                    printWriter.WriteLine("</tr>");
                }
                printWriter.WriteLine("</table>");
                printPageFooter();
                // i1 is the last row written. Another page is opened only if rows remain;
                // otherwise the footer's lineNumber value ends the outer loop.
                if (i1 + 1 < rows)
                {
                    printPageHeader();
                    printTableHeader();
                    lineNumber = 0;
                }
            }
        }

        /// <summary>
        /// Renders the graph at 640 by 460 and saves it as a PNG at chartPath. If anything fails it
        /// returns without writing the page, so no page number is used.
        /// </summary>
        private void printChart()
        {
            try
            {
                LMGraph graph = new LMGraph(littleMasterMain, littleMasterTableModel);
                graph.chartLoad();
                ZedGraphControl zedGraph = graph.getChart();
                zedGraph.Width = 640;
                zedGraph.Height = 460;
                zedGraph.GetImage().Save(chartPath, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch { return; }
            printPageHeader();
            printWriter.WriteLine("<h2>Data Graph</h2>");
            // The image is referenced by file name relative to the report, so it only shows if
            // chartPath lies in the same folder as the HTML file.
            printWriter.WriteLine("<img src=\".\\" + Path.GetFileName(chartPath) + "\" alt=\"Chart\" />");
            printPageFooter();
        }
        private void printPageHeader()
        {
            printWriter.WriteLine("<DIV class=page>");
        }

        /// <summary>
        /// Writes the signature block, "Page -n of total" and the closing footer, then closes the
        /// page DIV. Setting lineNumber to the page limit is what stops printReportDetails from
        /// adding rows after a footer.
        /// </summary>
        private void printPageFooter()
        {
            printWriter.WriteLine("<p></p>");
            printWriter.WriteLine("<br></br>");
            printWriter.WriteLine("<p></p>");
            printWriter.WriteLine("<table border=0 width=100% cellspacing=0 cellpadding=0>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td width=75%> <font face=Verdana size=3><b>Reviewed By</b></font></td>");
            printWriter.WriteLine("<td width=25%> <p align=left><font face=Verdana size=3><b>Approved By</b></font></td></tr>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td width=75%> <font face=Verdana size=3><b>Date</b></font></td>");
            printWriter.WriteLine("<td width=25%> <p align=left><font face=Verdana size=3><b>Date</b></font></td></tr></table>");
            printWriter.WriteLine("<p style=margin-top: 0; margin-bottom: 0>");
            printWriter.WriteLine("<font face=Verdana size=2>" + "Page -" + ++pageNumber + " of " + totalPages + "</font></p>");
            printWriter.WriteLine("<hr color=#000000 size=1>");
            printWriter.WriteLine("<p style=margin-top: 0; margin-bottom: 0>");
            printWriter.WriteLine("<font face=Verdana size=2>"); 
            printWriter.WriteLine("<table border=0 width=100% cellspacing=0 cellpadding=0>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td width=50%> <font face=Verdana size=2>Generated by LMView Example Instruments Ltd</font></td>");
            printWriter.WriteLine("<td width=50%> <p align=right><font face=Verdana size=3><b>"
                               + companyName + "</b></font></td></tr></table></DIV>");
            lineNumber = maxEntriesPerPage;
        }

        /// <summary>
        /// Opens a bordered table and writes the stacked header rows for every column, column 0
        /// included. The number of rows comes from the last column's name, as in the observations
        /// block.
        /// </summary>
        private void printTableHeader()
        {
            int columns = littleMasterTableModel.Columns.Count;
            int templ = 0;
            templ = littleMasterTableModel.Columns[columns - 1].ColumnName.Split("\n".ToCharArray()).Length;
            printWriter.WriteLine("<table border = 1>");
            for (int i = 0; i < templ; i++)
            {
                printWriter.WriteLine("<tr>");
                for (int j = 0; j < columns; j++)
                {
                    String cell = "";
                    String[] strLine = littleMasterTableModel.Columns[j].ColumnName.Split("\n".ToCharArray());
                    if (strLine.Length > i)
                        cell = strLine[i];
                    printWriter.WriteLine("<td>" + cell + "</td>");
                }
                printWriter.WriteLine("</tr>");
            }
        }

        private void printReportFooter()
        {
        }

        /// <summary>
        /// printReportDetails resets lineNumber to 0 itself, so a value set here does not carry
        /// into the data pages.
        /// </summary>
        public void setLineNumber(int lineNumber)
        {
            this.lineNumber = lineNumber;
        }

        public void setPrintWriter(StreamWriter printWriter)
        {
            this.printWriter = printWriter;
        }

        public void setReportTitle(string reportTitle)
        {
            this.reportTitle = reportTitle;
        }
        public void setSummary(string summary)
        {
            this.summary = summary;
        }
        public void setCalibrationCertificateNumber(string calibrationCertificateNumber)
        {
            this.calibrationCertificateNumber = calibrationCertificateNumber;
        }
        public void setCalibrationDueDate(DateTime calibrationDueDate)
        {
            this.calibrationDueDate = calibrationDueDate;
        }
        public void setCalibratedBy(string calibratedBy)
        {
            this.calibratedBy = calibratedBy;
        }

        public void setCompanyName(string companyName)
        {
            this.companyName = companyName;
        }

        public void setMKT(bool isMkt)
        {
            this.isMkt = isMkt;
        }

        public void setImportGraph(bool flag)
        {
            importGraph = flag;
        }

        /// <summary>
        /// Must be called after setImportGraph. The page total is the two summary pages plus (rows
        /// + 1) / 31 data pages, plus one more for the chart when there is one. For 65 rows without
        /// a chart, 66 / 31 = 2, and 2 + 3 = 5 pages.
        /// </summary>
        public void setLittleMasterTable(DataTable littleMasterTable)
        {
            this.littleMasterTable = littleMasterTable;
            if(importGraph)
            totalPages = (littleMasterTable.Rows.Count + 1) / maxEntriesPerPage + 4;
            else
            totalPages = (littleMasterTable.Rows.Count + 1) / maxEntriesPerPage + 3;
        }

        public void setMinMaxTable(DataTable minMaxTable)
        {
            this.minMaxTable = minMaxTable;
        }

        public double getActivationEnergy()
        {
            return activationEnergy;
        }

        public void setActivationEnergy(double activationEnergy)
        {
            this.activationEnergy = activationEnergy;
        }

        public void setChartPath(string path)
        {
            chartPath = path;
        }

        /// <summary>
        /// Computes the MKT in Celsius from the table model and derives the other scales: F = C ×
        /// 1.8 + 32 and K = C + 273.14. For 25 C this gives 77 F and 298.14 K. The activation
        /// energy is not stored, so setActivationEnergy must be given the same value for the
        /// printed figure to match.
        /// </summary>
        public void setMkt(Double activationEnergy)
        {
            LittleMasterTableGridView littleMasterTableGridView = new LittleMasterTableGridView();
            littleMasterTableGridView.setLittleMasterTableModel(littleMasterTableModel);
            double mk = littleMasterTableGridView.calculateMKT(activationEnergy, 1);
            mktC = mk;
            mktF = mk * 1.8 + 32;
            mktK = mk + 273.14;
        }

        /// <summary>
        /// Labels the six min/max rows. Rows 1 and 3, and any index above 5, get an empty label.
        /// </summary>
        public string getRowHeader(int row)
        {
            switch (row)
            {
                case 0: return "Minimum";
                case 1: return "";
                case 2: return "Maximum";
                case 3: return "";
                case 4: return "Average";
                case 5: return "MKT";
                default: return "";
            }
        }
        
    }
}
