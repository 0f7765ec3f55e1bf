using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLLogDocumentDAOImpl : AbstractLogDocumentDAOImpl
    {
        /// <summary>
        /// A DocumentId of zero or less inserts a new row and stores the new identity in
        /// DocumentId. Otherwise the row with that LOGDOCID is updated.
        /// </summary>
        public override void InsertorUpdateLogDocument(LogDocumentVO document)
        {
            string cmdText = null;

            // An unset emission date is replaced on the passed document itself, so callers see the
            // new value.
            if (document.EmissionDate == DateTime.MinValue)
                document.EmissionDate = DateTime.Now;

            // If stripping the prefix leaves the key blank, the raw key is stored instead.
            var cTagChaveTratada = document.DocumentKey.RemoveDocumentKeyPrefix();

            DataBaseParameters dbParameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);

            bool bInsert = document.DocumentId <= 0;
            if (bInsert)
            {
                // EMISSIONDATE and DEST are written only here, so an update leaves both columns
                // unchanged.
                cmdText = @"INSERT INTO TBLOGDOCUMENT 
                            (EMISSIONDATE, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, ALLOWDELETE, HIDDEN, SERIE, 
                             DOCUMENTSTATUS, LASTINTERACTION, ERPCONTROL, DEST, TOTALVALUE, XPED, DESTNAME, TOTALVALUEDFE, ACCESSKEY, EMISSIONTYPE, MODEL, CNPJEMITSTR, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) 
                        VALUES 
                            ({0}EMISSIONDATE, {0}JOBID, {0}DOCUMENTNUMBER, {0}DOCUMENTDATE, {0}ALLOWDELETE, {0}HIDDEN, {0}SERIE, 
                             {0}DOCUMENTSTATUS, {0}LASTINTERACTION, {0}ERPCONTROL, {0}DEST, {0}TOTALVALUE, {0}XPED, {0}DESTNAME, {0}TOTALVALUEDFE, {0}ACCESSKEY, {0}EMISSIONTYPE, {0}MODEL, {0}CNPJEMITSTR, {0}CNPJEMITBASE, {0}CNPJEMITORDEM, {0}CNPJEMITDV) SELECT CONVERT(bigint,SCOPE_IDENTITY())";
                dbParameters.Add("EMISSIONDATE", document.EmissionDate);
                dbParameters.Add("DEST", document.Dest);
            }
            else
            {
                cmdText = @"UPDATE TBLOGDOCUMENT SET 
                            JOBID = {0}JOBID, 
                            DOCUMENTNUMBER = {0}DOCUMENTNUMBER, 
                            DOCUMENTDATE = {0}DOCUMENTDATE,
                            ALLOWDELETE = {0}ALLOWDELETE,
                            HIDDEN = {0}HIDDEN, 
                            SERIE = {0}SERIE,
                            DOCUMENTSTATUS = {0}DOCUMENTSTATUS, 
                            LASTINTERACTION = {0}LASTINTERACTION,
                            ERPCONTROL = {0}ERPCONTROL,
                            TOTALVALUE = {0}TOTALVALUE,
                            XPED = {0}XPED,
                            DESTNAME = {0}DESTNAME,
                            TOTALVALUEDFE = {0}TOTALVALUEDFE,
                            ACCESSKEY = {0}ACCESSKEY,   
                            EMISSIONTYPE = {0}EMISSIONTYPE,
                            MODEL = {0}MODEL,
                            CNPJEMITSTR = {0}CNPJEMITSTR,
                            CNPJEMITBASE = {0}CNPJEMITBASE,
                            CNPJEMITORDEM = {0}CNPJEMITORDEM,
                            CNPJEMITDV = {0}CNPJEMITDV
                        WHERE LOGDOCID = {0}LOGDOCID";
            }

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            // Number, series, model, emission type and issuer tax ID are taken from the document
            // key. When the number or series part is empty, the document's own fields are used
            // instead. Convert throws FormatException on a non-numeric part.
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(document.DocumentKey, out string cnpjEmit, out string modelo, out string serieInt, out string documentNumberInt, out string emissionTypeCode);
            // The issuer ID is left-padded with zeros to 14 characters, so "123" becomes
            // "00000000000123". A null part stays null.
            string cnpjEmitPadded = cnpjEmit?.PadLeft(14, '0');
            JalvaTec.eForms.Services.Business.Processor.Core.CNPJCPFAlfanumerico objCNPJAlfa = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpjEmitPadded);
            dbParameters.Add("JOBID", document.JobId);

            dbParameters.Add("DOCUMENTNUMBER", string.IsNullOrEmpty(documentNumberInt) ? Convert.ToInt32(document.DocumentNumber) : Convert.ToInt32(documentNumberInt));
            dbParameters.Add("DOCUMENTDATE", document.DocumentDate);
            dbParameters.Add("ALLOWDELETE", document.AllowDelete ? 1 : 0);
            dbParameters.Add("HIDDEN", document.Hidden ? 1 : 0);
            dbParameters.Add("SERIE", string.IsNullOrEmpty(serieInt) ? document.Serie : Convert.ToInt16(serieInt));
            dbParameters.Add("LASTINTERACTION", DateTime.Now);
            dbParameters.Add("ERPCONTROL", string.IsNullOrEmpty(document.ErpControl)?null:document.ErpControl);

            // TAG: TotalValue
            dbParameters.Add("TOTALVALUE", document.TotalValue > 0 ? document.TotalValue : (double?)null);

            // Blank or whitespace-only text is stored as NULL rather than as an empty string.
            dbParameters.Add("XPED", string.IsNullOrWhiteSpace(document.XPed) ? null : document.XPed);
            dbParameters.Add("DESTNAME", string.IsNullOrWhiteSpace(document.DestName) ? null : document.DestName);
            // As with TOTALVALUE, a total of zero or less is stored as NULL, not 0.
            dbParameters.Add("TOTALVALUEDFE", document.TotalValueDFe > 0 ? document.TotalValueDFe : (double?)null);


            dbParameters.Add("ACCESSKEY", string.IsNullOrWhiteSpace(cTagChaveTratada) ? document.DocumentKey : cTagChaveTratada);
            // A missing emission type or model is stored as 0.
            dbParameters.Add("EMISSIONTYPE", string.IsNullOrWhiteSpace(emissionTypeCode) ? (short)0 : Convert.ToInt16(emissionTypeCode));
            dbParameters.Add("MODEL", string.IsNullOrWhiteSpace(modelo) ? (short)0 : Convert.ToInt16(modelo));

            // If no tax ID object was produced, all four issuer columns are written as null.
            dbParameters.Add("CNPJEMITSTR", objCNPJAlfa?.CnpjStr);
            dbParameters.Add("CNPJEMITBASE", objCNPJAlfa?.CnpjBase);
            dbParameters.Add("CNPJEMITORDEM", objCNPJAlfa?.CnpjOrdem);
            dbParameters.Add("CNPJEMITDV", objCNPJAlfa?.CnpjDv);
            dbParameters.Add("DOCUMENTSTATUS", document.PendingStatus.GetHashCode());

            // LOGDOCID is bound only for the update, since only its WHERE clause references it.
            if (!bInsert)
                dbParameters.Add("LOGDOCID", document.DocumentId);
            

            if (bInsert)
            {
                document.DocumentId = GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters));
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters);
            }
        }

        /// <summary>
        /// A parentId of zero or less is stored as NULL, giving a link row with no parent. Returns
        /// the new link's identity.
        /// </summary>
        public override long InsertRelatedDocument(long parentId, long logDocId)
        {
            string cmdText = "INSERT INTO TBRELATEDDOCUMENT (PARENTID, LOGDOCID) VALUES ({0}PARENTID, {0}LOGDOCID) SELECT CONVERT(bigint,SCOPE_IDENTITY())";
            cmdText = String.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);
            if (parentId > 0)
                dbParameters.Add("PARENTID", parentId);
            else
                dbParameters.Add("PARENTID", DBNull.Value);
            dbParameters.Add("LOGDOCID", logDocId);

            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters));
        }


        /// <summary>
        /// Returns the job's documents that are still pending send or receive and have at least one
        /// AbortRequested status entry. The list is empty when none match.
        /// </summary>
        public override List<long> FindDocumentsWithAbortRequest(long jobId)
        {
            // The status and kind values are formatted into the SQL as integer literals; only
            // JOBID is a parameter. OPTION(RECOMPILE) builds a fresh plan on each run for the
            // given JOBID.
            string cmdText =
                @"SELECT LOGDOCID FROM TBLOGDOCUMENT WITH (NOLOCK)
                           WHERE JOBID = {0}JOBID AND
                                 DOCUMENTSTATUS IN ({1}, {2}) AND
                                 LOGDOCID IN (SELECT LOGDOCID FROM TBLOGDOCUMENTSTATUS WITH (NOLOCK) WHERE KIND = {3}) OPTION(RECOMPILE)";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix(), LogDocumentPendingStatusEnum.SendPending.GetHashCode(), LogDocumentPendingStatusEnum.ReceivePending.GetHashCode(), LogDocumentStatusEnum.AbortRequested.GetHashCode());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("JOBID", jobId);

            DataSet documentsInAbortRequest = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters);

            List<long> listDoc = new List<long>();
            foreach (DataRow row in documentsInAbortRequest.Tables[0].Rows)
                listDoc.Add(Convert.ToInt64(row["LOGDOCID"]));

            return listDoc;
        }

        public override void RemoveAllLogStatusByLogDocId(long logDocId, LogDocumentStatusEnum kind)
        {
            // Only entries dated strictly before this process's current local time are deleted. An
            // entry stamped at or after that moment is kept.
            string cmdText = "DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND AND DATESTATUS < {0}DATESEARCH";
            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("LOGDOCID", logDocId);
            dbParameters.Add("KIND", kind.GetHashCode());
            dbParameters.Add("DATESEARCH", DateTime.Now);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters);
        }
    }
}
