/*
 * Shows three masked boxes for the current, new and confirmed admin password. On OK, it checks
 * them against each other and against Stored, then writes the new one into its slot of the
 * password file. Stored reads the file afresh on each call: from the constructor to decide whether
 * the current box is enabled, and from Save to check the typed current password.
 */
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Sets the admin password that Calibrate LM asks for. It is kept in PASSWORD_FILE beside the
    /// program, PASSWORD_SIZE bytes at PASSWORD_OFFSET; the current one is asked when one is stored.
    /// </summary>
    public class UpdatePassword : Form
    {
        private readonly TextBox current = Field("current", 12);
        private readonly TextBox password = Field("password", 40);
        private readonly TextBox confirm = Field("confirm", 68);

        public UpdatePassword()
        {
            Text = "Update Admin Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(300, 130);
            // Whether a password is stored is read once here. A disabled, empty current box then
            // passes the check in Save only while the file still holds no password.
            current.Enabled = Stored() != null;
            Button ok = new Button { Text = "OK", Name = "ok", Location = new Point(132, 98) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 98) };
            // OK has no DialogResult, so a failed check leaves the form open; only the success
            // branch of Save closes it.
            ok.Click += (s, e) => Save();
            Controls.AddRange(new Control[] { new Label { Text = "Current Password", Location = new Point(12, 15), AutoSize = true }, current,
                new Label { Text = "New Password", Location = new Point(12, 43), AutoSize = true }, password,
                new Label { Text = "Confirm Password", Location = new Point(12, 71), AutoSize = true }, confirm, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static TextBox Field(string name, int y)
        {
            // A MaxLength of PASSWORD_SIZE keeps the text's ASCII bytes within the buffer that
            // Save copies them into.
            return new TextBox { Name = name, Location = new Point(130, y), Width = 158, UseSystemPasswordChar = true, MaxLength = Constants.PASSWORD_SIZE };
        }

        private void Save()
        {
            if (Stored() != null && current.Text != Stored())
                MyMessageBox.ShowBox("Current password is wrong.", "Update Admin Password", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            else if (password.Text.Length == 0 || password.Text != confirm.Text)
                MyMessageBox.ShowBox("New password and its confirmation must be the same and not blank.", "Update Admin Password", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            else
            {
                // OpenOrCreate creates a missing file and keeps the bytes of an existing one, so
                // only the password slot is overwritten.
                using (FileStream file = new FileStream(PasswordFile(), FileMode.OpenOrCreate, FileAccess.Write))
                {
                    file.Position = Constants.PASSWORD_OFFSET;
                    // The zero-filled buffer pads a short password. With a size of 8, abc is
                    // written as three letters and five zero bytes, which Stored trims away.
                    byte[] bytes = new byte[Constants.PASSWORD_SIZE];
                    Encoding.ASCII.GetBytes(password.Text).CopyTo(bytes, 0);
                    file.Write(bytes, 0, bytes.Length);
                }
                MyMessageBox.ShowBox("Admin password updated.", "Update Admin Password", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                DialogResult = DialogResult.OK;
            }
        }

        private static string PasswordFile()
        {
            return Path.Combine(Application.StartupPath, Constants.PASSWORD_FILE);
        }

        /// <summary>The stored admin password, or null when none is stored.</summary>
        internal static string Stored()
        {
            if (!File.Exists(PasswordFile()))
                return null;
            byte[] bytes = File.ReadAllBytes(PasswordFile());
            // A file that ends before the slot does counts as holding no password.
            if (bytes.Length < Constants.PASSWORD_OFFSET + Constants.PASSWORD_SIZE)
                return null;
            string stored = Encoding.ASCII.GetString(bytes, Constants.PASSWORD_OFFSET, Constants.PASSWORD_SIZE).TrimEnd('\0');
            return stored.Length > 0 ? stored : null;
        }
    }
}
