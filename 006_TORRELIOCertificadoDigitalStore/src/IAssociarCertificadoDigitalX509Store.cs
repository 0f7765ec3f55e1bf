/*
 * Contract that takes a certificate plus chaveCertificado and chaveSenha strings and returns an
 * X509Certificate2.
 */
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Store
{
	public interface IAssociarCertificadoDigitalX509Store
	{
		X509Certificate2 AssociarCertificado(X509Certificate2 certificado, string chaveCertificado, string chaveSenha);
	}
}
