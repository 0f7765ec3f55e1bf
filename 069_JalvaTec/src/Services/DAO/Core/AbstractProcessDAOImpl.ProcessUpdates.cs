/*
 * Writes status changes and compressed payloads for process records, and reads pending processes
 * back. Most writers build SQL with {0} placeholders filled by the provider's parameter prefix,
 * fill a DataBaseParameters collection and run the statement through DataBaseHelper on the
 * instance's dbConnection and dbTransaction, so every statement joins whatever transaction the
 * caller holds open. Payload columns in TBPROCESSDATA (DOCUMENTLEGACY, RETXML, EXTRADOC) are
 * compressed with the encoding EncodingManager picks for the job. The readers map each row with
 * FillProcess and return the list produced by DeCompressProcessList. Some statements put numeric
 * ids straight into the SQL text, and the readers that take a text id list check it with
 * EnsureIdList first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO
    {
        #region SetProcess
        /// <summary>
        /// Closes a process in two steps: status and the current time as ENDDATE go to TBPROCESS,
        /// then the compressed AutXml goes to RETXML on the linked TBPROCESSDATA row. Both
        /// statements use the same dbTransaction, so under a caller's transaction they commit or
        /// roll back together. Status is stored as the integer returned by GetHashCode on the
        /// status enum, the same form every status writer in this class uses.
        /// </summary>
        public virtual void SetProcess(NewProcessVO process)
        {
            // The encoding depends on the job id, so a payload must be compressed with the
            // encoding of the job that owns it.
            Encoding compressionEncoding = EncodingManager.GetEncodingToCompress(process.JobID);

            // {0} is replaced by the provider's parameter prefix, so one SQL text serves every
            // provider DatabaseContext can hold.
            string sqlCmd = @"UPDATE TBPROCESS SET
                                PROCESSSTATUS = {0}PROCESSSTATUS,
                                ENDDATE = {0}ENDDATE
                            WHERE PROCESSID = {0}PROCESSID";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParam = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "PROCESSSTATUS", process.Status.GetHashCode() },
                { "ENDDATE", DateTime.Now },
                { "PROCESSID", process.ProcessID }
            };

            DataBaseHelper.ExecuteNonQuery(   dbConnection, 
                                                dbTransaction, 
                                                CommandType.Text,
                                                sqlCmd,
                                                dbParam,
                                                false);

            // The collection is reused for the second statement; without Clear the three TBPROCESS
            // parameters would also be bound to the TBPROCESSDATA update.
            dbParam.Clear();
            dbParam.Add("RETXML", Compression.Compress(process.AutXml, compressionEncoding));
            dbParam.Add("PROCESSDATAID", process.ProcessDataID);

            // Keyed by ProcessDataID, not ProcessID, so the VO must carry both ids for this method
            // to reach both rows.
            sqlCmd = @"UPDATE TBPROCESSDATA SET RETXML = {0}RETXML WHERE PROCESSDATAID = {0}PROCESSDATAID";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, 
                                                dbTransaction, 
                                                CommandType.Text,
                                                sqlCmd,
                                                dbParam,
                                                false);
        }

         /// <summary>
         /// Same end-of-process update as the first step of SetProcess, also recording which
         /// printer and connection handled the process; TBPROCESSDATA is not touched.
         /// </summary>
         public virtual void UpdateEntryFormsSendProcess(NewProcessVO process)
        {
            Encoding compressionEncoding = EncodingManager.GetEncodingToCompress(process.JobID);

            string sqlCmd = "UPDATE TBPROCESS SET PROCESSSTATUS = {0}PROCESSSTATUS, ENDDATE = {0}ENDDATE, PRINTERID = {0}PRINTERID, CONNECTIONID = {0}CONNECTIONID WHERE PROCESSID = {0}PROCESSID";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParam = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParam.Add("PROCESSSTATUS", process.Status.GetHashCode());
            dbParam.Add("ENDDATE", DateTime.Now);
            dbParam.Add("PRINTERID", process.PrinterID);
            dbParam.Add("CONNECTIONID", process.ConnectionID);
            dbParam.Add("PROCESSID", process.ProcessID);

            DataBaseHelper.ExecuteNonQuery(dbConnection, 
                                                dbTransaction, 
                                                CommandType.Text,
                                                sqlCmd,
                                                dbParam,
                                                false);
        }

        /// <summary>
        /// Moves every process of the log document whose KIND is 41, 42, 43 or 44 and that already
        /// has a connection onto the given connection; rows whose CONNECTIONID is NULL keep NULL.
        /// Both ids are numbers formatted directly into the text, so no parameters are bound.
        /// </summary>
        public void UpdateProcessConnection(long docId, long connectionId)
        {
            string sqlCmd = String.Format(@"Update TBPROCESS set CONNECTIONID = {0} Where LOGDOCID = {1} AND KIND IN (41,42,43,44) AND CONNECTIONID IS NOT NULL", connectionId, docId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd);
        }

        /// <summary>
        /// Links an existing process row to a log document by writing the id into LOGDOCID; both
        /// values are formatted directly into the SQL text.
        /// </summary>
        public void UpdateProcessLogdocid(long processId, long logDocId)
        {
            string sqlCmd = String.Format(@"Update TBPROCESS set LOGDOCID = {0} Where PROCESSID = {1}", logDocId, processId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd);
        }

        /// <summary>
        /// Stores the search protocol text for one process; the value goes through a bound
        /// parameter, so any characters in it stay data.
        /// </summary>
        public void SetProcessDocSearchProtocol(long processId, string docSearchProtocol)
        {
            string sqlCmd = String.Format(@"UPDATE TBPROCESS SET DOCSEARCHPROTOCOL = {0}DOCSEARCHPROTOCOL WHERE PROCESSID = {0}PROCESSID", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("DOCSEARCHPROTOCOL", docSearchProtocol);
            parameters.Add("PROCESSID", processId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                                dbTransaction, 
                                                CommandType.Text,
                                                sqlCmd,
                                                parameters,
                                                false);
        }

        /// <summary>
        /// Sets status and end date for one process. On the Oracle provider the current time goes
        /// through a text round trip, keeping at most five fractional-second digits; other
        /// providers get DateTime.Now unchanged.
        /// </summary>
        public virtual void SetProcessStatus(long processId, NewProcessStatus newStatus)
        {
            DateTime endDate = DateTime.Now;

            if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
            {
                try
                {
                    // Worked example: a time of 14:05:09.1234567 formats as 14:05:09.12345 and
                    // parses back as 14:05:09.1234500, so the last two digits are dropped. The
                    // format text is produced under the current culture but parsed under the
                    // invariant one.
                    endDate = DateTime.ParseExact(DateTime.Now.ToString("d/M/yyyy HH:mm:ss.fffff"), "d/M/yyyy HH:mm:ss.fffff", CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    // If the round trip throws, the end date falls back to today's date with no
                    // time part, midnight.
                    endDate = Convert.ToDateTime(DateTime.Now.ToShortDateString());
                }
            }

            string sqlCmd = String.Format(@"UPDATE TBPROCESS SET PROCESSSTATUS = {0}PROCESSSTATUS, ENDDATE = {0}ENDDATE WHERE PROCESSID = {0}PROCESSID", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSSTATUS", newStatus.GetHashCode());
            parameters.Add("ENDDATE", endDate);
            parameters.Add("PROCESSID", processId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction, 
                CommandType.Text,
                sqlCmd,
                parameters,
                false);
        }

        /// <summary>
        /// Batch form of SetProcessStatus: one end date and one status are applied to every listed
        /// process in a single statement. Unlike the single-id overload, the end date is not
        /// trimmed for Oracle.
        /// </summary>
        public virtual void SetProcessStatus(List<long> processIds, NewProcessStatus newStatus)
        {
            DateTime endDate = DateTime.Now;

            // The ids are joined as text, so [5, 8, 13] yields "5,8,13" and the clause WHERE
            // PROCESSID IN (5,8,13). An empty list yields IN (), so callers need to pass at least
            // one id.
            string whereProcessIds = string.Join<long>(",", processIds);
            string sqlCmd = String.Format(@"UPDATE TBPROCESS SET PROCESSSTATUS = {0}PROCESSSTATUS, ENDDATE = {0}ENDDATE WHERE PROCESSID IN (" + whereProcessIds + ")", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSSTATUS", newStatus.GetHashCode());
            parameters.Add("ENDDATE", endDate);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd,
                parameters,
                false);
        }

        /// <summary>
        /// Writes StartDate taken from the VO rather than the clock, so the caller decides the
        /// start time.
        /// </summary>
        public void SetProcessStartDate(NewProcessVO process)
        {
            string sqlCmd = String.Format(@"UPDATE TBPROCESS SET STARTDATE = {0}STARTDATE WHERE PROCESSID = {0}PROCESSID", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("STARTDATE", process.StartDate);
            parameters.Add("PROCESSID", process.ProcessID);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                                dbTransaction, 
                                                CommandType.Text,
                                                sqlCmd,
                                                parameters,
                                                false);
        }

        /// <summary>
        /// Rewrites all three payload columns of the process's TBPROCESSDATA row in one update,
        /// each compressed with the job's encoding.
        /// </summary>
        public void SetProcessData(NewProcessVO process)
        {
            Encoding compressionEncoding = EncodingManager.GetEncodingToCompress(process.JobID);

            string sqlCmd = @"UPDATE TBPROCESSDATA SET
                                DOCUMENTLEGACY = {0}DOCUMENTLEGACY,
                                RETXML = {0}RETXML,
                                EXTRADOC = {0}EXTRADOC
                           WHERE PROCESSDATAID = {0}PROCESSDATAID";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Registry and RegistryEvent processes keep OriginalDocument in DOCUMENTLEGACY; every
            // other processor type stores Document there instead.
            parameters.Add("DOCUMENTLEGACY", process.ProcessorType == ProcessorEnum.Registry || process.ProcessorType == ProcessorEnum.RegistryEvent ? Compression.Compress(process.OriginalDocument, compressionEncoding) : Compression.Compress(process.Document, compressionEncoding));
            parameters.Add("RETXML", Compression.Compress(process.AutXml, compressionEncoding));
            parameters.Add("EXTRADOC", Compression.Compress(process.ExtraDoc, compressionEncoding));
            parameters.Add("PROCESSDATAID", process.ProcessDataID);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                                dbTransaction, 
                                                CommandType.Text,
                                                sqlCmd,
                                                parameters,
                                                false);
        }

        /// <summary>
        /// Replaces only EXTRADOC on one TBPROCESSDATA row; the job id is needed solely to pick the
        /// compression encoding.
        /// </summary>
        public void SetSetProcessDataExtraDoc(int jobId, long processDataId, string xml)
        {
            Encoding compressionEncoding = EncodingManager.GetEncodingToCompress(jobId);

            string sqlCmd = @"UPDATE TBPROCESSDATA SET EXTRADOC = {0}EXTRADOC WHERE PROCESSDATAID = {0}PROCESSDATAID";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("EXTRADOC", Compression.Compress(xml, compressionEncoding));
            parameters.Add("PROCESSDATAID", processDataId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd,
                parameters,
                false);
        }

        /// <summary>
        /// Adds one SEFAZ status-consult row. The document key is stored without its prefix, and
        /// model and emission type are taken from fields parsed out of that same unprefixed key;
        /// RETXML is stored as given, not compressed.
        /// </summary>
        public void InsertSefazStatusConsult(SefazStatusConsultVO consultStatus)
        {
            string sqlCmd = @"INSERT INTO TBSEFAZSTATUSCONSULT (KINDFILIAL, DOCUMENTKEY, RETXML, FILENAME_NG, TRACKING_NG, STATUS, EMISSIONTYPE, MODEL, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV) VALUES({0}KINDFILIAL, {0}DOCUMENTKEY, {0}RETXML, {0}FILENAME_NG, {0}TRACKING_NG, {0}STATUS, {0}EMISSIONTYPE, {0}MODEL, {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            string filial;
            string modelo;
            string uf;
            string docNumber;
            string formaEmissao;

            // The key is split into five out values; only modelo and formaEmissao are written by
            // this insert.
            HelperXml.GetDocumentNumberFields(consultStatus.DocumentKey.RemoveDocumentKeyPrefix(), out filial, out modelo,
                out uf, out docNumber, out formaEmissao);


            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("KINDFILIAL", consultStatus.KindFilial);
            // The prefix is removed again here, so DOCUMENTKEY holds the same unprefixed key the
            // fields were parsed from.
            parameters.Add("DOCUMENTKEY", consultStatus.DocumentKey.RemoveDocumentKeyPrefix());
            parameters.Add("RETXML", consultStatus.RetXml);
            parameters.Add("FILENAME_NG", consultStatus.FileName);
            parameters.Add("TRACKING_NG", consultStatus.Tracking);
            parameters.Add("STATUS", consultStatus.Status);
            parameters.Add("EMISSIONTYPE", formaEmissao);
            parameters.Add("MODEL", modelo);
            // A null, empty or whitespace-only CNPJStr is stored as NULL rather than as empty
            // text.
            parameters.Add("CNPJSTR", string.IsNullOrWhiteSpace(consultStatus?.CNPJStr) ? (object)DBNull.Value : consultStatus?.CNPJStr);
            // A null CNPJBase, CNPJOrdem or CNPJDV becomes DBNull.Value, so the column gets NULL
            // instead of a default value.
            parameters.Add("CNPJBASE", consultStatus?.CNPJBase ?? (object)DBNull.Value);
            parameters.Add("CNPJORDEM", consultStatus?.CNPJOrdem ?? (object)DBNull.Value);
            parameters.Add("CNPJDV", consultStatus?.CNPJDV ?? (object)DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd,
                parameters,
                false);
        }

        /// <summary>
        /// Updates the return XML, status and error description of an existing consult row found by
        /// its ID; as in the insert, RETXML is written uncompressed.
        /// </summary>
        public void UpdateSefazStatusConsult(SefazStatusConsultVO consultStatus)
        {
            string sqlCmd = @"UPDATE TBSEFAZSTATUSCONSULT SET RETXML = {0}RETXML, STATUS = {0}STATUS, DESCRIPTIONERROR = {0}DESCRIPTIONERROR WHERE ID = {0}ID";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("RETXML", consultStatus.RetXml);
            parameters.Add("STATUS", consultStatus.Status);
            parameters.Add("ID", consultStatus.Id);
            parameters.Add("DESCRIPTIONERROR", consultStatus.DescriptionError);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd,
                parameters,
                false);
        }

        /// <summary>
        /// Replaces only RETXML on one TBPROCESSDATA row, compressed with the encoding of the given
        /// job.
        /// </summary>
        public void SetProcessDataRetXml(int jobId, long processDataId, string xml)
        {
            string sqlCmd = @"UPDATE TBPROCESSDATA SET RETXML = {0}RETXML WHERE PROCESSDATAID = {0}PROCESSDATAID";
            Encoding compressionEncoding = EncodingManager.GetEncodingToCompress(jobId);

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("RETXML", Compression.Compress(xml, compressionEncoding));
            parameters.Add("PROCESSDATAID", processDataId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                                dbTransaction, 
                                                CommandType.Text,
                                                sqlCmd,
                                                parameters,
                                                false);
        }
        #endregion

        #region GetNRegEPEC
        /// <summary>
        /// Builds the EPEC registration text for a log document. The nested query walks from
        /// tblogdocumentstatus rows of kind EPECAuthorized to their process and then to its process
        /// data, and only the first RETXML returned is read. The result is number, space, date and
        /// time, or empty text when nothing matches or the XML has neither known shape.
        /// </summary>
        public string GetNRegEPEC(long logDocId)
        {
            string sqlCmd = "select RETXML from tbprocessdata where processdataid IN (select processdataid from tbprocess where processid IN (select processid from tblogdocumentstatus where kind = {0}KIND and logdocid = {0}LOGDOCID))";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("KIND", LogDocumentStatusEnum.EPECAuthorized.GetHashCode());
            parameters.Add("LOGDOCID", logDocId);

            DataSet dataSetRetXml = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCmd, parameters);

            if (dataSetRetXml.Tables[0].Rows.Count > 0)
            {
                // RETXML is stored compressed, so it is decompressed before any tag search.
                string retXml = Compression.DeCompress(Convert.ToString(dataSetRetXml.Tables[0].Rows[0]["RETXML"]));

                Oblato.Parser.XmlManipulation oXmlM = new Oblato.Parser.XmlManipulation();

                // Event responses hold an infEvento element; for them the protocol number and
                // event registration time are used.
                if (retXml.Contains("<infEvento"))
                {
                    string nProt = oXmlM.TagSeek(retXml, "nProt");

                    // Parsed with Convert.ToDateTime under the current culture; a value carrying a
                    // UTC offset is converted to the server's local time before formatting.
                    DateTime dhRegEvento = System.Convert.ToDateTime(oXmlM.TagSeek(retXml, "dhRegEvento"));

                    return string.Format("{0} {1}", nProt, dhRegEvento.ToString("dd/MM/yyyy HH:mm:ss"));

                }
                else if (retXml.Contains("nRegEPEC") && retXml.Contains("dhRegEPEC"))
                {
                    string nRegEPEC = oXmlM.TagSeek(retXml, "nRegEPEC");
                    string dhRegEPEC = oXmlM.TagSeek(retXml, "dhRegEPEC");

                    // Reorders a year-month-day value by fixed positions: characters 0–3 are the
                    // year, 5–6 the month, 8–9 the day, and everything from position 11 on is
                    // appended unchanged, so an offset suffix stays in the output. A dhRegEPEC
                    // shorter than 11 characters makes Substring throw.
                    return nRegEPEC + string.Format(" {0}/{1}/{2} {3}", dhRegEPEC.Substring(8, 2), dhRegEPEC.Substring(5, 2), dhRegEPEC.Substring(0, 4), dhRegEPEC.Substring(11));
                }
                else
                {
                    // Text that matches neither shape is returned only when shorter than 40
                    // characters; anything longer yields empty text.
                    if (retXml.Length < 40)
                        return retXml;

                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region GetPendingProcess
        /// <summary>
        /// Returns processes of one job still in NotProcessed status whose KIND is RegistryEvent
        /// when events is true and Registry otherwise, ordered by ascending PROCESSID. Each row is
        /// filled with the flag true and the whole list is decompressed before it is returned.
        /// </summary>
        public virtual List<NewProcessVO> GetPendingOriginalProcess(int jobID, bool events)
        {
            List<NewProcessVO> returnList = new List<NewProcessVO>();

            // The inner join drops any process whose PROCESSDATAID has no TBPROCESSDATA row.
            string sqlCmd = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           WHERE TP.PROCESSSTATUS = {0}PROCESSSTATUS 
                           AND TP.KIND = {0}KIND 
                           AND TP.JOBID = {0}JOBID
                           ORDER BY TP.PROCESSID ASC";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParam = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParam.Add("PROCESSSTATUS", NewProcessStatus.NotProcessed.GetHashCode());
            dbParam.Add("KIND", events ? ProcessorEnum.RegistryEvent.GetHashCode() : ProcessorEnum.Registry.GetHashCode());
            dbParam.Add("JOBID", jobID);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCmd, dbParam);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(row, processVO, true);
                returnList.Add(processVO);
            }

            return DeCompressProcessList(returnList);
        }
        /// <summary>
        /// Returns NotProcessed processes of one job whose kind is one of six consult, abort or
        /// adjust processors; the query does not join TBLOGDOCUMENT, so these rows need no log
        /// document.
        /// </summary>
        public virtual List<NewProcessVO> GetPendingProcessWithoutLogDocument(int jobID)
        {
            List<NewProcessVO> returnList = new List<NewProcessVO>();

            string sqlCmd = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           WHERE TP.PROCESSSTATUS = {0}PROCESSSTATUS AND
                                 TP.KIND IN ({0}NFECONSULT, {0}CTECONSULT, {0}NFEABORT, {0}CTEABORT, {0}NFEADJUST, {0}MDFEADJUST) AND
                                 TP.JOBID = {0}JOBID
                           ORDER BY TP.PROCESSID ASC";

            //Formata a string conforme o provider
            sqlCmd = string.Format(sqlCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParam = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParam.Add("PROCESSSTATUS", NewProcessStatus.NotProcessed.GetHashCode());
            dbParam.Add("NFECONSULT", ProcessorEnum.NFeConsult.GetHashCode());
            dbParam.Add("CTECONSULT", ProcessorEnum.CTeConsult.GetHashCode());
            dbParam.Add("NFEABORT", ProcessorEnum.NFeAbort.GetHashCode());
            dbParam.Add("CTEABORT", ProcessorEnum.CTeAbort.GetHashCode());
            dbParam.Add("NFEADJUST", ProcessorEnum.NFeAdjust.GetHashCode());
            dbParam.Add("MDFEADJUST", ProcessorEnum.MDFeAdjust.GetHashCode());
            dbParam.Add("JOBID", jobID);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCmd, dbParam);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(row, processVO, true);
                returnList.Add(processVO);
            }

            return DeCompressProcessList(returnList);
        }
        /// <summary>
        /// Loads the given processes together with the ACCESSKEY of their log document.
        /// processIDList is appended after IN as written, so it must carry its own parentheses,
        /// such as "(10, 11)". The inner join to TBLOGDOCUMENT leaves out processes with no
        /// matching log document.
        /// </summary>
        public virtual List<NewProcessVO> GetPendingReceptionProcess(string processIDList, bool isRecovery)
        {
            List<NewProcessVO> returnList = new List<NewProcessVO>();

            // Must run before the text is joined to the SQL; it throws for any character other
            // than digits, commas, parentheses and whitespace.
            EnsureIdList(processIDList);

            string sqlCmd = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.PROCESSID IN " + processIDList;

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCmd);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(row, processVO, isRecovery);
                returnList.Add(processVO);
            }

            return DeCompressProcessList(returnList);
        }
        /// <summary>
        /// Like GetPendingReceptionProcess but also joins TBEVENT by PROCESSDATAID and reads
        /// EVENTID, TPEVENTO and NSEQ. A process data row linked to several events yields one VO
        /// per event row, and processes without an event row are left out.
        /// </summary>
        public List<NewProcessVO> GetPendingEventsReceptionProcess(string processIDList, bool isRecovery)
        {
            List<NewProcessVO> returnList = new List<NewProcessVO>();

            EnsureIdList(processIDList);

            string sqlCmd = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID 
                           INNER JOIN TBEVENT TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                           WHERE TP.PROCESSID IN " + processIDList;

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCmd);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(row, processVO, isRecovery);
                returnList.Add(processVO);
            }

            return DeCompressProcessList(returnList);
        }

        /// <summary>
        /// Accepts only digits, commas, parentheses and whitespace. For example "(1, 2)" passes,
        /// while "(1;2)" throws ArgumentException at the ';'. Null returns at once, and empty text
        /// passes because the loop has nothing to check.
        /// </summary>
        private static void EnsureIdList(string idList)
        {
            if (idList == null)
                return;

            foreach (char character in idList)
            {
                if (!char.IsDigit(character) && character != ',' && character != '(' && character != ')' && !char.IsWhiteSpace(character))
                    throw new ArgumentException("Invalid id list.", "idList");
            }
        }
        #endregion

        #region RemoveProcess
        /// <summary>
        /// Deletes the TBLOGFILTERDOCUMENT rows of the process before the TBPROCESS row, so no
        /// filter rows are left pointing at a removed process id. The TBPROCESSDATA row is not
        /// removed here; RemoveProcessData deletes it separately.
        /// </summary>
        public void RemoveProcess(long processId)
        {
            string sqlCmd = @"DELETE FROM TBLOGFILTERDOCUMENT WHERE PROCESSID = " + processId;

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd);

            sqlCmd = @"DELETE FROM TBPROCESS WHERE PROCESSID = " + processId;

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd);
        }
        #endregion

        #region RemoveProcessData
        /// <summary>
        /// Deletes one TBPROCESSDATA row by id; the id is appended to the SQL text as a number.
        /// </summary>
        public void RemoveProcessData(long processDataId)
        {
            string sqlCmd = @"DELETE FROM TBPROCESSDATA WHERE PROCESSDATAID = " + processDataId;

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd);
        }
        #endregion

        #region RemoveLot
        /// <summary>
        /// Deletes one TBLOT row by id, with the id appended to the SQL text as a number.
        /// </summary>
        public void RemoveLot(long lotId)
        {
            string sqlCmd = @"DELETE FROM TBLOT WHERE LOTID = " + lotId;

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                dbTransaction,
                CommandType.Text,
                sqlCmd);
        }
        #endregion
    }
}
