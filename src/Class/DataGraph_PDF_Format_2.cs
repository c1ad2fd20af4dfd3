/*
 * Renders a batch's line chart as a PNG into an iText PDF document, after replacing the UNDER and
 * OVER text markers in the batch data with NaN. SetMargins fixes the orientation, the margins and
 * a combined-report title. Generate then cleans the data, sizes and renders the chart through the
 * Graph helper, and builds a legend from the resulting series list. The cleanup writes into
 * BatchDataTable itself, so any later reader of that table sees NaN where the markers were.
 * Standalone output places the legend in a second chapter after the image, while combined reports
 * get the image alone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GraphicsUtility.CLASS;
using GraphicsUtility.UI;
using iTextSharp.text.pdf;
using ZedGraph;
using System;
using System.Drawing;
using System.Data;
using iTextSharp.text;

namespace LMView.Class
{
    class DataGraph_PDF_Format_2 : DataGraph
    {
        /// <summary>
        /// Margin sizes come from the page dimensions on entry, captured before the page is reset
        /// to landscape A4. Combined reports with at most MAXIMUM_CHANNELS_FOR_PORTRAIT columns
        /// besides the first switch to portrait A4 and set the inherited Width and Height to 550 by
        /// 350.
        /// </summary>
        private void SetMargins(Document document)
        {
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;
            document.SetPageSize(PageSize.A4.Rotate());
            document.SetMargins(
                width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            if (this.ReportInputs.IsCombineReport)
            {
                if ((BatchDataTable.Columns.Count - 1) <= ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                {
                    document.SetPageSize(PageSize.A4);
                    document.SetMargins(
                        width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                        width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                        height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                        height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

                    Width = 550;
                    Height = 350;
                }

                // Only a combined report gets a centred title here, framed by blank paragraphs.
                document.Add(new Paragraph("\n"));
                Paragraph ReportName1 = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                ReportName1.SetAlignment("CENTER");
                document.Add(ReportName1);
                document.Add(new Paragraph("\n"));
            }
        }
        internal override void Generate(iTextSharp.text.Document document)
        {

            try
            {
                SetMargins(document);

                // Processdt refers to the same DataTable object as BatchDataTable, not a copy, so
                // the edits below change the batch data seen elsewhere.
                DataTable Processdt = BatchDataTable;

                //Collect the under & Over values 
                #region Collect the under & Over values
                foreach (DataColumn col in Processdt.Columns)
                {
                    // This selects rows whose cell in this column is the string UNDER or OVER.
                    // Field<string> reads every cell as a string, so the cast succeeds only when
                    // the columns hold string values.
                    var photos = (from x in Processdt.AsEnumerable()
                                  where x.Field<string>(col.ColumnName) == "UNDER" | x.Field<string>(col.ColumnName) == "OVER"
                                  select x).ToList();

                    // The query result is materialised with ToList before any cell is edited.
                    // AcceptChanges then commits each column's edits before the next column is
                    // scanned.
                    for (int var = 0; var < photos.Count; var++)
                        photos[var][col.ColumnName] = double.NaN;
                    Processdt.AcceptChanges();
                }
                #endregion

                #region Graph Generation
                // The chart is 400 by 700 pixels by default, 400 by 550 in a combined report, and
                // 375 by 700 standalone when the header type is IMAGE. The combined check is
                // tested first, so it wins over the header type.
                int width = 400;
                int height = 700;

                if (this.ReportInputs.IsCombineReport)
                {
                    width = 400;
                    height = 550;
                }
                else if (ReportConstants.CurrentHeaderType == ReportConstants.HeaderType.IMAGE)
                {
                    width = 375;
                    height = 700;
                }

                GraphicsUtility.CLASS.Graph graphcontrol = new GraphicsUtility.CLASS.Graph();
                ZedGraphControl zgcontrol = null;

                // Markers are drawn only when a marker table exists and IsGraphWithMarker is true.
                // No annotation table is passed, unlike the chart in DataGraph_PDF_Format_1_3.
                if (MarkerDataTable == null || IsGraphWithMarker == false)
                    zgcontrol = graphcontrol.getGraph(Processdt, this.AlarmDataTable, null, "", GraphConstants.ChartType.Line, false, false, null, ReportConstants.DATE_TIME_FORMAT, 800, 600, true);
                else
                    zgcontrol = graphcontrol.getGraph(Processdt, this.AlarmDataTable, MarkerDataTable, "", GraphConstants.ChartType.Line, true, false, null, ReportConstants.DATE_TIME_FORMAT, 800, 600, true);
                // Height receives width and Width receives height, so the default chart is 400
                // pixels high by 700 wide.
                zgcontrol.Height = width;
                zgcontrol.Width = height;
                iTextSharp.text.Image gImage = iTextSharp.text.Image.GetInstance(ReportConstants.ToPng(zgcontrol.GetImage()));

                Chapter test = new Chapter("", 1);
                test.NumberDepth = 0;
                Section sec = test.AddSection("", 0);

                Chapter secChapter = new iTextSharp.text.Chapter("", 1);
                secChapter.NumberDepth = 0;
                Section ChapterSection = secChapter.AddSection("", 0);

                List<SeriesInfo> seriesInfo = graphcontrol.getSeriesInfo();

                // The legend is a ten-column grid with one cell per series in its plot colour.
                // Unlike DataGraph_PDF_Format_1_3, it carries no axis labels.
                Table legendTable = new Table(10);
                legendTable.Padding = 1;
                legendTable.TableFitsPage = true;
                legendTable.AutoFillEmptyCells = false;
                legendTable.Width = 98;
                legendTable.Border = 0;
                legendTable.SetAlignment("CENTER");


                foreach (SeriesInfo series in seriesInfo)
                {
                    iTextSharp.text.BaseColor backGroundColor = new iTextSharp.text.BaseColor(series.Color().ToArgb());
                    string sName = series.Name();

                    Chunk sChunk = new iTextSharp.text.Chunk(sName, iTextSharp.text.FontFactory.GetFont("Helvetica", 8, 0, backGroundColor));
                    Cell c = new iTextSharp.text.Cell(sChunk);
                    c.Leading = 10;
                    c.HorizontalAlignment = Element.ALIGN_MIDDLE;
                    c.Border = 0;
                    legendTable.AddCell(c);
                }


                // Combined reports add only the image. Standalone output indents the image section
                // 50 points and adds the legend chapter after it.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(gImage);
                }
                else
                {
                    sec.Add(gImage);
                    sec.Indentation = 50;
                    ChapterSection.Add(legendTable);
                    document.Add(test);
                    document.Add(secChapter);
                }
                #endregion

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
