/*
 * Contract for looking up one certificate, either by a numeric CNPJ or by a name.
 */
using TORRELIO.CertificadoDigital.Store.VO;

namespace TORRELIO.CertificadoDigital.Store
{
	public interface IBuscarCertificadoDigitalX509Store
	{
		CertificadoGetStoreQuery BuscarCertificadoPorCnpj(long cnpj);
		CertificadoGetStoreQuery BuscarCertificadoPorNome(string nome);
	}
}
