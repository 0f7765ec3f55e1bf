/*
 * Reads string settings from named subkeys of HKEY_LOCAL_MACHINE. A missing subkey gives null or
 * 0. Any error while reading or converting becomes a KeyNotFoundException naming the path and the
 * value.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace JalvaTec.License.Util
{
    public static class RegistryManager
    {
        public static string GetConnectionString(string path)
        {
            string connStr = null;
            try
            {
                RegistryKey chaveLeitura = Registry.LocalMachine.OpenSubKey(path);
                // A subkey without this value returns null rather than throwing.
                if (chaveLeitura != null) connStr = (string)chaveLeitura.GetValue("ConnectionString");
            }
            catch (Exception)
            {
                throw new KeyNotFoundException(string.Format("ConnectionString não encontrado em {0}", path + "\\ConnectionString"));
            }

            return connStr;
        }

        public static int GetProvider(string path)
        {
            var provider = 0;
            try
            {
                var chaveLeitura = Registry.LocalMachine.OpenSubKey(path);
                // The value must be stored as a string of digits. A missing value passes null to
                // int.Parse, and a DWORD value fails the string cast; both surface as
                // KeyNotFoundException.
                if (chaveLeitura != null) provider = int.Parse((string)chaveLeitura.GetValue("Provider"));
            }
            catch (Exception)
            {
                throw new KeyNotFoundException(string.Format("Provedor não encontrado em {0}", path + "\\Provider"));
            }

            return provider;
        }

        public static string GetServerURL(string path)
        {
            string serverUrl = null;
            try
            {
                var chaveLeitura = Registry.LocalMachine.OpenSubKey(path);
                if (chaveLeitura != null) serverUrl = (string)chaveLeitura.GetValue("ServerURL");
            }
            catch (Exception)
            {
                throw new KeyNotFoundException(string.Format("Url de servidor não encontrado em {0}", path + "\\ServerURL"));
            }

            return serverUrl;
        }
    }
}
