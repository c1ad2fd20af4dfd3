/*
 * Tests PDF reporting end to end. Each test starts the main window, opens a batch file built by
 * LmFiles, and runs the report dialog through Report, which fills in the GenerateReport form and
 * answers the file dialog with a temporary path. Text then pulls the shown strings back out of the
 * PDF's page content, one line per text operator, so each assertion is a run of table cells joined
 * by newlines. Tests that change settings do so before the second report they write.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using System.Text.RegularExpressions;
using Xunit;

namespace LMView.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel. That matters because Ui.Boxes scans
    /// Application.OpenForms and would answer another test's dialogs.
    /// </summary>
    [Collection("UI")]
    public class ReportTests
    {
        /// <summary>Runs the PDF Report dialog; a null path answers Cancel in the file dialog.</summary>
        private static System.Collections.Generic.List<string> Report(global::LMView.LMView view, string pdf, string energy = "83.144", bool humidity = true, params global::LMView.Class.ReportConstants.ReportType[] sections)
        {
            // Ui.Boxes hands every modal form except a MyMessageBox to this callback, and returns
            // the texts of the message boxes that opened during the click.
            return Ui.Boxes(() => Ui.Call(view, "PDFReportButton_Click", null, EventArgs.Empty), form =>
            {
                if (form is global::LMView.GenerateReport)
                {
                    Ui.Find<TextBox>(form, "observation").Text = "Observed fine";
                    Ui.Find<TextBox>(form, "activationEnergy").Text = energy;
                    // The sections list is replaced only when sections are passed; otherwise the
                    // dialog keeps its own ticked list.
                    if (sections.Length > 0) // as a REPORTS_SEQUENCE naming these sections would list them
                    {
                        var list = Ui.Find<CheckedListBox>(form, "sections");
                        list.Items.Clear();
                        foreach (var section in sections)
                            list.Items.Add(section, true);
                    }
                    var channels = Ui.Find<CheckedListBox>(form, "channels");
                    for (int i = 0; i < channels.Items.Count; i++)
                        channels.SetItemChecked(i, humidity || !channels.Items[i].ToString().Contains("Humidity"));
                    Ui.Find<Button>(form, "generate").PerformClick();
                    // If the dialog is still open after Generate, closing it lets the modal
                    // PDFReportButton_Click return, so Boxes can finish.
                    if (form.Visible)
                        form.Close();
                }
                else if (pdf == null)
                    form.Close();
                else
                    Ui.SaveAs(form, pdf);
            });
        }


        /// <summary>The text the report's pages show, a line for each text operator.</summary>
        private static string Text(string pdf)
        {
            PdfReader reader = new PdfReader(pdf);
            StringBuilder text = new StringBuilder();
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                // ISO-8859-1 maps each byte to one char, so the regexes below see the content
                // stream byte for byte.
                string content = Encoding.GetEncoding("ISO-8859-1").GetString(reader.GetPageContent(page));
                foreach (Match shown in Regex.Matches(content, @"\[(.*?)\]\s*TJ|\((.*?)\)\s*Tj"))
                {
                    // Inside a TJ array only the parenthesised strings are text; kerning numbers
                    // between them are dropped. Escaped parentheses are restored first, and
                    // Regex.Unescape then resolves the remaining backslash escapes.
                    foreach (Match piece in Regex.Matches(shown.Value, @"\(((?:\\.|[^\\)])*)\)"))
                        text.Append(Regex.Unescape(piece.Groups[1].Value.Replace("\\(", "(").Replace("\\)", ")")));
                    text.AppendLine();
                }
            }
            return text.ToString();
        }

        [Fact]
        public void PdfReportHasEverySectionWithTheGridsNumbers()
        {
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(new LmFiles.Device()));
            string pdf = Ui.TempFile(".pdf");
            Report(view, pdf);
            string text = Text(pdf);

            foreach (string section in new[] { "Index", "Batch/Test Details :", "Summary Report", "Alarm Report", "Data Report", "Data Graph", "Tags", "Data Graph (2)", "Observation :" })
                Assert.Contains(section + "\n", text.Replace("\r", ""));
            Assert.Contains("SN000001\n20.50\n01-12-2026\n10:00:00\n23.00\n01-12-2026\n10:03:00\n21.68\n21.68 ± 0.99 \n21.74\n40.00", text.Replace("\r", ""));
            Assert.Contains("10:01:00\n21.00\n45.00", text.Replace("\r", ""));
            Assert.Contains("Observed fine", text);
            // Choosing Fahrenheit in the units dialog changes how the same view renders the next
            // report.
            Ui.Boxes(() => Ui.Call(view, "selectUnitsToolStripMenuItem_Click", null, EventArgs.Empty), form =>
            {
                Ui.Find<RadioButton>(form, "ckbTempF").Checked = true;
                Ui.Find<Button>(form, "btnOk").PerformClick();
            });
            string fahrenheit = Ui.TempFile(".pdf");
            Report(view, fahrenheit, "83.144", true, global::LMView.Class.ReportConstants.ReportType.SUMMARY_REPORT);
            // The spread scales by 9/5 without the offset: 0.99 × 1.8 ≈ 1.78.
            Assert.Contains("71.03 ± 1.78 \n71.13\n", Text(fahrenheit).Replace("\r", "")); // the MKT, 21.74 C, in F
            // The image count is taken from the raw bytes of the first, all-section report, not
            // from the Fahrenheit one.
            Assert.Equal(4, Regex.Matches( // two graph images, each with its alpha mask
                Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(pdf)), @"/Subtype\s*/Image").Count);
            view.Close();
        }

        [Fact]
        public void TwoDeviceReportCoversOnlyTheFilterRange()
        {
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(new LmFiles.Device(), new LmFiles.Device { Serial = "SN000002", Temps = new[] { 5.0, 6.0, 7.0, 8.0 } }));
            var data = Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable");
            data.filterMinDateTime = new DateTime(2026, 12, 1, 10, 1, 0);
            data.filterMaxDateTime = new DateTime(2026, 12, 1, 10, 2, 0);
            // The filter bounds take effect only after the tables are reloaded and the batch is
            // shown again. The assertions show both bounds as inclusive: 10:01 and 10:02 stay,
            // 10:00 and 10:03 go.
            view.loadDataTables();
            view.showBatchData(true);
            string pdf = Ui.TempFile(".pdf");
            Report(view, pdf, "83.144", false);
            string text = Text(pdf).Replace("\r", "");

            Assert.Contains("10:01:00\n21.00\n6.00\n", text); // the humidity channels unticked
            Assert.Contains("10:02:00\n22.25\n7.00\n", text);
            // Only the part from the Data Report heading up to the Tags heading is checked for
            // Humidity.
            string dataAndGraphs = text.Substring(text.IndexOf("LMView - Data Report\n"));
            Assert.DoesNotContain("Humidity", dataAndGraphs.Substring(0, dataAndGraphs.IndexOf("LMView - Tags\n")));
            Assert.DoesNotContain("10:03:00\n23.00", text);
            Assert.DoesNotContain("10:00:00\n20.50", text);
            // The second device's summary begins with 6.00, its lowest reading inside the range,
            // not 5.00 from 10:00.
            Assert.Contains("SN000002\n6.00\n", text);
            view.Close();
        }

        [Fact]
        public void TemperatureOnlyReportRefusesTextEnergyAndCancelWritesNothing()
        {
            var view = Ui.Start();
            // The device has only the 'T' sensor set, so no humidity channel exists to appear in
            // the report.
            Ui.Open(view, LmFiles.Write(new LmFiles.Device { Sensors = 'T', Product = "410040" }));
            string pdf = Ui.TempFile(".pdf");
            // A non-numeric energy yields only this message and no file.
            Assert.Equal(new[] { "Activation Energy value must be numeric." }, Report(view, pdf, "abc"));
            Assert.False(File.Exists(pdf));
            // Cancelling the file dialog must also leave no file behind.
            Report(view, null);
            Assert.False(File.Exists(pdf));

            Report(view, pdf);
            string text = Text(pdf).Replace("\r", "");
            Assert.Contains("SN000001\n20.50\n", text);
            Assert.DoesNotContain("Humidity", text);
            view.Close();
        }
    
        [Fact]
        public void StatisticsF0HoldTimeMktAndAlarmDataSectionsComputeFromTheReadings()
        {
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(new LmFiles.Device { Temps = new[] { 90, 105, 121.5, 122, 121.5, 110 }, Hums = new double[] { 45, 45, 45, 45, 45, 45 } }));
            string pdf = Ui.TempFile(".pdf");
            Report(view, pdf, "83.144", true, global::LMView.Class.ReportConstants.ReportType.AVERAGE_REPORT, global::LMView.Class.ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT,
                global::LMView.Class.ReportConstants.ReportType.STABILITY_UNIFORMITY_REPORT, global::LMView.Class.ReportConstants.ReportType.F0_FH_REPORT,
                global::LMView.Class.ReportConstants.ReportType.HOLD_TIME_REPORT, global::LMView.Class.ReportConstants.ReportType.MKT_REPORT, global::LMView.Class.ReportConstants.ReportType.ALARM_DATA_REPORT);
            string text = Text(pdf).Replace("\r", "");
            // Per record (10:01, 105 C and 45 %RH): min, max, max-min, average, population std. dev.
            Assert.Contains("10:01:00\n45.00\nCh 2\n105.00\nCh 1\n60.00\n75.00\n30.00\n", text);
            // Per channel: average 670 / 6, and the MKT at 83.144 kJ/mol.
            Assert.Contains("Ch 1\n90.00\n01-12-2026\n10:00:00\n122.00\n01-12-2026\n10:03:00\n111.67\n115.06\n", text);
            // F0 with z 10 at 121.1 C from the first reading above 100 C: 10^-1.61 + 10^0.04 + 10^0.09 + 10^0.04 + 10^-1.11.
            Assert.Contains("10:05:00\n3.53\n0.00\n", text);
            // Hold period at or above 121.1 C: 10:02 to 10:04, F0 10^0.04 + 10^0.09 + 10^0.04; a constant 45 never holds.
            Assert.Contains("Ch 1\n01-12-2026 10:02:00\n01-12-2026 10:04:00\n00:02:00\n3.42\nCh 2\n01-01-0001 00:00:00\n01-01-0001 00:00:00\n00:00:00\n0.00\n", text);
            // 115.06 C plus 273.15 gives 388.21 K, the same MKT shown in kelvin.
            Assert.Contains("MKT\n388.21\nDeg K", text);
            Assert.Contains("Formula for Lethality or Sterilization :\n", text); // the lethality graph's chapter, with no formula image
            // Hold-time acceptance with the dialog's default 00:15:00; stability over the channel averages.
            Assert.Contains("Sterilization Total Time\nMin.\n00:15:00\n00:00:00\n", text);
            // The values line up with the labels: stability 111.67 − 45.00 = 66.67, and uniformity
            // 83.50 − 67.50 = 16.00.
            Assert.Contains("Average\n111.67\n45.00\n---\nAverage Max\nAverage Min\nStability\nAverage Max\nAverage Min\nUniformity\n111.67\n45.00\n66.67\n83.50\n67.50\n16.00\n", text);
            // The search starts at the Alarm Data Report heading, so a 10:02 row elsewhere in the
            // document cannot satisfy it.
            Assert.Contains("10:02:00\n121.50\n45.00\n", text.Substring(text.IndexOf("LMView - Alarm Data Report\n")));
            view.Close();
        }
    
        [Fact]
        public void F0AndHoldTimeSectionsAreLeftOutWhenNoReadingReachesTheirTemperatures()
        {
            var view = Ui.Start();
            // The default readings stay between 20.50 and 23.00 and so never reach 100 C or 121.1
            // C.
            Ui.Open(view, LmFiles.Write(new LmFiles.Device { Sensors = 'T', Product = "410040" }));
            string pdf = Ui.TempFile(".pdf");
            Report(view, pdf, "83.144", true, global::LMView.Class.ReportConstants.ReportType.F0_FH_REPORT, global::LMView.Class.ReportConstants.ReportType.HOLD_TIME_REPORT,
                global::LMView.Class.ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT);
            string text = Text(pdf).Replace("\r", "");
            // The average summary section still appears, while both temperature-bound sections are
            // dropped rather than printed empty.
            Assert.Contains("Interval Calculations\n", text);
            Assert.DoesNotContain("Lethality Calculations", text);
            Assert.DoesNotContain("Hold Time Report", text);
            view.Close();
        }
    }
}
