/*
 * Validates a middleware XML document and starts one FilaDeProcessamento for each Endpoint Id
 * found, either sequentially or in parallel. The queues are kept in a concurrent dictionary keyed
 * by that Id. Iniciar and Criar share the same path and differ only in the flag given to each
 * queue. After a successful load the instance ignores further Iniciar or Criar calls.
 * RetornarInstanciaNSB reads the started queues, and Finalizar stops them all in parallel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TORRELIO.Space.Base.Extensions;
using NServiceBus;
using NServiceBus.Logging;

namespace TORRELIO.Space.Base.Middleware.NServiceBus
{
    public class MiddlewareImpl : IMiddleware
    {
        /// <summary>
        /// Set only after all endpoints are created; a failed load leaves it false, so a later call
        /// runs the whole load again.
        /// </summary>
        private bool _iniciado;
        private XDocument _documento;
        private string _middlewareXml;
        private bool _emParalelo;

        private ILog _logger;
        private Action<MiddlewareEndpointConfiguration> _preBuildAction;

        readonly ConcurrentDictionary<string, FilaDeProcessamento> _filasDeProcessamento = new ConcurrentDictionary<string, FilaDeProcessamento>();

        public void Iniciar(string middlewareXml, bool emParalelo, string[] handlerAssemblyNames, Action<MiddlewareEndpointConfiguration> action = null)
        {
            ProcessarMiddlewaXml(middlewareXml, emParalelo, handlerAssemblyNames, action);
        }

        public void Criar(string middlewareXml, bool emParalelo, string[] handlerAssemblyNames, Action<MiddlewareEndpointConfiguration> action = null)
        {
            ProcessarMiddlewaXml(middlewareXml, emParalelo, handlerAssemblyNames, action, true);
        }

        private void ProcessarMiddlewaXml(string middlewareXml, bool emParalelo, string[] handlerAssemblyNames, Action<MiddlewareEndpointConfiguration> action, bool criacaoFilas = false)
        {
            _logger = LogManager.GetLogger<MiddlewareImpl>();
            _logger.Debug("Iniciando carga de configurações do middleware");

            // After a successful load, later calls return here and their arguments, including a
            // new action, are discarded.
            if (_iniciado)
                return;
            
            _preBuildAction = action;

            try
            {
                _middlewareXml = middlewareXml;
                _emParalelo = emParalelo;

                _logger.Info("Iniciando validações do documento");

                var validador = new ValidacoesMiddleware();
                // Throws ArgumentException on schema or reference errors. The catch below logs and
                // rethrows it, leaving _iniciado false even though _middlewareXml and _emParalelo
                // were already overwritten.
                validador.Validar(middlewareXml);

                _documento = XDocument.Parse(middlewareXml);

                // Lazy query: Ids are read from the parsed document only as
                // CriarFilasDeProcessamento enumerates them.
                var filas = _documento.Root.EncontrarElementosIrmãosPorNome("Endpoint").Select(p => p.EncontrarElementoPorNome("Id").Value);
                CriarFilasDeProcessamento(filas, handlerAssemblyNames, criacaoFilas);

                _iniciado = true;

                _logger.Info("Inicialização das filas do middleware finalizada com sucesso");
            }
            catch (Exception ex)
            {
                _logger.Error($"Erro no processo de criação das filas a partir do xml de configuração. Erro: { ex.Message }. StackTrace: { ex.StackTrace }");
                throw;
            }
        }

        private void CriarFilasDeProcessamento(IEnumerable<string> filas, string[] handlerAssemblyNames, bool criacaoFilas = false)
        {
            _logger.Info($"Iniciando criação de filas de processamento");
            // The same license text is passed to each queue started below.
            var license = Assembly.GetExecutingAssembly().RetornarRecursoComoCadeiaDeCaracteres("TORRELIO.Space.Base.NServiceBus.Middleware.License.xml");

            if (_emParalelo)
            {
                _logger.Debug($"Criação em paralelo das filas");
                // Start-up order is undefined here, and the ConcurrentDictionary absorbs
                // concurrent inserts. With a duplicate Endpoint Id, only the first queue added
                // stays retrievable and a warning is logged.
                filas.AsParallel().ForAll(endpointId =>
                {
                    _logger.InfoFormat("Iniciando a criação da fila: {0}", endpointId);
                    var fila = new FilaDeProcessamento(criacaoFilas);
                    // Each queue gets the raw XML and its own Id, not the parsed document. An
                    // exception from Start leaves ForAll wrapped in an AggregateException and
                    // reaches the caller's catch.
                    fila.Start(endpointId, _middlewareXml, handlerAssemblyNames, license, _preBuildAction);

                    if (!_filasDeProcessamento.TryAdd(endpointId, fila))
                        _logger.WarnFormat("Fila já existente para o endpoint: {0}", endpointId);

                    _logger.InfoFormat("Finalizou a criação da fila: {0}", endpointId);
                });
            }
            else
            {
                _logger.Debug($"Criação sequencial das filas");
                foreach (var endpointId in filas)
                {
                    _logger.InfoFormat("Iniciando a criação da fila: {0}", endpointId);
                    var fila = new FilaDeProcessamento(criacaoFilas);
                    fila.Start(endpointId, _middlewareXml, handlerAssemblyNames, license, _preBuildAction);

                    if (!_filasDeProcessamento.TryAdd(endpointId, fila))
                        _logger.WarnFormat("Fila já existente para o endpoint: {0}", endpointId);

                    _logger.InfoFormat("Finalizou a criação da fila: {0}", endpointId);
                }
            }
            _logger.Info($"Finalizando criação de filas de processamento");
        }

        public IMessageSession RetornarInstanciaNSB(string endpointId)
        {
            // Null for an Id that was never started, including before Iniciar or Criar has run.
            if (_filasDeProcessamento.TryGetValue(endpointId, out var fila))
                return fila.InstanciaNSB;

            return null;
        }

        public void Finalizar()
        {
            // Stops the registered queues concurrently; entries remain in the dictionary
            // afterwards.
            _filasDeProcessamento?.AsParallel().ForAll(endpoint =>
            {
                _logger.DebugFormat("Iniciando a parada da fila: {0}", endpoint.Value.IdentificadorFila);
                endpoint.Value.Stop();
                _logger.DebugFormat("Finalizou a criação da fila: {0}", endpoint.Value.IdentificadorFila);
            });
        }

        /// <summary>
        /// Runs the same schema and reference checks as loading, but returns the message of the
        /// first failing stage instead of throwing; null means valid.
        /// </summary>
        public string ValidarXml(string xml)
        {
            try
            {
                var validador = new ValidacoesMiddleware();
                validador.Validar(xml);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
