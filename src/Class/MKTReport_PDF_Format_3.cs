/*
 * Renders an MKT summary as a three-column PDF table, like the format 2 layout, but its header row
 * repeats on every page and the values can take a precision code per channel. After SetMargins,
 * Generate adds the Parameter/Value/Unit header and an activation energy row. It then adds four
 * rows per MKTDataTable column: the caption's tag and name, then calculateMKT's result in Celsius,
 * Fahrenheit and Kelvin. A fourth AlarmDataTable row overrides the default "F" formatting of all
 * three values. Combined reports take the table directly, others inside an unnumbered chapter; a
 * null MKTDataTable writes nothing, and exceptions reach the caller.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;

namespace LMView.Class
{  
    class MKTReport_PDF_Format_3 : MKTReport
    {
        #region Constructor
        #endregion

        private void SetMargins(Document document)
        {
            // Margins are fractions of the page size on entry, read before switching to A4: left
            // and right scale with the width held in fHeight, top and bottom with the height held
            // in fWidth.
            float fHeight = document.PageSize.Width;
            float fWidth = document.PageSize.Height;

            document.SetPageSize(PageSize.A4);
            document.SetMargins(fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                        fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                        fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                        fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            // A combined report gets its name as a centred title, with blank lines around it,
            // before the table.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));

                Paragraph paragraphReportName = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                paragraphReportName.SetAlignment("CENTER");

                document.Add(paragraphReportName);
                document.Add(new Paragraph("\n"));
            }
        }

        internal override void Generate(Document document)
        {
           // Returns before any layout change when there is no MKT table.
           if (MKTDataTable == null)
                return;

            try
            {
                SetMargins(document);

                // create a chapter
                Chapter chapterTemperatureProfile = new Chapter("", 1);

                // remove the chapter number
                chapterTemperatureProfile.NumberDepth = 0;

                // create a section within the chapter and
                Section sectionTemperatureProfile = chapterTemperatureProfile.AddSection("", 0);

                int nColumnCount = 3;
                PdfPTable tableBatchDetails = new PdfPTable(nColumnCount);
                tableBatchDetails.WidthPercentage = 65f;
                tableBatchDetails.HorizontalAlignment = Element.ALIGN_CENTER;
                tableBatchDetails.SpacingBefore = 3f;
                // Marks the first row (Parameter, Value, Unit) as a header that is repeated at the
                // top of each page the table spans.
                tableBatchDetails.HeaderRows = 1;

                PdfPTable tableBatchDetails_1 = new PdfPTable(nColumnCount);
                tableBatchDetails_1.WidthPercentage = 65f;
                tableBatchDetails_1.HorizontalAlignment = Element.ALIGN_CENTER;

                // Three columns means every three createCell calls make one row, so the order of
                // the calls below is the row layout.
                ReportFormat.createCell(tableBatchDetails, "Parameter", true,
                    ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.Gray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                ReportFormat.createCell(tableBatchDetails, "Value", true,
                     ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.Gray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                ReportFormat.createCell(tableBatchDetails, "Unit", true,
                    ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.Gray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                ReportFormat.createCell(tableBatchDetails, "Activation Energy", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                ReportFormat.createCell(tableBatchDetails, ReportInputs.ActivityEnergy + "", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                ReportFormat.createCell(tableBatchDetails, "K Cal/mol", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                // Declared outside the loop but assigned afresh for each column before use.
                string sMKTInDegreeCelsiusFormat;
                string sMKTInDegreeFahrenheitFormat;
                string sMKTInKelvinFormat;
                for (int i = 0; i < MKTDataTable.Columns.Count; i++)
                {                    
                    // The caption must be "tag\nname". A caption without a newline throws here,
                    // and the catch passes it on to the caller.
                    string sSensorTag = MKTDataTable.Columns[i].Caption.Split("\n".ToCharArray())[0];
                    string sSensorName = MKTDataTable.Columns[i].Caption.Split("\n".ToCharArray())[1];
                    double dMKTInDegreeCelsius = calculateMKT(i);
                    double dMKTInDegreeCelsiusFormat = dMKTInDegreeCelsius;
                    // Fahrenheit is C * 1.8 + 32 and Kelvin C + 273.15; e.g. 37 C gives 98.6 and
                    // 310.15.
                    double dMKTInDegreeFahrenheitFormat = (dMKTInDegreeCelsius * 1.8) + 32d;
                    double dMKTInKelvinFormat = dMKTInDegreeCelsius + 273.15d;

                    // The defaults use the "F" format in the current culture; the block below may
                    // replace all three.
                    sMKTInDegreeCelsiusFormat = string.Format("{0:F}", dMKTInDegreeCelsiusFormat);
                    sMKTInDegreeFahrenheitFormat = string.Format("{0:F}", dMKTInDegreeFahrenheitFormat);
                    sMKTInKelvinFormat = string.Format("{0:F}", dMKTInKelvinFormat);

                    // Row 3 of AlarmDataTable holds a numeric precision code per channel. A
                    // non-numeric entry makes int.Parse throw, and the outer catch passes it on to
                    // the caller.
                    if( AlarmDataTable.Rows.Count > 3 )
                    {
                        // The precision code is read at column i with no offset, so
                        // AlarmDataTable's columns must line up one to one with MKTDataTable's;
                        // the same code formats all three units. AlarmDataTable must be non-null
                        // here.
                        sMKTInDegreeCelsiusFormat = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][i].ToString())),
                                                                     dMKTInDegreeCelsiusFormat);

                        sMKTInDegreeFahrenheitFormat = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][i].ToString())),
                                                                     dMKTInDegreeFahrenheitFormat);

                        sMKTInKelvinFormat = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][i].ToString())),
                                                                     dMKTInKelvinFormat);
                    }

                    // The sensor heading row has the tag, an empty middle cell and the name on
                    // light grey.
                    ReportFormat.createCell(tableBatchDetails, sSensorTag, true,
                    ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, 5, -1f, 3f);
                    ReportFormat.createCell(tableBatchDetails, "", true,
                    ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, 5, -1f, 3f);
                    ReportFormat.createCell(tableBatchDetails, sSensorName, true,
                    ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, 5, -1f, 3f);

                    ReportFormat.createCell(tableBatchDetails, "MKT", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1f, 3f);
                    ReportFormat.createCell(tableBatchDetails, sMKTInDegreeCelsiusFormat, false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1f, 3f);
                    ReportFormat.createCell(tableBatchDetails, "Deg C", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1f, 3f);

                    ReportFormat.createCell(tableBatchDetails, "MKT", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);
                    ReportFormat.createCell(tableBatchDetails, sMKTInDegreeFahrenheitFormat, false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);
                    ReportFormat.createCell(tableBatchDetails, "Deg F", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                    ReportFormat.createCell(tableBatchDetails, "MKT", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);
                    ReportFormat.createCell(tableBatchDetails, sMKTInKelvinFormat, false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);
                    ReportFormat.createCell(tableBatchDetails, "Deg K", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);                   

                }

                #region ADD TO DOCUMENT
                // Combined reports add the bare table; stand-alone ones place it in the chapter's
                // section and add the chapter.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(tableBatchDetails);
                }
                else
                {
                    sectionTemperatureProfile.Add(tableBatchDetails);
                    document.Add(chapterTemperatureProfile);
                }
                #endregion
            }
            catch (Exception)
            {
                // Rethrowing keeps the original stack trace.
                throw;
             
            }
        }

        internal override string Generate()
        {
            // Only the Document overload renders; the string form always throws.
            throw new NotSupportedException();
        }
    }
}
