/*
 * Declares data access for entry documents on IDatabaseDAO, visible only inside this assembly
 * because it is internal. It inserts entries and invalid entries, lists and counts them through
 * filter objects, and loads extra fields into lists of monitor items that the caller already
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.eForms.Services.DAO
{
    internal interface IEntryDocumentDAO : IDatabaseDAO
    {
        List<LogDocumentSelectedDocEntryVO> FindAllLogDocumentStatusDocEntry(LogDocumentMonitorEntryFilterVO filter);

        void InsertInvalidEntry(InvalidEntryDocumentVO invalidEntry, int kind);

        /// <summary>
        /// operationType and totalValueDFe are nullable, so callers can pass null when those values
        /// are absent.
        /// </summary>
        void InsertDocumentEntry(long logDocId, string corpName, double totalValue, string cnpjDest, string cnpjTome, EntryDocumentsEntryTypeEnum entryType, int? operationType, double? totalValueDFe);

        List<string> FindAllEmailSender(long id);

        List<InvalidEntryDocumentVO> FindAllInvalidEntryDocuments(InvalidEntryDocumentFilterVO filterVO);

        /// <summary>
        /// Takes the log document ids alongside the documents and returns nothing, so whatever it
        /// loads reaches the caller only through the passed list or its items.
        /// </summary>
        void CompleteLoadLogDocumentStatus(long[] logDocIds, List<LogDocumentSelectedDocEntryVO> docs);

        /// <summary>
        /// The two DataSet overloads differ only in the job id filter; the form without jobId takes
        /// just the date range.
        /// </summary>
        DataSet FindAllInvalidEntryDocuments(DateTime startDate, DateTime endDate, int jobId);
        DataSet FindAllInvalidEntryDocuments(DateTime startDate, DateTime endDate);
        void LoadEntryDocumentFields(List<LogDocumentMonitorEntryVO> docs);
        string CheckStatusOfLastCSTATEventByDocumentID(long documentId);
        String GetCertificateNameByJobID(long JobId);
        int CountAllEntryDocumentManager(EntryDocumentFilterVO filterData);
        List<EntryDocumentManagerVO> FindAllEntryDocumentManager(EntryDocumentFilterVO filterData);
        /// <summary>
        /// allSearch is passed with both an id array and the filter data.
        /// </summary>
        List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch, EntryDocumentFilterVO filterData);
    }
}
