/*
 * Builds the NServiceBus configuration for one endpoint, picked by Id from an XML middleware
 * document, through fluent steps that share _cfg and three lookup maps. The constructor parses the
 * XML and reads the endpoint's Active flag. When that flag is false, every step returns at once
 * and Build returns null. CriacaoConfiguracoesBasicas must run first, because it creates _cfg and
 * fills the maps. Then CriacaoConfiguracoesGerais sets queues, timeouts and critical-error
 * handling, and CriacaoConfiguracoesProcessamento limits assembly scanning and applies the
 * referenced process, persistence and transport. Build then either only creates the endpoint or
 * starts it and subscribes to its events.
 */
using NServiceBus;
using NServiceBus.Features;
using NServiceBus.Logging;
using TORRELIO.Space.Base.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace TORRELIO.Space.Base.Middleware.NServiceBus
{
    internal class CriacaoDeFilaBuilder
    {
        private readonly string _license;
        /// <summary>
        /// Null until CriacaoConfiguracoesBasicas creates it, and every later step and Build
        /// dereference it.
        /// </summary>
        private MiddlewareEndpointConfiguration _cfg;
        private readonly XDocument _middleware;
        private readonly XContainer _endpoint;
        /// <summary>
        /// Keyed by each Process element's Id attribute and filled in CriacaoConfiguracoesBasicas,
        /// where ToDictionary throws ArgumentException on a duplicate Id.
        /// </summary>
        private IDictionary<string, XElement> _processos;
        private IDictionary<string, XElement> _persistencias;
        private IDictionary<string, XElement> _transportes;
        private static readonly ILog _logger = LogManager.GetLogger("CriacaoDeFilaBuilder");

        /// <summary>
        /// Both names stay null until CriacaoConfiguracoesBasicas reads them from the endpoint
        /// element.
        /// </summary>
        public string IdentificadorFila { get; private set; }
        public string NomeFila { get; private set; }
        /// <summary>
        /// True when the endpoint has a SendOnly child, and this wins even if a BiDirectional child
        /// is also present.
        /// </summary>
        public bool SomenteEnvio { get; private set; }
        public bool Ativo { get; private set; }
        public IEndpointInstance Instancia { get; private set; }
        public MiddlewareEndpointConfiguration MiddlewareConfiguration
        {
            get
            {
                return _cfg;
            }
        }
        /// <summary>
        /// Only parses and locates the endpoint, and builds no configuration yet.
        /// </summary>
        public CriacaoDeFilaBuilder(string endpointId, string xmlMiddleware, string license)
        {
            _logger.DebugFormat("Efetuando parse do documento. Fila: {0}", endpointId); 
            _middleware = XDocument.Parse(xmlMiddleware);
            // Picks the first Endpoint element whose Id child text equals endpointId exactly
            // (case-sensitive).
            _endpoint = _middleware.Root.EncontrarElementosIrmãosPorNome("Endpoint")
                                        .FirstOrDefault(p => p.EncontrarElementoPorNome("Id").Value == endpointId);
            _license = license;

            // Boolean.Parse accepts only "true" or "false", case-insensitive and with surrounding
            // whitespace allowed; any other text throws FormatException.
            Ativo = Boolean.Parse(_endpoint.EncontrarElementoPorNome("Active").Value);
        }

        public CriacaoDeFilaBuilder CriacaoConfiguracoesGerais()
        {
            // Starts false, but TryParse below overwrites it: a missing element defaults to
            // "true", while text that does not parse yields false.
            bool ShootdownOnCriticalError = false;
            _logger.DebugFormat("Iniciando criação de configurações gerais. Fila: {0}. Ativo: {1}", IdentificadorFila,Ativo);
            // Needs _cfg from CriacaoConfiguracoesBasicas; an inactive endpoint never reaches the
            // dereferences below.
            if (!Ativo) return this;

            XElement general = _middleware.Root.EncontrarElementoPorNome("General");

            string auditQueue = general.EncontrarElementoPorNome("AuditQueue").Value;
            string errorQueue = general.EncontrarElementoPorNome("ErrorQueue").Value;
            bool createQueues = Boolean.Parse(general.EncontrarElementoPorNome("CreateQueues").Value);
            XElement criticalErrorTimeoutElement = general.EncontrarElementoPorNome("CriticalErrorTimeout");
            bool.TryParse(general.EncontrarElementoPorNome("ShootdownOnCriticalError")?.Value ?? "true",out ShootdownOnCriticalError);

            _cfg.SendFailedMessagesTo(errorQueue);
            _cfg.AuditProcessedMessagesTo(auditQueue);


            // When CreateQueues is false the endpoint expects its queues to exist already.
            if (!createQueues) _cfg.DoNotCreateQueues();

            // tempo de espera para recuperar a conexão aberta na queda do broker
            int tempoMaximo = 300;

            // The value is in seconds, so "60" gives a one-minute wait, and without the element
            // the wait is 300 s (five minutes); text that is not an integer throws
            // FormatException.
            if (criticalErrorTimeoutElement != null) tempoMaximo = int.Parse(criticalErrorTimeoutElement.Value);
            _cfg.TimeToWaitBeforeTriggeringCriticalErrorOnTimeoutOutages(TimeSpan.FromSeconds(tempoMaximo));

            // A Recovery element with StopInCriticalError true makes CriarProcessoDeRecuperacao
            // define this action again later in the chain.
            _cfg.DefineCriticalErrorAction(context =>
            {
                // Captures the flag at the time of the error so that the log line matches the
                // shutdown decision.
                bool logFinalizandoApp = ShootdownOnCriticalError;
                var message = $"Erro crítico:'{context.Error}'.";
                try
                {
                    _logger.Fatal(message, context.Exception);
                    if (logFinalizandoApp) _logger.FatalFormat("Finalizando a aplicação.");
                }
                finally
                {
                    // In finally so the process is terminated even if logging throws; FailFast
                    // does not return, so the Task below is reached only when shutdown is off.
                    if (ShootdownOnCriticalError) Environment.FailFast(message, context.Exception);
                }
                return Task.CompletedTask;
            });

            _logger.DebugFormat("Finalizando criação configurações gerais. Fila: {0}", IdentificadorFila);

            return this;
        }
        public CriacaoDeFilaBuilder CriacaoConfiguracoesBasicas()
        {
            if (!Ativo) return this;

            // Read before the null checks below, so an Id or Name element with empty text fails
            // with ArgumentException.
            IdentificadorFila = _endpoint.EncontrarElementoPorNome("Id").Value;
            NomeFila = _endpoint.EncontrarElementoPorNome("Name").Value;

            _logger.DebugFormat("Iniciando criação de configurações basicas. Fila: {0} - {1}",IdentificadorFila,NomeFila);
            _logger.DebugFormat("Initialize Endpoint - Id: '{0}' Name: '{1}'", IdentificadorFila, NomeFila);

            if (String.IsNullOrEmpty(NomeFila)) throw new ArgumentException("Endpoint Name can not be empty ou null");
            if (String.IsNullOrEmpty(IdentificadorFila)) throw new ArgumentException("Endpoint Id can not be empty ou null");

            // Creating _cfg here is what makes this the required first step of the chain.
            _cfg = new MiddlewareEndpointConfiguration(IdentificadorFila, NomeFila, _middleware);
            _cfg.EnableInstallers();
            _cfg.EnableDurableMessages();

            // With auto-subscribe off, events are subscribed explicitly in
            // SubscreverMensagensEventos after Start.
            _cfg.DisableFeature<AutoSubscribe>();
            _cfg.UseSerialization<NewtonsoftSerializer>();
            _cfg.License(_license);

            XElement sendOnly = _endpoint.EncontrarElementoPorNome("SendOnly");
            XElement biDirecional = _endpoint.EncontrarElementoPorNome("BiDirectional");

            SomenteEnvio = sendOnly != null;

            _logger.DebugFormat("Fila: {0} - {1} - Ativa: {2}", IdentificadorFila, NomeFila, Ativo);

            // An active endpoint must declare a mode; SendOnly or BiDirectional selects the branch
            // in CriacaoConfiguracoesProcessamento.
            if (sendOnly == null && biDirecional == null)
                throw new ArgumentException("Para uma fila ativa e necessario ela ser ou apenas de envio ou bidirecional. " + IdentificadorFila);

            // These maps index the root's Process, Persistence and Transport elements by Id, so
            // that ProcessId, PersistenceId and TransportId references resolve later.
            _processos = _middleware.Root.EncontrarElementosIrmãosPorNome("Process").ToDictionary(p => p.EncontrarAtributoPorNome("Id").Value);
            _persistencias = _middleware.Root.EncontrarElementosIrmãosPorNome("Persistence").ToDictionary(p => p.EncontrarAtributoPorNome("Id").Value);
            _transportes = _middleware.Root.EncontrarElementosIrmãosPorNome("Transport").ToDictionary(p => p.EncontrarAtributoPorNome("Id").Value);


            if (SomenteEnvio)
            {
                _logger.DebugFormat("Fila: {0} - {1} - Somente envio de mensagens", IdentificadorFila, NomeFila);
                _cfg.SendOnly();
            }

            return this;
        }

        /// <summary>
        /// Must follow CriacaoConfiguracoesBasicas, which sets SomenteEnvio and fills the maps used
        /// by both branches.
        /// </summary>
        public CriacaoDeFilaBuilder CriacaoConfiguracoesProcessamento(string[] handlerAssemblyNames)
        {
            if (!Ativo) return this;
            _logger.DebugFormat("Iniciando criação de configurações de processamento. Fila: {0} - {1}", IdentificadorFila, NomeFila);

            // Runs before the branch so that the scanner exclusions are on _cfg before the
            // endpoint is created.
            RemoverAssembliesDesnecessarios(handlerAssemblyNames);

            if (SomenteEnvio)
                CriarConfiguracoesDeFilasSomenteEnvio();
            else
                CriarConfiguracoesDeFilasBiDirecionais();
            
            _logger.DebugFormat("Finalizando criação de configurações de processamento. Fila: {0} - {1}", IdentificadorFila, NomeFila);

            return this;
        }

        /// <summary>
        /// Resolves all three Ids before applying any of them, so an unknown Id throws before the
        /// process, persistence or transport settings are applied.
        /// </summary>
        private void CriarConfiguracoesDeFilasBiDirecionais()
        {
            _logger.DebugFormat("Iniciando criação de configurações de processamento bidirecional. Fila: {0} - {1}", IdentificadorFila, NomeFila);

            XElement fila = _endpoint.EncontrarElementoPorNome("BiDirectional");

            string processId = fila.EncontrarElementoPorNome("ProcessId").Value;
            string persistenceId = fila.EncontrarElementoPorNome("PersistenceId").Value;
            string transportId = fila.EncontrarElementoPorNome("TransportId").Value;

            if (!_processos.TryGetValue(processId, out XElement processo))
                throw new ArgumentException("Não foi possível encontrar na lista de processos o identificador: " + processId);

            if (!_persistencias.TryGetValue(persistenceId, out XElement persistencia))
                throw new ArgumentException("Não foi possível encontrar na lista de persistências o identificador: " + persistenceId);

            if (!_transportes.TryGetValue(transportId, out XElement transporte))
                throw new ArgumentException("Não foi possível encontrar na lista de transportes o identificador: " + transportId);

            _logger.DebugFormat("Criação de parametros de processo bidirecional. Fila: {0} - {1}", IdentificadorFila, NomeFila);
            CriarProcesso(processo);

            _logger.DebugFormat("Criação de parametros de persistencia bidirecional. Fila: {0} - {1}", IdentificadorFila, NomeFila);
            CriarPersistencia(persistencia);

            _logger.DebugFormat("Criação de parametros de transporte bidirecional. Fila: {0} - {1}", IdentificadorFila, NomeFila);
            CriarTransporte(transporte);

            _logger.DebugFormat("Finalizando criação de configurações de processamento bidirecional. Fila: {0} - {1}", IdentificadorFila, NomeFila);
        }

        /// <summary>
        /// Reads no ProcessId, so concurrency, audit and recovery settings are not applied to a
        /// send-only endpoint.
        /// </summary>
        private void CriarConfiguracoesDeFilasSomenteEnvio()
        {
            _logger.DebugFormat("Iniciando criação de parametros de processo somente de envio. Fila: {0} - {1}", IdentificadorFila, NomeFila);
            XElement fila = _endpoint.EncontrarElementoPorNome("SendOnly");

            string persistenceId = fila.EncontrarElementoPorNome("PersistenceId").Value;
            string transportId = fila.EncontrarElementoPorNome("TransportId").Value;

            if (!_persistencias.TryGetValue(persistenceId, out XElement persistencia))
                throw new ArgumentException("Não foi possível encontrar na lista de persistências o identificador: " + persistenceId);

            if (!_transportes.TryGetValue(transportId, out XElement transporte))
                throw new ArgumentException("Não foi possível encontrar na lista de transportes o identificador: " + transportId);

            _logger.DebugFormat("Criação de parametros de persistencia em fila somente envio. Fila: {0} - {1}", IdentificadorFila, NomeFila);
            CriarPersistencia(persistencia);

            _logger.DebugFormat("Criação de parametros de transporte em fila somente envio. Fila: {0} - {1}", IdentificadorFila, NomeFila);
            CriarTransporte(transporte);

            _logger.DebugFormat("Finalizando criação de parametros de processo bidirecional. Fila: {0} - {1}", IdentificadorFila, NomeFila);
        }

        /// <summary>
        /// Example: with TORRELIO.Space.Base.Core.dll, TORRELIO.Pedidos.dll and TORRELIO.Outro.dll
        /// in the base directory and handler name "Pedidos", only TORRELIO.Outro.dll is excluded.
        /// </summary>
        private void RemoverAssembliesDesnecessarios(string[] handlerAssemblyNames)
        {
            _logger.Debug("Removendo assemblies desnecessarios");
            var assemblyScannerConfiguration = _cfg.AssemblyScanner();
            // Assemblies whose file name starts with TORRELIO are kept for scanning only when
            // their name matches one of these patterns or a handler name. Any other TORRELIO*.dll
            // in the base directory is excluded. Other assemblies are not affected.
            var excludePatterns = new List<Regex>
            {
                new Regex("TORRELIO.MicroServico.*\\.dll", RegexOptions.IgnoreCase),
                new Regex("TORRELIO.Space.Base.*\\.dll", RegexOptions.IgnoreCase)
            };

            foreach (var assemblyName in handlerAssemblyNames)
            {
                // Each handler name is used as an unanchored regex, so a partial match keeps the
                // file, and characters such as '.' keep their regex meaning.
                excludePatterns.Add(new Regex(assemblyName, RegexOptions.IgnoreCase));
            }

            // Only the base directory is searched, without subfolders, and the query is lazy, so
            // the files are listed when the loop below runs.
            var filesToExclude = Directory.EnumerateFiles(AppDomain.CurrentDomain.BaseDirectory, "TORRELIO*.dll")
                                          .Select(Path.GetFileName)
                                          .Where(fileName => !excludePatterns.Any(pattern => pattern.IsMatch(fileName)));

            foreach (var fileName in filesToExclude)
            {
                assemblyScannerConfiguration.ExcludeAssemblies(fileName);
            }
        }

        private void CriarProcesso(XElement processo)
        {
            CriarProcessoElementoGerais(processo);
            CriarProcessoDeRecuperacao(processo);
        }
        private void CriarProcessoElementoGerais(XElement processo)
        {
            // int.Parse throws FormatException when the value is not an integer.
            int maximumConcurrencyLevel = int.Parse(processo.EncontrarElementoPorNome("MaximumConcurrencyLevel").Value);
            _cfg.LimitMessageProcessingConcurrencyTo(maximumConcurrencyLevel);

            // Overrides the general AuditQueue setting per process: with Audit false the audit
            // feature is turned off even though a queue was named.
            if (Boolean.Parse(processo.EncontrarElementoPorNome("Audit").Value))
                _cfg.EnableFeature<global::NServiceBus.Features.Audit>();
            else
                _cfg.DisableFeature<global::NServiceBus.Features.Audit>();

            // Optional, and when it is missing the timeout manager keeps the NServiceBus default.
            var timeoutMaximumConcurenncy = processo.EncontrarElementoPorNome("TimeoutManagerMaximumConcurrencyLevel");
            if (timeoutMaximumConcurenncy != null)
            {
                int timeoutManagerMaximumConcurrencyLevel = int.Parse(timeoutMaximumConcurenncy.Value);
                _cfg.TimeoutManager().LimitMessageProcessingConcurrencyTo(timeoutManagerMaximumConcurrencyLevel);
            }
        }
        private void CriarProcessoDeRecuperacao(XElement processo)
        {
            // Without a Recovery element, the NServiceBus default retry behaviour applies.
            XElement recovery = processo.EncontrarElementoPorNome("Recovery");

            if (recovery != null)
            {
                RecoverabilitySettings recoverability = _cfg.Recoverability();

                recoverability.Immediate(immediate =>
                {
                    int immediateRetries = int.Parse(recovery.EncontrarElementoPorNome("ImmediateRetries").Value);
                    immediate.NumberOfRetries(immediateRetries);
                });

                XElement delayedRetries = recovery.EncontrarElementoPorNome("DelayedRetries");
                if (delayedRetries != null)
                {
                    int numberOfRetries = int.Parse(delayedRetries.EncontrarElementoPorNome("NumberOfRetries").Value);
                    // IncreaseTimeout is in seconds; with NumberOfRetries 3 and IncreaseTimeout
                    // 10, each delayed round waits 10 s longer than the one before (10, 20, 30 s).
                    TimeSpan timeIncrease = TimeSpan.FromSeconds(int.Parse(delayedRetries.EncontrarElementoPorNome("IncreaseTimeout").Value));

                    recoverability.Delayed(delayed =>
                    {
                        delayed.NumberOfRetries(numberOfRetries);
                        delayed.TimeIncrease(timeIncrease);
                    });
                }

                bool stopMiddlewareInCriticalError;
                // TryParse(null) returns false, so a missing or unreadable StopInCriticalError
                // keeps the FailFast action from CriacaoConfiguracoesGerais.
                if (Boolean.TryParse(recovery.EncontrarElementoPorNome("StopInCriticalError")?.Value, out stopMiddlewareInCriticalError))
                {
                    if (stopMiddlewareInCriticalError)
                        _cfg.DefineCriticalErrorAction(x => x.Stop());
                }
            }
        }

        private void CriarPersistencia(XElement persistencia)
        {
            // With no Memory child, no persistence is chosen here.
            if (persistencia.EncontrarElementoPorNome("Memory") != null)
                _cfg.UsePersistence<InMemoryPersistence>();
        }
        private void CriarTransporte(XElement transporte)
        {
        }

        /// <summary>
        /// Returns null when the endpoint is inactive or when criacaoFilas is true, so only the
        /// start path yields an instance.
        /// </summary>
        public IEndpointInstance Build(bool criacaoFilas)
        {
            if (!Ativo) return null;

            try
            {
                if (criacaoFilas)
                {
                    _logger.DebugFormat("Criando instancia NSB. Fila: {0} - {1}", IdentificadorFila, NomeFila);
                    // Create runs installers, enabled in CriacaoConfiguracoesBasicas, without
                    // starting message processing, so the queues are set up and nothing is
                    // consumed.
                    Endpoint.Create(_cfg).GetAwaiter().GetResult();
                    // Atribuindo a instancia para nulo - para a referencia nao ser impedida de realizar a coleta lixo
                    Instancia = null;
                    _logger.DebugFormat("Instancia NSB Criada. Fila: {0} - {1}", IdentificadorFila, NomeFila);
                }
                else
                {
                    _logger.DebugFormat("Construindo instancia NSB. Fila: {0} - {1}", IdentificadorFila, NomeFila);
                    Instancia = Endpoint.Start(_cfg).GetAwaiter().GetResult();

                    _logger.DebugFormat("Subscrevendo eventos. Fila: {0} - {1}", IdentificadorFila, NomeFila);
                    // Instancia must be assigned before this call, because each Subscribe goes
                    // through it.
                    SubscreverMensagensEventos();

                    _logger.DebugFormat("Instancia NSB Criada. Fila: {0} - {1}", IdentificadorFila, NomeFila);
                }
                return Instancia;
            }
            catch (Exception ex)
            {
                // Logs at Debug level and rethrows; FilaDeProcessamento decides whether to retry.
                _logger.DebugFormat("Erro na criação do endpoint {0}. Erro: {1}. StackTrace: {2}", NomeFila, ex.Message, ex.StackTrace);
                throw;
            }
        }

        private void SubscreverMensagensEventos()
        {
            var convensoesNsb = _cfg.Conventions();
            // Keeps the types that implement IEvent or match the endpoint's event convention; a
            // null routing result stays null through the ?. call.
            IEnumerable<Type> mensagensEventos = _cfg.ObterRoteamentoEventosEndpoint()?.Where(tipo => typeof(IEvent).IsAssignableFrom(tipo) || convensoesNsb.Conventions.IsEventType(tipo)); 
            // Neither a null nor an empty list is subscribed to.
            if (mensagensEventos == null || (mensagensEventos != null && mensagensEventos.Count() == 0)) return;

            mensagensEventos.IterarTodos(tipo =>
            {
                // Blocks on each Subscribe in turn, so a failure surfaces as an AggregateException
                // through Build's catch.
                Instancia.Subscribe(tipo).Wait();
            });
        }
    }
}
