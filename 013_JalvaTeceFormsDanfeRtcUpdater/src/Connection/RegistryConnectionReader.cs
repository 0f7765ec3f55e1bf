/*
 * Reads the connector's connection settings and work folder from HKEY_LOCAL_MACHINE, trying the
 * 64-bit registry view before the 32-bit one. Each lookup opens its own read-only key and turns
 * any error into null. A missing key, a missing value and an access failure therefore look the
 * same to callers. A Base64 connection string is decrypted with the default key, and any other
 * stored text is used as it is.
 */
using System;
using System.Data;
using System.IO;
using Microsoft.Win32;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Connection
{
    public sealed class RegistryConnectionReader
    {
        public const string ConnectorPath = @"SOFTWARE\JalvaTec\eForms\Connector";
        public const string FormsPath = @"SOFTWARE\JalvaTec\eForms\Forms";

        public ConnectionInfo TryReadConnector()
        {
            return ReadConnector(RegistryView.Registry64) ?? ReadConnector(RegistryView.Registry32);
        }

        public bool IsDataCenter()
        {
            // Only a value that bool.TryParse reads as true counts, in any letter case. Missing,
            // empty or unparseable values give false.
            var value = ReadValue(ConnectorPath, "IsDataCenter", RegistryView.Registry64) ?? ReadValue(ConnectorPath, "IsDataCenter", RegistryView.Registry32);
            return !string.IsNullOrWhiteSpace(value) && bool.TryParse(value, out var parsed) && parsed;
        }

        public string TryReadFormsWorkFolder()
        {
            // The first non-null value wins, in this order: Forms 64-bit, Forms 32-bit, Connector
            // 64-bit, Connector 32-bit. An empty string ends the chain, because only null falls
            // through.
            return ReadValue(FormsPath, "PathWorkFolder", RegistryView.Registry64) ??
                   ReadValue(FormsPath, "PathWorkFolder", RegistryView.Registry32) ??
                   ReadValue(ConnectorPath, "PathWorkFolder", RegistryView.Registry64) ??
                   ReadValue(ConnectorPath, "PathWorkFolder", RegistryView.Registry32);
        }

        public string ResolveDefaultFrmFolder()
        {
            var workFolder = TryReadFormsWorkFolder();
            if (string.IsNullOrWhiteSpace(workFolder)) return null;

            var framework = Path.Combine(workFolder, "Forms", "FRM");
            if (Directory.Exists(framework)) return framework;
            var legacy = Path.Combine(workFolder, "FRM");
            if (Directory.Exists(legacy)) return legacy;
            // When neither folder exists, the Forms\FRM path is still returned, so the result may
            // not exist on disk.
            return framework;
        }

        private static ConnectionInfo ReadConnector(RegistryView view)
        {
            try
            {
                using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (var key = root.OpenSubKey(ConnectorPath, writable: false))
                {
                    if (key == null) return null;
                    var encrypted = Convert.ToString(key.GetValue("ConnectionString"));
                    if (string.IsNullOrWhiteSpace(encrypted)) return null;
                    // A missing or non-numeric Provider value falls back to 2, which is then cast
                    // to DbProviderKind unchecked.
                    if (!int.TryParse(Convert.ToString(key.GetValue("Provider")), out var provider)) provider = 2;
                    // As DatabaseContext reads the same value: a connection string stored in clear is taken as it is.
                    var connectionString = encrypted;
                    // Decryption errors other than FormatException reach the outer catch. This
                    // view then yields null, and TryReadConnector moves on to the 32-bit view.
                    try { connectionString = CryptographyHelper.Decrypt(CryptographyHelper.DefaultKey, encrypted); }
                    catch (FormatException) { }
                    return new ConnectionInfo { ConnectionString = connectionString, Provider = (DbProviderKind)provider, Source = "Registro Windows", HasConnector = true };
                }
            }
            catch { return null; }
        }

        private static string ReadValue(string subKey, string name, RegistryView view)
        {
            try
            {
                using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (var key = root.OpenSubKey(subKey, false))
                    return key == null ? null : Convert.ToString(key.GetValue(name));
            }
            catch { return null; }
        }
    }
}
