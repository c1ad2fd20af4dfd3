/*
 * Holds the settings of one logging batch: operator, name, start and stop times, sampling
 * interval, sensor scaling and two lists of alarm settings. It also defines a plain record type
 * for a single alarm. Times are long values handled alongside DateTime.Now.Ticks, so they count
 * 100-nanosecond ticks. The reading count is derived from start, stop and interval, so
 * setStartTime and setInterval must run before setStopTime for the stored count to match. Setters
 * do no validation, and the alarm lists are kept as the same List objects the caller passes in.
 */
namespace LMView
{
    using System;
    using System.Collections.Generic;

    public class BatchConfiguration
    {
        private String operatorName;
        private String batchName;
        private long currentTime;
        private long startTime;
        private long stopTime;
        private long lastEntryTime;
        private int interval;
        private int timeZoneSelection;
        private int numberOfReadingsRemaining;
        private int numberOfReadings;

        /// <summary>
        /// Temperature unit letter; the constructor starts it at 'C', and toLongString prints it as
        /// the temperature unit.
        /// </summary>
        private char unit;
        /// <summary>
        /// Difference in ticks between the time given to setCurrentTime and the PC clock at that
        /// moment; getCurrentTime adds it back to the live clock.
        /// </summary>
        private long currentTimeOffset;

        private bool displayPermenantOn;

        private bool batchType;

        private enumSensorType objEnumSensorType;
        private double rangeLow;
        private double span;
        private double offset;
        private double multiplier;

        /// <summary>
        /// Alarm settings for the Temp and RH lists; each stays null until its matching setter is
        /// called.
        /// </summary>
        private List<AlarmConfiguration> lstTempAlarmConfig;
        private List<AlarmConfiguration> lstRHAlarmConfig;

        private LittleMasterFile lmFile;

        public BatchConfiguration()
        {
            this.unit = 'C';
        }

        /// <summary>
        /// Returns a new object on every call, exactly like the constructor; no instance is cached
        /// or shared.
        /// </summary>
        public static BatchConfiguration getInstance()
        {
            return (new BatchConfiguration());
        }

        public List<AlarmConfiguration> getlstTempAlarmConfig()
        {
            return this.lstTempAlarmConfig;
        }

        public List<AlarmConfiguration> getlstRHAlarmConfig()
        {
            return this.lstRHAlarmConfig;
        }

        public String getBatchName()
        {
            return this.batchName;
        }

        public long getCurrentTime()
        {
            // Example: if setCurrentTime was given a time 5 s ahead of the PC clock, the offset is
            // 50,000,000 ticks, and every later call stays 5 s ahead while still advancing with
            // the PC clock.
            return (DateTime.Now.Ticks + this.currentTimeOffset);
        }

        public int getInterval()
        {
            return this.interval;
        }

        public int getTimeZoneSelection()
        {
            return this.timeZoneSelection;
        }

        public long getLastEntryTime()
        {
            return this.lastEntryTime;
        }

        public int getNumberOfReadings()
        {
            return this.numberOfReadings;
        }

        public int getTotalNumberOfReadings()
        {
            int totalNumberOfReadings;

            // Integer division truncates toward zero and counts both ends. With start and stop 10
            // minutes apart and a 60 s interval, 6,000,000,000 / 600,000,000 + 1 = 11 readings. An
            // interval of 0 makes the divisor 0 ticks, so the long division throws
            // DivideByZeroException.
            totalNumberOfReadings = (int)((this.getStopTime() - this.getStartTime()) / TimeSpan.FromSeconds(this.getInterval()).Ticks) + 1;

            // Clamps the result to at least 1. For example, a stop time 2 minutes before start at
            // 60 s gives -2 + 1 = -1, which is returned as 1.
            return totalNumberOfReadings > 0 ? totalNumberOfReadings : 1;
        }

        public String getOperatorName()
        {
            return this.operatorName;
        }

        public Int64 getStartTime()
        {
            return this.startTime;
        }

        public Int64 getStopTime()
        {
            return this.stopTime;
        }

        public char getUnit()
        {
            return this.unit;
        }

        public bool getDisplayPermenantOn()
        {
            return this.displayPermenantOn;
        }

        public bool getBatchType()
        {
            return this.batchType;
        }

        public void setlstTempAlarmConfig(List<AlarmConfiguration> lstTempAlarmConfig)
        {
            this.lstTempAlarmConfig = lstTempAlarmConfig;
        }

        public void setlstRHAlarmConfig(List<AlarmConfiguration> lstRHAlarmConfig)
        {
            this.lstRHAlarmConfig = lstRHAlarmConfig;
        }

        public void setBatchName(String batchName)
        {
            this.batchName = batchName;
        }

        public void setCurrentTime(long currentTime)
        {
            // Stores only the offset, not the time itself, so the value read back later keeps
            // moving with the PC clock.
            this.currentTimeOffset = currentTime - DateTime.Now.Ticks;
        }

        public void setInterval(int interval)
        {
            this.interval = interval;
        }

        public void setTimeZoneSelection(int timeZoneSelection)
        {
            this.timeZoneSelection = timeZoneSelection;
        }

        public void setLastEntryTime(long lastEntryTime)
        {
            this.lastEntryTime = lastEntryTime;
        }

        public void setNumberOfReadingsRemaining(int numberOfReadingsRemaining)
        {
            this.numberOfReadingsRemaining = numberOfReadingsRemaining;
        }

        public void setOperatorName(String operatorName)
        {
            this.operatorName = operatorName;
        }

        public void setStartTime(long startTime)
        {
            this.startTime = startTime;
        }

        public void setStopTime(long stopTime)
        {
            this.stopTime = stopTime;
            // Uses the startTime and interval fields as they stand now, so set those first. Unlike
            // getTotalNumberOfReadings, this count is not clamped to 1 and is not refreshed if
            // start or interval change later.
            this.numberOfReadings = (int)((stopTime - startTime) / TimeSpan.FromSeconds(this.getInterval()).Ticks) + 1;
        }

        public void setUnit(char unit)
        {
            this.unit = unit;
        }

        public void setDisplayPermenantOn(bool bDisplay)
        {
            this.displayPermenantOn = bDisplay;
        }

        public void setBatchType(bool bBatchType)
        {
            this.batchType = bBatchType;
        }

        public enumSensorType getTypeOfSensor()
        {
            return this.objEnumSensorType;
        }

        public void setTypeOfSensor(enumSensorType objEnumSensorType)
        {
            this.objEnumSensorType = objEnumSensorType;
        }

        public double getRangeLow()
        {
            return this.rangeLow;
        }

        public void setRangeLow(double rangeLow)
        {
            this.rangeLow = rangeLow;
        }

        public double getSpan()
        {
            return this.span;
        }

        public void setSpan(double span)
        {
            this.span = span;
        }

        public double getOffset()
        {
            return this.offset;
        }

        public void setOffset(double offset)
        {
            this.offset = offset;
        }

        public double getMultiplier()
        {
            return this.multiplier;
        }

        public void setMultiplier(double multiplier)
        {
            this.multiplier = multiplier;
        }

        public String toLongString()
        {
            // The reading count here comes from getTotalNumberOfReadings, so it reflects the
            // current start, stop and interval and is at least 1; lines are separated by CR LF.
            return "Operator:" + this.operatorName
                + "\r\n" + "BatchName:" + this.batchName
                + "\r\n" + "CurrentTime:" + this.currentTime
                + "\r\n" + "StartTime:" + this.startTime
                + "\r\n" + "StopTime:" + getStopTime()
                + "\r\n" + "Interval:" + this.interval
                + "\r\n" + "Number of Readings:" + this.getTotalNumberOfReadings()
                + "\r\n" + "Unit for Temperature:" + this.unit;
        }



        public String toString()
        {
            // Short one-line form with only the name and the raw start ticks; it is an ordinary
            // method, not an override of Object.ToString.
            return "BatchName:" + this.batchName + ", StartTime:" + this.startTime;
        }
    }

    /// <summary>
    /// Plain record for one alarm: number, type, event type, set point and a delay kept as two
    /// separate integer parts. It has no constructor logic and no checks on the values.
    /// </summary>
    public class AlarmConfiguration
    {
        private int iAlarmNo;

        private int iAlarmType;

        private int iEventType;

        private double dSetPoint;

        private int iAlarmDelayHR;

        private int iAlarmDelayMN;

        public int getAlarmNo()
        {
            return this.iAlarmNo;
        }

        public int getAlarmType()
        {
            return this.iAlarmType;
        }

        public int getEventType()
        {
            return this.iEventType;
        }

        public double getSetPoint()
        {
            return this.dSetPoint;
        }

        public int getAlarmDelayHR()
        {
            return this.iAlarmDelayHR;
        }

        public int getAlarmDelayMN()
        {
            return this.iAlarmDelayMN;
        }

        public void setAlarmNo(int iAlarmNo)
        {
            this.iAlarmNo = iAlarmNo;
        }

        public void setAlarmType(int iAlarmType)
        {
            this.iAlarmType = iAlarmType;
        }

        public void setEventType(int iEventType)
        {
            this.iEventType = iEventType;
        }

        public void setSetPoint(double dSetPoint)
        {
            this.dSetPoint = dSetPoint;
        }

        public void setAlarmDelayHR(int iAlarmDelayHR)
        {
            this.iAlarmDelayHR = iAlarmDelayHR;
        }

        public void setAlarmDelayMN(int iAlarmDelayMN)
        {
            this.iAlarmDelayMN = iAlarmDelayMN;
        }

    }
}
