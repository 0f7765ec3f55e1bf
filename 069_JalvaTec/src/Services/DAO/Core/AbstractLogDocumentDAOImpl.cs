/*
 * Data access for the document log table TBLOGDOCUMENT and its status rows in TBLOGDOCUMENTSTATUS.
 * Most finders split a document key with HelperXml.GetDocumentNumberFields into emission type,
 * model, serie, number and issuer CNPJ, turn the CNPJ into base, order and check-digit columns,
 * and match on those columns. Every statement is written with {0} placeholders that string.Format
 * fills with the provider's parameter prefix. Each statement then runs on the inherited
 * dbConnection and dbTransaction, so reads and writes share the caller's transaction. On insert, a
 * new LOGDOCID is drawn from GetNewLogDocID before the INSERT runs and is written back onto the
 * value object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO
    {
	    /// <summary>
	    /// SQL CASE fragment that ranks a status KIND, and for some kinds the DOC.DOCUMENTSTATUS of
	    /// the joined document, so any query embedding it needs a DOC alias. The first matching
	    /// WHEN wins, so the order of the branches is part of the result. KIND 39 with
	    /// DOCUMENTSTATUS 1 gives 11, but with status 0 it fails every branch and yields 100. KIND
	    /// 108 gives 18 at status 0 and 12 at status 1. KIND 2 is caught by the 12 or 20 branches
	    /// at status 1 or 0, and reaches 23 only for any other status. The "0 = 0" test is always
	    /// true, so that branch depends on KIND alone.
	    /// </summary>
	    public const string
            _subQueryActualStatus = " (case " +
                                            " when KIND = 1 then 1 " +
                                            " when KIND = 62 then 2 " +
                                            " when KIND = 99 then 3 " +
                                            " when KIND = 100 then 4 " +
                                            " when KIND = 33 then 5 " +
                                            " when KIND = 32 then 6 " +
                                            " when KIND = 7 then 7 " +
                                            " when KIND = 0 then 8 " +
                                            " when KIND = 3 then 9 " +
                                            " when KIND = 36 then 10 " +
                                            " when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11 " +
                                            " when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12 " +
                                            " when KIND = 96 then 13 " +
                                            " when KIND = 31 then 14 " +
                                            " when KIND = 37 then 15 " +
                                            " when KIND = 89 then 16 " +
                                            " when KIND = 88 then 17 " +
                                            " when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101 " +
                                            " when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101 " +
                                            " when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18" +
                                            " when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19 " +
                                            " when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20 " +
                                            " when KIND = 27 or KIND = 108 then 21 " +
                                            " when KIND = 138 then 22 " +
                                            " when KIND = 2 then 23 " +
                                            " when KIND = 26 then 24 " +
                                            " when KIND = 9 then 25" +
                                            " when KIND = 40 then 26 " +
                                            " when KIND = 23 then 27 " +
                                            " when KIND = 8 then 28 " +
                                            " when KIND = 74 then 29 " +
                                            " when KIND = 71 then 99 " +
                                        " else 100 end) ";

        #region ILogDocumentDAO Members

        /// <summary>
        /// Returns the LOGDOCIDs of log rows whose key columns match the fields taken from
        /// accessKey and whose stored ACCESSKEY equals accessKey exactly.
        /// </summary>
        public List<long> FindAllLogDocIdByDocumentKey(string accessKey)
        {
            List<long> idlogDocs = new List<long>();

            // A null, empty or whitespace key returns an empty list without querying the database.
            if (string.IsNullOrWhiteSpace(accessKey))
            {
                return idlogDocs;
            }

            string cnpj, model, serie, number, tpEmitente;
            // The key is split into its number fields. The Convert calls below throw if a field is
            // not numeric text.
            HelperXml.GetDocumentNumberFields(accessKey, out cnpj, out model, out serie, out number, out tpEmitente);

            // A null result, or a null part of it, is sent as DBNull. A comparison with NULL is
            // never true in SQL, so in that case the query returns no rows.
            CNPJCPFAlfanumerico cnpjEmit = HelperXml.GetParamsCNPJAlfa(cnpj);
            
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("EMISSIONTYPE", Convert.ToInt16(tpEmitente));
            parameters.Add("MODEL", Convert.ToInt16(model));
            parameters.Add("SERIE", Convert.ToInt16(serie));
            parameters.Add("DOCUMENTNUMBER", Convert.ToInt32(number));
            parameters.Add("CNPJEMITBASE", cnpjEmit?.CnpjBase ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITORDEM", cnpjEmit?.CnpjOrdem ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITDV", (cnpjEmit?.CnpjDv).HasValue ? (int)cnpjEmit.CnpjDv.Value : (object)System.DBNull.Value);

            string sqlString = "SELECT LOGDOCID, ACCESSKEY\r\n\t\t\t\t\t\t   FROM TBLOGDOCUMENT\r\n\t\t\t\t\t\t   WHERE EMISSIONTYPE = {0}EMISSIONTYPE\r\n                             AND MODEL = {0}MODEL\r\n                             AND SERIE = {0}SERIE\r\n                             AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER\r\n                             AND CNPJEMITBASE = {0}CNPJEMITBASE\r\n                             AND CNPJEMITORDEM = {0}CNPJEMITORDEM\r\n                             AND CNPJEMITDV = {0}CNPJEMITDV";

            // Fills each {0} with the provider's prefix; with the prefix "@", "{0}MODEL" becomes
            // "@MODEL".
            sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
	            // The stored key must equal the given key character for character (ordinal,
	            // case-sensitive). Rows with a null ACCESSKEY are dropped, and so are rows whose
	            // key columns match but whose full key differs.
	            if (row["ACCESSKEY"] != DBNull.Value && row["ACCESSKEY"].ToString() == accessKey)
                {
		            idlogDocs.Add(Convert.ToInt64(row["LOGDOCID"]));
                }
            }

            return idlogDocs;
        }

        /// <summary>
        /// Same field match as FindAllLogDocIdByDocumentKey, but restricted to log rows whose job
        /// in TBNDDJOB has KIND 10 or 11. No check on the stored ACCESSKEY is made, and there is no
        /// guard for an empty key.
        /// </summary>
        public List<long> FindAllLogDocIdByDocumentKeyInEntryJobs(string documentKey)
        {
            List<long> idlogDocs = new List<long>();

            string cnpj, model, serie, number, tpEmitente;
            HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out model, out serie, out number, out tpEmitente);

            CNPJCPFAlfanumerico cnpjEmit = HelperXml.GetParamsCNPJAlfa(cnpj);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("EMISSIONTYPE", Convert.ToInt16(tpEmitente));
            parameters.Add("MODEL", Convert.ToInt16(model));
            parameters.Add("SERIE", Convert.ToInt16(serie));
            // DOCUMENTNUMBER is sent here as Int64, while FindAllLogDocIdByDocumentKey sends it as
            // Int32.
            parameters.Add("DOCUMENTNUMBER", Convert.ToInt64(number));
            parameters.Add("CNPJEMITBASE", cnpjEmit == null || !cnpjEmit.CnpjBase.HasValue? (object)DBNull.Value : cnpjEmit.CnpjBase.Value);
            parameters.Add("CNPJEMITORDEM", cnpjEmit == null || !cnpjEmit.CnpjOrdem.HasValue ? (object)DBNull.Value : cnpjEmit.CnpjOrdem.Value);
            parameters.Add("CNPJEMITDV", cnpjEmit == null || !cnpjEmit.CnpjDv.HasValue ? (object)DBNull.Value : Convert.ToInt32(cnpjEmit.CnpjDv.Value));

            string sqlString = "SELECT LOGDOCID FROM TBLOGDOCUMENT L INNER JOIN TBNDDJOB J ON L.JOBID = J.ID\r\n                            WHERE L.EMISSIONTYPE = {0}EMISSIONTYPE \r\n                                AND L.MODEL = {0}MODEL \r\n                                AND L.SERIE = {0}SERIE \r\n                                AND L.DOCUMENTNUMBER = {0}DOCUMENTNUMBER\r\n                                AND J.KIND IN (10, 11)\r\n                                AND L.CNPJEMITBASE = {0}CNPJEMITBASE \r\n                                AND L.CNPJEMITORDEM = {0}CNPJEMITORDEM \r\n                                AND L.CNPJEMITDV = {0}CNPJEMITDV";

            sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
	            idlogDocs.Add(Convert.ToInt64(row["LOGDOCID"]));
            }

            return idlogDocs;
        }

        /// <summary>
        /// Returns LOGDOCIDs for a serie and number from any issuer and model, in ascending order.
        /// The inner join keeps only log rows that have a matching job row.
        /// </summary>
        public List<long> FindAllLogDocIdBySerieAndNumberInEntryJobs(int serie, int documentNumber)
        {
            var idlogDocs = new List<long>();
            
            string sqlString = "SELECT LOGDOCID FROM TBLOGDOCUMENT L INNER JOIN TBNDDJOB J ON L.JOBID = J.ID WHERE SERIE = {0}SERIE AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER ORDER BY LOGDOCID ASC";

            sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("SERIE", serie);
            parameters.Add("DOCUMENTNUMBER", documentNumber);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                idlogDocs.Add(Convert.ToInt64(row["LOGDOCID"]));
            }
            
            return idlogDocs;
        }

        /// <summary>
        /// Counts the status rows of KIND 2 for one log document that carry the given CSTAT. The
        /// scalar result is parsed through its string form.
        /// </summary>
        public int GetRejectedStatusCount(long logDocId, int cStat)
        {
            string cmdSql = string.Format("SELECT COUNT(LOGDOCSTATUSID) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND CSTAT = {0}CSTAT AND KIND = 2", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            parameters.Add("CSTAT", cStat);

            return int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, cmdSql, parameters).ToString());
        }

        /// <summary>
        /// True when the log document has at least one status row of the given kind. GetHashCode on
        /// an int-based enum returns its numeric value, so that value is what is compared with
        /// KIND.
        /// </summary>
        public bool HasStatus(long documentID, LogDocumentStatusEnum status)
        {
	        DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("LOGDOCID", documentID);
	        parameters.Add("KIND", status.GetHashCode());

            string sqlString = "SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND";

	        sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

	        int count = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters).ToString());

	        return count > 0;
        }

        /// <summary>
        /// True when the log document has any status row whose KIND is in statusList.
        /// </summary>
        public bool HasStatus(long documentID, params int[] statusList)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("LOGDOCID", documentID);

            // The integers are written straight into the SQL text; statusList {1, 5, 7} produces
            // "KIND IN (1,5,7)". Integers contain no braces, so the string.Format that follows
            // leaves them unchanged.
            string sqlString = "SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND IN (" + string.Join(",", statusList) + ")";

            sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

            int count = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters).ToString());

            return count > 0;
        }

        /// <summary>
        /// Looks for the given statuses across every log row of this issuer, serie and number,
        /// whatever its job, model or emission type. The result is true if any one of them has such
        /// a status.
        /// </summary>
        public bool HasStatus(string cnpj, int docNumber, short serie, params int[] statusList)
        {
            // cnpjEmit is dereferenced directly below, so this overload needs GetParamsCNPJAlfa to
            // return an object for the given CNPJ.
            CNPJCPFAlfanumerico cnpjEmit = HelperXml.GetParamsCNPJAlfa(cnpj);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("CNPJEMITBASE", cnpjEmit.CnpjBase);
            parameters.Add("CNPJEMITORDEM", cnpjEmit.CnpjOrdem);
            parameters.Add("CNPJEMITDV", (cnpjEmit.CnpjDv.HasValue ? (object)(int)cnpjEmit.CnpjDv.Value : DBNull.Value));
            parameters.Add("SERIE", serie);
            parameters.Add("DOCUMENTNUMBER", docNumber);

            string sqlString = "SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID in (SELECT LOGDOCID FROM TBLOGDOCUMENT \r\n                                    WHERE CNPJEMITBASE = {0}CNPJEMITBASE\r\n                                    AND CNPJEMITORDEM = {0}CNPJEMITORDEM        \r\n                                    AND CNPJEMITDV = {0}CNPJEMITDV\r\n                                    AND SERIE = {0}SERIE \r\n                                    AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER) \r\n                                    AND KIND IN (" + string.Join(",", statusList) + ")";

	        sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

	        int count = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters).ToString());

	        return count > 0;
        }

        /// <summary>
        /// As the single-status HasStatus, but it also requires the status row to belong to the
        /// given PROCESSID.
        /// </summary>
        public bool HasStatus(long documentID, long processID, LogDocumentStatusEnum status)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("LOGDOCID", documentID);
            parameters.Add("PROCESSID", processID);
	        parameters.Add("KIND", status.GetHashCode());

	        string sqlString = "SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND PROCESSID = {0}PROCESSID AND KIND = {0}KIND";

	        sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

	        int count = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters).ToString());

	        return count > 0;
        }

        /// <summary>
        /// True when the log row's DOCUMENTSTATUS is 0 or ReceivePending. A missing row gives
        /// false.
        /// </summary>
        public bool IsPendingDocument(long logDocId)
        {
            string sqlString = "SELECT DOCUMENTSTATUS FROM TBLOGDOCUMENT WHERE LOGDOCID = {0}LOGDOCID";
            
            sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("LOGDOCID", logDocId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters);

            if (ds.Tables[0].Rows.Count == 0)
	            return false;

            LogDocumentPendingStatusEnum state = (LogDocumentPendingStatusEnum) Convert.ToInt32(ds.Tables[0].Rows[0]["DOCUMENTSTATUS"]);

            // The raw value 0 is tested through the int cast, so it counts as pending whether or
            // not the enum names it.
            return (int)state == 0 || state == LogDocumentPendingStatusEnum.ReceivePending;
        }

        /// <summary>
        /// Counts events of kind eventKind with sequence nSeq whose process has a status row of the
        /// given kind for this log document. A count above zero means such an event is already
        /// recorded.
        /// </summary>
        public bool HasStatusWithSameNSeq(long documentID, LogDocumentStatusEnum status, string nSeq, eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum eventKind)
        {
	        DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NSEQ", nSeq);
	        parameters.Add("KIND", status.GetHashCode());
            parameters.Add("LOGDOCID", documentID);
            // The enum value is handed to the parameter as is, so converting it to the column type
            // is up to the provider.
            parameters.Add("TPEVENTO", eventKind);

            string sqlString = @"SELECT COUNT(*) FROM TBEVENT E
	                            INNER JOIN TBPROCESS P ON E.PROCESSDATAID = P.PROCESSDATAID
	                            INNER JOIN TBLOGDOCUMENTSTATUS LDS ON LDS.PROCESSID = P.PROCESSID
	                            WHERE NSEQ = {0}NSEQ AND LDS.KIND = {0}KIND AND LDS.LOGDOCID = {0}LOGDOCID AND E.TPEVENTO = {0}TPEVENTO";

	        sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

	        int count = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters).ToString());

	        return count > 0;
        }

        /// <summary>
        /// Draws the next value from the GEN_TBLOGDOCUMENT_ID generator, incremented by one,
        /// through a single-row system table. Providers with another id mechanism override this
        /// method.
        /// </summary>
        public virtual long GetNewLogDocID()
        {
	        return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT GEN_ID(GEN_TBLOGDOCUMENT_ID,1) FROM RDB$DATABASE"));
        }

        /// <summary>
        /// Base form of insert-or-update. It throws a plain Exception, so each provider subclass
        /// must override it, for example by calling InsertOrUpdateLogDocumentWithSequenceId.
        /// </summary>
        public virtual void InsertorUpdateLogDocument(LogDocumentVO document)
        {
            throw new Exception();
        }

        /// <summary>
        /// Inserts or updates the document with its new LOGDOCID drawn by GetNewLogDocID before the INSERT:
        /// the form the providers with sequences (Informix, MySQL) share.
        /// </summary>
        protected void InsertOrUpdateLogDocumentWithSequenceId(LogDocumentVO document)
        {
            String sql = null;
            // The key without its prefix is what ACCESSKEY stores, and its length picks the
            // DOCUMENTSTATUS branch below.
            string pKey = document.DocumentKey.RemoveDocumentKeyPrefix();

            // An unset EmissionDate becomes the current time, and the object keeps it.
            if (document.EmissionDate == DateTime.MinValue)
                document.EmissionDate = DateTime.Now;

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // A DocumentId of 0 or less means the row does not exist yet. Any positive id is
            // updated by LOGDOCID, and no check is made that the row exists.
            bool isInsert = document.DocumentId <= 0;

            if (isInsert)
            {
                #region Comando SQL para inserçăo
                sql = @"INSERT INTO TBLOGDOCUMENT 
                            (LOGDOCID, EMISSIONDATE, DEST, LASTINTERACTION, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, ALLOWDELETE, HIDDEN, SERIE, 
                             DOCUMENTSTATUS, ERPCONTROL, TOTALVALUE, XPED, DESTNAME, TOTALVALUEDFE, ACCESSKEY, EMISSIONTYPE, MODEL, CNPJEMITSTR, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) 
                        VALUES 
                            ({0}LOGDOCID, {0}EMISSIONDATE, {0}DEST, {0}LASTINTERACTION, {0}JOBID, {0}DOCUMENTNUMBER, {0}DOCUMENTDATE, {0}ALLOWDELETE, {0}HIDDEN, {0}SERIE,
                             {0}DOCUMENTSTATUS, {0}ERPCONTROL, {0}TOTALVALUE, {0}XPED, {0}DESTNAME, {0}TOTALVALUEDFE, {0}ACCESSKEY, {0}EMISSIONTYPE, {0}MODEL, {0}CNPJEMITSTR, {0}CNPJEMITBASE, {0}CNPJEMITORDEM, {0}CNPJEMITDV)";
                #endregion

                #region Inserçăo dos parâmetrosNew
                // The id is drawn before the INSERT and written back to document.DocumentId, so
                // the caller can use the new id once this returns. EMISSIONDATE and DEST are
                // written only here; an update never changes them.
                long newDocId = GetNewLogDocID();
                dbParameters.Add("LOGDOCID", newDocId);
                dbParameters.Add("EMISSIONDATE", document.EmissionDate);
                dbParameters.Add("DEST", document.Dest);

                document.DocumentId = newDocId;
                #endregion
            }
            else
            {
                #region Comando SQL para atualizaçăo
                sql = @"UPDATE TBLOGDOCUMENT SET
                            LASTINTERACTION = {0}LASTINTERACTION,
                            JOBID = {0}JOBID, 
                            DOCUMENTNUMBER = {0}DOCUMENTNUMBER, 
                            DOCUMENTDATE = {0}DOCUMENTDATE,
                            ALLOWDELETE = {0}ALLOWDELETE,
                            HIDDEN = {0}HIDDEN, 
                            SERIE = {0}SERIE, 
                            DOCUMENTSTATUS = {0}DOCUMENTSTATUS,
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
                #endregion
            }

            //Incluido código para substituir os "chumbado" pelo padrăo do daba
            sql = String.Format(sql, dbProvider.DBParameterPrefix());

            #region Outros dados a serem gravados
            // The key is split again here, independently of the pKey computed above. Empty fields
            // fall back to the object's own values or to 0 below.
            string cnpjEmit, modeloStr, serieStr, documentNumberStr, emissionTypeStr;

            HelperXml.GetDocumentNumberFields(document.DocumentKey, out cnpjEmit, out modeloStr, out serieStr, out documentNumberStr, out emissionTypeStr);

            // When the key yields no number and DocumentNumber is not Int32 text, DocumentNumber
            // is replaced by the whole key, which the DOCUMENTNUMBER parameter then converts with
            // Convert.ToInt32.
            if (string.IsNullOrEmpty(documentNumberStr))
            {
                var parseValid = Int32.TryParse(document.DocumentNumber, out _);
                if (!parseValid)
                    document.DocumentNumber = document.DocumentKey;
            }

            #region Popula variavel CNPJAlfanumerico
            var valores = HelperXml.GetParamsCNPJAlfa(cnpjEmit);
            #endregion

            dbParameters.Add("LASTINTERACTION", DateTime.Now);
            dbParameters.Add("JOBID", document.JobId);
            // A number taken from the key wins over the object's DocumentNumber; a key holding
            // "000123" stores 123.
            dbParameters.Add("DOCUMENTNUMBER", string.IsNullOrEmpty(documentNumberStr) ? Convert.ToInt32(document.DocumentNumber) : Convert.ToInt32(documentNumberStr));
            dbParameters.Add("DOCUMENTDATE", document.DocumentDate);
            dbParameters.Add("ALLOWDELETE", document.AllowDelete ? 1 : 0);
            dbParameters.Add("HIDDEN", document.Hidden ? 1 : 0);
            dbParameters.Add("SERIE", string.IsNullOrEmpty(serieStr) ? document.Serie : Convert.ToInt16(serieStr));
            
            // Either branch stores PendingStatus as its integer value.
            if (pKey.Length == 44)
                dbParameters.Add("DOCUMENTSTATUS", (Int32)document.PendingStatus);
            else
                dbParameters.Add("DOCUMENTSTATUS", (int)document.PendingStatus);
            

            // Empty strings and totals of zero or less are stored as NULL rather than as "" or 0.
            dbParameters.Add("ERPCONTROL", string.IsNullOrEmpty(document.ErpControl) ? null : document.ErpControl);
            dbParameters.Add("TOTALVALUE", document.TotalValue <= 0 ? (double?)null : document.TotalValue);
            dbParameters.Add("XPED", string.IsNullOrEmpty(document.XPed) ? null : document.XPed);
            dbParameters.Add("DESTNAME", string.IsNullOrEmpty(document.DestName) ? null : document.DestName);
            dbParameters.Add("TOTALVALUEDFE", document.TotalValueDFe <= 0 ? (double?)null : document.TotalValueDFe);
            // The prefix-free key is stored unless it is blank, in which case the raw DocumentKey
            // is stored.
            dbParameters.Add("ACCESSKEY", (string.IsNullOrWhiteSpace(pKey) ? document.DocumentKey : Convert.ToString(pKey)));
            dbParameters.Add("EMISSIONTYPE", !string.IsNullOrWhiteSpace(emissionTypeStr) ? Convert.ToInt16(emissionTypeStr) : 0);
            dbParameters.Add("MODEL", !string.IsNullOrWhiteSpace(modeloStr) ? Convert.ToInt16(modeloStr) : 0);
            dbParameters.Add("CNPJEMITSTR", (string.IsNullOrWhiteSpace(valores.CnpjStr) ? cnpjEmit : Convert.ToString(cnpjEmit)));
            dbParameters.Add("CNPJEMITBASE", valores?.CnpjBase);
            dbParameters.Add("CNPJEMITORDEM", valores?.CnpjOrdem);
            // Convert.ToInt16 turns a null check digit into 0, so this column is written as 0
            // where the finders would send DBNull.
            dbParameters.Add("CNPJEMITDV", Convert.ToInt16(valores?.CnpjDv));
            #endregion

            // For an update, LOGDOCID is added last, for the WHERE clause; for an insert it was
            // added first.
            if (!isInsert)
                dbParameters.Add("LOGDOCID", document.DocumentId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, dbParameters, false);
        }

        /// <summary>
        /// One log entry's ALLOWDELETE, as the processors' pending DAO calls (DAOMethod.SetAllowDelete) give it.
        /// </summary>
        public virtual void SetAllowDelete(long logDocId, bool allowDelete)
        {
            // Delegates to the list overload with a one-element list.
            SetAllowDelete(new List<long> { logDocId }, allowDelete);
        }

        /// <summary>
        /// Sets ALLOWDELETE on each listed log row in one UPDATE, with one numbered parameter per
        /// id.
        /// </summary>
        public virtual void SetAllowDelete(List<long> logDocIds, bool allowDelete)
        {
            string sqlString = string.Empty;

            if (logDocIds.Count > 1)
            {
                // More than one id uses IN; a single id uses "=" with the same generated parameter
                // name.
                sqlString = "UPDATE TBLOGDOCUMENT SET ALLOWDELETE = {0}ALLOWDELETE WHERE LOGDOCID IN ({1})";
            }
            else
            {
                sqlString = "UPDATE TBLOGDOCUMENT SET ALLOWDELETE = {0}ALLOWDELETE WHERE LOGDOCID = {1}";
            }

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            // allowDelete is passed as a bool here, while InsertOrUpdateLogDocumentWithSequenceId
            // and SetHidden write 1 or 0.
            parameters.Add("ALLOWDELETE", allowDelete);

            string logDocIdsIn = string.Empty;

            int count = 1;
            foreach (long logDocId in logDocIds)
            {
                // Builds the id list with {0} placeholders. The ids [5, 9] give
                // "{0}LOGDOCID1,{0}LOGDOCID2", and with the prefix "@" this becomes
                // "@LOGDOCID1,@LOGDOCID2".
                logDocIdsIn += "{0}LOGDOCID" + count.ToString();
                if (count < logDocIds.Count)
                    logDocIdsIn += ",";

                parameters.Add("LOGDOCID" + count.ToString(), logDocId);

                count++;
            }

            // The list is formatted on its own first. string.Format does not re-scan inserted
            // text, so a {0} inside the {1} value would otherwise stay literal in the SQL.
            logDocIdsIn = string.Format(logDocIdsIn, dbProvider.DBParameterPrefix());
            sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix(), logDocIdsIn);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters, false);
        }

        /// <summary>
        /// Overwrites DOCUMENTSTATUS of one log row with the enum's numeric value. No check is made
        /// that a row was updated.
        /// </summary>
        public void SetDocumentStatus(long logDocId, LogDocumentPendingStatusEnum newStatus)
        {
	        string sqlString = string.Format("UPDATE TBLOGDOCUMENT SET DOCUMENTSTATUS = {0}DOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID", dbProvider.DBParameterPrefix());

	        DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

	        parameters.Add("DOCUMENTSTATUS", newStatus.GetHashCode());
	        parameters.Add("LOGDOCID", logDocId);

	        DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters, false);
        }

        /// <summary>
        /// Stores the NREC value for one log row.
        /// </summary>
        public void SetDocumentNRec(long logDocId, long nRec)
        {
            string sqlString = string.Format("UPDATE TBLOGDOCUMENT SET NREC = {0}NREC WHERE LOGDOCID = {0}LOGDOCID", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NREC", nRec);
            parameters.Add("LOGDOCID", logDocId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters, false);
        }

        /// <summary>
        /// Writes HIDDEN as 1 or 0 for one log row.
        /// </summary>
        public void SetHidden(long logDocId, bool hidden)
        {
            string sqlString = string.Format("UPDATE TBLOGDOCUMENT SET HIDDEN = {0}HIDDEN WHERE LOGDOCID = {0}LOGDOCID", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("HIDDEN", hidden ? 1 : 0);
            parameters.Add("LOGDOCID", logDocId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters, false);
        }

        /// <summary>
        /// Loads one log row by id into a new LogDocumentVO through FillLogDocumentVO, or returns
        /// null when no row matches.
        /// </summary>
        public LogDocumentVO FindLogDocumentById(long documentId)
        {
            DataBaseParameters parameters = new DataBaseParameters();

            // This parameter is built through the provider with an explicit Int64 type, unlike the
            // name-and-value form used elsewhere.
            parameters.Add(dbProvider.CreateParameter("DOCUMENTID", documentId, ParameterDirection.Input, DbType.Int64));

            string sqlString = "SELECT LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, ACCESSKEY,\r\n\t\t\t\t\t\t\t\t  HIDDEN, SERIE, CNPJEMITSTR, DOCUMENTSTATUS, ERPCONTROL, DEST, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME\r\n\t\t\t\t\t\t   FROM TBLOGDOCUMENT\r\n\t\t\t\t\t\t   WHERE LOGDOCID = " + dbProvider.DBParameterPrefix()+"DOCUMENTID";

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters);

            if (dataSet.Tables[0].Rows.Count == 0)
	            return null;

            LogDocumentVO document = new LogDocumentVO();

            FillLogDocumentVO(document, dataSet.Tables[0].Rows[0]);

            return document;
        }

        /// <summary>
        /// Returns DOCUMENTLEGACY from the process data of processes with KIND 2 that belong to the
        /// log row matching the key fields and jobId. The result is empty when nothing matches.
        /// </summary>
        public string FindDocumentXml(long jobId, string documentKey)
        {
	        string cnpj, model, serie, number, tpEmitente;
            HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out model, out serie, out number, out tpEmitente);

	        CNPJCPFAlfanumerico cnpjEmit = HelperXml.GetParamsCNPJAlfa(cnpj);

            string result = string.Empty;

            string sqlString = "SELECT TPD.DOCUMENTLEGACY\r\n\t                       FROM TBPROCESS TP \r\n\t                       INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n\t                       INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID\r\n\t                       WHERE TL.EMISSIONTYPE = {0}EMISSIONTYPE\r\n                            AND TL.MODEL = {0}MODEL\r\n                            AND TL.SERIE = {0}SERIE\r\n                            AND TL.DOCUMENTNUMBER = {0}DOCUMENTNUMBER\r\n                            AND TL.CNPJEMITBASE = {0}CNPJEMITBASE\r\n                            AND TL.CNPJEMITORDEM = {0}CNPJEMITORDEM\r\n                            AND TL.CNPJEMITDV = {0}CNPJEMITDV\r\n                            AND TL.JOBID = {0}JOBID AND TP.KIND = 2";

	        sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

	        parameters.Add("EMISSIONTYPE", Convert.ToInt16(tpEmitente));
	        parameters.Add("MODEL", Convert.ToInt16(model));
	        parameters.Add("SERIE", Convert.ToInt16(serie));
	        parameters.Add("DOCUMENTNUMBER", Convert.ToInt64(number));
	        parameters.Add("CNPJEMITBASE", cnpjEmit == null || !cnpjEmit.CnpjBase.HasValue ? (object)DBNull.Value : cnpjEmit.CnpjBase.Value);
	        parameters.Add("CNPJEMITORDEM", cnpjEmit == null || !cnpjEmit.CnpjOrdem.HasValue ? (object)DBNull.Value : cnpjEmit.CnpjOrdem.Value);
	        parameters.Add("CNPJEMITDV", cnpjEmit == null || !cnpjEmit.CnpjDv.HasValue ? (object)DBNull.Value : Convert.ToInt32(cnpjEmit.CnpjDv.Value));
            parameters.Add("JOBID", jobId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters);

	        // Each non-empty value overwrites the previous one, so the last non-empty row wins.
	        // There is no ORDER BY, so which row that is depends on the order the database
	        // returns.
	        foreach (DataRow row in ds.Tables[0].Rows)
            {
		        if (!string.IsNullOrEmpty(row["DOCUMENTLEGACY"].ToString()))
			        result = row["DOCUMENTLEGACY"].ToString();
            }

	        return result;
        }

		/// <summary>
		/// Returns full log entries of one job that match the key's model, serie, number and
		/// issuer. Unlike the other finders, it does not filter on emission type.
		/// </summary>
		public List<LogDocumentVO> FindAllLogDocumentByDocumentNumber(long jobId, string documentKey, bool useHidden = true)
        {
			List<LogDocumentVO> documents = new List<LogDocumentVO>();

	        string cnpj, model, serie, number, tpEmitente;
	        // When the key cannot be split into its fields, an empty list is returned without
	        // querying.
	        if (!HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out model, out serie, out number, out tpEmitente))
		        return documents;

			CNPJCPFAlfanumerico cnpjEmit = HelperXml.GetParamsCNPJAlfa(cnpj);

            string sqlString = "SELECT LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, ACCESSKEY,\r\n\t\t\t\t\t\t\t\t  HIDDEN, SERIE, CNPJEMITSTR, DOCUMENTSTATUS, ERPCONTROL, DEST, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME\r\n\t\t\t\t\t\t   FROM TBLOGDOCUMENT\r\n\t\t\t\t\t\t   WHERE JOBID = {0}JOBID \r\n                                    AND MODEL = {0}MODEL\r\n                                    AND SERIE = {0}SERIE                                    \r\n                                    AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER\r\n                                    AND (CNPJEMITBASE = {0}CNPJEMITBASE \r\n                                    AND CNPJEMITORDEM = {0}CNPJEMITORDEM \r\n                                    AND CNPJEMITDV = {0}CNPJEMITDV)";

			// With useHidden true, hidden rows are left out; false returns hidden and visible rows
			// alike.
			if(useHidden)
				sqlString += " AND HIDDEN = 0";

            sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

	        parameters.Add("JOBID", jobId);
	        parameters.Add("MODEL", Convert.ToInt16(model));
	        parameters.Add("SERIE", Convert.ToInt16(serie));
	        parameters.Add("DOCUMENTNUMBER", Convert.ToInt64(number));
	        parameters.Add("CNPJEMITBASE", cnpjEmit == null || !cnpjEmit.CnpjBase.HasValue ? (object)DBNull.Value : cnpjEmit.CnpjBase.Value);
	        parameters.Add("CNPJEMITORDEM", cnpjEmit == null || !cnpjEmit.CnpjOrdem.HasValue ? (object)DBNull.Value : cnpjEmit.CnpjOrdem.Value);
	        parameters.Add("CNPJEMITDV", cnpjEmit == null || !cnpjEmit.CnpjDv.HasValue ? (object)DBNull.Value : Convert.ToInt32(cnpjEmit.CnpjDv.Value));

	        DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters);

	        foreach (DataRow row in dataSet.Tables[0].Rows)
	        {
		        // Only rows whose stored ACCESSKEY starts with the same two characters as the
		        // given key, after its prefix is removed, are kept. The comparison ignores case.
		        // The given key needs at least two characters, or Substring throws. A null ACCESSKEY
		        // becomes an empty string here, and stored keys shorter than two characters are skipped.
		        if (row["ACCESSKEY"].ToString().Length >= 2 && string.Equals(row["ACCESSKEY"].ToString().Substring(0, 2), documentKey.RemoveDocumentKeyPrefix().Substring(0, 2), StringComparison.OrdinalIgnoreCase))
		        {
			        LogDocumentVO document = new LogDocumentVO();

			        FillLogDocumentVO(document, row);

			        documents.Add(document);
		        }
	        }

	        return documents;
        }

        #endregion
    }
}
