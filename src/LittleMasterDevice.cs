/*
 * Drives one connected logger over the shared Modbus link in refObject.objModbus. The constructor
 * reads the identification block, validates the product code character by character and derives
 * battery and range thresholds into static Constants fields. It then reads live values, the batch
 * configuration and the error flags. Read methods decode fixed byte layouts with the small stream
 * helpers and store the results in the shared BatchConfiguration held in config, so later calls
 * such as the download see whatever the last read stored. The batch setup methods pack the same
 * layouts with BinaryWriter, write them back and reread them, while downloadDataFromLittleMaster
 * turns config and the device's file records into a file with a 1024-byte header, the logged data
 * and an end marker.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Configuration;
using System.Linq;
using com.gtek.modbus.util;

namespace LMView
{
    public class LittleMasterDevice : refObject
    {
        #region private variables

        /// <summary>
        /// Progress form shown only while downloadDataFromLittleMaster runs; the catch and finally
        /// blocks there close it.
        /// </summary>
        private progressBar pb;
        /// <summary>
        /// Taken from refObject.objBatchConfiguration in the constructor, so it is the same object
        /// other code reaches through refObject; readBatchConfiguration and readAlarmConfiguration
        /// overwrite its fields, and the download reads them back.
        /// </summary>
        private BatchConfiguration config;
        private System.IO.Ports.SerialPort port;
        /// <summary>
        /// One letter chosen by setSensor from the product code: 'B' or 'T' on the non-external
        /// branches and 'U', 'T', 'H' or 'P' on the external one. Only 'B' gives two channels in
        /// the constructor, and the download writes this letter into the file header.
        /// </summary>
        private char supportedSensors;
        private bool isInternalSensor;
        private string serialNumber;
        private string productCode;
        private string version;
        private double maxBatteryVoltage;
        private double midBatteryVoltage;
        private double minBatteryVoltage;
        private int maxNumberOfEntries;
        private double currentBatteryVoltage;
        private int maxChannels;
        private int memorySize;
        private bool isDeviseWithDisplay;
        /// <summary>
        /// Tick count of the device clock, taken by getCurrentData right after the live registers
        /// are read, not of the PC clock.
        /// </summary>
        private long lastReadingTime;
        private System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
        private bool bIsMultipleDeviceFile = false;
        /// <summary>
        /// Sized numberOfChannels by 2; the constructor fills only the low bound of the temperature
        /// row.
        /// </summary>
        private double[,] valueRanges;
        private string[] channelTags;
        /// <summary>
        /// Four decoded live values in register order: temperature, humidity, battery voltage and a
        /// second temperature. getCurrentData overwrites the slots in place.
        /// </summary>
        private double[] lastValues = new double[4];
        private int numberOfChannels;
        private bool supportsTemperature = true;
        private bool supportsHumidity = true;
        /// <summary>
        /// Row 0 is Celsius and row 1 Fahrenheit, each {low, high}. setupTemperatureRange rewrites
        /// the lows from the product code, e.g. -20 C pairs with -4 F because -20 × 1.8 + 32 = -4.
        /// </summary>
        private double[,] temperatureRange = new double[,] {{ -40, 50}, {-40,122}}; // celcius and fahrenheit
        private double[] humidityRange = new double[] {0, 100}; 
        private Constants.LMType enumDeviceType;
        /// <summary>
        /// Starts true and is not cleared anywhere in this class. While it is true,
        /// readBatchConfiguration on an LMDispo device shifts the logged times onto the PC clock.
        /// </summary>
        private bool firstUse = true;
        private System.Text.Encoding unicode = System.Text.Encoding.Unicode;
        private static readonly object locker = new object();
        private static readonly object _locker = new object();

        #endregion


        /// <summary>
        /// Connecting means constructing. Any failure, whether communication, an invalid identity
        /// or a parse error, marks Constants.OFFLINE and rethrows, so callers must catch it to
        /// detect a missing or unsupported device. The checks run in a fixed order because
        /// validProductCode sets Constants.LMDeviceType, which every later factor choice reads.
        /// </summary>
        public LittleMasterDevice()
        {
            Logger.Log(">>> LittleMasterDevice");
            config = refObject.objBatchConfiguration;
            try
            {
                #region Get Device Info

                // Fills refObject.objModbus.structDeciceId_1, from which every identity field
                // below is copied; nothing else in the constructor reads the device until
                // getCurrentData.
                refObject.objModbus.GetMEIInfo("60");
                

                productCode = refObject.objModbus.structDeciceId_1.ProductCode;
                Logger.Log("ProductCode  ~~~~~~~~~~~~~~~~~~ " + refObject.objModbus.structDeciceId_1.ProductCode);     
                // Each rejection shows a warning, then throws with the message errorDeviceInfo;
                // the general catch below recognises that message and rethrows without also
                // showing the communication warning.
                if (!validProductCode())
                {
                    MyMessageBox.ShowBox("Invalid Product code. Device doesnot connect.", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    Logger.Log("Warning : Unvalid Product code. Device doesnot connect.");
                    throw new Exception("errorDeviceInfo");
                }
                version = refObject.objModbus.structDeciceId_1.Version;
                Logger.Log("Version      ~~~~~~~~~~~~~~~~~~ " + refObject.objModbus.structDeciceId_1.Version);
                if (!validVersion())
                {
                    MyMessageBox.ShowBox("Device version is lower than software version.\nUpdate Software for communication using this device.", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    Logger.Log("Warning : Device version is lower than software version. Update Software for communication using this device.");
                    throw new Exception("errorDeviceInfo");
                }
                serialNumber = refObject.objModbus.structDeciceId_1.SerialNumber;
                Logger.Log("SerialNumber ~~~~~~~~~~~~~~~~~~ " + refObject.objModbus.structDeciceId_1.SerialNumber);
                maxChannels = refObject.objModbus.structDeciceId_1.MaxChannel;
                // A device reporting more than two channels, or a memory size above 65536, is
                // refused the same way, before any battery or range constant is changed.
                if (maxChannels > 2)
                {
                    MyMessageBox.ShowBox("Incompatible Device. Device doesnot connect.", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    Logger.Log("Warning : Incompatible Device. Device doesnot connect.");
                    throw new Exception("errorDeviceInfo");
                }
                memorySize = refObject.objModbus.structDeciceId_1.MemorySize;
                Logger.Log("MemorySize ~~~~~~~~~~~~~~~~~~ " + refObject.objModbus.structDeciceId_1.MemorySize.ToString());
                if (memorySize > 65536)
                {
                    MyMessageBox.ShowBox("Incompatible Device. Device doesnot connect.", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    Logger.Log("Warning : Incompatible Device. Device doesnot connect.");
                    throw new Exception("errorDeviceInfo");
                }

                // Identity values arrive scaled by 100, e.g. a BatteryVoltageHigh of 360 becomes
                // 3.60 V.
                maxBatteryVoltage = refObject.objModbus.structDeciceId_1.BatteryVoltageHigh / 100.0;
                midBatteryVoltage = refObject.objModbus.structDeciceId_1.BatteryVoltageMedium / 100.0;
                minBatteryVoltage = refObject.objModbus.structDeciceId_1.BatteryVoltageLow / 100.0;
                // Range values use a divisor of 100, or 10 when the static device type is
                // LMExternal; e.g. a TemperatureHigh of 5000 gives 50.0 with 100 and 500.0 with
                // 10. The results go into static Constants, which the whole program shares.
                double factor = 100;
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    factor = 10;
                Constants.TEMPERATURE_HIGH_RANGE = refObject.objModbus.structDeciceId_1.TemperatureHigh / factor;
                Constants.TEMPERATURE_LOW_RANGE = refObject.objModbus.structDeciceId_1.TemperatureLow / factor;
                // Fahrenheit limits derive from the Celsius ones as F = C × 1.8 + 32, so -40 stays
                // -40 and 50 becomes 122.
                Constants.TEMPERATURE_F_LOW_RANGE = Constants.TEMPERATURE_LOW_RANGE * 1.8 + 32;
                Constants.TEMPERATURE_F_HIGH_RANGE = Constants.TEMPERATURE_HIGH_RANGE * 1.8 + 32;
                Constants.RH_HIGH_RANGE = refObject.objModbus.structDeciceId_1.RhHigh / factor;
                Constants.RH_LOW_RANGE = refObject.objModbus.structDeciceId_1.RhLow / factor;

                Constants.EIGHTY_PERCENT_BATTERY_LEVEL = maxBatteryVoltage * (Constants.EIGHTY_PERCENT);
                Constants.NINTY_PERCENT_BATTERY_LEVEL = maxBatteryVoltage * (Constants.NINTY_PERCENT);
                // The fifty and ten percent levels interpolate between the low and high battery
                // voltages instead of scaling from zero. With min 3.00 and max 3.60, fifty percent
                // is 3.00 + 0.60 × 50 / 100 = 3.30 and ten percent is 3.06, which also becomes
                // LOW_BATTERY_LEVEL for batteryLow. The eighty and ninety percent levels multiply
                // the maximum alone.
                Constants.FIFTY_PERCENT_BATTERY_LEVEL = minBatteryVoltage + (maxBatteryVoltage - minBatteryVoltage) * 50 / 100;
                Constants.TEN_PERCENT_BATTERY_LEVEL = minBatteryVoltage + (maxBatteryVoltage - minBatteryVoltage) * 10 / 100;
                Constants.LOW_BATTERY_LEVEL = Constants.TEN_PERCENT_BATTERY_LEVEL;
                #endregion

                // Reads the live registers and the device clock before the channel set is built; a
                // failure here aborts the constructor through the catch blocks below.
                getCurrentData();

                numberOfChannels = 2;
                // supportedSensors was set while validating the product code. 'B' means
                // temperature and humidity on two channels; any other letter leaves temperature
                // only, on one channel. supportsTemperature is not cleared on either path.
                if (supportedSensors == 'B')
                {
                    supportsTemperature = true;
                    supportsHumidity = true;
                    numberOfChannels = 2;
                }
                else
                {
                    supportsHumidity = false;
                    numberOfChannels = 1;
                }
                
                channelTags = new string[numberOfChannels];
                valueRanges = new double[numberOfChannels, 2];
                int count = 0;
                // count puts Temperature at index 0, so Humidity, when present, goes at index 1.
                if (supportsTemperature)
                {
                    channelTags[count] = "Temperature";
                    valueRanges[count++, 0] = temperatureRange[0, 0]; 
                }
                if (supportsHumidity)
                {
                    channelTags[count] = "Humidity";
                }
                if (supportsTemperature)
                {
                    setupTemperatureRange();
                }

                // Online mode is declared before the batch read; if readBatchConfiguration throws
                // afterwards, the catch blocks set OFFLINE back to true. logErrorFlags swallows
                // its own errors, so only the batch read can fail from here on.
                Constants.OFFLINE = false;
                readBatchConfiguration(); // if failed throw exception
                logErrorFlags();
            }
            #region Error Handling
            catch (IOException ex) // expected exception
            {
                // On this IOException path the warning is suppressed during the application's
                // first run, and the original exception is rethrown either way.
                Logger.Log("Error : constructor LittleMasterDevice \r" + ex.ToString());
                Constants.OFFLINE = true;
                if (!Constants.APPS_FIRST_TIME_RUN)
                    MyMessageBox.ShowBox("Error : C0009\nError Communicating With Device....\nSwitching To Offline Mode", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                throw;
            }
            catch (Exception ex)
            {
                Logger.Log("Error : constructor LittleMasterDevice \r" + ex.ToString());
                Constants.OFFLINE = true;
                // Identity rejections already showed their own warning, so they rethrow here
                // before the generic communication message.
                if (ex.Message == "errorDeviceInfo")
                    throw;
                if (!Constants.APPS_FIRST_TIME_RUN)
                    MyMessageBox.ShowBox("Error : C0009\nError Communicating With Device....\nSwitching To Offline Mode", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);

                throw;
            }
            #endregion
            finally
            {
                // Cleared whether the constructor succeeds or fails, so only the first connection
                // attempt of a run stays silent on communication errors.
                Constants.APPS_FIRST_TIME_RUN = false;
            }
        }
        #region Error logging
        /// <summary>
        /// Reads the error-flag block, decodes four consecutive 16-bit values and logs them. Every
        /// exception, including a failed read, is caught and logged, so a flag problem does not
        /// stop the caller.
        /// </summary>
        public void logErrorFlags()
        {
            try{
            byte[] data = getErrorFlags();
            System.IO.Stream stream = new MemoryStream(data);
            stream.Seek(0, SeekOrigin.Begin);
            // The four flags sit back to back in 8 bytes in this order; a shorter block leaves the
            // missing bytes as zero because readShort starts from a zeroed buffer.
            int tempFailValue = readShort(stream);      // Temp error flag
            int rhFailValue = readShort(stream);      // RH error falg
            int commFailValue = readShort(stream);   // Communication Error flag
            int batteryFailValue = readShort(stream);   // Battery Error Flag

            Logger.Log("---------- Error Flags ----------");
            Logger.Log("Temperature Failure : " + tempFailValue);
            Logger.Log("RH Failure : " + rhFailValue);
            Logger.Log("Communication Failure : " + commFailValue);
            Logger.Log("Battery Faliure : " + batteryFailValue);
            Logger.Log("---------------------------------");
            }
            catch (Exception p){
                Logger.Log("Log Error Flags : "+p.Message);
               }         
        }
        #endregion

        #region public methods

        /// <summary>
        /// Character 3 of the product code picks the low limits: 'B' keeps -40 C / -40 F, and
        /// anything else gives -20 C / -4 F. The highs stay at 50 C and 122 F. The product code
        /// must have at least four characters or the indexer throws.
        /// </summary>
        private void setupTemperatureRange()
        {
            char pcr = this.getProductCode()[3];

                temperatureRange[0, 0] = pcr == 'B' ? -40 : -20;
                temperatureRange[0, 1] = 50;
                temperatureRange[1, 0] = pcr == 'B' ? -40 : -4;
                temperatureRange[1, 1] = 122;
            
        }
        public char getSupportedSensors()
        {
            return supportedSensors;
        }

        public Constants.LMType getDeviceType()
        {
            return enumDeviceType;
        }
        public bool SupportsHumidity()
        {
            return supportsHumidity;
        }
        public bool SupportsTemperature()
        {
            return supportsTemperature;
        }

        /// <summary>
        /// Returns -1 at the end of the stream instead of throwing, so callers that cast or compare
        /// the result see -1 on short data.
        /// </summary>
        private int readByte(Stream s)
        {
            int r = s.ReadByte();
            return  r;
        }

        /// <summary>
        /// Reads two bytes and converts them in the host's byte order, little-endian on typical
        /// Windows machines, so bytes 0x34 0x12 give 0x1234, which is 4660. If fewer than two bytes
        /// remain, the unread bytes stay zero instead of raising an error.
        /// </summary>
        private short readShort(Stream s)
        {
            byte[] v = new byte[2];
            s.Read(v, 0, 2);
            return BitConverter.ToInt16(v, 0);
        }

        /// <summary>
        /// Same scheme over four bytes; readBatchConfiguration uses it for the remaining-readings
        /// count at offset 38.
        /// </summary>
        private int readInt(Stream s)
        {
            byte[] v = new byte[4];
            s.Read(v, 0, 4);
            return BitConverter.ToInt32(v, 0);
        }

        private Int64 readLong(Stream s)
        {
            byte[] v = new byte[8];
            s.Read(v, 0, 8);
            return BitConverter.ToInt64(v, 0);
        }

        /// <summary>
        /// returns Max number of logs (temp + RH)
        /// </summary>
        /// <returns></returns>
        public int getMaxNumberOfEntries()
        {
            // Halves the stored capacity: with the 100000 that setMemorySize assigns, this returns
            // 50000. getMaxNumberOfReadings returns the same value and sizes the download.
            return maxNumberOfEntries / 2;
        }
        /// <summary>
        /// returns Max number of logs (temp + RH)
        /// </summary>
        /// <returns></returns>
        public int getMaxNumberOfReadings()
        {
            return maxNumberOfEntries / 2;
        }

        public double getMaxBatteryVoltage()
        {
            return maxBatteryVoltage;
        }
        public double getMidBatteryVoltage()
        {
            return midBatteryVoltage;
        }
        public double getMinBatteryVoltage()
        {
            return minBatteryVoltage;
        }

        public double getCurrentBatteryVoltage()
        {
            return currentBatteryVoltage;
        }

        /// <summary>
        /// 1 Tempature (Unit) (-40.0 to 50.0 C)    (-40.0 to 122.0 F)    
        /// 2 RH (0.00 to 100.00)
        /// </summary>
        /// <param name="selectedParameter"></param>
        /// <param name="dScale"></param>
        /// <param name="dOffset"></param>
        public void setScaleAndOffset(int selectedParameter, double dScale, double dOffset, double[] scaleOffsetData)
        {
            Logger.Log(">>> Set scale and offset");
            try
            {
                // Builds an 8-byte block of four Int16 values (temperature offset, temperature
                // scale, RH offset, RH scale) and writes it in one call. Only the selected pair is
                // converted; the other pair is copied from scaleOffsetData, which must already
                // hold raw register values such as getScaleAndOffset returns.
                byte[] dataToSend = new byte[8];
                MemoryStream ms = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(ms, Encoding.ASCII);

                // Double.Parse throws if the version text after its first character is not a
                // number. Only IOException is caught below, so that error and any conversion error
                // reach the caller without being logged.
                double version = Double.Parse(this.version.Substring(1));
                int ambTempFactor = 100;
                int externalTempFactor = 1000;

                // selectedParameter 0 means temperature; every other value updates the RH pair.
                if (selectedParameter == 0) //temp
                {
                    // Offsets are scaled by 100 and scales by 1000, e.g. offset 0.5 becomes 50 and
                    // scale 1.02 becomes 1020. Convert.ToInt16 rounds to the nearest integer (ties
                    // to even) and throws OverflowException outside -32768..32767, so a scale of
                    // 33 gives 33000 and throws.
                    writer.Write(Convert.ToInt16(dOffset * ambTempFactor));
                    writer.Write(Convert.ToInt16(dScale * externalTempFactor));
                    writer.Write(Convert.ToInt16(scaleOffsetData[2]));
                    writer.Write(Convert.ToInt16(scaleOffsetData[3]));
                    Logger.Log(" Temperature offset : " + (dOffset * ambTempFactor) + ", Temperature scale : " + (dScale * externalTempFactor));
                    Logger.Log(" Rh offset : " + "" + (scaleOffsetData[2]) + ", Rh scale : " + "" + (scaleOffsetData[3]));
                }
                else
                {
                    writer.Write(Convert.ToInt16(scaleOffsetData[0]));
                    writer.Write(Convert.ToInt16(scaleOffsetData[1]));
                    writer.Write(Convert.ToInt16(dOffset * ambTempFactor));
                    writer.Write(Convert.ToInt16(dScale * externalTempFactor));
                    Logger.Log(" Temperature offset : " + (scaleOffsetData[0]) + ", Temperature scale : " + "" + (scaleOffsetData[1]));
                    Logger.Log(" Rh offset : " + (dOffset * ambTempFactor) + ", Rh scale : " + (dScale * externalTempFactor));
                }

                dataToSend = ms.ToArray();
                refObject.objModbus.WriteMultipleRegisters(Constants.SCALE_AND_OFFSET_REGISTER_ADDRESS, dataToSend); // send value
            }
            catch (IOException ex)
            {
                Logger.Log("Error on setScaleAndOffset() : " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Reads registers 40 to 43 and returns them as raw signed values, in the order
        /// setScaleAndOffset writes them, without dividing by 100 or 1000. The preset byte array is
        /// replaced by the read result.
        /// </summary>
        public double[] getScaleAndOffset()
        {
            Logger.Log(">>> Get scale and offset");
            ushort startAddress = 40;
            ushort count = 4;
            int numberOfBytesToRead = count * 2;
            double[] scaleOffset = new double[4];
            byte[] returnValue = new byte[numberOfBytesToRead]; //4 value to read
            try
            {
                returnValue = refObject.objModbus.readMultipleRegisters(startAddress, count);
                System.IO.Stream stream = new MemoryStream(returnValue);

                scaleOffset[0] = Convert.ToDouble(readShort(stream));
                scaleOffset[1] = Convert.ToDouble(readShort(stream));
                scaleOffset[2] = Convert.ToDouble(readShort(stream));
                scaleOffset[3] = Convert.ToDouble(readShort(stream));

            }
            catch (Exception ex)
            {
                Logger.Log("Error on getScaleAndOffset() : " + ex.Message);
                throw;
            }
            return scaleOffset;
        }

        /// <summary>
        /// Packs every temperature alarm and then the RH alarms into one block and writes it to the
        /// alarm registers. Unlike the batch setup, it does not reread the device, so config keeps
        /// its old alarm lists until readAlarmConfiguration runs.
        /// </summary>
        public void setUpAlarmConfiguration(List<AlarmConfiguration> lstTemp, List<AlarmConfiguration> lstRH)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(ms, Encoding.ASCII);

            List<AlarmConfiguration> _lstTemp = lstTemp;
            List<AlarmConfiguration> _lstRH = lstRH;

            for (int i = 0; i < _lstTemp.Count; i++)
            {
                // Six bytes per alarm: type, event type, set point × 100 as Int16, delay hours and
                // delay minutes. The cast truncates toward zero, e.g. 25.507 → 2550.7 → 2550,
                // which readAlarmConfiguration turns back into 25.50.
                writer.Write((byte)_lstTemp[i].getAlarmType());
                writer.Write((byte)_lstTemp[i].getEventType());
                writer.Write((Int16)(_lstTemp[i].getSetPoint() * 100));
                writer.Write((byte)_lstTemp[i].getAlarmDelayHR());
                writer.Write((byte)_lstTemp[i].getAlarmDelayMN());
            }

            if (_lstRH.Count > 0)
            {
                for (int i = 0; i < _lstRH.Count; i++)
                {
                    writer.Write((byte)_lstRH[i].getAlarmType());
                    writer.Write((byte)_lstRH[i].getEventType());
                    writer.Write((Int16)(_lstRH[i].getSetPoint() * 100));
                    writer.Write((byte)_lstRH[i].getAlarmDelayHR());
                    writer.Write((byte)_lstRH[i].getAlarmDelayMN());
                }
            }
            else
            {
                // With no RH alarms, 24 bytes of 0xFF fill the space of four 6-byte records so the
                // RH section keeps its length; readAlarmConfiguration always decodes four records
                // for each list.
                for (int i = 0; i < 24; i++)
                {
                    writer.Write((byte)255);  
                } 
            }

            byte[] dataToSend = ms.ToArray();
            // The wait box stays up during the write and is closed in finally on success or
            // failure; the catch also closes the streams before rethrowing.
            MyMessageBox msg = MyMessageBox.ShowMessage("Clearing device memory..... This may take few minutes. \nPlease wait...", "Clear Memory");
            try
            {
                string writeResult = refObject.objModbus.WriteMultipleRegisters(Constants.Alarm_CONFIGURATION_REGISTER_ADDRESS, dataToSend); // send value
            }
            catch (Exception ex)
            {
                ms.Close();
                ms.Dispose();
                writer.Close();
                writer.Dispose();
                msg.Close();
                Logger.Log("LittleMasterDevice @ setUpBatchConfiguration Exception : " + ex.ToString());
                throw;
            }
            finally
            {
                msg.Close();
            }
        }

        /// <summary>
        /// Logs the requested batch and packs the batch block, plus the channel block for
        /// LMExternal. It then sets the device clock, writes the blocks and rereads them so config
        /// holds what the device stored.
        /// </summary>
        public void setUpBatchConfiguration(BatchConfiguration objBatchConfig)
        {
            Logger.Log(">>> Setting batch config :: ");
            Logger.Log("    Operator : " + objBatchConfig.getOperatorName());
            Logger.Log("    Batch Name : " + objBatchConfig.getBatchName());
            DateTime dtCurTime = new DateTime(objBatchConfig.getCurrentTime());
            Logger.Log("    Current Time : " + dtCurTime.ToString());
            
            DateTime dtStartTime = new DateTime(objBatchConfig.getStartTime());
            Logger.Log("    Start Time : " + dtStartTime.ToString());
            DateTime dtStopTime = new DateTime(objBatchConfig.getStopTime());
            Logger.Log("    Stop Time : " + dtStopTime.ToString());
            Logger.Log("    Interval : " + objBatchConfig.getInterval().ToString());
            Logger.Log("    Reading count : " + objBatchConfig.getTotalNumberOfReadings().ToString());
            Logger.Log("    Sensor Type : " + objBatchConfig.getTypeOfSensor().ToString());
            Logger.Log("    Range Low : " + objBatchConfig.getRangeLow().ToString());
            Logger.Log("    Span : " + objBatchConfig.getSpan().ToString());
            Logger.Log("    Offset : " + objBatchConfig.getOffset().ToString());
            Logger.Log("    Multiplier : " + objBatchConfig.getMultiplier().ToString());
            Logger.Log("    Display : " + (objBatchConfig.getDisplayPermenantOn() ? "Permenant On" : "Auto Off Display"));

            // Channel values are scaled by 10 for LMExternal and by 100 otherwise, the inverse of
            // the division in readBatchConfiguration; the multiplier always uses 1000.
            double factor = 100;
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                factor = 10;

            int noOut;


            MemoryStream ms = new MemoryStream();
            BinaryWriter writer1 = new BinaryWriter(ms, Encoding.ASCII);
            // Names are written as raw ASCII bytes without padding. readBatchConfiguration takes
            // the batch name from bytes 0–9 and the operator from bytes 10–19, so the layout lines
            // up only when each string encodes to exactly ten bytes.
            writer1.Write(Encoding.ASCII.GetBytes((objBatchConfig.getBatchName())));
            writer1.Write(Encoding.ASCII.GetBytes((objBatchConfig.getOperatorName())));
            // Each time becomes "00" + the RTC_FORMAT text + the two-digit day of week (Sunday =
            // 00), and HexEncoding then turns that into bytes. readBatchConfiguration and
            // getDeviceRTC drop the first two and last two characters of the decoded text to get
            // back the RTC_FORMAT part.
            string strStartTime = "00" + dtStartTime.ToString(Constants.RTC_FORMAT) + ((int)dtStartTime.DayOfWeek).ToString("00");
            writer1.Write(HexEncoding.GetBytes(strStartTime, out noOut));
            string strStopTime = "00" + dtStopTime.ToString(Constants.RTC_FORMAT) + ((int)dtStopTime.DayOfWeek).ToString("00");
            writer1.Write(HexEncoding.GetBytes(strStopTime, out noOut));
            // The interval is truncated to Int16. It is followed by the reading count, which
            // readBatchConfiguration reads as a four-byte integer at offset 38, then by one byte
            // for the unit (0 for 'C', 0xFF otherwise) and one for the display (0xFF when
            // permanently on).
            writer1.Write((Int16)objBatchConfig.getInterval());
            writer1.Write(objBatchConfig.getNumberOfReadings());
            writer1.Write((byte)(objBatchConfig.getUnit() == 'C' ? 0 : 0xFF));
            writer1.Write((byte)(objBatchConfig.getDisplayPermenantOn() == false ? 0 : 0xFF));

            MemoryStream msChannel = new MemoryStream();
            BinaryWriter writer2 = new BinaryWriter(msChannel, Encoding.ASCII);

            #region External only
            // Ten-byte channel block: sensor type, a zero byte, range low, span and offset scaled
            // by factor, then the multiplier × 1000. For example, a span of 12.5 with factor 10
            // becomes 125.
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                writer2.Write((byte)(int)objBatchConfig.getTypeOfSensor());
                writer2.Write((byte)0); // 'S' for Single ended and 'D' for Differential.... not done for LM.....
                writer2.Write((Int16)(objBatchConfig.getRangeLow() * factor));
                writer2.Write((Int16)(objBatchConfig.getSpan() * factor));
                writer2.Write((Int16)(objBatchConfig.getOffset() * factor));
                writer2.Write((Int16)(objBatchConfig.getMultiplier() * 1000));
            }
            #endregion External only

            byte[] dataToSend = ms.ToArray();
            byte[] dataToSend1 = msChannel.ToArray();
            MyMessageBox msg = MyMessageBox.ShowMessage("Clearing device memory..... This may take few minutes. \nPlease wait...", "Clear Memory");
            try
            {
                // The clock is set first, then the channel block (LMExternal only), then the batch
                // block. The final reread also calls getDeviceRTC and readAlarmConfiguration, so a
                // failure at any step propagates once the wait box is closed.
                setDeviceRTC(dtCurTime);
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    refObject.objModbus.WriteMultipleRegisters(Constants.CHANNEL_CONFIGURATION_REGISTER_ADDRESS, dataToSend1); // send value
                string writeResult = refObject.objModbus.WriteMultipleRegisters(Constants.BATCH_CONFIGURATION_REGISTER_ADDRESS, dataToSend); // send value
                readBatchConfiguration();
            }
            catch (Exception ex)
            {
                msChannel.Close();
                msChannel.Dispose();
                writer2.Close();
                writer2.Dispose();
                ms.Close();
                ms.Dispose();
                writer1.Close();
                writer1.Dispose();
                msg.Close();
                Logger.Log("LittleMasterDevice @ setUpBatchConfiguration Exception : " + ex.ToString());
                throw;
            }
            finally
            {
                msg.Close();
            }
        }
        /// <summary>
        /// Builds the same batch block as the other overload from plain arguments, plus two
        /// trailing bytes for time zone and batch type; no channel block is written. currentTime,
        /// startTime and stopTime are DateTime tick counts.
        /// </summary>
        public void setUpBatchConfiguration(string operatorName, string batchName, long currentTime, long startTime, long stopTime, int interval, int readingCount 
            ,char unit, bool bDisplayPermenantOn, int deviceTimeZone, bool bBatchType)
        {
            Logger.Log(">>> Setting batch config :: ");
            Logger.Log("    Operator : " + operatorName);
            Logger.Log("    Batch Name : " + batchName);
            DateTime dtCurTime = new DateTime(currentTime);
            Logger.Log("    Current Time : " + dtCurTime.ToString());

            DateTime dtStartTime = new DateTime(startTime);
            Logger.Log("    Start Time : " + dtStartTime.ToString());
            DateTime dtStopTime = new DateTime(stopTime);
            Logger.Log("    Stop Time : " + dtStopTime.ToString());
            Logger.Log("    Interval : " + interval.ToString());
            Logger.Log("    Reading count : " + readingCount.ToString());
            Logger.Log("    Unit : " + unit.ToString());
            Logger.Log("    Display : " + (bDisplayPermenantOn ? "Permenant On" : "Auto Off Display"));
            Logger.Log("    BatchType : " + (bBatchType ? "RollOver" : "Stop On Full"));
            int noOut;


            MemoryStream ms = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(ms, Encoding.ASCII);
            writer.Write(Encoding.ASCII.GetBytes((batchName)));
            writer.Write(Encoding.ASCII.GetBytes((operatorName)));
            string strStartTime = "00" + dtStartTime.ToString(Constants.RTC_FORMAT) + ((int)dtStartTime.DayOfWeek).ToString("00");
            writer.Write(HexEncoding.GetBytes(strStartTime, out noOut));
            string strStopTime = "00" + dtStopTime.ToString(Constants.RTC_FORMAT) + ((int)dtStopTime.DayOfWeek).ToString("00");
            writer.Write(HexEncoding.GetBytes(strStopTime, out noOut));
            writer.Write((Int16)interval);
            
            writer.Write(readingCount);
            writer.Write((byte)(unit == 'C' ? 0 : 0xFF));
            writer.Write((byte)(bDisplayPermenantOn == false ? 0 : 0xFF));
            // deviceTimeZone is truncated to one byte, and readBatchConfiguration accepts only
            // 1–141 back, substituting 93 otherwise. Batch type 170 (0xAA) marks rollover, which
            // is the byte readBatchConfiguration tests for; 255 means stop on full.
            writer.Write((byte)deviceTimeZone);
            writer.Write((byte)(bBatchType ? 170 : 255));
            byte[] dataToSend = ms.ToArray();

            MyMessageBox msg = MyMessageBox.ShowMessage("Clearing device memory..... This may take few minutes. \nPlease wait...", "Clear Memory");
            try
            {
                setDeviceRTC(dtCurTime);
                string writeResult = refObject.objModbus.WriteMultipleRegisters(Constants.BATCH_CONFIGURATION_REGISTER_ADDRESS, dataToSend); // send value
                readBatchConfiguration();
            }
            catch (Exception ex)
            {
                Console.Write("Error : setUpBatchConfiguration \r" + ex.Message);
                throw;
            }
            finally
            {
                msg.Close();
            }
        }
        /// <summary>
        /// Writes the PC-supplied time to the RTC registers in the same "00" + RTC_FORMAT +
        /// day-of-week layout the batch times use, so getDeviceRTC can parse it back. Errors go to
        /// the console and are rethrown.
        /// </summary>
        private void setDeviceRTC(DateTime dtDateTime)
        {
            Logger.Log(">>> Set Device RTC");
            int noOut;
            string strRTC = "00" + dtDateTime.ToString(Constants.RTC_FORMAT) + ((int)dtDateTime.DayOfWeek).ToString("00");
            byte[] data = HexEncoding.GetBytes(strRTC, out noOut);
            try
            {
                string writeResult = refObject.objModbus.WriteMultipleRegisters(Constants.DEVICE_RTC_REGISTER_ADDRESS, data); // send value
                Logger.Log("Set Device RTC : " + dtDateTime.ToString(Constants.DATE_AND_TIME_FORMAT));
            }
            catch (Exception ex)
            {
                Console.Write("Error : setUpBatchConfiguration \r" + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Reads the RTC registers, keeps characters 2–13 of the decoded text (the RTC_FORMAT part)
        /// and parses them. Besides returning the time, it stores PC time minus device time in
        /// Constants.DeviceTimeDiff, e.g. PC 12:00 and device 11:45 give 15 minutes.
        /// </summary>
        public DateTime getDeviceRTC()
        {
            Logger.Log(">>> Reading RTC");
            byte[] data = null;
            DateTime deviceTime = DateTime.MinValue;
            try
            {
                data = refObject.objModbus.readMultipleRegisters(Constants.DEVICE_RTC_REGISTER_ADDRESS, Constants.DEVICE_RTC_REGISTER_COUNT);
                string str = HexEncoding.ToString(data);
                str = str.Substring(2, 12);
                CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");
                // With the window ending at 2099, a two-digit year in RTC_FORMAT resolves within
                // 2000–2099. CreateSpecificCulture returns a writable culture, so this assignment
                // is allowed.
                provider.Calendar.TwoDigitYearMax = 2099;
                deviceTime = DateTime.ParseExact(str, Constants.RTC_FORMAT, provider);
                Logger.Log("Device RTC : " + deviceTime.ToString(Constants.DATE_AND_TIME_FORMAT) + " at PC RTC : " + DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT));
                Constants.DeviceTimeDiff = DateTime.Now - deviceTime;
            }
            catch (Exception ex)
            {
                Logger.Log("Error : " + ex.Message);
                throw;
            }
            return deviceTime;
        }

        /// <summary>
        /// Reads the whole batch block and decodes it at fixed offsets into config, then reads the
        /// channel block for LMExternal and then the alarm block. It is called by the constructor
        /// and after each batch setup; any read or parse error is logged and rethrown.
        /// </summary>
        public void readBatchConfiguration()
        {
            Logger.Log(">>> Reading batch config");
            byte[] data = null;
            try
            {
                data = refObject.objModbus.readMultipleRegisters(Constants.BATCH_CONFIGURATION_REGISTER_ADDRESS, Constants.BATCH_CONFIGURATION_REGISTER_COUNT);
            }
            catch (Exception ex)
            {
                Logger.Log("Reading batch config Error : " + ex.Message);
                throw;
            }

            try
            {
                // Layout: name 0–9, operator 10–19, start time 20–27, stop time 28–35, interval
                // 36–37 and remaining count 38–41, then one byte each for unit, display, time zone
                // and batch type at 42–45.
                string str2 = ascii.GetString(data, 0, 10); // Device Name
                string str1 = ascii.GetString(data, 10, 10); // Operator Name

                byte[] startTime = new byte[8];
                Buffer.BlockCopy(data, 20, startTime, 0, 8);
                string str = HexEncoding.ToString(startTime);
                str = str.Substring(2, 12);

                byte[] stopTime = new byte[8];
                Buffer.BlockCopy(data, 28, stopTime, 0, 8);
                string eTime = HexEncoding.ToString(stopTime);
                eTime = eTime.Substring(2, 12);

                // Stream decoding starts at 36; the reads below must stay in layout order because
                // each one advances the position.
                System.IO.Stream stream = new MemoryStream(data);
                stream.Seek(36, SeekOrigin.Begin);

                CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");
                provider.Calendar.TwoDigitYearMax = 2099;

                DateTime start = DateTime.ParseExact(str, Constants.RTC_FORMAT, provider);
                DateTime stop = DateTime.ParseExact(eTime, Constants.RTC_FORMAT, provider);

                // This extra RTC read also refreshes Constants.DeviceTimeDiff, and its tick count
                // becomes config's current time.
                long deviceTime = getDeviceRTC().Ticks;

                long sLogTime = start.Ticks;
                long eLogTime = stop.Ticks;
                int interval = readShort(stream);
                int noOfChannel1_1 = readInt(stream);
                
                // For LMDispo, the count the device stored is replaced by one computed from the
                // logged window.
                if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                {
                    long intervalTime = interval * (long)1000;
                                        // While firstUse holds, start and stop are shifted by the
                                        // PC-minus-device offset and the current time becomes the
                                        // PC's, which moves the whole window onto the PC clock.
                                        if (firstUse)
                                        {
                                            long timeOffset = DateTime.Now.Ticks - deviceTime; // PC 12 M - Device 11:45 = 15
                                            deviceTime = DateTime.Now.Ticks;
                                            sLogTime += timeOffset;
                                            eLogTime += timeOffset;
                                        }
                    // Count = window / (interval × 1000 ticks) + 1, in integer division: interval
                    // 60 gives 60,000 ticks, so a 600,000-tick window yields 11. When stop is not
                    // after start the count becomes 0. An interval of 0 makes the division throw,
                    // which the outer catch logs and rethrows.
                    noOfChannel1_1 = (int)(((eLogTime - sLogTime) / intervalTime) + 1);
                    if (!(eLogTime > sLogTime))
                    {
                        noOfChannel1_1 = 0;
                    }
                    
                }
                double factor = 100;
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    factor = 10;

                // The operator loses its trailing spaces, while the batch name keeps all ten
                // decoded characters.
                config.setOperatorName(str1.TrimEnd(' '));
                config.setBatchName(str2);
                config.setInterval(interval);
                config.setCurrentTime(deviceTime);
                config.setStartTime(sLogTime);
                config.setStopTime(eLogTime);
                config.setNumberOfReadingsRemaining(noOfChannel1_1);
                config.setUnit(readByte(stream) == 0 ? 'C' : 'F');
                config.setDisplayPermenantOn((readByte(stream) == 0 ? false : true));
                int deviceTempZone = readByte(stream);
                // Time zone selections outside 1–141, including 0, fall back to 93.
                if ((deviceTempZone >0) && (deviceTempZone < 142))
                    config.setTimeZoneSelection(deviceTempZone);
                else
                    config.setTimeZoneSelection(93);
                // Only 0xAA means rollover; every other byte, including 255, reads as stop on
                // full.
                config.setBatchType((readByte(stream) == 0xAA ? true : false));
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                {
                    byte[] result = null;
                    try
                    {
                        result = refObject.objModbus.readMultipleRegisters(Constants.CHANNEL_CONFIGURATION_REGISTER_ADDRESS, Constants.CHANNEL_CONFIGURATION_REGISTER_COUNT);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("Reading batch config Error : " + ex.Message);
                        throw;
                    }

                    System.IO.Stream stream1 = new MemoryStream(result);
                    config.setTypeOfSensor((enumSensorType)readByte(stream1)); // usensor = 1, thsensor = 2, hsensor = 3, psensor=4
                    readByte(stream1); // SingleDifferential
                    // In this branch factor is 10, so range values read like 250 → 25.0; the
                    // multiplier is divided by 1000, so 1000 → 1.0.
                    config.setRangeLow(readShort(stream1) / factor);
                    config.setSpan(readShort(stream1) / factor);
                    config.setOffset(readShort(stream1) / factor);
                    config.setMultiplier(readShort(stream1) / 1000.0);
                }

                // The alarm lists are refreshed on every batch read, so a failure there also fails
                // readBatchConfiguration.
                readAlarmConfiguration();

                Logger.Log(">>> Retrived batch config :: ");
                Logger.Log("    Operator : " + str1);
                Logger.Log("    Batch Name : " + str2);

                DateTime dt = new DateTime(deviceTime);
                Logger.Log("    Current Time : " + dt.ToString());
                Debug.Print("##########    Current Time : " + dt.ToString() + "    PC Time : " + System.DateTime.Now.ToString());
                dt = new DateTime(sLogTime);
                Logger.Log("    Start Time : " + dt.ToString());
                Debug.Print("##########    Start Time : " + dt.ToString());
                dt = new DateTime(eLogTime);
                Logger.Log("    Stop Time : " + dt.ToString());
                Debug.Print("##########    Stop Time : " + dt.ToString());
                Logger.Log("    Interval : " + interval.ToString());
                Logger.Log("    Remaining reading count : " + noOfChannel1_1.ToString());
                Debug.Print("##########    Remaining reading count : " + noOfChannel1_1.ToString());
                Logger.Log("    Unit : " + config.getUnit().ToString());
                Logger.Log("    Display Permenant On : " + config.getDisplayPermenantOn().ToString());
                Logger.Log("    Batch Type : " + (config.getBatchType() ? "RollOver" : "Stop on Full"));
                Logger.Log("    SensorType : " + config.getTypeOfSensor().ToString());
                Logger.Log("    Range Low : " + config.getRangeLow().ToString());
                Logger.Log("    Span : " + config.getSpan().ToString());
                Logger.Log("    Offset : " + config.getOffset().ToString());
                Logger.Log("    Multiplier : " + config.getMultiplier().ToString());
            }
            catch (Exception e)
            {
                Logger.Log("Error : Reading batch config : " + e.Message);
                throw;
            }
        }
        /// <summary>
        /// Decodes exactly four temperature alarms and then four RH alarms, six bytes each,
        /// numbering both lists 1 to 4; downloadDataFromLittleMaster looks alarms up by those
        /// numbers. Set points come back divided by 100, e.g. 2550 → 25.50.
        /// </summary>
        public void readAlarmConfiguration()
        {
            Logger.Log(">>> Reading Alarm config");
            
            double factor = 100;
            
            byte[] data = null;
            try
            {
                data = refObject.objModbus.readMultipleRegisters(Constants.Alarm_CONFIGURATION_REGISTER_ADDRESS, Constants.Alarm_CONFIGURATION_REGISTER_COUNT);
            }
            catch (Exception ex)
            {
                Logger.Log("Reading Alarm config Error : " + ex.Message);
                throw;
            }
            try
            {
                System.IO.Stream stream = new MemoryStream(data);
                List<AlarmConfiguration> lstTempAlarm = new List<AlarmConfiguration>();
                List<AlarmConfiguration> lstRHAlarm = new List<AlarmConfiguration>();
                
                AlarmConfiguration objTemp = new AlarmConfiguration();
                for (int i = 1; i <= 4; i++)
                {
                    objTemp = new AlarmConfiguration();
                    objTemp.setAlarmNo(i);
                    objTemp.setAlarmType(readByte(stream));
                    objTemp.setEventType(readByte(stream));
                    objTemp.setSetPoint(readShort(stream) / factor);
                    objTemp.setAlarmDelayHR(readByte(stream));
                    objTemp.setAlarmDelayMN(readByte(stream));
                    lstTempAlarm.Add(objTemp);
                }
                for (int i = 1; i <= 4; i++)
                {
                    objTemp = new AlarmConfiguration();
                    objTemp.setAlarmNo(i);
                    objTemp.setAlarmType(readByte(stream));
                    objTemp.setEventType(readByte(stream));
                    objTemp.setSetPoint(readShort(stream) / factor);
                    objTemp.setAlarmDelayHR(readByte(stream));
                    objTemp.setAlarmDelayMN(readByte(stream));
                    lstRHAlarm.Add(objTemp);
                }

                config.setlstTempAlarmConfig(lstTempAlarm);
                config.setlstRHAlarmConfig(lstRHAlarm);
                
            }
            catch (Exception ex)
            {
                Logger.Log("Error : Reading batch config : " + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Reads four 16-bit live values and stamps lastReadingTime from the device clock, which
        /// also refreshes Constants.DeviceTimeDiff. The scaled results go into lastValues, and the
        /// method returns that field itself, so a caller keeping the array sees it change on the
        /// next call.
        /// </summary>
        public double[] getCurrentData()
        {
            Logger.Log(">>> Getting current data ");
            byte[] data = null;
            try
            {
                data = refObject.objModbus.readMultipleRegisters(Constants.CURRENT_DATA_REGISTER_ADDRESS, Constants.CURRENT_DATA_REGISTER_COUNT);
                lastReadingTime = getDeviceRTC().Ticks;
            }
            catch (Exception e)
            {
                Logger.Log("Error : " + e.ToString());
                throw;
            }

            System.IO.Stream stream = new MemoryStream(data);

            try
            {
                int tempResult = readShort(stream);
                int rhResult = readShort(stream);
                int batteryStatusData = readShort(stream);
                int temp2Result = readShort(stream);

                // Temperatures and humidity divide by 100, or by 10 on LMExternal, e.g. 2345 →
                // 23.45. Battery always divides by 100, and the result also becomes
                // currentBatteryVoltage for batteryLow.
                double factor = 100;
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    factor = 10;

                lastValues[0] = tempResult / factor;
                lastValues[1] = rhResult / factor;
                lastValues[2] = batteryStatusData / 100.0;
                lastValues[3] = temp2Result / factor;

            }
            catch (Exception)
            {
                Logger.Log("Current data is not valid.");
                MyMessageBox.ShowBox("Invalid Current data.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                throw;
            }
            currentBatteryVoltage = lastValues[2];
            Logger.Log(">>> Current data :: ");
            Logger.Log("    Temp (C) : " + lastValues[0]);
            Logger.Log("    Humidity : " + lastValues[1]);
            Logger.Log("    Battery  : " + lastValues[2]);
            Logger.Log("    Temp (F) : " + lastValues[3]);            
            return lastValues;
        }
        /// <summary>
        /// Builds a logger file from config and the device's file records: a header in the first
        /// 1024 bytes of this device's section, the data chunks, an end marker and an MD5 written
        /// by LittleMasterFile. readBatchConfiguration must have run first so config holds the
        /// batch and alarm data; for LMDispo, the current time config stored is used instead of a
        /// fresh RTC read.
        /// </summary>
        public void downloadDataFromLittleMaster(String saveFileName)
        {
            Logger.Log(">>> Downloading from littlemaster");
            string operatorname = config.getOperatorName();
            string batchname = config.getBatchName();
            Int64 startTime = config.getStartTime();
            Int64 stopTime = config.getStopTime();
            int interval = config.getInterval();
            char unit = config.getUnit();
            DateTime deviceTime;

            // ISO-8859-1 maps each character to one byte, so names, identity strings and the
            // time-zone name take one byte per character in the header. An encoding failure is
            // only logged and leaves op_name or device_name null.
            System.Text.Encoding BIG5 = System.Text.Encoding.GetEncoding("ISO-8859-1");

            byte[] op_name = null;
            byte[] device_name = null;

            try
            {
                op_name = BIG5.GetBytes(operatorname);
                device_name = BIG5.GetBytes(batchname);
            }
            catch (Exception ex)
            {
                Logger.Log("Error : " + ex.ToString());
            }

            int numberOfRegisters = 0;
            try
            {
                if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                    deviceTime = new DateTime(config.getCurrentTime());
                else
                    deviceTime = getDeviceRTC();
                // When the device clock falls inside the batch window, the stop time is cut to the
                // device's current time and saved back to config, so the header carries that time
                // as its stop.
                if (config.getStartTime() < deviceTime.Ticks && config.getStopTime() > deviceTime.Ticks)
                {
                    stopTime = deviceTime.Ticks;
                    config.setStopTime(stopTime);
                }
                // The register budget is readings × 2 × 2; with 50000 readings that is 200000
                // registers. This is the upper bound of the loop below unless an all-0xFF chunk
                // ends it early.
                numberOfRegisters = (getMaxNumberOfReadings() * 2 * (2)); // max readings = 100000
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                throw;
            }

            int nRegs = numberOfRegisters;

            Logger.Log("###### Readings Count in LMDevice-->>" + numberOfRegisters.ToString());
            LittleMasterFile fout = null;
            try
            {
                // Appending to an existing file works on a temporary copy, so the original stays
                // as it was until the download completes. The new section starts at the copy's
                // current length.
                if (bIsMultipleDeviceFile)
                {
                    string strTempFile = CreateTempFile(saveFileName);
                    fout = new LittleMasterFile(strTempFile, "rw");
                }
                else
                {
                    fout = new LittleMasterFile(saveFileName, "rw");
                }

                long startPosition = 0;
                
                if (bIsMultipleDeviceFile)
                {
                    startPosition = fout.getLength();
                }

                #region file header for main data
                Logger.Log("Writing file headers Start Time :" + System.DateTime.Now.ToString("HH:mm:ss"));                
                
                short magic = 0;

                // The counter at offset 16 sits at the start of the file, not of this section, so
                // appended downloads increment one shared count. A file of 32 bytes or less is
                // treated as having a count of 0.
                fout.seek(16);
                if (bIsMultipleDeviceFile)
                {
                    /* MatchMyRecord::WriteHeader::Returns a value that is 32 bytes more than the Length of the file returned by MatchMyrecord::CalculateStartAdd::Since
                     * RandomAcessFile::write moves the file pointer (to 32 bytes), RandomAccessFile::readShort returns false value.
                     * 
                     * Hence inserted a new if condition to set the value of magic to 0 if the value returned by MatchMyrecord::CalculateStartAdd is less than 32 */

                    if(fout.getLength() > 32)
                            magic = fout.readShort();
                }
                fout.seek(16);
                magic++;
                fout.writeShort(magic);
             
                // Fixed header fields follow, each at an absolute offset plus startPosition: 1024
                // at 18, twice the channel count at 20 (e.g. 4 for two channels), sample type 2 at
                // 22, and then the marker character written straight after.
                fout.seek(18 + startPosition); 
                fout.writeShort((short)(1024)); // data per block
                
                fout.seek(20 + startPosition);
                fout.writeShort((short)(numberOfChannels * 2)); // data per record
                
                fout.seek(22 + startPosition);
                fout.writeShort(2); //SampleType 2

                fout.writeChar('\uFFFE');

                fout.seek(26 + startPosition);
                string firmwareVersion = "LMD1.0.1";
                byte[] fs = BIG5.GetBytes(firmwareVersion);

                fout.write(fs);

                fout.seek(31 + startPosition);
                fout.writeChar(supportedSensors);

                fout.seek(34 + startPosition);
                fout.write(op_name);

                fout.seek(44 + startPosition);
                fout.write(device_name);

                // The times at 54, 62 and 70 are current, start and stop. For LMDispo the tick
                // values are treated as UTC and converted to the configured time zone first; the
                // other types write them unchanged.
                if(Constants.LMDeviceType==Constants.LMType.LMDispo)
                {
                    fout.seek(54+startPosition);
                    fout.writeLong(((long)TimeZoneInfo.ConvertTimeFromUtc(deviceTime, TimeZoneInfo.FindSystemTimeZoneById(Constants.objTimeZoneInfo.Id)).Ticks - 621356166000000000L) / 10000);

                    fout.seek(62 + startPosition);
                    fout.writeLong(((long)TimeZoneInfo.ConvertTimeFromUtc(new DateTime(config.getStartTime()), TimeZoneInfo.FindSystemTimeZoneById(Constants.objTimeZoneInfo.Id)).Ticks - 621356166000000000L) / 10000);                    

                    fout.seek(70 + startPosition);
                    fout.writeLong(((long)TimeZoneInfo.ConvertTimeFromUtc(new DateTime(config.getStopTime()), TimeZoneInfo.FindSystemTimeZoneById(Constants.objTimeZoneInfo.Id)).Ticks - 621356166000000000L) / 10000);
                }
                else
                {
                    // (ticks − 621356166000000000) / 10000 gives milliseconds counted from that
                    // fixed tick value, since one tick is 100 ns.
                    fout.seek(54 + startPosition);
                    fout.writeLong((deviceTime.Ticks - 621356166000000000L) / 10000);
                    
                    fout.seek(62 + startPosition);                    
                    fout.writeLong((config.getStartTime() - 621356166000000000L) / 10000);

                    fout.seek(70 + startPosition);                    
                    fout.writeLong((config.getStopTime() - 621356166000000000L) / 10000);                   
                }
                fout.seek(78 + startPosition);
                fout.writeShort((short)config.getInterval());
                fout.seek(86 + startPosition);
                fout.writeShort((short)config.getTotalNumberOfReadings());
                
                fout.seek(90 + startPosition); // TimeZoneSelection
                fout.writeShort((short)config.getTimeZoneSelection());

                // Logged Temp Alarm Data.
                AlarmConfiguration objAlarm = config.getlstTempAlarmConfig().Where(x => x.getAlarmNo().Equals(1)).FirstOrDefault();
                // Each alarm occupies a 40-byte record with fields 8 bytes apart: type, event
                // type, set point as a double, delay hours and delay minutes. Temperature alarms
                // 1–4 start at 114, 154, 194 and 234, and RH alarms continue at 274 to 394. A
                // missing alarm number leaves objAlarm null, and the resulting exception takes the
                // cleanup path.
                fout.seek(114 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmType());
                fout.seek(122 + startPosition);
                fout.writeShort((short)objAlarm.getEventType());
                fout.seek(130 + startPosition);
                fout.writeDouble(objAlarm.getSetPoint());
                fout.seek(138 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayHR());
                fout.seek(146 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayMN());

                objAlarm = config.getlstTempAlarmConfig().Where(x => x.getAlarmNo().Equals(2)).FirstOrDefault();
                fout.seek(154 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmType());
                fout.seek(162 + startPosition);
                fout.writeShort((short)objAlarm.getEventType());
                fout.seek(170 + startPosition);
                fout.writeDouble(objAlarm.getSetPoint());
                fout.seek(178 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayHR());
                fout.seek(186 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayMN());

                objAlarm = config.getlstTempAlarmConfig().Where(x => x.getAlarmNo().Equals(3)).FirstOrDefault();
                fout.seek(194 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmType());
                fout.seek(202 + startPosition);
                fout.writeShort((short)objAlarm.getEventType());
                fout.seek(210 + startPosition);
                fout.writeDouble(objAlarm.getSetPoint());
                fout.seek(218 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayHR());
                fout.seek(226 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayMN());

                objAlarm = config.getlstTempAlarmConfig().Where(x => x.getAlarmNo().Equals(4)).FirstOrDefault();
                fout.seek(234 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmType());
                fout.seek(242 + startPosition);
                fout.writeShort((short)objAlarm.getEventType());
                fout.seek(250 + startPosition);
                fout.writeDouble(objAlarm.getSetPoint());
                fout.seek(258 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayHR());
                fout.seek(266 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayMN());                

                // Logged RH Alarm Data.
                objAlarm = config.getlstRHAlarmConfig().Where(x => x.getAlarmNo().Equals(1)).FirstOrDefault();
                // The RH records follow the same 40-byte layout as the temperature ones, so their
                // offsets continue at the same stride.
                fout.seek(274 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmType());
                fout.seek(282 + startPosition);
                fout.writeShort((short)objAlarm.getEventType());
                fout.seek(290 + startPosition);
                fout.writeDouble(objAlarm.getSetPoint());
                fout.seek(298 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayHR());
                fout.seek(306 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayMN());

                objAlarm = config.getlstRHAlarmConfig().Where(x => x.getAlarmNo().Equals(2)).FirstOrDefault();
                fout.seek(314 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmType());
                fout.seek(322 + startPosition);
                fout.writeShort((short)objAlarm.getEventType());
                fout.seek(330 + startPosition);
                fout.writeDouble(objAlarm.getSetPoint());
                fout.seek(338 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayHR());
                fout.seek(346 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayMN());

                objAlarm = config.getlstRHAlarmConfig().Where(x => x.getAlarmNo().Equals(3)).FirstOrDefault();
                fout.seek(354 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmType());
                fout.seek(362 + startPosition);
                fout.writeShort((short)objAlarm.getEventType());
                fout.seek(370 + startPosition);
                fout.writeDouble(objAlarm.getSetPoint());
                fout.seek(378 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayHR());
                fout.seek(386 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayMN());

                objAlarm = config.getlstRHAlarmConfig().Where(x => x.getAlarmNo().Equals(4)).FirstOrDefault();
                fout.seek(394 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmType());
                fout.seek(402 + startPosition);
                fout.writeShort((short)objAlarm.getEventType());
                fout.seek(410 + startPosition);
                fout.writeDouble(objAlarm.getSetPoint());
                fout.seek(418 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayHR());
                fout.seek(426 + startPosition);
                fout.writeShort((short)objAlarm.getAlarmDelayMN());

                fout.seek(434 + startPosition);
                // Unit code at 434: 0 for Celsius, 15 otherwise.
                fout.writeShort((short)(unit == 'C' ? 0 : 15));                

                // Device identification
                fout.seek(440 + startPosition);
                // The identity strings follow at 440, 446 and 454, and the time-zone display name
                // at 460. Each is written as raw bytes with no length prefix, and the field starts
                // are 6 and 8 bytes apart.
                byte[] productCodeBytes = BIG5.GetBytes(getProductCode());
                fout.write(productCodeBytes);

                fout.seek(446 + startPosition);
                byte[] serialNumberBytes = BIG5.GetBytes(getSerialNumber());
                fout.write(serialNumberBytes);

                fout.seek(454 + startPosition);
                byte[] versionBytes = BIG5.GetBytes(getVersion());
                fout.write(versionBytes);

                // Time zone display name
                fout.seek(460 + startPosition);
                // The time zone id is the description of the configured enum value.
                // FindSystemTimeZoneById throws if the system has no zone with that id, which
                // aborts the download through the catch below.
                string timeZoneId = Constants.GetEnumDescription((Constants.enumTimeZone)config.getTimeZoneSelection());
                TimeZoneInfo selectedTimeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
                byte[] timeZoneBytes = BIG5.GetBytes(selectedTimeZone.DisplayName);
                fout.write(timeZoneBytes);

                Logger.Log("End of Writing file headers Start Time :" + System.DateTime.Now.ToString("HH:mm:ss"));
        
                #endregion file header for main data
                // Data begins right after the 1024-byte header of this section.
                fout.seek(1024 + startPosition);
                int remainigReadings = nRegs;
                int register = -1;
                pb = new progressBar("Download");
                pb.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                pb.Show(refObject.lmView);
                int progressCount=0;

                pb.progressLabel.Text = "     Download in progress...Please wait...     ";
                pb.Refresh();
                Logger.Log("Start : " + System.DateTime.Now.ToString("HH:mm:ss") + ":" + System.DateTime.Now.Millisecond);
                GeneralUtility.TraceService("DownloadData.log", "File download start------------ " + System.DateTime.Now.ToString());

                // The first readFileRecord argument (register) starts at 0, and the record index
                // starts at 256 for that first pass only; later passes start at 0, and each pass
                // reads until record 10000. With 200000 registers, pass 0 covers 256–9999 in 609
                // chunks (9744 registers), passes 1–19 take 10000 each, and pass 20 reads the last
                // 256.
                int intervalSet = 256;
                while (remainigReadings > 0)
                {
                    register++;

                    if (register > 0)
                        intervalSet = 0;
                    while (intervalSet < 10000 && remainigReadings > 0)
                    {
                        // At most 16 registers per request; the last request shrinks to what
                        // remains, e.g. 5 when remainigReadings is 5.
                        int val = remainigReadings < 16 ? remainigReadings : 16;
                        byte[] data = refObject.objModbus.readFileRecord((ushort)register, (ushort)intervalSet, (ushort)val);

                        byte[] ba2 = new byte[val * 2]; // remove start and last self characters 

                        // The three leading bytes of each reply are skipped and val × 2 data bytes
                        // are copied; the reply must be at least 3 + val × 2 bytes long or
                        // BlockCopy throws.
                        Buffer.BlockCopy(data, 3, ba2, 0, val * 2);

                        String strData = com.gtek.util.ByteUtility.ByteArrayToString(ba2);
                        GeneralUtility.TraceService("DownloadData.log", strData);
                        // A chunk made entirely of 0xFF is taken as the end of the logged data.
                        // Its trimmed form is written (empty, see ProcessForNullData) and
                        // remainigReadings is zeroed, so after the subtraction below it turns
                        // negative and both loops stop.
                        if (IsDataCompleted(ba2))
                        {
                            byte[] dummyData = ProcessForNullData(ba2);
                            remainigReadings = 0;                            
                            fout.write(dummyData);
                        }
                        else
                        {
                            fout.write(ba2);
                        }

                        remainigReadings = remainigReadings - val;
                        intervalSet = intervalSet + val;
                        progressCount = (nRegs - remainigReadings);

                        // The percent is computed in integer arithmetic from the readings
                        // consumed; 200000 × 100 still fits in an int.
                        pb.downloadProgressBar.Position = (progressCount * 100) / nRegs;
                        pb.downloadProgressBar.Text = ((progressCount * 100) / nRegs).ToString() + " %";
                        pb.Refresh();

                    }
                }

                // The marker follows the last data chunk directly, with no padding to a block
                // boundary, and the checksum is written after it.
                fout.write(FileEndMarker()); // ending with file end marker
                fout.writeMD5();
                fout.close();
                pb.Close();

                Logger.Log("End : " + System.DateTime.Now.ToString("HH:mm:ss") + ":" + System.DateTime.Now.Millisecond);
            }
            catch(Exception ex)
            {
                // On failure the progress form and the file are closed and the partial output is
                // removed. For an append, only the temporary copy is deleted and the original file
                // is left as it was; otherwise the target file itself is deleted. Cleanup errors
                // are logged with the original message, and the original exception is rethrown.
                try
                {
                    pb.Close();
                    fout.close();
                    if (bIsMultipleDeviceFile)
                        DeleteTempFile(saveFileName,false);
                    else
                        System.IO.File.Delete(saveFileName);
                }
                catch (Exception eex)
                {
                    Logger.Log("Error while downloading the file.... Error : " + ex.Message);
                }                

                throw;
            }
            finally
            {
                // Runs after success and failure alike; a second close, or a null pb or fout, is
                // absorbed by the catch.
                try
                {
                    pb.Close();
                    fout.close();
                }
                catch (Exception ex)
                {
                    Logger.Log("Error Closing Downloaded File.");
                }
            }

            // After a successful append, the finished temporary copy replaces the original file
            // and is then deleted.
            if (bIsMultipleDeviceFile)
                DeleteTempFile(saveFileName, true);
        }

        /// <summary>
        /// True only when every byte is 0xFF; an empty array also returns true, because All holds
        /// over no elements.
        /// </summary>
        private bool IsDataCompleted(byte[] byteArr)
        {
            bool isEmpty = byteArr.All(x => x == 0xFF);
            return isEmpty;
        }

        /// <summary>
        /// Repeats the first two bytes of FileEndMarkerValue's BitConverter form FileEndMarkerCount
        /// times, e.g. a count of 3 gives 6 bytes.
        /// </summary>
        private byte[] FileEndMarker()
        {
            byte[] endMarker = new byte[2];
            endMarker = BitConverter.GetBytes(Constants.FileEndMarkerValue);

            byte[] fileEndHeader = new byte[2 * Constants.FileEndMarkerCount];

            for (int i = 0; i < fileEndHeader.Length; i += 2)
            {
                fileEndHeader[i] = endMarker[0];
                fileEndHeader[i + 1] = endMarker[1];
            }
            return fileEndHeader;
        }

        /// <summary>
        /// Finds the first 4-byte-aligned offset from which the rest is 0xFF and returns the bytes
        /// before it. It is only called after IsDataCompleted found every byte to be 0xFF, so the
        /// check at i = 0 matches at once and the result is empty.
        /// </summary>
        private byte[] ProcessForNullData(byte[] dataArr)
        {
            int exactDataLength = 0;
            for (int i = 0; i < dataArr.Length; i += 4)
            {
                byte[] currentData = new byte[dataArr.Length];
                Array.Copy(dataArr, i, currentData, 0, dataArr.Length);
                bool isEmpty = currentData.All(x => x == 0xFF);
                
                if(isEmpty)
                {
                    exactDataLength = i;
                    break;
                }                    
            }
            byte[] workingByteArr = new byte[exactDataLength];
            Array.Copy(dataArr, 0, workingByteArr, 0, exactDataLength);

            return workingByteArr;
        }

        /// <summary>
        /// Copies the existing file byte for byte into TEMP_FILENAME plus the original extension in
        /// the same folder, replacing any earlier temp file, and returns that path;
        /// downloadDataFromLittleMaster then appends to the copy.
        /// </summary>
        private string CreateTempFile(string sRefFileName)
        {
            System.IO.FileStream fileStream = new System.IO.FileStream(sRefFileName, FileMode.Open);
            string sTempFileName = Path.GetDirectoryName(sRefFileName) + "\\" + Constants.TEMP_FILENAME + Path.GetExtension(sRefFileName);

            using (FileStream fs = File.Create(sTempFileName, (int)fileStream.Length))
            {
                byte[] info = new byte[fileStream.Length];
                fileStream.Read(info, 0, info.Length);
                fs.Write(info, 0, info.Length);

                fileStream.Close();
                fs.Close();
            }

            return sTempFileName;
        }

        /// <summary>
        /// Builds the same temp path as CreateTempFile. On success the temp contents overwrite the
        /// reference file, and in either case the temp file is then deleted if it exists.
        /// </summary>
        private void DeleteTempFile(string sRefFileName,bool bIsDownloadSuccessfull)
        {
            string sTempFileName = Path.GetDirectoryName(sRefFileName) + "\\" + Constants.TEMP_FILENAME + Path.GetExtension(sRefFileName);
            if (bIsDownloadSuccessfull)
            {
                FileStream fileStream = new System.IO.FileStream(sTempFileName, FileMode.Open);
                using (FileStream fs = File.Create(sRefFileName, (int)fileStream.Length))
                {
                    byte[] info = new byte[fileStream.Length];
                    fileStream.Read(info, 0, info.Length);
                    fs.Write(info, 0, info.Length);

                    fileStream.Close();
                    fs.Close();
                }
            }
            if (File.Exists(sTempFileName))
                File.Delete(sTempFileName);
        }
        /// <summary>
        /// Writes two zero bytes to the restore register, where the address alone selects the
        /// action. Only IOException is logged here; other exceptions pass through unlogged.
        /// </summary>
        public void restoreDefaultSettings()
        {
            Logger.Log(">>> Restore factory settings");
            try
            {
                byte[] dataToSend = new byte[2];
                refObject.objModbus.WriteSingleRegister(Constants.RESTORE_FACTORY_SETTINGS_REGISTER_ADDRESS, dataToSend);
            }
            catch (IOException ex)
            {
                Logger.Log("Error : " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// The same single-register write of two zero bytes, to the stop-batch address; every
        /// exception is logged with its stack trace and rethrown.
        /// </summary>
        public void stopBatch()
        {
            Logger.Log(">>> Stop batch");
            try
            {
                byte[] dataToSend = new byte[2];
                refObject.objModbus.WriteSingleRegister(Constants.STOP_BATCH_REGISTER_ADDRESS, dataToSend);
            }
            catch (Exception ex)
            {
                Logger.Log("Error : "+ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// get error flags
        /// </summary>
        /// <returns></returns>
        public byte[] getErrorFlags()
        {
            // Returns the raw error-flag block; logErrorFlags decodes its first four 16-bit
            // values.
            Logger.Log(">>> Reading error flags");
            byte[] data = null;
            try
            {
                data = refObject.objModbus.readMultipleRegisters(Constants.ERROR_FLAGS_REGISTER_ADDRESS, Constants.ERROR_FLAGS_REGISTER_COUNT);
            }
            catch (Exception ex)
            {
                Logger.Log("Error : "+ex.Message);
                throw;
            }
            return data;
        }

        /// <summary>
        /// Returns registers 32 to 35 as raw bytes without decoding them; errors are logged and
        /// rethrown.
        /// </summary>
        public byte[] readFactoryCalibration()
        {
            Logger.Log(">>> Reading factory calibration");
            byte[] data = null;
            try
            {
                data = refObject.objModbus.readMultipleRegisters(32, 4);
            }
            catch (Exception ex)
            {
                Logger.Log("Error : "+ex.Message);
                throw;
            }
            return data;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Must be set before downloadDataFromLittleMaster to append a section to an existing file
        /// instead of creating a new one. The file named by saveFileName must then exist, because
        /// CreateTempFile opens it.
        /// </summary>
        public bool IsMultipleDeviceFile
        {
            get { return bIsMultipleDeviceFile; }
            set { bIsMultipleDeviceFile = value; }
        }

        /// <summary>
        /// Builds a second device object, which reruns the whole constructor sequence (identity
        /// read, live data, batch and alarm reads) and rewrites the static Constants it sets. It
        /// then compares channel count and configuration times and counts with this instance.
        /// Constructor failures propagate as exceptions instead of returning false.
        /// </summary>
        private bool isValidDevice()
        {
            LittleMasterDevice lmDevice1 = new LittleMasterDevice();
            if (lmDevice1 == null)
            {
                return false;
            }
            if (maxChannels != lmDevice1.maxChannels)
            {
                return false;
            }
            if (config.getCurrentTime() != lmDevice1.config.getCurrentTime())
            {
                return false;
            }
            if (config.getStartTime() != lmDevice1.config.getStartTime())
            {
                return false;
            }
            if (config.getStopTime() != lmDevice1.config.getStopTime())
            {
                return false;
            }
            if (config.getNumberOfReadings() != lmDevice1.config.getNumberOfReadings())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the shared port; this object keeps its cached values and config.
        /// </summary>
        public void disconnectDevice()
        {
            refObject.objModbus.closeCommPort();
        }


        /// <summary>
        /// Used in setup()
        /// </summary>
        /// <returns></returns>
        public string getProductCode()
        {
            return productCode;
        }
        /// <summary>
        /// Used in setup()
        /// </summary>
        /// <returns></returns>
        public string getVersion()
        {
            return version;
        }
        /// <summary>
        /// Used in setup()
        /// </summary>
        /// <returns></returns>
        public string getSerialNumber()
        {
            return serialNumber;
        }
        /// <summary>
        /// Used in setup()
        /// </summary>
        /// <returns></returns>
        public BatchConfiguration getBatchConfiguration()
        {
            return config;
        }
        /// <summary>
        /// Compares the voltage cached by the last getCurrentData with the ten-percent level
        /// derived in the constructor, without reading the device.
        /// </summary>
        public bool batteryLow()
        {
            return getCurrentBatteryVoltage() < Constants.LOW_BATTERY_LEVEL;
        }
        private double[,] getValueRange()
        {
            return valueRanges;
        }

        public long getLastReadingTime()
        {
            return lastReadingTime;
        }

        public int getNumberOfChannels(){
            return numberOfChannels;
        }

        public bool isFirstUse()
        {
            return firstUse;
        }

        #region Validation
        /// <summary>
        /// Skips the first character and parses the rest, so text whose tail is "2.1" gives 2.1,
        /// which passes because it is at least 2.0. Non-numeric text throws, and the constructor
        /// treats that as a communication error.
        /// </summary>
        private bool validVersion()
        {
            double v = double.Parse(version.Substring(1));
            if (v >= 2.0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Each setter reads one character of the product code and stores a decoded property. The
        /// order matters because setLMType sets Constants.LMDeviceType, which the later setters
        /// branch on, and the setters keep their values even if the final list check rejects the
        /// code. A code shorter than five characters makes Substring throw. Example: a code
        /// starting 9,1,?,0,1 gives LM, a display, an internal sensor, sensors 'B' and 100000
        /// entries, and must still appear in supportedProductCodes.
        /// </summary>
        private bool validProductCode()
        {
            if (!setLMType())
                return false;
            if (!setDisplay())
                return false;
            if (!setSensorType())
                return false;
            if (!setSensor())
                return false;
            if (!setMemorySize())
                return false;

            if (Constants.supportedProductCodes.Contains(productCode))
            { 
                return true; 
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// '9' selects LM and '4' selects LMPro, writing the static Constants.LMDeviceType. Any
        /// other first character fails validation and copies the current static type into
        /// enumDeviceType.
        /// </summary>
        private bool setLMType()
        {
            string chr1 = productCode.Substring(0, 1);
            switch (chr1)
            {
                case "9":
                    Constants.LMDeviceType = Constants.LMType.LM;
                    return true;
                case "4":
                    Constants.LMDeviceType = Constants.LMType.LMPro;
                    return true;
                default:
                    enumDeviceType = Constants.LMDeviceType;
                    return false;
            }
        }
        private bool setPcInterface()
        {
            string chr2 = productCode.Substring(1, 1);
            switch (chr2)
            {
                case "0":
                    Constants.PC_INTERFACE_USB = false;
                    return true;
                case "1":
                    Constants.PC_INTERFACE_USB = true;
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// LMExternal always counts as having a display; otherwise character 1 must be '9' or '1',
        /// and any other value rejects the code.
        /// </summary>
        private bool setDisplay()
        {
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                isDeviseWithDisplay = true;
                return true;
            }

            string chr2 = productCode.Substring(1, 1);
            switch (chr2)
            {
                case "9":
                    isDeviseWithDisplay = true;
                    return true;
                case "1":
                    isDeviseWithDisplay = true;
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Which character encodes the sensors depends on the type: index 1 for LMExternal ('0' U,
        /// '1' T, '2' H, '3' P), index 2 for LMPro ('1' B, '0' T), and index 4 for the rest ('1' B,
        /// '2' T). Unmatched characters fall through to false.
        /// </summary>
        private bool setSensor()
        {
           
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                string chr1 = productCode.Substring(1, 1);
                switch(chr1){
                    case "0":
                        supportedSensors = 'U';
                        return true;
                    case "1":
                        supportedSensors = 'T';
                        return true;
                    case "2":
                        supportedSensors = 'H';
                        return true;
                    case "3":
                        supportedSensors = 'P';
                        return true;
                    default:
                        break;
                }
            }
            else if (Constants.LMDeviceType == Constants.LMType.LMPro)
            {
                string chr1 = productCode.Substring(2, 1);
                switch(chr1){
                    case "1":
                        supportedSensors = 'B';
                        return true;
                    case "0":
                        supportedSensors = 'T';
                        return true;
                    default:
                        break;
                }
            }
            else
            {
                string chr1 = productCode.Substring(4, 1);
                switch(chr1){
                    case "1":
                        supportedSensors = 'B';
                        return true;
                    case "2":
                        supportedSensors = 'T';
                        return true;
                    default:
                        break;
                }
            }

            return false;

        }

        /// <summary>
        /// LMExternal passes unconditionally; otherwise character 3 must be '6' or '0', both of
        /// which mark an internal sensor.
        /// </summary>
        private bool setSensorType()
        {
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                isInternalSensor = true;
                return true;
            }

            string chr = productCode.Substring(3, 1);
            switch (chr)
            {
                case "6":// thsensor
                    isInternalSensor = true;
                    return true;
                case "0":
                    isInternalSensor = true;
                    return true;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Every accepted code gets 100000 entries. For non-external types character 4 must be '0'
        /// to '4', so together with setSensor an LM code needs '1' or '2' there.
        /// </summary>
        private bool setMemorySize()
        {
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                maxNumberOfEntries = 100000;
                return true;
            }

            string chr = productCode.Substring(4, 1);
            switch (chr)
            {
                case "0": maxNumberOfEntries = 100000;
                    return true;
                case "1":
                    maxNumberOfEntries = 100000;
                    return true;
                case "2":
                    maxNumberOfEntries = 100000;
                    return true;
                case "3":
                    maxNumberOfEntries = 100000;
                    return true;
                case "4":
                    maxNumberOfEntries = 100000;
                    return true;
                default:
                    return false;
            }

        }     
 
        #endregion
      
        /// <summary>
        /// Delegates to the Modbus object and returns its result text unchanged.
        /// </summary>
        public string RampTest()
        {
            string strTestResult = refObject.objModbus.RampTest();

            return strTestResult;
        }
        public modbus GetModbusObject() 
        {
            return refObject.objModbus;
        }
        /// <summary>
        /// Plain auto-property; its value is whatever callers assign.
        /// </summary>
        public bool IsBatchRunning { get; set; }
        
        #endregion
    }
}
