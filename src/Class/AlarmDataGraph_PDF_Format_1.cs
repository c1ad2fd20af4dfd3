/*
 * Draws the alarm data as a ZedGraph line chart and places it in an iTextSharp PDF document, with
 * a colour-coded legend of the series. SetMargins runs first. It sets the page size and margins,
 * and in combined-report mode it writes a centred title, switching back to portrait A4 when there
 * are few channels. Generate then builds the chart from BatchAlarmDataTable and AlarmDataTable,
 * adding marker data only when asked. It renders the chart to a PNG image and adds either the
 * image alone (combined mode) or the image and legend in two unnumbered chapters. The text-only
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
    /// Class responsible to generate the Alarm Data Graph report shown in the format 1 of the pdf.
    /// </summary>
    internal class AlarmDataGraph_PDF_Format_1 : AlarmDataGraph
    {
        /// <summary>
        /// Setting the margin for the document
        /// </summary>
        private void SetMargins(Document document)
        {
            // Both dimensions are read before the size change below, so the margin fractions are
            // applied to the page size the document had on entry.
            float fWidth = document.PageSize.Width;
            float fHeight = document.PageSize.Height;

            // In iText a new page size and margins take effect from the next page, not the current
            // one.
            document.SetPageSize(PageSize.A4.Rotate());

            document.SetMargins(fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
               fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
               fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
               fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            //if the report has less no of chanels. then rotation not required.
            if (this.ReportInputs.IsCombineReport)
            {
                // Column 0 of the batch table is the timestamp, so the channel count is the column
                // count minus one; portrait is used when it does not exceed the limit.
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

                // The title block is written only for a combined report, with a blank line before
                // and after it.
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
                // Must run before any content is added, so that the page setup and title come
                // ahead of the chart.
                SetMargins(document);

                //size of graph image
                int iWidth = 375;
                // In combined mode these sizes are replaced just below.
                int iHeight = 700;

                if (this.ReportInputs.IsCombineReport)
                {
                    iWidth = 400;
                    iHeight = 550;
                }

                Graph graphCreator = new Graph();
                ZedGraphControl graph;

                // Marker data is used only when a marker table exists and markers were requested;
                // otherwise null and a false flag go to the graph builder.
                if (MarkerDataTable == null || !this.IsGraphWithMarker)
                    graph = graphCreator.getGraph(this.BatchAlarmDataTable, this.AlarmDataTable, null, String.Empty,
                                                  GraphConstants.ChartType.LINE, false, false, null,
                                                  ReportConstants.DATE_TIME_FORMAT);
                else
                    graph = graphCreator.getGraph(this.BatchAlarmDataTable, this.AlarmDataTable, MarkerDataTable, String.Empty,
                                                  GraphConstants.ChartType.LINE, true, false, null,
                                                  ReportConstants.DATE_TIME_FORMAT);


                // iWidth sets the control's Height and iHeight its Width, so the chart is 700 wide
                // by 375 high by default, or 550 wide by 400 high in combined mode.
                graph.Height = iWidth;
                graph.Width = iHeight;
                //Take the image and limit its size
                Image img = Image.GetInstance(ReportConstants.ToPng(graph.GetImage()));

                // Both chapters have empty titles, and NumberDepth 0 keeps iText from putting a
                // number in front of them.
                Chapter dataGraph = new Chapter(String.Empty, 1);
                dataGraph.NumberDepth = 0;

                Section section = dataGraph.AddSection(String.Empty, 0);

                Chapter dataGraph1 = new Chapter(String.Empty, 1);
                dataGraph1.NumberDepth = 0;

                Section section1 = dataGraph1.AddSection(String.Empty, 0);

                //Add Legends
                List<SeriesInfo> seriesInfoLst = graphCreator.getSeriesInfo();

                // With 10 columns, the legend starts a new row after every tenth series;
                // AutoFillEmptyCells false leaves a short last row unpadded. Width is 98 percent
                // of the page.
                Table legend = new Table(10);
                legend.Padding = 1;
                legend.TableFitsPage = true;
                legend.AutoFillEmptyCells = false;
                legend.Width = 98;
                legend.Border = PdfPCell.NO_BORDER;
                legend.SetAlignment("CENTER");

                foreach (SeriesInfo info in seriesInfoLst)
                {
                    // The text colour comes from the series' ARGB value, so each legend entry
                    // matches its line in the chart.
                    BaseColor bc = new BaseColor(info.Color().ToArgb());
                    Chunk channelName = new Chunk(info.Name(), FontFactory.GetFont("Helvetica", 8f, iTextSharp.text.Font.NORMAL, bc));

                    Cell cell = new Cell(channelName);
                    cell.Leading = 10f;
                    cell.HorizontalAlignment = Element.ALIGN_MIDDLE;
                    cell.Border = PdfPCell.NO_BORDER;
                    legend.AddCell(cell);
                }

                // In combined mode only the chart image is placed; the legend is built but not
                // added.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(img);
                }
                else
                {
                    // The image sits in the first chapter, indented 50 points, and the legend sits
                    // in the second.
                    section.Add(img);
                    section.Indentation = 50f;
                    section1.Add(legend);
                    document.Add(dataGraph);
                    document.Add(dataGraph1);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This report has no text form; callers must use the Document overload.
        /// </summary>
        internal override String Generate()
        {
            throw new NotSupportedException();
        }
    }
}
