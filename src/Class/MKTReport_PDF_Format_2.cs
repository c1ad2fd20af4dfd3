/*
 * Renders an MKT summary as a three-column PDF table of parameter, value and unit. Generate first
 * sizes the page through SetMargins, then adds a grey header row and an activation energy row. For
 * each column of MKTDataTable it adds four rows: a light grey row with the sensor tag and name
 * taken from the column caption, then the value from calculateMKT in Celsius, Fahrenheit and
 * Kelvin. The table goes straight into the document for a combined report, or into an unnumbered
 * chapter otherwise. Nothing is written when MKTDataTable is null, and any exception reaches the
 * caller.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;

namespace LMView.Class
{  
    class MKTReport_PDF_Format_2 : MKTReport
    {
        #region Constructor
        #endregion

        private void SetMargins(Document document)
        {
            // fHeight holds the page width and fWidth the height, both read before the switch to
            // A4, so margins are fractions of the size the document had on entry; e.g. a left
            // fraction of 0.05 on a 600-point-wide page gives 30 points.
            float fHeight = document.PageSize.Width;
            float fWidth = document.PageSize.Height;

            document.SetPageSize(PageSize.A4);
            document.SetMargins(fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                        fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                        fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                        fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            // In a combined report, the report name is written here as a centred title between
            // blank lines, ahead of the table.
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
           // A null table ends the method before the page size or margins are touched.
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
                // Cells fill rows left to right, so each group of three createCell calls below
                // forms one row; dropping a call would shift every later cell.
                PdfPTable tableBatchDetails = new PdfPTable(nColumnCount);
                tableBatchDetails.WidthPercentage = 65f;
                tableBatchDetails.HorizontalAlignment = Element.ALIGN_CENTER;
                tableBatchDetails.SpacingBefore = 3f;             

                PdfPTable tableBatchDetails_1 = new PdfPTable(nColumnCount);
                tableBatchDetails_1.WidthPercentage = 65f;
                tableBatchDetails_1.HorizontalAlignment = Element.ALIGN_CENTER;

                ReportFormat.createCell(tableBatchDetails, "Parameter", true,
                    ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.Gray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                ReportFormat.createCell(tableBatchDetails, "Value", true,
                     ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.Gray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                ReportFormat.createCell(tableBatchDetails, "Unit", true,
                    ReportConstants.DATA_TABLE_HEADER_FONT, BaseColor.Gray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                ReportFormat.createCell(tableBatchDetails, "Activation Energy", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                // Concatenating with an empty string gives ActivityEnergy's default string form.
                ReportFormat.createCell(tableBatchDetails, ReportInputs.ActivityEnergy + "", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                ReportFormat.createCell(tableBatchDetails, "K Cal/mol", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);


                for (int i = 0; i < MKTDataTable.Columns.Count; i++)
                {
                    // The caption must hold the tag and name separated by a newline. Without one,
                    // index 1 throws and the outer catch passes it on to the caller.
                    string sSensorTag = MKTDataTable.Columns[i].Caption.Split("\n".ToCharArray())[0];
                    string sSensorName = MKTDataTable.Columns[i].Caption.Split("\n".ToCharArray())[1];
                    // Fahrenheit and Kelvin come from the Celsius result as C * 1.8 + 32 and C +
                    // 273.15; e.g. 25 gives 77 and 298.15.
                    double dMKTInDegreeCelsius = calculateMKT(i);
                    double dMKTInDegreeCelsiusFormat = dMKTInDegreeCelsius;
                    double dMKTInDegreeFahrenheitFormat = (dMKTInDegreeCelsius * 1.8) + 32d;
                    double dMKTInKelvinFormat = dMKTInDegreeCelsius + 273.15d;

                    // The sensor heading row holds the tag, an empty middle cell, then the name,
                    // on light grey.
                    ReportFormat.createCell(tableBatchDetails, sSensorTag, true,
                    ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, 5, -1f, 3f);
                    ReportFormat.createCell(tableBatchDetails, "", true,
                    ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, 5, -1f, 3f);
                    ReportFormat.createCell(tableBatchDetails, sSensorName, true,
                    ReportConstants.TABLE_HEADER_FONT, BaseColor.LightGray, 0, 1, 5, -1f, 3f);

                    ReportFormat.createCell(tableBatchDetails, "MKT", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1f, 3f);
                    // The "F" format gives fixed-point text in the current culture, with that
                    // culture's default number of decimals.
                    ReportFormat.createCell(tableBatchDetails, string.Format("{0:F}", dMKTInDegreeCelsiusFormat), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1f, 3f);
                    ReportFormat.createCell(tableBatchDetails, "Deg C", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1f, 3f);

                    ReportFormat.createCell(tableBatchDetails, "MKT", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);
                    ReportFormat.createCell(tableBatchDetails, string.Format("{0:F}", dMKTInDegreeFahrenheitFormat), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);
                    ReportFormat.createCell(tableBatchDetails, "Deg F", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);

                    ReportFormat.createCell(tableBatchDetails, "MKT", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);
                    ReportFormat.createCell(tableBatchDetails, string.Format("{0:F}", dMKTInKelvinFormat), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);
                    ReportFormat.createCell(tableBatchDetails, "Deg K", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3f);                   

                }

                #region ADD TO DOCUMENT
                // A combined report gets the bare table; a stand-alone report gets it inside the
                // section of the unnumbered chapter.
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
                // A bare throw rethrows with the original stack trace intact.
                throw;
             
            }
        }

        internal override string Generate()
        {
            // Only the Document overload produces output; this string form always throws.
            throw new NotSupportedException();
        }
    }
}
