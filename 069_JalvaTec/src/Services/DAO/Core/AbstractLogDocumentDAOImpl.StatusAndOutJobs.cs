/*
 * Reads and writes log document rows, their status history and related process, job and entry
 * rows, all through the shared dbConnection and dbTransaction, so every call joins whatever
 * transaction the caller has opened. Most statements bind values as named parameters whose marker
 * comes from dbProvider.DBParameterPrefix(); others splice ids and enum numbers straight into the
 * SQL text. Lookups by document key first split the key with HelperXml.GetDocumentNumberFields and
 * break the emitter identifier into base, order and check-digit parts with
 * HelperXml.GetParamsCNPJAlfa, then match on those columns. Enum values are stored as numbers
 * obtained through GetHashCode, which for an int-backed enum is its underlying value.
 */
using TORRELIO.Space.Base.Domain;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO
    {
        public void DeleteAllRelatedDocumentByLogDocId(List<long> logDocIdList)
        {
            // Ids are joined as text into the IN list, largest first; for ids 5 and 12 the clause
            // reads IN (12,5). An empty list leaves an empty IN list, so callers pass at least one
            // id.
            string sql = string.Format("DELETE FROM TBRELATEDDOCUMENT WHERE LOGDOCID IN ({0})", string.Join(",", logDocIdList.OrderByDescending(x => x)));
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public bool HasEpecDuplicated(long logDocId)
        {
            // Counts status rows of this document whose KIND is 95 and whose CSTAT is 485 or 573;
            // the numbers are compared as stored.
            string sql = string.Format("SELECT COUNT(LOGDOCSTATUSID) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0} AND KIND = 95 AND CSTAT IN (485, 573)", logDocId);

            // ExecuteScalar returns the COUNT as an object, so it goes through ToString and
            // int.Parse; any count above zero gives true.
            int logDocIdFound = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString());

            return logDocIdFound > 0;
        }

        public void ChangeCorrectionStatus(long logDocId, LogDocumentCorrectionStatusEnum newStatus)
        {
            // The enum's underlying number is written, so the column holds the numeric value of
            // LogDocumentCorrectionStatusEnum, not its name.
            string sql = string.Format("UPDATE TBLOGDOCUMENT SET CORRECTIONSTATUS = {0} WHERE LOGDOCID = {1}", newStatus.GetHashCode(), logDocId);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public void UpdateDestName(long logDocId, string destName)
        {
            // The name passes through uUtil.DecodeHTML before binding, so the column stores the
            // decoded text and not the encoded form.
            destName = uUtil.DecodeHTML(destName);

            string sql = "UPDATE TBLOGDOCUMENT SET DESTNAME = {0}DESTNAME WHERE LOGDOCID = {0}LOGDOCID";
            // Each {0} becomes the provider's parameter marker; with a prefix of @ the statement
            // reads DESTNAME = @DESTNAME, matching the names added below.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters updateDestNameParameters = new DataBaseParameters(dbProvider);
            updateDestNameParameters.Add("DESTNAME", destName);
            updateDestNameParameters.Add("LOGDOCID", logDocId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, updateDestNameParameters, false);
        }

        public virtual void RemoveAllLogStatusByLogDocId(long logDocId, LogDocumentStatusEnum kind)
        {
            throw new Exception();
        }

        public void InsertLogStatus(long logDocId,
                                     long processId,
                                     int cStat,
                                     LogDocumentStatusEnum kind,
                                     DateTime dateStatus)
        {
            try
            {
                string sqlInsertSituation = "INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS, CSTAT) VALUES ({0}LOGDOCID, {0}PROCESSID, {0}KIND, {0}DATESTATUS, {0}CSTAT)";
                sqlInsertSituation = string.Format(sqlInsertSituation, dbProvider.DBParameterPrefix());

                // Parameters are built on DatabaseContext.Instance.Provider while the marker comes
                // from dbProvider; both must use the same parameter syntax for the names to bind.
                DataBaseParameters insertLogDocumentParameter = new DataBaseParameters(DatabaseContext.Instance.Provider);
                insertLogDocumentParameter.Add("LOGDOCID", logDocId);
                insertLogDocumentParameter.Add("PROCESSID", processId);
                insertLogDocumentParameter.Add("KIND", kind.GetHashCode());
                insertLogDocumentParameter.Add("DATESTATUS", dateStatus);

                // Only a cStat greater than InitField.iNumberOpt is kept; any value at or below it
                // is stored as NULL, so the row records a status with no code.
                if (cStat > eForms.VO.Util.InitField.iNumberOpt)
                    insertLogDocumentParameter.Add("CSTAT", cStat);
                else
                    insertLogDocumentParameter.Add("CSTAT", DBNull.Value);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlInsertSituation, insertLogDocumentParameter, false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void RemoveAllStatus(params LogDocumentStatusEnum[] status)
        {
            // Each kind becomes its underlying number as text; two kinds with values 3 and 7 give
            // the list "3,7".
            IEnumerable<string> enumarable = status.Select(x => x.GetHashCode().ToString());

            string strKinds = string.Join(",", enumarable);

            // There is no LOGDOCID filter, so rows of the given kinds are deleted for every
            // document in the table. Calling with no kinds leaves an empty IN list.
            string sql = string.Format("DELETE FROM TBLOGDOCUMENTSTATUS WHERE KIND IN ({0})", strKinds);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, false);
        }

        public void UpdateLogDocumentStatus(long logDocId,
                                             long processId,
                                             int cStat,
                                             LogDocumentStatusEnum status)
        {
            // Changes every status row of this document that has the given kind, setting the same
            // process and cStat on all of them; the IN list holds one value.
            string sql = string.Format("UPDATE TBLOGDOCUMENTSTATUS SET PROCESSID = {0}, CSTAT = {1} WHERE LOGDOCID = {2} AND KIND IN ({3})",
                                        processId,
                                        cStat,
                                        logDocId,
                                        status.GetHashCode());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, false);
        }

        public bool HasRegisterToGenerateNewDoc(long logDocId)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);

            // Links automate rows to this document through TBPROCESS on PROCESSDATAID; GROUP BY
            // yields one row per process data id, and any row at all means true.
            string sql = "SELECT TA.PROCESSDATAID FROM TBAUTOMATE TA INNER JOIN TBPROCESS PROS ON PROS.PROCESSDATAID = TA.PROCESSDATAID WHERE PROS.LOGDOCID = {0}LOGDOCID GROUP BY TA.PROCESSDATAID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet dsRegister = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            return dsRegister.Tables[0].Rows.Count > 0;
        }

        public List<long> FindAllLogDocIDsByProcessId(long processId)
        {
            List<long> results = new List<long>();

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSID", processId);

            // DISTINCT keeps each document once even when the process wrote several status rows
            // for it.
            string sql = "SELECT DISTINCT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE PROCESSID = {0}PROCESSID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            foreach (DataRow row in dsResult.Tables[0].Rows)
                results.Add(Convert.ToInt64(row["LOGDOCID"]));

            return results;
        }

        public void UpdateEmitCNPJByDocID(long logDocId, string EmitCNPJ)
        {
            // The identifier is split into its text form, base, order and check digit, which are
            // stored in four columns so later lookups can match on the parts.
            CNPJCPFAlfanumerico oCnpjEmit = HelperXml.GetParamsCNPJAlfa(EmitCNPJ);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("CNPJEMITSTR", oCnpjEmit.CnpjStr);
            parameters.Add("CNPJEMITBASE", oCnpjEmit.CnpjBase);
            parameters.Add("CNPJEMITORDEM", oCnpjEmit.CnpjOrdem);
            // A missing check digit is stored as NULL; otherwise it is converted to Int32. The
            // earlier lines read oCnpjEmit without a null check, so a non-null result is expected
            // here.
            parameters.Add("CNPJEMITDV", oCnpjEmit.CnpjDv == null ? (object)DBNull.Value : (Int32)oCnpjEmit?.CnpjDv.Value);
            parameters.Add("LOGDOCID", logDocId);

            string sql = $@"UPDATE TBLOGDOCUMENT SET CNPJEMITSTR = {dbProvider.DBParameterPrefix()}CNPJEMITSTR, CNPJEMITBASE = {dbProvider.DBParameterPrefix()}CNPJEMITBASE, CNPJEMITORDEM = {dbProvider.DBParameterPrefix()}CNPJEMITORDEM, CNPJEMITDV = {dbProvider.DBParameterPrefix()}CNPJEMITDV
                            WHERE LOGDOCID = {dbProvider.DBParameterPrefix()}LOGDOCID";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public string GetLastRejectionForProcess(long processId)
        {
            // Joins every status row of the process to its document and sorts by LOGDOCSTATUSID
            // descending, so the first row is the most recently inserted status across all
            // documents of that process.
            string sql = $@"SELECT DOC.LOGDOCID, CSTAT, REJECTIONKIND FROM TBLOGDOCUMENT DOC
                           INNER JOIN TBLOGDOCUMENTSTATUS LS ON DOC.LOGDOCID = LS.LOGDOCID
                           WHERE LS.PROCESSID = {dbProvider.DBParameterPrefix()}PROCESSID
                           ORDER BY LOGDOCSTATUSID DESC";


            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSID", processId);

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // No status rows gives an empty string, while a latest row without CSTAT gives null,
            // so callers can tell the two cases apart.
            if (result.Tables[0].Rows.Count == 0)
                return string.Empty;

            // Only the first row is read. Its LOGDOCID, CSTAT and REJECTIONKIND, the last cast to
            // MessageFactoryType, are passed to FindMsgDescriptionByCode, which supplies the
            // returned text.
            string message = result.Tables[0].Rows[0]["CSTAT"] is DBNull || result.Tables[0].Rows[0]["CSTAT"] == null ?
                             null : FindMsgDescriptionByCode(GetLong(result.Tables[0].Rows[0]["LOGDOCID"]), GetInt(result.Tables[0].Rows[0]["CSTAT"]), (MessageFactoryType)Convert.ToInt32(result.Tables[0].Rows[0]["REJECTIONKIND"]));

            return message;
        }

        public void RemoveBlockForAutomaticNegativeManifestation(TorrelioEntryNFeJobVO job)
        {
            // Deletes status rows of documents owned by this job whose CSTAT equals the number of
            // AutomaticNegativeManifestationDenied and whose emission date falls in the window
            // computed below.
            string sql = @"DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCSTATUSID IN 
                            (
	                            SELECT LDS.LOGDOCSTATUSID FROM 
		                            TBLOGDOCUMENTSTATUS LDS
	                            INNER JOIN 
		                            TBLOGDOCUMENT LD ON LDS.LOGDOCID = LD.LOGDOCID
	                            WHERE 
		                            LD.JOBID = {0}JOBID
	                            AND
		                            LDS.CSTAT = {0}CSTAT
	                            AND
		                            LD.EMISSIONDATE BETWEEN {0}STARTDATE AND {0}ENDDATE
                            )";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            // Converting the date to a short date string and back drops the time of day. With
            // NegativeManifestationDays = 3 and a current time of 15:30 on day D, startDate is
            // 00:00 on D-3.
            DateTime startDate = Convert.ToDateTime(DateTime.Now.AddDays((job.XMLConfig.NegativeManifestationDays * -1)).ToShortDateString());
            // endDate is the last millisecond of today, 23:59:59.999 on day D, so BETWEEN covers
            // the whole current day without reaching the next midnight.
            DateTime endDate = Convert.ToDateTime(DateTime.Now.ToShortDateString()).AddDays(1).AddMilliseconds(-1);

            DataBaseParameters _params = new DataBaseParameters(DatabaseContext.Instance.Provider);
            _params.Add("JOBID", job.id);
            _params.Add("CSTAT", LogDocumentStatusEnum.AutomaticNegativeManifestationDenied.GetHashCode());
            _params.Add("STARTDATE", startDate);
            _params.Add("ENDDATE", endDate);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, _params, false);
        }


        public bool HasRegisterOfEntryDocument(long logDocId)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);

            string sql = "SELECT COUNT(*) FROM TBENTRYDOCUMENT WHERE LOGDOCID = {0}LOGDOCID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            // The COUNT object is parsed through its string form, and any row in TBENTRYDOCUMENT
            // for the document gives true.
            int total = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters).ToString());

            return total > 0;
        }

        public long? GetNrecByDocumentKey(string docKey)
        {
            // The key is split into emitter, model, series, number and emission type; the emission
            // type is not used in this query.
            HelperXml.GetDocumentNumberFields(docKey, out string cnpjEmit, out string model, out string serie, out string documentNumber, out string emissionType);

            CNPJCPFAlfanumerico oCnpjEmit = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            string sql = "SELECT NREC, ACCESSKEY FROM tblogdocument WHERE MODEL = {0}MODEL AND SERIE = {0}SERIE AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER AND CNPJEMITBASE = {0}CNPJEMITBASE AND CNPJEMITORDEM = {0}CNPJEMITORDEM AND CNPJEMITDV = {0}CNPJEMITDV";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters _params = new DataBaseParameters(dbProvider);
            // Model and series are converted to Int16 and the number to Int64, so a key whose
            // fields are not numeric throws a FormatException before any query runs.
            _params.Add("MODEL", Convert.ToInt16(model));
            _params.Add("SERIE", Convert.ToInt16(serie));
            _params.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            _params.Add("CNPJEMITBASE", oCnpjEmit?.CnpjBase ?? (object)DBNull.Value);
            _params.Add("CNPJEMITORDEM", (oCnpjEmit?.CnpjOrdem) ?? (object)DBNull.Value);
            _params.Add("CNPJEMITDV", oCnpjEmit.CnpjDv == null ? (object)DBNull.Value : (Int32)oCnpjEmit?.CnpjDv.Value);

            DataSet dsRegister = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, _params);

            // Several documents can share emitter, model, series and number, so each row's
            // ACCESSKEY is compared with the full key, ignoring case, and the first match wins.
            foreach (DataRow row in dsRegister.Tables[0].Rows)
            {
                if (string.Equals(row["ACCESSKEY"]?.ToString(), docKey, StringComparison.OrdinalIgnoreCase))
                {
                    string nrec = row["NREC"]?.ToString();

                    // A matching row with a blank NREC gives null; otherwise NREC is parsed as a
                    // long. A key matching no row also returns null.
                    return string.IsNullOrWhiteSpace(nrec)
                        ? (long?)null
                        : long.Parse(nrec);
                }
            }

            return null;
        }

        public bool IsHidden(long logDocId)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);

            string sql = "SELECT HIDDEN FROM TBLOGDOCUMENT WHERE LOGDOCID = {0}LOGDOCID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet dsRegister = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // A document that does not exist is reported as hidden, and so is one whose HIDDEN
            // column is NULL; only a stored false value gives false.
            if (dsRegister.Tables[0].Rows.Count == 0)
                return true;

            return (dsRegister.Tables[0].Rows[0]["HIDDEN"] is DBNull || Convert.ToBoolean(dsRegister.Tables[0].Rows[0]["HIDDEN"]));
        }

        public List<ProcessLogDocStatus> FindAllLogDocumentStatus(long documentId)
        {
            List<ProcessLogDocStatus> list = new List<ProcessLogDocStatus>();

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider) { { "LOGDOCID", documentId } };

            // The LEFT JOIN keeps processes whose document has no status rows, returning one row
            // with null status columns. A document with two processes and three status rows yields
            // six rows, one for each pair.
            string sql = @"SELECT P.PROCESSID, P.LOGDOCID, P.PROCESSDATAID, P.KIND, LDS.KIND AS STATUSKIND, LDS.DATESTATUS FROM TBPROCESS P
                            LEFT JOIN TBLOGDOCUMENTSTATUS LDS ON P.LOGDOCID = LDS.LOGDOCID
                            WHERE P.LOGDOCID = {0}LOGDOCID
                            ORDER BY LDS.DATESTATUS";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in result.Tables[0].Rows)
                {
                    // Each row becomes its own entry, so the list repeats a process once for every
                    // status row joined to it.
                    list.Add(FillProcessLogDocStatus(row));
                }
            }

            return list;
        }

        private ProcessLogDocStatus FillProcessLogDocStatus(DataRow row)
        {
            ProcessLogDocStatus logDocStatus = new ProcessLogDocStatus
            {
                ProcessId = Convert.ToInt64(row["PROCESSID"]),
                LogDocId = Convert.ToInt64(row["LOGDOCID"]),
                ProcessDataID = row["PROCESSDATAID"] is DBNull ? 0 : Convert.ToInt64(row["PROCESSDATAID"]),
                ProcessKind = (ProcessorEnum)Convert.ToInt32(row["KIND"]),
                StatusDate = row["DATESTATUS"] is DBNull ? default(DateTime) : Convert.ToDateTime(row["DATESTATUS"])
            };

            // STATUSKIND holds a number; Enum.TryParse accepts any numeric string, including one
            // with no named member. A NULL column turns into an empty string, parsing fails and
            // LogDocumentStatusKind keeps its default.
            if (Enum.TryParse(row["STATUSKIND"]?.ToString(), out LogDocumentStatusEnum logDocKind))
            {
                logDocStatus.LogDocumentStatusKind = logDocKind;
            }

            return logDocStatus;
        }

        public void SetCnpjDocument(long logDocId, string cnpj)
        {
            // The given string is written whole into DEST, with no splitting into base, order and
            // check-digit parts as done for the emitter.
            string sql = string.Format("UPDATE TBLOGDOCUMENT SET DEST = {0}CNPJ WHERE LOGDOCID = {0}LOGDOCID", dbProvider.DBParameterPrefix());

            DataBaseParameters _params = new DataBaseParameters(DatabaseContext.Instance.Provider);
            _params.Add("CNPJ", cnpj);
            _params.Add("LOGDOCID", logDocId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, _params, false);
        }

        public long FindLastOutJobIdByDocumentKey(string documentKey)
        {
            // WITH(NOLOCK) is SQL Server table-hint syntax, so every other provider gets an empty
            // string in its place.
            string lockHint = dbProvider is ConnectorSqlServerProvider ? "WITH(NOLOCK)" : string.Empty;

            HelperXml.GetDocumentNumberFields(documentKey, out string cnpjEmit, out string model, out string serie, out string documentNumber, out string emissionType);

            CNPJCPFAlfanumerico oCnpjEmit = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            // Matches documents on all seven key fields, including emission type, joins them to
            // their jobs and keeps only the NFe, SEFAZ and RFB job kinds. Sorting by LOGDOCID
            // descending puts the newest document first.
            string sql = $@"SELECT
                                    ID,
                                    LOGDOCID
                                FROM TBNDDJOB JOB
                                INNER JOIN
                                (
                                    SELECT
                                        JOBID,
                                        LOGDOCID
                                   FROM TBLOGDOCUMENT {lockHint}
                                   WHERE
                                        CNPJEMITBASE = {dbProvider.DBParameterPrefix()}CNPJEMITBASE
                                        AND CNPJEMITORDEM = {dbProvider.DBParameterPrefix()}CNPJEMITORDEM
                                        AND CNPJEMITDV = {dbProvider.DBParameterPrefix()}CNPJEMITDV
                                        AND DOCUMENTNUMBER = {dbProvider.DBParameterPrefix()}DOCUMENTNUMBER
                                        AND SERIE = {dbProvider.DBParameterPrefix()}SERIE 
                                        AND MODEL = {dbProvider.DBParameterPrefix()}MODEL 
                                        AND EMISSIONTYPE = {dbProvider.DBParameterPrefix()}EMISSIONTYPE 
                                ) DOC ON JOB.ID = DOC.JOBID
                                WHERE
                                     JOB.KIND IN (
                                        {TorrelioJobType.NFe.GetHashCode()},
                                        {TorrelioJobType.SEFAZ.GetHashCode()},
                                        {TorrelioJobType.RFB.GetHashCode()})  
                                ORDER BY LOGDOCID DESC";

            DataBaseParameters _params = new DataBaseParameters(DatabaseContext.Instance.Provider);
            _params.Add("CNPJEMITBASE", (oCnpjEmit?.CnpjBase) ?? (object)DBNull.Value);
            _params.Add("CNPJEMITORDEM", (oCnpjEmit?.CnpjOrdem) ?? (object)DBNull.Value);
            // A null identifier or a missing check digit binds NULL, and every other part binds
            // its parsed value.
            _params.Add("CNPJEMITDV", oCnpjEmit?.CnpjDv == null ? DBNull.Value : (object)Convert.ToInt32(oCnpjEmit.CnpjDv.Value));
            _params.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            _params.Add("SERIE", Convert.ToInt16(serie));
            _params.Add("MODEL", Convert.ToInt16(model));
            _params.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, _params);

            // Returns the job ID of the newest matching document, not its LOGDOCID; 0 means no
            // document was found in a job of those kinds.
            return ds.Tables[0].Rows.Count > 0 ? Convert.ToInt64(ds.Tables[0].Rows[0]["ID"]) : 0;
        }

        public List<long> FindAllLogDocIdByDocumentKeyInOutJobs(string documentKey)
        {
            string lockHint = dbProvider is ConnectorSqlServerProvider ? "WITH(NOLOCK)" : string.Empty;

            List<long> logDocIds = new List<long>();

            HelperXml.GetDocumentNumberFields(documentKey, out string cnpjEmit, out string model, out string serie, out string documentNumber, out string emissionType);

            CNPJCPFAlfanumerico oCnpjEmit = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            // Uses the same key and job-kind filter as FindLastOutJobIdByDocumentKey but returns
            // every matching document id, newest first, and an empty list when none match.
            string sql = $@"SELECT
                                    LOGDOCID
                                FROM TBLOGDOCUMENT L {lockHint}
                                INNER JOIN TBNDDJOB J
                                    ON L.JOBID = J.ID
                                WHERE L.CNPJEMITBASE = {dbProvider.DBParameterPrefix()}CNPJEMITBASE
                                  AND L.CNPJEMITORDEM = {dbProvider.DBParameterPrefix()}CNPJEMITORDEM
                                  AND L.CNPJEMITDV = {dbProvider.DBParameterPrefix()}CNPJEMITDV
                                  AND L.DOCUMENTNUMBER = {dbProvider.DBParameterPrefix()}DOCUMENTNUMBER
                                  AND L.SERIE = {dbProvider.DBParameterPrefix()}SERIE
                                  AND L.MODEL = {dbProvider.DBParameterPrefix()}MODEL
                                  AND L.EMISSIONTYPE = {dbProvider.DBParameterPrefix()}EMISSIONTYPE
                                  AND J.KIND IN (
                                        {TorrelioJobType.NFe.GetHashCode()},
                                        {TorrelioJobType.SEFAZ.GetHashCode()},
                                        {TorrelioJobType.RFB.GetHashCode()}
                                  )
                                ORDER BY LOGDOCID DESC";

            DataBaseParameters _params = new DataBaseParameters(DatabaseContext.Instance.Provider);
            _params.Add("CNPJEMITBASE", (oCnpjEmit?.CnpjBase) ?? (object)DBNull.Value);
            _params.Add("CNPJEMITORDEM", (oCnpjEmit?.CnpjOrdem) ?? (object)DBNull.Value);
            _params.Add("CNPJEMITDV", oCnpjEmit?.CnpjDv == null ? DBNull.Value : (object)Convert.ToInt32(oCnpjEmit.CnpjDv.Value));
            _params.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            _params.Add("SERIE", Convert.ToInt16(serie));
            _params.Add("MODEL", Convert.ToInt16(model));
            _params.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, _params);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                logDocIds.Add(Convert.ToInt64(row["LOGDOCID"]));
            }

            return logDocIds;
        }

        public long[] FindAllProcessByDocumentId(long[] documentIds, ProcessorEnum[] processType)
        {
            string sql = string.Empty;

            // Process kinds and document ids are spliced in as comma-separated numbers, so both
            // arrays need at least one element for the IN lists to be filled.
            sql = @"SELECT PROCESSID FROM TBPROCESS TP
					    INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
					WHERE (1=1) AND TP.KIND IN ( {0} ) AND TL.LOGDOCID IN ( {1} )";

            sql = string.Format(
                        sql,
                      string.Join(",", processType.Select(x => x.GetHashCode())),
                      string.Join(",", documentIds)
            );

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            List<long> ret = new List<long>();

            foreach (DataRow r in ds.Tables[0].Rows)
            {
                // PROCESSID is converted through GetLong, and the order of the results follows
                // whatever order the database returns.
                ret.Add(GetLong(r["PROCESSID"]));
            }

            return ret.ToArray();
        }
        public long FindLogDocIDByProcessId(long processId)
        {
            string sql = "SELECT DISTINCT LOGDOCID FROM TBPROCESS WHERE PROCESSID = {0}PROCESSID";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSID", processId);

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // Only the first row is read, and 0 is returned when the process has no row in
            // TBPROCESS.
            return dsResult.Tables[0].Rows.Count == 0 ? 0 : Convert.ToInt64(dsResult.Tables[0].Rows[0]["LOGDOCID"]);
        }

        private string[] EventSuccessCode = new[] { "128", "135", "136", "155" };

    }
}
