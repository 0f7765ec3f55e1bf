/*
 * Validates each CTe in a sent batch in two steps: first against the main CTe XSD, then against
 * the XSD for its transport mode, chosen by the document's modal code. Documents that fail either
 * step are removed from the batch XML and queued for rejection records, ERP integration,
 * statistics and an auto-reprocess check. The remaining documents are rebuilt into a new batch and
 * sent; if none remain, the batch is marked Received. Database writes are collected in a
 * transaction manager and run together through the database facade at the end. A database
 * exception is rethrown, while any other exception rejects every processor.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.Exceptions.Messages;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.VO;
using JalvaTec.eForms.New.Mappings;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.CTeServices.Processor
{

    public partial class CTeReceiveProcessor : AbstractReceiveProcessor
    {

        #region Methods
        /// <summary>
        /// cStat is written into each rejected document's CTe message and status record, and it is
        /// passed to RejectProcessors together with strRecRecepcao when a non-database exception
        /// occurs; batch is only touched when no document passes.
        /// </summary>
        public override void ValidSchemaXML(string batchXml, int cStat, string strRecRecepcao, BatchVO batch)
        {
            try
            {
                // Every persistent write in this method is queued as a lambda on this manager, so
                // nothing reaches the database until InvokeTransactionMethods runs near the end.
                ITransactionMethodsManager transactionMethodsManager = (ITransactionMethodsManager)
                SpringContextManager.Instance.GetObjectFromContext("Receive", "TransactionMethodsManager");

                // When the caller passes no XML, the batch is reloaded with status Sent for the
                // current lot; a non-numeric LotID makes long.Parse throw, which the generic catch
                // turns into rejecting all processors.
                if (string.IsNullOrEmpty(batchXml))
                {
                    batchXml = _xmlHelperCTe.GetBatchXml(long.Parse(_cteProcessor.LotID), BatchStatusEnum.Sent, _cteProcessor.TorrelioJob, null);
                }
                _xmlHelperCTe.FillXmlDocuments(_cteProcessor.DicProcessors.Values.ToList());

                this._log.DebugFormat("Validando schema do lote ID {0} com {1} documentos", _cteProcessor.LotID, _cteProcessor.IdentifyList.Count);

                List<IProcessor> ValidXmlDTOList = new List<IProcessor>();
                string eLoteXml = batchXml;
                // Text for cStat, used only in the rejection log lines.
                string MsgReceptionOut = MessageFactory.CTe200.GetMessage(cStat);

                var cabVersion = _cteConnection.CabVersionSynchronous;
                // Example: with ConnectorFolder "C:\conn" and cabVersion "3.00" this gives
                // "C:\conn\schemas\cte\3.00"; GetDirectories throws if that folder is missing,
                // which ends in the generic catch.
                var directoryPath = RegistryConfiguration.Instance.ConnectorFolder + @"\schemas\cte\" + cabVersion;
                // Takes the subfolder whose full path sorts last in descending string order, and
                // the main XSD is read from it; with no subfolder this is null and the path below
                // starts at "\cte_v".
                var versionFolder = Directory.GetDirectories(directoryPath).OrderByDescending(x => x).FirstOrDefault();
                var xsdPath = versionFolder + @"\cte_v" + cabVersion + ".xsd";

                // A separate DOM of the batch from which failing CTe nodes are removed; the nodes
                // are only collected in the loop because GetElementsByTagName returns a live list,
                // and removing during enumeration would shift it and skip nodes.
                XmlDocument docLoteToRemove = new XmlDocument();
                docLoteToRemove.LoadXml(batchXml);
                List<XmlNode> cteNodeToRemove = new List<System.Xml.XmlNode>();
                foreach (XmlNode cteDocNode in docLoteToRemove.GetElementsByTagName("CTe"))
                {
                    XDocument xmlDoc = XDocument.Parse(cteDocNode.OuterXml);
// The infCte Id attribute, with its prefix stripped, is the key into DicProcessors; a missing
// infCte, a missing Id or an unknown key throws and lands in the generic catch.
var keyValue = xmlDoc.FindElement("infCte").Attributes("Id").FirstOrDefault().Value.RemoveDocumentKeyPrefix();

                    IProcessor sendProcessor = _cteProcessor.DicProcessors[keyValue];

                    JalvaTec.eForms.Services.Validator.Strategy.XML.XmlValidation xmlValidation = null;
                    ValidatorHelper validatorHelper = new ValidatorHelper();
                    // xmlValidation is passed by ref and set by the helper, so its Result is only
                    // read after this call.
                    validatorHelper.ValidateSendCTeXML(xsdPath, xmlDoc.ToString(), ref xmlValidation, cabVersion);

                    //CTe com schema válido
                    if (xmlValidation.Result.IsValid)
                    {
                        // The modal XSD is checked only when the main schema is already valid; a
                        // modal failure then takes the same rejection steps as a main-schema
                        // failure.
                        if (ValidateModal(xmlDoc.ToString()))
                        {
                            this._log.DebugFormat("Lote ID {0} documento {1} com schema válido", _cteProcessor.LotID, keyValue);
                            ValidXmlDTOList.Add(sendProcessor);
                        }
                        else
                        {

                            this._log.DebugFormat("Lote ID {0} documento {1} schema inválido", _cteProcessor.LotID, keyValue);
                            this._log.DebugFormat("Documento: {0} - REJEITADO - Motivo {1}", keyValue, MsgReceptionOut);

                            // Only collected here; the node leaves the DOM after the loop.
                            cteNodeToRemove.Add(cteDocNode);

                            // Two messages are queued per rejected document: the general
                            // schema-invalid code and the cStat code under the CTe message kind.
                            // sendProcessor is declared inside the loop body, so each lambda keeps
                            // its own document.
                            transactionMethodsManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID,
                                MessageKindEnum.Geral, StatusMessages.Erro, (int)JalvaTec.eFormsMessages.Messages.EntryDocumentoComSchemaInvalido));

                            transactionMethodsManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID,
                                MessageKindEnum.CTe, StatusMessages.Erro, cStat));

                            transactionMethodsManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.Rejected));

                            _processorHelperCTe.CreateERPIntegrationProcessForSchemaFailHQL(sendProcessor,
                                      this._log, transactionMethodsManager);

                            // Only Id and DocumentStatus are set, and UpdateById is given the
                            // DocumentStatus property info, so the queued update names only that
                            // property.
                            LogDocumentVO logDocument = new LogDocumentVO()
                            {
                                Id = sendProcessor.ProcessorData.LogDocID,
                                DocumentStatus = 2
                            };

                            transactionMethodsManager.AddMethod(() => this._servicesPool.LogDocumentService.UpdateById(
                             logDocument,
                             logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));

                            //Estatistica
                            StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItemHQL(
                               xmlDoc.ToString(),
                               keyValue,
                               StatisticsStatusEnum.Rejected,
                                StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob,
                                _cteConnection.AmbientType);
                            // A statistics write is queued only when the helper returns an item; a
                            // null result skips it.
                            if (statisticItem != null) transactionMethodsManager.AddMethod(() => this._servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));

                            // Called directly instead of queued, so it runs during the loop,
                            // before any of the queued writes above reach the database.
                            _processorHelperCTe.VerifyProcessForAutoReprocessHQL(sendProcessor.ProcessorData.ProcessID, cStat,
                                    sendProcessor.ProcessorData.LogDocID, this._log);
                        }
                    }
                    else
                    {
                        // The main schema failed, so the modal schema is never checked; the steps
                        // below match the modal-failure branch.
                        this._log.DebugFormat("Lote ID {0} documento {1} schema inválido", _cteProcessor.LotID, keyValue);
                        this._log.DebugFormat("Documento: {0} - REJEITADO - Motivo {1}", keyValue, MsgReceptionOut);

                        cteNodeToRemove.Add(cteDocNode);

                        transactionMethodsManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID,
                            MessageKindEnum.Geral, StatusMessages.Erro, (int)JalvaTec.eFormsMessages.Messages.EntryDocumentoComSchemaInvalido));

                        transactionMethodsManager.AddMethod(() => this._servicesPool.LogDocumentMessageService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID,
                            MessageKindEnum.CTe, StatusMessages.Erro, cStat));

                        transactionMethodsManager.AddMethod(() => this._servicesPool.LogDocumentStatusService.Create(sendProcessor.ProcessorData.ProcessID, sendProcessor.ProcessorData.LogDocID, cStat, LogDocumentStatusEnum.Rejected));

                        _processorHelperCTe.CreateERPIntegrationProcessForSchemaFailHQL(sendProcessor,
                                  this._log, transactionMethodsManager);

                        LogDocumentVO logDocument = new LogDocumentVO()
                        {
                            Id = sendProcessor.ProcessorData.LogDocID,
                            DocumentStatus = 2
                        };

                        transactionMethodsManager.AddMethod(() => this._servicesPool.LogDocumentService.UpdateById(
                         logDocument,
                         logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));

                        //Estatistica
                        StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItemHQL(
                           xmlDoc.ToString(),
                           keyValue,
                           StatisticsStatusEnum.Rejected,
                            StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob,
                            _cteConnection.AmbientType);
                        if (statisticItem != null) transactionMethodsManager.AddMethod(() => this._servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));

                        _processorHelperCTe.VerifyProcessForAutoReprocessHQL(sendProcessor.ProcessorData.ProcessID, cStat,
                                sendProcessor.ProcessorData.LogDocID, this._log);
                    }
                }

                // Removal happens after the loop, when the live node list is no longer being
                // enumerated.
                foreach (var node in cteNodeToRemove)
                {
                    node.ParentNode.RemoveChild(node);
                }

                // From here the batch XML holds only the CTe nodes that passed both checks.
                eLoteXml = docLoteToRemove.OuterXml;

                if (ValidXmlDTOList.Count > 0)
                {
                    // The list is passed by ref and may be replaced, so the count, keys and send
                    // below are read from it after this call.
                    base.BuildNewBatch(ref ValidXmlDTOList, transactionMethodsManager);

                    this._log.DebugFormat("Enviando novo lote ID {0} com {1} documentos", _cteProcessor.LotID, ValidXmlDTOList.Count);

                    //Atualiza xml do lote varrido com o novo lote
                    _cteProcessor.eLotXml = eLoteXml;
                    // IdentifyList is replaced with the keys of the surviving documents, so the
                    // batch processor built next works only on them.
                    List<string> docKeyList = new List<string>();
                    ValidXmlDTOList.ForEach(pro => docKeyList.Add(pro.ProcessorData.DocumentKey));
                    _cteProcessor.IdentifyList = docKeyList;

                    // The batch processor comes from the Spring context with the current processor
                    // and connection as constructor arguments; SendBatch runs before the queued
                    // rejection writes are invoked below.
                    IBatchProcessor batchProcessor = (IBatchProcessor)SpringContextManager.Instance.GetObject("CTeBatchProcessor", new object[] { _cteProcessor, _cteConnection });

                    batchProcessor.SendBatch();

                }
                else
                {
                    // With no document left there is nothing to send: the batch status becomes
                    // Received and an update of that single property is queued.
                    batch.BatchStatus = BatchStatusEnum.Received;
                    transactionMethodsManager.AddMethod(() => this._servicesPool.BatchService.UpdateById(this._batch,
                        _batch.GetPropertyInfo(() => _batch.BatchStatus)));
                    this._databaseFacade.InvokeTransactionMethods(transactionMethodsManager);
                    this._log.DebugFormat("Todos os documentos do lote ID {0} estavam com falha de schema", _cteProcessor.LotID);
                }

                // Runs every write queued above, including the rejection records of documents that
                // failed validation.
                this._databaseFacade.InvokeTransactionMethods(transactionMethodsManager);

            }
            catch (DatabaseException ex)
            {
                // Database errors are logged and rethrown to the caller instead of rejecting the
                // processors.
                this._log.DebugFormat("Erro de banco de dados validando schema do lote ID {0} Detalhes: {1}", _cteProcessor.LotID, ExceptionHelper.FormatExceptionMsg(ex));
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing schema folder, a missing key or a parse
                // error, is not rethrown: every processor is rejected with cStat and
                // strRecRecepcao.
                this._log.DebugFormat("Erro validando schema do lote ID {0} Detalhes: {1}", _cteProcessor.LotID, ExceptionHelper.FormatExceptionMsg(ex));
                this.RejectProcessors(cStat, strRecRecepcao);
            }

        }

        /// <summary>
        /// Returns true only when an infModal element exists, the modal code is one of "01" to "06"
        /// and the matching modal XSD accepts the content; any other case leaves isValid false.
        /// </summary>
        private bool ValidateModal(string docXml)
        {
            XDocument doc = XDocument.Parse(docXml);

            var isValid = false;

            var infModal = doc.FindElement("infModal");

            if (infModal != null)
            {
                var infModalStr = infModal.ToString();
                // The namespace is stripped from the copied infModal so that, below, a declaration
                // can be added to the single modal element passed to ValidateSchema.
                infModalStr = _xmlHelperCTe.RemoveNamespaceFromXml(infModalStr);

                infModalStr = infModalStr.Trim(); // remove espaços desnecessarios

                // The modal code chooses the schema; a value outside the six cases matches no
                // branch, so the document is treated as invalid.
                var modal = doc.FindElement("modal").ValueOrDefault();

                // Matched with the targetNamespace argument given to ValidateSchema, so the modal
                // element is validated in that namespace.
                var defaultNamespace = "http://www.portalfiscal.inf.br/cte";

                var cabVersion = _cteConnection.CabVersionSynchronous;

                switch (modal)
                {
                    case "01": // modal rodoviário
                        // Example: cabVersion "3.00" gives
                        // "...\schemas\cte\3.00\cteModalRodoviario_v3.00.xsd", read straight from
                        // the version folder and not from the newest subfolder chosen in
                        // ValidSchemaXML.
                        var rodoSchemaPath = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + cabVersion + "\\" + "cteModalRodoviario_v" + cabVersion + ".xsd";
                        // Inserts xmlns after every "<rodo", so "<rodo>" becomes "<rodo
                        // xmlns=...>"; the outer infModal tag keeps no namespace.
                        infModalStr = infModalStr.Replace("<rodo", "<rodo" + " xmlns=\"" + defaultNamespace + "\"");
                        isValid = _xmlHelperCTe.ValidateSchema(infModalStr, rodoSchemaPath, _log, defaultNamespace);
                        break;
                    case "02": // modal aérea
                        var aereoSchemaPath = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + cabVersion + "\\" + "cteModalAereo_v" + cabVersion + ".xsd";
                        // Same pattern as the road case: the aereo element gets the default
                        // namespace and is checked against its own modal XSD.
                        infModalStr = infModalStr.Replace("<aereo", "<aereo" + " xmlns=\"" + defaultNamespace + "\"");
                        isValid = _xmlHelperCTe.ValidateSchema(infModalStr, aereoSchemaPath, _log, defaultNamespace);
                        break;
                    case "03": // modal aquaviário
                        var aquavSchemaPath = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + cabVersion + "\\" + "cteModalAquaviario_v" + cabVersion + ".xsd";
                        // Same pattern for the aquav element and the aquatic modal XSD.
                        infModalStr = infModalStr.Replace("<aquav", "<aquav" + " xmlns=\"" + defaultNamespace + "\"");
                        isValid = _xmlHelperCTe.ValidateSchema(infModalStr, aquavSchemaPath, _log, defaultNamespace);
                        break;
                    case "04": // modal ferroviário
                        var ferrSchemaPath = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + cabVersion + "\\" + "cteModalFerroviario_v" + cabVersion + ".xsd";
                        // Same pattern for the ferrov element and the rail modal XSD.
                        infModalStr = infModalStr.Replace("<ferrov", "<ferrov" + " xmlns=\"" + defaultNamespace + "\"");
                        isValid = _xmlHelperCTe.ValidateSchema(infModalStr, ferrSchemaPath, _log, defaultNamespace);
                        break;
                    case "05": // modal dutoviário
                        var dutoSchemaPath = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + cabVersion + "\\" + "cteModalDutoviario_v" + cabVersion + ".xsd";
                        // Same pattern for the duto element and the pipeline modal XSD.
                        infModalStr = infModalStr.Replace("<duto", "<duto" + " xmlns=\"" + defaultNamespace + "\"");
                        isValid = _xmlHelperCTe.ValidateSchema(infModalStr, dutoSchemaPath, _log, defaultNamespace);
                        break;
                    case "06": // modal multimodal
                        // The file name here is cteMultiModal rather than the cteModal prefix used
                        // by the other five cases.
                        var mmSchemaPath = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + cabVersion + "\\" + "cteMultiModal_v" + cabVersion + ".xsd";
                        infModalStr = infModalStr.Replace("<multimodal", "<multimodal" + " xmlns=\"" + defaultNamespace + "\"");
                        isValid = _xmlHelperCTe.ValidateSchema(infModalStr, mmSchemaPath, _log, defaultNamespace);
                        break;
                }
            }

            // Stays false when infModal is missing or the modal code matched no case.
            return isValid;
        }

        #endregion

    }

}
