/*
 * File helpers: two waits that retry moving a file onto its own path, treating an exception as the
 * file still being in use, and a delete that ignores failures. The waits return nothing, so
 * callers cannot tell a freed file from a timeout.
 */
using System;
using System.IO;
using System.Threading;

namespace JalvaTec.eForms.ColdWebService
{
    public class Util
    {
        public static void IsOpen(string strFile, int timeOut)
        {
            bool blnDone = false;

            // A missing file also fails the move, so it is retried until the timeout runs out.
            DateTime tempo = DateTime.Now;
            

            while (!blnDone)
            {
                try
                {
                    File.Move(strFile, strFile);
                    blnDone = true;
                }
                catch
                {
                    TimeSpan diferenca = DateTime.Now.Subtract(tempo);

                    // timeOut is in seconds; with timeOut 5, probes run near 0, 2, 4 and 6 s
                    // before the loop exits.
                    if (diferenca.TotalSeconds >= timeOut)
                        break;

                    Thread.Sleep(2000);

                    blnDone = false;
                }
            }
        }

        /// <summary>
        /// No timeout and no sleep: spins at full CPU, forever if the file never frees; returns if
        /// the file does not exist.
        /// </summary>
        public static void IsOpen(String strFile)
        {
            bool blnDone = false;

            while (!blnDone)
            {
                try
                {
                    File.Move(strFile, strFile);
                    blnDone = true;
                }
                catch
                {
                    if (!File.Exists(strFile))
                        break;

                    blnDone = false;
                }
            }
        }

        public static void DeleteFile(string strFile)
        {
            if (File.Exists(strFile) == true)
            {
                try
                {
                    // Failures such as a locked file are swallowed, leaving the file in place.
                    File.Delete(strFile);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
