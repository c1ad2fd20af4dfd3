using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace LMView
{
    // The dialogs below belong to later work (batch set-up, tools, reports, calibration, factory
    // menu). Until each is written they stand with the members their callers use, and say so when
    // opened.

    public class PendingDialog : Form
    {
        public PendingDialog(string title)
        {
            Text = title;
            Load += (s, e) =>
            {
                MyMessageBox.ShowBox(title + " is not available in this version.", title, MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                Close();
            };
        }
    }

    public class RampTest : PendingDialog { public RampTest() : base("Ramp Test") { } }
    public class LMJobCard_New : PendingDialog { public LMJobCard_New(LMView lmView) : base("Job Card") { } }
    public class CalibrationPassword : PendingDialog { public CalibrationPassword(LittleMasterDevice device) : base("Calibrate LM") { } }
    public class UpdatePassword : PendingDialog { public UpdatePassword() : base("Update Admin Password") { } }

    public class ReadXMLFile
    {
        public ReadXMLFile(XmlReader reader) { }
        public string ReadNodeValue(string parent, string node) { throw new NotImplementedException(); }
        public System.Collections.ArrayList ReadNodeValues(string parent, string node) { throw new NotImplementedException(); }
    }

    public static class JobCardConstants
    {
        public static int CALIBRATION_DATA_COUNT;
        public static double[] STANDAR_HUMIDITY_Y;
    }
}
