/*
 * Handles the authority's return for a lot of operation-acknowledgement NF-e events, turning each
 * returned infEvento into queued database work, saved files and log entries. ProcessReturn reads
 * every infEvento, matches its Id to a processor in DicProcessors and branches on cStat: 135 and
 * 136 take the authorized path, and any other value takes the rejection path, with 573 also
 * generating PedDFe or PedDown first. Events sent in the lot but missing from the return are
 * closed with code 999. Most database changes are appended to one list and run together by
 * InvokeDAOMethods after the loop, and files are written after that. The PedDFe/PedDown flags and
 * a static per-CNPJ throttle for advance DFe consults are read and changed directly while events
 * are scanned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.NFe;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Oblato.Parser;
using ConnectorGeneralSettings = JalvaTec.Services.Util.GeneralSettings;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
  public class NFeOperationKnowledgeEventLotProcessor : AbstractNFeEventLotProcessor
  {
    /// <summary>
    /// Required delay between two consecutive advance consults for the same CNPJ.
    /// </summary>
    private static readonly object _advanceConsultThrottleLock = new object();
    /// <summary>
    /// Time of the last accepted enqueue per zero-padded CNPJ; static, so it is shared by every
    /// instance of this processor in the process, and it is read or written only under
    /// _advanceConsultThrottleLock.
    /// </summary>
    private static readonly Dictionary<string, DateTime> _lastAdvanceConsultEnqueue = new Dictionary<string, DateTime>();
    /// <summary>
    /// Minimum gap between two advance-consult enqueues for the same CNPJ;
    /// ShouldEnqueueAdvanceConsult rejects only when the elapsed time is strictly less, so an
    /// enqueue at minute 0 blocks one at minute 4 but allows one at exactly minute 5.
    /// </summary>
    private static readonly TimeSpan _advanceConsultRedisInterval = TimeSpan.FromMinutes(5);

    /// <summary>
    /// Resolved from the connector service factory when the processor is built;
    /// CreatePedDfeOrPedDown and RemoveStatus query and clear the
    /// NeedGeneratePedDfe/NeedGeneratePedDown flags through it directly, outside the batched
    /// transaction.
    /// </summary>
    private JalvaTec.Services.Business.LogDocument.ILogDocumentService _logDocumentService = (ILogDocumentService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.LogDocument);

    public NFeOperationKnowledgeEventLotProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) : base(processorVO)
    {
    }

    protected override void ProcessReturn(string xmlReturned)
    {
      JalvaTec.Services.Util.HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

      // Collects every DAO call for the whole lot so InvokeDAOMethods can apply them together at
      // the end; nothing added here reaches the database during the loop.
      List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
      // Files to save, written only after the DAO batch has been invoked.
      List<MethodInvocationItem> filesToWrite = new List<MethodInvocationItem>();
      // Ids matched in the return; after the loop, IdentifyList entries missing from it are
      // handled as not returned.
      List<string> returnedEventIds = new List<string>();

      _log.DebugFormat("Varrendo os {0} eventos de ciência da operação NF-e do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

      XmlManipulation xml = new XmlManipulation();

      // Each Read step exposes the XML of one infEvento inside retEvento through XMLResult.
      xml.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);
      while (xml.Read())
      {
        string detEvento = xml.XMLResult;
        string eventId = EventsHelper.GetEventIdAttribute(detEvento);

        JalvaTec.Services.Business.Processor.Core.IProcessor processor;
        EventProcessorVO processorData;
        // Returned ids with no processor in this lot are logged and skipped, so they never reach
        // the cStat handling or returnedEventIds.
        if (_processor.DicProcessors.ContainsKey(eventId))
        {
          processor = _processor.DicProcessors[eventId];
          processorData = ((EventProcessorVO)processor.ProcessorData);
          returnedEventIds.Add(eventId);
        }
        else
        {
          _log.DebugFormat("Evento de ciência da operação NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventId, _processor.LotID, detEvento);
          continue;
        }

        // int.Parse throws on a missing or non-numeric cStat, which ends the method before the
        // batched DAO calls run.
        int cstat = int.Parse(xml.TagSeek(detEvento, "cStat"));
        string xmotivo = xml.TagSeek(detEvento, "xMotivo");

        _log.DebugFormat("Evento de ciência da operação NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventId, _processor.LotID, cstat, xmotivo);

        // 573 generates PedDFe or PedDown here and then, not being 135 or 136, also goes through
        // the rejection branch below.
        if (cstat == 573)
        {
          #region Duplicidade de Evento
          CreatePedDfeOrPedDown(processorData);
          #endregion
        }

        // Stays true unless a waiting follow-up event process is reactivated; it decides whether
        // the document is set to Finalized after the branch.
        bool hasReceipt = true;
        if (cstat == 135 || cstat == 136)
        {
          _log.DebugFormat("Evento de ciência da operação NFe: {0} - lote: {1} - RECEBIDO", eventId, _processor.LotID);
          processorData.eAutXml = detEvento;
          // Combines the sent event XML with the returned infEvento; the result is saved as a file
          // and passed to the cold and PowerBI steps.
          string eventWithAuthorization = B2BHelper.GetXmlEventB2BNFe(processorData.eXml, detEvento, _connection.CabEvents);
          SaveProcEvent(filesToWrite, processorData, eventWithAuthorization);

          JalvaTec.Services.Business.Process.NewProcessVO newProcessVO = UpdateProcess(sameTransactionMethods, processorData);

          B2BHelper.CreateB2BProcess(processorData.eXml, processorData.AddDataXml, newProcessVO, true, sameTransactionMethods, _log);

          // Documents flagged TransferDocumentDontInsertInCold skip the cold event process; this
          // check is a direct read, not part of the batch.
          bool transferToHotHave = processorData.LogDocumentService.HasStatus(processorData.LogDocID, LogDocumentStatusEnum.TransferDocumentDontInsertInCold);

          if (!transferToHotHave)
            CreateColdEventProcess(eventWithAuthorization, processorData, sameTransactionMethods);

          JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(processorData, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

          JalvaTec.Services.Util.MessagesManager.AddLogStatus(processorData.ProcessID, processorData.LogDocID, LogDocumentStatusEnum.OperationKnowledge, sameTransactionMethods);
          JalvaTec.Services.Util.MessagesManager.AddLogStatus(processorData.ProcessID, processorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

          string nProt = xml.TagSeek(detEvento, "nProt");
          // Records cStat, dhRegEvento and nProt on the event row when the batch runs.
          sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent, new object[] {
              processorData.EventID, cstat, EventsHelper.GetDHRegEvento(detEvento), nProt
          }));

          JalvaTec.Services.Util.MessagesManager.InsertLogMessage(processor, MessageFactoryType.NFe, StatusMessages.Sucesso, MessageType.Geral, cstat);

          List<long> idList = _processor.ProcessService.GetProcessIdList(processorData.LogDocID, JalvaTec.Services.Business.Process.NewProcessStatus.Waiting, new ProcessorEnum[] {
            ProcessorEnum.NFeOperationUnknownEvent,
            ProcessorEnum.NFeOperationNotConfirmedEvent });

          // Because of the break, only the first id found is set to NotProcessed, and hasReceipt
          // becomes false so the document is not finalized. Example: ids 7 and 9 found, only 7 is
          // reactivated.
          foreach (long id in idList)
          {
            hasReceipt = false;
            _log.DebugFormat("Alterando status do processo de evento ID {0} do documento {1} para não processado", id, processorData.DocumentKey);
            sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, new object[] { id, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed }));
            break;
          }

          // Extra status and messages for automatic inputs in the central setup; these calls do
          // not take the batch list.
          if (ConnectorGeneralSettings.Instance.CentralConfig.IsCentralAmbient && processorData.InputFileName.StartsWith("eForms-automatic"))
          {
            JalvaTec.Services.Util.MessagesManager.InsertLogStatus(processorData.ProcessID, processorData.LogDocID, cstat, LogDocumentStatusEnum.AutomaticOperationKnowledge);
            JalvaTec.Services.Util.MessagesManager.InsertLogMessage(processorData.ProcessID, processorData.LogDocID, MessageFactoryType.DFE, StatusMessages.Sucesso, JalvaTec.eFormsMessages.Messages.AutDfe.GetHashCode(), messageType: MessageType.Geral);
            JalvaTec.Services.Util.MessagesManager.InsertLogMessage(processorData.ProcessID, processorData.LogDocID, MessageFactoryType.DFE, StatusMessages.Sucesso, JalvaTec.eFormsMessages.Messages.LiveDxeAuthorized.GetHashCode(), messageType: MessageType.Geral);
          }

          // For 135 and 136 this is the only call, and 573 reaches only the call above, so each
          // event triggers generation at most once.
          CreatePedDfeOrPedDown(processorData);

          // Only 135, not 136, queues an advance DFe consult, using the CNPJ tag read from the
          // sent event XML.
          if (cstat == 135)
          {
            string cnpj = xml.TagSeek(processorData.eXml, "CNPJ");
            TryEnqueueAdvanceConsult(cnpj);
          }

          var torrelioJob = _processor.TorrelioJob as TorrelioEntryNFeJobVO;

          // PowerBI reception data is recorded only when the job's XML config enables
          // TORRELIOSpaceDataAnalysis, and that insert is not part of the batch.
          if (torrelioJob.XMLConfig.TORRELIOSpaceDataAnalysis)
          {
            string documentKey = xml.TagSeek(detEvento, "chNFe");
            string eventType = xml.TagSeek(detEvento, "tpEvento");
            string procNFe = GetProcNFe(processorData);
            // The XDocument round trip re-serializes the authorized event as indented XML without
            // its declaration.
            string procEventoNFe = XDocument.Parse(eventWithAuthorization).ToString();

            var nfeReceptionContext = new NFeReceptionContext()
            {
              Job = torrelioJob,
              DocumentKey = documentKey,
              ProcNFe = procNFe,
              ProcEventoNFe = procEventoNFe,
              EntryDate = DateTime.Now,
              EventType = eventType,
              DocumentType = DocumentTypeEnum.Documento,
              Origin = OriginEnum.Others
            };

            PowerBIManager.InsertNFeReception(nfeReceptionContext);
          }
        }
        else
        {
          _log.DebugFormat("Evento de ciência da operação NFe: {0} - lote: {1} - REJEITADO", eventId, _processor.LotID);

          #region Reject
          // Builds the rejection text from cStat and xMotivo, then stores it with RejectedEvent
          // status and the SuccessWithReject message.
          string messageError = JalvaTec.Services.Util.HelperXml.GetDynamicMessage(new NFeSendFactory(), cstat, xmotivo, null, false);
          JalvaTec.Services.Util.MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.NFe, StatusMessages.SuccessWithReject, cstat, sameTransactionMethods, messageError, MessageType.Geral);

          JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(processorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

          // Outside the central setup only 650 gets extra handling; inside it, only automatic
          // inputs get the AutomaticOperationKnowledge status.
          if (!ConnectorGeneralSettings.Instance.CentralConfig.IsCentralAmbient)
          {
            if (cstat == 650)
            {
              #region Evento rejeitado por o Documento cancelado na SEFAZ

              _log.DebugFormat("Evento de ciência da operação NFe para o documento {0} rejeitada, pois o mesmo consta com o status de cancelado na SEFAZ", processorData.DocumentKey);
              JalvaTec.Services.Business.Process.NewProcessVO processVO = processorData.ProcessService.GetProcess(processorData.ProcessID);
              // Replaces the process document with a cancel XML built from the key, nProt and
              // dhRegEvento, persisted through the queued SetProcessData call.
              processVO.Document = JalvaTec.Services.Util.HelperXml.GetEntryDocumentCancelCutXml(processorData.DocumentKey, xml.TagSeek(detEvento, "nProt"), EventsHelper.GetDHRegEvento(detEvento).ToString());
              sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessData, new object[] { processVO }));

              MessagesManager.AddLogStatus(processorData.ProcessID, processorData.LogDocID, LogDocumentStatusEnum.OperationKnowledge, sameTransactionMethods);
              string nProt = xml.TagSeek(detEvento, "nProt");
              sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent, new object[] {
                  processorData.EventID, cstat, EventsHelper.GetDHRegEvento(detEvento), nProt
              }));
              MessagesManager.InsertLogMessage(processor, MessageFactoryType.NFe, StatusMessages.Sucesso, MessageType.Geral, cstat);
              MessagesManager.InsertLogStatus(processorData.ProcessID, processorData.LogDocID, 101, LogDocumentStatusEnum.EntryCancelled);
              #endregion
            }
          }
          else
          {
            if (processorData.InputFileName.StartsWith("eForms-automatic"))
            {
              JalvaTec.Services.Util.MessagesManager.InsertLogStatus(processorData.ProcessID, processorData.LogDocID, cstat, LogDocumentStatusEnum.AutomaticOperationKnowledge);
              JalvaTec.Services.Util.MessagesManager.InsertLogMessage(processorData.ProcessID, processorData.LogDocID, MessageFactoryType.DFE, StatusMessages.Sucesso, JalvaTec.eFormsMessages.Messages.AutDfe.GetHashCode(), messageType: MessageType.Geral);
            }
          }

          // Queued for every rejected event, with the current local time and no protocol.
          sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent, new object[] {
              processorData.EventID, cstat, DateTime.Now, null
          }));

          List<long> idList = _processor.ProcessService.GetProcessIdList(
            processorData.LogDocID, JalvaTec.Services.Business.Process.NewProcessStatus.Waiting, new ProcessorEnum[] {
                  ProcessorEnum.NFeOperationNotConfirmedEvent, ProcessorEnum.NFeOperationUnknownEvent
            });

          // Unlike the authorized path, every waiting follow-up event is set to Processed, and
          // hasReceipt stays true so the document is finalized.
          foreach (long id in idList)
          {
            sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, new object[] { id, JalvaTec.Services.Business.Process.NewProcessStatus.Processed }));
            _log.DebugFormat("Finalizando o processo pendente '{0}' devido rejeição da Ciência da Operação.", id);
          }
          #endregion
        }

        // Clears whichever PedDFe/PedDown flag exists, right away and for every handled event,
        // after CreatePedDfeOrPedDown has read it; on rejections other than 573 the flag is
        // removed without generating a file.
        RemoveStatus(processorData.LogDocID);

        if (hasReceipt)
          sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus, new object[] { processorData.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

        // Checked per event with its cStat, rejections included, to decide on automatic
        // reprocessing.
        JalvaTec.Services.Util.HelperXml.VerifyProcessForAutoReprocess(processorData.ProcessID, cstat, processorData.LogDocID, false, _log, _processor.TorrelioJob.kind);
      }
      _log.DebugFormat("Terminou de varrer os {0} eventos de ciência da operação NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

      // Events sent in the lot but absent from the return are rejected with code 999, get an
      // integration process and have their document finalized, all inside the same batch.
      _processor.IdentifyList.ForEach(key =>
      {
        if (!returnedEventIds.Contains(key))
        {
          _log.DebugFormat("Evento de ciência da operação NFe {0} não estava presente no retorno do lote", key);
          JalvaTec.Services.Business.Processor.Core.IProcessor processor = _processor.DicProcessors[key];
          JalvaTec.Services.Util.MessagesManager.AddLogMessageAndStatus(processor, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.RejectedEvent, JalvaTec.eFormsMessages.Messages.InfoMessageNotReturnedInLot, JalvaTec.eFormsMessages.StatusMessages.SuccessWithReject, 999, sameTransactionMethods);

          JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

          // dhRegEvento is read from the whole return XML, as there is no infEvento for this
          // event.
          sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent, new object[] {
            processor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null
          }));
          sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus, new object[] { processor.ProcessorData.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized }));

          JalvaTec.Services.Util.MessagesManager.InsertLogMessage(processor, MessageFactoryType.NFe, StatusMessages.SuccessWithReject, MessageType.Geral, 999);
        }
      });

      // Marks the lot Sent in the same batch, after all per-event work.
      SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

      _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

      // Runs only after InvokeDAOMethods returns, so an exception there leaves these files
      // unwritten.
      JalvaTec.Services.Util.Repository.WriteFiles(filesToWrite);
      _log.DebugFormat("Lote de eventos de ciência da operação NFe: {0} atualizado no banco de dados", _processor.LotID);

      JalvaTec.Services.Util.HelperXml.FreeMemory(new List<JalvaTec.Services.Business.Processor.Core.IProcessor>(_processor.DicProcessors.Values));
    }

    /// <summary>
    /// Example: "123" becomes "00000000000123"; if that CNPJ maps to instance 42 and was not
    /// enqueued in the last five minutes, it is added under key DFeAdvanceConsult_42. A CNPJ with
    /// no instance returns before the throttle, so no timestamp is recorded for it.
    /// </summary>
    private void TryEnqueueAdvanceConsult(string cnpj)
    {
      string normalizedCnpj = cnpj.PadLeft(14, '0');

      if (!EntryCacheManager.Instance.TryGetAdvanceConsultDFeInstanceId(normalizedCnpj, out long instanceId))
      {
        return;
      }

      if (!ShouldEnqueueAdvanceConsult(normalizedCnpj))
      {
        _log.DebugFormat("CNPJ {0} ignorado no Redis de antecipação: último envio há menos de {1} minutos", normalizedCnpj, _advanceConsultRedisInterval.TotalMinutes);
        return;
      }

      _log.DebugFormat("Adicionando cnpj {0} no cache para antecipação da instância DFe {1}", cnpj, instanceId);
      DFeConsultCacheManager.AddAdvanceConsultCache($"DFeAdvanceConsult_{instanceId}", normalizedCnpj);
    }

    /// <summary>
    /// Check and update happen under one lock so two threads cannot both pass for the same CNPJ;
    /// the timestamp is stored only when returning true, so skipped calls do not extend the window.
    /// </summary>
    private static bool ShouldEnqueueAdvanceConsult(string normalizedCnpj)
    {
      lock (_advanceConsultThrottleLock)
      {
        if (_lastAdvanceConsultEnqueue.TryGetValue(normalizedCnpj, out DateTime lastEnqueuedAt)
          && DateTime.Now - lastEnqueuedAt < _advanceConsultRedisInterval)
        {
          return false;
        }

        _lastAdvanceConsultEnqueue[normalizedCnpj] = DateTime.Now;
        return true;
      }
    }

    /// <summary>
    /// PedDFe takes precedence when both flags are set; with neither flag, nothing is generated.
    /// </summary>
    private void CreatePedDfeOrPedDown(EventProcessorVO processor)
    {
      if (_logDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.NeedGeneratePedDfe))
      {
        CreatePedDFe(processor);
      }
      else if (_logDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.NeedGeneratePedDown))
      {
        CreatePedDown(processor);
      }
    }

    /// <summary>
    /// Casts the job to TorrelioEntryJobVO, so a job of another type throws InvalidCastException;
    /// CreatePedDown does the same.
    /// </summary>
    private void CreatePedDFe(EventProcessorVO processor)
    {
      EventsHelper.GenerateFilePedDFe(processor.eXml, (TorrelioEntryJobVO)_processor.TorrelioJob);
    }

    private void CreatePedDown(EventProcessorVO processor)
    {
      EventsHelper.GenerateFilePedDown(processor.eXml, (TorrelioEntryJobVO)_processor.TorrelioJob);
    }

    /// <summary>
    /// Removes at most one flag per call, PedDFe first, matching CreatePedDfeOrPedDown; if both are
    /// set, NeedGeneratePedDown remains afterwards.
    /// </summary>
    private void RemoveStatus(long logDocId)
    {
      if (_logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.NeedGeneratePedDfe))
      {
        _logDocumentService.RemoveLogMessageStatus(logDocId, LogDocumentStatusEnum.NeedGeneratePedDfe);
      }
      else if (_logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.NeedGeneratePedDown))
      {
        _logDocumentService.RemoveLogMessageStatus(logDocId, LogDocumentStatusEnum.NeedGeneratePedDown);
      }
    }

    public override string Name
    {
      get
      {
        return "NFeOperationKnowledgeEventLot";
      }
    }

    public override string Code
    {
      get
      {
        return "210210";
      }
    }

    protected override string GetSchemaFilePath()
    {
      // CabEvents appears twice in the path. Example: with CabEvents X the file is
      // ConnectorFolder\schemas\NFeEventoManifestacao\X\confRecebto_vX.xsd.
      return RegConfig.Instance.ConnectorFolder + @"\schemas\NFeEventoManifestacao\" + _connection.CabEvents + @"\confRecebto_v" + _connection.CabEvents + ".xsd";
    }

    protected override JalvaTec.eFormsMessages.Messages GetSendingEventMessage()
    {
      return JalvaTec.eFormsMessages.Messages.InfoMessageOperationKnowledgeSeffaz;
    }
  }
}
