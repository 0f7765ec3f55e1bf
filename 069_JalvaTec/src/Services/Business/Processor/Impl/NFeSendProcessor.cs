/*
 * Takes batches of NFe send processors for one job, decides for each document whether it may go on
 * to the job's send thread, and queues the database changes each decision needs. A static
 * dictionary keyed by job id and guarded by lockObject holds one job object per job together with
 * its NFeSendThread. ProcessList creates that entry on first use; UpdateNFeSendThread and
 * KillAllNFeSendThreads refresh it or drop it. For each document, ProcessList checks the license,
 * the schema, the resend history and the contingency-series setup. It then creates EPEC events,
 * print processes or XML changes as the emission-type digit of the access key requires, gathering
 * DAO calls in a list that InvokeDAOMethods runs. Documents closed along the way are removed by
 * LogDocID; the rest may be routed to the NF-e auditor and are then handed to the job's send
 * thread.
 */
namespace JalvaTec.Services.Business.Processor.Impl
{
  using JalvaTec.eForms.Remoting;
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Xml.Linq;
  using log4net;
  using JalvaTec.eForms.Core;
  using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
  using JalvaTec.eForms.Services.Business.SELDERIX;
  using JalvaTec.eForms.Services.Business.B2BService;
  using JalvaTec.eForms.Services.Business.ContingencySeries;
  using JalvaTec.eForms.Services.Business.EPEC;
  using JalvaTec.eForms.Services.Business.FSDA;
  using JalvaTec.eForms.Services.Business.OutputConnection;
  using JalvaTec.eForms.Services.Business.Pix;
  using JalvaTec.eForms.Services.Business.PowerBI;
  using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
  using JalvaTec.eForms.Services.Business.Statistics;
  using JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira;
  using JalvaTec.eForms.Services.Util;
  using JalvaTec.eForms.Services.Validator.Strategy.XML;
  using JalvaTec.eForms.VO.Job;
  using JalvaTec.eForms.VO.PowerBI.Enum;
  using JalvaTec.eFormsMessages;
  using JalvaTec.License.VO.Enum;
  using DocumentTypeEnum = JalvaTec.eForms.VO.PowerBI.Enum.DocumentTypeEnum;
  using JalvaTec.Services.Business.LogDocument;
  using JalvaTec.Services.Business.TORRELIOLinkComponent;
  using JalvaTec.Services.Business.TorrelioJob;
  using JalvaTec.Services.Business.OutputConnection;
  using JalvaTec.Services.Business.Process;
  using JalvaTec.Services.Business.Processor.Core;
  using JalvaTec.Services.Manager;
  using JalvaTec.Services.Util;
  using JalvaTec.Util;
  using JalvaTec.Util.Log;
  using JalvaTec.Validation.Core;
  using eFormsClass = JalvaTec.eForms.VO;

  /// <summary>
  /// Instances only carry one document's ProcessorData. The batch logic is static, so every
  /// instance of the same job shares one dictionary entry and one send thread.
  /// </summary>
  public class NFeSendProcessor : AbstractProcessor, IProcessor
  {
    /// <summary>
    /// Maps a job id to the job object that owns its NFeSendThread. ProcessList creates the entry,
    /// the two static thread methods replace or remove it, and it is read only under lockObject.
    /// </summary>
    private static IDictionary<int, TorrelioNfeJobVO> _jobsDic = new Dictionary<int, TorrelioNfeJobVO>();
    /// <summary>
    /// Guards every read and write of _jobsDic. ProcessList holds it only for the lookup or
    /// creation of the entry, not for the per-document work that follows.
    /// </summary>
    private static object lockObject = new object();
    /// <summary>
    /// Resolved once, when the type is first used, and shared by all instances; answers whether a
    /// contingency series is registered for an issuer and a series.
    /// </summary>
    private static IContingencySeriesService _contingencySeriesService = (IContingencySeriesService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ContingencySeries);
    /// <summary>
    /// Used to find the port of the event executor instance bound to a job, when an EPEC event must
    /// be enqueued remotely.
    /// </summary>
    private static ITorrelioJobService jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
    /// <summary>
    /// Send log shared by every static helper here, including CallRemoting and CheckPixInfo.
    /// </summary>
    private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendLog);

    public NFeSendProcessor(ProcessorVO processorVO)
      : base(processorVO)
    {
    }

    /// <summary>
    /// Updates thread for NFe send.
    /// </summary>
    /// <param name="newJob">The new job.</param>
    public static void UpdateNFeSendThread(TorrelioNfeJobVO newJob)
    {
      // The lock covers the whole if statement, so the lookup, the thread hand-over and UpdateJob
      // act as one step relative to ProcessList. An id not yet in the dictionary is ignored, so a
      // job that has not processed a batch gets nothing here.
      lock (lockObject)
      if (_jobsDic.ContainsKey(newJob.id))
      {
        var oldJob = _jobsDic[newJob.id];
        // The running thread moves to the new job object before the entry is replaced; otherwise
        // the next batch would find a job object without a thread.
        newJob.NFeSendThread = oldJob.NFeSendThread;
        _jobsDic[newJob.id] = newJob;
        // The thread receives the new job object, so the thread and the dictionary point at the
        // same settings.
        newJob.NFeSendThread.UpdateJob(newJob);
      }
    }

    /// <summary>
    /// Kills all NFe send threads.
    /// </summary>
    /// <param name="newJob">The new job.</param>
    public static void KillAllNFeSendThreads(TorrelioNfeJobVO newJob)
    {
      lock (lockObject)
      if (_jobsDic.ContainsKey(newJob.id))
      {
        var oldJob = _jobsDic[newJob.id];
        // Stops the job's send threads before the entry is removed. The next ProcessList call for
        // this id then builds a fresh entry and a new thread from its first processor.
        oldJob.NFeSendThread.KillAllNFeSendThreads();
        _jobsDic.Remove(newJob.id);
      }
    }

    /// <summary>
    /// Reads the number inside a boletos element with a regex rather than an XML parser, so the
    /// surrounding XML need not be well formed, but a tag with attributes does not match. Returns
    /// null for empty input, no match, zero or a value beyond int range. Example: "&lt;Boletos&gt;
    /// 3 &lt;/boletos&gt;" gives 3, because case and inner spaces are ignored;
    /// "&lt;boletos&gt;0&lt;/boletos&gt;" gives null.
    /// </summary>
    public static int? GetBoletosValue(string xmlContent)
    {
      if (string.IsNullOrWhiteSpace(xmlContent))
      {
        return null;
      }

      // Only the first match counts. \d+ admits digits only, so a sign or a decimal point makes
      // the match fail.
      var matchBoletos = System.Text.RegularExpressions.Regex.Match(
          xmlContent, @"<\s*boletos\s*>\s*(\d+)\s*<\s*/\s*boletos\s*>",
          System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      if (!matchBoletos.Success)
      {
        return null;
      }

      // TryParse fails on digit runs beyond int range, such as "99999999999", which then gives
      // null, the same as zero does.
      if (int.TryParse(matchBoletos.Groups[1].Value, out var boletosValue) && boletosValue > 0)
      {
        return boletosValue;
      }

      return null;
    }

    /// <summary>
    /// Processes the list.
    /// </summary>
    /// <param name="processors">The processors.</param>
    public static void ProcessList(List<IProcessor> processors)
    {
      // The first processor chooses the job and the send thread for the whole batch. The list must
      // therefore be non-empty, and all of it is treated as belonging to that job.
      TorrelioNfeJobVO nfeJob = null;
      lock (lockObject)
      {
        // An existing entry wins. The cached job object, not the one on processors[0], is used
        // from here on, so its thread and WayPrintControl carry over between batches.
        if (_jobsDic.ContainsKey(processors[0].ProcessorData.TorrelioJob.id))
          nfeJob = _jobsDic[processors[0].ProcessorData.TorrelioJob.id];
        else
        {
          // On first use, the processor's own job object becomes the cached entry and gets a new
          // send thread built from this first processor's data.
          nfeJob = (TorrelioNfeJobVO)processors[0].ProcessorData.TorrelioJob;
          nfeJob.NFeSendThread = new NFeSend.NFeSendThread((NFeProcessorVO)processors[0].ProcessorData);
          _jobsDic[nfeJob.id] = nfeJob;

          // Obtem se o componente de impressão controlada está disponível
          nfeJob.WayPrintControl = SendManager.HasPrintControl(nfeJob.TORRELIOLinkComponent);
        }
      }

      // Armazena os ids dos processsos removidos da lista de processamento, para evitar reprocessamento.
      var removeProcs = new List<long>();

      // Percorrer todos os processadores para que nenhum seja adicionado para o próximo passo.
      foreach (IProcessor sendProcessor in processors)
      {
        // DAO calls for this document are collected here and run together by InvokeDAOMethods, so
        // the status changes, messages and new processes of one decision are written as one batch.
        var transactionMethods = new List<DAOMethodInvocationItem>();
        var processor = (NFeProcessorVO)sendProcessor.ProcessorData;

        var cUF = string.Empty;
        var aammDataEmi = string.Empty;
        var cPF_CNPJ = string.Empty;
        var mod = string.Empty;
        var serie = string.Empty;
        var nNF = string.Empty;
        var typeEmissionKeyPos35 = string.Empty;
        var codNumericAccessKey = string.Empty;
        var cccDigitCheckAccessKey = string.Empty;
        var typePerson = string.Empty;

        // Splits the access key into its fields. Only the issuer id, the series and the
        // emission-type digit at key position 35 are used below, and that digit steers most
        // branches.
        HelperXml.SplitAccessKeyNFe(processor.DocumentKey,
                                    out cUF,
                                    out aammDataEmi,
                                    out typePerson,
                                    out cPF_CNPJ,
                                    out mod,
                                    out serie,
                                    out nNF,
                                    out typeEmissionKeyPos35,
                                    out codNumericAccessKey,
                                    out cccDigitCheckAccessKey);

        // The stored process is fetched only when the XML is missing or the emission type is "5";
        // otherwise newProcessVO stays null. Both the XML reload and the FSDA print-block call
        // rely on it.
        NewProcessVO newProcessVO = string.IsNullOrEmpty(processor.eXml) || typeEmissionKeyPos35 == "5" ? processor.ProcessService.GetProcess(processor.ProcessID) : null;

        // Se o xml estiver nulo vai buscar na base
        if (string.IsNullOrEmpty(processor.eXml) && newProcessVO != null)
        {
          _log.DebugFormat("Buscando o xml do processo {0}, pois está em branco.", processor.ProcessID);
          // The stored document replaces the empty XML. ExtraDoc is filled only if it is also
          // empty, so a value already on the processor is kept.
          processor.eXml = newProcessVO.Document;

          if (string.IsNullOrEmpty(processor.ExtraDoc))
          {
            processor.ExtraDoc = newProcessVO.ExtraDoc;
          }
        }

        // For emission type "5", an active FSDA print block on this job is applied to the stored
        // process before any other check.
        if (typeEmissionKeyPos35 == "5" && FSDAPrintBlockerManager.Instance.JobHasPrintBlockActive(sendProcessor.ProcessorData.TorrelioJob.id))
        {
          FSDAPrintBlockerManager.Instance.BlockPrintForJob(sendProcessor.ProcessorData.TorrelioJob.id, newProcessVO);
        }

        // XDocument.Parse throws on empty or malformed XML, for example when no stored process was
        // found. Process catches only DataBaseException, so such an error leaves the batch.
        XDocument xdoc = XDocument.Parse(processor.eXml);

        // Verifica mensagens de Licença encima
        var tpAmb = xdoc.FindElement("tpAmb").ValueOrDefault();

        // The license is checked only when tpAmb is "1". A failed check marks the process
        // Processed, leaves the document status as it is and drops the document from the batch.
        if (tpAmb == "1" && !VerifyLicense(processor, cPF_CNPJ, ProductCode.NFe, transactionMethods))
        {
          transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
          processor.ProcessService.InvokeDAOMethods(transactionMethods);
          removeProcs.Add(processor.LogDocID);
        }
        else if ((nfeJob.ValidateSchemasDocumentsBeforeSend || GeneralSettings.Instance.GeneralSettingsConfig.UseValidateSchemasDocumentsBeforeSend)
                 && !ValidateSchemaXML(processor.eXml, sendProcessor, _log, transactionMethods))
        {
          // Schema validation runs when either the job or the general settings ask for it.
          // ValidateSchemaXML has already queued the SchemaFail status, the integration processes
          // and the statistics, so these entries close the process and the document in the same
          // batch.
          transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
          transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
          processor.ProcessService.InvokeDAOMethods(transactionMethods);
          // Removal is by LogDocID, so every processor of this document leaves the batch, not only
          // this one.
          removeProcs.Add(processor.LogDocID);
        }
        else
        {
          // Incia a logica de Integração inicial.
          var eventos = new HashSet<LogDocumentStatusEnum>(processor.LogDocumentService.FindAllLogDocumentStatusEnum(processor.LogDocID));

          // eventos, built just above, is the set of statuses already logged for this document and
          // drives the resend decisions below. The job is read again as TORRELIOEletronicJobVO for
          // its resend flags.
          TORRELIOEletronicJobVO eletronicJob = (TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob;
          // processorToExecute stays Empty unless a rule fails. Any other value at the end sends
          // the document to an error integration carrying messageToLog, instead of to the send
          // queue.
          ProcessorEnum processorToExecute = ProcessorEnum.Empty;
          Messages messageToLog = Messages.NotExistsRuleForNoteIntegration;

          // Se a chave de acesso gerada não estiver correta devido a versão do ASP anterior a Junho/2012
          if (string.IsNullOrWhiteSpace(cPF_CNPJ) || cPF_CNPJ == "0")
          {
            _log.DebugFormat("Documento com chave inválida {0}", processor.DocumentKey);
            messageToLog = Messages.InvalidAccessKey;
            processorToExecute = ProcessorEnum.IntegrationSendRule10;
          }

          // Verifica se a nota já foi autorizada.
          var isDocumentAlreadyAuthorized = eventos.Contains(LogDocumentStatusEnum.Authorized);

          // Verifica se a nota já foi reenviada devido a cancelada ou denegada.
          var isDocumentAlreadyReSent = eventos.Overlaps(new[]
                                     {
                                         LogDocumentStatusEnum.Cancelled,
                                         LogDocumentStatusEnum.Forbidden,
                                         LogDocumentStatusEnum.Nullify
                                     });

          // Verifica se o documento foi reenviado com status autorizado já há um processo de envio para essa nota
          if ((eletronicJob.HandleResentDocumentAsReprint && !eletronicJob.HandleResentDocumentAsStatusFinalIntegration) &&
              isDocumentAlreadyAuthorized &&
              processor.ProcessService.HasProcess(sendProcessor.ProcessorData.LogDocID, ProcessorEnum.FormsSend, NewProcessStatus.Processed) &&
              !eventos.Overlaps(new[]
                                     {
                                         LogDocumentStatusEnum.Cancelled,
                                         LogDocumentStatusEnum.Nullify
                                     }))
          {
            // Reprint path. It is reached only when resends are handled as reprints but not as
            // final integration, the document is authorized, a FormsSend process is already
            // Processed, and no cancel or nullify status exists. The last argument treats every
            // emission type other than "1" as contingency.
            CreateFormsProcessToDocumentsAlreadyPrinted(sendProcessor, nfeJob, transactionMethods, typeEmissionKeyPos35 != "1");
            transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
            // The reprint closes both the document and the process, so this document never reaches
            // the send thread.
            processor.ProcessService.InvokeDAOMethods(transactionMethods);
            removeProcs.Add(processor.LogDocID);
          }
          else
          {
            // A document that is authorized, or cancelled, forbidden or nullified, counts as
            // resent by the ERP. A Failed status is queued first in either branch.
            if (isDocumentAlreadyAuthorized || isDocumentAlreadyReSent)
            {
              // Se o documento foi re-enviado porque o cliente NAO desejava que o mesmo documento fosse re-impresso
              _log.DebugFormat("Nota: {0} - reenviada pelo ERP", processor.DocumentKey);
              MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Failed, transactionMethods);

              // With final-integration handling, the document is finalized, the process gets
              // Error, a consult process is queued, and the loop moves on to the next document.
              if (eletronicJob.HandleResentDocumentAsStatusFinalIntegration)
              {
                transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                // The consult process and the error message join the same transaction as the Error
                // status.
                ProcessManager.CreateConsultProcess(sendProcessor.ProcessorData, ProcessorEnum.NFeConsult, "1", transactionMethods);
                MessagesManager.AddLogMessage(sendProcessor, Messages.ReIntegrationOfAuthorizedNote, StatusMessages.Erro, transactionMethods);
                sendProcessor.ProcessorData.ProcessService.InvokeDAOMethods(transactionMethods);
                removeProcs.Add(processor.LogDocID);
                continue;
              }
              else
              {
                // Otherwise the document takes the common error path below with Rule15, replacing
                // any Rule10 choice.
                messageToLog = Messages.ReIntegrationOfAuthorizedNote;
                processorToExecute = ProcessorEnum.IntegrationSendRule15;
              }
            }
            else
            {
              // Validações de conceitos de geração do documento de Contingência
              bool executeValidationFirstConditions;

              // Series checks are needed only when some automation makes documents under a new
              // series: any return automation, or a send automation that does not reuse the
              // normal, SVC or EPEC series and number. Example: with only send automation on and
              // ReuseSerieAndNDocNormal true, every clause is true, so no check runs.
              if (!nfeJob.AutomateContingencyDocumentsGenerationReturn &&
                  !nfeJob.AutomateContingencyDocumentsGenerationReturnSVC &&
                  (!nfeJob.AutomateContingencyDocumentsGenerationSend || nfeJob.ReuseSerieAndNDocNormal) &&
                  (!nfeJob.AutomateContingencyDocumentsGenerationSendSVC || nfeJob.ReuseSerieAndNDocSVC) &&
                  (!nfeJob.AutomateAlternativeContingencyDocumentsGenerationEPEC || nfeJob.ReuseSerieAndNDocEPEC))
              {
                executeValidationFirstConditions = false;
              }
              else
              {
                executeValidationFirstConditions = true;
              }

              if (executeValidationFirstConditions)
              {
                // Validações de configurações de Normal ou EPEC ou SVC, ex: Validação de geração direta de EPEC (configurações avançadas = automação = geração direta)
                var validateContingencyConfigExistence = true;
                // First check. It applies to emission-type digit "4", "6" or "7", or to "1"
                // without EPEC, when a matching automation needs its own series; UseFSDA is
                // required in every case.
                if ((typeEmissionKeyPos35 == "4" && nfeJob.AutomateAlternativeContingencyDocumentsGenerationEPEC && !nfeJob.ReuseSerieAndNDocEPEC && nfeJob.UseFSDA) ||
                    ((typeEmissionKeyPos35 == "6" || typeEmissionKeyPos35 == "7") && (nfeJob.AutomateContingencyDocumentsGenerationReturnSVC || (nfeJob.AutomateContingencyDocumentsGenerationSendSVC && !nfeJob.ReuseSerieAndNDocSVC)) && nfeJob.UseFSDA) ||
                    (typeEmissionKeyPos35 == "1" && !nfeJob.UseEPEC && (nfeJob.AutomateContingencyDocumentsGenerationReturn || (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal)) && nfeJob.UseFSDA))
                {
                  // UseFSDA is always true inside this block. The list therefore holds All plus
                  // the job's ContingencyType cast to an emission type, and SVC as well when the
                  // job uses SVC.
                  var emissionTypes = new List<ContingencySeriesEmissionType>() { ContingencySeriesEmissionType.All };
                  if (nfeJob.UseFSDA)
                    emissionTypes.Add((ContingencySeriesEmissionType)nfeJob.ContingencyType);
                  if (nfeJob.UseSVC)
                    emissionTypes.Add(ContingencySeriesEmissionType.SVC);

                  // Convert.ToInt16 turns the series digits from the key into a number, so "001"
                  // becomes 1; non-numeric text throws a FormatException.
                  validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerie(cPF_CNPJ, ContingencySeriesType.NFe, Convert.ToInt16(serie), true, emissionTypes);
                }

                // A failed first check skips the rest, because both the EPEC and the SVC branch
                // require a true value. EPEC is tested before SVC, so a job using both gets only
                // the EPEC checks for emission type "1".
                if (validateContingencyConfigExistence && typeEmissionKeyPos35 == "1" && nfeJob.UseEPEC)
                {

                  if (nfeJob.AutomateAlternativeContingencyDocumentsGenerationEPEC && nfeJob.UseFSDA)
                  {
                    // When both the normal automation and the EPEC automation need new series, one
                    // call checks the pair for the job's ContingencyType.
                    if ((nfeJob.AutomateContingencyDocumentsGenerationReturn ||
                      (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal)) &&
                      !nfeJob.ReuseSerieAndNDocEPEC)
                    {
                      validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerieForTwoAutomations(cPF_CNPJ, Convert.ToInt16(serie), nfeJob.ContingencyType, ContingencySeriesType.NFe);
                    }
                    else if (nfeJob.ReuseSerieAndNDocEPEC)
                    {
                      // When EPEC reuses series and number, a series registered for All or for
                      // EPECNFe is enough.
                      var epecEmissionTypes = new List<ContingencySeriesEmissionType>() { ContingencySeriesEmissionType.All, ContingencySeriesEmissionType.EPECNFe };
                      validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerie(cPF_CNPJ, ContingencySeriesType.NFe, Convert.ToInt16(serie), true, epecEmissionTypes);
                    }
                  }
                  else if (nfeJob.AutomateContingencyDocumentsGenerationReturn ||
                      (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal))
                  {

                    //Considera validação para automação de retorno (configurações avançadas = automação = geração direta)
                    var emissionTypes = new List<ContingencySeriesEmissionType>() { ContingencySeriesEmissionType.All, ContingencySeriesEmissionType.EPECNFe };
                    // Without EPEC automation, only the normal automation's series is checked, and
                    // registrations for All or EPECNFe are accepted.
                    validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerie(cPF_CNPJ, ContingencySeriesType.NFe, Convert.ToInt16(serie), true, emissionTypes);
                  }
                }
                else if (validateContingencyConfigExistence && typeEmissionKeyPos35 == "1" && nfeJob.UseSVC)
                {
                  // Mirrors the EPEC branch, with SVC in place of EPECNFe. With SVC automation on
                  // and SVC reuse set, no new check runs and the first result stands.
                  if ((nfeJob.AutomateContingencyDocumentsGenerationSendSVC || nfeJob.AutomateContingencyDocumentsGenerationReturnSVC) && nfeJob.UseFSDA)
                  {
                    if ((nfeJob.AutomateContingencyDocumentsGenerationReturn ||
                       (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal)) &&
                       !nfeJob.ReuseSerieAndNDocSVC)
                      validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerieForTwoAutomations(cPF_CNPJ, Convert.ToInt16(serie), nfeJob.ContingencyType, ContingencySeriesType.NFe);
                  }
                  else if (nfeJob.AutomateContingencyDocumentsGenerationReturn ||
                      (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal))
                  {
                    //Considera validação para automação de retorno (configurações avançadas = automação = geração direta)
                    var emissionTypes = new List<ContingencySeriesEmissionType>() { ContingencySeriesEmissionType.All, ContingencySeriesEmissionType.SVC };
                    validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerie(cPF_CNPJ, ContingencySeriesType.NFe, Convert.ToInt16(serie), true, emissionTypes);
                  }
                }

                // A missing series blocks the document. Rule16 is the only rule that also logs the
                // Blocked status below.
                if (!validateContingencyConfigExistence)
                {
                  _log.DebugFormat("Série de contingência não cadastrada para o documento: {0}", processor.DocumentKey);
                  messageToLog = Messages.ContingencySeriesNotCadastred;
                  processorToExecute = ProcessorEnum.IntegrationSendRule16;
                }
              }
            }

            // Se foi identificado algum erro grava o log e cria o processo de criação do arquivo de integração
            if (processorToExecute != ProcessorEnum.Empty)
            {
              // Every error route closes the document, marks the process Error and queues an
              // integration process of the chosen rule, so the ERP receives the outcome.
              if (processorToExecute == ProcessorEnum.IntegrationSendRule16)
                MessagesManager.AddLogMessageAndStatus(sendProcessor, LogDocumentStatusEnum.Blocked, messageToLog, StatusMessages.Erro, transactionMethods);
              else
                MessagesManager.AddLogMessage(sendProcessor, messageToLog, StatusMessages.Erro, transactionMethods);

              transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
              transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
              ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, processorToExecute, transactionMethods);
              processor.ProcessService.InvokeDAOMethods(transactionMethods);
              removeProcs.Add(processor.LogDocID);
            }
            else
            {
              _log.DebugFormat("Enfileirando nota: {0} - processo: {1} na fila de envio", processor.DocumentKey, processor.ProcessID);

              // The print-control component is looked up again when the cached job has none, so a
              // component added after the first batch is picked up.
              if (processor.HasPrintControl && nfeJob.WayPrintControl == null)
              {
                _log.DebugFormat("#### Configuração da WayPrintControl está nula rebuscando configuração");
                nfeJob.WayPrintControl = SendManager.HasPrintControl(nfeJob.TORRELIOLinkComponent);
              }

              // Insere as informações de impressão controlada da nota.
              if (processor.HasPrintControl && nfeJob.WayPrintControl != null)
              {
                _log.DebugFormat("Inserindo informações de impressão controlada para a nota: {0}", processor.DocumentKey);

                // The boletos count from the print-control XML is stored with the record; it is
                // null when that XML holds no positive count.
                var boletosFromXml = GetBoletosValue(processor.PrintControlXml);

                var printDocContext = new eForms.VO.Connection.OutputConnection.PrintControlDocumentContext(
                    processor.LogDocID, nfeJob.WayPrintControl.id, processor.PrintControlXml, boletosFromXml);

                // The record is committed with the rest of transactionMethods, by whichever
                // InvokeDAOMethods call runs next for this document.
                transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertPrintControlDocument, printDocContext));
              }

              // These three checks keep repeated runs from creating a second EPEC event. An EPEC
              // authorization, a pending or received EPEC event, or an unprocessed EPEC event
              // process each prevent creation.
              bool haveNFeEPEC = processor.LogDocumentService.HasStatus(processor.LogDocID, processor.ProcessID, LogDocumentStatusEnum.EPECAuthorized);
              bool haveNFeEPECEventPending = processor.EventService.HasPendingOrReceivedEvent(processor.LogDocID, EventEnum.NFeEPEC, 1);
              bool haveNFeEPECProcessPending = processor.ProcessService.HasProcess(processor.LogDocID, ProcessorEnum.NFeEPECEvent, NewProcessStatus.NotProcessed);

              if (typeEmissionKeyPos35 == "4" && !haveNFeEPEC && !haveNFeEPECEventPending && !haveNFeEPECProcessPending)
              {
                // The NFeEPEC status is written at once and is not added to transactionMethods.
                MessagesManager.InsertLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.NFeEPEC);
                var outputConnectionService = (OutputConnection.IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
                var jobConnection = (eForms.VO.Connection.OutputConnection.NfeConnectionVO)nfeJob.TORRELIOLinkComponent.OutputConnection;
                // The national-environment connection is looked up from the job connection's event
                // header version and ambient. The result may be null, and ValidateToSendEPEC
                // handles that case.
                var nfConnectionByUF = outputConnectionService.FindNfeByCabUFAmbient(jobConnection.CabEvents, 91, jobConnection.ambientType, ProcessorEnum.NFeEvent);

                // Valida as informações, caso nessário cria o processo para ser executado de imediato e finaliza a execução do laço
                if (ValidateToSendEPEC(nfConnectionByUF, _log, processor, transactionMethods, nfeJob, removeProcs, jobConnection))
                {
                  continue;
                }

                // The copied processor data receives the EPEC XML built from the document, the job
                // certificate and both connections.
                _log.DebugFormat("Criando XML de Evento EPEC para o documento {0}", processor.DocumentKey);

                // Cria processador de envio para botar o evento na fila de envio
                var newProcessorVO = ReceiveManager.GetProcessorVO(sendProcessor);
                // dhEmi is parsed with Convert.ToDateTime. Example: with UpdateHourOnDhEmiForEpec
                // on, a dhEmi dated yesterday gives true and the EPEC XML gets an updated time; a
                // dhEmi dated today gives false.
                DateTime dhEmi = Convert.ToDateTime(XDocument.Parse(sendProcessor.ProcessorData.eXml).FindElement("dhEmi").ValueOrDefault());
                bool updateHourOnDhEmi = ((TorrelioNfeJobVO)processor.TorrelioJob).UpdateHourOnDhEmiForEpec && dhEmi.Date < DateTime.Now.Date;
                newProcessorVO.eXml = HelperXml.CreateXmlEPECNFe(sendProcessor.ProcessorData.eXml, nfeJob.CertName, nfConnectionByUF, jobConnection, updateHourOnDhEmi);
                // Only in the central ambient is an empty EPEC XML treated as a signing failure
                // that rejects and closes the document.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                  if (string.IsNullOrEmpty(newProcessorVO.eXml))
                  {
                    _log.DebugFormat("Não foi possível assinar o XML EPEC NFe do documento {0}", processor.DocumentKey);
                    MessagesManager.InsertLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected,
                                                              MessageFactoryType.Platform, StatusMessages.Erro, (int)Messages.CannottSubscribeEPECXML);
                    transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
                    transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    processor.ProcessService.InvokeDAOMethods(transactionMethods);
                    removeProcs.Add(processor.LogDocID);
                    // continue skips setting the queue start time; the processor stays listed in
                    // removeProcs.
                    continue;
                  }
                }

                // The EPEC process is added directly through the process service, not through
                // transactionMethods, so it already exists when the event executor is asked to
                // enqueue it.
                var epecProcessVO = ReceiveManager.GetNewProcessVO(nfConnectionByUF, ProcessorEnum.NFeEPECEvent, newProcessorVO);
                sendProcessor.ProcessorData.ProcessService.AddProcess(epecProcessVO);

                // Port 999 means no event executor instance, as the check below states. The proxy
                // is still built, but with that port no call is made.
                int port = jobService.GetJobEventInstancePort(nfeJob.id);
                // .NET Remoting GetObject only creates a proxy. Connection errors appear only when
                // CallRemoting calls EnqueueProcess.
                var remoting =
                    (IRemoting)
                    Activator.GetObject(typeof(IRemoting),
                                        string.Format("tcp://localhost:{0}/RemotingImpl", port));

                if (port == 999) // jobService.GetJobEventInstancePort(nfeJob.id) vai retornar 999 se o id do job não estiver vinculado, ou o id deste não estiver vinculado a algum executor de eventos no sistema.
                  _log.Debug("O job não está vinculado a um executor de eventos ou o executor de eventos não está vinculado a uma instância.");

                bool isServiceOffline = true;
                int attempts = 1;

                // Up to ten calls, with a ten-second sleep after each failure, so an executor that
                // stays down holds this batch for about 100 seconds. With port 999 the loop never
                // runs and isServiceOffline stays true.
                while (isServiceOffline && attempts <= 10 && port != 999)
                {
                  isServiceOffline = CallRemoting(remoting, epecProcessVO.ProcessID);

                  if (isServiceOffline)
                  {
                    System.Threading.Thread.Sleep(10000);
                    attempts++;
                    _log.DebugFormat("Tentando enfileirar o processo remoting para o documento {0}", epecProcessVO.InputFileName);
                  }
                }

                // If no enqueue succeeded, the document is rejected. Both the send process and the
                // new EPEC process are marked Error, and a rejected integration is queued.
                if (isServiceOffline)
                {
                  transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                  transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                  transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, epecProcessVO.ProcessID, NewProcessStatus.Error));
                  MessagesManager.InsertLogMessage(processor, Messages.InconsistentInformationInTheXMLDocumentNoteSentToSEFAZProcessRejectedByBusinessRules, StatusMessages.Erro);
                  MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, 10, transactionMethods);
                  // The rejection integration is queued for the send processor, not for the EPEC
                  // process.
                  ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationSendRejected, transactionMethods);
                  processor.ProcessService.InvokeDAOMethods(transactionMethods);
                  removeProcs.Add(processor.LogDocID);
                  continue;
                }
                else
                {
                  // 50644 - Para não bloquear o DPEC
                  if (GeneralSettings.Instance.GeneralSettingsConfig.PrintDocWithContingencyEmissionType)
                  {
                    // 45624 - Para impressão de EPEC na ausência de autorização.
                    if (!FSDAPrintBlockerManager.Instance.CanPrint(sendProcessor.ProcessorData.TorrelioJob.id))
                    {
                      // With contingency printing on, an FSDA print block logs FSDAPrintBlocked
                      // instead of creating EPEC print processes.
                      MessagesManager.AddLogMessageAndStatus(sendProcessor, LogDocumentStatusEnum.FSDAPrintBlocked, Messages.DocumentFSDAPrintBlocked, StatusMessages.Sucesso, transactionMethods);
                    }
                    else
                    {
                      // One EPECPrint process is created per form connection. When
                      // UseDirectPrintConfigFromOutputConn is set, connections with Print off are
                      // skipped.
                      foreach (var outputConnectionVO in GetFormsConnection(sendProcessor))
                      {
                        // #Ajuste46116
                        if (nfeJob.UseDirectPrintConfigFromOutputConn && !outputConnectionVO.Print)
                          continue;

                        var processorVO = ReceiveManager.GetProcessorVO(sendProcessor);
                        // The new print processor takes the send processor's ProcessDataID.
                        processorVO.ProcessDataID = sendProcessor.ProcessorData.ProcessDataID;
                        var newEpecPrintProcess = ReceiveManager.GetNewProcessVO(outputConnectionVO, ProcessorEnum.EPECPrint, processorVO);
                        transactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newEpecPrintProcess));
                        // The queued items run inside the loop, so the new print process has its
                        // ProcessID before it is copied to the in-memory processor.
                        processor.ProcessService.InvokeDAOMethods(transactionMethods);
                        processorVO.ProcessID = newEpecPrintProcess.ProcessID;
                        // Records when this print processor entered the contingency print manager.
                        processorVO.StartDateInContingencyPrintManager = DateTime.Now;

                        if(GeneralSettings.Instance.PixConfig.UsePix)
                        {
                          // With Pix enabled, the print process's ExtraDoc may gain QR code data
                          // from the Pix service before it is copied below.
                          CheckPixInfo(newEpecPrintProcess);
                        }

                        processorVO.ExtraDoc = newEpecPrintProcess.ExtraDoc; // ExtraDoc pode ser alterado durante a execução, atualiza o info para execução do EPEC
                        EPECPrintManager.Instance.AddPrintProcessor(processorVO);
                      }
                    }
                  }

                  // EPECCreated is logged once per document after this block, whether or not any
                  // print process was created.
                  MessagesManager.InsertLogMessageAndStatus(sendProcessor, LogDocumentStatusEnum.EPECCreated, Messages.CreatedXMLContingencyEPECNDB, StatusMessages.Sucesso);
                }
              }
              else if (typeEmissionKeyPos35 == "4" && eventos.Contains(LogDocumentStatusEnum.EPECAuthorized))
              {
                // With EPEC already authorized, the document is changed to match the authorized
                // EPEC before it is sent.
                eFormsClass.Connection.OutputConnection.NfeConnectionVO jobConnection = (eFormsClass.Connection.OutputConnection.NfeConnectionVO)nfeJob.TORRELIOLinkComponent.OutputConnection;
                NewProcessVO processVO = sendProcessor.ProcessorData.ProcessService.GetProcess(sendProcessor.ProcessorData.LogDocID, ProcessorEnum.NFeEPECEvent, LogDocumentStatusEnum.EPECAuthorized);

                // dhEmi is serialized without its namespace so it can be found as text in the raw
                // XML. It is then replaced by the emission time taken from the EPEC process.
                var dhEmi = uUtil.RemoveNamespaceFromXml(XDocument.Parse(sendProcessor.ProcessorData.eXml).FindElement("dhEmi").ToString());

                var dhEmiProcess = XDocument.Parse(processVO.Document).FindElement("dhEmi").ValueOrDefault();

                sendProcessor.ProcessorData.eXml = sendProcessor.ProcessorData.eXml.Replace(dhEmi, string.Format("<dhEmi>{0}</dhEmi>", dhEmiProcess));

                var technicalManagerHelp = new TechnicalManagerHelper();
                // The number passed is the first two characters of the key after
                // RemoveDocumentKeyPrefix, parsed as int; int.Parse throws if they are not digits.
                sendProcessor.ProcessorData.eXml = technicalManagerHelp.AddTechnicalManagerTags(sendProcessor.ProcessorData.eXml, TorrelioJobType.NFe, int.Parse(sendProcessor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2)), _log, false);

                // The content changed, so the XML is signed again. The online state of the
                // certificate on this connection is passed to SignXML.
                sendProcessor.ProcessorData.eXml = HelperXml.SignXML(sendProcessor.ProcessorData.eXml, ((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).CertName, SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).CertName, jobConnection.id), HelperXml.SignNFe);

                // The re-signed XML is saved into the stored process, so a later reload from the
                // base gets the same content.
                NewProcessVO currentProcessVO = sendProcessor.ProcessorData.ProcessService.GetProcess(sendProcessor.ProcessorData.ProcessID);
                currentProcessVO.Document = sendProcessor.ProcessorData.eXml;
                sendProcessor.ProcessorData.ProcessService.SetProcessData(currentProcessVO);
              }
              else if (!typeEmissionKeyPos35.IsIn("1", "3", "4", "6", "7"))
              {
                // #EPEC-IMPRIMIR-NA-NDB
                if (GeneralSettings.Instance.GeneralSettingsConfig.PrintDocWithContingencyEmissionType)
                {
                  var documentStatus = eventos.ToList();
                  // eventos is passed as a list snapshot, which CreateFormsProcess uses to avoid
                  // printing twice.
                  CreateFormsProcess(sendProcessor, typeEmissionKeyPos35, documentStatus, nfeJob, transactionMethods);
                }

                // B2B para documentos em contingências para Automação-Retorno
                if (nfeJob.ProcessB2BInContingency)
                {
                  NewProcessVO processVO = sendProcessor.ProcessorData.ProcessService.GetProcess(sendProcessor.ProcessorData.ProcessID);
                  // The stored process is reloaded so its ExtraDoc and record can be passed to the
                  // B2B helper.
                  B2BHelper.CreateB2BPDFDirectory(processVO.ExtraDoc, processVO, transactionMethods, _log, nfeJob);
                }
              }

              // Runs only when some branch above queued items, such as the print-control record or
              // the B2B directory.
              if (transactionMethods.Count > 0)
                processor.ProcessService.InvokeDAOMethods(transactionMethods);

              // The emission date from the XML is written to the log document when the status set
              // matches the rejection and schema-failure statuses listed.
              if (eventos.Contains(LogDocumentStatusEnum.Rejected, LogDocumentStatusEnum.Rejected999, LogDocumentStatusEnum.SchemaFail))
              {
                var date = Convert.ToDateTime(XDocument.Parse(sendProcessor.ProcessorData.eXml).FindElement("dhEmi").ValueOrDefault());
                processor.LogDocumentService.SetEmissionDate(processor.LogDocID, date);
              }

              // DateTime.MinValue marks a processor that was never queued, so a retry keeps the
              // first queue time.
              if (processor.StartDateInSendQueue == DateTime.MinValue)
                processor.StartDateInSendQueue = DateTime.Now;
            }
          }
        }
      }

      // removendo processos que já foram finalizados.
      processors.RemoveAll(pro => removeProcs.Contains(pro.ProcessorData.LogDocID));

      // Envia os processadores de envio para o Auditor NF-e.
      if (nfeJob.UseAuditorNFe)
      {
        // RemoveAll is used here for its side effects. Every remaining processor gets an audit
        // process and is queued for auditing. It returns true only when documents with
        // inconsistencies must be held; those get WaitingAuditorNFe and stay off the send thread.
        processors.RemoveAll(processor =>
        {
          // Cria o processador VO e busca o novo processador para auditar.
          var auditingProcessorVO = ReceiveManager.GetProcessorVO(processor);
          var sendAuditorNFeProcess = ReceiveManager.GetNewProcessVO(nfeJob.TORRELIOLinkComponent.OutputConnection, ProcessorEnum.SendAuditorNFe, auditingProcessorVO);
          // AddProcess returns the new process id, which the auditing processor needs before it is
          // built.
          auditingProcessorVO.ProcessID = processor.ProcessorData.ProcessService.AddProcess(sendAuditorNFeProcess);
          auditingProcessorVO.ProcessDataID = sendAuditorNFeProcess.ProcessDataID;
          // GetSpecificProcessor and ProcessorFactory build the auditing processor that the
          // auditing queue will run.
          var newProcessorVO = ProcessManager.GetSpecificProcessor(ProcessorEnum.SendAuditorNFe, auditingProcessorVO);
          var newProcessor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.SendAuditorNFe, newProcessorVO);

          // Adiciona o log plataforma informando que a nota foi para o auditor NF-e
          MessagesManager.InsertLogMessage(processor, Messages.NoteSentToAudit, StatusMessages.Sucesso);
          _log.DebugFormat("Enfileirando processo de envio para o Auditor NF-e. Process: {0}", sendAuditorNFeProcess.ProcessID);
          // A processor queued for auditing still goes to the send thread below unless the block
          // flag removes it.
          processor.ProcessorData.QueueManager.AuditingQueue.Enqueue(newProcessor);

          // Verifica se deve remover a nota do processamento principal
          if (nfeJob.AuditorNFeBlockDocumentWithInconsistencies)
          {
            // This status is set directly, not through a transaction list.
            processor.ProcessorData.ProcessService.SetProcessStatus(processor.ProcessorData.ProcessID, NewProcessStatus.WaitingAuditorNFe);
            return true;
          }

          return false;
        });
      }

      // Guarda as notas para serem processadas
      if (processors.Count > 0)
        nfeJob.NFeSendThread.AddProcessorsList(processors);
    }

    /// <summary>
    /// <para>Trata a logica de automação referente a contingência EPEC</para>
    /// </summary>
    /// <param name="cnpj"></param>
    /// <param name="serie"></param>
    /// <param name="nfeJob"></param>
    /// <returns></returns>
    private bool ProcessEPECContingencyLogic(string cnpj, short serie, TorrelioNfeJobVO nfeJob)
    {
      // Starts as true, so a job with no automation that needs a new series passes. These are the
      // same checks as the EPEC branch inside ProcessList, except that the reuse branch here also
      // requires the normal return or send automation.
      var validateContingencyConfigExistence = true;
      if (nfeJob.AutomateAlternativeContingencyDocumentsGenerationEPEC && nfeJob.UseFSDA)
      {
        if ((nfeJob.AutomateContingencyDocumentsGenerationReturn ||
          (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal)) &&
          !nfeJob.ReuseSerieAndNDocEPEC)
        {
          validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerieForTwoAutomations(cnpj, serie, nfeJob.ContingencyType, ContingencySeriesType.NFe);
        }
        else if ((nfeJob.AutomateContingencyDocumentsGenerationReturn ||
          (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal)) &&
          nfeJob.ReuseSerieAndNDocEPEC)
        {
          var epecEmissionTypes = new List<ContingencySeriesEmissionType>() { ContingencySeriesEmissionType.All, ContingencySeriesEmissionType.EPECNFe };
          validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerie(cnpj, ContingencySeriesType.NFe, serie, true, epecEmissionTypes);
        }
      }
      else
      {
        // Without EPEC automation on FSDA, only the normal automation's series is checked,
        // accepting registrations for All or EPECNFe.
        if (nfeJob.AutomateContingencyDocumentsGenerationReturn ||
                     (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal))
        {
          //Considera validação para automação de retorno (configurações avançadas = automação = geração direta)
          var emissionTypes = new List<ContingencySeriesEmissionType>() { ContingencySeriesEmissionType.All, ContingencySeriesEmissionType.EPECNFe };
          validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerie(cnpj, ContingencySeriesType.NFe, serie, true, emissionTypes);
        }
      }

      return validateContingencyConfigExistence;
    }

    /// <summary>
    /// <para>Trata a logica de automação referente a contingência SVC</para>
    /// </summary>
    /// <param name="cnpj"></param>
    /// <param name="serie"></param>
    /// <param name="nfeJob"></param>
    /// <returns></returns>
    private bool ProcessSVCContingencyLogic(string cnpj, short serie, TorrelioNfeJobVO nfeJob)
    {
      //Validações de Automação entrada SEFAZ
      var validateContingencyConfigExistence = true;
      // Starts as true. With SVC automation on FSDA, only a combined check runs, for normal
      // automation with SVC not reusing series; otherwise only the normal automation is checked,
      // against registrations for All or SVC.
      if ((nfeJob.AutomateContingencyDocumentsGenerationSendSVC || nfeJob.AutomateContingencyDocumentsGenerationReturnSVC) && nfeJob.UseFSDA)
      {
        if ((nfeJob.AutomateContingencyDocumentsGenerationReturn ||
           (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal)) &&
           !nfeJob.ReuseSerieAndNDocSVC)
          validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerieForTwoAutomations(cnpj, serie, nfeJob.ContingencyType, ContingencySeriesType.NFe);
      }
      else if (nfeJob.AutomateContingencyDocumentsGenerationReturn ||
          (nfeJob.AutomateContingencyDocumentsGenerationSend && !nfeJob.ReuseSerieAndNDocNormal))
      {
        //Considera validação para automação de retorno (configurações avançadas = automação = geração direta)
        var emissionTypes = new List<ContingencySeriesEmissionType>() { ContingencySeriesEmissionType.All, ContingencySeriesEmissionType.SVC };
        validateContingencyConfigExistence = _contingencySeriesService.ExistsContingencySerie(cnpj, ContingencySeriesType.NFe, serie, true, emissionTypes);
      }

      return validateContingencyConfigExistence;
    }

    static void CompressXmls(NewProcessVO process)
    {
      // The compression encoding depends on the job. An empty Document or ExtraDoc becomes null
      // instead of compressed empty text.
      var encoding = EncodingManager.GetEncodingToCompress(process.JobID);
      process.Document = string.IsNullOrEmpty(process.Document) ? null : Compression.Compress(process.Document, encoding);
      process.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : Compression.Compress(process.ExtraDoc, encoding);
    }

    private static bool ValidateSchemaXML(string xml, IProcessor processor, ILog log, List<DAOMethodInvocationItem> sameTransactionMethods)
    {
      var connectionVO = (eForms.VO.Connection.OutputConnection.NfeConnectionVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

      // The schema folder is the connector's schemas\nfe subfolder named after the receipt header
      // version, and the file name repeats that version: version 4.00 gives nfe_v4.00.xsd.
      var schemaPath = RegConfig.Instance.ConnectorFolder + @"\schemas\nfe\" + connectionVO.CabReceipt;
      var schemaName = "nfe_v" + connectionVO.CabReceipt + ".xsd";

      // A valid document only logs a success message and returns true; no DAO items are added.
      if (SchemaValidationManager.GetInstance().ValidateSchema(schemaPath, xml, schemaName))
      {
        log.DebugFormat("Documento {0} com schema válido", processor.ProcessorData.DocumentKey);
        MessagesManager.InsertLogMessage(processor, Messages.xmlSchemaValidate, StatusMessages.Sucesso);
        return true;
      }

      // The platform message code for schema errors serves as cStat for the log message, the
      // choice of integration status and the fixable-cStat lookups.
      int cStat = (int)Messages.XMLDocumentWithErrorsOnSchema;

      log.DebugFormat("Documento {0} com schema inválido", processor.ProcessorData.DocumentKey);
      MessagesManager.InsertLogMessage(processor, Messages.xmlSchemaValidate, StatusMessages.Erro);
      string reason = string.Empty;

      XmlValidation xmlValidator = new XmlNFeEventValidation();
      xmlValidator.Content = xml;

      // Picks the subfolder whose name starts with the highest number before the first space: "3
      // old" and "5 new" give "5 new". Names without a leading number rank as 0. First needs at
      // least one subfolder and runs before the try block, so an empty folder throws out of this
      // method.
      string schemaFullPath = Directory.GetDirectories(schemaPath)
                                       .Select(dir => new
                                       {
                                         Path = dir,
                                         Order = int.TryParse(Path.GetFileName(dir).Split(' ')[0], out int p) ? p : 0
                                       })
                                       .OrderByDescending(x => x.Order)
                                       .First().Path;
      log.Debug("Schema selecionado: " + schemaFullPath);

      // The validator uses the same schema file name inside the chosen subfolder.
      xmlValidator.SchemaPath = Path.Combine(schemaFullPath, schemaName);

      try
      {
        log.Debug("Obtendo detalhes da falha de schema do documento "
                    + processor.ProcessorData.DocumentKey + ".");
        // Validation runs again only to gather error details for the message; its result does not
        // change the false return.
        xmlValidator.Validate();
        foreach (var err in xmlValidator.Result.GetErrors())
        {
          log.Debug(string.Format("Schema Error: {0}", err));
        }
        // Only the first error's element path goes into the reason: the message text, then the
        // invalid element's full path, or "Não identificado" when the path is missing.
        AbstractErrorResult firstErrorResult = xmlValidator.Result?.GetErrors()?.FirstOrDefault();
        log.Debug(string.Format("FirstError nulo: {0}", firstErrorResult is null));
        if (firstErrorResult is not null)
        {
          log.Debug(string.Format("Element nulo: {0}", firstErrorResult.Element is null));
          JalvaTec.Validation.Core.IHierarchyInfo hierarchyInfo = firstErrorResult.Element;
          log.Debug(string.Format("IHierarchyInfo nulo: {0}", hierarchyInfo is null));
          reason = $"{MessageFactory.CTe.GetMessage((int)Messages.XMLDocumentWithErrorsOnSchema)} (Elemento inválido {hierarchyInfo?.FullPath ?? "Não identificado"})";
        }
        else
        {
          reason = MessageFactory.CTe.GetMessage(cStat);
        }
        log.Debug("Detalhes da falha de schema para o documento "
                    + processor.ProcessorData.DocumentKey
                    + ": "
                    + reason);
      }
      catch (Exception e)
      {
        // Any failure while collecting details falls back to a fixed rejection text. The schema
        // failure itself is still recorded below.
        log.Error("Não foi possível obter os detalhes da falha de schema do documento "
                    + processor.ProcessorData.DocumentKey
                    + ". " + e.Message + " " + e.StackTrace);
        reason = "Rejeição: Falha no schema XML";
      }

      // From here on everything goes into sameTransactionMethods. The caller then commits the
      // SchemaFail status, the integration processes, the document finalization and the statistics
      // together.
      MessagesManager.AddLogMessageAndStatus(
          processor, LogDocumentStatusEnum.SchemaFail, MessageFactoryType.NFe,
          StatusMessages.Erro, (int)cStat, sameTransactionMethods, reason);

      CreateERPIntegrationProcessForSchemaFail(processor, sameTransactionMethods, cStat, log);
      // The document is finalized here; the caller adds the process status.
      sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

      //Cria estatística Rejeitado
      var statistics = new StatisticsItemVO(xml, processor.ProcessorData.DocumentKey,
          StatisticsStatus.Rejected, true, StatisticsDocumentType.Saida, processor.ProcessorData.TorrelioJob, connectionVO.ambientType);

      // The statistics item records the document as a rejected output document for this job and
      // ambient.
      sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statistics));

      // In the second front-end model, only fixable cStats reach the front end. Without it, a
      // SELDERIX front-end entry is made only when the base document was already printed.
      if (RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
      {
        // The cStat is compared as text against the configured fixable codes.
        if (GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cStat.ToString()))
          sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, (processor.ProcessorData), cStat));
      }
      else
      {
        // Outside the second model, a front-end entry is added only when IsSELDERIX is set and the
        // base document has any of the printed statuses listed.
        var baseDocumentImpressed = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID,
                          LogDocumentStatusEnum.PrintedInFS, LogDocumentStatusEnum.PrintedInDPEC, LogDocumentStatusEnum.PrintedInEPEC, LogDocumentStatusEnum.PrintedInFSDA);
        if (RegConfig.Instance.IsSELDERIX && !GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel && baseDocumentImpressed)
        {
          sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, (processor.ProcessorData), cStat));
        }
      }

      var torrelioNfeJobVO = (TorrelioNfeJobVO)processor.ProcessorData.TorrelioJob;
      // Data analysis and fiscal-financial reconciliation receive a protocol element that
      // MountFakeInfProt builds from the cStat message. Both receive the same context when both
      // flags are on.
      if (torrelioNfeJobVO.TORRELIOSpaceDataAnalysis || torrelioNfeJobVO.TORRELIOSpaceFinancialReconciliation)
      {
        var documentKey = processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix();
        var documentLegacy = processor.ProcessorData.eXml;
        string retXml = MessageFactory.NFe.GetMessage(cStat);
        string retXmlFaked = HelperXml.MountFakeInfProt(xml, cStat, retXml);
        var emissionContext = new NFeEmissionContext
        {
          Job = torrelioNfeJobVO,
          DocumentKey = documentKey,
          DocumentLegacy = documentLegacy,
          RetXml = retXmlFaked,
          DocumentType = DocumentTypeEnum.Documento
        };

        if (torrelioNfeJobVO.TORRELIOSpaceDataAnalysis)
        {
          log.DebugFormat("Iniciando processo de Análise de Dados para o documento {0}", emissionContext.DocumentKey);
          PowerBIManager.InsertNFeEmission(emissionContext);
        }
        if (torrelioNfeJobVO.TORRELIOSpaceFinancialReconciliation)
        {
          log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", emissionContext.DocumentKey);
          TaxFinancialReconciliationManager.InsertNFeEmissionCFF(emissionContext);
        }
      }

      // Always false at this point; the caller reads false as a schema failure and closes the
      // process.
      return false;
    }

    private static void CreateERPIntegrationProcessForSchemaFail(
        IProcessor sendProcessor,
        List<DAOMethodInvocationItem> sameTransactionMethods,
        int cStat,
        ILog log)
    {
      // The ERP integration is Deferred only in the SELDERIX second front-end model when cStat is
      // in the fixable list. The same status is used for every integration process created here.
      NewProcessStatus erpIntegrationStatus = RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel &&
                            GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cStat.ToString())
        ? NewProcessStatus.Deferred
        : NewProcessStatus.NotProcessed;

      if (erpIntegrationStatus == NewProcessStatus.Deferred)
        log.DebugFormat("O processo de integração será criado com status de adiado pois o cStat {0} consta na lista de rejeições passíveis de correção.", cStat);

      // A contingency document that must still wait for authorization or denial, and has no EPEC
      // authorization, gets the awaiting-rejection integration. Any other document gets the
      // schema-fail integration.
      if (ContingencyHelper.IsContingency(sendProcessor.ProcessorData.TpEmis, sendProcessor.ProcessorData.TorrelioJob)
                && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(sendProcessor.ProcessorData.TorrelioJob, sendProcessor.ProcessorData.LogDocID)
                && !sendProcessor.ProcessorData.LogDocumentService.HasStatus(sendProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
      {
        ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejectedAwaiting, sameTransactionMethods, erpIntegrationStatus);
      }
      else
      {
        ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationSendSchemaFail, sameTransactionMethods, erpIntegrationStatus);
      }

      // A third integration, carrying the conversion errors, is added only when the job has an
      // integration file and asks for error integration on schema failure.
      if (!string.IsNullOrEmpty(((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).FileIntegration) &&
          ((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).GenerateErrorIntegrationOnSchemaFail)
      {
        ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema, sameTransactionMethods, erpIntegrationStatus);
      }
    }

    /// <summary>
    /// Returns true when the remote call throws, and the executor is then treated as offline; false
    /// means the process was enqueued. The exception is only logged.
    /// </summary>
    private static bool CallRemoting(IRemoting remoting, long id)
    {
      try
      {
        remoting.EnqueueProcess(id);
        return false;
      }
      catch (Exception ex)
      {
        _log.DebugFormat("Detalhes do erro: Mensagem: {0}, StackTrace: {1}", ex.Message, ex.StackTrace);
        return true;
      }
    }

    private static bool ValidateToSendEPEC(
        eFormsClass.Connection.OutputConnection.NfeConnectionVO nationalAmbientConnection, ILog log, NFeProcessorVO processor,
        List<DAOMethodInvocationItem> sameTransactionMethods, TorrelioNfeJobVO nfeJob, List<long> removeProcs, eFormsClass.Connection.OutputConnection.NfeConnectionVO nfeConnection)
    {
      // Returns true when the EPEC event cannot be created. In that case the document is already
      // rejected, closed and committed here, and the caller skips to the next document.
      bool removeEpec = false;

      if (nationalAmbientConnection == null)
      {
        log.DebugFormat("Não será criado o XML de Evento EPEC para o documento {0}, pois não existe uma conexão de saída cadastrada para o Ambiente Nacional com os seguintes critérios: Versão do cabeçalho de eventos = {1}, Ambiente = {2}.",
                                                           processor.DocumentKey, nfeConnection.CabEvents, nfeConnection.ambientType);
        // Only the missing-connection case adds this platform message; the missing-executor case
        // writes to the debug log only.
        MessagesManager.AddLogMessage(processor.ProcessID, processor.LogDocID, Messages.EpecRejectionConnectionNFeNationalEnvironment, StatusMessages.Sucesso, sameTransactionMethods);
        removeEpec = true;
      }
      else if (nfeJob.EventsExecutor == null)
      {
        log.DebugFormat("Não será criado o XML de Evento EPEC para o documento {0}, pois o Job '{1}' não está vinculado a um Executor de Eventos.", processor.DocumentKey, nfeJob.jobName);
        removeEpec = true;
      }

      if (removeEpec)
      {
        // Both reasons record the Rejected status with the same national-environment message code
        // and close the document with a Rule10 integration.
        MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, (int)Messages.EpecRejectionConnectionNFeNationalEnvironment, sameTransactionMethods, MessageFactoryType.Platform);
        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
        ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationSendRule10, sameTransactionMethods);
        processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        removeProcs.Add(processor.LogDocID);
      }

      return removeEpec;
    }

    public void Process()
    {
      try
      {
        // Wraps this single processor in a one-item batch, so it goes through the same per-job
        // thread and rules as ProcessList.
        var processList = new List<IProcessor>();
        processList.Add(this);

        ProcessList(processList);
      }
      catch (DataBaseException ex)
      {
        // A database error keeps the exception on the processor data and puts the processor back
        // at the front of the queue for another try. Other exceptions propagate.
        ProcessorData.DBException = ex;
        ProcessorData.QueueManager.EnqueueOnTop(this);
      }
    }

    /// <summary>
    /// Collects form connections only when the job's link component is a non-empty group; any other
    /// component gives an empty list.
    /// </summary>
    private static List<FormConnectionVO> GetFormsConnection(IProcessor processor)
    {
      var outputConnections = new List<FormConnectionVO>();
      if (processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
      {
        foreach (eFormsClass.Connection.OutputConnection.TORRELIOLinkComponentVO torrelio in ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
        {
          // Only group members whose output connection type is Form contribute.
          if (torrelio.OutputConnection.ConnectionType == eFormsClass.Connection.OutputConnection.OutputConnectionType.Form)
          {
            // A form connection chosen by the additional-data XML takes precedence over the
            // member's own connection. With two form members and such a match, the same connection
            // is added twice.
            var formConnection = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(processor.ProcessorData.AddDataXml);
            formConnection = formConnection ?? (FormConnectionVO)torrelio.OutputConnection;
            outputConnections.Add(formConnection);
          }
        }
      }

      // Both branches return a list, never null. An empty result means no print processes are
      // created.
      return outputConnections.Count >= 1 ? outputConnections : new List<FormConnectionVO>();
    }

    private static void CreateFormsProcess(IProcessor processor, string tpEmis,
                                            List<LogDocumentStatusEnum> documentStatus, TorrelioNfeJobVO job,
                                            List<DAOMethodInvocationItem> sameTransactionMethods)
    {
      // Para impressão de EPEC na ausência de autorização.
      if (!FSDAPrintBlockerManager.Instance.CanPrint(job.id))
      {
        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.FSDAPrintBlocked, Messages.DocumentFSDAPrintBlocked, StatusMessages.Sucesso, sameTransactionMethods);
        return;
      }

      // The guards run in order: the print block, then a NaoImprimirDocumento tag in the
      // additional data, which skips silently, then a BloquearImpressao tag, which logs
      // PrintBlockedByERP.
      if (processor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
        return;

      if (processor.ProcessorData.AddDataXml.InvariantContains("<BloquearImpressao"))
      {
        _log.DebugFormat("O documento {0} não será impresso pois possui a tag BloquearImpressao nos dados adicionais", processor.ProcessorData.DocumentKey);
        MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintBlockedByERP, Messages.NoteNotWillPrintedERP, StatusMessages.Sucesso);
        return;
      }

      var outputConnections = GetFormsConnection(processor);

      foreach (FormConnectionVO outputConnectionVO in outputConnections)
      {
        // A null connection ends the whole loop, not just this entry.
        if (outputConnectionVO == null)
          return;

        // For emission types "2" and "5", connections with printing off are skipped when the job
        // uses direct-print settings from the output connection.
        if (tpEmis.IsIn("2", "5") && job.UseDirectPrintConfigFromOutputConn && !outputConnectionVO.Print)
          continue;

        // Type "5" checks PrintedInFSDA, every other type checks PrintedInFS. documentStatus is
        // the snapshot taken before the call, so statuses queued in this loop do not stop later
        // connections.
        if (tpEmis == "5")
        {
          if (documentStatus.Contains(LogDocumentStatusEnum.PrintedInFSDA))
            return;
        }
        else
        {
          if (documentStatus.Contains(LogDocumentStatusEnum.PrintedInFS))
            return;
        }

        var strError = string.Empty;
        FormsProcessorVO newFormsProcessor = ReceiveManager.GetFormsProcessorVO(processor, outputConnectionVO, ref strError, true, true);
        // A null forms processor from ReceiveManager ends the loop; strError is not read here.
        if (newFormsProcessor == null)
          return;

        if (tpEmis == "5")
          MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintedInFSDA, Messages.BaseDocumentQueueFSDAPrint, StatusMessages.Sucesso, sameTransactionMethods);
        else
          MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintedInFS, Messages.BaseDocumentQueueFSPrint, StatusMessages.Sucesso, sameTransactionMethods);

        // Contingency documents that must wait for authorization or denial get their awaiting
        // integration reset to NotProcessed.
        if (ContingencyHelper.IsContingency(tpEmis, job) &&
            ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(job, processor.ProcessorData.LogDocID))
        {
          AwaitingIntegrationManager.UpdateAwaitingIntegration(processor.ProcessorData.LogDocID, NewProcessStatus.NotProcessed, sameTransactionMethods);
        }

        var newProcessVO = ReceiveManager.GetNewProcessVO(outputConnectionVO, ProcessorEnum.FormsSend, processor);

        // The input name gets a print suffix: "doc.xml" becomes "doc-fsda-imp.xml" for type "5"
        // and "doc-imp.xml" otherwise. GetFileNameWithoutExtension also drops any directory part.
        if (tpEmis == "5")
          newProcessVO.InputFileName = Path.GetFileNameWithoutExtension(newProcessVO.InputFileName) + "-fsda-imp.xml";
        else
          newProcessVO.InputFileName = Path.GetFileNameWithoutExtension(newProcessVO.InputFileName) + "-imp.xml";

        newFormsProcessor.InputFileName = newProcessVO.InputFileName;

        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcessVO));
        ERPManager.CreatePrintIntegrationProcess(job.FileIntegration, true, 1, newProcessVO, sameTransactionMethods);
        // The queued items run before ProcessID is read from newProcessVO, so the forms processor
        // receives the id of the stored process.
        processor.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);

        newFormsProcessor.ProcessID = newProcessVO.ProcessID;
        var formsProcessor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.FormsSend, newFormsProcessor);
        // The forms processor is queued for lot printing right away, apart from the send thread.
        FormsLotManager.Instance.EnqueueProcessor(formsProcessor);

        // After the print process is created, jobs with B2B processing in contingency also get a
        // B2B PDF directory entry for it.
        if ((newFormsProcessor.TorrelioJob as TorrelioNfeJobVO).ProcessB2BInContingency)
          B2BHelper.CreateB2BPDFDirectory(newFormsProcessor.ExtraDoc, newProcessVO, sameTransactionMethods, _log, newFormsProcessor.TorrelioJob);
      }
    }
    private static void CreateFormsProcessToDocumentsAlreadyPrinted(
           IProcessor processor, TorrelioNfeJobVO job, List<DAOMethodInvocationItem> sameTransactionMethods, bool isContingency)
    {
      // Para impressão de EPEC na ausência de autorização.
      if (!FSDAPrintBlockerManager.Instance.CanPrint(job.id))
      {
        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.FSDAPrintBlocked, Messages.DocumentFSDAPrintBlocked, StatusMessages.Sucesso, sameTransactionMethods);
        return;
      }

      if (processor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
        return;

      // An earlier ERP print block is cleared and this reprint is skipped, so a later resend is no
      // longer stopped by that status.
      if (processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.PrintBlockedByERP))
      {
        processor.ProcessorData.LogDocumentService.RemoveAllLogStatusByLogDocId(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.PrintBlockedByERP);
        return;
      }

      // Looks up the NFeSend process linked to the Authorized status; it is passed to
      // GetFormsProcessorVO together with the current processor.
      NewProcessVO authorizedProcess = processor.ProcessorData.ProcessService.GetProcess(
          processor.ProcessorData.LogDocID, ProcessorEnum.NFeSend, LogDocumentStatusEnum.Authorized);

      var outputConnections = GetFormsConnection(processor);

      foreach (FormConnectionVO outputConnectionVO in outputConnections)
      {
        if (outputConnectionVO == null)
          return;

        string strError = string.Empty;
        FormsProcessorVO newFormsProcessor = ReceiveManager.GetFormsProcessorVO(authorizedProcess, processor, outputConnectionVO, ref strError, true, isContingency);

        if (newFormsProcessor == null)
          return;

        // Each reprint logs Printed with a reprint message and always uses the -imp.xml suffix,
        // whatever the emission type.
        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Printed, Messages.BaseDocumentQueueReprint, StatusMessages.Sucesso, sameTransactionMethods);
        var newProcessVO = ReceiveManager.GetNewProcessVO(outputConnectionVO, ProcessorEnum.FormsSend, processor);

        newProcessVO.InputFileName = Path.GetFileNameWithoutExtension(newProcessVO.InputFileName) + "-imp.xml";
        newFormsProcessor.InputFileName = newProcessVO.InputFileName;


        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcessVO));
        ERPManager.CreatePrintIntegrationProcess(job.FileIntegration, true, 1, newProcessVO, sameTransactionMethods);
        processor.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        newFormsProcessor.ProcessID = newProcessVO.ProcessID;

        var formsProcessor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.FormsSend, newFormsProcessor);
        FormsLotManager.Instance.EnqueueProcessor(formsProcessor);
      }
    }

    public void Recovery(Exception ex)
    {

    }

    /// <summary>
    /// Explicit interface implementation, so Name is reachable only through IProcessor.
    /// </summary>
    string IProcessor.Name
    {
      get
      {
        return "NFeSend";
      }
    }

    /// <summary>
    /// Polls the Pix service for the document's Pix record while its status is EmProcessamento. On
    /// Processed with a return XML, it adds qrcode and copiacola elements under pix/dados of the
    /// process ExtraDoc. Nothing happens when ExtraDoc has no &lt;pix&gt; tag.
    /// </summary>
    private static void CheckPixInfo(NewProcessVO pixProcessor)
    {
      IPixService service = (IPixService)ConnectorServiceFactory.Instance.GetService(ServiceConst.PixService);

      if (pixProcessor.ExtraDoc.Contains("<pix>"))
      {
        var pixVO = new eFormsClass.Pix.PixVO();
        // The loop runs only while the status equals EmProcessamento, so whether the first poll
        // happens depends on the initial status of a new PixVO. A null result, extractor-processed
        // or failure stops it, and so does any other status, through the loop condition.
        while (pixVO?.ProcessStatus == eFormsClass.Pix.PixStatusEnum.EmProcessamento)
        {
          _log.Debug("Buscando retorno do pix para a chave: " + pixProcessor.DocumentKey);
          pixVO = service.GetPix(pixProcessor.DocumentKey.RemoveDocumentKeyPrefix());

          _log.Debug($"Status retornado : pixVO : {pixVO == null}  Desc: {pixVO?.ProcessStatus.GetDescription()} Hash: {pixVO?.ProcessStatus.GetHashCode()}" + " para chave " + pixProcessor?.DocumentKey);

          //Se não retornou status, manter em processamento.
          if (pixVO == null || pixVO.ProcessStatus == eFormsClass.Pix.PixStatusEnum.ProcessadoPeloExtrator || pixVO.ProcessStatus == eFormsClass.Pix.PixStatusEnum.Falha)
          {
            break;
          }
          else if (!string.IsNullOrEmpty(pixVO.retXml) && pixVO?.ProcessStatus == eFormsClass.Pix.PixStatusEnum.Processado)
          {
            // Adiciona informações de pix no extradoc somente se o Base autorizar
            var extraDocPix = XDocument.Parse(pixProcessor.ExtraDoc);
            // The root must contain pix with a dados child; otherwise Element returns null and Add
            // throws.
            extraDocPix.Root.Element("pix").Element("dados").Add(
                                new XElement("qrcode", pixVO!.QrCode));
            extraDocPix.Root.Element("pix").Element("dados").Add(
                                new XElement("copiacola", pixVO!.CopiaCola));
            // ExtraDoc is replaced with the serialized document, which the caller then copies to
            // the EPEC print processor.
            pixProcessor.ExtraDoc = extraDocPix.ToString();
            _log.Debug("Informações do pix adicionadas com sucesso ao extradoc para impressão de EPEC. " + pixProcessor.DocumentKey);
            break;
          }
        }
      }
    }
  }
}
