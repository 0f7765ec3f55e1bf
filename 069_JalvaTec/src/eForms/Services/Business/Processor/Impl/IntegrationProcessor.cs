/*
 * Processes one queued integration job. Process casts the job settings, parses its XML and calls
 * CallIntegration. CallIntegration works out the document keys the job covers, fetches integration
 * data for each key and passes it to the ERP or entry-document managers. It then queues success or
 * error log messages and the final process status, and runs them all in one batch. When a data
 * fetch reports that it is waiting for DocSearch, the run is abandoned and Process puts the same
 * instance back on the integration queue. Every private helper reads state that Process sets, so
 * Process must run first.
 */
namespace JalvaTec.eForms.Services.Business.Processor.Impl {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;
  using System.Xml.Linq;
  using log4net;
  using JalvaTec.Services.Business.Process;
  using JalvaTec.eForms.Core;
  using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
  using JalvaTec.eForms.Services.Business.Events;
  using JalvaTec.eForms.Services.Business.TorrelioJob;
  using JalvaTec.eForms.Services.Business.Processor.Core;
  using JalvaTec.eForms.VO;
  using JalvaTec.eForms.VO.Util;
  using JalvaTec.Services.Business.TorrelioJob;
  using JalvaTec.Services.Business.OutputConnection;
  using JalvaTec.Services.Business.Processor.Core;
  using JalvaTec.Services.Util;
  using JalvaTec.Util;
  using JalvaTec.Util.Log;
  using JalvaTec.eForms.DataServices.Extensions.Helper;
  using JalvaTec.eForms.VO.Connection.OutputConnection;
  using JalvaTec.eFormsMessages;

  public partial class IntegrationProcessor : AbstractProcessor, IProcessor {
    /// <summary>
    /// Set in Process by casting the base _processorVO. It is null until Process runs, and every
    /// helper below dereferences it.
    /// </summary>
    private IntegrationProcessorVO _processor;
    private ILog _log;
    /// <summary>
    /// Read right after each GetIntegrationData call. When it is true, the current run stops and
    /// returns false so that the job is re-enqueued.
    /// </summary>
    private bool _waitingForDocSearch = false;
    /// <summary>
    /// Counts consecutive waiting runs of this instance across re-enqueues. It is reset to 0 as
    /// soon as a fetch does not wait.
    /// </summary>
    private int waitingCount = 0;
    /// <summary>
    /// Namespace-free parse of eXml, used by the tag lookups in the helpers. If parsing fails, it
    /// keeps its earlier value, which is null on a first run.
    /// </summary>
    private XDocument _eXml;

    /// <summary>
    /// Initializes a new instance of the <see cref="IntegrationProcessor"/> class.
    /// </summary>
    /// <param name="processorVO">The processor vo.</param>
    public IntegrationProcessor(ProcessorVO processorVO) : base(processorVO) {
    }

    /// <summary>
    /// Processas this process vo.
    /// </summary>
    public void Process() {
      // Throws InvalidCastException if the base VO is not an IntegrationProcessorVO.
      _processor = (IntegrationProcessorVO)_processorVO;
      try {
        // A parse failure is swallowed here. GetConsultType then falls back through its own catch.
        _eXml = XDocument.Parse(_processor.eXml.RemoveNamespaceFromXml());
      }
      catch {
        
      }
      _log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);

      try {
        // CallIntegration returns false only on the DocSearch wait path. Re-enqueueing this same
        // object keeps waitingCount, so the wait counter grows across retries.
        if (!CallIntegration()) {
          _processor.QueueManager.IntegrationQueue.Enqueue(this);
        }
      }
      catch (DataBaseException e) {
        // The database exception is stored on ProcessorData before it is rethrown. Other exception
        // types pass through unrecorded.
        ProcessorData.DBException = e;
        throw e;
      }
    }

    private bool CallIntegration() {
      // This description is used only inside log messages.
      var processType = _processor.ProcessType.GetDescription();
      // The type is Evento when the raw XML contains "<infEvento " (with a trailing space) or when
      // the upper-cased text contains ";EVENTO"; otherwise it is NFeMDFe. It is attached to every
      // log message written below.
      var messageType = (_processor.eXml.Contains("<infEvento ") || _processor.eXml.ToUpper().Contains(";EVENTO")) ? MessageType.Evento : MessageType.NFeMDFe;

      // Must run before GetDocumentKeys, whose fallback branch returns _processor.DocumentKey, the
      // value this call may fill in.
      VerifyDocumentKey();
      var consultMethod = GetConsultType(_processor.eXml);
      // The starting call kind. GetIntegrationData (by ref) and the event branches below can
      // replace it, and a replaced value carries over to later keys and to the invalid-key loop.
      ERPCall integrationCall = ERPManager.GetERPIntegrationType(_processor.ProcessType);
      var documentKeys = GetDocumentKeys();
      // Except keeps only distinct invalid keys that are not also document keys.
      var invalidKeys = GetInvalidKeys().Except(documentKeys).ToList();

      // Computed once. Every message for every key goes to this same set of log document ids.
      var logDocIDs = GetLogDocIds();

      // Collects the log messages and the final status. Nothing in it is persisted until
      // InvokeDAOMethods at the end, so the DocSearch return path and any escaping exception
      // discard it.
      var daoMethods = new List<DAOMethodInvocationItem>();

      // processStatus turns false when an integration fails. integrationStatus becomes true once a
      // key yields no data, and from then on success messages are no longer queued.
      bool processStatus = true, integrationStatus = false;
      // With no keys, the loop is skipped and the process is still marked Processed.
      if (!documentKeys.Any()) {
        _log.Debug("Nenhuma chave foi obtida do arquivo para integração. O processo será finalizado");
      }

      RemoveInvalidKeys(documentKeys, invalidKeys);

      foreach (var documentKey in documentKeys) {
        IList<string> integrationDataResult = null;
        try {
          _log.DebugFormat("Fazendo {0} do documento: {1}, processo {2}", processType, documentKey, _processor.ProcessID);

          // These defaults are kept when the job type carries no integration settings.
          long integrationId = InitField.iNumberOpt;
          var fileIntegration = InitField.iTextOpt;

          // Filter and Eletronic jobs supply the integration id only when Integration is set, and
          // always supply FileIntegration. Other job types keep the defaults.
          if (_processor.TorrelioJob is TorrelioFilterJobVO) {
            if (((TorrelioFilterJobVO)_processor.TorrelioJob).Integration != null)
              integrationId = ((TorrelioFilterJobVO)_processor.TorrelioJob).Integration.Id;
            fileIntegration = ((TorrelioFilterJobVO)_processor.TorrelioJob).FileIntegration;
          } else if (_processor.TorrelioJob is TORRELIOEletronicJobVO) {
            if (((TORRELIOEletronicJobVO)_processor.TorrelioJob).Integration != null)
              integrationId = ((TORRELIOEletronicJobVO)_processor.TorrelioJob).Integration.Id;
            fileIntegration = ((TORRELIOEletronicJobVO)_processor.TorrelioJob).FileIntegration;
          }

          // Print calls for non-filter jobs go straight to IntegratePrint. The result replaces
          // processStatus outright, whatever earlier keys set.
          if (integrationCall == ERPCall.CallPrint && !(_processor.TorrelioJob is TorrelioFilterJobVO)) {
            processStatus = ERPManager.IntegratePrint((TORRELIOEletronicJobVO)_processor.TorrelioJob, documentKey, GetPrinted(),
                                                        Convert.ToInt32(GetTpEmis(documentKey)), GetTpOp(), integrationId, _log);
          }
          else {
            // May change integrationCall through the ref parameter and may set
            // _waitingForDocSearch.
            integrationDataResult = GetIntegrationData(ref integrationCall, documentKey);

            // Sleeps 3 seconds and returns false, leaving any remaining keys and all queued DAO
            // work undone. The whole run repeats when the job is dequeued again. Because the count
            // is checked before it is incremented, the notice is logged from the twelfth
            // consecutive wait onward.
            if (_waitingForDocSearch) {
              if (waitingCount > 10) {
                _log.Debug("DocSearch está demorando para responder, talvez o serviço possa estar parado.");
              }
              Thread.Sleep(3000);
              waitingCount++;
              return false;
            }
            else {
              waitingCount = 0;
            }

            // Each returned data string is integrated on its own. A null or empty result takes the
            // else branch further down.
            if (integrationDataResult != null && integrationDataResult.Count > 0) {
               foreach (var innerIntegrationData in integrationDataResult) {
                bool resultIntegration;

                // Entry jobs map the call kind through GetEntryIntegrationType and use the
                // entry-document manager instead of ERPManager.
                if (_processor.TorrelioJob is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO) {
                  resultIntegration = EntryDocumentsERPManager.Integrate(
                    innerIntegrationData,
                    GetEntryIntegrationType(integrationCall),
                    (JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_processor.TorrelioJob);
                } else {
                  if (ERPCall.ReturnEvent == integrationCall) {                    
                    if (_processor.TorrelioJob is TorrelioNfeJobVO) {
                      XDocument document = XDocument.Parse(innerIntegrationData.RemoveNamespaceFromXml());
                      EventEnum eventType;
                      // The event type is decided in order: first the output-registration
                      // elements, then the cancel elements but only when no retCanc is present,
                      // and otherwise the tpEvento code.
                      if (document.FindElement("envRegSaida") != null || document.FindElement("retRegSaida") != null) {
                        eventType = EventEnum.NFeCheckout;
                      }                                  
                      else if ((document.FindElement("cancRegSaida") != null || document.FindElement("infCanc") != null) && document.FindElement("retCanc") == null) {
                        eventType = EventEnum.NFeCanc;
                      }
                      else {
                        eventType = EventsHelper.GetEventTypeByTpEventoCode(document.FindElement("tpEvento").Value);
                      }
                      // NFeCCe items are skipped with no integration and no message when all three
                      // hold: the key lacks "NFE" (ignoring case), the consult type is
                      // WebServiceIntegrateStatus, and the process is IntegrationConsultEvent.
                      // Otherwise, the job flag switches the call to ReturnCancel. That switch
                      // also stops later items from entering this ReturnEvent block.
                      if (eventType == EventEnum.NFeCCe) {
                        if (!documentKey.ToUpper().Contains("NFE") && consultMethod == ConsultTypeVO.WebServiceIntegrateStatus && _processor.ProcessType == ProcessorEnum.IntegrationConsultEvent) {
                          continue;
                        }
                        if (((TorrelioNfeJobVO)_processor.TorrelioJob).IntegrateCancEventsAsCanc) {
                          integrationCall = ERPCall.ReturnCancel;
                        }
                      }
                    }
                    // MDFe closing and conductor-inclusion events are skipped under the same
                    // consult-type and process-type condition as above.
                    if (_processor.TorrelioJob is TorrelioMDFeJobVO) {
                      XDocument document = XDocument.Parse(innerIntegrationData.RemoveNamespaceFromXml());
                      EventEnum eventType = EventsHelper.GetEventTypeByTpEventoCode(document.FindElement("tpEvento").Value,_processor.TorrelioJob);
                      if (eventType == EventEnum.MDFeClosing || eventType == EventEnum.MDFeConductorInclusion) {
                        if (consultMethod == ConsultTypeVO.WebServiceIntegrateStatus && _processor.ProcessType == ProcessorEnum.IntegrationConsultEvent) {
                          continue;
                        }
                      }
                      if (ShouldIntegrateProcMDFe((TorrelioMDFeJobVO)_processor.TorrelioJob, _processor.eXml.IsXmlContent())) {
                        integrationCall = ERPCall.ReturnEvent;
                      }

                    }
                  }
                  // Used for every non-entry job, with whatever integrationCall the branches above
                  // left.
                  resultIntegration = ERPManager.Integrate(_processor.TorrelioJob, fileIntegration, innerIntegrationData, integrationCall, integrationId, _log);
                }

                if (resultIntegration) {
                  processStatus = processStatus;
                  if (!integrationStatus) {
                    // Only positive log document ids get a message. The message code is the hash
                    // code of GetSucessMessage for the current call kind.
                    foreach (var logDocId in logDocIDs.Where(logdocid => logdocid > 0)) {
                      MessagesManager.AddLogMessage(_processor.ProcessID, logDocId, MessageFactoryType.ERP, StatusMessages.Sucesso, GetSucessMessage(integrationCall).GetHashCode(), daoMethods, null, messageType);
                    }
                  }
                }
                else {
                  // One failed item is enough to mark the whole process as Error, unless a later
                  // key with no data sets processStatus back to true.
                  processStatus = false;
                  foreach (var logDocId in logDocIDs) {
                    if (logDocId > 0)
                      MessagesManager.AddLogMessage(_processor.ProcessID, logDocId, MessageFactoryType.ERP, StatusMessages.Erro, GetErrorMessage(integrationCall).GetHashCode(), daoMethods, null, messageType);
                  }
                }
              }
            }
            else {
              // A key with no integration data counts as success. It also sets integrationStatus,
              // which stops success messages for the keys that follow, though error messages are
              // still queued.
              processStatus = true;
              integrationStatus = true;
            }
          }
        }
        catch (SEFAZConsultException) {
          // A separate list keeps the messages already queued for earlier keys in this run. An
          // exception thrown inside this handler is not caught by the handler below, so it leaves
          // CallIntegration.
          var consultDaoMethods = new List<DAOMethodInvocationItem>();
          // Builds an IntegrationConsult process for the log document stored under this key.
          var newProcess = new NewProcessVO {
            LogDocId = _processor.LogDocumentService.FindLogDocumentByKey(_processor.TorrelioJob.id, documentKey).DocumentId,
            JobID = _processor.TorrelioJob.id,
            ProcessorType = ProcessorEnum.IntegrationConsult,
            Status = NewProcessStatus.Error,
          };
          // NFe jobs take the id from an NfeConnectionVO; every other job type is cast to
          // CteConnectionVO.
          if(_processor.TorrelioJob is TorrelioNfeJobVO)
            newProcess.ConnectionID = ((NfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).id;
          else
            newProcess.ConnectionID = ((CteConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).id;

          // The new process goes into its own list and is persisted immediately, so it survives
          // even if this run later returns false.
          ERPManager.CreateIntegrationProcess(_processor.TorrelioJob, newProcess, ProcessorEnum.IntegrationConsult, consultDaoMethods, NewProcessStatus.NotProcessed);
          _processor.ProcessService.InvokeDAOMethods(consultDaoMethods);
        }
        catch (Exception exeption) {
          // Any other failure is only logged, and the loop moves on to the next key. processStatus
          // is not changed, so a key that throws does not mark the process as Error.
          _log.ErrorFormat(String.Format("Erro fazendo {0} do documento {1}, Processo: {2} - Conteúdo: {3} - Detalhes: {4} - Exception: {5}", 
             processType, documentKey, _processor.ProcessID, integrationDataResult, exeption.FormatExceptionMsg(), exeption.InnerException));
        }
      }
      // Integrates the invalid keys with the call kind the main loop left. Results are ignored and
      // no messages are queued. There is no catch here and no DocSearch wait check, so an
      // exception leaves before the final status is written.
      foreach (var invalidKey in invalidKeys) {
        IList<string> integrationDataResult = null;
        long integrationId = InitField.iNumberOpt;
        var fileIntegration = InitField.iTextOpt;

        if (_processor.TorrelioJob is TorrelioFilterJobVO) {
          if (((TorrelioFilterJobVO)_processor.TorrelioJob).Integration != null)
            integrationId = ((TorrelioFilterJobVO)_processor.TorrelioJob).Integration.Id;
          fileIntegration = ((TorrelioFilterJobVO)_processor.TorrelioJob).FileIntegration;
        } else if (_processor.TorrelioJob is TORRELIOEletronicJobVO) {
          if (((TORRELIOEletronicJobVO)_processor.TorrelioJob).Integration != null)
            integrationId = ((TORRELIOEletronicJobVO)_processor.TorrelioJob).Integration.Id;
          fileIntegration = ((TORRELIOEletronicJobVO)_processor.TorrelioJob).FileIntegration;
        }
        integrationDataResult = GetIntegrationData(ref integrationCall, invalidKey);
        //Fazer integração das chaves inválidas mesmo que não consiga consultar a SEFAZ
        if (integrationDataResult != null && integrationDataResult.Count > 0) {
          foreach (var innerIntegrationData in integrationDataResult) {
            ERPManager.Integrate(_processor.TorrelioJob, fileIntegration, innerIntegrationData, integrationCall, integrationId, _log);
          }
        }
      }

      // The final status is Processed unless processStatus ended false.
      daoMethods.Add(processStatus ?
        new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[]{
          _processor.ProcessID,
          NewProcessStatus.Processed
        }) :
        new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[]{
          _processor.ProcessID,
          NewProcessStatus.Error
        })
      );

      // Persists all queued log messages and the status in one batch.
      _processor.ProcessService.InvokeDAOMethods(daoMethods);

      // Any run that gets this far reports completion, so the job is not re-enqueued.
      return true;
    }

    /// <summary>
    /// Remove chaves inválidas para que não faça consultra na SEFAZ
    /// </summary>
    private void RemoveInvalidKeys(List<string> documentKeys, List<string> invalidKeys) {
      // List.Remove deletes only the first match, so a key that appears twice in documentKeys
      // keeps one copy.
      foreach (var invalidKey in invalidKeys) {
        if (documentKeys.Contains(invalidKey)) {
          documentKeys.Remove(invalidKey);
        }
      }
    }
    /// <summary>
    /// Reads tpConsulta from _eXml. Values 1 to 8 are cast directly to ConsultTypeVO; for example
    /// "3" gives (ConsultTypeVO)3. A blank, missing, non-numeric, out-of-range ("9", "0", "-1") or
    /// overflowing value falls through to the catch and returns ProcessBaseOnlyEvents.
    /// </summary>
    private ConsultTypeVO GetConsultType(string xml) {
      try {
        Int16 tpEvento = 0;

        var tpConsulta = _eXml.FindElement("tpConsulta").ValueOrDefault();
        if (!String.IsNullOrWhiteSpace(tpConsulta)) {
          tpEvento = Convert.ToInt16(tpConsulta);
        }

        if (tpEvento > 0 && tpEvento <= 8) {
          return (ConsultTypeVO)tpEvento;
        }
        // Sends every rejected value to the same fallback as a parse error.
        throw new Exception();
      }
      catch (Exception) {
        return ConsultTypeVO.ProcessBaseOnlyEvents;
      }
    }

    /// <summary>
    /// Gets the document keys.
    /// </summary>
    private List<string> GetDocumentKeys() {
      // Because && binds tighter than ||, the first branch is taken in three cases: Rule10 with
      // ".xml" in the file name, Rule27 or Reject39 with an empty DocumentKey, or EventRule32 with
      // ".xml". The key type is NFe for NFe and entry-NFe jobs, MDFe for MDFe jobs, and CTe
      // otherwise.
      var result = new List<string>();
      if (_processor.ProcessType == ProcessorEnum.IntegrationSendRule10 && _processor.InputFileName.ToLower().Contains(".xml") ||
          (_processor.ProcessType == ProcessorEnum.IntegrationSendRule27 || _processor.ProcessType == ProcessorEnum.EntryERPIntegrationRejectRule39) && string.IsNullOrEmpty(_processor.DocumentKey) ||
          _processor.ProcessType == ProcessorEnum.IntegrationEventRule32 && _processor.InputFileName.ToLower().Contains(".xml")) {

        result.AddRange(_processor.eXml.GetKeysFromXml((_processor.TorrelioJob is TorrelioNfeJobVO || _processor.TorrelioJob is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO) ? DocumentType.NFe : _processor.TorrelioJob is TorrelioMDFeJobVO ? DocumentType.MDFe : DocumentType.CTe));
      }
      else if (_processor.ProcessType.IsEqualsAny(ProcessorEnum.IntegrationSendRule10, ProcessorEnum.IntegrationCancelRule11, ProcessorEnum.IntegrationConversionErrorsFromFilter, ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML, ProcessorEnum.IntegrationCheckFileContentErrorFinalTag, ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey, ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey, ProcessorEnum.IntegrationCheckFileContentErrorInvalidMDFeKey, ProcessorEnum.IntegrationInvalidNFeNullifyId, ProcessorEnum.IntegrationInvalidCTeNullifyId, ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi, ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred, ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis, ProcessorEnum.IntegrationEventRule32, ProcessorEnum.IntegrationEventRule35, ProcessorEnum.IntegrationNullifyConversionError)) {
        // Used only when keys are read from text. It stays empty for a "ped-evt." file whose job
        // is not NFe, CTe or MDFe.
        var txtFileType = String.Empty;

        if (_processor.InputFileName.ToLower().Contains("ped-evt.")) {
          if (_processor.TorrelioJob is TorrelioNfeJobVO)
            txtFileType = TxtFileType.NFeEventTxt;
          if (_processor.TorrelioJob is TorrelioCteJobVO)
            txtFileType = TxtFileType.CTeEventTxt;
          if (_processor.TorrelioJob is TorrelioMDFeJobVO)
            txtFileType = TxtFileType.MDFeEventTxt;
        }
        else {
          // The markers do not overlap, so checking them in this order is safe. For example,
          // "a-ped-can.txt" gives NFeCancTxt for an NFe job, and "a.txt" gives NFeEnvTxt.
          if (_processor.TorrelioJob is TorrelioNfeJobVO || _processor.TorrelioJob is TorrelioFilterJobVO)
            txtFileType = _processor.InputFileName.ToLower().Contains("ped-can.") ? TxtFileType.NFeCancTxt :
                          _processor.InputFileName.ToLower().Contains("ped-inu.") ? TxtFileType.NFeInutTxt :
                          _processor.InputFileName.ToLower().Contains("ped-can-inu.") ? TxtFileType.NFeCanInu : TxtFileType.NFeEnvTxt;
          else
            txtFileType = _processor.InputFileName.ToLower().Contains("ped-can.") ? TxtFileType.CTeCancTxt :
                          _processor.InputFileName.ToLower().Contains("ped-inu.") ? TxtFileType.CTeInutTxt :
                          _processor.InputFileName.ToLower().Contains("ped-can-inu.") ? TxtFileType.CTeCanInu : TxtFileType.CTeEnvTxt;
        }
        // This parse keeps namespaces and is used only to learn whether eXml is well-formed XML.
        bool parsedXml = false;
        try {
          var docXml = XDocument.Parse(_processor.eXml);
          parsedXml = true;
        } catch {

        }

        // Entry jobs with a parseable "ped-evt." file take CTe keys when "<eventoCTe " is present,
        // otherwise NFe keys when "<evento " is present. If neither is present, no keys are added.
        if (_processor.TorrelioJob is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO && (parsedXml && _processor.InputFileName.ToLower().Contains("ped-evt."))) {
          if (_processor.eXml.Contains("<eventoCTe ")) {
            result.AddRange(_processor.eXml.GetKeysFromXml(DocumentType.CTe));
          } else if (_processor.eXml.Contains("<evento ")) {
            result.AddRange(_processor.eXml.GetKeysFromXml(DocumentType.NFe));
          }
        }
        else
          if (_processor.InputFileName.ToLower().Contains(".xml") || parsedXml)
            result.AddRange(_processor.eXml.GetKeysFromXml(_processor.TorrelioJob is TorrelioNfeJobVO ? DocumentType.NFe : _processor.TorrelioJob is TorrelioMDFeJobVO ? DocumentType.MDFe : DocumentType.CTe));
          else
            result.AddRange(_processor.eXml.GetKeysFromTxt(txtFileType));
      }
      else {
        // Falls back to the single key set by VerifyDocumentKey, which may still be null or empty.
        result.Add(_processor.DocumentKey);
      }

      return result;
    }

    /// <summary>
    /// Gives invalid keys for Rule10 with ".xml" in the file name, or for Rule27 with an empty
    /// DocumentKey. The type is NFe for NFe jobs and CTe for all others, MDFe jobs included. Any
    /// other case gives an empty list.
    /// </summary>
    private List<string> GetInvalidKeys() {
      var result = new List<string>();
      if ((_processor.ProcessType == ProcessorEnum.IntegrationSendRule10 && _processor.InputFileName.ToLower().Contains(".xml")) || (_processor.ProcessType == ProcessorEnum.IntegrationSendRule27) && string.IsNullOrEmpty(_processor.DocumentKey)) {
        result.AddRange(_processor.eXml.GetInvalidKeysFromXml(_processor.TorrelioJob is TorrelioNfeJobVO ? DocumentType.NFe : DocumentType.CTe));
      }
      return result;
    }

    /// <summary>
    /// For the nullify process types, rebuilds one key for each number in the inclusive range read
    /// from _eXml and looks up its log document. Other types use LogDocID alone. If the end of the
    /// range is below the start, no keys are built.
    /// </summary>
    private List<long> GetLogDocIds() {
      var result = new List<long>();
      if (_processor.ProcessType == ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml || _processor.ProcessType == ProcessorEnum.IntegrationNullifyRejected || _processor.ProcessType == ProcessorEnum.IntegrationNullifyRule18 || _processor.ProcessType == ProcessorEnum.IntegrationNullifyRule27) {
        var keys = new List<string>();
        var id = _eXml.FindElement("infInut")?.FindAttribute("Id")?.ValueOrDefault();

        if (_processor.TorrelioJob is TorrelioNfeJobVO) {
          int inicio = Convert.ToInt32(_eXml.FindElement("nNFIni")?.ValueOrDefault());
          int fim = Convert.ToInt32(_eXml.FindElement("nNFFin")?.ValueOrDefault());

          for (int i = inicio; i <= fim; i++) {
            // Pads the number to nine digits, so 42 gives "000000042". The key then ends with that
            // value, then "1", then "00000042".
            var docId = Convert.ToString(i).PadLeft(9, '0');
            //Importante! Método utilizado na chave de acesso de nulificação
            var key = ((NfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).uf.ToString().PadLeft(2, '0') + id.Substring(4, 2) + "01" + id.Substring(6, 14) + id.Substring(20, 2) + id.Substring(22, 3) + docId + "1" + docId.Substring(1);
            // The check digit is computed over the key without its prefix, and then "NFe" is
            // prepended.
            key = "NFe" + key + DataServiceHelper.CheckVerifierDigit(key);
            keys.Add(key);
          }
        }
        else {
          // The CTe key takes its year from the "ano" element and uses different Id offsets from
          // the NFe branch.
          int inicio = Convert.ToInt32(_eXml.FindElement("nCTIni")?.ValueOrDefault());
          int fim = Convert.ToInt32(_eXml.FindElement("nCTFin")?.ValueOrDefault());

          for (int i = inicio; i <= fim; i++) {
            var docId = Convert.ToString(i).PadLeft(9, '0');
            //Importante! Método utilizado na chave de acesso de nulificação
            var key = ((CteConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).uf.ToString().PadLeft(2, '0') +
                      _eXml.FindElement("ano")?.ValueOrDefault() +
                      "01" +
                      id.Substring(4, 14) +
                      id.Substring(18, 2) +
                      id.Substring(20, 3) +
                      docId + "1" +
                      docId.Substring(1);
            // As in the NFe branch, the check digit covers the key without its "CTe" prefix.
            key = "CTe" + key + DataServiceHelper.CheckVerifierDigit(key);
            keys.Add(key);
          }
        }

        // The lookup result is added whatever its value. CallIntegration writes messages only for
        // ids above zero.
        foreach (var key in keys)
          result.Add(_processor.LogDocumentService.FindLogDocumentIDByKey(_processor.TorrelioJob.id, key));
      }
      else {
        // With no positive LogDocID, the list stays empty and no log messages are written for this
        // run.
        if (_processor.LogDocID > 0) {
          result.Add(_processor.LogDocID);
        }
      }

      return result;
    }

    /// <summary>
    /// Runs only when DocumentKey is empty. A positive LogDocID loads the key from the stored log
    /// document. Otherwise, for the listed process types, the key is read from a tag in _eXml.
    /// </summary>
    private void VerifyDocumentKey() {
      if (String.IsNullOrEmpty(_processor.DocumentKey)) {
        if (_processor.LogDocID > 0) {
          _processor.DocumentKey = _processor.LogDocumentService.FindLogDocumentById((long)_processor.LogDocID).DocumentKey;
        }
        else {
          if (_processor.ProcessType.IsEqualsAny(ProcessorEnum.IntegrationConsult, ProcessorEnum.IntegrationConsultEvent, ProcessorEnum.IntegrationSendRule24, ProcessorEnum.IntegrationEventRule24, ProcessorEnum.EntryERPIntegrationRejectRule24, ProcessorEnum.IntegrationEventRule32, ProcessorEnum.IntegrationEventRule22, ProcessorEnum.EntryERPIntegrationRejectRule22, ProcessorEnum.EntryERPIntegrationRejectRule27, ProcessorEnum.EntryERPIntegrationRejectRule37, ProcessorEnum.EntryERPIntegrationReject)) {
            string chaveMtag;
            // The tag is chosen by searching the raw text. "<eventoMDFe" wins first; then
            // "<chave>", "chCTe" and "chNFe" are tried in that order, with chMDFe as the final
            // fallback.
            if (_processor.eXml.Contains("<eventoMDFe")) {
              chaveMtag = "chMDFe";
            } else {
              chaveMtag = _processor.eXml.Contains("<chave>") ? "chave" : _processor.eXml.Contains("chCTe") ? "chCTe" : _processor.eXml.Contains("chNFe") ? "chNFe" : "chMDFe";
            }
            var value = _eXml.FindElement(chaveMtag).ValueOrDefault();
            // A job type or a matching tag decides the prefix. For example, a CTe job whose XML
            // has "<chave>" gets "CTe" plus the value.
            var prefix = (_processor.TorrelioJob is TorrelioNfeJobVO || chaveMtag == "chNFe") ? "NFe" : (_processor.TorrelioJob is TorrelioCteJobVO || chaveMtag == "chCTe") ? "CTe" : "MDFe";
            // For entry jobs in these two reject types, a value read from the chave tag is stored
            // without a prefix.
            if ((_processor.ProcessType == ProcessorEnum.EntryERPIntegrationRejectRule22 || _processor.ProcessType == ProcessorEnum.EntryERPIntegrationReject) && chaveMtag == "chave" && _processor.TorrelioJob is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO) {
              _processor.DocumentKey = value;
              prefix = string.Empty;
            }
            else {
              _processor.DocumentKey = prefix + value;
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns an empty string instead of throwing when the range runs past the end of the string
    /// or the source is null.
    /// </summary>
    private static string GetValueFromString(String source, int startIndex, int length) {
      try {
        return source.Substring(startIndex, length);
      }
      catch {
        return String.Empty;
      }
    }

    /// <summary>
    /// Takes 14 characters starting at index 6 of the key after its prefix is removed. A stripped
    /// key shorter than 20 characters gives an empty string.
    /// </summary>
    public static string GetCNPJFromDocKey(string documentKey) {
      return GetValueFromString(documentKey.RemoveDocumentKeyPrefix(), 6, 14);
    }

  }
}
