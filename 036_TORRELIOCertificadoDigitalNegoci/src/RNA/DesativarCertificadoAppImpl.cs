/*
 * Deactivates a stored certificate by its CNPJ root and reports the outcome through a callback
 * instead of a return value. The repository returns a Guid: Guid.Empty becomes
 * CertificadoNaoEncontrado, and any other value becomes Completo. The work runs synchronously, so
 * the task it returns is already complete. Errors are logged and rethrown.
 */
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.MicroServico.Base.Negocio;
using System;
using System.Threading.Tasks;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    internal class DesativarCertificadoAppImpl : IDesativarCertificadoApp
    {
        private readonly ICertificadoRepositorio _repositorio;
        private readonly INDDLog _log;

        public DesativarCertificadoAppImpl(ICertificadoRepositorio repositorio, IGestorLog log)
        {
            _repositorio = repositorio;
            _log = log.GetLogger("DesativarCertificado");
        }

        public Task Processar(DesativarCertificadoRequisicao requisicao, Action<DesativarCertificadoResposta> processarResposta)
        {
            try
            {
                _log.DebugFormat("Desativando certificado com CNPJ Raiz: {0}.", requisicao.CnpjRaiz);

                var guid = _repositorio.DesativarCertificado(requisicao.CnpjRaiz);

                // An empty Guid from the repository means that nothing was deactivated for this
                // CNPJ root.
                if (guid == Guid.Empty)
                    processarResposta.Invoke(new DesativarCertificadoResposta() { Estado = EstadoDesativacaoEnum.CertificadoNaoEncontrado });
                else
                    processarResposta.Invoke(new DesativarCertificadoResposta() { Estado = EstadoDesativacaoEnum.Completo });

                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao salvar certificado. Erro: {0}. Local: {1}", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

    }
}
