/*
 * Prepares CT-e batches for sending and handles the web service's answers, on top of
 * AbstractBatchProcessor. ValidSchemaXML checks each document against the main and modal XSD
 * files, cuts failing documents out of the batch text, trims the processor list in place and marks
 * the batch Sent or Error, returning the trimmed text through its ref parameter. The Send*
 * overrides pick a reception client from the connection, the UF code and the CTeSimp form.
 * ProcessAllowedReturn and RejectBatch record returned status codes per document. Database writes
 * either run at once through _databaseFacade.InvokeSingleMethod or are queued on the shared
 * ITransactionMethodsManager and run together later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Statistics.Helper;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoSimpV4;
using JalvaTec.eForms.New.CTeServices.Manager.OutputConnection;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.CTeServices.RecepcaoCTe;
using JalvaTec.eForms.New.CTeServices.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.Services.Util;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// CT-e specific batch processor; it overrides the base class's hooks for schema checking,
    /// sending, tolerated return codes and rejection.
    /// </summary>
    public class CTeBatchProcessor : AbstractBatchProcessor
    {
        /// <summary>
        /// Holds the same connection given to the base constructor, but typed as CteConnectionVO,
        /// so CabVersionSynchronous, ConnectionCte400, AmbientType and ConfigXmlObject can be read
        /// without casting.
        /// </summary>
        private CteConnectionVO _cteConnection;

        public CTeBatchProcessor(ProcessorDTO processorDTO, CteConnectionVO connection) : base(processorDTO, connection)
        {
            _cteConnection = connection;
        }

        /// <summary>
        /// Matches each processor to its CTe or CTeSimp element and validates it. Passing documents
        /// are kept. Failing ones are removed from the batch text and their rejection writes are
        /// queued on transactionMethodsManager. Returns true and replaces batchXml when at least
        /// one document survives; otherwise the caller's batchXml is left as it was.
        /// </summary>
        protected override bool ValidSchemaXML(ref string batchXml, BatchVO batch,
            int cstat, List<IProcessor> processors, bool inContingency,
            ITransactionMethodsManager transactionMethodsManager)
        {
            try
            {
                // processors.Count here is the count before any document is dropped.
                log.DebugFormat("Validando schema do lote ID {0} com {1} documentos", batch.Id, processors.Count);

                List<IProcessor> sendProcessors = new List<IProcessor>();

                // Working copy of the batch text; each failing document is cut out of it, and it
                // is only copied back to batchXml on the success path.
                var newLot = batchXml;

                var version = _cteConnection.CabVersionSynchronous;

                // Schema folder is ConnectorFolder\schemas\cte\<version>. For version "4.00" that
                // is ...\schemas\cte\4.00, and the subfolder whose full path sorts highest as a
                // string is taken as the schema set.
                var path = RegistryConfiguration.Instance.ConnectorFolder + @"\schemas\cte\" + version;
                var pathVersion = Directory.GetDirectories(path).OrderByDescending(x => x).FirstOrDefault();
                var schemaFile = string.Empty;


                IEnumerable<XElement> ctes = null;
                XDocument batchDoc = XDocument.Parse(batchXml);
                // The presence of any CTeSimp element switches the whole batch to the simplified
                // schema file and to CTeSimp elements; otherwise CTe elements and
                // cte_v<version>.xsd are used.
                bool isCteSimp = batchDoc.ElementExists("CTeSimp");
                if (isCteSimp)
                {
                    schemaFile = pathVersion + @"\cteSimp_v" + version + ".xsd";
                    ctes = batchDoc.FindElements("CTeSimp");
                }
                else
                {
                    schemaFile = pathVersion + @"\cte_v" + version + ".xsd";
                    ctes = batchDoc.FindElements("CTe");
                }

                foreach (IProcessor sendProcessor in processors)
                {
                    // The document is found by a substring match of its key inside the infCte Id
                    // attribute. First() throws when no element matches, and the catch below then
                    // rejects every processor.
                    var cteElemento = ctes
                        .Where(cte => cte.FindChild("infCte").FindAttribute("Id").Value.Contains(sendProcessor.ProcessorData.DocumentKey))
                        .First();
                    
                    // A document must pass the main schema and then its modal schema. Failing
                    // either check leads to the same rejection path.
                    if (_xmlHelper.ValidateSchema(cteElemento.ToString(), schemaFile, log))
                    {
                        if (IsValidModal(cteElemento))
                        {
                            log.DebugFormat("lote ID {0} documento {1} com schema válido", batch.Id, sendProcessor.ProcessorData.DocumentKey);
                            sendProcessors.Add(sendProcessor);
                        }
                        else
                        {
                            // The helper returns a new string, so newLot has to be reassigned for
                            // the removal to take effect.
                            newLot = RejectAndFinalizeBatchWithSchemaFail(batch, cstat, transactionMethodsManager, sendProcessor, newLot, cteElemento);
                        }
                    }
                    else
                    {
                        newLot = RejectAndFinalizeBatchWithSchemaFail(batch, cstat, transactionMethodsManager, sendProcessor, newLot, cteElemento);
                    }
                }

                if (sendProcessors.Count > 0)
                {
                    // Trims the caller's list in place, so later steps only see the documents that
                    // are still in the batch text.
                    processors.RemoveAll(proc => !sendProcessors.Contains(proc));

                    List<long> processIDList = new List<long>();

                    // The surviving process IDs become the batch's process list before the batch
                    // is marked Sent.
                    sendProcessors.ForEach(pro => processIDList.Add(pro.ProcessorData.ProcessID));

                    batch.BatchStatus = BatchStatusEnum.Sent;
                    batch.ProcessIDListLong = processIDList;

                    // The update names BatchStatus and ProcessIdList, so only those columns are
                    // written.
                    transactionMethodsManager.AddMethod(() =>
                        _servicesPool.BatchService.UpdateById(batch, batch.GetPropertyInfo(() => batch.BatchStatus),
                                                              batch.GetPropertyInfo(() => batch.ProcessIdList)));
                    // Runs everything queued so far in one call. That includes the rejection
                    // writes queued for failed documents, together with the batch update.
                    _databaseFacade.InvokeTransactionMethods(transactionMethodsManager);

                    log.DebugFormat("Enviando novo lote ID {0} com {1} documentos", batch.Id, sendProcessors.Count);

                    batchXml = newLot;

                    return true;
                }

                // Path where every document failed: the batch becomes Error and nothing is sent.
                batch.BatchStatus = BatchStatusEnum.Error;

                transactionMethodsManager.AddMethod(() =>
                    _servicesPool.BatchService.UpdateById(batch, batch.GetPropertyInfo(() => batch.BatchStatus)));
                _databaseFacade.InvokeTransactionMethods(transactionMethodsManager);

                // Clearing the list tells the caller there is nothing left to send.
                processors.Clear();
                log.DebugFormat("Todos os documentos do lote ID {0} estavam com falha de schema", batch.Id);

                return false;
            }
            catch (Exception ex)
            {
                log.DebugFormat("Erro validando schema do lote ID {0} Detalhes: {1}", batch.Id, ExceptionHelper.FormatExceptionMsg(ex));
                // Any exception, whether from parsing, a missing element or reading the schema
                // folders, leads to RejectProcessors on the full processor list, because the list
                // is only trimmed after the loop ends.
                RejectProcessors(cstat, processors, batch, inContingency, transactionMethodsManager);
                return false;
            }
        }

        /// <summary>
        /// Cuts one failing document out of the batch text and queues its rejection: a general
        /// message, a Rejected status and a CTe message with cstat, a statistics item, an ERP
        /// integration process and a ReceivePending document status. The PowerBI record is written
        /// directly instead of being queued. Returns the shortened batch text.
        /// </summary>
        private string RejectAndFinalizeBatchWithSchemaFail(BatchVO batch, int cstat,
            ITransactionMethodsManager transactionMethodsManager, IProcessor sendProcessor, string newLot, XElement cteElemento)
        {
            log.DebugFormat("lote ID {0} documento {1} schema inválido", batch.Id, sendProcessor.ProcessorData.DocumentKey);

            // The removal only works if the batch text contains the element exactly as it
            // serializes without formatting. If it does not, Replace finds nothing and the text
            // comes back unchanged.
            newLot = newLot.Replace(cteElemento.ToString(SaveOptions.DisableFormatting), string.Empty);

            // Only stub process and log document objects are built here; none of the queued writes
            // runs until the caller invokes the manager.
            var process = FillProcessVO(sendProcessor);
            var logDocument = new LogDocumentVO() { Id = sendProcessor.ProcessorData.LogDocID };

            transactionMethodsManager.AddMethod(() =>
                _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral,
                    StatusMessages.Sucesso, Messages.REJEITADO_LOTE_SCHEMA_INVALIDO.GetHashCode(), null,
                    MessageType.Geral));

            transactionMethodsManager.AddMethod(() =>
                _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, cstat,
                    LogDocumentStatusEnum.Rejected));

            transactionMethodsManager.AddMethod(() =>
                _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe,
                    StatusMessages.Sucesso, cstat, null, MessageType.Geral));


            log.DebugFormat("Criando estatísticas para o documento: {0} - lote: {1}", sendProcessor.ProcessorData.DocumentKey, batch.Id);
            // Statistics use the Rejected status and the Saida type; the item is only queued when
            // the helper returns one.
            var statisticItem = _statisticsHelperCTe.CreateStatisticsItem(sendProcessor.ProcessorData.eXml,
                 sendProcessor.ProcessorData.DocumentKey, StatisticsStatusEnum.Rejected,
                 StatisticsDocumentTypeEnum.Saida, sendProcessor.ProcessorData.TorrelioJob, _cteConnection.AmbientType, 0);
    
            if (statisticItem != null)
                transactionMethodsManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));

            _processorHelper.CreateERPIntegrationProcessForSchemaFail(sendProcessor, log, transactionMethodsManager);
            // Leaves the document pending reception.
            transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(sendProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.ReceivePending));

            //Criação do registro PowerBI para Rejeição
            PowerBIHelperCTe.InsertRejectedCTePowerBI(sendProcessor, cstat, "Rejeição: Falha no schema XML");
            
            return newLot;
        }

        /// <summary>
        /// Validates the infModal content on its own against the schema chosen by the modal code.
        /// The element is re-parsed as a standalone document, and the CT-e namespace is written
        /// into the modal root tag by text replacement so that the fragment validates outside its
        /// parent.
        /// </summary>
        private bool IsValidModal(XElement cteElemento)
        {
            // Re-parsing gives a detached copy, so searching for infModal and modal cannot reach
            // other documents in the batch.
            XDocument cteXML = XDocument.Parse(cteElemento.ToString());
            string xmlModalInf = cteXML.FindElement("infModal").ToString();
            xmlModalInf = xmlModalInf.Trim();
            string tpModal = cteXML.FindElement("modal").Value;

            var nameSpace = "http://www.portalfiscal.inf.br/cte";
            bool isValidModal = false;
            string schemaFileModal = string.Empty;

            var version = _cteConnection.CabVersionSynchronous;
            var path = RegistryConfiguration.Instance.ConnectorFolder + @"\schemas\cte\" + version;
            // Same folder lookup as in ValidSchemaXML, repeated for each document.
            var pathVersion = Directory.GetDirectories(path).OrderByDescending(x => x).FirstOrDefault();

            switch (tpModal)
            {
                case "01":
                    schemaFileModal = pathVersion + @"\cteModalRodoviario_v" + version + ".xsd";
                    xmlModalInf = xmlModalInf.Replace("<rodo", "<rodo xmlns=\"" + nameSpace + "\"");
                    break;
                case "02":
                    schemaFileModal = pathVersion + @"\cteModalAereo_v" + version + ".xsd";
                    xmlModalInf = xmlModalInf.Replace("<aereo", "<aereo xmlns=\"" + nameSpace + "\"");
                    break;
                case "03":
                    schemaFileModal = pathVersion + @"\cteModalAquaviario_v" + version + ".xsd";
                    xmlModalInf = xmlModalInf.Replace("<aquav", "<aquav xmlns=\"" + nameSpace + "\"");
                    break;
                case "04":
                    schemaFileModal = pathVersion + @"\cteModalFerroviario_v" + version + ".xsd";
                    xmlModalInf = xmlModalInf.Replace("<ferrov", "<ferrov xmlns=\"" + nameSpace + "\"");
                    break;
                case "05":
                    schemaFileModal = pathVersion + @"\cteModalDutoviario_v" + version + ".xsd";
                    xmlModalInf = xmlModalInf.Replace("<duto", "<duto xmlns=\"" + nameSpace + "\"");
                    break;
                case "06":
                    schemaFileModal = pathVersion + @"\cteMultiModal_v" + version + ".xsd";
                    xmlModalInf = xmlModalInf.Replace("<multimodal", "<multimodal xmlns=\"" + nameSpace + "\"");
                    break;
            }

            // This ValidateSchema call also receives the namespace, unlike the call for the main
            // document.
            isValidModal = _xmlHelper.ValidateSchema(xmlModalInf, schemaFileModal, log, nameSpace);
            return isValidModal;
        }

        /// <summary>
        /// Asynchronous batch reception. The client comes from the connection, the UF code and the
        /// job's certificate, and it is disposed by the using block. Only the enviCTe node of the
        /// batch is sent, and the response passes through VerifyWSReturn before being returned.
        /// </summary>
        protected override string SendBatchReceipt(string xmlBatch, string uf)
        {
            using (var service = WSCTeManager.GetRecepcao(_cteConnection, uf, ((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).CertficateName))
            {
                return _xmlHelperCTe.VerifyWSReturn(service.cteRecepcaoLote(_xmlHelperCTe.GetXmlNode(xmlBatch, "enviCTe")));
            }
        }

        /// <summary>
        /// Synchronous reception. The client is chosen per UF code, and WSCTeManager sends the
        /// batch and returns the answer text.
        /// </summary>
        protected override string SendBatchReceiptSync(string xmlBatch, string uf)
        {
            var service = GetWsRecepcaoSynchronous(uf);
            return WSCTeManager.ReturnRecepcaoAndGenerateCTeSync(service, _cteConnection, _processorDTO.TorrelioJob, xmlBatch);
        }

        /// <summary>
        /// Returns object because different UF groups use different client types. With
        /// ConnectionCte400, four UF codes share one client, two codes each have their own, and
        /// every other code falls to GetRecepcaoSyncV4. Without it, the UF code is ignored.
        /// </summary>
        private object GetWsRecepcaoSynchronous(string uf)
        {
            var certificateName = ((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).CertficateName;
            if (_cteConnection.ConnectionCte400)
            {
                switch (uf)
                {
                    case "35":
                    case "16":
                    case "26":
                    case "14":
                        return WSCTeManager.GetRecepcaoSyncSPv4(_cteConnection, certificateName);
                    case "50":
                        return WSCTeManager.GetRecepcaoSyncMSv4(_cteConnection, certificateName);
                    case "31":
                        return WSCTeManager.GetRecepcaoSyncMGv4(_cteConnection, certificateName);
                    default:
                        return WSCTeManager.GetRecepcaoSyncV4(_cteConnection, certificateName);
                }
            }
            else
            {
                return WSCTeManager.GetRecepcaoSync(_cteConnection, certificateName);
            }
        }

        /// <summary>
        /// True only for the four listed return codes.
        /// </summary>
        protected override bool IsSchemaFail(int cstat)
        {
            return cstat.IsEqualsAny(new int[] { 243, 215, 225, 580 });
        }

        public CTeProcessorDTO processorDTO { get; set; }

        /// <summary>
        /// Returns true at once when cstat is not in SendManager.cStatsCTe. For a tolerated code it
        /// logs every document, may flag the connection as unstable, and then either queues a
        /// pending resend or, for 678, resends in place. It returns false if the final code is
        /// still tolerated and not 678, and true otherwise.
        /// </summary>
        protected override bool ProcessAllowedReturn(int cstatOrig, int cstat, List<IProcessor> processors, bool isContingency, string xmlBatch, long batchId, DateTime batchDate, ITransactionMethodsManager transactionMethodsManager, string uf)
        {
            if (SendManager.cStatsCTe.Contains(cstat))
            {
                log.DebugFormat("CSTAT tolerado");

                // Counts the in-place resends for the 678 code; it is declared here because the
                // loop below reads it.
                var count = 0;

                processors.ForEach(processor =>
                {
                    {

                        var process = FillProcessVO(processor);
                        var logDocument = new LogDocumentVO { Id = processor.ProcessorData.LogDocID };

                        // In the central setting, general messages are written at once and only
                        // the CTe message is queued. Elsewhere, both the CTe message and the
                        // ReturnPendency status are queued.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            var message = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.GetMessagesByLogdocid(processor.ProcessorData.LogDocID));
                            // The "processed with rejection" message is written the first time.
                            // When it already exists and the version is not "4.00", the CABv2
                            // message is written instead. With version "4.00", the first message
                            // is written every time.
                            if (!message.Any(x => x.MessageCode == Messages.ATENCAO_RETORNO_LOTE_PROCESSADO_SUCESSO_COM_REJEICAO.GetHashCode()) || _cteConnection?.CabVersionSynchronous == "4.00")
                            {
                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral,
                                StatusMessages.Erro, Messages.ATENCAO_RETORNO_LOTE_PROCESSADO_SUCESSO_COM_REJEICAO.GetHashCode(), null, MessageType.Geral));
                            }
                            else
                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral,
                                StatusMessages.Erro, Messages.ATENCAO_RETORNO_LOTE_PROCESSADO_SUCESSO_CABv2.GetHashCode(), null, MessageType.Geral));

                            // When the original code is 114, it is logged in place of cstat.
                            if (!cstatOrig.IsIn(new int[] { 114 }))
                            {
                                transactionMethodsManager.AddMethod(() =>
                                    _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe,
                                   StatusMessages.Sucesso, cstat, null, MessageType.Geral));
                            }
                            else
                                transactionMethodsManager.AddMethod(() =>
                                    _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe,
                                 StatusMessages.Sucesso, cstatOrig, null, MessageType.Geral));
                        }
                        else
                        {
                            transactionMethodsManager.AddMethod(() =>
                                _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe,
                                    StatusMessages.Sucesso, cstat, null, MessageType.Geral));

                            transactionMethodsManager.AddMethod(() =>
                                _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument,
                                    cstat, LogDocumentStatusEnum.ReturnPendency));
                        }
                        // Clears the NHibernate session after each document so that entities
                        // loaded by the immediate calls do not build up. Queued methods have not
                        // run yet, so they are not affected.
                        SessionHelper.GetCurrentSession().Clear();
                    }
                });

                log.DebugFormat("Contingência = {0} do lote:{1}", isContingency, batchId);
                // The resend handling below runs only outside contingency; in contingency, the
                // queued writes are simply flushed.
                if (!isContingency)
                {
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        // Code 999 on a 4.00 central connection is treated as a sign of unstable
                        // service. The connection is flagged only when the job enables it, but
                        // every document gets the informative message either way.
                        if (cstat == 999
                            && _cteConnection?.CabVersionSynchronous == "4.00" && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            TorrelioCteJobVO job = this._processor.TorrelioJob as TorrelioCteJobVO;
                            if(job.JobConfigXmlObject.Fields.EnableSefazUnstableControl)
                            {
                                // A non-positive offline time is clamped to 0, so -5 becomes 0.
                                int timeSync = this._cteConnection.ConfigXmlObject.Fields.ConnectionOfflineTime > 0 ? this._cteConnection.ConfigXmlObject.Fields.ConnectionOfflineTime : 0;
                                UnstableConnectionManager.Instance.AddUnstableConnection(this._cteConnection.Id, timeSync, job.CertficateName, "1");
                                this.log.Debug(string.Format("Adicionando a conexão síncrona de id {0} e job {1} na lista de conexões instáveis.", this._cteConnection.Id, job.JobName));
                                // Records when the connection was flagged as unstable.
                                _unstableConnectionStart = DateTime.Now;
                            }
                            processors.ForEach(proci =>
                            {

                                var process = FillProcessVO(proci);
                                var logDocument = new LogDocumentVO { Id = proci.ProcessorData.LogDocID };

                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral,
                                StatusMessages.Informativo, Messages.ATENCAO_RETORNO_LOTE_PROCESSADO_SUCESSO_CABv4__2.GetHashCode(), null, MessageType.Geral));

                            });

                        }
                    }

                    // Any tolerated code other than 678 hands the batch to
                    // CreateSendPendingLotProcess instead of retrying here.
                    if (cstat != 678)
                        CreateSendPendingLotProcess(xmlBatch, processors, isContingency, cstat, batchId, batchDate, transactionMethodsManager);
                    else
                    {

                        // The loop stops at NumberCstatTolerated iterations or at the first answer
                        // that is not 678. It also breaks on the third 678 because of the count <
                        // 2 check. So with a setting of 5 there are at most three sends, with 1
                        // there is one send, and with 0 there are none and cstat stays 678.
                        while (count < _cteConnection.ConfigXmlObject.Fields.NumberCstatTolerated) //Controle para tentar 3 vezes
                        {
                            // Blocks the current thread for the job's ResendInterval before each
                            // resend.
                            Thread.Sleep(_processorDTO.TorrelioJob.JobConfigXmlObject.Fields.ResendInterval);

                            log.DebugFormat(
                                "Enviando o lote: ID = {0} - processo: {1}", batchId,
                                _processor.ProcessID);

                            // The same xmlBatch is resent; the connection's ConnectionCte400 flag
                            // chooses the synchronous client over the asynchronous one.
                            var strRetorno = ((CteConnectionVO)_processorDTO.TorrelioJob.TorrelioLinkComponent.OutputConnection).ConnectionCte400
                                ? SendBatchReceiptSync(xmlBatch, uf)
                                : SendBatchReceipt(xmlBatch, uf);

                            log.DebugFormat(
                                "Recepção OK do lote: ID = {0} - processo: {1} - Xml recebido: {2}", batchId,
                                _processor.ProcessID, strRetorno);


                            var xml = XDocument.Parse(strRetorno);
                            var xmotivo = "";
                            // If cStat is missing or not numeric, TryParse sets cstat to 0, which
                            // ends the loop.
                            int.TryParse(xml.FindElement("cStat").ValueOrDefault(), out cstat);
                            xmotivo = _xmlHelperCTe.GetDynamicMessage(cstat, "", strRetorno);

                            // Only the first two 678 answers are logged per document with
                            // ReturnPendency. A third 678 breaks the loop unlogged but leaves
                            // cstat at 678.
                            if (cstat == 678 && count < 2)
                            {

                                processors.ForEach(processor =>
                                {
                                    var process = FillProcessVO(processor);
                                    var logDocument = new LogDocumentVO { Id = processor.ProcessorData.LogDocID };

                                    transactionMethodsManager.AddMethod(() =>
                                        _servicesPool.LogDocumentMessageService.InsertLogMessage(process,
                                            logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso,
                                            cstat, xmotivo, MessageType.Geral));
                                    transactionMethodsManager.AddMethod(() =>
                                        _servicesPool.LogDocumentStatusService.InsertLogStatus(process,
                                            logDocument, cstat,
                                            LogDocumentStatusEnum.ReturnPendency));

                                    SessionHelper.GetCurrentSession().Clear();

                                });
                                count++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                // Runs every write queued above in one call, using NHibernate FlushMode.Auto.
                _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, NHibernate.FlushMode.Auto);

                // Example: the original 678 ends as 678 and returns true. If it ends as another
                // tolerated code, the method returns false; if it ends as a code that is not
                // tolerated, it returns true.
                if (cstat != 678)
                {
                    if (SendManager.cStatsCTe.Contains(cstat))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a detached ProcessVO from the processor's IDs, with ProcessData and
        /// RegistryProcess stubs that carry only an Id. In this class it only feeds log message and
        /// status inserts.
        /// </summary>
        private static ProcessVO FillProcessVO(IProcessor processor)
        {
            ProcessVO process = new ProcessVO();
            process.Id = processor.ProcessorData.ProcessID;
            process.ProcessDataId = processor.ProcessorData.ProcessDataID;
            process.LogDocId = processor.ProcessorData.LogDocID;
            process.Job = processor.ProcessorData.TorrelioJob;
            process.ProcessData = new ProcessDataVO { Id = processor.ProcessorData.ProcessDataID };
            process.RegistryProcess = new ProcessVO { Id = processor.ProcessorData.RegistryProcessID };
            return process;
        }

        /// <summary>
        /// Rejects every processor of the batch. The process status, CTe message, ReturnPendency
        /// status and ReceivePending document status are written at once. The statistics item and
        /// the follow-up integration process are queued on transactionMethodsManager, and the
        /// PowerBI record is written directly.
        /// </summary>
        protected override void RejectBatch(List<IProcessor> processors, int cstat, string xMotivo, ITransactionMethodsManager transactionMethodsManager)
        {
            // The message text is built once, since cstat and xMotivo are the same for every
            // document.
            var msgDescription = _xmlHelperCTe.GetDynamicMessage(cstat, xMotivo, null);

            processors.ForEach(processor =>
            {
                ProcessVO process = FillProcessVO(processor);
                var logDocument = new LogDocumentVO { Id = processor.ProcessorData.LogDocID, Job = processor.ProcessorData.TorrelioJob };

                // Puts the process back to Waiting.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessorData.ProcessID, ProcessStatusEnum.Waiting));

                _databaseFacade.InvokeSingleMethod(() =>
                    _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe,
                        StatusMessages.Sucesso, cstat, msgDescription, MessageType.Geral));

                _databaseFacade.InvokeSingleMethod(() =>
                    _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, cstat,
                        LogDocumentStatusEnum.ReturnPendency));

                // Only DocumentStatus is set on the stub, and UpdateById is limited to that
                // property, so the stub's empty fields are not written.
                logDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.ReceivePending;

                _databaseFacade.InvokeSingleMethod(() =>
                    _servicesPool.LogDocumentService.UpdateById(logDocument,
                        logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));

                log.DebugFormat("Criando estatísticas para o documento: {0}", processor.ProcessorData.DocumentKey);
                StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItem(processor.ProcessorData.eXml,
                    processor.ProcessorData.DocumentKey, StatisticsStatusEnum.Rejected,
                    StatisticsDocumentTypeEnum.Saida, processor.ProcessorData.TorrelioJob, _cteConnection.AmbientType, 0);

                if (statisticItem != null)
                    transactionMethodsManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));

                // The explicit Func<bool> cast picks the InvokeSingleMethod overload that returns
                // the value.
                bool hasDifferentXml = _databaseFacade.InvokeSingleMethod((Func<bool>)(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.DoENIWithDifferentXML)));
                // A contingency emission type, together with the job's await setting and no
                // DoENIWithDifferentXML status, leads to a national-portal consultation process.
                // Every other case leads to a Controle process. Both are created NotProcessed.
                if (_contingencyHelper.IsContingency(processor.ProcessorData.TpEmis) && _contingencyHelper.ShouldAwaitAuthorizationOrForbidden (logDocument.Job as TorrelioCteJobVO ) && !hasDifferentXml)
                    _integrationHelper.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.ConsultationCTeAtNationalizedPortal, transactionMethodsManager, ProcessStatusEnum.NotProcessed);
                else
                    _integrationHelper.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.Controle, transactionMethodsManager, ProcessStatusEnum.NotProcessed);
                
                //Criação do registro PowerBI para Rejeição
                PowerBIHelperCTe.InsertRejectedCTePowerBI(processor, cstat, xMotivo);

            });
        }

        /// <summary>
        /// Delegates to the base implementation with the CT-e receive processor kind.
        /// </summary>
        protected override void CreateReceiveProcess(string xmlBatch, BatchVO batch, string strRetorno, List<IProcessor> processors, int cstat)
        {
            base.CreateReceiveProcess(xmlBatch, batch, strRetorno, processors, cstat, ProcessorEnum.CTeReceive);
        }

        protected override void SetSVCConnectionToOffline(int uf, OutputConnectionVO connection)
        {
            // Narrows the connection with as before handing it to the shared
            // SVCConnectionStatusManager instance.
            SVCConnectionStatusManager.Instance.SetSVCConnectionToOffline(uf, connection as CteConnectionVO);
        }

        protected override bool IsSVCOnline(int uf, CteConnectionVO connection, string certificateName)
        {
            // The online check is delegated to the shared manager, keyed by UF code, connection
            // and certificate.
            return SVCConnectionStatusManager.Instance.IsSVCOnline(uf, connection, certificateName);
        }

        /// <summary>
        /// Simplified CT-e reception always uses the V4 simplified client; neither the UF code nor
        /// ConnectionCte400 is consulted.
        /// </summary>
        protected override string SendBatchReceiptCTeSimp(string xmlBatch)
        {
            var certificateName = ((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).CertficateName;
            var service = WSCTeManager.GetRecepcaoSimpV4(_cteConnection, certificateName);
            return WSCTeManager.ReturnRecepcaoAndGenerateSoapCTeSimp(service, _cteConnection, _processorDTO.TorrelioJob, xmlBatch);
        }
    }
}
