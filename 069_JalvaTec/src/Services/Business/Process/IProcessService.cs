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
using JalvaTec.eForms.Services.Business.MDFeConsultNotClosed;

namespace JalvaTec.Services.Business.Process
{
    /// <summary>
    /// Contract for processes, their data, lots, pending queues, retries and the automatic
    /// reprocess and integration jobs.
    /// </summary>
    public interface IProcessService : IBusinessService
    {
        bool HasPendingADeProcess(long logDocId);

        #region Process

        /// <summary>
        /// Loads the full process. The two variants below skip the ProcessData or the LogDocument.
        /// </summary>
        NewProcessVO GetProcess(long processID);
        /// <summary>
        /// <[b]>Recupera o processo pelo ID</[b]>
        /// Carrega o status do processo pra melhorar a performance
        /// </summary>
        /// <param name="processID"></param>
        /// <returns></returns>
        NewProcessStatus GetProcessStatus(long processID);
        NewProcessVO GetProcessWithoutProcessData(long processID);
        NewProcessVO GetProcessWithoutLogDocument(long processID);
        NewProcessVO GetProcess(string documentKey, ProcessorEnum processorType);
        /// <summary>
        /// Returns the process object, while GetProcess(long, ProcessorEnum) further down returns
        /// only a long.
        /// </summary>
        NewProcessVO GetProcess(long logDocID, ProcessorEnum processorType, LogDocumentStatusEnum status);
        NewProcessVO GetSendProcessByProcessDataId(long processDataID, bool forceEpec);
        NewProcessVO GetProcess(long logDocID, LogDocumentStatusEnum status);
        NewProcessVO GetProcessForLastLogStatus(long logDocID, ProcessorEnum kind);
        long GetProcessId(long logDocID, LogDocumentStatusEnum status);
        /// <summary>
        /// List form of GetProcessId, matching any of the given statuses.
        /// </summary>
        long GetProcessId(long logDocID, List<LogDocumentStatusEnum> status);

        string GetInputFileNameByDocumentKey(string documentKey, List<ProcessorEnum> processTypeList, bool isEntryjob);
        /// <summary>
        /// Takes (long, ProcessorEnum), while the next overload takes (ProcessorEnum, long).
        /// Swapping the argument order selects the other lookup.
        /// </summary>
        long GetProcess(long logDocID, ProcessorEnum processorType);
        long GetProcess(ProcessorEnum processorType, long processDataId);

        long GetProcessWithProcessData(long logDocID, ProcessorEnum processorType);


        long GetProcessWithProcessData(long logDocID);

        long GetProcessWithProcessDataAuthorized(long logDocID);

        long GetProcessByMessage(long logDocID, MessageFactoryType msgKind, int msgCode);
        /// <summary>
        /// Returns a long, while the other AddProcess overloads return void.
        /// </summary>
        long AddProcess(NewProcessVO process);
        string GetInputFileNameByNdocAndSerie(int nCTIni, short serie, List<ProcessorEnum> processTypeList);
        List<SefazServiceStatusVO> GetSefazServiceStatusConsultItens();
        
        /// <summary>
        /// <[b]>Insere um novo processo e o lote associado ao mesmos.</[b]>
        /// Inseri os registros juntos.
        /// </summary>
        /// <param name="process"></param>
        /// <param name="lstProcess"></param>
        void AddProcess(NewProcessVO process, List<NewProcessVO> lstProcess);

        /// <summary>
        /// <[b]>Atualiza os campos sefazAttempts, sernhamaAttempts, cnhamaAttempts e nextAttempt da tabela processo</[b]>
        /// </summary>
        /// <param name="process"></param>
        void SetProcess(NewProcessVO process);
        void SetProcessStatus(long processId, NewProcessStatus newStatus);
        /// <summary>
        /// List form of SetProcessStatus. Every id receives the same NewProcessStatus.
        /// </summary>
        void SetProcessStatus(List<long> processIds, NewProcessStatus newStatus);
        void SetProcessStartDate(NewProcessVO process);
        void SetProcessDocSearchProtocol(long processId, string docSearchProtocol);

        /// <summary>
        /// <[b]>Atualiza os campos xml, fileName e location da tabela processData</[b]>
        /// Busca o ID do ProcessData na propriedade ProcessDataID da classe NewProcessVO
        /// </summary>
        /// <param name="process"></param> 
        void SetProcessData(NewProcessVO process);
        void SetProcessDataRetXml(NewProcessVO process);
        /// <summary>
        /// jobId is int here, while GetSendProcessWaitingAuditorNFe and the Routines methods take a
        /// long jobId.
        /// </summary>
        void SetProcessDataExtraDoc(int jobId, long processDataId, string xml);
        void SetProcessDataRetXml(int jobId, long processDataId, string xml);

        /// <summary>
        /// docId and connectionId are both long, so swapped arguments still compile.
        /// </summary>
        void UpdateProcessConnection(long docId, long connectionId);
        /// <summary>
        /// processId comes first, then logDocId. Both are long.
        /// </summary>
        void UpdateProcessLogdocid(long processId, long logDocId);

        #endregion

        #region Processes Auteur AD

        /// <summary>
        /// <[b]>Insere um novo processo e o lote associado ao mesmos pra cada uma das versões configuradas.</[b]>
        /// As versões devem estar registradas na propriedade JalvaTec.Services.Business.Processor.Sefaz.
        /// A propriedade SefazAttempts deve ser utilizada como controle de tentativas pra esse processo onde
        /// para cada processo registrado é diminuido uma tentativa. No momento que a propriedade SefazAttempts é zerada
        /// e o campo Sefaz.Status estiver como Rejeitado o processo vai ser integrado.
        /// Inseri os registros juntos.
        /// </summary>
        /// <param name="registryProcessID"></param>
        /// <param name="lstProcess"></param>
        void AddProcess(long registryProcessID, List<NewProcessVO> lstProcess);

        /// <summary>
        /// Overload without registryProcessID. It takes only the list of processes.
        /// </summary>
        void AddProcess(List<NewProcessVO> lstProcess);

        #endregion

        #region Sefaz
        bool FindConfigDFeByCnpj(string cnpj, DFeDocumentKindEnum documentKind);

        /// <summary>
        /// documentKind and consultType are int here, although FindConfigDFeByCnpj takes a
        /// DFeDocumentKindEnum. procDistDFe is the only optional parameter and defaults to false.
        /// </summary>
        void InsertDFeReturns(string cnpj
            , long nsu
            , int documentKind
            , int consultType
            , bool storeReturn
            , string xmlReturned
            , short consultKind
            , string sendXml
            , string fileName
            , string tracking
            , bool procDistDFe = false);


        void UpdateSefazServiceStatusConsultItens(List<SefazServiceStatusVO> consults);

        void InsertSefazStatusConsult(SefazStatusConsultVO consultStatus);

        void UpdateSefazStatusConsult(SefazStatusConsultVO consultStatus);

        void InsertSefazServiceStatusConsult(List<SefazServiceStatusVO> consultList);

        SefazStatusConsultVO FindRegisterPendingConsultByKey(string documentKey);

        #endregion

        #region LOT
        /// <summary>
        /// <[b]>Insere um novo processo e o lote associado ao mesmos.</[b]>
        /// Inseri os registros juntos.
        /// </summary>
        /// <param name="lot"></param>
        /// <param name="lstProcess"></param>
        void AddLotAndSetProcess(JalvaTec.Services.Business.Log.LotVO lot, List<NewProcessVO> lstProcess);
        #endregion

        #region FindPending

        /// <summary>
        /// The events flag picks event processes or document processes from the same jobID.
        /// </summary>
        List<NewProcessVO> GetPendingOriginalProcess(int jobID, bool events);
        /// <summary>
        /// Busca todos os processos que estão:
        /// Não processado pra processos que nunca passaram e estão aguardando recepção
        /// Aguardando pra processo que já passaram pela recepção e que não estão aguardando recepção
        /// </summary>
        /// <param name="processIDList"></param>
        /// <returns></returns>
        List<NewProcessVO> GetPendingReceptionProcess(string processIDList, bool isRecovery);
        /// <summary>
        /// Like GetPendingReceptionProcess, it takes the process ids as one string, not as a list.
        /// </summary>
        List<NewProcessVO> GetPendingEventsReceptionProcess(string processIDList, bool isRecovery);

        List<NewProcessVO> GetPendingProcess(int jobID);
        List<NewProcessVO> GetPendingEventsProcess(int jobID);
        List<NewProcessVO> GetPendingFormsReceiveProcess(int jobID);
        List<NewProcessVO> GetPendingEPECPrintProcess(int jobID);
        List<NewProcessVO> GetPendingColdUpdateProcess(int jobID);
        List<NewProcessVO> GetPendingColdUpdateRelatedProcess(int jobID);
        List<NewProcessVO> GetPendingProcessWithoutLogDocument(int jobID);
        /// <summary>
        /// Takes whole TorrelioJobVO objects, unlike the int jobID overloads above.
        /// </summary>
        List<NewProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, bool events);

        /// <summary>
        /// Returns a Queue, so callers dequeue in the order the implementation fills it.
        /// </summary>
        Queue<NewProcessVO> GetPendingB2BProcess(List<int> jobIdList);

        Queue<NewProcessVO> GetPendingB2BAlertProcess(List<int> jobIdList);

        void ReturnB2BProcessStatusToNotProcessed();

        Queue<NewProcessVO> GetPendingB2BDirectoryProcess();

        #endregion

        #region RemoveProcess

        void RemoveProcess(long processId);
        #endregion

                    /// <summary>
                    /// Busca o tipo de processo
                    /// </summary>
                    /// <param name="processID"></param>
                    /// <returns></returns>
                    ProcessorEnum GetProcessType(long processID);

        List<NewProcessVO> GetProcessList(long logDocId, params ProcessorEnum[] processorTypes);
        /// <summary>
        /// processorTypes is params, so a call with no kinds passes an empty array.
        /// </summary>
        List<long> GetProcessIdList(long logDocId, NewProcessStatus status, params ProcessorEnum[] processorTypes);

        void InsertPrintControlDocument(PrintControlDocumentContext ctxWay);

        void DeleteParcelPrintControlDocument(PrintControlDocumentContext ctxWay);

        DataTable FindProcessed(DatabaseManagementFilterVO filter, bool isJobEntry);

        DataTable FindLots(DateTime startDate, int jobId, long lotId);

        DataTable FindEventsLots(DateTime startDate, int jobId, long lotId);

        /// <summary>
        /// Returns the lot's process ids as a single string, not as a list.
        /// </summary>
        string GetLotsProcessID(long lotId);

        string GetNRegEPEC(long logDocId);

        bool HasProcess(long logDocId, ProcessorEnum processorType, NewProcessStatus status);
        bool HasNullifyProcess(long logDocId);
        /// <summary>
        /// The Reset methods narrow by event executor, entry executor, executor list or one job.
        /// </summary>
        void ResetProcessByEventExecutorId(List<int> eventExecutorIdList);
        void ResetProcessByEntryExecutorId(List<int> entryExecutorIdList);
        void ResetProcessByExecutorId(List<int> executorIdList);
        void ResetProcess(int jobId);

        #region EntyFormsSend
        /// <summary>
        /// The parameter is named jobId but is a list of job ids.
        /// </summary>
        List<NewProcessVO> GetPendingEntryProcess(List<int> jobId);
        /// <summary>
        /// Busca um lote de validação de status para job de entrada eletrônica, limitado a 1000 documentos
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        List<NewProcessVO> GetPendingEntryStatusValidationProcess(long jobId);
        /// <summary>
        /// Takes the status to set. It is not fixed to Processed.
        /// </summary>
        void FinalizeWaitingProcess(long logDocId, NewProcessStatus status);
        #endregion

        #region CollaborateurM
        void RemoveProcessData(long processDataId);
        #endregion

        #region Lot 

        void RemoveLot(long lotId);
        #endregion

        #region Auteur AD

        /// <summary>
        /// kinds is params, so a call with no kinds passes an empty array.
        /// </summary>
        List<long> GetPendingProcessByKind(long logDocId, params ProcessorEnum[] kinds);

        List<long> GetPendingProcessForConnectionIdByKind(ProcessorEnum kind);

        List<String> FindEpecPendingConciliation(long documentId);
        #endregion

        #region Radar
        List<NewProcessVO> GetPendingProcessByExecutor(long executorID, long sinceId);
        #endregion

        #region Job Automatic reprocess
        /// <summary>
        /// Busca os processos de entrada ou persona que passaram pelo autor, mas retornam erro de Rejeitado na consulta de retorno sincrona ou assincrona
        /// Dessa forma pode ser reprocessado de forma automatica
        /// </summary>
        /// <param name="executorId">Id da conexão do job do autor</param>
        /// <param name="timeBetweenAttempts">Intervalo em minutos entre as tentativas</param>
        /// <param name="numberOfAttempts">Tentativas de consulta de retorno</param>
        /// <param name="cStats">Status de retorno</param>
        List<NewProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats);
        /// <summary>
        /// Entry counterpart of GetProcessRejectedForAutomaticReprocess, keyed by a list of job
        /// ids. A one-argument overload of this name returns only long ids.
        /// </summary>
        List<NewProcessVO> GetEntryProcessRejectedForAutomaticReprocess(List<int> jobIds, int timeBetweenAttempts, int numberOfAttempts, string cStats);
        #endregion

        #region DAO methods

        /// <summary>
        /// Single entry point for the operations named in DAOMethod. Each item in the list names
        /// one of them.
        /// </summary>
        void InvokeDAOMethods(List<DAOMethodInvocationItem> methodsToInvoke);

        #endregion

        #region ProcessData
        string GetDocumentLegacyFromProcessData(long processDataId);
        #endregion

        #region Mensageria nao concluida

        /// <summary>
        /// jobId is long here, while SetProcessDataExtraDoc takes an int jobId.
        /// </summary>
        NewProcessVO GetSendProcessWaitingAuditorNFe(long logDocId, long jobId);
        #endregion

        #region ROUTINES 
        /// <summary>
        /// Retorna os processos que estão aguardando consulta de sincronização do EPEC.
        /// </summary>
        /// <returns></returns>
        List<NewProcessVO> GetEPECPendingSyncProcess(long jobId, int timeBetweenAttempts, int numberOfAttempts);
        #endregion

        #region Job Automatic integration

        /// <summary>
        /// The status to apply comes first, then the logDocIds it applies to.
        /// </summary>
        void UpdateAwaitingIntegrations(NewProcessStatus newProcessStatus, List<long> logDocIdList);

        /// <summary>
        /// nSeq is the event sequence that goes with eventType.
        /// </summary>
        long GetLastReceptEventIntegationProcess(long logDocId, EventEnum eventType, int nSeq);
        /// <summary>
        /// Busca a mensagem do processo de integração que devera ser integrado ou removido das fila do processador de integração automatico
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="integrateDocumentsAtTheEndOfTheMonth"></param>
        /// <param name="NumberOfDaysByIntegration"></param>
        /// <returns></returns>
        long GetProcessRejectedForAutomaticIntegration(long jobId, bool integrateDocumentsAtTheEndOfTheMonth, short NumberOfDaysByIntegration, ref List<long> processIdsIntegration, ref List<long> processIdsRemove);

        /// <summary>
        /// Takes process ids in and returns a list of process ids.
        /// </summary>
        List<long> GetProcessIdsDiscardForIntegration(List<long> processIds);
        /// <summary>
        /// Busca os processos de cancelamento de entrada ou persona que passaram pelo autor, mas retornam erro de Rejeitado na consulta de retorno sincrona ou assincrona
        /// Dessa forma pode ser reprocessado de forma automatica, a diferença para o job de reprocessamento de recepção é que os processos de cancelamento os dados da nota cancelada podem ser alterados, sendo assim tem que ser reprocessado de forma individual
        /// </summary>
        /// <param name="executorId">Id da conexão do job do autor</param>
        /// <param name="timeBetweenAttempts">Intervalo em minutos entre as tentativas</param>
        /// <param name="numberOfAttempts">Tentativas de consulta de retorno</param>
        /// <param name="cStats">Status de retorno</param>
        List<NewProcessVO> GetProcessCancelRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats);


        #endregion

        #region Job Automatic B2B Error Process
        /// <summary>
        /// processIdsReprocess is passed by ref, so the implementation may replace the caller's
        /// list instance. Read it back through the same variable after the call.
        /// </summary>
        long GetProcessB2BForAutomaticReprocess(long jobId, int B2BErrorMaxAttempt, int B2BErrorIntervalAttempt, ref List<long> processIdsReprocess);

        bool AllowReprocessB2BErrorStatus();
        #endregion

        #region RecepcaoMDfe2
        /// <summary>
        /// Busca os processos de mde que passaram pelo autor, mas retornam erro de Rejeitado na consulta de retorno
        /// Dessa forma, pode ser reprocessado de forma automatica
        /// </summary>
        /// <param name="executorId">Id da conexão do job do autor</param>        
        List<NewProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId);
        #endregion

        #region RecepcaoiPServicos

        /// <summary>
        /// Busca os processos de entry que passaram pelo autor, mas retornam erro de Rejeitado na consulta de retorno é assincrona
        /// Dessa forma, pode ser reprocessado de forma automatica
        /// </summary>
        /// <param name="jobIds">Ids das conexões do job do autor</param>        
        List<long> GetEntryProcessRejectedForAutomaticReprocess(List<int> jobIds);
        #endregion

        #region Recopi

        void InsertRecopiProcesses(List<RecopiDTO> processes);

        /// <summary>
        /// documentQuantity is an int passed together with the job id list for the same lookup.
        /// </summary>
        List<RecopiVO> FindRecopiRequestsToProcess(int documentQuantity, List<int> jobIdList);

        void UpdateRecopiRequest(RecopiVO request);

        void ResetRecopiInProcessRegisters();

        void UpdateRecopiStatus(long id, RecopiStatusEnum status);

        int CountAllRecopiDocumentsManager(RecopiDocumentsManagerFilterVO filterData);

        List<RecopiVO> FindAllRecopiDocumentsManager(RecopiDocumentsManagerFilterVO filterData);

        /// <summary>
        /// allowedJobIds is IList&lt;long&gt;, while the other job id lists in this contract are
        /// List&lt;int&gt;.
        /// </summary>
        RecopiVO FindRecopiDocumentById(long id, IList<long> allowedJobIds);

        #endregion

        #region Job FormsSend

        bool HasPendingProcessesForLogDocument(long logDocId);

        NewProcessVO GetProcessAuthorized(string documentKey, ProcessorEnum processorType);

        /// <summary>
        /// Same as GetProcessAuthorized plus a LogDocumentStatusVO ticket status.
        /// </summary>
        NewProcessVO GetProcessAuthorizedWithTicket(string documentKey, ProcessorEnum processorType, LogDocumentStatusVO ticketStatus);

        #endregion

        void UpdateEntryFormsSendProcess(NewProcessVO process);

        long GetProcessWithProcessDataAsc(long logDocID);

        NewProcessVO GetProcessByKindAndJob(int id, ProcessorEnum kind);

        /// <summary>
        /// Returns every process for the key, while GetProcess(string, ProcessorEnum) returns only
        /// one.
        /// </summary>
        List<NewProcessVO> GetProcessList(string documentKey, ProcessorEnum processorType);

        void AddSoap(SoapVO soap);

        void InsertMdfeConsultNotClosed(MdfeConsultNotClosedVO consultMdfeNotClosed);
        MdfeConsultNotClosedVO FindRegisterPendingConsultByRegistryProcessId(long processId);
        void UpdateMdfeConsultNotClosed(MdfeConsultNotClosedVO consult);
    }
}
