/*
 * Runs one endpoint: builds it with CriacaoDeFilaBuilder from the XML, keeps the resulting
 * instance, and stops it on Stop or when startup fails. If the broker is unreachable, it stops any
 * previous instance, waits ten seconds and rebuilds everything from the XML. Any other startup
 * error stops the instance and is rethrown.
 */
using NServiceBus;
using NServiceBus.Logging;
using RabbitMQ.Client.Exceptions;
using System;
using System.Threading;

namespace TORRELIO.Space.Base.Middleware.NServiceBus
{
    public class FilaDeProcessamento
    {
        private readonly bool _criacaoFilas;
        private static readonly ILog _logger = LogManager.GetLogger("FilaDeProcessamento");
        public IEndpointInstance InstanciaNSB { get; private set; }
        /// <summary>
        /// The parameterless form starts and subscribes the endpoint instead of only creating its
        /// queues.
        /// </summary>
        public FilaDeProcessamento() : this(false) { }

        /// <summary>
        /// Placeholders shown in Stop's log lines when Start did not get this far.
        /// </summary>
        public string IdentificadorFila { get; private set; } = "{Empty}";
        public string NomeFila { get; private set; } = "Not informed";

        public FilaDeProcessamento(bool criacaoFilas)
        {
            _criacaoFilas = criacaoFilas;
        }
        public void Start(string endpointId, string xmlMiddleware, string[] handlerAssemblyNames, string license, Action<MiddlewareEndpointConfiguration> preBuildAction)
        {
            try
            {
                CriacaoDeFilaBuilder builder = new CriacaoDeFilaBuilder(endpointId, xmlMiddleware, license);
                // For an inactive endpoint InstanciaNSB stays null, so a later Stop does nothing.
                if (!builder.Ativo) return; // fila inativa
                // The order is required: CriacaoConfiguracoesBasicas creates the configuration
                // that the next two steps change.
                builder.CriacaoConfiguracoesBasicas()
                       .CriacaoConfiguracoesGerais()
                       .CriacaoConfiguracoesProcessamento(handlerAssemblyNames);

                IdentificadorFila = endpointId;
                NomeFila = builder.NomeFila;
                // Lets the caller change the configuration after the XML settings and before the
                // endpoint is created or started.
                if (preBuildAction != null)
                {
                    preBuildAction(builder.MiddlewareConfiguration);
                }

                // Stays null when _criacaoFilas is true, because Build returns null in that mode.
                InstanciaNSB = builder.Build(_criacaoFilas);
            }
            catch (BrokerUnreachableException ex)
            {
                _logger.ErrorFormat("Fila: {0} Erro durante a criação. Erro: {1} - {2}", endpointId, ex.Message, ex.StackTrace);
                FreeInstances();
                // Each retry runs the full Start again, re-parsing the XML, with no limit on
                // attempts while the broker stays unreachable.
                Thread.Sleep(10000);
                // isto permitira que a aplicação recupere as conexões quando o broker cair 

                // toda a infraestrutura da fila - como task, reactor, dispatcher, etc podem ser utilizadas 
                // novamente pelo NSB durante sua inicialização - desta forma conseguimos recuperar 
                // o microserviço de uma queda do broker.
                this.Start(endpointId, xmlMiddleware, handlerAssemblyNames, license, preBuildAction);
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("Fila: {0} Erro durante a criação. Erro: {1} - {2}", endpointId, ex.Message, ex.StackTrace);
                FreeInstances();
                throw;
            }
        }

        public void Stop()
        {
            _logger.DebugFormat("Parando a fila: {0} - {1}", IdentificadorFila,NomeFila);
            FreeInstances();
            _logger.DebugFormat("Fila: {0} - {1} parada", IdentificadorFila, NomeFila);
        }

        private void FreeInstances()
        {
            // Blocks until the endpoint has stopped, and the reference is kept afterwards.
            InstanciaNSB?.Stop().Wait();
        }
    }
}
