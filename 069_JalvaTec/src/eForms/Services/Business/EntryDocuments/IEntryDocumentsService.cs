/*
 * Declares the business-service contract for entry documents. It lists entry jobs and email
 * senders, records entry and invalid-entry documents, and searches monitor and manager views
 * through filter objects. It also reads the last CSTAT results of a document or of its events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public interface IEntryDocumentsService : IBusinessService
    {
        List<TorrelioEntryJobVO> FindAllEntryJobs();
        void InsertInvalidEntry(InvalidEntryDocumentVO _invalidEntry, int kind);
        List<LogDocumentMonitorEntryVO> FindAllLogDocumentStatusDocEntry(LogDocumentMonitorEntryFilterVO filter);

        /// <summary>
        /// totalValueDFe is optional and defaults to null, so callers may omit it; operationType is
        /// nullable but has no default, so callers must pass it, even as null.
        /// </summary>
        void InsertDocumentEntry(long logDocId, string corpName, double totalValue, string cnpjDest, string cnpjToma, EntryDocumentsEntryTypeEnum entryType, int? operationType, double? totalValueDFe = null);
        List<string> FindAllEmailSender(long jobId);
        List<InvalidEntryDocumentVO> FindAllInvalidEntryDocuments(InvalidEntryDocumentFilterVO filterVO);
        void SetEnableCheckInMonitor(List<InvalidEntryDocumentVO> list);
        /// <summary>
        /// Two overloads search invalid entries by date range, one narrowed to a job, and both
        /// return an untyped DataSet. The filter-object overload returns a typed list instead.
        /// </summary>
        DataSet FindAllInvalidEntryDocuments(DateTime startDate, DateTime endDate, Int32 jobId);
        DataSet FindAllInvalidEntryDocuments(DateTime startDate, DateTime endDate);
        void LoadEntryDocumentFields(List<LogDocumentMonitorEntryVO> docs);
        String CheckStatusOfLastCSTATEventByDocumentID(long documentId);
        String CheckStatusOfLastCSTATByDocumentID(long documentId, LogDocumentStatusEnum processo);
        String GetLastCSTATEventByDocumentID(long documentId);

        /// <summary>
        /// Takes the same filter type as FindAllEntryDocumentManager, so one filter object can
        /// serve both the count and the list.
        /// </summary>
        int CountAllEntryDocumentManager(EntryDocumentFilterVO filterData);

        List<EntryDocumentManagerVO> FindAllEntryDocumentManager(EntryDocumentFilterVO filterData);

        /// <summary>
        /// The return type is written fully qualified from JalvaTec.Services.Business.LogDocument.
        /// allSearch is passed alongside the filter.
        /// </summary>
        List<JalvaTec.Services.Business.LogDocument.LogDocumentForActionVO> FindAllLogDocumentForActions(Int64[] documentIds, bool allSearch, EntryDocumentFilterVO filterData);

        String GetCertificateNameByJobID(Int64 jobId);
    }
}
