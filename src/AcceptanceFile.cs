/*
 * Checks measured device values against acceptance limits held in an XML string. The constructor
 * wraps the string in an XmlReader and hands it to a ReadXMLFile. Each check then asks that reader
 * for its limit by a pair of names, parses the text into a number and compares. A failing check
 * shows a warning MyMessageBox and returns false; a passing one returns true without a message,
 * and the 7-day check fails without any message. Parse errors are not caught here, so a missing or
 * non-numeric limit reaches the caller as an exception.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace LMView
{
    class AcceptanceFile
    {
        /// <summary>
        /// Both readers are created once in the constructor and shared by every lookup below, so
        /// all limits come from the same XML text.
        /// </summary>
        System.Xml.XmlReader xmlReader = null;
        ReadXMLFile readXmlFile = null;
        public AcceptanceFile(String xmlData)
        {
            xmlReader = System.Xml.XmlReader.Create(new System.IO.StringReader(xmlData));
            readXmlFile = new ReadXMLFile(xmlReader);
        }
        /// <summary>
        /// Hands the ReadNodeValues result for the PCB-ID / CODE pair straight to the caller,
        /// without filtering it.
        /// </summary>
        public ArrayList getPCBIDCode()
        {
            ArrayList pcbIDList = this.readXmlFile.ReadNodeValues("PCB-ID", "CODE");
            return pcbIDList;
        }
        public Boolean isValid_BVBeforeSwitchPressed(double batteryWalt)
        {
            // The limits are parsed with the invariant culture, so a limit such as "3.6" reads the
            // same on every machine, and a missing node value makes this throw.
            double minVolt = double.Parse(readXmlFile.ReadNodeValue("BATTERY_VOLTAGE_BEFORE_SWITCH_PRESSED", "MINIMUM"), System.Globalization.CultureInfo.InvariantCulture);
            double maxVolt = double.Parse(readXmlFile.ReadNodeValue("BATTERY_VOLTAGE_BEFORE_SWITCH_PRESSED", "MAXIMUM"), System.Globalization.CultureInfo.InvariantCulture);
            // A reading exactly equal to either limit passes; below MINIMUM and above MAXIMUM get
            // different warning texts. Example: with limits 3.0 and 3.6, a reading of 2.9 shows
            // the low-battery text and 3.7 shows the not-valid text.
            if (batteryWalt < minVolt)
            {
                MyMessageBox.ShowBox("Low battery voltage. Replace the battery.", "Battery voltage",MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            else if (batteryWalt > maxVolt)
            {
                MyMessageBox.ShowBox("Not valid battery voltage. Replace the battery.", "Battery voltage", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }
        public Boolean isValid_BVAfterSwitchPressed(double batteryWalt)
        {
            // Unlike the before-switch check, these limits are parsed with the current culture, so
            // the decimal separator the XML must use follows the machine's regional settings.
            double minVolt = double.Parse(readXmlFile.ReadNodeValue("BATTERY_VOLTAGE_AFTER_SWITCH_PRESSED", "MINIMUM"));
            double maxVolt = double.Parse(readXmlFile.ReadNodeValue("BATTERY_VOLTAGE_AFTER_SWITCH_PRESSED", "MAXIMUM"));
            if (batteryWalt < minVolt)
            {
                MyMessageBox.ShowBox("Low battery voltage. Replace the battery.", "Battery voltage", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            else if (batteryWalt > maxVolt)
            {
                MyMessageBox.ShowBox("Not valid battery voltage. Replace the battery.", "Battery voltage", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }
        public Boolean isValid_BVDiffAfterBeforeSwitchPressed(double beforeWalt, double afterWalt)
        {
            // The allowed drop is read from the AFTER_SWITCH_PRESSED node. The drop is before
            // minus after, and reaching the limit already fails: with a limit of 0.25, 3.5 before
            // and 3.25 after give exactly 0.25 and return false. A rise in voltage gives a
            // negative drop, which passes whenever the limit is positive.
            double maxDiff = double.Parse(readXmlFile.ReadNodeValue("BATTERY_VOLTAGE_AFTER_SWITCH_PRESSED", "DIFERENCE"));
            double diff= beforeWalt-afterWalt;
            if (diff >= maxDiff)
            {
                MyMessageBox.ShowBox("Not valid battery voltage. Replace the battery.", "Battery voltage", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }
        public Boolean isValid_BVBeforeInsertInLM(double batteryWalt)
        {
            // Same range rule as the switch checks, with its own limits: a value equal to a limit
            // passes, and a value outside either limit shows a warning.
            double minVolt = double.Parse(readXmlFile.ReadNodeValue("BATTERY_VOLTAGE_BEFORE_INSERTING_IN_LM", "MINIMUM"));
            double maxVolt = double.Parse(readXmlFile.ReadNodeValue("BATTERY_VOLTAGE_BEFORE_INSERTING_IN_LM", "MAXIMUM"));
            if (batteryWalt < minVolt)
            {
                MyMessageBox.ShowBox("Low battery voltage. Replace the battery.", "Battery voltage", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            else if (batteryWalt > maxVolt)
            {
                MyMessageBox.ShowBox("Not valid battery voltage. Replace the battery.", "Battery voltage", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }
        public Boolean isValid_CurrentOfLM(double currentLM)
        {
            double mixCurrent;
            // The device type picks the limit: the LMDispo type uses the LMTRANSIT value and every
            // other type uses the LMVIEW value. Only an upper bound is checked, and a current
            // equal to it passes.
            if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                mixCurrent = double.Parse(readXmlFile.ReadNodeValue("CURRENT_OF_LM", "LMTRANSIT"));
            else
                mixCurrent = double.Parse(readXmlFile.ReadNodeValue("CURRENT_OF_LM", "LMVIEW"));
            if (currentLM > mixCurrent)
            {
                MyMessageBox.ShowBox("Device current is too high.", "Current Of LM", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }
        public Boolean isValid_NoOfErrorInTemperatureMeasurement(string sNoErrorInTemperatureMeasurement)
        {
            // Both the allowed count and the measured count go through int.Parse, so a non-numeric
            // or empty string from the caller raises a FormatException rather than returning
            // false. A count equal to the allowed maximum passes.
            int iErrorTemperature = int.Parse(readXmlFile.ReadNodeValue("NO_OF_ERRORS", "TEMPRATURE"));
            int iNoErrorInTemperatureMeasurement = int.Parse(sNoErrorInTemperatureMeasurement);
            if (iNoErrorInTemperatureMeasurement > iErrorTemperature)
            {
                MyMessageBox.ShowBox("Error in Temperature Measurement is beyond its requirement.", "Error In Device", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }
        public Boolean isValid_NoOfErrorInRHMeasurement(string sNoErrorInRHMeasurement)
        {
            // Same rule as the temperature count, using the RH limit.
            int iErrorRH = int.Parse(readXmlFile.ReadNodeValue("NO_OF_ERRORS", "RH"));
            int iNoErrorInRHMeasurement = int.Parse(sNoErrorInRHMeasurement);
            if (iNoErrorInRHMeasurement > iErrorRH)
            {
                MyMessageBox.ShowBox("Error in RH Measurement is beyond its requirement.", "Error In Device", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }

        public Boolean isValid_NoOfErrorInBattery(string sNoErrorInBattery)
        {
            // Same rule as the temperature count, using the BATTERY limit.
            int iErrorBattery = int.Parse(readXmlFile.ReadNodeValue("NO_OF_ERRORS", "BATTERY"));
            int iNoErrorInBattery = int.Parse(sNoErrorInBattery);
            if (iNoErrorInBattery > iErrorBattery)
            {
                MyMessageBox.ShowBox("Error in Battery is beyond its requirement.", "Error In Device", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }
        public Boolean isValid_NoOfErrorInLRC(string sNoErrorInLRC)
        {
            // Same rule as the temperature count, using the LRC limit.
            int iErrorLRC = int.Parse(readXmlFile.ReadNodeValue("NO_OF_ERRORS", "LRC"));
            int iNoErrorInLRC = int.Parse(sNoErrorInLRC);
            if (iNoErrorInLRC > iErrorLRC)
            {
                MyMessageBox.ShowBox("Error in LRC is beyond its requirement.", "Error In Device", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }
        public Boolean isValid_BVDiffAfterBeforeDeviceTest(double beforeWalt, double afterWalt)
        {
            // Same drop rule as the switch check, with the limit taken from the 7-day test node; a
            // drop equal to the limit fails.
            double maxDiff = double.Parse(readXmlFile.ReadNodeValue("BATTERY_VOLTAGE_AFTER_7_DAY_TEST", "DIFERENCE"));
            double diff = beforeWalt - afterWalt;
            if (diff >= maxDiff)
            {
                MyMessageBox.ShowBox("Not valid battery voltage. Replace the battery.", "Battery voltage", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the other checks this shows no message and leaves any notice to the caller; a
        /// deltaY equal to MAXIMUM passes.
        /// </summary>
        public Boolean isValid_7_Day_Test(double deltaY)
        {
            double valid_DiffTemp = double.Parse(readXmlFile.ReadNodeValue("_7_DAY_TEST_CHECK", "MAXIMUM"));
            if (deltaY >valid_DiffTemp)
            {
                return false;
            }
            return true;
        }
    }
}
