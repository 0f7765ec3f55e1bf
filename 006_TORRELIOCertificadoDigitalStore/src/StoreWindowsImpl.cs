/*
 * Gathers the certificates from the LocalMachine and CurrentUser stores into one collection, and
 * returns an empty collection on Linux without touching any store. The constructor takes a logger
 * from the service provider, and the lookup uses it for debug tracing.
 */
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Store
{
	public class StoreWindowsImpl : IStoreWindows
	{
		private readonly IServiceProvider _serviceProvider;
		private INDDLog _log;
		public StoreWindowsImpl(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
			var logger = _serviceProvider.GetService<IGestorLog>();
			_log = logger.GetLogger<INDDLog>();
		}
		public X509Certificate2Collection BuscaCertificadosNaStore()
		{
			_log?.Debug("Verificando sistema operacional.");

			// Only Linux is excluded here; every other platform goes on to open both stores.
			if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
			{
				_log?.Debug("Sistema operacional é Linux, por isso, não será buscado na store.");
				return new X509Certificate2Collection();
			}

			_log?.Debug("Sistema operacional é Windows.");
			X509Store store = new X509Store(StoreLocation.LocalMachine);
			X509Store storeUser = new X509Store(StoreLocation.CurrentUser);

			// Both stores are opened read-only, so the returned certificates can be read but the
			// stores cannot be changed through them.
			store.Open(OpenFlags.ReadOnly);
			storeUser.Open(OpenFlags.ReadOnly);

			var storeCollection = store.Certificates;
			var storeCollectionUsers = storeUser.Certificates;
			// The user certificates are appended after the machine ones, and AddRange does not
			// drop a certificate that appears in both stores.
			storeCollection.AddRange(storeCollectionUsers);

			return storeCollection;
		}


    }
}
