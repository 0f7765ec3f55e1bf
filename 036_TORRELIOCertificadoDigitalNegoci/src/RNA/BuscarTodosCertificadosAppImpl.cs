/*
 * Lists stored certificates for a search request. A null request lists all of them; otherwise the
 * request's CNPJs and names choose the repository overload. The results are copied into a
 * PesquisaCertificadoDigitalResposta, whose Certificados list starts empty and cannot be replaced
 * from outside.
 */
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.MicroServico.Base.Negocio;
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class BuscarTodosCertificadosAppImpl : IBuscarTodosCertificadosApp, IRequisicaoRNAComResposta<PesquisaCertificadoDigitalRequisicao, PesquisaCertificadoDigitalResposta>
    {
        private readonly ICertificadoRepositorio _repositorio;

        public BuscarTodosCertificadosAppImpl(ICertificadoRepositorio repositorio)
        {
            _repositorio = repositorio;
        }

        public PesquisaCertificadoDigitalResposta Processar(PesquisaCertificadoDigitalRequisicao requisicao)
        {
            IEnumerable<TORRELIO.CertificadoDigital.Negocio.DTO.CertificadoDigitalPesquisado> certificados = null;

            if (requisicao == null)
            {
                certificados = _repositorio.BuscarTodosOsCertificados();
            }
            else if (requisicao.Nomes != null)
            {
                certificados = _repositorio.BuscarTodosOsCertificados(requisicao.Cnpjs, requisicao.Nomes);
            }
            else
            {
                // Only the first CNPJ is used. Cnpjs must hold at least one entry, or the indexer
                // throws ArgumentOutOfRangeException.
                certificados = _repositorio.BuscarTodosOsCertificados(requisicao.Cnpjs[0]);
            }

            var resposta = new PesquisaCertificadoDigitalResposta();
            resposta.Certificados.AddRange(certificados);
            return resposta;
        }
    }

    #region Requisicao

    public class PesquisaCertificadoDigitalRequisicao
    {
        public List<long> Cnpjs { get; set; } = new List<long>();
        public List<string> Nomes { get; set; } = new List<string>();
    }

    #endregion

    #region Resposta

    public class PesquisaCertificadoDigitalResposta
    {
        public List<TORRELIO.CertificadoDigital.Negocio.DTO.CertificadoDigitalPesquisado> Certificados { get; private set; } = new List<TORRELIO.CertificadoDigital.Negocio.DTO.CertificadoDigitalPesquisado>();
    }

    #endregion
}
