/*
 * Lists the date and decimal formats from Constants in a fixed dialog and preselects the ones now
 * in use. OK writes the chosen formats into Constants at once, so the rest of this run uses them.
 * It then saves each choice's index in App.config through UpdateAppSettings and closes the dialog
 * with DialogResult.OK. Cancel changes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Chooses the date and decimal formats of the grids and reports, and keeps the choice in
    /// App.config for the next start.
    /// </summary>
    public class DataFormats : Form
    {
        private readonly ComboBox dateFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 12), Width = 180, Name = "dateFormat" };
        private readonly ComboBox decimalFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 42), Width = 180, Name = "decimalFormat" };

        public DataFormats(LMView lmView)
        {
            Text = "Data Formats";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(320, 110);
            dateFormat.Items.AddRange(Constants.dateFormats);
            decimalFormat.Items.AddRange(Constants.decimalFormats);
            // Array.IndexOf finds the current format's position; a format not in the list gives
            // -1, which leaves the box with no selection.
            dateFormat.SelectedIndex = Array.IndexOf(Constants.dateFormats, Constants.DATE_AND_TIME_FORMAT);
            decimalFormat.SelectedIndex = Array.IndexOf(Constants.decimalFormats, Constants.DECIMAL_FORMAT);
            // OK has no DialogResult of its own, so the form closes only when the click handler
            // sets one after saving.
            Button ok = new Button { Text = "OK", Location = new Point(144, 76), Name = "ok" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(225, 76) };
            ok.Click += (s, e) =>
            {
                Constants.DATE_AND_TIME_FORMAT = Constants.dateFormats[dateFormat.SelectedIndex];
                Constants.DECIMAL_FORMAT = Constants.decimalFormats[decimalFormat.SelectedIndex];
                // The index is stored rather than the format text, so a saved setting depends on
                // the order of the Constants arrays.
                Constants.UpdateAppSettings(Constants.DATE_FORMAT_KEY, dateFormat.SelectedIndex.ToString());
                Constants.UpdateAppSettings(Constants.DECIMAL_FORMAT_KEY, decimalFormat.SelectedIndex.ToString());
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { new Label { Text = "Date format", Location = new Point(12, 15), AutoSize = true }, dateFormat,
                new Label { Text = "Decimal format", Location = new Point(12, 45), AutoSize = true }, decimalFormat, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
