/*
 * Appends timestamped lines to ReportUtility.log in a configured folder and rolls the file over to
 * a single backup once it grows past a size limit. The path, size setting and lock object are
 * static, so all callers share them. Write takes the same lock first for the size check and
 * rename, then again for the append.
 */
using System;
using System.IO;

namespace LMView.Class
{
    public class ReportLogger
    {
        #region Private Members

        private static string loggerPath = "";
        /// <summary>
        /// Write reads this only in its early-return check; the rollover threshold is computed
        /// separately inside Write.
        /// </summary>
        private static int loggerSizeInMB = 100;
        private static object locker = new object();

        #endregion

        #region Properties

        public static string LoggerPath
        {
            get
            {
                return loggerPath;
            }
            set
            {
                loggerPath = value;
            }
        }

        public static int LoggerSizeInMB
        {
            get
            {
                return loggerSizeInMB;
            }
            set
            {
                loggerSizeInMB = value;
            }
        }

        #endregion

        #region Memberes

        public static void Write( string strContent )
        {
            long lKb = 1024;
            long lMb = lKb * 1024;

            // The threshold works out to 1024 × 1024 × 100 = 104,857,600 bytes, whatever
            // LoggerSizeInMB holds.
            lMb = lMb * 100; // 100MB for ReportUtility due to more data transfer.

            // Returns early only when the path is empty and the size is zero together; if just one
            // of them is unset, Write still goes on.
            if ( loggerPath.Length == 0 && loggerSizeInMB == 0 )
            {
                return;
            }

            string curLogName = loggerPath + "\\" + "ReportUtility.log";
            string oldLogName = loggerPath + "\\" + "ReportUtility0.bin";
            StreamWriter sw = null;

            lock ( locker )
            {
                // Once the log passes the threshold, the old .bin backup is deleted and the log is
                // renamed to it, so at most one older file is kept and the next append starts a
                // new log.
                if ( File.Exists( curLogName ) )
                {
                    FileInfo fFileInfo = new FileInfo( curLogName );
                    if ( fFileInfo.Length > lMb )
                    {
                        if ( File.Exists( oldLogName ) == true )
                        {
                            File.Delete( oldLogName );
                        }
                        fFileInfo.MoveTo( oldLogName );
                    }
                }
            }

            try
            {
                lock ( locker )
                {
                    // OpenOrCreate together with seeking to the end appends to an existing file
                    // rather than overwriting it from the start.
                    FileStream fs = new FileStream( curLogName, FileMode.OpenOrCreate, FileAccess.Write );
                    sw = new StreamWriter( fs );
                    sw.BaseStream.Seek( 0, SeekOrigin.End );
                    sw.WriteLine( DateTime.Now.ToString( "dd/MM/yyyy HH:mm:ss" ) + ", " + strContent );
                }
            }
            catch ( Exception )
            {
            }
            finally
            {
                // Exceptions raised during the append are caught and dropped; the writer, if it
                // was created, is flushed and closed here.
                if ( sw != null )
                {
                    sw.Flush();
                    sw.Close();
                }
            }
        }

        #endregion
    }
}
