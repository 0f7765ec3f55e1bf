/*
 * Nullifies a range of NF-e numbers for one queued process. Process allows a run only when more
 * than 30 seconds have passed since the processor's last run; otherwise it puts itself back on the
 * queue. Nullify reads the range from the process XML and uses GetDocuments to find or create a
 * log document for each number, recording each id in a dictionary keyed by the 9-digit zero-padded
 * number. It can validate the schema, stops early for a single number whose document is already
 * authorized or closed, and then calls the nullify web service. Most outcomes are queued as DAO
 * items in one list and run together near the end; cold-storage processors are queued and files
 * written only after that. Recovery marks the process as errored when an NFeException occurs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using LogFactory = JalvaTec.Util.Log.LogFactory;
using StatisticsItemVO = JalvaTec.eForms.Services.Business.Statistics.StatisticsItemVO;
using StatisticsStatus = JalvaTec.eForms.Services.Business.Statistics.StatisticsStatus;

namespace JalvaTec.Services.Business.Processor.Impl
{
    public class NFeNullifyProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of the base _processorVO. It is assigned at the start of Process and read by
        /// every other method.
        /// </summary>
        private NFeProcessorVO _processor;
        /// <summary>
        /// NF-e output connection of the job's link component, assigned in Nullify.
        /// GenerateDocumentKey reads its uf, and the return-XML builders read its CabNullify and
        /// ambientType, so it must be set before either runs.
        /// </summary>
        private NfeConnectionVO _connection;

        public NFeNullifyProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        public void Process()
        {
            try
            {
                _processor = (NFeProcessorVO)_processorVO;

                // Throttle: the elapsed time is measured from the LastExecution stored on the
                // shared processor VO. For example, a run 12 seconds after the last one is put
                // back on the queue instead of calling the web service.
                var timeSpan = DateTime.Now.Subtract(_processor.LastExecution);
                if (timeSpan.TotalSeconds > 30)
                {
                    // LastExecution is stamped before Nullify runs, so the 30-second window starts
                    // even if Nullify later fails.
                    _processor.LastExecution = DateTime.Now;
                    Nullify();
                }
                else
                {
                    // The short sleep keeps a processor that is re-queued over and over from
                    // spinning the queue at full speed.
                    Thread.Sleep(10);
                    _processor.QueueManager.CanInuQueue.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // The database exception is stored for the queue manager. The processor goes to
                // the front of the queue, so it is the first to retry once the database is
                // reachable.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.CanInuQueue.EnqueueOnTop(this);
            }
        }

        private void Nullify()
        {
            // Collects the DAO calls for the main outcome. GetDocuments,
            // FinalizeNullifyDocumentAutorized and the MessagesManager Add* helpers append to it,
            // and it runs in a single InvokeDAOMethods call on each exit path.
            var daoList = new List<DAOMethodInvocationItem>();
            // Maps each cold-storage processor VO to the process queued for it. After the DAO
            // batch has run, each VO gets that process's id and is turned into a processor on the
            // cold queue.
            var processorForUpdateCold = new Dictionary<ProcessorVO, NewProcessVO>();
            var log = LogFactory.Instance.GetLogger(LogFactory.NullifyLog);
            // Log document id for each number in the range, keyed by the number padded to 9
            // digits. For example, number 45 is stored under "000000045". Every later lookup must
            // use the same padding.
            IDictionary<string, long> dicDocuments = new Dictionary<string, long>();
            var xmlHandler = new XmlManipulation();
            var processvo = _processor.ProcessService.GetProcess(_processor.ProcessID);

            List<string> documentKeyList = new List<string>();

            _connection = (NfeConnectionVO)_processorVO.TorrelioJob
                .TORRELIOLinkComponent.OutputConnection;

            // When the processor has no XML of its own, the stored process document is used as the
            // nullify request.
            if (string.IsNullOrEmpty(_processor.eXml))
                _processor.eXml = processvo.Document;

            // Convert.ToInt32 gives 0 for a null tag value and throws on text that is not numeric.
            // Both bounds come from the request XML.
            int firstDoc = Convert.ToInt32(xmlHandler.TagSeek(_processor.eXml, "nNFIni"));
            int lastDoc = Convert.ToInt32(xmlHandler.TagSeek(_processor.eXml, "nNFFin"));
            // The infInut Id attribute feeds GenerateDocumentKey, the fake and complete return
            // XMLs, and the name of the written file.
            string ID = xmlHandler.TagSeekAttribute(_processor.eXml, "infInut", "Id");

            // de and ate are the lower and upper bounds, whatever order they arrive in. For
            // example, nNFIni 10 and nNFFin 12 give de 10, ate 12 and amount 3.
            var de = firstDoc <= lastDoc ? firstDoc : lastDoc;
            var ate = firstDoc >= lastDoc ? firstDoc : lastDoc;
            var amount = ate - de + 1;

            // A reversed range is rejected before any log documents are created or the web service
            // is called. Status and messages are written straight to the database here, not
            // through daoList.
            if (firstDoc > lastDoc)
            {
                log.DebugFormat(
                    "Processo de inutilização finalizado com erro, pois a numeração da NF-e inicial estava maior que a numeração final da NF-e final - Processo: {0}",
                    _processor.ProcessID);


                MessagesManager.InsertLogMessage(
                    _processor.ProcessID,
                    _processor.LogDocID,
                    JalvaTec.eFormsMessages.Messages.NumeracaoInutilizacaoInicialMariorQueFinal,
                    JalvaTec.eFormsMessages.StatusMessages.Rejected
                );

                // In the central environment the rejection is recorded twice, once as
                // RejectedNullify and once as Rejected. Otherwise only Rejected is written.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    MessagesManager.InsertLogStatus(_processor.ProcessID, _processor.LogDocID, JalvaTec.eFormsMessages.Messages.NumeracaoInutilizacaoInicialMariorQueFinal.GetHashCode(), LogDocumentStatusEnum.RejectedNullify);
                    MessagesManager.InsertLogStatus(_processor.ProcessID, _processor.LogDocID, JalvaTec.eFormsMessages.Messages.NumeracaoInutilizacaoInicialMariorQueFinal.GetHashCode(), LogDocumentStatusEnum.Rejected);
                }
                else
                {
                    MessagesManager.InsertLogStatus(_processor.ProcessID, _processor.LogDocID, 10, LogDocumentStatusEnum.Rejected);
                }

                _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Error);
                _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);

                ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationNullifyRejected, NewProcessStatus.NotProcessed);
            }
            else
            {
                var torrelioJob = (TorrelioNfeJobVO)_processor.TorrelioJob;

                // Validation is on when either the job flag or the global setting is true. The
                // global setting is consulted only when the job flag is false.
                bool validateSchemasDocumentsBeforeSend = !torrelioJob.ValidateSchemasDocumentsBeforeSend ? GeneralSettings.Instance.GeneralSettingsConfig.UseValidateSchemasDocumentsBeforeSend : torrelioJob.ValidateSchemasDocumentsBeforeSend;

                var documentoIsValid = false;
                if (validateSchemasDocumentsBeforeSend)
                {
                    // The schema folder and the file name both carry the connection's CabReceipt
                    // value, so the validator is picked by that value.
                    var schemaDir = RegConfig.Instance.ConnectorFolder + "\\schemas\\nfe\\" + _connection.CabReceipt;
                    var schemaFile = $"inutNFe_v{_connection.CabReceipt}.xsd";

                    if (SchemaValidationManager.GetInstance().ValidateSchema(schemaDir, _processor.eXml, schemaFile))
                    {
                        documentoIsValid = true;
                        log.DebugFormat("Documento {0} com schema válido", _processor.DocumentKey);
                        // For a valid schema, GetDocuments also logs a "schema validated" message
                        // for each number. Sending continues below.
                        GetDocuments(ID, de, ate, dicDocuments, validateSchemasDocumentsBeforeSend, daoList, documentKeyList, documentoIsValid);
                    }
                    else
                    {
                        documentoIsValid = false;
                        log.DebugFormat("Documento {0} com schema inválido", _processor.DocumentKey);
                        // For an invalid schema, GetDocuments records status 215 for each number
                        // and runs the DAO list passed to it. The items added below are then run
                        // in a second batch.
                        GetDocuments(ID, de, ate, dicDocuments, validateSchemasDocumentsBeforeSend, daoList, documentKeyList, documentoIsValid);

                        ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationNullifyRejected, daoList, NewProcessStatus.NotProcessed);

                        var statisticsItemSchemError = new StatisticsItemVO(_processor.eXml,
                                                   processvo.DocumentKey,
                                                   StatisticsStatus.Rejected,
                                                   true,
                                                   eForms.Services.Business.Statistics.StatisticsDocumentType.Saida,
                                                   _processor.TorrelioJob,
                                                   _connection.ambientType);

                        daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.InsertOrUpdateStatisticsItem, statisticsItemSchemError));
                        // Every number in the range is marked Finalized. dicDocuments was filled
                        // by GetDocuments just above, so each padded key is present.
                        for (var i = de; i <= ate; i++) daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetDocumentStatus, dicDocuments[i.ToString().PadLeft(9, '0')], LogDocumentPendingStatusEnum.Finalized));
                        _processor.ProcessService.InvokeDAOMethods(daoList);
                        return;
                    }
                }

                // amount is the size of the normalized range and counts every number, including
                // numbers that already had a log document.
                log.DebugFormat("iniciando a inutlização de {0} documento(s) - processo: {1}", amount, _processor.ProcessID);

                // Without schema validation, documents are looked up or created only here, after
                // the log line. GetDocuments then logs a "sending nullify" message for each
                // number.
                if (!validateSchemasDocumentsBeforeSend) GetDocuments(ID, de, ate, dicDocuments, validateSchemasDocumentsBeforeSend, daoList, documentKeyList);

                // Single-number requests only: if that number's document is already authorized,
                // EPEC-authorized or an EPEC duplicate, nothing is sent. The request is rejected
                // with code 241, and the queued DAO items run before returning.
                if ((amount == 1) && (_processor.LogDocumentService.HasStatus(dicDocuments.First().Value, LogDocumentStatusEnum.Authorized,
                        LogDocumentStatusEnum.EPECAuthorized) || _processor.LogDocumentService.HasEpecDuplicated(dicDocuments.First().Value)))
                {
                    FinalizeNullifyDocumentAutorized(dicDocuments, log, daoList, processvo, ID);
                    _processor.ProcessService.InvokeDAOMethods(daoList);
                    return;
                }

                // A single number already nullified, cancelled or forbidden is checked against the
                // statuses of the processor's own LogDocID. CheckDocumentStatus returns true only
                // after it has written its own rejection, and returns false so that sending
                // continues.
                if (amount == 1 && _processor.LogDocumentService.HasStatus(dicDocuments.First().Value, LogDocumentStatusEnum.Nullify, LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Forbidden))
                {
                    var documentStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);
                    if (CheckDocumentStatus(documentStatus)) return;
                }

                string xmlRet;
                int cStat;

                try
                {
                    var logInut = LogFactory.Instance.GetLogger(LogFactory.WSParams);
                    logInut.DebugFormat("Parametros passados: {0}", _processor.eXml);
                    // A failed call, and also a reply without a numeric cStat (int.Parse throws),
                    // both end up in the catch below.
                    xmlRet = WSNFeManager.CallNullify(_connection, _processor.TorrelioJob.CertName, _processor.eXml);
                    logInut.DebugFormat("Retorno SEFAZ para a inutlização: {0}", xmlRet);
                    cStat = int.Parse(xmlHandler.TagSeek(xmlRet, "cStat"));
                }
                catch (Exception ex)
                {
                    WSNFeManager.VerifyTimeoutExceptionAlert(ex, "inutilização", _connection);

                    log.ErrorFormat("Erro solicitando inutilização - processo: {0} - Detalhes: {1}", _processor.ProcessID, HelperXml.FormatExceptionMsg(ex));

                    // Communication-error messages are written for each number only on the first
                    // attempt, not when the process is being reprocessed.
                    if (!_processor.ReProcess)
                    {
                        for (var i = de; i <= ate; i++)
                            MessagesManager.InsertLogMessage(
                                _processor.ProcessID,
                                dicDocuments[i.ToString().PadLeft(9, '0')],
                                JalvaTec.eFormsMessages.Messages.ErroComunicacaoServidorInutilizacao,
                                JalvaTec.eFormsMessages.StatusMessages.Rejected
                            );
                    }

                    // The failure is turned into an ordinary rejection: code 999 and a return XML
                    // built from the request. This sends it through the same error branch as a
                    // real rejection from the web service.
                    cStat = 999;
                    xmlRet = HelperXml.GetNullifyXmlERP(
                        _processor.eXml,
                        cStat,
                        DocumentType.NFe,
                        _connection.CabNullify,
                        _connection.ambientType.ToString()
                    );
                }

                // The description text is resolved from cStat and the return XML. It is reused in
                // the log line and in each document's status message.
                var descStat = HelperXml.GetDynamicMessage(new JalvaTec.eFormsMessages.NFeSendFactory(), cStat, String.Empty, xmlRet);

                log.DebugFormat("Processo de inutilização {0} - WS de inutlização retornou cStat {1} - {2}", _processor.ProcessID, cStat, descStat);

                var fileMethods = new List<MethodInvocationItem>();
                var removeProcessorForUpdateCold = true;
                var fixedNullifyProcess = false;

                // A 563 reply for numbers already nullified is rewritten as success. The return
                // XML is rebuilt for the key and the original range, and cStat becomes 102, so the
                // success branch below handles it.
                if (cStat.IsEqualsAny(563) && HelperXml.ValidateAlreadyNullifyDocument(xmlRet))
                {
                    log.DebugFormat("Ajustando retorno para documento com Cstat 563");
                    xmlRet = HelperXml.FixXmlReturnNullify(xmlRet, _processor.DocumentKey, firstDoc, lastDoc);
                    cStat = 102;
                    fixedNullifyProcess = true;
                    log.DebugFormat("Retorno ajustado: " + xmlRet);
                }

                // Any code other than 102 or 256 counts as a rejection. A 563 that was rewritten
                // above now reads 102 and so goes to the success branch.
                if (!cStat.IsEqualsAny(102, 256) || (cStat.IsEqualsAny(563) && !fixedNullifyProcess)) // 102 e 256 indicam que doc foi inutilizado com sucesso
                {
                    log.DebugFormat("Processo de inutilização - processo: {0} finalizado com erro", _processor.ProcessID);

                    for (var i = de; i <= ate; i++)
                    {

                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            // Central environment only: a RejectedNullify status with the returned
                            // cStat is queued before the usual Rejected message and status.
                            MessagesManager.AddLogStatus(_processor.ProcessID, dicDocuments[i.ToString().PadLeft(9, '0')], LogDocumentStatusEnum.RejectedNullify, cStat, daoList);
                        }

                        MessagesManager.AddLogMessageAndStatus(
                            _processor.ProcessID, dicDocuments[i.ToString().PadLeft(9, '0')],
                            LogDocumentStatusEnum.Rejected, JalvaTec.eFormsMessages.MessageFactoryType.NFe, JalvaTec.eFormsMessages.StatusMessages.Rejected,
                            cStat, daoList, descStat
                        );

                    }

                    daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetProcessStatus, processvo.ProcessID, NewProcessStatus.Error));

                    ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationNullifyRejected, daoList, NewProcessStatus.NotProcessed);

                    var statisticsItem = new StatisticsItemVO(xmlRet,
                                               processvo.DocumentKey,
                                               StatisticsStatus.Rejected,
                                               true,
                                               eForms.Services.Business.Statistics.StatisticsDocumentType.Saida,
                                               _processor.TorrelioJob,
                                               _connection.ambientType);

                    daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.InsertOrUpdateStatisticsItem, statisticsItem));

                    // The auto-reprocess check gets the final cStat. For example, a 999 from a
                    // communication failure reaches it the same way as a code returned by the web
                    // service.
                    HelperXml.VerifyProcessForAutoReprocess(ProcessorData.ProcessID, cStat, ProcessorData.LogDocID, false, log, _processor.TorrelioJob.kind);
                }
                else
                {
                    log.DebugFormat("Processo de inutilização - processo: {0} finalizado com sucesso", _processor.ProcessID);

                    // This reads the same Id attribute as ID above. The return XML is saved as
                    // "<Id>-inu.xml".
                    var inutXmlFileName = xmlHandler.TagSeekAttribute(_processor.eXml, "infInut", "Id");

                    var fileToWrite = inutXmlFileName + "-inu.xml";
                    // The file is attached to the log document of the first number. firstDoc
                    // equals de here, because a reversed range never reaches this branch. The
                    // write itself only happens in Repository.WriteFiles at the very end.
                    Repository.AddWriteFileMethod(xmlRet, fileToWrite, _processor.TorrelioJob.id, null, dicDocuments[firstDoc.ToString().PadLeft(9, '0')], fileMethods);

                    for (var i = de; i <= ate; i++)
                    {
                        MessagesManager.AddLogMessage(
                            _processor.ProcessID,
                            dicDocuments[i.ToString().PadLeft(9, '0')],
                            JalvaTec.eFormsMessages.Messages.InutilizacaoHomologada,
                            JalvaTec.eFormsMessages.StatusMessages.Processing,
                            daoList
                        );

                        MessagesManager.AddLogMessageAndStatus(
                            _processor.ProcessID, dicDocuments[i.ToString().PadLeft(9, '0')],
                            LogDocumentStatusEnum.Nullify, JalvaTec.eFormsMessages.MessageFactoryType.NFe, JalvaTec.eFormsMessages.StatusMessages.Processing,
                            cStat, daoList, descStat
                        );
                    }

                    // The complete nullify XML built here is what is stored as the process's
                    // AutXml, fed to the statistics insert, and parsed for the analysis contexts.
                    xmlRet = HelperXml.GetCompleteXmlInutNFe(xmlRet, ID, _connection.CabNullify);

                    processvo.Status = NewProcessStatus.Processed;
                    processvo.AutXml = xmlRet;

                    daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetProcess, processvo));
                    daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.InsertNullifyStatisticsItems, xmlRet, true,
                        _processor.TorrelioJob.id, _connection.ambientType));

                    ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml, daoList, NewProcessStatus.NotProcessed);

                    // Only a link group with children can add cold-storage copies. A single link
                    // component never does.
                    if (_processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO &&
                        ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                    {
                        foreach (var linkComponent in ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent)
                            .TORRELIOLinkComponent)
                        {
                            if (linkComponent.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                            {
                                // For each cold connection that stores nullified documents, a new
                                // process is queued in the batch and its processor VO is kept for
                                // enqueueing. That also stops the documents from being marked
                                // deletable below.
                                if (((ColdConnectionVO)linkComponent.OutputConnection).StoreNullifyDocs)
                                {
                                    var processVOCold = ReceiveManager.GetNullifyColdProcessorVO(this, linkComponent.OutputConnection);
                                    var newProcessVO = ReceiveManager.GetNewProcessVO(linkComponent.OutputConnection, ProcessorEnum.ColdSendNullify, this);
                                    daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.AddProcess, newProcessVO));
                                    processorForUpdateCold[processVOCold] = newProcessVO;
                                    removeProcessorForUpdateCold = false;
                                }
                            }
                        }
                    }

                    var torrelioNfeJobVO = _processorVO.TorrelioJob as TorrelioNfeJobVO;
                    // Analysis and reconciliation records are created only for a real 102 or a
                    // rewritten 563, not for 256. The torrelioNfeJobVO cast is an "as" cast, so a
                    // job of another type gives null here.
                    if (cStat == 102 && (torrelioNfeJobVO.TORRELIOSpaceDataAnalysis || torrelioNfeJobVO.TORRELIOSpaceFinancialReconciliation))
                    {
                        var xDocument = XDocument.Parse(xmlRet);
                        var retXML = XDocument.Parse(processvo.Document).ToString();
                        // Only the infInut element of the return is passed on as RetXml. The
                        // original request document goes in as DocumentLegacy.
                        var retInut = xDocument.FindElement("retInutNFe").FindChild("infInut").ToString();
                        // documentKeyList holds one key per number, in range order: either the
                        // stored key without its prefix, or the generated key.
                        foreach (var documentKey in documentKeyList)
                        {
                            var context = new NFeEmissionContext
                            {
                                Job = torrelioNfeJobVO,
                                DocumentKey = documentKey,
                                DocumentLegacy = retXML,
                                RetXml = retInut,
                                DocumentType = DocumentTypeEnum.Documento
                            };

                            if (torrelioNfeJobVO.TORRELIOSpaceDataAnalysis)
                            {
                                log.DebugFormat("Iniciando processo de Análise de dados para o documento {0}", context.DocumentKey);
                                context.EventType = "990999";
                                PowerBIManager.InsertNFeEmission(context);
                            }

                            if (torrelioNfeJobVO.TORRELIOSpaceFinancialReconciliation)
                            {
                                log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", context.DocumentKey);
                                TaxFinancialReconciliationManager.InsertNFeEmissionCFF(context);
                            }
                        }
                    }
                }

                // Runs for both success and rejection: every number is finalized. SetAllowDelete
                // is queued only when no cold-storage process was queued above.
                for (int i = de; i <= ate; i++)
                {
                    daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetDocumentStatus, dicDocuments[i.ToString().PadLeft(9, '0')], LogDocumentPendingStatusEnum.Finalized));
                    if (removeProcessorForUpdateCold) daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetAllowDelete, dicDocuments[i.ToString().PadLeft(9, '0')], true));
                }

                HelperXml.RemoveProcessAutoReprocess(_processor.ProcessID, cStat, _processor.LogDocID, false, log, _processor.TorrelioJob.kind);

                // All queued DAO calls run here as one batch, including the AddProcess items for
                // cold storage.
                _processor.ProcessService.InvokeDAOMethods(daoList);

                foreach (var processorVO in processorForUpdateCold.Keys)
                {
                    // The process id is read only after the batch that ran the AddProcess item for
                    // this VO. That is why cold processors are created here and not in the loop
                    // above.
                    processorVO.ProcessID = processorForUpdateCold[processorVO].ProcessID;
                    var processor = ProcessorFactory.Instance.CreateProcessor(processorForUpdateCold[processorVO].ProcessorType, processorVO);
                    _processor.QueueManager.ColdQueue.Enqueue(processor);
                }

                // Files are written last, after the database batch and the queueing of cold
                // processors.
                Repository.WriteFiles(fileMethods);
            }
        }

        /// <summary>
        /// Builds a document key from the nullify Id and a 9-digit number. Characters 4–5, 6–19,
        /// 20–21 and 22–24 of the Id give the year, CNPJ, model and series, so an Id shorter than
        /// 25 characters throws. The month comes from the current clock, and the state comes from
        /// the connection.
        /// </summary>
        private string GenerateDocumentKey(string idInut, string docNumber)
        {
            var mount = DateTime.Now.Month.ToString("00");
            var stateCode = _connection.uf.ToString().PadLeft(2, '0');
            var year = idInut.Substring(4, 2);
            var emitterCnpj = idInut.Substring(6, 14);
            var modelCode = idInut.Substring(20, 2);
            var seriesCode = idInut.Substring(22, 3);
            var emissionType = "1";

            // The layout is state(2) + year(2) + month(2) + CNPJ(14) + model(2) + series(3) +
            // number(9) + emission type(1) + number without its first digit(8), which is 43
            // characters before the check digit. For example, number "000000123" contributes
            // "000000123" and then "00000123".
            var code = stateCode + year + mount + emitterCnpj + modelCode + seriesCode + docNumber + emissionType + docNumber.Substring(1);
            string checkVerifierDigit = DataServiceHelper.CheckVerifierDigit(code);
            return (code + checkVerifierDigit);
        }

        /// <summary>
        /// For each number from firstDoc to lastDoc, finds or creates the log document and fills
        /// dicDocuments and documentKeyList in range order. With schema validation off, it logs a
        /// "sending nullify" message for each number. With validation on, it logs the schema
        /// result, and for an invalid schema it also records rejection code 215 and runs the DAO
        /// list passed in.
        /// </summary>
        void GetDocuments(String ID, int firstDoc, int lastDoc, IDictionary<string, long> dicDocuments, bool isValidateSchema, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> documentKeyList, bool isDocumentValid = false)
        {
            for (var i = firstDoc; i <= lastDoc; i++)
            {
                // This padding must match the one used by the callers' dicDocuments lookups. For
                // example, 7 becomes "000000007".
                var docNumber = Convert.ToString(i).PadLeft(9, '0');
                var documentKey = GenerateDocumentKey(ID, docNumber);

                long docId = 0;

                //Verifica se tem doc na base onlineID
                var existingDocument = _processor.LogDocumentService.FindLogDocumentByDocumentNumber(_processor.TorrelioJob.id, documentKey);
                if (existingDocument != null)
                {
                    docId = existingDocument.DocumentId;
                    documentKeyList.Add(existingDocument.DocumentKey.RemoveDocumentKeyPrefix());
                }
                else
                {
                    // A missing document is created right away, as SendPending, so that every
                    // number has an id before any message or status refers to it.
                    docId = MessagesManager.InsertLogDocument(documentKey, docNumber, _processor.TorrelioJob.id, LogDocumentPendingStatusEnum.SendPending);
                    documentKeyList.Add(documentKey);
                }

                dicDocuments[docNumber] = docId;

                if (isValidateSchema)
                {
                    if (isDocumentValid)
                        MessagesManager.InsertLogMessage(
                            _processor.ProcessID,
                            dicDocuments[i.ToString().PadLeft(9, '0')],
                            JalvaTec.eFormsMessages.Messages.ValidacaoSchemaRealizado,
                            JalvaTec.eFormsMessages.StatusMessages.Processing
                        );
                    else
                    {
                        MessagesManager.InsertLogMessage(
                            _processor.ProcessID,
                            dicDocuments[i.ToString().PadLeft(9, '0')],
                            JalvaTec.eFormsMessages.Messages.ValidacaoSchemaRealizado,
                            JalvaTec.eFormsMessages.StatusMessages.Rejected);
                        // Code 215 is queued under RejectedNullify in the central environment, and
                        // under Rejected otherwise.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, dicDocuments[i.ToString().PadLeft(9, '0')],
                                LogDocumentStatusEnum.RejectedNullify, JalvaTec.eFormsMessages.MessageFactoryType.NFe, JalvaTec.eFormsMessages.StatusMessages.Rejected,
                                215, sameTransactionMethods);
                        else
                            MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, dicDocuments[i.ToString().PadLeft(9, '0')],
                                LogDocumentStatusEnum.Rejected, JalvaTec.eFormsMessages.MessageFactoryType.NFe, JalvaTec.eFormsMessages.StatusMessages.Rejected,
                                215, sameTransactionMethods);
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Processed));
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetDocumentStatus, docId, LogDocumentPendingStatusEnum.Finalized));
                        // The list passed in, which in Nullify is daoList, is run here inside the
                        // loop, for every number of the range in the invalid-schema case.
                        _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    }
                }

                if (!isValidateSchema)
                    MessagesManager.InsertLogMessage(
                        _processor.ProcessID,
                        docId,
                        JalvaTec.eFormsMessages.Messages.EnviandoInutilizacao,
                        JalvaTec.eFormsMessages.StatusMessages.None
                    );
            }
        }

        /// <summary>
        /// Checks the statuses in a fixed priority: Cancelled, then Forbidden, then Nullify. Only
        /// the log message differs between them. On a match it queues a resend rejection for
        /// LogDocID, finalizes that document, marks the process as Error, and queues either a
        /// consult process or an integration process. It then runs its own DAO list and returns
        /// true; with no match it writes nothing and returns false.
        /// </summary>
        private bool CheckDocumentStatus(List<LogDocumentStatusEnum> documentStatus)
        {
            var daoList = new List<DAOMethodInvocationItem>();
            var log = LogFactory.Instance.GetLogger(LogFactory.NullifyLog);
            var allowReject = false;

            if (documentStatus.Contains(LogDocumentStatusEnum.Cancelled))
            {
                log.DebugFormat("O documento {0} já está cancelado na base do Connector", _processor.DocumentKey);
                allowReject = true;
            }
            else if (documentStatus.Contains(LogDocumentStatusEnum.Forbidden))
            {
                log.DebugFormat("O documento {0} já está denegado na base do Connector", _processor.DocumentKey);
                allowReject = true;
            }
            else if (documentStatus.Contains(LogDocumentStatusEnum.Nullify))
            {
                log.DebugFormat("O documento {0} já está inutilizado na base do Connector", _processor.DocumentKey);
                allowReject = true;
            }

            if (allowReject)
            {
                // The central environment records a Failed status together with the resend
                // message. Otherwise only the message is queued.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed,
                     JalvaTec.eFormsMessages.Messages.ErroDocumentoReenviadoPeloERP, JalvaTec.eFormsMessages.StatusMessages.Rejected, daoList);
                else MessagesManager.AddLogMessage(_processor, JalvaTec.eFormsMessages.Messages.ErroDocumentoReenviadoPeloERP, JalvaTec.eFormsMessages.StatusMessages.Rejected, daoList);
                daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                daoList.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                // When the job treats resent documents as a final integration, the DocumentKey is
                // reloaded from LogDocID before a consult process is created for it. Otherwise a
                // rule-19 integration process is queued instead.
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    _processor.DocumentKey = _processor.LogDocumentService.FindLogDocumentById(_processor.LogDocID).DocumentKey;
                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", daoList);

                    log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    ERPManager.CreateIntegrationProcess(ProcessorData, ProcessorEnum.IntegrationNullifyRule19, daoList,
                        NewProcessStatus.NotProcessed);
                }
                _processor.ProcessService.InvokeDAOMethods(daoList);
                return true;
            }

            return allowReject;
        }

        /// <summary>
        /// Rejects a single-number request whose document is already authorized or duplicated,
        /// using code 241. It only queues items on the list passed in, and the caller runs them. No
        /// web service call is made; the statistics item uses a fake return XML built from ID and
        /// code 241.
        /// </summary>
        private void FinalizeNullifyDocumentAutorized(IDictionary<string, long> dicDocuments, ILog log, List<DAOMethodInvocationItem> sameTransactionMethods, NewProcessVO processvo, string ID)
        {
            // The document is the only entry of dicDocuments, because the caller enters this
            // method only when amount is 1.
            var documento = _processor.LogDocumentService.FindLogDocumentById(dicDocuments.First().Value);

            log.DebugFormat(
                "Processo de inutilização - A inutilização não será enviada à SEFAZ pois o documento {0} se encontra autorizado ou duplicado na base do connector", documento.DocumentKey);

            log.DebugFormat("Processo de inutilização - processo: {0} finalizado com erro", _processor.ProcessID);

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, documento.DocumentId,
                                                       LogDocumentStatusEnum.RejectedNullify,
                                                       JalvaTec.eFormsMessages.MessageFactoryType.NFe,
                                                       JalvaTec.eFormsMessages.StatusMessages.Rejected, 241,
                                                       sameTransactionMethods);
            }

            MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, documento.DocumentId,
                LogDocumentStatusEnum.Rejected, JalvaTec.eFormsMessages.MessageFactoryType.NFe, JalvaTec.eFormsMessages.StatusMessages.Rejected,
                241, sameTransactionMethods);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetProcessStatus, processvo.ProcessID, NewProcessStatus.Error));

            ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationNullifyRejected, sameTransactionMethods, NewProcessStatus.NotProcessed);

            string retXml = HelperXml.GetFakeNfeInutXml(ID, _connection.CabNullify, _connection.ambientType, 241, MessageFactory.NFe.GetMessage(241), false);
            var statisticsItem = new StatisticsItemVO(retXml,
                                       processvo.DocumentKey,
                                       StatisticsStatus.Rejected, true,
                                       eForms.Services.Business.Statistics.StatisticsDocumentType.Saida,
                                       _processor.TorrelioJob,
                                       _connection.ambientType);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.InsertOrUpdateStatisticsItem, statisticsItem));

            // The processor's own LogDocID is finalized here. The range documents are not
            // finalized in this method, because the caller returns before the final loop.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(Business.Process.DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

        }

        /// <summary>
        /// Acts only on NFeException: the process is set to Error. A failure while doing that is
        /// logged with the process id and input file name, and is not rethrown.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is NFeException)
            {
                var nFeProcessor = (NFeProcessorVO)_processorVO;

                try
                {
                    _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception ex2)
                {
                    var log = LogFactory.Instance.GetLogger(LogFactory.NullifyLog);
                    var erroRecov = String.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", nFeProcessor.ProcessID, nFeProcessor.InputFileName);
                    log.Error(erroRecov, ex2);
                }
            }
        }

        /// <summary>
        /// Name reported for this processor type.
        /// </summary>
        public string Name => "NFeNullify";
    }
}
