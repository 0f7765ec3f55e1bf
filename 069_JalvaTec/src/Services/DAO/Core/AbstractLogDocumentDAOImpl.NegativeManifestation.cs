/*
 * Reads and updates fiscal-document log records (TBLOGDOCUMENT) and their status, event, process
 * and related-document rows through the shared dbConnection and dbTransaction. The
 * negative-manifestation search runs in stages. A grouped query collects each candidate's event
 * types. Candidates are then filtered by those types and by status rows, fetched in 1000-id
 * batches. Their process data is loaded last, with each row decompressed into a value object. The
 * other members are single lookups or updates. Each builds SQL whose {0} placeholders become the
 * provider's parameter prefix, then runs it through DataBaseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.EntryDestManifestation;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO
    {
        /// <summary>
        /// Busca os documentos que possuem situação de rejeição automática e não forma manifestados
        /// </summary>
        public List<LogDocForNegativeManifVO> FindAllLogDocumentsForNegativeManifestation(long entryJobId, int daysInterval)
        {

            // Maps each candidate LOGDOCID to the event types found for it. An empty list means
            // the LEFT JOIN found no event row for that document.
            Dictionary<long, List<int>> dicLogDocEvents = new Dictionary<long, List<int>>();


            // Keeps documents of this job that have a TBPROCESS row of KIND 41 and were emitted on
            // or after SINCEDATE. The NOT EXISTS drops a document when any log document with the
            // same emission type, model, series, number and issuer CNPJ parts has an event of type
            // 2, 4 or 5 with a protocol since that date. GROUP BY leaves one row per document and
            // event type.
            string sqlForLogDocEvents = @"SELECT TLD.LOGDOCID, TE.TPEVENTO, TLD.JOBID 
                           FROM TBLOGDOCUMENT TLD
                           INNER JOIN TBPROCESS TP ON TP.LOGDOCID = TLD.LOGDOCID
                           LEFT JOIN TBEVENT TE ON TLD.LOGDOCID = TE.LOGDOCID
                           WHERE TP.KIND = 41
                           AND TLD.JOBID = {0}JOBID
                           AND TLD.EMISSIONDATE >= {0}SINCEDATE
                           AND NOT EXISTS (SELECT 1 FROM TBEVENT TE2
                               INNER JOIN TBLOGDOCUMENT TLD2 ON TLD2.LOGDOCID = TE2.LOGDOCID
                               WHERE TE2.EVENTDATE >= {0}SINCEDATE 
                               AND TE2.TPEVENTO IN(2,4,5) AND TE2.NPROT IS NOT NULL
                               AND TLD2.EMISSIONTYPE = TLD.EMISSIONTYPE
                               AND TLD2.MODEL = TLD.MODEL
                               AND TLD2.SERIE = TLD.SERIE
                               AND TLD2.DOCUMENTNUMBER = TLD.DOCUMENTNUMBER
                               AND TLD2.CNPJEMITBASE = TLD.CNPJEMITBASE
                               AND TLD2.CNPJEMITORDEM = TLD.CNPJEMITORDEM
                               AND TLD2.CNPJEMITDV = TLD.CNPJEMITDV)
                               GROUP BY TLD.LOGDOCID, TE.TPEVENTO, TLD.JOBID";

            // Replaces the {0} markers with the provider's parameter prefix, so the same text
            // serves each database.
            sqlForLogDocEvents = String.Format(sqlForLogDocEvents, dbProvider.DBParameterPrefix());

            // Round-tripping through ToShortDateString drops the time of day. With daysInterval 5,
            // SINCEDATE is midnight five days before today, whatever hour the call runs.
            DataBaseParameters parameters = new DataBaseParameters()
            {
                dbProvider.CreateParameter("JOBID", entryJobId, ParameterDirection.Input, DbType.Int64),
                dbProvider.CreateParameter("SINCEDATE", DateTime.Parse(DateTime.Now.ToShortDateString()).AddDays(-daysInterval), ParameterDirection.Input, DbType.DateTime)
                
            };

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlForLogDocEvents, parameters);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                var logDocId = Convert.ToInt64(row["LOGDOCID"].ToString());
                string evento = row["TPEVENTO"].ToString();
                // A NULL TPEVENTO from the LEFT JOIN turns into an empty string through
                // DBNull.ToString, which sends the row to the else branch.
                if (!string.IsNullOrWhiteSpace(evento))
                {
                    int eventValue = Convert.ToInt32(evento);
                    if (dicLogDocEvents.ContainsKey(logDocId))
                        dicLogDocEvents[logDocId].Add(eventValue);
                    else
                        dicLogDocEvents[logDocId] = new List<int>() { eventValue };
                }
                else
                {
                    // Assigns rather than appends, so a no-event row leaves this id with an empty
                    // list.
                    dicLogDocEvents[logDocId] = new List<int>();
                }
            }

            //Lista de eventos que se não tiverem no logDoc indica que a grid pode ser manifestada
            var events = new List<int> { EventEnum.NFeOperationConfirm.GetHashCode(), EventEnum.NFeOperationNotConfirmed.GetHashCode(), EventEnum.NFeOperationUnknown.GetHashCode() };

            // Keeps an id when its list holds none of the three operation events. For example,
            // {10: [], 11: [x], 12: [NFeOperationConfirm code]} keeps 10 and 11, where x is any
            // other event type.
            var allowedLogDocs = dicLogDocEvents.Where(x => !x.Value.Any() || !x.Value.Any(y => events.Contains(y))).Select(x => x.Key).ToList();

            if (!allowedLogDocs.Any())
                return new List<LogDocForNegativeManifVO>(); 

            #region  LogDoc Status

            Dictionary<long, List<int>> dicLogDocStatus = new Dictionary<long, List<int>>();

            //Lista de LogDocStatus que não podem ser manifestados
            var logDocStatus = new List<int> { LogDocumentStatusEnum.EntryAuthorized.GetHashCode(), LogDocumentStatusEnum.EntryCancelled.GetHashCode(), LogDocumentStatusEnum.AutomaticNegativeManifestationDenied.GetHashCode() };

            // Caps each IN list at 1000 ids, the most one Oracle IN list accepts. With 2500 ids
            // the loop sends batches of 1000, 1000 and 500. The next Take then returns an empty
            // list, which ends the loop.
            if (allowedLogDocs.Count() > 1000)
            {
                var documentIdNumber = 0;
                var allowedLogDocsParameter = allowedLogDocs.Skip(documentIdNumber).Take(1000).ToList();

                while (allowedLogDocsParameter.Any())
                {
                    // Every batch adds into the same dicLogDocStatus, so after the loop it holds
                    // the statuses of all batches.
                    CreateLogDocStatusDictionary(allowedLogDocsParameter, logDocStatus, dicLogDocStatus);

                    documentIdNumber += 1000;
                    allowedLogDocsParameter = allowedLogDocs.Skip(documentIdNumber).Take(1000).ToList();
                }
            }
            else
                CreateLogDocStatusDictionary(allowedLogDocs, logDocStatus, dicLogDocStatus);


            // Only documents that have at least one of the three listed statuses appear here. A
            // document with none of them stays in allowedLogDocs.
            foreach (KeyValuePair<long, List<int>> dicItem in dicLogDocStatus)
            {
                // Removes the id unless it has EntryAuthorized without EntryCancelled, and always
                // removes it if AutomaticNegativeManifestationDenied is present. For example:
                // [EntryAuthorized] stays; [EntryAuthorized, EntryCancelled] goes;
                // [EntryCancelled] goes; [EntryAuthorized, AutomaticNegativeManifestationDenied]
                // goes.
                if (!(dicItem.Value.Contains(LogDocumentStatusEnum.EntryAuthorized.GetHashCode()) && !dicItem.Value.Contains(LogDocumentStatusEnum.EntryCancelled.GetHashCode())) || dicItem.Value.Contains(LogDocumentStatusEnum.AutomaticNegativeManifestationDenied.GetHashCode()))
                    allowedLogDocs.Remove(dicItem.Key);
            }
        #endregion

            if (!allowedLogDocs.Any())
                return new List<LogDocForNegativeManifVO>();

            allowedLogDocs = allowedLogDocs.Distinct().ToList();

            List<LogDocForNegativeManifVO> logDocInfo = new List<LogDocForNegativeManifVO>();

            // Same 1000-id batching as the status lookup, this time for loading each document's
            // process data.
            if (allowedLogDocs.Count() > 1000)
            {
                var desIdNumber = 0;
                var logDocsParameter = allowedLogDocs.Skip(desIdNumber).Take(1000).ToList();

                while (logDocsParameter.Any())
                {
                    DataTable dt = GetDocumentsDataAndConnection(entryJobId, logDocsParameter);

                    // Each batch's rows are mapped and appended, so the result keeps batch order.
                    logDocInfo.AddRange(dt.Rows.Cast<DataRow>().Select(row => FillLogDocForNegativeManifestation(row)).ToList());

                    desIdNumber += 1000;
                    logDocsParameter = allowedLogDocs.Skip(desIdNumber).Take(1000).ToList();
                }
            }
            else
            {
                DataTable dt = GetDocumentsDataAndConnection(entryJobId, allowedLogDocs);
                logDocInfo.AddRange(dt.Rows.Cast<DataRow>().Select(row => FillLogDocForNegativeManifestation(row)).ToList());
            }

            // Both branches return a list that holds whatever rows were found, so callers never
            // get null.
            return logDocInfo.Any() ? logDocInfo : new List<LogDocForNegativeManifVO>();

        }

        /// <summary>
        /// Busca os dados dos documentos que tem situação de rejeição automática e não forma manifestados
        /// </summary>
        private DataTable GetDocumentsDataAndConnection(long entryJobId, IEnumerable<long> allowedLogDocs)
        { 
            // The ids and the job id are joined straight into the SQL text instead of being bound
            // as parameters. The LEFT JOIN on TBEVENT repeats a process row once per event, and
            // those repeats are removed below.
            string sql = string.Format(@"SELECT
	                                LD.LOGDOCID,
	                                TPD.DOCUMENTLEGACY,
	                                TBP.CONNECTIONID,
                                    TBP.PROCESSID
                                FROM 
	                                TBLOGDOCUMENT LD
	                                INNER JOIN TBPROCESS TBP ON TBP.LOGDOCID = LD.LOGDOCID 
	                                LEFT JOIN TBEVENT EVT ON EVT.LOGDOCID = LD.LOGDOCID
	                                LEFT JOIN TBPROCESSDATA TPD ON TBP.PROCESSDATAID = TPD.PROCESSDATAID 
                                WHERE
	                                LD.LOGDOCID IN ({0})
	                                AND TBP.JOBID = {1}
	                                AND TBP.KIND = 41", String.Join(",", allowedLogDocs), entryJobId);

            var dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // ToTable(true, ...) keeps distinct combinations of the four columns. This collapses
            // the repeats from the event join. A document with several KIND 41 processes still
            // yields one row per process.
            return dataSet.Tables[0].DefaultView.ToTable(true, "LOGDOCID", "DOCUMENTLEGACY", "CONNECTIONID", "PROCESSID");
        }

        /// <summary>
        /// Cria dicionario com as situações existente no documentos
        /// </summary>
        private void CreateLogDocStatusDictionary(IEnumerable<long> allowedLogDocs, List<int> status, Dictionary<long, List<int>> dicDocumentStatus)
        {
            // Only status kinds in the given list are read, so the dictionary never holds other
            // kinds. Both lists are inlined as comma-separated text.
            string sqlForLogDocStatus = string.Format(@"SELECT LOGDOCID, KIND 
                                FROM TBLOGDOCUMENTSTATUS
                                WHERE LOGDOCID IN ({0}) AND KIND IN ({1})", string.Join(",", allowedLogDocs), string.Join(",", status));

            DataSet dataSetLogDocStatus = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlForLogDocStatus);

            foreach (DataRow row in dataSetLogDocStatus.Tables[0].Rows)
            {
                var logDocId = Convert.ToInt64(row["LOGDOCID"].ToString());
                // KIND is read as Int16 and widened to int when added to the list. A document with
                // two rows of the same kind gets that kind twice.
                var kind = Convert.ToInt16(row["KIND"].ToString());

                // Appends to an existing entry instead of replacing it. This lets successive
                // batches and repeated rows build up in the caller's dictionary.
                if (dicDocumentStatus.ContainsKey(logDocId))
                    dicDocumentStatus[logDocId].Add(kind);
                else
                    dicDocumentStatus[logDocId] = new List<int>() { kind };
            }
        }

        /// <summary>
        /// Preenche o VO LogDocForNegativeManifVO
        /// </summary>
        private LogDocForNegativeManifVO FillLogDocForNegativeManifestation(DataRow row)
        {
            LogDocForNegativeManifVO logDoc = new LogDocForNegativeManifVO();

            // Every value is converted through ToString. A DBNull in LOGDOCID, PROCESSID or
            // CONNECTIONID therefore becomes an empty string, and Convert throws FormatException.
            logDoc.LogDocID = Convert.ToInt64(row["LOGDOCID"].ToString());
            logDoc.ProcessID = Convert.ToInt64(row["PROCESSID"].ToString());
            logDoc.ConnectionId = Convert.ToInt32(row["CONNECTIONID"].ToString());
            logDoc.DocumentLegacy = row["DOCUMENTLEGACY"].ToString();
            // DOCUMENTLEGACY is stored compressed. The value object holds the text after
            // DeCompress.
            logDoc.DocumentLegacy = logDoc.DocumentLegacy.DeCompress();

            return logDoc;
        }

        /// <summary>
        /// Obtem os IDS dos documentos fiscais com base nos filtros informados
        /// </summary>
        public long[] FindOnlyLogDocIds(ProcessManagerFilterVO filter)
        {
            // The same parameters instance is passed to MountWhereClause and then to the query, so
            // the clause and the command share one parameter set.
            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            var whereClause = MountWhereClause(filter, parameters, filter.User.JobIdList, false);

            var status = string.Empty;
            if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
            {
                // Applies only to the current-status filter, and not for Cold or
                // EntryColded. It joins each document to its newest status row of the
                // requested kind, the highest LOGDOCSTATUSID. Documents with no status row of that
                // kind fall out of the result. The other branch reaches the same row through
                // TOP(1) in place of FIRST_VALUE.
                if (filter.OnlyCurrentStatus && filter.Status != (int)LogDocumentStatusEnum.Colded && filter.Status != (int)LogDocumentStatusEnum.EntryColded)
                    status = $" join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select DISTINCT First_Value(LOGDOCSTATUSID) OVER (ORDER BY LOGDOCSTATUSID DESC) from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = {filter.Status}) ";
            }
            else
            {
                if (filter.OnlyCurrentStatus && filter.Status != (int)LogDocumentStatusEnum.Colded && filter.Status != (int)LogDocumentStatusEnum.EntryColded)
                    status = $" join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select TOP(1) LOGDOCSTATUSID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = {filter.Status} order by LOGDOCSTATUSID DESC) ";
            }

            // The (1 = 1) gives the appended where clause something to follow. The status join,
            // when set, limits rows to documents whose newest status row of the requested kind
            // exists.
            string sqlSelectLogDocIds = $"SELECT DOC.LOGDOCID FROM TBLOGDOCUMENT DOC JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID {status} where (1 = 1) {whereClause}";
            // The select text has no {0} of its own. Format fills the placeholders that come from
            // whereClause.
            var sql = string.Format(sqlSelectLogDocIds, dbProvider.DBParameterPrefix());
            var data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            List<long> result = new List<long>();

            foreach (DataRow row in data.Tables[0].Rows)
                result.Add(GetLong(row["LOGDOCID"]));

            return result.ToArray();
        }

        /// <summary>
        /// Verifica se determinado documento possui eventos dos tipos informados
        /// </summary>
        public bool HasEvents(long logDocId, EventEnum[] eventKinds)
        {
            // An empty kinds array returns false without running a query.
            if (!eventKinds.Any())
                return false;

            // For these enums GetHashCode returns the underlying numeric value, so the IN list
            // gets codes such as "2,4". The codes are inlined, while LOGDOCID is bound as a
            // parameter.
            string tpEvents = string.Join(",", eventKinds.Select(x => x.GetHashCode()));

            var sql = string.Format("SELECT COUNT(*) FROM TBEVENT WHERE LOGDOCID = {0}LOGDOCID AND TPEVENTO IN ({1})", dbProvider.DBParameterPrefix(), tpEvents);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            var count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // True only for a count above zero. For example, a scalar of 3 gives true and 0 gives
            // false.
            return !string.IsNullOrWhiteSpace(count.ToString()) && int.Parse(count.ToString()) > 0;
        }

        /// <summary>
        /// Busca o LogDocumento com base nos dados informados na pesquisa
        /// </summary>
        public LogDocumentMonitorVO FindLogDocumentForConnect(string type, string documentKey)
        {
            string cnpj, model, serie, number, kind;
            // Splits documentKey into the issuer CNPJ, model, series, number and emission type
            // used to match TBLOGDOCUMENT columns.
            HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out model, out serie, out number, out kind);
            CNPJCPFAlfanumerico cnpjParameters = HelperXml.GetParamsCNPJAlfa(cnpj);
            // Matches the document by issuer and number fields. The subquery requires a status row
            // of the #KINDAUT kind, and the job must be one of #JOBKIND. COLDED comes from a LEFT
            // JOIN on status kinds 6 or 52 and stays NULL when neither exists.
            var sql = @"SELECT DOC.LOGDOCID, DOC.ACCESSKEY, DOC.DOCUMENTNUMBER, DOC.SERIE, JOB.ID JOBID, JOB.JOBNAME, JOB.KIND, DS.LOGDOCID COLDED
                            FROM TBLOGDOCUMENT DOC 
                                INNER JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID 
                                LEFT JOIN TBLOGDOCUMENTSTATUS DS on DS.LOGDOCID = DOC.LOGDOCID and (DS.KIND = 6 OR DS.KIND = 52)
                            WHERE
                                CNPJEMITBASE = {0}CNPJEMITBASE
                                AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                AND CNPJEMITDV = {0}CNPJEMITDV
                                AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                AND SERIE = {0}SERIE 
                                AND MODEL = {0}MODEL 
                                AND EMISSIONTYPE = {0}EMISSIONTYPE                             
	                            AND #KINDAUT IN (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID AND KIND = #KINDAUT)
                                AND JOB.KIND in (#JOBKIND)
                            ORDER BY DOC.LOGDOCID";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // If GetParamsCNPJAlfa yields null, the three CNPJ parameters are DBNull. An equality
            // with NULL is never true in SQL, so that query returns no rows.
            parameters.Add("CNPJEMITBASE", (object)cnpjParameters?.CnpjBase ?? DBNull.Value);
            parameters.Add("CNPJEMITORDEM", (object)cnpjParameters?.CnpjOrdem ?? DBNull.Value);
            parameters.Add("CNPJEMITDV", cnpjParameters?.CnpjDv.HasValue != true ? DBNull.Value : (object)Convert.ToInt32(cnpjParameters.CnpjDv.Value));
            parameters.Add("DOCUMENTNUMBER", Convert.ToInt64(number));
            parameters.Add("SERIE", Convert.ToInt16(serie));
            parameters.Add("MODEL", Convert.ToInt16(model));
            parameters.Add("EMISSIONTYPE", Convert.ToInt16(kind));

            // type "2" selects the Authorized status and the importer, retrieved-document and
            // confirmation jobs. Any other value selects EntryAuthorized and the two entry-dest
            // jobs. The # tokens are replaced after Format and hold literal values, not
            // parameters.
            if (type == "2")
            {
                sql = sql.Replace("#KINDAUT", LogDocumentStatusEnum.Authorized.GetHashCode().ToString());
                sql = sql.Replace("#JOBKIND", $"{TorrelioJobType.BatchImporter.GetHashCode()}, {TorrelioJobType.RetrievedDocument.GetHashCode()}, {TorrelioJobType.Confirmation.GetHashCode()}");
            }
            else
            {
                sql = sql.Replace("#KINDAUT", LogDocumentStatusEnum.EntryAuthorized.GetHashCode().ToString());
                sql = sql.Replace("#JOBKIND", $"{TorrelioJobType.SendEntryDestNegativeManifestation.GetHashCode()}, {TorrelioJobType.SendEntryDestConfirmation.GetHashCode()}");
            }

            DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // With no match, a second query drops the authorized-status requirement. It orders by
            // LOGDOCID descending, so the newest matching document comes first.
            if (data.Tables[0].Rows.Count == 0)
            {
                sql = @"SELECT DOC.LOGDOCID, DOC.ACCESSKEY, DOC.DOCUMENTNUMBER, DOC.SERIE, JOB.ID JOBID, JOB.JOBNAME, JOB.KIND, DS.LOGDOCID COLDED
                            FROM TBLOGDOCUMENT DOC 
                                INNER JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID 
                                LEFT JOIN TBLOGDOCUMENTSTATUS DS on DS.LOGDOCID = DOC.LOGDOCID and (DS.KIND = 6 OR DS.KIND = 52)
                            WHERE
                                CNPJEMITBASE = {0}CNPJEMITBASE
                                AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                AND CNPJEMITDV = {0}CNPJEMITDV
                                AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                AND SERIE = {0}SERIE 
                                AND MODEL = {0}MODEL 
                                AND EMISSIONTYPE = {0}EMISSIONTYPE  
                                AND JOB.KIND in (#JOBKIND)                           
                            ORDER BY DOC.LOGDOCID DESC";
                sql = string.Format(sql, dbProvider.DBParameterPrefix());

                // The parameters are cleared and added again with the same names so the second
                // command gets a fresh set.
                parameters.Clear();
                parameters.Add("CNPJEMITBASE", (object)cnpjParameters?.CnpjBase ?? DBNull.Value);
                parameters.Add("CNPJEMITORDEM", (object)cnpjParameters?.CnpjOrdem ?? DBNull.Value);
                parameters.Add("CNPJEMITDV", cnpjParameters?.CnpjDv.HasValue != true ? DBNull.Value : (object)Convert.ToInt32(cnpjParameters.CnpjDv.Value));
                // Here DOCUMENTNUMBER is converted with ToInt32, so a number above 2147483647
                // throws OverflowException before the fallback query runs.
                parameters.Add("DOCUMENTNUMBER", Convert.ToInt32(number));
                parameters.Add("SERIE", Convert.ToInt16(serie));
                parameters.Add("MODEL", Convert.ToInt16(model));
                parameters.Add("EMISSIONTYPE", Convert.ToInt16(kind));

                if (type == "2")
                    sql = sql.Replace("#JOBKIND", $"{TorrelioJobType.BatchImporter.GetHashCode()}, {TorrelioJobType.RetrievedDocument.GetHashCode()}, {TorrelioJobType.Confirmation.GetHashCode()}");
                else
                    sql = sql.Replace("#JOBKIND", $"{TorrelioJobType.SendEntryDestNegativeManifestation.GetHashCode()}, {TorrelioJobType.SendEntryDestConfirmation.GetHashCode()}");

                data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            }

            // Only the first row is examined. It is returned when its ACCESSKEY equals documentKey
            // without its prefix. Otherwise the method returns null at once, even if later rows
            // exist.
            foreach (DataRow row in data.Tables[0].Rows)
            {
                // InCold is true whenever the joined cold status row exists, that is when COLDED
                // is not DBNull.
                var result = new LogDocumentMonitorVO
                {
                    DocumentId = GetLong(row["LOGDOCID"]),
                    JobId = GetLong(row["JOBID"]),
                    DocKey = HelperXml.GetCompleteDocumentKey(row),
                    DocNumber = Convert.ToString(row["DOCUMENTNUMBER"]),
                    DocSeries = Convert.ToString(row["SERIE"]),
                    JobName = Convert.ToString(row["JOBNAME"]),
                    JobKind = (TorrelioJobType)Convert.ToInt32(row["KIND"]),
                    InCold = row["COLDED"] != null && !(row["COLDED"] is DBNull)
                };

                if (row["ACCESSKEY"] != DBNull.Value && row["ACCESSKEY"].ToString() == documentKey.RemoveDocumentKeyPrefix())
                {
                    return result;
                }
                return null;
            }

            // Reached only when neither query returned a row.
            return null;
        }

        /// <summary>
        /// Atualiza o logdoc com o ultimo tipo e código de rejeição
        /// </summary>
        public void SetLastRejectionAndRejectionKind(long logDocId, short lastRejection, MessageFactoryType rejectionKind)
        {

            // The doubled braces survive interpolation as {0}, which the following Format turns
            // into the parameter prefix.
            var sql = $"UPDATE TBLOGDOCUMENT SET LASTREJECTION = {{0}}LASTREJECTION, REJECTIONKIND = {{0}}REJECTIONKIND WHERE LOGDOCID = {{0}}LOGDOCID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("LASTREJECTION", lastRejection);
            // The rejection kind is stored as the enum's numeric code.
            parameters.Add("REJECTIONKIND", rejectionKind.GetHashCode());
            parameters.Add("LOGDOCID", logDocId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Recupera os documentos relacionados por um identificador único
        /// </summary>
        /// <param name="parentId">Id do logdocumento pai</param>
        public List<long> GetAllRelatedDocumentsByParentId(long parentId)
        {
            // Related documents are returned in TBRELATEDDOCUMENT insertion order, ascending by
            // ID.
            var sql = $"SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE PARENTID = {{0}}PARENTID ORDER BY ID ASC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("PARENTID", parentId);

            var dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // With no related rows the parent lookup is skipped and an empty list is returned.
            if (dataSet.Tables[0].Rows.Count == 0)
                return new List<long>();

            List<long> result = new List<long>();

            // The value from GetRelatedParentLogDocId always comes first. For related rows 7 and
            // 9, the result is [that value, 7, 9].
            result.Add(GetRelatedParentLogDocId(parentId));

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                result.Add(Convert.ToInt64(row["LOGDOCID"]));
            }

            return result;
        }

        /// <summary>
        /// Busca todos os status do LogDocument
        /// </summary>
        public List<LogDocumentStatusVO> FindAllLogDocumentStatusById(long logDocumentId)
        {
            // Newest first: the highest LOGDOCSTATUSID leads the list. A document with no status
            // rows yields an empty list.
            var sql = $"SELECT * FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {{0}}LOGDOCID ORDER BY LOGDOCSTATUSID DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocumentId);

            List<LogDocumentStatusVO> result = new List<LogDocumentStatusVO>();
            var dataTable = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            foreach (DataRow data in dataTable.Tables[0].Rows)
            {
                LogDocumentStatusVO status = new LogDocumentStatusVO();
                // Each row is mapped by FillLogDocumentStatusVO into a new VO, so every returned
                // entry is a separate object.
                FillLogDocumentStatusVO(status, data);
                result.Add(status);
            }
            return result;
        }
    }
}
