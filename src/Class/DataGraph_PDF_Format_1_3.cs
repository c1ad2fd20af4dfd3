/*
 * Renders a batch's line chart as a PNG and writes it into an iText PDF document. In standalone
 * mode a colour-coded legend and a table of annotation text follow the chart. SetMargins runs
 * first and fixes the page orientation, the margins and, for combined reports, a centred title.
 * Generate then asks the Graph helper for a ZedGraph control, reads back its series list for the
 * legend, and splits each annotation row into table cells. The batch, alarm, marker and annotation
 * tables inherited from DataGraph must be filled before Generate is called, and the text-returning
 * Generate overload throws NotSupportedException.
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
using iTextSharp.text;

namespace LMView.Class
{
    class DataGraph_PDF_Format_1_3 : DataGraph
    {
        /// <summary>
        /// Margin sizes are fractions of the page size the document had on entry, read before
        /// SetPageSize changes it, so they do not follow the new orientation. Landscape A4 is the
        /// default. A combined report switches to portrait when the batch table has no more than
        /// MAXIMUM_CHANNELS_FOR_PORTRAIT columns besides its first.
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

                    // The portrait combined layout also sets the inherited Width and Height to 550
                    // by 350.
                    Width = 550;
                    Height = 350;
                }

                // Only combined reports get this centred report-name title framed by blank
                // paragraphs, and standalone output adds nothing here.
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

                // These are the pixel sizes for the rendered chart: 375 by 700 standalone and 400
                // by 550 in a combined report.
                int width = 375;
                int height = 700;

                if (this.ReportInputs.IsCombineReport)
                {
                    width = 400;
                    height = 550;
                }

                GraphicsUtility.CLASS.Graph graphcontrol = new GraphicsUtility.CLASS.Graph();
                ZedGraphControl zgcontrol = null;
                // Markers are drawn only when a marker table exists and IsGraphWithMarker is true;
                // otherwise null is passed together with a false marker flag.
                if (MarkerDataTable == null || IsGraphWithMarker == false)
                    zgcontrol = graphcontrol.getGraph(BatchDataTable, this.AlarmDataTable, null, "", GraphConstants.ChartType.Line, false, false, AnnotationDataTable, ReportConstants.DATE_TIME_FORMAT);
                else
                    zgcontrol = graphcontrol.getGraph(BatchDataTable, this.AlarmDataTable, MarkerDataTable, "", GraphConstants.ChartType.Line, true, false, AnnotationDataTable, ReportConstants.DATE_TIME_FORMAT);

                // Height receives width and Width receives height, so a standalone chart renders
                // 375 pixels high by 700 wide.
                zgcontrol.Height = width;
                zgcontrol.Width = height;

                // The control's bitmap is converted to PNG bytes and wrapped as an iText image, so
                // the PDF holds a raster snapshot of the chart rather than vector drawing.
                iTextSharp.text.Image gImage = iTextSharp.text.Image.GetInstance(ReportConstants.ToPng(zgcontrol.GetImage()));

                // Chapters with empty titles and NumberDepth 0 act as plain containers, so no
                // chapter numbers are printed.
                Chapter test = new Chapter("", 1);
                test.NumberDepth = 0;
                Section sec = test.AddSection("", 0);

                Chapter secChapter = new iTextSharp.text.Chapter("", 1);
                secChapter.NumberDepth = 0;
                Section ChapterSection = secChapter.AddSection("", 0);

                // The legend uses the series list read from the same Graph instance that built the
                // chart.
                List<SeriesInfo> seriesInfo = graphcontrol.getSeriesInfo();

                // The legend grid has ten columns and each series fills one cell, so an eleventh
                // series wraps onto a second row.
                Table legendTable = new Table(10);
                legendTable.Padding = 1;
                legendTable.TableFitsPage = true;
                legendTable.AutoFillEmptyCells = false;
                legendTable.Width = 98;
                legendTable.Border = 0;
                legendTable.SetAlignment("CENTER");


                foreach (SeriesInfo series in seriesInfo)
                {
                    // The series colour becomes the text colour of its legend entry, tying the
                    // label to its plotted line.
                    iTextSharp.text.BaseColor backGroundColor = new iTextSharp.text.BaseColor(series.Color().ToArgb());
                    string sName = series.Name();

                    // Each entry names the axis its series is plotted against, on its own line
                    // above the series name.
                    if (series.IsOnY2Axis())
                        sName = "Y2 Axis\n" + series.Name();
                    else
                        sName = "Y Axis\n" + series.Name();

                    Chunk sChunk = new iTextSharp.text.Chunk(sName, iTextSharp.text.FontFactory.GetFont("Helvetica", 8, 0, backGroundColor));
                    Cell c = new iTextSharp.text.Cell(sChunk);
                    c.Leading = 10;
                    c.HorizontalAlignment = Element.ALIGN_MIDDLE;
                    c.Border = 0;
                    legendTable.AddCell(c);
                }

                #region Annotation Report
                int totColumns = AnnotationDataTable.Rows.Count;
                // The annotation table has five columns. Header labels come from the
                // PickReportParameter enum in declaration order, so that enum must have at most
                // five members or the index runs past columschema.
                int collen = 5;
                iTextSharp.text.pdf.PdfPTable table = new iTextSharp.text.pdf.PdfPTable(collen);
                table.WidthPercentage = 65f;
                table.HorizontalAlignment = 1;
                table.SpacingBefore = 3f;
                table.HeaderRows = 1;

                String[] columschema = new string[collen];

                int orderIndex = 0;

                foreach (ReportConstants.PickReportParameter parameter in System.Enum.GetValues(typeof(ReportConstants.PickReportParameter)))
                {
                    columschema[orderIndex++] = ReportConstants.getPickReportLabel(parameter);
                }

                this.ReportFormat.createTableHeaders(table, columschema);

                // Creating Rows. String are splitted based on newline character
                for (int dRow = 0; dRow < AnnotationDataTable.Rows.Count; dRow++)
                {
                    string[] separator = { "\r\n", "\r", "\n" };
                    // A CRLF pair counts as one line break, as does a lone CR or LF.
                    var values = AnnotationDataTable.Rows[dRow][2].ToString().Split(separator, StringSplitOptions.None);

                    // Only column 2 of each annotation row is used. Its lines fill the five cells
                    // from left to right, lines beyond the fifth are dropped, and missing lines
                    // become empty cells. For example, a note with three lines gives three filled
                    // cells and two blanks.
                    for (int col = 0; col < collen; col++)
                    {
                        if (values.Length >= col + 1)
                            this.ReportFormat.createCell(table, values[col], false, ReportConstants.DATA_TABLE_TEXT_FONT, null, Cell.NO_BORDER, Cell.ALIGN_CENTER, Cell.ALIGN_MIDDLE, 8f);
                        else
                            this.ReportFormat.createCell(table, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, Cell.NO_BORDER, Cell.ALIGN_CENTER, Cell.ALIGN_MIDDLE, 8f);
                    }
                }
                #endregion



                Chapter AnnotationChapter = new iTextSharp.text.Chapter("", 1);
                AnnotationChapter.NumberDepth = 0;
                Section AnnChapterSection = AnnotationChapter.AddSection("", 0);

                // A combined report gets only the chart image. In standalone mode the image
                // section is indented 50 points, and the annotation chapter follows it holding the
                // legend, a blank line and the annotation table.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(gImage);
                }
                else
                {
                    sec.Add(new Paragraph(" "));
                    sec.Add(gImage);
                    sec.Indentation = 50;
                    AnnChapterSection.Add(legendTable);
                    AnnChapterSection.Add(new Paragraph("\n"));
                    AnnChapterSection.Add(table);

                    document.Add(test);
                    document.Add(AnnotationChapter);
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
