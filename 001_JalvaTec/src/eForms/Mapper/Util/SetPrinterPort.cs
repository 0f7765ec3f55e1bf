/*
 * Changes which port a printer uses. SetPort opens the printer with full access and reads its
 * level-5 info with two GetPrinter calls, the first for the size and the second for the data. It
 * replaces only pPortName, writes the record back with SetPrinter at level 5 and closes the
 * handle. Each failure throws System.Exception whose message is the Win32 error code. On the
 * SetPrinter and ClosePrinter failure paths, and on success, both unmanaged buffers are freed.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace JalvaTec.eForms.Mapper.Util
{
    public class SetPrinterPort
    {

        private const uint PRINTER_CONTROL_PAUSE = 1;
        private const uint PRINTER_CONTROL_RESUME = 2;
        private const uint PRINTER_CONTROL_PURGE = 3;
        private const uint PRINTER_CONTROL_SET_STATUS = 4;


        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetPrinter(IntPtr hPrinter, int dwLevel, IntPtr pPrinter, int dwBuf, out int dwNeeded);


        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int OpenPrinter(string pPrinterName, out IntPtr phPrinter, ref PRINTER_DEFAULTS pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        static extern int ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// Binds the wide entry point exactly. LPTStr fields marshal as UTF-16 on Windows, which
        /// matches it.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "SetPrinterW", SetLastError = true, CharSet = CharSet.Auto, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        static extern int SetPrinter(IntPtr hPrinter, UInt32 Level, IntPtr pPrinter, UInt32 Command);

        [StructLayout(LayoutKind.Sequential)]
        private struct PRINTER_DEFAULTS
        {
            public IntPtr pDatatype;
            public IntPtr pDevMode;
            public Int32 DesiredAccess;
        }

        /// <summary>
        /// A struct is laid out sequentially by default, so the field order must match the native
        /// level-5 record.
        /// </summary>
        public struct PRINTER_INFO_5
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pPrinterName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pPortName;
            public UInt32 Attributes;
            public UInt32 DeviceNotSelectedTimeout;
            public UInt32 TransmissionRetryTimeout;
        }

        public static void SetPort(string printerName, string printerPort)
        {
            IntPtr handle;

            PRINTER_DEFAULTS defaults = new PRINTER_DEFAULTS();
            defaults.DesiredAccess = 0xf000c; // all access to the printer object
            defaults.pDatatype = System.IntPtr.Zero; // Data type to be used for printing. Specify NULL to use default data type. Use the EnumPrintProcessorDatatypes function to obtain valid values.
            defaults.pDevMode = System.IntPtr.Zero; // No device modes

            // Call OpenPrinter 
            if (OpenPrinter(printerName, out handle, ref defaults) != 1)
            {
                int res = Marshal.GetLastWin32Error();
                throw new System.Exception(res.ToString());
            }

            if (handle == System.IntPtr.Zero)
            {
                throw new System.Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error().ToString());
            }

            // we have a printer handle. Now get information from it (ie: printer options)
            int needed = 0;
            // The first call has no buffer, so it only reports the needed size. The second call
            // fills the allocated buffer.
            GetPrinter(handle, 5, System.IntPtr.Zero, 0, out needed);
            System.IntPtr pInfoMemory = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(needed);
            GetPrinter(handle, 5, pInfoMemory, needed, out needed);

            // convert the unmanaged memory to a structure
            PRINTER_INFO_5 V2Info = new PRINTER_INFO_5();
            // Copies the native strings into managed fields, so the record can be edited in
            // managed code.
            V2Info = (PRINTER_INFO_5)System.Runtime.InteropServices.Marshal.PtrToStructure(pInfoMemory, typeof(PRINTER_INFO_5));

            // Only the port changes; the other fields are written back as they were read.
            V2Info.pPortName = printerPort;

            // convert new info to unmanaged memory
            System.IntPtr pNewMemory = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(needed + 20);
            // fDeleteOld is false because the new buffer holds no earlier structure to release.
            System.Runtime.InteropServices.Marshal.StructureToPtr(V2Info, pNewMemory, false);

            // Command 0 applies the level-5 record instead of a control command.
            if (SetPrinter(handle, 5, pNewMemory, 0) != 1)
            {
                int res = Marshal.GetLastWin32Error();
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pNewMemory);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pInfoMemory);
                ClosePrinter(handle);
                throw new System.Exception(res.ToString());
            }

            // A failure here also frees both buffers before throwing.
            if (ClosePrinter(handle) != 1)
            {
                int res = Marshal.GetLastWin32Error();
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pNewMemory);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pInfoMemory);
                throw new System.Exception(res.ToString());
            }

            // Now we need to free the memory allocated
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pNewMemory);
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pInfoMemory);
        }



    }
}
