/*
 * Writes a port's settings as values in its own subkey under the monitor's Ports key in
 * HKEY_LOCAL_MACHINE. All three methods write the same base values: Command, an Arguments path
 * built from the folder, a Delay of 300, and zeroed log, output, error, user and window flags.
 * They differ only in the extra values that follow. The port's subkey must already exist.
 * OpenSubKey returns null for a missing key, so the first SetValue then throws
 * NullReferenceException. Writing also needs write access to that hive.
 */
using System;
using System.Media;
using System.IO;
using Microsoft.Win32;

namespace JalvaTec.eForms.Mapper.Util
{
    public class ConfigurePrinterPort
    {
        /// <summary>
        /// The path is relative to HKEY_LOCAL_MACHINE and is the same one PrinterHelper reads port
        /// names from.
        /// </summary>
        static readonly string key = @"System\CurrentControlSet\Control\Print\Monitors\JalvaTec Connector\Ports";



        public static void ConfigurePort(string portName, string command, string folder, Int32 idcol, Int32 idline,  int idseparator, int idsize ) 
        {
            RegistryKey oReg;
            // Opened writable. Null if the port was never added.
            oReg = Registry.LocalMachine.OpenSubKey(key + @"\"+portName,true);
            oReg.SetValue("Command", command);     
            // The pattern is stored literally, so folder C:\Spool gives
            // "C:\Spool\dpsfile%04d.spl".
            oReg.SetValue("Arguments", System.IO.Path.Combine(folder,"dpsfile%04d.spl"));
            oReg.SetValue("Delay", 300, Microsoft.Win32.RegistryValueKind.DWord);  
            oReg.SetValue("LogFileDebug", 0, Microsoft.Win32.RegistryValueKind.DWord);  
            oReg.SetValue("LogFileName", ""); 
            oReg.SetValue("LogFileUse", 0, Microsoft.Win32.RegistryValueKind.DWord);   
            oReg.SetValue("Output", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("Printer", "");  
            oReg.SetValue("PrintError", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("RunUser", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("ShowWindow", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("Folder",folder, Microsoft.Win32.RegistryValueKind.String);  
            // Values of kind String are written as their ToString text, so idcol 5 is stored as
            // "5".
            oReg.SetValue("IDCol", idcol, Microsoft.Win32.RegistryValueKind.String); 
            oReg.SetValue("IDLine", idline, Microsoft.Win32.RegistryValueKind.String);  
            oReg.SetValue("IDSeparator", idseparator, Microsoft.Win32.RegistryValueKind.String);  
            oReg.SetValue("IDSize", idsize, Microsoft.Win32.RegistryValueKind.String); 
        }
        /// <summary>
        /// Same base values as ConfigurePort, but this writes IDField and IDSeparator in place of
        /// IDCol, IDLine and IDSize.
        /// </summary>
        public static void ConfigurePortDBox(string portName, string command, string folder, int idseparator, string idfield)
        {
            RegistryKey oReg;
            oReg = Registry.LocalMachine.OpenSubKey(key + @"\" + portName, true);
            oReg.SetValue("Command", command);
            oReg.SetValue("Arguments", System.IO.Path.Combine(folder, "dpsfile%04d.spl"));
            oReg.SetValue("Delay", 300, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("LogFileDebug", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("LogFileName", "");
            oReg.SetValue("LogFileUse", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("Output", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("Printer", "");
            oReg.SetValue("PrintError", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("RunUser", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("ShowWindow", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("Folder", folder, Microsoft.Win32.RegistryValueKind.String);
            oReg.SetValue("IDField", idfield, Microsoft.Win32.RegistryValueKind.String);
            oReg.SetValue("IDSeparator", idseparator, Microsoft.Win32.RegistryValueKind.String);
        }





        /// <summary>
        /// Extends the ConfigurePort set with CharsRemove, UseFormat, PaperSize and
        /// DisableFFSeparator.
        /// </summary>
        public static void ConfigurePortRedir2(string portName, string command, string folder, Int32 idcol, Int32 idline, int fieldlenght, int linesbreak, string charsRemove, bool useFormat, string paperSize, bool disableFFSeparator)
        {
            RegistryKey oReg;
            oReg = Registry.LocalMachine.OpenSubKey(key + @"\" + portName,true );
            oReg.SetValue("Command", command);     
            oReg.SetValue("Arguments", System.IO.Path.Combine(folder,"dpsfile%04d.spl"));
            oReg.SetValue("Delay", 300, Microsoft.Win32.RegistryValueKind.DWord);  
            oReg.SetValue("LogFileDebug", 0, Microsoft.Win32.RegistryValueKind.DWord);  
            oReg.SetValue("LogFileName", ""); 
            oReg.SetValue("LogFileUse", 0, Microsoft.Win32.RegistryValueKind.DWord);   
            oReg.SetValue("Output", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("Printer", "");  
            oReg.SetValue("PrintError", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("RunUser", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("ShowWindow", 0, Microsoft.Win32.RegistryValueKind.DWord);
            oReg.SetValue("Folder",folder, Microsoft.Win32.RegistryValueKind.String);  
            oReg.SetValue("IDCol", idcol, Microsoft.Win32.RegistryValueKind.String); 
            oReg.SetValue("IDLine", idline, Microsoft.Win32.RegistryValueKind.String);
            // IDSeparator takes linesbreak and IDSize takes fieldlenght, so these names differ
            // from the parameters in ConfigurePort.
            oReg.SetValue("IDSeparator", linesbreak, Microsoft.Win32.RegistryValueKind.String);  
            oReg.SetValue("IDSize", fieldlenght, Microsoft.Win32.RegistryValueKind.String);  
            oReg.SetValue("CharsRemove", charsRemove, Microsoft.Win32.RegistryValueKind.String);
            // Booleans are stored as the strings "1" and "0", not as DWORDs.
            oReg.SetValue("UseFormat", (useFormat?  "1" : "0"), Microsoft.Win32.RegistryValueKind.String);
            oReg.SetValue("PaperSize", paperSize, Microsoft.Win32.RegistryValueKind.String);
            oReg.SetValue("DisableFFSeparator", (disableFFSeparator ?  "1" : "0"), Microsoft.Win32.RegistryValueKind.String);  
        }
    }
}
