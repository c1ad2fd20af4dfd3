using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LMView.Tests
{
    [Collection("UI")]
    public class BatchTests
    {
        private static string NewLm()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lm");
        }

        /// <summary>Download Batch from LM; a null file answers No (new file), otherwise Yes (append).</summary>
        private static System.Collections.Generic.List<string> Download(global::LMView.LMView view, string file, bool append)
        {
            object before = Ui.Get<object>(view, "dataGrid");
            var boxes = Ui.Boxes(() => view.downloadStoredBatchFromLMButton_Click(null, EventArgs.Empty),
                dialog => Ui.SaveAs(dialog, file),
                text => text.StartsWith("Do you want to download") ? (append ? DialogResult.Yes : DialogResult.No) : DialogResult.OK);
            Ui.Pump(() => Ui.Get<object>(view, "dataGrid") != before, 10);
            return boxes;
        }

        [Fact]
        public void DownloadsTheStoredReadingsToANewFileThatOpens()
        {
            using (new Logger(readings: 5))
            {
                var view = Ui.Start();
                string file = NewLm();
                var boxes = Download(view, file, false);
                Assert.Contains("Download Successful.", boxes);
                Assert.True(new LittleMasterFile(file, "r").checkMD5());

                DataTable data = Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable");
                Assert.Equal(5, data.Rows.Count);
                var device = Ui.Get<LittleMasterFileData>(view, "littleMasterFileData").getLMDevices().Single();
                Assert.Equal(new[] { 20.0, 20.1, 20.2, 20.3, 20.4 }, device.BatchData[0]);
                Assert.Equal(new[] { 40.0, 40.5, 41.0, 41.5, 42.0 }, device.BatchData[1]);
                DateTime first = DateTime.ParseExact((string)data.Rows[0][0], Constants.DATE_AND_TIME_FORMAT, null);
                Assert.Equal(TimeSpan.FromMinutes(1), DateTime.ParseExact((string)data.Rows[1][0], Constants.DATE_AND_TIME_FORMAT, null) - first);
                view.Close();
            }
        }

        [Fact]
        public void AppendsASecondLoggerAndRefusesOneWhoseSettingsDiffer()
        {
            string file = NewLm();
            using (new Logger(readings: 5))
            {
                var view = Ui.Start();
                Download(view, file, false);
                view.Close();
            }
            using (new Logger(serial: "LM000002", readings: 5))
            {
                var view = Ui.Start();
                var boxes = Download(view, file, true);
                Assert.Contains("Download Successful.", boxes);
                var devices = Ui.Get<LittleMasterFileData>(view, "littleMasterFileData").getLMDevices();
                Assert.Equal(new[] { "LM000001", "LM000002" }, devices.Select(d => d.SerialNumber));
                Assert.Equal(5, devices[1].BatchData[0].Length);
                view.Close();
            }
            using (new Logger(serial: "LM000003", product: "410040", readings: 5))
            {
                var view = Ui.Start();
                Assert.Equal(new[] { "Do you want to download data in existing file.", "Can not download in this file. \nBecause device parameters does not match." },
                    Download(view, file, true));
                view.Close();
            }
        }
    }
}
