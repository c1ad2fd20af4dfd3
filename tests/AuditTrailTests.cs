/*
 * Each test runs against the main window through the Ui helpers, and first points AppDatabase at a
 * new temporary XML store so rows left by other tests cannot show up. Menu handlers are called by
 * name, and callbacks answer the dialogs they open by reading or filling their grids and pressing
 * their buttons. The tests check the audit viewer, a backup and restore round trip, saving of
 * users, authorised activities and settings, and a logout with nobody logged in.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.dalrodor.databaseutil;
using Xunit;

namespace LMView.Tests
{
    /// <summary>
    /// Putting these tests in the UI collection makes xUnit run them one at a time together with
    /// the batch tests. That matters because AppDatabase.FileName and Constants.OFFLINE are static,
    /// and tests change both.
    /// </summary>
    [Collection("UI")]
    public class AuditTrailTests
    {
        /// <summary>
        /// Load is called after the name is set so the shared instance switches to the new store.
        /// The name is returned so a test can check later that saving created the file.
        /// </summary>
        private static string UseNewStore()
        {
            AppDatabase.FileName = Ui.TempFile(".xml");
            AppDatabase.GetInstance().Load();
            return AppDatabase.FileName;
        }

        /// <summary>
        /// Returns the DataTable bound to the one grid of the form that open shows, then closes
        /// that form. Single fails the test if the form has no grid or several, and the result
        /// stays null if no form appears.
        /// </summary>
        private static DataTable Shown(Action open)
        {
            DataTable shown = null;
            Ui.Boxes(open, form => { shown = (DataTable)Ui.All(form).OfType<DataGridView>().Single().DataSource; form.Close(); });
            return shown;
        }

        /// <summary>Types the values into the grid's new row, cell by cell, as a user would.</summary>
        private static void Type(DataGridView grid, params string[] values)
        {
            grid.Focus();
            grid.CurrentCell = grid[0, grid.NewRowIndex];
            for (int i = 0; i < values.Length; i++)
            {
                // The row is taken from the current cell rather than from NewRowIndex. Once a
                // value goes into the new row, the grid can add another new row below it, and
                // NewRowIndex would then point there and split the values across two rows.
                grid.CurrentCell = grid[i, grid.CurrentCell.RowIndex];
                grid.BeginEdit(true);
                grid.EditingControl.Text = values[i];
            }
        }

        [Fact]
        public void TheViewerListsStoredEntriesAndRestoreBringsABackupBack()
        {
            UseNewStore();
            var view = Ui.Start();
            // The expected row below shows the viewer rendering the ticks as date-and-time text
            // and the activity as its enum name, with the other arguments in the remaining columns
            // in order.
            AuditTrailADO.getInstance().saveAuditActivity(new DateTime(2026, 12, 1, 10, 0, 0).Ticks, "7", com.dalrodor.audittrail.enumActivity.Logout, "admin logged out.", "", "");
            DataTable entries = Shown(() => Ui.Call(view, "viewAuditTrailMenuItem_Click", null, EventArgs.Empty));
            Assert.Equal(new object[] { "2026-12-01 10:00:00", "7", "Logout", "admin logged out.", "", "" }, entries.Rows.Cast<DataRow>().Single().ItemArray);

            // The backup goes to its own temporary file, named through the save dialog, so
            // switching stores below leaves it in place.
            string backup = Ui.TempFile(".xml");
            Ui.Boxes(() => Ui.Call(view, "databaseBackupMenuItem_Click", null, EventArgs.Empty), dialog => Ui.SaveAs(dialog, backup));
            UseNewStore();
            // After the switch the viewer must be empty, so the entry seen after the restore can
            // only have come from the backup.
            Assert.Empty(Shown(() => Ui.Call(view, "viewAuditTrailMenuItem_Click", null, EventArgs.Empty)).Rows);
            Ui.Boxes(() => Ui.Call(view, "databaseRestoreMenuItem_Click", null, EventArgs.Empty), dialog => Ui.SaveAs(dialog, backup));
            Assert.Equal("admin logged out.", Shown(() => Ui.Call(view, "viewAuditTrailMenuItem_Click", null, EventArgs.Empty)).Rows[0]["Text"]);
            view.Close();
        }

        [Fact]
        public void UsersActivityAndConfigurationSaveWhatTheyShowAndChangePasswordNeedsALogin()
        {
            string store = UseNewStore();
            var view = Ui.Start();
            Ui.Boxes(() => Ui.Call(view, "usersMenuItem_Click", null, EventArgs.Empty), form =>
            {
                // The typed values fill the grid's columns in order; the second one becomes the
                // LoginID checked at the end.
                Type(Ui.All(form).OfType<DataGridView>().Single(), "1", "operator", "pw");
                Ui.All(form).OfType<Button>().Single(b => b.Text == "&Save").PerformClick();
            });
            Ui.Boxes(() => Ui.Call(view, "activityMenuItem_Click", null, EventArgs.Empty), form =>
            {
                var list = Ui.All(form).OfType<CheckedListBox>().Single();
                // The list offers one item per activity constant. Checking the first one should
                // store an Authorization row holding its name and True.
                Assert.Equal(Constants.getAuditTrailActivitys().Count, list.Items.Count);
                list.SetItemChecked(0, true);
                Ui.All(form).OfType<Button>().Single(b => b.Text == "&Save").PerformClick();
            });
            Ui.Boxes(() => Ui.Call(view, "configurationMenuItem_Click", null, EventArgs.Empty), form =>
            {
                Type(Ui.All(form).OfType<DataGridView>().Single(), "Plant", "North");
                Ui.All(form).OfType<Button>().Single(b => b.Text == "&Save").PerformClick();
            });
            string said = null;
            // Every form that opens is closed. said keeps the title of the last form that is not
            // the password dialog.
            Ui.Boxes(() => Ui.Call(view, "changePasswordMenuItem_Click", null, EventArgs.Empty), form => { if (!(form is global::AuditTrail.UpdatePassword)) said = form.Text; form.Close(); });
            Assert.Equal("Change Password", said); // a message box: nobody is logged in
            // Reloading before the checks makes them see what the store's file holds, not only
            // what the dialogs left in the loaded data.
            AppDatabase.GetInstance().Load();
            var data = AppDatabase.GetInstance().Data;
            Assert.Equal("operator", data.Tables["Users"].Rows[0]["LoginID"]);
            Assert.Equal(new object[] { Constants.getAuditTrailActivitys()[0].ToString(), "True" }, data.Tables["Authorization"].Rows[0].ItemArray);
            Assert.Equal(new object[] { "Plant", "North" }, data.Tables["Settings"].Rows[0].ItemArray);
            Assert.True(File.Exists(store));
            view.Close();
        }

        [Fact]
        public void LogoutWithNobodyLoggedInRecordsNothingAndGoesOffline()
        {
            UseNewStore();
            // With a simulated logger running, the window starts connected, so OFFLINE stays false
            // until the logout.
            using (new Logger())
            {
                var view = Ui.Start();
                Assert.False(Constants.OFFLINE);
                // Any box the logout shows gets the default answer. No Audit row may be added,
                // because no user is logged in, and the connect button and the File menu must end
                // up disabled.
                Ui.Boxes(() => Ui.Call(view, "logoutMenuItem_Click", null, EventArgs.Empty));
                Assert.True(Constants.OFFLINE);
                Assert.Empty(AppDatabase.GetInstance().Data.Tables["Audit"].Rows);
                Assert.False(Ui.Get<ToolStripButton>(view, "connectToLMButton").Enabled);
                Assert.False(Ui.Get<ToolStripMenuItem>(view, "fileMenuItem").Visible);
                view.Close();
            }
        }
    }
}
