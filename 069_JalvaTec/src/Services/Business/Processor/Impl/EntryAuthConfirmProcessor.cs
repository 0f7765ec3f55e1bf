/*
 * Releases the processes held for ERP confirmation of one document and records the document as
 * authorized, as a single DAO batch. Process builds the list of invocations step by step and hands
 * it to InvokeDAOMethods once. A database failure puts the processor back on top of the queue. Any
 * other failure becomes an EntryException, which Recovery turns into an Error status on this
 * processor's own process.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Runs after the ERP confirmed an incoming document (EntryERPConfirmationManager queues it): the Cold send and
    /// ERP integration processes the receive processors left Waiting for the confirmation go on, and the document
    /// gets the EntryAuthorized status the receive processors give at once when no confirmation is awaited. All in
    /// one batch, with its own process marked Processed.
    /// </summary>
    public class EntryAuthConfirmProcessor : AbstractProcessor, IProcessor
    {
        log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
        public EntryAuthConfirmProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process()
        {
            try
            {
                var sameTransactionMethods = new List<DAOMethodInvocationItem>();
                // Picks only processes of this log document that are still Waiting and belong to
                // one of the four listed kinds. An empty list leaves just the status change and
                // the Processed step in the batch.
                var waitingIds = ProcessorData.ProcessService.GetProcessIdList(ProcessorData.LogDocID, NewProcessStatus.Waiting,
                    ProcessorEnum.EntryColdNFeCteAuthSend, ProcessorEnum.EntryColdMDFeAuthSend, ProcessorEnum.EntryColdSendEvent, ProcessorEnum.EntryERPIntegrationProc);

                log.DebugFormat("Confirmação do ERP para o documento {0}: liberando {1} processo(s) em espera", ProcessorData.DocumentKey, waitingIds.Count);

                foreach (var processID in waitingIds)
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processID, NewProcessStatus.NotProcessed }));

                // The status change is handed the same list, so it comes before this process's own
                // Processed step.
                MessagesManager.AddLogStatus(ProcessorData.ProcessID, ProcessorData.LogDocID, LogDocumentStatusEnum.EntryAuthorized, sameTransactionMethods);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { ProcessorData.ProcessID, NewProcessStatus.Processed }));

                // The releases and the Processed mark are only queued before this single call. On
                // a DataBaseException the retry starts over and reads the Waiting list again.
                ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            catch (DataBaseException dbe)
            {
                ProcessorData.DBException = dbe;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception e)
            {
                string msg = string.Format("Erro liberando os processos confirmados pelo ERP para o documento {0} processo {1}", ProcessorData.DocumentKey, ProcessorData.ProcessID);
                log.Error(msg);
                throw new EntryException(msg, e);
            }
        }

        /// <summary>
        /// Acts only on the EntryException thrown by Process, and a failure while marking Error is
        /// logged and not rethrown.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                try
                {
                    ProcessorData.ProcessService.SetProcessStatus(ProcessorData.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception e)
                {
                    log.Error(string.Format("Erro no processo de recuperação do processo: {0}", ProcessorData.ProcessID), e);
                }
            }
        }

        public string Name
        {
            get { return "EntryAuthConfirm"; }
        }
    }
}
