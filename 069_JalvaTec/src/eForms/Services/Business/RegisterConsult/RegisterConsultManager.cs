/*
 * Runs a background worker that polls pending register consults, resolves each consult's job and
 * SEFAZ NF-e connection, calls the register-consult web service and stores the outcome. The
 * singleton Instance is rebuilt whenever the out-cache instance time moves past the time recorded
 * at construction. Start launches the thread over ProcessRegisterConsults. Each pass,
 * CheckPendingConsults refills the shared static list, and the loop works through it with GetJob,
 * FindNFeConnection and GetConsultVersion. Every item is then persisted through
 * UpdateRegisterConsults. Stop clears the alive flag the loop depends on.
 */
using log4net;
using JalvaTec.eForms.Services.Business.ConsultRegister;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.RegisterConsult
{
    public class RegisterConsultManager
    {
        private readonly IConsultRegisterService _registerConsultService;
        private readonly IOutputConnectionService _outputService;
        private readonly ITorrelioJobService _jobService;
        private readonly ILog _log;

        /// <summary>
        /// Static, so it is shared by every instance; CheckPendingConsults replaces it wholesale at
        /// the start of each pass, and the worker loop then iterates it.
        /// </summary>
        private static List<RegisterConsultVO> _registerConsultList;
        /// <summary>
        /// Static so the Instance getter can compare it before any instance exists; the constructor
        /// overwrites it with the current out-cache instance time.
        /// </summary>
        private static DateTime _cacheDate = DateTime.Now.AddSeconds(10);
        private static readonly object _lockObject = new object();
        private static RegisterConsultManager _instance = null;

        private Thread _registerConsultThread;
        /// <summary>
        /// Keeps Start and Stop from acting twice, and is the condition the worker loop checks
        /// before each pass.
        /// </summary>
        private bool _isAlive;

        /// <summary>
        /// Under the lock, discards the current instance when the out-cache instance time is newer
        /// than _cacheDate and builds a new one. The new instance records that time again, so the
        /// manager is rebuilt once per change of the out-cache time and is reused otherwise.
        /// </summary>
        public static RegisterConsultManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    if (_cacheDate < OutCacheManager.Instance.InstanceCacheTime)
                    {
                        _instance = null;
                    }

                    return _instance ?? (_instance = new RegisterConsultManager());
                }
            }
        }

        /// <summary>
        /// Resolves the three services from ConnectorServiceFactory and the consult logger.
        /// Recording the out-cache instance time makes later Instance calls return this object
        /// until that time changes.
        /// </summary>
        private RegisterConsultManager()
        {
            _cacheDate = OutCacheManager.Instance.InstanceCacheTime;
            _registerConsultService = (IConsultRegisterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ConsultRegister);
            _outputService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            _log = LogFactory.Instance.GetLogger(LogFactory.Consult);
        }

        public void Stop()
        {
            if (!_isAlive)
                return;

            _registerConsultThread.Abort();
            _isAlive = false;
            _log.Debug("Gerenciador de consulta de cadastro finalizado");
        }

        public void Start()
        {
            if (_isAlive)
                return;

            try
            {
                _log.Debug("Iniciando thread de gerenciamento de consulta de cadastro...");

                // A background thread does not keep the process alive on shutdown.
                _registerConsultThread = new Thread(ProcessRegisterConsults)
                {
                    IsBackground = true,
                    Name = "TRC",
                    Priority = ThreadPriority.Normal
                };

                // Set before the thread starts so the first while check in ProcessRegisterConsults
                // sees true.
                _isAlive = true;
                _registerConsultThread.Start();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Ocorreu um erro ao iniciar o gerenciador de consulta de cadastro. Detalhes: {0}", ex);
            }
        }

        /// <summary>
        /// If the service call fails, the list becomes empty, so that pass does nothing. A
        /// one-second pause is added on top of the loop's own delay before the next attempt.
        /// </summary>
        private void CheckPendingConsults()
        {
            try
            {
                _registerConsultList = _registerConsultService.GetPendingRegisterConsults();
                if (_registerConsultList.Any())
                    _log.DebugFormat("Foram encontradas {0} consultas de cadastro pendentes.", _registerConsultList.Count);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Erro ao buscar as consultas de cadastro pendentes. Detalhes: {0}", ex);
                _registerConsultList = new List<RegisterConsultVO>();
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Returns "2.00" for each listed state and otherwise falls back to the supplied version;
        /// the worker supplies the connection's CabRegisterConsult. For example, SP yields "2.00"
        /// whatever the connection holds, while an unlisted state keeps the connection's value.
        /// </summary>
        public string GetConsultVersion(int uf, string currentVersion) => uf switch
        {
            (int)NFeStatesEnum.RO => "2.00",
            (int)NFeStatesEnum.AC => "2.00",
            (int)NFeStatesEnum.RR => "2.00",
            (int)NFeStatesEnum.RN => "2.00",
            (int)NFeStatesEnum.SE => "2.00",
            (int)NFeStatesEnum.TO => "2.00",
            (int)NFeStatesEnum.AL => "2.00",
            (int)NFeStatesEnum.DF => "2.00",
            (int)NFeStatesEnum.GO => "2.00",
            (int)NFeStatesEnum.SP => "2.00",
            (int)NFeStatesEnum.AP => "2.00",
            (int)NFeStatesEnum.PB => "2.00",
            (int)NFeStatesEnum.PE => "2.00",
            (int)NFeStatesEnum.PI => "2.00",
            (int)NFeStatesEnum.CE => "2.00",
            (int)NFeStatesEnum.ES => "2.00",
            (int)NFeStatesEnum.BA => "2.00",
            (int)NFeStatesEnum.RJ => "2.00",
            (int)NFeStatesEnum.PR => "2.00",
            (int)NFeStatesEnum.SC => "2.00",
            (int)NFeStatesEnum.RS => "2.00",
            (int)NFeStatesEnum.MS => "2.00",
            (int)NFeStatesEnum.MT => "2.00",
            _ => currentVersion
        };


        /// <summary>
        /// Passes the UF and environment as strings and takes the first matching connection; the
        /// result is null when none matches.
        /// </summary>
        private NfeConnectionVO FindNFeConnection(int uf, int tpAmb)
        {
            return _outputService.FindAllNfeConnectionsByUF(uf.ToString(), tpAmb.ToString()).FirstOrDefault();
        }

        /// <summary>
        /// A failed save is logged with only its stack trace and swallowed, so the worker moves on
        /// to the remaining consults.
        /// </summary>
        public void UpdateRegisterConsults(RegisterConsultVO consult)
        {
            _log.DebugFormat("Atualizando o retorno e status da consulta de cadastro {0}.", consult.Id);
            try
            {
                _registerConsultService.UpdateRegisterConsults(consult);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Erro ao atualizar as consultas de cadastro {0}. Detalhes: {1}", consult.Id, ex.StackTrace);
            }
        }

        /// <summary>
        /// Kind 1 searches the out cache. Any other kind searches the jobs of live entry executors,
        /// casting each executor to ThreadTORRELIOJobVO. Returns null when no job has the ID, which
        /// makes the caller fall back to the processing database.
        /// </summary>
        public TorrelioJobVO GetJob(int kind, long jobId)
        {
            TorrelioJobVO job;
            if (kind == 1)
            {
                job = OutCacheManager.Instance.GetAllOutJobs().FirstOrDefault(x => x.id == jobId);
            }
            else
            {
                var executors = EntryCacheManager.Instance.EntryExecutorJobList.Where(x => x.ExecutorIsAlive).Select(x => x.Executor).ToList();
                var jobs = executors.SelectMany(x => ((ThreadTORRELIOJobVO)x).TorrelioJobs).ToList();
                job = jobs.FirstOrDefault(x => x.id == jobId);
            }

            return job;
        }

        public void ProcessRegisterConsults()
        {
            while (_isAlive)
            {
                CheckPendingConsults();

                // Every exit from the try, including each continue, runs the finally block, so
                // every consult is saved with whatever result and status it reached.
                foreach (var consult in _registerConsultList)
                {
                    try
                    {
                        _log.DebugFormat("Buscando o Job de ID {0}.", consult.JobID);
                        var job = GetJob(consult.KindFilial, consult.JobID);

                        if (job == null)
                        {
                            _log.DebugFormat("o Job de ID {0} não foi encontrado em cache. Iniciando busca na base de processamento...", consult.JobID);
                            job = _jobService.FindTorrelioJobById(consult.JobID);
                        }

                        if (job == null)
                        {
                            _log.ErrorFormat("O Job de ID {0} não foi encontrado na base de processamento.", consult.JobID);
                            consult.Result = "Filial não encontrada na base de processamento.";
                            consult.Status = RegisterConsultStatus.Error;
                            continue;
                        }

                        // Kind 10 jobs carry the environment in their entry XML config; other jobs
                        // take it from the linked output connection.
                        var environment = 0;
                        if (job.kind == 10)
                        {
                            var entryNFeJobVO = (TorrelioEntryNFeJobVO)job;
                            environment = entryNFeJobVO.XMLConfig.AmbientKind;
                        }
                        else
                        {
                            var outputConnection = (NfeConnectionVO)job?.TORRELIOLinkComponent?.OutputConnection;
                            environment = outputConnection.ambientType;
                        }

                        var connection = FindNFeConnection(consult.UF, environment);

                        if (connection == null)
                        {
                            _log.ErrorFormat("Não foi possível encontrar uma conexão de saída válida para a consulta de cadastro ID {0}.", consult.Id);
                            consult.Result = "Não foi encontrada configuração de conexão com a SEFAZ para este estado.";
                            consult.Status = RegisterConsultStatus.Error;
                            continue;
                        }

                        // Both fields must be present because CabRegisterConsult supplies the
                        // fallback version passed to GetConsultVersion.
                        if (string.IsNullOrEmpty(connection.NfeRegisterConsult) || string.IsNullOrEmpty(connection.CabRegisterConsult))
                        {
                            _log.ErrorFormat("A conexão de saída {0} não possui URL ou versão para consulta de cadastro configurada.", connection.name);
                            consult.Result = "Não foi encontrada configuração de conexão com a SEFAZ para este estado.";
                            consult.Status = RegisterConsultStatus.Error;
                            continue;
                        }

                        var registerVersion = GetConsultVersion(consult.UF, connection.CabRegisterConsult);
                        // The CNPJ string is left-padded with zeros to 14 characters and the CPF
                        // is formatted to 11 digits. For example, "123" becomes "00000000000123"
                        // and CPF 1234567 becomes "00001234567". CPF and IE stay null when absent.
                        var xmlConsult = JalvaTec.Services.Util.HelperXml.CreateXmlConsultRegister(connection, consult.CnpjStr?.ToString().PadLeft(14, '0'), consult.Cpf?.ToString("D11"), consult.IE?.ToString(), registerVersion, consult?.UF);
                        var result = WSNFeManager.CallRegisterConsult(connection, job.CertName, xmlConsult, registerVersion);
                        consult.Result = result;
                        consult.Status = RegisterConsultStatus.Success;
                    }

                    catch (Exception ex)
                    {
                        // Any exception, for example from the web service call or a cast, is
                        // recorded with a generic communication-failure result.
                        _log.ErrorFormat("Erro ao realizar consulta de cadastro de contribuinte ID {0}. Detalhes: {1}.", consult.Id, ex.Message);
                        consult.Result = $"Falha de comunicação com a SEFAZ.";
                        consult.Status = RegisterConsultStatus.Error;
                    }
                    finally
                    {
                        UpdateRegisterConsults(consult);
                    }
                }

                // Two-second pause between passes over the pending list.
                Thread.Sleep(1000 * 2);
            }
        }
    }
}
