/*
 * Synchronizes documents and events from the local database into one or more Cold connections
 * configured per entry job. FindInputDocumentsToSync reads candidate items per job through
 * GetDocumentsFromDB and splits them by each connection's metadata kind. It then asks each Cold
 * what it already holds, through VerifyColdEvents or VerifyColdStatusDocument, and flags items
 * that every verified connection already has. SyncDocuments takes that result, loads and validates
 * each item's XML through GetAndValidateXmls, and either writes process files to a local work path
 * or inserts directly into the Cold database. The shared _coldService is repointed at each
 * connection before use, and the caches in _nfeFakeJobs and _cteFakeJobs live for one
 * SyncDocuments run.
 */
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Newtonsoft.Json;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using ITorrelioJobService = JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService;
using TorrelioNfeJobVO = JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO;
using TorrelioCteJobVO = JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO;
using OutputConnectionManager = JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager;
using JalvaTec.eForms.Services.wsCold;

namespace JalvaTec.eForms.Services.Business.Cold
{
    public class ColdSyncServiceImpl : IColdSyncService, IBusinessService
    {
        /// <summary>
        /// Collaborators are fetched from the service factory when the instance is built.
        /// _coldService is a single shared object whose ConnectionData and WorkPath are overwritten
        /// by every verify and sync step, so each call on it must come after the assignment for the
        /// connection it targets.
        /// </summary>
        private ILogDocumentService _logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
        private IProcessService _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
        private IColdService _coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
        private IOutputConnectionService _outputConnService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
        private IEventService _eventsService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
        private ITorrelioJobService _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
        /// <summary>
        /// Caches the NFe job built by GetNFeJob for each entry job, so GetAndValidateXmls builds
        /// it only once per job. SyncDocuments clears it at the start of every run, so job settings
        /// changed between runs are picked up.
        /// </summary>
        IDictionary<JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO, TorrelioNfeJobVO> _nfeFakeJobs = (IDictionary<JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO, TorrelioNfeJobVO>)new Dictionary<JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO, TorrelioNfeJobVO>();
        /// <summary>
        /// Same cache as _nfeFakeJobs, for the CTe jobs built by GetCTeJob; it is cleared and
        /// refilled the same way.
        /// </summary>
        IDictionary<JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO, TorrelioCteJobVO> _cteFakeJobs = (IDictionary<JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO, TorrelioCteJobVO>)new Dictionary<JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO, TorrelioCteJobVO>();
        /// <summary>
        /// Used by SyncDocuments to validate and insert authorizations directly into Cold when file
        /// mode is off.
        /// </summary>
        private ColdServiceManagerNew _coldManager = new ColdServiceManagerNew();
        private ILog _log = (ILog)LogFactory.Instance.GetLogger(LogFactory.ColdSync);


        /// <summary>
        /// Returns the DAO's earliest document date through a connection that the using block
        /// disposes as soon as the value is read.
        /// </summary>
        public DateTime GetMinDocumentDate()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IColdSyncDAO coldSyncDAO = (IColdSyncDAO)provider.GetDAO(DAOConst.ColdSyncDAO, connection);
                return coldSyncDAO.GetMinDocumentDate();
            }
        }

        /// <summary>
        /// Same pattern as GetMinDocumentDate, for the earliest event date.
        /// </summary>
        public DateTime GetMinEventDate()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IColdSyncDAO coldSyncDAO = (IColdSyncDAO)provider.GetDAO(DAOConst.ColdSyncDAO, connection);
                return coldSyncDAO.GetMinEventDate();
            }
        }

        /// <summary>
        /// Builds, for each job in filter.JobIdList, the documents or events still missing from
        /// each of its Cold connections. Jobs without an entry executor are skipped. Jobs that
        /// resolve to no Cold connection are reported by name in jobsWithoutCold. Connections that
        /// fail during verification are dropped and reported in dbColdOff. Although this is a
        /// lookup, it also writes flags to the database for items already present in every verified
        /// connection.
        /// </summary>
        public List<ColdSyncInputDocumentsVO> FindInputDocumentsToSync(ColdSyncFilter filter, out List<string> dbColdOff, out List<string> jobsWithoutCold)
        {
            List<ColdSyncInputDocumentsVO> listDocumentsToSync = new List<ColdSyncInputDocumentsVO>();
            dbColdOff = new List<string>();
            jobsWithoutCold = new List<string>();
            _log.DebugFormat("Início da busca de documentos para sincronização");
            foreach (var jobID in filter.JobIdList)
            {
                List<ColdConnectionVO> coldConns = new List<ColdConnectionVO>();
                // Each job gets a fresh coldConns list. The job's kind decides which XML config
                // supplies the connection id.
                JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO torrelioEntryJob = _jobService.FindTorrelioEntryJobByCode(jobID);
                if (torrelioEntryJob.EntryExecutor != null)
                {
                    // Only CTe and NFe kinds are checked, and only an id greater than zero adds a
                    // connection. Any other kind, or a zero id, leaves coldConns empty, so the job
                    // ends up in jobsWithoutCold.
                    if (torrelioEntryJob.kind == (int)TorrelioJobType.CTe && ((TorrelioEntryCTeJobVO)torrelioEntryJob).XMLConfig.CTeColdConnectionID > 0)
                        coldConns.Add(_outputConnService.FindColdByCode(((TorrelioEntryCTeJobVO)torrelioEntryJob).XMLConfig.CTeColdConnectionID));

                    if (torrelioEntryJob.kind == (int)TorrelioJobType.NFe && ((TorrelioEntryNFeJobVO)torrelioEntryJob).XMLConfig.NFeColdConnectionID > 0)
                        coldConns.Add(_outputConnService.FindColdByCode(((TorrelioEntryNFeJobVO)torrelioEntryJob).XMLConfig.NFeColdConnectionID));
                }
                else
                {
                    // A job without an entry executor is logged and skipped. It is not added to
                    // jobsWithoutCold.
                    _log.DebugFormat("Job {0} não está ligado a um executor de entrada, não será analisado", jobID);
                    continue;
                }

                if (coldConns.Count == 0)
                {
                    jobsWithoutCold.Add(torrelioEntryJob.jobName);
                    continue;
                }
                // Keyed by the strings the verify steps look up. These are event id attributes in
                // event mode, and otherwise the ids sent to the Cold status query.
                IDictionary<string, ColdSyncItemVO> dicDocumentsAndEventsToSync = new Dictionary<string, ColdSyncItemVO>();
                // Each list holds, for one verified connection, the ids already found in that
                // Cold. Only ids present in every list are flagged further below.
                List<List<long>> listDocIdAuthToFlag = new List<List<long>>();
                List<List<long>> listDocIdEventsToFlag = new List<List<long>>();

                _log.DebugFormat("Buscando documentos do job: {0}", jobID);
                //Buscando os documentos para sincronização diretamente no Db do CPNDD
                GetDocumentsFromDB(jobID, dicDocumentsAndEventsToSync, filter);

                // A job with no pending items adds no entry to the result and writes no flags.
                if (dicDocumentsAndEventsToSync.Count > 0)
                {
                    ColdSyncInputDocumentsVO coldSyncInputDocVO = new ColdSyncInputDocumentsVO();
                    coldSyncInputDocVO.Job = torrelioEntryJob;

                    // This is a copy of coldConns. Connections can therefore be removed from it
                    // inside the loop below, which enumerates coldConns itself.
                    coldSyncInputDocVO.ColdConnections = new List<ColdConnectionVO>();
                    coldSyncInputDocVO.ColdConnections.AddRange(coldConns);

                    // Filled per connection id. SyncDocuments reads DocumentsToSync[coldConn.id]
                    // for every connection left in ColdConnections, so each connection kept must
                    // get an entry here.
                    coldSyncInputDocVO.DocumentsToSync = new Dictionary<int, IDictionary<string, ColdSyncItemVO>>();
                    listDocumentsToSync.Add(coldSyncInputDocVO);

                    foreach (ColdConnectionVO coldConn in coldConns)
                    {
                        Oblato.Parser.XmlManipulation lob_G = new Oblato.Parser.XmlManipulation();
                        // The specialkind attribute of the connection's metadata picks the
                        // document prefix. NFe and MDFe keep their own name; any other value falls
                        // back to CTe.
                        var specialKind = lob_G.TagSeekAttribute(coldConn.metadataFile, "metadata", "specialkind");

                        var prefixDoc = "CTe";
                        switch (specialKind)
                        {
                            case "NFe": prefixDoc = "NFe"; break;
                            case "MDFe": prefixDoc = "MDFe"; break;
                        }
                        IDictionary<string, ColdSyncItemVO> dicDocumentsAndEventsToSyncFilter = new Dictionary<string, ColdSyncItemVO>();

                        //Performando em memória, filtrando os eventos relacionados a cada conexão (servidor)
                        foreach (string key in dicDocumentsAndEventsToSync.Keys)
                        {
                            if (!dicDocumentsAndEventsToSync[key].DocumentKey.Contains(new string[] { "NFe", "CTe" }))
                                continue;
                            // Each connection gets its own cloned item. Removals and status
                            // changes made by the verify step then stay with that connection and
                            // leave dicDocumentsAndEventsToSync intact for the next one.
                            if (dicDocumentsAndEventsToSync[key].DocumentKey.Contains(prefixDoc))
                                dicDocumentsAndEventsToSyncFilter[key] = (ColdSyncItemVO)dicDocumentsAndEventsToSync[key].Clone();
                        }

                        // A connection with no matching items is dropped from the result, so
                        // SyncDocuments never looks it up.
                        if (dicDocumentsAndEventsToSyncFilter.Count == 0)
                        {
                            coldSyncInputDocVO.ColdConnections.Remove(coldConn);
                            continue;
                        }
                        try
                        {
                            // With ColdEmpty set, nothing is checked against Cold. Every matching
                            // item is kept for sending and no flag list is added.
                            if (!filter.ColdEmpty)
                            {
                                if (filter.SyncType == ColdSyncType.ReceivedEvents)//tipo eventos
                                {
                                    List<long> eventsToFlagColded = new List<long>();
                                    // Events already in this Cold are removed from the filtered
                                    // dictionary, and their EventIds are collected for flagging.
                                    VerifyColdEvents(dicDocumentsAndEventsToSyncFilter, coldConn, eventsToFlagColded);
                                    listDocIdEventsToFlag.Add(eventsToFlagColded);
                                }
                                else
                                {
                                    List<long> documentsToFlagDelete = new List<long>();
                                    // Items that need no send are removed and their LogDocIds
                                    // collected. The remaining items may have ColdStatus and
                                    // OperationType adjusted.
                                    VerifyColdStatusDocument(dicDocumentsAndEventsToSyncFilter, coldConn, documentsToFlagDelete);
                                    listDocIdAuthToFlag.Add(documentsToFlagDelete);
                                }

                            }
                            // Stored only after verification succeeds. On failure the catch
                            // removes the connection instead, which keeps ColdConnections and
                            // DocumentsToSync consistent.
                            coldSyncInputDocVO.DocumentsToSync[coldConn.id] = dicDocumentsAndEventsToSyncFilter;
                        }
                        catch (Exception ex)
                        {
                            // A connection that throws adds no flag list, so the intersection
                            // below covers only connections that answered. The message is keyed by
                            // connection name, so repeated failures across jobs appear once in
                            // dbColdOff.
                            coldSyncInputDocVO.ColdConnections.Remove(coldConn);
                            var msgErro = string.Format("Erro ao acessar o banco de dados da conexão Cold '{0}'.", coldConn.name);
                            if (!dbColdOff.Contains(msgErro))
                                dbColdOff.Add(msgErro);
                            _log.Error(msgErro + " - Detalhes: " + JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex));
                        }
                    }

                    #region Marcar documentos e eventos para nao serem mais apagados (se existir em todos os colds)
                    // At most one of the two lists is filled per call, because SyncType picks the
                    // same verify method for every connection. With ColdEmpty set, both stay empty
                    // and nothing is flagged.
                    if (listDocIdAuthToFlag.Count > 0)
                    {
                        if (listDocIdAuthToFlag.Count == 1)
                        {
                            // With a single verified connection, its whole list is flagged,
                            // including an empty one, which FlagAllowDeleteForDocuments ignores.
                            FlagAllowDeleteForDocuments(listDocIdAuthToFlag[0], true);
                        }
                        else
                        {
                            // Keeps the ids of the first connection that appear in every other
                            // one. For example, lists [1,2,3] and [2,3,4] give [2,3], so a
                            // document missing from any Cold stays unflagged.
                            List<long> listFlagAllow = new List<long>();
                            foreach (long id in listDocIdAuthToFlag[0])
                            {
                                bool exists = true;
                                for (int i = 1; i < listDocIdAuthToFlag.Count; i++)
                                {
                                    if (!listDocIdAuthToFlag[i].Contains(id))
                                    {
                                        exists = false;
                                        break;
                                    }
                                }
                                if (exists)
                                    listFlagAllow.Add(id);
                            }
                            FlagAllowDeleteForDocuments(listFlagAllow, true);
                        }
                    }
                    else if (listDocIdEventsToFlag.Count > 0)
                    {
                        if (listDocIdEventsToFlag.Count == 1)
                        {
                            // Marks these events as colded in the local database, so later runs no
                            // longer pick them up as pending.
                            _eventsService.UpdateColdedEvents(listDocIdEventsToFlag[0], true);
                        }
                        else
                        {
                            // Same intersection as for documents: an event is marked colded only
                            // when every verified connection already has it.
                            List<long> listFlagAllow = new List<long>();
                            foreach (long id in listDocIdEventsToFlag[0])
                            {
                                bool exists = true;
                                for (int i = 1; i < listDocIdEventsToFlag.Count; i++)
                                {
                                    if (!listDocIdEventsToFlag[i].Contains(id))
                                    {
                                        exists = false;
                                        break;
                                    }
                                }
                                if (exists)
                                    listFlagAllow.Add(id);
                            }
                            _eventsService.UpdateColdedEvents(listFlagAllow, true);
                        }
                    }
                    #endregion
                }
                coldConns.Clear();
            }

            return listDocumentsToSync;
        }

        /// <summary>
        /// Returns the DAO's output documents for the filter in one read transaction. Unlike the
        /// input path, no Cold connection is consulted.
        /// </summary>
        public List<ColdSyncOutputDocumentsVO> FindOutputDocumentsToSync(ColdSyncFilter filter)
        {
            _log.DebugFormat("Início da busca de documentos para sincronização");
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                //Default options
                provider.OpenConnection(connection);
                // On SQL Server the read runs at ReadUncommitted, so it may see uncommitted rows
                // and does not wait on writers' locks. Other providers use ReadCommitted.
                var isolationLevel = provider is ConnectorSqlServerProvider ? IsolationLevel.ReadUncommitted : IsolationLevel.ReadCommitted;
                IDbTransaction transaction = provider.BeginTransaction(connection, isolationLevel);

                IColdSyncDAO coldSyncDAO = (IColdSyncDAO)provider.GetDAO(DAOConst.ColdSyncDAO, connection, transaction);
                List<ColdSyncOutputDocumentsVO> listDocuments = coldSyncDAO.GetOutputDocumentsToSync(filter);

                // The transaction wraps only reads. If the DAO throws, the commit is skipped and
                // the using block disposes the connection.
                provider.CommitTransaction(transaction);
                return listDocuments;
            }
        }

        /// <summary>
        /// Verifica no cold se o evento já existe e retorna no out eventsToFlagColded
        /// </summary>
        /// <param name="dicEventsToSync"></param>
        /// <param name="coldConn"></param>
        /// <param name="eventsToFlagColded"></param>
        private void VerifyColdEvents(
            IDictionary<string, ColdSyncItemVO> dicEventsToSync,
            ColdConnectionVO coldConn,
            List<long> eventsToFlagColded)
        {
            // Points the shared Cold service at this connection before GetEventsSummary is called.
            _coldService.ConnectionData = coldConn;
            List<string> listEventIdAttributeAlreadyColded = new List<string>();
            List<string> listAttrDocuments = new List<string>();
            // Collects distinct document keys, since several events can belong to one document and
            // each document needs querying only once.
            foreach (ColdSyncItemVO item in dicEventsToSync.Values)
            {
                if (!listAttrDocuments.Contains(item.DocumentKey))
                    listAttrDocuments.Add(item.DocumentKey);
            }
            while (listAttrDocuments.Count > 0)
            {
                // Cold is queried in batches of at most 300 keys. For example, 650 keys go out as
                // batches of 300, 300 and 50.
                int numberDocumentsToProcess = listAttrDocuments.Count > 300 ? 300 : listAttrDocuments.Count;
                List<string> listDocIdAttributesNfe = listAttrDocuments.GetRange(0, numberDocumentsToProcess);
                listAttrDocuments.RemoveRange(0, numberDocumentsToProcess);
                DataSet eventsOnColdDB = _coldService.GetEventsSummary(coldConn.tablename, listDocIdAttributesNfe);
                // Rows are read from the first table of the summary, using the IDE_ID, NSEQ and
                // TPEVENTO columns to rebuild each event's identity.
                foreach (DataRow row in eventsOnColdDB.Tables[0].Rows)
                {
                    string chNe = Convert.ToString(row["IDE_ID"]);
                    short nSeq = Convert.ToInt16(row["NSEQ"]);
                    EventEnum tpEvent = (EventEnum)Convert.ToInt16(row["TPEVENTO"]);

                    // The rebuilt attribute must match the keys GetEventsToSync placed in
                    // dicEventsToSync. Otherwise no colded event is recognized and all of them
                    // stay pending.
                    var eventIdAttribute = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventIdAttribute(tpEvent, chNe, nSeq);
                    if (!listEventIdAttributeAlreadyColded.Contains(eventIdAttribute))
                        listEventIdAttributeAlreadyColded.Add(eventIdAttribute);
                }
            }

            // Events found in Cold are taken out of the send set and their EventIds handed back
            // for flagging. Cold events with no pending local entry are ignored.
            foreach (string eventIdAttribute in listEventIdAttributeAlreadyColded)
            {
                if (dicEventsToSync.ContainsKey(eventIdAttribute))
                {
                    eventsToFlagColded.Add((long)dicEventsToSync[eventIdAttribute].EventId);
                    dicEventsToSync.Remove(eventIdAttribute);
                }
            }
        }

        /// <summary>
        /// Verificar na Cold quais documentos não estão com o status autorizado, e atualizar no dicDocumentsToSync que deve ser enviado cancelamento também
        /// </summary>
        /// <param name="dicDocumentsToSync"></param>
        /// <param name="coldConn"></param>
        private void VerifyColdStatusDocument(IDictionary<string, ColdSyncItemVO> dicDocumentsToSync, ColdConnectionVO coldConn, List<long> documentsToFlagDelete)
        {
            // Points the shared Cold service at this connection before the status queries.
            _coldService.ConnectionData = coldConn;
            IDictionary<string, int> dicDocumetsColdStatus = new Dictionary<string, int>();

            // Copies the keys so batches can be cut from the list while the dictionary itself is
            // changed later.
            List<string> listAttrDocuments = new List<string>(dicDocumentsToSync.Keys);
            while (listAttrDocuments.Count > 0)
            {
                // Status queries go out in batches of at most 50 keys, each call adding its
                // results to dicDocumetsColdStatus. For example, 120 keys give batches of 50, 50
                // and 20.
                int numberDocumentsToProcess = listAttrDocuments.Count > 50 ? 50 : listAttrDocuments.Count;
                List<string> listDocIdAttributesNfe = listAttrDocuments.GetRange(0, numberDocumentsToProcess);
                listAttrDocuments.RemoveRange(0, numberDocumentsToProcess);
                _coldService.VerifyStatusDocument(listDocIdAttributesNfe, coldConn.tablename, dicDocumetsColdStatus);
            }

            // Only documents Cold returned a status for are examined. Documents absent from Cold
            // keep their original operation and are sent in full.
            foreach (string attrId in dicDocumetsColdStatus.Keys)
            {
                // Local cStat and the Cold status are compared as numbers. Equal values fall to
                // the else branch, where the document is flagged and not sent.
                if (dicDocumentsToSync[attrId].cStat != dicDocumetsColdStatus[attrId])
                {
                    //Caso o doc no nosso sistema esteja autorizado e no cold cancelado, deve ser sincronizado apenas o cancelamento do cold
                    if ((dicDocumentsToSync[attrId].cStat == 100) && (dicDocumetsColdStatus[attrId] == 101))
                    {
                        //não devemos inserir o documento, pois já existe na cold
                        //deverá atualizar o indFlColded no CPNDD
                        documentsToFlagDelete.Add(dicDocumentsToSync[attrId].LogDocId);
                        // Removing from dicDocumentsToSync inside this loop works because the loop
                        // enumerates dicDocumetsColdStatus.
                        dicDocumentsToSync.Remove(attrId);
                        continue;
                    }

                    // For every other mismatch, the Cold status is stored on the item so the send
                    // step can see what Cold currently holds.
                    dicDocumentsToSync[attrId].ColdStatus = (ColdDocumentStatus)dicDocumetsColdStatus[attrId];
                    // When the local status is 101 and Cold holds 100, the operation becomes
                    // SendAuth. A SendAuthAndCancEvent operation is kept as it is.
                    if (dicDocumentsToSync[attrId].cStat == 101 && dicDocumetsColdStatus[attrId] == 100)
                    {
                        //Colocar o cStat no doc da cold como a situação real (Caso por exemplo, esteja cancelado no cold e seja para mandar autorizado no cold, agora vai dar update, pois antes estava inserindo indevidamente). 
                        dicDocumentsToSync[attrId].OperationType = dicDocumentsToSync[attrId].OperationType == ColdSyncOperation.SendAuthAndCancEvent ? ColdSyncOperation.SendAuthAndCancEvent : ColdSyncOperation.SendAuth;
                    }
                }
                else
                {
                    //não devemos atualizar o documento, pois já está igual no cold
                    //deverá atualizar o indFlColded no CPNDD
                    documentsToFlagDelete.Add(dicDocumentsToSync[attrId].LogDocId);
                    dicDocumentsToSync.Remove(attrId);
                }
            }
        }

        /// <summary>
        /// Busca eventos ou documentos que precisam ser sincronizados com o Cold
        /// </summary>
        /// <param name="jobID"></param>
        /// <param name="dicDocumentsToSync"></param>
        /// <param name="filter"></param>
        private void GetDocumentsFromDB(int jobID, IDictionary<string, ColdSyncItemVO> dicDocumentsToSync, ColdSyncFilter filter)
        {
            // Uses one read transaction, at ReadUncommitted on SQL Server and ReadCommitted
            // elsewhere, and lets the DAO fill dicDocumentsToSync directly.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                //Default options
                provider.OpenConnection(connection);
                var isolationLevel = provider is ConnectorSqlServerProvider ? IsolationLevel.ReadUncommitted : IsolationLevel.ReadCommitted;
                IDbTransaction transaction = provider.BeginTransaction(connection, isolationLevel);

                IColdSyncDAO coldSyncDAO = (IColdSyncDAO)provider.GetDAO(DAOConst.ColdSyncDAO, connection, transaction);
                // Event mode loads events keyed for VerifyColdEvents. Every other sync type loads
                // input documents keyed for the status check.
                if (filter.SyncType == ColdSyncType.ReceivedEvents)
                {
                    coldSyncDAO.GetEventsToSync(jobID, filter, dicDocumentsToSync);
                }
                else
                {
                    coldSyncDAO.GetInputDocumentsToSync(jobID, filter, dicDocumentsToSync);
                }
                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Busca o xml presente no blob do documento ou evento para tipos com sincronização com base em arquivos (texto)
        /// </summary>
        /// <param name="item"></param>
        /// <param name="filter"></param>
        private void GetColdSyncItemDocument(ColdSyncItemVO item, ColdSyncFilter filter)
        {
            // Loads into the item only the blobs its operation needs, through a connection
            // disposed right afterwards.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IColdSyncDAO coldSyncDAO = (IColdSyncDAO)provider.GetDAO(DAOConst.ColdSyncDAO, connection);

                // Event mode and SendCancEvent need only the event XML. SendAuthAndCancEvent needs
                // both the document and the event XML. Every other operation needs only the
                // document.
                if (filter.SyncType == ColdSyncType.ReceivedEvents || item.OperationType == ColdSyncOperation.SendCancEvent)
                {
                    coldSyncDAO.GetColdSyncItemEventDocument(item);
                }
                else if (item.OperationType == ColdSyncOperation.SendAuthAndCancEvent)
                {
                    coldSyncDAO.GetColdSyncItemDocument(item);
                    coldSyncDAO.GetColdSyncItemEventDocument(item);
                }
                else 
                {
                    coldSyncDAO.GetColdSyncItemDocument(item);
                }
            }
        }

        /// <summary>
        /// Sends each verified item to its connection in the order built by
        /// FindInputDocumentsToSync and records the outcome in item.SyncResult. After all jobs, the
        /// LogDocIds inserted directly into Cold are flagged in one call. Expects DocumentsToSync
        /// to hold an entry for every connection listed in ColdConnections.
        /// </summary>
        public void SyncDocuments(List<ColdSyncInputDocumentsVO> listsDocumentsToSync, ColdSyncFilter filter, IProgressBarObserver prgBar)
        {
            // The job caches are reset so this run builds them from current job settings.
            _nfeFakeJobs.Clear();
            _cteFakeJobs.Clear();
            // Collects LogDocIds only from direct inserts; file-mode results are not added here.
            List<long> listLogDocIdToFlag = new List<long>();
            // One parser instance is reused for all tag lookups in the event branch.
            Oblato.Parser.XmlManipulation lob_G = new Oblato.Parser.XmlManipulation();
            foreach (ColdSyncInputDocumentsVO coldSyncInputDOcVO in listsDocumentsToSync)
            {
                // This assumes every job here has a non-null EntryExecutor of type
                // ThreadTORRELIOJobVO. FindInputDocumentsToSync skips jobs without an executor.
                ColdInstanceVO coldInstance = ((ThreadTORRELIOJobVO)((TorrelioEntryJobVO)coldSyncInputDOcVO.Job).EntryExecutor).ColdInstance;

                foreach (ColdConnectionVO coldConn in coldSyncInputDOcVO.ColdConnections)
                {
                    // File mode needs all of the following: the new service is on, a save
                    // directory is set, the address names the local machine (compared
                    // case-insensitively) or local use is forced, and the job has a ColdInstance.
                    bool isDBMachine = RegConfig.Instance.ColdUseNewService && !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory)
                                        && (coldConn.webServiceAddress.ToLower().Contains("localhost") || coldConn.webServiceAddress.ToLower().Contains("127.0.0.1") || RegConfig.Instance.ColdForceLocal)
                                        && coldInstance != null;

                    ColdMetadataVO cm = null;
                    if (isDBMachine)
                    {
                        // File mode needs only the instance's work path, into which the
                        // Create*ProcessFile calls write.
                        _coldService.WorkPath = coldInstance.WorkPath;
                    }
                    else
                    {
                        cm = new ColdMetadataVO();
                        // Direct mode needs the metadata fields loaded from the connection's
                        // metadata file for the insert calls.
                        cm.LoadFields(coldConn.metadataFile, false);
                    }

                    // Repointed for each connection; every _coldService call below depends on this
                    // value.
                    _coldService.ConnectionData = coldConn;
                    // Once Cold reports an unregistered layout for this connection, every later
                    // item of the connection is marked LayoutError without being sent. The flag
                    // starts as false again for the next connection.
                    bool layoutError = false;
                    foreach (string attrId in coldSyncInputDOcVO.DocumentsToSync[coldConn.id].Keys)
                    {
                        ColdSyncItemVO item = coldSyncInputDOcVO.DocumentsToSync[coldConn.id][attrId];
                        // The progress bar advances before any check, so it moves once per item
                        // whatever the outcome.
                        prgBar.IncrementProgressBarValue();

                        if (layoutError == true)
                        {
                            item.SyncResult = ColdSyncResult.LayoutError;
                            continue;
                        }

                        // On a false result, GetAndValidateXmls has already set SyncResult, so the
                        // item is simply skipped.
                        if (GetAndValidateXmls(item, filter, coldSyncInputDOcVO.Job as TorrelioEntryJobVO, coldConn) == false)
                            continue;

                        // An item can pass through up to two of the three send blocks below, in
                        // order. Any continue ends that item, so a failed authorization also skips
                        // its cancellation or event.
                        if (item.OperationType.IsEqualsAny(ColdSyncOperation.SendAuth, ColdSyncOperation.SendAuthAndCanc, ColdSyncOperation.SendAuthAndCancEvent))
                        {
                            #region [ Envia/Insere autorização do documento ]
                            if (isDBMachine) //Inserir via criação de arquivo
                            {
                                try
                                {
                                    string autorizationFile;

                                    // When the item has no process id, -1 is passed instead.
                                    long processId = item.ProcessIds.Count > 0 ? item.ProcessIds[0] : -1;

                                    string filePath = _coldService.CreateSendProcessFile(coldConn.id, item.RetXML, item.eXml, item.XmlData, string.Empty, out autorizationFile, item.LogDocId, processId, false);

                                    // An empty path returned by CreateSendProcessFile counts as a
                                    // failure to create the file.
                                    if (string.IsNullOrEmpty(filePath))
                                    {
                                        item.SyncResult = ColdSyncResult.CreateFileError;
                                        continue;
                                    }
                                    // Later blocks read this value to combine it with a
                                    // cancellation or event result.
                                    item.SyncResult = ColdSyncResult.AuthFileCreated;
                                }
                                catch (Exception ex)
                                {
                                    _log.ErrorFormat("Erro criando arquivo de autorização do documento {0} para o Cold Processor - Detalhes: {1}", item.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                                    item.SyncResult = ColdSyncResult.CreateFileError;
                                    continue;
                                }
                            }
                            else//Inserir diretamente no Cold
                            {
                                try
                                {
                                    // The returned status decides between success and a Cold
                                    // error; a thrown exception is handled separately in the
                                    // catch.
                                    OperationSummary returnStatus = _coldManager.ValidateAndInsertColdDocument(item.eXml, item.XmlData, string.Empty, item.RetXML, cm, coldConn, false);

                                    if (returnStatus.Status == JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Success)
                                    {
                                        // Only items linked to a local log document are queued for
                                        // flagging and get a log message with the Colded status.
                                        if (item.LogDocId > 0)
                                        {
                                            if (listLogDocIdToFlag.Contains(item.LogDocId) == false)
                                                listLogDocIdToFlag.Add(item.LogDocId);

                                            MessagesManager.InsertLogMessageAndStatus(item.ProcessIds[0], item.LogDocId, LogDocumentStatusEnum.Colded, eFormsMessages.Messages.ProcessDocumentAuthorization, eFormsMessages.StatusMessages.Sucesso);
                                        }
                                        item.SyncResult = ColdSyncResult.AuthInserted;
                                    }
                                    else
                                    {
                                        item.SyncResult = ColdSyncResult.ColdDBError;
                                        // The error text is the message of the last entry in
                                        // DetailList.
                                        var errorRetorn = string.Format("Inserção da autorização do documento {0} não realizada. Erro: {1}", item.DocumentKey, returnStatus.DetailList[returnStatus.DetailList.Length - 1].Message);
                                        _log.Error(errorRetorn);
                                        // An unregistered layout is detected by this message text,
                                        // and it stops further sends on this connection.
                                        if (errorRetorn.Contains("layout informado não foi cadastrado"))
                                        {
                                            layoutError = true;
                                        }
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _log.ErrorFormat("Erro inserindo autorização do documento {0} - Detalhes: {1}", item.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                                    item.SyncResult = ColdSyncResult.ColdDBError;
                                    continue;
                                }
                            }
                            #endregion
                        }

                        // SendAuthAndCanc reaches this block only after its authorization block
                        // succeeded.
                        if (item.OperationType.IsEqualsAny(ColdSyncOperation.SendCanc, ColdSyncOperation.SendAuthAndCanc))
                        {
                            #region [ Envia/Insere cancelamento do documento ]
                            if (isDBMachine) //Inserir via criação de arquivo
                            {
                                try
                                {
                                    long processId = item.ProcessIds.Count > 0 ? item.ProcessIds[0] : -1;

                                    string filePath = _coldService.CreateCancelProcessFile(coldConn.id, item.ProcCancXML, attrId, item.LogDocId, processId);
                                    if (string.IsNullOrEmpty(filePath))
                                    {
                                        item.SyncResult = ColdSyncResult.CreateFileError;
                                        continue;
                                    }

                                    // Combines with an earlier authorization result. For example,
                                    // AuthFileCreated becomes AuthAndCancFilesCreated; otherwise
                                    // the result is CancFileCreated.
                                    item.SyncResult = item.SyncResult == ColdSyncResult.AuthFileCreated ? ColdSyncResult.AuthAndCancFilesCreated : ColdSyncResult.CancFileCreated;
                                }
                                catch (Exception ex)
                                {
                                    _log.ErrorFormat("Erro criando arquivo de cancelamento do documento {0} para o Cold Processor - Detalhes: {1}", item.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                                    item.SyncResult = ColdSyncResult.CreateFileError;
                                    continue;
                                }
                            }
                            else//Inserir diretamente no Cold
                            {
                                try
                                {
                                    // Success is assumed unless CancelDocumentInCold throws.
                                    CancelDocumentInCold(item.ProcCancXML, coldConn, cm);
                                    // AuthInserted from the block above becomes
                                    // AuthAndCancInserted; otherwise the result is CancInserted.
                                    item.SyncResult = item.SyncResult == ColdSyncResult.AuthInserted ? ColdSyncResult.AuthAndCancInserted : ColdSyncResult.CancInserted;
                                    if (item.LogDocId > 0)
                                    {
                                        if (listLogDocIdToFlag.Contains(item.LogDocId) == false)
                                            listLogDocIdToFlag.Add(item.LogDocId);

                                        MessagesManager.InsertLogMessageAndStatus(item.ProcessIds[0], item.LogDocId, LogDocumentStatusEnum.Cancelled, eFormsMessages.Messages.ProcessCancelProcessed, eFormsMessages.StatusMessages.Sucesso);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _log.ErrorFormat("Erro inserindo cancelamento do documento {0} - Detalhes: {1}", item.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                                    item.SyncResult = ColdSyncResult.ColdDBError;
                                    continue;
                                }
                            }
                            #endregion
                        }

                        //block append
                        if (item.OperationType.IsEqualsAny(ColdSyncOperation.SendEvent, ColdSyncOperation.SendAuthAndCancEvent, ColdSyncOperation.SendCancEvent))
                        {
                            // Unknown, NFeEPEC and DeniedCTe events use the RegistryEvent
                            // processor. Every other event type is mapped by EventsHelper.
                            ProcessorEnum tipoProcesso = item.EventType.IsEqualsAny(EventEnum.Unknown, EventEnum.NFeEPEC, EventEnum.DeniedCTe)
                                          ? ProcessorEnum.RegistryEvent
                                          : EventsHelper.GetEventProcessorTypeByEventType(item.EventType);

                            string deliveryReceipt = string.Empty;

                            // Finds the process for this processor type and data id. Its AutXml,
                            // when present, supplies the ComprovanteEntrega value as the delivery
                            // receipt; otherwise the receipt stays empty.
                            long processId = _processService.GetProcess(tipoProcesso, item.ProcessDataId);
                            var process = _processService.GetProcess(processId);
                            if (!string.IsNullOrWhiteSpace(process?.AutXml))
                                deliveryReceipt = XDocument.Parse(process.AutXml).FindElement("ComprovanteEntrega").ValueOrDefault();


                            if (isDBMachine) //Inserir via criação de arquivo
                            {
                                try
                                {
                                    if (item.EventSequentialNumber == 0)
                                    {
                                        string sequenceEvent = lob_G.TagSeek(item.ProcEventoXML, "nSeqEvento");
                                        item.EventSequentialNumber = (short)(string.IsNullOrEmpty(sequenceEvent)? 0 : 1);
                                    }

                                    // An empty path returned by CreateEventProcessFile counts as a
                                    // failure to create the event file.
                                    string filePath = _coldService.CreateEventProcessFile(coldConn.id, item.ProcEventoXML, item.EventId, item.DocumentKey, item.EventType, item.EventSequentialNumber, item.LogDocId, processId, deliveryReceipt);
                                    if (string.IsNullOrEmpty(filePath))
                                    {
                                        item.SyncResult = ColdSyncResult.CreateFileError;
                                        continue;
                                    }

                                    // The result names the operation: SendAuthAndCancEvent and
                                    // SendCancEvent get their own codes, and any other event gets
                                    // EventFileCreated.
                                    switch (item.OperationType)
                                    {
                                        case ColdSyncOperation.SendAuthAndCancEvent:
                                            item.SyncResult = ColdSyncResult.AuthAndCancFilesCreated;
                                            break;

                                        case ColdSyncOperation.SendCancEvent:
                                            item.SyncResult = ColdSyncResult.CancelEventFileCreated;
                                            break;

                                        default:
                                            item.SyncResult = ColdSyncResult.EventFileCreated;
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _log.ErrorFormat("Erro criando arquivo do evento {0} para o Cold Processor - Detalhes: {1}", item.EventIdAttribute, HelperXml.FormatExceptionMsg(ex));
                                    item.SyncResult = ColdSyncResult.CreateFileError;
                                    continue;
                                }
                            }
                            else//Inserir diretamente no Cold
                            {
                                try
                                {
                                    // The event is attached to the document's OID in Cold. A value
                                    // below 1 means the authorization is not there, so the event
                                    // is not sent.
                                    long DocumentOID = _coldService.GetDocumentOID(item.DocumentKey, coldConn.tablename);
                                    if (DocumentOID < 1)
                                    {
                                        item.SyncResult = ColdSyncResult.EventNotInsertedAuthNotFound;
                                        continue;
                                    }

                                    List<InsertProcessVO> listInsertProcessVo = new List<InsertProcessVO>();
                                    InsertProcessVO insertProcessVo = new InsertProcessVO();
                                    insertProcessVo.DocumentOID = DocumentOID;
                                    insertProcessVo.XmlDocument = item.ProcEventoXML;
                                    insertProcessVo.TpEvento = item.EventType.GetHashCode();
                                    insertProcessVo.NSeq = item.EventSequentialNumber;
                                    // The protocol number is read from the nProt tag of the event
                                    // XML itself.
                                    insertProcessVo.NProt = Convert.ToInt64(lob_G.TagSeek(insertProcessVo.XmlDocument, "nProt"));
                                    insertProcessVo.DHRegEvento = EventsHelper.GetDHRegEvento(insertProcessVo.XmlDocument);
                                    insertProcessVo.LogDocId = item.LogDocId;
                                    insertProcessVo.ProcessId = processId;
                                    insertProcessVo.DeliveryReceipt = deliveryReceipt;

                                    listInsertProcessVo.Add(insertProcessVo);

                                    // The event is sent as a one-item list with an empty
                                    // dictionary. Success is assumed unless the call throws.
                                    _coldService.InsertEventDocumentInCold(coldConn, cm, listInsertProcessVo, new Dictionary<string, string>(), true);

                                    // Uses the same result mapping as the file branch, with the
                                    // Inserted variants.
                                    switch (item.OperationType)
                                    {
                                        case ColdSyncOperation.SendAuthAndCancEvent:
                                            item.SyncResult = ColdSyncResult.AuthAndCancInserted;
                                            break;
                                        case ColdSyncOperation.SendCancEvent:
                                            item.SyncResult = ColdSyncResult.CancelEventInserted;
                                            break;
                                        default:
                                            item.SyncResult = ColdSyncResult.EventInserted;
                                            break;
                                    }

                                }
                                catch (Exception ex)
                                {
                                    _log.ErrorFormat("Erro inserindo evento {0} no Cold - Detalhes: {1}", item.EventIdAttribute, HelperXml.FormatExceptionMsg(ex));
                                    item.SyncResult = ColdSyncResult.ColdDBError;
                                    continue;
                                }
                            }
                        }




                        #region [ Limpeza parcial do objeto, para conservar memória ]
                        // Drops the large XML strings once the item is done, keeping its keys and
                        // SyncResult for the caller.
                        item.eXml = null;
                        item.Path = null;
                        item.ProcCancXML = null;
                        item.RetXML = null;
                        item.XmlData = null;
                        item.ProcEventoXML = null;
                        #endregion
                    }

                    //Força a Coleta de Lixo para liberar a memória
                    GC.Collect();
                }
            }

            // Flags in one call every LogDocId collected from direct inserts across all jobs and
            // connections.
            if (listLogDocIdToFlag.Count > 0)
                FlagAllowDeleteForDocuments(listLogDocIdToFlag, true);

            //Força a Coleta de Lixo para liberar a memória
            GC.Collect();
        }


    /// <summary>
    /// Does nothing for an empty list. Callers can therefore pass intersection or collection
    /// results that may be empty.
    /// </summary>
    public void FlagAllowDeleteForDocuments(List<long> logDocIds, bool allowDelete)
        {
            if (logDocIds.Any())
                _logDocumentService.SetAllowDelete(logDocIds, allowDelete);
        }

        /// <summary>
        /// Loads the item's XML, checks that each XML its operation needs is present, and for
        /// authorization operations builds XmlData. Returns false with SyncResult already set when
        /// a required XML is missing.
        /// </summary>
        private bool GetAndValidateXmls(ColdSyncItemVO coldItem, ColdSyncFilter filter, TorrelioEntryJobVO job, ColdConnectionVO coldConn)
        {
            GetColdSyncItemDocument(coldItem, filter);

            #region [ validacao basica dos xmls ]

            // Every authorization operation needs the document XML.
            if (coldItem.OperationType.IsEqualsAny(ColdSyncOperation.SendAuth, ColdSyncOperation.SendAuthAndCanc, ColdSyncOperation.SendAuthAndCancEvent))
            {
                if (string.IsNullOrEmpty(coldItem.eXml))
                {
                    coldItem.SyncResult = ColdSyncResult.SendXmlNotFound;
                    return false;
                }
            }

            if (coldItem.OperationType == ColdSyncOperation.SendAuthAndCanc)
            {
                if (string.IsNullOrEmpty(coldItem.RetXML) && string.IsNullOrEmpty(coldItem.ProcCancXML))
                {
                    coldItem.SyncResult = ColdSyncResult.AuthAndCancNotFound;
                    return false;
                }
            }

            if (coldItem.OperationType.IsEqualsAny(ColdSyncOperation.SendAuth, ColdSyncOperation.SendAuthAndCanc))
            {
                if (string.IsNullOrEmpty(coldItem.RetXML))
                {
                    coldItem.SyncResult = ColdSyncResult.AuthNotFound;
                    return false;
                }
            }

            // Cancellation operations need the procCanc XML used by the cancel send.
            if (coldItem.OperationType.IsEqualsAny(ColdSyncOperation.SendCanc, ColdSyncOperation.SendAuthAndCanc))
            {
                if (string.IsNullOrEmpty(coldItem.ProcCancXML))
                {
                    coldItem.SyncResult = ColdSyncResult.CancNotFound;
                    return false;
                }
            }
            if (coldItem.OperationType.IsEqualsAny(ColdSyncOperation.SendCancEvent, ColdSyncOperation.SendAuthAndCancEvent))
            {
                if (string.IsNullOrEmpty(coldItem.ProcEventoXML))
                {
                    coldItem.SyncResult = ColdSyncResult.CancNotFound;
                    return false;
                }
            }

            // Line breaks are stripped from the document XML before it is merged or sent.
            if (!string.IsNullOrEmpty(coldItem.eXml))
                coldItem.eXml = coldItem.eXml.Replace("\n", "").Replace("\r", "");

            #endregion

            // Only operations that insert an authorization need XmlData.
            if (coldItem.OperationType.IsEqualsAny(ColdSyncOperation.SendAuth, ColdSyncOperation.SendAuthAndCanc, ColdSyncOperation.SendAuthAndCancEvent))
            {
                #region [ convertendo xml (de cancelamento tbm para pegar o NProt) em xmlData ]
                var entryAuthSend = new EntryColdNFeCTeAuthSendProcessor(null);
                // The connection is looked up from the job config by DocumentKey prefix: keys
                // starting with NFe use the NFe connection id, and all others use the CTe id. The
                // metadata specialkind of that connection then picks the conversion.
                var coldConnection = (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(coldItem.DocumentKey.StartsWith("NFe") ? ((TorrelioEntryNFeJobVO)job).XMLConfig.NFeColdConnectionID : ((TorrelioEntryCTeJobVO)job).XMLConfig.CTeColdConnectionID);
                if (coldConnection.metadataFile.ToLower().Contains("specialkind=\"nfe\""))
                {
                    // Built once per job and reused for every later item of that job during the
                    // current SyncDocuments run.
                    if (!_nfeFakeJobs.ContainsKey(job))
                        _nfeFakeJobs[job] = entryAuthSend.GetNFeJob((TorrelioEntryNFeJobVO)job, coldConn);

                    NFeXmlDataParameters convertParametersNFe = new NFeXmlDataParameters();
                    XMLDataUtil.FillConvertNFeXmlDataVO(convertParametersNFe, _nfeFakeJobs[job]);
                    convertParametersNFe.FilePath = coldItem.Path;
                    // GetXmlWithNprot merges the document XML with RetXML, and the configured
                    // re-print message is added before conversion.
                    convertParametersNFe.Xml = HelperXml.GetXmlWithNprot(coldItem.eXml, coldItem.RetXML);
                    convertParametersNFe.Xml = HelperXml.GetXmlWithRePrintMessage(-1, convertParametersNFe.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);
                    convertParametersNFe.DocumentKey = coldItem.DocumentKey;

                    coldItem.XmlData = XmlDataService.GetXmlDataNFe(convertParametersNFe);
                    ObjectCleaner.NullifyObject(typeof(NFeXmlDataParameters), convertParametersNFe);
                    convertParametersNFe = null;
                }
                else if (coldConnection.metadataFile.ToLower().Contains("specialkind=\"cte\""))
                {
                    if (!_cteFakeJobs.ContainsKey(job))
                        _cteFakeJobs[job] = entryAuthSend.GetCTeJob((TorrelioEntryCTeJobVO)job, coldConnection);

                    CTeXmlDataParameters convertParametersCTe = new CTeXmlDataParameters();
                    XMLDataUtil.FillConvertCTeXmlDataVO(convertParametersCTe, _cteFakeJobs[job]);
                    convertParametersCTe.FilePath = coldItem.Path;
                    convertParametersCTe.Xml = HelperXml.GetXmlWithNprot(coldItem.eXml, coldItem.RetXML);
                    convertParametersCTe.Xml = HelperXml.GetXmlWithRePrintMessage(-1, convertParametersCTe.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);
                    // The CTe path also adds the EPEC registration and the original document
                    // description, both looked up by LogDocId, and keeps codes unconverted.
                    convertParametersCTe.Xml = HelperXml.GetXmlWithNRegEPEC(coldItem.LogDocId, convertParametersCTe.Xml);
                    convertParametersCTe.Xml = HelperXml.GetXmlWithDescDocOriginal(coldItem.LogDocId, convertParametersCTe.Xml);
                    convertParametersCTe.DocumentKey = coldItem.DocumentKey;
                    convertParametersCTe.ConvertCodesToString = false;
                    coldItem.XmlData = XmlDataService.GetXmlDataCTe(convertParametersCTe);
                    ObjectCleaner.NullifyObject(typeof(CTeXmlDataParameters), convertParametersCTe);
                    convertParametersCTe = null;
                }
                else
                {
                    // Metadata naming neither nfe nor cte falls back to CTe XmlData built from the
                    // merged XML and RetXML.
                    coldItem.XmlData = entryAuthSend.GetXmldataCTe(HelperXml.GetXmlWithNprot(coldItem.eXml, coldItem.RetXML), coldItem.RetXML);
                }
                // XmlData is stripped of line breaks in the same way as eXml.
                coldItem.XmlData = coldItem.XmlData.Replace("\n", "").Replace("\r", "");
                #endregion
            }

            return true;
        }


        /// <summary>
        /// Wraps one procCanc XML as a single Cancel entry and passes it, with empty dictionaries,
        /// to the Cold service for the given connection and metadata.
        /// </summary>
        public void CancelDocumentInCold(string procCancXml, ColdConnectionVO conn, ColdMetadataVO metadata)
        {
            List<InsertProcessVO> listCancelInsertProcessVo = new List<InsertProcessVO>();
            InsertProcessVO cancelInsertProcessVo = new InsertProcessVO();
            cancelInsertProcessVo.KindEnum = InsertProcessEnum.Cancel;
            cancelInsertProcessVo.XmlDocument = procCancXml;
            listCancelInsertProcessVo.Add(cancelInsertProcessVo);

            _coldService.CancelDocumentInCold(conn, metadata, listCancelInsertProcessVo, new Dictionary<string, string>(), new Dictionary<string, UpdatePending>(), true);
        }

        /// <summary>
        /// Returns the DAO's pending correction data set through a connection disposed right after
        /// the query.
        /// </summary>
        public DataSet GetPendingCorrectionDocuments()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IColdSyncDAO coldSyncDAO = (IColdSyncDAO)provider.GetDAO(DAOConst.ColdSyncDAO, connection);
                return coldSyncDAO.GetPendingCorrectionDocuments();
            }
        }
    }
}
