/*
 * Holds the SQL-building and query code for log documents, the processes attached to them, their
 * events and their status rows. Caller filters, document keys and sort dictionaries are turned
 * into WHERE and ORDER BY fragments. Those fragments are spliced into SQL text with string.Format.
 * Where named parameters are used, a second Format pass swaps each {0} for the provider's
 * parameter prefix. Every statement runs through DataBaseHelper on the inherited dbConnection and
 * dbTransaction, so reads and writes share whatever connection and transaction the base DAO holds
 * when the method is called.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.License.Core;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Process;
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

        /// <summary>
        /// Returns a string of " AND ..." conditions on the given alias, meant to be appended after
        /// an existing WHERE. It returns an empty string, meaning no extra filter, when the key is
        /// null or empty, or when it is not exactly 44 characters after the prefix is removed.
        /// </summary>
        protected string GetFilterByDocumentKey(string documentKey, string tableAlias)
        {
            //Chave composta por FUUAAAAMM CNPJEMIT20*mod*3*serie*9 numero*3 forma*8 codigo*1 DV.
            if (string.IsNullOrEmpty(documentKey)) return string.Empty;

            // The length check runs after the prefix is stripped, so a key that is 44 characters
            // only with its prefix still yields an empty filter.
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            if (documentKey.Length != 44)
                return string.Empty;

            // Fixed offsets into the 44-character key: 14 characters from index 6, 2 from 20, 3
            // from 22, 9 from 25 and 1 from 34. Parsing drops leading zeros, so a series "001"
            // becomes 1 and a number "000000123" becomes 123. A non-digit in any of these slices
            // makes Convert throw a FormatException.
            var cnpj = documentKey.Substring(6, 14);
            var modelo = Convert.ToInt32(documentKey.Substring(20, 2));
            var serie = Convert.ToInt32(documentKey.Substring(22, 3));
            var numero = Convert.ToInt64(documentKey.Substring(25, 9));
            var formaemi = Convert.ToInt32(documentKey.Substring(34, 1));

            var condicao = string.Empty;

            // When GetParamsCNPJAlfa returns null, each of the three CNPJ columns is compared with
            // 0 instead of being left out. The filter then still has all seven conditions.
            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
            condicao += " AND " + tableAlias + ".CNPJEMITBASE = " + (cnpjAlfa?.CnpjBase ?? 0);
            condicao += " AND " + tableAlias + ".CNPJEMITORDEM = " + (cnpjAlfa?.CnpjOrdem ?? 0);
            condicao += " AND " + tableAlias + ".CNPJEMITDV = " + (cnpjAlfa?.CnpjDv ?? 0);
            condicao += " AND " + tableAlias + ".DOCUMENTNUMBER = " + numero;
            condicao += " AND " + tableAlias + ".SERIE = " + serie;
            condicao += " AND " + tableAlias + ".EMISSIONTYPE = " + formaemi;
            // The trailing space lets the caller append more SQL directly after the MODEL
            // condition.
            condicao += " AND " + tableAlias + ".MODEL = " + modelo + " ";

            return condicao;
        }

        /// <summary>
        /// Only "DESC" yields DESC, ignoring case and surrounding spaces. Null, "desc " and "Desc"
        /// give "DESC", while "descending" or an empty string give "ASC".
        /// </summary>
        private static string GetSortDirection(string value)
        {
            return value != null && value.Trim().Equals("DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
        }

        /// <summary>
        /// Builds an ORDER BY list with DOC-qualified columns. Keys are matched after ToLower, and
        /// each entry becomes one or more columns followed by its direction. Entries are joined
        /// with commas in the dictionary's enumeration order. A null or empty dictionary gives the
        /// default order, newest interaction first.
        /// </summary>
        private string SortingCommand(Dictionary<string, string> listSorting)
        {
            if (listSorting != null && listSorting.Count > 0)
            {
                List<string> listSort = new List<string>();

                foreach (var sort in listSorting)
                {
                    string str = string.Empty;
                    // The direction is worked out before the switch because some cases put it
                    // inside str, after the first column. Those cases add LOGDOCID as a second
                    // column, so rows with equal values still get a stable order.
                    string direction = GetSortDirection(sort.Value);

                    switch (sort.Key.ToLower())
                    {

                        case "serie":
                            str = " DOC.SERIE ";
                            break;

                        case "docnumber":
                            str = " DOC.DOCUMENTNUMBER ";
                            break;

                        case "dest":
                            str = " DOC.DEST ";
                            break;

                        case "lastinteraction":
                            // With "desc" this gives " DOC.LASTINTERACTION DESC, DOC.LOGDOCID
                            // DESC": the direction is written once here and once by the Add below.
                            str = " DOC.LASTINTERACTION " + direction + ", DOC.LOGDOCID ";
                            break;

                        case "emissiondate":
                            str = " DOC.EMISSIONDATE " + direction + ", DOC.LOGDOCID ";
                            break;

                        case "emitcnpj":
                            str = " DOC.CNPJEMITSTR " + direction + ", DOC.LOGDOCID ";
                            break;

                        case "cold":

                            // The subquery returns the document's own LOGDOCID when a matching
                            // status row exists and NULL when none does, so documents sort by
                            // whether such a row is present. Oracle limits it to one row with
                            // rownum and other providers with TOP 1.
                            if (JalvaTec.Core.DAL.DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                                str = " (select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 6 and rownum = 1) ";
                            else
                                str = " (select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 6) ";

                            break;

                        case "printed":

                            if (JalvaTec.Core.DAL.DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                                str = " (select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233) and rownum = 1) ";
                            else
                                str = " (select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233)) ";

                            break;

                        case "totalvalue":
                            str = " DOC.TOTALVALUE ";
                            break;

                        case "xped":
                            str = " DOC.XPED ";
                            break;

                        // Unknown keys are not dropped here; each one sorts by last interaction
                        // and LOGDOCID. str is therefore never empty in this method.
                        default:
                            str = " DOC.LASTINTERACTION " + direction + ", DOC.LOGDOCID ";
                            break;
                    }

                    if (!string.IsNullOrEmpty(str))
                        listSort.Add(str + direction);
                }

                return string.Join(",", listSort);
            }
            else
            {
                return " DOC.LASTINTERACTION DESC, DOC.LOGDOCID DESC ";
            }
        }

        /// <summary>
        /// Same mapping as SortingCommand but with unqualified column names, so it suits a query
        /// whose result set already exposes SERIE, COLDED, PRINTED, TOTALVALUEDFE, DESTNAME and the
        /// rest. There is no default case: unknown keys add nothing. For example,
        /// {"serie":"desc","foo":"asc"} yields " SERIE DESC". If every key is unknown, the result
        /// is an empty string rather than the default order.
        /// </summary>
        protected string SortingCommandFinal(Dictionary<string, string> listSorting)
        {
            if (listSorting != null && listSorting.Count > 0)
            {
                List<string> listSort = new List<string>();

                foreach (var sort in listSorting)
                {
                    string str = string.Empty;
                    string direction = GetSortDirection(sort.Value);

                    switch (sort.Key.ToLower())
                    {
                        case "serie":
                            str = " SERIE ";
                            break;

                        case "docnumber":
                            str = " DOCUMENTNUMBER ";
                            break;

                        case "emitcnpj":
                            str = " CNPJEMITSTR ";
                            break;

                        case "dest":
                            str = " DEST ";
                            break;

                        case "lastinteraction":
                            str = " LASTINTERACTION " + direction + ", LOGDOCID ";
                            break;

                        case "cold":
                            str = " COLDED ";
                            break;

                        case "printed":
                            str = " PRINTED ";
                            break;

                        case "emissiondate":
                            str = " EMISSIONDATE " + direction + ", LOGDOCID ";
                            break;

                        case "totalvalue":
                            str = " TOTALVALUE ";
                            break;

                        case "totalvaluedfe":
                            str = " TOTALVALUEDFE ";
                            break;

                        case "xped":
                            str = " XPED ";
                            break;

                        case "destname":
                            str = " DESTNAME " + direction + ", LOGDOCID ";
                            break;
                    }

                    // This check matters here because an unmatched key leaves str empty.
                    if (!string.IsNullOrEmpty(str))
                        listSort.Add(str + direction);
                }

                return string.Join(",", listSort);
            }
            else
            {
                return " LASTINTERACTION DESC, LOGDOCID DESC ";
            }
        }

        /// <summary>
        /// Returns the highest PROCESSID for each pair of process kind and document that passes the
        /// filter. Grouping by both KIND and LOGDOCID means one document can give one id per
        /// requested kind.
        /// </summary>
        public long[] FindAllProcessIdByFilter(ProcessManagerFilterVO filter, bool onlyEventError = false, params ProcessorEnum[] processType)
        {
            /*
                monta where para pesquisa na TBLOGDOCUMENT
            */
            DataBaseParameters param = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            // MountWhereClause may add named parameters to param, which is passed to the same
            // execution below. filter.User is read null-safely here.
            string rnWhere = MountWhereClause(filter, param, filter.User?.JobIdList, false);

            string sql = string.Empty;
            // The event-error variant keeps a document only if it has an event whose type also has
            // at least one event with CSTAT other than 135. Because of the LEFT JOIN, documents
            // with no events at all drop out, since the subquery counts zero for them.
            if (onlyEventError)
                sql = "SELECT MAX(TBPROCESS.PROCESSID) PROCESSID FROM TBLOGDOCUMENT DOC\r\n\t\t                        join TBPROCESS ON TBPROCESS.LOGDOCID = DOC.LOGDOCID\r\n                                join TBNDDJOB JOB ON JOB.ID = TBPROCESS.JOBID\r\n                                LEFT JOIN TBEVENT E on TBPROCESS.LOGDOCID = E.LOGDOCID\r\n\t                        where (1 = 1) and TBPROCESS.KIND in ( {0} ) {1}\r\n                            AND (select COUNT(EV.CSTAT) from TBEVENT EV where EV.TPEVENTO = E.TPEVENTO and EV.LOGDOCID = E.LOGDOCID and EV.cstat <> 135) > 0\r\n\t                        GROUP BY TBPROCESS.KIND, DOC.LOGDOCID";
            else
                sql = "SELECT MAX(TBPROCESS.PROCESSID) PROCESSID FROM TBLOGDOCUMENT DOC\r\n\t\t                        join TBPROCESS ON TBPROCESS.LOGDOCID = DOC.LOGDOCID\r\n                                join TBNDDJOB JOB ON JOB.ID = TBPROCESS.JOBID\r\n\t                        where (1 = 1) and TBPROCESS.KIND in ( {0} ) {1}\r\n\t                        GROUP BY TBPROCESS.KIND, DOC.LOGDOCID";

            // First pass: {0} becomes the process kinds, each written as its GetHashCode value,
            // and {1} becomes the where fragment. Format does not re-scan inserted text, so any
            // {0} inside rnWhere survives this pass.
            sql = string.Format(sql, string.Join(",", processType.Select(x => x.GetHashCode())), rnWhere);
            // Second pass: the {0} placeholders that came from the where fragment are replaced
            // with the provider's parameter prefix. For this to work, the fragment must contain no
            // other braces.
            string sqlCommand = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand, param);

            List<long> processIds = new List<long>();
            foreach (DataRow row in ds.Tables[0].Rows)
                processIds.Add(GetLong(row["PROCESSID"]));

            return processIds.ToArray();
        }

        /// <summary>
        /// Like FindAllProcessIdByFilter, but the documents are given by id and grouped only by
        /// LOGDOCID. The result is one highest PROCESSID per document across all the requested
        /// kinds.
        /// </summary>
        public long[] FindAllProcessIdByDocumentId(long[] documentIds, bool onlyEventError = false, params ProcessorEnum[] processType)
        {
            string sql = string.Empty;
            if (onlyEventError)
                sql = "SELECT  MAX(TBPROCESS.PROCESSID) PROCESSID FROM TBLOGDOCUMENT DOC\r\n\t\t                        join TBPROCESS ON TBPROCESS.LOGDOCID = DOC.LOGDOCID\r\n                                LEFT JOIN TBEVENT E on TBPROCESS.LOGDOCID = E.LOGDOCID\r\n\t                        where (1 = 1) and TBPROCESS.KIND in ( {0} ) and DOC.LOGDOCID in ( {1} )\r\n                            AND (select COUNT(EV.CSTAT) from TBEVENT EV where EV.TPEVENTO = E.TPEVENTO and EV.LOGDOCID = E.LOGDOCID and EV.cstat <> 135) > 0\r\n\t                        GROUP BY DOC.LOGDOCID";
            else
                sql = "SELECT  MAX(TBPROCESS.PROCESSID) PROCESSID FROM TBLOGDOCUMENT DOC\r\n\t\t                        join TBPROCESS ON TBPROCESS.LOGDOCID = DOC.LOGDOCID\r\n\t                        where (1 = 1) and TBPROCESS.KIND in ( {0} ) and DOC.LOGDOCID in ( {1} )\r\n\t                        GROUP BY DOC.LOGDOCID";

            // The ids are written straight into the IN lists, so this query needs no parameters.
            sql = string.Format(sql, string.Join(",", processType.Select(x => x.GetHashCode())), string.Join(",", documentIds));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            List<long> processIds = new List<long>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // For event errors, each candidate process gets a second query that reads its
                // document's events, newest EVENTID first.
                if (onlyEventError)
                {
                    string sqlStatus = string.Empty;
                    sqlStatus = "SELECT CSTAT FROM TBEVENT WHERE LOGDOCID = (SELECT LOGDOCID FROM TBPROCESS WHERE PROCESSID = {0}PROCESSID) ORDER BY EVENTID DESC";
                    sqlStatus = string.Format(sqlStatus, dbProvider.DBParameterPrefix());

                    DataBaseParameters param = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
                    // The process id is bound as Int32 for this lookup, although it is stored in
                    // the list as a long.
                    param.Add("PROCESSID", Convert.ToInt32(row["PROCESSID"]));

                    DataSet eventData = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlStatus, param);

                    List<int> csstats = new List<int>();
                    foreach (DataRow eventRow in eventData.Tables[0].Rows)
                    {
                        csstats.Add(GetInt(eventRow["CSTAT"]));
                        // The break keeps only the newest event, so csstats holds at most one
                        // CSTAT.
                        break;
                    }

                    // The process is kept when its document's newest CSTAT is neither 135 nor 136,
                    // or when the document has no events and the list is empty.
                    if (!csstats.Contains(135) && !csstats.Contains(136))
                    {
                        processIds.Add(GetLong(row["PROCESSID"]));
                        continue;
                    }
                }
                else
                    processIds.Add(GetLong(row["PROCESSID"]));
            }

            return processIds.ToArray();
        }

        /// <summary>
        /// Sets processes back to NotProcessed, but only those whose current PROCESSSTATUS is 1 or
        /// 2. Ids listed with any other status are left unchanged.
        /// </summary>
        public void ReprocessProcess(long[] processIds)
        {
            string sql = "UPDATE TBPROCESS SET PROCESSSTATUS = {0} WHERE PROCESSID IN( {1} ) AND (PROCESSSTATUS = 1 OR PROCESSSTATUS = 2)";
            sql = string.Format(sql, NewProcessStatus.NotProcessed.GetHashCode(), string.Join(",", processIds));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Unlike the overload above, this writes status 0 whatever the current status is. It
        /// limits the update by process kind instead.
        /// </summary>
        public void ReprocessProcess(long[] processIds, params ProcessorEnum[] processorEnum)
        {
            var processIdsStr = string.Join(", ", processIds);
            var processorEnumStr = string.Join(", ", processorEnum.Select(x => x.GetHashCode()));

            var sql = string.Format("UPDATE TBPROCESS SET PROCESSSTATUS = 0 WHERE PROCESSID IN({0}) AND KIND in ({1})", processIdsStr, processorEnumStr);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Maps each TPEVENTO to the ids of processes in the listed kinds that have an event in
        /// that type with CSTAT 135, 136 or 113, for documents with DOCUMENTSTATUS 2.
        /// </summary>
        public Dictionary<int, List<long>> GetEventIntegrationProcessByFilter(ProcessManagerFilterVO filter)
        {
            // When DocumentIds is set, only those ids filter the documents: the other filter
            // fields are ignored and param stays empty. Otherwise filter.User must be non-null,
            // because JobIdList is read without a null check.
            DataBaseParameters param = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            
            /*
                monta where para pesquisa na TBLOGDOCUMENT
            */
            var rnWhere = (filter.DocumentIds == null)
                ? MountWhereClause(filter, param, filter.User.JobIdList, false)
                : string.Format(" and DOC.LOGDOCID in ( {0} ) ", string.Join(",", filter.DocumentIds));
            
            // Events are joined to processes through PROCESSDATAID, not LOGDOCID. A process with
            // several matching events therefore gives several rows.
            string sql = "SELECT P.PROCESSID, E.TPEVENTO FROM TBPROCESS P\r\n                                JOIN TBEVENT E ON P.PROCESSDATAID = E.PROCESSDATAID\r\n                                JOIN TBLOGDOCUMENT DOC ON E.LOGDOCID = DOC.LOGDOCID\r\n                                join TBNDDJOB JOB ON JOB.ID = P.JOBID\r\n                            WHERE P.KIND IN (133, 225, 130, 35, 36, 55, 223, 187, 204, 209, 251) AND DOC.DOCUMENTSTATUS = 2 {0} AND E.CSTAT IN (135, 136, 113)";
            sql = string.Format(sql, rnWhere);
            // A {0} left over from MountWhereClause becomes the parameter prefix; the ids branch
            // has none, so this pass changes nothing there.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, param);

            Dictionary<int, List<long>> pIds = new Dictionary<int, List<long>>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // TPEVENTO is read as Int16 and widened to int for the key. A value outside the
                // Int16 range would throw an OverflowException.
                int tpEvento = Convert.ToInt16(row["TPEVENTO"]);

                if (!pIds.ContainsKey(tpEvento))
                    pIds.Add(tpEvento, new List<long>());

                // Duplicates are not removed. For example, rows (10, A), (11, A), (10, A) give A:
                // [10, 11, 10].
                pIds[tpEvento].Add(Convert.ToInt64(row["PROCESSID"]));
            }

            return pIds;
        }

        public void SetEmissionDate(long logDocumentId, DateTime emissionDate)
        {
            string sql = string.Format("UPDATE TBLOGDOCUMENT SET EMISSIONDATE = {0}EMISSIONDATE WHERE LOGDOCID = {0}LOGDOCID", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);

            parameters.Add("EMISSIONDATE", emissionDate);
            parameters.Add("LOGDOCID", logDocumentId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Deletes only this document's TBRELATEDDOCUMENT rows. Each Remove method below touches a
        /// single table and runs in the current transaction, so a full removal means the caller
        /// calls each one.
        /// </summary>
        public virtual void RemoveRelatedDocumentByLogDocId(long logDocId)
        {
            var sql = "DELETE FROM TBRELATEDDOCUMENT WHERE LOGDOCID = {0}LOGDOCID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            var parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public virtual void RemoveLogMessageByLogDocId(long logDocId)
        {
            var sql = "DELETE FROM TBLOGDOCMESSAGE WHERE LOGDOCID = {0}LOGDOCID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            var parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public virtual void RemoveLogMessageStatusByLogDocId(long logDocId)
        {
            var sql = "DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            var parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }
        
        public virtual void RemoveLogDocument(long logDocId)
        {
            var sql = "DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = {0}LOGDOCID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            var parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// True when at least one TBLOGDOCUMENTSTATUS row of this document has any of the given
        /// kinds. Each status is written as its GetHashCode value, and the scalar COUNT result is
        /// parsed back from its string form.
        /// </summary>
        public bool HasStatus(long documentId, params LogDocumentStatusEnum[] status)
        {
            var statusStr = status.Select(x => x.GetHashCode().ToString());
            var statusList = string.Join(",", statusStr);

            var sql = string.Format("SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0} AND KIND IN ({1})", documentId, statusList);
            var result = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString());

            return result > 0;
        }

        /// <summary>
        /// True only when some matching status row has a PROCESSID strictly lower than processId.
        /// Rows written by the same process or a higher-numbered one do not count. For example,
        /// with rows 5 and 9 and a processId of 9, the result is true because of row 5.
        /// </summary>
        public bool HasStatus(long documentId, long processId, params LogDocumentStatusEnum[] status)
        {
            var statusStr = status.Select(x => x.GetHashCode().ToString());
            var statusList = string.Join(",", statusStr);

            var sql = string.Format("SELECT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0} AND KIND IN ({1})", documentId, statusList);
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            var haveStatus = false;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // A NULL PROCESSID in a matching row would make Convert.ToInt64 throw.
                if (processId > Convert.ToInt64(row["PROCESSID"]))
                {
                    haveStatus = true;
                }
            }

            return haveStatus;
        }

        /// <summary>
        /// Splits the key into text fields with HelperXml, converts each one and writes them
        /// together with the emission date in one parameterized UPDATE of the document row.
        /// </summary>
        public void UpdateDocumentKeyAndEmissionDate(long logDocId, string documentKey, DateTime emissionDate)
        {
            string cnpj;
            string modelo;
            string serie;
            string numero;
            string forma;

            HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out modelo, out serie, out numero, out forma);

            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);

            DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("EMISSIONDATE", emissionDate);
            // Sizes follow the key slices: a 3-digit series of at most 999 fits Int16, and a
            // 9-digit number of at most 999,999,999 fits Int32, whose maximum is 2,147,483,647.
            // Non-numeric text throws a FormatException before any SQL runs.
            parameters.Add("EMISSIONTYPE", Convert.ToInt16(forma));
            parameters.Add("MODEL", Convert.ToInt16(modelo));
            parameters.Add("SERIE", Convert.ToInt16(serie));
            parameters.Add("DOCUMENTNUMBER", Convert.ToInt32(numero));
            // If the CNPJ cannot be parsed into its parts, these three columns are set to NULL.
            // GetFilterByDocumentKey, by contrast, compares them with 0.
            parameters.Add("CNPJEMITBASE", cnpjAlfa?.CnpjBase ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITORDEM", cnpjAlfa?.CnpjOrdem ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITDV", cnpjAlfa?.CnpjDv != null ? (object)Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : DBNull.Value);
            parameters.Add("LOGDOCID", logDocId);

            var sql = @"UPDATE TBLOGDOCUMENT SET EMISSIONDATE = {0}EMISSIONDATE, EMISSIONTYPE = {0}EMISSIONTYPE, MODEL = {0}MODEL, SERIE = {0}SERIE, DOCUMENTNUMBER = {0}DOCUMENTNUMBER, CNPJEMITBASE = {0}CNPJEMITBASE, CNPJEMITORDEM = {0}CNPJEMITORDEM, CNPJEMITDV = {0}CNPJEMITDV
                            WHERE LOGDOCID = {0}LOGDOCID";
            // The verbatim SQL holds only {0} placeholders, so one Format pass puts the prefix in
            // front of every parameter name.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }
    }
}
