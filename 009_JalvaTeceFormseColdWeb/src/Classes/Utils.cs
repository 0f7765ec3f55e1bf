/*
 * Waits for a file to become free by repeatedly trying File.Move onto its own path and treating
 * any exception as "still in use". Retries come every two seconds. DeleteFile removes a file if it
 * exists and ignores any error.
 */
using System;
using System.IO;
using System.Web;

namespace JalvaTec.eForms.eColdWeb.Classes
{
    public class Utils
    {   
        static public void IsOpen(string strFile, int timeOut)
        {
            bool isOpen = false;
            DateTime start = DateTime.Now;

            while(!isOpen)
            {
                try
                {
                    File.Move(strFile, strFile);                    
                    isOpen = true;
                }
                catch 
                {
                    TimeSpan ms = DateTime.Now.Subtract(start);

                    // When the timeout in seconds has passed, the method just returns, and the
                    // caller gets no sign of whether the file was released.
                    if (ms.TotalSeconds >= timeOut) {
                        return;
                    }

                    System.Threading.Thread.Sleep(2000);
                    isOpen = false;
                }
            }
        }

        /// <summary>
        /// Has no time limit, so it checks every 2 seconds until the file is released.
        /// </summary>
        static public void IsOpen(string strFile)
        {
            bool isOpen = false;

            while (!isOpen)
            {
                try
                {
                    File.Move(strFile, strFile);
                    isOpen = true;
                }
                catch
                {
                    // A file that has disappeared ends the wait, since it can no longer be locked.
                    if (!File.Exists(strFile))
                    {
                        return;
                    }

                    System.Threading.Thread.Sleep(2000);
                    isOpen = false;
                }
            }
        }

        static public void DeleteFile(string strFile)
        {
            if (File.Exists(strFile))
            {
                try
                {
                    File.Delete(strFile);
                }
                catch { }
            }
        }
    }
}
