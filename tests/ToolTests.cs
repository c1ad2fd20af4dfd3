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
                    Ui.All(form).OfType<ComboBox>().Single(c => c.Name == "dateFormat").SelectedIndex = 2;
                    Ui.All(form).OfType<ComboBox>().Single(c => c.Name == "decimalFormat").SelectedIndex = 1;
                    Press(form, "ok");
                });
                Assert.Equal("MM-dd-yy HH:mm:ss", Constants.DATE_AND_TIME_FORMAT);
                var saved = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
                Assert.Equal("2", saved["DATE_FORMAT"].Value);
                Assert.Equal("1", saved["DCIMAL_FORMAT"].Value);
                Assert.Equal("12-01-26 10:01:00", Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable").Rows[1][0]);
            }
            finally
            {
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
                var from = Ui.All(form).OfType<DateTimePicker>().Single(p => p.Name == "from");
                var to = Ui.All(form).OfType<DateTimePicker>().Single(p => p.Name == "to");
                from.Value = to.Value.AddMinutes(1);
                Press(form, "ok");
                from.Value = new DateTime(2026, 12, 1, 10, 1, 0);
                to.Value = new DateTime(2026, 12, 1, 10, 2, 0);
                Press(form, "ok");
            });
            Assert.Equal(new[] { "From time must not be later than To time." }, boxes);
            Assert.Equal(2, Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable").Rows.Count);
            view.Close();
        }

        [Fact]
        public void MktCalculationRefusesTextAndRecalculatesTheMktRow()
        {
            var view = OpenOne();
            DataTable minMax = Ui.Get<DataTable>(view, "dtMinMaxDataTable");
            string before = string.Join(";", minMax.Rows.Cast<DataRow>().Last().ItemArray);
            var boxes = Ui.Boxes(() => Ui.Call(view, "calculateMKTButton_Click", null, EventArgs.Empty), form =>
            {
                var energy = Ui.All(form).OfType<TextBox>().Single(t => t.Name == "activationEnergy");
                energy.Text = "abc";
                Press(form, "ok");
                energy.Text = "300";
                Press(form, "ok");
            });
            Assert.Equal(new[] { "Activation Energy value must be numeric." }, boxes);
            Assert.NotEqual(before, string.Join(";", Ui.Get<DataTable>(view, "dtMinMaxDataTable").Rows.Cast<DataRow>().Last().ItemArray));
            view.Close();
        }
    }
}
