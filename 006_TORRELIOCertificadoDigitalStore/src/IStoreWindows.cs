/*
 * Contract for reading the certificates held in the operating system's certificate stores.
 */
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Store
{
	public interface IStoreWindows
	{
		X509Certificate2Collection BuscaCertificadosNaStore();

	}
}
