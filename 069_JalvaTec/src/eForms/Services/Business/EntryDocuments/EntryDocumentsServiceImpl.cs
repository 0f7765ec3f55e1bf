/*
 * Service layer that sits between callers and the entry-document, job, log-document and event
 * DAOs. Each public method takes the shared provider from DatabaseContext, opens its own
 * connection in a using block and gets a DAO bound to that connection, often with a transaction.
 * It then delegates the query or insert, commits where a transaction was begun, and returns the
 * DAO's result. The largest path is FindAllLogDocumentStatusDocEntry, which normalises the filter
 * and merges repeated status rows into one monitor object per document. It enriches those objects
 * through CompleteLoadLogDocumentStatus on a second connection, then removes entries with the
 * helpers chosen by ApplyStatusFilter, with ProcessSelectedElement turning each status row into
 * flags and a latest date. Read paths begin a default-isolation transaction on Oracle and a
 * ReadUncommitted one elsewhere, while the manager queries branch on Informix, Oracle or another
 * provider.
 */
using log4net;
using TORRELIO.Space.Base.Domain;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Util;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
  /// <summary>
  /// Implements both service interfaces; its only field is the logger, so every method builds, uses
  /// and disposes its own connection.
  /// </summary>
  public class EntryDocumentsServiceImpl : IEntryDocumentsService, IBusinessService
  {                
    /// <summary>
    /// Logger from the shared LogFactory under the entry-documents category; the try/catch methods
    /// write the exception message here before rethrowing.
    /// </summary>
    public ILog _log = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);

    /// <summary>
    /// Opens a connection without a transaction and returns the job DAO's list of entry jobs as it
    /// comes; a failure is logged with its message and rethrown to the caller.
    /// </summary>
    public List<TorrelioEntryJobVO> FindAllEntryJobs()
    {

            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection); try
                {
                    IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);
                    return dao.FindAllTorrelioEntryJobs();
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Erro ao recuperar os Jobs de Entrada, MESSAGE:{0}", e.Message); //Log4Net
                    throw e;
                }
            }
    }

    /// <summary>
    /// Inserts one invalid-entry record inside its own transaction, passing kind straight to the
    /// DAO. The commit runs only after the insert returns, so a failing insert is logged and
    /// rethrown without being committed.
    /// </summary>
    public void InsertInvalidEntry(InvalidEntryDocumentVO invalidEntry, int kind)
    {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction trans = provider.BeginTransaction(connection); try
                {
                    IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(
                        DAOConst.EntryDocumentDAO, connection, trans);

                    dao.InsertInvalidEntry(invalidEntry, kind);
                    provider.CommitTransaction(trans);
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Erro ao ao inserir entrada inválida, MESSAGE:{0}", e.Message);
                    throw e;
                }
            }
    }

    /// <summary>
    /// Same transactional insert pattern as InsertInvalidEntry, writing one entry row tied to
    /// logDocId. The nullable operationType and totalValueDFe are forwarded unchanged, so how null
    /// is stored is decided by the DAO.
    /// </summary>
    public void InsertDocumentEntry(long logDocId, string corpName, double totalValue, string cnpjDest, string cnpjToma, EntryDocumentsEntryTypeEnum entryType, int? operationType, double? totalValueDFe)
    {
      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        provider.OpenConnection(connection);
                IDbTransaction trans = provider.BeginTransaction(connection); try
        {
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(
              DAOConst.EntryDocumentDAO, connection, trans);

          dao.InsertDocumentEntry(logDocId, corpName, totalValue, cnpjDest, cnpjToma, entryType, operationType, totalValueDFe);
                    provider.CommitTransaction(trans);
                }
        catch (Exception e)
        {
          _log.ErrorFormat("Erro ao ao inserir entrada na base, MESSAGE:{0}", e.Message);
                    throw e;
        }
      }       
    }

    /// <summary>
    /// Database connection handler and transaction manager
    /// </summary>
    /// <param name="documentId"></param>
    public string CheckStatusOfLastCSTATEventByDocumentID(long documentId)
    {
      string status = null;

      // There is no catch here, so a DAO error propagates before the commit and the using block
      // only disposes the connection.
      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        provider.OpenConnection(connection);
                // Oracle connections get the provider's default transaction and every other
                // connection type asks for ReadUncommitted, so the read can see uncommitted rows
                // instead of waiting on writers. The same expression recurs in several read
                // methods below.
                IDbTransaction trans = connection is System.Data.OracleClient.OracleConnection ?
                                        provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);

        ILogDocumentDAO dao = (ILogDocumentDAO)provider.GetDAO(DAOConst.LogDocumentDAO, connection, trans);
        status = dao.CheckStatusOfLastCSTATEventByDocumentID(documentId);
                provider.CommitTransaction(trans);
            }

      return status;
    }

    /// <summary>
    /// Same read as the method above, except that the DAO also narrows the check to the given
    /// status kind, which is forwarded unchanged.
    /// </summary>
    public string CheckStatusOfLastCSTATByDocumentID(long documentId, LogDocumentStatusEnum kind)
    {
      string status = null;

      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        provider.OpenConnection(connection);
                IDbTransaction trans = connection is System.Data.OracleClient.OracleConnection ?
                                        provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);

        ILogDocumentDAO dao = (ILogDocumentDAO)provider.GetDAO(DAOConst.LogDocumentDAO, connection, trans);
        status = dao.CheckStatusOfLastCSTATByDocumentID(documentId, kind);
                provider.CommitTransaction(trans);
            }                

      return status;
    }

    /// <summary>
    /// Returns the DAO's identifier of the last CSTAT event for the document, using the same
    /// connection and isolation handling as the two status checks above.
    /// </summary>
    public string GetLastCSTATEventByDocumentID(long documentId)
    {
      string statusId = null;

      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        provider.OpenConnection(connection);
                IDbTransaction trans = connection is System.Data.OracleClient.OracleConnection ?
                                        provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);

        ILogDocumentDAO dao = (ILogDocumentDAO)provider.GetDAO(DAOConst.LogDocumentDAO, connection, trans);
        statusId = dao.GetLastCSTATEventByDocumentID(documentId);
                provider.CommitTransaction(trans);
            }

      return statusId;
    }

    /// <summary>
    /// Busca todos os documentos de entrada e seus status
    /// </summary>
    /// <param name="filter"></param>
    /// <returns></returns>
    public List<LogDocumentMonitorEntryVO> FindAllLogDocumentStatusDocEntry(LogDocumentMonitorEntryFilterVO filter)
    {
      bool forConfirmation = false;

      // The filter passed in is changed in place, so the caller sees the new values afterwards.
      // With a key list, its dates come from CalculateDateRange, which throws when no line is a
      // full key; without one, the typed dates are widened to whole days.
      if (!string.IsNullOrWhiteSpace(filter.KeyList))
      {
        //Com os valores das chaves aplicarei o filtro de Documento:Recebido, Operação:Todas
        (filter.BeginDate, filter.EndDate) = CalculateDateRange(filter.KeyList);
        filter.DocumentReceivedId = -1;
        filter.OperationType = -1;
        filter.UseEmissionDate = true;
      }
      else
      {
        // Begin is cut to midnight and end moved to 23:59:59 of its own day, so an end typed as
        // 14:30 still includes documents from later that day.
        filter.BeginDate = filter.BeginDate.Date;
        filter.EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
      }

      //Efetuar confirmação da operação em todos os docs listados que não estiver confirmados     
      if (filter.StatusKind == LogDocumentStatusEnum.EntryConfirmationInProgress)
      {
        // The query runs with EntryConfirmationOK in place of the in-progress status.
        // forConfirmation keeps the original request so that already confirmed or rejected
        // documents can be removed after loading.
        forConfirmation = true;
        filter.StatusKind = LogDocumentStatusEnum.EntryConfirmationOK;
      }
      else
        forConfirmation = false;

      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        provider.OpenConnection(connection);

        List<LogDocumentSelectedDocEntryVO> result = null;
        IDbTransaction trans = connection is System.Data.OracleClient.OracleConnection ?
                                 provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);
        IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection, trans);
        // The returned rows can repeat a DocumentId; each repetition is merged into the same
        // monitor object below.
        result = dao.FindAllLogDocumentStatusDocEntry(filter);

        //Recupera todos os status para cada documento recuperado
        IDictionary<long, LogDocumentMonitorEntryVO> dict = new Dictionary<long, LogDocumentMonitorEntryVO>();
        foreach (LogDocumentSelectedDocEntryVO ldsde in result)
        {
          LogDocumentMonitorEntryVO monitor = null;

          // A later row for a known document only adds flags and possibly a newer ShowDate.
          // Descriptive fields are copied once, from the first row seen for that id.
          if (dict.TryGetValue(ldsde.DocumentId, out monitor))
            this.ProcessSelectedElement(ldsde, monitor);
          else
          {
            monitor = new LogDocumentMonitorEntryVO();
            monitor.DocumentId = ldsde.DocumentId;
            monitor.JobId = ldsde.JobId;
            monitor.DocNumber = ldsde.DocNumber;
            monitor.DocKey = ldsde.DocKey;
            monitor.KeyList = ldsde.KeyList;
            monitor.CNPJ = ldsde.CNPJ;
            monitor.EmissionDate = ldsde.EmissionDate;
            // DocSeries is the three characters starting at index 22 of the key once its prefix is
            // removed, so the stripped key must be at least 25 characters long or Substring
            // throws.
            monitor.DocSeries = Extension.RemoveDocumentKeyPrefix(monitor.DocKey).Substring(22, 3);
            monitor.XPed = ldsde.Xped;
            monitor.DestName = ldsde.DestName;
            monitor.Serie = ldsde.Serie;
            monitor.CnpjEmit = ldsde.CnpjEmit;
            monitor.CorporateName = ldsde.CorporateName;
            monitor.CNPJDest = ldsde.CnpjDest;
            monitor.LastEventStatus = ldsde.LastEventStatus;
            monitor.LastInteraction = ldsde.LastInteraction;
            monitor.LastRejection = ldsde.LastRejection;
            monitor.LastRejectionCode = ldsde.LastRejectionCode;
            monitor.Integration = ldsde.Integration;
            monitor.DhIntegration = ldsde.DhIntegration;
            monitor.Origin = ldsde.Origin;
            monitor.DhProcess = ldsde.DhProcess;

            // Keyed by DocumentId, which is what makes repeated rows collapse into a single entry.
            dict[monitor.DocumentId] = monitor;

            this.ProcessSelectedElement(ldsde, monitor);
          }
        }

        // Built from the dictionary values, so the list holds exactly one entry per distinct
        // DocumentId.
        List<LogDocumentMonitorEntryVO> list = new List<LogDocumentMonitorEntryVO>(dict.Values);

        //As informações da tabela de status são necessárias antes do filtro pois essa tabela
        //que indica os eventos confirmados manualmente pelo usuário                        
        CompleteLoadLogDocumentStatus(list);

        // In confirmation mode, documents already confirmed or with a rejected confirmation are
        // dropped and no status filter runs, leaving those still to confirm. Otherwise a filter is
        // applied only for the current-status view or the three event-based kinds; any other
        // selection returns the list as loaded.
        if (forConfirmation)
          list.RemoveAll(doc => doc.Confirmated || doc.RejectedConfirmation);
        else
        {
          //Caso seja o status padrão de exibição "Último status"
          //Ou caso tenha sido selecionado algum dos status que possuem os eventos de Ciência de operação (para esses status não existe evento em log_document_status, por esse motivo estão na lista)
          if (filter.CurrentStatus || filter.StatusKind.IsEqualsAny(new LogDocumentStatusEnum[] { LogDocumentStatusEnum.WithoutEvents, LogDocumentStatusEnum.WithoutDestinationEvents, LogDocumentStatusEnum.RejectDestinationEvents }))
            this.ApplyStatusFilter(list, filter.StatusKind);
        }

        // The read transaction is committed only after CompleteLoadLogDocumentStatus, which uses
        // its own connection, has finished. An exception anywhere above leaves it uncommitted
        // while the connection is disposed.
        provider.CommitTransaction(trans);

        return list;
      }
    }

    /// <summary>
    /// Keeps only documents whose computed status equals selectedStatus. Walking from the end lets
    /// RemoveAt run without skipping the element that slides into the freed index.
    /// </summary>
    private void ApplyLastStatusFilter(List<LogDocumentMonitorEntryVO> list, LogDocumentStatusEnum selectedStatus)
    {
      for (int i = list.Count - 1; i >= 0; i--)
      {
        LogDocumentMonitorEntryVO doc = list[i];

        //Se não for do mesmo status, remove da lista
        if (doc.GetStatusKind() != selectedStatus)
          list.RemoveAt(i);
      }
    }

    /// <summary>
    /// Removes every document flagged ProcessedEvent by ProcessSelectedElement, leaving only those
    /// with no processed-event row.
    /// </summary>
    private void ApplyWithoutEventsFilter(List<LogDocumentMonitorEntryVO> list)
    {
      for (int i = list.Count - 1; i >= 0; i--)
      {
        LogDocumentMonitorEntryVO doc = list[i];

        if (doc.ProcessedEvent)
          list.RemoveAt(i);
      }
    }

    /// <summary>
    /// Compares the status mapped from the TpEvento of the last manifestation event with the
    /// selection. Documents with an empty history are kept, so only those whose latest
    /// manifestation differs are removed.
    /// </summary>
    private void ApplyLastManifestationStatusFilter(List<LogDocumentMonitorEntryVO> list, LogDocumentStatusEnum selectedStatus)
    {
      for (int i = list.Count - 1; i >= 0; i--)
      {
        LogDocumentMonitorEntryVO doc = list[i];

        //Se não for do mesmo status, remove da lista
        if (!doc.ManifestationHistory.IsEmpty() &&
            EventsHelper.ChooseLogDocumentStatusEnumByTpEvento((EventEnum)doc.ManifestationHistory.Last().TpEvento) != selectedStatus)
          list.RemoveAt(i);
      }
    }

    /// <summary>
    /// Removes documents whose LastEventStatus is null, empty, "135" or "136", keeping those whose
    /// last event has another code. The doc?. access also makes a null entry count as removable.
    /// </summary>
    private void ApplyRejectDestinationEventsFilter(List<LogDocumentMonitorEntryVO> list)
    {
        try
        {
            List<LogDocumentMonitorEntryVO> itemsToRemove = new List<LogDocumentMonitorEntryVO>();

            // Fazendo primeiro o add e depois removendo porque caso tenha uma condição errada na lista estara dando problema, não estava sendo removido os registros corretamente conferido com o TL
            itemsToRemove.AddRange(list.Where(doc => string.IsNullOrEmpty(doc?.LastEventStatus) || (doc.LastEventStatus.IsEqualsAny("135", "136"))));

            // Contains compares with the element type's Equals, so an item equal to a selected one
            // is removed as well as the same reference.
            list.RemoveAll(item => itemsToRemove.Contains(item));
        }

        catch (Exception ex)
        {
            // The exception is written to the event viewer and swallowed. If the selection fails,
            // the caller goes on with the list unfiltered.
            uUtil.WriteLogOnEventViewer("Error in ApplyRejectDestinationEventsFilter: " + ex.Message);
        }
    }

    /// <summary>
    /// Keeps only documents with no manifestation history, the opposite test to
    /// ApplyLastManifestationStatusFilter.
    /// </summary>
    private void ApplyWithoutManifestationStatusFilter(List<LogDocumentMonitorEntryVO> list)
    {
      for (int i = list.Count - 1; i >= 0; i--)
      {
        LogDocumentMonitorEntryVO doc = list[i];

        //Se não for do mesmo status, remove da lista
        if (!doc.ManifestationHistory.IsEmpty())
          list.RemoveAt(i);
      }
    }

    /// <summary>
    /// The four operation kinds are compared against the last manifestation event, and the three
    /// special kinds test flags or event codes. Every other value falls through to the document's
    /// computed overall status.
    /// </summary>
    private void ApplyStatusFilter(List<LogDocumentMonitorEntryVO> list, LogDocumentStatusEnum status)
    {
      switch (status)
      {
        case LogDocumentStatusEnum.OperationConfirm:
        case LogDocumentStatusEnum.OperationKnowledge:
        case LogDocumentStatusEnum.OperationNotConfirmed:
        case LogDocumentStatusEnum.OperationUnknown:
          ApplyLastManifestationStatusFilter(list, status);
         break;
        case LogDocumentStatusEnum.WithoutEvents: 
          ApplyWithoutEventsFilter(list);
         break;
        case LogDocumentStatusEnum.WithoutDestinationEvents:
          ApplyWithoutManifestationStatusFilter(list);
          break;
        case LogDocumentStatusEnum.RejectDestinationEvents:
          ApplyRejectDestinationEventsFilter(list);
          break;
        default:
          ApplyLastStatusFilter(list, status);
          break;
      }
    }

    /// <summary>
    /// Enriches the given monitor objects in place. It reads status rows for their ids in one
    /// transaction and applies them through ProcessSelectedElement, then loads manifestation events
    /// in a second transaction on the same connection. A null or empty list returns at once without
    /// touching the database.
    /// </summary>
    public void CompleteLoadLogDocumentStatus(List<LogDocumentMonitorEntryVO> list)
    {
      #region Carrega a CStat para cada doc

      if (list == null || list.Count == 0)
        return;

      IDictionary<long, LogDocumentMonitorEntryVO> dictDocs = new Dictionary<long, LogDocumentMonitorEntryVO>();

      // For duplicate DocumentIds only the last object stays in the dictionary, so status rows are
      // applied to that one alone. The event pass below still walks the full list.
      list.ForEach(vo => dictDocs[vo.DocumentId] = vo);

      List<long> ids = new List<long>(dictDocs.Keys);      
      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        IEventDAO eventDao = null;
        
        provider.OpenConnection(connection);
        IDbTransaction trans = connection is System.Data.OracleClient.OracleConnection ?
                                 provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);
        IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection, trans);
        List<LogDocumentSelectedDocEntryVO> result = new List<LogDocumentSelectedDocEntryVO>();

        #region //Povoa o "result" para carregar cada LMDVO
        // Ids are sent in batches of at most 600, each call appending to the same result list;
        // 1,500 ids make calls of 600, 600 and 300.
        while (ids.Count > 0)
        {
          List<long> docIds = new List<long>();
          int count = ids.Count > 600 ? 600 : ids.Count;
          docIds = ids.GetRange(0, count);
          ids.RemoveRange(0, count);
          dao.CompleteLoadLogDocumentStatus(docIds.ToArray(), result);
        }
        #endregion

        provider.CommitTransaction(trans);

        // When no status rows come back the method returns here, so the manifestation events are
        // not loaded either.
        if (result == null || result.Count == 0)
          return;

        foreach (LogDocumentSelectedDocEntryVO ldsde in result)
        {
          LogDocumentMonitorEntryVO monitor = null;
          if (dictDocs.TryGetValue(ldsde.DocumentId, out monitor))
          {
            // Totals and corporate name are overwritten only from rows that carry a corporate
            // name; other rows leave the values from the caller's first query untouched.
            if (!string.IsNullOrEmpty(ldsde.CorporateName))
            {
              monitor.TotalValue = ldsde.TotalValue;
              monitor.TotalValueDFe = ldsde.TotalValueDFe;
              monitor.CorporateName = ldsde.CorporateName;
            }

            // Flags accumulate on top of those already set during the caller's own pass over its
            // rows.
            ProcessSelectedElement(ldsde, monitor);
          }
        }

        dictDocs.Clear();
        dictDocs = null;
        ids.Clear();
        ids = null;

        // A fresh transaction on the same open connection is needed for the event reads, because
        // the first one was committed above.
        trans = connection is System.Data.OracleClient.OracleConnection ?
                  provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);
        
        eventDao = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, trans);

        list.ForEach(doc =>
        {
          //Povoa os eventos de manifestação
          if (doc.OperationConfirm || doc.OperationKnowledge || doc.OperationNotConfirmed || doc.OperationUnknown)
          {
            // Only documents with one of the four operation flags get their events read, one DAO
            // call per document.
            List<EventsVO> events = eventDao.FindEventsByLog(doc.DocumentId).ToList();
            if (!events.IsEmpty())
            {
              // Only events with CStat 135 are kept. If a document has events but none with 135,
              // ManifestationHistory becomes an empty list; if it has no events at all, the
              // property is left as it was.
              events = events.Where(e => e.CStat == 135).ToList();
              doc.ManifestationHistory = events;
            }
          }
        });

        provider.CommitTransaction(trans);
      }
      #endregion
    }

    /// <summary>
    /// Lets the DAO fill extra fields on the given objects in batches of 100 inside one
    /// transaction. For example, 250 documents become calls of 100, 100 and 50, and an empty list
    /// makes no DAO call but still commits.
    /// </summary>
    public void LoadEntryDocumentFields(List<LogDocumentMonitorEntryVO> docs)
    {
      IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction trans = connection is System.Data.OracleClient.OracleConnection ?
                                        provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);
                IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection, trans);

                int i = 0;
                while (i < docs.Count)
                {
                    // count is the smaller of 100 and what remains, so GetRange never reaches past
                    // the end of docs.
                    int count = docs.Count - i > 100 ? 100 : docs.Count - i;
                    dao.LoadEntryDocumentFields(docs.GetRange(i, count));
                    i += count;
                }

                provider.CommitTransaction(trans);
            }
        }

    /// <summary>
    /// Merges one status row into a monitor object: ShowDate keeps the latest StatusDate seen so
    /// far, and the row's Kind switches on the matching flag.
    /// </summary>
    private void ProcessSelectedElement(LogDocumentSelectedDocEntryVO selected, LogDocumentMonitorEntryVO ldmvo)
    {
      // verifica qual é a data do evento mais recente
      if (ldmvo.ShowDate.CompareTo(selected.StatusDate) < 0)
        ldmvo.ShowDate = selected.StatusDate;

      // analisa o Kind ... 
      switch (selected.Kind)
      {
        // Flags are only ever set to true here, never cleared, so a document collects one flag per
        // distinct kind among its rows. A kind without a case changes nothing but ShowDate.
        case LogDocumentStatusEnum.EntryAuthorized:
          ldmvo.Authorized = true;
          break;
        case LogDocumentStatusEnum.EntryAuthorizedOutOfDate:
          ldmvo.AuthorizedOutOfDate = true;
          break;
        case LogDocumentStatusEnum.EntryCancelled:
          ldmvo.Cancelled = true;
          break;
        case LogDocumentStatusEnum.EntryCancelledOutOfDate:
          ldmvo.CancelledOutOfDate = true;
          break;
        // Colded and EntryColded both map to the same flag.
        case LogDocumentStatusEnum.Colded:
        case LogDocumentStatusEnum.EntryColded:
          ldmvo.Colded = true;
          break;
        case LogDocumentStatusEnum.EntryConfirmated:
          ldmvo.Confirmated = true;
          break;
        case LogDocumentStatusEnum.EntryConfirmationOK:
          ldmvo.ConfirmationOK = true;
          break;
        case LogDocumentStatusEnum.EntryDownloadNotAllowed:
          ldmvo.DownloadNotAllowed = true;
          break;
        case LogDocumentStatusEnum.EntryFailed:
          ldmvo.Failed = true;
          break;
        case LogDocumentStatusEnum.EntryIgnored:
          ldmvo.Ignored = true;
          break;
        case LogDocumentStatusEnum.Closed:
          ldmvo.Closed = true;
          break;
        case LogDocumentStatusEnum.EntryIgnoredSefaz:
          ldmvo.IgnoredSefaz = true;
          break;
        case LogDocumentStatusEnum.EntryProcessing:
          ldmvo.Processing = true;
          break;
        case LogDocumentStatusEnum.EntryRejectedConfirmation:
          ldmvo.RejectedConfirmation = true;
          break;
        case LogDocumentStatusEnum.EntryWaitingAuthorization:
          ldmvo.WaitingAuthorization = true;
          break;
        case LogDocumentStatusEnum.EntryWaitingCancellation:
          ldmvo.WaitingCancellation = true;
          break;
        case LogDocumentStatusEnum.EntryWaitingConfirmation:
          ldmvo.WaitingConfirmation = true;
          break;
        case LogDocumentStatusEnum.EntryProcCancReceived:
          ldmvo.ProcCancReceived = true;
          break;
        case LogDocumentStatusEnum.ProcessedEvent:
          ldmvo.ProcessedEvent = true;
          break;
        case LogDocumentStatusEnum.OperationConfirm:
          ldmvo.OperationConfirm = true;
          break;
        case LogDocumentStatusEnum.OperationKnowledge:
          ldmvo.OperationKnowledge = true;
          break;
        case LogDocumentStatusEnum.OperationNotConfirmed:
          ldmvo.OperationNotConfirmed = true;
          break;
        case LogDocumentStatusEnum.OperationUnknown:
          ldmvo.OperationUnknown = true;
          break;
        case LogDocumentStatusEnum.Forbidden:
          ldmvo.Forbidden = true;
          break;
      }
    }

    /// <summary>
    /// Returns the DAO's sender list for the job. No transaction is begun and the DAO receives the
    /// connection as created; the initial empty list is replaced by whatever the DAO returns.
    /// </summary>
    public List<string> FindAllEmailSender(long jobId)
    {
      List<string> list = new List<string>();

      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        try
        {
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);
          list = dao.FindAllEmailSender(jobId);
        }
        catch (Exception e)
        {
          _log.ErrorFormat("Erro ao carregar remetentes, MESSAGE:{0}", e.Message); //Log4Net
          throw e;
        }                

        return list;
      }
    }

    public List<InvalidEntryDocumentVO> FindAllInvalidEntryDocuments(InvalidEntryDocumentFilterVO filterVO)
    {
      List<InvalidEntryDocumentVO> list = new List<InvalidEntryDocumentVO>();

      // Only EndDate is moved to 23:59:59 of its day, in place on the caller's filter; BeginDate
      // goes to the DAO as given.
      filterVO.EndDate = filterVO.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        try
        {
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);
          list = dao.FindAllInvalidEntryDocuments(filterVO);
        }
        catch (Exception e)
        {
          _log.ErrorFormat("Erro ao carregar os documentos invalidos de entrada, MESSAGE:{0}", e.Message); //Log4Net
          throw e;
        }                

        return list;
      }
    }

    public DataSet FindAllInvalidEntryDocuments(DateTime startDate, DateTime endDate, int jobId)
    {
      DataSet ds = new DataSet();

      // Both dates are widened to whole days before the query, so a start at 09:00 becomes
      // midnight and an end at 14:30 becomes 23:59:59 of that day. The overload below takes no job
      // id.
      startDate = startDate.Date;
      endDate = endDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        try
        {
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);
          ds = dao.FindAllInvalidEntryDocuments(startDate, endDate, jobId);
        }
        catch (Exception e)
        {
          _log.ErrorFormat("Erro ao carregar os documentos invalidos de entrada, MESSAGE:{0}", e.Message); //Log4Net
          throw e;
        }                

        return ds;
      }
    }

    /// <summary>
    /// Same whole-day widening as the overload above, without the job argument.
    /// </summary>
    public DataSet FindAllInvalidEntryDocuments(DateTime startDate, DateTime endDate)
    {
      DataSet ds = new DataSet();

      startDate = startDate.Date;
      endDate = endDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        try
        {
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);
          ds = dao.FindAllInvalidEntryDocuments(startDate, endDate);
        }
        catch (Exception e)
        {
          _log.ErrorFormat("Erro ao carregar os documentos invalidos de entrada, MESSAGE:{0}", e.Message); //Log4Net
          throw e;
        }                

        return ds;
      }
    }

    //Para cada e-mail, apenas um deve ter a checkbox mqarcada (Limpa os demais que estao chegando incorretos do banco)
    public void SetEnableCheckInMonitor(List<InvalidEntryDocumentVO> list)
    {
      // iedmvo is the e-mail item most recently given a checked box. An e-mail item equal to it
      // gets none, while any other gets one and becomes the new reference. Only equal e-mail items
      // that follow each other are caught, because non-email items in between do not reset the
      // reference. E-mail items A, A, B, A get true, false, true, true.
      InvalidEntryDocumentMonitorVO iedmvo = null;
      foreach (var item in list)
      {
        // Every item must be an InvalidEntryDocumentMonitorVO, or the cast throws
        // InvalidCastException.
        InvalidEntryDocumentMonitorVO ievo = (InvalidEntryDocumentMonitorVO)item;

        if (ievo.Kind == OriginKindEnum.Email)
        {
          if (iedmvo == null)
          {
            ievo.EnableCheck = true;
            iedmvo = ievo;
          }
          else
          {
            if (iedmvo.Equals(ievo))
              ievo.EnableCheck = false;
            else
            {
              ievo.EnableCheck = true;
              iedmvo = ievo;
            }
          }
        }
        else
          ievo.EnableCheck = true;
      }
    }

    /// <summary>
    /// Gets the DAO stored under keyDAO and runs executeAction on it. On an Informix connection it
    /// first opens the connection and wraps the call in a transaction committed after the action
    /// returns. On any other connection it calls the action directly on the connection as created.
    /// </summary>
    private T ManagerConnection<T, ITDAO>(Func<ITDAO, T> executeAction, string keyDAO)
    {
      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        ITDAO dao = (ITDAO)provider.GetDAO(keyDAO, connection);
        if (connection is IBM.Data.Informix.IfxConnection)
        {
          provider.OpenConnection(connection);
          IDbTransaction trans = provider.BeginTransaction(connection);
          T result = executeAction(dao);
                    provider.CommitTransaction(trans);
                    return result;
                }
        else
          return executeAction(dao);
      }
    }

    /// <summary>
    /// Derives a search range from access keys given one per line. Characters at indexes 2 and 3
    /// are read as a two-digit year and 4 and 5 as the month; lines shorter than 44 characters are
    /// ignored.
    /// </summary>
    private (DateTime BeginDate, DateTime EndDate) CalculateDateRange(string keyList)
    {
      int minYear = int.MaxValue, minMonth = int.MaxValue;
      int maxYear = int.MinValue, maxMonth = int.MinValue;

      if (!string.IsNullOrWhiteSpace(keyList))
      {
        // Splitting on both CR and LF with RemoveEmptyEntries accepts either line-break style and
        // skips blank lines.
        var keys = keyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var key in keys)
        {
          if (key.Length >= 44)
          {
            var yearString = key.Substring(2, 2);
            var monthString = key.Substring(4, 2);

            // Non-numeric year or month characters throw FormatException. A parsed month outside 1
            // to 12 is not checked here and makes the DateTime constructor below throw instead.
            if (!int.TryParse(yearString, out int year) || !int.TryParse(monthString, out int month))
            {
              throw new FormatException("Os valores de ano ou mês são inválidos.");
            }

            // The two digits are placed in the 2000s, so 23 becomes 2023.
            year += 2000;

            // Year and month are compared together, so year 24 month 01 counts as later than year
            // 23 month 12.
            if (year < minYear || (year == minYear && month < minMonth))
            {
              minYear = year;
              minMonth = month;
            }

            if (year > maxYear || (year == maxYear && month > maxMonth))
            {
              maxYear = year;
              maxMonth = month;
            }
          }
        }
      }

      // If no line was long enough, the sentinels int.MaxValue and int.MinValue remain and this
      // constructor throws ArgumentOutOfRangeException.
      var startDate = new DateTime(minYear, minMonth, 1);
      // Last day of the latest month is the first of that month plus one month minus one day. Keys
      // with 2311 and 2402 at indexes 2 to 5 give the first of month 11 of 2023 to the 29th of
      // month 2 of 2024.
      var lastDayOfMonth = new DateTime(maxYear, maxMonth, 1).AddMonths(1).AddDays(-1);

      // The end is pushed to 23:59:59 so the whole last day falls inside the range.
      var endDate = lastDayOfMonth.AddHours(23).AddMinutes(59).AddSeconds(59);

      return (startDate, endDate);
    }

    /// <summary>
    /// Uses three connection paths. Informix opens the connection and a transaction but builds the
    /// DAO without passing it; Oracle passes the transaction to the DAO; any other provider gets
    /// the DAO on the connection as created, with no explicit open or transaction.
    /// </summary>
    public int CountAllEntryDocumentManager(EntryDocumentFilterVO filterData)
    {
      //Controla conexão e transacao internamente
      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        if (connection is IBM.Data.Informix.IfxConnection)
        {
          provider.OpenConnection(connection);
          IDbTransaction trans = provider.BeginTransaction(connection);
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);

          int result = dao.CountAllEntryDocumentManager(filterData);

          provider.CommitTransaction(trans);

          return result;
        }
        else if (connection is System.Data.OracleClient.OracleConnection)
        {
          provider.OpenConnection(connection);
          IDbTransaction trans = provider.BeginTransaction(connection);
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection, trans);

          int result = dao.CountAllEntryDocumentManager(filterData);
          
          provider.CommitTransaction(trans);

          return result;
        }
        else
        {
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);
          return dao.CountAllEntryDocumentManager(filterData);
        }
      }
    }

    /// <summary>
    /// Same three-way Informix, Oracle and other handling as CountAllEntryDocumentManager,
    /// returning the matching rows instead of their count.
    /// </summary>
    public List<EntryDocumentManagerVO> FindAllEntryDocumentManager(EntryDocumentFilterVO filterData)
    {
      //Controla conexão e transacao internamente
      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        if (connection is IBM.Data.Informix.IfxConnection)
        {
          provider.OpenConnection(connection);
          IDbTransaction trans = provider.BeginTransaction(connection);
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);

          var result = dao.FindAllEntryDocumentManager(filterData);

          provider.CommitTransaction(trans);

          return result;
        }
        else if (connection is System.Data.OracleClient.OracleConnection)
        {
          provider.OpenConnection(connection);
          IDbTransaction trans = provider.BeginTransaction(connection);
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection, trans);

          var result = dao.FindAllEntryDocumentManager(filterData);

          provider.CommitTransaction(trans);

          return result;
        }
        else
        {
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);
          return dao.FindAllEntryDocumentManager(filterData);
        }
      }
    }

    /// <summary>
    /// Same three-way branching as the two manager queries. documentIds, allSearch and filterData
    /// go to the DAO unchanged, so how they combine is decided there.
    /// </summary>
    public List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch, EntryDocumentFilterVO filterData)
    {
      //Controla conexão e transacao internamente
      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        if (connection is IBM.Data.Informix.IfxConnection)
        {          
          provider.OpenConnection(connection);
          IDbTransaction trans = provider.BeginTransaction(connection);
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);

          var result = dao.FindAllLogDocumentForActions(documentIds, allSearch, filterData);

          provider.CommitTransaction(trans);

          return result;
        }
        else if (connection is System.Data.OracleClient.OracleConnection)
        {          
          provider.OpenConnection(connection);
          IDbTransaction trans = provider.BeginTransaction(connection);
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection, trans);

          var result = dao.FindAllLogDocumentForActions(documentIds, allSearch, filterData);

          provider.CommitTransaction(trans);

          return result;
        }
        else
        {
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);
          return dao.FindAllLogDocumentForActions(documentIds, allSearch, filterData);
        }
      }
    }

    /// <summary>
    /// Only two paths here. On Informix the transaction is handed to the DAO through SetTransaction
    /// after the DAO is built; on every other provider, Oracle included, the DAO is used without an
    /// explicit open or transaction.
    /// </summary>
    public string GetCertificateNameByJobID(long jobId)
    {
      //Controla conexão e transacao internamente
      IProvider provider = DatabaseContext.Instance.Provider;
      using (IDbConnection connection = provider.CreateConnection())
      {
        if (connection is IBM.Data.Informix.IfxConnection)
        {
          provider.OpenConnection(connection);
          IDbTransaction trans = provider.BeginTransaction(connection);
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);
          dao.SetTransaction(trans);
          string certificateName = dao.GetCertificateNameByJobID(jobId);
          provider.CommitTransaction(trans);

          return certificateName;
        }
        else
        {
          IEntryDocumentDAO dao = (IEntryDocumentDAO)provider.GetDAO(DAOConst.EntryDocumentDAO, connection);
          return dao.GetCertificateNameByJobID(jobId);
        }
      }
    }
  }
}
