using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Util;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using Messages = JalvaTec.eFormsMessages.Messages;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    /// <summary>
    /// The authorisation steps ProcessAuth and the return handling (SendSteps, SyncReturn) call, which no other piece holds.
    /// </summary>
    public abstract partial class AbstractBatchProcessor
    {
        /// <summary>
        /// Run from a queue, a batch processor sends its batch (the step the queue managers call SendBatch for).
        /// </summary>
        public override void Process()
        {
            SendBatch();
        }

        /// <summary>
        /// Handles a return that carries the document's protocol (the synchronous reply or the key consultation):
        /// an authorised protocol goes through ProcessAuth, any other is rejected; the batch is then closed and
        /// the print/cold processes queued, as ProcessReturnConsultDuplicity does after its consultation.
        /// </summary>
        public void ProcessReturn(string strRec, bool IsFakeReturn, BatchVO batch, string xmlCTe)
        {
            ITransactionMethodsManager transactionMethodsManager = (ITransactionMethodsManager)SpringFactory.SpringContextManager.Instance.GetObjectFromContext("Receive", "TransactionMethodsManager");
            IDictionary<ProcessorDTO, ProcessVO> autProcessors = new Dictionary<ProcessorDTO, ProcessVO>();

            ProcessVO currentProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(_processor.LogDocID, ProcessorEnum.CTeSend));
            batch.LogDocument = currentProcess.LogDocument;
            var documentKey = currentProcess.LogDocument.DocumentKey;
            var infCteId = "CTe" + documentKey;

            XDocument xRet = XDocument.Parse(strRec);
            XElement infProt = xRet.FindElement("infProt", true, false);
            int cstat;
            int.TryParse((infProt != null ? infProt.Elements().FirstOrDefault(e => e.Name.LocalName == "cStat") : xRet.FindElement("cStat", true, false)).ValueOrDefault(), out cstat);
            string xMotivo = (infProt != null ? infProt.Elements().FirstOrDefault(e => e.Name.LocalName == "xMotivo") : xRet.FindElement("xMotivo", true, false)).ValueOrDefault();
            string msgDescription = _xmlHelperCTe.GetDynamicMessage(cstat, xMotivo, null);
            string xmlProtocol = _xmlHelperCTe.GetRetReceptionPatternCTe(strRec);
            string xmlConfirmed = _xmlHelperCTe.RemoveNamespaceFromXml(xmlCTe);

            if (cstat == 100)
                ProcessAuth(batch, transactionMethodsManager, autProcessors, msgDescription, xmlProtocol, xmlConfirmed, xmlCTe, cstat, infCteId);
            else
                ProcessoReject(transactionMethodsManager, documentKey, infCteId, cstat, msgDescription, xmlConfirmed, xmlProtocol, batch.LogDocument);

            batch.BatchStatus = BatchStatusEnum.Received;
            transactionMethodsManager.AddMethod(() => _servicesPool.BatchService.UpdateById(batch, batch.GetPropertyInfo(() => batch.BatchStatus)));
            _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, NHibernate.FlushMode.Commit);

            var logDocument = new LogDocumentVO() { Id = _processor.LogDocID, DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized };
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));

            if (autProcessors.Count > 0)
            {
                IFormsBatchQueueManager batchQueueManager = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", System.Threading.ThreadPriority.Normal, false, null);
                foreach (var processorData in autProcessors.Keys)
                {
                    processorData.ProcessID = autProcessors[processorData].Id;
                    processorData.ProcessDataID = autProcessors[processorData].ProcessDataId;
                    IProcessor processor = (IProcessor)SpringFactory.SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(autProcessors[processorData].Kind, _processor.TorrelioJob), new object[] { processorData });
                    if (processorData is FormsProcessorDTO)
                        batchQueueManager.EnqueueProcessor(processor);
                    else
                        _processor.QueueManager.ColdQueue.Enqueue(processor);
                }
            }
        }

        /// <summary>
        /// Saves the authorised send process (status) and its compressed return, and touches the log document.
        /// </summary>
        private void WriteLogDocumentAndProcess(ProcessVO process)
        {
            _servicesPool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus));
            _servicesPool.ProcessDataService.UpdateById(process.ProcessData, process.ProcessData.GetPropertyInfo(() => process.ProcessData.CompressedRetXml));
            if (process.LogDocument != null)
                _servicesPool.LogDocumentService.UpdateLastInteraction(process.LogDocument);
        }

        /// <summary>
        /// Authorised: the SEFAZ code 100 as the document's message and the Authorized status.
        /// </summary>
        private void WriteLogDocumentMessage()
        {
            _servicesPool.LogDocumentMessageService.Create(_processor.ProcessID, _processor.LogDocID, MessageKindEnum.CTe, StatusMessages.Sucesso, 100);
            _servicesPool.LogDocumentStatusService.Create(_processor.ProcessID, _processor.LogDocID, 100, LogDocumentStatusEnum.Authorized);
        }

        /// <summary>
        /// Moves the document's input file, if still in the job's input folder (plain or claimed as .filter),
        /// to the folder's "processed" subfolder. The destination is not known from the code.
        /// </summary>
        private void MoveInputFile()
        {
            MoveToProcessed(_processor.InputFileName);
        }

        /// <summary>
        /// The same for the input files of the batch's other documents (IdentifyList).
        /// </summary>
        private void MoveIdentifyInputFile()
        {
            if (_processor.IdentifyList == null || _processor.DicProcessors == null) return;
            foreach (var key in _processor.IdentifyList.Where(k => _processor.DicProcessors.ContainsKey(k)))
            {
                var fileName = _processor.DicProcessors[key].ProcessorData.InputFileName;
                if (fileName != _processor.InputFileName)
                    MoveToProcessed(fileName);
            }
        }

        private void MoveToProcessed(string fileName)
        {
            var inputConnection = _processor.TorrelioJob.InputConnection as FileInputConnectionVO;
            if (string.IsNullOrEmpty(fileName) || inputConnection == null || string.IsNullOrEmpty(inputConnection.InputFilePath)) return;
            var source = Path.Combine(inputConnection.InputFilePath, Path.GetFileName(fileName));
            if (!File.Exists(source) && File.Exists(source + ".filter")) source = source + ".filter";
            if (!File.Exists(source)) return;
            var processedPath = Path.Combine(inputConnection.InputFilePath, "processed");
            Directory.CreateDirectory(processedPath);
            File.Move(source, Path.Combine(processedPath, JalvaTec.Util.uIO.VerifyAndDuplicateFile(processedPath, Path.GetFileNameWithoutExtension(fileName), Path.GetExtension(fileName).Replace(".", ""))));
        }

        /// <summary>
        /// The job's users for the authorised CTe: the Cold users of its parties (CreateColdUserAutomatic).
        /// </summary>
        private void ProcessJobUserFactory()
        {
            var job = _processor.TorrelioJob as TorrelioCteJobVO;
            if (job != null && !string.IsNullOrEmpty(_processor.eXml))
                CreateColdUserAutomatic(job, _processor.eXml);
        }

        /// <summary>Annulment CTe authorised: this document gets the Voided status (as the receive processor does).</summary>
        private void CreateVoidedMessage()
        {
            _servicesPool.LogDocumentStatusService.Create(_processor.ProcessID, _processor.LogDocID, 100, LogDocumentStatusEnum.Voided);
        }

        /// <summary>Replacement CTe authorised: this document gets the Replaced status.</summary>
        private void CreateReplacedMessage()
        {
            _servicesPool.LogDocumentStatusService.Create(_processor.ProcessID, _processor.LogDocID, 100, LogDocumentStatusEnum.Replaced);
        }

        /// <summary>The "annulling CTe" message on this document.</summary>
        private void CreateLogMessageVoided()
        {
            _servicesPool.LogDocumentMessageService.Create(_processor.ProcessID, _processor.LogDocID, MessageKindEnum.Geral, StatusMessages.Informativo, (int)Messages.CTeAnulador);
        }

        /// <summary>The "replacing CTe" message on this document.</summary>
        private void CreateLogMessageReplaced()
        {
            _servicesPool.LogDocumentMessageService.Create(_processor.ProcessID, _processor.LogDocID, MessageKindEnum.Geral, StatusMessages.Informativo, (int)Messages.CTeSubstituto);
        }

        /// <summary>
        /// Puts the voided/replaced document's stored XML in the job repository next to this one.
        /// </summary>
        private void CreateXMLRepositoryVoidedAndReplaced(LogDocumentVO logDoc, ProcessVO process)
        {
            var processData = _servicesPool.ProcessDataService.GetById(process.ProcessDataId);
            if (processData != null && !string.IsNullOrEmpty(processData.DocumentLegacy))
                _repository.AddFile(processData.DocumentLegacy, logDoc.DocumentKey + "-cte.xml", _processor.TorrelioJob.Id, logDoc.DocumentKey, logDoc.Id);
        }

        /// <summary>
        /// Points the voided/replaced document's process data at the repository file written above.
        /// </summary>
        private void UpdateVoidedAndReplacedPaths(LogDocumentVO logDoc, ProcessVO process)
        {
            var processData = _servicesPool.ProcessDataService.GetById(process.ProcessDataId);
            if (processData == null) return;
            processData.ProcessFileName = logDoc.DocumentKey + "-cte.xml";
            _servicesPool.ProcessDataService.UpdateById(processData, processData.GetPropertyInfo(() => processData.ProcessFileName));
        }

        /// <summary>
        /// The voided/replaced document gets its status and can no longer be deleted.
        /// </summary>
        private void UpdateVoidedAndReplacedLogDocument(LogDocumentVO logDoc, LogDocumentStatusEnum status)
        {
            _servicesPool.LogDocumentStatusService.Create(_processor.ProcessID, logDoc.Id, null, status);
            _servicesPool.LogDocumentService.SetAllowDelete(logDoc.Id, false);
        }

        /// <summary>Print blocked for this document (the receive processor's print-blocked status).</summary>
        private void IncrementInputBlockedPrintDm()
        {
            _servicesPool.LogDocumentStatusService.Create(_processor.ProcessID, _processor.LogDocID, null, LogDocumentStatusEnum.PrintBlockedByERP);
        }

        /// <summary>Print blocked: the document goes on to the Cold only (the receive processor's message there).</summary>
        private void AddOutputBlockedPrintDmStatistics()
        {
            _servicesPool.LogDocumentMessageService.Create(_processor.ProcessID, _processor.LogDocID, MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold);
        }

        /// <summary>
        /// A contingency emission whose print was already made (a forms process exists): the authorisation is
        /// its last transmission and prints nothing again.
        /// </summary>
        private bool IsContingenceAndLastTransmission()
        {
            return _contingencyHelper.IsContingency(_processor.TpEmis)
                && _servicesPool.ProcessService.GetProcess(_processor.LogDocID, ProcessorEnum.Forms) != null;
        }

        /// <summary>
        /// The status update goes to the Cold: "sending to Cold" on this document and on the updated one,
        /// as the receive processor writes them.
        /// </summary>
        private void ExecuteColdTransmission(ProcessVO coldUpdateProcess)
        {
            _servicesPool.LogDocumentMessageService.Create(_processor.ProcessID, _processor.LogDocID, MessageKindEnum.CTe, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold);
            _servicesPool.LogDocumentMessageService.Create(_processor.ProcessID, coldUpdateProcess.LogDocId, MessageKindEnum.CTe, StatusMessages.Sucesso, (int)Messages.EnviandoDocumentoCold);
        }
    }
}
