/*
 * Runs a conversion through the native BytePDFtoPCL.dll and returns its output as a managed byte
 * array. The native side allocates the buffer and reports its size through the ref argument;
 * GetPclBytes copies it, checks that the pointer is still readable and releases it through the
 * DLL's own free export.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using log4net;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;

namespace JalvaTec.eForms.EPrint.Core.Services.Components
{
  [ExcludeFromCodeCoverage]
  public static class BytePdfToPcl
  {
    /// <summary>
    /// Bound to the export named 'FreeMomory' exactly as the DLL exports it.
    /// </summary>
    [DllImport("BytePDFtoPCL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "FreeMomory")]    
    private static extern bool FreeMemory(IntPtr buffer);

    [DllImport("BytePDFtoPCL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "ExecuteProcess")]
    private static extern IntPtr ExecuteProcess(string processPath, string command, ref int sizeBuffer);

    public static byte[] GetPclBytes(string gsPath, string command)
    {
      int sizeBuffer = 0;
      var pointer = ExecuteProcess(gsPath, command, ref sizeBuffer);
      
      Log.DebugFormat("Ponteiro alocado {0}", pointer);

      var buffer = new Byte[sizeBuffer];
      Marshal.Copy(pointer, buffer, 0, sizeBuffer);

      Log.DebugFormat("Ponteiro à liberar {0}", pointer);
      // IsPointerValid tries to read one byte; if that read fails, the method throws instead of
      // returning the copied buffer.
      if (IsPointerValid(pointer))
      {
        FreeMemory(pointer);
        Log.DebugFormat("Ponteiro liberado {0}", pointer);
      }
      else
      {
        throw new Exception("Falha na liberação de memória referente ao ponteiro " + pointer);
      }
      return buffer;
    }

    private static bool IsPointerValid(IntPtr ptr)
    {
      try
      {
        byte val = Marshal.ReadByte(ptr);
        return true;
      }
      catch (AccessViolationException)
      {
        return false;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Static and settable, so every call shares one logger until it is replaced.
    /// </summary>
    public static ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.GhostScriptService);
  }
}
