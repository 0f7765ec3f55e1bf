using log4net;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services
{
    /// <summary>
    /// Gerencia a thread de intedração automática de documentos rejeitados
    /// </summary>
    public class IntegrationRejectedDocumentsManager
    {
        /// <summary>
        /// Campo que realiza a verificação se a classe já possui uma instância sua.
        /// </summary>
        private static IntegrationRejectedDocumentsManager _instance = null;

        /// <summary>
        /// Instancia do service IProcessService
        /// </summary>
        private IProcessService _processService = null;

        /// <summary>
        /// Instancia do service _configService
        /// </summary>
        private IConfigService _configService = null;

        /// <summary>
        /// Instancia do service ISelderixService
        /// </summary>
        private JalvaTec.eForms.Services.Business.SELDERIX.ISelderixService _selderixService = null;

        /// <summary>
        /// Objeto utilizado para sincronizar a criação da instância.
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// Recupera a classe que representa instância utilizada.
        /// Utilizada para log.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// Thread para realizar a automação
        /// </summary>
        private Thread _reprocessThread;

        /// <summary>
        /// Set by Start after the thread has started and cleared by Stop. The worker loop also
        /// exits when it is false.
        /// </summary>
        private bool _isAlive = false;

        /// <summary>
        /// Instancia da classe
        /// </summary>
        public static IntegrationRejectedDocumentsManager Instance
        {
            // Every access takes the lock, and the constructor is private, so only one instance is
            // ever created.
            get
            {
                lock (_lock)
                {
                    if (_instance != null)
                        return _instance;

                    _instance = new IntegrationRejectedDocumentsManager();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Inicializa uma nova instância de IntegrationRejectedDocumentsManager.
        /// </summary>
        private IntegrationRejectedDocumentsManager()
        {
        }

        /// <summary>
        /// Ativa a thread para integração automática de documentos rejeitados
        /// </summary>
        public void Start()
        {
            // A second Start while running does nothing. The services are resolved again on every
            // real start.
            if (_isAlive)
                return;

            _log.Debug("Iniciando thread de integração automática de documentos rejeitados...");

            this._processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            this._configService = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);
            this._selderixService = (JalvaTec.eForms.Services.Business.SELDERIX.ISelderixService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Selderix);

            this._reprocessThread = new Thread(IntegrationRejectedDocuments);

            // A background thread does not keep the process alive at shutdown.
            this._reprocessThread.IsBackground = true;
            this._reprocessThread.Name = "TIRD";
            this._reprocessThread.Priority = ThreadPriority.BelowNormal;

            this._reprocessThread.Start();
            this._isAlive = true;
            _log.Debug("Thread de integração automática de documentos rejeitados inicilizada.");
        }

        /// <summary>
        /// Desativa a thread de integração automática de documentos rejeitados
        /// </summary>
        public void Stop()
        {
            if (_isAlive == false)
                return;

            // The abort surfaces in the loop as ThreadAbortException, which ends it.
            this._reprocessThread.Abort();
            this._isAlive = false;
            _log.Debug("Thread de integração automática de documentos rejeitados finalizada.");
        }

        /// <summary>
        /// Método responsável por realizar a reintegração automática na thread.
        /// </summary>
        public void IntegrationRejectedDocuments()
        {
            // Runs one check per day per connector instance, at about 01:10.
            while (JalvaTec.Services.Manager.Manager.InstanceIsAlive && _isAlive)
            {
                DateTime currentDate = DateTime.Now;
                bool groupIntegration = GeneralSettings.Instance.FrontEndConfig.IntegrationDelayOption == IntegrationDelayOptionEnum.ByTheEndOfTheMonth;
                // instanceProcessed is null until this connector instance has been checked once,
                // and the Remove below then finds nothing. The entry is removed before the scan
                // and re-added only after the scan succeeds. A failed scan therefore leaves no
                // entry for today, and the next try, ten minutes later, scans again.
                InstanceProcessed instanceProcessed = GeneralSettings.Instance.FrontEndConfig.InstanceProcessedList.Find(x => x.InstanceId == OutCacheManager.Instance.ConnectorInstance.Id);

                try
                {
                    // Verifica se o processo já foi realizado na mesma data para a instância e irá entrar em espera para verificar novamente em um dia
                    if (instanceProcessed != null && currentDate.Date == instanceProcessed.LastProcess.Date)
                    {
                        _log.Debug("Processo de verificação de documentos rejeitados para integração automática não será realizado, " +
                            "pois uma verificação já foi realizada neste dia.");
                        Thread.Sleep(GetTimeNextProcess(currentDate));
                        continue;
                    }
                    // Remove o processo anteriormente feito na mesma instânsia para fazer a atualização do daoMethod
                    GeneralSettings.Instance.FrontEndConfig.InstanceProcessedList.Remove(instanceProcessed);

                    // Both lists are filled by reference and accumulate over all ERP outputs
                    // before anything is updated.
                    List<long> processIdList = new List<long>();
                    List<long> incomingDocumentIds = new List<long>();

                    _log.Debug("Verificando documentos rejeitados para integração automática...");
                    // Itera todas as saídas para verificar os processos rejeitados
                    foreach (var item in OutCacheManager.Instance.GetAllOutJobs().Where(x => x.kind == JalvaTec.Services.Cache.OutDocuments.Data.OutputKind.ERP))
                    {
                        // Realiza busca e atualização as filas de reintegração em suas listas respectivas
                        long countRejectedProcess = _processService.GetProcessRejectedForAutomaticIntegration(item.id, groupIntegration, GeneralSettings.Instance.FrontEndConfig.NumberOfDays, ref processIdList, ref incomingDocumentIds);
                        _log.DebugFormat("Foram encontrados {0} processos de documentos Rejeitados para serem integrados para o JobId {1}.", countRejectedProcess, item.id);
                    }

                    // Realiza a atualização do status dos processos rejeitados para reintegra-lo
                    while (processIdList.Count > 0)
                    {
                        // Ids are sent in slices of at most 1000, taken from the front: 2500 ids
                        // go as 1000, 1000 and 500. Process statuses are reset before the
                        // front-end documents are removed.
                        var qtd = processIdList.Count > 1000 ? 1000 : processIdList.Count;
                        var range = processIdList.GetRange(0, qtd);
                        processIdList.RemoveRange(0, qtd);
                        _processService.SetProcessStatus(range, NewProcessStatus.NotProcessed);
                    }

                    // Realiza a atualização dos frontendDocuments para a reintegração
                    while (incomingDocumentIds.Count > 0)
                    {
                        var qtd = incomingDocumentIds.Count > 1000 ? 1000 : incomingDocumentIds.Count;
                        var range = incomingDocumentIds.GetRange(0, qtd);
                        incomingDocumentIds.RemoveRange(0, qtd);
                        _selderixService.RemoveFrontEndDocumentByOriginalProcessId(range);
                    }

                    // Realiza a inserção da data e hora da instância para verificar quando retornar o for dentro do IntegrationDelayOption por fim.
                    // Este if monitora as instâncias que teve os processos rejeitados verificados, e com isto na próxima verificação,
                    // Vai ser verificada apenas este dia quando a opção for por fim de mês.
                    // Fica melhor que no cálculo do tempo, nos foi feito com que as instâncias que seriam verificadas após a meia noite, 
                    // É verificada somente após passar o fim do dia.
                    TimeSpan timeSpan = GetTimeNextProcess(currentDate);

                    // The wait was computed from currentDate, taken before the scan, so the sleep
                    // ends later than 01:10 by the scan's duration. The entry and the config are
                    // saved only after both updates succeed.
                    GeneralSettings.Instance.FrontEndConfig.InstanceProcessedList.Add(new InstanceProcessed { InstanceId = OutCacheManager.Instance.ConnectorInstance.Id, LastProcess = currentDate });
                    _configService.UpdateConfigFrontEnd(GeneralSettings.Instance.FrontEndConfig);

                    // Realiza a aguarda para a próxima integração, caso option esteja para integração diária.
                    Thread.Sleep(timeSpan);
                }
                catch (ThreadAbortException)
                {
                    // Returning ends the thread; the runtime would rethrow the abort at the end of
                    // this block anyway.
                    return;
                }
                catch (Exception ex)
                {
                    _log.Debug("Erro durante a integração automática de documentos rejeitados. Uma nova tentativa será realizada após 10 minutos.");
                    JalvaTec.Util.uUtil.LogAllInnerException(ex, _log, false);
                    // 600000 ms is ten minutes.
                    Thread.Sleep(600000);
                }
            }
        }

        /// <summary>
        /// Realiza um cálculo para determinar o tempo até a próxima verificação, verifica ocorrencias apenas uma vez por dia, na mesma hora.
        /// </summary>
        /// <param name="date">Tempo atual da última integração.</param>
        /// <returns></returns>
        private TimeSpan GetTimeNextProcess(DateTime date)
        {
            var timeSpan = new TimeSpan();
            // Always next day at 01:10, whatever the current time. From 14:00 the wait is 11 h 10
            // min; from 00:30 it is 24 h 40 min.
            DateTime nextProcess = date.Date.AddDays(1).AddHours(1).AddMinutes(10);
            timeSpan = nextProcess - date;
            _log.DebugFormat("Tempo para a próxima verificação: {0} segundos.", timeSpan.TotalSeconds);

            return timeSpan;
        }
    }
}
