/*
 * Connects the viewer window to a logging device and switches the application between online and
 * offline modes. The constructor tries to build the device object and clears the global OFFLINE
 * flag only if that succeeds. setOffline stops both background threads and updates the window.
 * Going online, it either asks for a save file and may run the first-use configuration dialog, or
 * it reads battery, clock and batch state and reports them. runCurrentDataThread is a polling loop
 * that feeds readings into the panel made by getCurrentDataPanel. The download methods write to
 * FILE_NAME, and stopBatch checks the device clock against the batch window before it asks the
 * user to confirm.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Drawing;
using LMView.UI;
using System.Diagnostics;
using System.Runtime.InteropServices.ComTypes;

namespace LMView
{
    public class LittleMasterMain:refObject
    {
        /// <summary>
        /// Device handle used by almost every method here. It is null if the constructor failed,
        /// and setOffline(true) sets it back to null.
        /// </summary>
        public LittleMasterDevice littleMasterDevice;
        /// <summary>
        /// Batch settings taken from the device in setOffline. downloadBatch and stopBatch compare
        /// their start and stop ticks with the device clock, and CurrentDataPanel receives this
        /// object.
        /// </summary>
        private BatchConfiguration batchConfiguration;       
        /// <summary>
        /// Filled by getCurrentDataPanel for non-external devices. runCurrentDataThread writes
        /// readings into it, so the panel must exist before that loop starts.
        /// </summary>
        public CurrentDataPanel currentDataPanel;
        /// <summary>
        /// Filled by getCurrentDataPanel for LMExternal devices and used by runCurrentDataThread in
        /// place of currentDataPanel.
        /// </summary>
        public DigitalDataPanel digitalDataPanel;
        /// <summary>
        /// Target path for both download methods. For LMDispo devices it is set from the save
        /// dialog in setOffline; until then it stays null.
        /// </summary>
        public  String FILE_NAME = null;
        /// <summary>
        /// Holds only the file-name part of FILE_NAME after downloadBatch has read the file back.
        /// </summary>
        private String nameOfDownloadedFile;
        private LMView lmDisp;        
        /// <summary>
        /// The lowBatteryFlasher loop checks this flag on every pass and ends once it is true.
        /// </summary>
        public bool deviceOffline = false;
        /// <summary>
        /// Built only on the non-LMDispo online path of setOffline. The flasher swaps the label
        /// back to this text between warnings.
        /// </summary>
        private String serialNumberString;
        /// <summary>
        /// setOffline aborts this thread if it is alive before it changes mode.
        /// </summary>
        public Thread currentDataThread;
        /// <summary>
        /// Created by startFlasher. runCurrentDataThread checks IsAlive so that it does not start a
        /// second flasher.
        /// </summary>
        public Thread lowBatteryLabelFlasher;
        private String batteryLowString = "Battery Low";
        private Font lowBatteryFont = new Font("Arial", 14, FontStyle.Regular);
        private Font serialNumberFont = new Font("Arial", 8, FontStyle.Bold);

        public bool exitFlag = false;

        public LittleMasterMain(LMView lmdisp)
        {
            lmDisp = lmdisp;
            // Assume offline first, so that the flag is still true if the device constructor below
            // throws.
            Constants.OFFLINE = true;
            lmView = lmdisp;
            setObject();
            
            try
            {
                // If this throws, the exception is only logged, so littleMasterDevice stays null
                // and the caller gets no error.
                littleMasterDevice = new LittleMasterDevice();                
                Constants.OFFLINE = false;
            }
            catch (Exception ex)
            {
                Logger.Log("Error on Init LittleMasterMain : " + ex.Message);

            }
        }   
   
        /// <summary>
        /// Refreshes the batch settings on the device before downloading. On any failure it
        /// switches to offline mode, which also clears littleMasterDevice, and rethrows so that the
        /// caller still sees the error.
        /// </summary>
        public void downloadBatchFromLM()
        {
            try
            {
                littleMasterDevice.readBatchConfiguration();
                downloadBatch();
            }
            catch (Exception ex)
            {
                setOffline(true);
                throw;
            }
            
        }
        /// <summary>
        /// Refuses to download a batch that has not started: if the batch start ticks are later
        /// than the device clock's ticks, it shows a warning and returns without touching the file.
        /// It compares against the batchConfiguration field, not against a fresh read.
        /// </summary>
        public void downloadBatch()
        {
            String fileName = FILE_NAME;
            DateTime deviceTime = littleMasterDevice.getDeviceRTC();
            if (batchConfiguration.getStartTime() > deviceTime.Ticks)
            {
                MyMessageBox.ShowBox("Can not download.\nBatch has not started yet!!", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return;
            }
    
                try
                {
                    String batchName = batchConfiguration.getBatchName();
                    long batchStartTime = batchConfiguration.getStartTime();
                     
                    // Writes the device data to FILE_NAME. The file is then read back, and an
                    // empty file makes the method return silently without the success message.
                    littleMasterDevice.downloadDataFromLittleMaster(fileName);
                    nameOfDownloadedFile = Path.GetFileName(fileName);
                    byte[] contentOfDownloadedFile = File.ReadAllBytes(fileName);                   
                    if (contentOfDownloadedFile.Length < 1)
                    {                        
                        return;
                    }
                    MyMessageBox.ShowBox("Download Successful.", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
         
                }catch (Exception ex)
                {
                    // On any failure the device is disconnected before the exception is rethrown
                    // to the caller.
                    littleMasterDevice.disconnectDevice();
                    throw;
                }              
           
        }

        /// <summary>
        /// Downloads into FILE_NAME after repainting the window. If FILE_NAME is null after the
        /// call, the thrown exception is caught by this method's own catch. That catch logs it,
        /// shows a second message and rethrows, so the caller always gets an exception on failure.
        /// </summary>
        public void download(){

            lmDisp.Refresh();
            String fileName = FILE_NAME;
            try
            {
                littleMasterDevice.downloadDataFromLittleMaster(fileName);
                if (fileName == null)
                {
                    MyMessageBox.ShowBox("Error in Downloading", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    throw new Exception("Error in Downloading");
                }
                
                MyMessageBox.ShowBox("Download Successful", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);

                // Only reached after a successful download. It tells the window to show the
                // downloaded batches.
                lmDisp.downloadedBatches();
                
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
                MyMessageBox.ShowBox("Error in Downloading", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                throw;
            }
           
             
        }

        /// <summary>
        /// Static, so every instance shares it. In this file it is taken only by the polling loop,
        /// once per pass.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Changes mode. Both background threads are stopped first so that neither one uses the
        /// device while its state changes.
        /// </summary>
        public void setOffline(bool offline)
        {
            if (currentDataThread != null && currentDataThread.IsAlive)
            {
                currentDataThread.Abort();
            }
            if (lowBatteryLabelFlasher != null && lowBatteryLabelFlasher.IsAlive)
            {
                lowBatteryLabelFlasher.Abort();
            }
            deviceOffline = offline;
            lmDisp.setVisibleProperty(offline);
            if (!offline)
            {
                // LMDispo path: ask for a save file. On first use, run the configuration dialog
                // and then download at once. Otherwise fall through to the live-data view.
                if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                {
                    lmDisp.setLMDispoVisibleProperty();
                    batchConfiguration = littleMasterDevice.getBatchConfiguration();
                    SaveFileDialog saveFile = new SaveFileDialog();
                    saveFile.RestoreDirectory = true;
                    saveFile.Title = "Save LM File";
                    saveFile.FileName = "";
                    saveFile.Filter = "LM File|*.lm";
                    if (saveFile.ShowDialog() == DialogResult.OK)
                    {
                        // An empty name or a cancelled dialog skips the first-use handling and
                        // goes straight to showCurrentData.
                        if (saveFile.FileName != "")
                        {
                            FILE_NAME = saveFile.FileName;
                            lmDisp.Refresh();
                            if (littleMasterDevice.isFirstUse())
                            {
                                ConfigurationBatchOnLM conBatchLM = new ConfigurationBatchOnLM(this, littleMasterDevice);
                                conBatchLM.StartPosition = FormStartPosition.CenterScreen;
                                DialogResult dlg = conBatchLM.ShowDialog();
                                if (dlg == DialogResult.OK)
                                {
                                    try{
                                    // If the download fails, the window is told to go offline. The
                                    // return that follows skips showCurrentData in both the
                                    // success and the failure case.
                                    download();
                                    }
                                    catch (Exception ex)
                                    {
                                        lmDisp.goOffline();
                                    }
                                    return;
                                }
                            }
                        }

                    }
                    lmDisp.showCurrentData();                    


                }
                else
                {
                    Logger.Log("Battery status :::::: Max voltage is " + littleMasterDevice.getMaxBatteryVoltage().ToString());
                    Logger.Log("  Low warning level : " + Constants.LOW_BATTERY_LEVEL.ToString());
                    Logger.Log("  Current level     : " + littleMasterDevice.getCurrentBatteryVoltage().ToString());

                    // On this path the flasher starts right after the connection, with its modal
                    // warning box.
                    if (littleMasterDevice.batteryLow())
                    { 
                        startFlasher(true); 
                    }
                    batchConfiguration = littleMasterDevice.getBatchConfiguration();
                    DateTime deviceTime = littleMasterDevice.getDeviceRTC();
                    serialNumberString = "LM Sr. No. : " + littleMasterDevice.getSerialNumber();
                    // The three checks below are independent, so more than one message can appear.
                    // They use refObject.objBatchConfiguration, not the batchConfiguration
                    // assigned just above.
                    if (deviceTime.Ticks < refObject.objBatchConfiguration.getStartTime())
                    {
                        littleMasterDevice.IsBatchRunning = false;
                        MyMessageBox.ShowBox("Batch is configured to start at " + (new DateTime(refObject.objBatchConfiguration.getStartTime()).ToString("dd-MMM-yyyy HH:mm:ss")), "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    }
                    // Both comparisons are strict. With start at 100 and stop at 200 ticks, a
                    // clock of 150 marks the batch as running, while a clock of exactly 100
                    // matches neither this check nor the one above.
                    if (refObject.objBatchConfiguration.getStartTime() < deviceTime.Ticks && deviceTime.Ticks < refObject.objBatchConfiguration.getStopTime())
                    {
                        littleMasterDevice.IsBatchRunning = true;
                        MyMessageBox.ShowBox("Batch " + refObject.objBatchConfiguration.getBatchName() + " is Running" + "\nStop time of the batch is " + (new DateTime(refObject.objBatchConfiguration.getStopTime()).ToString("dd-MMM-yyyy HH:mm:ss")), "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    }
                    // A batch with zero readings only produces an information message; nothing
                    // else changes.
                    if (refObject.objBatchConfiguration.getNumberOfReadings() == 0)
                    {
                        MyMessageBox.ShowBox("" + refObject.objBatchConfiguration.getBatchName() + " is Already Stored", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    }
                }
            }
            else
            {
                // After this, every method here that uses littleMasterDevice needs it assigned
                // again before it is called.
                littleMasterDevice = null;
                if (offline)
                {
                    // Writes a blank line and a row of asterisks to the log as a separator.
                    Logger.Log("");
                    Logger.Log("**********************************************************************");
                }
            }
        }

        /// <summary>
        /// Loops until the thread is aborted. Each pass holds _locker, logs the battery, starts the
        /// flasher if needed, reads current data into the panel for the device type, logs it and
        /// sleeps 10 ms.
        /// </summary>
        public void runCurrentDataThread() 
        {
            try
            {
                while (true)
                {
                    lock (_locker)
                    {
                        Logger.Log("-------> Current Battery Voltage = " + littleMasterDevice.getCurrentBatteryVoltage().ToString() + " 80% is " + Constants.EIGHTY_PERCENT_BATTERY_LEVEL.ToString());
                        // Starts a flasher only when none is alive. Without this check a low
                        // battery would open a warning box and a new thread on every 10 ms pass.
                        if (littleMasterDevice.batteryLow() && (lowBatteryLabelFlasher == null || !lowBatteryLabelFlasher.IsAlive))
                        { 
                            startFlasher(true); 
                        }                            
                        try
                        {
                            double[] data = littleMasterDevice.getCurrentData();
                            // Routes the reading to the panel made by getCurrentDataPanel for the
                            // same device type, so that panel must already exist.
                            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                            {
                                digitalDataPanel.setCurrentValues(data);
                            }
                            else
                            {
                                currentDataPanel.setCurrentValues(data);
                                currentDataPanel.setUnit();
                            }
                            Constants.TODAY = DateTime.Now;
                            // Logs the first two values, so getCurrentData must return at least
                            // two elements.
                            Logger.Log(Constants.TODAY.ToString("dd-MMM-yyyy HH:mm:ss") +"\t\t" + data[0].ToString() + "\t\t" + data[1].ToString());

                            Thread.Sleep(10);
                        }
                        catch (Exception ex)
                        {
                            Constants.OFFLINE = true;
                            MyMessageBox.ShowBox("Error Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                            // Aborting raises ThreadAbortException. The outer catch recognises it
                            // and does not show the offline message a second time.
                            Thread.CurrentThread.Abort();
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                // This path handles failures outside the inner try, such as the voltage read. It
                // shows the same offline message, but not for an abort.
                if (!(ex is ThreadAbortException))
                {
                    Constants.OFFLINE = true;
                    MyMessageBox.ShowBox("Error Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                }
            }
        }

        /// <summary>
        /// The warning box is modal, so the calling thread waits until the user closes it. The new
        /// thread runs in the background and so does not keep the process alive at exit.
        /// </summary>
        public void startFlasher(bool isBatteryLow)
        {
            if(isBatteryLow)  MyMessageBox.ShowBox("Battery Low....Please replace the battery", "Low Battery Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
         
            lowBatteryLabelFlasher = new Thread(lowBatteryFlasher);
            lowBatteryLabelFlasher.IsBackground = true;
            lowBatteryLabelFlasher.Start();
        }
        /// <summary>
        /// Switches the message label between red "Battery Low" and the black serial number every 3
        /// seconds, a 6-second cycle. It stops once the device goes offline or the battery is no
        /// longer low. Each pass ends on the serial number, so that text remains after exit.
        /// </summary>
        public void lowBatteryFlasher()
        {
            while (!deviceOffline && littleMasterDevice.batteryLow())
            {
                if (littleMasterDevice.batteryLow())
                {
                    lmDisp.setMessageLabel(batteryLowString, Color.Red, lowBatteryFont);
                    try
                    {
                        // Thread.Sleep throws ThreadInterruptedException if the thread is
                        // interrupted. That is written to the console and the cycle goes on.
                        Thread.Sleep(3000);
                    }
                    catch (Exception ex)
                    {
                        Console.Write(ex.Message);
                    }
                    lmDisp.setMessageLabel(serialNumberString, Color.Black, serialNumberFont);
                    try
                    {
                        Thread.Sleep(3000);
                    }
                    catch (Exception ex)
                    {
                        Console.Write(ex.Message);
                    }
                }
            }
        }

       /// <summary>
       /// Returns true only if the device confirms the stop. The device clock must lie within the
       /// batch window; a clock tick equal to the stop time still counts as running. Only a No
       /// answer cancels; any other result goes on to the stop.
       /// </summary>
       public bool stopBatch()
        {
              littleMasterDevice.readBatchConfiguration();
              DateTime DT = littleMasterDevice.getDeviceRTC();
              if ((DT.Ticks > batchConfiguration.getStopTime())||DT.Ticks < batchConfiguration.getStartTime())
              {
                littleMasterDevice.IsBatchRunning = false;
                MyMessageBox.ShowBox("Batch Is Not Running", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);   
                return false;
              }
              DialogResult dlg = MyMessageBox.ShowBox("Sure You Want to Stop the batch?", "Confirm Stop", MyMessageBox.MyMessageButtons.YesNo, MyMessageBox.MyMessageIcon.Question);
              switch (dlg)
              {
                  case DialogResult.No:
                      return false;
                  default:
                      break;
              }

            Logger.Log(">>> Stop batch.....");
            try{
            // Debug.Print runs only in debug builds, so these timing lines have no effect in
            // release builds.
            Debug.Print("##########    before - Current Time : " + DateTime.Now.ToString()); //Performance Test
            littleMasterDevice.stopBatch();

            Debug.Print("##########    After - Current Time : " + (littleMasterDevice.getDeviceRTC()).ToString());// Performance Test

            // Reads the settings again after the stop so that the device-side configuration
            // reflects the stopped batch.
            littleMasterDevice.readBatchConfiguration();
            littleMasterDevice.IsBatchRunning = false;
            }
            catch (Exception ex)
            {
                // A failed stop sets the global offline flag, disconnects the device and calls
                // setOffline(true), which also clears littleMasterDevice.
                Constants.OFFLINE = true;
                MyMessageBox.ShowBox("Error : C0008\nError Communicating With Device....\nSwitching To Offline Mode", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                littleMasterDevice.disconnectDevice();
                setOffline(true);
                return false;
            }
            return true;
        }


        public Panel getMEIPanel(SplitContainer sc)
        {
            // The panel gets the current device object and the global offline flag as they are at
            // the moment of the call.
            MEIPanel meiPannel = new MEIPanel(sc, littleMasterDevice, Constants.OFFLINE);            
            return meiPannel;
        }

        

        /// <summary>
        /// Builds the panel from file data alone; the device is not needed here.
        /// </summary>
        public Panel getOfflinePanel(SplitContainer sc, LMView lmView, LittleMasterFileData littleMasterFileData)
        {
            OfflinePanel offlinePanel = new OfflinePanel(sc, lmView, littleMasterFileData);
            return offlinePanel;
        }

        public SplitContainer getCurrentDataPanel(SplitContainer sc)
        {
            // Only the field for the current device type is replaced. The other panel field keeps
            // whatever it held before.
            if (Constants.LMDeviceType == Constants.LMType.LMExternal )
            {
                digitalDataPanel = new DigitalDataPanel(littleMasterDevice);
                return digitalDataPanel.getCurrentDataPanel(sc);

            }
            currentDataPanel = new CurrentDataPanel(littleMasterDevice, batchConfiguration);
            return currentDataPanel.getCurrentDataPanel(sc);
        }
        /// <summary>
        /// Close Current Comm Port
        /// </summary>
        public void closeCommPort()
        {
            // Closes the port through the inherited objModbus. A failure is only shown to the user
            // and not rethrown, so the caller carries on.
            try
            {
                objModbus.closeCommPort();
            }
            catch(Exception ex)
            {
                MyMessageBox.ShowBox("Problem closing Comport. \nRestart application if not connect with LM.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);

            }
        }
    }

}
