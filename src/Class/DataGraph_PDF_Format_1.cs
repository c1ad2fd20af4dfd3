/*
 * Renders the data graph into a PDF as a ZedGraph chart image followed by a colour-coded legend of
 * series names. SetMargins first sets A4 landscape; in combined-report mode it switches to
 * portrait when the channels fit and adds a centred title. Generate asks Graph.getGraph for a
 * scatter chart of BatchDataTable and AlarmDataTable, including MarkerDataTable only when markers
 * are requested. It then sizes the control, converts its image to PNG and wraps it as an iText
 * image. In combined mode only the image is added; otherwise the image and the legend each go in
 * their own unnumbered chapter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GraphicsUtility.CLASS;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using GraphicsUtility.UI;



namespace LMView.Class
{
    class DataGraph_PDF_Format_1 : DataGraph
    {
        
        private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            // Landscape is the default, and only the combined path below can override it. The
            // margins use the page size in effect before this call.
            document.SetPageSize(PageSize.A4.Rotate());
            document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            if (this.ReportInputs.IsCombineReport)
            {
                // Column 0 is excluded from the channel count. The portrait path also records 550
                // by 350 in Width and Height.
                if ((BatchDataTable.Columns.Count - 1) <= ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                {
                    document.SetPageSize(PageSize.A4);
                    document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                        pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                        pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                        pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                    this.Width = 550;
                    this.Height = 350;
                }
                document.Add(new Paragraph("\n"));
                Paragraph reportTitle = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                reportTitle.SetAlignment("CENTER");
                document.Add(reportTitle);
                document.Add(new Paragraph("\n"));
            }
        }

        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                // Size given to the chart control: 700 by 375 normally, or 550 by 400 in combined
                // mode.
                int height = 375;
                int width = 700;
                if (this.ReportInputs.IsCombineReport)
                {
                    height = 400;
                    width = 550;
                }
                Graph graph = new Graph();
                ZedGraph.ZedGraphControl zedGraphControl = null;
                // Markers are drawn only when a marker table exists and IsGraphWithMarker is set;
                // the sixth argument is true only on that path.
                if (MarkerDataTable == null || !IsGraphWithMarker)
                    zedGraphControl =
                        graph.getGraph(BatchDataTable, this.AlarmDataTable, null, "", GraphConstants.ChartType.Scatter, false,
                                       false, null, ReportConstants.DATE_TIME_FORMAT);
                else
                    zedGraphControl =
                            graph.getGraph(BatchDataTable, this.AlarmDataTable, MarkerDataTable, string.Empty,
                                            GraphConstants.ChartType.Scatter, true, false, null, ReportConstants.DATE_TIME_FORMAT);

                zedGraphControl.Height = height;
                zedGraphControl.Width = width;
                // The chart is rendered at the size set above, converted to PNG bytes by
                // ReportConstants.ToPng and loaded as an iText image.
                iTextSharp.text.Image invImage = Image.GetInstance(
                                                          ReportConstants.ToPng(zedGraphControl.GetImage()));
                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;
                Section section = chapter.AddSection("", 0);
                Chapter chapter1 = new Chapter("", 1);
                chapter1.NumberDepth = 0;
                Section section1 = chapter1.AddSection("", 0);

                // Read after getGraph, so it lists the series of the chart just built.
                List<SeriesInfo> listSeriesName = graph.getSeriesInfo();

                // Ten columns: series names fill across the row and wrap to a new row after every
                // ten.
                Table table = new Table(10);
                table.Padding = 1;
                table.TableFitsPage = true;
                table.AutoFillEmptyCells = false;
                table.Width = 98;
                table.Border = 0;
                table.SetAlignment("CENTER");

                foreach (SeriesInfo series in listSeriesName)
                {
                    // Each name is drawn in its series colour, so the legend matches the chart.
                    BaseColor colorSeries = new BaseColor(series.Color().ToArgb());
                    Chunk chunk = new Chunk(series.Name(), FontFactory.GetFont("Helvetica", 8, Font.NORMAL, colorSeries));

                    Cell cell3 = new Cell(chunk);
                    cell3.Leading = 10;
                    cell3.HorizontalAlignment = Element.ALIGN_MIDDLE;
                    cell3.Border = 0;
                    table.AddCell(cell3);

                }

                // The legend table is added only in the chapter layout; combined reports get the
                // image alone.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(invImage);
                }
                else
                {
                    section.Add(invImage);
                    // Indents the image 50 points within its section.
                    section.Indentation = 50;
                    section1.Add(table);
                    document.Add(chapter);
                    document.Add(chapter1);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
