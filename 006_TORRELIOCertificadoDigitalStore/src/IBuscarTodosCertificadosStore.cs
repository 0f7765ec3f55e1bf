/*
 * Contract for listing certificates as CertificadoGetStoreQuery entries: all of them, those for
 * one CNPJ, or those filtered by lists of CNPJs and names.
 */
using TORRELIO.CertificadoDigital.Store.VO;
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Store
{
	public interface IBuscarTodosCertificadosStore
	{
		IEnumerable<CertificadoGetStoreQuery> BuscarTodosCertificados(List<long> cnpjs, List<string> nomes);
		IEnumerable<CertificadoGetStoreQuery> BuscarTodosCertificados();
        IEnumerable<CertificadoGetStoreQuery> BuscarTodosCertificados(long cnpj);
    }
}
