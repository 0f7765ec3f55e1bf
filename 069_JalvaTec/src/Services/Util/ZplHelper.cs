using System;
using System.Runtime.InteropServices;
using System.Text;
using JalvaTec.eForms.EPrint.Core.Services;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Sends ZPL label text to a printer as a RAW spooler job, as the ePrint core sends its PCL buffers (WinSpool).
    /// </summary>
    public static class ZplHelper
    {
        public static void SendZplTextToPrinter(string printerName, string zplText)
        {
            byte[] zplBytes = Encoding.UTF8.GetBytes(zplText ?? string.Empty);
            IntPtr unmanagedBytes = Marshal.AllocCoTaskMem(zplBytes.Length);
            try
            {
                Marshal.Copy(zplBytes, 0, unmanagedBytes, zplBytes.Length);
                if (!WinSpool.SendBytesToPrinter(printerName, unmanagedBytes, zplBytes.Length, "ZPL"))
                    throw new Exception(string.Format("Não foi possível enviar o ZPL para a impressora {0}.", printerName));
            }
            finally
            {
                Marshal.FreeCoTaskMem(unmanagedBytes);
            }
        }
    }
}
