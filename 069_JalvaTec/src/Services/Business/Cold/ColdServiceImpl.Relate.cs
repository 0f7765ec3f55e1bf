/*
 * Writes batches of already archived documents back into the Cold tables. Relating a document to
 * another and attaching extra documents both hand UpdateFirstPages four steps: prepare, fill,
 * execute and done. Event files go through a separate loop of the same shape. Each batch shares
 * one connection, one transaction and one reused parameter set, and commits once after its loop.
 * In the update paths, an item that updates no row is recorded in updatePending and a failing item
 * in filesToUnprocess, unless throwExceptionForEachItem lets the first failure escape before the
 * commit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// The relation and extra-document updates ColdManager hands over in blocks, done as CancelDocumentInCold does
    /// its updates: one transaction per block, the first page of the document (IDE_SERIE, number, IDE_ID) updated
    /// through the Cold DAO's prepared command, a document with no archived row going to the pending list and a
    /// failed item to the unprocessed files. Events go the same way into the _EVT table (and a delivery receipt image
    /// into _COMP).
    /// </summary>
    internal partial class ColdServiceImpl
    {
        /// <summary>
        /// Points the row addressed by item.IdeId at item.IdeIdRelated, one transaction for the
        /// whole list.
        /// </summary>
        public void RelateDocumentInCold(ColdConnectionVO coldConnection, ColdMetadataVO metadata, List<InsertProcessVO> toProcess, IDictionary<string, string> filesToUnprocess, IDictionary<string, UpdatePending> updatePending, bool throwExceptionForEachItem)
        {
            ILog logger = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            // The fill step writes all four parameter positions for every item, so no value from a
            // previous item carries into the next execution.
            UpdateFirstPages(coldConnection, toProcess, filesToUnprocess, updatePending, throwExceptionForEachItem, logger,
                (dao, parameters) => dao.CreateRelateParameters(parameters, coldConnection),
                (item, parameters) =>
                {
                    // Positions follow CreateRelateParameters: IDE_ID_RELATED, IDE_SERIE, number, IDE_ID.
                    parameters[0].Value = item.IdeIdRelated;
                    SetFirstPageKey(item.IdeId, parameters, 1);
                },
                (dao, command, parameters) => dao.ExecuteRelateCommand(command, parameters),
                item =>
                {
                    // A process log message is written only when both ids are positive; an update
                    // with a zero or negative id still counts as done but leaves no message.
                    if (item.LogDocId > 0 && item.ProcessId > 0)
                        MessagesManager.InsertLogMessage(item.ProcessId, item.LogDocId, Messages.COLD_UPDATE_RELATED, StatusMessages.LOG, null);
                });
        }

        /// <summary>
        /// Stores the compacted extra-documents XML on the row addressed by item.DocumentKey; the
        /// done step is empty, so success only produces the debug log line.
        /// </summary>
        public void InsertExtraDocumentInCold(ColdConnectionVO coldConnection, List<InsertProcessVO> toProcess, IDictionary<string, string> filesToUnprocess, IDictionary<string, UpdatePending> updatePending, bool throwExceptionForEachItem)
        {
            ILog logger = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            UpdateFirstPages(coldConnection, toProcess, filesToUnprocess, updatePending, throwExceptionForEachItem, logger,
                (dao, parameters) => dao.CreateInsertExtraDocumentParameters(parameters, coldConnection),
                (item, parameters) =>
                {
                    // Positions follow CreateInsertExtraDocumentParameters: EXTRADOCS, IDE_SERIE, number, IDE_ID.
                    parameters[0].Value = this.CompactDocument(item.XmlExtraDocs);
                    SetFirstPageKey(item.DocumentKey, parameters, 1);
                },
                (dao, command, parameters) => DataBaseHelper.ExecutePreparedCommand(command, parameters),
                item => { });
        }

        /// <summary>
        /// Unlike the two update paths, an event needs no existing row to match, so there is no
        /// pending list: each item either inserts or goes to filesToUnprocess.
        /// </summary>
        public void InsertEventDocumentInCold(ColdConnectionVO coldConnection, ColdMetadataVO metadata, List<InsertProcessVO> toProcess, IDictionary<string, string> filesToUnprocess, bool throwExceptionForEachItem)
        {
            ILog logger = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            // Events and receipts go to sibling tables named from the base table, e.g. base DOCS
            // gives DOCS_EVT and DOCS_COMP.
            string eventTableName = coldConnection.tablename + "_EVT";
            IProvider provider = this.GetProvider();
            using (IDbConnection dbConnection = provider.CreateConnection())
            {
                logger.Debug("Abrindo conexão com o banco.");
                provider.OpenConnection(dbConnection);
                IDbTransaction transaction = provider.BeginTransaction(dbConnection);
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, dbConnection, transaction);
                coldDAO.DBProvider = provider;
                DataBaseParameters parameters = new DataBaseParameters(provider);
                // A second parameter set keeps the receipt command's values apart from the event
                // command's; both commands are prepared once for the batch.
                DataBaseParameters receiptParameters = new DataBaseParameters(provider);
                using (IDbCommand command = coldDAO.CreateEventParameters(parameters, coldConnection))
                using (IDbCommand receiptCommand = coldDAO.CreateDeliveryReceiptParameters(receiptParameters, coldConnection))
                {
                    foreach (InsertProcessVO item in toProcess)
                    {
                        logger.Debug("Iniciando processamento de arquivo de evento: " + item.FileName);
                        try
                        {
                            // An event counts as a duplicate when an id already exists for the
                            // same document OID, event type and sequence number; duplicates go to
                            // unprocessed without an exception even when throwExceptionForEachItem
                            // is set.
                            if (coldDAO.GetEventID(item.DocumentOID, item.TpEvento, item.NSeq, eventTableName) > 0)
                            {
                                logger.ErrorFormat("O evento já está inserido na tabela de eventos. O arquivo {0} foi movido para a pasta de documentos não processados", item.FileName);
                                // Keyed by file name, so a repeated name keeps a single entry.
                                filesToUnprocess[item.FileName] = item.FileName;
                                continue;
                            }

                            // Positions follow CreateEventParameters: OID, XML_PROCEVENTO, TPEVENTO, NSEQ, NPROT, DHREGEVENTO.
                            parameters[0].Value = item.DocumentOID;
                            parameters[1].Value = this.CompactDocument(item.XmlDocument);
                            parameters[2].Value = item.TpEvento;
                            parameters[3].Value = item.NSeq;
                            parameters[4].Value = item.NProt;
                            parameters[5].Value = item.DHRegEvento;
                            coldDAO.ExecuteEventInsertCommand(command, parameters, eventTableName, item.DocumentOID);
                            logger.Debug("Evento inserido no banco: " + item.FileName);

                            // The delivery receipt image (ComprovanteEntrega, base64) goes to _COMP under the new event's id.
                            if (!string.IsNullOrWhiteSpace(item.DeliveryReceipt))
                            {
                                // The id is read back after the insert, inside the same
                                // uncommitted transaction, so the lookup sees the row just
                                // inserted.
                                receiptParameters[0].Value = coldDAO.GetEventID(item.DocumentOID, item.TpEvento, item.NSeq, eventTableName);
                                // Invalid base64 throws here and reaches the catch below after the
                                // event row has already been inserted within this transaction.
                                receiptParameters[1].Value = Convert.FromBase64String(item.DeliveryReceipt);
                                coldDAO.ExecuteDeliveryReceiptInsertCommand(receiptCommand, receiptParameters, coldConnection.tablename + "_COMP", item.DocumentOID);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.ErrorFormat("Não foi possível inserir o evento do arquivo: {0}. Erro reportado: {1}", item.FileName, ex.Message);
                            logger.Info(ex.StackTrace);
                            // Rethrowing leaves the loop before the commit, so nothing from this
                            // batch is committed.
                            if (throwExceptionForEachItem)
                                throw;
                            // Without the rethrow the loop goes on, and statements that already
                            // succeeded for other items stay in the transaction committed below.
                            filesToUnprocess[item.FileName] = item.FileName;
                        }
                    }
                }
                logger.Debug("Confirmando inserções (Commit).");
                // Runs even when toProcess is empty, committing an empty transaction.
                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Fills three consecutive parameters from a document key starting at index first, e.g.
        /// first = 1 fills positions 1, 2 and 3 with series, number and the key itself.
        /// </summary>
        private static void SetFirstPageKey(string documentKey, DataBaseParameters parameters, int first)
        {
            // Only the series and number outputs are used; the other three are discarded.
            HelperXml.GetDocumentNumberFields(documentKey, out var _, out var _, out var serie, out var number, out var _);
            // A series or number that is not numeric or does not fit Int16 or Int32 throws here,
            // and the caller's catch turns that into an unprocessed file or a rethrow.
            parameters[first].Value = Convert.ToInt16(serie);
            parameters[first + 1].Value = Convert.ToInt32(number);
            parameters[first + 2].Value = documentKey;
        }

        /// <summary>
        /// Runs one prepared command over every item in a single transaction; the delegates supply
        /// the command, the per-item values, the execution and the success step.
        /// </summary>
        private void UpdateFirstPages(ColdConnectionVO coldConnection, List<InsertProcessVO> toProcess, IDictionary<string, string> filesToUnprocess, IDictionary<string, UpdatePending> updatePending, bool throwExceptionForEachItem, ILog logger,
            Func<IColdDAO, DataBaseParameters, IDbCommand> prepare, Action<InsertProcessVO, DataBaseParameters> fill, Func<IColdDAO, IDbCommand, DataBaseParameters, int> execute, Action<InsertProcessVO> done)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection dbConnection = provider.CreateConnection())
            {
                logger.Debug("Abrindo conexão com o banco.");
                provider.OpenConnection(dbConnection);
                IDbTransaction transaction = provider.BeginTransaction(dbConnection);
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, dbConnection, transaction);
                coldDAO.DBProvider = provider;
                // One parameter set is created and bound to the prepared command once, so fill
                // must overwrite every position it uses for each item.
                DataBaseParameters parameters = new DataBaseParameters(provider);
                using (IDbCommand command = prepare(coldDAO, parameters))
                {
                    foreach (InsertProcessVO item in toProcess)
                    {
                        logger.Debug("Iniciando processamento de arquivo: " + item.FileName);
                        try
                        {
                            fill(item, parameters);
                            // A count of zero means the key matched no row yet, so the item is
                            // deferred rather than treated as an error.
                            if (execute(coldDAO, command, parameters) > 0)
                            {
                                logger.Debug("Documento atualizado no banco: " + item.FileName);
                                done(item);
                            }
                            else
                            {
                                UpdatePending pending = new UpdatePending();
                                // Pending entries are keyed by full path, while unprocessed
                                // entries are keyed by bare file name.
                                pending.FullName = Path.Combine(item.Directory, item.FileName);
                                // Indexer assignment replaces any earlier entry for the same path
                                // instead of throwing on a duplicate.
                                updatePending[pending.FullName] = pending;
                                logger.InfoFormat("Autorização para o Documento {0} ainda não foi inserida. Movendo documento para a lista de pendências.", item.FileName);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.ErrorFormat("Não foi possível processar o arquivo: {0}. Erro reportado: {1}", item.FileName, ex.Message);
                            logger.Info(ex.StackTrace);
                            // Same rethrow rule as the event loop: the first failure aborts the
                            // batch before the commit.
                            if (throwExceptionForEachItem)
                                throw;
                            filesToUnprocess[item.FileName] = item.FileName;
                        }
                    }
                }
                logger.Debug("Confirmando inserções (Commit).");
                // The commit covers every successful update in the batch; pending and failed items
                // are reported only through the two dictionaries.
                provider.CommitTransaction(transaction);
            }
        }
    }
}
