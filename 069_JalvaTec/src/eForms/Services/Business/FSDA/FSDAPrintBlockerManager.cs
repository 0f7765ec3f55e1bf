/*
 * Keeps an in-memory list of jobs' print-block settings, reloaded from the job service by a timer,
 * and answers whether a job may print. BlockPrintForJob marks a configured job as print-blocked,
 * creates the block alert process at most once and saves the job. InformComunicationsOnline
 * creates the recovery alert only after a block alert was sent. Each refresh sets the next poll
 * from the loaded list: one minute while any job is blocked, ten when no job has BlockPrintFSDA,
 * three otherwise. Until Start has run and the first refresh has loaded jobs, every job counts as
 * unconfigured, so CanPrint returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.FSDA
{
    public class FSDAPrintBlockerManager
    {
        private static FSDAPrintBlockerManager _instance;
        public static FSDAPrintBlockerManager Instance
        {
            get
            {
                if( _instance == null )
                    _instance = new FSDAPrintBlockerManager();
                return _instance;
            }
        }

        private ITorrelioJobService _jobService;
        private IProcessService _processService;
        private ILog _log;

        /// <summary>
        /// Serializes the timer callback with the public methods that read or change _jobList and
        /// its entries.
        /// </summary>
        private static Object _blockObj;
        /// <summary>
        /// Start creates the timer only on its first call.
        /// </summary>
        private static Boolean _started;
        /// <summary>
        /// Period picked by each refresh from the three values below.
        /// </summary>
        private int _currentIntervalTimer;
        private int _slowIntervalTimer = 10 * 60 * 1000; //10 minutos
        private int _normalIntervalTimer = 3 * 60 * 1000; //3 minutos
        private int _rapidIntervalTimer = 60 * 1000; //1 minuto
        private Timer _refreshTimer;
        /// <summary>
        /// Replaced as a whole on every refresh, so an in-memory change whose database save failed
        /// is lost at the next reload.
        /// </summary>
        private List<BlockPrintJobVO> _jobList;

        public FSDAPrintBlockerManager()
        {
            _blockObj = new object();
            _jobList = new List<BlockPrintJobVO>();
            _log = LogFactory.Instance.GetLogger(LogFactory.FSDAPrintBlockerManager);

            _jobService = (ITorrelioJobService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService( JalvaTec.Services.Business.ServiceConst.TorrelioJob );
            _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService( ServiceConst.Process );
        }

        /// <summary>
        /// Inicializa o gerenciador de bloqueio de impressões
        /// </summary>
        public void Start()
        {
            if( !_started )
            {
                _log.Debug( "Iniciando o Gerenciador de Bloqueio de Impressões FSDA");

                _currentIntervalTimer = _normalIntervalTimer;
                // The first refresh runs after one second, then every three minutes until a
                // refresh picks another period.
                _refreshTimer = new Timer(RefreshConfigCallback, null, 1000, _currentIntervalTimer );
                _started = true;
            }
        }

        /// <summary>
        /// Verifica se um job está sendo monitorado pelo gerenciador de bloqueio
        /// </summary>
        public bool JobHasPrintBlockActive( long jobId )
        {
            // True only for a loaded job with BlockPrintFSDA set.
            return HasConfig(jobId);
        }

        /// <summary>
        /// Bloqueia a impressão de um job específico
        /// </summary>
        public void BlockPrintForJob( long jobId, NewProcessVO baseProcess )
        {
            lock( _blockObj )
            {
                // Unconfigured jobs are ignored, and an already blocked job returns early, so the
                // alert and save happen once per block.
                if (!HasConfig(jobId)) return;
                var job = GetJob(jobId);
                if (job.IsPrintBlocked()) return;

                _log.Debug( string.Format("Definindo o status de 'Impressões bloqueadas' para o job {0} - {1}", job.JobId, job.JobName));
                job.PrintStatus = BlockPrintStatusEnum.PrintBlocked;

                // The alert result is ignored: the job is saved as blocked even when the alert
                // could not be created.
                CreateEmailAlertComunicationsStopped(job, baseProcess);
                UpdateBlockRulesOnDatabase(job);
            }
        }

        /// <summary>
        /// Informa ao gerenciador que a comunicação com a Sefaz foi retomada para um job específico
        /// </summary>
        public void InformComunicationsOnline( long jobId, NewProcessVO baseProcess )
        {
            lock( _blockObj )
            {
                if (!HasConfig(jobId)) return;

                var job = GetJob(jobId);
                // The job is saved only when the recovery alert path returns true. That also
                // happens when AddProcess returned no id; the alert status is then unchanged but
                // still saved.
                if (CreateEmailAlertComunicationsReturned(job, baseProcess))
                {
                    UpdateBlockRulesOnDatabase(job);
                }
            }
        }
        
        /// <summary>
        /// Verifica se o job específico pode imprimir, tendo em vista o bloqueio de impressões
        /// </summary>
        public bool CanPrint( long jobId )
        {
            lock( _blockObj )
            {
                // Jobs without block configuration may always print.
                if (!HasConfig(jobId)) return true;
                var job = GetJob(jobId);
                return !job.IsPrintBlocked();
            }
        }

        private bool HasConfig(long jobId)
        {
            // A matching id alone is not enough; that entry must also have BlockPrintFSDA set.
            if (!_jobList.Any(x => x.JobId == jobId && x.BlockPrintFSDA)) return false;
            return true;
        }

        private BlockPrintJobVO GetJob(long jobId)
        {
            // Returns the first entry with the id, or null; callers run HasConfig first.
            return _jobList.FirstOrDefault(x => x.JobId == jobId);
        }

        private void UpdateBlockRulesOnDatabase(BlockPrintJobVO job)
        {
            try
            {
                _log.Debug( string.Format("Atualizando as configurações de bloqueio de impressão para o job {0} - {1} na base", job.JobId, job.JobName) );
                _jobService.UpdateBlockPrintJob( job );
            }
            catch( Exception ex )
            {
                // Save errors are logged, not thrown, so the caller's in-memory change stands
                // until the next refresh replaces the list.
                _log.Error( string.Format("Erro ao atualizar as configurações de bloqueio de impressão para o job {0} - {1} na base. Detalhes: {2}", job.JobId, job.JobName, HelperXml.FormatExceptionMsg(ex) ) );
            }
        }

        private void RefreshConfigCallback( object state )
        {
            lock (_blockObj)
            {
                // A due time of -1 (Timeout.Infinite) stops the timer, so a slow reload cannot
                // overlap another callback. It is restarted with the new period at the end.
                _refreshTimer.Change(-1, 0);
                
                try
                {
                    _log.Debug("Buscando configurações atualizadas para o Gerenciador de Bloqueio de Impressões FSDA");
                    _jobList = _jobService.FindAllNFeBlockPrintJobs();

                    // Checked in order. Example: two jobs, one with BlockPrintFSDA and none
                    // blocked, skip the first two branches and get 180000 ms.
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
                catch (Exception ex)
                {
                    // On a failed reload the previous list and period are kept.
                    _log.Error("Erro ao buscar as configurações atualizadas para o Gerenciador de Bloqueio de Impressões FSDA. Detalhes: " +
                        HelperXml.FormatExceptionMsg(ex));
                }

                // Due time and period are equal, so the next callback comes one full interval
                // later.
                _refreshTimer.Change(_currentIntervalTimer, _currentIntervalTimer);
            }
        }

        private bool CreateEmailAlertComunicationsStopped(BlockPrintJobVO job, NewProcessVO baseProcess)
        {
            try
            {
                // Once the block alert is marked sent, no second one is created. An alert process
                // that got no id leaves the status unchanged, yet the method still returns true.
                if (job.BlockPrintFSDAAlert == BlockPrintAlertStatusEnum.PrintBlockAlertSent) return false;

                if (CreateB2BProcess(baseProcess, ProcessorEnum.FSDAPrintBlockAlert))
                {
                    job.BlockPrintFSDAAlert = BlockPrintAlertStatusEnum.PrintBlockAlertSent;
                }
            }
            catch (Exception ex)
            {
                _log.Error("Erro ao criar o e-mail de alerta de bloqueio de impressões. Detalhes: " + HelperXml.FormatExceptionMsg(ex));
                return false;
            }

            return true;
        }

        private bool CreateEmailAlertComunicationsReturned(BlockPrintJobVO job, NewProcessVO baseProcess)
        {
            try
            {
                // A recovery alert only follows a sent block alert. Moving to
                // ComunicationOnlineAlertSent makes repeated calls return false until another
                // block alert is sent.
                if (job.BlockPrintFSDAAlert != BlockPrintAlertStatusEnum.PrintBlockAlertSent) return false;

                if (CreateB2BProcess(baseProcess, ProcessorEnum.FSDAPrintBlockComunicationOnlineAlert))
                {
                    job.BlockPrintFSDAAlert = BlockPrintAlertStatusEnum.ComunicationOnlineAlertSent;
                }
            }
            catch (Exception ex)
            {
                _log.Error("Erro ao criar o e-mail de alerta de retorno de comunicação com a Sefaz. Detalhes: " + HelperXml.FormatExceptionMsg(ex));
                return false;
            }

            return true;
        }

        private bool CreateB2BProcess(NewProcessVO baseProcess, ProcessorEnum processType)
        {
            // Copies the base process's identifying fields into a new NotProcessed process of the
            // given alert type. An id above zero from AddProcess counts as success.
            var newMessage = new NewProcessVO();
            newMessage.ConnectionID = baseProcess.ConnectionID;
            newMessage.InputFileName = baseProcess.InputFileName;
            newMessage.DocumentKey = baseProcess.DocumentKey;
            newMessage.JobID = baseProcess.JobID;
            newMessage.ProcessorType = processType;
            newMessage.Status = NewProcessStatus.NotProcessed;
            newMessage.RegistryProcessID = baseProcess.RegistryProcessID;
            newMessage.PrinterID = baseProcess.PrinterID;
            newMessage.ProcessDataID = baseProcess.ProcessDataID;
            newMessage.LogDocId = baseProcess.LogDocId;
            
            _log.DebugFormat("Criando processo de {0} para o documento {1}", newMessage.ProcessorType, newMessage.DocumentKey);

            return _processService.AddProcess(newMessage) > 0;
        }
    }
}
