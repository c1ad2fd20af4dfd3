/*
 * Draws the alarm data as a ZedGraph line chart with annotations and places it in an iTextSharp
 * PDF document. Below the chart it adds a legend that tags each series with its axis, and a
 * five-column table built from the annotation text. SetMargins runs first. It sets up a landscape
 * page and, in combined-report mode, may switch to portrait and writes a centred title. Generate
 * passes AnnotationDataTable to the graph builder in both the marker and non-marker paths. It then
 * builds the legend and the annotation table. In combined mode only the image is added; otherwise
 * the image goes in one unnumbered chapter, and the legend and table go in a second. The text-only
 * Generate overload throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using GraphicsUtility.CLASS;
using GraphicsUtility.UI;
using ZedGraph;

namespace LMView.Class
{
    /// <summary>
    /// Class responsible to generate the Alarm Data Graph report, with the annotation table, shown in the format 1 of the pdf.
    /// </summary>
    internal class AlarmDataGraph_PDF_Format_1_3 : AlarmDataGraph
    {
        /// <summary>
        /// Setting the margin for the document
        /// </summary>
        private void SetMargins(Document document)
        {
            // The dimensions are captured before the size change, so the margin fractions scale
            // the page size the document had on entry; iText applies the new size from the next
            // page.
            float fWidth = document.PageSize.Width;
            float fHeight = document.PageSize.Height;

            document.SetPageSize(PageSize.A4.Rotate());

            document.SetMargins(fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
               fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
               fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
               fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            //if the report has less no of chanels. then rotation not required.
            if (this.ReportInputs.IsCombineReport)
            {
                // Column 0 is the timestamp, so this compares the number of channel columns
                // against the portrait limit.
                if ((BatchAlarmDataTable.Columns.Count - 1) <= ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                {
                    document.SetPageSize(PageSize.A4);

                    document.SetMargins(fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                       fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                       fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                       fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                    this.Width = 550;
                    this.Height = 350;
                }

                // For a combined report the title is framed by blank lines.
                document.Add(new Paragraph("\n"));

                Paragraph title = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");
                document.Add(title);

                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Generating the graph for the document.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                //size of graph image
                int iWidth = 375;
                // The control receives iWidth as its Height and iHeight as its Width, giving 700
                // by 375 by default, or 550 by 400 in combined mode.
                int iHeight = 700;

                if (this.ReportInputs.IsCombineReport)
                {
                    iWidth = 400;
                    iHeight = 550;
                }

                Graph graphCreator = new Graph();
                ZedGraphControl graph;

                // Unlike the plain format, the annotation table goes to the graph builder in both
                // branches; only the marker table and its flag depend on IsGraphWithMarker.
                if (MarkerDataTable == null || !this.IsGraphWithMarker)
                    graph = graphCreator.getGraph(this.BatchAlarmDataTable, this.AlarmDataTable, null, String.Empty,
                                                  GraphConstants.ChartType.LINE, false, false, this.AnnotationDataTable,
                                                  ReportConstants.DATE_TIME_FORMAT);
                else
                    graph = graphCreator.getGraph(this.BatchAlarmDataTable, this.AlarmDataTable, MarkerDataTable, String.Empty,
                                                  GraphConstants.ChartType.LINE, true, false, this.AnnotationDataTable, 
                                                  ReportConstants.DATE_TIME_FORMAT);


                graph.Height = iWidth;
                graph.Width = iHeight;
                //Take the image and limit its size
                Image img = Image.GetInstance(ReportConstants.ToPng(graph.GetImage()));

                Chapter dataGraph = new Chapter(String.Empty, 1);
                dataGraph.NumberDepth = 0;

                Section section = dataGraph.AddSection(String.Empty, 0);

                Chapter dataGraph1 = new Chapter(String.Empty, 1);
                dataGraph1.NumberDepth = 0;

                Section section1 = dataGraph1.AddSection(String.Empty, 0);

                //Add Legends
                List<SeriesInfo> seriesInfoLst = graphCreator.getSeriesInfo();

                Table legend = new Table(10);
                legend.Padding = 1;
                legend.TableFitsPage = true;
                legend.AutoFillEmptyCells = false;
                legend.Width = 98;
                legend.Border = PdfPCell.NO_BORDER;
                legend.SetAlignment("CENTER");

                foreach (SeriesInfo info in seriesInfoLst)
                {
                    BaseColor bc = new BaseColor(info.Color().ToArgb());

                    // Each legend entry gets two lines: the axis label, a line feed (char 10),
                    // then the series name. For example, a series on the second axis reads "Y2
                    // Axis", newline, name.
                    String strAxis = info.Name();

                    if (info.IsOnY2Axis())
                        strAxis = "Y2 Axis" + (char)10 + info.Name();
                    else
                        strAxis = "Y Axis" + (char)10 + info.Name();

                    Chunk channelName = new Chunk(strAxis, FontFactory.GetFont("Helvetica", 8f, iTextSharp.text.Font.NORMAL, bc));
                    Cell cell = new Cell(channelName);
                    cell.Leading = 10f;
                    cell.HorizontalAlignment = Element.ALIGN_MIDDLE;
                    cell.Border = PdfPCell.NO_BORDER;
                    legend.AddCell(cell);
                }

                // AnnotationDataTable must be non-null here; otherwise the exception is passed on
                // to the caller.
                int totalRecords = AnnotationDataTable.Rows.Count;

                // The annotation table has a fixed five columns, whatever the annotation text
                // holds.
                int colCount = 5;

                PdfPTable dataTable1 = new PdfPTable(colCount);
                dataTable1.WidthPercentage = 65;
                dataTable1.HorizontalAlignment = Element.ALIGN_CENTER;
                dataTable1.SpacingBefore = 3;
                // The header row repeats at the top of each page the table spans.
                dataTable1.HeaderRows = 1;  //1st row is considered as the header, while printing in the next apge

                // Create the header of the table
                String[] strHeader = new String[colCount];
                // The labels come from the values of PickReportParameter in declaration order. The
                // enum must have no more than five values, or the index runs past the array; with
                // fewer, the last entries stay null.
                int counter = 0;
                foreach (ReportConstants.PickReportParameter parameter in (ReportConstants.PickReportParameter[])Enum.GetValues(typeof(ReportConstants.PickReportParameter)))
                {
                    strHeader[counter++] = ReportConstants.getPickReportLabel(parameter);
                }
                this.ReportFormat.createTableHeaders(dataTable1, strHeader);

                for (int i = 0; i < AnnotationDataTable.Rows.Count; i++)
                {
                    // "\r\n" is listed first so that Split treats a Windows line break as one
                    // separator, not as "\r" followed by "\n" with an empty field between them.
                    String[] lineSeparators = new String[] { "\r\n", "\r", "\n" };

                    // Only column 2 of each annotation row is used; its lines become the table's
                    // columns. For example, "a\r\nb\nc" splits to a, b, c.
                    String[] separatedAnnotations = AnnotationDataTable.Rows[i][2].ToString().Split(lineSeparators, StringSplitOptions.None);

                    for (int j = 0; j < colCount; j++)
                    {
                        // Lines beyond the fifth are dropped, and missing lines give empty cells:
                        // a, b, c fills three cells, then two blanks.
                        if (separatedAnnotations.Length >= (j + 1))
                            this.ReportFormat.createCell(dataTable1, separatedAnnotations[j], false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8f);
                        else
                            this.ReportFormat.createCell(dataTable1, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, Element.ALIGN_MIDDLE, 8f);
                        
                    }
                }

                // The legend and the annotation table share this second unnumbered chapter.
                Chapter dataGraph2 = new Chapter(String.Empty, 1);
                dataGraph2.NumberDepth = 0;
                Section section2 = dataGraph2.AddSection(String.Empty, 0);

                // In combined mode the legend and annotation table are built but only the chart
                // image is placed.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(img);
                }
                else
                {
                    // A blank paragraph sits above the image, and the image is indented 50 points.
                    section.Add(new Paragraph(" "));
                    section.Add(img);
                    section.Indentation = 50f;
                    section2.Add(legend);
                    // A blank line separates the legend from the annotation table.
                    section2.Add(new Paragraph("\n"));
                    section2.Add(dataTable1);
                    document.Add(dataGraph);
                    document.Add(dataGraph2);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This report has no text form; only the Document overload produces output.
        /// </summary>
        internal override String Generate()
        {
            throw new NotSupportedException();
        }
    }
}
