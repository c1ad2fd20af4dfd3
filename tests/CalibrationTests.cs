/*
 * Drives the admin-password and calibration dialogs of the main window against a simulated logger.
 * It also drives the ramp-test and job-card forms against a limits file written on the spot. Each
 * dialog is opened through Ui.Boxes, whose callback fills and presses the named controls, and the
 * returned message box texts are compared with the expected ones. The calibration test depends on
 * its order of steps. It removes the stored password file first, so calibration is refused until
 * UpdatePassword stores a password. The offset written later must show on the live temperature
 * label before restore brings the raw reading back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LMView.Tests
{
    [Collection("UI")]
    public class CalibrationTests
    {
        /// <summary>
        /// Deleted both before and after the calibration test, so the test starts with no stored
        /// admin password and leaves none behind for the tests that follow.
        /// </summary>
        private static readonly string PasswordFile = Path.Combine(Application.StartupPath, Constants.PASSWORD_FILE);


        /// <summary>
        /// Opens the update-password dialog through the button's click handler, types the current
        /// password and the new one twice, and returns the message box texts raised along the way.
        /// The dialog is closed here only if OK left it open, as after a wrong current password, so
        /// the call does not stay stuck on a modal form.
        /// </summary>
        private static System.Collections.Generic.List<string> UpdatePassword(global::LMView.LMView view, string current, string password)
        {
            return Ui.Boxes(() => Ui.Call(view, "updateAdminPassButton_Click", null, EventArgs.Empty), form =>
            {
                Ui.Find<TextBox>(form, "current").Text = current;
                Ui.Find<TextBox>(form, "password").Text = password;
                Ui.Find<TextBox>(form, "confirm").Text = password;
                Ui.Find<Button>(form, "ok").PerformClick();
                if (form.Visible)
                    form.Close();
            });
        }

        [Fact]
        public void CalibrateNeedsTheStoredAdminPasswordAndItsOffsetMovesTheLiveTemperature()
        {
            File.Delete(PasswordFile);
            try
            {
                using (new Logger())
                {
                    var view = Ui.Start();
                    // Opens the calibration dialog, enters the password and presses OK, then lets
                    // the caller act on the still-open form before closing it. Any message boxes
                    // go to whichever Ui.Boxes call wraps this action, which is why the refused
                    // attempts are wrapped again.
                    Action<string, Action<Form>> calibrate = (password, then) => Ui.Boxes(() => Ui.Call(view, "calibrateLMButton_Click", null, EventArgs.Empty), form =>
                    {
                        Ui.Find<TextBox>(form, "password").Text = password;
                        Ui.Find<Button>(form, "ok").PerformClick();
                        then(form);
                        form.Close();
                    });
                    // No password has been stored yet, so even the password about to be set is
                    // refused.
                    var refused = Ui.Boxes(() => calibrate("secret", form => { }));
                    Assert.Equal(new[] { "Invalid password." }, refused);

                    // With nothing stored, an empty current password is accepted and secret
                    // becomes the admin password. The next change gives a wrong current password
                    // and is refused, so other never takes effect and calibrate refuses it.
                    Assert.Equal(new[] { "Admin password updated." }, UpdatePassword(view, "", "secret"));
                    Assert.Equal(new[] { "Current password is wrong." }, UpdatePassword(view, "wrong", "other"));
                    Assert.Equal(new[] { "Invalid password." }, Ui.Boxes(() => calibrate("other", form => { })));

                    calibrate("secret", form =>
                    {
                        // With scale 1, an offset of 2 turns the simulator's 23.50 reading into
                        // 25.50, which the live label must reach within the pump limit of 15.
                        Ui.Find<TextBox>(form, "offset").Text = "2";
                        Ui.Find<Button>(form, "write").PerformClick();
                        Assert.StartsWith("Temperature : scale 1, offset 2", Ui.Find<Label>(form, "current").Text);
                    });
                    Func<string> shown = () => Ui.All(Ui.Get<SplitContainer>(view, "splitContainer2")).OfType<Label>().Single(l => l.Name == "temperature").Text;
                    Ui.Pump(() => shown() == "Temperature : 25.50 °C", 15);
                    Assert.Equal("Temperature : 25.50 °C", shown());

                    // Restore must bring the device's current temperature reading back to the
                    // simulator's raw 23.5, undoing the offset written above.
                    calibrate("secret", form => Ui.Find<Button>(form, "restore").PerformClick());
                    Assert.Equal(23.5, view.littleMasterMain.littleMasterDevice.getCurrentData()[0]);
                    view.Close();
                }
            }
            finally { File.Delete(PasswordFile); }
        }

        [Fact]
        public void RampTestAndJobCardRunTheirChecksOnTheLogger()
        {
            // The limits file is given to any form other than the job card itself, which here is
            // the file dialog behind the job card's limits button; the ramp test does not use it.
            string limits = Ui.TempFile(".xml");
            File.WriteAllText(limits, @"<LIMITS>
  <BATTERY_VOLTAGE_BEFORE_SWITCH_PRESSED><MINIMUM>3.0</MINIMUM><MAXIMUM>3.7</MAXIMUM></BATTERY_VOLTAGE_BEFORE_SWITCH_PRESSED>
  <BATTERY_VOLTAGE_AFTER_SWITCH_PRESSED><MINIMUM>2.9</MINIMUM><MAXIMUM>3.7</MAXIMUM><DIFERENCE>0.2</DIFERENCE></BATTERY_VOLTAGE_AFTER_SWITCH_PRESSED>
  <BATTERY_VOLTAGE_BEFORE_INSERTING_IN_LM><MINIMUM>3.0</MINIMUM><MAXIMUM>3.7</MAXIMUM></BATTERY_VOLTAGE_BEFORE_INSERTING_IN_LM>
  <CURRENT_OF_LM><LMVIEW>5</LMVIEW><LMTRANSIT>3</LMTRANSIT></CURRENT_OF_LM>
  <NO_OF_ERRORS><TEMPRATURE>0</TEMPRATURE><RH>0</RH><BATTERY>0</BATTERY><LRC>0</LRC></NO_OF_ERRORS>
</LIMITS>");
            using (new Logger())
            {
                var view = Ui.Start();
                string ramp = null;
                // The ramp test runs on the logger simulator's default readings, which the
                // expected result text repeats.
                Ui.Boxes(() => new RampTest().ShowDialog(), form => { Ui.Find<Button>(form, "run").PerformClick(); ramp = Ui.Find<Label>(form, "result").Text; form.Close(); });
                Assert.Equal("Ramp test passed: 23.50 C, 45.00 %RH, 3.55 V", ramp);

                string[] results = null;
                var boxes = Ui.Boxes(() => new LMJobCard_New(view).ShowDialog(), form =>
                {
                    if (!(form is LMJobCard_New))
                    {
                        Ui.SaveAs(form, limits);
                        return;
                    }
                    Ui.Find<Button>(form, "limits").PerformClick();
                    // Traced through these limits, 3.6 and 3.3 lie inside their ranges, but the
                    // drop between them is 0.3, above DIFERENCE 0.2. A current of 6 is above
                    // LMVIEW 5. These are the two FAIL lines and the two expected message boxes.
                    string[] values = { "3.6", "3.3", "3.5", "6" };
                    for (int i = 0; i < 4; i++)
                        Ui.Find<TextBox>(form, "value" + i).Text = values[i];
                    // Three points, each at temperature 25 with RH counts 1000, 2000 and 4000,
                    // feed the RH fit line checked after the nine PASS/FAIL lines.
                    int[] counts = { 1000, 2000, 4000 };
                    for (int i = 0; i < 3; i++)
                    {
                        Ui.Find<TextBox>(form, "temperature" + i).Text = "25";
                        Ui.Find<TextBox>(form, "rhCount" + i).Text = counts[i].ToString();
                    }
                    Ui.Find<Button>(form, "run").PerformClick();
                    results = Ui.Find<ListBox>(form, "results").Items.Cast<string>().ToArray();
                    form.Close();
                });
                Assert.Equal(new[] { "Not valid battery voltage. Replace the battery.", "Device current is too high." }, boxes);
                Assert.Equal(new[]
                {
                    "Battery before switch pressed : PASS", "Battery after switch pressed : PASS", "Battery drop on switch press : FAIL",
                    "Battery before inserting in LM : PASS", "Current of LM : FAIL", "Temperature errors : PASS", "RH errors : PASS",
                    "LRC errors : PASS", "Battery errors : PASS"
                }, results.Take(9));
                // Only the leading digits of the slope and the intercept at the end are compared,
                // so later digits of the slope are not checked.
                Assert.StartsWith("RH fit : slope -0.0110999999", results[9]);
                Assert.EndsWith(", intercept 86", results[9]);
                view.Close();
            }
        }
    }
}
