/*
 * Reads and writes print settings in the local machine registry. The constructor picks the base
 * key from the eFormsDomain app setting and keeps its Forms subkey open for writing; most getters
 * read and convert a named value from that key, while a few open the gslib subkey or the Devices
 * keys instead. Getters that catch exceptions fall back to false or an empty string; the others
 * let conversion or missing-key errors reach the caller.
 */
using System;
using System.Configuration;
using System.IO;
using Microsoft.Win32;

namespace JalvaTec.eForms.EPrint.Core.Services
{
  public class WindowsRegistryService
  {
    private String _virtualPath;
    private RegistryKey _registry;

    public WindowsRegistryService()
    {
      _virtualPath = GetVirtualPath();
      // If the Forms key does not exist, _registry is null and every member that uses it outside a
      // try block throws NullReferenceException.
      _registry = Registry.LocalMachine.OpenSubKey(_virtualPath + @"\Forms", true);
    }

    private String GetVirtualPath()
    {
      var defaultPath = @"Software\JalvaTec\eForms";
      try
      {
        var eFormsDomain = ConfigurationManager.AppSettings["eFormsDomain"];
        // A domain containing 'alterar' in any case is ignored; otherwise domain X gives the path
        // Software\JalvaTec\eForms_X.
        if (!String.IsNullOrEmpty(eFormsDomain) && !eFormsDomain.ToLower().Contains("alterar"))
        {
          defaultPath = @"Software\JalvaTec\eForms_" + eFormsDomain;
        }
      }
      catch
      {
      }
      return defaultPath;
    }

    public virtual Boolean UseWindowsDefaultPrinter()
    {
      try
      {
        return Convert.ToBoolean(_registry.GetValue("UseDefaultPrinter", false));
      }
      catch
      {
        return false;
      }
    }

    public virtual Boolean PrintPdfDirect()
    {
      // The value is unboxed to int, so it must be stored as a DWORD; a string value throws
      // InvalidCastException.
      return (int)_registry.GetValue("PrintPDFDirect", 0) == 1;
    }

    public virtual String GsPath()
    {
      var result = String.Empty;
      var registry = Registry.LocalMachine.OpenSubKey(_virtualPath + @"\gslib");

      if (registry != null)
      {
        var path = registry.GetValue("gs_path")?.ToString();

        // Yields '<gs_path>\gswinc.exe'; an empty string means the gslib key or its gs_path value
        // is missing.
        if (path != null)
          result = Path.Combine(path.ToString(), "gswinc.exe");
      }

      return result;
    }

    public virtual void RegistryPrinter(String printerName)
    {
      var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Devices", true);
      // An existing non-blank entry is kept; only a missing or blank one is set to
      // 'winspool,FILE:', in both the current user and the .DEFAULT user hive.
      if (null != key && String.IsNullOrWhiteSpace(key.GetValue(printerName, "").ToString()))
      {
        key.SetValue(printerName, "winspool,FILE:", RegistryValueKind.String);
      }
      key?.Close();

      key = Registry.Users.OpenSubKey(@".DEFAULT\Software\Microsoft\Windows NT\CurrentVersion\Devices", true);
      if (null != key && String.IsNullOrWhiteSpace(key.GetValue(printerName, "").ToString()))
      {
        key.SetValue(printerName, "winspool,FILE:", RegistryValueKind.String);
      }
      key?.Close();
    }

    public virtual String GhostScriptEmbedFonts()
    {
      try
      {
        var registry = Registry.LocalMachine.OpenSubKey(_virtualPath + @"\gslib", true);
        return registry.GetValue("EmbedFonts", "").ToString();
      }
      catch (Exception)
      {
        return "";
      }
    }

    public virtual string EFormsFolder()
    {
      return (string)_registry.GetValue("PathWorkFolder", String.Empty);
    }

    public virtual Boolean EnablePrintSequenceControl()
    {
      return Convert.ToBoolean(_registry.GetValue("EnableSequenceControl", false));
    }

    public virtual Boolean PdfRepositoryWithoutGhostScript()
    {
      return Convert.ToBoolean(_registry.GetValue("PDFRepositoryWithoutGS", false));
    }

    public virtual Boolean ForcePclBuilder()
    {
      bool result = false;

      try
      {
        result = Convert.ToBoolean(_registry.GetValue("UsePCLBuilder", "false"));
      }
      catch { }

      return result;
    }

    public virtual Boolean EnableXmlCapture()
    {
      bool result = false;

      try
      {
        result = Convert.ToBoolean(_registry.GetValue("EnableXMLCapture", "false"));
      }
      catch
      {
      }

      return result;
    }

    public virtual int PrintSequenceControlTimeWait()
    {
      // The string default passes through Convert.ToInt32, giving 5 when the value is absent; a
      // non-numeric value throws FormatException.
      return Convert.ToInt32(_registry.GetValue("SequenceTimeWait", "5"));
    }

    public virtual int PrintSequenceControlBytesToCheck()
    {
      return Convert.ToInt32(_registry.GetValue("SequenceBytesToCheck", "6"));
    }

    public virtual int PrintSequenceControlBytesToForm()
    {
      return Convert.ToInt32(_registry.GetValue("SequenceBytesToForm", "6"));
    }

    public virtual string PdfDocCommand()
    {
      return (string)_registry.GetValue("PDFDocCommand", String.Empty);

    }

    public virtual string GetLastDynamicTray(string printerNameThread)
    {
      // Unlike the last-processed keys, spaces in the thread name are kept.
      return (string)_registry.GetValue("dynamicCommand-" + printerNameThread, String.Empty);
    }

    public virtual void SetLastDynamicTray(string printerNameThread, string value)
    {
      _registry.SetValue("dynamicCommand-" + printerNameThread, value);
    }

    public virtual void SetLastProcessedDocument(string printerThreadName, string value)
    {
      // Spaces are removed, so 'Printer A' and 'PrinterA' share one value; the getter below strips
      // them the same way.
      _registry.SetValue("LastProcessedDocument-" + printerThreadName.Replace(" ", ""), value);
    }

    public virtual string GetLastProcessedDocument(string printerThreadName)
    {
      return (string)_registry.GetValue("LastProcessedDocument-" + printerThreadName.Replace(" ", ""), String.Empty);
    }

    public virtual int NupTimeWait()
    {
      return Convert.ToInt32(_registry.GetValue("NupTimeWait", 5));
    }
  }
}
