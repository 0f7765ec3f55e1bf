namespace JalvaTec.Services.DAO
{
    using System;
    using System.Collections.Generic;
    using JalvaTec.Core.DAO;
    using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
    using JalvaTec.eForms.Services.Business.EntryDestManifestation;
    using JalvaTec.eForms.Services.Business.TorrelioJob;
    using JalvaTec.eForms.Services.Business.Process;
    using JalvaTec.eForms.Services.Util;
    using JalvaTec.eForms.VO.Connection.OutputConnection;
    using JalvaTec.eForms.VO.Job;
    using JalvaTec.eFormsMessages;
    using JalvaTec.Services.Business.LogDocument;
    using JalvaTec.Services.Business.Processor.Core;

    /// <summary>
    /// Extends IDatabaseDAO, so every implementation has to satisfy both contracts.
    /// </summary>
    public interface ILogDocumentDAO : IDatabaseDAO
    {
        #region Insert and Update

        void InsertorUpdateLogDocument(LogDocumentVO document);

        void SetAllowDelete(List<long> logDocIds, bool allowDelete);

        /// <summary>
        /// Retrieves all log document IDs associated with a specific document key
        /// </summary>
        /// <param name="accessKey">The document key to filter by</param>
        /// <returns>List of log document IDs matching the document key</returns>
        List<long> FindAllLogDocIdByDocumentKey(string accessKey);

        List<long> FindAllLogDocIdByDocumentKeyInEntryJobs(string documentKey);

        LogDocumentVO FindLogDocumentById(long documentId);

        LogDocumentVO FindLogDocumentByDocumentNumber(long jobId, string documentKey);
        string FindDocumentXml(long jobId, string documentKey);

        /// <summary>
        /// Retrieves all log documents associated with a specific document number and job ID
        /// </summary>
        /// <param name="jobId">The job ID to filter by</param>
        /// <param name="documentKey">The document number to filter by</param>
        /// <param name="useHidden">Whether to include hidden documents in the results</param>
        /// <returns>List of log documents matching the specified criteria</returns>
        List<LogDocumentVO> FindAllLogDocumentByDocumentNumber(long jobId, string documentKey, bool useHidden = true);

        /// <summary>
        /// Checks if any documents with the specified key have been processed by a different job
        /// </summary>
        /// <param name="documentKey">Document key (access key/chave de acesso) to check</param>
        /// <returns>True if documents with this key exist in other jobs, false otherwise</returns>
        bool ContainsDocumentsProcessOtherJob(string documentKey);
        

        long FindLogDocumentIDByDocumentNumber(long jobId, DocNumberFields docNumberCutParams);

        /// <summary>
        /// Busca pelo log document ID a partir de um document key e um job id
        /// </summary>
        /// <returns>Retorna o documentID da tabela logdocument</returns>
        long FindLogDocumentIDByDocumentNumber(string documentKey, long jobId);

        /// <summary>
        /// Retrieves the related parent document ID for a given log document
        /// </summary>
        /// <param name="parentID">The parent ID of the log document</param>
        /// <returns>Returns the related parent log document ID, or 0 if no related document exists</returns>
        long GetRelatedParentLogDocId(long parentID);
        #region Selects All

        List<LogDocumentVO> FindAllLogDocument();

        void InsertLogMessage(LogDocumentMessageVO message);

        void InsertLogMessageIfNotExists(LogDocumentMessageVO message);

        void InsertLogMessageIfNotEqualsLast(LogDocumentMessageVO message);

        void InsertLogStatusIfNotEqualsLast(LogDocumentStatusVO status);

        void RemoveLogMessage(long msgId);

        #endregion
        #endregion

        #region Selects

        /// <summary>
        /// Busca o documento pela chave de acesso
        /// </summary>
        List<LogDocumentVO> FindLogDocumentsByKey(string docKey);

        /// <summary>
        /// Busca o log document atraves do key
        /// </summary>
        LogDocumentVO FindLogDocumentByKey(long jobId, string docKey);

        /// <summary>
        /// Busca o log document atraves do key independente da Job
        /// </summary>
        LogDocumentVO FindLogDocumentByKeyInEntryJobs(string docKey);

        List<LogDocumentVO> FindLogDocumentsByKeyInEntryJobs(string docKey);

        List<LogDocumentVO> FindLogDocumentsByKey(List<long> jobIds, string docKey);

        /// <summary>
        /// Busca o log document ID atraves do key
        /// </summary>
        long FindLogDocumentIDByKey(long jobId, string docKey, bool includeHiddenDocuments);



        long FindLogDocumentByNumber(long jobId, string docNumber);

        #endregion

        /// <summary>
        /// Returns an untyped DataSet. Its tables and columns are not fixed by this signature, so
        /// callers rely on the shape of the implementation's result.
        /// </summary>
        System.Data.DataSet FindLogDocuments(string cnpj, int serie, int documentNumber);

        /// <summary>
        /// Retrieves documents filtered by CNPJ, serie, document number and event kind
        /// </summary>
        /// <param name="cnpj">Company CNPJ to filter by</param>
        /// <param name="serie">Document serie number</param>
        /// <param name="documentNumber">Document number</param>
        /// <param name="kind">Event kind to filter by</param>
        /// <returns>DataSet containing matching documents</returns>
        System.Data.DataSet FindLogDocumentsByKind(string cnpj, int serie, int documentNumber, int kind);

        List<LogDocumentMessageVO> FindAllMessagesByDocumentId(long documentId);
        string CheckStatusOfLastCSTATEventByDocumentID(long documentId);
        string CheckStatusOfLastCSTATByDocumentID(long documentId, LogDocumentStatusEnum kind);
        string GetLastCSTATEventByDocumentID(long documentId);

        List<EventsVO> FindAllLogEventStatus(long documentID);

        int GetLastNSeqEvent(long documentID);

        /// <summary>
        /// Nullable result. Check HasValue before reading Value, which throws
        /// InvalidOperationException when there is no value.
        /// </summary>
        TorrelioJobType? FindJobTypeByDocumentId(long documentId);

        void InsertLogMessageStatus(LogDocumentStatusVO logStatus);
        void RemoveLogMessageStatus(long logDocStatusId);

        void RemoveLogMessageStatus(long logDocId, LogDocumentStatusEnum kind);

        #region Find Monitor

        /// <summary>
        /// Conta os documentos que atendem   ao filtro informado.
        /// </summary>
        /// <param name="filter">Filtro com os parametros da pesquisa.</param>
        /// <returns>Retorna a quantidade de itens.</returns>
        long CountAllLogDocumentStatus(LogDocumentMonitorFilterVO filter);

        long CountAllLogDocumentStatusCorrections(LogDocumentMonitorFilterVO filter);

        /// <summary>
        /// relatedDocuments defaults to false. C# compiles default values into each call site, so a
        /// changed default reaches callers only after they are rebuilt.
        /// </summary>
        List<LogDocumentMonitorVO> FindAllLogDocumentStatus(LogDocumentMonitorFilterVO filter, bool relatedDocuments = false);

        List<LogDocumentMonitorVO> FindAllLogDocumentStatusCorrections(LogDocumentMonitorFilterVO filter);

        #endregion

        /// <summary>
        /// The FindAllLogDocumentStatus overloads differ in return type by argument. A
        /// List&lt;long&gt; yields LogDocumentSelectedVO items, a single long document id yields
        /// ProcessLogDocStatus items, and a filter yields monitor rows.
        /// </summary>
        List<LogDocumentSelectedVO> FindAllLogDocumentStatus(List<long> logDocIds);

        List<LogDocumentSelectedVO> FindAllLogDocumentStatus(WayConnectionVO wayConnection, long masterItemId);

        /// <summary>
        /// Statuses are params, so a call may list none. The method then receives an empty array,
        /// not null.
        /// </summary>
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, params LogDocumentStatusEnum[] status);
        List<LogDocumentStatusVO> FindLastLogDocumentStatusByKindAndProcessKind(long logDocId, ProcessorEnum[] processKinds, params LogDocumentStatusEnum[] statusList);
        /// <summary>
        /// With exactly one status, a call binds here rather than to the params overload below,
        /// because C# prefers a normal-form match to an expanded params one.
        /// </summary>
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, LogDocumentStatusEnum status);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, params LogDocumentStatusEnum[] statusList);
        List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnum(long logDocId);

        List<LogDocumentSelectedVO> FindLogDocumentStatus(long documentId);

        LogDocumentStatusEnum FindLatestLogDocumentStatusKind(long documentId);

        DateTime FindLogDocumentStatusDate(long logDocId, LogDocumentStatusEnum status);

        void InsertLogFilterMessage(LogFilterDocumentVO filter, int kind);

        /// <summary>
        /// Returns nothing, so results can reach the caller only by being added to the list passed
        /// in. A list created inside the method would not be seen.
        /// </summary>
        void FindAllLogFilter(List<LogFilterDocumentVO> filters, long[] jobs, DateTime startDate, DateTime endDate);

        List<long> FindAllLogDocIDsByProcessId(long processId);
        void FindAllLogFilter(List<LogFilterDocumentJobVO> filters, DateTime startDate, DateTime endDate);
        void FindAllLogFilter(List<LogFilterDocumentJobVO> filters, int jobId, DateTime startDate, DateTime endDate);
        /// <summary>
        /// One enum status binds here, not to the params overload further down. Both must give the
        /// same answer, or callers see different results depending on how many statuses they pass.
        /// </summary>
        bool HasStatus(long documentID, LogDocumentStatusEnum status);
        /// <summary>
        /// Takes raw int codes. An enum value does not convert to int implicitly, so without a cast
        /// a call goes to the LogDocumentStatusEnum overloads instead.
        /// </summary>
        bool HasStatus(long documentID, params int[] statusList);
        /// <summary>
        /// One status with a process id binds here rather than to the params overload with the same
        /// leading parameters.
        /// </summary>
        bool HasStatus(long documentID, long processID, LogDocumentStatusEnum status);

        bool HasStatus(string cnpj, int docNumber, short serie, params int[] statusList);

        /// <summary>
        /// Returns nothing, like FindAllLogFilter, so matches come back only through the caller's
        /// list.
        /// </summary>
        void FindEntryDocumentByKey(string invoice, List<LogDocumentProcessVO> documents);

        void FindDocumentByKey(string invoice, List<LogDocumentProcessVO> documents);

        string FindDocumentKeyForPrint(long jobId, long documentNumber, int documentSerie);

        List<string> FindDocumentKeysByAllowDelete(bool allowDelete);

        int FindRemotingPortByLogDocId(long logDocId);

        long GetRelatedDocumentId(long logDocId);

        long GetParentId(long logDocId);

        /// <summary>
        /// Busca o LogDocumentID do documento pai
        /// </summary>
        /// <param name="logDocId">LogDocumentID do documento filho</param>
        /// <returns>LogDocumentID do documento pai</returns>
        long GetParentLogDocId(long logDocId);

        long InsertRelatedDocument(long parentId, long logDocId);

        long GetRelatedLogDocIdForSubstitutionIntegration(long logDocId, string tpEmis);

        System.Data.DataSet FindDocumentKeysByParentRelatedId(long parentRelatedId);

        List<LogDocumentSelectedVO> FindRelatedDocuments(long documentId, long lodDocId);

        bool HasRelatedDocument(long logDocId);

        long FindRelatedLogDocId(long logDocId);

        long GetNewLogDocID();

        bool IsPendingDocument(long logDocId);

        bool HasStatusWithSameNSeq(long documentID, LogDocumentStatusEnum status, string nSeq, EventEnum eventKind);
        /// <summary>
        /// Takes LogDocumentPendingStatusEnum, a different type from the LogDocumentStatusEnum used
        /// by the status history methods. Values do not convert between the two without a cast.
        /// </summary>
        void SetDocumentStatus(long logDocId, LogDocumentPendingStatusEnum newStatus);
        void SetDocumentNRec(long logDocId, long nRec);
        void SetHidden(long logDocId, bool hidden);

        List<long> FindDocumentsWithAbortRequest(long jobId);

        List<LogDocumentSelectedVO> CompleteLoadLogDocumentStatus(List<long> logDocIds);

        void FillLastEventStatus(List<LogDocumentMonitorVO> list);

        /// <summary>
        /// Busca o documento relacionado pelo nro de inutilização do documento cancelado
        /// </summary>
        List<long> ReturnRelatedDocuments(List<long> logDocIds);

        /// <summary>
        /// Encontra os documentos que já foram cancelados
        /// </summary>
        List<long> FindCancelledDocuments(LogDocumentMonitorFilterVO filter, string kind);

        string FindMsgDescriptionByCode(long logDocId, int code, MessageFactoryType messageType);

        #region Find Process Manager

        List<LogDocumentManagerVO> FindAllLogDocumentManager(ProcessManagerFilterVO filter);

        List<LogDocumentManagerVO> FindAllLogDocumentCorrections(ProcessManagerFilterVO filter);

        /// <summary>
        /// Returns int, unlike the long count of the monitor screen, so a count above int.MaxValue
        /// cannot be represented here.
        /// </summary>
        int CountAllLogDocumentManager(ProcessManagerFilterVO filter);

        int CountAllLogDocumentCorrections(ProcessManagerFilterVO filter);

        #endregion

        /// <summary>
        /// Both trailing parameters are optional. Because processType is params, a positional call
        /// that lists processor kinds must pass onlyEventError first. With no kinds listed,
        /// processType is an empty array.
        /// </summary>
        long[] FindAllProcessIdByFilter(ProcessManagerFilterVO filterData, bool onlyEventError = false,
            params ProcessorEnum[] processType);

        long[] FindAllProcessIdByDocumentId(long[] documentIds, bool onlyEventError = false,
            params ProcessorEnum[] processType);

        void ReprocessProcess(long[] processIds);

        /// <summary>
        /// A call that passes no processor kinds binds to the overload above, not to this one with
        /// an empty array.
        /// </summary>
        void ReprocessProcess(long[] processIds, params ProcessorEnum[] processorEnum);
        Dictionary<int, List<long>> GetEventIntegrationProcessByFilter(ProcessManagerFilterVO filter);
        void SetEmissionDate(long logDocumentId, DateTime emissionDate);

        #region Find Action

        List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch,
            ProcessManagerFilterVO filterData);

        #endregion

        void RemoveRelatedDocumentByLogDocId(long logDocId);
        void RemoveLogMessageByLogDocId(long logDocId);
        void RemoveLogMessageStatusByLogDocId(long logDocId);
        void RemoveLogDocument(long logDocId);

        /// <summary>
        /// Two or more statuses bind here. A single status binds to the non-params HasStatus(long,
        /// LogDocumentStatusEnum) above.
        /// </summary>
        bool HasStatus(long documentId, params LogDocumentStatusEnum[] status);
        /// <summary>
        /// The same split applies with a process id: one status goes to HasStatus(long, long,
        /// LogDocumentStatusEnum).
        /// </summary>
        bool HasStatus(long documentId, long processId, params LogDocumentStatusEnum[] status);

        /// <summary>
        /// Atualiza o docKey e a data de emissão caso necessário e não estejam preenchidos
        /// </summary>
        /// <param name="logDocId">ID do log document</param>
        /// <param name="documentKey">Chave do documento</param>
        /// <param name="emissionDate">Data de emissão do documento</param>
        void UpdateDocumentKeyAndEmissionDate(long logDocId, string documentKey, DateTime emissionDate);

        /// <summary>
        /// Busca itens de log que devem gerar manifestação de ciência negativa para o teporizador
        /// </summary>
        /// <param name="entryJobId">ID do job que está buscando dados</param>
        /// <param name="daysInterval">Busca itens que estão entre intervalo de dias que o usuário configurou</param>
        List<LogDocForNegativeManifVO> FindAllLogDocumentsForNegativeManifestation(long entryJobId, int daysInterval);
        long[] FindOnlyLogDocIds(ProcessManagerFilterVO processManagerFilterVO);

        bool HasEvents(long logDocId, EventEnum[] eventKinds);

        LogDocumentMonitorVO FindLogDocumentForConnect(string type, string DocumentKey);

        /// <summary>
        /// Seta a informação do número da rejeição e descrição da rejeição de uma LogDocument
        /// </summary>
        void SetLastRejectionAndRejectionKind(long logDocId, short lastRejection, MessageFactoryType rejectionKind);

        /// <summary>
        /// Busca todos os LogDocument pela série e número do documento nas jobs de tratamento de entrada
        /// </summary>
        List<long> FindAllLogDocIdBySerieAndNumberInEntryJobs(int serie, int documentNumber);
        int GetRejectedStatusCount(long logDocId, int cStat);

        /// <summary>
        /// Busca todos os documentos filhos relacionados a um parendId
        /// </summary>
        /// <param name="parentId">parendId </param>
        /// <returns>LogDocIDs relacionados</returns>
        List<long> GetAllRelatedDocumentsByParentId(long parentId);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusById(long logDocumentId);
        void DeleteAllRelatedDocumentByLogDocId(List<long> logDocIdList);
        bool HasEpecDuplicated(long logDocId);
        /// <summary>
        /// The enum is fully qualified because JalvaTec.eForms.Services.Business.LogDocument is not
        /// imported. The imported JalvaTec.Services.Business.LogDocument is a different namespace.
        /// </summary>
        void ChangeCorrectionStatus(long logDocId, JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum newStatus);

        void UpdateDestName(long logDocId, string destName);

        void RemoveAllLogStatusByLogDocId(long logDocId, LogDocumentStatusEnum kind);
        void InsertLogStatus(long logDocId, long processId, int cStat, LogDocumentStatusEnum kind, DateTime dateStatus);
        /// <summary>
        /// Takes no document id, so nothing in the signature limits it to one document. An empty
        /// argument list arrives as an empty array.
        /// </summary>
        void RemoveAllStatus(params LogDocumentStatusEnum[] status);
        void UpdateLogDocumentStatus(long logDocId, long processId, int cStat, LogDocumentStatusEnum status);

        void UpdateLastInteraction(long logDocId, DateTime dateMessage);

        bool HasRegisterToGenerateNewDoc(long logDocId);

        /// <summary>
        /// Busca os documentos que podem serem ajustados ou complementado dependendo das sefinições das variações de ajustes de documentos
        /// </summary>
        List<LogDocumentMonitorVO> FindAllLogDocumentCorrections(LogDocumentMonitorFilterVO filter);

        string GetLastRejectionForProcess(long processId);

        bool HasRegisterOfEntryDocument(long logDocId);
        /// <summary>
        /// Nullable result, so callers must check HasValue before reading Value.
        /// </summary>
        long? GetNrecByDocumentKey(string docKey);

        bool IsHidden(long logDocId);

        /// <summary>
        /// Busca todos os status independente do tipo
        /// </summary>
        List<ProcessLogDocStatus> FindAllLogDocumentStatus(long documentId);

        void SetCnpjDocument(long logDocId, string cnpj);
        void UpdateEmitCNPJByDocID(long logDocId, string EmitCNPJ);
        void RemoveBlockForAutomaticNegativeManifestation(TorrelioEntryNFeJobVO job);

        long FindLastOutJobIdByDocumentKey(string documentKyey);

        List<long> FindAllLogDocIdByDocumentKeyInOutJobs(string documentKey);
        string FindExtraDocByDocumentNumberCutAndJobID(DocNumberFields docNumberCut, long jobId);

        long[] FindAllProcessByDocumentId(long[] documentIds, ProcessorEnum[] processType);

        long FindLogDocIDByProcessId(long processId);

        long GetInstanceId(string documentKey);
    }
}
