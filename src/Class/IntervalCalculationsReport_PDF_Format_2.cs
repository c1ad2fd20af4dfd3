/*
 * Builds a device-grouped interval statistics table for a PDF report with iTextSharp. It first
 * replaces "UNDER" and "OVER" readings in the batch data with NaN, then computes per-channel
 * statistics. It writes one row per channel, with a shaded device heading row whenever the device
 * changes. In a combined report the table goes straight into the document; otherwise it is wrapped
 * in an unnumbered chapter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;


namespace LMView.Class
{
    class IntervalCalculationsReport_PDF_Format_2 : IntervalCalculationsReport
    {
        /// <summary>
        /// Margins are fractions of the page, scaled by width horizontally and by height
        /// vertically; both side margins use the right-margin fraction.
        /// </summary>
        private void SetMargins(Document document)
        {
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;

            document.SetMargins(
                width * this.Margins[ReportConstants.RIGHT_MARGIN_INDEX],
                width * this.Margins[ReportConstants.RIGHT_MARGIN_INDEX],
                height * this.Margins[ReportConstants.TOP_MARGIN_INDEX],
                height * this.Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);

            // A combined report gets a centred title with blank lines around it in place of a
            // chapter.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));

                Paragraph Title = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                Title.SetAlignment("CENTER");

                document.Add(Title);
                document.Add(new Paragraph("\n"));
            }
        }

        internal override void Generate(Document document)
        {
            try
            {
                this.SetMargins(document);

                // DataTable is a reference type, so this is the same table as BatchDataTable, and
                // the NaN edits below change the shared data.
                DataTable BatchDataTable_temp = BatchDataTable;

                foreach (DataColumn col in BatchDataTable_temp.Columns)
                {
                    // The matching rows are collected with ToList before any edits, so changing
                    // values does not disturb the query. Field<string> expects the column's values
                    // to be text.
                    List<DataRow> datForEdit = BatchDataTable_temp.AsEnumerable()
                     .Where(x => x.Field<string>(col.ColumnName) == "UNDER" ||
                                  x.Field<string>(col.ColumnName) == "OVER")
                     .ToList();

                    // "Invalid cast from 'System.String' to 'System.Double'.," Hence used double.NaN 
                    for (int i = 0; i < datForEdit.Count; i++) datForEdit[i][col.ColumnName] = Double.NaN;

                    // Committing after each column leaves the edited rows marked unchanged in the
                    // table.
                    BatchDataTable_temp.AcceptChanges();
                }

                Chapter calculationsChapter = new Chapter("", 1);
                calculationsChapter.NumberDepth = 0;
                Section calculationsParagraph = calculationsChapter.AddSection("", 0);

                // One column for the channel name plus one per statistics parameter.
                int columnCount = Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)).Length + 1;
                int rowCount = this.SelectedChannels.Length + 1;

                PdfPTable statisticsTable = new PdfPTable(columnCount);

                statisticsTable.WidthPercentage = 65f;
                statisticsTable.HorizontalAlignment = 1;
                statisticsTable.SpacingBefore = 3f;

                string[] headerColumns = new string[columnCount];
                int index = 0;

                headerColumns[index++] = "Channel";

                foreach (ReportConstants.ChannelStatisticsParameter value in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                {
                    headerColumns[index++] = ReportConstants.getChannelStatisticsLabel(value);
                }

                this.ReportFormat.createTableHeaders(statisticsTable, headerColumns);

                BatchChannelStatistics bcs = new BatchChannelStatistics(BatchDataTable_temp, AlarmDataTable, SelectedChannels);

                // cs[i] is read at the channel's column position, so the statistics must follow
                // ChannelDataTable's column order.
                ChannelStatistics[] cs = bcs.getFullBatchChannelStatistics();

                // Starting from an empty string means the first channel gets a device heading
                // unless its device text is itself empty.
                string previousDevice = "";

                for (int i = 0; i < this.ChannelDataTable.Columns.Count; i++)
                {
                    string txtDevice = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i].ToString();

                    // A heading is added only when the device text differs from the previous
                    // column, so channels group under one heading only if they sit next to each
                    // other.
                    if (txtDevice != previousDevice)
                    {
                        this.ReportFormat.createCell(statisticsTable, txtDevice, true, ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f, 8);
                        previousDevice = txtDevice;
                    }

                    string txt = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i].ToString();

                    this.ReportFormat.createCell(statisticsTable, txt, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);

                    foreach (ReportConstants.ChannelStatisticsParameter value in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                    {
                        string csvalue = "";

                        if (value == ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE_TIME || value == ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE_TIME)
                        {
                            // Time parameters are tick counts turned into DateTime text with
                            // invariant culture.
                            csvalue = new DateTime((long)cs[i].getParameterValue(value)).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            csvalue = string.Format(ReportInputs.GetPrecision, cs[i].getParameterValue(value));
                        }

                        // The unit must match this exact text. For such channels only the MKT cell
                        // is replaced by a dash; every other value is still shown.
                        if (this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i].ToString() == "Humidity (%RH)")
                        {
                            if (value == ReportConstants.ChannelStatisticsParameter.MKT)
                            {
                                csvalue = "-";
                            }
                        }

                        this.ReportFormat.createCell(statisticsTable, csvalue, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);
                    }
                }

                // In the combined case the chapter and section built above are never added.
                if (ReportInputs.IsCombineReport)
                    document.Add(statisticsTable);
                else
                {
                    calculationsParagraph.Add(statisticsTable);
                    document.Add(calculationsChapter);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Output is written only into a Document, so the string form is not supported.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
