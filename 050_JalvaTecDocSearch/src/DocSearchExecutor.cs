/*
 * Runs one long-lived polling loop per configured search item, each on its own task started by
 * Start. Each loop resolves a service for its table through a Unity container with logging and
 * database-recovery interception, caching it per table name. It then repeatedly asks the service
 * for new requests and runs at most one processor per table at a time, tracked in Queue. A
 * processor leaves Queue when its IdleTimeout fires or its Execute throws, which lets the loop
 * create a fresh one. Any other failure restarts the whole loop after ten seconds, and Stop sets
 * the shared exit flag that ends the loops.
 */
using JalvaTec.DocSearch.Domain.Configuration;
using JalvaTec.DocSearch.Domain.NHibernate.Repository;
using JalvaTec.DocSearch.Domain.Processors;
using JalvaTec.DocSearch.Domain.Repository;
using JalvaTec.DocSearch.Domain.Service;
using JalvaTec.DocSearch.Domain.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JalvaTec.DocSearch.Domain.Helpers;
using JalvaTec.DocSearch.Util;
using JalvaTec.Security;
using JalvaTec.DocSearch.InterceptionBehaviors;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace JalvaTec.DocSearch
{
    /// <summary>
    /// Classe que faz a gestão da fila de consultas para o processamento.
    /// </summary>
    public class DocSearchExecutor
    {
        /// <summary>
        /// Built in the constructor by RegisterContainer and disposed by Stop; LoadService can only
        /// resolve services while it is alive.
        /// </summary>
        private UnityContainer _container;
        private DocSearchLogFactory _log;
        /// <summary>
        /// Shared stop flag read by every polling loop on each iteration; Start clears it and Stop
        /// sets it.
        /// </summary>
        private bool _exit;

        /// <summary>
        /// Holds one task per configuration item; it is locked while tasks are added because
        /// Parallel.ForEach adds them from several threads.
        /// </summary>
        private List<Task> _tasks;

        /// <summary>
        /// Retorna a fila de processamento.
        /// </summary>
        public ConcurrentDictionary<string, DocSearchAbstractProcessor> Queue { get; private set; }

        /// <summary>
        /// Retorna a lista de serviços.
        /// </summary>
        public ConcurrentDictionary<string, DocSearchAbstractService> Services { get; private set; }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public DocSearchExecutor()
        {
            // Keyed by table name; ExecuteContextSearch checks it before creating a processor, so
            // a table has at most one processor in it.
            Queue = new ConcurrentDictionary<string, DocSearchAbstractProcessor>();
            Services = new ConcurrentDictionary<string, DocSearchAbstractService>();
            _exit = false;
            _tasks = new List<Task>();
            _log = DocSearchLogFactory.Instance;

            // Registering here lets LoadService resolve services as soon as the instance exists,
            // including calls from DocSearchManager made without Start.
            RegisterContainer();
        }

        /// <summary>
        /// Carrega o serviço com base no parametro informado.
        /// </summary>
        /// <param name="item">Parametros do serviço.</param>
        /// <returns>Serviço respectivo ao parametro informado.</returns>
        public virtual DocSearchAbstractService LoadService(DocSearchConfigurationItem item)
        {
            DocSearchAbstractService service = null;

            // The cache is keyed by table name, so items sharing a TableName share one service,
            // whose ConfigurationItem is the first item loaded.
            if (!Services.TryGetValue(item.TableName, out service))
            {
                #region IOC    
                _log.DebugFormat("Criando o contexto com os parametros: " +
                    "{0}Provider: {1};" +
                    "{0}TableName: {2};",
                    Environment.NewLine,
                    item.Provider,
                    item.TableName);

                // Unity matches each override to a constructor parameter by name; the registration
                // in RegisterContainer wraps the resolved service with the interception behaviors.
                service = _container.Resolve<DocSearchAbstractService>(
                                         new ParameterOverride("connectionString", item.DecryptConnectionString),
                                         new ParameterOverride("provider", item.Provider),
                                         new ParameterOverride("tableName", item.TableName));
                #endregion

                service.ConfigurationItem = item;

                // TryAdd leaves an existing entry untouched if another thread stored one for the
                // same table first; the service created here is still returned.
                Services.TryAdd(item.TableName, service);
            }

            return service;
        }

        /// <summary>
        /// Inicializa o processamento das pesquisas.
        /// </summary>
        public void Start()
        {
            _log.Info("Inicializando o serviço JalvaTec DocSearch");
            _exit = false;

            // Certificate settings read from the registry are loaded before any search task is
            // started.
            CertificatesManager.Instance.LoadConfiguration( Helper.GetCertificateConfig());

            // Parallel.ForEach returns once every item's task has been started, not finished;
            // LongRunning hints the scheduler to give each endless loop a dedicated thread.
            Parallel.ForEach(DocSearchConfiguration.Instance.Items, item =>
            {
                var task = Task.Factory.StartNew(() => CreateContextSearch(item), TaskCreationOptions.LongRunning);
                lock (_tasks)
                {
                    _tasks.Add(task);
                }
            });
        }

        /// <summary>
        /// Finaliza o processamento das pesquisas.
        /// </summary>
        public void Stop()
        {
            _log.Info("Parando o serviço JalvaTec DocSearch.");
            _container.Dispose();
            _exit = true;
            // Waits at most 5000 ms, so a loop still inside its one-minute sleep may keep running
            // after this returns.
            Task.WaitAll(_tasks.ToArray(), 5000);
        }

        #region IoC
        /// <summary>
        /// Registra no container IOC as classes necessárias.
        /// </summary>
        private void RegisterContainer()
        {
            _container = new UnityContainer();
            // The Interception extension is required for the Interceptor and InterceptionBehavior
            // settings on the service registration below.
            _container.AddNewExtension<Interception>();
            _container.RegisterType<RepositoryContext, RepositoryContext>();
            _container.RegisterType<DocSearchAbstractRepository, DocSearchNHibernateRepository>();

            // VirtualMethodInterceptor generates a subclass, so only virtual members are
            // intercepted. Calls pass through LoggingBehavior and then DatabaseRecoveryBehavior,
            // which calls Repository.WaitConnection and re-invokes the method while it fails with
            // DatabaseConnectionException.
            _container
                .RegisterType<DocSearchAbstractService, DocSearchServiceImpl>(
                    new Interceptor<VirtualMethodInterceptor>(),
                    new InterceptionBehavior<LoggingBehavior>(),
                    new InterceptionBehavior<DatabaseRecoveryBehavior>());
        }
        #endregion

        #region Metodos Internos

        /// <summary>
        /// Cria o contexto para pesquisar todos os documentos.
        /// </summary>
        /// <param name="item">Parametros do serviço.</param>
        private void CreateContextSearch(DocSearchConfigurationItem item)
        {
            bool error = false;

            // Repeats until one run of ExecuteContextSearch returns without throwing, which
            // happens only after _exit is set. Exceptions from LoadService or the loop are logged
            // and followed by a 10 second pause before the next attempt.
            do
            {
                try
                {
                    var service = LoadService(item);
                    ExecuteContextSearch(service);

                    error = false;
                }
                catch (Exception ex)
                {
                    error = true;
                    _log.ErrorFormat("Erro no processamento do svc {0}. Aguardando {1} segundos para reiniciar. Detalhes: {2}",
                        item.TableName, 10, ex.FormatException());
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                }
            }
            while (error);
        }

        /// <summary>
        /// Cria e executa todos os contectos.
        /// </summary>
        /// <param name="service">Serviço da consulta.</param>
        private void ExecuteContextSearch(DocSearchAbstractService service)
        {
            _log.InfoFormat("Executando o svc {0}", service.ConfigurationItem.TableName);

            _log.InfoFormat("Reiniciando requisições pendentes do svc {0}", service.ConfigurationItem.TableName);
            // Called once before polling starts, so every restart made by CreateContextSearch
            // repeats it.
            service.ResetProcessingRequests();

            _log.InfoFormat("Iniciando processamento de requisições do svc {0}", service.ConfigurationItem.TableName);
            // Counts consecutive one-second empty polls. For example, after 10 empty checks
            // timeIdle is 10 and the message reports 10 seconds, then again at 20 and 30; it
            // returns to 0 once requests appear.
            int timeIdle = 0;
            while (!_exit)
            {
                DocSearchAbstractProcessor processor;
                if (!Queue.TryGetValue(service.ConfigurationItem.TableName, out processor))
                {
                    if (service.CheckForNewRequests())
                    {
                        timeIdle = 0;

                        processor = service.LoadProcessor();
                        // The handler removes this table's entry and disposes it, freeing the slot
                        // so a later iteration checks for new requests again.
                        processor.IdleTimeout += (s, e) =>
                        {
                            DocSearchAbstractProcessor removed;
                            if (Queue.TryRemove(service.ConfigurationItem.TableName, out removed))
                            {
                                removed.Dispose();
                            }
                        };

                        // TryAdd fails if the key already holds a processor, and in that case
                        // Execute is not called for the new one.
                        if (Queue.TryAdd(service.ConfigurationItem.TableName, processor))
                        {
                            try
                            {
                                processor.Execute();
                            }
                            catch (Exception ex)
                            {
                                _log.DebugFormat("Erro na execução do processador do svc {0}. Detalhes: {1}",
                                    service.ConfigurationItem.TableName, ex.FormatException());

                                // On failure the entry is removed and the removed instance
                                // disposed, so the next iteration may build a new processor.
                                Queue.TryRemove(service.ConfigurationItem.TableName, out processor);
                                processor.Dispose();
                            }
                        }
                    }
                    else
                    {
                        Thread.Sleep(1000);

                        timeIdle++;
                        if (timeIdle % 10 == 0)
                        {
                            _log.InfoFormat("Sem requisições no svc {0} a {1} segundos.", service.ConfigurationItem.TableName, timeIdle);
                        }
                    }
                }
                else
                {
                    // While this table has a processor in Queue, the loop wakes only once a
                    // minute, so a set _exit can take up to a minute to be noticed.
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                }
            }
        }

        #endregion
    }
}
