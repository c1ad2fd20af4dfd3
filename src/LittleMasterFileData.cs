/*
 * Reads a binary logger file that holds one or more device blocks. For each block it decodes the
 * fixed-offset header into an LMDevice and its BatchConfiguration, then scans the data area word
 * by word for tagged alarm records, date records and end markers. The header is read with the
 * reversing helpers such as readShort, while data values go through BinaryReader.ReadInt16. The
 * class-level fields (names, times, interval, product code, alarm lists) are overwritten on every
 * loop pass, so after construction they describe the last device read; the per-device results live
 * only in lstLMDevice. The static stream is opened and closed inside the constructor, so only code
 * running during construction can read it.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace LMView
{
	/// <summary>
	/// Each getter returns the value of the last device read, not a per-device value.
	/// </summary>
	public class LittleMasterFileData
	{
        /// <summary>
        /// Static, so every instance shares one stream; the constructor's finally block closes it,
        /// and getFileLength and __getTempData read its Length.
        /// </summary>
        public static FileStream fs;
		private BinaryReader br;
		private short headerSize;
		private short byteOrderMark;
		private short unitSize;
		private short deviceCount;
		public string operatorName;
		public string batchName;
		public string appVersion;
		private string productCode;
		private string serialNumber;
		private string versionNumber;
        private string sStartTime;
		private string sStopTime;
        /// <summary>
        /// Time fields are milliseconds on the scale used by getDateTime, which turns them into
        /// DateTime values.
        /// </summary>
        private long currentTime;
        private long startTime;		
        private long stopTime;
        private long firstEntryTime;
        /// <summary>
        /// getRowCount and getRowOffset read these two fields together with interval.
        /// </summary>
        private long filterStartTime;
        private long filterStopTime;
        private string timezoneInfo;
        /// <summary>
        /// Returns true only when opening the path fails with an IOException whose message contains
        /// the sharing-violation text. Any other IOException is rethrown, and exceptions that are
        /// not IOException pass through uncaught.
        /// </summary>
        public bool FileInUse(string path)
        {
            try
            {
                // FileMode.OpenOrCreate creates an empty file if the path does not exist, so the
                // check can leave a new file behind.
                using (new FileStream(path, FileMode.OpenOrCreate))
                {
                }
                return false;
            }
            catch (IOException ex)
            {
                __message = ex.Message.ToString();
                // The match is on message text, so it depends on the wording of the exception
                // message.
                if (__message.Contains("The process cannot access the file"))
                    return true;
                else
                    throw;
            }
        }

        /// <summary>
        /// Both lists are replaced on every device pass and end up holding the last device's four
        /// alarms; the DataTable builders read them.
        /// </summary>
        private List<AlarmConfiguration> TempAlarmConfig;
        private List<AlarmConfiguration> RHAlarmConfig;

        private int interval;
		private char supportedSensors;
		private int entryPerRecord;
		private int recordLength;
		private int dataLength;
		private double alarmTempHigh;
		private double alarmTempLow;
		private double alarmHumHigh;
		private double alarmHumLow;
        /// <summary>
        /// Devices are appended in file order after their data is read. GetTaggedData uses this
        /// list's Count as the current device's zero-based number.
        /// </summary>
        private List<LMDevice> lstLMDevice = new List<LMDevice>();
        /// <summary>
        /// After construction this holds one element, the last device's date array, which is added
        /// after the device loop.
        /// </summary>
        private ArrayList arrData;
        private DateTime[] arrDateTime;
        public string __message;
        /// <summary>
        /// These buffers are replaced by the array that each ReadBytes call returns, so their
        /// initial sizes have no effect.
        /// </summary>
        private byte[] sByte = new byte[2];
        private byte[] lByte = new byte[8];
        private byte[] dtByte = new byte[6];
        private string stDateTime = "";

        /// <summary>
        /// Any exception while reading shows a message box and is logged, and the constructor still
        /// returns normally. Devices fully read before the failure stay in lstLMDevice.
        /// </summary>
        public LittleMasterFileData(string fileName)
		{
			arrData = new ArrayList();
            arrDateTime = null;
			try
			{
                fs = null;
                fs = File.OpenRead(fileName);
				br = new BinaryReader(fs);
				// The device count is one big-endian short at byte 16; every header field below is
				// read relative to initialOffset from that point.
				fs.Seek(16, SeekOrigin.Begin);
				deviceCount = readShort();
                long initialOffset = 0;
				// Device blocks follow each other: each header's fields are read at fixed offsets
				// plus initialOffset, and its data begins 1024 bytes after that offset.
				for(int iLoop = 0; iLoop < deviceCount; iLoop++)
				{
                    LMDevice lmDevice = new LMDevice();
                    BatchConfiguration batchConfig = new BatchConfiguration();
                    fs.Seek(18 + initialOffset, SeekOrigin.Begin);
                    headerSize = readShort();
                    fs.Seek(20 + initialOffset, SeekOrigin.Begin);
                    recordLength = readShort();
                    fs.Seek(22 + initialOffset, SeekOrigin.Begin);
                    dataLength = readShort();
                    // Integer division. For example, recordLength 64 and dataLength 4 give 16; a
                    // dataLength of 0 throws DivideByZeroException, which the outer catch handles.
                    entryPerRecord = recordLength / dataLength;
                    fs.Seek(24 + initialOffset, SeekOrigin.Begin);
                    byteOrderMark = readShort();
                    fs.Seek(26 + initialOffset, SeekOrigin.Begin);
                    // readString counts characters, not bytes, so the header offsets line up only
                    // when these fields hold single-byte characters.
                    appVersion = readString(5);
                    fs.Seek(31 + initialOffset, SeekOrigin.Begin);
                    // The sensor code is two bytes at 31–32; the next field starts at 34.
                    supportedSensors = readChar();
                    lmDevice.SupportedSensors = supportedSensors;
                    fs.Seek(34 + initialOffset, SeekOrigin.Begin);
                    // Strings are NUL-padded in the file. The operator name is also trimmed of
                    // trailing spaces before it goes to batchConfig, but the field keeps those
                    // spaces.
                    operatorName = readString(10).TrimEnd('\0');
                    batchConfig.setOperatorName(operatorName.TrimEnd(new char[] { ' ' }));
                    fs.Seek(44 + initialOffset, SeekOrigin.Begin);
                    batchName = readString(10).TrimEnd('\0');
                    batchConfig.setBatchName(batchName);
                    fs.Seek(78 + initialOffset, SeekOrigin.Begin);
                    interval = readShort();
                    batchConfig.setInterval(interval);
                    fs.Seek(90 + initialOffset, SeekOrigin.Begin);
                    batchConfig.setTimeZoneSelection(readShort());
                    // Every read is preceded by an absolute Seek, so fields can be read out of
                    // file order, as here.
                    fs.Seek(54 + initialOffset, SeekOrigin.Begin);
                    currentTime = readLong();
                    batchConfig.setCurrentTime(currentTime);
                    fs.Seek(62 + initialOffset, SeekOrigin.Begin);
                    startTime = readLong();
                    // The display strings are set here; sStopTime is recomputed at the end of the
                    // pass if the device has data.
                    sStartTime = getDateTime(startTime).ToString("dd-MMM-yyyy HH:mm:ss");
                    batchConfig.setStartTime(startTime);
                    fs.Seek(70 + initialOffset, SeekOrigin.Begin);
                    stopTime = readLong();
                    sStopTime = getDateTime(stopTime).ToString("dd-MMM-yyyy HH:mm:ss");
                    batchConfig.setStopTime(stopTime);
                    List<AlarmConfiguration> lstTempAlarmConfig = new List<AlarmConfiguration>();
                    List<AlarmConfiguration> lstRHAlarmConfig = new List<AlarmConfiguration>();
                    // Each alarm uses a 40-byte slot: type at +0, event at +8, set point (8-byte
                    // double) at +16, delay hours at +24 and minutes at +32. The temperature slots
                    // start at 114, 154, 194 and 234.
                    AlarmConfiguration alarm = new AlarmConfiguration();
                    alarm.setAlarmNo(1);
                    fs.Seek(114 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmType(readShort());
                    fs.Seek(122 + initialOffset, SeekOrigin.Begin);
                    alarm.setEventType(readShort());
                    fs.Seek(130 + initialOffset, SeekOrigin.Begin);
                    alarm.setSetPoint(readDouble());
                    fs.Seek(138 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayHR(readShort());
                    fs.Seek(146 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayMN(readShort());
                    lstTempAlarmConfig.Add(alarm);

                    alarm = new AlarmConfiguration();
                    alarm.setAlarmNo(2);
                    fs.Seek(154 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmType(readShort());
                    fs.Seek(162 + initialOffset, SeekOrigin.Begin);
                    alarm.setEventType(readShort());
                    fs.Seek(170 + initialOffset, SeekOrigin.Begin);
                    alarm.setSetPoint(readDouble());
                    fs.Seek(178 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayHR(readShort());
                    fs.Seek(186 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayMN(readShort());
                    lstTempAlarmConfig.Add(alarm);

                    alarm = new AlarmConfiguration();
                    alarm.setAlarmNo(3);
                    fs.Seek(194 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmType(readShort());
                    fs.Seek(202 + initialOffset, SeekOrigin.Begin);
                    alarm.setEventType(readShort());
                    fs.Seek(210 + initialOffset, SeekOrigin.Begin);
                    alarm.setSetPoint(readDouble());
                    fs.Seek(218 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayHR(readShort());
                    fs.Seek(226 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayMN(readShort());
                    lstTempAlarmConfig.Add(alarm);

                    alarm = new AlarmConfiguration();
                    alarm.setAlarmNo(4);
                    fs.Seek(234 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmType(readShort());
                    fs.Seek(242 + initialOffset, SeekOrigin.Begin);
                    alarm.setEventType(readShort());
                    fs.Seek(250 + initialOffset, SeekOrigin.Begin);
                    alarm.setSetPoint(readDouble());
                    fs.Seek(258 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayHR(readShort());
                    fs.Seek(266 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayMN(readShort());
                    lstTempAlarmConfig.Add(alarm);

                    // The humidity alarms reuse the numbers 1–4 in slots starting at 274, 314, 354
                    // and 394; RHAlarmConfigurationDataTable shows them as A5–A8.
                    alarm = new AlarmConfiguration();
                    alarm.setAlarmNo(1);
                    fs.Seek(274 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmType(readShort());
                    fs.Seek(282 + initialOffset, SeekOrigin.Begin);
                    alarm.setEventType(readShort());
                    fs.Seek(290 + initialOffset, SeekOrigin.Begin);
                    alarm.setSetPoint(readDouble());
                    fs.Seek(298 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayHR(readShort());
                    fs.Seek(306 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayMN(readShort());
                    lstRHAlarmConfig.Add(alarm);

                    alarm = new AlarmConfiguration();
                    alarm.setAlarmNo(2);
                    fs.Seek(314 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmType(readShort());
                    fs.Seek(322 + initialOffset, SeekOrigin.Begin);
                    alarm.setEventType(readShort());
                    fs.Seek(330 + initialOffset, SeekOrigin.Begin);
                    alarm.setSetPoint(readDouble());
                    fs.Seek(338 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayHR(readShort());
                    fs.Seek(346 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayMN(readShort());
                    lstRHAlarmConfig.Add(alarm);

                    alarm = new AlarmConfiguration();
                    alarm.setAlarmNo(3);
                    fs.Seek(354 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmType(readShort());
                    fs.Seek(362 + initialOffset, SeekOrigin.Begin);
                    alarm.setEventType(readShort());
                    fs.Seek(370 + initialOffset, SeekOrigin.Begin);
                    alarm.setSetPoint(readDouble());
                    fs.Seek(378 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayHR(readShort());
                    fs.Seek(386 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayMN(readShort());
                    lstRHAlarmConfig.Add(alarm);

                    alarm = new AlarmConfiguration();
                    alarm.setAlarmNo(4);
                    fs.Seek(394 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmType(readShort());
                    fs.Seek(402 + initialOffset, SeekOrigin.Begin);
                    alarm.setEventType(readShort());
                    fs.Seek(410 + initialOffset, SeekOrigin.Begin);
                    alarm.setSetPoint(readDouble());
                    fs.Seek(418 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayHR(readShort());
                    fs.Seek(426 + initialOffset, SeekOrigin.Begin);
                    alarm.setAlarmDelayMN(readShort());
                    lstRHAlarmConfig.Add(alarm);
                    batchConfig.setlstTempAlarmConfig(lstTempAlarmConfig);
                    batchConfig.setlstRHAlarmConfig(lstRHAlarmConfig);
                    // These fields keep only the current device's lists, so the DataTable methods
                    // show the last device's alarms.
                    TempAlarmConfig = lstTempAlarmConfig;
                    RHAlarmConfig = lstRHAlarmConfig;
                    fs.Seek(434 + initialOffset, SeekOrigin.Begin);
                    unitSize = readShort();
                    // 0 means Celsius; any other value is stored as 'F'.
                    batchConfig.setUnit(unitSize == 0 ? 'C' : 'F');
                    fs.Seek(440 + initialOffset, SeekOrigin.Begin);
                    productCode = readString(6);
                    // Substring(0, 3) needs at least three characters. A code starting "999" is
                    // cut to five characters both on the device and in the field, so
                    // RHAlarmConfigurationDataTable compares against the shortened code.
                    string strProduct = productCode.Substring(0, 3);
                    if (strProduct == "999")
                    {
                        lmDevice.ProductCode = productCode.Substring(0, 5);
                        productCode = productCode.Substring(0, 5);
                    }
                    else
                    {
                        lmDevice.ProductCode = productCode;
                    }
                    fs.Seek(446 + initialOffset, SeekOrigin.Begin);
                    serialNumber = readString(8);
                    lmDevice.SerialNumber = serialNumber;
                    fs.Seek(454 + initialOffset, SeekOrigin.Begin);
                    versionNumber = readString(6);
                    lmDevice.VersionNumber = versionNumber;
                    fs.Seek(460 + initialOffset, SeekOrigin.Begin);
                    // Up to 100 characters, NUL-trimmed. The shared Constants value is overwritten
                    // by each device, so the last device's zone wins.
                    timezoneInfo = readString(100).TrimEnd('\0');
                    Constants.offlineTimezoneID = timezoneInfo;
                    //If the batch holds data, the stop time is taken from the last data entry.
                    fs.Seek(1024 + initialOffset, SeekOrigin.Begin);
                    // Constants.LMDeviceType must be set before getTempData, because GetTaggedData
                    // reads it to pick the scale factor of 10 or 100 for the current device.
                    lmDevice.DeviceType = getLMType(lmDevice.ProductCode);
                    Constants.LMDeviceType = lmDevice.DeviceType;
                    // getTempData continues from the stream position left by the Seek to 1024 plus
                    // initialOffset.
                    getTempData(lmDevice);
                    // The configuration must be attached before validateAndUpdateDevice, which
                    // reads and changes its stop time.
                    lmDevice.BatchConfiguration = batchConfig;
                    lmDevice.Enable = true;
                    validateAndUpdateDevice(lmDevice);
                    lstLMDevice.Add(lmDevice);
                    // The next device header is located relative to wherever the data scan
                    // stopped, normally just after this device's end markers.
                    initialOffset = fs.Position;
                    if (lmDevice.BatchData1.Count > 0)
                    {
                        // This is the inverse of getDateTime: subtract the tick offset, then
                        // divide by 10000. For example, a DataTime of offset + 600000000 ticks
                        // gives 60000 ms. It replaces any stop time that validateAndUpdateDevice
                        // adjusted.
                        stopTime = lmDevice.BatchData1[lmDevice.BatchData1.Count - 1].DataTime.Ticks - 621356166000000000;
                        stopTime = stopTime / 10000;
                        sStopTime = getDateTime(stopTime).ToString("dd-MMM-yyyy HH:mm:ss");
                        batchConfig.setStopTime(stopTime);
                    }
                }
                // Only the arrDateTime of the last device processed is stored. If deviceCount is
                // zero or negative, null is added.
                arrData.Add(arrDateTime);
		    }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                Logger.Log("Error during open and read file.");
            }
		    finally
		    {
                // fs is static, so after this it refers to a closed stream for every instance.
                if (fs != null)
                {
                 fs.Flush();
                 fs.Close();                
                 fs.Dispose();
                }
		  }
		}

		/// <summary>
		/// Inclusive count of interval steps. For example, a filter span of 300000 ms with interval
		/// 60 gives 300000 / 60000 + 1 = 6. An interval of 0 throws DivideByZeroException.
		/// </summary>
		public int getRowCount()
		{
			return (int)((filterStopTime - filterStartTime) / (interval * 1000L)) + 1;
		}
		public string getOperatorName()
		{
			return operatorName;	
		}
		public string getBatchName()
		{			
			return batchName;
		}
		public string getProductCode()
		{			
			return productCode;
		}
		public string getSerialNumber()
		{			
			return serialNumber;
		}
		public string getVersionNumber()
		{			
			return versionNumber;
		}
        public long getCurrentTime()
        {
            return currentTime;
        }
        public long getStartTime()
        {
            return startTime;
        }
        public string getsStartTime()
        {
            return sStartTime;
        }

        protected long getFilterStartTime()
        {          
            return filterStartTime;
        }
        public long getStopTime()
		{
			return stopTime;
		}
		public string getsStopTime()
		{
			return sStopTime;
		}
        protected long getFilterStopTime()
        {
           
            return filterStopTime;
        }
		public int getInterval()
		{
			return interval;
		}
		public char getSupportedSensors()
		{			
			return supportedSensors;
		}
		protected int getEntryPerRecord()
		{			
			return entryPerRecord;
		}
		protected int getRecordLength()
		{			
			return recordLength;
		}
		protected int getDataLength()
		{			
			return dataLength;
		}
		/// <summary>
		/// Ceiling division of the gap between the filter start and the first entry. For example, a
		/// 90000 ms gap at interval 60 gives (90000 + 59999) / 60000 = 2. The interval * 1000 in
		/// the numerator is int arithmetic.
		/// </summary>
		public int getRowOffset()
		{			
			return (int)((filterStartTime - firstEntryTime + interval * 1000 - 1) / (interval * 1000L));
		}
		/// <summary>
		/// Recomputed from the last device's raw unit value with the same 0 → 'C' rule used for
		/// batchConfig.
		/// </summary>
		public char getUnit()
		{			
			return unitSize == 0 ? 'C' : 'F';
		}
		public double getAlarmTempHigh()
		{					
			return alarmTempHigh;
		}
		public double getAlarmTempLow()
		{	
			return alarmTempLow;
		}
		public double getAlarmHumHigh()
		{	
			return alarmHumHigh;
		}
		public double getAlarmHumLow()
		{	
			return alarmHumLow;
		}
		public long getFirstEntryTime()
		{
			return firstEntryTime;
		}

		public void setFirstEntryTime(long firstEntryTime)
		{
			this.firstEntryTime = firstEntryTime;
		}
		/// <summary>
		/// The bytes are reversed before BitConverter, so on a little-endian machine the header
		/// short is read as big-endian. A short read of fewer than 2 bytes makes ToInt16 throw.
		/// </summary>
		private short readShort()
		{
            sByte = br.ReadBytes(2);
            Array.Reverse(sByte);
			return BitConverter.ToInt16(sByte, 0);
		}
		/// <summary>
		/// BinaryReader.ReadChars decodes with the reader's encoding, which is UTF-8 by default,
		/// and may return fewer characters at end of stream.
		/// </summary>
		private string readString(int length)
		{
			char[] arrStr = br.ReadChars(length);
			return new string(arrStr);
		}
		/// <summary>
		/// Two bytes, reversed like readShort, read as a UTF-16 code unit.
		/// </summary>
		private char readChar()
		{
            sByte = br.ReadBytes(2);
            Array.Reverse(sByte);
			return BitConverter.ToChar(sByte, 0);
		}
		/// <summary>
		/// Eight bytes reversed, giving a big-endian 64-bit millisecond value on little-endian
		/// machines.
		/// </summary>
		private long readLong()
		{
			lByte = br.ReadBytes(8);
            Array.Reverse(lByte);
			return BitConverter.ToInt64(lByte, 0);
		}
		/// <summary>
		/// Same byte reversal as readLong, but the bits are read as an IEEE double.
		/// </summary>
		private double readDouble()
		{
			lByte = br.ReadBytes(8);
            Array.Reverse(lByte);
			return BitConverter.ToDouble(lByte, 0);
		}

        /// <summary>
        /// Multiplies milliseconds by 10000 ticks per ms and adds a fixed tick offset. For example,
        /// 60000 ms becomes offset + 600000000 ticks, that is, the offset's date plus one minute.
        /// </summary>
        private DateTime getDateTime(long lDateTime)
        {
            long longDateTime = lDateTime * 10000 + 621356166000000000;
            return new DateTime(longDateTime);
        }
        
        /// <summary>
        /// Replaces arrData with fixed-size records from absolute byte 1024 to the end of fs.
        /// Sensor code 'B' gives 4-byte records (temperature and humidity); any other code gives
        /// 2-byte temperature records. Values are big-endian shorts divided by 100, so 2534 becomes
        /// 25.34.
        /// </summary>
        private ArrayList __getTempData()
        {
            arrData = new ArrayList();
            DateTime[] arrDateTime;
            double[] arrTemp, arrHum;
            long offset = -1;
            if (supportedSensors == 'B')
            {
                // Array length is the byte count after 1024 divided by the record size; a trailing
                // partial record is dropped by integer division.
                arrDateTime = new DateTime[(fs.Length - 1024) / 4];
                arrTemp = new double[(fs.Length - 1024) / 4];
                arrHum = new double[(fs.Length - 1024) / 4];
                for (int fileOffset = 1024; fileOffset < fs.Length; fileOffset = fileOffset + 4)
                {
                    offset = offset+1;
                    // Times are synthesized, not read: entry n is startTime + n × interval
                    // seconds. For example, n = 2 with interval 60 is startTime + 120000 ms.
                    arrDateTime[offset] = getDateTime(startTime + offset * interval * 1000);
                    fs.Seek(fileOffset, SeekOrigin.Begin);
                    arrTemp[offset] = readShort() / 100d;
                    fs.Seek(fileOffset + 2, SeekOrigin.Begin);
                    arrHum[offset] = readShort() / 100d;
                }
                arrData.Add(arrDateTime);
                arrData.Add(arrTemp);
                arrData.Add(arrHum);
            }
            else
            {
                arrDateTime = new DateTime[(fs.Length - 1024) / 2];
                arrTemp = new double[(fs.Length - 1024) / 2];
                for (long fileOffset = 1024; fileOffset < fs.Length; fileOffset = fileOffset + 2)
                {
                    offset = offset + 1;
                    arrDateTime[offset] = getDateTime(startTime + offset * interval * 1000);
                    fs.Seek(fileOffset, SeekOrigin.Begin);
                    arrTemp[offset] = readShort() / 100d;
                }
                arrData.Add(arrDateTime);
                arrData.Add(arrTemp);
            }
            return arrData;
        }
        public ArrayList getBatchData()
        {
            return arrData;
        }
        public List<LMDevice> getLMDevices()
        {
            return lstLMDevice;
        }
        /// <summary>
        /// Replaces the whole list; getEnableLMDevices then filters whatever list was set.
        /// </summary>
        public void setLMDevices(List<LMDevice> lstLMDevice)
        {
            this.lstLMDevice = lstLMDevice;
        }
        /// <summary>
        /// The constructor enables every device it reads, so only a list passed through
        /// setLMDevices can contain disabled ones.
        /// </summary>
        public List<LMDevice> getEnableLMDevices()
        {
            List<LMDevice> lmDevices = new List<LMDevice>();
            foreach (LMDevice lmDevice in lstLMDevice)
            {
                if (lmDevice.Enable)
                    lmDevices.Add(lmDevice);
            }
            return lmDevices;
        }
        /// <summary>
        /// Rows are labelled A1 upward; type 0 shows High and anything else Low; event 0 shows
        /// Single and anything else Cumulative.
        /// </summary>
        public DataTable TempAlarmConfigurationDataTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Alarm No");
            dt.Columns.Add("Alarm Type");
            dt.Columns.Add("Event Type");
            dt.Columns.Add("Set Point(C)");
            dt.Columns.Add("Delay(hr:mm)");
            DataRow dRow;
            for (int iLoop = 1; iLoop <= TempAlarmConfig.Count; iLoop++)
            {
                dRow = dt.NewRow();
                dRow[0] = "A" + iLoop;
                dRow[1] = TempAlarmConfig[iLoop - 1].getAlarmType() == 0 ? "High" : "Low";
                dRow[2] = TempAlarmConfig[iLoop - 1].getEventType() == 0 ? "Single" : "Cumulative";
                dRow[3] = TempAlarmConfig[iLoop - 1].getSetPoint().ToString();
                // The delay is not zero-padded, so 1 hour 5 minutes shows as "1:5".
                dRow[4] = TempAlarmConfig[iLoop - 1].getAlarmDelayHR() + ":" + TempAlarmConfig[iLoop - 1].getAlarmDelayMN();
                dt.Rows.Add(dRow);
            }
            return dt;
        }
        /// <summary>
        /// Returns null when the stored product code equals either of the two Constants codes it
        /// checks; otherwise it builds the humidity table.
        /// </summary>
        public DataTable RHAlarmConfigurationDataTable()
        {            
            if(productCode==Constants.PQS_TEMP_PRODUCT_CODE)
            {
                return null;
            }
            else if(productCode==Constants.NONPQS_TEMP_PRODUCT_CODE)
            {
                return null;
            }
            else
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Alarm No");
                dt.Columns.Add("Alarm Type");
                dt.Columns.Add("Event Type");
                dt.Columns.Add("Set Point(%RH)");
                dt.Columns.Add("Delay(hr:mm)");
                DataRow dRow;
                for (int iLoop = 1; iLoop <= RHAlarmConfig.Count; iLoop++)
                {
                    dRow = dt.NewRow();
                    // Humidity alarms are numbered after the four temperature alarms, so the
                    // list's first entry shows as A5.
                    dRow[0] = "A" + (iLoop + 4);
                    dRow[1] = RHAlarmConfig[iLoop - 1].getAlarmType() == 0 ? "High" : "Low";
                    dRow[2] = RHAlarmConfig[iLoop - 1].getEventType() == 0 ? "Single" : "Cumulative";
                    dRow[3] = RHAlarmConfig[iLoop - 1].getSetPoint().ToString();
                    dRow[4] = RHAlarmConfig[iLoop - 1].getAlarmDelayHR() + ":" + RHAlarmConfig[iLoop - 1].getAlarmDelayMN();
                    dt.Rows.Add(dRow);
                }
                return dt;
            }              
        }
        /// <summary>
        /// All values come from the last device's fields; stopTime may already reflect the last
        /// data entry rather than the header.
        /// </summary>
        public DataTable BatchConfigurationDataTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Sr.No");
            dt.Columns.Add("Sr");
            DataRow dRow = dt.NewRow();            
            dRow[0] = "Batch Name";
            dRow[1] = batchName;
            dt.Rows.Add(dRow);
            dRow = dt.NewRow();            
            dRow[0] = "Operator Name";
            dRow[1] = operatorName;
            dt.Rows.Add(dRow);
            dRow = dt.NewRow();            
            dRow[0] = "Current Time";
            // Each time is formatted with Constants.DATE_AND_TIME_FORMAT and prefixed with an
            // apostrophe.
            dRow[1] = "'"+getDateTime(currentTime).ToString(Constants.DATE_AND_TIME_FORMAT);
            dt.Rows.Add(dRow);
            dRow = dt.NewRow();            
            dRow[0] = "Start Time";
            dRow[1] = "'" + getDateTime(startTime).ToString(Constants.DATE_AND_TIME_FORMAT);
            dt.Rows.Add(dRow);
            dRow = dt.NewRow();            
            dRow[0] = "Stop Time";
            dRow[1] = "'" + getDateTime(stopTime).ToString(Constants.DATE_AND_TIME_FORMAT);
            dt.Rows.Add(dRow);
            dRow = dt.NewRow();            
            dRow[0] = "Store interval (Seconds)";
            dRow[1] = interval;
            dt.Rows.Add(dRow);
            dRow = dt.NewRow();
            dRow[0] = "TimeZone";
            // Commas in the timezone text become spaces.
            dRow[1] = timezoneInfo.Replace(",", " ").ToString();
            dt.Rows.Add(dRow);
            return dt;
        }

        /// <summary>
        /// True only when byte 1 is 128 and byte 0 is one of the listed values. An array shorter
        /// than two bytes, or null, throws inside the try and yields false.
        /// </summary>
        public bool isAlarmData(byte[] checkByteArray)
        {
            try
            {
                if
                (
                        (checkByteArray[0] == 161 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 162 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 163 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 164 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 165 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 166 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 167 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 168 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 177 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 178 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 179 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 180 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 181 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 182 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 183 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 184 && checkByteArray[1] == 128) ||
                         (checkByteArray[0] == 193 && checkByteArray[1] == 128)
                   )
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

		/// <summary>
		/// Scans this device's data area one record per iteration and fills BatchData,
		/// BatchDateTime, TaggedData, TaggedData1 and BatchData1 on objLMDevice. It returns the
		/// arrData field, not anything built here.
		/// </summary>
		private ArrayList getTempData(LMDevice objLMDevice)
		{
            List<double[]> arrMultiSensorodaData = new List<double[]>();
            List<TaggedData> arrTaggedData = new List<TaggedData>();
            List<BatchData> arrBatchData = new List<BatchData>();
            List<BatchData> arrBatchData1 = new List<BatchData>();
            ArrayList arrFinalData = null;

            long lengthOfFile = 0;
            int endmarkerCount = 0;
            long offset = -1;
            // Raw counts are divided by this factor: 100 by default, 10 for LMExternal. For
            // example, a raw 2534 becomes 25.34, or 253.4 for LMExternal.
            double value = 100.0d;

            if (objLMDevice.DeviceType == Constants.LMType.LMExternal)
                value = 10.0d;

            // This bound is computed from the whole file length, not this device's block, and each
            // iteration may consume 2, 4, 6 or more bytes. The loop usually ends at the end
            // markers or on an exception.
            lengthOfFile = getFileLength();
            com.dalrodor.modbus.util.GeneralUtility.TraceService("ReadFileData.log", "----- Device " + objLMDevice.SerialNumber + " Data Start ----- " + DateTime.Now.ToString() + " No of data : " + lengthOfFile.ToString());
            arrFinalData = new ArrayList();
            try
			{
                double alarmTemp=double.NaN;
                double alarmHumidity=double.NaN;

                // fileOffset counts iterations, not bytes; only its value 0 matters, to detect the
                // device's first record.
                for (int fileOffset = 0; fileOffset < lengthOfFile; fileOffset++)
                {
                    byte[] checkByteArray = br.ReadBytes(2);
                    // Unlike readShort there is no byte reversal, so data words use machine byte
                    // order. At end of stream ReadBytes returns fewer bytes and ToInt16 throws,
                    // which ends the scan through the catch.
                    short checkShort = BitConverter.ToInt16(checkByteArray, 0);
                    double checkInt = Convert.ToDouble(checkShort);
                    // Consecutive marker words are counted; any other word resets the count to 0.
                    if (checkInt == 8000.0)
                    {
                        endmarkerCount = endmarkerCount + 1;
                    }
                    else
                    {
                        endmarkerCount = 0;
                        //tag data Identification
                        if (isAlarmData(checkByteArray))
                        {
                            // An alarm-type word in the first record holds the device's default
                            // tag temperature and humidity, used for later tags that carry no
                            // values of their own. If the following word is not also an alarm
                            // marker, those two bytes are skipped and the defaults stay NaN.
                            if (fileOffset == 0)
                            {
                                //here we are getting the avarage tag temp and humidity of that device.
                                //These temp and humidity we need to set the tag temp and humidity value which are not having any alarm data.
                                byte[] readNextAlarm = br.ReadBytes(2);
                                if (isAlarmData(readNextAlarm))
                                {
                                    alarmTemp = br.ReadInt16() / value;
                                    alarmHumidity = br.ReadInt16() / value;                                            
                                }
                                continue;
                            }
                            // GetTaggedData continues reading from the stream after checkByteArray
                            // and returns null if its read fails.
                            TaggedData tagged = GetTaggedData(checkByteArray);
                            if (tagged != null)
                            {

                                // Tags without their own readings take the defaults from the first
                                // record, which are NaN if none were found.
                                if (double.IsNaN(tagged.TagTempValue) && double.IsNaN(tagged.TagHumValue))
                                {
                                    tagged.TagTempValue = alarmTemp;
                                    tagged.TagHumValue = alarmHumidity;
                                }
                                BatchData batch = new BatchData();
                                batch.SetTagType(checkByteArray[0]);
                                batch.TempValue = tagged.TagTempValue;
                                batch.HumValue = tagged.TagHumValue;
                                batch.DataTime = tagged.TagTime;
                                batch.DeviceNumber = tagged.DeviceNumber;
                                // Scaling back gives the raw count, so an entry whose raw humidity
                                // is -1 is dropped; NaN never equals -1, so untagged NaN entries
                                // are kept.
                                double humidityValue = batch.HumValue * value;
                                if (humidityValue != -1)
                                {
                                    arrBatchData1.Add(batch);
                                    arrTaggedData.Add(tagged);
                                }
                            }
                        }
                        else
                        {
                            //RTC data Identification
                            if (checkByteArray[0] == 78)
                            {
                                // A date record is the tag byte, three date bytes (the second byte
                                // of the check word plus these two), then two little-endian shorts
                                // for temperature and humidity. A short read here returns null
                                // without setting any device data.
                                byte[] startDTByte = br.ReadBytes(2);
                                if (startDTByte.Length != 2)
                                    return null;

                                #region
                                byte[] tempDTByte = new byte[1 + startDTByte.Length];
                                tempDTByte[0] = checkByteArray[1];
                                Array.Copy(startDTByte, 0, tempDTByte, 1, startDTByte.Length);

                                stDateTime = HexEncoding.ToString(tempDTByte);
                                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
                                provider.Calendar.TwoDigitYearMax = 2099;
                                // Only day, month and year are parsed. calculateTimeForArray later
                                // overwrites every entry's time, so the parsed date affects only
                                // where the earliest entry sits.
                                DateTime dtTime = DateTime.ParseExact(stDateTime, "ddMMyy", provider);
                                offset++;
                                DateTime temptime = dtTime;
                                double tempValue = (br.ReadInt16() / value); 
                                double humValue = (br.ReadInt16() / value);
                                BatchData batch = new BatchData();
                                batch.SetTagType(checkByteArray[0]);
                                batch.DataTime = temptime;
                                batch.TempValue = tempValue;
                                batch.HumValue = humValue;
                                double humidityValue = humValue * value;
                                if (humidityValue != -1)
                                {
                                    arrBatchData.Add(batch);
                                }
                                #endregion
                            }
                        }
                    }
                    // Reaching Constants.FileEndMarkerCount consecutive markers ends this device's
                    // data; the reader is left just after them.
                    if (endmarkerCount == Constants.FileEndMarkerCount)
                        break;
                }
            }
            catch (Exception e)
            {              
                // offset counts the date records parsed so far; entries gathered before the error
                // are kept.
                com.dalrodor.modbus.util.GeneralUtility.TraceService("ReadFileData.log", "Error on data read no : " + offset.ToString());
            }

            // Times are rebuilt first and then sorted, so the list order follows the rebuilt
            // times.
            if (arrBatchData != null && arrBatchData.Count > 0)
            {
                calculateTimeForArray(arrBatchData);
                arrBatchData = arrBatchData.OrderBy(x => x.DataTime).ToList();
            }
            
            // Arrays are index-aligned: entry i of temperature, humidity and dates all come from
            // the same sorted record. With no date records all three are empty.
            double[] arrTemp = new double[arrBatchData.Count];
            double[] arrHum = new double[arrBatchData.Count];
            arrDateTime = new DateTime[arrBatchData.Count];

            for (int dtIndex = 0; dtIndex < arrBatchData.Count; dtIndex++)
            {
                arrDateTime[dtIndex] = arrBatchData[dtIndex].DataTime;
                arrTemp[dtIndex] = arrBatchData[dtIndex].TempValue;
                arrHum[dtIndex] = arrBatchData[dtIndex].HumValue;
            }
            arrMultiSensorodaData.Add(arrTemp);
            arrMultiSensorodaData.Add(arrHum);
            objLMDevice.BatchData = arrMultiSensorodaData;
            objLMDevice.BatchDateTime = arrDateTime;
            objLMDevice.TaggedData = arrTaggedData;
            objLMDevice.TaggedData1 = arrBatchData1;
            // Sorted again on a list already sorted above, so BatchData1 has the same order as
            // BatchDateTime.
            objLMDevice.BatchData1 = arrBatchData.OrderBy(x => x.DataTime).ToList();
            return arrData;
        }

        /// <summary>
        /// Replaces every entry's DataTime with an evenly spaced sequence of interval seconds. If
        /// the earliest date is not at index 0, the entries from the earliest onward are placed
        /// first and the earlier indices follow them, which rotates the list once it is sorted.
        /// </summary>
        public void calculateTimeForArray(List<BatchData> lstBatchData)
        {
            DateTime startTime = getDateTime(this.startTime);            
            int interval = this.interval;
            // Despite the names, this tracks the earliest DataTime: maxDateIndex is its first
            // index and lastMaxDateIndex its last.
            DateTime maxDatetime = lstBatchData[0].DataTime;
            int maxDateIndex = 0;
            int lastMaxDateIndex = 0;
            for (int i = 0; i < lstBatchData.Count; i++)
            {
                if (lstBatchData[i].DataTime < maxDatetime)
                {
                    maxDatetime = lstBatchData[i].DataTime;
                    maxDateIndex = i;
                    lastMaxDateIndex = i;
                }
                else if (lstBatchData[i].DataTime == maxDatetime)
                {
                    lastMaxDateIndex = i;
                }
            }
            // Example: dates D2, D2, D1, D1, D1 give first index 2 and last index 4. Index 4 gets
            // A, then 0 → A + i and 1 → A + 2i, then 3 → A − i and 2 → A − 2i, so sorting yields
            // order 2, 3, 4, 0, 1.
            if (maxDateIndex > 0)
            {
                DateTime actualDateTime = new DateTime();
                // A is the last startTime + k × interval that is not after the earliest date plus
                // one day. If startTime is already later than that, the loop never runs and A
                // stays DateTime's default. The interval must be positive for this loop to end.
                for (DateTime datetime = startTime; datetime <= maxDatetime.AddDays(1); datetime = datetime.AddSeconds(interval))
                    actualDateTime = datetime;
                // Entries from the last earliest-dated index to the end get A, A + i, A + 2i and
                // so on.
                for (int j = lastMaxDateIndex; j < lstBatchData.Count; j++)
                {
                    if (j == lastMaxDateIndex)
                    {
                        lstBatchData[j].DataTime = actualDateTime;
                    }
                    else
                    {
                        actualDateTime = actualDateTime.AddSeconds(interval);
                        lstBatchData[j].DataTime = actualDateTime;
                    }
                }
                int lstBatchDataLastIndex = lstBatchData.Count - 1;
                DateTime beginingDatetime = lstBatchData[lstBatchDataLastIndex].DataTime;
                // Entries before the first earliest-dated index continue after the final entry's
                // time.
                for (int j = 0; j < maxDateIndex; j++)
                {
                    beginingDatetime = beginingDatetime.AddSeconds(interval);
                    lstBatchData[j].DataTime = beginingDatetime;
                }
                beginingDatetime = lstBatchData[lastMaxDateIndex].DataTime;
                // Walks back from the last earliest-dated index so that entries between the first
                // and last earliest indices sit just before A.
                for (int j = lastMaxDateIndex; j >= maxDateIndex; j--)
                {
                    lstBatchData[j].DataTime = beginingDatetime;
                    beginingDatetime = beginingDatetime.AddSeconds(-interval);
                }
            }
            else
            {
                // Earliest date at index 0: entry i gets startTime + i × interval, for example 0,
                // 60 and 120 seconds with interval 60.
                DateTime dtTime = startTime;
                for (int i = 0; i < lstBatchData.Count; i++)
                {
                    if (i != 0)
                    {
                        dtTime = dtTime.AddSeconds(interval); 
                    }
                    lstBatchData[i].DataTime = dtTime;
                }
            }
        }
        /// <summary>
        /// Both branches give the number of 2-byte words after byte 1024, so the sensor code does
        /// not change the result.
        /// </summary>
        private long getFileLength()
        {
            long length = 0;
            if (supportedSensors == 'B')
                length = (fs.Length - 1024) / 2;
            else
                length = (fs.Length - 1024) / 2 ;
            return length;
        }
        /// <summary>
        /// Counts trailing entries in the temperature array equal to Constants.dSkipLimit, cuts
        /// that many from every BatchData array, and moves the configured stop time back.
        /// BatchDateTime and BatchData1 keep their length.
        /// </summary>
        private void validateAndUpdateDevice(LMDevice lmDevice)
        {
            if (lmDevice.BatchData.Count == 0)
                return;
            double[] arrForSkipCount = lmDevice.BatchData[0];
            int skipCount = 0;
            // Only the trailing run is counted; the first value that differs stops the count.
            for (int i = arrForSkipCount.Length - 1; i >= 0; i--)
            {
                if (arrForSkipCount[i] == Constants.dSkipLimit)
                    skipCount = skipCount + 1;
                else
                    break;
            }

            if (skipCount > 0)
            {
                List<double[]> arrMultiSensorodaData = new List<double[]>();
                try
                {
                    foreach (double[] array in lmDevice.BatchData)
                    {
                        // Example: 10 entries with 3 trailing skip values keep the first 7 in both
                        // temperature and humidity.
                        double[] array1 = new double[array.Length - skipCount];
                        Array.Copy(array, 0, array1, 0, array1.Length);
                        arrMultiSensorodaData.Add(array1);
                    }
                    lmDevice.BatchData = null;
                    lmDevice.BatchData = arrMultiSensorodaData;
                    // The stop time moves back interval × skipCount seconds in milliseconds; for
                    // example, interval 60 and 3 skipped entries subtract 180000.
                    long stopTime = lmDevice.BatchConfiguration.getStopTime();
                    stopTime = stopTime - (lmDevice.BatchConfiguration.getInterval() * skipCount * 1000L);
                    lmDevice.BatchConfiguration.setStopTime(stopTime);
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads from the current stream position: 6 date bytes, then a 2-byte check word. If the
        /// check word is an alarm marker, 2 more bytes are skipped and two little-endian shorts are
        /// read as temperature and humidity; otherwise both values are NaN. Any failure is logged
        /// and returns null.
        /// </summary>
        private TaggedData GetTaggedData(byte[] tagByteArray)
        {
            TaggedData tagData = new TaggedData();
            try
            {
                #region read RTC data
                // A short read at end of stream returns null, and the caller then skips the tag.
                dtByte = br.ReadBytes(6);
                if (dtByte.Length != 6)
                    return null;

                stDateTime = HexEncoding.ToString(dtByte);

                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
                provider.Calendar.TwoDigitYearMax = 2099;
                // The six bytes are turned into text with HexEncoding.ToString and must match
                // Constants.RTC_FORMAT exactly, or ParseExact throws and the method returns null.
                DateTime dtTime = DateTime.ParseExact(stDateTime, Constants.RTC_FORMAT, provider);
                tagData.TagTime = dtTime;

                #endregion

                tagData.SetTagType(tagByteArray[0]);
                double value = 100.0d;
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    value = 10.0d;

                // 2 bytes extra but need to read. And ignore
                byte[] checkAlarmBytes = br.ReadBytes(2);
                // When this word is not an alarm marker, no value words follow, and the caller
                // later fills the NaNs with the device defaults.
                if (isAlarmData(checkAlarmBytes))
                {
                   br.ReadBytes(2);
                }
                else
                {
                    tagData.TagTempValue = double.NaN;
                    tagData.TagHumValue = double.NaN;
                    // The device has not yet been added to lstLMDevice, so Count equals this
                    // device's zero-based position.
                    tagData.DeviceNumber = lstLMDevice.Count;
                    return tagData;
                }

                double tempTagValue = (double)Convert.ToDouble(br.ReadInt16());
                tempTagValue = tempTagValue / value;
                tagData.TagTempValue = tempTagValue;
                double humTagValue = (double)Convert.ToDouble(br.ReadInt16());
                humTagValue = humTagValue / value;
                tagData.TagHumValue = humTagValue;
                
                com.dalrodor.modbus.util.GeneralUtility.TraceService("ReadFileData.log", "Tag data : " + dtTime.ToString() + " , " + tempTagValue.ToString() + " , " + humTagValue.ToString());
                tagData.DeviceNumber = lstLMDevice.Count;
            }
            catch (Exception e)
            {

                com.dalrodor.modbus.util.GeneralUtility.TraceService("ReadFileData.log", "Error on tag data read. Error : " + e.ToString());
                return null;
            }
            return tagData;
        }
        /// <summary>
        /// Delegates to Constants.getLMType; the result decides the 10 or 100 scale factor used in
        /// getTempData and GetTaggedData.
        /// </summary>
        private Constants.LMType getLMType(string productCode)
		{
            return Constants.getLMType(productCode);
		}
    }
}
