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
    [Collection("UI")]
    public class ReportTests
    {
        /// <summary>Runs the PDF Report dialog; a null path answers Cancel in the file dialog.</summary>
        private static System.Collections.Generic.List<string> Report(global::LMView.LMView view, string pdf, string energy = "83.144")
        {
            return Ui.Boxes(() => Ui.Call(view, "PDFReportButton_Click", null, EventArgs.Empty), form =>
            {
                if (form is global::LMView.GenerateReport)
                {
                    Ui.All(form).OfType<TextBox>().Single(t => t.Name == "observation").Text = "Observed fine";
                    Ui.All(form).OfType<TextBox>().Single(t => t.Name == "activationEnergy").Text = energy;
                    Ui.All(form).OfType<Button>().Single(b => b.Name == "generate").PerformClick();
                    if (form.Visible)
                        form.Close();
                }
                else if (pdf == null)
                    form.Close();
                else
                    Ui.SaveAs(form, pdf);
            });
        }

        private static string NewPdf()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
        }

        /// <summary>The text the report's pages show, a line for each text operator.</summary>
        private static string Text(string pdf)
        {
            PdfReader reader = new PdfReader(pdf);
            StringBuilder text = new StringBuilder();
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                string content = Encoding.GetEncoding("ISO-8859-1").GetString(reader.GetPageContent(page));
                foreach (Match shown in Regex.Matches(content, @"\[(.*?)\]\s*TJ|\((.*?)\)\s*Tj"))
                {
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
            string pdf = NewPdf();
            Report(view, pdf);
            string text = Text(pdf);

            foreach (string section in new[] { "Index", "Batch/Test Details :", "Summary Report", "Alarm Report", "Data Report", "Data Graph", "Tags", "Data Graph (2)", "Observation :" })
                Assert.Contains(section + "\n", text.Replace("\r", ""));
            Assert.Contains("SN000001\n20.50\n01-12-2026\n10:00:00\n23.00\n01-12-2026\n10:03:00\n21.68\n21.68 ± 0.99 \n21.74\n40.00", text.Replace("\r", ""));
            Assert.Contains("10:01:00\n21.00\n45.00", text.Replace("\r", ""));
            Assert.Contains("Observed fine", text);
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
            view.loadDataTables();
            view.showBatchData(true);
            string pdf = NewPdf();
            Report(view, pdf);
            string text = Text(pdf).Replace("\r", "");

            Assert.Contains("10:01:00\n21.00\n45.00\n6.00\n45.00", text);
            Assert.Contains("10:02:00\n22.25\n50.00\n7.00\n50.00", text);
            Assert.DoesNotContain("10:03:00\n23.00", text);
            Assert.DoesNotContain("10:00:00\n20.50", text);
            Assert.Contains("SN000002\n6.00\n", text);
            view.Close();
        }

        [Fact]
        public void TemperatureOnlyReportRefusesTextEnergyAndCancelWritesNothing()
        {
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(new LmFiles.Device { Sensors = 'T', Product = "410040" }));
            string pdf = NewPdf();
            Assert.Equal(new[] { "Activation Energy value must be numeric." }, Report(view, pdf, "abc"));
            Assert.False(File.Exists(pdf));
            Report(view, null);
            Assert.False(File.Exists(pdf));

            Report(view, pdf);
            string text = Text(pdf).Replace("\r", "");
            Assert.Contains("SN000001\n20.50\n", text);
            Assert.DoesNotContain("Humidity", text);
            view.Close();
        }
    }
}
