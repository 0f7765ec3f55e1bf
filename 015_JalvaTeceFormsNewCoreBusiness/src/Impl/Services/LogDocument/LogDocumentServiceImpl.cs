/*
 * Manages log document records through a DAO that it shares with ServiceBase. Create and
 * SaveOrUpdate first parse the document key into derived fields (number, series, model, emission
 * type, issuer CNPJ parts) and stamp the last interaction time, then persist. The
 * InsertLogDocument overloads build a new record and call the DAO's Create directly, so they skip
 * that parsing. Single-field updates change the loaded or passed object and send only that
 * property to UpdateById. The remaining lookups forward to the DAO unchanged.
 */
#region

using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;

#endregion

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.LogDocument
{
    public class LogDocumentServiceImpl : ServiceBase<LogDocumentVO>, ILogDocumentService
    {
        private readonly ILogDocumentDAO dao;

        public LogDocumentServiceImpl(ILogDocumentDAO logDocumentDao) : base(logDocumentDao)
        {
            dao = logDocumentDao;
        }

        /// <summary>
        /// Derived fields are filled before the insert, so a non-numeric number, series or model
        /// part makes Convert throw before the DAO is reached.
        /// </summary>
        public override LogDocumentVO Create(LogDocumentVO entity)
        {
            FillLogDocument(entity);

            return dao.Create(entity);
        }

        /// <summary>
        /// Same filling as Create, so saving an existing record re-derives its key fields and moves
        /// LastInteraction to now.
        /// </summary>
        public override LogDocumentVO SaveOrUpdate(LogDocumentVO entity)
        {
            FillLogDocument(entity);
            
            return dao.SaveOrUpdate(entity);
        }

        private void FillLogDocument(LogDocumentVO entity)
        {
            string documentKey, documentModel, documentSerie, documentNumber, documentType;

            // Splits DocumentKey into its parts through out parameters. Each part is then
            // converted below.
            HelperXml.GetDocumentNumberFields(entity.DocumentKey, out documentKey, out documentModel, out documentSerie, out documentNumber, out documentType);

            // The CNPJ data comes from the parsed documentKey, not from the raw
            // entity.DocumentKey. If it returns null, the ?. operators set all four CNPJ fields
            // below to null.
            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(documentKey);
            // Convert.ToInt32 turns a null part into 0 and throws FormatException on non-numeric
            // text. Series and model use Int16, so values above 32767 throw OverflowException.
            entity.DocumentNumber = Convert.ToInt32(documentNumber);
            entity.Serie = Convert.ToInt16(documentSerie);
            entity.LastInteraction = DateTime.Now;
            // AccessKey mirrors the raw DocumentKey, unchanged by the parsing above.
            entity.AccessKey = entity.DocumentKey;
            // A blank or whitespace emission type is stored as 0 instead of reaching
            // Convert.ToInt16.
            entity.EmissionType = String.IsNullOrWhiteSpace(documentType) ? (short?) 0 : Convert.ToInt16(documentType);
            entity.Model = Convert.ToInt16(documentModel);
            entity.CNPJEmitStr = cnpjAlfa?.CnpjStr;
            entity.CNPJEmitBase = cnpjAlfa?.CnpjBase;
            entity.CNPJEmitOrdem = cnpjAlfa?.CnpjOrdem;
            entity.CNPJEmitDV = cnpjAlfa?.CnpjDv;
        }

        public List<long> FindLogDocumentIdsWithAbortRequest(long jobId)
        {
            return dao.FindLogDocumentIdsWithAbortRequest(jobId);
        }

        public void ResetProcess(long jobId)
        {
            dao.ResetProcess(jobId);
        }

        public LogDocumentVO FindLogDocumentByKey(long jobID, string documentKey)
        {
            return dao.FindLogDocumentByKey(jobID, documentKey);
        }

        public string GetDocumentKeyByLogDocId(long logDocId)
        {
            return dao.GetDocumentKeyByLogDocId(logDocId);
        }

        public LogDocumentVO FindLogDocumentByKeyHQL(long jobID, string documentKey)
        {
            return dao.FindLogDocumentByKeyHQL(jobID, documentKey);
        }

        public LogDocumentVO FindDocumentKeyForPrint(long jobId, string documentNumber, int documentSerie)
        {
            return dao.FindDocumentKeyForPrint(jobId, documentNumber, documentSerie);
        }

        public List<LogDocumentVO> FindAllLogDocumentByDocumentNumber(long jobID, string accessKey)
        {
            return dao.FindAllLogDocumentByDocumentNumber(jobID, accessKey);
        }

        public List<LogDocumentVO> FindAllLogDocumentByDocumentNumberWithoutHidden(long jobID, string documentKey)
        {
            return dao.FindAllLogDocumentByDocumentNumberWithoutHidden(jobID, documentKey);
        }

        /// <summary>
        /// Each id is read and updated one at a time. An empty list does nothing, and a duplicate
        /// id is simply written again.
        /// </summary>
        public void SetAllowDelete(List<long> logDocIds, bool allowDelete)
        {
            foreach (long id in logDocIds) { SetAllowDelete(id, allowDelete); }
        }

        public void SetAllowDelete(long logDocId, bool allowDelete)
        {
            var doc = dao.GetById(logDocId);
            doc.AllowDelete = allowDelete;
            // UpdateById receives the property chosen by the GetPropertyInfo lambda, here
            // AllowDelete alone.
            dao.UpdateById(doc, doc.GetPropertyInfo(() => doc.AllowDelete));
        }

        public void SetDocumentStatus(long logDocId, LogDocumentPendingStatusEnum newStatus)
        {
            dao.SetDocumentStatus(logDocId, newStatus);
        }

        public LogDocumentVO FindLogDocumentByDocumentNumber(long jobId, string documentKey)
        {
            return dao.FindLogDocumentByDocumentNumber(jobId, documentKey);
        }

        public LogDocumentVO FindLogDocumentByNumber(long jobId, string documentNumber)
        {
            return dao.FindLogDocumentByNumber(jobId, documentNumber);
        }

        public bool IsPendingDocument(long logDocID)
        {
            // Loads the full record only to call the overload below, which uses nothing from it
            // but its Id.
            var logDoc = dao.GetById(logDocID);

            return IsPendingDocument(logDoc);
        }

        /// <summary>
        /// Verifica se um documento é App/eRadoc pendente (status = PENDENTE(0) ou DIGITADO_OFFLINE(1))
        /// </summary>
        /// <param name="LogDocument">Documento</param>
        /// <returns>Se é App/eRadoc pendente</returns>
        public bool IsPendingDocument(LogDocumentVO LogDocument)
        {
            // The DAO result is cast to int and then to the enum, so any number maps to an enum
            // value. Only SendPending and ReceivePending count as pending.
            var documentStatus = (LogDocumentPendingStatusEnum) (int) dao.IsPendingDocument(LogDocument.Id);
            return documentStatus == LogDocumentPendingStatusEnum.SendPending || documentStatus == LogDocumentPendingStatusEnum.ReceivePending;
        }

        /// <summary>
        /// Builds the record and inserts it through the DAO's Create, not this class's Create. So
        /// FillLogDocument does not run: series, model, access key and CNPJ fields stay unset, and
        /// DocumentStatus keeps its default.
        /// </summary>
        public LogDocumentVO InsertLogDocument(IProcessor processor, DateTime emissionDate)
        {
            var logDoc = new LogDocumentVO();
            logDoc.DocumentDate = DateTime.Now;
            // DateTime.MinValue means no emission date and falls back to the current time. For
            // example, default(DateTime) stores now.
            logDoc.EmissionDate = emissionDate != DateTime.MinValue ? emissionDate : DateTime.Now;
            logDoc.DocumentKey = processor.ProcessorData.DocumentKey;
            // A null document number becomes 0, while non-numeric text throws FormatException.
            logDoc.DocumentNumber = Convert.ToInt32(processor.ProcessorData.DocumentNumber);
            logDoc.Job = processor.ProcessorData.TorrelioJob;

            logDoc = dao.Create(logDoc);

            return logDoc;
        }

        /// <summary>
        /// Like the processor overload but with explicit values. It also stores the given status as
        /// its int value and likewise skips FillLogDocument.
        /// </summary>
        public LogDocumentVO InsertLogDocument(string docKey, string docNumber, TorrelioJobVO job, DateTime emissionDate, LogDocumentPendingStatusEnum documentStatus)
        {
            var logDoc = new LogDocumentVO();
            logDoc.DocumentDate = DateTime.Now;
            if (emissionDate != DateTime.MinValue) { logDoc.EmissionDate = emissionDate; }
            else { logDoc.EmissionDate = DateTime.Now; }
            logDoc.DocumentKey = docKey;
            logDoc.DocumentNumber = Convert.ToInt32(docNumber);
            logDoc.Job = job;
            logDoc.DocumentStatus = (int) documentStatus;
            logDoc = dao.Create(logDoc);

            return logDoc;
        }

        public bool LogDocExists(long logDocId)
        {
            return dao.LogDocExists(logDocId);
        }

        /// <summary>
        /// Atualiza data da última interação relacionada a um documento via App/eRadoc
        /// </summary>
        /// <param name="logDoc">Documento</param>
        public void UpdateLastInteraction(LogDocumentVO logDoc)
        {
            // The timestamp is set on the caller's own object, so that instance shows the new
            // value. Only that property is then written.
            logDoc.LastInteraction = DateTime.Now;
            dao.UpdateById(logDoc, logDoc.GetPropertyInfo(() => logDoc.LastInteraction));
        }

        /// <summary>
        /// Atualiza a tabela de log document para setar a ultima rejeição e o tipo de rejeição do documento em questão.
        /// </summary>
        /// <param name="logDocId">ID do log document para atualizar.</param>
        /// <param name="lastRejection">CStat da rejeição.</param>
        /// <param name="kind">Tipo de Log.</param>
        public void SetLastRejectionAndRejectionKind(long logDocId, short lastRejection, MessageKindEnum kind)
        {
            dao.SetLastRejectionAndRejectionKind(logDocId, lastRejection, kind);
        }

        public List<LogDocumentVO> FindAllLogDocsByProcessId(long processId)
        {
            return dao.FindAllLogDocsByProcessId(processId);
        }

        public LogDocumentVO FindLogDocumentByLogDocId(long logDocId)
        {
            return dao.FindLogDocumentByLogDocId(logDocId);
        }
    }
}
