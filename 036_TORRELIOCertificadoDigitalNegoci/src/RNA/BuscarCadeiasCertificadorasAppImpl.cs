/*
 * Answers a query for certificate chains by passing the request's Cnpj and Nome straight to
 * ICertificadoRepositorio.BuscarCadeiasCertificadoras and returning its list of byte arrays
 * unchanged. It adds no filtering, logging or error handling, so whatever the repository returns
 * or throws reaches the caller.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using TORRELIO.CertificadoDigital.Negocio.X509;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.CertificadoDigital.Negocio.RNA.BuscarCadeiasCertificadoras;
using TORRELIO.MicroServico.Base.Negocio;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class BuscarCadeiasCertificadorasAppImpl : IBuscarCadeiasCertificadorasApp, IRequisicaoRNAComResposta<BuscaCadeiasCertificadorasRequisicao, List<byte[]>>
    {
        private readonly ICertificadoRepositorio _repositorio;
        public BuscarCadeiasCertificadorasAppImpl(ICertificadoRepositorio repositorio)
        {
            _repositorio = repositorio;
        }

        public List<byte[]> Processar(BuscaCadeiasCertificadorasRequisicao requisicao)
        {
            // A null request throws NullReferenceException before the repository is reached.
            return _repositorio.BuscarCadeiasCertificadoras(requisicao.Cnpj, requisicao.Nome);
        }
    }
}
