/*
 * Exercises the tools of the main window on a one-device file from LmFiles. It covers date and
 * decimal formats, the time filter, MKT calculation, CSV export, editing readings into a new file,
 * the unit converter, and the About and Help commands. Each dialog is driven through Ui.Boxes,
 * whose callback fills controls and presses buttons by name, and the message boxes raised are
 * compared with the expected refusals. The formats test changes static Constants and the
 * executable's saved settings, so its finally block resets both to index 0 for the tests that
 * follow.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LMView.Tests
{
    [Collection("UI")]
    public class ToolTests
    {
        private static global::LMView.LMView OpenOne()
        {
            var view = Ui.Start();
            Ui.Open(view, LmFiles.Write(new LmFiles.Device()));
            return view;
        }

        /// <summary>
        /// Presses the one button with this name; Single throws if there is none or more than one.
        /// </summary>
        private static void Press(Form form, string name)
        {
            Ui.All(form).OfType<Button>().Single(b => b.Name == name).PerformClick();
        }

        [Fact]
        public void DataFormatsRebuildTheGridsAndKeepTheChoiceInTheSettings()
        {
            var view = OpenOne();
            try
            {
                Ui.Boxes(() => Ui.Call(view, "dateFormatsMenuItem_Click", null, EventArgs.Empty), form =>
                {
                    // Index 2 of the date formats is MM-dd-yy HH:mm:ss, so the second reading's
                    // time comes back in month-day-year order with a two-digit year.
                    Ui.Find<ComboBox>(form, "dateFormat").SelectedIndex = 2;
                    Ui.Find<ComboBox>(form, "decimalFormat").SelectedIndex = 1;
                    Press(form, "ok");
                });
                Assert.Equal("MM-dd-yy HH:mm:ss", Constants.DATE_AND_TIME_FORMAT);
                // The choice must also be stored in the executable's configuration file under
                // DATE_FORMAT and DCIMAL_FORMAT.
                var saved = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
                Assert.Equal("2", saved["DATE_FORMAT"].Value);
                Assert.Equal("1", saved["DCIMAL_FORMAT"].Value);
                Assert.Equal("12-01-26 10:01:00", Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable").Rows[1][0]);
            }
            finally
            {
                // Resets index 0 both in memory and in the settings even when an assertion fails,
                // since later tests expect the default formats.
                Constants.DATE_AND_TIME_FORMAT = Constants.dateFormats[0];
                Constants.DECIMAL_FORMAT = Constants.decimalFormats[0];
                Constants.UpdateAppSettings("DATE_FORMAT", "0");
                Constants.UpdateAppSettings("DCIMAL_FORMAT", "0");
                view.Close();
            }
        }

        [Fact]
        public void FilterKeepsTheRangeAndRefusesFromAfterTo()
        {
            var view = OpenOne();
            var boxes = Ui.Boxes(() => Ui.Call(view, "filterTabularDataButton_Click", null, EventArgs.Empty), form =>
            {
                var from = Ui.Find<DateTimePicker>(form, "from");
                var to = Ui.Find<DateTimePicker>(form, "to");
                // A From one minute after To is refused and the dialog stays open. The same form
                // is then given a valid range and OK is pressed again.
                from.Value = to.Value.AddMinutes(1);
                Press(form, "ok");
                from.Value = new DateTime(2026, 12, 1, 10, 1, 0);
                to.Value = new DateTime(2026, 12, 1, 10, 2, 0);
                Press(form, "ok");
            });
            Assert.Equal(new[] { "From time must not be later than To time." }, boxes);
            // Both ends of the range fall exactly on readings and both are kept, leaving the
            // readings one and two minutes after the start.
            Assert.Equal(2, Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable").Rows.Count);
            view.Close();
        }

        [Fact]
        public void MktCalculationRefusesTextAndRecalculatesTheMktRow()
        {
            var view = OpenOne();
            DataTable minMax = Ui.Get<DataTable>(view, "dtMinMaxDataTable");
            // The last min/max row is joined into one string so the values before and after the
            // calculation can be compared as a whole.
            string before = string.Join(";", minMax.Rows.Cast<DataRow>().Last().ItemArray);
            var boxes = Ui.Boxes(() => Ui.Call(view, "calculateMKTButton_Click", null, EventArgs.Empty), form =>
            {
                var energy = Ui.Find<TextBox>(form, "activationEnergy");
                // Non-numeric text is refused with a message and the dialog stays open for the
                // second try with 300.
                energy.Text = "abc";
                Press(form, "ok");
                energy.Text = "300";
                Press(form, "ok");
            });
            Assert.Equal(new[] { "Activation Energy value must be numeric." }, boxes);
            Assert.NotEqual(before, string.Join(";", Ui.Get<DataTable>(view, "dtMinMaxDataTable").Rows.Cast<DataRow>().Last().ItemArray));
            view.Close();
        }
    
        [Fact]
        public void ExportToCsvWritesTheBatchAlarmsReadingsAndMinMaxRows()
        {
            var view = OpenOne();
            string csv = Ui.TempFile(".csv");
            Ui.Boxes(() => Ui.Call(view, "exportMenuItem_Click", null, EventArgs.Empty), form =>
            {
                // Export raises both the MKT dialog, accepted as it stands, and a save dialog,
                // which is given the temporary path.
                if (form.Text == "Mean Kinetic Temperature Calculation")
                    Ui.All(form).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                else
                    Ui.SaveAs(form, csv);
            });
            string text = System.IO.File.ReadAllText(csv);
            Assert.Contains("Batch0001", text);
            Assert.Contains("'01-12-2026 10:01:00,21.00,45.00", text);
            Assert.Contains("A1,Low,Single,30,0:0", text);
            // The values follow from the Device defaults. Humidity averages (40 + 45 + 50 + 55) /
            // 4 = 47.50, the second reading 21.00 appears with its time, and the alarm line shows
            // the 30 alarm of the first temperature slot.
            Assert.Contains("Average,'--,'21.68,'47.50", text);
            Assert.Contains("MKT,'--,'21.74", text);
            Assert.DoesNotContain("\0", text); // the zone, operator and batch names without their padding
            view.Close();
        }

        [Fact]
        public void EditedReadingsAreSavedToANewFileThatReopens()
        {
            var view = OpenOne();
            string edited = Ui.TempFile(".lm");
            object before = Ui.Get<object>(view, "dataGrid");
            // Alt+Shift+E on the grid opens the edit form. Its save leads to a save dialog for the
            // new file, and the reopened file replaces the grid object the pump waits on.
            Ui.Boxes(() => Ui.Call(view, "dataGrid_KeyDown", null, new KeyEventArgs(Keys.E | Keys.Alt | Keys.Shift)), form =>
            {
                if (form is global::LMView.UI.UpdateLMData)
                {
                    var grid = Ui.All(form).OfType<DataGridView>().Single();
                    // Row 1 is the second reading; its temperature cell is found by the column
                    // name that joins serial and channel.
                    grid[grid.Columns["SN000001\nTemperature (C)"].Index, 1].Value = "30.5";
                    Ui.Find<Button>(form, "btnSave").PerformClick();
                }
                else
                    Ui.SaveAs(form, edited);
            });
            Ui.Pump(() => Ui.Get<object>(view, "dataGrid") != before);
            // The new file must carry a valid MD5 and show the edited 30.5 in place of the
            // original 21.0.
            Assert.True(new LittleMasterFile(edited, "r").checkMD5());
            Assert.Equal(30.5, double.Parse((string)Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable").Rows[1][1]));
            view.Close();
        }

        [Fact]
        public void UnitConverterShowsEveryUnit()
        {
            string result = null;
            var boxes = Ui.Boxes(() => new UnitConverter().ShowDialog(), form =>
            {
                // Non-numeric humidity is refused once; 50 is then converted and the result label
                // is read.
                Ui.Find<TextBox>(form, "humidity").Text = "x";
                Press(form, "convert");
                Ui.Find<TextBox>(form, "humidity").Text = "50";
                Press(form, "convert");
                result = Ui.Find<Label>(form, "result").Text;
                form.Close();
            });
            Assert.Contains("Temperature (F) : 77", result);
            Assert.Contains("Temperature (K) : 298.14", result);
            Assert.Contains("Dew Point (C) : 14.04", result);
            Assert.Equal(new[] { "Values must be numeric." }, boxes);
        }

        [Fact]
        public void AboutShowsTheVersionAndHelpSaysWhenItsFileIsMissing()
        {
            var view = Ui.Start();
            string about = null;
            var boxes = Ui.Boxes(() =>
            {
                // Both commands run in one action. About's form goes to the callback, which reads
                // its label and closes it, and Help's missing file raises the only message box.
                Ui.Call(view, "aboutLittleMasterMenuItem_Click", null, EventArgs.Empty);
                Ui.Call(view, "lmHelpButton_Click", null, EventArgs.Empty);
            }, form => { about = Ui.Find<Label>(form, "about").Text; form.Close(); });
            Assert.StartsWith("LMView", about);
            Assert.Contains("Version ", about);
            Assert.Equal(new[] { "Help file not found." }, boxes);
            view.Close();
        }
    }
}
