/*
 * Pauses, resumes and lists jobs for a printer through the Windows spooler. PausePrinter and
 * ResumePrinter get an administer handle from FindPrinter, then call SetPrinter at level 0 with a
 * control command. Failures throw ApplicationException carrying the Win32 error code.
 * GetPrinterJobs calls EnumJobs twice, first for the buffer size and then for the data. It copies
 * the job records out and returns them as "document,jobId" strings. The class needs unsafe code
 * enabled.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections.Specialized;
using System.Drawing.Printing;


namespace JalvaTec.eForms.Mapper.Util {
    public static class PrinterOperations {


        /// <summary>
        /// CharSet.Auto makes the string fields marshal as UTF-16 on Windows.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct JOB_INFO_1 {
            public int JobId;
            public string pPrinterName;
            public string pMachineName;
            public string pUserName;
            public string pDocument;

        }

        /// <summary>
        /// Pointer fields let FindPrinter pass this struct by address without marshaling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct PRINTER_DEFAULTS {
            public unsafe void* pDatatype;
            public unsafe void* pDevMode;
            public uint DesiredAccess;
        }

        private const uint PRINTER_ACCESS_ADMINISTER = 0x00000004;


        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int GetLastError();


        [DllImport("WinSpool.drv", EntryPoint = "EnumJobs", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern Int32 EnumJobs(IntPtr hPrinter, Int32 FirstJob, Int32 NoJobs, Int32 Level, IntPtr pInfo, Int32 cdBuf, [MarshalAs(UnmanagedType.I4)] out Int32 pcbNeeded, [MarshalAs(UnmanagedType.I4)] out Int32 pcbReturned);

        /// <summary>
        /// This overload returns the handle as an int and is used by FindPrinter. The IntPtr
        /// overload below is used by GetPrinterJobs.
        /// </summary>
        [DllImport("WinSpool.drv", EntryPoint = "OpenPrinter", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern unsafe bool OpenPrinter(string pPrinterName, out int phPrinter, void* pDefault);

        [DllImport("WinSpool.drv", EntryPoint = "OpenPrinter", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("WinSpool.drv", EntryPoint = "SetPrinter", SetLastError = true)]
        private static extern unsafe bool SetPrinter(int hPrinter, uint Level, void* pPrinter, uint Command);
        private const uint PRINTER_CONTROL_PAUSE = 1;
        private const uint PRINTER_CONTROL_RESUME = 2;
        /// <summary>
        /// Level 0 with a null buffer tells SetPrinter to apply only the control command.
        /// </summary>
        public static unsafe void ResumePrinter(string printerName) {
            int hPrinter = FindPrinter(printerName);
            if (!SetPrinter(hPrinter, 0, null, PRINTER_CONTROL_RESUME))
                throw new ApplicationException("Não foi possível iniciar a impressora " + Marshal.GetLastWin32Error().ToString());

        }

        public static StringCollection GetPrinterJobs(string printerName)
        {
            StringCollection printerJobs = new StringCollection();

            IntPtr ptrPrintInfo;
            int fRet;



            // FirstJob 0 and NoJobs 1 request only the first queued job, so the collection holds
            // at most one entry.
            var jobIdOffset =0;
            var jobcountoffset = 1;

            Int32 cdBuf, cJob_need, cJob;

            //get printer handle
            OpenPrinter(printerName, out ptrPrintInfo, IntPtr.Zero);

            //Get Buffer size needed
            EnumJobs(ptrPrintInfo, 0, jobcountoffset, 1, IntPtr.Zero, 0, out cdBuf, out cJob);

            // allocate buffer
            var pJobs = Marshal.AllocHGlobal(cdBuf);

            // get actual call
            fRet = EnumJobs(ptrPrintInfo, jobIdOffset, jobcountoffset, 1, pJobs, cdBuf, out cJob_need, out cJob);


            // cJob is the number of records the second call actually returned.
            JOB_INFO_1[] Jobs = new JOB_INFO_1[cJob];

            long offset = pJobs.ToInt64();
            for (int i = 0; i < cJob; i++) {
                // PtrToStructure copies each string into a managed string, so the records stay
                // valid after the buffer is freed.
                Jobs[i] = (JOB_INFO_1)Marshal.PtrToStructure(new IntPtr(offset), typeof(JOB_INFO_1));
                offset += Marshal.SizeOf(typeof(JOB_INFO_1));
            }

            Marshal.FreeHGlobal(pJobs);

            foreach (var job in Jobs) {
                // Example entry: "Report,12".
                printerJobs.Add(job.pDocument + "," + job.JobId.ToString());
            }

            return printerJobs;
        }



        public static unsafe void PausePrinter(string printerName) {
            int hPrinter = FindPrinter(printerName);
            if (!SetPrinter(hPrinter, 0, null, PRINTER_CONTROL_PAUSE))
                throw new ApplicationException("Não foi possível pausar a impressora " + Marshal.GetLastWin32Error().ToString());
        }

        /// <summary>
        /// Asks for administer access, which the pause and resume commands use. Returns the raw
        /// handle as an int.
        /// </summary>
        private static unsafe int FindPrinter(string printerName) {
            int hPrinter;
            PRINTER_DEFAULTS defaults;
            defaults.pDatatype = null;
            defaults.pDevMode = null;
            defaults.DesiredAccess = PRINTER_ACCESS_ADMINISTER;
            if (!OpenPrinter(printerName, out hPrinter, &defaults))
                throw new ApplicationException("Não foi possível abrir '" + printerName + "' " + Marshal.GetLastWin32Error().ToString());
            return hPrinter;
        }

    }
}
