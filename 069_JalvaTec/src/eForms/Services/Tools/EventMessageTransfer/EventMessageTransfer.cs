/*
 * Copies receipt messages for NF-e, CT-e and MDF-e events from TBEVENT into TBLOGDOCMESSAGE on a
 * background task, one document kind at a time. TransferMessages runs the NFe, CTe and MDFe
 * migrations in that order, skipping any kind whose Migrated flag is already set in the
 * ServiceTools configuration. Each migration opens a connection into the shared _conn field.
 * MigrateMessages then reads TBEVENT in blocks of the highest remaining EVENTIDs, looks up a
 * process id for each row, deletes any matching earlier message and inserts the new one, with one
 * transaction per block. After each committed block the lowest EVENTID reached is stored in the
 * configuration, so an interrupted run resumes below that id, and the Migrated flag is saved only
 * when a kind finishes without an exception.
 */
using System;
using System.Data;
using log4net;
using System.Threading.Tasks;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Tools.ToolsVO;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.VO.Datacenter;

namespace JalvaTec.eForms.Services.Tools.EventMessageTransfer
{
    public class EventMessageTransfer
    {
        /// <summary>
        /// Config service used both to load _config in the constructor and to persist it whenever a
        /// flag or LastId changes.
        /// </summary>
        private IConfigService _service;
        /// <summary>
        /// Holds the Migrated flags and per-kind LastId values; it is read once in the constructor,
        /// changed in place as migration progresses, and written back whole through
        /// _service.UpdateConfig each time.
        /// </summary>
        private ConfigToolsVO _config;
        private ILog _log;
        private IProvider _provider;
        /// <summary>
        /// _conn and _trans are set by the MigrateX methods and MigrateMessages and read by
        /// FindProcessId and DeletePreviousMessage instead of being passed as arguments. Those
        /// helpers work only while a migration holds an open connection, and two transfers running
        /// on one instance at once would overwrite each other's connection and transaction.
        /// </summary>
        private IDbConnection _conn;
        private IDbTransaction _trans;
        
        /// <summary>
        /// Construtor
        /// </summary>
        public EventMessageTransfer()
        {
            _provider = DatabaseContext.Instance.Provider;
            _log = LogFactory.Instance.GetLogger(LogFactory.ServiceTools);
            _service = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            // When the service returns no stored ServiceTools configuration, the null result is
            // replaced by a new ConfigToolsVO, and migration starts from whatever flags and LastId
            // values that object holds.
            _config = _service.GetConfig<ConfigToolsVO>(JalvaTec.Services.DAO.Core.ParametersType.ServiceTools) ?? new ConfigToolsVO();
        }

        /// <summary>
        /// Inicializa o método de migração em uma tarefa a parte.
        /// </summary>
        public void StartTransferMessages()
        {
            // Returns at once without waiting; the task is not kept, so callers cannot observe
            // completion, and failures inside each migration are caught and logged there rather
            // than surfacing here.
            Task.Factory.StartNew(TransferMessages);
        }

        /// <summary>
        /// Busca todos os eventos de NFe, CTe e MDFe da tabela TBEVENT e os insere na tabela TBLOGDOCMESSAGE
        /// </summary>
        private void TransferMessages()
        {
            // Each kind runs only when its flag is false; because every MigrateX catches its own
            // exceptions, a failure in NF-e does not stop CT-e and MDF-e from running.
            if (!_config.EventMessageTransferConfig.NFeMigrated)
                MigrateNFe();
            if (!_config.EventMessageTransferConfig.CTeMigrated)
                MigrateCTe();
            if (!_config.EventMessageTransferConfig.MDFeMigrated)
                MigrateMDFe();
        }

        /// <summary>
        /// Realiza a migração de mensagens de NFe de TBEVENT para TBLOGDOCMESSAGE
        /// </summary>
        private void MigrateNFe()
        {
            _log.Debug("Migrando mensagens de documentos NF-e:");
            try
            {
                // The connection goes into the _conn field because MigrateMessages and its helpers
                // use it from there; the using block disposes it even when MigrateMessages throws.
                using (_conn = _provider.CreateConnection(null))
                {
                    _conn.Open();
                    MigrateMessages(DocumentKindEnum.NFe);
                    _conn.Close();
                }
                // Reached only if MigrateMessages returned normally; after an exception the flag
                // stays false and the LastId saved for the last committed block makes the next run
                // resume from there.
                _config.EventMessageTransferConfig.NFeMigrated = true;
                _service.UpdateConfig(JalvaTec.Services.DAO.Core.ParametersType.ServiceTools, _config);
            }
            catch (Exception ex)
            {
                // Errors are logged at Debug level only and swallowed, so the task keeps going and
                // TransferMessages moves on to the next kind.
                _log.DebugFormat("Erro durante a migração de mensagens NF-e. Detalhes: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Realiza a migração de mensagens de CTe de TBEVENT para TBLOGDOCMESSAGE
        /// </summary>
        private void MigrateCTe()
        {
            // Same sequence as MigrateNFe, with the CT-e kind, flag and log text.
            _log.Debug("Migrando mensagens de documentos CT-e:");
            try
            {
                using (_conn = _provider.CreateConnection(null))
                {
                    _conn.Open();
                    MigrateMessages(DocumentKindEnum.CTe);
                    _conn.Close();
                }
                _config.EventMessageTransferConfig.CTeMigrated = true;
                _service.UpdateConfig(JalvaTec.Services.DAO.Core.ParametersType.ServiceTools, _config);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Erro durante a migração de mensagens CT-e. Detalhes: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Realiza a migração de mensagens de MDFe de TBEVENT para TBLOGDOCMESSAGE
        /// </summary>
        private void MigrateMDFe()
        {
            // Same sequence as MigrateNFe, with the MDF-e kind, flag and log text.
            _log.Debug("Migrando mensagens de documentos MDF-e:");
            try
            {
                using (_conn = _provider.CreateConnection(null))
                {
                    _conn.Open();
                    MigrateMessages(DocumentKindEnum.MDFe);
                    _conn.Close();
                }
                _config.EventMessageTransferConfig.MDFeMigrated = true;
                _service.UpdateConfig(JalvaTec.Services.DAO.Core.ParametersType.ServiceTools, _config);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Erro durante a migração de mensagens MDF-e. Detalhes: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Retorna uma query que seleciona mensagens da TBEVENT a serem transferidas para a TBLOGDOCMESSAGE
        /// </summary>
        /// <param name="kind">Tipo de documento (NFe, CTe ou MDFe)</param>
        /// <param name="blockSize">Número de mensagens selecionadas</param>
        private string GetSelectString(DocumentKindEnum kind, int blockSize)
        {
            string eventClause = null;
            string selectString = null;
            
            //Filtra por tipo de documento
            switch (kind)
            {
                case DocumentKindEnum.NFe:
                    // The TPEVENTO codes pick this kind's events from TBEVENT; each code listed
                    // must be handled by GetProcessKindForEvent, otherwise a row of that type
                    // throws and rolls back its whole block.
                    eventClause = "AND EVT.TPEVENTO IN (0,1,2,3,4,5,13,14,15,16,17,18,19,20,21,22)";
                    // Rows are read in descending EVENTID order and LastId holds the lowest id
                    // already migrated, so the next block starts strictly below it; for example
                    // LastId 4001 adds EVENTID < 4001. A LastId of 0 means nothing was saved yet
                    // and no bound is added.
                    if (_config.EventMessageTransferConfig.NFeLastId > 0)
                        eventClause += " AND EVT.EVENTID < " + _config.EventMessageTransferConfig.NFeLastId;
                    break;
                case DocumentKindEnum.CTe:
                    eventClause = "AND EVT.TPEVENTO IN (8,9,10,11)";
                    if (_config.EventMessageTransferConfig.CTeLastId > 0)
                        eventClause += " AND EVT.EVENTID < " + _config.EventMessageTransferConfig.CTeLastId;
                    break; ;
                case DocumentKindEnum.MDFe:
                    eventClause = "AND EVT.TPEVENTO IN (6,7,12)";
                    if (_config.EventMessageTransferConfig.MDFeLastId > 0)
                        eventClause += " AND EVT.EVENTID < " + _config.EventMessageTransferConfig.MDFeLastId;
                    break; ;
                // For any other kind eventClause stays null, which String.Format writes as an
                // empty string, leaving only the CSTAT filter.
                default:
                    break;
            }

            // The row limit must come after sorting so each block holds the highest remaining
            // EVENTIDs. Each engine spells this differently: TOP on SQL Server, FIRST on Informix,
            // and ROWNUM outside an ordered subquery on Oracle, because ROWNUM in the same query
            // would cut rows before ORDER BY runs; LIMIT on MySQL.
            if (_provider is JalvaTec.Core.DAL.SQLServer.SQLServerProvider)
            {
                // {0} is the row limit, {1} the Receipt MessageType hash code emitted as a
                // constant MSGTYPE column, and {2} the kind filter built above; CSTAT IS NOT NULL
                // keeps only events that have a status code to copy into MSGCODE.
                selectString = String.Format(@"SELECT TOP {0}
                                            EVT.EVENTID,
	                                        EVT.LOGDOCID, 	                            
	                                        EVT.DHREGEVENTO AS MSGDATE, 
	                                        EVT.CSTAT AS MSGCODE,
	                                        EVT.TPEVENTO,
	                                        EVT.PROCESSDATAID,
	                                        {1} AS MSGTYPE
                                        FROM 
	                                        TBEVENT EVT
                                        WHERE 
	                                        EVT.CSTAT IS NOT NULL {2} ORDER BY EVT.EVENTID DESC", blockSize, MessageType.Receipt.GetHashCode(), eventClause);
            }
            else if (_provider is JalvaTec.Core.DAL.Oracle.OracleProvider)
            {
                selectString = String.Format(@"SELECT EVENTID, LOGDOCID, MSGDATE, MSGCODE, TPEVENTO, PROCESSDATAID, MSGTYPE FROM 
                                        (
                                            SELECT EVT.EVENTID, EVT.LOGDOCID, EVT.DHREGEVENTO AS MSGDATE, EVT.CSTAT AS MSGCODE, EVT.TPEVENTO, EVT.PROCESSDATAID, {1} AS MSGTYPE
                                            FROM 
	                                            TBEVENT EVT
                                            WHERE 
	                                            EVT.CSTAT IS NOT NULL {2} ORDER BY EVT.EVENTID DESC
                                        ) 
                                        WHERE ROWNUM <= {0} ORDER BY EVENTID DESC", blockSize, MessageType.Receipt.GetHashCode(), eventClause);
            }
            else if (_provider is JalvaTec.Core.DAL.Informix.InformixProvider)
            {
                selectString = String.Format(@"SELECT FIRST {0}
                                            EVT.EVENTID,
	                                        EVT.LOGDOCID, 	                            
	                                        EVT.DHREGEVENTO AS MSGDATE, 
	                                        EVT.CSTAT AS MSGCODE,
	                                        EVT.TPEVENTO,
	                                        EVT.PROCESSDATAID,
	                                        {1} AS MSGTYPE
                                        FROM 
	                                        TBEVENT EVT
                                        WHERE 
	                                        EVT.CSTAT IS NOT NULL {2} ORDER BY EVT.EVENTID DESC", blockSize, MessageType.Receipt.GetHashCode(), eventClause);
            }
            else if (_provider is JalvaTec.Core.DAL.MySql.MySqlProvider)
            {
                selectString = String.Format(@"SELECT EVT.EVENTID, EVT.LOGDOCID, EVT.DHREGEVENTO AS MSGDATE, EVT.CSTAT AS MSGCODE, EVT.TPEVENTO, EVT.PROCESSDATAID, {1} AS MSGTYPE
                                        FROM TBEVENT EVT
                                        WHERE EVT.CSTAT IS NOT NULL {2} ORDER BY EVT.EVENTID DESC LIMIT {0}", blockSize, MessageType.Receipt.GetHashCode(), eventClause);
            }
            // If the provider is none of the four engines tested above, selectString is still null
            // here.
            return selectString;
        }

        /// <summary>
        /// Runs a block loop on the open _conn: select up to blockSize rows, then for each row
        /// build a LogDocMessageDTO, delete any matching earlier message and insert it, committing
        /// the block and saving progress before selecting the next block. An exception on any row
        /// rolls back that block and propagates to the MigrateX caller.
        /// </summary>
        private void MigrateMessages(DocumentKindEnum kind)
        {
            int blockSize = 1000;
            // The {0} placeholders become the provider's parameter prefix, so the statement's
            // names match the parameters added by name in the row loop.
            string insertString = String.Format(@"INSERT INTO TBLOGDOCMESSAGE (LOGDOCID, PROCESSID, MSGDATE, MSGCODE, MSGSTATUSID, KIND, MSGDESCRIPTION, MSGTYPE)
                                        VALUES ({0}LOGDOCID, {0}PROCESSID, {0}MSGDATE, {0}MSGCODE, {0}MSGSTATUSID, {0}KIND, {0}MSGDESCRIPTION, {0}MSGTYPE)", _provider.DBParameterPrefix());
            long lastId = 0;
            // The block select runs in its own short transaction that is committed right away,
            // separate from the write transaction opened for each block.
            _trans = _provider.BeginTransaction(_conn);
            DataSet data = DataBaseHelper.ExecuteDataSet(_conn, _trans, CommandType.Text, GetSelectString(kind, blockSize));
            _trans.Commit();
            //Faz o loop para carregar todos os registros da tabela
            while (data.Tables[0] != null && data.Tables[0].Rows.Count > 0)
            {
                _trans = _provider.BeginTransaction(_conn);

                foreach(DataRow row in data.Tables[0].Rows)
                {
                    // Set before the try so it tracks every row reached; with descending order,
                    // after a full pass it holds the lowest EVENTID of the block, e.g. 4001 for a
                    // block of ids 5000 down to 4001.
                    lastId = Convert.ToInt64(row["EVENTID"]);

                    try
                    {
                        // TPEVENTO is cast straight to EventEnum; GetProcessKindForEvent then
                        // turns it into the TBPROCESS KIND used to find the process id, and throws
                        // for a value it does not map.
                        EventEnum eventKind = (EventEnum)Convert.ToInt32(row["TPEVENTO"]);
                        // Convert.ToInt64 and Convert.ToDateTime throw on DBNull, so a NULL
                        // LOGDOCID, PROCESSDATAID or MSGDATE aborts the block like any other
                        // error. Every migrated message gets the success status, no description
                        // and the Receipt type.
                        LogDocMessageDTO message = new LogDocMessageDTO
                        {
                            LogDocId = Convert.ToInt64(row["LOGDOCID"]),
                            ProcessDataId = Convert.ToInt64(row["PROCESSDATAID"]),
                            ProcessId = FindProcessId(Convert.ToInt64(row["LOGDOCID"]), Convert.ToInt64(row["PROCESSDATAID"]), GetProcessKindForEvent(eventKind)),
                            MsgDate = Convert.ToDateTime(row["MSGDATE"]),
                            MsgCode = Convert.ToInt32(row["MSGCODE"]),
                            MsgStatusId = StatusMessages.Sucesso.GetHashCode(),
                            MsgDescription = null,
                            MsgType = MessageType.Receipt
                        };
                        
                        // Maps the document kind to the MessageFactoryType stored in KIND; for any
                        // other kind Kind keeps its default value.
                        switch (kind)
                        {
                            case DocumentKindEnum.NFe:
                                message.Kind = MessageFactoryType.NFe;
                                break;
                            case DocumentKindEnum.CTe:
                                message.Kind = MessageFactoryType.CTe;
                                break;
                            case DocumentKindEnum.MDFe:
                                message.Kind = MessageFactoryType.MDFe;
                                break;
                            default:
                                break;
                        }

                        // Runs inside the same block transaction before the insert, so re-running
                        // a block after a failure, or meeting an equivalent message already
                        // present, does not leave two copies.
                        DeletePreviousMessage(message, kind);
                        DataBaseParameters parameters = new DataBaseParameters(_provider);
                        parameters.Add("LOGDOCID", message.LogDocId);
                        parameters.Add("PROCESSID", message.ProcessId);
                        parameters.Add("MSGDATE", message.MsgDate);
                        parameters.Add("MSGCODE", message.MsgCode);
                        parameters.Add("MSGSTATUSID", message.MsgStatusId);
                        // Enum values are stored through GetHashCode, the same way
                        // DeletePreviousMessage and the select build their numeric KIND and
                        // MSGTYPE values, so the delete matches what this insert writes.
                        parameters.Add("KIND", message.Kind.GetHashCode());
                        parameters.Add("MSGDESCRIPTION", message.MsgDescription);
                        parameters.Add("MSGTYPE", message.MsgType.GetHashCode());
                        DataBaseHelper.ExecuteNonQuery(_conn, _trans, CommandType.Text, insertString, parameters, false);
                    }
                    catch 
                    {
                        // Undoes every delete and insert made so far in this block; the rethrow
                        // skips SaveMigrationState, so LastId still points at the previous
                        // committed block and these rows are retried on the next run.
                        _trans.Rollback();
                        throw;
                    }
                }

                // Order matters: the block is committed, then SaveMigrationState updates _config
                // with the new lastId, and only then does GetSelectString read that value;
                // selecting before saving would return the same block again and never leave the
                // loop.
                _trans.Commit();
                SaveMigrationState(kind, lastId);
                _trans = _provider.BeginTransaction(_conn);
                data = DataBaseHelper.ExecuteDataSet(_conn, _trans, CommandType.Text, GetSelectString(kind, blockSize));
                _trans.Commit();
            }
            // Writes the same LastId as the last pass; when the first select found no rows, lastId
            // is still 0 and is stored as 0, which GetSelectString treats as no bound.
            SaveMigrationState(kind, lastId);
            _log.DebugFormat("Migração de mensagens de documentos {0} finalizada.", kind);
        }

        /// <summary>
        /// Writes lastId into the field for the given kind and persists the whole configuration at
        /// once, so the saved resume point matches the last committed block; an unknown kind throws
        /// before anything is written.
        /// </summary>
        private void SaveMigrationState(DocumentKindEnum kind, long lastId)
        {
            switch (kind)
            {
                case DocumentKindEnum.NFe:
                    _config.EventMessageTransferConfig.NFeLastId = lastId;
                    break;
                case DocumentKindEnum.CTe:
                    _config.EventMessageTransferConfig.CTeLastId = lastId;
                    break;
                case DocumentKindEnum.MDFe:
                    _config.EventMessageTransferConfig.MDFeLastId = lastId;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("kind");
            }
            _service.UpdateConfig(JalvaTec.Services.DAO.Core.ParametersType.ServiceTools, _config);
        }

        /// <summary>
        /// Returns the highest PROCESSID in TBPROCESS for the given document, process data and
        /// process kind, using the current _conn and _trans of the running block. No matching row
        /// gives 0, and so does a value that does not parse as a long, including a DBNull, whose
        /// text is empty.
        /// </summary>
        private long FindProcessId(long logDocId, long processDataId, int kind)
        {
            long result = 0;
            string selectString = string.Empty;
            
            if (_provider is JalvaTec.Core.DAL.SQLServer.SQLServerProvider)
            {
                // Each branch keeps one row after ORDER BY PROCESSID DESC in its engine's own
                // syntax, the same way GetSelectString limits its blocks.
                selectString = String.Format(@"SELECT TOP 1 PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND PROCESSDATAID = {0}PROCESSDATAID AND KIND = {0}KIND ORDER BY PROCESSID DESC", _provider.DBParameterPrefix());
            }
            else if (_provider is JalvaTec.Core.DAL.Oracle.OracleProvider)
            {
                selectString = String.Format(@"SELECT PROCESSID FROM (SELECT PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND PROCESSDATAID = {0}PROCESSDATAID AND KIND = {0}KIND ORDER BY PROCESSID DESC) WHERE ROWNUM = 1", _provider.DBParameterPrefix());
            }
            else if (_provider is JalvaTec.Core.DAL.Informix.InformixProvider)
            {
                selectString = String.Format(@"SELECT FIRST 1 PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND PROCESSDATAID = {0}PROCESSDATAID AND KIND = {0}KIND ORDER BY PROCESSID DESC", _provider.DBParameterPrefix());
            }
            else if (_provider is JalvaTec.Core.DAL.MySql.MySqlProvider)
            {
                selectString = String.Format(@"SELECT PROCESSID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND PROCESSDATAID = {0}PROCESSDATAID AND KIND = {0}KIND ORDER BY PROCESSID DESC LIMIT 1", _provider.DBParameterPrefix());
            }

            DataBaseParameters parameters = new DataBaseParameters(_provider);
            parameters.Add("LOGDOCID", logDocId);
            parameters.Add("PROCESSDATAID", processDataId);
            parameters.Add("KIND", kind);
            object obj = DataBaseHelper.ExecuteScalar(_conn, _trans, CommandType.Text, selectString, parameters);
            if (obj == null)
                return 0;
            else
            {
                long.TryParse(obj.ToString(), out result);
                return result;
            }
        }

        /// <summary>
        /// Deletes earlier TBLOGDOCMESSAGE rows equal to the message on document, code, status,
        /// type, process and kind whose date lies within one minute on either side, so small
        /// timestamp differences still match; e.g. MsgDate 10:00:30 covers 09:59:30 to 10:01:30
        /// inclusive.
        /// </summary>
        private void DeletePreviousMessage(LogDocMessageDTO message, DocumentKindEnum kind)
        {
            string deleteString = @"DELETE FROM TBLOGDOCMESSAGE WHERE 
                                        LOGDOCID = {0}LOGDOCID 
                                        AND MSGCODE = {0}MSGCODE 
                                        AND MSGSTATUSID = {0}MSGSTATUSID
                                        AND MSGTYPE = {0}MSGTYPE
                                        AND MSGDATE <= {0}DATEMAX
                                        AND MSGDATE >= {0}DATEMIN
                                        AND PROCESSID = {0}PROCESSID";
            
            // For the three kinds MigrateX passes, the KIND filter is always added, limiting the
            // delete to this document kind's messages.
            if (kind.IsEqualsAny(DocumentKindEnum.NFe, DocumentKindEnum.CTe, DocumentKindEnum.MDFe))
            {
                deleteString += " AND KIND = {0}KIND";
            }

            DataBaseParameters parameters = new DataBaseParameters(_provider);
            parameters.Add("LOGDOCID", message.LogDocId);
            parameters.Add("MSGCODE", message.MsgCode);
            parameters.Add("MSGSTATUSID", message.MsgStatusId);
            parameters.Add("MSGTYPE", message.MsgType.GetHashCode());
            parameters.Add("DATEMAX", message.MsgDate.AddMinutes(1));
            parameters.Add("DATEMIN", message.MsgDate.AddMinutes(-1));

            switch (kind)
            {
                case DocumentKindEnum.NFe:
                    parameters.Add("KIND", MessageFactoryType.NFe.GetHashCode());
                    break;
                case DocumentKindEnum.CTe:
                    parameters.Add("KIND", MessageFactoryType.CTe.GetHashCode());
                    break;
                // Any kind other than NFe and CTe maps to the MDF-e message kind.
                default:
                    parameters.Add("KIND", MessageFactoryType.MDFe.GetHashCode());
                    break;
            }

            parameters.Add("PROCESSID", message.ProcessId);
            // Format runs after the KIND clause is appended so its placeholder also gets the
            // prefix; before this point deleteString still holds literal {0} markers.
            deleteString = string.Format(deleteString, _provider.DBParameterPrefix());
            // Executes in the block transaction, so it is rolled back together with the inserts if
            // a later row in the block fails.
            DataBaseHelper.ExecuteNonQuery(_conn, _trans, CommandType.Text, deleteString, parameters, false);
        }

        /// <summary>
        /// Translates an event type into the ProcessorEnum hash code stored as KIND in TBPROCESS,
        /// which FindProcessId filters on. Any event not listed throws ArgumentOutOfRangeException,
        /// which in MigrateMessages rolls back the current block and ends that kind's migration.
        /// </summary>
        private int GetProcessKindForEvent(EventEnum eventKind)
        {
            switch (eventKind)
            {
                case EventEnum.NFeCCe:
                    return ProcessorEnum.NFeCCe.GetHashCode();
                case EventEnum.NFeCanc:
                    return ProcessorEnum.NFeCancelEvent.GetHashCode();
                case EventEnum.NFeOperationConfirm:
                    return ProcessorEnum.NFeOperationConfirmEvent.GetHashCode();
                case EventEnum.NFeOperationKnowledge:
                    return ProcessorEnum.NFeOperationKnowledgeEvent.GetHashCode();
                case EventEnum.NFeOperationUnknown:
                    return ProcessorEnum.NFeOperationUnknownEvent.GetHashCode();
                case EventEnum.NFeOperationNotConfirmed:
                    return ProcessorEnum.NFeOperationNotConfirmedEvent.GetHashCode();
                case EventEnum.MDFeCancel:
                    return ProcessorEnum.MDFeCancelEvent.GetHashCode();
                case EventEnum.MDFeClosing:
                    return ProcessorEnum.MDFeCloseEvent.GetHashCode();
                case EventEnum.CTeCanc:
                    return ProcessorEnum.CTeCancEvent.GetHashCode();
                case EventEnum.CTeCCe:
                    return ProcessorEnum.CTeCCeEvent.GetHashCode();
                case EventEnum.CTeEPEC:
                    return ProcessorEnum.CTeEPECEvent.GetHashCode();
                case EventEnum.CTeMultimodal:
                    return ProcessorEnum.CTeMultimodalEvent.GetHashCode();
                case EventEnum.MDFeConductorInclusion:
                    return ProcessorEnum.MDFeConductorInclusionEvent.GetHashCode();
                case EventEnum.MDFeTransportPayment:
                    return ProcessorEnum.MDFeTransportPaymentEvent.GetHashCode();
                case EventEnum.MDFeDFeInclusion:
                    return ProcessorEnum.MDFeDFeInclusionEvent.GetHashCode();
                case EventEnum.NFeEPEC:
                    return ProcessorEnum.NFeEPECEvent.GetHashCode();
                case EventEnum.NFeRequestOfExtensionFirstTime:
                    return ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent.GetHashCode();
                case EventEnum.NFeRequestOfExtensionSecondTime:
                    return ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent.GetHashCode();
                case EventEnum.NFeCancelOfRequestOfExtensionFirstTime:
                    return ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent.GetHashCode();
                case EventEnum.NFeCancelOfRequestOfExtensionSecondTime:
                    return ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent.GetHashCode();
                case EventEnum.NFeResponseOfRequestOfExtensionFirstTime:
                    return ProcessorEnum.NFeResponseOfRequestOfExtensionFirstTimeEvent.GetHashCode();
                case EventEnum.NFeResponseOfRequestOfExtensionSecondTime:
                    return ProcessorEnum.NFeResponseOfRequestOfExtensionSecondTimeEvent.GetHashCode();
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime:
                    return ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTimeEvent.GetHashCode();
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime:
                    return ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTimeEvent.GetHashCode();
                case EventEnum.CTeServiceDeliveryInDisagreement:
                    return ProcessorEnum.CTeServiceDeliveryInDisagreementEvent.GetHashCode();
                case EventEnum.CTeCancelServiceDeliveryInDisagreement:
                    return ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent.GetHashCode();
                case EventEnum.CTeInsuccess:
                    return ProcessorEnum.CTeInsuccessEvent.GetHashCode();
                case EventEnum.CTeCancelInsuccess:
                    return ProcessorEnum.CTeCancelInsuccessEvent.GetHashCode();
                case EventEnum.CTePaymentLink:
                    return ProcessorEnum.CTePaymentLinkEvent.GetHashCode();
                case EventEnum.CTeCancelPaymentLink:
                    return ProcessorEnum.CTeCancelPaymentLinkEvent.GetHashCode();
                case EventEnum.NFePaymentLink:
                    return ProcessorEnum.NFePaymentLinkEvent.GetHashCode();
                default:
                    throw new ArgumentOutOfRangeException("eventKind");
            }
        }
    }
}
