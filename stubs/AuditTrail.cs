// Stand-in for the audit-trail, user and database library (a sign-in service that can't be had here).
// One plain store, an XML file beside the program, holds the audit entries, users, activity
// authorisations and settings; the forms list and save what it holds. Nobody is ever logged in.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace com.gtek.audittrail
{
    public enum enumActivity
    {
        INITIAL_DEVICE, ENABLE_PASSWORD_PROTECT, DISABLE_PASSWORD_PROTECT, DELETE_COMMENT, EDIT_COMMENT, ADD_COMMENT,
        ERASE_LCD_DISPLAY, FIRMWARE_UPGRADE, INITIAL_BATCH, STOP_SCHDULING, RESTART_SCHDULING, CHANGE_SYSTEM_SETTINGS,
        DELETE_SYSTEM_SETTINGS, DEVICE_CALIBRATION, CALIBRATION_LOCK, CALIBRATION_UNLOCK, DEVICE_DISABLED, DEVICE_ENABLED,
        DELETE_BATCH, DOWNLOAD_DATA, PRINT_REPORT
    }
}

namespace com.dalrodor.audittrail
{
    public enum enumActivity { Logout }
}

namespace com.dalrodor.databaseutil
{
    /// <summary>The store: a DataSet saved as XML in AuditTrail.xml beside the program.</summary>
    public class AppDatabase
    {
        private static AppDatabase instance;
        public static string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AuditTrail.xml");
        public DataSet Data { get; private set; }

        public static AppDatabase GetInstance()
        {
            return instance ?? (instance = new AppDatabase());
        }

        private AppDatabase()
        {
            Load();
        }

        public void Load()
        {
            Data = new DataSet("AuditTrail");
            Data.Tables.Add(Table("Audit", "Time", "Uid", "Activity", "Text", "Extra1", "Extra2"));
            Data.Tables.Add(Table("Users", "Uid", "LoginID", "Password"));
            Data.Tables.Add(Table("Authorization", "Activity", "Allowed"));
            Data.Tables.Add(Table("Settings", "Key", "Value"));
            if (File.Exists(FileName))
                Data.ReadXml(FileName);
        }

        public void Save()
        {
            Data.WriteXml(FileName);
        }

        private static DataTable Table(string name, params string[] columns)
        {
            DataTable table = new DataTable(name);
            foreach (string column in columns)
                table.Columns.Add(column);
            return table;
        }
    }

    public class User
    {
        private readonly string uid, loginID;
        public User(string uid, string loginID) { this.uid = uid; this.loginID = loginID; }
        public string getUid() { return uid; }
        public string getLoginID() { return loginID; }
    }

    public class ApplicationSystem
    {
        private User loggedInUser;
        private static readonly ApplicationSystem current = new ApplicationSystem();
        public static ApplicationSystem getCurrentStatus() { return current; }
        public User getLoggedInUser() { return loggedInUser; }
        public static void logoff() { current.loggedInUser = null; }
    }

    public class AuditTrailADO
    {
        private static readonly AuditTrailADO instance = new AuditTrailADO();
        public static AuditTrailADO getInstance() { return instance; }

        public void saveAuditActivity(long time, string uid, Enum activity, string text, string extra1, string extra2)
        {
            AppDatabase db = AppDatabase.GetInstance();
            db.Data.Tables["Audit"].Rows.Add(new DateTime(time).ToString("yyyy-MM-dd HH:mm:ss"), uid, activity.ToString(), text, extra1, extra2);
            db.Save();
        }
    }

    /// <summary>Backup and restore copy the store to and from a file the user picks.</summary>
    public class DatabaseADO
    {
        public void DatabaseBackup()
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = "Backup|*.xml", FileName = "AuditTrailBackup.xml" };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                AppDatabase.GetInstance().Save();
                File.Copy(AppDatabase.FileName, dialog.FileName, true);
            }
        }

        public void DatabaseRestore()
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = "Backup|*.xml" };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                File.Copy(dialog.FileName, AppDatabase.FileName, true);
                AppDatabase.GetInstance().Load();
            }
        }
    }
}

namespace AuditTrail
{
    using com.dalrodor.databaseutil;
    using com.gtek.audittrail;

    public static class Constants
    {
        public static List<enumActivity> ListOfApplicationEnumActivity;
    }

    /// <summary>A form that shows one table of the store in a grid, saved with the Save button.</summary>
    public class StoreForm : Form
    {
        protected readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill };
        protected readonly Button saveButton = new Button { Text = "&Save", Dock = DockStyle.Bottom };

        public StoreForm(string title, string table, bool editable)
        {
            Text = title;
            Size = new System.Drawing.Size(640, 400);
            grid.DataSource = AppDatabase.GetInstance().Data.Tables[table];
            grid.ReadOnly = !editable;
            Controls.Add(grid);
            if (editable)
            {
                saveButton.Click += (s, e) =>
                {
                    // A row typed into the grid's new row is committed to the table before the store is
                    // written; an empty row that Mono's grid adds when its new row is clicked is dropped.
                    grid.EndEdit();
                    BindingContext[grid.DataSource].EndCurrentEdit();
                    foreach (DataRow row in ((DataTable)grid.DataSource).Select().Where(r => r.ItemArray.All(v => v is DBNull)))
                        row.Delete();
                    AppDatabase.GetInstance().Save();
                    Close();
                };
                Controls.Add(saveButton);
            }
        }
    }

    public class AuditTrail : StoreForm
    {
        public AuditTrail() : base("Audit Trail", "Audit", false) { }
    }

    public class ManageUser : StoreForm
    {
        public ManageUser() : base("Users", "Users", true) { }
    }

    public class UpdateConfiguration : StoreForm
    {
        public UpdateConfiguration() : base("Configuration", "Settings", true) { }
    }

    public class ActivityAuthorization : Form
    {
        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public ActivityAuthorization(List<enumActivity> activities)
        {
            Text = "Activity";
            DataTable table = AppDatabase.GetInstance().Data.Tables["Authorization"];
            foreach (enumActivity activity in activities)
                list.Items.Add(activity, table.Select("Activity = '" + activity + "' AND Allowed = 'True'").Length > 0);
            Button save = new Button { Text = "&Save", Dock = DockStyle.Bottom };
            save.Click += (s, e) =>
            {
                table.Clear();
                for (int i = 0; i < list.Items.Count; i++)
                    table.Rows.Add(list.Items[i].ToString(), list.GetItemChecked(i).ToString());
                AppDatabase.GetInstance().Save();
                Close();
            };
            Controls.Add(list);
            Controls.Add(save);
        }
    }

    /// <summary>Changes the logged-in user's password; with nobody logged in it says so.</summary>
    public class UpdatePassword : Form
    {
        public UpdatePassword()
        {
            Text = "Change Password";
            Load += (s, e) =>
            {
                if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
                {
                    MessageBox.Show("No user is logged in.", "Change Password");
                    Close();
                }
            };
        }
    }
}
