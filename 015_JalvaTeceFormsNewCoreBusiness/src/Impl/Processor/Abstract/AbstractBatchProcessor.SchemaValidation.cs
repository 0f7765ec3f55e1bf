/*
 * Checks each CTe document of a batch against XSD schemas before sending, drops the failing ones
 * from the batch XML, records their rejection and resends the rest. ValidSchemaXML chooses the
 * main schema from the version folder, validates every CTe element and then its modal section
 * through ValidateModal, and queues rejection records for failures on a transaction manager. When
 * at least one document passes, BuildNewBatch rewrites the batch's status and process list, runs
 * the queued database work and loads missing XML, and a fresh CTeBatchProcessor sends the reduced
 * batch; when none pass, the batch is marked Error. Any failure other than a DatabaseException
 * falls back to RejectProcessors, which rejects every document of the lot and marks the batch
 * Error. Most writes are queued and run together by InvokeTransactionMethods, while the log
 * document status update runs at once through InvokeSingleMethod.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Validator.Strategy.XML;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using NHibernate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.VO.PowerBI.Enum;
using PowerBIManager = JalvaTec.eForms.Services.Business.PowerBI.PowerBIManager;
using TransactionContextManager = JalvaTec.eForms.New.Core.Business.Context.TransactionContextManager;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract partial class AbstractBatchProcessor : AbstractProcessor, IBatchProcessor
    {

        /// <summary>
        /// cStat is written to every rejection record and picks the message text, strRecRecepcao is
        /// used only when the whole lot is rejected in the catch, and batch is the stored batch
        /// whose status and process list change here.
        /// </summary>
        public void ValidSchemaXML(string batchXml, int cStat, string strRecRecepcao, BatchVO batch)
        {

            try
            {
                // The manager collects database actions as delegates and nothing runs until
                // InvokeTransactionMethods, so the rejection records queued in the loop are
                // committed later, inside BuildNewBatch or in the all-rejected branch.
                ITransactionMethodsManager transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObjectFromContext("Receive", "TransactionMethodsManager");

                // Without supplied XML, the stored batch XML for this lot in Created status is
                // loaded; LotID must parse as a long, otherwise the general catch rejects the
                // whole lot.
                if (string.IsNullOrEmpty(batchXml)) batchXml = _xmlHelperCTe.GetBatchXml(long.Parse(_processor.LotID), BatchStatusEnum.Created, _processor.TorrelioJob);

                _xmlHelperCTe.FillXmlDocuments(_processor.DicProcessors.Values.ToList());

                log.DebugFormat("Validando schema do lote ID {0} com {1} documentos", _processor.LotID, _processor.IdentifyList.Count);
                var okProcessors = new List<IProcessor>();

                string newXMLsend = batchXml;

                // This text is used only in the rejection log lines below.
                string strErrorReturn = MessageFactory.CTe200.GetMessage(cStat);

                string sv = _cteConnection.CabVersionSynchronous;

                // The schema root is ConnectorFolder\schemas\cte\<version>, and the subdirectory
                // sorting last in descending string order is used, e.g. with subfolders A and B
                // the path ends in B; a missing root folder throws and is handled by the general
                // catch.
                string sourcePath = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + sv;
                string targetPath = Directory.GetDirectories(sourcePath).OrderByDescending(x => x).FirstOrDefault();
                string xsd = string.Empty;
                var docSel = XDocument.Parse(batchXml);

                // If ElementExists finds CTeSimp, every document is checked against
                // cteSimp_v<version>.xsd, otherwise against cte_v<version>.xsd; with version 4.00
                // that gives cte_v4.00.xsd in the chosen subfolder.
                var isRoot = docSel.ElementExists("CTeSimp");

                if (isRoot)
                    xsd = targetPath + "\\cteSimp_v" + sv + ".xsd";
                else
                    xsd = targetPath + "\\cte_v" + sv + ".xsd";

                // A second, mutable DOM is loaded so failing CTe nodes can be deleted and the
                // remainder serialized as the new batch XML.
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(batchXml);
                // Failing nodes are only collected here because the list from GetElementsByTagName
                // is live, and removing nodes inside the foreach would change the collection being
                // enumerated.
                var nodesToRemove = new List<XmlNode>();

                foreach (XmlNode xml in doc.GetElementsByTagName("CTe"))
                {
                    var docXml = XDocument.Parse(xml.OuterXml);
                    // The key is the infCte Id attribute with its prefix removed and must be a key
                    // of DicProcessors; a missing attribute or unknown key throws, which sends the
                    // whole lot to RejectProcessors.
                    var documentKey = docXml.FindElement("infCte").Attributes("Id").FirstOrDefault().Value.RemoveDocumentKeyPrefix();
                    IProcessor sendProcessor = _processor.DicProcessors[documentKey];

                    XmlValidation xmlvalidation = null;
                    var validator = new ValidatorHelper();
                    // xmlvalidation starts as null and is assigned by the validator through the
                    // ref argument, so its Result is read only after this call.
                    validator.ValidateSendCTeXML(xsd, docXml.ToString(), ref xmlvalidation, _cteConnection.CabVersionReceipt);

                    // A document is kept only when it passes both the main schema and the
                    // modal-specific schema; failing either leads to the same SchemaFail handling.
                    if (xmlvalidation.Result.IsValid)
                    {
                        if (ValidateModal(docXml.ToString()))
                        {
                            log.DebugFormat("Lote ID {0} documento {1} com schema válido", _processor.LotID, documentKey);
                            okProcessors.Add(sendProcessor);
                        }
                        else
                        {
                            log.DebugFormat("Lote ID {0} documento {1} schema inválido", _processor.LotID, documentKey);
                            log.DebugFormat("Documento: {0} - REJEITADO - Motivo {1}", documentKey, strErrorReturn);
                            // A modal failure queues general and CTe error messages, a SchemaFail
                            // status, ERP integration work and a rejected statistic on the shared
                            // manager.
                            nodesToRemove.Add(xml);

                            transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Erro, Messages.EntryDocumentoComSchemaInvalido.GetHashCode()));
                            transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, cStat));
                            transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.SchemaFail));
                            _processorHelper.CreateERPIntegrationProcessForSchemaFail(sendProcessor, log, transactionManager);
                            StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItem(docXml.ToString(), documentKey, StatisticsStatusEnum.Rejected, StatisticsDocumentTypeEnum.Saida, _processor.TorrelioJob, _cteConnection.AmbientType, 0);
                            if (statisticItem != null) transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));                           
                            // The auto-reprocess check is made here and again after the log
                            // document update below.
                            _processorHelper.VerifyProcessForAutoReprocessHQL(sendProcessor.ProcessorData.ProcessID, cStat, sendProcessor.ProcessorData.LogDocID, log);
                              LogDocumentVO logDocument = new LogDocumentVO() { Id = sendProcessor.ProcessorData.LogDocID, DocumentStatus = 2 };
                            // This status update to 2 runs immediately through InvokeSingleMethod
                            // instead of being queued with the other rejection records.
                            TransactionContextManager.Instance.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo<int>(() => logDocument.DocumentStatus)));
                            _processorHelper.VerifyProcessForAutoReprocessHQL(sendProcessor.ProcessorData.ProcessID, cStat, sendProcessor.ProcessorData.LogDocID, log);
                            InsertRejectedCTePowerBI(sendProcessor, cStat, "Rejeição: Falha no schema XML");

                        }
                    }
                    else
                    {
                        log.DebugFormat("Lote ID {0} documento {1} schema inválido", _processor.LotID, documentKey);
                        log.DebugFormat("Documento: {0} - REJEITADO - Motivo {1}", documentKey, strErrorReturn);
                        // Failing the main schema gets the same records as a modal failure, with
                        // the log document update placed before the statistic.
                        nodesToRemove.Add(xml);

                        transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Erro, Messages.EntryDocumentoComSchemaInvalido.GetHashCode()));
                        transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, cStat));
                        transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.SchemaFail));
                        _processorHelper.CreateERPIntegrationProcessForSchemaFail(sendProcessor, log, transactionManager);
                        LogDocumentVO logDocument = new LogDocumentVO() { Id = sendProcessor.ProcessorData.LogDocID, DocumentStatus = 2 };
                        TransactionContextManager.Instance.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo<int>(() => logDocument.DocumentStatus)));
                        StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItem(docXml.ToString(), documentKey, StatisticsStatusEnum.Rejected, StatisticsDocumentTypeEnum.Saida, _processor.TorrelioJob, _cteConnection.AmbientType, 0);
                        if (statisticItem != null) transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));
                        _processorHelper.VerifyProcessForAutoReprocessHQL(sendProcessor.ProcessorData.ProcessID, cStat, sendProcessor.ProcessorData.LogDocID, log);
                        InsertRejectedCTePowerBI(sendProcessor, cStat, "Rejeição: Falha no schema XML");
                    }
                }
                // Nodes are detached only now, after enumeration of the live node list has
                // finished.
                foreach (var node in nodesToRemove)
                {
                    node.ParentNode.RemoveChild(node);
                }
                // newXMLsend holds the batch without any rejected CTe element; a batch of three
                // documents with one failure becomes a two-document batch.
                newXMLsend = doc.OuterXml;

                if (okProcessors.Count > 0)
                {
                    // BuildNewBatch runs the queued methods, so the rejection records from the
                    // loop are committed before the reduced batch is sent.
                    BuildNewBatch(ref okProcessors, transactionManager, batch);
                    log.DebugFormat("Enviando novo lote ID {0} com {1} documentos", _processor.LotID, okProcessors.Count);
                    // The processor's batch XML, and below its IdentifyList, are replaced so the
                    // sending processor sees only the documents that passed.
                    _processor.eLotXml = newXMLsend;
                    var docKeyList = new List<string>();
                    okProcessors.ForEach(pro => docKeyList.Add(pro.ProcessorData.DocumentKey));
                    _processor.IdentifyList = docKeyList;
                    // A new batch processor is obtained from the Spring context with the updated
                    // _processor and the same connection, and it sends the reduced batch.
                    IBatchProcessor batchProcessor = (IBatchProcessor)SpringFactory.SpringContextManager.Instance.GetObject("CTeBatchProcessor", new object[] { _processor, _cteConnection });
                    batchProcessor.SendBatch();
                }
                else // TODOS OS PROCESSORS FORAM REJEITADOS PELO SCHEMA
                {
                    // With nothing left to send, the batch is marked Error and the queued
                    // rejection records are committed together with that status.
                    batch.BatchStatus = BatchStatusEnum.Error;
                    transactionManager.AddMethod(() => _servicesPool.BatchService.UpdateById(batch, batch.GetPropertyInfo(() => batch.BatchStatus)));
                    TransactionContextManager.Instance.InvokeTransactionMethods(transactionManager, FlushMode.Auto);

                    log.DebugFormat("Todos os documentos do lote ID {0} estavam com falha de schema", _processor.LotID);
                }

                // Runs the manager again after either branch, executing whatever is still queued
                // at this point.
                TransactionContextManager.Instance.InvokeTransactionMethods(transactionManager, FlushMode.Auto);
            }
            catch (DatabaseException dbe)
            {
                log.DebugFormat("Erro de banco de dados validando schema do lote ID {0} Detalhes: {1}", _processor.LotID, dbe.FormatExceptionMsg());
                // Database errors are logged and passed to the caller instead of rejecting the
                // documents.
                throw dbe;
            }
            catch (Exception ex)
            {
                log.DebugFormat("Erro validando schema do lote ID {0} Detalhes: {1}", _processor.LotID, ex.FormatExceptionMsg());
                // Any other failure, such as unparsable XML, an unknown document key or a missing
                // schema folder, rejects every document of the lot with the same cStat.
                this.RejectProcessors(cStat, strRecRecepcao, batch);
            }
        }

        /// <summary>
        /// Sets the batch back to Created with only the accepted process IDs, commits all queued
        /// work and makes sure each accepted processor has its document XML before sending; the
        /// list is never reassigned despite the ref parameter.
        /// </summary>
        protected void BuildNewBatch(ref List<IProcessor> sendProcessors, ITransactionMethodsManager transactionManager, BatchVO batch)
        {
            var processIDList = new List<long>();
            sendProcessors.ForEach(pro => processIDList.Add(pro.ProcessorData.ProcessID));
            // The batch is reset to Created with only the accepted process IDs, and the queued
            // update writes only the BatchStatus and ProcessIdList properties.
            batch.BatchStatus = BatchStatusEnum.Created;
            batch.ProcessIDListLong = processIDList;

            transactionManager.AddMethod(() => _servicesPool.BatchService.UpdateById(batch, batch.GetPropertyInfo(() => batch.BatchStatus), batch.GetPropertyInfo(() => batch.ProcessIdList)));
            // Flags the shared processor as schema-validated before the reduced batch is handed to
            // the new sender.
            _processor.SchemaValidated = true;

            // Executes everything queued so far, including the rejection records added by
            // ValidSchemaXML.
            TransactionContextManager.Instance.InvokeTransactionMethods(transactionManager, FlushMode.Auto);

            foreach (var proc in sendProcessors)
            {
                // Processors with empty XML get DocumentLegacy from their ProcessData, loaded by
                // two separate single-method calls; ExtraDoc is overwritten only when the stored
                // value is non-empty.
                if (string.IsNullOrEmpty(proc.ProcessorData.eXml))
                {
                    ProcessVO baseProcess = TransactionContextManager.Instance.InvokeSingleMethod<ProcessVO>(() => _servicesPool.ProcessService.GetById(proc.ProcessorData.ProcessID));
                    baseProcess.ProcessData = TransactionContextManager.Instance.InvokeSingleMethod<ProcessDataVO>(() => _servicesPool.ProcessDataService.GetById(baseProcess.ProcessDataId));

                    proc.ProcessorData.eXml = baseProcess.ProcessData.DocumentLegacy;

                    if (!string.IsNullOrEmpty(baseProcess.ProcessData.ExtraDoc))
                        proc.ProcessorData.ExtraDoc = baseProcess.ProcessData.ExtraDoc;
                }
            }
        }

        /// <summary>
        /// Returns true only when infModal exists, the modal code is one of 01 to 06 and the modal
        /// section passes the matching schema; no infModal or any other code returns false, which
        /// the caller treats as a schema failure.
        /// </summary>
        private bool ValidateModal(string docXml)
        {
            var xDoc = XDocument.Parse(docXml);
            bool modalOK = false;

            var modalNode = xDoc.FindElement("infModal");

            if (modalNode != null)
            {
                string xmlModal = modalNode.ToString();
                // Namespaces are stripped and later the namespace in namepaceSchema is added back
                // on the modal root element by string replacement, so the fragment validates
                // against the modal schema's namespace.
                xmlModal = _xmlHelperCTe.RemoveNamespaceFromXml(xmlModal);
                xmlModal = xmlModal.Trim();
                // The modal code is read from the whole document, not from inside infModal, and it
                // selects which modal schema applies.
                string modalValue = xDoc.FindElement("modal").ValueOrDefault();
                string namepaceSchema = "http://www.portalfiscal.inf.br/cte";
                var sv = _cteConnection.CabVersionSynchronous;
                switch (modalValue)
                {
                    case "01":
                        // Modal schemas are taken directly from the version folder, not from the
                        // subfolder chosen in ValidSchemaXML; code 01 uses
                        // cteModalRodoviario_v<version>.xsd and wraps the rodo element.
                        string xsdRodoviario = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + sv + "\\cteModalRodoviario_v" + sv + ".xsd";
                        xmlModal = xmlModal.Replace("<rodo", "<rodo xmlns=\"" + namepaceSchema + "\"");
                        modalOK = _xmlHelperCTe.ValidateSchema(xmlModal, xsdRodoviario, log, namepaceSchema);
                        break;

                    case "02":
                        string xsdAereo = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + sv + "\\cteModalAereo_v" + sv + ".xsd";
                        xmlModal = xmlModal.Replace("<aereo", "<aereo xmlns=\"" + namepaceSchema + "\"");
                        modalOK = _xmlHelperCTe.ValidateSchema(xmlModal, xsdAereo, log, namepaceSchema);
                        break;
                    case "03":
                        string xsdAquaviario = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + sv + "\\cteModalAquaviario_v" + sv + ".xsd";
                        xmlModal = xmlModal.Replace("<aquav", "<aquav xmlns=\"" + namepaceSchema + "\"");
                        modalOK = _xmlHelperCTe.ValidateSchema(xmlModal, xsdAquaviario, log, namepaceSchema);
                        break;
                    case "04":
                        string xsdFerroviario = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + sv + "\\cteModalFerroviario_v" + sv + ".xsd";
                        xmlModal = xmlModal.Replace("<ferrov", "<ferrov xmlns=\"" + namepaceSchema + "\"");
                        modalOK = _xmlHelperCTe.ValidateSchema(xmlModal, xsdFerroviario, log, namepaceSchema);
                        break;
                    case "05":
                        string xsdDutoviario = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + sv + "\\cteModalDutoviario_v" + sv + ".xsd";
                        xmlModal = xmlModal.Replace("<duto", "<duto xmlns=\"" + namepaceSchema + "\"");
                        modalOK = _xmlHelperCTe.ValidateSchema(xmlModal, xsdDutoviario, log, namepaceSchema);
                        break;
                    // Code 06 uses the cteMultiModal schema; any code not listed leaves modalOK
                    // false.
                    case "06":
                        string xsdMultimodal = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + sv + "\\cteMultiModal_v" + sv + ".xsd";
                        xmlModal = xmlModal.Replace("<multimodal", "<multimodal xmlns=\"" + namepaceSchema + "\"");
                        modalOK = _xmlHelperCTe.ValidateSchema(xmlModal, xsdMultimodal, log, namepaceSchema);
                        break;
                }
            }

            return modalOK;
        }

        /// <summary>
        /// Marks every document of the lot as rejected with cstat and sets the batch to Error, used
        /// when validation of the lot fails as a whole.
        /// </summary>
        public void RejectProcessors(int cstat, string strRecRecepcao, BatchVO batch)
        {
            _xmlHelperCTe.FillXmlDocuments(_processor.DicProcessors.Values.ToList());
            ITransactionMethodsManager transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObjectFromContext("Receive", "TransactionMethodsManager");


            // The description is built from cstat and strRecRecepcao and is attached to the CTe
            // error message recorded below.
            string msgDescription = _xmlHelperCTe.GetDynamicMessage(cstat, "", strRecRecepcao);

            // The body runs once for each key in IdentifyList, and every record inside it takes
            // its identifiers from _processor.
            _processor.IdentifyList.ForEach(delegate (string key)
            {
                //Deu Erro no Schema também será criado o Statistics como rejeitado para penalizar o cliente
                StatisticsVO statItem = _statisticsHelperCTe.CreateStatisticsItem(_processor.eXml, _processor.DocumentKey, StatisticsStatusEnum.Rejected, StatisticsDocumentTypeEnum.Saida, _processor.TorrelioJob, _cteConnection.AmbientType, 0);
                if (statItem != null) transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statItem));
                // Each rejection records a general CTeStatusDone message as success beside a CTe
                // error carrying cstat and the description, plus a Rejected status.
                transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(_processor.ProcessID, _processor.LogDocID, MessageKindEnum.Geral, StatusMessages.Sucesso, Messages.CTeStatusDone.GetHashCode()));
                transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(_processor.ProcessID, _processor.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, cstat, msgDescription));
                transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(_processor.ProcessID, _processor.LogDocID, cstat, LogDocumentStatusEnum.Rejected));
                LogDocumentVO logDocument = new LogDocumentVO() { Id = _processor.LogDocID, DocumentStatus = 2 };
                // Runs immediately through InvokeSingleMethod, apart from the queued records.
                TransactionContextManager.Instance.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo<int>(() => logDocument.DocumentStatus)));
                // The integration process is queued on the same manager and is committed with the
                // batch status below.
                _integrationHelper.CreateIntegrationProcessHQL(_processor, ProcessorEnum.CTe, _processor.ProcessDataID, _processor.LogDocID, _processor.RegistryProcessID, transactionManager);
                _processorHelper.VerifyProcessForAutoReprocessHQL(_processor.ProcessID, cstat, _processor.LogDocID, log);
                TorrelioJobVO job = _processor.TorrelioJob;

                // The PowerBI emission record is sent only when TORRELIOSpaceDataAnalysis is
                // enabled in the job configuration.
                if (job.JobConfigXmlObject.Fields.TORRELIOSpaceDataAnalysis)
                {
                    var legacyXml = _xmlHelperCTe.RemoveNamespaceFromXml(_processor.eXml);
                    var eventMessageDescription = MessageFactory.CTe200.GetMessage(cstat);
                    // The return XML is assembled from the namespace-free legacy XML plus cstat
                    // and its message text, and is sent with the job's PowerBI credentials.
                    string MontRetXml = _xmlHelperCTe.MountInfProt(legacyXml, cstat, eventMessageDescription);

                    var context = new JalvaTec.eForms.Services.Business.PowerBI.Context.CTe.CTeEmissionContext
                    {
                        JobId = job.Id,

                        ClientId = job.PowerBIConfigObject.ClientId,
                        ClientSecret = job.PowerBIConfigObject.ClientSecret,

                        DocumentKey = _processor.DocumentKey,
                        DocumentLegacy = legacyXml,
                        RetXml = MontRetXml,
                        DocumentType = DocumentTypeEnum.Documento
                    };

                    PowerBIManager.InsertCTeEmission(context);
                }
            });

            // The batch is set to Error and its status update is queued last, so all per-document
            // records and the batch update run in one InvokeTransactionMethods call.
            batch.BatchStatus = BatchStatusEnum.Error;

            transactionManager.AddMethod(() => _servicesPool.BatchService.UpdateById(batch, batch.GetPropertyInfo(() => batch.BatchStatus)));
            TransactionContextManager.Instance.InvokeTransactionMethods(transactionManager, FlushMode.Auto);
            log.DebugFormat("Rejeitados os {0} documento(s) do lote: {1}. XmlRetornado {2}", _processor.DicProcessors.Count, _processor.LotID, strRecRecepcao);
        }
    }
}
