/*
 * Handles a CTe batch that came back authorized. It builds a ProcessVO from the IDs on _processor,
 * stores the CTe XML and the authorization XML in the repository, and writes the log document and
 * the process through the database facade. It then registers the follow-up steps with the
 * transaction manager. For voiding (Anulacao) and substitution documents, it looks up the
 * referenced document by key and registers steps that mark that document Voided or Replaced. When
 * the job's link component is a group with children, it builds one Forms or Cold process per child
 * output connection and records each in coldAndFormsProcessDic, keyed by its processor DTO.
 * GetColdUpdateProcessorDTOSynch builds the DTO for a Cold status update that points at the
 * referenced document.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Orchestration;
using System;
using System.Web;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
  using log4net;
  using JalvaTec.eForms.TORRELIODispatcher.Service;
  using JalvaTec.eForms.New.Core.Business.DTO;
  using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
  using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
  using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
  using JalvaTec.eForms.New.Core.Business.Impl.Manager.Forms;
  using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
  using JalvaTec.eForms.New.Core.Business.Impl.Manager.Integration;
  using JalvaTec.eForms.New.Core.Business.Model.Enum;
  using JalvaTec.eForms.New.Core.Business.Model.VO;
  using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
  using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
  using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
  using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
  using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
  using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
  using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
  using JalvaTec.eForms.New.Core.IBusiness;
  using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
  using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
  using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
  using JalvaTec.eForms.New.Core.Plataform.Log.Interfaces.NLog;
  using JalvaTec.eForms.New.Core.Util;
  using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Security.Cryptography;
  using System.Text;
  using System.Xml.Linq;

  /// <summary>
  /// Classe abstrata que representa o componente de processamento de lote
  /// </summary>
  public abstract partial class AbstractBatchProcessor : AbstractProcessor, IBatchProcessor
  {
    /// <summary>
    /// Processa o lote autorizado
    /// </summary>
    /// <param name="batch">Lote a ser processado</param>
    private void ProcessAuth(BatchVO batch, ITransactionMethodsManager transactionManager, IDictionary<ProcessorDTO, ProcessVO> coldAndFormsProcessDic, string msgDescription, string infProtXml, string xmlCTe, string xmlCTeRepository, int cstat, string infCte)
    {
      try
      {
        log.DebugFormat("Documento: {0} - lote: {1} - AUTORIZADO", this._processor.DocumentKey, batch.Id);
        // The process reuses the process and process data IDs already on _processor instead of
        // loading the process. Only the input file name is read from the database, through the
        // facade.
        var process = new ProcessVO()
        {
          Id = this._processor.ProcessID,
          ProcessData = new ProcessDataVO()
          {
            Id = this._processor.ProcessDataID,
            ProcessFileName = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetInputFileName(this._processor.ProcessDataID))
          }
        };

        // The file name is copied back to the processor because later code reads InputFileName,
        // for example the Cold status-update process further down.
        this._processor.InputFileName = process.ProcessData.ProcessFileName;
        process.Id = this._processor.ProcessID;
        // The process is tied to the same job and log document id that the processor carries.
        // Later processes derived from it inherit these through process.ProcessData and
        // process.LogDocument.
        process.Job = this._processor.TorrelioJob;
        process.LogDocId = this._processor.LogDocID;

        log.DebugFormat(String.Format("Documento: {0} - lote: {1}", this._processor.DocumentKey, batch.Id));
        // The batch's log document travels on the process. Every Forms and Cold process built
        // below receives process.LogDocument from here.
        process.LogDocument = batch.LogDocument;
        
        // Inicio - Salva o xml de autorizacao de cte
        var fileName = infCte + "-cte.xml";
        // The CTe XML from the repository is stored under infCte plus "-cte.xml", keyed by job id,
        // document key and log document id. For example, infCte "X" gives "X-cte.xml".
        _repository.AddFile(xmlCTeRepository, fileName, this._processor.TorrelioJob.Id, this._processor.DocumentKey, this._processor.LogDocID);        

        // Salva o xml de autorizacao
        fileName = infCte + "-aut.xml";

        // The "-aut.xml" name set just above is used only when the protocol XML is stored at the
        // later AddFile call, which runs after the database write.
        this._processor.eAutXml = infProtXml;
        process.ProcessData.RetXml = this._processor.eAutXml;
       
        process.ProcessStatus = ProcessStatusEnum.Processed;
        // CompressedRetXml is derived from RetXml using the process data's encoding. It must be
        // set before the write below so that the stored process carries the compressed return XML.
        process.ProcessData.CompressedRetXml = CompressionHelper.Compress(process.ProcessData.RetXml, process.ProcessData.Encoding);

        log.DebugFormat(String.Format("Atualizando lote para o documento: {0} - lote: {1}", this._processor.DocumentKey, batch.Id));
        // The log document and the process are written immediately through the facade, not
        // registered with the transaction manager like the steps that follow.
        _databaseFacade.InvokeSingleMethod(() => this.WriteLogDocumentAndProcess(process));

        // WriteLogDocumentMessage is passed as a method group to the transaction manager rather
        // than called here.
        transactionManager.AddMethod(this.WriteLogDocumentMessage);

        _repository.AddFile(infProtXml, fileName, this._processor.TorrelioJob.Id, this._processor.DocumentKey, this._processor.LogDocID);
        // The extra document is stored only when ExtraDoc is neither null nor empty, under infCte
        // plus "-extradoc.xml".
        if (!string.IsNullOrEmpty(_processor.ExtraDoc))
        {
          fileName = infCte + "-extradoc.xml";
          _repository.AddFile(_processor.ExtraDoc, fileName, this._processor.TorrelioJob.Id, this._processor.DocumentKey, this._processor.LogDocID);
        }

        // The input file moves are registered only after the repository copies above have been
        // written.
        transactionManager.AddMethod(this.MoveInputFile);
        transactionManager.AddMethod(this.MoveIdentifyInputFile);

        transactionManager.AddMethod(this.ProcessJobUserFactory);

        // Awaiting-integration status is set only when all three conditions hold: the emission
        // type is contingency, the helper says to await authorization or forbiddance, and the log
        // document lacks CTE_RECOVERED_STATUS. The update runs at once, not through the
        // transaction manager.
        if (_contingencyHelper.IsContingency(_processor.TpEmis) && _contingencyHelper.ShouldAwaitAuthorizationOrForbidden(this._processor.TorrelioJob as TorrelioCteJobVO,this._processor.LogDocID)
          && !_servicesPool.LogDocumentStatusService.HasStatus(_processor.LogDocID, Model.Enum.LogDocumentStatusEnum.CTE_RECOVERED_STATUS))
        {
          AwaitingIntegrationManager.UpdateAwaitingIntegration(_processor.LogDocID, ProcessStatusEnum.AwaitingAuthorizationOrForbidden);
        }

        // Se o CTE tem integração na definição do Job, adicionar chave e id do lote de integração
        if ((this._processor.TorrelioJob as TorrelioCteJobVO).Integration?.Id > 0)
        {
          // With the null-conditional operator, a job whose Integration is null compares null > 0,
          // which is false, so no integration process is created.
          log.DebugFormat(string.Format("Iniciando a criação do processo de integração para o documento: {0} - lote: {1}", this._processor.DocumentKey, batch.Id));
          // The integration process is created with status NotProcessed and receives the same
          // transaction manager, so it can register its own steps.
          this._integrationHelper.CreateIntegrationProcess(_processor, ProcessorEnum.CTEPROCAUHORIZATION, _processor.ProcessDataID, transactionManager, process.LogDocument, ProcessStatusEnum.NotProcessed);
        }

        // These stay empty or null for a normal CTe. They are read again in the Cold branch to
        // decide whether a status-update process is needed.
        string voidedCTeKey = String.Empty, replacedCTeKey = String.Empty;
        LogDocumentVO voidedLogDoc = null, replacedLogDoc = null;
        ProcessVO voidedProcess = null, replacedProcess = null;

        // The CTe type comes from the tpCTe element of xmlCTe. A value that int.Parse cannot read
        // throws, and the catch below rethrows it.
        CTeTypeEnum CTeType = (CTeTypeEnum)int.Parse(XDocument.Parse(xmlCTe).FindElement("tpCTe").ValueOrDefault());

        if (CTeType == CTeTypeEnum.Anulacao)
        {
          log.DebugFormat(String.Format("Documento: {0} de Anulação", this._processor.DocumentKey));

          //trata anulação
          transactionManager.AddMethod(this.CreateVoidedMessage);

          //get chave anulada pelo xml
          voidedCTeKey = "CTe" + XDocument.Parse(xmlCTe).FindElement("infCteAnu").FindChild("chCte").ValueOrDefault();

          //get logdocument anulado
          voidedLogDoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKeyHQL(this._processor.TorrelioJob.Id, voidedCTeKey));
          // The CTeSend process of the voided document is fetched only when its log document was
          // found.
          if (voidedLogDoc != null) voidedProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(voidedLogDoc.Id, ProcessorEnum.CTeSend));

          // The repository and path steps need both records, so they are registered only when both
          // lookups succeed.
          if (voidedProcess != null && voidedLogDoc != null)
          {
            transactionManager.AddMethod(() => this.CreateXMLRepositoryVoidedAndReplaced(voidedLogDoc, voidedProcess)); // Cria xmlrepository para o documento anulado
            transactionManager.AddMethod(() => this.UpdateVoidedAndReplacedPaths(voidedLogDoc, voidedProcess)); // Atualizar paths no processo do documento anulado
          }

          if (voidedLogDoc != null)
          {
            // AllowDelete is set on the in-memory object before the update step is registered. The
            // lambda captures this same object, so the step sees the change.
            voidedLogDoc.AllowDelete = false;
            transactionManager.AddMethod(() => this.UpdateVoidedAndReplacedLogDocument(voidedLogDoc, LogDocumentStatusEnum.Voided)); // Adicionar o status de Anulado e atualizar AllowDelete para false
          }

          // The voiding log message is created immediately through the facade, not queued.
          _databaseFacade.InvokeSingleMethod(this.CreateLogMessageVoided);

          log.DebugFormat(String.Format("Adicionado status de Anulação para o documento: {0}", this._processor.DocumentKey));
        }
        else if (CTeType.IsEqualsAny(CTeTypeEnum.Substituto, CTeTypeEnum.Substituto))
        {
          log.DebugFormat(String.Format("Documento: {0} de Substituição", this._processor.DocumentKey));

          //trata substituição
          transactionManager.AddMethod(this.CreateReplacedMessage);

          //get chave substituída pelo xml
          replacedCTeKey = "CTe" + XDocument.Parse(xmlCTe).FindElement("infCteSub").FindChild("chCte").ValueOrDefault();

          //get logdocument substituído
          replacedLogDoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKeyHQL(this._processor.TorrelioJob.Id, replacedCTeKey));
          // As with voiding, the CTeSend process is looked up only when the replaced log document
          // exists.
          if (replacedLogDoc != null) replacedProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(replacedLogDoc.Id, ProcessorEnum.CTeSend));

          if (replacedProcess != null && replacedLogDoc != null)
          {
            transactionManager.AddMethod(() => this.CreateXMLRepositoryVoidedAndReplaced(replacedLogDoc, replacedProcess)); // Cria xmlrepository para o documento substituido
            transactionManager.AddMethod(() => this.UpdateVoidedAndReplacedPaths(replacedLogDoc, replacedProcess)); // Atualizar paths no processo do documento substituído
          }

          if (replacedLogDoc != null)
          {
            replacedLogDoc.AllowDelete = false;
            transactionManager.AddMethod(() => this.UpdateVoidedAndReplacedLogDocument(replacedLogDoc, LogDocumentStatusEnum.Replaced)); // Adicionar o status de substituído e atualizar AllowDelete para false
          }

          _databaseFacade.InvokeSingleMethod(this.CreateLogMessageReplaced);

          log.DebugFormat(String.Format("Adicionado status de Substituição para o documento: {0}", this._processor.DocumentKey));
        }

        // eXml and eAutXml are set on the processor before the statistics item and the B2B process
        // are built, because both read _processor.eXml.
        this._processor.eXml = xmlCTe;
        this._processor.eAutXml = infProtXml;

        log.DebugFormat(String.Format("Criando estatísticas para o documento: {0} - lote: {1}", this._processor.DocumentKey, batch.Id));
        // The statistics item records an Authorized, Saida (outgoing) document for the
        // connection's ambient type. When the helper returns null, nothing is registered.
        var statisticItem = this._statisticsHelperCTe.CreateStatisticsItem(this._processor.eXml, this._processor.DocumentKey, StatisticsStatusEnum.Authorized, StatisticsDocumentTypeEnum.Saida, this._processor.TorrelioJob, this._cteConnection.AmbientType, this._processor.LogDocID);
        if (statisticItem != null) transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));

        log.DebugFormat(String.Format("Verificando se a impressão está bloqueada para o documento: {0} - lote: {1}", this._processor.DocumentKey, batch.Id));
        // While the job has a print block active, the print blocker manager receives the process,
        // the B2B helper and the transaction manager through InformComunicationsOnline.
        if (FSDAPrintBlockerManager.Instance.JobHasPrintBlockActive(this._processor.TorrelioJob.Id ))
        {
          FSDAPrintBlockerManager.Instance.InformComunicationsOnline(this._processor.TorrelioJob.Id, process, this._b2bHelper, transactionManager);
        }

        //Manda o CTe processado para o SYNC
        _b2bHelper.CreateB2BProcess(_processor.eXml, _processor.AddDataXml, process, log, transactionManager);

        // Nova esteira
        if (this._processor.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && ((TorrelioLinkGroupVO)this._processor.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
        {
          // Printing is blocked either when the print blocker manager refuses to print for the job
          // or when AddDataXml contains the text "BloquearImpressao". Each case registers the
          // blocked-print counter and the statistics steps.
          bool isPrintBlocked = false;
          if (!FSDAPrintBlockerManager.Instance.CanPrint(this._processor.TorrelioJob.Id))
          {
            transactionManager.AddMethod(this.IncrementInputBlockedPrintDm);
            transactionManager.AddMethod(this.AddOutputBlockedPrintDmStatistics);
            isPrintBlocked = true;
          }

          if (_processor.AddDataXml != null && _processor.AddDataXml.Contains("BloquearImpressao"))
          {
            transactionManager.AddMethod(this.IncrementInputBlockedPrintDm);
            transactionManager.AddMethod(this.AddOutputBlockedPrintDmStatistics);
            isPrintBlocked = true;
          }

          // Each child is handled by its output connection type. Types other than Form and Cold
          // match no case and add nothing.
          foreach (var child in ((TorrelioLinkGroupVO)this._processor.TorrelioJob.TorrelioLinkComponent).Children)
          {
            switch (child.OutputConnection.ConnectionType)
            {
              case OutputConnectionType.Form:
                // A print block skips only Form connections. Cold connections below are still
                // processed.
                if (isPrintBlocked)
                  break;

                // Forms are skipped when IsContingenceAndLastTransmission returns true.
                if (!_databaseFacade.InvokeSingleMethod(this.IsContingenceAndLastTransmission))
                {                                  
                  // A null AddDataXml counts as allowed, because the null test short-circuits
                  // before InvariantContains is called.
                  if (_processor.AddDataXml == null ||  !_processor.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                  {
                    log.DebugFormat("Adicionando processo forms para o documento: {0}", this._processor.DocumentKey);
                    FormConnectionVO formsConnection = _databaseFacade.InvokeSingleMethod(() => (FormConnectionVO)child.OutputConnection);
                    // Only connections with PrintDirect set get a Forms process here. Others are
                    // left without one in this method.
                    if (formsConnection.PrintDirect)
                    {
                      string destinationFileName = string.Empty;
                      // The contingency flag passed to the helper comes from the processor's
                      // TpEmis.
                      var formsProcessorDTO = (FormsProcessorDTO)_processorHelper.GetFormsProcessorDTO(_processor, formsConnection, ref destinationFileName, true, _xmlHelperCTe.IsCTeContingencyEmis(_processor.TpEmis), false);

                      if (formsProcessorDTO != null)
                      {
                        var formsProcess = _processorHelper.GetProcessVO(formsConnection, ProcessorEnum.Forms, _processor, process.ProcessData, process.LogDocument, process.RegistryProcess);

                        // A printer is attached only for a positive PrinterId. A PrinterVO is
                        // created first when the forms process has none.
                        if (formsProcessorDTO.PrinterId > 0)
                        {
                          if (formsProcess.Printer == null) formsProcess.Printer = new PrinterVO();
                          formsProcess.Printer.Id = formsProcessorDTO?.PrinterId ?? default(long);
                        }
                        transactionManager.AddMethod(() => CreateFormsProcess(formsProcessorDTO, formsProcess));
                        // The dictionary indexer overwrites any entry already stored under the
                        // same DTO key instead of throwing.
                        coldAndFormsProcessDic[formsProcessorDTO] = formsProcess;
                      }
                    }
                  }
                }
                break;
              case OutputConnectionType.Cold:
                log.DebugFormat("Adicionando processo cold para o documento: {0}", this._processor.DocumentKey);
                string destString = string.Empty;
                // The Cold DTO gets type PostProcessor and the repository XML, not the raw xmlCTe
                // passed in.
                var coldProcessorDTO = (ColdProcessorDTO)_processorHelper.GetColdProcessorDTO(_processor, child.OutputConnection, ref destString, false, false);
                coldProcessorDTO.ProcessType = ProcessorEnum.PostProcessor;
                // A separate processor DTO is built from this processor, with eXml replaced by the
                // repository XML. The Cold ProcessVO is then derived from it instead of from
                // _processor.
                var processorDTO = _processorHelper.GetProcessorDTO(this);
                processorDTO.eXml = xmlCTeRepository;
                coldProcessorDTO.eXml = xmlCTeRepository;
                var coldProcess = _processorHelper.GetProcessVO(child.OutputConnection, ProcessorEnum.PostProcessor, processorDTO, process.ProcessData, process.LogDocument, process.RegistryProcess);
                transactionManager.AddMethod(() => CreateColdProcess(coldProcessorDTO, coldProcess));
                coldAndFormsProcessDic[coldProcessorDTO] = coldProcess;

                // Se for anulação deve enviar a atualização de status pelo processo atualmente no papel, ira substituir o forms para preservar a ordem dos status
                // Pois o update de status pode ocorrer em paralelo no forms e nas outras conexões
                if (CTeType.IsEqualsAny(CTeTypeEnum.Anulacao, CTeTypeEnum.Substituto) && (voidedLogDoc != null || replacedLogDoc != null))
                {
                  ColdUpdateProcessorDTO coldUpdateProcessorDTO = null;
                  ProcessVO coldUpdateProcess = new ProcessVO();
                  // The update process starts with fresh process data that uses the job config's
                  // encode/compress type, rather than sharing the authorized process's data.
                  coldUpdateProcess.ProcessData = new ProcessDataVO(_processor.TorrelioJob.JobConfigXmlObject.Fields.EncodeCompressType);
                  coldUpdateProcess.RegistryProcess = new ProcessVO();
                  if (CTeType == CTeTypeEnum.Anulacao)
                  {
                    log.DebugFormat("Adicionando processo de atualização de status anulado no cold para o documento: {0}", this._processor.DocumentKey);
                    // Without a LotID, a dedicated update DTO is built. With a LotID, each
                    // identify event id is instead linked to the voided document.
                    if (this._processor.LotID == null)
                    {
                      // The DTO points at the voided document. Its LogDocID and DocumentKey are
                      // the voided record's, and ReferencedDocumentKey is the current document's
                      // key.
                      coldUpdateProcessorDTO = GetColdUpdateProcessorDTOSynch(_processor, child.OutputConnection, voidedCTeKey, voidedLogDoc.Id);
                    }
                    else
                    {
                      _processor.IdentifyList.ForEach((eventId) => {
                        FSDAProcessClean.Instance.AddRelatedEventId(eventId, voidedLogDoc.Id);
                      });
                    }
                    coldUpdateProcessorDTO.NewStatus = LogDocumentStatusEnum.Voided;
                    // PostVoidedProcessor marks this Cold process as the voided-status update.
                    coldUpdateProcess.Kind = ProcessorEnum.PostVoidedProcessor;
                    log.DebugFormat("Processo de atualização de status substituído no cold para o documento: {0} adicionado", this._processor.DocumentKey);
                  }
                  else if (CTeType == CTeTypeEnum.Substituto)
                  {
                    log.DebugFormat("Adicionando processo de atualização de status substituído no cold para o documento: {0}", this._processor.DocumentKey);
                    // Same rule as for voiding: no LotID means a dedicated DTO; otherwise the
                    // event ids are linked to the replaced document.
                    if (this._processor.LotID == null)
                    {
                      // The DTO is built as in the voiding case, but pointed at the replaced
                      // document and its key.
                      coldUpdateProcessorDTO = GetColdUpdateProcessorDTOSynch(_processor, child.OutputConnection, replacedCTeKey, replacedLogDoc.Id);
                    }
                    else
                    {
                      _processor.IdentifyList.ForEach((eventId) => {
                        FSDAProcessClean.Instance.AddRelatedEventId(eventId, replacedLogDoc.Id);
                      });
                    }
                    coldUpdateProcessorDTO.NewStatus = LogDocumentStatusEnum.Replaced;
                    // PostReplacedStatusUpdateProcessor marks this Cold process as the
                    // replaced-status update.
                    coldUpdateProcess.Kind = ProcessorEnum.PostReplacedStatusUpdateProcessor;
                    log.DebugFormat("Processo de atualização de status substituído no cold para o documento: {0} adicionado", this._processor.DocumentKey);
                  }

                  coldUpdateProcess.Connection = child.OutputConnection;
                  coldUpdateProcess.ConnectionId = coldUpdateProcess.Connection.Id;
                  // DocumentLegacy receives the DTO's ReferencedDocumentKey, which is the key of
                  // the current authorized document.
                  coldUpdateProcess.ProcessData.DocumentLegacy = coldUpdateProcessorDTO.ReferencedDocumentKey;
                  coldUpdateProcess.ProcessData.ProcessFileName = this._processor.InputFileName;
                  coldUpdateProcess.Job = coldUpdateProcessorDTO.TorrelioJob;
                  coldUpdateProcess.JobId = coldUpdateProcess.Job.Id;
                  coldUpdateProcess.ProcessStatus = ProcessStatusEnum.NotProcessed;
                  // The registry process is the CTeSend process of the current log document, not
                  // of the voided or replaced one. Its Id is read on the next line.
                  coldUpdateProcess.RegistryProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(this._processor.LogDocID, ProcessorEnum.CTeSend));
                  coldUpdateProcess.RegistryProcessId = coldUpdateProcess.RegistryProcess.Id;

                  // The update process's log document is the referenced one, loaded by the DTO's
                  // LogDocID. Its DocumentKey is then set from the DTO.
                  coldUpdateProcess.LogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByLogDocId(coldUpdateProcessorDTO.LogDocID));
                  coldUpdateProcess.LogDocId = coldUpdateProcess.LogDocument.Id;
                  coldUpdateProcess.LogDocument.DocumentKey = coldUpdateProcessorDTO.DocumentKey;

                  // ExecuteColdTransmission is registered before CreateColdProcess for the same
                  // update process.
                  transactionManager.AddMethod(() => ExecuteColdTransmission(coldUpdateProcess));
                  transactionManager.AddMethod(() => CreateColdProcess(coldUpdateProcessorDTO, coldUpdateProcess));
                  coldAndFormsProcessDic[coldUpdateProcessorDTO] = coldUpdateProcess;
                  log.DebugFormat("Processo cold para o documento: {0} adicionado", this._processor.DocumentKey);
                }
                break;
            }
          }
        }
        // The job is cast directly to TorrelioCteJobVO, so a job of another type throws
        // InvalidCastException here.
        CreateColdUserAutomatic((TorrelioCteJobVO)_processor.TorrelioJob, xmlCTe);
      }
        catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Builds the Cold status-update DTO with the keys crossed. eXml and DocumentKey both hold
    /// referencedDocumentKey, while ReferencedDocumentKey holds the current processor's key. For
    /// example, for current key A and voided key B, it gives DocumentKey B and
    /// ReferencedDocumentKey A, with LogDocID set to B's log document id.
    /// </summary>
    private ColdUpdateProcessorDTO GetColdUpdateProcessorDTOSynch(EletronicSendProcessorDTO processor, OutputConnectionVO outConn, string referencedDocumentKey, long logDocId)
    {
      ColdUpdateProcessorDTO coldUpdateProcessorDTO = new ColdUpdateProcessorDTO();

      // eXml carries a document key here, not XML content.
      coldUpdateProcessorDTO.eXml = referencedDocumentKey;
      coldUpdateProcessorDTO.TorrelioJob = processor.TorrelioJob;
      coldUpdateProcessorDTO.QueueManager = processor.QueueManager;
      coldUpdateProcessorDTO.RegistryProcessID = processor.RegistryProcessID;
      coldUpdateProcessorDTO.OutputConnection = outConn;
      coldUpdateProcessorDTO.LogDocID = logDocId;
      coldUpdateProcessorDTO.DocumentKey = referencedDocumentKey;
      coldUpdateProcessorDTO.ReferencedDocumentKey = processor.DocumentKey;

      return coldUpdateProcessorDTO;
    }
  }
}
