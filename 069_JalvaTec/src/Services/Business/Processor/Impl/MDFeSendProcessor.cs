/*
 * Screens batches of MDF-e send processors and hands the ones still pending to the job's send
 * thread. For each processor it loads the XML if missing and reads the emission and environment
 * tags. It then runs a licence check and optional schema validation, and checks the document's
 * recorded statuses. Each outcome either closes the process (finalized, errored, consult or
 * integration process created) or leaves it in the list. Every processor gathers its database
 * writes in its own DAO list, which InvokeDAOMethods flushes. Closed processors are dropped by
 * LogDocID after the loop, and the rest get MDF-e control fields before being queued.
 */
using log4net;
using JalvaTec.Services.Business.TorrelioJob;
using Oblato.Parser;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.ContingencySeries;
using JalvaTec.eForms.Services.Business.MDFeControl;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Validator.Strategy.XML;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.License.VO.Enum;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Parser.TXT;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processor for MDF-e sending; the instance path (Process) only wraps the static batch logic,
    /// so all real work runs through static members shared by every instance.
    /// </summary>
    public class MDFeSendProcessor : AbstractProcessor, IProcessor
    {
        // Instancias compartilhadas entre Threads
        private static Oblato.Parser.XmlManipulation _xmap = new Oblato.Parser.XmlManipulation();
        /// <summary>
        /// Resolved once from the connector service factory at type initialization and used to
        /// check whether a contingency series is registered for the issuer and series.
        /// </summary>
        private static IContingencySeriesService _contingencySeriesService = (IContingencySeriesService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ContingencySeries);
        private static IMDFeControlService _mdfeControlService = (IMDFeControlService)ConnectorServiceFactory.Instance.GetService(ServiceConst.MDFeControlService);

        /// <summary>
        /// Writes to the send log; shared by all threads like the other static fields.
        /// </summary>
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendLog);

        public MDFeSendProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        /// <summary>
        /// Precondition: processors must contain at least one element, because the job is read from
        /// the first element and then used for every processor in the batch. The list is modified
        /// in place: entries whose LogDocID lands in removeProcs are removed, and the survivors are
        /// passed on to a send thread.
        /// </summary>
        public static void ProcessList(List<IProcessor> processors)
        {
            TorrelioMDFeJobVO job = (TorrelioMDFeJobVO)processors[0].ProcessorData.TorrelioJob;
            // Collects LogDocIDs, not process IDs, of processors closed here; the final RemoveAll
            // drops every list entry with a matching LogDocID.
            List<long> removeProcs = new List<long>();
            foreach (IProcessor processor in processors)
            {
                // Recreated per processor so queued writes for one document are never flushed with
                // another document's writes.
                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

                MDFeProcessorVO procVO = (MDFeProcessorVO)processor.ProcessorData;
                // The XML is loaded lazily from the stored process; ExtraDoc is only filled when
                // it is also empty, so a value already on the VO is kept.
                if (string.IsNullOrEmpty(procVO.eXml))
                {
                    _log.DebugFormat("Buscando o xml do processo {0}, pois está em branco.", procVO.ProcessID);

                    NewProcessVO procData = procVO.ProcessService.GetProcess(procVO.ProcessID);
                    procVO.eXml = procData.Document;

                    if (string.IsNullOrEmpty(procVO.ExtraDoc))
                    {
                        procVO.ExtraDoc = procData.ExtraDoc;
                    }
                }

                string tpEmis;

                try
                {
                    // If reading the tag throws, tpEmis falls back to the single character at
                    // index 34 of the document key with its prefix removed.
                    tpEmis = _xmap.TagSeek(procVO.eXml, "tpEmis");
                }
                catch
                {
                    tpEmis = procVO.DocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1);
                }

                string cnpjEmitente = DocKeyHelper.GetCNPJFromDocumentKey(procVO.DocumentKey);
                string serieDocumento = DocKeyHelper.GetSerieFromDocumentKey(procVO.DocumentKey);
                // Read without a fallback, unlike tpEmis; the licence check below only runs when
                // this equals "1".
                string tpAmb = _xmap.TagSeek(procVO.eXml, "tpAmb");

                // The licence is only checked when tpAmb is "1". On failure the process is marked
                // Processed (not Error) and the document status is left untouched. Any items
                // VerifyLicense queued go out in the same flush.
                if (tpAmb == "1" && !VerifyLicense(procVO, cnpjEmitente, ProductCode.MDFe, sameTransactionMethods))
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, procVO.ProcessID, NewProcessStatus.Processed));
                    procVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    removeProcs.Add(procVO.LogDocID);
                    continue;
                }

                // A true job flag always wins; only when the job flag is false does the global
                // setting decide. Example: job false, global true gives true; job true, global
                // false gives true.
                bool validateSchemasDocumentsBeforeSend = !job.ValidateSchemasDocumentsBeforeSend ? GeneralSettings.Instance.GeneralSettingsConfig.UseValidateSchemasDocumentsBeforeSend : job.ValidateSchemasDocumentsBeforeSend;

                // The validator receives xdoc.ToString(), which is the re-serialised tree without
                // the XML declaration, not the raw eXml string.
                XDocument xdoc = XDocument.Parse(procVO.eXml);

                if (validateSchemasDocumentsBeforeSend)
                {
                    // On failure ValidateSchemaXML has already queued the SchemaFail status, the
                    // integration process and a Rejected statistic; here the process and document
                    // are closed in the same flush.
                    if (!ValidateSchemaXML(xdoc.ToString(), processor, _log, sameTransactionMethods))
                    {
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, procVO.ProcessID, NewProcessStatus.Processed));
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, procVO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                        procVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                        removeProcs.Add(procVO.LogDocID);
                        continue;
                    }
                }

                // This status history drives every branch below; it is read once, so statuses
                // queued later in this iteration are not in it.
                List<LogDocumentStatusEnum> logDocStatus = procVO.LogDocumentService.FindAllLogDocumentStatusEnum(procVO.LogDocID);

                // Empty means no rule has fired. Later checks overwrite both values, so the last
                // matching rule wins. Example: a key with an all-zero CNPJ (Rule10) whose document
                // was also aborted ends with Rule17 and EnviandoCancelamento.
                ProcessorEnum errorResult = ProcessorEnum.Empty;
                Messages messageResult = Messages.LoteProcessadoDescricao;

                // Set when the document was already authorized, cancelled or closed; it stops the
                // contingency and abort checks from running.
                bool continueProcess = false;

                // A blank issuer CNPJ from the key, or one made only of '0' characters such as
                // "00000000000000", fires Rule10.
                if (string.IsNullOrWhiteSpace(cnpjEmitente) || cnpjEmitente.All(c => c == '0'))
                {
                    _log.DebugFormat("Documento com chave inválida {0}", procVO.DocumentKey);
                    messageResult = Messages.CNPJEmitenteInvalido;
                    errorResult = ProcessorEnum.IntegrationSendRule10;
                }

                // Reprint path: the job treats resends as reprints but not as final integration,
                // and the document was authorized or already has a processed FormsSend process,
                // and was never cancelled or nullified. This branch never consults errorResult, so
                // a Rule10 set above is not reported here.
                if (((TORRELIOEletronicJobVO)processor.ProcessorData.TorrelioJob).HandleResentDocumentAsReprint &&
                    !((TORRELIOEletronicJobVO)processor.ProcessorData.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration &&
                    (logDocStatus.Contains(LogDocumentStatusEnum.Authorized) || procVO.ProcessService.HasProcess(processor.ProcessorData.LogDocID, ProcessorEnum.FormsSend, NewProcessStatus.Processed)) &&
                    !logDocStatus.Contains(LogDocumentStatusEnum.Cancelled) &&
                    !logDocStatus.Contains(LogDocumentStatusEnum.Nullify))
                {
                    // Queues a new print from the authorized send process; afterwards the document
                    // is finalized and the process marked Processed rather than Error.
                    CreateFormsProcessToDocumentsAlreadyPrinted(processor, job, sameTransactionMethods);

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, procVO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, procVO.ProcessID, NewProcessStatus.Processed));
                    procVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    removeProcs.Add(procVO.LogDocID);
                }
                else
                {
                    // Resent by the ERP after reaching a final status: a Failed status is queued
                    // first in both sub-branches.
                    if (logDocStatus.Contains(LogDocumentStatusEnum.Authorized) ||
                        logDocStatus.Contains(LogDocumentStatusEnum.Cancelled) ||
                        logDocStatus.Contains(LogDocumentStatusEnum.Closed))
                    {
                        _log.DebugFormat("MDF-e: {0} - reenviado pelo ERP", procVO.DocumentKey);
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Failed, sameTransactionMethods);

                        // With final-integration handling, the resend is answered by a consult
                        // process instead of an error integration. The document is finalized, the
                        // process set to Error, the queue flushed, and the LogDocID removed.
                        if (((TORRELIOEletronicJobVO)processor.ProcessorData.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                        {
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessorData.ProcessID, NewProcessStatus.Error));

                            ProcessManager.CreateConsultProcess(processor.ProcessorData, ProcessorEnum.MDFeConsult, "1", sameTransactionMethods);

                            MessagesManager.AddLogMessage(processor, Messages.IESincronizacaoDescricao, StatusMessages.Erro, sameTransactionMethods);

                            processor.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                            _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", processor.ProcessorData.DocumentKey);

                            removeProcs.Add(processor.ProcessorData.LogDocID);
                        }
                        else
                        {
                            // Without final-integration handling, the resend is reported through
                            // the shared error path below as Rule15.
                            messageResult = Messages.IESincronizacaoDescricao;
                            errorResult = ProcessorEnum.IntegrationSendRule15;
                        }

                        continueProcess = true;
                    }

                    if (!continueProcess)
                    {
                        // && binds tighter than ||, so this reads: automatic return generation, or
                        // automatic send generation without reusing the normal series and number.
                        if (job.AutomateContingencyDocumentsGenerationReturn ||
                            job.AutomateContingencyDocumentsGenerationSend && !job.ReuseSerieAndNDocNormal)
                        {
                            // Defaults to true, so the series is only actually looked up when
                            // tpEmis is "1". Example: tpEmis "2" leaves existsSerie true and no
                            // Rule16.
                            bool existsSerie = true;

                            if (tpEmis == "1" &&
                                (job.AutomateContingencyDocumentsGenerationReturn ||
                                job.AutomateContingencyDocumentsGenerationSend && !job.ReuseSerieAndNDocNormal))
                            {
                                List<ContingencySeriesEmissionType> emissionTypes = new List<ContingencySeriesEmissionType>();
                                emissionTypes.Add(ContingencySeriesEmissionType.All);
                                emissionTypes.Add(ContingencySeriesEmissionType.Contingencia);
                                // serieDocumento must parse as a 16-bit integer, otherwise
                                // Convert.ToInt16 throws. Only series registered for all emission
                                // types or for contingency are accepted.
                                existsSerie = _contingencySeriesService.ExistsContingencySerie(cnpjEmitente, ContingencySeriesType.MDFe, System.Convert.ToInt16(serieDocumento), true, emissionTypes);
                            }

                            if (!existsSerie)
                            {
                                _log.DebugFormat("Série de contingência não cadastrada para o documento: {0}", procVO.DocumentKey);
                                messageResult = Messages.IESeriesContigenciaDescricao;
                                errorResult = ProcessorEnum.IntegrationSendRule16;
                            }
                        }

                        // Runs after the series check, so an aborted document reports Rule17 even
                        // if Rule16 also matched.
                        if (logDocStatus.Contains(LogDocumentStatusEnum.ReturnAborted) ||
                            logDocStatus.Contains(LogDocumentStatusEnum.SendAborted))
                        {
                            _log.DebugFormat("Documento já abortado: {0}", procVO.DocumentKey);
                            messageResult = Messages.EnviandoCancelamento;
                            errorResult = ProcessorEnum.IntegrationSendRule17;
                        }
                    }

                    // Shared error path: Rule16 also sets the Blocked status; every other rule
                    // only logs the message. The document is then finalized, the process set to
                    // Error, and a NotProcessed ERP integration process carrying the rule is
                    // queued.
                    if (errorResult != ProcessorEnum.Empty)
                    {
                        if (errorResult == ProcessorEnum.IntegrationSendRule16)
                            MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Blocked, messageResult, StatusMessages.Erro, sameTransactionMethods);
                        else
                            MessagesManager.AddLogMessage(processor, messageResult, StatusMessages.Erro, sameTransactionMethods);

                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, procVO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, procVO.ProcessID, NewProcessStatus.Error));

                        ERPManager.CreateIntegrationProcess(processor.ProcessorData, errorResult, sameTransactionMethods, NewProcessStatus.NotProcessed);
                        procVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                        removeProcs.Add(procVO.LogDocID);

                        // The control-register removal is queued after the first flush and written
                        // by the second InvokeDAOMethods call on the same list.
                        CheckToRemoveMdfeControlRegister(procVO, job, sameTransactionMethods);

                        procVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    }
                    else
                    {
                        // No rule fired: the processor stays in the list and is handed to the send
                        // thread after the loop.
                        _log.DebugFormat("Criando processo de envio MDFe para o documento: {0} - processo: {1}", procVO.DocumentKey, procVO.ProcessID);

                        // Processso de impressão para contingência
                        if (tpEmis == "2" && GeneralSettings.Instance.GeneralSettingsConfig.PrintDocWithContingencyEmissionType)
                        {
                            _log.Debug("Entrou na verificação.");
                            // Contingency printing happens before sending, and only for tpEmis "2"
                            // when the global print-in-contingency setting is on.
                            CreateFormsProcess(processor, logDocStatus, job, sameTransactionMethods, tpEmis);
                        }

                        // Atualiza a data de emissão do documento quando o documento foi liberado por validação manual de erros
                        if (!continueProcess && logDocStatus.Contains(LogDocumentStatusEnum.Rejected, LogDocumentStatusEnum.Rejected999, LogDocumentStatusEnum.SchemaFail))
                        {
                            // dhEmi from the current XML is parsed with Convert.ToDateTime.
                            // SetEmissionDate writes immediately instead of being queued, so it is
                            // not part of the flush below.
                            DateTime emissionDate = System.Convert.ToDateTime(XDocument.Parse(processor.ProcessorData.eXml).FindElement("dhEmi").ValueOrDefault());
                            procVO.LogDocumentService.SetEmissionDate(procVO.LogDocID, emissionDate);
                            CheckToRemoveMdfeControlRegister(procVO, job, sameTransactionMethods);
                        }

                        // DateTime.MinValue marks "not yet queued"; a document reprocessed later
                        // keeps its original queue start time.
                        if (procVO.StartDateInSendQueue == DateTime.MinValue)
                            procVO.StartDateInSendQueue = DateTime.Now;

                        procVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    }
                }
            }

            // Drops every processor closed above, matched by LogDocID.
            processors.RemoveAll(pro => removeProcs.Contains(pro.ProcessorData.LogDocID));

            // Control fields are read from each surviving processor's XML before it is handed to
            // the send thread.
            foreach (IProcessor sendProcessor in processors)
            {
                ((MDFeProcessorVO)sendProcessor.ProcessorData).MdfeControl = MDFeControlHelper.GetMdfeControlFieldsFromXml(sendProcessor);
            }

            if (processors.Count > 0)
            {
                // The send thread is chosen from the first remaining processor only, and it
                // receives the whole remaining list.
                job.GetMDFeSendThread((MDFeProcessorVO)processors[0].ProcessorData).AddProcessorsList(processors);
            }
        }

        /// <summary>
        /// Two-stage check, and true is returned only if both pass. The whole document is checked
        /// against mdfe_v&lt;CabSynchronous&gt;.xsd under
        /// ConnectorFolder\schemas\mdfe\&lt;CabSynchronous&gt;. Example: CabSynchronous "3.00"
        /// gives folder ...\schemas\mdfe\3.00 and file mdfe_v3.00.xsd. The element for the declared
        /// modal is then checked against its own schema. Either failure queues the SchemaFail
        /// status, the integration processes, the finalized status and a Rejected statistic onto
        /// the caller's list.
        /// </summary>
        private static bool ValidateSchemaXML(string xml, IProcessor processor, ILog log, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            MdfeConnectionVO outputConn = (MdfeConnectionVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

            string path = RegConfig.Instance.ConnectorFolder + "\\schemas\\mdfe\\" + outputConn.CabSynchronous;
            string schemaFile = "mdfe_v" + outputConn.CabSynchronous + ".xsd";

            bool schemaValido = false;

            if (SchemaValidationManager.GetInstance().ValidateSchema(path, xml, schemaFile, null))
            {
                XDocument doc = XDocument.Parse(xml);
                string xmlModalMDFe = string.Empty;

                // Picks the modal element and its schema by the modal tag. Example: "2" checks the
                // aereo element against mdfeModalAereo_v3.00.xsd. Any other value, or a missing
                // element, leaves xmlModalMDFe empty, and the else branch treats that as a schema
                // failure.
                switch (doc.FindElement("modal").ValueOrDefault())
                {
                    case "1":
                        xmlModalMDFe = doc.FindElement("rodo")?.ToString();
                        schemaFile = "mdfeModalRodoviario_v" + outputConn.CabSynchronous + ".xsd";
                        break;
                    case "2":
                        xmlModalMDFe = doc.FindElement("aereo")?.ToString();
                        schemaFile = "mdfeModalAereo_v" + outputConn.CabSynchronous + ".xsd";
                        break;
                    case "3":
                        xmlModalMDFe = doc.FindElement("aquav")?.ToString();
                        schemaFile = "mdfeModalAquaviario_v" + outputConn.CabSynchronous + ".xsd";
                        break;
                    case "4":
                        xmlModalMDFe = doc.FindElement("ferrov")?.ToString();
                        schemaFile = "mdfeModalFerroviario_v" + outputConn.CabSynchronous + ".xsd";
                        break;
                }

                if (!string.IsNullOrWhiteSpace(xmlModalMDFe) && SchemaValidationManager.GetInstance().ValidateSchema(path, xmlModalMDFe, schemaFile, null))
                {
                    log.DebugFormat("Documento {0} com schema válido", processor.ProcessorData.DocumentKey);
                    MessagesManager.InsertLogMessage(processor, Messages.SchemaValidadoComSucesso, StatusMessages.Sucesso);

                    schemaValido = true;
                }
                else
                {
                    int messageId = 215;

                    log.DebugFormat("Documento {0} com schema inválido", processor.ProcessorData.DocumentKey);
                    // InsertLogMessage takes no DAO list, so this message is written on its own,
                    // while AddLogMessageAndStatus queues the SchemaFail status for the caller's
                    // flush.
                    MessagesManager.InsertLogMessage(processor, Messages.DocumentoSalvoDataBase, StatusMessages.Erro);
                    MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SchemaFail, MessageFactoryType.MDFe, StatusMessages.Erro, messageId, sameTransactionMethods);

                    CreateERPIntegrationProcessForSchemaFail(processor, sameTransactionMethods, log);

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    // The statistic uses the original xml text and the output connection's ambient
                    // type, and is queued as Rejected.
                    StatisticsItemVO statistics = new StatisticsItemVO(xml, processor.ProcessorData.DocumentKey, StatisticsStatus.Rejected, false, StatisticsDocumentType.Saida, processor.ProcessorData.TorrelioJob, outputConn.AmbientType);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statistics));

                    schemaValido = false;
                }
            }
            else
            {
                int messageId = 215;

                log.DebugFormat("Documento {0} com schema inválido", processor.ProcessorData.DocumentKey);
                MessagesManager.InsertLogMessage(processor, Messages.DocumentoSalvoDataBase, StatusMessages.Erro);

                string description = string.Empty;
                // When the main schema fails, a second validator is run only to name the first
                // invalid element in the message. Its schema is taken from the subdirectory of
                // path that sorts last in descending order.
                XmlValidation validator = new XmlNFeEventValidation();
                validator.Content = xml;
                validator.SchemaPath = Path.Combine(Directory.GetDirectories(path).OrderByDescending(x => x).First(), schemaFile);
                try
                {
                    validator.Validate();

                    // Any exception, whether from validation or from reading the first reported
                    // error, makes the exception's own message the description instead.
                    description = $"{MessageFactory.MDFe.GetMessage(messageId)} (Elemento inválido {validator.Result.GetErrors().FirstOrDefault().Element.FullPath})";
                }
                catch (Exception ex)
                {
                    description = ex.Message;
                }

                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SchemaFail, MessageFactoryType.MDFe, StatusMessages.Erro, messageId, sameTransactionMethods, description);

                CreateERPIntegrationProcessForSchemaFail(processor, sameTransactionMethods, log);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                StatisticsItemVO statistics = new StatisticsItemVO(xml, processor.ProcessorData.DocumentKey, StatisticsStatus.Rejected, false, StatisticsDocumentType.Saida, processor.ProcessorData.TorrelioJob, outputConn.AmbientType);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statistics));

                schemaValido = false;
            }

            return schemaValido;
        }

        /// <summary>
        /// Always queues a schema-fail integration process. When the job has a file integration and
        /// the flag for error integration on schema failure is set, it also reparses the original
        /// text input. If that parse yields no XML data, a conversion-errors integration process is
        /// queued as well. Errors in that extra step are only logged, so the schema-fail flow goes
        /// on.
        /// </summary>
        private static void CreateERPIntegrationProcessForSchemaFail(IProcessor sendProcessor, List<DAOMethodInvocationItem> sameTransactionMethods, ILog log)
        {
            ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationSendSchemaFail, sameTransactionMethods, NewProcessStatus.NotProcessed);

            if (!string.IsNullOrEmpty(((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).FileIntegration) && ((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).GenerateErrorIntegrationOnSchemaFail)
            {
                try
                {
                    NewProcessVO newProcessVO = sendProcessor.ProcessorData.ProcessService.GetProcessWithoutLogDocument(sendProcessor.ProcessorData.RegistryProcessID);

                    TXTParser parser = new TXTParser();
                    parser.TorrelioJob = sendProcessor.ProcessorData.TorrelioJob;
                    parser.Document = newProcessVO.OriginalDocument;
                    // The input file name is passed lower-cased to the parser.
                    parser.DocumentPath = newProcessVO.InputFileName.ToLower();
                    parser.ValidateSendDocuments = true;

                    // If the original document ends with the job's final tag (ignoring trailing
                    // whitespace), everything from the tag's last occurrence on is cut off.
                    // Example: "DATA\nEND  " with tag "END" becomes "DATA\n".
                    if (!string.IsNullOrEmpty(sendProcessor.ProcessorData.TorrelioJob.FileFinalTag))
                        if (newProcessVO.OriginalDocument.TrimEnd().EndsWith(sendProcessor.ProcessorData.TorrelioJob.FileFinalTag))
                            parser.Document = newProcessVO.OriginalDocument.Remove(newProcessVO.OriginalDocument.LastIndexOf(sendProcessor.ProcessorData.TorrelioJob.FileFinalTag));
                    parser.Parser();

                    if (parser.xmlData.Count == 0)
                    {
                        log.DebugFormat("Criando processo de integração de erros do documento: {0}", sendProcessor.ProcessorData.DocumentKey);

                        ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema,
                            sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Erro criando processo de integração de erros do documento: {0} - Detalhes: {1}", sendProcessor.ProcessorData.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                }
            }
        }

        #region Methods of AbstractProcessor

        /// <summary>
        /// Runs the batch logic on a one-element list. A DataBaseException is stored on the data
        /// and the processor is requeued at the front of its queue; any other exception propagates
        /// to the caller.
        /// </summary>
        public void Process()
        {
            try
            {
                List<IProcessor> procList = new List<IProcessor>();
                procList.Add(this);

                ProcessList(procList);
            }
            catch (DataBaseException ex)
            {
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Gathers form output connections. For a link group with members, each Form-type member
        /// contributes the connection matched by the additional-data XML, or the member's own
        /// connection when no match is found. The job's top-level component is added too if it is
        /// itself a Form connection. With two Form members and a match, the matched connection
        /// appears twice. The result is empty when nothing qualifies.
        /// </summary>
        private static List<FormConnectionVO> GetFormsConnection(IProcessor processor)
        {
            List<FormConnectionVO> retList = new List<FormConnectionVO>();

            if (processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (var item in ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (item.OutputConnection.ConnectionType == OutputConnectionType.Form)
                    {
                        FormConnectionVO connection = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(processor.ProcessorData.AddDataXml);
                        connection = connection ?? (FormConnectionVO)item.OutputConnection;
                        retList.Add(connection);
                    }
                }
            }

            if (processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
                retList.Add((FormConnectionVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection);

            return retList.Count >= 1 ? retList : new List<FormConnectionVO>();
        }

        /// <summary>
        /// Creates contingency print processes. A NaoImprimirDocumento tag in the additional data
        /// skips silently. BloquearImpressao skips after writing a PrintBlockedByERP status
        /// immediately.
        /// </summary>
        private static void CreateFormsProcess(IProcessor processor, List<LogDocumentStatusEnum> documentStatus, TorrelioMDFeJobVO job, List<DAOMethodInvocationItem> sameTransactionMethods, string tpEmis)
        {
            if (processor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                return;

            if (processor.ProcessorData.AddDataXml.InvariantContains("<BloquearImpressao"))
            {
                _log.DebugFormat("O documento {0} não será impresso pois possui a tag BloquearImpressao nos dados adicionais", processor.ProcessorData.DocumentKey);
                MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintBlockedByERP, Messages.AbortandoEnvioDPEC, StatusMessages.Sucesso);
                return;
            }

            foreach (FormConnectionVO formsConnection in GetFormsConnection(processor))
            {
                #region Validations

                if (formsConnection == null) return;
                // documentStatus is the list read before this call, so a PrintedInMDFeContingency
                // status queued for one connection does not stop the next connection in the same
                // loop.
                if (documentStatus.Contains(LogDocumentStatusEnum.PrintedInMDFeContingency)) return;

                // Only this check skips a single connection; the null, status and null-VO checks
                // end the whole method.
                if (tpEmis.IsIn("2") && job.UseDirectPrintConfigFromOutputConn && !formsConnection.Print)
                {
                    continue;
                }

                #endregion Validations

                string newDocument = string.Empty;

                FormsProcessorVO newProcVO = ReceiveManager.GetFormsProcessorVO(processor, formsConnection, ref newDocument, true, true);

                if (newProcVO == null)
                    return;

                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintedInMDFeContingency, Messages.RecebimentoSucessoDescricao, StatusMessages.Sucesso, sameTransactionMethods);

                NewProcessVO newProc = ReceiveManager.GetNewProcessVO(formsConnection, ProcessorEnum.FormsSend, processor);
                // The print process name reuses the source name without its extension plus
                // "-imp.xml". Example: "mdfe123.txt" becomes "mdfe123-imp.xml".
                newProc.InputFileName = Path.GetFileNameWithoutExtension(newProc.InputFileName) + "-imp.xml";
                newProcVO.InputFileName = newProc.InputFileName;

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProc));

                // Insert Integration Exit Impression
                ERPManager.CreatePrintIntegrationProcess(job.FileIntegration, true, 1, newProc, sameTransactionMethods);

                // Flushes everything queued so far, including the caller's items, before the
                // process ID is copied from newProc and the forms processor is enqueued.
                processor.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                newProcVO.ProcessID = newProc.ProcessID;
                IProcessor formsProcessor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.FormsSend, newProcVO);
                FormsLotManager.Instance.EnqueueProcessor(formsProcessor);
            }
        }

        /// <summary>
        /// Only acts when the job waits for pending cancel or close events. The removal is queued
        /// when a list is given and written directly otherwise; both callers in this class pass
        /// their non-null list.
        /// </summary>
        private static void CheckToRemoveMdfeControlRegister(MDFeProcessorVO processor, TorrelioMDFeJobVO job, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (job.WaitPendingCancOrCloseEvents)
            {
                if (sameTransactionMethods != null)
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveFromTBMdfeControl, processor.LogDocID));
                }
                else
                {
                    processor.MdfeControlService.Remove(processor.LogDocID);
                }
            }
        }

        /// <summary>
        /// Reprints an already authorized document. An existing PrintBlockedByERP status is only
        /// cleared, with no print. Otherwise forms processes are built from the authorized MDFeSend
        /// process with a Printed status. Unlike CreateFormsProcess there is no BloquearImpressao
        /// or contingency-status check.
        /// </summary>
        private static void CreateFormsProcessToDocumentsAlreadyPrinted(IProcessor processor, TorrelioMDFeJobVO job, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (processor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                return;

            if (processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.PrintBlockedByERP))
            {
                // Runs directly on the log-document service, not through the DAO list, so the
                // status is removed before the caller's flush.
                processor.ProcessorData.LogDocumentService.RemoveAllLogStatusByLogDocId(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.PrintBlockedByERP);
            }
            else
            {
                // The authorized send process is looked up once and used as the source for every
                // form connection's print.
                NewProcessVO autorizacaoProc = processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.LogDocID, ProcessorEnum.MDFeSend, LogDocumentStatusEnum.Authorized);

                foreach (FormConnectionVO formsConnection in GetFormsConnection(processor))
                {
                    #region Validations

                    if (formsConnection == null) return;

                    #endregion Validations

                    string newDocument = string.Empty;

                    FormsProcessorVO newProcVO = ReceiveManager.GetFormsProcessorVO(autorizacaoProc, processor, formsConnection, ref newDocument, true, true);

                    if (newProcVO == null)
                        return;

                    MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Printed, Messages.DocumentoEnviadoImpressaoContingenciaFSDA, StatusMessages.Sucesso, sameTransactionMethods, null);

                    NewProcessVO newProc = ReceiveManager.GetNewProcessVO(formsConnection, ProcessorEnum.FormsSend, processor);
                    newProc.InputFileName = Path.GetFileNameWithoutExtension(newProc.InputFileName) + "-imp.xml";
                    newProcVO.InputFileName = newProc.InputFileName;

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProc));

                    // Insert Integration Exit Impression
                    ERPManager.CreatePrintIntegrationProcess(job.FileIntegration, true, 1, newProc, sameTransactionMethods);

                    // The flush must come before the process ID is copied from newProc, so the
                    // queued AddProcess item is invoked first.
                    processor.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    newProcVO.ProcessID = newProc.ProcessID;
                    IProcessor formsProcessor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.FormsSend, newProcVO);
                    FormsLotManager.Instance.EnqueueProcessor(formsProcessor);
                }
            }
        }

        #endregion Methods of AbstractProcessor

        /// <summary>
        /// Does nothing; database failures are handled inside Process by requeueing.
        /// </summary>
        public void Recovery(Exception ex)
        {
        }

        /// <summary>
        /// Fixed name reported through the interface, independent of any processor data.
        /// </summary>
        string IProcessor.Name
        {
            get { return "MDFeSend"; }
        }
    }
}
