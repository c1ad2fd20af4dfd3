/*
 * Holds process-wide settings, device register and file-header layout numbers, and enums for
 * device types, units and time zones, plus a few helpers built on them. Most fields are static and
 * writable, so a value set anywhere, such as DECIMAL_FORMAT, changes what every later call sees.
 * GetFormatedValue truncates a reading to the step named by DECIMAL_FORMAT, and ConvertToUnit
 * sends every converted temperature, humidity or dew point through it. GetReportTypesInSequence
 * reads a comma list of report numbers from the executable's appSettings. When that list is
 * missing or short, it writes the default order back through UpdateAppSettings before returning
 * it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Configuration;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using LMView.Class;
using com.gtek.audittrail;

namespace LMView
{
    /// <summary>
    /// Every member is static or a nested enum, so nothing here depends on an instance.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// getLMType produces LMDispo, LM, LMPro and LMExternal from a product code; no path in
        /// this class yields DEFAULT.
        /// </summary>
        public enum LMType
        {
            LMDispo = 0,
            LM = 1,
            LMExternal = 2,
            LMPro =3,
            DEFAULT = 4
        }

        /// <summary>
        /// Numbering starts at 1, so the zero default of an enumDataUnit variable names no member
        /// and reaches ConvertToUnit's final fallback. The Description texts are what
        /// GetEnumDescription returns for display.
        /// </summary>
        public enum enumDataUnit
        {
            [Description("Temperature (C)")]
            Temp_C =1,
            [Description("Temperature (F)")]
            Temp_F = 2,
            [Description("Temperature (K)")]
            Temp_K = 3,
            [Description("Humidity (%RH)")]
            Humidity_RH = 4,
            [Description("Dew Point (C)")]
            Dew_Point_C = 5,
            [Description("Dew Point (F)")]
            Dew_Point_F = 6
        }

        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Any, so "1,234.5", "-3", "(7)" and
        /// "1e3" all count as numeric. The parsed value is discarded. Convert.ToString turns null
        /// into an empty string, which fails the parse, so null gives false.
        /// </summary>
        public static bool IsNumeric(object Expression)
        {
            bool isNum;
            double retNum;

            isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }
        /// <summary>
        /// Writes one key into the appSettings section of the running executable's own config file.
        /// Removing first means the key ends up holding exactly sValue whether or not it existed.
        /// RefreshSection drops the cached section, so the next ConfigurationManager.AppSettings
        /// read, as in GetReportTypesInSequence, sees the new value. A failure to save propagates
        /// to the caller.
        /// </summary>
        public static void UpdateAppSettings(String sKey, String sValue)
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            configuration.AppSettings.Settings.Remove(sKey);
            configuration.AppSettings.Settings.Add(sKey, sValue);
            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
        /// <summary>
        /// Gives the report types in the order saved under REPORTS_SEQUENCE_KEY, falling back to
        /// reportTypes. A saved list with at least as many entries as reportTypes (six) is used as
        /// is, so its order, any duplicates and any extra entries all pass through.
        /// </summary>
        public static ReportConstants.ReportType[] GetReportTypesInSequence()
        {
            List<global::LMView.Class.ReportConstants.ReportType> objReportTypeList;
            String reportKeys;
            String[] reportKeyArray;
            String sKey = "";
            

            try
            {

                objReportTypeList = new List<ReportConstants.ReportType>();

                reportKeys = System.Configuration.ConfigurationManager.AppSettings[REPORTS_SEQUENCE_KEY];

                // A missing key or a list shorter than six entries is replaced by the default. An
                // empty value still splits into one element, so it also counts as short and is
                // rewritten.
                if (reportKeys == null || reportKeys.Split(',').Length < reportTypes.Length)
                {
                    foreach (ReportConstants.ReportType rType in reportTypes)
                    {
                        // Each entry is stored as the enum's hash code and cast back to ReportType
                        // by the parse below. That round trip holds only while ReportType's hash
                        // codes equal its numeric values, as they do for an int-based enum. The
                        // loop leaves a trailing comma.
                        sKey = sKey + rType.GetHashCode().ToString() + ",";
                    }

                    // Strips the trailing comma; the length check keeps Substring from running on
                    // an empty string.
                    if (sKey.Length > 1)
                        sKey = sKey.Substring(0, sKey.Length - 1);

                    // Persisting the default means the next call finds a full list and takes the
                    // parse path. If saving throws, the catch below still returns the default.
                    UpdateAppSettings(REPORTS_SEQUENCE_KEY, sKey);


                    // Returns the shared static array itself, not a copy, so a caller that changes
                    // its elements changes the default for every later call.
                    return reportTypes;
                }
                
                
                reportKeyArray = reportKeys.Split(',');

                foreach(string str in reportKeyArray){
                    // Convert.ToInt32 throws FormatException on an entry such as "x", which lands
                    // in the catch; surrounding spaces as in "0, 1" still parse. Each number is
                    // cast as is to ReportType.
                    int iReportType = Convert.ToInt32(str);
                    objReportTypeList.Add((ReportConstants.ReportType)(iReportType));
                }
                return objReportTypeList.ToArray();

            }
            catch (Exception)
            {

            }
            // Reached only when saving or parsing threw. A saved list that fails to parse stays in
            // the settings, so each later call fails the same way and returns the default.
            return reportTypes;
        }

        /// <summary>
        /// Cuts a value down to the step named by DECIMAL_FORMAT by truncating toward zero, not
        /// rounding. With "0.01", 2.679 becomes 267.9, truncates to 267 and returns 2.67, and
        /// -2.679 returns -2.67. Any DECIMAL_FORMAT other than "1" or "0.1" uses hundredths. The
        /// format-and-parse at each return uses the current culture both ways, so the decimal
        /// separator round-trips.
        /// </summary>
        public static double GetFormatedValue(double value)
        {

            // With step 1 the multiply and divide change nothing. Rounding to 9 places and then
            // truncating turns 3.9999999999 into 4, while 3.99 stays 3.
            if (DECIMAL_FORMAT == "1")
            {
                value = Math.Truncate(Math.Round(value * 1, 9)) / 1;

                // After truncation the value is whole, so "0.#" prints no fraction and the parse
                // returns it unchanged; 7.8 gives 7.
                return  Double.Parse(string.Format("{0:0.#}", value));
            }
            else if(DECIMAL_FORMAT == "0.1")
            {
                // The scaled value is rounded to 9 places first, so a value on a step (2.9, scaled
                // to 28.999...) keeps it.
                value = Math.Truncate(Math.Round(value * 10, 9)) / 10;

                // For example, 12.345 becomes 123.45, truncates to 123 and returns 12.3.
                return  Double.Parse(string.Format("{0:0.0}", value));
            }else
            {
                value = Math.Truncate(Math.Round(value * 100, 9)) / 100;

                return Double.Parse(string.Format("{0:0.00}", value));
            
            }
        }

        public static String GetFormatedValue(String str)
        {
            try
            {
                Double value = Convert.ToDouble(str);
                if (DECIMAL_FORMAT == "1")
                {
                    value = Math.Truncate(Math.Round(value * 1, 9)) / 1;

                    return  string.Format("{0:0.#}", value);
                }
                else if (DECIMAL_FORMAT == "0.1")
                {
                    value = Math.Truncate(Math.Round(value * 10, 9)) / 10;

                    return string.Format("{0:0.0}", value);
                
                }
                else
                {
                    value = Math.Truncate(Math.Round(value * 100, 9)) / 100;

                    return string.Format("{0:0.00}", value);
                }

            }
            catch (Exception) { }
            // Text that does not parse, such as an empty string or "abc", comes back unchanged.
            return str;
        }

        public const long LONG_1000 = 1000L;
        public static double EIGHTY_PERCENT = 0.75;
        public static double NINTY_PERCENT = 0.85;
        /// <summary>
        /// These five battery levels have no initializer, so they read 0.0 until assigned.
        /// </summary>
        public static double EIGHTY_PERCENT_BATTERY_LEVEL;
        public static double NINTY_PERCENT_BATTERY_LEVEL;
        public static double FIFTY_PERCENT_BATTERY_LEVEL;
        public static double TEN_PERCENT_BATTERY_LEVEL;
        public static double LOW_BATTERY_LEVEL;
        public static readonly string DATE_FORMAT_KEY = "DATE_FORMAT";
        /// <summary>
        /// The key text is spelled "DCIMAL_FORMAT". Settings lookups match the key text, so
        /// changing this string would stop finding a value saved under the current spelling.
        /// </summary>
        public static readonly string DECIMAL_FORMAT_KEY = "DCIMAL_FORMAT";
        /// <summary>
        /// Read by both GetFormatedValue overloads on every call. Only "1" and "0.1" select their
        /// own branches; any other value, including this initial "0.01", formats to hundredths.
        /// </summary>
        public static string DECIMAL_FORMAT = "0.01";
        public static string TEMP_FILENAME = "tempFile";
        public const string MODBUS_DEVICE_ADDRESS = "60";
        public static int CHAR_DELAY = 10;
        public static int LINE_DELAY = 10;
        public static int READ_DELAY = 600;
        public static int QUERY_DELAY = 200;
        public static int VID = 0x4D8;
        public static int PID = 0x3F;

        public static double TEMPERATURE_LOW_RANGE = 0;
        public static double TEMPERATURE_HIGH_RANGE = 100;

        /// <summary>
        /// Alarm limits are separate from the 0 to 100 range above; the temperature alarm span of
        /// -30 to 60 reaches below it.
        /// </summary>
        public static double TEMPERATURE_LOW_RANGE_FOR_ALARM = -30;
        public static double TEMPERATURE_HIGH_RANGE_FOR_ALARM = 60;

        public static double RH_LOW_RANGE_FOR_ALARM = 10;
        public static double RH_HIGH_RANGE_FOR_ALARM = 90;

        /// <summary>
        /// Static initializers run in textual order, so this is computed once from the Celsius
        /// range above: 0 gives 32 and 100 gives 212. Changing TEMPERATURE_LOW_RANGE or
        /// TEMPERATURE_HIGH_RANGE later does not update these two.
        /// </summary>
        public static double TEMPERATURE_F_LOW_RANGE = TEMPERATURE_LOW_RANGE * 1.8 + 32;
        public static double TEMPERATURE_F_HIGH_RANGE = TEMPERATURE_HIGH_RANGE * 1.8 + 32;


        public static double RH_LOW_RANGE = 0;
        public static double RH_HIGH_RANGE = 100;

        public static float METER_TEMP_LOW = -50;
        public static float METER_TEMP_HIGH = 50;
        public static float METER_RH_LOW = 0;
        public static float METER_RH_HIGH = 100;

        public static bool OFFLINE = false;
        public const long TEN_THOUSAND = 10000;
        public const char UNIT_CELCIUS = 'C';
        public const char UNIT_FAHRENHEIT = 'F';
        public static bool APPS_FIRST_TIME_RUN = true;

        /// <summary>
        /// new DateTime() is DateTime.MinValue, not the current date, and stays so until assigned.
        /// </summary>
        public static DateTime TODAY = new DateTime();
        public const double DEFAULT_MAX_BATTERY_VOLTAGE = 3.0;
        /// <summary>
        /// Starts as LM; getLMType computes a type but does not store it here.
        /// </summary>
        public static LMType LMDeviceType = LMType.LM;
        public static bool PC_INTERFACE_USB = true;
        /// <summary>
        /// 46 equals BATCH_CONFIGURATION_REGISTER_COUNT times DATA_LENGTH_IN_BYTES (23 × 2).
        /// </summary>
        public const int CONFIG_DATA_SIZE = 46;
        public const int MEI_DATA_SIZE = 23;
        /// <summary>
        /// MMM prints the month abbreviation of the formatting culture, so text from this pattern
        /// differs between cultures.
        /// </summary>
        public const string TIME_FORMAT = "dd-MMM-yyyy HH:mm:ss";
        public const int UNIT_CENT_INDEX = 0;
        public const int UNIT_FAREN_INDEX = 1;

        /// <summary>
        /// Seven patterns, all with a 24-hour HH:mm:ss time. They differ in date order, year width
        /// and whether the month is a number or an MMM abbreviation.
        /// </summary>
        public static readonly string[] dateFormats = new string[] { "dd-MM-yyyy HH:mm:ss", "dd-MM-yy HH:mm:ss", "MM-dd-yy HH:mm:ss" ,
                                                                     "yy-MM-dd HH:mm:ss" , "dd-MMM-yy HH:mm:ss", "MMM-dd-yy HH:mm:ss" , 
                                                                     "yy-MMM-dd HH:mm:ss" };

        /// <summary>
        /// These are the strings GetFormatedValue compares DECIMAL_FORMAT against, and "0.01"
        /// matches DECIMAL_FORMAT's initial value.
        /// </summary>
        public static readonly string[] decimalFormats = new string[] { "0.01", "0.1", "1" };

        /// <summary>
        /// Each address pairs with the COUNT field below it as a start and a number of registers.
        /// The RTC block covers 208 to 211, current data 200 to 203 and error flags 257 to 260.
        /// </summary>
        public static ushort DEVICE_RTC_REGISTER_ADDRESS = 208;
        public static ushort DEVICE_RTC_REGISTER_COUNT = 4;

        /// <summary>
        /// Batch configuration spans 48 to 70 and alarm configuration 102 to 125, so the two blocks
        /// do not overlap.
        /// </summary>
        public static ushort BATCH_CONFIGURATION_REGISTER_ADDRESS = 48;
        public static ushort Alarm_CONFIGURATION_REGISTER_ADDRESS = 102;
        public static ushort BATCH_CONFIGURATION_REGISTER_COUNT = 23;
        public static ushort Alarm_CONFIGURATION_REGISTER_COUNT = 24;


        /// <summary>
        /// Covers 241 to 245.
        /// </summary>
        public static ushort CHANNEL_CONFIGURATION_REGISTER_ADDRESS = 241;
        public static ushort CHANNEL_CONFIGURATION_REGISTER_COUNT = 5;

        public static ushort CURRENT_DATA_REGISTER_ADDRESS = 200;
        public static ushort CURRENT_DATA_REGISTER_COUNT = 4;

        public static ushort ERROR_FLAGS_REGISTER_ADDRESS = 257;
        public static ushort ERROR_FLAGS_REGISTER_COUNT = 4;

        public static ushort FACTORY_CALIBRATION_REGISTER_ADDRESS = 32;
        public static ushort FACTORY_CALIBRATION_REGISTER_COUNT = 4;

        public static ushort RESTORE_FACTORY_SETTINGS_REGISTER_ADDRESS = 176;
        public static ushort STOP_BATCH_REGISTER_ADDRESS = 184;

        public static ushort SCALE_AND_OFFSET_REGISTER_ADDRESS = 40;

        public const int REGISTERS_PER_FILE = 10000;
        /// <summary>
        /// This is below the alarm block's 24 registers, so a transfer capped at this many per
        /// request needs two requests (16 and 8) for that block.
        /// </summary>
        public const int MAX_REGISTERS_PER_REQUEST = 16;
        public const int SET_MEI = 68;
        public const int SET_SCALE_AND_OFFSET = 69;
        public const int SET_FACTORY_SETTINGS = 70;
        public const int RESTORE_FACTORY_SETTINGS = 71;
        public const int STOP_BATCH = 75;

        public const short DATA_LENGTH_IN_BYTES = 2;

        /// <summary>
        /// Header offsets are byte positions inside the FILE_HEADER_SIZE header. Each field ends
        /// where the next begins: the MD5 takes bytes 0 to 15 and the device count starts at 16.
        /// </summary>
        public const int MD5_SIZE = 16;
        public const int MD5_OFFSET = 0;

        public const int DEVICE_COUNT_OFFSET = 16;
        public const int HEADER_OFFSET = 18;

        public const int RECORD_LENGTH_OFFSET = 20;
        public const int DATA_LENGTH_OFFSET = 22;
        public const int BYTE_ORDER_MARK_OFFSET = 24;

        public const int APP_VERSION_SIZE = 5;
        /// <summary>
        /// The app version takes bytes 26 to 30, so the supported sensors field starts right after,
        /// at 31.
        /// </summary>
        public const int APP_VERSION_OFFSET = 26;

        public const int SUPPORTED_SENSORS_OFFSET = 31;

        public const int OPERATOR_NAME_SIZE = 10;
        /// <summary>
        /// Operator name (34 to 43) and batch name (44 to 53) sit back to back, ten bytes each.
        /// </summary>
        public const int OPERATOR_NAME_OFFSET = 34;

        public const int BATCH_NAME_SIZE = 10;
        public const int BATCH_NAME_OFFSET = 44;

        /// <summary>
        /// From 54 to 86 the fields are 8 bytes apart. The remaining count and the timezone
        /// selection are 4 bytes apart.
        /// </summary>
        public const int CURRENT_TIME_OFFSET = 54;
        public const int START_TIME_OFFSET = 62;
        public const int LAST_ENTRY_TIME_OFFSET = 70;

        public const int INTERVAL_OFFSET = 78;
        public const int REMAINING_READINGS_COUNT_OFFSET = 86;
        public const int TIMEZONE_SELECTION_OFFSET = 90;


        //Alarm paramters
        public const int ALARM_TEMP1_ALARMTYPE_OFFSET =114;
        /// <summary>
        /// Each alarm block has five fields 8 bytes apart, and blocks start 40 bytes apart. A
        /// block's start is 114 + 40 × n, for n from 0 (TEMP1) to 7 (RH4); RH1 is n = 4, at 274.
        /// The last field ends at byte 433, just before UNIT_OFFSET at 434.
        /// </summary>
        public const int ALARM_TEMP1_EVENTTYPE_OFFSET =122;
        public const int ALARM_TEMP1_SETPOINT_OFFSET =130;
        public const int ALARM_TEMP1_ALARMDELAYHR_OFFSET =138;
        public const int ALARM_TEMP1_ALARMDELAYMN_OFFSET =146;

        public const int ALARM_TEMP2_ALARMTYPE_OFFSET =154;
        public const int ALARM_TEMP2_EVENTTYPE_OFFSET =162;
        public const int ALARM_TEMP2_SETPOINT_OFFSET =170;
        public const int ALARM_TEMP2_ALARMDELAYHR_OFFSET =178;
        public const int ALARM_TEMP2_ALARMDELAYMN_OFFSET =186;

        public const int ALARM_TEMP3_ALARMTYPE_OFFSET =194;
        public const int ALARM_TEMP3_EVENTTYPE_OFFSET =202;
        public const int ALARM_TEMP3_SETPOINT_OFFSET =210;
        public const int ALARM_TEMP3_ALARMDELAYHR_OFFSET =218;
        public const int ALARM_TEMP3_ALARMDELAYMN_OFFSET =226;

        public const int ALARM_TEMP4_ALARMTYPE_OFFSET =234;
        public const int ALARM_TEMP4_EVENTTYPE_OFFSET =242;
        public const int ALARM_TEMP4_SETPOINT_OFFSET =250;
        public const int ALARM_TEMP4_ALARMDELAYHR_OFFSET =258;
        public const int ALARM_TEMP4_ALARMDELAYMN_OFFSET =266;


        public const int ALARM_RH1_ALARMTYPE_OFFSET =274;
        public const int ALARM_RH1_EVENTTYPE_OFFSET =282;
        public const int ALARM_RH1_SETPOINT_OFFSET =290;
        public const int ALARM_RH1_ALARMDELAYHR_OFFSET =298;
        public const int ALARM_RH1_ALARMDELAYMN_OFFSET =306;

        public const int ALARM_RH2_ALARMTYPE_OFFSET =314;
        public const int ALARM_RH2_EVENTTYPE_OFFSET =322;
        public const int ALARM_RH2_SETPOINT_OFFSET =330;
        public const int ALARM_RH2_ALARMDELAYHR_OFFSET =338;
        public const int ALARM_RH2_ALARMDELAYMN_OFFSET =346;

        public const int ALARM_RH3_ALARMTYPE_OFFSET =354;
        public const int ALARM_RH3_EVENTTYPE_OFFSET =362;
        public const int ALARM_RH3_SETPOINT_OFFSET =370;
        public const int ALARM_RH3_ALARMDELAYHR_OFFSET =378;
        public const int ALARM_RH3_ALARMDELAYMN_OFFSET =386;

        public const int ALARM_RH4_ALARMTYPE_OFFSET =394;
        public const int ALARM_RH4_EVENTTYPE_OFFSET =402;
        public const int ALARM_RH4_SETPOINT_OFFSET =410;
        public const int ALARM_RH4_ALARMDELAYHR_OFFSET =418;
        public const int ALARM_RH4_ALARMDELAYMN_OFFSET =426;

        public const int UNIT_OFFSET = 434;

        public const int PRODUCT_CODE_SIZE = 6;
        /// <summary>
        /// Product code (440 to 445), serial number (446 to 453), version (454 to 459) and time
        /// zone info (460 to 559) follow without gaps, all inside the 1024-byte header.
        /// </summary>
        public const int PRODUCT_CODE_OFFSET = 440;

        public const int SERIAL_NUMBER_SIZE = 8;
        public const int SERIAL_NUMBER_OFFSET = 446;

        public const int VERSION_NUMBER_SIZE = 6;
        public const int VERSION_NUMBER_OFFSET = 454;

        public const int TIMEZONE_INFO_SIZE = 100;
        public const int TIMEZONE_INFO_OFFSET = 460;

        public const string VERSION_NUMBER = "LMD1.0.1";
        public const double dVERSION_NUMBER = 2.0;
        public const int FILE_HEADER_SIZE = 1024;

        public const string PASSWORD_FILE = "001.bin";
        /// <summary>
        /// This lies past the 1024-byte header and, with PASSWORD_SIZE, spans bytes 1025 to 1034.
        /// </summary>
        public const int PASSWORD_OFFSET = 1025;
        public const int PASSWORD_SIZE = 10;

        public const int CURRENT_DATA_INTERVAL = 10000;//milli seconds
        public const double SLEEP_VERSION = 2.1;
        public const int SUBTRACT_DATA_COUNT_ON_TAG = 5;

        /// <summary>
        /// The character class allows letters, digits, underscore, dollar, dot and hyphen, and the
        /// {1,10} count matches BATCH_NAME_SIZE.
        /// </summary>
        public const string BATCH_NAME_PATTERN_STRING = "[a-zA-Z0-9_\\$\\.\\-]{1,10}+";
        /// <summary>
        /// Year-first with a 24-hour clock, so text in this format sorts in time order.
        /// </summary>
        public const string DATABASE_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public static double TEMPERATURE_RANGE_OFFSET = 0;


        public static double dSkipLimit = 305.83;
        public static Int16 FileEndMarkerValue = 8000;
        public static int FileEndMarkerCount = 5;


        /// <summary>
        /// Format characters 
        /// yy                  Last two digits of the year
        /// ss                  Seconds
        /// mm                  Minutes in an hour
        /// MMM                 Month Short Name
        /// MM                  Month of the year
        /// dd                  Day of the month
        /// yyyy                4 digits year
        /// tt                  Time(AM/PM)
        /// hh                  Hour (1-12)
        /// HH                  Hour (0-23)
        /// </summary>
        public static string DATE_AND_TIME_FORMAT = "dd-MM-yyyy HH:mm:ss";
        /// <summary>
        /// No separators and a two-digit year: 12 characters, two per field.
        /// </summary>
        public static string RTC_FORMAT = "ddMMyyHHmmss";
        public static string DATE_FORMAT = "dd-MM-yyyy";
        public static string INTERVAL_FORMAT = "HH:mm:ss";

        public static string PQS_TEMP_PRODUCT_CODE = "99962";
        public static string NONPQS_TEMP_PRODUCT_CODE = "410040";

        /// <summary>
        /// Both product code fields above appear here. Through getLMType, "99962" maps to LM
        /// because its '9' hits the default case, while "410040" and "411040" map to LMPro.
        /// </summary>
        public static string[] supportedProductCodes = new String[] { "99962", "411040", "410040" };

        public static short DATA_UNDER_VALUE = -21846;
        public static short DATA_OVER_VALUE = 21845;

        /// <summary>
        /// Starts as a zero span.
        /// </summary>
        public static TimeSpan DeviceTimeDiff = new TimeSpan();

        #region Report Properties

        public enum ReportFormat
        {
            CSV = 0,
            PDF = 1,
            HTML = 2
        };
        public static readonly string REPORT_TITLE_KEY = "REPORT_TITLE";
        public static readonly string COMPANY_NAME_KEY = "COMPANY_NAME"; 
        public static readonly string FOOTER_KEY = "FOOTER"; public static readonly string HEADER_KEY = "HEADER";
        public static readonly string FOOTER_WITH_REPORT_INFO_KEY = "FOOTER_WITH_REPORT_INFO"; 
        public static readonly string COMBINE_REPORT_KEY = "COMBINE_REPORT";
        /// <summary>
        /// Read and, when missing or short, rewritten by GetReportTypesInSequence.
        /// </summary>
        public static readonly string REPORTS_SEQUENCE_KEY = "REPORTS_SEQUENCE";
        
        #endregion

        #region Time Zone
        /// <summary>
        /// Captured once when the class is initialized and kept until assigned.
        /// </summary>
        public static TimeZoneInfo objTimeZoneInfo = TimeZoneInfo.Local;



        /// <summary>
        /// On Windows the Id is a name such as "Pacific Standard Time", the same form as the
        /// Description strings in enumTimeZone.
        /// </summary>
        public static String offlineTimezoneID = TimeZoneInfo.Local.Id;
        #endregion

        #region Alarm Report Constants
        
        /// <summary>
        /// Six entries, with DATA_GRAPH listed twice. This length is the minimum count
        /// GetReportTypesInSequence accepts from settings.
        /// </summary>
        public static ReportConstants.ReportType[] reportTypes = new ReportConstants.ReportType[] { ReportConstants.ReportType.SUMMARY_REPORT , ReportConstants.ReportType.ALARM_REPORT,
            ReportConstants.ReportType.DATA_REPORT, ReportConstants.ReportType.DATA_GRAPH,
            ReportConstants.ReportType.CUSTOM_REPORT,ReportConstants.ReportType.DATA_GRAPH
        };
        #endregion

        #region enumTimeZone
        /// <summary>
        /// Implicit numbering runs from 1 up to Mountain_Standard_Time at 13, resumes at the
        /// explicit 15, reaches Israel_Standard_Time at 66 and resumes at 68, so 14 and 67 name no
        /// member. Inserting a member shifts the numbers of every implicit member after it, up to
        /// the next explicit value.
        /// </summary>
        public enum enumTimeZone
        {
            [Description("Dateline Standard Time")]
            Dateline_Standard_Time = 1,
            [Description("UTC-11")]
            UTC_11,
            [Description("Aleutian Standard Time")]
            Aleutian_Standard_Time,
            [Description("Hawaiian Standard Time")]
            Hawaiian_Standard_Time,
            [Description("Marquesas Standard Time")]
            Marquesas_Standard_Time,
            [Description("Alaskan Standard Time")]
            Alaskan_Standard_Time,
            [Description("UTC-09")]
            UTC_09,
            [Description("Pacific Standard Time (Mexico)")]
            Pacific_Standard_Time_Mexico,
            [Description("UTC-08")]
            UTC_08,
            [Description("Pacific Standard Time")]
            Pacific_Standard_Time,
            [Description("US Mountain Standard Time")]
            US_Mountain_Standard_Time,
            [Description("Mountain Standard Time (Mexico)")]
            Mountain_Standard_Time_Mexico,
            [Description("Mountain Standard Time")]
            Mountain_Standard_Time,
            [Description("Central America Standard Time")]
            Central_America_Standard_Time = 15,
            [Description("Central Standard Time")]
            Central_Standard_Time,
            [Description("Easter Island Standard Time")]
            Easter_Island_Standard_Time,
            [Description("Central Standard Time (Mexico)")]
            Central_Standard_Time_Mexico,
            [Description("Canada Central Standard Time")]
            Canada_Central_Standard_Time,
            [Description("SA Pacific Standard Time")]
            SA_Pacific_Standard_Time,
            [Description("Eastern Standard Time (Mexico)")]
            Eastern_Standard_Time_Mexico,
            [Description("Eastern Standard Time")]
            Eastern_Standard_Time,
            [Description("Haiti Standard Time")]
            Haiti_Standard_Time,
            [Description("Cuba Standard Time")]
            Cuba_Standard_Time,
            [Description("US Eastern Standard Time")]
            US_Eastern_Standard_Time,
            [Description("Turks And Caicos Standard Time")]
            Turks_And_Caicos_Standard_Time,
            [Description("Paraguay Standard Time")]
            Paraguay_Standard_Time,
            [Description("Atlantic Standard Time")]
            Atlantic_Standard_Time,
            [Description("Venezuela Standard Time")]
            Venezuela_Standard_Time,
            [Description("Central Brazilian Standard Time")]
            Central_Brazilian_Standard_Time,
            [Description("SA Western Standard Time")]
            SA_Western_Standard_Time,
            [Description("Pacific SA Standard Time")]
            Pacific_SA_Standard_Time,
            [Description("Newfoundland Standard Time")]
            Newfoundland_Standard_Time,
            [Description("Tocantins Standard Time")]
            Tocantins_Standard_Time,
            [Description("E. South America Standard Time")]
            E_South_America_Standard_Time,
            [Description("SA Eastern Standard Time")]
            SA_Eastern_Standard_Time,
            [Description("Argentina Standard Time")]
            Argentina_Standard_Time,
            [Description("Greenland Standard Time")]
            Greenland_Standard_Time,
            [Description("Montevideo Standard Time")]
            Montevideo_Standard_Time,
            [Description("Magallanes Standard Time")]
            Magallanes_Standard_Time,
            [Description("Saint Pierre Standard Time")]
            Saint_Pierre_Standard_Time,
            [Description("Bahia Standard Time")]
            Bahia_Standard_Time,
            [Description("UTC-02")]
            UTC_02,
            [Description("Mid-Atlantic Standard Time")]
            Mid_Atlantic_Standard_Time,
            [Description("Azores Standard Time")]
            Azores_Standard_Time,
            [Description("Cape Verde Standard Time")]
            Cape_Verde_Standard_Time,
            [Description("UTC")]
            UTC,
            [Description("GMT Standard Time")]
            GMT_Standard_Time,
            [Description("Greenwich Standard Time")]
            Greenwich_Standard_Time,
            [Description("Sao Tome Standard Time")]
            Sao_Tome_Standard_Time,
            [Description("Morocco Standard Time")]
            Morocco_Standard_Time,
            [Description("W. Europe Standard Time")]
            W_Europe_Standard_Time,
            [Description("Central Europe Standard Time")]
            Central_Europe_Standard_Time,
            [Description("Romance Standard Time")]
            Romance_Standard_Time,
            [Description("Central European Standard Time")]
            Central_European_Standard_Time,
            [Description("W. Central Africa Standard Time")]
            W_Central_Africa_Standard_Time,
            [Description("Jordan Standard Time")]
            Jordan_Standard_Time,
            [Description("GTB Standard Time")]
            GTB_Standard_Time,
            [Description("Middle East Standard Time")]
            Middle_East_Standard_Time,
            [Description("Egypt Standard Time")]
            Egypt_Standard_Time,
            [Description("E. Europe Standard Time")]
            E_Europe_Standard_Time,
            [Description("Syria Standard Time")]
            Syria_Standard_Time,
            [Description("West Bank Standard Time")]
            WestBank_Standard_Time,
            [Description("South Africa Standard Time")]
            South_Africa_Standard_Time,
            [Description("FLE Standard Time")]
            FLE_Standard_Time,
            [Description("Israel Standard Time")]
            Israel_Standard_Time,
            [Description("Kaliningrad Standard Time")]
            Kaliningrad_Standard_Time = 68,
            [Description("Sudan Standard Time")]
            Sudan_Standard_Time,
            [Description("Libya Standard Time")]
            Libya_Standard_Time,
            [Description("Namibia Standard Time")]
            Namibia_Standard_Time,
            [Description("Arabic Standard Time")]
            Arabic_Standard_Time,
            [Description("Turkey Standard Time")]
            Turkey_Standard_Time,
            [Description("Arab Standard Time")]
            Arab_Standard_Time,
            [Description("Belarus Standard Time")]
            Belarus_Standard_Time,
            [Description("Russian Standard Time")]
            Russian_Standard_Time,
            [Description("E. Africa Standard Time")]
            _Standard_Time,
            [Description("Volgograd Standard Time")]
            Volgograd_Standard_Time,
            [Description("Iran Standard Time")]
            Iran_Standard_Time,
            [Description("Arabian Standard Time")]
            Arabian_Standard_Time,
            [Description("Astrakhan Standard Time")]
            Astrakhan_Standard_Time,
            [Description("Azerbaijan Standard Time")]
            Azerbaijan_Standard_Time,
            [Description("Russia Time Zone 3")]
            Russia_Time_Zone_3,
            [Description("Mauritius Standard Time")]
            Mauritius_Standard_Time,
            [Description("Saratov Standard Time")]
            Saratov_Standard_Time,
            [Description("Georgian Standard Time")]
            Georgian_Standard_Time,
            [Description("Caucasus Standard Time")]
            Caucasus_Standard_Time,
            [Description("Afghanistan Standard Time")]
            Afghanistan_Standard_Time,
            [Description("West Asia Standard Time")]
            West_Asia_Standard_Time,
            [Description("Ekaterinburg Standard Time")]
            Ekaterinburg_Standard_Time,
            [Description("Pakistan Standard Time")]
            Pakistan_Standard_Time,
            [Description("Qyzylorda Standard Time")]
            Qyzylorda_Standard_Time,
            [Description("India Standard Time")]
            India_Standard_Time,
            [Description("Sri Lanka Standard Time")]
            Sri_Lanka_Standard_Time,
            [Description("Nepal Standard Time")]
            Nepal_Standard_Time,
            [Description("Central Asia Standard Time")]
            Central_Asia_Standard_Time,
            [Description("Bangladesh Standard Time")]
            Bangladesh_Standard_Time,
            [Description("Omsk Standard Time")]
            Omsk_Standard_Time,
            [Description("Myanmar Standard Time")]
            Myanmar_Standard_Time,
            [Description("SE Asia Standard Time")]
            SE_Asia_Standard_Time,
            [Description("Altai Standard Time")]
            Altai_Standard_Time,
            [Description("W. Mongolia Standard Time")]
            W_Mongolia_Standard_Time,
            [Description("North Asia Standard Time")]
            North_Asia_Standard_Time,
            [Description("N. Central Asia Standard Time")]
            N_Central_Asia_Standard_Time,
            [Description("Tomsk Standard Time")]
            Tomsk_Standard_Time,
            [Description("China Standard Time")]
            China_Standard_Time,
            [Description("North Asia East Standard Time")]
            North_Asia_East_Standard_Time,
            [Description("Singapore Standard Time")]
            Singapore_Standard_Time,
            [Description("W. Australia Standard Time")]
            W_Australia_Standard_Time,
            [Description("Taipei Standard Time")]
            Taipei_Standard_Time,
            [Description("Ulaanbaatar Standard Time")]
            Ulaanbaatar_Standard_Time,
            [Description("Aus Central W. Standard Time")]
            Aus_Central_W_Standard_Time,
            [Description("Transbaikal Standard Time")]
            Transbaikal_Standard_Time,
            [Description("Tokyo Standard Time")]
            Tokyo_Standard_Time,
            [Description("North Korea Standard Time")]
            North_Korea_Standard_Time,
            [Description("Korea Standard Time")]
            Korea_Standard_Time,
            [Description("Yakutsk Standard Time")]
            Yakutsk_Standard_Time,
            [Description("Cen. Australia Standard Time")]
            Cen_Australia_Standard_Time,
            [Description("AUS Central Standard Time")]
            AUS_Central_Standard_Time,
            [Description("E. Australia Standard Time")]
            E_Australia_Standard_Time,
            [Description("AUS Eastern Standard Time")]
            AUS_Eastern_Standard_Time,
            [Description("West Pacific Standard Time")]
            West_Pacific_Standard_Time,
            [Description("Tasmania Standard Time")]
            Tasmania_Standard_Time,
            [Description("Vladivostok Standard Time")]
            Vladivostok_Standard_Time,
            [Description("Lord Howe Standard Time")]
            Lord_Howe_Standard_Time,
            [Description("Bougainville Standard Time")]
            Bougainville_Standard_Time,
            [Description("Russia Time Zone 10")]
            Russia_Time_Zone_10,
            [Description("Magadan Standard Time")]
            Magadan_Standard_Time,
            [Description("Norfolk Standard Time")]
            Norfolk_Standard_Time,
            [Description("Sakhalin Standard Time")]
            Sakhalin_Standard_Time,
            [Description("Central Pacific Standard Time")]
            Central_Pacific_Standard_Time,
            [Description("Russia Time Zone 11")]
            Russia_Time_Zone_11,
            [Description("New Zealand Standard Time")]
            New_Zealand_Standard_Time,
            [Description("UTC+12")]
            UTC_12,
            [Description("Fiji Standard Time")]
            Fiji_Standard_Time,
            [Description("Kamchatka Standard Time")]
            Kamchatka_Standard_Time,
            [Description("Chatham Islands Standard Time")]
            Chatham_Islands_Standard_Time,
            [Description("UTC+13")]
            UTC_13,
            [Description("Tonga Standard Time")]
            Tonga_Standard_Time,
            [Description("Samoa Standard Time")]
            Samoa_Standard_Time,
            [Description("Line Islands Standard Time")]
            Line_Islands_Standard_Time
        }
        #endregion





        /// <summary>
        /// Builds a new list of eight activities on each call, so a caller can change it without
        /// affecting later calls. Every entry also appears in getViewAuditTrailActivitys.
        /// </summary>
        static public List<com.gtek.audittrail.enumActivity> getAuditTrailActivitys()
        {
            List<com.gtek.audittrail.enumActivity> activitys = new List<com.gtek.audittrail.enumActivity>{
                    com.gtek.audittrail.enumActivity.CHANGE_SYSTEM_SETTINGS,
                    com.gtek.audittrail.enumActivity.ENABLE_PASSWORD_PROTECT,
                    com.gtek.audittrail.enumActivity.DISABLE_PASSWORD_PROTECT,
                    com.gtek.audittrail.enumActivity.DELETE_SYSTEM_SETTINGS,
                    com.gtek.audittrail.enumActivity.DEVICE_ENABLED,
                    com.gtek.audittrail.enumActivity.ADD_COMMENT,
                    com.gtek.audittrail.enumActivity.EDIT_COMMENT,
                    com.gtek.audittrail.enumActivity.DELETE_COMMENT
                };

            return activitys;



        }

        /// <summary>
        /// Builds a new list of 21 activities on each call. It contains all eight entries of
        /// getAuditTrailActivitys, in a different order.
        /// </summary>
        static public List<com.gtek.audittrail.enumActivity> getViewAuditTrailActivitys()
        {
            List<com.gtek.audittrail.enumActivity> activitys = new List<com.gtek.audittrail.enumActivity>{
                    com.gtek.audittrail.enumActivity.INITIAL_DEVICE,
                    com.gtek.audittrail.enumActivity.ENABLE_PASSWORD_PROTECT,
                    com.gtek.audittrail.enumActivity.DISABLE_PASSWORD_PROTECT,                    
                    com.gtek.audittrail.enumActivity.DELETE_COMMENT,
                    com.gtek.audittrail.enumActivity.EDIT_COMMENT,
                    com.gtek.audittrail.enumActivity.ERASE_LCD_DISPLAY,
                    com.gtek.audittrail.enumActivity.FIRMWARE_UPGRADE,
                    com.gtek.audittrail.enumActivity.INITIAL_BATCH,
                    com.gtek.audittrail.enumActivity.STOP_SCHDULING,
                    com.gtek.audittrail.enumActivity.RESTART_SCHDULING,
                    com.gtek.audittrail.enumActivity.CHANGE_SYSTEM_SETTINGS,
                    com.gtek.audittrail.enumActivity.DELETE_SYSTEM_SETTINGS,
                    com.gtek.audittrail.enumActivity.DEVICE_CALIBRATION,
                    com.gtek.audittrail.enumActivity.CALIBRATION_LOCK,
                    com.gtek.audittrail.enumActivity.CALIBRATION_UNLOCK,
                    com.gtek.audittrail.enumActivity.DEVICE_DISABLED,
                    com.gtek.audittrail.enumActivity.DEVICE_ENABLED,
                    com.gtek.audittrail.enumActivity.DELETE_BATCH,
                    com.gtek.audittrail.enumActivity.ADD_COMMENT,
                    com.gtek.audittrail.enumActivity.DOWNLOAD_DATA,
                    com.gtek.audittrail.enumActivity.PRINT_REPORT,
                };

            return activitys;
        }

        /// <summary>
        /// Chooses the device type from the first character of the product code alone; "410040"
        /// gives LMPro and "22" gives LM.
        /// </summary>
        static public Constants.LMType getLMType(string productCode)
        {
            // Substring(0, 1) throws ArgumentOutOfRangeException on an empty string, and a null
            // code throws NullReferenceException, so the code must have at least one character.
            string code = productCode.Substring(0,1);

            switch (code)
            {
                case "1": return Constants.LMType.LMDispo;
                case "2": return Constants.LMType.LM;
                case "3": return Constants.LMType.LM;
                case "4": return Constants.LMType.LMPro;
                case "6": return Constants.LMType.LMExternal;
                // Any other first character, such as '5', '9' or a letter, also yields LM; DEFAULT
                // is never returned.
                default: return Constants.LMType.LM;                
            }
        }

        /// <summary>
        /// Converts a Celsius temperature and a relative humidity into the requested unit and
        /// truncates the result through GetFormatedValue. Temperature cases ignore RHValue; the
        /// humidity case ignores Tempvalue; dew point uses both.
        /// </summary>
        static public double ConvertToUnit(double Tempvalue, double RHValue, enumDataUnit strUnit)
        {
            // x is the same 273.14 that the Temp_K case adds, and y is the fixed divisor of the
            // dew point log term. Changing either changes every dew point result.
            double x = 273.14;
            int y = 5420;
            switch (strUnit)
            {
                case Constants.enumDataUnit.Temp_C :
                    return Constants.GetFormatedValue((Double)Tempvalue);
                case Constants.enumDataUnit.Temp_F :
                    // 25 gives 77.
                    return Constants.GetFormatedValue((Double)Tempvalue * 1.8 + 32);     
                case Constants.enumDataUnit.Temp_K:
                    // 25 gives 298.14.
                    return Constants.GetFormatedValue((Double)Tempvalue + 273.14); 
                case Constants.enumDataUnit.Humidity_RH:
                    // The humidity is returned as given, only truncated.
                    return Constants.GetFormatedValue(RHValue); 
                case Constants.enumDataUnit.Dew_Point_C:
                    // Computes j = 1 / (1/(T + x) - ln(RH/100)/y) - x. For T = 25 and RH = 50, g =
                    // 1/298.14 ≈ 0.0033541 and i = ln 0.5 / 5420 ≈ -0.0001279. Then b ≈ 0.0034820,
                    // m ≈ 287.18996 and j ≈ 14.04996, which truncates to 14.04.
                    double a, b, c, e, f, g, i, j, m, p, s, v;
                    a=1.0;
                    c = 1.0;
                    p = Tempvalue;
                    f = p + x;
                    g = c / f;
                    s = RHValue;
                    v = s / 100;
                    // At RH 100 the log is 0, so the result equals the temperature. At RH 0 the
                    // log is negative infinity, b becomes infinite, m is 0 and the result is
                    // -273.14. A negative RH gives NaN.
                    e = Math.Log(v);
                    // y is an int but e is a double, so this is floating-point division.
                    i = e / y;
                    b = g - i;
                    m = a / b;
                    j = m - x;
                    return Constants.GetFormatedValue(j); ;
                // Repeats the Celsius steps and converts only at the end. The example above gives
                // 14.04996 × 1.8 + 32 ≈ 57.2899, truncated to 57.28, with one truncation on the
                // Fahrenheit value.
                case Constants.enumDataUnit.Dew_Point_F:
                    a = 1.0;
                    c = 1.0;
                    p = Tempvalue;
                    f = p + x;
                    g = c / f;
                    s = RHValue;
                    v = s / 100;
                    e = Math.Log(v);
                    i = e / y;
                    b = g - i;
                    m = a / b;
                    j = m - x;
                    return Constants.GetFormatedValue(j * 1.8 + 32); ;
            }

            // Reached for any number with no member, including the default 0, and returns the
            // temperature truncated as if it were Celsius.
            return Constants.GetFormatedValue(Tempvalue); ;
        }

        /// <summary>
        /// Returns the first DescriptionAttribute text on the enum member, or the member name when
        /// it has none; enumDataUnit.Temp_F gives "Temperature (F)".
        /// </summary>
        internal static string GetEnumDescription(Enum value)
        {
            // Get the Description attribute value for the enum value
            FieldInfo fi = value.GetType().GetField(value.ToString());
            // For a number with no member, such as (enumDataUnit)9, ToString gives "9" and
            // GetField finds nothing, so fi is null and this line throws NullReferenceException.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }


}
