/*
 * Resolves the database backend for the whole process. DataBaseContext keeps one lazily created
 * instance. Its constructor reads a provider number and an encrypted connection string from a
 * registry key under HKEY_LOCAL_MACHINE, decrypts the string, and picks the matching provider from
 * a static table filled by RegisterProvider. RegisterProvider must therefore run for the
 * configured type before Instance is first read; otherwise the constructor logs the failure and
 * Provider stays null. DBProviderEnum gives each backend a number that matches both the registry
 * value and its XmlEnum text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using Microsoft.Win32;
using JalvaTec.eForms.PowerBIReport.Helper;

namespace JalvaTec.eForms.PowerBIReport.Core.DAL
{
    public enum DBProviderEnum
    {
        [XmlEnum("1")]
        Firebird = 1,

        [XmlEnum("2"), Description("Sql Server")]
        SQLServer = 2,

        [XmlEnum("3"), Description("Oracle")]
        Oracle = 3,

        [XmlEnum("4"), Description("Informix")]
        Informix = 4,

        [XmlEnum("5"), Description("DB2")]
        DB2 = 5,

        [XmlEnum("6"), Description("MySql")]
        MySql = 6
    }

    public class DataBaseContext
    {
        /// <summary>
        /// Provider table keyed by DBProviderEnum; it is null until the first RegisterProvider
        /// call.
        /// </summary>
        static Hashtable providers;

        public IProvider Provider { get; set; }

        /// <summary>
        /// Computed once when the type initializes, so a later change to the eFormsDomain setting
        /// does not move the key; e.g. domain "Sales" gives
        /// Software\JalvaTec\eForms_Sales\Connector.
        /// </summary>
        public static string VirtualKey = GetVirtualKey() + "\\Connector";
        private static readonly string ProviderKey = "Provider";
        private static readonly string ConnectionStringKey = "ConnectionString";

        private DataBaseContext()
        {
            try
            {
                RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(VirtualKey, false);
                // A missing Provider value defaults to 2, SQLServer. A missing key leaves
                // registryKey null, and the resulting exception lands in the outer catch.
                DBProviderEnum type = (DBProviderEnum)Int32.Parse(registryKey.GetValue(ProviderKey, 2).ToString());
                string strConnection = registryKey.GetValue(ConnectionStringKey, string.Empty).ToString();
                try
                {
                    // If decryption throws, the error is logged and the raw registry text is used
                    // as the connection string.
                    strConnection = Cryptography.Decrypt(Cryptography.DefaultKey, strConnection);
                }
                catch (Exception ex)
                {
                    ex.WriteExceptionOnEventViewer();
                }

                // The registered object itself is shared, and its StringConnection is overwritten
                // here. If no provider is registered for the type, the null dereference on the
                // next line is caught below and Provider remains null.
                DataBaseProvider rProvider = (DataBaseProvider)providers[type];
                rProvider.StringConnection = strConnection;               
                Provider = (IProvider)rProvider;
            }
            catch (Exception ex) {
                ex.WriteExceptionOnEventViewer();
            }
        } 

        private static DataBaseContext _instance;
        /// <summary>
        /// Built on first read; assigning null makes the next read rebuild it from the registry.
        /// </summary>
        public static DataBaseContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataBaseContext();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        public static void RegisterProvider(DBProviderEnum enumProvider, DataBaseProvider provider)
        {
            if (providers == null)
            {
                providers = new Hashtable();
            }
            // Registering the same enum value again replaces the earlier provider.
            providers[enumProvider] = provider;
        }

        public static string GetVirtualKey()
        {
            string domainName = System.Configuration.ConfigurationManager.AppSettings["eFormsDomain"];
            // The "alterar" check ignores case, so a missing or empty setting, or one containing
            // "alterar", falls back to Software\JalvaTec\eForms.
            if (!string.IsNullOrEmpty(domainName) && !domainName.ToLower().Contains("alterar"))
                return @"Software\JalvaTec\eForms_" + domainName;
            else
                return @"Software\JalvaTec\eForms";
        }
    }
}
