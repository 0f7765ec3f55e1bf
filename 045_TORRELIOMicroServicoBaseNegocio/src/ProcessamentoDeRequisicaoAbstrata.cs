/*
 * Base for synchronous request handlers: Processar runs the subclass's ProcessarRequisicao inside
 * a log scope named after the concrete runtime type, and releases that scope in finally so it
 * closes on both return and exception.
 */
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.MicroServico.Base.ProvedorServicos;

namespace TORRELIO.MicroServico.Base.Negocio
{
    public abstract class ProcessamentoDeRequisicaoAbstrata<TRequisicao, TResposta>
                     : IRequisicaoRNAComResposta<TRequisicao, TResposta>
    {
        protected readonly IProvedorServico _servicos;
        protected readonly ILogComIdentificadorUnico _log;

        public abstract TResposta ProcessarRequisicao(TRequisicao requisicao);

        public ProcessamentoDeRequisicaoAbstrata(IProvedorServico servicos)
        {
            _servicos = servicos;
            // When the provider yields null here, the null-conditional calls below skip logging
            // and processing still runs.
            _log = servicos.RetornarServico<ILogComIdentificadorUnico>();
        }

        public TResposta Processar(TRequisicao requisicao)
        {
            try
            {
                _log?.CriarLog(gestor => gestor.GetLogger(this.GetType().Name), true);
                return ProcessarRequisicao(requisicao);
            }
            finally
            {
                _log?.LiberarLog();
            }
        }
    }
}
