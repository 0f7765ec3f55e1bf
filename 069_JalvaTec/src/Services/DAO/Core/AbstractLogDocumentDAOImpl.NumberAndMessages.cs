/*
 * Looks up log-document rows by the fields that identify a fiscal document (model, series, number
 * and the emitter CNPJ split into base, order and check digit), turns the rows into value objects,
 * resolves message texts and writes message and status rows, some of them guarded against
 * duplicates. Every statement runs through DataBaseHelper on the shared dbConnection and
 * dbTransaction fields, so it joins whatever transaction the caller has opened. SQL text is built
 * with string.Format, putting the provider's parameter prefix into each {0} placeholder, and
 * values travel as named parameters. Lookups that start from a document key first split it with
 * HelperXml.GetDocumentNumberFields and return false, null or 0 when the key cannot be split.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO.Compression;
using System.Linq;

namespace JalvaTec.Services.DAO.Core {
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO {
        #region Métodos públicos
        /// <summary>
        /// Reports whether any log document with the same model, series, number and emitter CNPJ is
        /// linked to a process of one of five entry kinds. There is no JOBID filter, so a match in
        /// any job counts. The join can count one log document once per matching process, but only
        /// "more than zero" matters to the result.
        /// </summary>
        public bool ContainsDocumentsProcessOtherJob(string documentKey) {
            string Model, Serie, DocumentNumber, EmissionDate, CNPJEmit;
            // A key that cannot be split into its fields gives false without any database access.
            if (!HelperXml.GetDocumentNumberFields(documentKey, out CNPJEmit, out Model,
                                       out Serie, out DocumentNumber, out EmissionDate))
                return false;

            // The CNPJ split may be null; the three CNPJ parameters below then fall back to
            // DBNull.
            CNPJCPFAlfanumerico cnpjXMl = HelperXml.GetParamsCNPJAlfa(CNPJEmit);

            string sqlcmd = @"select COUNT(TBLOGDOCUMENT.LOGDOCID) from TBLOGDOCUMENT
                                    inner join TBPROCESS on TBLOGDOCUMENT.LOGDOCID = TBPROCESS.LOGDOCID
                                     where TBPROCESS.KIND in ({1},{2},{3},{4},{5})
                                        AND MODEL = {0}MODEL
                                        AND SERIE = {0}SERIE
                                        AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                        AND CNPJEMITBASE = {0}CNPJEMITBASE
                                        AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                        AND CNPJEMITDV = {0}CNPJEMITDV";
            // {0} is the provider's parameter prefix. {1} to {5} are process kinds written into
            // the SQL as integers, so the IN list matches the five enum values passed after
            // the prefix.
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix(), (int)ProcessorEnum.EntryProcCTe, (int)ProcessorEnum.EntryProcCTeSimp,
                                           (int)ProcessorEnum.EntryProcNFe, (int)ProcessorEnum.EntryProcMDFe, (int)ProcessorEnum.EntryProcCTeOS);

            // Convert.ToInt16 and Convert.ToInt64 throw on non-numeric text and on values out of
            // range; for example a series of "40000" is above 32767 and makes Convert.ToInt16
            // throw OverflowException.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "MODEL", Convert.ToInt16(Model) },
                { "SERIE", Convert.ToInt16(Serie) },
                { "DOCUMENTNUMBER", Convert.ToInt64(DocumentNumber) },
                { "CNPJEMITBASE", cnpjXMl?.CnpjBase ?? (object)DBNull.Value },
                { "CNPJEMITORDEM", cnpjXMl?.CnpjOrdem ?? (object)DBNull.Value },
                { "CNPJEMITDV", cnpjXMl?.CnpjDv != null ? Convert.ToInt32(cnpjXMl.CnpjDv.Value) : (object)DBNull.Value }
            };

            // COUNT gives a single value, which is turned into text and parsed back, so the
            // provider's numeric type for the count does not matter.
            int qtdDocument = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters).ToString());

            return qtdDocument > 0;
        }

        /// <summary>
        /// Finds the visible (HIDDEN = 0) log document of one job that matches the fields in the
        /// key, and returns it as a filled LogDocumentVO, or null when the key cannot be split or
        /// no row matches.
        /// </summary>
        public LogDocumentVO FindLogDocumentByDocumentNumber(long jobId, string documentKey) {
            string Model, Serie, DocumentNumber, EmissionDate, CNPJEmit;
            if (!HelperXml.GetDocumentNumberFields(documentKey, out CNPJEmit, out Model,
                                       out Serie, out DocumentNumber, out EmissionDate))
                return null;

            CNPJCPFAlfanumerico cnpjXMl = HelperXml.GetParamsCNPJAlfa(CNPJEmit);

            // The selected column names must cover every column that FillLogDocumentVO reads, or
            // that method fails on a missing column.
            string sqlcmd = @"SELECT LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, ACCESSKEY,
								  HIDDEN, SERIE, CNPJEMITSTR, DOCUMENTSTATUS, ERPCONTROL, DEST, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME
						   FROM TBLOGDOCUMENT
						   WHERE JOBID = {0}JOBID 
                                    AND MODEL = {0}MODEL
                                    AND SERIE = {0}SERIE
                                    AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                    AND CNPJEMITBASE = {0}CNPJEMITBASE
                                    AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                    AND CNPJEMITDV = {0}CNPJEMITDV
                                    AND HIDDEN = 0";
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            // Each name added here must match a placeholder name in the SQL once the prefix is
            // added, such as JOBID for {0}JOBID.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", jobId);
            parameters.Add("MODEL", Convert.ToInt16(Model));
            parameters.Add("SERIE", Convert.ToInt16(Serie));
            parameters.Add("DOCUMENTNUMBER", Convert.ToInt64(DocumentNumber));
            parameters.Add("CNPJEMITBASE", cnpjXMl?.CnpjBase ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITORDEM", cnpjXMl?.CnpjOrdem ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITDV", cnpjXMl?.CnpjDv != null ? Convert.ToInt32(cnpjXMl.CnpjDv.Value) : (object)DBNull.Value);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters);

            // When several rows match, only the first is used; the query has no ORDER BY, so which
            // row comes first is left to the database.
            if (dataSet.Tables[0].Rows.Count == 0)
                return null;
            else {
                LogDocumentVO ldvo = new LogDocumentVO();
                FillLogDocumentVO(ldvo, dataSet.Tables[0].Rows[0]);
                return ldvo;
            }
        }

        /// <summary>
        /// Returns the LOGDOCID of the visible row in the job that matches fields the caller has
        /// already split, or 0 when the fields are null or nothing matches. Callers must read 0 as
        /// "not found".
        /// </summary>
        public long FindLogDocumentIDByDocumentNumber(long jobId, DocNumberFields docNumberCutParams) {
            if (docNumberCutParams == null)
                return 0;

            string sqlcmd = @"SELECT LOGDOCID FROM TBLOGDOCUMENT
                            WHERE JOBID = {0}JOBID
                              AND MODEL = {0}MODEL
                              AND SERIE = {0}SERIE
                              AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                              AND CNPJEMITBASE = {0}CNPJEMITBASE
                              AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                              AND CNPJEMITDV = {0}CNPJEMITDV
                              AND HIDDEN = 0";
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", jobId);
            parameters.Add("MODEL", Convert.ToInt16(docNumberCutParams.Model));
            parameters.Add("SERIE", Convert.ToInt16(docNumberCutParams.Serie));
            parameters.Add("DOCUMENTNUMBER", Convert.ToInt64(docNumberCutParams.DocumentNumber));
            parameters.Add("CNPJEMITBASE", docNumberCutParams.CnpjBase ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITORDEM", docNumberCutParams.CnpjOrdem ?? (object)DBNull.Value);
            // The check digit is nullable; when present it is sent as an int, and when absent as
            // DBNull.
            parameters.Add("CNPJEMITDV", docNumberCutParams.CnpjDv.HasValue ? (object)(int)docNumberCutParams.CnpjDv.Value : DBNull.Value);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters);

            if (dataSet.Tables[0].Rows.Count == 0)
                return 0;
            else
                return Convert.ToInt64(dataSet.Tables[0].Rows[0]["LOGDOCID"]);
        }

        /// <summary>
        /// Same query and same 0-for-not-found result as the overload above, but it splits the
        /// document key itself. The parameter order (key first, job second) is what tells the two
        /// overloads apart at the call site.
        /// </summary>
        public long FindLogDocumentIDByDocumentNumber(string documentKey, long jobId) {
            string Model, Serie, DocumentNumber, EmissionDate, CNPJEmit;
            if (!HelperXml.GetDocumentNumberFields(documentKey, out CNPJEmit, out Model,
                                       out Serie, out DocumentNumber, out EmissionDate))
                return 0;

            CNPJCPFAlfanumerico cnpjXMl = HelperXml.GetParamsCNPJAlfa(CNPJEmit);

            string sqlcmd = @"SELECT LOGDOCID FROM TBLOGDOCUMENT
						   WHERE JOBID = {0}JOBID 
                                AND MODEL = {0}MODEL
                                AND SERIE = {0}SERIE
                                AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                AND CNPJEMITBASE = {0}CNPJEMITBASE
                                AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                AND CNPJEMITDV = {0}CNPJEMITDV
                                AND HIDDEN = 0";
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", jobId);
            parameters.Add("MODEL", Convert.ToInt16(Model));
            parameters.Add("SERIE", Convert.ToInt16(Serie));
            parameters.Add("DOCUMENTNUMBER", Convert.ToInt64(DocumentNumber));
            parameters.Add("CNPJEMITBASE", cnpjXMl?.CnpjBase ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITORDEM", cnpjXMl?.CnpjOrdem ?? (object)DBNull.Value);
            parameters.Add("CNPJEMITDV", cnpjXMl?.CnpjDv != null ? Convert.ToInt32(cnpjXMl.CnpjDv.Value) : (object)DBNull.Value);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters);

            if (dataSet.Tables[0].Rows.Count == 0)
                return 0;
            else
                return Convert.ToInt64(dataSet.Tables[0].Rows[0]["LOGDOCID"]);
        }

        /// <summary>
        /// Returns the LOGDOCID of the TBRELATEDDOCUMENT row whose ID equals parentID, but only
        /// when at least one row names parentID as its PARENTID; otherwise it returns -1, unlike
        /// the 0 used by the lookups above.
        /// </summary>
        public long GetRelatedParentLogDocId(long parentID) {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("PARENTID", parentID, ParameterDirection.Input, DbType.Int64));
            // The subquery filters on PARENTID = parentID, so its MAX is either parentID itself or
            // NULL. For example, with parentID 7 and child rows whose PARENTID is 7, MAX is 7 and
            // the outer query reads the row with ID 7; with no such child rows MAX is NULL, no row
            // is returned, and the method returns -1.
            string sqlcmd = "SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE ID = (SELECT MAX(PARENTID) FROM TBRELATEDDOCUMENT WHERE PARENTID = {0}PARENTID)";
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters);

            if (dataSet.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt64(dataSet.Tables[0].Rows[0]["LOGDOCID"]);
        }

        #region Funções auxiliaries de preenchimento dos objetos.
        /// <summary>
        /// Copies one TBLOGDOCUMENT row into the value object. DOCUMENTDATE, DOCUMENTSTATUS, SERIE
        /// and EMISSIONDATE are read without DBNull checks, so a row missing any of them makes the
        /// cast or conversion throw. Nullable text columns become null and the nullable totals
        /// become 0.
        /// </summary>
        private void FillLogDocumentVO(LogDocumentVO ldvo, DataRow dataRow) {
            ldvo.DocumentId = GetLong(dataRow["LOGDOCID"]);
            ldvo.JobId = GetLong(dataRow["JOBID"]);
            if (!(dataRow["DOCUMENTNUMBER"] is DBNull))
                ldvo.DocumentNumber = Convert.ToString(dataRow["DOCUMENTNUMBER"]);
            // The full document key is not read from one column; HelperXml.GetCompleteDocumentKey
            // builds it from the whole row.
            ldvo.DocumentKey = HelperXml.GetCompleteDocumentKey(dataRow);
            ldvo.DocumentDate = (DateTime)dataRow["DOCUMENTDATE"];
            // The stored integer is cast straight to the enum, so a number with no named member
            // still becomes an enum value rather than failing.
            ldvo.PendingStatus = (LogDocumentPendingStatusEnum)Convert.ToInt32(dataRow["DOCUMENTSTATUS"]);
            ldvo.CNPJEmit = dataRow["CNPJEMITSTR"] is DBNull ? null : Convert.ToString(dataRow["CNPJEMITSTR"]);
            ldvo.Serie = Convert.ToInt16(dataRow["SERIE"]);
            ldvo.EmissionDate = Convert.ToDateTime(dataRow["EMISSIONDATE"]);
            ldvo.ErpControl = dataRow["ERPCONTROL"] is DBNull ? null : Convert.ToString(dataRow["ERPCONTROL"]);
            ldvo.Dest = dataRow["DEST"] is DBNull ? null : Convert.ToString(dataRow["DEST"]);
            // The invariant culture only matters when the value arrives as text, where "12.50"
            // then reads as twelve and a half whatever the machine's culture is.
            ldvo.TotalValue = dataRow["TOTALVALUE"] is DBNull ? 0 : Convert.ToDouble(dataRow["TOTALVALUE"], CultureInfo.InvariantCulture);
            ldvo.TotalValueDFe = dataRow["TOTALVALUEDFE"] is DBNull ? 0 : Convert.ToDouble(dataRow["TOTALVALUEDFE"], CultureInfo.InvariantCulture);
            ldvo.XPed = dataRow["XPED"] is DBNull ? null : Convert.ToString(dataRow["XPED"]);
            ldvo.DestName = dataRow["DESTNAME"] is DBNull ? null : Convert.ToString(dataRow["DESTNAME"]);
        }

        /// <summary>
        /// Copies one status row; PROCESSID and CSTAT are optional, and when they are DBNull the
        /// value object keeps its own default for those properties.
        /// </summary>
        private void FillLogDocumentStatusVO(LogDocumentStatusVO ldsvo, DataRow dataRow) {
            ldsvo.DocumentId = Convert.ToInt64(dataRow["LOGDOCID"]);
            ldsvo.Kind = (LogDocumentStatusEnum)Convert.ToInt32(dataRow["KIND"]);
            ldsvo.StatusDate = Convert.ToDateTime(dataRow["DATESTATUS"]);

            if (!(dataRow["PROCESSID"] is DBNull))
                ldsvo.ProcessId = Convert.ToInt64(dataRow["PROCESSID"]);

            if (!(dataRow["CSTAT"] is DBNull))
                ldsvo.CStat = Convert.ToInt32(dataRow["CSTAT"]);
        }
        #endregion
        /// <summary>
        /// Reads every log document, hidden ones included, with no filter or parameters; an empty
        /// table gives an empty list, not null.
        /// </summary>
        public List<LogDocumentVO> FindAllLogDocument() {
            string sqlcmd = @"SELECT LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, ACCESSKEY,
								  HIDDEN, SERIE, CNPJEMITSTR, DOCUMENTSTATUS, ERPCONTROL, DEST, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME
						   FROM TBLOGDOCUMENT";

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlcmd);

            List<LogDocumentVO> listLogDocVO = new List<LogDocumentVO>();
            foreach (DataRow dataRow in dataSet.Tables[0].Rows) {
                LogDocumentVO ldvo = new LogDocumentVO();
                FillLogDocumentVO(ldvo, dataRow);
                listLogDocVO.Add(ldvo);
            }
            return listLogDocVO;
        }

        /// <summary>
        /// Resolves the text for a message code on a document. The newest stored description
        /// (highest MSGID) that is not empty wins. If none is found, the catalog for messageType is
        /// used, and if that answer contains the uncatalogued-message marker, the general catalog
        /// is asked instead.
        /// </summary>
        public string FindMsgDescriptionByCode(long logDocId, int code, MessageFactoryType messageType) {
            string sqlcmd = @"SELECT 
								MSGDESCRIPTION
						   FROM 
								TBLOGDOCMESSAGE
						   where 
								MSGCODE = {0}MSGCODE and LOGDOCID = {0}LOGDOCID
                           ORDER BY MSGID DESC";

            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("MSGCODE", code);
            parameters.Add("LOGDOCID", logDocId);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters);
            foreach (DataRow dr in dataSet.Tables[0].Rows) {
                // DBNull turns into an empty string through ToString, so null descriptions are
                // skipped just like empty ones, and older rows are tried next.
                if (!string.IsNullOrEmpty(dr["MSGDESCRIPTION"].ToString()))
                    return dr["MSGDESCRIPTION"].ToString();
            }

            // Catalog lookup only runs when no stored description was usable, including when the
            // document has no rows for the code at all.
            string msg = MessageFactory.MessageFactories[messageType].GetMessage(code);
            if (msg.Contains("Mensagem não catalogada"))
                msg = MessageFactory.MessageFactories[MessageFactoryType.Geral].GetMessage(code);

            return msg;
        }

        /// <summary>
        /// Inserts a message row with no duplicate check; the two methods below insert the same
        /// columns but only under a condition.
        /// </summary>
        public virtual void InsertLogMessage(LogDocumentMessageVO message) {
            string sqlcmd = @" INSERT INTO TBLOGDOCMESSAGE 
                                (LOGDOCID,      PROCESSID,      MSGDATE,    MSGCODE,    MSGSTATUSID,    KIND,       MSGDESCRIPTION,     MSGTYPE)
						    VALUES 
                                ({0}LOGDOCID,   {0}PROCESSID,   {0}MSGDATE, {0}MSGCODE, {0}MSGSTATUSID, {0}KIND,    {0}MSGDESCRIPTION,  {0}MSGTYPE)";
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            // The same eight named parameters feed all three message inserts, so a change to the
            // column list has to be made in all three places.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "LOGDOCID", message.DocumentId },
                { "PROCESSID", message.ProcessId },
                { "MSGDATE", message.MessageDate },
                { "MSGCODE", message.MessageCode },
                { "MSGSTATUSID", message.Status.GetHashCode() },
                { "KIND", message.Kind.GetHashCode() },
                { "MSGDESCRIPTION", message.MessageDesc },
                { "MSGTYPE", (int)message.MessageType }
            };

            // The insert runs inside the caller's transaction when dbTransaction is set, so it is
            // kept or rolled back along with the caller's other work.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters, false);
        }
        /// <summary>
        /// Inserts the message only when no row already exists for the same document, process and
        /// code, whatever its date, status or description. Uses T-SQL IF NOT EXISTS and TOP, so it
        /// depends on a SQL Server database. The check and the insert are two statements in one
        /// batch.
        /// </summary>
        public void InsertLogMessageIfNotExists(LogDocumentMessageVO message) {
            string sqlcmd = @" IF NOT EXISTS ( SELECT TOP 1 1 FROM TBLOGDOCMESSAGE
                                            WHERE LOGDOCID = {0}LOGDOCID AND
                                            PROCESSID = {0}PROCESSID AND
                                            MSGCODE = {0}MSGCODE)
                                BEGIN
                                    INSERT INTO TBLOGDOCMESSAGE (
                                        LOGDOCID,
                                        PROCESSID,
                                        MSGDATE,
                                        MSGCODE,
                                        MSGSTATUSID,
                                        KIND,
                                        MSGDESCRIPTION,
                                        MSGTYPE
                                    )
						            VALUES
                                    (
                                        {0}LOGDOCID,
                                        {0}PROCESSID,
                                        {0}MSGDATE,
                                        {0}MSGCODE,
                                        {0}MSGSTATUSID,
                                        {0}KIND,
                                        {0}MSGDESCRIPTION,
                                        {0}MSGTYPE
                                    )
                                END";
            // Only the prefix is put into the text; every value still goes in as a parameter.
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "LOGDOCID", message.DocumentId },
                { "PROCESSID", message.ProcessId },
                { "MSGDATE", message.MessageDate },
                { "MSGCODE", message.MessageCode },
                { "MSGSTATUSID", message.Status.GetHashCode() },
                { "KIND", message.Kind.GetHashCode() },
                { "MSGDESCRIPTION", message.MessageDesc },
                { "MSGTYPE", (int)message.MessageType }
            };

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters, false);
        }

        /// <summary>
        /// Compares against the newest message only (highest MSGID for the same document and
        /// process) and inserts unless that message has the same code. For example, with codes 100
        /// then 200 stored, inserting 100 adds a row while inserting 200 is skipped; with no
        /// messages at all the insert always runs.
        /// </summary>
        public void InsertLogMessageIfNotEqualsLast(LogDocumentMessageVO message) {
            string sqlcmd = @" IF NOT EXISTS (SELECT 1 FROM (SELECT TOP 1 MSGCODE
		                            FROM TBLOGDOCMESSAGE
                                    WITH (NOLOCK)
		                            WHERE LOGDOCID = {0}LOGDOCID AND
		                            PROCESSID = {0}PROCESSID
		                            ORDER BY MSGID DESC
		                            ) LASTMSG WHERE LASTMSG.MSGCODE = {0}MSGCODE)
                                BEGIN
                                    INSERT INTO TBLOGDOCMESSAGE 
                                    (
                                        LOGDOCID,
                                        PROCESSID,
                                        MSGDATE,
                                        MSGCODE,
                                        MSGSTATUSID,
                                        KIND,
                                        MSGDESCRIPTION,
                                        MSGTYPE
                                    )
						            VALUES
                                    (
                                        {0}LOGDOCID,
                                        {0}PROCESSID,
                                        {0}MSGDATE,
                                        {0}MSGCODE,
                                        {0}MSGSTATUSID,
                                        {0}KIND,
                                        {0}MSGDESCRIPTION,
                                        {0}MSGTYPE
                                    )
                                END";
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            // Status and kind are sent as the integers their GetHashCode returns, the same way
            // InsertLogMessage stores them.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "LOGDOCID", message.DocumentId },
                { "PROCESSID", message.ProcessId },
                { "MSGDATE", message.MessageDate },
                { "MSGCODE", message.MessageCode },
                { "MSGSTATUSID", message.Status.GetHashCode() },
                { "KIND", message.Kind.GetHashCode() },
                { "MSGDESCRIPTION", message.MessageDesc },
                { "MSGTYPE", (int)message.MessageType }
            };

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters, false);
        }


        /// <summary>
        /// Same "differs from the last one" rule as InsertLogMessageIfNotEqualsLast, applied to
        /// status rows: the newest status for the document and process is the one with the highest
        /// LOGDOCSTATUSID, and a new row is added only when its KIND differs or no status exists
        /// yet.
        /// </summary>
        public void InsertLogStatusIfNotEqualsLast(LogDocumentStatusVO status) {
            string sqlcmd = @" IF NOT EXISTS (SELECT 1 FROM (SELECT TOP 1 KIND
		                            FROM TBLOGDOCUMENTSTATUS
                                    WITH (NOLOCK)
		                            WHERE LOGDOCID = {0}LOGDOCID AND
		                            PROCESSID = {0}PROCESSID
		                            ORDER BY LOGDOCSTATUSID DESC
		                            ) LASTSTATUS WHERE LASTSTATUS.KIND = {0}KIND)
                                BEGIN
                                    INSERT INTO TBLOGDOCUMENTSTATUS 
                                    (
                                        LOGDOCID, 
                                        PROCESSID, 
                                        KIND, 
                                        DATESTATUS, 
                                        CSTAT
                                    )
                                    VALUES 
                                    (
                                        {0}LOGDOCID, 
                                        {0}PROCESSID, 
                                        {0}KIND, 
                                        {0}DATESTATUS, 
                                        {0}CSTAT
                                    )
                                END";
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            // CStat is passed as it stands.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "LOGDOCID", status.DocumentId },
                { "PROCESSID", status.ProcessId },
                { "KIND", status.Kind.GetHashCode() },
                { "DATESTATUS", status.StatusDate },
                { "CSTAT", status.CStat }
            };

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters, false);
        }


        /// <summary>
        /// Stores dateMessage as the document's last-interaction time; a LOGDOCID with no row
        /// changes nothing and raises no error.
        /// </summary>
        public void UpdateLastInteraction(long logDocId, DateTime dateMessage) {
            string sqlcmd = @"UPDATE TBLOGDOCUMENT SET LASTINTERACTION = {0}LASTINTERACTION WHERE LOGDOCID = {0}LOGDOCID";
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LASTINTERACTION", dateMessage);
            parameters.Add("LOGDOCID", logDocId);
            // The update joins the caller's transaction through dbConnection and dbTransaction,
            // like the inserts above.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters, false);
        }
        /// <summary>
        /// Deletes one message by its MSGID; an unknown id deletes nothing. Declared virtual like
        /// InsertLogMessage, so a derived DAO can replace either one.
        /// </summary>
        public virtual void RemoveLogMessage(long msgId) {
            string sqlcmd = @"DELETE FROM TBLOGDOCMESSAGE WHERE MSGID = {0}MSGID";
            sqlcmd = string.Format(sqlcmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("MSGID", msgId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlcmd, parameters, false);
        }
        #endregion
    }
}
