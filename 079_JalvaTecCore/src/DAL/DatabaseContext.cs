using System;
using System.Collections;
using Microsoft.Win32;
using JalvaTec.Security;
using JalvaTec.Util;
using JalvaTec.Util.Manager;

namespace JalvaTec.Core.DAL
{
    /// <summary>
    /// Process-wide holder of the active provider, chosen from the registry on first use, and the
    /// registry of providers per database kind: a ready instance for code that needs the older
    /// structure, and a factory delegate that builds a new provider per call.
    /// </summary>
    public class DatabaseContext
    {
        private static readonly Hashtable _providers = new Hashtable();
        private static readonly Hashtable _providerCreators = new Hashtable();
        private static readonly object _lockObject = new object();
        private static DatabaseContext _instance;

        /// <summary>
        /// Registry key holding the Provider (a DBProviders number) and ConnectionString values;
        /// it must be set before the first Instance access to have an effect.
        /// </summary>
        public static string VirtualKey = DomainManager.Instance().VirtualPath + @"\Connector";

        private static readonly string ProviderKey = "Provider";
        private static readonly string ConnectionStringKey = "ConnectionString";

        public IProvider Provider { get; set; }

        /// <summary>
        /// A missing key, or a kind nothing registered, leaves Provider null. A missing Provider
        /// value defaults to 2, which is SQLServer. A connection string that does not decrypt is
        /// used as it stands.
        /// </summary>
        private DatabaseContext()
        {
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(VirtualKey, false))
            {
                if (registryKey == null)
                    return;

                var kind = (DBProviders)Int32.Parse(registryKey.GetValue(ProviderKey, 2).ToString());
                string connectionString = registryKey.GetValue(ConnectionStringKey, string.Empty).ToString();
                try
                {
                    connectionString = Cryptography.Decrypt(Cryptography.DefaultKey, connectionString);
                }
                catch (Exception ex)
                {
                    uUtil.WriteExceptionOnEventViewer(ex);
                }

                if (GetProviderByKind(kind) != null)
                    SetNewConnection(connectionString, kind);
            }
        }

        /// <summary>
        /// Built on first access, after the providers are registered; setting null makes the next
        /// access read the registry again.
        /// </summary>
        public static DatabaseContext Instance
        {
            get
            {
                lock (_lockObject)
                {
                    if (_instance == null)
                        _instance = new DatabaseContext();
                    return _instance;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    _instance = value;
                }
            }
        }

        /// <summary>
        /// Registering the same kind again replaces the earlier provider.
        /// </summary>
        public static void RegisterProvider(DBProviders kind, IProvider provider)
        {
            lock (_lockObject)
            {
                _providers[kind] = provider;
            }
        }

        public static void RegisterProvider(DBProviders kind, CreateNewProvider createProvider)
        {
            lock (_lockObject)
            {
                _providerCreators[kind] = createProvider;
            }
        }

        /// <summary>
        /// The shared instance registered for the kind, or null.
        /// </summary>
        public IProvider GetProviderByKind(DBProviders kind)
        {
            lock (_lockObject)
            {
                return (IProvider)_providers[kind];
            }
        }

        /// <summary>
        /// A new provider from the factory registered for the kind, or null; the caller sets its
        /// connection string.
        /// </summary>
        public IProvider GetNewProvider(DBProviders kind)
        {
            CreateNewProvider createProvider;
            lock (_lockObject)
            {
                createProvider = (CreateNewProvider)_providerCreators[kind];
            }
            return createProvider == null ? null : createProvider();
        }

        /// <summary>
        /// Makes the provider registered for the kind, with this connection string, the context's
        /// provider.
        /// </summary>
        public void SetNewConnection(string connectionString, DBProviders kind)
        {
            var provider = (DataBaseProvider)GetProviderByKind(kind);
            provider.StringConnection = connectionString;
            Provider = (IProvider)provider;
        }
    }
}
