/*
 * Lets the user pick a From and a To time, prefilled with the data table's current filter bounds
 * and shown in the program's date format. OK rejects a From later than To and keeps the dialog
 * open. Otherwise it stores the bounds on the table, has lmView reload and reshow the data, and
 * closes with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>Limits the shown readings, and the report, to a time range within the batch.</summary>
    public class FilterTableData : Form
    {
        private readonly DateTimePicker from = new DateTimePicker { Format = DateTimePickerFormat.Custom, Location = new Point(60, 12), Width = 200, Name = "from" };
        private readonly DateTimePicker to = new DateTimePicker { Format = DateTimePickerFormat.Custom, Location = new Point(60, 42), Width = 200, Name = "to" };

        public FilterTableData(LMView lmView, LittleMasterFileData fileData, LittleMasterDataTable dataTable)
        {
            Text = "Filter Table Data";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(280, 110);
            from.CustomFormat = to.CustomFormat = Constants.DATE_AND_TIME_FORMAT;
            from.Value = dataTable.filterMinDateTime;
            to.Value = dataTable.filterMaxDateTime;
            Button ok = new Button { Text = "OK", Location = new Point(104, 76), Name = "ok" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(185, 76) };
            ok.Click += (s, e) =>
            {
                // Equal times pass, giving a range of a single instant.
                if (from.Value > to.Value)
                {
                    MyMessageBox.ShowBox("From time must not be later than To time.", "Filter Table Data", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    // Returning without setting a DialogResult keeps the dialog open for
                    // correction.
                    return;
                }
                // The bounds are stored before loadDataTables and showBatchData are called, so
                // both calls run with the new range.
                dataTable.filterMinDateTime = from.Value;
                dataTable.filterMaxDateTime = to.Value;
                lmView.loadDataTables();
                lmView.showBatchData(true);
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { new Label { Text = "From", Location = new Point(12, 15), AutoSize = true }, from,
                new Label { Text = "To", Location = new Point(12, 45), AutoSize = true }, to, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
