/*
 * Wraps IColdDAO calls for the cold document store. Most methods follow one pattern: get the
 * provider from GetProvider, create a connection, get a DAO for it, give the DAO that same
 * provider, then delegate. Reads use no transaction, while InsertRequestDocument and
 * DeleteDownloadRequest open the connection and commit a transaction. Several methods take the
 * table name from ConnectionData.tablename, which is instance state that must be set first.
 * InsertNullifyDocumentInCold is the main workflow: for each item it checks for duplicates, fills
 * parameters, inserts into the "_INUT" table, updates connector status, commits and requests cold
 * file generation, and it records failures in filesToUnprocess.
 */
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

internal partial class ColdServiceImpl : IColdService, IBusinessService
{
    private static object stateObject = new object();
    private static readonly string[] SpecialFields = new string[1]
    {
        "EXTRADOCS"
    };
    private List<string> _validLayouts = new List<string>();
    private Oblato.Parser.XmlManipulation xmap = new Oblato.Parser.XmlManipulation();
    /// <summary>
    /// Culture with pt-BR rules, in which the comma is the decimal separator.
    /// </summary>
    private IFormatProvider brProvider = (IFormatProvider) new CultureInfo("pt-BR");
    /// <summary>
    /// Both services are fetched from ConnectorServiceFactory when the instance is built.
    /// UpdateConnectorStatus relies on them.
    /// </summary>
    private ILogDocumentService _logDocumentService = (ILogDocumentService) ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
    private IProcessService _processService = (IProcessService) ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

    /// <summary>
    /// A read: the DAO gets the provider that created its connection before it is called. No
    /// transaction is opened.
    /// </summary>
    public bool HasRequestStatus(long requestId, RequestStatus status)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.HasRequestStatus(requestId, status);
        }
    }

    /// <summary>
    /// A write: the connection is opened explicitly and the DAO is bound to a transaction. If the
    /// DAO throws, the commit is skipped and disposing the connection ends the block.
    /// </summary>
    public void InsertRequestDocument(ColdRequestDocumentVO document)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            provider.OpenConnection(connection);
            IDbTransaction transaction = provider.BeginTransaction(connection);
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection, transaction);
            dao.DBProvider = provider;
            dao.InsertRequestDocument(document);
            provider.CommitTransaction(transaction);
        }
    }

    /// <summary>
    /// The table comes from ConnectionData.tablename. RetrieveAllDocumentPages, GetOIDs and
    /// GetProcInutByID depend on the same state.
    /// </summary>
    public DataSet GetColdRegisterValues(long OID, List<string> columnsToRetrieve)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.GetColdRegisterValues(this.ConnectionData.tablename, OID, columnsToRetrieve);
        }
    }

    public List<DocumentPage> RetrieveAllDocumentPages(long OID, string fdfColumn)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.RetrieveAllDocumentPages(OID, fdfColumn, this.ConnectionData.tablename);
        }
    }

    public DataSet GetOIDs(DateTime minEmissionDate)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.GetOIDs(this.ConnectionData.tablename, minEmissionDate);
        }
    }

    public void DeleteDownloadRequest(long requestId)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            provider.OpenConnection(connection);
            IDbTransaction transaction = provider.BeginTransaction(connection);
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection, transaction);
            dao.DBProvider = provider;
            dao.DeleteDownloadRequest(requestId);
            provider.CommitTransaction(transaction);
        }
    }

    public DataSet GetExtraFields(long oid, string fields, string tableName)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.GetExtraFields(oid, fields, tableName);
        }
    }

    /// <summary>
    /// Each query parameter is built as an Input parameter whose value is its Text string. Kind is
    /// cast directly to DbType, so its number must match the DbType member intended. An empty
    /// ParametersList runs the query with no parameters.
    /// </summary>
    public DataSet ExecuteSelectCSVQuery(CSVQueryVO CSVQuery)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            DataBaseParameters baseParameters = new DataBaseParameters();
            foreach (JalvaTec.eForms.VO.Cold.Parameter queryParameter in CSVQuery.ParametersList)
            {
                IDataParameter parameter = provider.CreateParameter(queryParameter.Name, queryParameter.Value.Text, ParameterDirection.Input, (DbType) queryParameter.Kind);
                baseParameters.Add(parameter);
            }
            return dao.ExecuteSelectQueryWithParameters(CSVQuery.Query.Text, baseParameters);
        }
    }

    /// <summary>
    /// Builds parameters the same way as ExecuteSelectCSVQuery, but runs the report query's text.
    /// </summary>
    public DataSet ExecuteSelectReportQuery(ReportQueryVO reportQuery)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            DataBaseParameters baseParameters = new DataBaseParameters();
            foreach (JalvaTec.eForms.VO.Cold.Parameter queryParameter in reportQuery.ParametersList)
            {
                IDataParameter parameter = provider.CreateParameter(queryParameter.Name, queryParameter.Value.Text, ParameterDirection.Input, (DbType) queryParameter.Kind);
                baseParameters.Add(parameter);
            }
            return dao.ExecuteSelectQueryWithParameters(reportQuery.Query.Text, baseParameters);
        }
    }

    /// <summary>
    /// Returns the metadata fields ready for display: ordered by Order, deduplicated by database
    /// name, without BLOB or LONGTEXT columns, and lowercased for Informix. The lowercasing changes
    /// the field objects in metadata itself. Any failure, including a null argument, is turned into
    /// a BusinessException carrying a Portuguese message, and the original exception is discarded.
    /// </summary>
    public List<ColdFieldVO> LoadVisibleColumns(ColdMetadataVO metadata, ColdConnectionVO conn)
    {
        List<ColdFieldVO> visibleColumns = new List<ColdFieldVO>();
        try
        {
            IDictionary<string, object> seenNames = new Dictionary<string, object>();
            List<ColdFieldVO> orderedFields = new List<ColdFieldVO>();
            // A hidden identifier column named OID always comes first. Because of this, a metadata
            // field also named OID is later skipped as a duplicate.
            orderedFields.Add(new ColdFieldVO()
            {
                IsIdentifier = true,
                visible = false,
                databaseName = "OID"
            });
            // For each index from 0 to Count-1, every field whose Order equals that index is
            // appended. Example: A(Order 1), B(Order 0), C(Order 5) with Count 3 yields OID, B, A.
            // C is dropped because 5 is never reached, and two fields sharing an Order both stay,
            // in list order.
            for (int index = 0; index < metadata.fields.Count; ++index)
            {
                foreach (ColdFieldVO field in metadata.fields)
                {
                    if (field.Order == index)
                        orderedFields.Add(field);
                }
            }
            foreach (ColdFieldVO column in orderedFields)
            {
                // The first field with a given name wins. The check runs before lowercasing, so it
                // is case-sensitive, and it runs before the type filter, so a BLOB seen first
                // still hides later fields of the same name.
                if (seenNames.ContainsKey(column.databaseName))
                    continue;
                seenNames.Add(column.databaseName, null);
                if (column.type != FieldType.BLOB && column.type != FieldType.LONGTEXT)
                {
                    if (conn.providerKind == DBProviders.Informix)
                        column.databaseName = column.databaseName.ToLower();
                    visibleColumns.Add(column);
                }
            }
            seenNames.Clear();
            seenNames = null;
        }
        catch (IOException ex)
        {
            throw new BusinessException("Um erro ocorreu ao carregar os campos para exibição.");
        }
        catch (XmlException ex)
        {
            // Only an XmlException gets this separate message. IOException and all other
            // exceptions share the generic one.
            throw new BusinessException("Um ou mais campos não estão de acordo\\ncom o padrão e não foram carregados.");
        }
        catch (Exception ex)
        {
            throw new BusinessException("Um erro ocorreu ao carregar os campos para exibição.");
        }
        return visibleColumns;
    }

    public DataSet GetXmlAdditionalData(string documentKey, string tableName)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.GetXmlAdditionalData(documentKey, tableName);
        }
    }

    /// <summary>
    /// The event methods below take the table name from the caller, not from ConnectionData.
    /// </summary>
    public IList<ColdNFeEventVO> FindEventsByOid(long oId, string coldTableName)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.FindEventsByOid(oId, coldTableName);
        }
    }

    public bool EVTHasImgCom(long EventId, string tableName)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.EVTHasImgCom(EventId, tableName);
        }
    }

    public byte[] GetImgFromDeliveryReceiptEvent(
        long oId,
        string coldTableName,
        int tpEvento,
        int nSeq)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.GetImgFromDeliveryReceiptEvent(oId, coldTableName, tpEvento, nSeq);
        }
    }

    public bool HaveEventsByOid(long oId, string coldTableName)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.HaveEventsByOid(oId, coldTableName);
        }
    }

    /// <summary>
    /// All OIDs are passed to the DAO in one call.
    /// </summary>
    public bool HaveEventsByOid(string coldTableName, params long[] oId)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.HaveEventsByOid(coldTableName, oId);
        }
    }

    public DataSet GetEventsSummary(string coldTableName, List<string> docKeys)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.GetEventsSummary(coldTableName, docKeys);
        }
    }

    public ColdNFeEventVO FindEventById(long eventId, string coldTableName)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.FindEventById(eventId, coldTableName);
        }
    }

    /// <summary>
    /// Each item is processed with its own connection and transaction, so an item committed earlier
    /// stays committed when a later one fails. filesToUnprocess collects the names of files to move
    /// aside. When throwExceptionForEachItem is true, the first failure stops the loop.
    /// </summary>
    public void InsertNullifyDocumentInCold(
        ColdConnectionVO coldConnection,
        ColdMetadataVO metadata,
        List<InsertProcessVO> toProcess,
        IDictionary<string, string> filesToUnprocess,
        bool throwExceptionForEachItem)
    {
        ILog logger = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
        IProvider provider = this.GetProvider();
        // One parameter set is created for the whole loop. Each item overwrites its values, and
        // each command is built from it.
        DataBaseParameters parameters = new DataBaseParameters(provider);
        foreach (InsertProcessVO insert in toProcess)
        {
            using (IDbConnection connection = provider.CreateConnection())
            {
                logger.Debug("Abrindo conexão com o banco.");
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);
                IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection, transaction);
                dao.DBProvider = provider;
                using (IDbCommand command = dao.CreateNullifyParameters(parameters, coldConnection))
                {
                    logger.Debug("Iniciando processamento de arquivo de inutilização: " + insert.FileName);
                    try
                    {
                        // A positive id means a row with the same CNPJ, number range, series and
                        // model already exists. In that case nothing is written and no commit
                        // happens, but the file is still marked unprocessed and the connector
                        // status is still updated.
                        long nullifyId = dao.GetNullifyID(coldConnection.tablename + "_INUT", insert.NullifyFields.Cnpj, insert.NullifyFields.NNFIni, insert.NullifyFields.NNFEnd, insert.NullifyFields.Serie, insert.NullifyFields.Model);
                        if (nullifyId > 0L)
                        {
                            logger.ErrorFormat("A inutilização já está inserido na tabela de eventos. O arquivo {0} foi movido para a pasta de documentos não processados", insert.FileName);
                            // The indexer is used, so a repeated file name overwrites its entry
                            // instead of throwing.
                            filesToUnprocess[insert.FileName] = insert.FileName;
                            this.UpdateConnectorStatus(insert.LogDocId, insert.ProcessId);
                        }
                        else
                        {
                            CNPJCPFAlfanumerico alphanumericCnpj = HelperXml.GetParamsCNPJAlfa(insert.NullifyFields.Cnpj);
                            // The numeric CNPJ slot (index 2) always receives 0. The value is kept
                            // in slot 11, which holds the alphanumeric string, or the raw Cnpj
                            // when that string is blank. The index order must match the command
                            // built by CreateNullifyParameters.
                            long cnpj = 0;
                            parameters[0].Value = insert.NullifyFields.CUf;
                            parameters[1].Value = insert.NullifyFields.Year;
                            parameters[2].Value = cnpj;
                            parameters[3].Value = insert.NullifyFields.Model;
                            parameters[4].Value = insert.NullifyFields.Serie;
                            parameters[5].Value = insert.NullifyFields.NNFIni;
                            parameters[6].Value = insert.NullifyFields.NNFEnd;
                            parameters[7].Value = insert.NullifyFields.xJust;
                            parameters[8].Value = insert.NullifyFields.DhReceive;
                            parameters[9].Value = insert.NullifyFields.NProt;
                            parameters[10].Value = this.CompactDocument(insert.XmlDocument);
                            parameters[11].Value = string.IsNullOrWhiteSpace(alphanumericCnpj.CnpjStr) ? insert.NullifyFields.Cnpj : alphanumericCnpj.CnpjStr;
                            int affectedRows = dao.ExecuteNullifyInsertCommand(command, parameters, coldConnection.tablename + "_INUT");
                            // If zero rows are affected, the file is marked unprocessed, but the
                            // transaction is still committed and a generator request is still
                            // made.
                            if (affectedRows > 0)
                            {
                                logger.Debug("Inutilização inserida no banco: " + insert.FileName);
                                this.UpdateConnectorStatus(insert.LogDocId, insert.ProcessId);
                            }
                            else
                            {
                                logger.Debug("Inutilização não foi inserida no banco: " + insert.FileName);
                                filesToUnprocess[insert.FileName] = insert.FileName;
                            }
                            logger.Debug("Confirmando inserções da inutilização (Commit).");
                            provider.CommitTransaction(transaction);
                            // The generator request covers this single item and runs after the
                            // commit.
                            List<InsertProcessVO> generatorItems = new List<InsertProcessVO>();
                            generatorItems.Add(insert);
                            this.CreateColdFileGeneratorRequest(coldConnection, generatorItems, logger);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.ErrorFormat("Não foi possível inserir a inutilização do arquivo: {0}. Erro reportado: {1}. StackTrace: {2}.", insert.FileName, ex.Message, ex.StackTrace);
                        if (throwExceptionForEachItem)
                            throw ex;
                        filesToUnprocess[insert.FileName] = insert.FileName;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks as Colded every log document linked to the newest processed nullify or cancel process
    /// of logDocId. If either id is zero or negative, nothing happens.
    /// </summary>
    private void UpdateConnectorStatus(long logDocId, long processId)
    {
        if (processId <= 0L || logDocId <= 0L)
            return;
        List<long> processIds = this._processService.GetProcessIdList(logDocId, NewProcessStatus.Processed, new ProcessorEnum[4]
        {
            ProcessorEnum.CTeNullify,
            ProcessorEnum.NFeNullify,
            ProcessorEnum.CTeCancelOrInut,
            ProcessorEnum.NFeCancelOrInut
        });
        if (!processIds.Any())
            return;
        // Takes the largest id. For example, {12, 40, 7} gives 40.
        long lastProcessId = processIds.OrderByDescending(x => x).FirstOrDefault();
        List<long> logDocIds = this._logDocumentService.FindAllLogDocIDsByProcessId(lastProcessId);
        foreach (long relatedLogDocId in logDocIds)
        {
            // Documents that are already Colded are skipped, so repeated calls add no duplicate
            // messages. The message is recorded under the caller's processId, not lastProcessId.
            if (!this._logDocumentService.HasStatus(relatedLogDocId, LogDocumentStatusEnum.Colded))
            {
                MessagesManager.InsertLogMessageAndStatus(processId, relatedLogDocId, LogDocumentStatusEnum.Colded, JalvaTec.eFormsMessages.Messages.DocumentColded, JalvaTec.eFormsMessages.StatusMessages.Sucesso);
                this._logDocumentService.SetAllowDelete(relatedLogDocId, true);
            }
        }
    }

    /// <summary>
    /// Returns the id of the matching nullify row. InsertNullifyDocumentInCold treats any value
    /// above 0 as an existing entry.
    /// </summary>
    public long GetNullifyID(
        string tableName,
        string emitCnpj,
        int initialDocNum,
        int finalDocNum,
        short serie,
        short model)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.GetNullifyID(tableName, emitCnpj, initialDocNum, finalDocNum, serie, model);
        }
    }

    /// <summary>
    /// The id is looked up in ConnectionData.tablename as given, with no "_INUT" suffix added here.
    /// </summary>
    public string GetProcInutByID(long id)
    {
        IProvider provider = this.GetProvider();
        using (IDbConnection connection = provider.CreateConnection())
        {
            IColdDAO dao = (IColdDAO) provider.GetDAO(DAOConst.ColdDAO, connection);
            dao.DBProvider = provider;
            return dao.GetProcInutByID(this.ConnectionData.tablename, id);
        }
    }
}
