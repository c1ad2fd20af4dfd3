/*
 * Appends one timestamped line per call to LMView.bin in the application's startup folder. Every
 * exception is swallowed, so a failed write never reaches the caller.
 */
using System;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Class to log the debug string to file.
    /// </summary>
    public class Logger
    {
        public static void Log(String strContent)
        {
            String strFilePath = Application.StartupPath + "\\LMView.bin";
            try
            {
                System.IO.FileStream fileStream = new System.IO.FileStream(strFilePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(fileStream);
                // OpenOrCreate starts at offset 0, so seeking to the end makes the write append
                // instead of overwrite.
                streamWriter.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                streamWriter.WriteLine(DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss:fff") + " "  + strContent);
                streamWriter.Flush();
                streamWriter.Close();
            }
            catch (Exception e) { }
        }
    }
}
