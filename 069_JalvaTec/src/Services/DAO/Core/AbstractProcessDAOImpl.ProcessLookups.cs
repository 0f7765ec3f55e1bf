/*
 * Reads and writes process records: most lookups return the PROCESSID of the newest matching row
 * in TBPROCESS, TBLOGDOCUMENTSTATUS or TBLOGDOCMESSAGE, or -1 when nothing matches. The
 * NewProcessVO lookups fill an object from the first row and pass it through DeCompressProcess. A
 * second group handles SEFAZ service-status consults in TBSEFAZSERVICESTATUS:
 * InsertSefazServiceStatusConsult queues rows, GetSefazServiceStatusConsultItens reads those still
 * in the New status, and UpdateSefazServiceStatusConsultItens stores each answer. AddProcess draws
 * an id from a generator, may write a compressed TBPROCESSDATA row, then inserts the TBPROCESS row
 * through stored procedures. Every statement runs on the shared dbConnection and dbTransaction,
 * with each {0} replaced by the provider's parameter prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using System.Text;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Business.SefazServiceStatus;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO
    {
        #region IProcessDAO Members

        /// <summary>
        /// Returns the newest process of the given kind for a job, ordered by PROCESSID descending,
        /// with the data row's file name alongside the TP.* columns. Only the first row is used,
        /// and it goes through FillProcess and then DeCompressProcess. Because of the inner join, a
        /// process without a matching TBPROCESSDATA row is never returned. No match gives null.
        /// </summary>
        public virtual NewProcessVO GetProcessByKindAndJob(int jobId, ProcessorEnum kind)
        {
            var sql = "SELECT TP.*, TPD.PROCESSFILENAME FROM TBPROCESS TP INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID WHERE TP.JOBID = {0}JOBID AND TP.KIND = {0}KIND ORDER BY PROCESSID DESC";
            // Substitutes the provider's parameter prefix for every {0}, so one statement text
            // serves each database provider.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", jobId);
            // Enums are bound by their GetHashCode number, the same number AddProcess writes into
            // KIND, so lookups and inserts agree.
            parameters.Add("KIND", kind.GetHashCode());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count > 0)
            {
                NewProcessVO process = new NewProcessVO();
                FillProcess(result.Tables[0].Rows[0], process, false);

                return DeCompressProcess(process);
            }
            else
                return null;
        }

        /// <summary>
        /// Writes one TBSEFAZSERVICESTATUS row per consult, each with its own ExecuteNonQuery on
        /// the shared transaction. An empty list executes nothing. The statement is formatted once
        /// before the loop, and only the parameters change per item.
        /// </summary>
        public void InsertSefazServiceStatusConsult(List<SefazServiceStatusVO> consultList)
        {
            var sql = @"  INSERT INTO TBSEFAZSERVICESTATUS
                                (IDFILIAL, KINDFILIAL, CONSULTXML, STATUS, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV)
                                    VALUES
                                ({0}IDFILIAL, {0}KINDFILIAL, {0}CONSULTXML, {0}STATUS, {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)".Trim();
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            foreach (var consult in consultList)
            {
                // Splits the consult's CNPJ text into the string, base, order and check-digit
                // parts that fill the four CNPJ columns.
                var cnpj = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(consult.Cnpj);
                var parameters = new DataBaseParameters(dbProvider)
                {
                    { "IDFILIAL", consult.IdFilial   },
                    { "KINDFILIAL", consult.KindFilial },
                    { "CONSULTXML", consult.ConsultXml}
                }; 
                    
                parameters.Add("STATUS", consult.Status.GetHashCode());
                parameters.Add("CNPJSTR", cnpj.CnpjStr);
                parameters.Add("CNPJBASE", cnpj.CnpjBase);
                parameters.Add("CNPJORDEM", cnpj.CnpjOrdem);
                // A null check digit is passed as a typed null int? rather than as a number.
                parameters.Add("CNPJDV", cnpj.CnpjDv == null ? (int?)null : cnpj.CnpjDv);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            }
        }

        /// <summary>
        /// Returns the queued consults still in the New status whose KINDFILIAL is NFe or EntryNFe,
        /// mapped by FillConsultServiceStatusVOList. An empty result gives an empty list, not null.
        /// </summary>
        public List<SefazServiceStatusVO> GetSefazServiceStatusConsultItens()
        {
            var sql = "SELECT * FROM TBSEFAZSERVICESTATUS WHERE STATUS = {0}STATUS AND KINDFILIAL IN ( {0}KINDFILIALNFEEMISSAO, {0}KINDFILIALNFERECEPCAO)";
            // On SQL Server only, the WITH (NOLOCK) table hint is inserted before WHERE, so the
            // read takes no shared locks. Replace touches every WHERE, and this statement has
            // exactly one.
            if (dbConnection is System.Data.SqlClient.SqlConnection) //SQLSERVER
                sql = sql.Replace("WHERE", "WITH (NOLOCK) WHERE");

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // Only New rows are picked, so a consult leaves this queue once
            // UpdateSefazServiceStatusConsultItens writes another status for it.
            parameters.Add("STATUS", ConsultServiceStatusEnum.New.GetHashCode());
            parameters.Add("KINDFILIALNFEEMISSAO", TorrelioJobType.NFe);
            parameters.Add("KINDFILIALNFERECEPCAO", TorrelioJobType.EntryNFe);

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            return FillConsultServiceStatusVOList(result.Tables[0].Rows);

        }

        /// <summary>
        /// Stores each consult's answer XML, status and consult date, matched by ID, with one
        /// statement per item in the shared transaction.
        /// </summary>
        public void UpdateSefazServiceStatusConsultItens(List<SefazServiceStatusVO> consults)
        {
            var sql = "UPDATE TBSEFAZSERVICESTATUS SET CONSULTDATE = {0}CONSULTDATE, RETXML = {0}RETXML, STATUS = {0}STATUS WHERE ID = {0}ID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            foreach (var consult in consults)
            {
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                // An unset date (DateTime.MinValue) is replaced with the current local time, so
                // every updated row gets a real CONSULTDATE.
                parameters.Add("CONSULTDATE", consult.ConsultDate == DateTime.MinValue ? DateTime.Now : consult.ConsultDate);
                parameters.Add("RETXML", consult.RetXml);
                parameters.Add("STATUS", consult.Status.GetHashCode());
                parameters.Add("ID", consult.Id);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            }
        }

        /// <summary>
        /// Maps rows to SefazServiceStatusVO objects in result order, reading ID, IDFILIAL,
        /// CNPJSTR, KINDFILIAL, CONSULTXML and STATUS; RETXML and CONSULTDATE are not copied.
        /// Convert.ToInt64 and Convert.ToInt16 throw on DBNull in the numeric columns, while a null
        /// CNPJSTR or CONSULTXML becomes an empty string.
        /// </summary>
        private List<SefazServiceStatusVO> FillConsultServiceStatusVOList(DataRowCollection results)
        {
            List<SefazServiceStatusVO> list = new List<SefazServiceStatusVO>();
            if (results.Count > 0)
            {
                foreach (DataRow row in results)
                {
                    list.Add(new SefazServiceStatusVO()
                    {
                        Id = Convert.ToInt64(row["ID"]),
                        IdFilial = Convert.ToInt64(row["IDFILIAL"]),
                        Cnpj = Convert.ToString(row["CNPJSTR"]),
                        KindFilial = Convert.ToInt16(row["KINDFILIAL"]),
                        ConsultXml = Convert.ToString(row["CONSULTXML"]),
                        Status = (ConsultServiceStatusEnum)Convert.ToInt16(row["STATUS"])
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the ids of the log document's processes whose kind is one of processorTypes and
        /// whose status equals status, in the order the database returns them.
        /// </summary>
        public List<long> GetProcessIdList(long logDocId, NewProcessStatus status, params ProcessorEnum[] processorTypes)
        {
            StringBuilder validateKinds = new StringBuilder();
            // Builds a comma-separated list of kind numbers. For kinds numbered 3 and 7, the loop
            // appends 3, then a comma and 7, giving 3,7.
            for (int i = 0; i < processorTypes.Length; i++)
            {
                if (i > 0)
                    validateKinds.Append(",");
                validateKinds.Append(processorTypes[i].GetHashCode());
            }

            string sql = "SELECT PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND KIND IN ({1}) AND PROCESSSTATUS = {0}PROCESSSTATUS";
            // The kind list is placed into {1} as literal text, while log document and status stay
            // bound parameters. With 3,7 the clause reads KIND IN (3,7).
            sql = string.Format(sql, dbProvider.DBParameterPrefix(), validateKinds.ToString());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("LOGDOCID", logDocId);
            parameters.Add("PROCESSSTATUS", status.GetHashCode());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            List<long> processIdList = new List<long>();

            foreach (DataRow row in result.Tables[0].Rows)
            {
                processIdList.Add(Convert.ToInt64(row["PROCESSID"]));
            }

            return processIdList;
        }

        /// <summary>
        /// Same lookup as GetProcessIdList, but the status is fixed to the codes 0 and 5 in the SQL
        /// text, so only the kinds and the log document vary.
        /// </summary>
        public List<long> GetPendingProcessByKind(long logDocId, params ProcessorEnum[] kinds)
        {
            StringBuilder validateKinds = new StringBuilder();
            for (int i = 0; i < kinds.Length; i++)
            {
                if (i > 0)
                    validateKinds.Append(",");
                validateKinds.Append(kinds[i].GetHashCode());
            }

            string sql = "SELECT PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND KIND IN ({1}) AND PROCESSSTATUS IN (0,5)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix(), validateKinds.ToString());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("LOGDOCID", logDocId);

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            List<long> processIdList = new List<long>();

            foreach (DataRow row in result.Tables[0].Rows)
            {
                processIdList.Add(Convert.ToInt64(row["PROCESSID"]));
            }

            return processIdList;
        }

        /// <summary>
        /// Returns each distinct connection id that has a process of this kind in status 0 or 5. A
        /// null CONNECTIONID row is skipped, so the list can be shorter than the row count.
        /// </summary>
        public virtual List<long> GetPendingProcessForConnectionIdByKind(ProcessorEnum kind)
        {
            string sql = "SELECT DISTINCT(CONNECTIONID) FROM TBPROCESS WHERE KIND = {0}KIND AND PROCESSSTATUS IN (0,5)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("KIND", kind.GetHashCode());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            List<long> connectionIdList = new List<long>();

            foreach (DataRow row in result.Tables[0].Rows)
            {
                if (row["CONNECTIONID"] != DBNull.Value) connectionIdList.Add(Convert.ToInt64(row["CONNECTIONID"]));
            }

            return connectionIdList;
        }

        /// <summary>
        /// Searches the log document's status history rather than TBPROCESS for the process that
        /// recorded this status. ORDER BY DATESTATUS DESC makes the scalar read the newest entry.
        /// </summary>
        public long GetProcessId(long logDocID, LogDocumentStatusEnum status)
        {
            string sql = "SELECT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND ORDER BY DATESTATUS DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            // These parameters are created with explicit DbType Int64 and Int32 instead of using
            // the inferred Add overload.
            parameters.Add(dbProvider.CreateParameter("LOGDOCID", logDocID, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("KIND", status.GetHashCode(), ParameterDirection.Input, DbType.Int32));

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // A null scalar maps to -1, the not-found value the other id lookups use.
            return result == null ? -1L : GetLong(result);
        }

        /// <summary>
        /// Like GetProcessId, but it matches any of several statuses and returns the process from
        /// the most recent such entry. The list is inlined into {1}, so two statuses numbered 2 and
        /// 4 give KIND IN (2,4).
        /// </summary>
        public long GetProcess(long logDocID, List<LogDocumentStatusEnum> status)
        {
            StringBuilder statusKinds = new StringBuilder();
            for (int i = 0; i < status.Count; i++)
            {
                if (i > 0)
                    statusKinds.Append(",");
                statusKinds.Append(status[i].GetHashCode());
            }

            string sql = "SELECT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND IN ({1}) ORDER BY DATESTATUS DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix(), statusKinds);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add(dbProvider.CreateParameter("LOGDOCID", logDocID, ParameterDirection.Input, DbType.Int64));

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            return result == null ? -1L : GetLong(result);
        }

        /// <summary>
        /// Returns the newest process of one kind for a log document, or -1. Only the first row of
        /// the descending PROCESSID order is read.
        /// </summary>
        public long GetProcess(long logDocID, ProcessorEnum processorType)
        {
            string sql = "SELECT PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND ORDER BY PROCESSID DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("LOGDOCID", logDocID);
            parameters.Add("KIND", processorType.GetHashCode());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt64(result.Tables[0].Rows[0]["PROCESSID"]);
        }

        /// <summary>
        /// Returns the log document's newest process that has a data row, or -1. PROCESSDATAID &gt;
        /// 0 also excludes rows whose data id is NULL, because a NULL comparison never holds.
        /// </summary>
        public long GetProcessWithProcessData(long logDocID)
        {
            string sql = "SELECT PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND PROCESSDATAID > 0 ORDER BY PROCESSID DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("LOGDOCID", logDocID);

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt64(result.Tables[0].Rows[0]["PROCESSID"]);
        }

        /// <summary>
        /// Adds a kind filter to the previous overload and returns -1 the same way.
        /// </summary>
        public long GetProcessWithProcessData(long logDocID, ProcessorEnum processorType)
        {
            // {0}KIND = KIND matches the same rows as KIND = {0}KIND.
            string sql = "SELECT PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND {0}KIND = KIND AND PROCESSDATAID > 0 ORDER BY PROCESSID DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("LOGDOCID", logDocID);
            parameters.Add("KIND", processorType.GetHashCode());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt64(result.Tables[0].Rows[0]["PROCESSID"]);
        }

        /// <summary>
        /// Returns a process of the log document whose status history carries CSTAT 100 or 150 and
        /// which has a data row. The inner joins from the status table to TBPROCESS and
        /// TBPROCESSDATA enforce both conditions, and -1 is returned when none qualifies.
        /// </summary>
        public long GetProcessWithProcessDataAuthorized(long logDocID)
        {
            string sql = @"SELECT DS.PROCESSID FROM TBLOGDOCUMENTSTATUS DS
	                                INNER JOIN TBPROCESS PROS ON PROS.PROCESSID = DS.PROCESSID
	                                INNER JOIN TBPROCESSDATA DATA ON DATA.PROCESSDATAID = PROS.PROCESSDATAID
                                WHERE DS.CSTAT IN (100,150) AND DS.LOGDOCID = {0}LOGDOCID";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("LOGDOCID", logDocID);

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt64(result.Tables[0].Rows[0]["PROCESSID"]);
        }

        /// <summary>
        /// Looks up by data row instead of log document, returning the newest process of the kind
        /// attached to processDataId, or -1.
        /// </summary>
        public long GetProcess(ProcessorEnum processorType, long processDataId)
        {
            string sql = "SELECT PROCESSID FROM TBPROCESS WHERE PROCESSDATAID = {0}PROCESSDATAID AND KIND = {0}KIND ORDER BY PROCESSID DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("PROCESSDATAID", processDataId);
            parameters.Add("KIND", processorType.GetHashCode());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt64(result.Tables[0].Rows[0]["PROCESSID"]);
        }

        /// <summary>
        /// Loads the full NewProcessVO, including document columns and the log document's
        /// ACCESSKEY, for the newest process of this kind on the log document that has a status
        /// entry of the given kind. The inner joins drop processes lacking a data row or log
        /// document. No match returns null.
        /// </summary>
        public NewProcessVO GetProcess(long logDocID, ProcessorEnum processorType, LogDocumentStatusEnum status)
        {
            // The subquery does not filter by log document: it only checks that the PROCESSID
            // appears with that status kind, and the outer LOGDOCID condition limits rows to this
            // document.
            string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                  FROM TBPROCESS TP
                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID 
                  INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                  WHERE TP.LOGDOCID = {0}LOGDOCID AND
                        TP.KIND = {0}PROCESSKIND AND
                        TP.PROCESSID IN (SELECT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE KIND = {0}STATUSKIND)
                  ORDER BY TP.PROCESSID DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider)
            {
               { "LOGDOCID", logDocID  },
               { "PROCESSKIND", processorType.GetHashCode() },
               { "STATUSKIND", status.GetHashCode() }
            };

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count > 0)
            {
                NewProcessVO process = new NewProcessVO();
                FillProcess(result.Tables[0].Rows[0], process, false);

                return DeCompressProcess(process);
            }
            else
                return null;
        }

        /// <summary>
        /// Same load as the three-argument overload but without the process-kind filter, so the
        /// newest process of any kind with that status is returned.
        /// </summary>
        public NewProcessVO GetProcess(long logDocID, LogDocumentStatusEnum status)
        {
            string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                  TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                  FROM TBPROCESS TP
                  INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID 
                  INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                  WHERE TP.LOGDOCID = {0}LOGDOCID AND
                        TP.PROCESSID IN (SELECT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE KIND = {0}STATUSKIND)
                  ORDER BY TP.PROCESSID DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider)
            {
               { "LOGDOCID", logDocID },
               { "STATUSKIND", status.GetHashCode() }
            };

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count > 0)
            {
                NewProcessVO process = new NewProcessVO();
                FillProcess(result.Tables[0].Rows[0], process, false);

                return DeCompressProcess(process);
            }
            else
                return null;
        }

        /// <summary>
        /// Finds the newest process that logged a message of this kind and code for the log
        /// document, or -1.
        /// </summary>
        public long GetProcessByMessage(long logDocID, MessageFactoryType msgKind, Int32 msgCode)
        {
            string sql = "SELECT PROCESSID FROM TBLOGDOCMESSAGE WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND AND MSGCODE = {0}MSGCODE ORDER BY PROCESSID DESC";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("LOGDOCID", logDocID);
            parameters.Add("KIND", msgKind.GetHashCode());
            parameters.Add("MSGCODE", msgCode);

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (result.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt64(result.Tables[0].Rows[0]["PROCESSID"]);
        }

        /// <summary>
        /// Draws the next value of the Firebird generator GEN_TBPROCESS_ID through RDB$DATABASE.
        /// Each call consumes a number even if no process row is later inserted. The method is
        /// virtual, so a derived class can override it.
        /// </summary>
        public virtual long GetNewProcessID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT GEN_ID(GEN_TBPROCESS_ID,1) FROM RDB$DATABASE"));
        }

        /// <summary>
        /// Same as GetNewProcessID but for GEN_TBPROCESSDATA_ID, which AddProcess uses for new data
        /// rows.
        /// </summary>
        public virtual long GetNewProcessDataID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT GEN_ID(GEN_TBPROCESSDATA_ID,1) FROM RDB$DATABASE"));
        }

        /// <summary>
        /// Rewrites DOCUMENTLEGACY and EXTRADOC of an existing data row with the object's values as
        /// they stand. Unlike AddProcess, it applies no compression here.
        /// </summary>
        public virtual void UpdateProcessData(NewProcessVO process)
        {
            // Pulses the integration entry of ThreadIntervalManager before writing, as the other
            // process writes in this file also do.
            ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.Integration);
            string sql = string.Format("UPDATE TBPROCESSDATA SET DOCUMENTLEGACY = {0}DOCUMENTLEGACY, EXTRADOC = {0}EXTRADOC WHERE PROCESSDATAID = {0}PROCESSDATAID", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider) { { "DOCUMENTLEGACY", process.Document }, { "EXTRADOC", process.ExtraDoc }, { "PROCESSDATAID", process.ProcessDataID } };
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public virtual void UpdateProcess(NewProcessVO process)
        {
            ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.Integration);
            // Only REGISTRYPROCESSID changes. Both numbers are formatted straight into the
            // statement text, so no parameter object is built.
            string sql = string.Format("UPDATE TBPROCESS SET REGISTRYPROCESSID = {0} WHERE PROCESSID = {1}", process.RegistryProcessID, process.ProcessID);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, false);
        }

        /// <summary>
        /// Runs the same REGISTRYPROCESSID update for an EventProcessorVO, using its own
        /// RegistryProcessID and ProcessID.
        /// </summary>
        public virtual void UpdateEventProcess(EventProcessorVO process)
        {
            ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.Integration);
            string sql = string.Format("UPDATE TBPROCESS SET REGISTRYPROCESSID = {0} WHERE PROCESSID = {1}", process.RegistryProcessID, process.ProcessID);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, false);
        }
        
        /// <summary>
        /// Inserts a process, returns its new id and stores that id on the object. Order of steps:
        /// draw the id first, optionally write the data row through ADDPROCESSDATA, then write the
        /// process row through ADDPROCESS. This lets the process row reference a data id assigned
        /// in between.
        /// </summary>
        public virtual long AddProcess(NewProcessVO process)
        {
			ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.Integration);
            
			DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            long processId = GetNewProcessID();

            // && binds tighter than ||, so a data row is written in two cases: a process that is
            // not ColdUpdateRelated or IntegrationProcEventRule35 and has no data yet
            // (ProcessDataID -1), or an EntrySearchEvents* process carrying a decompressed
            // document. The second case allocates a new ProcessDataID even when one is already
            // set.
            if (!process.ProcessorType.IsEqualsAny(ProcessorEnum.ColdUpdateRelated, ProcessorEnum.IntegrationProcEventRule35) && process.ProcessDataID == -1 ||
                process.ProcessorType.IsEqualsAny(ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS) && !string.IsNullOrEmpty(process.DocumentDeCompressed))
            {
                // The new data id is written back onto the process, so the TBPROCESS insert below
                // links to this row and callers see it afterwards.
                process.ProcessDataID = GetNewProcessDataID();

                // The compression encoding is chosen per job.
                Encoding encoding = EncodingManager.GetEncodingToCompress(process.JobID);
                string compressDocument;
                // Registry and RegistryEvent processes store OriginalDocument. Other kinds store
                // Document, falling back to DocumentDeCompressed when Document is null or empty.
                if (process.ProcessorType.IsEqualsAny(ProcessorEnum.Registry, ProcessorEnum.RegistryEvent)) compressDocument = JalvaTec.Util.Compression.Compress(process.OriginalDocument, encoding);
                else compressDocument = string.IsNullOrEmpty(process.Document) ? JalvaTec.Util.Compression.Compress(process.DocumentDeCompressed, encoding) : JalvaTec.Util.Compression.Compress(process.Document, encoding);

                parameters.Add("PROCESSDATAID", process.ProcessDataID, ParameterDirection.Input);
                // DOCUMENTLEGACY is created with an explicit DbType.String through the shared
                // provider instead of the inferred Add overload.
                var dbparam = DatabaseContext.Instance.Provider.CreateParameter("DOCUMENTLEGACY", compressDocument, ParameterDirection.Input, DbType.String);
                parameters.Add(dbparam);
                parameters.Add("PROCESSFILENAME", process.InputFileName, ParameterDirection.Input);
                // ExtraDoc is compressed with the same job encoding before it is stored.
                parameters.Add("EXTRADOC", JalvaTec.Util.Compression.Compress(process.ExtraDoc, encoding), ParameterDirection.Input);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, "ADDPROCESSDATA", parameters);
            }

            // The same parameter object is cleared and refilled, so no data-row parameter carries
            // over into the ADDPROCESS call.
            parameters.Clear();
            parameters.Add("PROCESSID", processId, ParameterDirection.Input);
            
            // A ProcessDataID of -1 means no data row and is stored as NULL.
            if (process.ProcessDataID == -1)
                parameters.Add("PROCESSDATAID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("PROCESSDATAID", process.ProcessDataID, ParameterDirection.Input);
                
            parameters.Add("JOBID", process.JobID, ParameterDirection.Input);

            // Any log document id below 1, such as 0 or -1, is stored as NULL.
            if (process.LogDocId < 1L)
                parameters.Add("LOGDOCID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("LOGDOCID", process.LogDocId, ParameterDirection.Input);
            
            parameters.Add("PROCESSSTATUS", process.Status.GetHashCode(), ParameterDirection.Input);

            // A printer id of -1 is stored as NULL.
            if (process.PrinterID == -1)
                parameters.Add("PRINTERID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("PRINTERID", process.PrinterID, ParameterDirection.Input);
                
            // STARTDATE is set to the local time of the insert.
            parameters.Add("STARTDATE", DateTime.Now, ParameterDirection.Input);
            parameters.Add("KIND", process.ProcessorType.GetHashCode(), ParameterDirection.Input);

            // Connection ids below 1 become NULL, and GetPendingProcessForConnectionIdByKind skips
            // such rows.
            if (process.ConnectionID < 1)
                parameters.Add("CONNECTIONID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("CONNECTIONID", process.ConnectionID, ParameterDirection.Input);

            // A RegistryProcessID of -1L means none and is stored as NULL.
            if (process.RegistryProcessID == -1L)
                parameters.Add("REGISTRYPROCESSID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("REGISTRYPROCESSID", process.RegistryProcessID, ParameterDirection.Input);
                
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, "ADDPROCESS", parameters);

            // ProcessID is assigned only after ADDPROCESS returns. If the insert throws, the
            // object keeps its previous id even though the generator number is already used.
            process.ProcessID = processId;

            return processId;
        }

        #endregion
    }
}
