/*
 * Looks up log-document records and related data by the fields that identify a fiscal document.
 * Most methods split a document key with HelperXml.GetDocumentNumberFields into issuer CNPJ,
 * model, series, number and emission type, and split the CNPJ into base, ordem and check-digit
 * parts with GetParamsCNPJAlfa. Each method replaces the {0} placeholders in its SQL with the
 * provider's parameter prefix, fills a DataBaseParameters set with the matching names, and runs a
 * single SELECT through DataBaseHelper.ExecuteDataSet on the DAO's dbConnection and dbTransaction.
 * Rows become value objects through FillLogDocumentVO or FillLogDocumentMessage, or the raw
 * DataSet is returned; no method here writes.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.LogDocument;
using System.Collections.Generic;
using JalvaTec.Services.Util;
using IBM.Data.DB2;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO, IDatabaseDAO
    {
        /// <summary>
        /// Two-step lookup: the inner query picks the single most recent TBLOGDOCUMENT row for
        /// these number fields in this job (LASTINTERACTION DESC). The outer query then returns
        /// EXTRADOC from the lowest PROCESSDATAID of that document's process data whose EXTRADOC is
        /// longer than one character. The result is null when the input is null, when nothing
        /// matches, or when the value is DBNull.
        /// </summary>
        public virtual string FindExtraDocByDocumentNumberCutAndJobID(DocNumberFields docNumberCutParams, long jobId)
        {
            // Returning before any Convert call keeps a null argument from throwing; callers must
            // treat null as "no extra document" as well as "no input".
            if (docNumberCutParams == null) return null;

            // The LEN filter skips process rows whose EXTRADOC is empty or a single character, so
            // a later row with a real value wins over an earlier placeholder. Every {0} becomes
            // the provider prefix; with a prefix of "@", "{0}MODEL" turns into "@MODEL".
            string SelectStatement = @"
SELECT TOP 1 DT.EXTRADOC
FROM TBPROCESSDATA DT
INNER JOIN TBPROCESS PR
    ON DT.PROCESSDATAID = PR.PROCESSDATAID
WHERE PR.LOGDOCID =
(
    SELECT TOP 1 TL.LOGDOCID
    FROM TBLOGDOCUMENT TL
    WHERE TL.MODEL = {0}MODEL
        AND TL.SERIE = {0}SERIE
        AND TL.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
        AND TL.CNPJEMITBASE = {0}CNPJEMITBASE
        AND TL.CNPJEMITORDEM = {0}CNPJEMITORDEM
        AND TL.CNPJEMITDV = {0}CNPJEMITDV
        AND TL.JOBID = {0}JOBID
    ORDER BY TL.LASTINTERACTION DESC
)
AND LEN(DT.EXTRADOC) > 1
ORDER BY DT.PROCESSDATAID ASC";

            // String.Format treats every brace pair as a placeholder, so any literal brace added
            // to this SQL would need doubling or Format throws FormatException.
            SelectStatement = String.Format(SelectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Model and Serie must fit Int16 (up to 32767) and DocumentNumber must fit Int64; a
            // value that does not convert throws before the query runs.
            param.Add("MODEL", Convert.ToInt16(docNumberCutParams.Model));
            param.Add("SERIE", Convert.ToInt16(docNumberCutParams.Serie));
            param.Add("DOCUMENTNUMBER", Convert.ToInt64(docNumberCutParams.DocumentNumber));
            // A missing CNPJ part is sent as DBNull; under standard SQL null comparison "= NULL"
            // is never true, so the document then does not match.
            param.Add("CNPJEMITBASE", docNumberCutParams.CnpjBase ?? (object)System.DBNull.Value);
            param.Add("CNPJEMITORDEM", docNumberCutParams.CnpjOrdem ?? (object)System.DBNull.Value);
            // CnpjDv is unwrapped with .Value only after the null test, and the check digit is
            // bound as Int32.
            param.Add("CNPJEMITDV", docNumberCutParams.CnpjDv == null ? (object)System.DBNull.Value : Convert.ToInt32(docNumberCutParams.CnpjDv.Value));
            param.Add("JOBID", jobId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SelectStatement, param);

            // Covers both an empty DataSet and an empty result table before Rows[0][0] is indexed.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return null;
            object res = ds.Tables[0].Rows[0][0];
            // DBNull is mapped to null so callers see one "no value" representation.
            return res == System.DBNull.Value ? null : Convert.ToString(res);
        }

        /// <summary>
        /// Returns the LOGDOCID of the first row that matches both the parsed number fields and the
        /// exact access key, or 0 when none does. With includeHiddenDocuments false, rows with
        /// HIDDEN other than 0 are excluded.
        /// </summary>
        public long FindLogDocumentIDByKey(long jobId, string docKey, bool includeHiddenDocuments)
        {
            string serie, model, documentNumber, emissionType, cnpjEmit;
            // The out variables all arrive as strings and are converted to numbers below, so a
            // malformed key fails in Convert rather than in the query.
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(docKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            // cnpjParams may be null; each CNPJ parameter below checks for that and falls back to
            // DBNull.
            var cnpjParams = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            String selectStatement = @"SELECT LOGDOCID, ACCESSKEY FROM TBLOGDOCUMENT
                            WHERE EMISSIONTYPE = {0}EMISSIONTYPE
                                AND MODEL = {0}MODEL
                                AND SERIE = {0}SERIE
                                AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                AND (CNPJEMITBASE = {0}CNPJEMITBASE 
                                AND CNPJEMITORDEM = {0}CNPJEMITORDEM 
                                AND CNPJEMITDV = {0}CNPJEMITDV) 
                                AND JOBID = {0}JOBID";
           
            // The filter is appended before String.Format; it contains no braces, so Format leaves
            // it as written.
            if (!includeHiddenDocuments)
                selectStatement += " AND HIDDEN = 0";

            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());
            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Parameter names must match the placeholder names in the SQL; the order of Add calls
            // does not have to follow the SQL.
            param.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));
            param.Add("MODEL", Convert.ToInt16(model));
            param.Add("SERIE", Convert.ToInt16(serie));
            param.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            param.Add("CNPJEMITBASE", cnpjParams == null || !cnpjParams.CnpjBase.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjBase.Value);
            param.Add("CNPJEMITORDEM", cnpjParams == null || !cnpjParams.CnpjOrdem.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjOrdem.Value);
            param.Add("CNPJEMITDV", cnpjParams == null || !cnpjParams.CnpjDv.HasValue ? (object)System.DBNull.Value : Convert.ToInt32(cnpjParams.CnpjDv.Value));
            param.Add("JOBID", jobId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param);
            // The number fields can match more than one row, and the query has no ORDER BY, so the
            // access-key test below decides which row is returned.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The stored ACCESSKEY is compared with the key minus its prefix using ==, an
                // ordinal, case-sensitive test; for example "abc" does not equal "ABC" here, while
                // FindLogDocumentByKey ignores case. RemoveDocumentKeyPrefix runs again for every
                // row.
                if (row["ACCESSKEY"] != System.DBNull.Value && row["ACCESSKEY"].ToString() == docKey.RemoveDocumentKeyPrefix())
                {
                    return GetLong(row["LOGDOCID"]);
                }
            }

            // 0 is this method's "not found" value, while FindLogDocumentByNumber uses -1, so
            // callers must test each against its own sentinel.
            return 0;
		}
        /// <summary>
        /// Returns every log document with these number fields across all jobs, hidden ones
        /// included, with no access-key check; the list is empty when nothing matches.
        /// </summary>
        public List<LogDocumentVO> FindLogDocumentsByKey(string docKey)
        {
            string serie, model, documentNumber, emissionType, cnpjEmit;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(docKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            var cnpjParams = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpjEmit);
            var arList = new List<LogDocumentVO>();

            // No JOBID or HIDDEN condition appears in this query, unlike the job-scoped lookups.
            String selectStatement = @"SELECT LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, CNPJEMITSTR, ACCESSKEY,
								  HIDDEN, SERIE, DOCUMENTSTATUS, ERPCONTROL, DEST, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME
						   FROM TBLOGDOCUMENT
                                WHERE EMISSIONTYPE = {0}EMISSIONTYPE 
                                        AND MODEL = {0}MODEL    
                                        AND SERIE = {0}SERIE 
                                        AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                        AND CNPJEMITBASE = {0}CNPJEMITBASE
                                        AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                        AND CNPJEMITDV = {0}CNPJEMITDV";
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));
            param.Add("MODEL", Convert.ToInt16(model));
            param.Add("SERIE", Convert.ToInt16(serie));
            param.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            // Same null handling as the other key lookups: a null cnpjParams or an absent part
            // binds DBNull.
            param.Add("CNPJEMITBASE", cnpjParams == null || !cnpjParams.CnpjBase.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjBase.Value);
            param.Add("CNPJEMITORDEM", cnpjParams == null || !cnpjParams.CnpjOrdem.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjOrdem.Value);
            param.Add("CNPJEMITDV", cnpjParams == null || !cnpjParams.CnpjDv.HasValue ? (object)System.DBNull.Value : Convert.ToInt32(cnpjParams.CnpjDv.Value));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param);
            // Each row gets a fresh LogDocumentVO, so the list never shares instances between
            // rows.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                LogDocumentVO VOaux = new LogDocumentVO();
                FillLogDocumentVO(VOaux, row);
                arList.Add(VOaux);
            }

            return arList;
        }
        /// <summary>
        /// Job-scoped lookup that includes hidden rows and returns the document only when the first
        /// returned row's ACCESSKEY equals the key without its prefix, ignoring case; otherwise
        /// null.
        /// </summary>
        public LogDocumentVO FindLogDocumentByKey(long jobId, string docKey)
        {
            string serie, model, documentNumber, emissionType, cnpjEmit;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(docKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            var cnpjParams = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            String selectStatement = @"SELECT LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, ACCESSKEY,
								  HIDDEN, SERIE, CNPJEMITSTR, DOCUMENTSTATUS, ERPCONTROL, DEST, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME
						   FROM TBLOGDOCUMENT WHERE JOBID = {0}JOBID 
                                AND EMISSIONTYPE = {0}EMISSIONTYPE
                                AND MODEL = {0}MODEL
                                AND SERIE = {0}SERIE
                                AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                AND CNPJEMITBASE = {0}CNPJEMITBASE 
                                AND CNPJEMITORDEM = {0}CNPJEMITORDEM 
                                AND CNPJEMITDV = {0}CNPJEMITDV";

            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("JOBID", jobId);
            param.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));
            param.Add("MODEL", Convert.ToInt16(model));
            param.Add("SERIE", Convert.ToInt16(serie));
            param.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            param.Add("CNPJEMITBASE", cnpjParams == null || !cnpjParams.CnpjBase.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjBase.Value);
            param.Add("CNPJEMITORDEM", cnpjParams == null || !cnpjParams.CnpjOrdem.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjOrdem.Value);
            param.Add("CNPJEMITDV", cnpjParams == null || !cnpjParams.CnpjDv.HasValue ? (object)System.DBNull.Value : Convert.ToInt32(cnpjParams.CnpjDv.Value));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param);
            // Assumes the helper always returns at least one table; only an empty row set is
            // treated as "not found".
            if (ds.Tables[0].Rows.Count == 0) return null;

            // Only the first row is examined; without an ORDER BY, if it fails the key test the
            // method returns null even when a later row would have matched.
            var row = ds.Tables[0].Rows[0];
            // A DBNull access key counts as a mismatch, so stored rows without a key are never
            // returned here.
            if (row["ACCESSKEY"] == System.DBNull.Value
                || !string.Equals(row["ACCESSKEY"].ToString(), docKey.RemoveDocumentKeyPrefix(), StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            LogDocumentVO VOaux = new LogDocumentVO();
            FillLogDocumentVO(VOaux, row);
            
            return VOaux;
        }
        /// <summary>
        /// Busca dados de um documento nos jobs de entrada de nota
        /// </summary>
        /// <param name="docKey">chave do documento</param>
        /// <returns>documento caso encontrado, do contrario retorna nulo</returns>
        public LogDocumentVO FindLogDocumentByKeyInEntryJobs(string docKey)
        {
            // Unlike FindLogDocumentByKey, this version neither filters by job nor checks
            // ACCESSKEY, and it restricts the join to TBNDDJOB rows whose KIND is 9, 10, 11 or 12.
            string serie, model, documentNumber, emissionType, cnpjEmit;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(docKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            var cnpjParams = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            String selectStatement = @"SELECT LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, ACCESSKEY,
                                  HIDDEN, SERIE, CNPJEMITSTR, DOCUMENTSTATUS, ERPCONTROL, DEST, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME
                           FROM TBLOGDOCUMENT INNER JOIN TBNDDJOB ON (TBLOGDOCUMENT.JOBID = TBNDDJOB.ID) 
                                    WHERE TBNDDJOB.KIND IN (9, 10, 11, 12) 
                                    AND EMISSIONTYPE = {0}EMISSIONTYPE
                                    AND MODEL = {0}MODEL
                                    AND SERIE = {0}SERIE
                                    AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                    AND CNPJEMITBASE = {0}CNPJEMITBASE
                                    AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                    AND CNPJEMITDV = {0}CNPJEMITDV";

            // The kind values are literals in the SQL, not parameters, so changing the set means
            // editing the statement text.
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));
            param.Add("MODEL", Convert.ToInt16(model));
            param.Add("SERIE", Convert.ToInt16(serie));
            param.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            param.Add("CNPJEMITBASE", cnpjParams == null || !cnpjParams.CnpjBase.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjBase.Value);
            param.Add("CNPJEMITORDEM", cnpjParams == null || !cnpjParams.CnpjOrdem.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjOrdem.Value);
            param.Add("CNPJEMITDV", cnpjParams == null || !cnpjParams.CnpjDv.HasValue ? (object)System.DBNull.Value : Convert.ToInt32(cnpjParams.CnpjDv.Value));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param);
            // With several matching rows, the first one the database returns is used, since the
            // query has no ORDER BY.
            if (ds.Tables[0].Rows.Count == 0) return null;

            LogDocumentVO VOaux = new LogDocumentVO();
            FillLogDocumentVO(VOaux, ds.Tables[0].Rows[0]);

            return VOaux;
        }

        /// <summary>
        /// Busca dados de um documento nos jobs de entrada de nota
        /// </summary>
        /// <param name="docKey">chave do documento</param>
        /// <returns>documentos caso encontrados em mais de um job</returns>
        public List<LogDocumentVO> FindLogDocumentsByKeyInEntryJobs(string docKey)
        {
            // Same query as FindLogDocumentByKeyInEntryJobs, but every matching row becomes a VO,
            // so one document present in several of those jobs yields one entry per job.
            string serie, model, documentNumber, emissionType, cnpjEmit;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(docKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            var cnpjParams = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpjEmit);
            var arList = new List<LogDocumentVO>();

            String selectStatement = @"SELECT LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, ACCESSKEY,
                                  HIDDEN, SERIE, CNPJEMITSTR, DOCUMENTSTATUS, ERPCONTROL, DEST, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME
                           FROM TBLOGDOCUMENT INNER JOIN TBNDDJOB ON (TBLOGDOCUMENT.JOBID = TBNDDJOB.ID) WHERE TBNDDJOB.KIND IN (9, 10, 11, 12) 
                                    AND EMISSIONTYPE = {0}EMISSIONTYPE
                                    AND MODEL = {0}MODEL
                                    AND SERIE = {0}SERIE
                                    AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                    AND CNPJEMITBASE = {0}CNPJEMITBASE
                                    AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                    AND CNPJEMITDV = {0}CNPJEMITDV";

            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));
            param.Add("MODEL", Convert.ToInt16(model));
            param.Add("SERIE", Convert.ToInt16(serie));
            param.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            param.Add("CNPJEMITBASE", cnpjParams == null || !cnpjParams.CnpjBase.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjBase.Value);
            param.Add("CNPJEMITORDEM", cnpjParams == null || !cnpjParams.CnpjOrdem.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjOrdem.Value);
            param.Add("CNPJEMITDV", cnpjParams == null || !cnpjParams.CnpjDv.HasValue ? (object)System.DBNull.Value : Convert.ToInt32(cnpjParams.CnpjDv.Value));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param);
            // An empty result gives an empty list, never null.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                LogDocumentVO VOaux = new LogDocumentVO();
                FillLogDocumentVO(VOaux, row);
                arList.Add(VOaux);
            }

            return arList;
        }
        
        /// <summary>
        /// Like FindLogDocumentsByKey(string) but limited to the given jobs; the JOBLIST token in
        /// the SQL is replaced by text that uIO.ConcatJobIdIn builds from jobIds and the column
        /// name.
        /// </summary>
        public List<LogDocumentVO> FindLogDocumentsByKey(List<long> jobIds, string docKey)
        {
            string serie, model, documentNumber, emissionType, cnpjEmit;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(docKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            var cnpjParams = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            String selectStatement = @"SELECT LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, ACCESSKEY,
								  HIDDEN, SERIE, CNPJEMITSTR, DOCUMENTSTATUS, ERPCONTROL, DEST, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME
						   FROM TBLOGDOCUMENT 
                                    WHERE (JOBID IN (JOBLIST)) 
                                        AND EMISSIONTYPE = {0}EMISSIONTYPE
                                        AND MODEL = {0}MODEL
                                        AND SERIE = {0}SERIE
                                        AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                        AND CNPJEMITBASE = {0}CNPJEMITBASE
                                        AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                        AND CNPJEMITDV = {0}CNPJEMITDV";
            // Format runs before the JOBLIST replacement, so braces in the generated job list text
            // cannot disturb formatting.
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));
            param.Add("MODEL", Convert.ToInt16(model));
            param.Add("SERIE", Convert.ToInt16(serie));
            param.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            param.Add("CNPJEMITBASE", cnpjParams == null || !cnpjParams.CnpjBase.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjBase.Value);
            param.Add("CNPJEMITORDEM", cnpjParams == null || !cnpjParams.CnpjOrdem.HasValue ? (object)System.DBNull.Value : cnpjParams.CnpjOrdem.Value);
            param.Add("CNPJEMITDV", cnpjParams == null || !cnpjParams.CnpjDv.HasValue ? (object)System.DBNull.Value : Convert.ToInt32(cnpjParams.CnpjDv.Value));

            // The job-list text is inserted verbatim inside "(JOBID IN (...))"; whatever
            // ConcatJobIdIn produces for the list, including an empty one, becomes part of the
            // statement.
            String concatJobIdIn = uIO.ConcatJobIdIn(jobIds, "JOBID");
            // String.Replace replaces every occurrence; "JOBLIST" appears once in this statement,
            // and adding that word elsewhere in the SQL would change it too.
            selectStatement = selectStatement.Replace("JOBLIST", concatJobIdIn);
            List<LogDocumentVO> arList = new List<LogDocumentVO>();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                LogDocumentVO VOaux = new LogDocumentVO();
                FillLogDocumentVO(VOaux, row);
                arList.Add(VOaux);
            }

            return arList;
        }

        /// <summary>
        /// Finds a visible document (HIDDEN = 0) in one job by number alone, ignoring model, series
        /// and issuer; returns -1 when nothing matches.
        /// </summary>
        public long FindLogDocumentByNumber(long jobId, string docNumber)
        {
            String selectStatement = "SELECT LOGDOCID FROM TBLOGDOCUMENT WHERE JOBID = {0}JOBID AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER AND HIDDEN = 0";
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("JOBID", jobId);
            // docNumber is parsed with Convert.ToInt64, so non-numeric text throws FormatException
            // and a null string binds 0.
            param.Add("DOCUMENTNUMBER", Convert.ToInt64(docNumber));

            DataSet ds =
              DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param);

            // -1 is the "not found" result for this method.
            long logDocumentId = -1;
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Takes the last row of the result set; the query has no ORDER BY, so which of
                // several matches that is depends on the database.
                logDocumentId = Convert.ToInt64(ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1]["LOGDOCID"]);
            }
            return logDocumentId;
        }

        /// <summary>
        /// Returns the raw DataSet of logdocid and jobid for every document with this issuer,
        /// series and number, in any job, model or emission type, in ascending logdocid order.
        /// </summary>
        public DataSet FindLogDocuments(string cnpj, int serie, int documentNumber)
        {
            // cnpjParams is dereferenced without a null test below, so this method requires
            // GetParamsCNPJAlfa to return an object for the given cnpj.
            var cnpjParams = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpj);
            var selectStatement = @"select logdocid, jobid from tblogdocument where CNPJEMITBASE = {0}CNPJEMITBASE AND CNPJEMITORDEM = {0}CNPJEMITORDEM AND CNPJEMITDV = {0}CNPJEMITDV AND SERIE = {0}SERIE AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER order by logdocid ASC";
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("CNPJEMITBASE", cnpjParams.CnpjBase.HasValue ? cnpjParams.CnpjBase.Value : (object)System.DBNull.Value);
            param.Add("CNPJEMITORDEM", cnpjParams.CnpjOrdem.HasValue ? cnpjParams.CnpjOrdem.Value : (object)System.DBNull.Value);
            param.Add("CNPJEMITDV", cnpjParams.CnpjDv.HasValue ? Convert.ToInt32(cnpjParams.CnpjDv.Value) : (object)System.DBNull.Value);
            // serie and documentNumber are already ints and are bound as they are, without the
            // Int16 and Int64 conversions used by the key lookups.
            param.Add("SERIE", serie);
            param.Add("DOCUMENTNUMBER", documentNumber);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param);
        }

        /// <summary>
        /// Same lookup as FindLogDocuments, joined to TBNDDJOB so only documents whose job has the
        /// given KIND are returned, ordered by LOGDOCID ascending.
        /// </summary>
        public DataSet FindLogDocumentsByKind(string cnpj, int serie, int documentNumber, int kind)
        {
            // As in FindLogDocuments, the result of GetParamsCNPJAlfa must not be null, because
            // its parts are read directly.
            JalvaTec.eForms.Services.Business.Processor.Core.CNPJCPFAlfanumerico cnpjParams = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(cnpj);
            var selectStatement = @"SELECT LD.LOGDOCID, LD.JOBID 
                            FROM TBLOGDOCUMENT LD INNER JOIN TBNDDJOB J ON LD.JOBID = J.ID 
                          WHERE CNPJEMITBASE = {0}CNPJEMITBASE AND CNPJEMITORDEM = {0}CNPJEMITORDEM AND CNPJEMITDV = {0}CNPJEMITDV AND SERIE = {0}SERIE AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER AND KIND = {0}KIND ORDER BY LOGDOCID ASC";
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("CNPJEMITBASE", cnpjParams.CnpjBase.HasValue ? cnpjParams.CnpjBase.Value : (object)System.DBNull.Value);
            param.Add("CNPJEMITORDEM", cnpjParams.CnpjOrdem.HasValue ? cnpjParams.CnpjOrdem.Value : (object)System.DBNull.Value);
            param.Add("CNPJEMITDV", cnpjParams.CnpjDv.HasValue ? Convert.ToInt32(cnpjParams.CnpjDv.Value) : (object)System.DBNull.Value);
            param.Add("SERIE", serie);
            param.Add("DOCUMENTNUMBER", documentNumber);
            // KIND is a bound parameter here, unlike the literal kind list in the entry-job
            // queries.
            param.Add("KIND", kind);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param);
        }

        /// <summary>
        /// Returns every TBLOGDOCMESSAGE row for one log document, oldest first by MSGDATE, as
        /// LogDocumentMessageVO objects; the list is empty when there are none.
        /// </summary>
        public List<LogDocumentMessageVO> FindAllMessagesByDocumentId(long documentId)
        {
            // Parameters here are built with the DAO's dbProvider rather than
            // DatabaseContext.Instance.Provider, which the other methods use.
            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("DOCUMENTID", documentId);

            // The prefix is concatenated into the SQL instead of passed through String.Format; the
            // document id itself still travels as a bound parameter.
            String selectStatement = "SELECT * FROM TBLOGDOCMESSAGE WHERE LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID ORDER BY MSGDATE ASC";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, param, 500);

            List<LogDocumentMessageVO> arr = new List<LogDocumentMessageVO>();
            // Each row is mapped by FillLogDocumentMessage into its own new VO, keeping the
            // MSGDATE order of the query.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                LogDocumentMessageVO vo = new LogDocumentMessageVO();
                FillLogDocumentMessage(vo, row);
                arr.Add(vo);
            }

            return arr;
        }
    }
}
