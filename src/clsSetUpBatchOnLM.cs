using System;

namespace LMView
{
    /// <summary>
    /// The batch set-up of the SetupBatchOnLM form: the fields ending in '_' hold what the logger has
    /// now, the others what the form sets; configureBatch writes them to the logger.
    /// </summary>
    public class clsSetUpBatchOnLM
    {
        private readonly LittleMasterDevice device;
        private readonly BatchConfiguration config;

        public string operatorNameField_, batchNameField_;
        public DateTime startDateField_, stopDateField_, currentDateField_;
        public char tempUnit_, SupportedSensors_;
        public long intervalField_;
        public int numberOfReadingsField_, timeZoneSelection_;

        public string operatorNameField, batchNameField;
        public DateTime startDateField, stopDateField, currentDateField;
        public char tempUnit;
        public int timeZoneSelection;

        // Read from the logger and set by the form under the same name.
        public bool bDisplayPermenantOn, bBatchType;

        public clsSetUpBatchOnLM(LittleMasterMain littleMasterMain)
        {
            device = littleMasterMain.littleMasterDevice;
            config = device.getBatchConfiguration();
            operatorNameField_ = config.getOperatorName();
            batchNameField_ = config.getBatchName();
            startDateField_ = new DateTime(config.getStartTime());
            stopDateField_ = new DateTime(config.getStopTime());
            tempUnit_ = config.getUnit();
            SupportedSensors_ = device.getSupportedSensors();
            intervalField_ = config.getInterval() * Constants.LONG_1000;
            numberOfReadingsField_ = config.getNumberOfReadings();
            timeZoneSelection_ = config.getTimeZoneSelection();
            // The logger's clock runs in its batch's zone; the form reads this as the machine's time.
            currentDateField_ = TimeZoneInfo.ConvertTime(device.getDeviceRTC(), TimeZoneInfo.FindSystemTimeZoneById(
                Constants.GetEnumDescription((Constants.enumTimeZone)timeZoneSelection_)), TimeZoneInfo.Local);
            bDisplayPermenantOn = config.getDisplayPermenantOn();
            bBatchType = config.getBatchType();
        }

        /// <summary>
        /// Writes the batch with the interval the form keeps in the logger's configuration; the
        /// reading count follows from start, stop and interval, or is the memory's size for roll-over.
        /// </summary>
        public void configureBatch()
        {
            int interval = config.getInterval();
            int readings = bBatchType ? device.getMaxNumberOfEntries()
                : (int)((stopDateField.Ticks - startDateField.Ticks) / TimeSpan.FromSeconds(interval).Ticks) + 1;
            device.setUpBatchConfiguration(operatorNameField, batchNameField, currentDateField.Ticks, startDateField.Ticks, stopDateField.Ticks,
                interval, readings, tempUnit, bDisplayPermenantOn, timeZoneSelection, bBatchType);
        }
    }
}
