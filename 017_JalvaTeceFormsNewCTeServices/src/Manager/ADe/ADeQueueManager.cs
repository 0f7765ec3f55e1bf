using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.ADe;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using log4net;
using JalvaTec.eForms.New.Core.Business.Dao;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using NHibernate;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;

namespace JalvaTec.eForms.New.CTeServices.Manager.ADe
{
    /// <summary>
    /// Classe responsável por gerenciar as filas de processamento do ADe.
    /// Cada job tem uma fila de processamento isolada das demais.
    /// </summary>
    public class ADeQueueManager : IADeQueueManager
    {
        /// <summary>
        /// Job whose queues this instance owns; its id names the three worker threads and its
        /// output connection fixes the environment.
        /// </summary>
        public TorrelioCteJobVO CteJob;

        /// <summary>
        /// Each lock guards the matching processor list; the queue threads and the Add methods must
        /// take the same object or an item can be lost or removed twice.
        /// </summary>
        public object LockProcessorsToSend;
        public object LockProcessorsToConsult;
        public object LockProcessorsToReturn;

        /// <summary>
        /// Set when a queue thread is started.
        /// </summary>
        public DateTime LastADeSent;
        public DateTime LastADeConsulted;
        public DateTime LastADeReturned;

        /// <summary>
        /// Armazena a pool de serviços
        /// </summary>
        private readonly IServicesPool _pool = null;

        /// <summary>
        /// Armazena o facade de acesso ao banco
        /// </summary>
        private readonly IDatabaseAccessFacade _databaseAccessFacade = null;

        /// <summary>
        /// Gerenciador de transações
        /// </summary>
        private readonly ITransactionMethodsManager _transactionManager = null;

        /// <summary>
        /// Helper de integração
        /// </summary>
        private readonly IIntegrationHelper _integrationHelper = null;

        /// <summary>
        /// True when the job's output connection has AmbientType 1, the same test the status
        /// manager uses to pick production over homologation.
        /// </summary>
        public bool IsProductionAmbient = false;

        /// <summary>
        /// Plain lists shared across threads: read or change them only while holding the matching
        /// lock.
        /// </summary>
        public List<IProcessor> ProcessorsToSend = new List<IProcessor>();
        public List<IProcessor> ProcessorsToConsult = new List<IProcessor>();
        public List<IProcessor> ProcessorsToReturn = new List<IProcessor>();

        private ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ADe);

        public ADeQueueManager(TorrelioCteJobVO job)
        {
            CteJob = job;
            // Computed once here, so a later change to the connection's environment is not picked
            // up by this manager.
            IsProductionAmbient = ((CteConnectionVO)CteJob.TorrelioLinkComponent.OutputConnection).AmbientType == 1;
            LockProcessorsToSend = new object();
            LockProcessorsToConsult = new object();
            LockProcessorsToReturn = new object();
        }

        /// <summary>
        /// Inicia thread na fila Send
        /// </summary>
        private void StartADeSendThread()
        {
            // The thread runs the Spring object of that name, built with this manager as its
            // argument.
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread(
                "ProcessADeSendQueue",
                ThreadNamesConstants.ADeSendQueue(CteJob.Id),
                ThreadPriority.Normal,
                false,
                new object[] { this });

            LastADeSent = DateTime.Now;
        }

        /// <summary>
        /// Inicia thread na fila Consult
        /// </summary>
        private void StartADeConsultThread()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread(
                "ProcessADeConsultQueue",
                ThreadNamesConstants.ADeConsultQueue(CteJob.Id),
                ThreadPriority.Normal,
                false,
                new object[] { this });

            // Writes LastADeSent, not LastADeConsulted, so the consult timestamp is never set
            // here.
            LastADeSent = DateTime.Now;
        }

        /// <summary>
        /// Inicia thread na fila Return
        /// </summary>
        private void StartADeReturnThread()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread(
                "ProcessADeReturnQueue",
                ThreadNamesConstants.ADeReturnQueue(CteJob.Id),
                ThreadPriority.Normal,
                false,
                new object[] { this });

            // Writes LastADeSent, not LastADeReturned, so the return timestamp is never set here.
            LastADeSent = DateTime.Now;
        }

        /// <summary>
        /// Armazena o processamento na fila de Send
        /// </summary>
        public void AddProcessorToSend(IProcessor processor, bool verifyInsertedInALotStatus = true)
        {
            // The retry path passes false, so an item coming back to the queue keeps the flag it
            // already has and avoids another database lookup.
            if (verifyInsertedInALotStatus)
            {
                VerifyInsertedInALotStatus(processor);
            }

            lock (LockProcessorsToSend)
            {
                // Checking and starting inside the lock keeps two callers from both starting a
                // send thread for the same job.
                if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.ADeSendQueue(CteJob.Id)))
                {
                    StartADeSendThread();
                }

                // Adiciona o status de aguardando envio
                if (!_pool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(processor.ProcessorData.LogDocID).Contains(LogDocumentStatusEnum.SendPendencyADe))
                {
                    // The status is written only when absent, so a retried item does not get a
                    // second waiting status.
                    var currentProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processor.ProcessorData.ProcessID));
                    var currentLogDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processor.ProcessorData.LogDocID));

                    _pool.LogDocumentStatusService.InsertLogStatus(currentProcess, currentLogDocument, null, LogDocumentStatusEnum.SendPendencyADe);
                }

                // Queued only after the waiting status exists, so the worker never sees an item
                // without it.
                ProcessorsToSend.Add(processor);
            }
        }

        /// <summary>
        /// Armazena o processamento na fila de Consult
        /// </summary>
        public void AddProcessorToConsult(IProcessor processor, bool verifyInsertedInALotStatus = true)
        {
            if (verifyInsertedInALotStatus)
            {
                VerifyInsertedInALotStatus(processor);
            }

            // Same pattern as the send queue: thread check, status insert and enqueue all happen
            // under the consult lock.
            lock (LockProcessorsToConsult)
            {
                if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.ADeConsultQueue(CteJob.Id)))
                {
                    StartADeConsultThread();
                }

                // Adiciona o status de aguardando consulta
                if (!_pool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(processor.ProcessorData.LogDocID).Contains(LogDocumentStatusEnum.ReturnPendencyADe))
                {
                    var currentProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processor.ProcessorData.ProcessID));
                    var currentLogDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processor.ProcessorData.LogDocID));

                    _pool.LogDocumentStatusService.InsertLogStatus(currentProcess, currentLogDocument, null, LogDocumentStatusEnum.ReturnPendencyADe);
                }

                ProcessorsToConsult.Add(processor);
            }
        }

        /// <summary>
        /// Armazena o processamento na fila de Return
        /// </summary>
        public void AddProcessorToReturn(IProcessor processor, bool verifyInsertedInALotStatus = true)
        {
            if (verifyInsertedInALotStatus)
            {
                VerifyInsertedInALotStatus(processor);
            }

            lock (LockProcessorsToReturn)
            {
                // The return queue writes no waiting status; it only makes sure the worker is
                // running before enqueueing.
                if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.ADeReturnQueue(CteJob.Id)))
                {
                    StartADeReturnThread();
                }

                ProcessorsToReturn.Add(processor);
            }
        }

        /// <summary>
        /// Verifica se algum item do log doc do processamento já possui o status de 'Inserido em Lote'
        /// para que não se adicione novamente na pool de documentos a serem processadas por essa fila
        /// </summary>
        /// <param name="processor">Processador a ser verificado</param>
        private void VerifyInsertedInALotStatus(IProcessor processor)
        {
            // The flag only ever goes from false to true; once set, it is never read back from the
            // database.
            if (!processor.ProcessorData.InsertedInALot)
                processor.ProcessorData.InsertedInALot = _pool.LogDocumentStatusService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.InsertedInALot);
        }
    }
}
