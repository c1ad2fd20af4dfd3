using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LMView.Tests
{
    [Collection("UI")]
    public class MainWindowTests
    {
        [Fact]
        public void StartsOfflineWithDeviceButtonsOffAndOpensTheStartupFile()
        {
            string path = LmFiles.Write(new LmFiles.Device());
            File.WriteAllText("UniversalFilePathToOpen.txt", path);
            try
            {
                var view = Ui.Start();
                Ui.Pump(() => Ui.Get<object>(view, "dataGrid") != null);
                Assert.True(Constants.OFFLINE);
                Assert.False(Ui.Get<ToolStripButton>(view, "setupBatchButton").Enabled);
                Assert.True(Ui.Get<ToolStripButton>(view, "downloadedBatchesButton").Enabled);
                Assert.Equal(4, Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable").Rows.Count);
                view.Close();
            }
            finally { File.Delete("UniversalFilePathToOpen.txt"); }
        }

        [Fact]
        public void OpensABatchFileIntoTheGridsAndEnablesTheDataButtons()
        {
            var device = new LmFiles.Device();
            device.Tags.Add(new System.Collections.Generic.KeyValuePair<DateTime, double>(device.Start.AddSeconds(90), 25.5));
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(device));

            DataTable data = Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable");
            Assert.Equal(new[] { "Date And Time", "SN000001\nTemperature (C)", "SN000001\nHumidity (%RH)" }, data.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("01-12-2026 10:01:00", data.Rows[1][0]);
            Assert.Equal(21.0, double.Parse((string)data.Rows[1][1]));
            Assert.Equal(45.0, double.Parse((string)data.Rows[1][2]));
            var grid = Ui.Get<DevComponents.DotNetBar.Controls.DataGridViewX>(view, "dataGrid");
            Assert.Equal(5, ((DataTable)grid.DataSource).Rows.Count); // four readings and the tag row
            Assert.True(Ui.Get<ToolStripButton>(view, "viewGraphButton").Enabled);
            Assert.True(Ui.Get<ToolStripButton>(view, "PDFReportButton").Enabled);
            view.Close();
        }

        [Fact]
        public void RefusesAFileChangedAfterItWasWritten()
        {
            string path = LmFiles.Write(new LmFiles.Device());
            byte[] bytes = File.ReadAllBytes(path);
            bytes[1024 + 4] ^= 1;
            File.WriteAllBytes(path, bytes);
            var view = Ui.Start();
            var boxes = Ui.Boxes(() => view.openDownloadedBatch(path));
            Assert.Contains("Can not open selected file. File is Altered.", boxes);
            Assert.Null(Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable"));
            view.Close();
        }
    }
}
