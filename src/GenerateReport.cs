/*
 * Collects the report's texts, the F0 and hold-time inputs, the sections and the channels in one
 * fixed dialog. On Generate it validates them, asks where to save and writes the PDF bytes there.
 * CreateReport hands the engine the data tables, enabled devices, units and filter range given to
 * the constructor, fills the engine's inputs from the text boxes, and builds one stage over that
 * range with a section for each checked type. The form closes with DialogResult.OK only after the
 * file is written; a failed check or a cancelled save leaves it open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LMView.Class;

namespace LMView
{
    /// <summary>
    /// The PDF Report dialog: the report's texts and sections, then the report of the shown tables
    /// over the filter range, saved where the user chooses.
    /// </summary>
    public class GenerateReport : Form
    {
        /// <summary>
        /// The tables and the range are kept as the caller gave them; the report covers the
        /// from..to range rather than the whole batch.
        /// </summary>
        private readonly LittleMasterDataTable littleMasterDataTable;
        private readonly AlarmDataTable alarmDataTable;
        private readonly DataTable batchAlarmDataTable;
        private readonly ChannelDataTable channelDataTable;
        private readonly MKTDataTable mktDataTable;
        private readonly DataTable dataTagDataTable;
        private readonly TagDataTable tagDataTable;
        private readonly LittleMasterFileData fileData;
        private readonly Constants.ReportFormat reportFormat;
        private readonly Constants.enumDataUnit tempUnit, rhUnit;
        private readonly DateTime from, to;

        /// <summary>
        /// Each field sits at y = 12 + 28 × i, three pixels above label i at 15 + 28 × i; for
        /// example Conclusion, label 4, is at 124 against 127.
        /// </summary>
        private readonly TextBox reportTitle = Field("reportTitle", 12);
        private readonly TextBox companyName = Field("companyName", 40);
        private readonly TextBox additionalInformation = Field("additionalInformation", 68);
        private readonly TextBox observation = Field("observation", 96);
        private readonly TextBox conclusion = Field("conclusion", 124);
        private readonly TextBox activationEnergy = Field("activationEnergy", 152);
        // Inputs of the F0 and hold-time sections.
        private readonly TextBox zValue = Field("zValue", 180, "10");
        private readonly TextBox baseTemperature = Field("baseTemperature", 208, "121.1");
        private readonly TextBox calculationTemperature = Field("calculationTemperature", 236, "100");
        private readonly TextBox sterilizationMin = Field("sterilizationMin", 264, "121");
        private readonly TextBox sterilizationMax = Field("sterilizationMax", 292, "124");
        private readonly TextBox holdTime = Field("holdTime", 320, "00:15:00");
        private readonly TextBox f0Min = Field("f0Min", 348, "15");
        /// <summary>
        /// Every report type is listed and checked by default, and CheckOnClick toggles an item
        /// with a single click.
        /// </summary>
        private readonly CheckedListBox sections = new CheckedListBox { Location = new Point(160, 376), Size = new Size(260, 110), Name = "sections", CheckOnClick = true };
        // The channels the sections cover: the shown columns after the time.
        private readonly CheckedListBox channels = new CheckedListBox { Location = new Point(432, 376), Size = new Size(260, 110), Name = "channels", CheckOnClick = true };

        internal GenerateReport(LittleMasterDataTable littleMasterDataTable, AlarmDataTable alarmDataTable, DataTable batchAlarmDataTable,
            ChannelDataTable channelDataTable, MKTDataTable mktDataTable, DataTable dataTagDataTable, TagDataTable tagDataTable,
            LittleMasterFileData fileData, Constants.ReportFormat reportFormat, Constants.enumDataUnit tempUnit, Constants.enumDataUnit rhUnit,
            DateTime from, DateTime to)
        {
            this.littleMasterDataTable = littleMasterDataTable;
            this.alarmDataTable = alarmDataTable;
            this.batchAlarmDataTable = batchAlarmDataTable;
            this.channelDataTable = channelDataTable;
            this.mktDataTable = mktDataTable;
            this.dataTagDataTable = dataTagDataTable;
            this.tagDataTable = tagDataTable;
            this.fileData = fileData;
            this.reportFormat = reportFormat;
            this.tempUnit = tempUnit;
            this.rhUnit = rhUnit;
            this.from = from;
            this.to = to;

            Text = "PDF Report";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(704, 532);
            // Title and company are prefilled from App.config and fall back to empty when the key
            // is missing.
            reportTitle.Text = System.Configuration.ConfigurationManager.AppSettings[Constants.REPORT_TITLE_KEY] ?? "";
            companyName.Text = System.Configuration.ConfigurationManager.AppSettings[Constants.COMPANY_NAME_KEY] ?? "";
            activationEnergy.Text = "83.144";
            string[] labels = { "Report Title", "Company", "Additional Information", "Observation", "Conclusion", "Activation Energy",
                "Z Value", "Base Temperature", "Calculation Temperature", "Sterilization Temp. Min.", "Sterilization Temp. Max.", "Hold Time (hh:mm:ss)", "F0 Value Min.", "Sections" };
            for (int i = 0; i < labels.Length; i++)
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + 28 * i), AutoSize = true });
            // The types come in the order GetReportTypesInSequence gives, which is also the order
            // in which CheckedItems later yields them.
            foreach (ReportConstants.ReportType type in Constants.GetReportTypesInSequence())
                sections.Items.Add(type, true);
            // Column 0 is skipped, so channel item i stands for column i + 1. Line breaks in
            // captions become spaces so that each caption fits on one row.
            for (int i = 1; i < littleMasterDataTable.Columns.Count; i++)
                channels.Items.Add(littleMasterDataTable.Columns[i].Caption.Replace("\n", " "), true);
            Controls.Add(new Label { Text = "Channels", Location = new Point(432, 355), AutoSize = true });
            Button generate = new Button { Text = "Generate", Location = new Point(536, 496), Name = "generate" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(617, 496) };
            generate.Click += (s, e) => Generate();
            Controls.AddRange(new Control[] { reportTitle, companyName, additionalInformation, observation, conclusion, activationEnergy,
                zValue, baseTemperature, calculationTemperature, sterilizationMin, sterilizationMax, holdTime, f0Min, sections, channels, generate, cancel });
            AcceptButton = generate;
            CancelButton = cancel;
        }

        private static TextBox Field(string name, int y, string text = "")
        {
            return new TextBox { Name = name, Location = new Point(160, y), Width = 260, Text = text };
        }

        private void Generate()
        {
            // The checks run in order and stop at the first failure with a message, leaving the
            // form open.
            if (!Constants.IsNumeric(activationEnergy.Text))
            {
                MyMessageBox.ShowBox("Activation Energy value must be numeric.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            foreach (TextBox value in new[] { zValue, baseTemperature, calculationTemperature, sterilizationMin, sterilizationMax, f0Min })
                if (!Constants.IsNumeric(value.Text))
                {
                    MyMessageBox.ShowBox("Z value, temperatures and F0 value must be numeric.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return;
                }
            // The exact pattern needs two-digit hours, minutes and seconds. hh allows hours 0 to
            // 23, so a hold time of a day or more is rejected.
            if (!TimeSpan.TryParseExact(holdTime.Text, @"hh\:mm\:ss", null, out _))
            {
                MyMessageBox.ShowBox("Hold Time must be given as hh:mm:ss.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            if (channels.CheckedItems.Count == 0)
            {
                MyMessageBox.ShowBox("Select at least one channel.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            // A cancelled dialog or an empty name returns without writing anything.
            SaveFileDialog saveFileDialog = new SaveFileDialog { Filter = "PDF files (*.pdf)|*.pdf", RestoreDirectory = true };
            if (saveFileDialog.ShowDialog() != DialogResult.OK || saveFileDialog.FileName == "")
                return;
            // The whole report is built in memory before the file is written; WriteAllBytes
            // replaces any existing file at the chosen path.
            File.WriteAllBytes(saveFileDialog.FileName, CreateReport());
            DialogResult = DialogResult.OK;
        }

        /// <summary>The report's bytes, made by the report engine from the shown tables.</summary>
        private byte[] CreateReport()
        {
            // The template is a static setting set before the engine instance is fetched, and it
            // stays set for any later report.
            ReportConstants.REPORT_TEMPLATES = ReportConstants.ReportTemplates.FORMAT_2;
            ReportGenerator generator = ReportGenerator.GetInstance((ReportConstants.ReportFormat)reportFormat);
            List<LMDevice> devices = fileData.getEnableLMDevices();
            // The alarm configurations come from the first enabled device's batch; an empty device
            // list throws ArgumentOutOfRangeException here.
            BatchConfiguration batch = devices[0].BatchConfiguration;

            generator.BatchDataTable = littleMasterDataTable;
            // The engine reads rows 0 and 1 as each channel's limits, and further rows as a channel's
            // kind and decimals: it gets alarm 1 and alarm 2 only.
            DataTable limits = new DataView(alarmDataTable).ToTable();
            // DataView.ToTable gives a separate copy, so trimming it leaves the caller's alarm
            // table whole. Each RemoveAt(2) shifts later rows down, so a five-row table loses its
            // rows 2, 3 and 4 in three passes.
            while (limits.Rows.Count > 2)
                limits.Rows.RemoveAt(2);
            generator.AlarmDataTable = limits;
            generator.BatchAlarmDataTable = batchAlarmDataTable;
            generator.ChannelDataTable = channelDataTable;
            generator.MKTDataTable = mktDataTable;
            generator.CustomDataTable = dataTagDataTable;
            generator.MarkerDataTable = tagDataTable;
            generator.lstEnabledDevice = devices;
            generator.TempAlarmConfig = batch.getlstTempAlarmConfig();
            generator.RHAlarmConfig = batch.getlstRHAlarmConfig();
            // The batch and tagged readings of all enabled devices are joined into single lists in
            // device order.
            generator.lstBatchData1 = devices.SelectMany(d => d.BatchData1).ToList();
            generator.lstTaggedData1 = devices.SelectMany(d => d.TaggedData1).ToList();
            generator.strTempUnitType = tempUnit;
            generator.strRHUnitType = rhUnit;
            generator.dtFilterMinDateTime = from;
            generator.dtFilterMaxDateTime = to;
            // Start and stop are the filter range's ticks rather than the batch's own times, and
            // the names lose trailing spaces. The three unused fields are empty pairs.
            generator.BatchInfo = new BatchInfo
            {
                BatchName = fileData.getBatchName().TrimEnd(' '),
                OperatorName = fileData.getOperatorName().TrimEnd(' '),
                BatchStartTime = from.Ticks,
                BatchStopTime = to.Ticks,
                StoreInterval = fileData.getInterval(),
                Field1 = new KeyValuePair<string, string>("Batch Name", fileData.getBatchName().TrimEnd(' ')),
                Field2 = new KeyValuePair<string, string>("Operator Name", fileData.getOperatorName().TrimEnd(' ')),
                Field3 = new KeyValuePair<string, string>("Interval (s)", fileData.getInterval().ToString()),
                Field4 = new KeyValuePair<string, string>("", ""),
                Field5 = new KeyValuePair<string, string>("", ""),
                Field6 = new KeyValuePair<string, string>("", "")
            };
            // Each device's serial number also serves as its name.
            generator.DeviceInfo = devices.Select(d => new DeviceInfo { SerialNumber = d.SerialNumber, ProductCode = d.ProductCode, VersionNumber = d.VersionNumber, DeviceName = d.SerialNumber }).ToList();

            ReportInputs inputs = generator.ReportInputs();
            inputs.ReportTitle = reportTitle.Text;
            inputs.CompanyName = companyName.Text;
            inputs.AdditionalInformation = additionalInformation.Text;
            inputs.ActivityEnergy = double.Parse(activationEnergy.Text);
            // Batch info, device info and both F0 flags are always switched on, whatever sections
            // are checked.
            inputs.IsBatchInfoInReport = true;
            inputs.IsDeviceInfoInReport = true;
            inputs.IsF0FhReport = true;
            inputs.IsF0Report = true;
            inputs.ZValue = double.Parse(zValue.Text);
            inputs.BaseTemperature = double.Parse(baseTemperature.Text);
            inputs.CalculationTemperature = double.Parse(calculationTemperature.Text);
            inputs.SterilizationTemperatureMin = double.Parse(sterilizationMin.Text);
            inputs.SterilizationTemperatureMax = double.Parse(sterilizationMax.Text);
            // Only whole minutes are kept: 00:15:30 is 15.5 minutes, and the cast to long drops
            // the half, giving "15".
            inputs.SterilizationHoldTime = ((long)TimeSpan.ParseExact(holdTime.Text, @"hh\:mm\:ss", null).TotalMinutes).ToString(); // in minutes
            inputs.F0_FhValueMin = double.Parse(f0Min.Text);
            // Observation and conclusion go on the object that GetObservationConclustion returns,
            // not on the inputs.
            generator.GetObservationConclustion().Observation = observation.Text;
            generator.GetObservationConclustion().Conclusion = conclusion.Text;

            // Each section gets its own name, as the index lists sections by name.
            List<ReportTypes> reportTypes = new List<ReportTypes>();
            foreach (ReportConstants.ReportType type in sections.CheckedItems)
            {
                // A type for which the engine returns no section is skipped.
                ReportTypes section = generator.ReportTypes(type);
                if (section == null)
                    continue;
                if (type == ReportConstants.ReportType.CUSTOM_REPORT)
                    section.ReportName = "Tags";
                // A name already in use gets the count plus one appended, so a second section
                // named X becomes X (2).
                int count = reportTypes.Count(r => r.ReportName == section.ReportName);
                if (count > 0)
                    section.ReportName += " (" + (count + 1) + ")";
                // A new BitArray is built for each section, with one bit per channel item set true
                // where that item is checked, so every section covers the same channels.
                section.SelectedChannels = new BitArray(channels.Items.Cast<object>().Select((c, i) => channels.GetItemChecked(i)).ToArray());
                reportTypes.Add(section);
            }
            // A single stage spans the whole filter range and carries every section built above.
            generator.GetStageInfo().Add(new StageInfo { StartTime = from, EndTime = to, Interval = 1, Note = "Default", ReportTypes = reportTypes });
            return generator.GenerateReport();
        }
    }
}
