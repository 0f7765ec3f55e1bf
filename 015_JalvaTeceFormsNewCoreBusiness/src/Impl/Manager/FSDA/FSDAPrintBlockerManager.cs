/*
 * Decides whether a job may print and drives its FSDA print block. Start launches a timer whose
 * callback reloads the block settings of the jobs from the job service into _jobList. After each
 * load it reschedules itself at a slow, normal or rapid interval, depending on what it loaded.
 * BlockPrintForJob marks a configured job as blocked, queues a block alert e-mail through the
 * caller's B2B helper and saves the job. InformComunicationsOnline queues the return e-mail when a
 * block alert was sent and saves the cleared flag. CanPrint answers from the in-memory status, and
 * jobs without BlockPrintFSDA in the list can always print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;
using log4net;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA
{
    public class FSDAPrintBlockerManager : IThreadManager
    {
        /// <summary>
        /// Lazily created by Instance; Start also creates it when it is still null.
        /// </summary>
        static FSDAPrintBlockerManager _instance;
        ILog _log;

        /// <summary>
        /// Lock shared by BlockPrintForJob, InformComunicationsOnline, CanPrint and the refresh
        /// callback, so those lookups never run while the list is being replaced.
        /// </summary>
        private static object _blockObj;
        private static bool _started = false;

        /// <summary>
        /// Refresh periods in milliseconds: 10 minutes when no loaded job has BlockPrintFSDA, 1
        /// minute while any loaded job is print-blocked, 3 minutes otherwise.
        /// </summary>
        private int _slowIntervalTimer = 600000;
        private int _normalIntervalTimer = 180000;
        private int _rapidIntervalTimer = 60000;
        private int _currentIntervalTimer;
        private System.Threading.Timer _refreshTimer;

        private IServicesPool _pool = null;
        private IDatabaseAccessFacade _databaseAccessFacade = null;

        /// <summary>
        /// Replaced wholesale on each successful refresh, so in-memory changes made between
        /// refreshes give way to whatever the job service returns.
        /// </summary>
        private List<BlockPrintJobVO> _jobList;

        public static FSDAPrintBlockerManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new FSDAPrintBlockerManager();

                return _instance;
            }
        }

        public FSDAPrintBlockerManager()
        {
            _blockObj = new object();
            _jobList = new List<BlockPrintJobVO>();
            _log = LogFactory.Instance.GetLogger(LogFactory.FSDAPrintBlockerManager);

            // Services are resolved by name from the Spring context at construction.
            _pool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");
            _databaseAccessFacade = (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
        }

        public void Start()
        {
            // _started turns repeated calls into no-ops, so only one refresh timer is created.
            if (!_started)
            {
                if (_instance == null)
                    _instance = new FSDAPrintBlockerManager();

                _log.Debug("Iniciando o Gerenciador de Bloqueio de Impressões FSDA");

                _currentIntervalTimer = _normalIntervalTimer;
                // The timer is made stopped and started once stored, as the first tick reads _refreshTimer. A due
                // time of 1 ms makes the first refresh run almost immediately, filling
                // _jobList before any job is configured.
                _refreshTimer = new System.Threading.Timer(RefreshConfigCallback, null, -1, _currentIntervalTimer);
                _refreshTimer.Change(1, _currentIntervalTimer);
                _started = true;
            }
        }

        /// <summary>
        /// Reads _jobList without taking _blockObj and reports only whether the job is configured
        /// for blocking, not whether it is blocked right now.
        /// </summary>
        public bool JobHasPrintBlockActive(long jobId)
        {
            return HasConfig(jobId);
        }

        public void BlockPrintForJob(long jobId, ProcessVO baseProcess, IB2BHelper b2bHelper, ITransactionMethodsManager transactionManager = null)
        {
            lock (_blockObj)
            {
                // Jobs absent from the list or without BlockPrintFSDA are never blocked.
                if (!HasConfig(jobId))
                    return;

                BlockPrintJobVO job = GetJob(jobId);

                // Already blocked: no second alert and no second save.
                if (job.IsPrintBlocked())
                    return;

                _log.Debug(string.Format("Definindo o status de 'Impressões bloqueadas' para o job {0} - {1}", job.JobId, job.JobName));
                job.PrintStatus = BlockPrintStatusEnum.PrintBlocked;
                // The job is saved whatever the alert step returns, so the new PrintStatus is
                // persisted even when no e-mail was queued.
                CreateEmailAlertComunicationsStopped(job, baseProcess, b2bHelper, transactionManager);
                UpdateBlockRulesOnDatabase(job);
            }
        }

        public void InformComunicationsOnline(long jobId, ProcessVO baseProcess, IB2BHelper b2bHelper, ITransactionMethodsManager transactionManager = null)
        {
            lock (_blockObj)
            {
                if (!HasConfig(jobId))
                    return;

                BlockPrintJobVO job = GetJob(jobId);

                // Only a previously sent block alert leads to a return e-mail and a save.
                // PrintStatus is not changed here, so CanPrint keeps returning false until a
                // refresh loads the job unblocked.
                if(CreateEmailAlertComunicationsReturned(job, baseProcess, b2bHelper, transactionManager))
                {
                    UpdateBlockRulesOnDatabase(job);
                }
            }
        }

        public bool CanPrint(long jobId)
        {
            lock (_blockObj)
            {
                // Unconfigured jobs may always print.
                if (!HasConfig(jobId))
                    return true;

                BlockPrintJobVO job = GetJob(jobId);

                return !job.IsPrintBlocked();
            }
        }

        private bool HasConfig(long jobId)
        {
            // A matching id alone is not enough; the job must also have BlockPrintFSDA set.
            if (!_jobList.Any(x => x.JobId == jobId && x.BlockPrintFSDA))
                return false;

            return true;
        }

        private BlockPrintJobVO GetJob(long jobId)
        {
            return _jobList.FirstOrDefault(x => x.JobId == jobId);
        }

        private void UpdateBlockRulesOnDatabase(BlockPrintJobVO job)
        {
            // Failures are logged and swallowed, so callers carry on with the in-memory change
            // even when the save fails.
            try
            {
                _log.Debug(string.Format("Atualizando as configurações de bloqueio de impressão para o job {0} - {1} na base", job.JobId, job.JobName));
                _pool.JobService.UpdateBlockPrintJob(job);
            }
            catch (Exception e)
            {
                _log.Error(string.Format("Erro ao atualizar as configurações de bloqueio de impressão para o job {0} - {1} na base. Detalhes: {2}", job.JobId, job.JobName, e.ToString()));
            }
        }

        private void RefreshConfigCallback(Object state)
        {
            lock (_blockObj)
            {
                // Stops the timer while loading so that a slow query cannot overlap the next tick.
                _refreshTimer.Change(-1, 0);

                try
                {
                    _log.Debug("Buscando configurações atualizadas para o Gerenciador de Bloqueio de Impressões FSDA");
                    _jobList = _pool.JobService.FindAllCTeBlockPrintJobs();

                    // For example, no job flagged gives 600000 ms. Three flagged jobs with one of
                    // them blocked gives 60000 ms.
                    if (!_jobList.Any(x => x.BlockPrintFSDA))
                    {
                        _currentIntervalTimer = _slowIntervalTimer;
                    }
                    else if (_jobList.Any(x => x.IsPrintBlocked()))
                    {
                        _currentIntervalTimer = _rapidIntervalTimer;
                    }
                    else
                    {
                        _currentIntervalTimer = _normalIntervalTimer;
                    }

                    _log.Debug("Configurações atualizadas para o Gerenciador de Bloqueio de Impressões FSDA");
                }
                catch (Exception e)
                {
                    // On failure the previous list and interval stay in place.
                    _log.Error("Erro ao buscar as configurações atualizadas para o Gerenciador de Bloqueio de Impressões FSDA. Detalhes: " + e.ToString());
                }

                // Re-arms the timer with the interval just chosen, so the callback keeps
                // rescheduling itself.
                _refreshTimer.Change(_currentIntervalTimer, _currentIntervalTimer);
            }
        }

        private bool CreateEmailAlertComunicationsStopped(BlockPrintJobVO job, ProcessVO baseProcess, IB2BHelper b2bHelper, ITransactionMethodsManager transactionManager = null)
        {
            try
            {
                // When the alert is already marked sent, returns false without queuing a new
                // e-mail.
                if (job.BlockPrintFSDAAlert == BlockPrintAlertStatusEnum.PrintBlockAlertSent)
                    return false;

                // CreateB2BProcess returns true after the helper call, so the flag flips unless
                // the helper throws; a throw lands in the catch and returns false.
                if (CreateB2BProcess(baseProcess, ProcessorEnum.EMAIL_JOB_RULE_BLOCK_PRINT_FSDA, b2bHelper, transactionManager))
                {
                    job.BlockPrintFSDAAlert = BlockPrintAlertStatusEnum.PrintBlockAlertSent;
                }
            }
            catch (Exception exc)
            {
                _log.Error("Erro ao criar o e-mail de alerta de bloqueio de impressões. Detalhes: " + exc.ToString());
                return false;
            }

            return true;
        }

        private bool CreateEmailAlertComunicationsReturned(BlockPrintJobVO job, ProcessVO baseProcess, IB2BHelper b2bHelper, ITransactionMethodsManager transactionManager = null)
        {
            try
            {
                // The return e-mail only follows a sent block alert. Success resets the flag to
                // None, so a later block can alert again.
                if (job.BlockPrintFSDAAlert != BlockPrintAlertStatusEnum.PrintBlockAlertSent)
                    return false;

                if (CreateB2BProcess(baseProcess, ProcessorEnum.EMAIL_JOB_RULE_BLOCK_PRINT_FSDA_RETURN, b2bHelper, transactionManager))
                {
                    job.BlockPrintFSDAAlert = BlockPrintAlertStatusEnum.None;
                }
            }
            catch (Exception exc)
            {
                _log.Error("Erro ao criar o e-mail de alerta de retorno de comunicação com a Sefaz. Detalhes: " + exc.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always returns true once the helper call completes; failures reach the callers only as
        /// exceptions, which their catch blocks handle.
        /// </summary>
        private bool CreateB2BProcess(ProcessVO baseProcess, ProcessorEnum processType, IB2BHelper b2bHelper, ITransactionMethodsManager transactionManager = null)
        {
            b2bHelper.CreateB2BProcess(baseProcess, processType, _log, null);
            return true;
        }
    }
}
