/*
 * These tests drive the main window against the simulated logger that Logger runs. They download a
 * batch into a new .lm file, append a second logger's batch, refuse a third logger with another
 * product code, set up alarms and a batch and then stop it, and set up the same batch on two
 * loggers in turn. Download and SetUp answer the dialogs and message boxes as a user would. The
 * checks then read the window's fields, the file, or the logger itself, through
 * refObject.objModbus or a new Modbus link.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LMView.Tests
{
    /// <summary>
    /// These tests share the UI collection with the audit tests because they share the window, the
    /// static link refObject.objModbus and the static Logger.Port, so xUnit must run them one at a
    /// time.
    /// </summary>
    [Collection("UI")]
    public class BatchTests
    {

        /// <summary>Download Batch from LM; a null file answers No (new file), otherwise Yes (append).</summary>
        private static System.Collections.Generic.List<string> Download(global::LMView.LMView view, string file, bool append)
        {
            // The grid object is captured before the download. Pump then keeps the UI running
            // until the dataGrid field refers to a different object, with 10 as its limit.
            object before = Ui.Get<object>(view, "dataGrid");
            // Only the question about downloading into an existing file gets Yes or No; every
            // other box is acknowledged with OK. The texts of all the boxes are returned for the
            // asserts.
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
                string file = Ui.TempFile(".lm");
                var boxes = Download(view, file, false);
                Assert.Contains("Download Successful.", boxes);
                Assert.True(new LittleMasterFile(file, "r").checkMD5());

                DataTable data = Ui.Get<LittleMasterDataTable>(view, "littleMasterDataTable");
                Assert.Equal(5, data.Rows.Count);
                var device = Ui.Get<LittleMasterFileData>(view, "littleMasterFileData").getLMDevices().Single();
                // The simulator stores reading n as 2000 + 10·(n mod 50) and 4000 + 50·(n mod 30)
                // hundredths. So readings 0 to 4 come out as 20.0 to 20.4 and 40.0 to 42.0.
                Assert.Equal(new[] { 20.0, 20.1, 20.2, 20.3, 20.4 }, device.BatchData[0]);
                Assert.Equal(new[] { 40.0, 40.5, 41.0, 41.5, 42.0 }, device.BatchData[1]);
                DateTime first = DateTime.ParseExact((string)data.Rows[0][0], Constants.DATE_AND_TIME_FORMAT, null);
                // The simulator's batch block sets a 60 s interval, so consecutive rows are one
                // minute apart.
                Assert.Equal(TimeSpan.FromMinutes(1), DateTime.ParseExact((string)data.Rows[1][0], Constants.DATE_AND_TIME_FORMAT, null) - first);
                view.Close();
            }
        }

        [Fact]
        public void AppendsASecondLoggerAndRefusesOneWhoseSettingsDiffer()
        {
            string file = Ui.TempFile(".lm");
            DateTime start = DateTime.Today.AddHours(-1); // the same batch on every logger
            using (new Logger(readings: 5, start: start))
            {
                var view = Ui.Start();
                Download(view, file, false);
                view.Close();
            }
            // Only the serial number differs from the first logger, so the append must add it as a
            // second device with five readings.
            using (new Logger(serial: "LM000002", readings: 5, start: start))
            {
                var view = Ui.Start();
                var boxes = Download(view, file, true);
                Assert.Contains("Download Successful.", boxes);
                var devices = Ui.Get<LittleMasterFileData>(view, "littleMasterFileData").getLMDevices();
                Assert.Equal(new[] { "LM000001", "LM000002" }, devices.Select(d => d.SerialNumber));
                Assert.Equal(5, devices[1].BatchData[0].Length);
                view.Close();
            }
            // Product 410040 differs from the default 411040. The simulator reports it in the
            // identity, and because its third digit is 0 it logs and reports humidity as zero. The
            // download must stop after the question, with the refusal as the only other box.
            using (new Logger(serial: "LM000003", product: "410040", readings: 5, start: start))
            {
                var view = Ui.Start();
                Assert.Equal(new[] { "Do you want to download data in existing file.", "Can not download in this file. \nBecause device parameters does not match." },
                    Download(view, file, true));
                view.Close();
            }
        }
    

        /// <summary>
        /// Fills the alarm dialog (alarm 1 at the given set point) and the batch dialog: operator,
        /// batch name, a 5 s interval, start in 8 seconds, stop an hour later.
        /// </summary>
        private static void SetUp(Form form, string setPoint, string batchName, int configureClicks = 1)
        {
            if (form is SetupAlarmOnLM)
            {
                Ui.Find<TextBox>(form, "setPoint0").Text = setPoint;
                Ui.Find<Button>(form, "next").PerformClick();
                // If the dialog is still open after Next, as it is after the range message, it is
                // closed here.
                if (form.Visible)
                    form.Close();
            }
            else if (form is SetupBatchOnLM)
            {
                // The logger's clock, in its zone, shown as the time there and in UTC.
                Assert.InRange(DateTime.Parse(Ui.Find<TextBox>(form, "txtBoxCurrentTime").Text), Logger.Now.AddSeconds(-3), Logger.Now.AddSeconds(3));
                Assert.InRange(DateTime.Parse(Ui.Find<TextBox>(form, "txtBoxCurrentUTCTime").Text), DateTime.UtcNow.AddSeconds(-3), DateTime.UtcNow.AddSeconds(3));
                Ui.Find<Button>(form, "cmdEdit").PerformClick();
                Ui.Find<TextBox>(form, "txtBoxID").Text = "Tester";
                Ui.Find<TextBox>(form, "txtBoxBatchName").Text = batchName;
                Ui.Find<NumericUpDown>(form, "secNumUpDown").Value = 5;
                Ui.Find<NumericUpDown>(form, "minNumUpDown").Value = 0;
                // Each of these buttons opens a SelectDateTime form that this same callback fills,
                // first for the start and then for the stop.
                Ui.Find<Button>(form, "btnStartDateTime").PerformClick();
                Ui.Find<Button>(form, "btnStopDateTime").PerformClick();
                for (int click = 0; click < configureClicks; click++)
                    Ui.Find<Button>(form, "cmdConfigureBatch").PerformClick();
                if (form.Visible)
                    form.Close();
            }
            else if (form.Name == "SelectDateTime")
            {
                var picker = Ui.Find<DateTimePicker>(form, "dateTimePicker");
                // A picker that already holds a time more than 30 minutes past the logger's clock,
                // but before 2090, is set one hour ahead, which serves as the stop. Any other
                // value is replaced by 8 s ahead, which serves as the start.
                picker.Value = picker.Value.Year < 2090 && picker.Value > Logger.Now.AddMinutes(30) ? Logger.Now.AddHours(1) : Logger.Now.AddSeconds(8);
                Ui.Find<Button>(form, "btnOK").PerformClick();
            }
        }

        [Fact]
        public void SetupBatchWritesAlarmsAndBatchThatTheLoggerLogsAndStopStopsIt()
        {
            using (var logger = new Logger())
            {
                var view = Ui.Start();
                var boxes = Ui.Boxes(() => Ui.Click(Ui.Get<ToolStripButton>(view, "setupBatchButton")), form => SetUp(form, "80", "Batch0002"));
                // 80 lies above the range the message names, so the first attempt must report it.
                Assert.Contains("Alarm 1 Set Point must be between -20 and 50.", boxes);

                // This time the set point of 30 is valid, and the warning about the current batch
                // is answered No. The reads below check what reached the logger.
                Ui.Boxes(() => Ui.Click(Ui.Get<ToolStripButton>(view, "setupBatchButton")), form => SetUp(form, "30", "Batch0002"),
                    text => text.StartsWith("Please ensure that current batch") ? DialogResult.No : DialogResult.OK);
                var device = view.littleMasterMain.littleMasterDevice;
                device.readBatchConfiguration();
                var config = device.getBatchConfiguration();
                // The name comes back from the 10-character name field, so the nine-character name
                // is padded with a space.
                Assert.Equal("Batch0002 ", config.getBatchName());
                Assert.Equal("Tester", config.getOperatorName());
                Assert.Equal(5, config.getInterval());
                Assert.Equal(30, config.getlstTempAlarmConfig()[0].getSetPoint());
                // 3600 s / 5 s gives 720 readings. The start is 8 s after the picker runs and the
                // stop one hour after it, which leaves about 3592 s, or 718 readings; the range
                // allows a few seconds either way.
                Assert.InRange(config.getNumberOfReadings(), 715, 722); // an hour of 5 s readings
                Assert.InRange(device.getDeviceRTC(), Logger.Now.AddSeconds(-3), Logger.Now.AddSeconds(3));

                System.Threading.Thread.Sleep(10000); // past the start, picked 8 s ahead
                // ReadLog maps file 0, record 256 to offset 0, the first record. Index 3 skips the
                // three length and type bytes of the file-record reply. About 2 s past the start,
                // (2 / 5) + 1 = 1 reading counts as logged, so the byte is the record's 0x4E
                // rather than 0xFF.
                byte[] log = refObject.objModbus.readFileRecord(0, 256, 4);
                Assert.Equal(0x4E, log[3]); // the first reading, logged from the start time

                // In the simulator, a write to the stop register sets the batch's stop time to its
                // own clock. The check below allows one second for that.
                Assert.Equal(new[] { "Sure You Want to Stop the batch?" }, Ui.Boxes(() => Ui.Call(view, "stopBatchButton_Click", null, EventArgs.Empty)));
                Assert.True(new DateTime(config.getStopTime()) <= Logger.Now.AddSeconds(1));
                System.Threading.Thread.Sleep(1100); // the stop time has whole seconds
                Assert.Equal(new[] { "Batch Is Not Running" }, Ui.Boxes(() => Ui.Call(view, "stopBatchButton_Click", null, EventArgs.Empty)));
                view.Close();
            }
        }
    
        /// <summary>
        /// Reads the 23 registers of the batch block at 48 (Simulator.BATCH), that is 46 bytes, and
        /// returns its first 10 bytes, the name field.
        /// </summary>
        private static string BatchName(com.gtek.modbus.util.modbus link)
        {
            return System.Text.Encoding.ASCII.GetString(link.readMultipleRegisters(48, 23), 0, 10);
        }

        [Fact]
        public void SetupOnMultipleDevicesWritesTheSameBatchToASecondLogger()
        {
            // second is declared outside the first using so that the logger started inside the
            // callback outlives it and is disposed by the second using.
            Logger second = null;
            int prompts = 0;
            string firstBatch = null;
            using (var first = new Logger())
            {
                var view = Ui.Start();
                Ui.Boxes(() => Ui.Click(Ui.Get<ToolStripButton>(view, "setupBatchMultipleDeviceButton")), form => SetUp(form, "30", "Batch0003", 2), text =>
                {
                    if (text.StartsWith("Please ensure that current batch"))
                        return DialogResult.No;
                    if (!text.StartsWith("Do you want setup batch on other device"))
                        return DialogResult.OK;
                    // prompts counts the questions about setting up another device. The first
                    // question swaps the loggers and answers OK; the second answers Cancel to end
                    // the set-up, so the count ends at 2.
                    if (prompts++ > 0)
                        return DialogResult.Cancel;
                    // The first logger's batch name is read while that logger still runs, and the
                    // link is closed before the logger is disposed. The second logger, with serial
                    // LM000002, is running before OK lets the app go on.
                    firstBatch = BatchName(refObject.objModbus);
                    refObject.objModbus.closeCommPort();
                    first.Dispose();
                    second = new Logger(serial: "LM000002");
                    return DialogResult.OK;
                });
                Assert.Equal("Batch0003 ", firstBatch);
                Assert.True(Constants.OFFLINE); // Cancel at the second prompt ends the set-up
                view.Close();
            }
            using (second)
            {
                Assert.Equal(2, prompts);
                // A new link to the LOGGER_HOST setting and Logger.Port reaches whichever logger
                // is running now. Its identity shows it is the second logger, and its batch block
                // holds the name the app wrote.
                var link = new com.gtek.modbus.util.modbus(System.Configuration.ConfigurationManager.AppSettings["LOGGER_HOST"], Logger.Port, Constants.MODBUS_DEVICE_ADDRESS, 2000);
                link.GetMEIInfo("60");
                Assert.Equal("LM000002", link.structDeciceId_1.SerialNumber);
                Assert.Equal("Batch0003 ", BatchName(link));
                link.closeCommPort();
            }
        }
    }
}
