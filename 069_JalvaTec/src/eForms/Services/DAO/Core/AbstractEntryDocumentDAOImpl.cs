/*
 * Reads and writes entry-document rows in TBENTRYDOCUMENT and TBINVALIDENTRYDOCUMENT, and builds
 * the monitor and manager queries that join them with TBLOGDOCUMENT, its status history and
 * TBEVENT. Every statement runs on the inherited dbConnection and dbTransaction. Most SQL is
 * assembled as text holding {0} marks that a final string.Format replaces with the provider's
 * parameter prefix, while filter helpers add their values to one shared DataBaseParameters
 * collection as they build each fragment. Provider checks pick SQL Server, Oracle or Informix
 * forms for status subqueries, paging and the temporary key table. When a key list is given, that
 * table must be created, filled and indexed before the AddFilterTempKeys text runs on the same
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using RejectMessages = JalvaTec.eForms.Services.Util.RejectMessages;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Data access for entry documents built on AbstractDAOImpl, whose dbConnection, dbTransaction
    /// and dbProvider every method here uses. Several members are protected or virtual, so a
    /// subclass can replace the where clause, the not-printed filter or the temporary-table insert
    /// and still reuse the query assembly around them.
    /// </summary>
    public class AbstractEntryDocumentDAOImpl : AbstractDAOImpl, IEntryDocumentDAO
    {
        /// <summary>
        /// CSTAT value that CheckStatusOfLastCSTATEventByDocumentID treats as success. It is
        /// compared as text with the column's ToString() result, so a numeric column still matches.
        /// </summary>
        private const string EventSuccessCode = "135";

        /// <summary>
        /// SQL CASE that ranks each status KIND, with any KIND not listed ranked 100. Ordering a
        /// document's status rows by this expression ascending and taking the first row (TOP 1 or
        /// First_Value) gives the status counted as current. Example: a document with rows of KIND
        /// 42 (rank 6) and KIND 43 (rank 2) reports 43. Changing a rank changes which status every
        /// query in this class treats as current.
        /// </summary>
        protected const string _subQueryActualStatus = "case " +
                                                        "when KIND =  3 then 1 " +
                                                        "when KIND = 43 then 2 " +
                                                        "when KIND = 99 then 3 " +
                                                        "when KIND = 45 then 4 " +
                                                        "when KIND = 48 then 5 " +
                                                        "when KIND = 42 then 6 " +
                                                        "when KIND = 47 then 7 " +
                                                        "when KIND = 46 then 8 " +
                                                        "when KIND = 110 then 9 " +
                                                        "when KIND = 44 then 10 " +
                                                        "when KIND = 74 then 11 " +
                                                        "when KIND = 51 then 12 " +
                                                        "when KIND = 71 then 99 " +
                                                    "else 100 end";

        /// <summary>
        /// Upsert keyed on logDocId: a lookup decides between an UPDATE of the existing
        /// TBENTRYDOCUMENT row and an INSERT of a new one, so repeated calls for the same document
        /// keep rewriting one row instead of adding more.
        /// </summary>
        public void InsertDocumentEntry(long logDocId, string corpName, double totalValue, string cnpjDest, string cnpjToma, EntryDocumentsEntryTypeEnum entryType,
            int? operationType, double? totalValueDFe)
        {
            // The lookup runs on the same connection and transaction, so a row inserted earlier in
            // this transaction is found and updated.
            var update = FindEntryDocumentByLogdocid(logDocId);
            // The name passes through DecodeHTML before either path, so the new and the updated
            // row store the same text.
            corpName = corpName.DecodeHTML();
            if (update)
                UpdateEntryDocument(logDocId, corpName, totalValue, cnpjDest, cnpjToma, entryType, operationType, totalValueDFe);
            else
                InsertEntryDocument(logDocId, corpName, totalValue, cnpjDest, cnpjToma, entryType, operationType, totalValueDFe);
        }

        /// <summary>
        /// Builds the INSERT column by column. Each column name is appended to sbCommand in the
        /// same step its parameter is added, because the VALUES list is later produced by walking
        /// the parameters in order. Optional groups (destination CNPJ, taker CNPJ, operation type)
        /// are left out of the statement entirely when their input is empty.
        /// </summary>
        private void InsertEntryDocument(long logDocId, string corpName, double totalValue, string cnpjDest, string cnpjToma, EntryDocumentsEntryTypeEnum entryType,
            int? operationType, double? totalValueDfe)
        {
            // Parsed CNPJ objects stay null when the matching input is empty; the blocks below
            // read them only under the same check.
            JalvaTec.eForms.Services.Business.Processor.Core.CNPJCPFAlfanumerico CNPJ = null;
            JalvaTec.eForms.Services.Business.Processor.Core.CNPJCPFAlfanumerico CNPJToma = null;

            if (!string.IsNullOrEmpty(cnpjDest))
                CNPJ = HelperXml.GetParamsCNPJAlfa(cnpjDest);

            if (!string.IsNullOrEmpty(cnpjToma))
                CNPJToma = HelperXml.GetParamsCNPJAlfa(cnpjToma);

            // Column list starts here; every Append below ends with a comma that is trimmed once
            // the list is complete.
            System.Text.StringBuilder sbCommand = new System.Text.StringBuilder("INSERT INTO TBENTRYDOCUMENT (");
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            sbCommand.Append("LOGDOCID,");
            parameters.Add("LOGDOCID", logDocId);
            sbCommand.Append("CORPORATENAME,");
            parameters.Add("CORPORATENAME", corpName);
            sbCommand.Append("TOTALVALUE,");
            parameters.Add("TOTALVALUE", totalValue);
            // Destination columns: the raw string goes to CNPJDESTSTR, and the parsed CnpjBase,
            // CnpjOrdem and CnpjDv go to the split columns, the last converted to Int16.
            if (!string.IsNullOrEmpty(cnpjDest))
            {
                sbCommand.Append("CNPJDESTSTR,");
                parameters.Add("CNPJDESTSTR", cnpjDest);
                sbCommand.Append("CNPJDESTBASE,");
                parameters.Add("CNPJDESTBASE", CNPJ.CnpjBase);
                sbCommand.Append("CNPJDESTORDEM,");
                parameters.Add("CNPJDESTORDEM", CNPJ.CnpjOrdem);
                sbCommand.Append("CNPJDESTDV,");
                parameters.Add("CNPJDESTDV", Convert.ToInt16(CNPJ.CnpjDv));
            }

            // Taker columns take CnpjStr from the parsed object rather than the raw input string.
            if (!string.IsNullOrWhiteSpace(cnpjToma))
            {
                sbCommand.Append("CNPJTOMASTR,");
                parameters.Add("CNPJTOMASTR", CNPJToma.CnpjStr);
                sbCommand.Append("CNPJTOMABASE,");
                parameters.Add("CNPJTOMABASE", CNPJToma.CnpjBase);
                sbCommand.Append("CNPJTOMAORDEM,");
                parameters.Add("CNPJTOMAORDEM", CNPJToma.CnpjOrdem);
                sbCommand.Append("CNPJTOMADV,");
                parameters.Add("CNPJTOMADV", Convert.ToInt16(CNPJToma.CnpjDv));

            }

            // TPDOC is written only when an operation type is given; a null leaves the column out
            // of the statement.
            if (operationType.HasValue)
            {
                sbCommand.Append("TPDOC,");
                parameters.Add("TPDOC", operationType);
            }

            sbCommand.Append("ENTRYTYPE,");
            // The entry type is stored as its GetHashCode() converted to Int16.
            parameters.Add("ENTRYTYPE", Convert.ToInt16(entryType.GetHashCode()));

            sbCommand.Append("TOTALVALUEDFE,");
            // TOTALVALUEDFE is always listed, even when totalValueDfe is null.
            parameters.Add("TOTALVALUEDFE", totalValueDfe);

            // Drops the comma after the last column name and opens the VALUES list. Example:
            // columns LOGDOCID, CORPORATENAME, TOTALVALUE, ENTRYTYPE and TOTALVALUEDFE lead to
            // five placeholders in that same order.
            sbCommand.Remove(sbCommand.Length - 1, 1).Append(") VALUES (");
            // Placeholders come from ParameterName in insertion order, which is why each column
            // and its parameter must be added together above.
            foreach (IDataParameter item in parameters)
                sbCommand.AppendFormat("{0},", item.ParameterName);

            // Removes the comma after the last placeholder and closes the list.
            sbCommand.Remove(sbCommand.Length - 1, 1).Append(")");

            // Runs inside the current transaction, so the row commits or rolls back with the
            // caller's work.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sbCommand.ToString(), parameters);
        }

        /// <summary>
        /// Rewrites the row found by LOGDOCID. Name, total value and TOTALVALUEDFE are always set;
        /// destination, taker and operation type are set only when given, so an empty input keeps
        /// the stored value instead of clearing it.
        /// </summary>
        private void UpdateEntryDocument(long logDocId, string corpName, double totalValue, string cnpjDest, string cnpjToma, EntryDocumentsEntryTypeEnum entryType,
            int? operationType, double? totalValueDFe)
        {
            JalvaTec.eForms.Services.Business.Processor.Core.CNPJCPFAlfanumerico CNPJ = null;
            JalvaTec.eForms.Services.Business.Processor.Core.CNPJCPFAlfanumerico CNPJToma = null;
            // Destination is parsed when non-empty and the taker when it has non-blank text,
            // matching the checks that later add their SET clauses.
            if (!string.IsNullOrEmpty(cnpjDest))
                CNPJ = HelperXml.GetParamsCNPJAlfa(cnpjDest.ToString());
            if (!string.IsNullOrWhiteSpace(cnpjToma))
                CNPJToma = HelperXml.GetParamsCNPJAlfa(cnpjToma);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Each {0} marks where the provider's parameter prefix goes; the marks are filled by
            // one string.Format once all fragments are appended.
            string sqlCommand = "UPDATE TBENTRYDOCUMENT SET CORPORATENAME = {0}CORPORATENAME, TOTALVALUE = {0}TOTALVALUE, TOTALVALUEDFE = {0}TOTALVALUEDFE ";
            parameters.Add("CORPORATENAME", corpName);
            parameters.Add("TOTALVALUE", totalValue);
            parameters.Add("TOTALVALUEDFE", totalValueDFe);
            if (!string.IsNullOrEmpty(cnpjDest))
            {
                sqlCommand += ", CNPJDESTSTR = {0}CNPJDESTSTR, CNPJDESTBASE = {0}CNPJDESTBASE, CNPJDESTORDEM = {0}CNPJDESTORDEM, CNPJDESTDV = {0}CNPJDESTDV";
                parameters.Add("CNPJDESTSTR", CNPJ.CnpjStr);
                // A CNPJ part the parse did not produce is sent as DBNull, so that column is set
                // to NULL rather than skipped.
                parameters.Add("CNPJDESTBASE", CNPJ.CnpjBase.HasValue ? (object)CNPJ.CnpjBase.Value : DBNull.Value);
                parameters.Add("CNPJDESTORDEM", CNPJ.CnpjOrdem.HasValue ? (object)CNPJ.CnpjOrdem.Value : DBNull.Value);
                parameters.Add("CNPJDESTDV", CNPJ.CnpjDv.HasValue ? (object)Convert.ToInt16(CNPJ.CnpjDv.Value) : DBNull.Value);
            }

            if (!string.IsNullOrWhiteSpace(cnpjToma))
            {
                sqlCommand += ", CNPJTOMASTR = {0}CNPJTOMASTR, CNPJTOMABASE = {0}CNPJTOMABASE, CNPJTOMAORDEM = {0}CNPJTOMAORDEM, CNPJTOMADV = {0}CNPJTOMADV";
                parameters.Add("CNPJTOMASTR", CNPJToma.CnpjStr);
                parameters.Add("CNPJTOMABASE", CNPJToma.CnpjBase.HasValue ? (object)CNPJToma.CnpjBase.Value : DBNull.Value);
                parameters.Add("CNPJTOMAORDEM", CNPJToma.CnpjOrdem.HasValue ? (object)CNPJToma.CnpjOrdem.Value : DBNull.Value);
                parameters.Add("CNPJTOMADV", CNPJToma.CnpjDv.HasValue ? (object)Convert.ToInt16(CNPJToma.CnpjDv.Value) : DBNull.Value);
            }

            // TPDOC is only overwritten when a value is supplied; a null keeps the stored
            // operation type.
            if (operationType.HasValue)
            {
                sqlCommand += ", TPDOC = {0}TPDOC";
                parameters.Add("TPDOC", operationType);
            }

            // ENTRYTYPE is always rewritten, and LOGDOCID closes the statement as the WHERE key.
            sqlCommand += ", ENTRYTYPE = {0}ENTRYTYPE WHERE LOGDOCID = {0}LOGDOCID ";
            parameters.Add("ENTRYTYPE", Convert.ToInt16(entryType.GetHashCode()));
            parameters.Add("LOGDOCID", logDocId);

            // Replaces every {0} with the provider prefix; any other brace in this text would make
            // string.Format throw a FormatException.
            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters, false);
        }

        /// <summary>
        /// Returns true when TBENTRYDOCUMENT holds a row for logDocId with a positive
        /// ENTRYDOCUMENTID. Only the first returned row is examined, and an empty result gives
        /// false.
        /// </summary>
        private bool FindEntryDocumentByLogdocid(long logDocId)
        {
            string sqlSelect = "SELECT ENTRYDOCUMENTID FROM TBENTRYDOCUMENT WHERE LOGDOCID = {0}LOGDOCID";
            sqlSelect = string.Format(sqlSelect, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            // Reads through the current transaction, so InsertDocumentEntry sees rows written
            // earlier in it.
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
                return GetLong(dr["ENTRYDOCUMENTID"]) > 0;
            return false;
        }

        /// <summary>
        /// Stores a rejected entry in TBINVALIDENTRYDOCUMENT. Emitter and destination CNPJs are
        /// zero-padded to 14 characters and split into parts. Process id, description and mapped
        /// kind are filled only in the central environment and are written as NULL otherwise.
        /// </summary>
        public void InsertInvalidEntry(InvalidEntryDocumentVO invalidEntry, int kind)
        {
            // Example: a CNPJ whose text is 123 becomes 00000000000123. A null CNPJ stays null,
            // skips parsing, and all four of its columns are written as NULL.
            var cnpjEmit = invalidEntry.CNPJEmit?.ToString().PadLeft(14, '0');
            var cnpjDest = invalidEntry.CNPJDest?.ToString().PadLeft(14, '0');
            var paramsEmiteAlfa = cnpjEmit != null ? HelperXml.GetParamsCNPJAlfa(cnpjEmit) : null;
            var paramsDestAlfa = cnpjDest != null ? HelperXml.GetParamsCNPJAlfa(cnpjDest) : null;

            string sqlInsert = @"INSERT INTO TBINVALIDENTRYDOCUMENT
                        (JOBID, ENTRYDATE, ORIGINKIND, MSGCODE, ENTRYTITLE,
                         FILENAME, EMAILSENDER, FILEPATH, PROCESSID, MSGDESCRIPTION,
                         KIND, CNPJEMITSTR, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV,
                         CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV
                        )
                        VALUES
                        ({0}JOBID, {0}ENTRYDATE, {0}ORIGINKIND, {0}MSGCODE, {0}ENTRYTITLE,
                         {0}FILENAME, {0}EMAILSENDER, {0}FILEPATH, {0}PROCESSID, {0}MSGDESCRIPTION,
                         {0}KIND, {0}CNPJEMITSTR, {0}CNPJEMITBASE, {0}CNPJEMITORDEM, {0}CNPJEMITDV,
                         {0}CNPJDESTSTR, {0}CNPJDESTBASE, {0}CNPJDESTORDEM, {0}CNPJDESTDV
                        )";

            // Fills every {0} in the fixed statement with the parameter prefix before the values
            // are bound.
            sqlInsert = string.Format(sqlInsert, dbProvider.DBParameterPrefix());

            long? processId = null;
            int? kindField = null;
            string desc = null;
            // Only the central environment sets processId, kindField and desc; elsewhere they stay
            // null and reach the database as DBNull.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // Maps the caller's kind to the stored KIND: 9 becomes 7, 10 becomes 3, 11 becomes
                // 5, and any other value becomes 11.
                kindField = kind == 9 ? 7 : (kind == 10 ? 3 : (kind == 11 ? 5 : 11));
                processId = invalidEntry.ProcessId;
                // A schema failure description takes precedence and always gets "##" plus the
                // IntegrationCode, even when that code is 0.
                if (!string.IsNullOrEmpty(invalidEntry.SchemaFailedDescription))
                    desc = invalidEntry.SchemaFailedDescription + "##" + invalidEntry.IntegrationCode.ToString();
                else
                {
                    // Otherwise the text is the RejectMessages enum description of
                    // RejectMessageCode, with "##" and the integration code added only when the
                    // code is non-zero. Example: code 0 stores the description alone, code 5
                    // stores the description followed by ##5.
                    var description = uUtil.GetEnumDescription((RejectMessages)invalidEntry.RejectMessageCode);
                    if (invalidEntry.IntegrationCode != 0)
                        description = description + "##" + invalidEntry.IntegrationCode.ToString();
                    desc = description;
                }
            }

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", invalidEntry.JobId);
            parameters.Add("ENTRYDATE", invalidEntry.EntryDate);
            // Origin kind and message code are written through GetHashCode().
            parameters.Add("ORIGINKIND", invalidEntry.Kind.GetHashCode());
            parameters.Add("MSGCODE", invalidEntry.RejectMessageCode.GetHashCode());
            // A null or empty title is stored as an empty string rather than NULL.
            parameters.Add("ENTRYTITLE", string.IsNullOrEmpty(invalidEntry.EntryTitle) ? string.Empty : invalidEntry.EntryTitle);
            parameters.Add("FILENAME", invalidEntry.FileName);
            parameters.Add("EMAILSENDER", invalidEntry.EmailSender);
            parameters.Add("FILEPATH", invalidEntry.FilePath);
            // The boxed DBNull after ?? sends NULL for the values left unset outside the central
            // environment.
            parameters.Add("PROCESSID", processId ?? (object)DBNull.Value);
            parameters.Add("MSGDESCRIPTION", desc ?? (object)DBNull.Value);
            parameters.Add("KIND", kindField ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITSTR", cnpjEmit ?? (object)DBNull.Value);
            // Each split part is sent only when the CNPJ was given and the parse produced that
            // part; the check digit is converted to Int32 here, while TBENTRYDOCUMENT uses Int16.
            parameters.Add("CNPJEMITBASE", paramsEmiteAlfa != null && paramsEmiteAlfa.CnpjBase.HasValue ? (object)paramsEmiteAlfa.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJEMITORDEM", paramsEmiteAlfa != null && paramsEmiteAlfa.CnpjOrdem.HasValue ? (object)paramsEmiteAlfa.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJEMITDV", paramsEmiteAlfa != null && paramsEmiteAlfa.CnpjDv.HasValue ? (object)Convert.ToInt32(paramsEmiteAlfa.CnpjDv.Value) : DBNull.Value);
            parameters.Add("CNPJDESTSTR", cnpjDest ?? (object)DBNull.Value);
            parameters.Add("CNPJDESTBASE", paramsDestAlfa != null && paramsDestAlfa.CnpjBase.HasValue ? (object)paramsDestAlfa.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJDESTORDEM", paramsDestAlfa != null && paramsDestAlfa.CnpjOrdem.HasValue ? (object)paramsDestAlfa.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDESTDV", paramsDestAlfa != null && paramsDestAlfa.CnpjDv.HasValue ? (object)Convert.ToInt32(paramsDestAlfa.CnpjDv.Value) : DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlInsert, parameters, false);
        }

        /// <summary>
        /// Runs the monitor search in batches of at most 100 job ids and gathers every batch's rows
        /// into one list. Example: 250 jobs run three queries with 100, 100 and 50 ids. Rows are
        /// appended in batch order, so LOGDOCID order holds within each batch only. An empty job
        /// list runs no query and returns an empty list.
        /// </summary>
        public List<LogDocumentSelectedDocEntryVO> FindAllLogDocumentStatusDocEntry(LogDocumentMonitorEntryFilterVO filter)
        {
            List<LogDocumentSelectedDocEntryVO> docs = new List<LogDocumentSelectedDocEntryVO>();
            // Works on a copy, so removing batches leaves filter.Jobs unchanged.
            List<long> jobs = new List<long>(filter.Jobs);
            while (jobs.Count > 0)
            {
                List<long> currentJobsInWhileIteration = new List<long>();
                // Caps each statement at 100 JOBID parameters.
                int end = jobs.Count > 100 ? 100 : jobs.Count;
                currentJobsInWhileIteration = jobs.GetRange(0, end);
                // Removing the taken ids is what ends the loop once every job has been processed.
                jobs.RemoveRange(0, end);
                ProcessSearchForJobRange(filter, docs, currentJobsInWhileIteration);
            }
            return docs;
        }

        /// <summary>
        /// Looks up the document's newest event by highest EVENTID and returns "success" when its
        /// CSTAT equals EventSuccessCode, "error" for any other CSTAT, and null when the document
        /// has no events. documentId is matched against TBEVENT.LOGDOCID.
        /// </summary>
        public string CheckStatusOfLastCSTATEventByDocumentID(long documentId)
        {
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("DOCUMENTID", documentId);

            string sqlCommand = "SELECT CSTAT, DHREGEVENTO FROM TBEVENT WHERE LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID ORDER BY EVENTID DESC";
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters, 500);
            if ((ds.Tables[0] != null) && (ds.Tables[0].Rows != null) && (ds.Tables[0].Rows.Count > 0))
            {
                // Only the first row, the newest event, decides. A NULL CSTAT turns into empty
                // text and therefore "error".
                if (ds.Tables[0].Rows[0]["CSTAT"].ToString() == EventSuccessCode)
                {
                    return "success";
                }
                else
                {
                    return "error";
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds and runs one monitor query for a batch of jobs and appends the mapped rows to
        /// docs. Each filter helper adds its parameters to the shared collection while producing
        /// its fragment, so text and parameters stay in step. Pending-send and pending-return
        /// statuses use a dedicated query without a date range; every other status goes through
        /// MountSelectKindMessage.
        /// </summary>
        private void ProcessSearchForJobRange(LogDocumentMonitorEntryFilterVO filter, List<LogDocumentSelectedDocEntryVO> docs, List<long> jobs)
        {
            string sqlCommand = null;
            string whereAppendix = null;

            string[] lines = new string[] { };

            // Extra join text for the query builders; it stays empty here.
            string leftOracle = string.Empty;
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // STARTDATE and ENDDATE are added only here; MountSelectKindMessage references them
            // only when the range is not ignored, and the pendency query never does.
            if ((!filter.IgnoreDateRange) && (filter.StatusKind != LogDocumentStatusEnum.SendPendency) && (filter.StatusKind != LogDocumentStatusEnum.ReturnPendency))
            {
                parameters.Add("STARTDATE", filter.BeginDate);
                parameters.Add("ENDDATE", filter.EndDate);
            }

            // Each helper returns an empty string for an empty filter, which the query builders
            // test to skip that fragment.
            string docNumberWhere = CreateDocNumberFilterWhere(filter.DocNumberRange, parameters);
            string cnpjWhere = CreateCNPJFilterWhere(filter.CNPJRange, parameters);
            string cnpjDestWhere = CreateCNPJDestFilterWhere(filter.CNPJDestRange, parameters);
            string cnpjTomaWhere = CreateCNPJTomaFilterWhere(filter.CNPJTomadorRange, parameters);
            string seriesWhere = CreateSeriesFilterWhere(filter.SeriesRange, parameters);
            string totalValueWhere = CreateValuesFilterWhere(filter.StartingValue, filter.EndingValue, parameters);
            bool joinTempTable = false;
            // A key list is split on line breaks, loaded into the temporary key table and indexed
            // before the query that references it is built and run.
            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                lines = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                CreateTemporaryTable();
                InsertDataTemporayTable(lines);
                CreateTemporaryTableIndexes();
                joinTempTable = true;
            }
            // Both pendency statuses take the dedicated query, which fixes DOCUMENTSTATUS instead
            // of filtering on a status KIND.
            if ((filter.StatusKind == LogDocumentStatusEnum.SendPendency) || (filter.StatusKind == LogDocumentStatusEnum.ReturnPendency))
            {
                // The job filter starts with AND here because the pendency query already has a
                // WHERE with a first condition.
                whereAppendix = CreateWhereJob("DOC", jobs.ToArray(), true, parameters);
                sqlCommand = MountSelectSendReturnPendencyMessage(whereAppendix,
                    docNumberWhere,
                    cnpjWhere,
                    cnpjDestWhere,
                    cnpjTomaWhere,
                    seriesWhere,
                    totalValueWhere,
                    filter.StatusKind,
                    filter.DocumentReceivedId,
                    filter.OperationType,
                    parameters,
                    leftOracle,
                    joinTempTable);
            }
            else
            {
                // No leading AND: MountSelectKindMessage places the job filter after its own
                // AND-terminated fragments.
                whereAppendix = CreateWhereJob("DOC", jobs.ToArray(), false, parameters);
                sqlCommand = MountSelectKindMessage(filter,
                    whereAppendix,
                    docNumberWhere,
                    cnpjWhere,
                    cnpjDestWhere,
                    cnpjTomaWhere,
                    seriesWhere,
                    totalValueWhere,
                    parameters,
                    leftOracle,
                    joinTempTable);
            }
            // Executes with every parameter the helpers added; FillLogDocumentList reads the
            // columns by name from the first result table.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters);
            FillLogDocumentList(ds, docs, string.Empty);
        }

        /// <summary>
        /// Turns a document-number range string into OR-ed conditions on unqualified
        /// DOCUMENTNUMBER. Items whose ValueNumeric is above InitField.iNumberOpt are single
        /// numbers; the rest become inclusive MIN/MAX ranges. The loop index keeps parameter names
        /// unique: two items give DOCUMENTNUMBER = DOCUMENTNUMBER_0 OR (DOCUMENTNUMBER &gt;=
        /// DOCUMENTNUMBER_MIN_1 AND DOCUMENTNUMBER &lt;= DOCUMENTNUMBER_MAX_1), each name preceded
        /// by the prefix. No items gives an empty string.
        /// </summary>
        private string CreateDocNumberFilterWhere(string docRange, DataBaseParameters parameters)
        {
            // The prefix is written directly into this fragment, so it carries no {0} marks of its
            // own.
            var prefix = dbProvider.DBParameterPrefix();
            StringBuilder sb = new StringBuilder();
            var items = RangeFilterItem.CreateItemsFromString(docRange);
            int i = 0;
            foreach (var item in items)
            {
                // OR joins items, so a number matching any single value or range passes.
                if (i > 0)
                    sb.Append(" OR ");
                if (item.ValueNumeric > InitField.iNumberOpt)
                {
                    sb.Append("DOCUMENTNUMBER = ").Append(prefix + "DOCUMENTNUMBER_" + i);
                    parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_" + i, item.ValueNumeric, ParameterDirection.Input, DbType.Int32));
                }
                else
                {
                    sb.Append("(DOCUMENTNUMBER >= ").Append(prefix + "DOCUMENTNUMBER_MIN_" + i);
                    sb.Append(" AND DOCUMENTNUMBER <= ").Append(prefix + "DOCUMENTNUMBER_MAX_" + i);
                    sb.Append(")");
                    parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MIN_" + i, item.MinValueNumeric, ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MAX_" + i, item.MaxValueNumeric, ParameterDirection.Input, DbType.Int32));
                }
                i++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns an equality filter on CNPJEMITBASE, CNPJEMITORDEM and CNPJEMITDV, optionally
        /// qualified with alias, or an empty string when cnpj is empty. The text keeps {0} marks,
        /// so the caller must pass the assembled SQL through string.Format with the prefix. Its
        /// parameter names are fixed, so use it once per parameter collection.
        /// </summary>
        protected string CreateCNPJFilterWhere(string cnpj, DataBaseParameters parameters, string alias = null)
        {

            if (string.IsNullOrEmpty(cnpj))
                return string.Empty;

            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
            // Example: alias DOC gives DOC.CNPJEMITBASE; a null alias leaves the columns
            // unqualified.
            string tableAlias = string.IsNullOrEmpty(alias) ? string.Empty : alias + ".";

            // A part the parse did not produce is sent as DBNull; an equality with NULL matches no
            // row, so such a CNPJ filters every row out.
            parameters.Add(dbProvider.CreateParameter("CNPJEMITBASE", cnpjAlfa.CnpjBase.HasValue ? (object)cnpjAlfa.CnpjBase.Value : DBNull.Value, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("CNPJEMITORDEM", cnpjAlfa.CnpjOrdem.HasValue ? (object)cnpjAlfa.CnpjOrdem.Value : DBNull.Value, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("CNPJEMITDV", cnpjAlfa.CnpjDv.HasValue ? (object)(int)cnpjAlfa.CnpjDv.Value : DBNull.Value, ParameterDirection.Input, DbType.Int16));

            string sqlCommand;
            sqlCommand = tableAlias + @"CNPJEMITBASE  = {0}CNPJEMITBASE 
                            AND " + tableAlias + @"CNPJEMITORDEM = {0}CNPJEMITORDEM 
                            AND " + tableAlias + @"CNPJEMITDV = {0}CNPJEMITDV";
            return sqlCommand;
        }

        /// <summary>
        /// Same shape as CreateCNPJFilterWhere for the CNPJDEST columns; MountWhereClause passes
        /// EDOC as the alias.
        /// </summary>
        protected string CreateCNPJDestFilterWhere(string cnpj, DataBaseParameters parameters, string alias = null)
        {

            if (string.IsNullOrEmpty(cnpj))
                return string.Empty;

            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
            string tableAlias = string.IsNullOrEmpty(alias) ? string.Empty : alias + ".";

            parameters.Add(dbProvider.CreateParameter("CNPJDESTBASE", cnpjAlfa.CnpjBase.HasValue ? (object)cnpjAlfa.CnpjBase.Value : DBNull.Value, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("CNPJDESTORDEM", cnpjAlfa.CnpjOrdem.HasValue ? (object)cnpjAlfa.CnpjOrdem.Value : DBNull.Value, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("CNPJDESTDV", cnpjAlfa.CnpjDv.HasValue ? (object)(int)cnpjAlfa.CnpjDv.Value : DBNull.Value, ParameterDirection.Input, DbType.Int16));

            string sqlCommand;
            sqlCommand = tableAlias + @"CNPJDESTBASE  = {0}CNPJDESTBASE 
                            AND " + tableAlias + @"CNPJDESTORDEM = {0}CNPJDESTORDEM 
                            AND " + tableAlias + @"CNPJDESTDV = {0}CNPJDESTDV";
            return sqlCommand;
        }

        /// <summary>
        /// Same shape for the taker columns CNPJTOMABASE, CNPJTOMAORDEM and CNPJTOMADV.
        /// </summary>
        protected string CreateCNPJTomaFilterWhere(string cnpj, DataBaseParameters parameters, string alias = null)
        {

            if (string.IsNullOrEmpty(cnpj))
                return string.Empty;

            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
            string tableAlias = string.IsNullOrEmpty(alias) ? string.Empty : alias + ".";

            parameters.Add(dbProvider.CreateParameter("CNPJTOMABASE", cnpjAlfa.CnpjBase.HasValue ? (object)cnpjAlfa.CnpjBase.Value : DBNull.Value, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("CNPJTOMAORDEM", cnpjAlfa.CnpjOrdem.HasValue ? (object)cnpjAlfa.CnpjOrdem.Value : DBNull.Value, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("CNPJTOMADV", cnpjAlfa.CnpjDv.HasValue ? (object)(int)cnpjAlfa.CnpjDv.Value : DBNull.Value, ParameterDirection.Input, DbType.Int16));

            string sqlCommand;
            sqlCommand = tableAlias + @"CNPJTOMABASE  = {0}CNPJTOMABASE 
                            AND " + tableAlias + @"CNPJTOMAORDEM = {0}CNPJTOMAORDEM 
                            AND " + tableAlias + @"CNPJTOMADV = {0}CNPJTOMADV";
            return sqlCommand;
        }

        /// <summary>
        /// Builds OR-ed SERIE conditions from a range string exactly like
        /// CreateDocNumberFilterWhere, with SERIES_i or SERIES_MIN_i and SERIES_MAX_i parameters
        /// typed Int16.
        /// </summary>
        protected string CreateSeriesFilterWhere(string seriesRange, DataBaseParameters parameters)
        {
            var prefix = dbProvider.DBParameterPrefix();
            StringBuilder sb = new StringBuilder();
            var items = RangeFilterItem.CreateItemsFromString(seriesRange);
            int i = 0;
            foreach (var item in items)
            {
                if (i > 0)
                    sb.Append(" OR ");
                if (item.ValueNumeric > InitField.iNumberOpt)
                {
                    sb.Append("SERIE = ").Append(prefix + "SERIES_" + i);
                    parameters.Add(dbProvider.CreateParameter("SERIES_" + i, item.ValueNumeric, ParameterDirection.Input, DbType.Int16));
                }
                else
                {
                    sb.Append("(SERIE >= ").Append(prefix + "SERIES_MIN_" + i);
                    sb.Append(" AND SERIE <= ").Append(prefix + "SERIES_MAX_" + i);
                    sb.Append(")");
                    parameters.Add(dbProvider.CreateParameter("SERIES_MIN_" + i, item.MinValueNumeric, ParameterDirection.Input, DbType.Int16));
                    parameters.Add(dbProvider.CreateParameter("SERIES_MAX_" + i, item.MaxValueNumeric, ParameterDirection.Input, DbType.Int16));
                }
                i++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Adds an inclusive ENT.TOTALVALUE range only when both bounds are present; with one bound
        /// or none the result is empty. The ENT alias ties it to the monitor queries that join
        /// TBENTRYDOCUMENT as ENT.
        /// </summary>
        protected string CreateValuesFilterWhere(double? startingValue, double? endingValue, DataBaseParameters parameters)
        {
            var prefix = dbProvider.DBParameterPrefix();
            StringBuilder sb = new StringBuilder();
            if ((startingValue.HasValue) && (endingValue.HasValue))
            {
                sb.Append(" (ENT.TOTALVALUE >= " + prefix + "STARTINGVALUE AND ENT.TOTALVALUE <= " + prefix + "ENDINGVALUE) ");
                parameters.Add(dbProvider.CreateParameter("STARTINGVALUE", startingValue.Value, ParameterDirection.Input, DbType.Double));
                parameters.Add(dbProvider.CreateParameter("ENDINGVALUE", endingValue.Value, ParameterDirection.Input, DbType.Double));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the job filter on alias.JOBID, preceded by AND when andSeq is true or by a space
        /// otherwise. One job gives an equality with JOBID_0; more give an IN list with one
        /// parameter per job. Callers pass a non-empty batch from FindAllLogDocumentStatusDocEntry.
        /// </summary>
        public string CreateWhereJob(string alias, long[] jobs, bool andSeq, DataBaseParameters parameters)
        {
            var prefix = dbProvider.DBParameterPrefix();
            StringBuilder sb = new StringBuilder();
            if (jobs.Length == 1)
            {
                sb.Append(andSeq ? " AND " : " ");
                sb.Append(alias).Append(".JOBID = ").Append(prefix + "JOBID_0");
                parameters.Add(dbProvider.CreateParameter("JOBID_0", jobs[0], ParameterDirection.Input, DbType.Int64));
            }
            else
            {
                // Example: jobs {7, 9} give an IN list holding two JOBID parameters, one per id,
                // in array order.
                sb.Append(andSeq ? " AND " : " ");
                sb.Append(alias).Append(".JOBID IN (");
                for (int i = 0; i < jobs.Length; i++)
                {
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(prefix + "JOBID_" + i);
                    parameters.Add(dbProvider.CreateParameter(prefix + "JOBID_" + i, jobs[i], ParameterDirection.Input, DbType.Int64));
                }
                sb.Append(")");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the monitor query for pending-send or pending-return documents: status rows
        /// inner-joined to TBLOGDOCUMENT and TBENTRYDOCUMENT, every fragment wrapped in AND ( ...
        /// ), and DOCUMENTSTATUS fixed to 0 for SendPendency and 1 otherwise. LASTEVENTSTATUS is
        /// the CSTAT of the document's highest EVENTID. There is one row per status row, ordered by
        /// LOGDOCID.
        /// </summary>
        private string MountSelectSendReturnPendencyMessage(string whereJobs, string docNumberWhere, string cnpjWhere, string cnpjDestWhere, string cnpjTomaWhere, string seriesWhere,
                string totalValueWhere, LogDocumentStatusEnum kind, int DocumentReceivedId, int OperationType, DataBaseParameters parameters, string left, bool filterTempKeys)
        {
            // Any kind other than SendPendency maps to 1; from the only caller that is
            // ReturnPendency.
            int documentStatus = kind == LogDocumentStatusEnum.SendPendency ? 0 : 1;
            StringBuilder sbAppend = new StringBuilder(
                @"SELECT 
                                STA.LOGDOCID, 
                                STA.KIND, 
                                STA.DATESTATUS, 
                                STA.PROCESSID, 
                                DOC.DOCUMENTNUMBER,
                                DOC.DOCUMENTDATE, 
                                DOC.EMISSIONDATE, 
                                DOC.ACCESSKEY,  
                                DOC.DOCUMENTDATE, 
                                DOC.JOBID, 
                                DOC.HIDDEN, 
                                DOC.DOCUMENTSTATUS, 
                                DOC.CNPJEMITSTR, 
                                DOC.XPED, 
                                DOC.DESTNAME,
                                DOC.SERIE, 
                                ENT.CORPORATENAME,  
                                ENT.CNPJDESTSTR, 
                                DOC.LASTINTERACTION, 
                                DOC.LASTREJECTION,
                                DOC.REJECTIONKIND,
                                (
                                    SELECT DISTINCT First_Value(CSTAT) OVER (ORDER BY EVENTID DESC) 
                                    FROM TBEVENT 
                                    WHERE LOGDOCID = DOC.LOGDOCID
                                ) AS LASTEVENTSTATUS
                            FROM 
                                TBLOGDOCUMENTSTATUS STA
                            JOIN 
                                TBLOGDOCUMENT DOC ON STA.LOGDOCID = DOC.LOGDOCID
                            JOIN 
                                TBENTRYDOCUMENT ENT ON DOC.LOGDOCID = ENT.LOGDOCID");
            // DOCUMENTSTATUS is bound before the text that uses it is appended at the end of the
            // WHERE.
            parameters.Add(dbProvider.CreateParameter("DOCUMENTSTATUS", documentStatus, ParameterDirection.Input, DbType.Int32));
            // left lets a caller splice extra joins before WHERE; the only caller passes an empty
            // string.
            if (left != string.Empty)
                sbAppend.Append(left);
            sbAppend.Append(" Where STA.LOGDOCID = DOC.LOGDOCID");
            if (docNumberWhere != string.Empty)
                sbAppend.Append(" AND (").Append(docNumberWhere).Append(")");
            if (cnpjWhere != string.Empty)
                sbAppend.Append(" AND (").Append(cnpjWhere).Append(")");
            if (cnpjDestWhere != string.Empty)
                sbAppend.Append(" AND (").Append(cnpjDestWhere).Append(")");
            if (cnpjTomaWhere != string.Empty)
                sbAppend.Append(" AND (").Append(cnpjTomaWhere).Append(")");
            if (seriesWhere != string.Empty)
                sbAppend.Append(" AND (").Append(seriesWhere).Append(")");
            if (totalValueWhere != string.Empty)
                sbAppend.Append(" AND (").Append(totalValueWhere).Append(")");
            // whereJobs already starts with AND, so it is appended directly.
            sbAppend.Append(whereJobs);

            // A negative DocumentReceivedId or OperationType means no filter on ENTRYTYPE or
            // TPDOC.
            if (DocumentReceivedId >= 0)
            {
                parameters.Add(dbProvider.CreateParameter("DocumentReceivedId", DocumentReceivedId, ParameterDirection.Input, DbType.Int64));
                sbAppend.Append(" AND ENT.ENTRYTYPE = {0}DocumentReceivedId ");
            }

            if (OperationType >= 0)
            {
                parameters.Add(dbProvider.CreateParameter("OperationType", OperationType, ParameterDirection.Input, DbType.Int64));
                sbAppend.Append(" AND ENT.TPDOC IS NOT NULL AND ENT.TPDOC = {0}OperationType ");
            }

            sbAppend.Append(" AND DOC.DOCUMENTSTATUS = {0}DOCUMENTSTATUS");

            // The EXISTS on the temporary key table is added only when the caller loaded it for
            // this search.
            if (filterTempKeys)
                sbAppend.Append(AddFilterTempKeys());

            sbAppend.Append(" ORDER BY STA.LOGDOCID");
            // One Format pass fills {0} in the CNPJ fragments and in the DocumentReceivedId,
            // OperationType and DOCUMENTSTATUS conditions.
            var sqlCommand = string.Format(sbAppend.ToString(), dbProvider.DBParameterPrefix());
            return sqlCommand;
        }

        /// <summary>
        /// Builds the monitor query for every status except the pendencies. With a job filter, each
        /// fragment in kindWhere ends in AND so the job filter can follow last; without one,
        /// fragments are joined with leading ANDs after the status condition. Not-printed,
        /// access-key, XPED and temp-key conditions come after, and a final Format applies the
        /// prefix.
        /// </summary>
        private string MountSelectKindMessage(LogDocumentMonitorEntryFilterVO filter, string whereJobs, string docNumberWhere, string cnpjWhere, string cnpjDestWhere, string cnpjTomaWhere, string seriesWhere,
                string totalValueWhere, DataBaseParameters parameters, string left, bool filterTempKeys)
        {
            string kindWhere = null;
            var prefix = dbProvider.DBParameterPrefix();

            // Default status condition: the status row's KIND equals the filter's status.
            string whereKind = " AND STA.KIND = " + prefix + "KIND";
            // These aggregate statuses do not match one KIND, so no KIND condition is added;
            // NotPrinted gets its own exclusion later.
            if (filter.StatusKind.IsEqualsAny(LogDocumentStatusEnum.All, LogDocumentStatusEnum.NotPrinted, LogDocumentStatusEnum.WithoutEvents, LogDocumentStatusEnum.WithoutDestinationEvents, LogDocumentStatusEnum.RejectDestinationEvents))
                whereKind = string.Empty;
            else
            {
                parameters.Add(dbProvider.CreateParameter("KIND", (int)filter.StatusKind, ParameterDirection.Input, DbType.Int32));

                // EntryColded also accepts KIND2, fixed at 6, so rows of either kind match.
                if (filter.StatusKind == LogDocumentStatusEnum.EntryColded)
                {
                    string varKindName = prefix + "KIND";
                    whereKind = " AND (STA.KIND = " + varKindName + " OR STA.KIND = " + varKindName + "2)";
                    parameters.Add(dbProvider.CreateParameter("KIND2", 6, ParameterDirection.Input, DbType.Int32));
                }
            }

            // Job-filter branch, the one taken from ProcessSearchForJobRange, which always passes
            // a non-empty job filter.
            if (whereJobs.Length > 0)
            {
                // The date range uses EMISSIONDATE or LASTINTERACTION according to
                // UseEmissionDate, both bounds inclusive, and ends in AND so the next fragment can
                // follow.
                if (!filter.IgnoreDateRange)
                {
                    if (filter.UseEmissionDate)
                    {
                        kindWhere = "DOC.EMISSIONDATE >= {0}STARTDATE AND DOC.EMISSIONDATE <= {0}ENDDATE ";
                    }
                    else
                    {
                        kindWhere = "DOC.LASTINTERACTION >= {0}STARTDATE AND DOC.LASTINTERACTION <= {0}ENDDATE ";
                    }
                    kindWhere += "AND ";
                }

                if (docNumberWhere != string.Empty)
                    kindWhere = kindWhere + " (" + docNumberWhere + ") AND ";
                if (cnpjWhere != string.Empty)
                    kindWhere = kindWhere + " (" + cnpjWhere + ") AND ";
                if (cnpjDestWhere != string.Empty)
                    kindWhere = kindWhere + " (" + cnpjDestWhere + ") AND ";
                if (cnpjTomaWhere != string.Empty)
                    kindWhere = kindWhere + " (" + cnpjTomaWhere + ") AND ";
                if (seriesWhere != string.Empty)
                    kindWhere = kindWhere + " (" + seriesWhere + ") AND ";

                if (totalValueWhere != string.Empty)
                    kindWhere = kindWhere + " (" + totalValueWhere + ") AND ";

                if (docNumberWhere != string.Empty)
                    kindWhere = kindWhere + " (" + docNumberWhere + ") AND ";

                // When no dates or fragments were added, kindWhere is still null and concatenation
                // yields just the job filter, which has no leading AND because CreateWhereJob was
                // called with andSeq false.
                kindWhere = kindWhere + whereJobs + whereKind;



                // A negative DocumentReceivedId or OperationType skips the ENTRYTYPE or TPDOC
                // condition.
                if (filter.DocumentReceivedId >= 0)
                {
                    parameters.Add(dbProvider.CreateParameter("DocumentReceivedId", filter.DocumentReceivedId, ParameterDirection.Input, DbType.Int64));
                    kindWhere += " AND ENT.ENTRYTYPE = {0}DocumentReceivedId ";
                }

                if (filter.OperationType >= 0)
                {
                    parameters.Add(dbProvider.CreateParameter("OperationType", filter.OperationType, ParameterDirection.Input, DbType.Int64));
                    kindWhere += " AND ENT.TPDOC IS NOT NULL AND ENT.TPDOC = {0}OperationType ";
                }
            }
            else
            {
                // Branch without a job filter: the date range comes first, whereKind (empty or
                // starting with AND) follows it, then each fragment with a leading AND.
                if (!filter.IgnoreDateRange)
                {
                    if (filter.UseEmissionDate)
                    {
                        kindWhere = "DOC.EMISSIONDATE >= {0}STARTDATE AND DOC.EMISSIONDATE <= {0}ENDDATE ";
                    }
                    else
                    {
                        kindWhere = "DOC.LASTINTERACTION >= {0}STARTDATE AND DOC.LASTINTERACTION <= {0}ENDDATE ";
                    }
                }

                kindWhere += whereKind;

                if (docNumberWhere != string.Empty)
                    kindWhere = kindWhere + " AND (" + docNumberWhere + ")";
                if (cnpjWhere != string.Empty)
                    kindWhere = kindWhere + " AND (" + cnpjWhere + ")";
                if (cnpjDestWhere != string.Empty)
                    kindWhere = kindWhere + " AND (" + cnpjDestWhere + ")";
                if (cnpjTomaWhere != string.Empty)
                    kindWhere = kindWhere + " AND (" + cnpjTomaWhere + ")";
                if (seriesWhere != string.Empty)
                    kindWhere = kindWhere + " AND (" + seriesWhere + ")";

                if (filter.DocumentReceivedId >= 0)
                {
                    parameters.Add(dbProvider.CreateParameter("DocumentReceivedId", filter.DocumentReceivedId, ParameterDirection.Input, DbType.Int64));
                    kindWhere += " and ENT.ENTRYTYPE = {0}DocumentReceivedId ";
                }

                if (filter.OperationType >= 0)
                {
                    parameters.Add(dbProvider.CreateParameter("OperationType", filter.OperationType, ParameterDirection.Input, DbType.Int64));
                    kindWhere += " AND ENT.TPDOC IS NOT NULL AND ENT.TPDOC = {0}OperationType ";
                }
            }


            // SELECT DISTINCT over status rows joined to the document. Entry data comes from a
            // LEFT JOIN on TBENTRYDOCUMENT grouped by LOGDOCID, ENTRYTYPE and TPDOC, and event
            // data from a LEFT JOIN on TBEVENT grouped by LOGDOCID, so documents without entry
            // rows or events still appear with NULLs in those columns.
            StringBuilder sbAppend = new StringBuilder(
                @"SELECT DISTINCT 
                                        STA.LOGDOCID,
                                        STA.KIND,
                                        STA.DATESTATUS,
                                        STA.PROCESSID,
                                        DOC.DOCUMENTNUMBER,
                                        DOC.DOCUMENTDATE,
                                        DOC.EMISSIONDATE,
                                        DOC.ACCESSKEY,
                                        DOC.JOBID,
                                        DOC.HIDDEN,
                                        DOC.DOCUMENTSTATUS,
                                        DOC.CNPJEMITSTR,
                                        DOC.XPED,
                                        DOC.DESTNAME,
                                        DOC.SERIE,
                                        ENT.CORPORATENAME,
                                        ENT.CNPJDESTSTR,
                                        DOC.LASTINTERACTION,
                                        DOC.LASTREJECTION,
                                        DOC.REJECTIONKIND,
                                        EV.CSTAT AS LASTEVENTSTATUS
                                        FROM TBLOGDOCUMENTSTATUS STA
                                        INNER JOIN TBLOGDOCUMENT DOC ON DOC.LOGDOCID = STA.LOGDOCID
                                        LEFT JOIN (
                                            SELECT LOGDOCID, MAX(CORPORATENAME) AS CORPORATENAME, MAX(CNPJDESTSTR) AS CNPJDESTSTR, ENTRYTYPE, TPDOC
                                            FROM TBENTRYDOCUMENT
                                            GROUP BY LOGDOCID, ENTRYTYPE, TPDOC
                                        ) ENT ON ENT.LOGDOCID = STA.LOGDOCID
                                        LEFT JOIN (
                                            SELECT LOGDOCID, MAX(EVENTID) AS MAX_EVENTID, MAX(CSTAT) AS CSTAT
                                            FROM TBEVENT
                                            GROUP BY LOGDOCID
                                        ) EV ON EV.LOGDOCID = DOC.LOGDOCID");

            if (left != string.Empty)
                sbAppend.Append(left);
            sbAppend.Append(" Where ");
            sbAppend.Append(kindWhere);

            // NotPrinted adds the exclusion of printed kinds through the overridable
            // AppendNotPrintedWhere.
            if (filter.StatusKind == LogDocumentStatusEnum.NotPrinted)
            {
                AppendNotPrintedWhere(sbAppend, kindWhere, parameters);
            }

            // An access key is inlined as literal conditions on DOC; a key that is not 44
            // characters after prefix removal adds nothing.
            if (!string.IsNullOrEmpty(filter.DocKey) && !string.IsNullOrWhiteSpace(filter.DocKey))
            {
                sbAppend.Append(GetFilterByDocumentKey(filter.DocKey, "DOC"));
            }

            // XPED is matched exactly through a String parameter.
            if (!string.IsNullOrWhiteSpace(filter.XPed))
            {
                parameters.Add(dbProvider.CreateParameter("XPED", filter.XPed, ParameterDirection.Input, DbType.String));
                sbAppend.AppendLine(" and DOC.XPED = {0}XPED ");
            }

            if (filterTempKeys)
                sbAppend.AppendLine(AddFilterTempKeys());

            sbAppend.Append(" ORDER BY STA.LOGDOCID");
            // Final Format fills every remaining {0} in the statement with the parameter prefix.
            kindWhere = string.Format(sbAppend.ToString(), dbProvider.DBParameterPrefix());
            return kindWhere;
        }

        /// <summary>
        /// Appends a clause excluding status rows whose KIND is Printed, PrintedInFS, Reprinted or
        /// PrintedInSVC, with codes inlined from the enum. It filters single status rows, so a
        /// document still appears through its other status rows. Subclasses may override it and
        /// receive the assembled main where text.
        /// </summary>
        protected virtual void AppendNotPrintedWhere(StringBuilder sbAppend, string mainWhere, DataBaseParameters parameters)
        {
            sbAppend.Append(" AND (STA.KIND <> ").Append(LogDocumentStatusEnum.Printed.GetHashCode());
            sbAppend.Append(" AND STA.KIND <> ").Append(LogDocumentStatusEnum.PrintedInFS.GetHashCode());
            sbAppend.Append(" AND STA.KIND <> ").Append(LogDocumentStatusEnum.Reprinted.GetHashCode());
            sbAppend.Append(" AND STA.KIND <> ").Append(LogDocumentStatusEnum.PrintedInSVC.GetHashCode());
            sbAppend.Append(")");
        }

        /// <summary>
        /// Maps each row of the first table to a LogDocumentSelectedDocEntryVO and appends it to
        /// docs. A NULL KIND is read as EntryProcessing with DOCUMENTDATE as status date and
        /// process id 0. sequenceFieldName is read only when non-empty and present in the table;
        /// both callers pass an empty string.
        /// </summary>
        private void FillLogDocumentList(DataSet ds, List<LogDocumentSelectedDocEntryVO> docs, string sequenceFieldName)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                LogDocumentSelectedDocEntryVO doc = new LogDocumentSelectedDocEntryVO();
                doc.DocumentId = GetLong(dr["LOGDOCID"]);
                doc.JobId = GetLong(dr["JOBID"]);
                if (dr.IsNull("KIND"))
                {
                    doc.Kind = LogDocumentStatusEnum.EntryProcessing;
                    doc.StatusDate = ((DateTime)dr["DOCUMENTDATE"]);
                    doc.ProcessId = 0;
                }
                else
                {
                    doc.Kind = (LogDocumentStatusEnum)GetInt(dr["KIND"]);
                    doc.StatusDate = (DateTime)dr["DATESTATUS"];
                    doc.ProcessId = GetLong(dr["PROCESSID"]);
                }
                doc.DocNumber = Convert.ToString(dr["DOCUMENTNUMBER"]);
                // The full access key is rebuilt by HelperXml.GetCompleteDocumentKey from the
                // row's columns.
                doc.DocKey = HelperXml.GetCompleteDocumentKey(dr);
                doc.CreatedDate = (DateTime)dr["DOCUMENTDATE"];
                doc.EmissionDate = (DateTime)dr["EMISSIONDATE"];
                // A NULL HIDDEN reads as not hidden.
                doc.Hidden = !dr.IsNull("HIDDEN") && Convert.ToBoolean(dr["HIDDEN"]);
                if ((sequenceFieldName != string.Empty) && (dr.Table.Columns.Contains(sequenceFieldName)))
                    doc.SequenceNumber = Convert.ToInt32(dr[sequenceFieldName]);
                doc.DocumentStatus = GetInt(dr["DOCUMENTSTATUS"]);
                doc.CNPJ = Convert.ToString(dr["CNPJEMITSTR"]);
                doc.Xped = Convert.ToString(dr["XPED"]);
                doc.DestName = Convert.ToString(dr["DESTNAME"]);
                doc.Serie = Convert.ToString(dr["SERIE"]);
                // CNPJs are zero-padded to 14 characters on read; NULL or empty gives an empty
                // string.
                doc.CnpjEmit = !string.IsNullOrEmpty(Convert.ToString(dr["CNPJEMITSTR"])) ? Convert.ToString(dr["CNPJEMITSTR"]).PadLeft(14, '0') : string.Empty;

                doc.CorporateName = Convert.ToString(dr["CORPORATENAME"]);
                doc.CnpjDest = !string.IsNullOrEmpty(Convert.ToString(dr["CNPJDESTSTR"])) ? Convert.ToString(dr["CNPJDESTSTR"]).PadLeft(14, '0') : string.Empty;
                // A NULL LASTEVENTSTATUS stays null and a NULL LASTINTERACTION becomes
                // DateTime.MinValue.
                doc.LastEventStatus = (dr["LASTEVENTSTATUS"] != null && !(dr["LASTEVENTSTATUS"] is DBNull)) ? dr["LASTEVENTSTATUS"].ToString() : null;
                doc.LastInteraction = (dr["LASTINTERACTION"] != null && !(dr["LASTINTERACTION"] is DBNull)) ? Convert.ToDateTime(dr["LASTINTERACTION"]) : DateTime.MinValue;
                // LastRejectionCode is 0 for NULL. The rejection text is looked up per row through
                // FindMsgDescriptionByCode, which runs its own query, with REJECTIONKIND choosing
                // the message factory.
                doc.LastRejectionCode = dr["LASTREJECTION"] is DBNull ? 0 : GetInt(dr["LASTREJECTION"]);
                doc.LastRejection = (dr["LASTREJECTION"] != null && !(dr["LASTREJECTION"] is DBNull)) ? FindMsgDescriptionByCode(doc.DocumentId, GetInt(dr["LASTREJECTION"]), (eFormsMessages.MessageFactoryType)Convert.ToInt32(dr["REJECTIONKIND"])) : null;
                docs.Add(doc);
            }
        }

        /// <summary>
        /// Returns the distinct, non-blank EMAILSENDER values recorded for a job in
        /// TBINVALIDENTRYDOCUMENT, in the order the database returns them.
        /// </summary>
        public List<string> FindAllEmailSender(long jobId)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("JOBID", jobId, ParameterDirection.Input, DbType.Int64));

            string sqlSelect = "SELECT DISTINCT (EMAILSENDER) FROM TBINVALIDENTRYDOCUMENT WHERE JOBID = {0}JOBID AND EMAILSENDER IS NOT NULL";
            sqlSelect = string.Format(sqlSelect, dbProvider.DBParameterPrefix());
            List<string> senderList = new List<string>();
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (!dr.IsNull("EMAILSENDER"))
                {
                    string emailSender = (string)dr["EMAILSENDER"];
                    // Whitespace-only senders pass the SQL NOT NULL test and are dropped here.
                    if (!string.IsNullOrWhiteSpace(emailSender))
                        senderList.Add((string)dr["EMAILSENDER"]);
                }
            }
            return senderList;
        }

        /// <summary>
        /// Lists invalid entries for an inclusive ENTRYDATE window and a set of jobs, optionally
        /// narrowed by sender, XML file names and emitter or destination CNPJ. The job ids after IN
        /// come from uUtil.MountSql. Each row becomes an InvalidEntryDocumentMonitorVO, returned
        /// through the base type and ordered by INVALIDENTRYDOCID.
        /// </summary>
        public List<InvalidEntryDocumentVO> FindAllInvalidEntryDocuments(InvalidEntryDocumentFilterVO filterVO)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("STARTDATE", filterVO.StartDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENDDATE", filterVO.EndDate, ParameterDirection.Input, DbType.DateTime));
            string sqlSelect = @"SELECT INVALIDENTRYDOCID, JOBID, ENTRYDATE, ORIGINKIND, MSGCODE, ENTRYTITLE, FILENAME, EMAILSENDER, FILEPATH, CNPJEMITSTR, CNPJDESTSTR FROM TBINVALIDENTRYDOCUMENT
                            WHERE ENTRYDATE BETWEEN {0}STARTDATE AND {0}ENDDATE AND JOBID IN ";

            StringBuilder sbAppend = new StringBuilder(sqlSelect);
            uUtil.MountSql(filterVO.JobIds, sbAppend);

            if (!string.IsNullOrEmpty(filterVO.EmailSender))
            {
                parameters.Add(dbProvider.CreateParameter("EMAILSENDER", filterVO.EmailSender, ParameterDirection.Input, DbType.String));
                sbAppend.Append(" AND EMAILSENDER = {0}EMAILSENDER");
            }

            // Only three spellings of the extension are listed: .xml, .XML and .Xml.
            if (filterVO.OnlyDocumentsXML)
                sbAppend.Append(" AND (FILENAME LIKE '%.xml' OR FILENAME LIKE '%.XML' OR FILENAME LIKE '%.Xml') ");

            if (!string.IsNullOrEmpty(filterVO.CNPJEmit))
            {
                // The CNPJ fragments keep their {0} marks until the Format call below.
                var filter = CreateCNPJFilterWhere(filterVO.CNPJEmit, parameters);
                sbAppend.Append(" AND (" + filter + ") ");
            }

            if (!string.IsNullOrEmpty(filterVO.CNPJDest))
            {
                var filter = CreateCNPJDestFilterWhere(filterVO.CNPJDest, parameters);
                sbAppend.Append(" AND (" + filter + ") ");
            }

            sbAppend.Append(" ORDER BY INVALIDENTRYDOCID");

            // Single Format pass that fills {0} in the fixed text, the sender condition and both
            // CNPJ fragments.
            sqlSelect = string.Format(sbAppend.ToString(), dbProvider.DBParameterPrefix());

            List<InvalidEntryDocumentVO> invalidEntryList = new List<InvalidEntryDocumentVO>();
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                InvalidEntryDocumentVO invalidEntry = new InvalidEntryDocumentMonitorVO();
                BuildInvalidEntryDocument(dr, invalidEntry);
                invalidEntryList.Add(invalidEntry);
            }
            return invalidEntryList;
        }

        /// <summary>
        /// Loads full monitor rows for the given LOGDOCIDs into docs, ordered by status date. On
        /// SQL Server both tables get with(nolock,readuncommitted) hints; other providers get none.
        /// Ids are written into the IN list as literal numbers. With no ids nothing is queried and
        /// the caller's list keeps its contents.
        /// </summary>
        public void CompleteLoadLogDocumentStatus(long[] logDocIds, List<LogDocumentSelectedDocEntryVO> docs)
        {
            if (logDocIds.Length == 0)
            {
                docs = null;
            }
            else
            {
                string sqlSelect = @"SELECT STA.LOGDOCID, STA.KIND, STA.DATESTATUS, STA.PROCESSID, DOC.DOCUMENTNUMBER, DOC.DOCUMENTDATE, DOC.CNPJEMITSTR, DOC.EMISSIONDATE,
                                       DOC.ACCESSKEY, DOC.DOCUMENTDATE, DOC.JOBID,
                                       DOC.HIDDEN, DOC.DOCUMENTSTATUS, DOC.XPED, DOC.DESTNAME,
                                       DOC.SERIE, ENT.CORPORATENAME,  ENT.CNPJDESTSTR, DOC.LASTINTERACTION,DOC.LASTREJECTION, DOC.REJECTIONKIND,
                                       (select DISTINCT First_Value(CSTAT) OVER (ORDER BY EVENTID DESC) from TBEVENT where LOGDOCID = DOC.LOGDOCID) LASTEVENTSTATUS,
                                       (select DISTINCT First_Value(CSTAT) OVER (ORDER BY DATESTATUS DESC) from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) LASTINTEGRATIONSTATUS,
                                       (select DISTINCT First_Value(DATESTATUS) OVER (ORDER BY DATESTATUS DESC) from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) DHINTEGRATION
                                    FROM TBLOGDOCUMENTSTATUS STA {0} 
                                    INNER JOIN TBLOGDOCUMENT DOC {0} ON (STA.LOGDOCID = DOC.LOGDOCID)
                                    LEFT JOIN TBENTRYDOCUMENT ENT ON (ENT.LOGDOCID = STA.LOGDOCID)
                                        WHERE STA.LOGDOCID IN ";
                // Fills the {0} slot after each table name with the hint or with nothing.
                sqlSelect = string.Format(sqlSelect, (dbProvider is ConnectorSqlServerProvider ? "with(nolock,readuncommitted)" : ""));
                StringBuilder sb = new StringBuilder();

                sb.Append("(");
                foreach (var logDocId in logDocIds)
                {
                    // The opening parenthesis makes Length 1, so a comma goes before every id
                    // after the first. Example: ids 5 and 8 give (5,8).
                    if (sb.Length > 1)
                        sb.Append(",");
                    sb.Append(logDocId);
                }
                sb.Append(")");

                sb.Append(" ORDER BY STA.DATESTATUS");
                sqlSelect = sqlSelect + sb.ToString();

                // No parameters are needed because the ids are already in the text.
                DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect);
                FillLogDocumentList(ds, docs, string.Empty);
            }
        }

        /// <summary>
        /// Fills entry fields (name, totals, destination and taker CNPJ) on the given monitor VOs
        /// with one query. Ids are deduplicated through a dictionary, so when docs holds the same
        /// DocumentId twice only the first VO is filled. The first four columns are read by
        /// position, so the SELECT list order must stay. Each VO that gets a row is marked
        /// CompleteLoad.
        /// </summary>
        public void LoadEntryDocumentFields(List<LogDocumentMonitorEntryVO> docs)
        {
            Dictionary<long, LogDocumentMonitorEntryVO> logsDocs = new Dictionary<long, LogDocumentMonitorEntryVO>();

            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            foreach (var doc in docs)
            {
                if (!logsDocs.ContainsKey(doc.DocumentId))
                {
                    if (sb.Length > 1)
                        sb.Append(",");
                    logsDocs[doc.DocumentId] = doc;
                    sb.Append(doc.DocumentId);
                }
            }
            sb.Append(")");

            string sqlSelect = "SELECT LOGDOCID, CORPORATENAME, TOTALVALUE, CNPJDESTSTR, CNPJTOMASTR, TOTALVALUEDFE FROM TBENTRYDOCUMENT WHERE LOGDOCID IN ";
            sqlSelect += sb.ToString();
            // An empty docs list yields "()", which is turned into "(0)" so the IN list stays
            // valid SQL.
            sqlSelect = sqlSelect.Replace("()", "(0)");

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                long docId = Convert.ToInt64(dr[0]);
                // Every returned LOGDOCID came from the dictionary's own keys, so the lookup finds
                // its VO.
                LogDocumentMonitorEntryVO doc = logsDocs[docId];
                doc.CorporateName = Convert.ToString(dr[1]);
                doc.TotalValue = Convert.ToDouble(dr[2]);
                doc.CNPJDest = Convert.ToString(dr[3]);
                doc.CompleteLoad = true;
                // Taker CNPJ and TOTALVALUEDFE are set only when not NULL, leaving the VO's
                // earlier values otherwise.
                var colCNPJToma = dr["CNPJTOMASTR"];
                if (colCNPJToma != System.DBNull.Value)
                    doc.CNPJToma = Convert.ToString(colCNPJToma);
                var colTotalValueDFe = dr["TOTALVALUEDFE"];
                if (colTotalValueDFe != System.DBNull.Value)
                    doc.TotalValueDFe = Convert.ToDouble(colTotalValueDFe);
            }
            logsDocs.Clear();
            logsDocs = null;
        }

        /// <summary>
        /// Copies one TBINVALIDENTRYDOCUMENT row into invalidEntry. The job id is converted to
        /// Int32 and ORIGINKIND through Int16 to OriginKindEnum; CNPJ fields stay unset when their
        /// column is NULL.
        /// </summary>
        private void BuildInvalidEntryDocument(DataRow dr, InvalidEntryDocumentVO invalidEntry)
        {
            invalidEntry.Id = GetLong(dr["INVALIDENTRYDOCID"]);
            invalidEntry.JobId = Convert.ToInt32(dr["JOBID"]);
            invalidEntry.EntryDate = Convert.ToDateTime(dr["ENTRYDATE"]);
            invalidEntry.Kind = (OriginKindEnum)Convert.ToInt16(dr["ORIGINKIND"]);
            invalidEntry.RejectMessageCode = Convert.ToInt32(dr["MSGCODE"]);
            invalidEntry.EntryTitle = Convert.ToString(dr["ENTRYTITLE"]);
            invalidEntry.FileName = Convert.ToString(dr["FILENAME"]);
            invalidEntry.EmailSender = Convert.ToString(dr["EMAILSENDER"]);
            invalidEntry.FilePath = Convert.ToString(dr["FILEPATH"]);

            var cnpjEmit = dr["CNPJEMITSTR"];
            if (cnpjEmit != DBNull.Value)
                invalidEntry.CNPJEmit = cnpjEmit.ToString();

            var cnpjDest = dr["CNPJDESTSTR"];
            if (cnpjDest != DBNull.Value)
                invalidEntry.CNPJDest = cnpjDest.ToString();
        }

        /// <summary>
        /// Returns light rows (key, job, number, cold flag, current KIND, destination and taker
        /// CNPJ) for the documents an action will handle. With allSearch the full filter from
        /// MountWhereClause decides; otherwise documentIds form a literal IN list. Hidden documents
        /// are excluded.
        /// </summary>
        public virtual List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch, EntryDocumentFilterVO filterData)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string leftjob = string.Empty;
            string[] lines = new string[] { };
            // Example: ids 10 and 11 give " and DOC.LOGDOCID in ( 10,11 ) ".
            string whereClause = allSearch ? MountWhereClause(filterData, parameters) : string.Format(" and DOC.LOGDOCID in ( {0} ) ", string.Join(",", documentIds));
            // {0} takes the where clause, {1} the KIND subquery and {2} extra joins, here always
            // empty. COLDED comes from a status row of KIND 6 or 52, so Cold is true when such a
            // row exists.
            string selectCommand = @"select DISTINCT DOC.LOGDOCID, DOC.ACCESSKEY, DOC.JOBID, DOC.DOCUMENTNUMBER, DS.LOGDOCID COLDED, EDOC.CNPJDESTSTR {1} , EDOC.CNPJTOMASTR
                            FROM TBLOGDOCUMENT DOC
                                LEFT JOIN TBENTRYDOCUMENT EDOC on EDOC.LOGDOCID = DOC.LOGDOCID
                                LEFT JOIN TBLOGDOCUMENTSTATUS DS on DS.LOGDOCID = DOC.LOGDOCID and ( DS.KIND = 6 or DS.KIND = 52 )
                                LEFT JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID
                                {2}
                            where (1 = 1) and HIDDEN = 0 {0} ";

            if (!string.IsNullOrWhiteSpace(filterData.KeyList))
            {
                lines = filterData.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                CreateTemporaryTable();
                InsertDataTemporayTable(lines);
                CreateTemporaryTableIndexes();
                whereClause = whereClause + AddFilterTempKeys();
            }

            string kind = string.Empty;
            // The current KIND uses the _subQueryActualStatus ranking in both forms: First_Value
            // on Oracle and TOP 1 on the other providers.
            if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                kind = ", (SELECT DISTINCT First_Value(KIND) OVER (ORDER BY (" + _subQueryActualStatus + @")
                                      ) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) KIND ";
            else
                kind = ", (SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + _subQueryActualStatus + ")) KIND ";

            // Two Format passes: the first inserts the fragments, whose own {0} marks are copied
            // in as plain text, and the second replaces those marks with the parameter prefix.
            selectCommand = string.Format(selectCommand, whereClause, kind, leftjob);
            string sqlSelect = string.Format(selectCommand, dbProvider.DBParameterPrefix());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            List<LogDocumentForActionVO> list = new List<LogDocumentForActionVO>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                list.Add(new LogDocumentForActionVO()
                {
                    DocumentId = GetLong(dr["LOGDOCID"]),
                    DocKey = HelperXml.GetCompleteDocumentKey(dr),
                    JobId = GetLong(dr["JOBID"]),
                    DocNumber = Convert.ToString(dr["DOCUMENTNUMBER"]),
                    Cold = dr["COLDED"] != null && !(dr["COLDED"] is DBNull),
                    Kind = (LogDocumentStatusEnum)Convert.ToInt32(dr["KIND"]),
                    CNPJDest = Convert.ToString(dr["CNPJDESTSTR"]),
                    CNPJToma = Convert.ToString(dr["CNPJTOMASTR"]),
                });
            }

            return list;
        }

        /// <summary>
        /// Counts distinct visible documents matching the manager filter that the user or one of
        /// its groups may see, through a TBMONITORPERMISSION row with DENIED = 0. With
        /// OnlyCurrentStatus and a specific status, a join requires a status row of that KIND. The
        /// total value range is appended after the whole statement, which works because the
        /// statement ends with the where clause.
        /// </summary>
        public int CountAllEntryDocumentManager(EntryDocumentFilterVO filter)
        {
            string[] lines = new string[] { };
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            List<int> userPermissions = filter.User.GroupIdList;
            // The user's own id joins its group ids in the permission IN list when it is positive.
            if (filter.User.Id > 0)
                userPermissions.Add(filter.User.Id);

            string statusFilter = string.Empty;
            string left = string.Empty;
            LogDocumentStatusEnum dos = (LogDocumentStatusEnum)filter.Status;
            // The KIND value is written into the join as a literal number.
            if (filter.OnlyCurrentStatus && (dos != LogDocumentStatusEnum.All))
                left = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCID = DOC.LOGDOCID and ds.KIND = " + filter.Status.ToString();

            string whereClause = MountWhereClause(filter, parameters);
            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                lines = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                CreateTemporaryTable();
                InsertDataTemporayTable(lines);
                CreateTemporaryTableIndexes();
                whereClause = whereClause + AddFilterTempKeys();
            }

            string sqlCommand = @"Select COUNT(DISTINCT DOC.LOGDOCID) FROM TBLOGDOCUMENT DOC
                            JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID
                            JOIN TBMONITORPERMISSION PER on PER.NDDJOBID = JOB.ID AND PER.USERID in (" + string.Join(",", userPermissions) + @") AND PER.DENIED = 0
                            LEFT JOIN TBENTRYDOCUMENT EDOC on EDOC.LOGDOCID = DOC.LOGDOCID {0}
                            WHERE (1 = 1) AND DOC.HIDDEN = 0 {1}";
            string sqlSelect = string.Format(string.Format(sqlCommand, left, whereClause), dbProvider.DBParameterPrefix());
            sqlSelect = AddTotalValueWhereClause(sqlSelect, filter, parameters);
            var objValue = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            // A null scalar counts as 0.
            return objValue != null ? Convert.ToInt32(objValue) : 0;
        }
        /// <summary>
        /// Creates the session temporary table that holds parsed key-list parts: #TempKeys on SQL
        /// Server, a TEMP table WITH NO LOG on Informix, and nothing for other providers. It must
        /// run before InsertDataTemporayTable and CreateTemporaryTableIndexes, on the connection
        /// that later runs the AddFilterTempKeys query, because temporary tables live per session.
        /// </summary>
        protected void CreateTemporaryTable()
        {
            string createTableCommand = string.Empty;
            if (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider)
            {
                createTableCommand = @"CREATE TABLE #TempKeys (
                                                        DOCUMENTNUMBER INT, 
                                                        SERIE SMALLINT,
                                                        EMISSIONTYPE TINYINT,
                                                        MODEL        TINYINT,
                                                        CNPJEMITBASE BIGINT,
                                                        CNPJEMITORDEM INT,
                                                        CNPJEMITDV   TINYINT)";
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, createTableCommand);
            }
            else if (DatabaseContext.Instance.Provider is ConnectorInformixProvider)
            {
                createTableCommand = @"CREATE TEMP TABLE TempKeys(
                                                            DOCUMENTNUMBER INTEGER,
                                                            SERIE          SMALLINT,
                                                            EMISSIONTYPE   SMALLINT,
                                                            MODEL          SMALLINT,
                                                            CNPJEMITBASE   INT8,
                                                            CNPJEMITORDEM  INTEGER,
                                                            CNPJEMITDV     SMALLINT     
                                                        ) WITH NO LOG";
                DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, createTableCommand);
            }
        }

        /// <summary>
        /// Indexes the temporary table on the CNPJ parts followed by number, series, emission type
        /// and model, the columns AddFilterTempKeys compares. Must run after CreateTemporaryTable;
        /// other providers get no index.
        /// </summary>
        protected void CreateTemporaryTableIndexes()
        {
            if (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider)
            {
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, @"
                CREATE NONCLUSTERED INDEX IX_TempKeys_CNPJ
                ON #TempKeys
                (
                    CNPJEMITBASE,
                    CNPJEMITORDEM,
                    CNPJEMITDV,
                    DOCUMENTNUMBER,
                    SERIE,
                    EMISSIONTYPE,
                    MODEL
                )");
            }
            else if (DatabaseContext.Instance.Provider is ConnectorInformixProvider)
            {
                DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, @"
                CREATE INDEX IX_TempKeys_CNPJ
                ON TempKeys
                (
                    CNPJEMITBASE,
                    CNPJEMITORDEM,
                    CNPJEMITDV,
                    DOCUMENTNUMBER,
                    SERIE,
                    EMISSIONTYPE,
                    MODEL
                )");
            }
        }

        /// <summary>
        /// Parses each key line into parts and inserts them all with one multi-row INSERT of
        /// literal values. Zero-based positions: CNPJ 6-19, model 20-21, series 22-24, number
        /// 25-33, emission type 34. Each line needs at least 35 characters and numeric text in
        /// those spans, or Substring or Convert throws. Subclasses may override it.
        /// </summary>
        public virtual void InsertDataTemporayTable(string[] lines)
        {
            StringBuilder strQuery = new StringBuilder();
            strQuery.Append("INSERT INTO #TempKeys (DOCUMENTNUMBER, SERIE, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) VALUES ");

            bool first = true;
            foreach (string line in lines)
            {
                int model = Convert.ToInt32(line.Substring(20, 2));
                int serie = Convert.ToInt32(line.Substring(22, 3));
                long num = Convert.ToInt64(line.Substring(25, 9));
                int emissionType = Convert.ToInt32(line.Substring(34, 1));
                var cpfCnpj = HelperXml.GetParamsCNPJAlfa(line.Substring(6, 14));

                // A CNPJ part the parse did not produce is written as the literal NULL.
                var base_ = cpfCnpj?.CnpjBase != null ? cpfCnpj?.CnpjBase.Value.ToString() : "NULL";
                var ordem = cpfCnpj?.CnpjOrdem != null ? cpfCnpj?.CnpjOrdem.Value.ToString() : "NULL";
                var dv = cpfCnpj?.CnpjDv != null ? Convert.ToInt32(cpfCnpj.CnpjDv.Value).ToString() : "NULL";

                // The comma separates row tuples, so the first tuple has none before it.
                if (!first) strQuery.Append(",");

                // Column order in the tuple matches the INSERT list: number, series, emission
                // type, model, then the three CNPJ parts.
                strQuery.Append(string.Format("({0}, {1}, {2}, {3}, {4}, {5}, {6})",
                    num, serie, emissionType, model, base_, ordem, dv));

                first = false;
            }

            if (strQuery.Length > 0)
            {
                string ins = strQuery.ToString();
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, ins);
            }
        }

        /// <summary>
        /// Returns an EXISTS condition, beginning with AND, that keeps only documents whose seven
        /// key parts match a row of the temporary table. It correlates on the DOC alias, so the
        /// host query must name TBLOGDOCUMENT as DOC.
        /// </summary>
        protected string AddFilterTempKeys()
        {
            var tempKeysName = (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider) ? "#TempKeys" : "TempKeys";
            return $@"
                        AND EXISTS
                        (
                            SELECT 1
                            FROM {tempKeysName} TK
                            WHERE 
                              TK.CNPJEMITBASE = DOC.CNPJEMITBASE
                              AND TK.CNPJEMITORDEM = DOC.CNPJEMITORDEM
                              AND TK.CNPJEMITDV = DOC.CNPJEMITDV
                              AND TK.DOCUMENTNUMBER = DOC.DOCUMENTNUMBER
                              AND TK.SERIE = DOC.SERIE
                              AND TK.EMISSIONTYPE = DOC.EMISSIONTYPE
                              AND TK.MODEL = DOC.MODEL
                        )";
        }

        /// <summary>
        /// Returns one page of the entry-document manager grid. The where clause and total-value
        /// range are built, the key list is loaded, then the provider picks the Oracle or SQL
        /// Server paged query; both number rows by SortingCommandFinal and keep rows above
        /// (page-1)*size up to (page-1)*size+size. Example: CURRENTPAGE 3 and PAGESIZE 20 keep rows
        /// 41 to 60.
        /// </summary>
        public List<EntryDocumentManagerVO> FindAllEntryDocumentManager(EntryDocumentFilterVO filter)
        {
            string[] lines = new string[] { };
            string leftjob = string.Empty;
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add(dbProvider.CreateParameter("CURRENTPAGE", filter.CurrentPage, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize, ParameterDirection.Input, DbType.Int32));

            List<int> userPermissions = filter.User.GroupIdList;
            if (filter.User.Id > 0)
                userPermissions.Add(filter.User.Id);

            string orderbyNumbers = SortingCommand(filter.ListSorting);
            string whereClause = MountWhereClause(filter, parameters);
            // The range is added to the bare where text so it lands inside the inner query.
            whereClause = AddTotalValueWhereClause(whereClause, filter, parameters);

            string left = string.Empty;
            string leftOracle = string.Empty;
            LogDocumentStatusEnum dos = (LogDocumentStatusEnum)filter.Status;
            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                lines = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                CreateTemporaryTable();
                InsertDataTemporayTable(lines);
                CreateTemporaryTableIndexes();
                whereClause = whereClause + AddFilterTempKeys();
            }
            string sqlCommand = string.Empty;
            if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
            {
                // With OnlyCurrentStatus and a concrete status other than All or ReturnPendency,
                // joins the document's status row of that KIND with the highest LOGDOCSTATUSID, so
                // documents without such a row drop out.
                if (filter.OnlyCurrentStatus && (dos != LogDocumentStatusEnum.All && dos != LogDocumentStatusEnum.ReturnPendency))
                    leftOracle = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select DISTINCT First_Value(LOGDOCSTATUSID) OVER (ORDER BY LOGDOCSTATUSID DESC) from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = " + filter.Status.ToString() + ") ";

                sqlCommand = MountSqlForConnectorOracle(SortingCommandFinal(filter.ListSorting), whereClause, leftOracle, userPermissions);
            }
            else
            {
                // Same join for SQL Server, picking the row with TOP 1 instead of First_Value.
                if (filter.OnlyCurrentStatus && (dos != LogDocumentStatusEnum.All && dos != LogDocumentStatusEnum.ReturnPendency))
                    left = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select top 1 LOGDOCSTATUSID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = " + filter.Status.ToString() + " ORDER BY LOGDOCSTATUSID DESC) ";

                sqlCommand = MountSqlForConnectorSqlServer(orderbyNumbers, whereClause, SortingCommandFinal(filter.ListSorting), left, userPermissions);
            }
            // Fills the {0} marks from the where clause and the paging window with the parameter
            // prefix.
            string sqlSelect = string.Format(sqlCommand, dbProvider.DBParameterPrefix());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            // Mapping and key-list filtering happen in MountResultForSqlDataSet.
            return MountResultForSqlDataSet(ds, filter);
        }

        /// <summary>
        /// Appends an inclusive EDOC.TOTALVALUE range and its Decimal parameters when both bounds
        /// are set; otherwise query is returned unchanged. It only appends, so it serves both a
        /// bare where clause and a complete statement that ends in one.
        /// </summary>
        protected string AddTotalValueWhereClause(string query, EntryDocumentFilterVO filter, DataBaseParameters parameters)
        {
            var prefix = dbProvider.DBParameterPrefix();
            query += filter.StartingValue.HasValue && filter.EndingValue.HasValue ? " AND (EDOC.TOTALVALUE >= " + prefix + "STARTINGVALUE AND EDOC.TOTALVALUE <= " + prefix + "ENDINGVALUE) " : "";

            if (filter.StartingValue.HasValue && filter.EndingValue.HasValue)
            {
                parameters.Add(dbProvider.CreateParameter("STARTINGVALUE", filter.StartingValue.Value, ParameterDirection.Input, DbType.Decimal));
                parameters.Add(dbProvider.CreateParameter("ENDINGVALUE", filter.EndingValue.Value, ParameterDirection.Input, DbType.Decimal));
            }

            return query;
        }

        /// <summary>
        /// Returns CERTNAME of the TBNDDJOB row with this id, or an empty string when there is
        /// none. The id is written into the SQL as a number; if several rows came back, the last
        /// one read would win.
        /// </summary>
        public string GetCertificateNameByJobID(long JobId)
        {
            string sqlCommand = "select CERTNAME from TBNDDJOB where id = " + JobId.ToString();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
            string certName = string.Empty;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                certName = Convert.ToString(dr["CERTNAME"]);
            }
            return certName;
        }

        /// <summary>
        /// Maps each result row to an EntryDocumentManagerVO with defaults for NULLs: KIND 51,
        /// ORIGIN 3, DateTime.MinValue for dates, 0 for totals, null for texts. Cold, Authorized
        /// and Cancelled are true when their subquery column is non-NULL. Rows are then kept by key
        /// list or single DocKey. This runs after paging, so a page can return fewer than PageSize
        /// items.
        /// </summary>
        protected List<EntryDocumentManagerVO> MountResultForSqlDataSet(DataSet ds, EntryDocumentFilterVO filter)
        {
            List<EntryDocumentManagerVO> docs = new List<EntryDocumentManagerVO>();

            HashSet<string> keyListSet = null;
            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                // The set ignores case, so keys differing only in letter case match.
                keyListSet = new HashSet<string>(filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries),
                    StringComparer.OrdinalIgnoreCase);
            }

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                var doc = new EntryDocumentManagerVO();
                doc.DocumentId = GetLong(dr["LOGDOCID"]);
                doc.JobId = GetLong(dr["JOBID"]);
                doc.Serie = Convert.ToString(dr["SERIE"]);
                doc.DocNumber = Convert.ToString(dr["DOCUMENTNUMBER"]);
                doc.DocKey = Convert.ToString(dr["ACCESSKEY"]);
                doc.Kind = (LogDocumentStatusEnum)(!string.IsNullOrEmpty(Convert.ToString(dr["KIND"])) ? Convert.ToInt32(dr["KIND"]) : 51);
                doc.Cold = dr["COLDED"] != null && !(dr["COLDED"] is DBNull);
                doc.LastInteraction = (dr["LASTINTERACTION"] != null && !(dr["LASTINTERACTION"] is DBNull)) ? Convert.ToDateTime(dr["LASTINTERACTION"]) : DateTime.MinValue;
                doc.LastEventStatus = (dr["LASTEVENTSTATUS"] != null && !(dr["LASTEVENTSTATUS"] is DBNull)) ? dr["LASTEVENTSTATUS"].ToString() : null;
                doc.Integration = (dr["LASTINTEGRATIONSTATUS"] != null && !(dr["LASTINTEGRATIONSTATUS"] is DBNull)) ? dr["LASTINTEGRATIONSTATUS"].ToString() : null;
                doc.DhIntegration = (dr["DHINTEGRATION"] != null && !(dr["DHINTEGRATION"] is DBNull)) ? Convert.ToDateTime(dr["DHINTEGRATION"]) : DateTime.MinValue;
                // LASTMANIFESTATION holds a TPEVENTO code cast to EventEnum; NULL gives
                // EventEnum.Unknown.
                doc.LastManifestation = (dr["LASTMANIFESTATION"] != null && !(dr["LASTMANIFESTATION"] is DBNull)) ? (EventEnum)Convert.ToInt32(dr["LASTMANIFESTATION"]) : EventEnum.Unknown;
                doc.CnpjEmit = !string.IsNullOrEmpty(Convert.ToString(dr["CNPJEMITSTR"])) ? Convert.ToString(dr["CNPJEMITSTR"]).PadLeft(14, '0') : string.Empty;
                doc.CnpjDest = !string.IsNullOrEmpty(Convert.ToString(dr["CNPJDESTSTR"])) ? Convert.ToString(dr["CNPJDESTSTR"]).PadLeft(14, '0') : string.Empty;
                doc.CorporateName = Convert.ToString(dr["CORPORATENAME"]);
                doc.Authorized = dr["AUTHORIZED"] != null && !(dr["AUTHORIZED"] is DBNull);
                doc.Cancelled = dr["CANCELLED"] != null && !(dr["CANCELLED"] is DBNull);
                doc.TotalValue = (dr["TOTALVALUE"] != null && !(dr["TOTALVALUE"] is DBNull)) ? Convert.ToDouble(dr["TOTALVALUE"]) : 0;
                doc.TotalValueDFe = (dr["TOTALVALUEDFE"] != null && !(dr["TOTALVALUEDFE"] is DBNull)) ? Convert.ToDouble(dr["TOTALVALUEDFE"])
                    : 0;
                doc.XPed = (dr["XPED"] != null && !(dr["XPED"] is DBNull)) ? Convert.ToString(dr["XPED"]) : null;
                doc.DestName = (dr["DESTNAME"] != null && !(dr["DESTNAME"] is DBNull)) ? Convert.ToString(dr["DESTNAME"]) : null;
                doc.EmissionDate = (dr["EMISSIONDATE"] != null && !(dr["EMISSIONDATE"] is DBNull)) ? Convert.ToDateTime(dr["EMISSIONDATE"]) : DateTime.MinValue;
                doc.LastRejectionCode = dr["LASTREJECTION"] is DBNull ? 0 : GetInt(dr["LASTREJECTION"]);
                // Rejection text is resolved per row through FindMsgDescriptionByCode, one extra
                // query for each row with a rejection.
                doc.LastRejection = (dr["LASTREJECTION"] != null && !(dr["LASTREJECTION"] is DBNull)) ?
                    FindMsgDescriptionByCode(doc.DocumentId, GetInt(dr["LASTREJECTION"]), (eFormsMessages.MessageFactoryType)Convert.ToInt32(dr["REJECTIONKIND"])) : null;
                doc.Origin = (EntryDocumentsEntryTypeEnum)(!string.IsNullOrEmpty(Convert.ToString(dr["ORIGIN"])) ? Convert.ToInt32(dr["ORIGIN"]) : 3);
                doc.DhProcess = (dr["DOCUMENTDATE"] != null && !(dr["DOCUMENTDATE"] is DBNull)) ? Convert.ToDateTime(dr["DOCUMENTDATE"]) : DateTime.MinValue;

                //VALIDATE IF KEY FROM KEYLIST
                if (keyListSet != null)
                {
                    // Lines are compared exactly as given apart from case, so a line with
                    // surrounding spaces or a prefix does not match ACCESSKEY.
                    if (keyListSet.Contains(doc.DocKey))
                        docs.Add(doc);
                }
                else if (!string.IsNullOrEmpty(filter.DocKey))
                {
                    // The filter key is compared after RemoveDocumentKeyPrefix, so a prefixed key
                    // still matches the stored ACCESSKEY.
                    if (doc.DocKey == filter.DocKey.RemoveDocumentKeyPrefix())
                        docs.Add(doc);
                }
                else
                    docs.Add(doc);
            }
            return docs;
        }

        /// <summary>
        /// Returns text for a rejection code: the newest non-empty MSGDESCRIPTION stored in
        /// TBLOGDOCMESSAGE for that document and code, highest MSGID first; otherwise the message
        /// from the factory for messageType, retried with the Full factory when the first result
        /// contains the uncatalogued-message marker.
        /// </summary>
        public string FindMsgDescriptionByCode(long logDocId, int code, eFormsMessages.MessageFactoryType messageType)
        {
            string sqlSelect = @"SELECT 
									MSGDESCRIPTION
							   FROM 
									TBLOGDOCMESSAGE
							   where 
									MSGCODE = {0}MSGCODE and LOGDOCID = {0}LOGDOCID
                           ORDER BY MSGID DESC";
            sqlSelect = string.Format(sqlSelect, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("MSGCODE", code);
            parameters.Add("LOGDOCID", logDocId);
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Empty stored descriptions are skipped, so an older non-empty one can still be
                // returned.
                if (!string.IsNullOrEmpty(dr["MSGDESCRIPTION"].ToString()))
                    return dr["MSGDESCRIPTION"].ToString();
            }
            // Reached only when no stored description is non-empty.
            var msgDescription = MessageFactory.MessageFactories[messageType].GetMessage(code);
            if (msgDescription.Contains("Mensagem não catalogada"))
                msgDescription = MessageFactory.MessageFactories[MessageFactoryType.Full].GetMessage(code);
            return msgDescription;
        }

        /// <summary>
        /// Builds the SQL Server paged query: an inner DISTINCT select gathers document, entry and
        /// per-document subquery columns for permitted, visible documents; ROW_NUMBER over
        /// finalSort numbers them as ROWNUM; the outer WHERE keeps one page, ordered by finalSort
        /// again. Placeholders: {0} and {3} sort, {1} where, {2} paging, {4} extra join.
        /// </summary>
        private string MountSqlForConnectorSqlServer(string orderby, string where, string finalSort, string left, List<int> userPermissions)
        {
            // Event type codes from EventEnum for LASTMANIFESTATION, the newest event with CSTAT
            // 135 or 136 among these types.
            string eventsNumbers = string.Format(" {0}, {1}, {2}, {3}, {4}, {5}, {6}",
                EventEnum.NFeGenericCancellationEvent.GetHashCode(),
                EventEnum.NFeOperationUnknown.GetHashCode(),
                EventEnum.NFeOperationConfirm.GetHashCode(),
                EventEnum.NFeOperationNotConfirmed.GetHashCode(),
                EventEnum.NFeOperationKnowledge.GetHashCode(),
                EventEnum.EntryRequestEvent.GetHashCode(),
                EventEnum.ReceiptOrReturnOfEmissionEvent.GetHashCode());

            // Paging window on the ROWNUM alias, with {0} left for the prefix. Example: page 1 and
            // size 50 keep ROWNUM 1 to 50.
            string whereFinalForSqlServer = " WHERE ROWNUM > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND ROWNUM < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";

            // KIND is the ranked current status; LASTEVENTSTATUS is the newest event's CSTAT
            // outside the listed TPEVENTO values; LASTINTEGRATIONSTATUS and DHINTEGRATION come
            // from the newest status row of KIND 148; COLDED, AUTHORIZED and CANCELLED are
            // non-NULL when a status row of KIND 6 or 52, 42 or 43 exists; ORIGIN is an ENTRYTYPE
            // of the document.
            string sqlSelect = @"SELECT * FROM (
	                            select ROW_NUMBER() OVER ( ORDER BY {0} ) AS ROWNUM, * from 
	                            (
		                            SELECT DISTINCT
			                            DOC.LOGDOCID, DOC.CNPJEMITSTR, DOC.SERIE, DOC.DOCUMENTNUMBER, DOC.DOCUMENTDATE, DOC.EMISSIONDATE,DOC.ACCESSKEY, DOC.XPED, DOC.DESTNAME, DOC.LASTINTERACTION, DOC.LASTREJECTION, DOC.REJECTIONKIND,
			                            EDOC.CNPJDESTSTR, EDOC.CORPORATENAME, EDOC.TOTALVALUE, EDOC.TOTALVALUEDFE, DOC.JOBID,
			                            (SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" +
                                                _subQueryActualStatus + @")) KIND,
			                            (select top 1 CSTAT from TBEVENT where LOGDOCID = DOC.LOGDOCID AND TPEVENTO NOT IN(30,31,32,33,36,37,38,39) ORDER BY EVENTID DESC) LASTEVENTSTATUS,
			                            (select top 1 CSTAT from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID AND KIND = 148 ORDER BY DATESTATUS DESC) LASTINTEGRATIONSTATUS,
			                            (select top 1 DATESTATUS from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID AND KIND = 148 ORDER BY DATESTATUS DESC) DHINTEGRATION,
			                            (select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and ( KIND = 6 or KIND = 52 )) COLDED,
			                            (select top 1 TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT in (135,136) and TPEVENTO in ( " + eventsNumbers + @") ORDER BY EVENTID DESC) LASTMANIFESTATION,
			                            (select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 42) AUTHORIZED,
			                            (select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 43) CANCELLED,
                                        (select top 1 ENTRYTYPE from TBENTRYDOCUMENT where LOGDOCID = DOC.LOGDOCID) ORIGIN
			                            FROM TBLOGDOCUMENT DOC
			                            LEFT JOIN TBENTRYDOCUMENT EDOC on EDOC.LOGDOCID = DOC.LOGDOCID		                        
			                            JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID 
			                            JOIN TBMONITORPERMISSION PER on PER.NDDJOBID = JOB.ID AND PER.USERID in (" + string.Join(",", userPermissions) + @") and per.DENIED = 0 {4}
		                            WHERE (1 = 1) AND DOC.HIDDEN = 0 {1}
	                            ) AS TABLERESULTIN
                            ) AS TABLERESULT {2} ORDER BY {3}";

            // Substitutes the fragments only; the {0} marks inside where and paging survive as
            // text for the caller's Format.
            return string.Format(sqlSelect, finalSort, where, whereFinalForSqlServer, finalSort, left);
        }

        /// <summary>
        /// Oracle form of the same page: the innermost DISTINCT select uses First_Value and ROWNUM
        /// = 1 subqueries instead of TOP 1, the middle select numbers rows as LINHA by orderby, and
        /// the outer select keeps one page with the columns MountResultForSqlDataSet reads.
        /// Placeholders: {0} where, {1} order, {2} paging, {3} extra join.
        /// </summary>
        private string MountSqlForConnectorOracle(string orderby, string where, string left, List<int> userPermissions)
        {
            string eventsNumbers = string.Format(" {0}, {1}, {2}, {3}, {4}, {5}, {6}",
                EventEnum.NFeGenericCancellationEvent.GetHashCode(),
                EventEnum.NFeOperationUnknown.GetHashCode(),
                EventEnum.NFeOperationConfirm.GetHashCode(),
                EventEnum.NFeOperationNotConfirmed.GetHashCode(),
                EventEnum.NFeOperationKnowledge.GetHashCode(),
                EventEnum.EntryRequestEvent.GetHashCode(),
                EventEnum.ReceiptOrReturnOfEmissionEvent.GetHashCode());

            // Same window as the SQL Server form, applied to LINHA.
            string whereFinalForSqlServer = " WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";

            string sqlSelect = @"SELECT 
                                    LOGDOCID,
                                    CNPJEMITSTR,
                                    SERIE,
                                    DOCUMENTNUMBER,
                                    DOCUMENTDATE,
                                    EMISSIONDATE,
                                    ACCESSKEY,
                                    XPED,
                                    DESTNAME,
                                    LASTINTERACTION,
                                    LASTREJECTION,
                                    REJECTIONKIND,
                                    CNPJDESTSTR,
                                    CORPORATENAME,
                                    TOTALVALUE,
                                    TOTALVALUEDFE,
                                    JOBID,
                                    KIND,
                                    LASTEVENTSTATUS,
                                    LASTINTEGRATIONSTATUS,
                                    DHINTEGRATION,
                                    COLDED,
                                    LASTMANIFESTATION,
                                    AUTHORIZED,
                                    CANCELLED,
                                    ORIGIN
                                FROM (
                                    SELECT 
                                        row_number() OVER (ORDER BY {1}) AS LINHA,
                                        LOGDOCID,
                                        CNPJEMITSTR,
                                        SERIE,
                                        DOCUMENTNUMBER,
                                        DOCUMENTDATE,
                                        EMISSIONDATE,
                                        ACCESSKEY,
                                        CNPJDESTSTR,
                                        CORPORATENAME,
                                        XPED,
                                        TOTALVALUE,
                                        TOTALVALUEDFE,
                                        KIND,
                                        DESTNAME,
                                        LASTEVENTSTATUS,
                                        LASTINTEGRATIONSTATUS,
                                        DHINTEGRATION,
                                        COLDED,
                                        LASTMANIFESTATION,
                                        AUTHORIZED,
                                        CANCELLED,
                                        LASTINTERACTION,
                                        LASTREJECTION,
                                        REJECTIONKIND,
                                        JOBID, 
                                        ORIGIN
                                    FROM (
                                        SELECT DISTINCT 
                                            DOC.LOGDOCID, 
                                            DOC.CNPJEMITSTR, 
                                            DOC.SERIE, 
                                            DOC.DOCUMENTNUMBER, 
                                            DOC.DOCUMENTDATE,
                                            DOC.EMISSIONDATE, 
                                            DOC.ACCESSKEY,  
                                            DOC.JOBID,
                                            EDOC.CNPJDESTSTR, 
                                            EDOC.CORPORATENAME, 
                                            EDOC.TOTALVALUE, 
                                            EDOC.TOTALVALUEDFE, 
                                            DOC.XPED, 
                                            DOC.LASTINTERACTION, 
                                            DOC.LASTREJECTION, 
                                            DOC.REJECTIONKIND,
                                            (
                                                SELECT DISTINCT 
                                                    First_Value(KIND) OVER (ORDER BY (" + _subQueryActualStatus + @")) 
                                                FROM 
                                                    TBLOGDOCUMENTSTATUS 
                                                WHERE 
                                                    LOGDOCID = DOC.LOGDOCID
                                            ) KIND, 
                                            DOC.DESTNAME,
                                            (
                                                SELECT DISTINCT 
                                                    First_Value(CSTAT) OVER (ORDER BY EVENTID DESC) 
                                                FROM 
                                                    TBEVENT 
                                                WHERE 
                                                    LOGDOCID = DOC.LOGDOCID
                                            ) LASTEVENTSTATUS,
                                           (
                                                SELECT DISTINCT 
                                                    First_Value(CSTAT) OVER (ORDER BY DATESTATUS DESC) 
                                                FROM 
                                                    TBLOGDOCUMENTSTATUS 
                                                WHERE 
                                                    LOGDOCID = DOC.LOGDOCID and KIND = 148
                                            ) LASTINTEGRATIONSTATUS,
                                           (
                                                SELECT DISTINCT 
                                                    First_Value(DATESTATUS) OVER (ORDER BY DATESTATUS DESC) 
                                                FROM 
                                                    TBLOGDOCUMENTSTATUS 
                                                WHERE 
                                                    LOGDOCID = DOC.LOGDOCID and KIND = 148
                                            ) DHINTEGRATION,
                                           (
                                                SELECT LOGDOCID 
                                                FROM TBLOGDOCUMENTSTATUS 
                                                WHERE 
                                                    LOGDOCID = DOC.LOGDOCID 
                                                    AND (KIND = 6 OR KIND = 52) 
                                                    AND ROWNUM = 1
                                            ) COLDED,		
                                           (
                                                SELECT DISTINCT 
                                                    First_Value(TPEVENTO) OVER (ORDER BY EVENTID DESC) 
                                                FROM 
                                                    TBEVENT 
                                                WHERE 
                                                    LOGDOCID = DOC.LOGDOCID 
                                                    AND CSTAT IN (135, 136) 
                                                    AND TPEVENTO IN (" + eventsNumbers + @")
                                            ) LASTMANIFESTATION,
                                           (
                                                SELECT LOGDOCID 
                                                FROM TBLOGDOCUMENTSTATUS 
                                                WHERE 
                                                    LOGDOCID = DOC.LOGDOCID 
                                                    AND KIND = 42 
                                                    AND ROWNUM = 1
                                            ) AUTHORIZED,
                                           (
                                                SELECT LOGDOCID 
                                                FROM TBLOGDOCUMENTSTATUS 
                                                WHERE 
                                                    LOGDOCID = DOC.LOGDOCID 
                                                    AND KIND = 43 
                                                    AND ROWNUM = 1
                                            ) CANCELLED,
                                           (
                                                SELECT ENTRYTYPE 
                                                FROM TBENTRYDOCUMENT 
                                                WHERE 
                                                    LOGDOCID = DOC.LOGDOCID                     
                                                    AND ROWNUM = 1
                                            ) ORIGIN
                                        FROM 
                                            TBLOGDOCUMENT DOC
                                        LEFT JOIN 
                                            TBENTRYDOCUMENT EDOC ON EDOC.LOGDOCID = DOC.LOGDOCID
                                        JOIN 
                                            TBNDDJOB JOB ON JOB.ID = DOC.JOBID
                                        JOIN 
                                            TBMONITORPERMISSION PER ON PER.NDDJOBID = JOB.ID 
                                            AND PER.USERID IN (" + string.Join(",", userPermissions) + @") 
                                            AND PER.DENIED = 0 
                                            {3}
                                        WHERE 
                                            (1 = 1) 
                                            AND DOC.HIDDEN = 0 
                                            {0}
                                    )
                                ) {2}";

            return string.Format(sqlSelect, where, orderby, whereFinalForSqlServer, left);
        }

        /// <summary>
        /// Builds the AND-chained where text for the manager queries from an EntryDocumentFilterVO,
        /// adding parameters as it goes and leaving {0} where the prefix belongs. It writes dates
        /// and flags back into the filter when a key list is present. The host query must provide
        /// the aliases DOC, EDOC and JOB. Subclasses may override it.
        /// </summary>
        protected virtual string MountWhereClause(EntryDocumentFilterVO filter, DataBaseParameters parameters)
        {
            string where = string.Empty;

            LogDocumentStatusEnum descKind = (LogDocumentStatusEnum)filter.Status;

            // A key list replaces the date window: the smallest and largest year and month found
            // in the keys set StartDate to the first day of the earliest month and EndDate to
            // 23:59:59 on the last day of the latest month; entry-type and operation-type filters
            // are switched off and emission date is selected.
            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                string[] keyList = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                int minYear = int.MaxValue, minMonth = int.MaxValue;
                int maxYear = int.MinValue, maxMonth = int.MinValue;
                foreach (string item in keyList)
                {
                    // Lines shorter than 44 characters are skipped and leave the window unchanged.
                    if (item.Length < 44)
                        continue;

                    // extrai ano (AA) e mês (MM) da chave
                    string yearStr = item.Substring(2, 2);
                    string monthStr = item.Substring(4, 2);

                    // converte e valida
                    if (!int.TryParse(yearStr, out int y) ||
                        !int.TryParse(monthStr, out int m))
                    {
                        // A non-numeric year or month aborts the whole search with a
                        // FormatException.
                        throw new FormatException("Os valores de ano ou mês são inválidos.");
                    }

                    // ajusta para o ano completo (ex.: 2025 = 2000 + y)
                    y += 2000;

                    // se este ano/mês for menor que o min atual...
                    if (y < minYear || (y == minYear && m < minMonth))
                    {
                        minYear = y;
                        minMonth = m;
                    }

                    // se for maior que o max atual...
                    if (y > maxYear || (y == maxYear && m > maxMonth))
                    {
                        maxYear = y;
                        maxMonth = m;
                    }
                }

                // Example: keys from 2024-11 and 2025-02 give 2024-11-01 00:00:00 to 2025-02-28
                // 23:59:59. These dates apply below only when UseFilterDate is set.
                filter.StartDate = new DateTime(minYear, minMonth, 1);
                filter.EndDate = new DateTime(maxYear, maxMonth, 1).AddMonths(1).AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59);
                filter.DocumentReceivedId = -1;
                filter.OperationType = -1;
                filter.UseEmissionDate = true;

            }

            // An access key becomes literal DOC conditions through GetFilterByDocumentKey.
            if (!string.IsNullOrEmpty(filter.DocKey) && !string.IsNullOrWhiteSpace(filter.DocKey))
            {
                where = where + GetFilterByDocumentKey(filter.DocKey, "DOC");
            }

            // Same range parsing as CreateDocNumberFilterWhere, qualified with DOC and wrapped in
            // one AND ( ... ) group.
            if (!string.IsNullOrEmpty(filter.DocNumber) && !string.IsNullOrWhiteSpace(filter.DocNumber))
            {
                var prefix = dbProvider.DBParameterPrefix();
                StringBuilder sb = new StringBuilder();
                var items = RangeFilterItem.CreateItemsFromString(filter.DocNumber);
                int i = 0;
                foreach (var item in items)
                {
                    if (i > 0)
                        sb.Append(" OR ");
                    if (item.ValueNumeric > InitField.iNumberOpt)
                    {
                        sb.Append("DOC.DOCUMENTNUMBER = ").Append(prefix + "DOCUMENTNUMBER_" + i);
                        parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_" + i, item.ValueNumeric, ParameterDirection.Input, DbType.Int32));
                    }
                    else
                    {
                        sb.Append("(DOC.DOCUMENTNUMBER >= ").Append(prefix + "DOCUMENTNUMBER_MIN_" + i);
                        sb.Append(" AND DOC.DOCUMENTNUMBER <= ").Append(prefix + "DOCUMENTNUMBER_MAX_" + i);
                        sb.Append(")");
                        parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MIN_" + i, item.MinValueNumeric, ParameterDirection.Input, DbType.Int32));
                        parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MAX_" + i, item.MaxValueNumeric, ParameterDirection.Input, DbType.Int32));

                    }
                    i++;
                }
                where = where + " AND ( " + sb.ToString() + " ) ";
            }

            if (!string.IsNullOrEmpty(filter.Serie) && !string.IsNullOrWhiteSpace(filter.Serie))
            {
                // The series string is bound with DbType.Int16.
                parameters.Add(dbProvider.CreateParameter("SERIE", filter.Serie, ParameterDirection.Input, DbType.Int16));
                where += " and DOC.SERIE = {0}SERIE ";
            }

            // A positive JobId selects one job. Otherwise JobType -1 accepts the EntryMDFe,
            // EntryNFe, EntryCTe and EntryCTeOS job kinds, and any other JobType must equal
            // JOB.KIND.
            if (filter.JobId > 0)
            {
                parameters.Add(dbProvider.CreateParameter("JOBID", filter.JobId, ParameterDirection.Input, DbType.Int64));
                where += " AND DOC.JOBID = {0}JOBID ";
            }
            else
            {
                if (filter.JobType == -1)
                {
                    where += string.Format(" AND (JOB.KIND = {0} OR JOB.KIND = {1} OR JOB.KIND = {2} OR JOB.KIND = {3}) ",
                        TorrelioJobType.EntryMDFe.GetHashCode(), TorrelioJobType.EntryNFe.GetHashCode(), TorrelioJobType.EntryCTe.GetHashCode(),
                        TorrelioJobType.EntryCTeOS.GetHashCode());
                }
                else
                {
                    parameters.Add(dbProvider.CreateParameter("JOBTYPE", filter.JobType, ParameterDirection.Input, DbType.Int64));
                    where += " AND JOB.KIND = {0}JOBTYPE ";
                }
            }



            // Dates apply only with UseFilterDate and never for SendPendency or ReturnPendency;
            // UseEmissionDate chooses EMISSIONDATE over LASTINTERACTION, both bounds inclusive.
            if ((filter.UseFilterDate) && (descKind != LogDocumentStatusEnum.SendPendency) && (descKind != LogDocumentStatusEnum.ReturnPendency))
            {
                parameters.Add(dbProvider.CreateParameter("STARTDATE", filter.StartDate, ParameterDirection.Input, DbType.DateTime));
                parameters.Add(dbProvider.CreateParameter("ENDDATE", filter.EndDate, ParameterDirection.Input, DbType.DateTime));
                where += filter.UseEmissionDate ? " and DOC.EMISSIONDATE >= {0}STARTDATE AND DOC.EMISSIONDATE <= {0}ENDDATE " : " and DOC.LASTINTERACTION >= {0}STARTDATE AND DOC.LASTINTERACTION <= {0}ENDDATE ";
            }

            // The emitter filter uses DOC columns; destination and taker filters below use EDOC.
            if (!string.IsNullOrEmpty(filter.CNPJEmit))
            {
                where = where + " AND " + CreateCNPJFilterWhere(filter.CNPJEmit, parameters, "DOC");
            }

            if (!string.IsNullOrEmpty(filter.CNPJDest))
            {
                where = where + " AND " + CreateCNPJDestFilterWhere(filter.CNPJDest, parameters, "EDOC");
            }

            if (!string.IsNullOrEmpty(filter.CNPJToma))
            {
                where = where + " AND " + CreateCNPJTomaFilterWhere(filter.CNPJToma, parameters, "EDOC");
            }


            // Status filtering. With OnlyCurrentStatus the ranked current KIND decides:
            // ReturnPendency accepts current 39, or a current KIND outside 0, 1, 3, 7 and 38 when
            // DOCUMENTSTATUS is 1; Rejected accepts 2 or 71; every other status needs equality
            // with filter.Status. Oracle uses First_Value and other providers TOP 1.
            if (descKind != LogDocumentStatusEnum.All)
            {
                if (filter.OnlyCurrentStatus)
                {
                    if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                        if (descKind == LogDocumentStatusEnum.ReturnPendency)
                            where += @" and ((SELECT DISTINCT First_Value(KIND) OVER (ORDER BY ( " + _subQueryActualStatus + @" )) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) = 39
	                                        or ((SELECT DISTINCT First_Value(KIND) OVER (ORDER BY ( " + _subQueryActualStatus + @" )) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) not in (0,1,3,7,38) and DOC.DOCUMENTSTATUS = 1))";
                        else if (descKind == LogDocumentStatusEnum.Rejected)
                            where = where + " and (SELECT DISTINCT First_Value(KIND) OVER (ORDER BY ( " + _subQueryActualStatus + @" )) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) in (2, 71)";
                        else
                            where = where + " and (SELECT DISTINCT First_Value(KIND) OVER (ORDER BY " + _subQueryActualStatus + ") FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) = "
                                + filter.Status.ToString();
                    else if (descKind == LogDocumentStatusEnum.ReturnPendency)
                        where += @" and ((SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY ( " + _subQueryActualStatus + @" )) = 39
                                            or ((SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY ( " + _subQueryActualStatus + @" )) not in (0, 1, 3, 7, 38) and DOC.DOCUMENTSTATUS = 1))";
                    else if (descKind == LogDocumentStatusEnum.Rejected)
                        where += " and (SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY ( " + _subQueryActualStatus + @" )) in (71, 2)";
                    else
                        where = where + " and (SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + _subQueryActualStatus + ")) = " + filter.Status.ToString();

                }
                else
                {
                    // Without OnlyCurrentStatus a matching row anywhere in the history is enough;
                    // EntryAuthorized also accepts EntryWaitingConfirmation, and EntryColded also
                    // accepts Colded.
                    if (descKind == LogDocumentStatusEnum.EntryAuthorized)
                    {
                        where = where + " and (" + LogDocumentStatusEnum.EntryAuthorized.GetHashCode().ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) ";
                        where = where + " or " + LogDocumentStatusEnum.EntryWaitingConfirmation.GetHashCode().ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) ) ";
                    }
                    else if (descKind == LogDocumentStatusEnum.EntryColded)
                    {
                        where = where + " and (" + LogDocumentStatusEnum.EntryColded.GetHashCode().ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) ";
                        where = where + " or " + LogDocumentStatusEnum.Colded.GetHashCode().ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) ) ";
                    }
                    else if (descKind == LogDocumentStatusEnum.WithoutDestinationEvents || descKind == LogDocumentStatusEnum.WithoutEvents ||
                        descKind == LogDocumentStatusEnum.NotPrinted || descKind == LogDocumentStatusEnum.ReturnPendency || descKind == LogDocumentStatusEnum.Rejected
                        || descKind == LogDocumentStatusEnum.RejectDestinationEvents)
                    {
                        // Derived statuses use existence tests: WithoutDestinationEvents has no
                        // event of types 2-5 with CSTAT 135 or 136, WithoutEvents has no event,
                        // NotPrinted has no row in the listed kinds, ReturnPendency has a row of
                        // its code or DOCUMENTSTATUS 1, Rejected has a row of KIND 71 or 2,
                        // RejectDestinationEvents has its newest event among the listed types with
                        // another CSTAT.
                        if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                        {
                            if (descKind == LogDocumentStatusEnum.WithoutDestinationEvents)
                                where += " and (select TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT in (135,136) and TPEVENTO in (2, 3, 4, 5) and rownum = 1) is null ";
                            else if (descKind == LogDocumentStatusEnum.WithoutEvents)
                                where += " and (select TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID and rownum = 1) is null ";
                            else if (descKind == LogDocumentStatusEnum.NotPrinted)
                                where += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233) and rownum = 1) is null ";
                            else if (descKind == LogDocumentStatusEnum.ReturnPendency)
                                where = where + " and (" + filter.Status.ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) or DOC.DOCUMENTSTATUS = 1)";
                            else if (descKind == LogDocumentStatusEnum.Rejected)
                                where += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (71, 2) and rownum = 1) is not null ";
                            else if (descKind == LogDocumentStatusEnum.RejectDestinationEvents)
                                where += " and exists (select 1 from TBEVENT where TBEVENT.LOGDOCID = doc.LOGDOCID and TBEVENT.CSTAT not in (135, 136) and TPEVENTO in (2, 3, 4, 5, 23, 58) and TBEVENT.EVENTID = (select max(EVENTID) from TBEVENT where TBEVENT.LOGDOCID = doc.LOGDOCID))";
                        }
                        else
                        {
                            // Same tests for the other providers, with TOP 1 in place of rownum =
                            // 1.
                            if (descKind == LogDocumentStatusEnum.WithoutDestinationEvents)
                                where += " and (select TOP 1 TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT in (135,136) and TPEVENTO in (2, 3, 4, 5)) is null ";
                            else if (descKind == LogDocumentStatusEnum.WithoutEvents)
                                where += " and (select top 1 TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID) is null";
                            else if (descKind == LogDocumentStatusEnum.NotPrinted)
                                where += " and (select top 1 KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233)) is null ";
                            else if (descKind == LogDocumentStatusEnum.ReturnPendency)
                                where = where + " and (" + filter.Status.ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) or DOC.DOCUMENTSTATUS = 1)";
                            else if (descKind == LogDocumentStatusEnum.Rejected)
                                where += " and (select top 1 KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (71, 2)) is not null ";
                            else if (descKind == LogDocumentStatusEnum.RejectDestinationEvents)
                                where += " and exists (select 1 from TBEVENT te where te.LOGDOCID = doc.LOGDOCID and te.CSTAT not in (135, 136) and te.TPEVENTO in (2, 3, 4, 5, 23, 58) and te.EVENTID = (select max(sub.EVENTID) from TBEVENT sub where sub.LOGDOCID = doc.LOGDOCID))";

                        }
                    }
                    else
                        where = where + " and " + filter.Status.ToString() + " in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) ";
                }
            }

            // -1 disables the entry-type and operation-type filters; a key list forces both to -1
            // above.
            if (filter.DocumentReceivedId >= 0)
            {
                parameters.Add(dbProvider.CreateParameter("DocumentReceivedId", filter.DocumentReceivedId, ParameterDirection.Input, DbType.Int64));
                where += " and EDOC.ENTRYTYPE = {0}DocumentReceivedId ";
            }

            if (filter.OperationType >= 0)
            {
                parameters.Add(dbProvider.CreateParameter("OperationType", filter.OperationType, ParameterDirection.Input, DbType.Int64));
                where += " AND EDOC.TPDOC IS NOT NULL AND EDOC.TPDOC = {0}OperationType ";
            }

            // Restricts to the user's job ids when that list is non-empty, using the text built by
            // uIO.ConcatJobIdIn.
            if (filter.User.JobIdList.Count > 0)
            {
                var joinIn = uIO.ConcatJobIdIn(filter.User.JobIdList, "JOB.ID");
                where += string.Format(" and (JOB.ID IN (" + joinIn + ")) ");
            }

            if (!string.IsNullOrWhiteSpace(filter.XPed))
            {
                parameters.Add(dbProvider.CreateParameter("XPED", filter.XPed, ParameterDirection.Input, DbType.AnsiString));
                where += " and DOC.XPED = {0}XPED ";
            }

            // DESTNAME is uppercased in SQL and matched with LIKE against the value wrapped in %,
            // so it is a contains test on the text as passed.
            if (!string.IsNullOrWhiteSpace(filter.DestName))
            {
                parameters.Add(dbProvider.CreateParameter("DESTNAME", "%" + filter.DestName + "%", ParameterDirection.Input, DbType.AnsiString));
                where += " and UPPER(DOC.DESTNAME) LIKE ({0}DESTNAME) ";
            }

            return where;
        }

        /// <summary>
        /// Turns a 44-character access key into literal AND conditions on the alias's CNPJ parts,
        /// number, series, emission type and model. Returns empty when the key is empty, not 44
        /// characters after RemoveDocumentKeyPrefix, or when the CNPJ part cannot be parsed.
        /// </summary>
        private string GetFilterByDocumentKey(string documentKey, string tableAlias)
        {
            if (string.IsNullOrEmpty(documentKey))
                return string.Empty;

            documentKey = documentKey.RemoveDocumentKeyPrefix();

            if (documentKey.Length != 44)
                return string.Empty;

            // Zero-based positions: CNPJ 6-19, model 20-21, series 22-24, number 25-33, emission
            // type 34. Example: series text 001 becomes 1 and the condition reads SERIE = 1.
            var cpfCnpj = HelperXml.GetParamsCNPJAlfa(documentKey.Substring(6, 14));
            int model = Convert.ToInt32(documentKey.Substring(20, 2));
            int serie = Convert.ToInt32(documentKey.Substring(22, 3));
            long num = Convert.ToInt64(documentKey.Substring(25, 9));
            int emissionType = Convert.ToInt32(documentKey.Substring(34, 1));

            StringBuilder sb = new StringBuilder();

            if (cpfCnpj != null)
            {
                sb.AppendLine($" AND {tableAlias}.CNPJEMITBASE = {cpfCnpj.CnpjBase}");
                sb.AppendLine($" AND {tableAlias}.CNPJEMITORDEM = {cpfCnpj.CnpjOrdem}");
                sb.AppendLine($" AND {tableAlias}.CNPJEMITDV = {cpfCnpj.CnpjDv}");
            }
            else
                return string.Empty;


            sb.AppendLine($" AND {tableAlias}.DOCUMENTNUMBER = {num}");
            sb.AppendLine($" AND {tableAlias}.SERIE = {serie}");
            sb.AppendLine($" AND {tableAlias}.EMISSIONTYPE = {emissionType}");
            sb.Append($" AND {tableAlias}.MODEL = {model}");

            return sb.ToString();
        }

        /// <summary>
        /// Returns " DESC" only for DESC in any case once surrounding spaces are trimmed; anything
        /// else, null included, gives " ASC".
        /// </summary>
        private static string SortDirection(string direction)
        {
            return string.Equals((direction ?? string.Empty).Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? " DESC" : " ASC";
        }

        /// <summary>
        /// Turns sort keys, matched without regard to case, into DOC- or EDOC-qualified expressions
        /// with direction, joined by commas in dictionary order. Unknown keys are skipped,
        /// dhintegration sorts by DOC.EMISSIONDATE, and no sorting gives DOC.LASTINTERACTION DESC.
        /// </summary>
        private string SortingCommand(Dictionary<string, string> listSorting)
        {
            if (listSorting != null && listSorting.Count > 0)
            {
                List<string> args = new List<string>();
                foreach (KeyValuePair<string, string> item in listSorting)
                {
                    string sortColumn = string.Empty;
                    switch (item.Key.ToLower())
                    {
                        case "cnpjemit":
                            sortColumn = " DOC.CNPJEMITSTR ";
                            break;
                        case "serie":
                            sortColumn = " DOC.SERIE ";
                            break;
                        case "docnumber":
                            sortColumn = " DOC.DOCUMENTNUMBER ";
                            break;
                        case "emissiondate":
                            sortColumn = " DOC.EMISSIONDATE ";
                            break;
                        case "lastinteraction":
                            sortColumn = " DOC.LASTINTERACTION ";
                            break;
                        case "cnpjdest":
                            sortColumn = " EDOC.CNPJDESTSTR ";
                            break;
                        case "corporatename":
                            sortColumn = " EDOC.CORPORATENAME ";
                            break;
                        case "value":
                            sortColumn = " EDOC.TOTALVALUE ";
                            break;
                        case "totalvaluedfe":
                            sortColumn = " EDOC.TOTALVALUEDFE ";
                            break;
                        case "cold":
                            sortColumn = " (select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and ( KIND = 6 or KIND = 52 )) ";
                            break;
                        case "authorized":
                            sortColumn = " (select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 0) ";
                            break;
                        case "cancelled":
                            sortColumn = " (select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 1) ";
                            break;
                        case "xped":
                            sortColumn = " DOC.XPED ";
                            break;
                        case "dhintegration":
                            sortColumn = " DOC.EMISSIONDATE ";
                            break;
                    }
                    if (!string.IsNullOrEmpty(sortColumn))
                        args.Add(sortColumn + SortDirection(item.Value));
                }
                return string.Join(",", args);
            }
            else
                return " DOC.LASTINTERACTION DESC ";
        }

        /// <summary>
        /// Maps the same keys to the bare column names of the inner result, for ordering ROW_NUMBER
        /// and the outer query. There is no dhintegration case, so that key is skipped here; no
        /// sorting gives LASTINTERACTION DESC.
        /// </summary>
        protected string SortingCommandFinal(Dictionary<string, string> listSorting)
        {
            if (listSorting != null && listSorting.Count > 0)
            {
                List<string> args = new List<string>();
                foreach (KeyValuePair<string, string> item in listSorting)
                {
                    string sortColumn = string.Empty;
                    switch (item.Key.ToLower())
                    {
                        case "cnpjemit":
                            sortColumn = " CNPJEMITSTR ";
                            break;
                        case "serie":
                            sortColumn = " SERIE ";
                            break;
                        case "docnumber":
                            sortColumn = " DOCUMENTNUMBER ";
                            break;
                        case "emissiondate":
                            sortColumn = " EMISSIONDATE ";
                            break;
                        case "lastinteraction":
                            sortColumn = " LASTINTERACTION ";
                            break;
                        case "cnpjdest":
                            sortColumn = " CNPJDESTSTR ";
                            break;
                        case "corporatename":
                            sortColumn = " CORPORATENAME ";
                            break;
                        case "value":
                            sortColumn = " TOTALVALUE ";
                            break;
                        case "totalvaluedfe":
                            sortColumn = " TOTALVALUEDFE ";
                            break;
                        case "cold":
                            sortColumn = " COLDED ";
                            break;
                        case "authorized":
                            sortColumn = " AUTHORIZED ";
                            break;
                        case "cancelled":
                            sortColumn = " CANCELLED ";
                            break;
                        case "xped":
                            sortColumn = " XPED ";
                            break;
                    }
                    if (!string.IsNullOrEmpty(sortColumn))
                        args.Add(sortColumn + SortDirection(item.Value));
                }
                return string.Join(",", args);
            }
            else
                return " LASTINTERACTION DESC ";
        }

        /// <summary>
        /// Returns invalid entries with their job name for an inclusive ENTRYDATE window, newest
        /// first, narrowed to one job when jobId is positive. The DataSet is returned as read, with
        /// the CNPJ columns selected as CNPJEMIT and CNPJDEST.
        /// </summary>
        public DataSet FindAllInvalidEntryDocuments(DateTime startDate, DateTime endDate, int jobId)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("STARTDATE", startDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENDDATE", endDate, ParameterDirection.Input, DbType.DateTime));
            string sqlSelect = @"SELECT INVALIDENTRYDOCID, JOBID, ENTRYDATE, ORIGINKIND, MSGCODE, ENTRYTITLE, FILENAME, EMAILSENDER, FILEPATH, CNPJEMIT, CNPJDEST, J.JOBNAME FROM TBINVALIDENTRYDOCUMENT INV, TBNDDJOB J
                            WHERE INV.JOBID = J.ID AND ENTRYDATE BETWEEN {0}STARTDATE AND {0}ENDDATE";

            StringBuilder sbAppend = new StringBuilder(sqlSelect);
            if (jobId > 0)
            {
                sbAppend.Append(" AND JOBID = {0}JOBID");
                parameters.Add(dbProvider.CreateParameter("JOBID", jobId, ParameterDirection.Input, DbType.Int32));
            }
            sbAppend.Append(" ORDER BY ENTRYDATE DESC");

            sqlSelect = string.Format(sbAppend.ToString(), dbProvider.DBParameterPrefix());
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            return ds;
        }

        /// <summary>
        /// Same listing across every job whose TBNDDJOB.KIND is 6, 9, 10 or 11, newest first.
        /// </summary>
        public DataSet FindAllInvalidEntryDocuments(DateTime startDate, DateTime endDate)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("STARTDATE", startDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENDDATE", endDate, ParameterDirection.Input, DbType.DateTime));
            string sqlSelect = @"SELECT INVALIDENTRYDOCID, JOBID, ENTRYDATE, ORIGINKIND, MSGCODE, ENTRYTITLE, FILENAME, EMAILSENDER, FILEPATH, CNPJEMIT, CNPJDEST, J.JOBNAME FROM TBINVALIDENTRYDOCUMENT INV, TBNDDJOB J
                            WHERE INV.JOBID = J.ID AND ENTRYDATE BETWEEN {0}STARTDATE AND {0}ENDDATE AND J.KIND IN (6, 9, 10, 11) ORDER BY ENTRYDATE DESC";
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, string.Format(sqlSelect, dbProvider.DBParameterPrefix()), parameters);
            return ds;
        }
    }
}
