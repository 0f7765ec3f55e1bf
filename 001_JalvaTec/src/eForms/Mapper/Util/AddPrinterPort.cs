/*
 * Registers a new port with the port monitor named by PORT_MONITOR_NAME through the spooler's
 * XcvData interface. AddPort opens a handle to the monitor itself, sends the null-terminated
 * UTF-16 port name as the "AddPort" command, closes the handle and returns a status code. That
 * code is either the Win32 error from a failed open or the status the monitor reports.
 */
using System;
using System.Runtime.InteropServices;
namespace JalvaTec.eForms.Mapper.Util
{
    public class AddPrinterPort
    {
        /// <summary>
        /// Public and not readonly, so reassigning it changes which monitor AddPort opens.
        /// </summary>
        public static string PORT_MONITOR_NAME = "JalvaTec Connector";
        /// <summary>
        /// Sequential layout marshals fields in declaration order, so reordering them changes the
        /// native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class RECONFIG
        {
            public int dwSize;
            public int dwVersion;
            public string szPortName;
            public string szDescription;
            public string szCommand;
            public string szArguments;
            public string szPrinter;
            public int dwOutput;
            public int dwShow;
            public int dwRunUser;
            public int dwDelay;
            public int dwLogFileUse;
            public string szLogFileName;
            public int dwLogFileDebug;
            public int dwPrintError;

            public RECONFIG()
            {

            }
        }

        /// <summary>
        /// A class, so it marshals by reference as the pointer OpenPrinter expects. Its field order
        /// matches the native defaults record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class PRINTER_DEFAULTS
        {
            public string pDatatype;
            public System.IntPtr pDevMode;
            public int DesiredAccess;

            public PRINTER_DEFAULTS()
            {
            }
        }

        private const int STANDARD_RIGHTS_REQUIRED = 983040; // &HF0000
        /// <summary>
        /// Binds the wide XcvDataW entry point, so the command name is passed as UTF-16.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "XcvDataW", SetLastError = true)]
        private static extern bool XcvData(System.IntPtr hXcv, [MarshalAs(UnmanagedType.LPWStr)]
string pszDataName, System.IntPtr pInputData, uint cbInputData, System.IntPtr pOutputData, uint cbOutputData, out uint pcbOutputNeeded, out uint pwdStatus);

        [DllImport("winspool.drv", EntryPoint = "XcvDataPort", SetLastError = true)]
        private static extern bool XcvDataPort(
            IntPtr hXcv,
            [MarshalAs(UnmanagedType.LPWStr)]string pszDataName,
            IntPtr pInputData,
            int cbInputData,
            IntPtr pOutputData,
            uint cbOutputData,
            IntPtr pcbOutputNeeded
            );

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool SetPort(
            [In, MarshalAs(UnmanagedType.LPWStr)] string pName,
            [In, MarshalAs(UnmanagedType.LPWStr)] string portName,
            UInt32 dwLevel,
            System.IntPtr pData);

        /// <summary>
        /// Binds the ANSI entry point, with a 0 return meaning failure.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "OpenPrinterA", SetLastError = true)]
        private static extern int OpenPrinter(string pPrinterName, ref System.IntPtr phPrinter, PRINTER_DEFAULTS pDefault);
        [DllImport("winspool.drv")]
        private static extern int ClosePrinter(System.IntPtr hPrinter);
        //declaração da função de inclusão de porta;
        public static int AddPort(string portName)
        {
            PRINTER_DEFAULTS MyPRNDEFAULT = new PRINTER_DEFAULTS();
            MyPRNDEFAULT.pDatatype = null;
            MyPRNDEFAULT.pDevMode = System.IntPtr.Zero;
            MyPRNDEFAULT.DesiredAccess = 1;
            System.IntPtr HXCV = System.IntPtr.Zero;

            // The ",XcvMonitor <monitor>" form opens the port monitor instead of a printer, which
            // is the handle XcvData needs.
            if ((OpenPrinter("," + "XcvMonitor " + PORT_MONITOR_NAME, ref HXCV, MyPRNDEFAULT) == 0))
            {
                return Marshal.GetLastWin32Error();

            }

            // Ensures a terminator is counted in the byte size. For example, a 9-character name
            // becomes 10 characters, which is 20 bytes.
            if (!portName.EndsWith("\0"))
            {
                portName = portName + "\0";
            }
            uint cInputSize = ((uint)((portName.Length * 2)));
            IntPtr pszInput = Marshal.AllocHGlobal(((int)(cInputSize)));
            // Copies the UTF-16 characters, including the terminator, into unmanaged memory.
            Marshal.Copy(portName.ToCharArray(), 0, pszInput, portName.Length);
            uint pcInput;
            uint pdwResult;
            // The result comes from pdwResult, the monitor's status, and not from the call's bool
            // return.
            XcvData(HXCV, "AddPort", pszInput, cInputSize, System.IntPtr.Zero, 0, out pcInput, out pdwResult);
            ClosePrinter(HXCV);

            //free
            Marshal.FreeHGlobal(pszInput);
            return ((int)(pdwResult));
        }
    }
}
