/*
 * Serves the process, lot, SEFAZ-consult, Recopi and related records to the rest of the program
 * through the process DAO and, for a few calls, the log document, log, DFe result and statistics
 * DAOs. Each reading method goes through Read, which hands the process DAO a newly created
 * connection with no transaction and disposes that connection afterwards. Each writing method goes
 * through Write, which opens the connection, begins a transaction, runs the given work and commits
 * only when that work returns. The methods that store several records build all their DAOs on one
 * connection and transaction, so their steps commit together, and a failure in any step leaves the
 * commit unrun. No state is kept between calls except the two static tables that InvokeDAOMethods
 * uses to route its items by reflection.
 */
using System.Collections.Generic;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.Services.Business.SefazServiceStatus;
using JalvaTec.eForms.Services.Business.Tool;
using System;
using System.Data;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.Services.Business.Recopi;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.eForms.Services.Business.MDFeConsultNotClosed;using System.Linq;
using System.Reflection;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.Services.DAO;

namespace JalvaTec.Services.Business.Process
{
    /// <summary>
    /// The processes of the documents (TBPROCESS/TBPROCESSDATA), their lots and SEFAZ consults, over the
    /// process DAO. Each call opens its own connection through the shared provider; a writing call runs in
    /// a transaction of its own, and InvokeDAOMethods runs a whole list of DAO calls in one transaction.
    /// </summary>
    public class ProcessServiceImpl : IProcessService, IBusinessService
    {
        /// <summary>
        /// The DAOs an InvokeDAOMethods item may address, searched in this order for a method of the
        /// item's name taking its parameters.
        /// </summary>
        private static readonly string[] InvocationDAOKeys =
        {
            DAOConst.ProcessDAO, DAOConst.LogDocumentDAO, DAOConst.LogDAO, DAOConst.EventDAO, DAOConst.SelderixDAO,
            DAOConst.DFeResultDAO, DAOConst.DFeConfigDAO, DAOConst.DFeFailureDAO, DAOConst.MDFeControlDAO,
            DAOConst.StatisticsDAO, DAOConst.DBInputDAO
        };

        /// <summary>
        /// Items whose DAO method carries another name than the item.
        /// </summary>
        private static readonly Dictionary<DAOMethod, string> InvocationMethodNames = new Dictionary<DAOMethod, string>
        {
            { DAOMethod.SetProcessDataExtraDoc, "SetSetProcessDataExtraDoc" },
            { DAOMethod.InsertDFeResult, "AddDFeResult" },
            { DAOMethod.InsertDFeManifestationResult, "AddDFeManifestationResult" }
        };

        /// <summary>
        /// Runs one query and returns its result. The connection is disposed when the using block
        /// ends, including when the call throws, so a caller never holds it. Unlike Write, this
        /// neither calls OpenConnection nor begins a transaction; the DAO receives the connection
        /// exactly as the provider created it.
        /// </summary>
        private static T Read<T>(Func<IProcessDAO, T> call)
        {
            // The provider is read from the shared DatabaseContext on every call, so each method
            // uses whatever provider is current at that moment.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                return call((IProcessDAO)provider.GetDAO(DAOConst.ProcessDAO, cnn));
            }
        }

        /// <summary>
        /// Adapts a process-DAO call to the general Write. The DAO is built with the transaction,
        /// so every command it runs joins that transaction.
        /// </summary>
        private static void Write(Action<IProcessDAO> call)
        {
            Write((provider, cnn, tran) => call((IProcessDAO)provider.GetDAO(DAOConst.ProcessDAO, cnn, tran)));
        }

        /// <summary>
        /// The order is fixed: create, open, begin, run, commit. If the call throws,
        /// CommitTransaction is never reached and the exception leaves through the using block,
        /// which disposes the connection. Every DAO the call builds from the provider, the
        /// connection and the transaction shares this one unit of work.
        /// </summary>
        private static void Write(Action<IProvider, IDbConnection, IDbTransaction> call)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                IDbTransaction tran = provider.BeginTransaction(cnn);
                call(provider, cnn, tran);
                // Reached only after the call has returned normally.
                provider.CommitTransaction(tran);
            }
        }

        public bool HasPendingADeProcess(long logDocId)
        {
            return Read(dao => dao.HasPendingADeProcess(logDocId));
        }

        public NewProcessVO GetProcess(long processID)
        {
            return Read(dao => dao.GetProcess(processID));
        }

        public NewProcessStatus GetProcessStatus(long processID)
        {
            return Read(dao => dao.GetProcessStatus(processID));
        }

        public NewProcessVO GetProcessWithoutProcessData(long processID)
        {
            return Read(dao => dao.GetProcessWithoutProcessData(processID));
        }

        public NewProcessVO GetProcessWithoutLogDocument(long processID)
        {
            return Read(dao => dao.GetProcessWithoutLogDocument(processID));
        }

        public NewProcessVO GetProcess(string documentKey, ProcessorEnum processorType)
        {
            return Read(dao => dao.GetProcess(documentKey, processorType));
        }

        public NewProcessVO GetProcess(long logDocID, ProcessorEnum processorType, LogDocumentStatusEnum status)
        {
            return Read(dao => dao.GetProcess(logDocID, processorType, status));
        }

        public NewProcessVO GetSendProcessByProcessDataId(long processDataID, bool forceEpec)
        {
            return Read(dao => dao.GetSendProcessByProcessDataId(processDataID, forceEpec));
        }

        public NewProcessVO GetProcess(long logDocID, LogDocumentStatusEnum status)
        {
            return Read(dao => dao.GetProcess(logDocID, status));
        }

        public NewProcessVO GetProcessForLastLogStatus(long logDocID, ProcessorEnum kind)
        {
            return Read(dao => dao.GetProcessForLastLogStatus(logDocID, kind));
        }

        public long GetProcessId(long logDocID, LogDocumentStatusEnum status)
        {
            return Read(dao => dao.GetProcessId(logDocID, status));
        }

        /// <summary>
        /// Returns the id found by the DAO's GetProcess overload that takes the list of statuses.
        /// </summary>
        public long GetProcessId(long logDocID, List<LogDocumentStatusEnum> status)
        {
            return Read(dao => dao.GetProcess(logDocID, status));
        }

        public string GetInputFileNameByDocumentKey(string documentKey, List<ProcessorEnum> processTypeList, bool isEntryjob)
        {
            return Read(dao => dao.GetInputFileNameByDocumentKey(documentKey, processTypeList, isEntryjob));
        }

        /// <summary>
        /// This overload and the one below both return an id and differ only in the order of their
        /// parameters: here the log document comes first, there the processor kind comes first and
        /// the second argument is a process data id.
        /// </summary>
        public long GetProcess(long logDocID, ProcessorEnum processorType)
        {
            return Read(dao => dao.GetProcess(logDocID, processorType));
        }

        public long GetProcess(ProcessorEnum processorType, long processDataId)
        {
            return Read(dao => dao.GetProcess(processorType, processDataId));
        }

        public long GetProcessWithProcessData(long logDocID, ProcessorEnum processorType)
        {
            return Read(dao => dao.GetProcessWithProcessData(logDocID, processorType));
        }

        public long GetProcessWithProcessData(long logDocID)
        {
            return Read(dao => dao.GetProcessWithProcessData(logDocID));
        }

        public long GetProcessWithProcessDataAuthorized(long logDocID)
        {
            return Read(dao => dao.GetProcessWithProcessDataAuthorized(logDocID));
        }

        public long GetProcessByMessage(long logDocID, MessageFactoryType msgKind, int msgCode)
        {
            return Read(dao => dao.GetProcessByMessage(logDocID, msgKind, msgCode));
        }

        public string GetInputFileNameByNdocAndSerie(int nCTIni, short serie, List<ProcessorEnum> processTypeList)
        {
            return Read(dao => dao.GetInputFileNameByNdocAndSerie(nCTIni, serie, processTypeList));
        }

        public List<SefazServiceStatusVO> GetSefazServiceStatusConsultItens()
        {
            return Read(dao => dao.GetSefazServiceStatusConsultItens());
        }

        public void SetProcess(NewProcessVO process)
        {
            Write(dao => dao.SetProcess(process));
        }

        public void SetProcessStatus(long processId, NewProcessStatus newStatus)
        {
            Write(dao => dao.SetProcessStatus(processId, newStatus));
        }

        /// <summary>
        /// All the ids are updated by one DAO call in one transaction, so the commit covers either
        /// every change that call makes or none of them.
        /// </summary>
        public void SetProcessStatus(List<long> processIds, NewProcessStatus newStatus)
        {
            Write(dao => dao.SetProcessStatus(processIds, newStatus));
        }

        public void SetProcessStartDate(NewProcessVO process)
        {
            Write(dao => dao.SetProcessStartDate(process));
        }

        public void SetProcessDocSearchProtocol(long processId, string docSearchProtocol)
        {
            Write(dao => dao.SetProcessDocSearchProtocol(processId, docSearchProtocol));
        }

        public void SetProcessData(NewProcessVO process)
        {
            Write(dao => dao.SetProcessData(process));
        }

        public void UpdateProcessConnection(long docId, long connectionId)
        {
            Write(dao => dao.UpdateProcessConnection(docId, connectionId));
        }

        public void UpdateProcessLogdocid(long processId, long logDocId)
        {
            Write(dao => dao.UpdateProcessLogdocid(processId, logDocId));
        }

        public bool FindConfigDFeByCnpj(string cnpj, DFeDocumentKindEnum documentKind)
        {
            return Read(dao => dao.FindConfigDFeByCnpj(cnpj, documentKind));
        }

        public void UpdateSefazServiceStatusConsultItens(List<SefazServiceStatusVO> consults)
        {
            Write(dao => dao.UpdateSefazServiceStatusConsultItens(consults));
        }

        public void InsertSefazStatusConsult(SefazStatusConsultVO consultStatus)
        {
            Write(dao => dao.InsertSefazStatusConsult(consultStatus));
        }

        public void UpdateSefazStatusConsult(SefazStatusConsultVO consultStatus)
        {
            Write(dao => dao.UpdateSefazStatusConsult(consultStatus));
        }

        public void InsertSefazServiceStatusConsult(List<SefazServiceStatusVO> consultList)
        {
            Write(dao => dao.InsertSefazServiceStatusConsult(consultList));
        }

        public SefazStatusConsultVO FindRegisterPendingConsultByKey(string documentKey)
        {
            return Read(dao => dao.FindRegisterPendingConsultByKey(documentKey));
        }

        public List<NewProcessVO> GetPendingOriginalProcess(int jobID, bool events)
        {
            return Read(dao => dao.GetPendingOriginalProcess(jobID, events));
        }

        /// <summary>
        /// The id list is passed to the DAO as the caller's text, unchanged.
        /// </summary>
        public List<NewProcessVO> GetPendingReceptionProcess(string processIDList, bool isRecovery)
        {
            return Read(dao => dao.GetPendingReceptionProcess(processIDList, isRecovery));
        }

        public List<NewProcessVO> GetPendingEventsReceptionProcess(string processIDList, bool isRecovery)
        {
            return Read(dao => dao.GetPendingEventsReceptionProcess(processIDList, isRecovery));
        }

        public List<NewProcessVO> GetPendingProcess(int jobID)
        {
            return Read(dao => dao.GetPendingProcess(jobID));
        }

        public List<NewProcessVO> GetPendingEventsProcess(int jobID)
        {
            return Read(dao => dao.GetPendingEventsProcess(jobID));
        }

        public List<NewProcessVO> GetPendingFormsReceiveProcess(int jobID)
        {
            return Read(dao => dao.GetPendingFormsReceiveProcess(jobID));
        }

        public List<NewProcessVO> GetPendingEPECPrintProcess(int jobID)
        {
            return Read(dao => dao.GetPendingEPECPrintProcess(jobID));
        }

        public List<NewProcessVO> GetPendingColdUpdateProcess(int jobID)
        {
            return Read(dao => dao.GetPendingColdUpdateProcess(jobID));
        }

        public List<NewProcessVO> GetPendingColdUpdateRelatedProcess(int jobID)
        {
            return Read(dao => dao.GetPendingColdUpdateRelatedProcess(jobID));
        }

        public List<NewProcessVO> GetPendingProcessWithoutLogDocument(int jobID)
        {
            return Read(dao => dao.GetPendingProcessWithoutLogDocument(jobID));
        }

        public List<NewProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, bool events)
        {
            return Read(dao => dao.GetPendingProcess(lstJobs, events));
        }

        public Queue<NewProcessVO> GetPendingB2BProcess(List<int> jobIdList)
        {
            // These B2B lookups return the DAO's Queue as it is, so the caller takes the processes
            // in the order the DAO queued them.
            return Read(dao => dao.GetPendingB2BProcess(jobIdList));
        }

        public Queue<NewProcessVO> GetPendingB2BAlertProcess(List<int> jobIdList)
        {
            return Read(dao => dao.GetPendingB2BAlertProcess(jobIdList));
        }

        public void ReturnB2BProcessStatusToNotProcessed()
        {
            Write(dao => dao.ReturnB2BProcessStatusToNotProcessed());
        }

        public Queue<NewProcessVO> GetPendingB2BDirectoryProcess()
        {
            return Read(dao => dao.GetPendingB2BDirectoryProcess());
        }

        public void RemoveProcess(long processId)
        {
            // Like every writer here, the removal commits on its own; a caller that removes
            // several processes with separate calls gets one commit per call.
            Write(dao => dao.RemoveProcess(processId));
        }

        public ProcessorEnum GetProcessType(long processID)
        {
            return Read(dao => dao.GetProcessType(processID));
        }

        public List<NewProcessVO> GetProcessList(long logDocId, params ProcessorEnum[] processorTypes)
        {
            // Because of params, a call with no processor kinds passes an empty array, not null,
            // to the DAO.
            return Read(dao => dao.GetProcessList(logDocId, processorTypes));
        }

        public List<long> GetProcessIdList(long logDocId, NewProcessStatus status, params ProcessorEnum[] processorTypes)
        {
            return Read(dao => dao.GetProcessIdList(logDocId, status, processorTypes));
        }

        public void InsertPrintControlDocument(PrintControlDocumentContext ctxWay)
        {
            Write(dao => dao.InsertPrintControlDocument(ctxWay));
        }

        public void DeleteParcelPrintControlDocument(PrintControlDocumentContext ctxWay)
        {
            Write(dao => dao.DeleteParcelPrintControlDocument(ctxWay));
        }

        public DataTable FindProcessed(DatabaseManagementFilterVO filter, bool isJobEntry)
        {
            return Read(dao => dao.FindProcessed(filter, isJobEntry));
        }

        public DataTable FindLots(DateTime startDate, int jobId, long lotId)
        {
            return Read(dao => dao.FindLots(startDate, jobId, lotId));
        }

        public string GetLotsProcessID(long lotId)
        {
            return Read(dao => dao.GetLotsProcessID(lotId));
        }

        public string GetNRegEPEC(long logDocId)
        {
            return Read(dao => dao.GetNRegEPEC(logDocId));
        }

        public bool HasProcess(long logDocId, ProcessorEnum processorType, NewProcessStatus status)
        {
            return Read(dao => dao.HasProcess(logDocId, processorType, status));
        }

        public bool HasNullifyProcess(long logDocId)
        {
            return Read(dao => dao.HasNullifyProcess(logDocId));
        }

        /// <summary>
        /// The three reset methods differ only in which executor ids they take; each resets its
        /// list in a single transaction.
        /// </summary>
        public void ResetProcessByEventExecutorId(List<int> eventExecutorIdList)
        {
            Write(dao => dao.ResetProcessByEventExecutorId(eventExecutorIdList));
        }

        public void ResetProcessByEntryExecutorId(List<int> entryExecutorIdList)
        {
            Write(dao => dao.ResetProcessByEntryExecutorId(entryExecutorIdList));
        }

        public void ResetProcessByExecutorId(List<int> executorIdList)
        {
            Write(dao => dao.ResetProcessByExecutorId(executorIdList));
        }

        public List<NewProcessVO> GetPendingEntryProcess(List<int> jobId)
        {
            return Read(dao => dao.GetPendingEntryProcess(jobId));
        }

        public List<NewProcessVO> GetPendingEntryStatusValidationProcess(long jobId)
        {
            return Read(dao => dao.GetPendingEntryStatusValidationProcess(jobId));
        }

        public void FinalizeWaitingProcess(long logDocId, NewProcessStatus status)
        {
            Write(dao => dao.FinalizeWaitingProcess(logDocId, status));
        }

        public void RemoveProcessData(long processDataId)
        {
            Write(dao => dao.RemoveProcessData(processDataId));
        }

        public void RemoveLot(long lotId)
        {
            Write(dao => dao.RemoveLot(lotId));
        }

        /// <summary>
        /// As with GetProcessList, kinds arrives as an empty array when the caller names none.
        /// </summary>
        public List<long> GetPendingProcessByKind(long logDocId, params ProcessorEnum[] kinds)
        {
            return Read(dao => dao.GetPendingProcessByKind(logDocId, kinds));
        }

        public List<long> GetPendingProcessForConnectionIdByKind(ProcessorEnum kind)
        {
            return Read(dao => dao.GetPendingProcessForConnectionIdByKind(kind));
        }

        public List<String> FindEpecPendingConciliation(long documentId)
        {
            return Read(dao => dao.FindEpecPendingConciliation(documentId));
        }

        public List<NewProcessVO> GetPendingProcessByExecutor(long executorID, long sinceId)
        {
            return Read(dao => dao.GetPendingProcessByExecutor(executorID, sinceId));
        }

        public List<NewProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            return Read(dao => dao.GetProcessRejectedForAutomaticReprocess(executorId, timeBetweenAttempts, numberOfAttempts, cStats));
        }

        public List<NewProcessVO> GetEntryProcessRejectedForAutomaticReprocess(List<int> jobIds, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            return Read(dao => dao.GetEntryProcessRejectedForAutomaticReprocess(jobIds, timeBetweenAttempts, numberOfAttempts, cStats));
        }

        public string GetDocumentLegacyFromProcessData(long processDataId)
        {
            return Read(dao => dao.GetDocumentLegacyFromProcessData(processDataId));
        }

        public NewProcessVO GetSendProcessWaitingAuditorNFe(long logDocId, long jobId)
        {
            return Read(dao => dao.GetSendProcessWaitingAuditorNFe(logDocId, jobId));
        }

        public List<NewProcessVO> GetEPECPendingSyncProcess(long jobId, int timeBetweenAttempts, int numberOfAttempts)
        {
            return Read(dao => dao.GetEPECPendingSyncProcess(jobId, timeBetweenAttempts, numberOfAttempts));
        }

        public long GetLastReceptEventIntegationProcess(long logDocId, EventEnum eventType, int nSeq)
        {
            return Read(dao => dao.GetLastReceptEventIntegationProcess(logDocId, eventType, nSeq));
        }

        public List<long> GetProcessIdsDiscardForIntegration(List<long> processIds)
        {
            return Read(dao => dao.GetProcessIdsDiscardForIntegration(processIds));
        }

        public List<NewProcessVO> GetProcessCancelRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            return Read(dao => dao.GetProcessCancelRejectedForAutomaticReprocess(executorId, timeBetweenAttempts, numberOfAttempts, cStats));
        }

        public bool AllowReprocessB2BErrorStatus()
        {
            return Read(dao => dao.AllowReprocessB2BErrorStatus());
        }

        public List<NewProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId)
        {
            return Read(dao => dao.GetProcessRejectedForAutomaticReprocess(executorId));
        }

        public List<long> GetEntryProcessRejectedForAutomaticReprocess(List<int> jobIds)
        {
            return Read(dao => dao.GetEntryProcessRejectedForAutomaticReprocess(jobIds));
        }

        public void InsertRecopiProcesses(List<RecopiDTO> processes)
        {
            Write(dao => dao.InsertRecopiProcesses(processes));
        }

        public List<RecopiVO> FindRecopiRequestsToProcess(int documentQuantity, List<int> jobIdList)
        {
            return Read(dao => dao.FindRecopiRequestsToProcess(documentQuantity, jobIdList));
        }

        public void UpdateRecopiRequest(RecopiVO request)
        {
            Write(dao => dao.UpdateRecopiRequest(request));
        }

        public void ResetRecopiInProcessRegisters()
        {
            Write(dao => dao.ResetRecopiInProcessRegisters());
        }

        public void UpdateRecopiStatus(long id, RecopiStatusEnum status)
        {
            Write(dao => dao.UpdateRecopiStatus(id, status));
        }

        public int CountAllRecopiDocumentsManager(RecopiDocumentsManagerFilterVO filterData)
        {
            // Counting and finding take the same filter object, so a caller can size a page with
            // the count and then fetch the rows under the same conditions.
            return Read(dao => dao.CountAllRecopiDocumentsManager(filterData));
        }

        public List<RecopiVO> FindAllRecopiDocumentsManager(RecopiDocumentsManagerFilterVO filterData)
        {
            return Read(dao => dao.FindAllRecopiDocumentsManager(filterData));
        }

        public bool HasPendingProcessesForLogDocument(long logDocId)
        {
            return Read(dao => dao.HasPendingProcessesForLogDocument(logDocId));
        }

        public NewProcessVO GetProcessAuthorized(string documentKey, ProcessorEnum processorType)
        {
            return Read(dao => dao.GetProcessAuthorized(documentKey, processorType));
        }

        public NewProcessVO GetProcessAuthorizedWithTicket(string documentKey, ProcessorEnum processorType, LogDocumentStatusVO ticketStatus)
        {
            return Read(dao => dao.GetProcessAuthorizedWithTicket(documentKey, processorType, ticketStatus));
        }

        public void UpdateEntryFormsSendProcess(NewProcessVO process)
        {
            Write(dao => dao.UpdateEntryFormsSendProcess(process));
        }

        public long GetProcessWithProcessDataAsc(long logDocID)
        {
            return Read(dao => dao.GetProcessWithProcessDataAsc(logDocID));
        }

        public NewProcessVO GetProcessByKindAndJob(int id, ProcessorEnum kind)
        {
            return Read(dao => dao.GetProcessByKindAndJob(id, kind));
        }

        public List<NewProcessVO> GetProcessList(string documentKey, ProcessorEnum processorType)
        {
            return Read(dao => dao.GetProcessList(documentKey, processorType));
        }

        public void AddSoap(SoapVO soap)
        {
            Write(dao => dao.AddSoap(soap));
        }

        public void InsertMdfeConsultNotClosed(MdfeConsultNotClosedVO consultMdfeNotClosed)
        {
            Write(dao => dao.InsertMdfeConsultNotClosed(consultMdfeNotClosed));
        }

        public MdfeConsultNotClosedVO FindRegisterPendingConsultByRegistryProcessId(long processId)
        {
            return Read(dao => dao.FindRegisterPendingConsultByRegistryProcessId(processId));
        }

        public void UpdateMdfeConsultNotClosed(MdfeConsultNotClosedVO consult)
        {
            Write(dao => dao.UpdateMdfeConsultNotClosed(consult));
        }

        public long AddProcess(NewProcessVO process)
        {
            long processId = 0;
            // The id is assigned inside the closure and read only after Write has returned, that
            // is, after the commit; if Write throws, this method throws and no id is returned.
            Write(dao => processId = dao.AddProcess(process));
            return processId;
        }

        /// <summary>
        /// The registry process first, then the processes that hang on it, in one transaction; a process
        /// whose log document is not stored yet (LogDocId below 1, LogDoc set) has it stored first.
        /// </summary>
        public void AddProcess(NewProcessVO process, List<NewProcessVO> lstProcess)
        {
            Write((provider, cnn, tran) =>
            {
                var dao = (IProcessDAO)provider.GetDAO(DAOConst.ProcessDAO, cnn, tran);
                // The registry process's log document is stored before the process itself, so the
                // LogDocId that InsertLogDocument fills in is already set when AddProcess writes
                // the row.
                InsertLogDocument(provider, cnn, tran, process);
                long registryProcessId = dao.AddProcess(process);
                // Each child takes the id just returned for the registry process before it is
                // inserted. With an empty list only the registry process is stored; a null list
                // throws inside the transaction, so the registry process is not committed either.
                foreach (NewProcessVO child in lstProcess)
                {
                    child.RegistryProcessID = registryProcessId;
                    InsertLogDocument(provider, cnn, tran, child);
                    dao.AddProcess(child);
                }
            });
        }

        public void AddProcess(long registryProcessID, List<NewProcessVO> lstProcess)
        {
            Write((provider, cnn, tran) =>
            {
                var dao = (IProcessDAO)provider.GetDAO(DAOConst.ProcessDAO, cnn, tran);
                // The stored registry process (database input) is done with its processes, as a file's is stored done.
                dao.SetProcessStatus(registryProcessID, NewProcessStatus.Processed);
                // Each process is linked to the given registry id and has its pending log document
                // stored before the insert. An empty list still commits the Processed status of
                // the registry process.
                foreach (NewProcessVO process in lstProcess)
                {
                    process.RegistryProcessID = registryProcessID;
                    InsertLogDocument(provider, cnn, tran, process);
                    dao.AddProcess(process);
                }
            });
        }

        /// <summary>
        /// Stores the process's new log document with its SendPendency status, as
        /// LogDocumentService.InsertLogDocument does, and gives the process its id.
        /// </summary>
        private static void InsertLogDocument(IProvider provider, IDbConnection cnn, IDbTransaction tran, NewProcessVO process)
        {
            // A process that already has a log document id of 1 or more, or has no LogDoc to
            // store, is left as it is. For example, LogDocId 0 with LogDoc set is stored; LogDocId
            // 42 is skipped.
            if (process.LogDocId >= 1 || process.LogDoc == null)
                return;

            var logDocumentDAO = (ILogDocumentDAO)provider.GetDAO(DAOConst.LogDocumentDAO, cnn, tran);
            // DocumentId is read from LogDoc after this call, so whatever id the DAO leaves on the
            // VO is the one the status row and the process receive.
            logDocumentDAO.InsertorUpdateLogDocument(process.LogDoc);
            // The status row copies the log document's own process id, document id and date; its
            // StatusDate is the document date, not the current time.
            var status = new LogDocumentStatusVO
            {
                Kind = LogDocumentStatusEnum.SendPendency,
                ProcessId = process.LogDoc.ProcessID,
                DocumentId = process.LogDoc.DocumentId,
                StatusDate = process.LogDoc.DocumentDate
            };
            logDocumentDAO.InsertLogMessageStatus(status);
            // The document's last interaction is set to that same date.
            logDocumentDAO.UpdateLastInteraction(status.DocumentId, status.StatusDate);
            // Once the process carries this id, the insert that follows writes it, and a second
            // pass over the same process returns early at the first check when the id is 1 or
            // more.
            process.LogDocId = process.LogDoc.DocumentId;
        }

        /// <summary>
        /// Every process in the list is inserted in one transaction as it stands: no registry link
        /// is set and no LogDoc is stored, unlike the overloads above.
        /// </summary>
        public void AddProcess(List<NewProcessVO> lstProcess)
        {
            Write(dao => lstProcess.ForEach(process => dao.AddProcess(process)));
        }

        /// <summary>
        /// The process's return XML is its AutXml.
        /// </summary>
        public void SetProcessDataRetXml(NewProcessVO process)
        {
            // The process supplies the job, the process data id and the XML.
            Write(dao => dao.SetProcessDataRetXml(process.JobID, process.ProcessDataID, process.AutXml));
        }

        public void SetProcessDataRetXml(int jobId, long processDataId, string xml)
        {
            Write(dao => dao.SetProcessDataRetXml(jobId, processDataId, xml));
        }

        public void SetProcessDataExtraDoc(int jobId, long processDataId, string xml)
        {
            // Goes to the same doubled DAO method name that InvocationMethodNames maps
            // SetProcessDataExtraDoc to.
            Write(dao => dao.SetSetProcessDataExtraDoc(jobId, processDataId, xml));
        }

        public void InsertDFeReturns(string cnpj, long nsu, int documentKind, int consultType, bool storeReturn, string xmlReturned, short consultKind, string sendXml, string fileName, string tracking, bool procDistDFe = false)
        {
            // Uses the DFe result DAO rather than the process DAO, in a transaction of its own;
            // procDistDFe defaults to false.
            Write((provider, cnn, tran) => ((IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, cnn, tran))
                .InsertDFeReturns(cnpj, nsu, documentKind, consultType, storeReturn, xmlReturned, consultKind, sendXml, fileName, tracking, procDistDFe));
        }

        /// <summary>
        /// The lot is recorded with its processes, and each process saved as its caller left it, in one transaction.
        /// </summary>
        public void AddLotAndSetProcess(LotVO lot, List<NewProcessVO> lstProcess)
        {
            // The lot is added through the log DAO before any process is saved. Both DAOs share
            // the connection and the transaction, so the lot and the process updates commit
            // together.
            Write((provider, cnn, tran) =>
            {
                ((ILogDAO)provider.GetDAO(DAOConst.LogDAO, cnn, tran)).AddLot(lot);
                IProcessDAO dao = (IProcessDAO)provider.GetDAO(DAOConst.ProcessDAO, cnn, tran);
                lstProcess.ForEach(process => dao.SetProcess(process));
            });
        }

        public DataTable FindEventsLots(DateTime startDate, int jobId, long lotId)
        {
            // Forwards to the DAO's FindLotsEvents.
            return Read(dao => dao.FindLotsEvents(startDate, jobId, lotId));
        }

        public void ResetProcess(int jobId)
        {
            Write(dao => dao.ResetProcess(jobId));
        }

        public void UpdateAwaitingIntegrations(NewProcessStatus newProcessStatus, List<long> logDocIdList)
        {
            // Forwards to the DAO's UpdateAwaitingIntegration with the status and the log document
            // ids.
            Write(dao => dao.UpdateAwaitingIntegration(newProcessStatus, logDocIdList));
        }

        /// <summary>
        /// Read cannot be used here because C# does not let a lambda capture ref parameters; the
        /// connection is therefore handled inline, with no transaction, and the DAO fills the
        /// caller's two lists through ref.
        /// </summary>
        public long GetProcessRejectedForAutomaticIntegration(long jobId, bool integrateDocumentsAtTheEndOfTheMonth, short NumberOfDaysByIntegration, ref List<long> processIdsIntegration, ref List<long> processIdsRemove)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IProcessDAO dao = (IProcessDAO)provider.GetDAO(DAOConst.ProcessDAO, cnn);
                return dao.GetProcessRejectedForAutomaticIntegration(jobId, integrateDocumentsAtTheEndOfTheMonth, NumberOfDaysByIntegration, ref processIdsIntegration, ref processIdsRemove);
            }
        }

        /// <summary>
        /// Written inline for the same ref-parameter reason; the DAO fills processIdsReprocess for
        /// the caller.
        /// </summary>
        public long GetProcessB2BForAutomaticReprocess(long jobId, int B2BErrorMaxAttempt, int B2BErrorIntervalAttempt, ref List<long> processIdsReprocess)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IProcessDAO dao = (IProcessDAO)provider.GetDAO(DAOConst.ProcessDAO, cnn);
                return dao.GetProcessB2BForAutomaticReprocess(jobId, B2BErrorMaxAttempt, B2BErrorIntervalAttempt, ref processIdsReprocess);
            }
        }

        /// <summary>
        /// A Recopi request outside the jobs the caller may see is not found.
        /// </summary>
        public RecopiVO FindRecopiDocumentById(long id, IList<long> allowedJobIds)
        {
            // A found request is returned only if its job is among the allowed ones. For example,
            // JobId 7 with allowed jobs {3, 5} gives null. When nothing is found, the && stops
            // before allowedJobIds is touched.
            RecopiVO request = Read(dao => dao.FindRecopiDocumentById(id));
            return request != null && allowedJobIds.Contains(request.JobId) ? request : null;
        }

        /// <summary>
        /// Runs the items in their order in one transaction: each goes to the first DAO that has a public
        /// method of the item's name taking its parameters. Nothing is committed when one fails; once
        /// committed, the list is emptied, so that the caller's next calls are not run again.
        /// </summary>
        public void InvokeDAOMethods(List<DAOMethodInvocationItem> methodsToInvoke)
        {
            // A null or empty list returns before any connection is created.
            if (methodsToInvoke == null || methodsToInvoke.Count == 0)
                return;

            // The statistics items (no single DAO method) are built first: building them reads the log documents, which
            // waits on this transaction's locks once it is open.
            var statistics = new Dictionary<DAOMethodInvocationItem, List<JalvaTec.eForms.Services.Business.Statistics.StatisticsItemVO>>();
            // The first pass runs outside the transaction and records only the statistics items.
            // Every other item is left for the reflection lookup in the second pass.
            foreach (DAOMethodInvocationItem item in methodsToInvoke)
            {
                // Missing parameters are treated as an empty array here and in the second pass, so
                // an item with no parameters matches only a DAO method that takes none.
                object[] parameters = item.Parameters ?? new object[0];
                var statisticsItems = new List<JalvaTec.eForms.Services.Business.Statistics.StatisticsItemVO>();
                // This kind already carries a finished statistics item as its first parameter.
                if (item.Method == DAOMethod.InsertOrUpdateStatisticsItem)
                    statisticsItems.Add((JalvaTec.eForms.Services.Business.Statistics.StatisticsItemVO)parameters[0]);
                else if (item.Method == DAOMethod.InsertStatisticsCancelStatus || item.Method == DAOMethod.InsertStatisticsCloseStatus)
                    // (xml, key, isNFe, document type, job, log document, tpAmb): the document's item as cancelled or closed.
                    statisticsItems.Add(new JalvaTec.eForms.Services.Business.Statistics.StatisticsItemVO((string)parameters[0], (string)parameters[1],
                        item.Method == DAOMethod.InsertStatisticsCancelStatus ? JalvaTec.eForms.Services.Business.Statistics.StatisticsStatus.Cancelled : JalvaTec.eForms.Services.Business.Statistics.StatisticsStatus.Closed, (bool)parameters[2], (JalvaTec.eForms.Services.Business.Statistics.StatisticsDocumentType)parameters[3],
                        (JalvaTec.eForms.VO.Job.TorrelioJobVO)parameters[4], Convert.ToInt32(parameters[6]), Convert.ToInt64(parameters[5])));
                else if (item.Method == DAOMethod.InsertNullifyStatisticsItems)
                    // (nullification answer, isNFe, job, tpAmb): one nullified item a number of the range.
                    statisticsItems.AddRange(new JalvaTec.eForms.Services.Business.Statistics.StatisticsServiceImpl().CreateNullifyStatisticsItems((string)parameters[0],
                        (bool)parameters[1], Convert.ToInt64(parameters[2]), Convert.ToInt32(parameters[3])));
                // The nullify entry is kept even when the range gives no items, so the second pass
                // does nothing for it instead of searching the DAOs for a method of that name;
                // each of the other statistics kinds always adds exactly one item.
                if (statisticsItems.Count > 0 || item.Method == DAOMethod.InsertNullifyStatisticsItems)
                    statistics[item] = statisticsItems;
            }

            Write((provider, cnn, tran) =>
            {
                // DAOs are cached by key for this transaction, and a key without a DAO is cached
                // as null, so GetDAO is tried at most once per key in each call.
                var daos = new Dictionary<string, IDatabaseDAO>();
                foreach (DAOMethodInvocationItem item in methodsToInvoke)
                {
                    object[] parameters = item.Parameters ?? new object[0];
                    List<JalvaTec.eForms.Services.Business.Statistics.StatisticsItemVO> statisticsItems;
                    // For each statistics item, Exists decides whether it is updated or inserted;
                    // continue skips the reflection search for this item.
                    if (statistics.TryGetValue(item, out statisticsItems))
                    {
                        // The statistics service's insert-or-update, no single DAO method: in this transaction.
                        var statisticsDAO = (JalvaTec.eForms.Services.DAO.IStatisticsDAO)provider.GetDAO(DAOConst.StatisticsDAO, cnn, tran);
                        foreach (var statisticsItem in statisticsItems)
                        {
                            if (statisticsDAO.Exists(statisticsItem))
                                statisticsDAO.UpdateStatisticsItem(statisticsItem);
                            else
                                statisticsDAO.InsertStatisticsItem(statisticsItem);
                        }
                        continue;
                    }
                    string methodName;
                    // The mapped name is used when there is one, for example
                    // InsertDFeManifestationResult becomes AddDFeManifestationResult; otherwise
                    // the enum member's own name is searched.
                    if (!InvocationMethodNames.TryGetValue(item.Method, out methodName))
                        methodName = item.Method.ToString();

                    MethodInfo method = null;
                    IDatabaseDAO target = null;
                    // Keys are tried in the table's order, so when two DAOs expose a method with
                    // the same name and fitting parameters, the one whose key comes first is the
                    // one called.
                    foreach (string key in InvocationDAOKeys)
                    {
                        IDatabaseDAO dao;
                        if (!daos.TryGetValue(key, out dao))
                        {
                            // A NullReferenceException from GetDAO is taken to mean that this
                            // database has no DAO for the key; any other exception fails the whole
                            // call.
                            try
                            {
                                dao = provider.GetDAO(key, cnn, tran);
                            }
                            catch (NullReferenceException)
                            {
                                // No DAO under this key for the database in use.
                                dao = null;
                            }
                            daos[key] = dao;
                        }
                        if (dao == null)
                            continue;

                        method = FindMethod(dao.GetType(), methodName, parameters);
                        if (method != null)
                        {
                            target = dao;
                            break;
                        }
                    }

                    // An item that no DAO can run throws inside the transaction, so none of the
                    // items before it are committed. The message gives the method name and the
                    // number of parameters.
                    if (method == null)
                        throw new InvalidOperationException(string.Format("Nenhum DAO executa o método {0} com {1} parâmetro(s).", methodName, parameters.Length));

                    try
                    {
                        // Reflection wraps any exception the DAO throws in a
                        // TargetInvocationException.
                        method.Invoke(target, parameters);
                    }
                    catch (TargetInvocationException ex) when (ex.InnerException != null)
                    {
                        // The DAO's own exception is rethrown with its original stack trace, so
                        // callers catching database exceptions see that exception and not the
                        // reflection wrapper.
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                }
            });
            // The list is cleared only after Write has committed; if anything threw, the caller's
            // list keeps all of its items.
            methodsToInvoke.Clear();
        }

        /// <summary>
        /// Looks only at public instance methods with this exact name. When two overloads both
        /// accept the arguments, the one taken depends on the order in which GetMethods returns
        /// them.
        /// </summary>
        private static MethodInfo FindMethod(Type daoType, string name, object[] parameters)
        {
            return daoType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == name)
                .FirstOrDefault(m =>
                {
                    ParameterInfo[] declared = m.GetParameters();
                    // The counts must match exactly, so a method with optional trailing parameters
                    // is only found when the item supplies every argument.
                    if (declared.Length != parameters.Length)
                        return false;
                    for (int i = 0; i < declared.Length; i++)
                    {
                        Type type = declared[i].ParameterType;
                        object value = parameters[i];
                        // A null argument fits a reference type or a Nullable, but not a plain
                        // value type. A non-null argument must be an instance of the declared type
                        // with no conversion, so a boxed int of 5 does not fit a long parameter
                        // and that overload is rejected.
                        if (value == null ? (type.IsValueType && Nullable.GetUnderlyingType(type) == null) : !type.IsInstanceOfType(value))
                            return false;
                    }
                    return true;
                });
        }
    }
}
