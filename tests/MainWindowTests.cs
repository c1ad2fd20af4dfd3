/*
 * Checks the main window without a logger. It covers startup in offline mode with a file named in
 * UniversalFilePathToOpen.txt, opening a batch file into the table and grid, and refusing an
 * altered file. It also covers the device panel and unit choices for a two-device file, the layout
 * of the custom message box, and exit. Every file comes from LmFiles.Write, so the expected
 * columns, rows and values follow from the Device defaults. The assembly attribute runs all tests
 * one after another, because they share static state such as Constants.OFFLINE, open forms and the
 * saved settings.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LMView.Tests
{
    [Collection("UI")]
    public class MainWindowTests
    {
        [Fact]
        public void StartsOfflineWithDeviceButtonsOffAndOpensTheStartupFile()
        {
            string path = LmFiles.Write(new LmFiles.Device { Sensors = 'T', Product = "410040" });
            // The startup file is read from the working directory and deleted in finally, so later
            // tests start with no file to open.
            File.WriteAllText("UniversalFilePathToOpen.txt", path);
            try
            {
                var view = Ui.Start();
                // The file opens after startup, so the pump waits until the grid exists before
                // anything is checked.
                Ui.Pump(() => Ui.Get<object>(view, "dataGrid") != null);
                Assert.True(Constants.OFFLINE);
                Assert.Equal(Constants.getViewAuditTrailActivitys(), AuditTrail.Constants.ListOfApplicationEnumActivity);
                Assert.False(Ui.Get<ToolStripButton>(view, "setupBatchButton").Enabled);
                Assert.True(Ui.Get<ToolStripButton>(view, "downloadedBatchesButton").Enabled);
                DataTable data = Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable");
                // The four readings give four rows.
                Assert.Equal(4, data.Rows.Count);
                Assert.Equal(2, data.Columns.Count); // temperature only
                view.Close();
            }
            finally { File.Delete("UniversalFilePathToOpen.txt"); }
        }

        [Fact]
        public void OpensABatchFileIntoTheGridsAndEnablesTheDataButtons()
        {
            // The second reading, 20.4, is stored as 2040 and must read back exactly. The tag 90
            // seconds after the start adds a fifth row to the grid's data.
            var device = new LmFiles.Device { Temps = new[] { 20.5, 20.4, 22.25, 23.0 } };
            device.Tags.Add(new System.Collections.Generic.KeyValuePair<DateTime, double>(device.Start.AddSeconds(90), 25.5));
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(device));

            DataTable data = Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable");
            // Each column name joins the serial number, a line break, and the channel with its
            // unit.
            Assert.Equal(new[] { "Date And Time", "SN000001\nTemperature (C)", "SN000001\nHumidity (%RH)" }, data.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("01-12-2026 10:01:00", data.Rows[1][0]);
            Assert.Equal(20.4, double.Parse((string)data.Rows[1][1])); // stored as 2040, kept on its decimal step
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
            // Flips the lowest bit of the first reading's temperature, which sits at offset 1024 +
            // 4 after the marker and three date bytes, so the stored MD5 no longer matches the
            // contents.
            bytes[1024 + 4] ^= 1;
            File.WriteAllBytes(path, bytes);
            var view = Ui.Start();
            var boxes = Ui.Boxes(() => view.openDownloadedBatch(path));
            Assert.Contains("Can not open selected file. File is Altered.", boxes);
            // A refused file must leave no table loaded.
            Assert.Null(Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable"));
            view.Close();
        }
    }
}

namespace LMView.Tests
{
    [Collection("UI")]
    public class DevicePanelAndUnitTests
    {
        /// <summary>
        /// Writes both devices into one file. The second device differs in serial, operator and
        /// temperatures, so its columns can be told apart from the first device's.
        /// </summary>
        private static global::LMView.LMView OpenTwoDevices()
        {
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(new LmFiles.Device(), new LmFiles.Device { Serial = "SN000002", Operator = "Second", Temps = new[] { 5.0, 6.0, 7.0, 8.0 } }));
            return view;
        }

        /// <summary>
        /// Gets the node's check box through AdvTree's non-public Box property, then calls
        /// Control.OnClick on that box so the node's click handling runs as if the user had clicked
        /// it.
        /// </summary>
        private static void ClickNode(DevComponents.AdvTree.Node node)
        {
            var box = (CheckBox)typeof(DevComponents.AdvTree.Node).GetProperty("Box", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(node);
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void DevicePanelUntickRenameAndUpdateRebuildTheGrids()
        {
            var view = OpenTwoDevices();
            var panel = Ui.Get<SplitContainer>(view, "splitContainer2").Panel1;
            var tree = Ui.All(panel).OfType<DevComponents.AdvTree.AdvTree>().Single();
            Assert.Equal(new[] { "SN000001", "SN000002" }, tree.Nodes.Select(n => n.Text));

            // The editable text box named 0 belongs to the first device. Typing in it must rename
            // that device's column captions at once, while the second device's caption keeps its
            // own name.
            Ui.All(panel).OfType<DevComponents.DotNetBar.Controls.TextBoxX>().Single(t => t.Name == "0" && !t.ReadOnly).Text = "Renamed";
            DataTable data = Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable");
            Assert.Equal("SN000001\nRenamed\nHumidity (%RH)", data.Columns[2].Caption);
            Assert.StartsWith("SN000002\nSecond", data.Columns[3].Caption);

            // Unticking the second device changes the table only after the panel's single button
            // is pressed; after that, only the first device's two columns are left.
            ClickNode(tree.Nodes[1]);
            Ui.All(panel).OfType<DevComponents.DotNetBar.ButtonX>().Single().PerformClick();
            data = Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable");
            Assert.Equal(new[] { "SN000001\nRenamed\nTemperature (C)", "SN000001\nRenamed\nHumidity (%RH)" }, data.Columns.Cast<DataColumn>().Skip(1).Select(c => c.Caption));

            // Unticking the last selected device is refused with a message, and the node stays
            // checked.
            var boxes = Ui.Boxes(() => ClickNode(tree.Nodes[0]));
            Assert.Contains("At least one device selection required for tabular data.", boxes);
            Assert.True(tree.Nodes[0].Checked);
            view.Close();
        }

        [Fact]
        public void SelectUnitsRebuildsTheGridsInTheChosenUnits()
        {
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(new LmFiles.Device { Temps = new[] { 20.5, 20.3, 22.25, 23.0 } }));
            // The size is kept to check that rebuilding the grids does not resize the window.
            var size = view.Size;
            Ui.Boxes(() => Ui.Call(view, "selectUnitsToolStripMenuItem_Click", null, EventArgs.Empty), form =>
            {
                Ui.Find<RadioButton>(form, "ckbTempF").Checked = true;
                Ui.Find<RadioButton>(form, "chkDewPointC").Checked = true;
                Ui.Find<Button>(form, "btnOk").PerformClick();
            });
            DataTable data = Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable");
            // Fahrenheit replaces Celsius and dew point replaces humidity. The second reading
            // gives 20.3 × 1.8 + 32 = 68.54.
            Assert.Equal(new[] { "Date And Time", "SN000001\nTemperature (F)", "SN000001\nDew Point (C)" }, data.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("68.54", data.Rows[1][1]); // 20.3 C
            Ui.Boxes(() => Ui.Call(view, "calculateMKTButton_Click", null, EventArgs.Empty), form =>
            {
                // An activation energy of 83.144 recomputes the MKT row, which must also come out
                // in Fahrenheit.
                Ui.Find<TextBox>(form, "activationEnergy").Text = "83.144";
                Ui.Find<Button>(form, "ok").PerformClick();
            });
            Assert.Equal(new object[] { "--", "70.85", "-" }, Ui.Get<DataTable>(view, "dtMinMaxDataTable").Rows[5].ItemArray); // MKT 21.58 C in F
            Assert.Equal(size, view.Size);
            view.Close();
        }

        [Fact]
        public void MessageBoxShowsItsButtonsInsideTheBoxBelowTheWholeText()
        {
            System.Drawing.Rectangle client = System.Drawing.Rectangle.Empty, text = System.Drawing.Rectangle.Empty;
            System.Drawing.Size textSize = System.Drawing.Size.Empty;
            var buttons = new System.Collections.Generic.List<System.Drawing.Rectangle>();
            // ShowBox is modal and blocks the test, so a 50 ms timer polls for the visible box.
            // Once found, it records the label and button rectangles in the box's client
            // coordinates and closes the box by pressing the stop-and-download button, which must
            // return Retry.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                MyMessageBox box = Application.OpenForms.OfType<MyMessageBox>().FirstOrDefault(f => f.Visible);
                if (box == null)
                    return;
                timer.Stop();
                Label label = Ui.All(box).OfType<Label>().Single();
                client = box.ClientRectangle;
                text = box.RectangleToClient(label.RectangleToScreen(label.ClientRectangle));
                textSize = TextRenderer.MeasureText(label.Text, label.Font);
                foreach (Button button in Ui.All(box).OfType<Button>().Where(b => b.Visible))
                    buttons.Add(box.RectangleToClient(button.RectangleToScreen(button.ClientRectangle)));
                Ui.All(box).OfType<Button>().Single(b => b.Text == "Stop && Download").PerformClick();
            };
            timer.Start();
            Assert.Equal(DialogResult.Retry, MyMessageBox.ShowBox("Batch is Running\nWill You Like To...", "Batch", MyMessageBox.MyMessageButtons.StopBatch, MyMessageBox.MyMessageIcon.Question));
            // The label must be at least as large as its measured text and lie wholly inside the
            // box.
            Assert.True(text.Width >= textSize.Width && text.Height >= textSize.Height && client.Contains(text));
            Assert.Equal(3, buttons.Count);
            foreach (var button in buttons)
                Assert.True(client.Contains(button) && button.Top >= text.Bottom, button + " in " + client + " below " + text);
        }

        [Fact]
        public void ExitClosesTheProgram()
        {
            var view = Ui.Start();
            Ui.Click(Ui.Get<ToolStripButton>(view, "exitLMButton"));
            // The window may not be disposed at once, so the test pumps messages, with a limit of
            // 5, until it is disposed.
            Ui.Pump(() => view.IsDisposed, 5);
            Assert.True(view.IsDisposed);
        }
    }
}
