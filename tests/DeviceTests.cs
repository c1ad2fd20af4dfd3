/*
 * Runs the main window against a logger simulator listening on the port from App.config. The tests
 * check live readings, going offline and reconnecting, and the refusals for a wrong product code,
 * an old version and no logger at all. Logger starts the simulator when it is constructed and
 * stops it on Dispose, so each using block decides when a logger is present. Constants.OFFLINE is
 * the shared flag the tests read after each connect attempt.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LMView.Tests
{
    /// <summary>A logger simulator on the logger port, stopped when the test ends.</summary>
    sealed class Logger : IDisposable
    {
        public readonly LoggerSimulator.Simulator Simulator;

        /// <summary>The logger port of the program's App.config.</summary>
        public static int Port { get { return int.Parse(System.Configuration.ConfigurationManager.AppSettings["LOGGER_PORT"]); } }

        /// <summary>
        /// The defaults describe a logger the program accepts. Tests override one argument to make
        /// a connect fail, or pass readings and start to put a running batch on it.
        /// </summary>
        public Logger(string product = "411040", string serial = "LM000001", string version = "V2.00", int readings = 10, DateTime? start = null)
        {
            Simulator = new LoggerSimulator.Simulator(readings, start) { ProductCode = product, SerialNumber = serial, Version = version };
            Simulator.Start(Port);

        }

        /// <summary>The time on the simulator's clock: its batch's time zone (93, India Standard Time).</summary>
        public static DateTime Now
        {
            // Converts the local clock to India Standard Time by its Windows zone id, so expected
            // batch times line up with the simulator's clock whatever zone the test machine is in.
            get { return TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById("India Standard Time")); }
        }

        public void Dispose()
        {
            Simulator.Stop();
        }
    }

    [Collection("UI")]
    public class DeviceTests
    {
        private static string Shown(global::LMView.LMView view, string label)
        {
            return Ui.All(Ui.Get<SplitContainer>(view, "splitContainer2")).OfType<Label>().Single(l => l.Name == label).Text;
        }

        [Fact]
        public void ConnectsShowsLiveDataGoesOfflineAndConnectsAgain()
        {
            using (var logger = new Logger())
            {
                var view = Ui.Start();
                Assert.False(Constants.OFFLINE);
                Assert.True(Ui.Get<ToolStripButton>(view, "setupBatchButton").Enabled);
                Assert.Contains("Serial No. : LM000001", Shown(view, "info"));
                // The live labels start empty, so the pump waits for the first reading before any
                // value is compared.
                Ui.Pump(() => Shown(view, "temperature") != "");
                Assert.Equal("Temperature : 23.50 °C", Shown(view, "temperature"));
                Assert.Equal("Humidity : 45.00 %RH", Shown(view, "humidity"));

                // Changing the simulator's temperature must reach the label within the pump limit
                // of 15.
                logger.Simulator.Temperature = 30;
                Ui.Pump(() => Shown(view, "temperature") != "Temperature : 23.50 °C", 15);
                Assert.Equal("Temperature : 30.00 °C", Shown(view, "temperature"));

                Ui.Click(Ui.Get<ToolStripButton>(view, "goOfflineButton"));
                Assert.True(Constants.OFFLINE);
                Assert.False(Ui.Get<ToolStripButton>(view, "setupBatchButton").Enabled);
                Assert.Equal("No LittleMaster connected.", Shown(view, "info"));

                // Reconnecting may raise message boxes; they are collected and ignored, and only
                // the offline flag is checked.
                Ui.Boxes(() => Ui.Click(Ui.Get<ToolStripButton>(view, "connectToLMButton")));
                Assert.False(Constants.OFFLINE);
                view.Close();
            }
        }

        [Fact]
        public void RefusesAnUnknownProductAnOldVersionAndAMissingLogger()
        {
            var view = Ui.Start();
            // Each pair holds a factory for a logger that must be refused and the one message box
            // text expected. Each logger is disposed before the next is made, so the final attempt
            // below finds no logger listening.
            var refusals = new[]
            {
                Tuple.Create<Func<Logger>, string>(() => new Logger(product: "511040"), "Invalid Product code. Device doesnot connect."),
                Tuple.Create<Func<Logger>, string>(() => new Logger(version: "V1.50"), "Device version is lower than software version.\nUpdate Software for communication using this device.")
            };
            foreach (var refusal in refusals)
                using (refusal.Item1())
                {
                    var boxes = Ui.Boxes(() => Ui.Click(Ui.Get<ToolStripButton>(view, "connectToLMButton")));
                    Assert.True(Constants.OFFLINE);
                    Assert.Equal(new[] { refusal.Item2 }, boxes);
                }
            var missing = Ui.Boxes(() => Ui.Click(Ui.Get<ToolStripButton>(view, "connectToLMButton")));
            Assert.True(Constants.OFFLINE);
            Assert.Equal(new[] { "Error : C0009\nError Communicating With Device....\nSwitching To Offline Mode" }, missing);
            view.Close();
        }
    
        [Fact]
        public void ConnectingToALoggerWithARunningBatchSaysSo()
        {
            // The batch start is cut to the whole minute and set five minutes in the past, so with
            // 60 readings the batch is still running when the program connects. The expected stop
            // time is the start plus 59 minutes.
            DateTime now = Logger.Now, start = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0).AddMinutes(-5);
            var view = Ui.Start();
            using (new Logger(readings: 60, start: start))
            {
                var boxes = Ui.Boxes(() => Ui.Click(Ui.Get<ToolStripButton>(view, "connectToLMButton")));
                Assert.Equal(new[] { "Batch Batch0001  is Running\nStop time of the batch is " + start.AddMinutes(59).ToString("dd-MMM-yyyy HH:mm:ss") }, boxes);
                Assert.Contains("State : Running", Shown(view, "info"));
                view.Close();
            }
        }
    }
}
