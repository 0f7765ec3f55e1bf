/*
 * Sends a raw byte buffer to a named Windows printer through the spooler API in winspool.drv.
 * SendBytesToPrinter opens the printer, starts a document and a page, writes the buffer, then
 * closes page, document and printer in reverse order. The caller owns the unmanaged buffer and its
 * release.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace JalvaTec.eForms.EPrint.Core.Services
{
  [ExcludeFromCodeCoverage]
  public static class WinSpool
  {
    /// <summary>
    /// Laid out field by field to match the spooler's level-1 document info with wide-string
    /// pointers, as StartDocPrinterW expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct DOCINFOW
    {
      [MarshalAs(UnmanagedType.LPWStr)]
      public string pDocName;
      [MarshalAs(UnmanagedType.LPWStr)]
      public string pOutputFile;
      [MarshalAs(UnmanagedType.LPWStr)]
      public string pDataType;
    }

    #region SPOOLER HANDLING

    [DllImport("winspool.Drv", EntryPoint = "OpenPrinterW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPWStr)]string src, ref IntPtr hPrinter, int pd);

    [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern bool ClosePrinter(IntPtr hPrinter);

    [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, ref DOCINFOW pDI);

    [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern bool EndDocPrinter(IntPtr hPrinter);

    [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern bool StartPagePrinter(IntPtr hPrinter);

    [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern bool EndPagePrinter(IntPtr hPrinter);

    [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, ref Int32 dwWritten);

    #endregion

    public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount, string docName)
    {
      Int32 dwError = 0;
      IntPtr hPrinter = new IntPtr(0);
      DOCINFOW di = new DOCINFOW();
      int error = 0;

      di.pDocName = docName;
      // The RAW data type has the spooler pass the bytes to the printer without rendering, so the
      // buffer must already be in the printer's language.
      di.pDataType = "RAW";
      bool success = false;
      
      // Each end call runs only if its start call succeeded, so a failed step still closes
      // everything opened before it.
      if (OpenPrinter(szPrinterName, ref hPrinter, 0))
      {
        if (StartDocPrinter(hPrinter, 1, ref di))
        {
          if (StartPagePrinter(hPrinter))
          {
            // Only WritePrinter's return sets success; a failure to open or start leaves it false.
            success = WritePrinter(hPrinter, pBytes, dwCount, ref error);
            EndPagePrinter(hPrinter);
          }
          EndDocPrinter(hPrinter);
        }
        ClosePrinter(hPrinter);
      }
      if (!success)
      {
        dwError = Marshal.GetLastWin32Error();
      }

      return success;
    }
  }
}
