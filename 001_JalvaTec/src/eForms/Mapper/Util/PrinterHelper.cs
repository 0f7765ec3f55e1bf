/*
 * Derives port names from the existing subkeys under the monitor's Ports key. A name is the
 * six-character prefix followed by a number padded to three digits. GetNextPortName returns the
 * next number after the highest, and GetLastPortName returns the highest itself. Both return
 * number 001 when no subkey has the prefix.
 */
using System;
using Microsoft.Win32;

namespace JalvaTec.eForms.Mapper.Util
{
    public class PrinterHelper
    {
        static readonly string key = @"System\CurrentControlSet\Control\Print\Monitors\JalvaTec Connector\Ports";

        public static string GetNextPortName()
        {
            // Throws NullReferenceException if the Ports key does not exist.
            string[] subKeys = Registry.LocalMachine.OpenSubKey(key,false).GetSubKeyNames();
            int max = 1;
            bool exist = false;
            foreach (string sub in subKeys) 
            {  
                if (sub.StartsWith("NDDPRT")) 
                {                       
                    // The text after the prefix must parse as an Int16, so suffix 007 gives 7.
                    // Anything else throws FormatException.
                    max = (Convert.ToInt16(sub.Substring(6)) > max) ? Convert.ToInt16(sub.Substring(6)) : max ;
                    exist = true;
                }  
            }

            // Existing ports 001 and 004 give 005. With none, max stays 1 and the result is 001.
            if (exist)
            {
                max++;
            }

            // Pads to at least three digits, so 5 becomes "005" and 1200 stays "1200".
            string newport = max.ToString("000");

            return "NDDPRT" +  newport;
        }


        public static string GetLastPortName()
        {
            string[] subKeys = Registry.LocalMachine.OpenSubKey(key,false).GetSubKeyNames();
            int max = 1;
            
            foreach (string sub in subKeys) 
            {  
                if (sub.StartsWith("NDDPRT")) 
                {                       
                    max = (Convert.ToInt16(sub.Substring(6)) > max) ? Convert.ToInt16(sub.Substring(6)) : max ;
                }  
            }

             
            string newport = max.ToString("000");

            return "NDDPRT" +  newport;
        }
        


    }
}
