/*
 * Logs and sends one print file's PCL buffer to its printer, returning whether the spooler
 * accepted the write.
 */
using JalvaTec.eForms.EPrint.Core.Domain.PrintFiles;
using log4net;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using System;
using System.Runtime.InteropServices;

namespace JalvaTec.eForms.EPrint.Core.Services
{
  public class WinSpoolService
  {
    public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.WinSpoolService);

    /// <summary>
    /// Envia o buffer do arquivo pcl para impressora.
    /// </summary>
    /// <param name="printFile"></param>
    /// <returns></returns>
    public virtual Boolean SendFileToPrinter(WinSpoolPrintFile printFile)
    {
      // PclBuffer must not be null, since its Length is read for logging before anything else.
      Log.DebugFormat("Iniciando o processamento da impressão {0} com o tamanho {1} para a impressora {2}.", printFile.PrintName, printFile.PclBuffer.Length, printFile.PrinterName);
      bool success = false;

      // The managed array is copied into COM task memory so WinSpool gets a native pointer; the
      // block is freed right after the send, whether it returned true or false.
      IntPtr pUnmanagedBytes = Marshal.AllocCoTaskMem(printFile.PclBuffer.Length);
      Marshal.Copy(printFile.PclBuffer, 0, pUnmanagedBytes, printFile.PclBuffer.Length);

      success = WinSpool.SendBytesToPrinter(printFile.PrinterName, pUnmanagedBytes, printFile.PclBuffer.Length, printFile.PrintName);
      Marshal.FreeCoTaskMem(pUnmanagedBytes);

      Log.DebugFormat("Finalizando o processamento da impressão {0} com o tamanho {1} para a impressora {2}. Sucesso: {3}.", printFile.PrintName, printFile.PclBuffer.Length, printFile.PrinterName, (success ? "Sim" : "Não"));

      return success;
    }
  }
}
