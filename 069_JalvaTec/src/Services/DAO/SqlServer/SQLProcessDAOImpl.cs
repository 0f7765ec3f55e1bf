/*
 * Stores and reads processing jobs for SQL Server in two tables: TBPROCESS holds one row per
 * process, and TBPROCESSDATA holds its compressed document, extra document and return XML.
 * AddProcess first writes a TBPROCESSDATA row when the kind calls for one, then writes the
 * TBPROCESS row that points at it, and fills both new ids back into the passed object. The
 * pending-work readers join those tables, often with TBLOGDOCUMENT and TBEVENT as well. Each
 * reader turns the rows into objects through FillProcess and then hands them to DeCompressProcess
 * or DeCompressProcessList. Every statement runs on the inherited dbConnection and dbTransaction,
 * so all calls share whatever connection and transaction the base class holds. Some queries bind
 * values as parameters, with the prefix taken from dbProvider.DBParameterPrefix(); others format
 * the values straight into the SQL text.
 */
namespace JalvaTec.Services.DAO.SqlServer {
    /// <summary>
    /// SQL Server implementation of the process DAO; the connection, transaction, provider and the
    /// GetLong, FillProcess and DeCompress helpers it uses come from AbstractProcessDAOImpl.
    /// </summary>
    public class SQLProcessDAOImpl : JalvaTec.Services.DAO.Core.AbstractProcessDAOImpl {
        /// <summary>
        /// Inserts a process and returns its new PROCESSID, which is also written to
        /// process.ProcessID. It may also set process.ProcessDataID and process.InputFileName on
        /// the object it is given.
        /// </summary>
        public override long AddProcess(JalvaTec.Services.Business.Process.NewProcessVO process) {
            // Read once and used twice below: it widens the set of kinds that store
            // OriginalDocument (adding SummaryNFe), and it gates the second branch that writes a
            // data row.
            bool a = JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            JalvaTec.eForms.Services.Util.ThreadIntervalManager.Instance.Pulse(JalvaTec.eForms.Services.Util.ProcessTypeEnum.Integration);
            JalvaTec.Core.DAL.DataBaseParameters b = new JalvaTec.Core.DAL.DataBaseParameters();
            JalvaTec.Core.DAL.IProvider c = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            // The condition is true when OriginalDocument is non-empty and starts with "<", or
            // when Document is non-empty and starts with "<"; in either case the file name gets an
            // .xml extension. The pattern is a case-insensitive regular expression in which the
            // dot matches any character, so for example "IN.TXT" becomes "IN.xml". Regex.Replace
            // throws on a null InputFileName.
            if (!(string.IsNullOrEmpty(process.OriginalDocument) || !process.OriginalDocument.StartsWith("<")) || !string.IsNullOrEmpty(process.Document) && process.Document.StartsWith("<")) process.InputFileName = System.Text.RegularExpressions.Regex.Replace(process.InputFileName, ".txt", ".xml", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The encoding depends on the job, and the same encoding compresses both
            // DOCUMENTLEGACY and EXTRADOC here. SetProcess looks it up the same way for RETXML.
            System.Text.Encoding d = JalvaTec.eForms.Services.Util.EncodingManager.GetEncodingToCompress(process.JobID);
            string e = string.Empty;
            // && binds tighter than ||, so a data row is written in two cases. The first is when
            // ProcessorType is not ColdUpdateRelated or IntegrationProcEventRule35 and
            // ProcessDataID is still -1. The second is when the kind is one of the three
            // EntrySearchEvents kinds and DocumentDeCompressed is non-empty. Any other case leaves
            // ProcessDataID unchanged, unless the else-if below applies.
            if (!(JalvaTec.Util.Extension.IsEqualsAny<JalvaTec.Services.Business.Processor.Core.ProcessorEnum>(process.ProcessorType, new JalvaTec.Services.Business.Processor.Core.ProcessorEnum[] { JalvaTec.Services.Business.Processor.Core.ProcessorEnum.ColdUpdateRelated, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationProcEventRule35 }) || process.ProcessDataID != -1L) || JalvaTec.Util.Extension.IsEqualsAny<JalvaTec.Services.Business.Processor.Core.ProcessorEnum>(process.ProcessorType, new JalvaTec.Services.Business.Processor.Core.ProcessorEnum[] { JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntrySearchEventsNFe, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntrySearchEventsCTe, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntrySearchEventsCTeOS }) && !string.IsNullOrEmpty(process.DocumentDeCompressed)) {
                // Chooses which text gets stored. Registry and RegistryEvent kinds (and SummaryNFe
                // when the central flag is set) store OriginalDocument. Every other kind stores
                // Document, or DocumentDeCompressed when Document is empty. For example,
                // SummaryNFe without the central flag stores Document.
                string k = (a ? JalvaTec.Util.Extension.IsEqualsAny<JalvaTec.Services.Business.Processor.Core.ProcessorEnum>(process.ProcessorType, new JalvaTec.Services.Business.Processor.Core.ProcessorEnum[] { JalvaTec.Services.Business.Processor.Core.ProcessorEnum.Registry, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.RegistryEvent, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.SummaryNFe }) : JalvaTec.Util.Extension.IsEqualsAny<JalvaTec.Services.Business.Processor.Core.ProcessorEnum>(process.ProcessorType, new JalvaTec.Services.Business.Processor.Core.ProcessorEnum[] { JalvaTec.Services.Business.Processor.Core.ProcessorEnum.Registry, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.RegistryEvent })) ? process.OriginalDocument : string.IsNullOrEmpty(process.Document) ? process.DocumentDeCompressed : process.Document;
                e = JalvaTec.Util.Compression.Compress(k, d);
                // Only this parameter is built through the provider with an explicit
                // DbType.String; the others rely on the overload that takes just a name, a value
                // and a direction.
                b.Add(c.CreateParameter("@DOCUMENTLEGACY", (object) e, System.Data.ParameterDirection.Input, System.Data.DbType.String));
                b.Add("@PROCESSFILENAME", (object) process.InputFileName, System.Data.ParameterDirection.Input);
                b.Add("@EXTRADOC", (object) JalvaTec.Util.Compression.Compress(process.ExtraDoc, d), System.Data.ParameterDirection.Input);
                // The scalar that ADDPROCESSDATA returns becomes the new ProcessDataID, which
                // ADDPROCESS then references below.
                process.ProcessDataID = GetLong((object) JalvaTec.Core.DAL.DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, "ADDPROCESSDATA", b));
            } else if (a && JalvaTec.Util.Extension.IsEqualsAny<JalvaTec.Services.Business.Processor.Core.ProcessorEnum>(process.ProcessorType, new JalvaTec.Services.Business.Processor.Core.ProcessorEnum[] { JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntrySearchEventsNFe, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntrySearchEventsCTe, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntrySearchEventsCTeOS })) {
                // This branch runs only with the central flag set and an EntrySearchEvents kind.
                // To get here the first condition must have failed, and for these kinds that means
                // DocumentDeCompressed is empty, so the ternary stores OriginalDocument. Since
                // these kinds are not ColdUpdateRelated or IntegrationProcEventRule35, failing the
                // first condition also means ProcessDataID was not -1, and the call below replaces
                // it.
                e = JalvaTec.Util.Compression.Compress(string.IsNullOrEmpty(process.DocumentDeCompressed) ? process.OriginalDocument : process.DocumentDeCompressed, d);
                b.Add(c.CreateParameter("@DOCUMENTLEGACY", (object) e, System.Data.ParameterDirection.Input, System.Data.DbType.String));
                b.Add("@PROCESSFILENAME", (object) process.InputFileName, System.Data.ParameterDirection.Input);
                b.Add("@EXTRADOC", (object) JalvaTec.Util.Compression.Compress(process.ExtraDoc, d), System.Data.ParameterDirection.Input);
                process.ProcessDataID = GetLong((object) JalvaTec.Core.DAL.DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, "ADDPROCESSDATA", b));
            }
            ((System.Collections.CollectionBase) b).Clear();
            // The parameter list is cleared first so the data-row parameters are not sent to
            // ADDPROCESS. The value -1 means "none" for ProcessDataID, PrinterID and
            // RegistryProcessID and is stored as NULL; LogDocId 0 or below and ConnectionID 0 or
            // below are also stored as NULL. For example, LogDocId 0 and ConnectionID 12 give
            // @LOGDOCID NULL and @CONNECTIONID 12.
            if (process.ProcessDataID == -1L) b.Add("@PROCESSDATAID", (object) System.DBNull.Value, System.Data.ParameterDirection.Input); else b.Add("@PROCESSDATAID", (object) process.ProcessDataID, System.Data.ParameterDirection.Input);
            b.Add("@JOBID", (object) process.JobID, System.Data.ParameterDirection.Input);
            if (process.LogDocId < 1L) b.Add("@LOGDOCID", (object) System.DBNull.Value, System.Data.ParameterDirection.Input); else b.Add("@LOGDOCID", (object) process.LogDocId, System.Data.ParameterDirection.Input);
            // The status and the kind are stored as the GetHashCode of their enum values. The
            // readers below compare PROCESSSTATUS and KIND against the same kind of value, so both
            // sides must keep using it.
            b.Add("@PROCESSSTATUS", (object) process.Status.GetHashCode(), System.Data.ParameterDirection.Input);
            if (process.PrinterID == -1L) b.Add("@PRINTERID", (object) System.DBNull.Value, System.Data.ParameterDirection.Input); else b.Add("@PRINTERID", (object) process.PrinterID, System.Data.ParameterDirection.Input);
            // STARTDATE is the application server's local time, not the database clock.
            b.Add("@STARTDATE", (object) System.DateTime.Now, System.Data.ParameterDirection.Input);
            b.Add("@KIND", (object) (long) process.ProcessorType.GetHashCode(), System.Data.ParameterDirection.Input);
            if (process.ConnectionID > 0) b.Add("@CONNECTIONID", (object) process.ConnectionID, System.Data.ParameterDirection.Input); else b.Add("@CONNECTIONID", (object) System.DBNull.Value, System.Data.ParameterDirection.Input);
            if (process.RegistryProcessID == -1L) b.Add("@REGISTRYPROCESSID", (object) System.DBNull.Value, System.Data.ParameterDirection.Input); else b.Add("@REGISTRYPROCESSID", (object) process.RegistryProcessID, System.Data.ParameterDirection.Input);
            // The scalar that ADDPROCESS returns is converted with GetLong and kept on the object
            // as well as returned.
            process.ProcessID = GetLong((object) JalvaTec.Core.DAL.DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, "ADDPROCESS", b));
            return process.ProcessID;
        }
        /// <summary>
        /// Overwrites DOCUMENTLEGACY and EXTRADOC for process.ProcessDataID with the strings
        /// exactly as they are on the object. Unlike AddProcess and SetProcess, this method
        /// compresses nothing, so the caller must pass the text already in the form the column
        /// should hold.
        /// </summary>
        public override void UpdateProcessData(JalvaTec.Services.Business.Process.NewProcessVO process) {
            JalvaTec.eForms.Services.Util.ThreadIntervalManager.Instance.Pulse(JalvaTec.eForms.Services.Util.ProcessTypeEnum.Integration);
            string a = "UPDATE TBPROCESSDATA SET DOCUMENTLEGACY = {0}DOCUMENTLEGACY, EXTRADOC = {0}EXTRADOC WHERE PROCESSDATAID = {0}PROCESSDATAID";
            // Only the placeholder prefix is formatted in; the three values travel as parameters
            // whose names are given without the prefix.
            a = string.Format(a, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters b = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider){{ "DOCUMENTLEGACY", (object) process.Document }, { "EXTRADOC", (object) process.ExtraDoc }, { "PROCESSDATAID", (object) process.ProcessDataID }};
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, a, b, false);
        }
        /// <summary>
        /// Returns the process with the highest PROCESSID for this job and kind, or null when there
        /// is none. The INNER JOIN leaves out processes that have no TBPROCESSDATA row.
        /// </summary>
        public override JalvaTec.Services.Business.Process.NewProcessVO GetProcessByKindAndJob(int jobId, JalvaTec.Services.Business.Processor.Core.ProcessorEnum kind) {
            string a = "SELECT TOP 1 TP.*, TPD.PROCESSFILENAME FROM TBPROCESS TP INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID WHERE TP.JOBID = {0}JOBID AND TP.KIND = {0}KIND ORDER BY PROCESSID DESC";
            a = string.Format(a, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters b = new JalvaTec.Core.DAL.DataBaseParameters(dbProvider);
            b.Add("JOBID", (object) jobId);
            b.Add("KIND", (object) kind.GetHashCode());
            System.Data.DataSet c = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, a, b);
            if (c.Tables[0].Rows.Count > 0) {
                JalvaTec.Services.Business.Process.NewProcessVO e = new JalvaTec.Services.Business.Process.NewProcessVO();
                // FillProcess gets false here; the pending readers further down pass true or false
                // depending on the query.
                FillProcess(c.Tables[0].Rows[0], e, false);
                return DeCompressProcess(e);
            } else return null;
        }
        /// <summary>
        /// Sets REGISTRYPROCESSID for one process. Both numbers are formatted straight into the
        /// SQL, so -1 is stored as -1, whereas AddProcess turns -1 into NULL.
        /// </summary>
        public override void UpdateProcess(JalvaTec.Services.Business.Process.NewProcessVO process) {
            JalvaTec.eForms.Services.Util.ThreadIntervalManager.Instance.Pulse(JalvaTec.eForms.Services.Util.ProcessTypeEnum.Integration);
            string a = string.Format("UPDATE TBPROCESS SET REGISTRYPROCESSID = {0} WHERE PROCESSID = {1}", (object) process.RegistryProcessID, (object) process.ProcessID);
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, a, false);
        }
        /// <summary>
        /// Same statement as UpdateProcess, but it takes the ids from an EventProcessorVO.
        /// </summary>
        public override void UpdateEventProcess(JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO process) {
            JalvaTec.eForms.Services.Util.ThreadIntervalManager.Instance.Pulse(JalvaTec.eForms.Services.Util.ProcessTypeEnum.Integration);
            string a = string.Format("UPDATE TBPROCESS SET REGISTRYPROCESSID = {0} WHERE PROCESSID = {1}", (object) process.RegistryProcessID, (object) process.ProcessID);
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, a, false);
        }
        /// <summary>
        /// Lists NotProcessed processes of one job, oldest PROCESSID first. The events flag picks
        /// the RegistryEvent kind when true and the Registry kind when false.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingOriginalProcess(int jobID, bool events) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            // NOLOCK reads without taking shared locks, so rows from uncommitted work can appear.
            // OPTION(RECOMPILE) builds a fresh plan on every run for the values bound at that
            // moment.
            string b = "SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, \r\n                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC \r\n                           FROM TBPROCESS TP WITH (NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           WHERE TP.JOBID = {0}JOBID AND\r\n                                 TP.PROCESSSTATUS = {0}PROCESSSTATUS AND \r\n                                 TP.KIND = {0}KIND\r\n                           ORDER BY TP.PROCESSID ASC OPTION(RECOMPILE)";
            b = string.Format(b, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters c = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            c.Add("PROCESSSTATUS", (object) JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed.GetHashCode());
            c.Add("KIND", (object) (events ? JalvaTec.Services.Business.Processor.Core.ProcessorEnum.RegistryEvent.GetHashCode() : JalvaTec.Services.Business.Processor.Core.ProcessorEnum.Registry.GetHashCode()));
            c.Add("JOBID", (object) jobID);
            System.Data.DataSet d = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c);
            foreach (System.Data.DataRow i in d.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO k = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(i, k, true);
                a.Add(k);
            }
            // Decompressing happens once, on the whole list, after every row has been mapped.
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Lists NotProcessed processes of a job whose kind is one of seven consult, abort, adjust
        /// or boleto kinds. TBLOGDOCUMENT is not joined, so LOGDOCID is not used as a filter and no
        /// ACCESSKEY column comes back.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingProcessWithoutLogDocument(int jobID) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            string b = "SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, \r\n                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC \r\n                           FROM TBPROCESS TP WITH (NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           WHERE TP.JOBID = {0}JOBID AND \r\n                                 TP.PROCESSSTATUS = {0}PROCESSSTATUS AND\r\n                                 TP.KIND IN ({0}NFECONSULT, {0}CTECONSULT, {0}NFEABORT, {0}CTEABORT, {0}NFEADJUST, {0}MDFEADJUST, {0}BOLETONFE)\r\n                           ORDER BY TP.PROCESSID ASC OPTION(RECOMPILE)";
            b = string.Format(b, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters c = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            c.Add("PROCESSSTATUS", (object) JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed.GetHashCode());
            // Each kind is bound as its own named parameter, so the IN list in the query must name
            // exactly these seven parameters.
            c.Add("NFECONSULT", (object) JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeConsult.GetHashCode());
            c.Add("CTECONSULT", (object) JalvaTec.Services.Business.Processor.Core.ProcessorEnum.CTeConsult.GetHashCode());
            c.Add("NFEABORT", (object) JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeAbort.GetHashCode());
            c.Add("CTEABORT", (object) JalvaTec.Services.Business.Processor.Core.ProcessorEnum.CTeAbort.GetHashCode());
            c.Add("NFEADJUST", (object) JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeAdjust.GetHashCode());
            c.Add("MDFEADJUST", (object) JalvaTec.Services.Business.Processor.Core.ProcessorEnum.MDFeAdjust.GetHashCode());
            c.Add("BOLETONFE", (object) JalvaTec.Services.Business.Processor.Core.ProcessorEnum.BoletoNFe.GetHashCode());
            c.Add("JOBID", (object) jobID);
            System.Data.DataSet d = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c);
            foreach (System.Data.DataRow i in d.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO k = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(i, k, true);
                a.Add(k);
            }
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Loads the processes whose ids are in processIDList. The string is appended right after
        /// IN, so it must carry its own parentheses, e.g. "(10,11,12)". The inner join to
        /// TBLOGDOCUMENT drops processes with no matching log document, and there is no ORDER BY.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingReceptionProcess(string processIDList, bool isRecovery) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            string b = "SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, \r\n                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY\r\n                           FROM TBPROCESS TP WITH (NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           INNER JOIN TBLOGDOCUMENT TL WITH (NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           WHERE TP.PROCESSID IN " + processIDList;
            // isRecovery both adds the recompile hint and becomes FillProcess's flag for every
            // row.
            b += isRecovery ? " OPTION(RECOMPILE)" : string.Empty;
            System.Data.DataSet c = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b);
            foreach (System.Data.DataRow e in c.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO f = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(e, f, isRecovery);
                a.Add(f);
            }
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Lists a job's processes in any of four statuses (NotProcessed, WaitingADeSend,
        /// WaitingADeConsult, WaitingADeReturn), leaving out the kinds that GetNoRecoveryIDs
        /// returns, oldest first.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingProcess(int jobID) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            string b = "SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, \r\n                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY\r\n                           FROM TBPROCESS TP WITH (NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           INNER JOIN TBLOGDOCUMENT TL WITH (NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           WHERE TP.JOBID = {0}JOBID AND\r\n                                 TP.PROCESSSTATUS IN ({0}PROCESSSTATUS1, {0}PROCESSSTATUS2, {0}PROCESSSTATUS3, {0}PROCESSSTATUS4) AND\r\n                                 TP.KIND NOT IN {1}\r\n                           ORDER BY TP.PROCESSID ASC OPTION(RECOMPILE)";
            // {1} comes after NOT IN with no parentheses around it in the text, so
            // GetNoRecoveryIDs must return a list that already has them, e.g. "(1,2)". {0} is the
            // parameter prefix.
            b = string.Format(b, (object) dbProvider.DBParameterPrefix(), (object) GetNoRecoveryIDs());
            JalvaTec.Core.DAL.DataBaseParameters c = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            c.Add("PROCESSSTATUS1", (object) JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed.GetHashCode());
            c.Add("PROCESSSTATUS2", (object) JalvaTec.Services.Business.Process.NewProcessStatus.WaitingADeSend.GetHashCode());
            c.Add("PROCESSSTATUS3", (object) JalvaTec.Services.Business.Process.NewProcessStatus.WaitingADeConsult.GetHashCode());
            c.Add("PROCESSSTATUS4", (object) JalvaTec.Services.Business.Process.NewProcessStatus.WaitingADeReturn.GetHashCode());
            c.Add("JOBID", (object) jobID);
            System.Data.DataSet d = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c);
            foreach (System.Data.DataRow g in d.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO i = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(g, i, true);
                a.Add(i);
            }
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Lists a job's NotProcessed processes of the FormsReceive kind, oldest first, mapped with
        /// FillProcess flag false.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingFormsReceiveProcess(int jobID) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            string b = "SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, \r\n                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY\r\n                           FROM TBPROCESS TP WITH (NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           INNER JOIN TBLOGDOCUMENT TL WITH (NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           WHERE TP.JOBID = {0}JOBID AND \r\n                                 TP.PROCESSSTATUS = {0}PROCESSSTATUS AND \r\n                                 TP.KIND = {0}KIND\r\n                           ORDER BY TP.PROCESSID ASC OPTION(RECOMPILE)";
            b = string.Format(b, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters c = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            c.Add("PROCESSSTATUS", (object) JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed.GetHashCode());
            c.Add("KIND", (object) JalvaTec.Services.Business.Processor.Core.ProcessorEnum.FormsReceive.GetHashCode());
            c.Add("JOBID", (object) jobID);
            System.Data.DataSet d = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c);
            foreach (System.Data.DataRow i in d.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO k = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(i, k, false);
                a.Add(k);
            }
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Lists a job's NotProcessed processes of the ColdUpdateVoided and ColdUpdateReplaced
        /// kinds. All values are formatted into the text instead of being bound: {0} is the job,
        /// {1} the status and {2} and {3} the two kinds, so this call passes no parameter
        /// collection.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingColdUpdateProcess(int jobID) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            string b = "SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, \r\n                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY\r\n                           FROM TBPROCESS TP WITH (NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           INNER JOIN TBLOGDOCUMENT TL WITH (NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           WHERE TP.JOBID = {0} AND \r\n                                 TP.PROCESSSTATUS = {1} AND \r\n                                 TP.KIND IN ({2},{3})\r\n                           ORDER BY TP.PROCESSID ASC OPTION(RECOMPILE)";
            b = string.Format(b, jobID, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed.GetHashCode(), JalvaTec.Services.Business.Processor.Core.ProcessorEnum.ColdUpdateVoided.GetHashCode(), JalvaTec.Services.Business.Processor.Core.ProcessorEnum.ColdUpdateReplaced.GetHashCode());
            System.Data.DataSet c = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b);
            foreach (System.Data.DataRow g in c.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO i = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(g, i, false);
                a.Add(i);
            }
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Like the cold-update reader, but for the ColdUpdateRelated kind and without
        /// TBPROCESSDATA. The rows therefore carry no DOCUMENTLEGACY, RETXML, PROCESSFILENAME or
        /// EXTRADOC columns, which matches AddProcess writing no data row for this kind when
        /// ProcessDataID is -1.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingColdUpdateRelatedProcess(int jobID) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            string b = "SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, \r\n                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TL.ACCESSKEY\r\n                           FROM TBPROCESS TP WITH (NOLOCK)\r\n                           INNER JOIN TBLOGDOCUMENT TL WITH (NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           WHERE TP.JOBID = {0} AND\r\n                                 TP.PROCESSSTATUS = {1} AND \r\n                                 TP.KIND = {2}\r\n                           ORDER BY TP.PROCESSID ASC OPTION(RECOMPILE)";
            b = string.Format(b, jobID, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed.GetHashCode(), JalvaTec.Services.Business.Processor.Core.ProcessorEnum.ColdUpdateRelated.GetHashCode());
            System.Data.DataSet c = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b);
            foreach (System.Data.DataRow g in c.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO i = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(g, i, false);
                a.Add(i);
            }
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Returns at most 4000 NotProcessed EntryStatusValidation rows for a job. The LEFT JOINs
        /// keep processes that lack a log document, data row or event, with those columns null. The
        /// TBEVENT join gives one row for each event on the same PROCESSDATAID, so one process can
        /// show up several times.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingEntryStatusValidationProcess(long jobId) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            // The index hint forces IX_TBPROCESS_3 on TBPROCESS. This query has no NOLOCK hints,
            // unlike the other readers.
            string b = "SELECT TOP 4000 TP.*, TPD.*, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ\r\n                           FROM TBPROCESS TP WITH (INDEX(IX_TBPROCESS_3))\r\n                                LEFT JOIN TBLOGDOCUMENT TL ON  TP.LOGDOCID = TL.LOGDOCID\r\n\t\t\t\t\t            LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                                LEFT JOIN TBEVENT TE ON TP.PROCESSDATAID = TE.PROCESSDATAID\r\n                           WHERE\r\n                                TP.JOBID = {0}JOBID AND\r\n                                TP.PROCESSSTATUS = {0}PROCESSSTATUS AND\r\n                                TP.KIND = {0}KIND\r\n                           ORDER BY PROCESSID ASC OPTION(RECOMPILE)";
            b = string.Format(b, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters c = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            c.Add("JOBID", (object) jobId);
            c.Add("PROCESSSTATUS", (object) JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed.GetHashCode());
            c.Add("KIND", (object) JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryStatusValidation.GetHashCode());
            System.Data.DataSet d = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c);
            foreach (System.Data.DataRow i in d.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO k = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(i, k, false);
                a.Add(k);
            }
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Returns up to 500 NotProcessed rows of the B2B, B2BEvent, EmailEventNotify and B2BTicket
        /// kinds across several jobs, queued in ascending PROCESSID so Dequeue yields the oldest
        /// first.
        /// </summary>
        public override System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingB2BProcess(System.Collections.Generic.List<int> jobIdList) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Processor.Core.ProcessorEnum> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Processor.Core.ProcessorEnum>() {JalvaTec.Services.Business.Processor.Core.ProcessorEnum.B2B, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.B2BEvent, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EmailEventNotify, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.B2BTicket};
            System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO> b = new System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO>();
            // With job ids 4 and 9 this gives "4,9" and the clause reads TP.JOBID IN (4,9). An
            // empty jobIdList gives IN (), which SQL Server rejects.
            string c = string.Join<int>(",", (System.Collections.Generic.IEnumerable<int>) jobIdList);
            // The kind list is built from each kind's GetHashCode, the same value AddProcess
            // stores in KIND.
            string d = string.Join<int>(",", System.Linq.Enumerable.Select<JalvaTec.Services.Business.Processor.Core.ProcessorEnum, int>((System.Collections.Generic.IEnumerable<JalvaTec.Services.Business.Processor.Core.ProcessorEnum>) a, new System.Func<JalvaTec.Services.Business.Processor.Core.ProcessorEnum, int>((x) => x.GetHashCode())));
            // The status filter here is the literal 0, not a bound NotProcessed value.
            string e = "SELECT TOP 500 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, \r\n                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY\r\n                           FROM TBPROCESS TP WITH(NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH(NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           INNER JOIN TBLOGDOCUMENT TL WITH(NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           WHERE TP.JOBID IN ({0}) AND TP.KIND IN ({1}) AND TP.PROCESSSTATUS = 0\r\n                           ORDER BY TP.PROCESSID ASC";
            e = string.Format(e, (object) c, (object) d);
            System.Data.DataSet f = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, e);
            JalvaTec.Services.Business.Process.NewProcessVO k;
            foreach (System.Data.DataRow i in f.Tables[0].Rows) {
                k = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(i, k, false);
                // Each row is decompressed one at a time before it is queued, because
                // DeCompressProcessList only works on lists.
                b.Enqueue(DeCompressProcess(k));
            }
            System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO> o = b;
            return o;
        }
        /// <summary>
        /// Same query shape as GetPendingB2BProcess, with the two FSDAPrintBlock alert kinds. It
        /// also depends on a non-empty jobIdList.
        /// </summary>
        public override System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingB2BAlertProcess(System.Collections.Generic.List<int> jobIdList) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Processor.Core.ProcessorEnum> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Processor.Core.ProcessorEnum>() {JalvaTec.Services.Business.Processor.Core.ProcessorEnum.FSDAPrintBlockAlert, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.FSDAPrintBlockComunicationOnlineAlert};
            System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO> b = new System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO>();
            string c = string.Join<int>(",", (System.Collections.Generic.IEnumerable<int>) jobIdList);
            string d = string.Join<int>(",", System.Linq.Enumerable.Select<JalvaTec.Services.Business.Processor.Core.ProcessorEnum, int>((System.Collections.Generic.IEnumerable<JalvaTec.Services.Business.Processor.Core.ProcessorEnum>) a, new System.Func<JalvaTec.Services.Business.Processor.Core.ProcessorEnum, int>((x) => x.GetHashCode())));
            string e = "SELECT TOP 500 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, \r\n                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY\r\n                           FROM TBPROCESS TP WITH(NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH(NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           INNER JOIN TBLOGDOCUMENT TL WITH(NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           WHERE TP.JOBID IN ({0}) AND TP.KIND IN ({1}) AND TP.PROCESSSTATUS = 0\r\n                           ORDER BY TP.PROCESSID ASC";
            e = string.Format(e, (object) c, (object) d);
            System.Data.DataSet f = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, e);
            JalvaTec.Services.Business.Process.NewProcessVO k;
            foreach (System.Data.DataRow i in f.Tables[0].Rows) {
                k = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(i, k, false);
                b.Enqueue(DeCompressProcess(k));
            }
            System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO> o = b;
            return o;
        }
        /// <summary>
        /// Returns up to 500 processes with status 0 and KIND 189 or 190 for all jobs, since there
        /// is no job filter, queued oldest first.
        /// </summary>
        public override System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingB2BDirectoryProcess() {
            System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.Queue<JalvaTec.Services.Business.Process.NewProcessVO>();
            string b = "SELECT TOP 500 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, \r\n                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY\r\n                           FROM TBPROCESS TP WITH(NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH(NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           INNER JOIN TBLOGDOCUMENT TL WITH(NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           WHERE TP.KIND IN (189, 190) AND TP.PROCESSSTATUS = 0\r\n                           ORDER BY TP.PROCESSID ASC";
            System.Data.DataSet c = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b);
            foreach (System.Data.DataRow e in c.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO f = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(e, f, false);
                a.Enqueue(DeCompressProcess(f));
            }
            return a;
        }
        /// <summary>
        /// Lists a job's NotProcessed processes whose kind is among GetEventsProcessTypes. The LEFT
        /// JOIN to TBEVENT can repeat a process once per event row, while the INNER JOINs drop
        /// processes with no data row or log document.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingEventsProcess(int jobID) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            string b = "SELECT TP.*, TPD.*, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ\r\n                           FROM TBPROCESS TP WITH(NOLOCK)\r\n                           INNER JOIN TBPROCESSDATA TPD WITH(NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           INNER JOIN TBLOGDOCUMENT TL WITH(NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           LEFT JOIN TBEVENT TE WITH(NOLOCK) ON TP.PROCESSDATAID = TE.PROCESSDATAID\r\n                           WHERE TP.PROCESSSTATUS = {0}PROCESSSTATUS AND\r\n                                 TP.KIND IN ({1}) AND\r\n                                 TP.JOBID = {0}JOBID\r\n                           ORDER BY TP.PROCESSID ASC OPTION(RECOMPILE)";
            // Here the query text itself puts the parentheses around {1}, so GetEventsProcessTypes
            // must return only the comma-separated values.
            b = string.Format(b, (object) dbProvider.DBParameterPrefix(), (object) GetEventsProcessTypes());
            JalvaTec.Core.DAL.DataBaseParameters c = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            c.Add("PROCESSSTATUS", (object) JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed.GetHashCode());
            c.Add("JOBID", (object) jobID);
            System.Data.DataSet d = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c);
            foreach (System.Data.DataRow g in d.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO i = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(g, i, true);
                a.Add(i);
            }
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Returns each distinct CONNECTIONID among processes of the given kind whose status is 0
        /// or 5. The kind is formatted in at {1}; the query text has no {0} placeholder, so the
        /// prefix argument does not appear.
        /// </summary>
        public override System.Collections.Generic.List<long> GetPendingProcessForConnectionIdByKind(JalvaTec.Services.Business.Processor.Core.ProcessorEnum kind) {
            string a = "SELECT DISTINCT(CONNECTIONID) FROM TBPROCESS WITH(NOLOCK) WHERE KIND = {1} AND PROCESSSTATUS IN (0,5)";
            a = string.Format(a, (object) dbProvider.DBParameterPrefix(), (object) kind.GetHashCode());
            System.Data.DataSet b = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, a);
            System.Collections.Generic.List<long> c = new System.Collections.Generic.List<long>();
            foreach (System.Data.DataRow e in b.Tables[0].Rows) {
                // Rows with a NULL CONNECTIONID are skipped, so the list holds only real ids, each
                // one once because of DISTINCT.
                if (e["CONNECTIONID"] != System.DBNull.Value) c.Add(System.Convert.ToInt64(e["CONNECTIONID"]));
            }
            return c;
        }
        /// <summary>
        /// Returns up to 500 NotProcessed processes across the given jobs, oldest first. The kinds
        /// come from GetEventIntegrationProcessTypes when events is true and from
        /// GetProcessTypesToPendingSearchOnOutJobs otherwise.
        /// </summary>
        public override System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingProcess(System.Collections.Generic.List<JalvaTec.eForms.VO.Job.TorrelioJobVO> lstJobs, bool events) {
            System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO> a = new System.Collections.Generic.List<JalvaTec.Services.Business.Process.NewProcessVO>();
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            string c;
            System.Data.DataSet d;
            foreach (JalvaTec.eForms.VO.Job.TorrelioJobVO f in lstJobs) b.Append(f.id.ToString() + ",");
            // Drops the trailing comma: jobs 3 and 8 build "3,8," and become "3,8". An empty
            // lstJobs leaves the builder empty, and Remove(-1, 1) then throws
            // ArgumentOutOfRangeException.
            b.Remove(b.Length - 1, 1);
            // The TE subquery groups events by PROCESSDATAID, TPEVENTO and NSEQ and keeps the
            // largest EVENTID of each group. A process thus repeats once per distinct event type
            // and sequence rather than once per event row. The LEFT JOINs keep processes that have
            // no data, log document or event.
            c = "SELECT TOP 500 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, \r\n                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ\r\n                           FROM TBPROCESS TP WITH (NOLOCK)\r\n                           LEFT JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                           LEFT JOIN TBLOGDOCUMENT TL WITH (NOLOCK) ON TP.LOGDOCID = TL.LOGDOCID\r\n                           LEFT OUTER JOIN (\r\n                                 select distinct PROCESSDATAID, TPEVENTO, NSEQ, max(EVENTID) as EVENTID from TBEVENT group by PROCESSDATAID, TPEVENTO, NSEQ) TE \r\n                                    ON TP.PROCESSDATAID = TE.PROCESSDATAID \r\n                           WHERE\r\n                                 TP.PROCESSSTATUS = {0} AND\r\n                                 TP.KIND IN  ({1}) AND\r\n                                 TP.JOBID IN ({2})\r\n                           ORDER BY PROCESSID ASC";
            // Values are positional format items, not parameters: {0} is the status, {1} the kind
            // list and {2} the job id list.
            c = string.Format(c, (object) JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed.GetHashCode(), (object) (events ? GetEventIntegrationProcessTypes() : GetProcessTypesToPendingSearchOnOutJobs()), (object) b.ToString());
            d = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, c);
            foreach (System.Data.DataRow n in d.Tables[0].Rows) {
                JalvaTec.Services.Business.Process.NewProcessVO o = new JalvaTec.Services.Business.Process.NewProcessVO();
                FillProcess(n, o, false);
                a.Add(o);
            }
            return DeCompressProcessList(a);
        }
        /// <summary>
        /// Returns true when at least one process for the log document has the given kind and
        /// status. The scalar COUNT is converted through its string form with int.Parse.
        /// </summary>
        public override bool HasProcess(long logDocId, JalvaTec.Services.Business.Processor.Core.ProcessorEnum processorType, JalvaTec.Services.Business.Process.NewProcessStatus status) {
            string a = "SELECT COUNT(*) FROM TBPROCESS WITH(NOLOCK) WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND AND PROCESSSTATUS = {0}PROCESSSTATUS";
            a = string.Format(a, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters b = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            b.Add("LOGDOCID", (object) logDocId);
            b.Add("KIND", (object) processorType.GetHashCode());
            b.Add("PROCESSSTATUS", (object) status.GetHashCode());
            int c = int.Parse(((object) JalvaTec.Core.DAL.DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, a, b)).ToString());
            return c > 0;
        }
        /// <summary>
        /// Sets one process's status and stamps ENDDATE with the local time of the call. The
        /// ROWLOCK hint asks for row-level locks on the update.
        /// </summary>
        public override void SetProcessStatus(long processId, JalvaTec.Services.Business.Process.NewProcessStatus newStatus) {
            System.DateTime a = System.DateTime.Now;
            string b = string.Format("UPDATE TBPROCESS WITH(ROWLOCK) SET PROCESSSTATUS = {0}PROCESSSTATUS, ENDDATE = {0}ENDDATE WHERE PROCESSID = {0}PROCESSID", (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters c = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            c.Add("PROCESSSTATUS", (object) newStatus.GetHashCode());
            c.Add("ENDDATE", (object) a);
            c.Add("PROCESSID", (object) processId);
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c, false);
        }
        /// <summary>
        /// Gives every listed process the same status and the same ENDDATE. The ids are joined into
        /// the text as a plain list, so an empty processIds gives IN (), which SQL Server rejects;
        /// the status and date are still bound as parameters.
        /// </summary>
        public override void SetProcessStatus(System.Collections.Generic.List<long> processIds, JalvaTec.Services.Business.Process.NewProcessStatus newStatus) {
            System.DateTime a = System.DateTime.Now;
            string b = string.Join<long>(",", (System.Collections.Generic.IEnumerable<long>) processIds);
            string c = string.Format("UPDATE TBPROCESS WITH(ROWLOCK) SET PROCESSSTATUS = {0}PROCESSSTATUS, ENDDATE = {0}ENDDATE WHERE PROCESSID IN (" + b + ")", (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters d = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            d.Add("PROCESSSTATUS", (object) newStatus.GetHashCode());
            d.Add("ENDDATE", (object) a);
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, c, d, false);
        }
        /// <summary>
        /// Runs two updates in order on the shared connection and transaction. The first writes
        /// status and ENDDATE to TBPROCESS; the second writes the compressed AutXml to RETXML in
        /// TBPROCESSDATA for process.ProcessDataID.
        /// </summary>
        public override void SetProcess(JalvaTec.Services.Business.Process.NewProcessVO process) {
            System.Text.Encoding a = JalvaTec.eForms.Services.Util.EncodingManager.GetEncodingToCompress(process.JobID);
            string b = "UPDATE TBPROCESS WITH(ROWLOCK) SET\r\n                                PROCESSSTATUS = {0}PROCESSSTATUS,\r\n                                ENDDATE = {0}ENDDATE                              \r\n                            WHERE PROCESSID = {0}PROCESSID";
            b = string.Format(b, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters c = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            c.Add("PROCESSSTATUS", (object) process.Status.GetHashCode());
            c.Add("ENDDATE", (object) System.DateTime.Now);
            c.Add("PROCESSID", (object) process.ProcessID);
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c, false);
            ((System.Collections.CollectionBase) c).Clear();
            // Compressed with the job's encoding that was fetched at the top of this method.
            c.Add("RETXML", (object) JalvaTec.Util.Compression.Compress(process.AutXml, a));
            c.Add("PROCESSDATAID", (object) process.ProcessDataID);
            b = "UPDATE TBPROCESSDATA SET RETXML = {0}RETXML WHERE PROCESSDATAID = {0}PROCESSDATAID";
            b = string.Format(b, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c, false);
        }
        /// <summary>
        /// Updates status, ENDDATE, PRINTERID and CONNECTIONID for one process. PrinterID and
        /// ConnectionID are bound as they are, so -1 or 0 is stored as a number, whereas AddProcess
        /// writes NULL for those values. The encoding fetched first is not used by this statement.
        /// </summary>
        public override void UpdateEntryFormsSendProcess(JalvaTec.Services.Business.Process.NewProcessVO process) {
            System.Text.Encoding a = JalvaTec.eForms.Services.Util.EncodingManager.GetEncodingToCompress(process.JobID);
            string b = "UPDATE TBPROCESS WITH(ROWLOCK) SET PROCESSSTATUS = {0}PROCESSSTATUS, ENDDATE = {0}ENDDATE, PRINTERID = {0}PRINTERID, CONNECTIONID = {0}CONNECTIONID WHERE PROCESSID = {0}PROCESSID";
            b = string.Format(b, (object) dbProvider.DBParameterPrefix());
            JalvaTec.Core.DAL.DataBaseParameters c = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            c.Add("PROCESSSTATUS", (object) process.Status.GetHashCode());
            c.Add("ENDDATE", (object) System.DateTime.Now);
            c.Add("PRINTERID", (object) process.PrinterID);
            c.Add("CONNECTIONID", (object) process.ConnectionID);
            c.Add("PROCESSID", (object) process.ProcessID);
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, b, c, false);
        }
        /// <summary>
        /// Returns query text for the caller to format: {0} is a comma-separated job id list, {1}
        /// the status value and {2} a comma-separated kind list. It matches the
        /// EntryStatusValidation query, but adds NOLOCK hints and has no ORDER BY and no RECOMPILE
        /// option.
        /// </summary>
        public override string GetPendingEntryQuery() { return "SELECT TOP 4000 TP.*, TPD.*, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ\r\n                           FROM TBPROCESS TP WITH (INDEX(IX_TBPROCESS_3), NOLOCK)\r\n                                LEFT JOIN TBLOGDOCUMENT TL WITH(NOLOCK) ON  TP.LOGDOCID = TL.LOGDOCID\r\n\t\t\t\t\t            LEFT JOIN TBPROCESSDATA TPD WITH(NOLOCK) ON TP.PROCESSDATAID = TPD.PROCESSDATAID\r\n                                LEFT JOIN TBEVENT TE WITH(NOLOCK) ON TP.PROCESSDATAID = TE.PROCESSDATAID\r\n                           WHERE\r\n                                TP.JOBID IN ({0}) AND\r\n                                TP.PROCESSSTATUS = {1} AND\r\n                                TP.KIND IN ({2})"; }
        /// <summary>
        /// Holds no state of its own; the connection, transaction and provider come from the base
        /// class.
        /// </summary>
        public SQLProcessDAOImpl() { }
    }
}
