/*
 * Handles a request to consult an NF-e. A throttled Process call resolves the consult XML, the
 * document key and the output connection, then dispatches on an optional tpConsulta read from the
 * XML. Most consult types query nothing here: they pick an integration processor type, either
 * fixed or chosen from the document's state in the processing base.
 * CreateIntegrationProcessAndFinalizeProcess then queues that integration process and marks the
 * current one Processed in a single DAO batch. Only ConsultAndSaveResultDocumentStatusAndEvents
 * calls the SEFAZ web service directly and stores the returned XML. Methods share state through
 * the processor VO and the cached connection field.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;


namespace JalvaTec.Services.Business.Processor.Impl
{
    public partial class NFeConsultProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Set from _processorVO at the start of every Process call; the other methods reach the
        /// job, the services and the IDs through it.
        /// </summary>
        private NFeProcessorVO processor;
        /// <summary>
        /// Resolved once per instance in ConsultNFe and kept for re-enqueued runs, so later runs
        /// reuse it without reading the key's type character again.
        /// </summary>
        private NfeConnectionVO connection;
        private log4net.ILog _log;

        public NFeConsultProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        /// <summary>
        /// Runs at most one consult per 30 seconds for this processor VO. For example, if
        /// LastExecution was 10 seconds ago, difference.TotalSeconds is 10, so the instance sleeps
        /// 10 ms and re-queues itself instead of consulting.
        /// </summary>
        public void Process()
        {
            try
            {
                _log = LogFactory.Instance.GetLogger(LogFactory.Consult);
                this.processor = (NFeProcessorVO)this._processorVO;
                // Resets the working copy on each run. ConsultNFe strips tpConsulta only from
                // eConsultXml, so eXml keeps the text as received.
                this.processor.eConsultXml = this.processor.eXml;

                TimeSpan difference = DateTime.Now.Subtract(processor.LastExecution);
                if (difference.TotalSeconds > 30)
                {
                    // Stamped before ConsultNFe runs, so a run that ends in a DataBaseException
                    // still starts a new 30-second window. The instance re-queued on top then
                    // waits out that window like any other.
                    processor.LastExecution = DateTime.Now;

                    ConsultNFe();
                }
                else
                {                   
                    Thread.Sleep(10);
                    processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // Only DataBaseException is handled here: it is stored on ProcessorData and the
                // instance goes to the front of the queue. Any other exception leaves this method.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private void ConsultNFe()
        {
            XmlManipulation manipulateXml = new XmlManipulation();

            if (string.IsNullOrEmpty(this.processor.eConsultXml))
            {
                // Solicitação de consulta enviada pelo cliente não possui o xml de consulta, busca o documento no banco de dados.
                this.processor.eXml = this.processor.ProcessService.GetProcess(this.processor.ProcessID).Document;
                // Both fields are kept in step with the stored document, so the tpConsulta check
                // below reads the fetched XML.
                this.processor.eConsultXml = processor.eXml;
            }

            // The key is read from the chNFe tag only when the request did not already carry one.
            if (String.IsNullOrEmpty(this.processor.DocumentKey))
                this.processor.DocumentKey = manipulateXml.TagSeek(this.processor.eConsultXml, "chNFe");

            if (connection == null)
            {
                // Takes the single character at index 34 of the key without its prefix. "6" or "7"
                // asks for the SVC connection of that number; if none is configured, the ?? falls
                // back to the link component's output connection, which other values use directly.
                string type = this.processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1) as string;
                if (type.IsIn("6", "7"))
                    connection = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(type), ((TorrelioNfeJobVO)this.processor.TorrelioJob).SVCConnection) ?? _processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
                else
                {
                    connection = _processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
                }
            }

            // Used when the XML contains no tpConsulta text at all.
            ConsultTypeVO consultType = ConsultTypeVO.WebService;

            // 8.1.8.2. tpConsulta 
            // Formato: N, Tipo: OC,Ocorrência: 1-10
            // Domínio: (D);
            // D = "1"; D = "2"; D = "3"; D = "4"; D = "5"; D = "6"; D = "7"; D = "8"; D = "9"; D="10";
            // D="0" ou vazio -> Sem ocorrência
            if (this.processor.eConsultXml.Contains("tpConsulta"))
            {
                short tpConsulta = 0;
                // If the tag text is not a valid short, TryParse leaves tpConsulta at 0.
                short.TryParse(manipulateXml.TagSeek(this.processor.eConsultXml, "tpConsulta"), out tpConsulta);
                consultType = (ConsultTypeVO)tpConsulta;

                // Outside the central environment only codes 0 to 8 are accepted; anything else
                // marks the process Error and stops. In the central environment any parsed code
                // reaches the switch, and codes it does not handle fall to default.
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && (tpConsulta < 0 || tpConsulta > 8))  // Central nacional pode aceitar códigos acima de 08.
                {
                    _log.DebugFormat("Tipo de consulta inválido para consultas de NFe.");

                    List<DAOMethodInvocationItem> daoMethods = new List<DAOMethodInvocationItem>();
                    daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, this.processor.ProcessID, NewProcessStatus.Error));
                    this.processor.ProcessService.InvokeDAOMethods(daoMethods);
                    return;
                }

                // Remove tpConsulta do XML de consulta para não gerar rejeição na consulta.
                this.processor.eConsultXml = this.processor.eConsultXml.Replace("<tpConsulta>" + tpConsulta.ToString() + "</tpConsulta>", "");
            }

            // Strips any prefix and prepends "NFe", giving the one key form used for the log
            // lookup and for the consult methods below.
            string documentKey = "NFe" + this.processor.DocumentKey.RemoveDocumentKeyPrefix();
            // The methods below treat a LogDocID below 1 as the document not being in the
            // processing base.
            this.processor.LogDocID = this.processor.LogDocumentService.FindLogDocumentIDByKey(this.processor.TorrelioJob.id, documentKey);

            // The three manifest event types do nothing here and leave the process status as it
            // was.
            switch (consultType)
            {
                case ConsultTypeVO.WebService:
                    ConsultWebService(documentKey);
                    break;
                case ConsultTypeVO.ProcessBase:
                    ConsultProcessBase(documentKey);
                    break;
                case ConsultTypeVO.WebServiceOnlyEvents:
                    ConsultWebServiceOnlyEvents(documentKey);
                    break;
                case ConsultTypeVO.ProcessBaseOnlyEvents:
                    ConsultProcessBaseOnlyEvents(documentKey, true);
                    break;
                // The combined types run two consults in sequence. Two integration processes are
                // created, and the Processed status item for this process is invoked once per
                // consult.
                case ConsultTypeVO.WebServiceIntegrateStatus:
                    ConsultWebService(documentKey);
                    ConsultWebServiceOnlyEvents(documentKey);
                    break;
                case ConsultTypeVO.ProcessBaseIntegrateStatus:
                    ConsultProcessBase(documentKey);
                    ConsultProcessBaseOnlyEvents(documentKey, true);
                    break;
                case ConsultTypeVO.QueryManifestEventOnDB:
                case ConsultTypeVO.QueryManifestEventOnDBSefaz:
                case ConsultTypeVO.QueryManifestEventOnSefaz:
                    break;
                case ConsultTypeVO.ConsultAndSaveResultDocumentStatusAndEvents:
                    ConsultWebServiceAndSaveResult(consultType, documentKey);
                    break;
                default:
                    // Codes without a branch mark the process Error through a direct
                    // SetProcessStatus call rather than a DAO batch.
                    _log.Error(String.Format("Tipo de consulta não suportado. Tipo: {0}. ProcessID: {1}",
                        consultType.GetHashCode(), processor.ProcessID));

                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                    break;
            }
        }
        
        /// <summary>
        /// Looks up the pending consult record, calls the web service and patches the event IDs. It
        /// then stores the result on the record as Finished and marks the process Processed. On any
        /// exception the error is logged, plus a log message in the central environment, and
        /// neither the record nor the process status is changed.
        /// </summary>
        private void ConsultWebServiceAndSaveResult(ConsultTypeVO consultType, string documentKey)
        {
            try
            {
                // Looked up by the stored DocumentKey, not by the NFe-prefixed documentKey that is
                // sent to the web service.
                var consult = this.processor.ProcessService.FindRegisterPendingConsultByKey(this.processor.DocumentKey);
                var xmlResult = this.Consult(documentKey, consult);
                XDocument xd = XDocument.Parse(xmlResult);

                // Define o atributo ID nos retonos de eventos que chegam sem esse atributo (defeito portal sefaz)
                var retEvents = xd.FindElements("retEvento").ToList();
                foreach (XElement retEvent in retEvents)
                {
                    var infEvent = retEvent.FindChild("infEvento");
                    var infEventId = infEvent.Attribute("Id");
                    // An infEvento whose Id is missing or not exactly 17 characters long gets "ID"
                    // followed by that event's nProt. An existing 17-character Id is kept.
                    if (infEventId == null || infEventId.Value.Length != 17)
                    {
                        var nProt = retEvent.FindChild("nProt").Value;
                        infEvent.SetAttributeValue("Id", "ID" + nProt);
                    }
                }

                // The patched tree is serialized, so the saved RetXml contains the added Id
                // attributes.
                string xml = xd.ToString();

                consult.RetXml = xml;
                consult.Status = SefazStatusConsultEnum.Finished;
                this.processor.ProcessService.UpdateSefazStatusConsult(consult);

                // A log message is written only when the document exists in the base and the
                // central environment is active.
                if (this.processor.LogDocID > 0 && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.InsertLogMessage(
                        this.processor,
                        Messages.NFE_CENTRAL_CONSULTA_SUCESSO,
                        StatusMessages.Sucesso);

                // Reached only when the call, the parse and the record update all succeeded.
                this.processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Processed);
            }
            catch (Exception ex)
            {
                _log.Error(String.Format("Erro ao processar o pedido de consulta do tipo {0} ID {1} para o documento {2}. Ex: {3}.",
                consultType.GetHashCode(), this.processor.ProcessID, documentKey, ex.Message));

                if (this.processor.LogDocID > 0 && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.InsertLogMessage(
                        this.processor,
                        Messages.NFE_CENTRAL_CONSULTA_ERRO,
                        StatusMessages.Erro);
            }
        }

        private string Consult(string key, SefazStatusConsultVO consult)
        {
            // The first two characters of the key after its prefix are parsed as an int for the
            // call. Non-digit text makes int.Parse throw, which the caller catches and logs.
            string uf = key.RemoveDocumentKeyPrefix().Substring(0, 2);

            // The request is built for the cached connection, and that connection's IsContingency
            // flag is passed on to CallConsult.
            string xmlSend = HelperXml.CreateXmlConsult(connection, key);

            return WSNFeManager.CallConsult(
                connection, 
                this.processor.TorrelioJob.CertName, 
                int.Parse(uf), 
                xmlSend,
                connection.IsContingency);
        }

        /// <summary>
        /// Calls no web service itself; it only queues an IntegrationConsult process and finalizes
        /// the current one.
        /// </summary>
        private void ConsultWebService(string documentKey)
        {
            _log.DebugFormat("Criando processo de integração para consulta no WS da SEFAZ para documento {0}", documentKey);
            CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationConsult);
        }

        /// <summary>
        /// Same as ConsultWebService but queues the events variant, IntegrationConsultEvent.
        /// </summary>
        private void ConsultWebServiceOnlyEvents(string documentKey)
        {
            _log.DebugFormat("Criando processo de integração para consulta no WS da SEFAZ para documento {0}", documentKey);
            CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationConsultEvent);
        }

        /// <summary>
        /// The document's events registered at SEFAZ (cStat 135/136), each integrated from its own process data, as the
        /// MDF-e consult does; cancellation events only when integrateEventCanc is set.
        /// </summary>
        private void ConsultProcessBaseOnlyEvents(string documentKey, bool integrateEventCanc)
        {
            _log.DebugFormat("Consultando eventos do documento {0} na base do Connector", documentKey);

            // If the document is unknown to the base, a Rule24 integration is queued instead of
            // event integrations.
            if (processor.LogDocID < 1)
            {
                _log.DebugFormat("Documento {0} não consta na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationEventRule24);
                return;
            }

            var eventService = (JalvaTec.eForms.Services.Business.Events.IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
            var eventList = eventService.FindEventByLog(processor.LogDocID, new int[] { 135, 136 });

            // If the document is known but has no event with those statuses, Rule31 is queued.
            if (eventList.Count == 0)
            {
                _log.DebugFormat("Documento {0} sem eventos vinculados", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationEventRule31);
                return;
            }

            // Each event gets its own integration process carrying its ProcessDataID. Every call
            // also adds the Processed status item for this process, so n events give n DAO batches
            // with that item.
            foreach (var item in eventList)
            {
                var tpEvent = (JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)item.TpEvento;
                // Both calls in this file pass true, so for them this filter skips nothing.
                if (!integrateEventCanc && tpEvent.IsIn(JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCanc, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFCeCanc))
                    continue;

                _log.DebugFormat("Criando processo de integração para o evento de {0} do documento {1}", tpEvent, documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationConsultEventFromProcess, null, item.ProcessDataID);
            }
        }

        /// <summary>
        /// Checks the document's states in a fixed priority: cancelled, then authorized, nullified
        /// and forbidden, then pending send or return, then aborted, rejected, duplicated and
        /// schema-failed. The first match queues one integration process and stops. For the first
        /// four states, a missing process falls through to the next check. If nothing matches, only
        /// a debug line is written and the process status is not changed.
        /// </summary>
        private void ConsultProcessBase(string documentKey)
        {
            _log.DebugFormat("Consultando documento {0} na base do Connector", documentKey);

            // Verifica na base de processamento 
            if (processor.LogDocID < 1)
            {
                _log.DebugFormat("Documento {0} não consta na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule24);
                return;
            }

            // Resultado de cancelamento (mais importante do que a autorização)
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Cancelled))
            {
                // The process is fetched by the ID recorded for the Cancelled status. A null
                // result drops through to the Authorized check.
                NewProcessVO processVO = processor.ProcessService.GetProcess(processor.ProcessService.GetProcessId(processor.LogDocID, LogDocumentStatusEnum.Cancelled));
                if (processVO != null)
                {
                    _log.DebugFormat("Documento {0} cancelado na base de processamento", documentKey);

                    ProcessorEnum processorType;
                    // A cancellation made by the cancel-or-nullify processor uses the CanInu
                    // variant. Otherwise, an AutXml containing "<infEvento" marks an event
                    // cancellation, integrated as a cancel or as an event according to the job's
                    // IntegrateCancEventsAsCanc flag. Any other AutXml is integrated as a cancel.
                    if (processVO.ProcessorType == ProcessorEnum.NFeCancelOrInut)
                        processorType = ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml;
                    else 
                    {
                        if (processVO.AutXml.Contains("<infEvento"))
                            processorType = ((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelFromCancelProcessRetXml : ProcessorEnum.IntegrationCancelFromEventProcessRetXml;
                        else
                            processorType = ProcessorEnum.IntegrationCancelFromCancelProcessRetXml;
                    }

                    CreateIntegrationProcessAndFinalizeProcess(processorType, processVO);
                    return;
                }
            }

            // Resultado de envio (autorizado, denegado ou inutilizado)
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized))
            {
                NewProcessVO processVO = processor.ProcessService.GetProcess(processor.ProcessService.GetProcessId(processor.LogDocID, LogDocumentStatusEnum.Authorized));
                if (processVO != null)
                {
                    _log.DebugFormat("Documento {0} autorizado na base de processamento", documentKey);
                    CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendFromSendProcessRetXml, processVO);
                    return;
                }
            }
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Nullify))
            {
                NewProcessVO processVO = processor.ProcessService.GetProcess(processor.ProcessService.GetProcessId(processor.LogDocID, LogDocumentStatusEnum.Nullify));
                if (processVO != null)
                {
                    _log.DebugFormat("Documento {0} inutilizado na base de processamento", documentKey);
                    // As with cancellation, a nullification made by the cancel-or-nullify
                    // processor uses the CanInu variant.
                    ProcessorEnum processorType = processVO.ProcessorType == ProcessorEnum.NFeCancelOrInut ? ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml : ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml;
                    CreateIntegrationProcessAndFinalizeProcess(processorType, processVO);
                    return;
                }
            }
            if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Forbidden))
            {
                NewProcessVO processVO = processor.ProcessService.GetProcess(processor.ProcessService.GetProcessId(processor.LogDocID, LogDocumentStatusEnum.Forbidden));
                if (processVO != null)
                {
                    _log.DebugFormat("Documento {0} denegado na base de processamento", documentKey);
                    CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendForbidden, processVO);
                    return;
                }
            }

            // Resultado de pendências de envio ou retorno
            LogDocumentVO logDoc = processor.LogDocumentService.FindLogDocumentById(processor.LogDocID);
            // Pending states are checked before the aborted, rejected, duplicated and schema
            // statuses. A pending document therefore gets Rule25 or Rule26 even if it also carries
            // one of those statuses.
            if (logDoc.PendingStatus == LogDocumentPendingStatusEnum.SendPending)
            {
                _log.DebugFormat("Documento {0} pendente de envio na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule25);
            }
            else if(logDoc.PendingStatus == LogDocumentPendingStatusEnum.ReceivePending)
            {
                _log.DebugFormat("Documento {0} pendente de retorno na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule26);
            }
            // Muito resultados de envio, retorno ou estouro de tentativas
            else if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.SendAborted))
            {
                _log.DebugFormat("Documento {0} com envio abortado na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule19);
            }
            else if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ReturnAborted))
            {
                _log.DebugFormat("Documento {0} com retorno abortado na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule20);
            }
            else if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Rejected))
            {
                _log.DebugFormat("Documento {0} rejeitado na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRejected);
            }
            else if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Duplicated))
            {
                _log.DebugFormat("Documento {0} rejeitado por duplicidade na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendDuplicated);
            }
            else if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.SchemaFail))
            {
                _log.DebugFormat("Documento {0} rejeitado por falha de schema na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendSchemaFail);
            }
            else
            {
                // No integration is created and the process is not finalized, so it keeps its
                // current status.
                _log.DebugFormat("Não foi possível gerar integração para o documento {0} pois seu status não foi identificado.", documentKey);
            }
        }

        /// <summary>
        /// Shorthand for the overload with no base process.
        /// </summary>
        private void CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum integrationProcessType)
        {
            CreateIntegrationProcessAndFinalizeProcess(integrationProcessType, null);
        }

        /// <summary>
        /// Puts the Processed status for this process into the list and hands the list to
        /// ERPManager.CreateIntegrationProcess. The whole list then runs in one InvokeDAOMethods
        /// call, so the status change is applied only then. The integration process is requested
        /// with NotProcessed status.
        /// </summary>
        private void CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum integrationProcessType, NewProcessVO baseIntegrationProcess)
        {
            List<DAOMethodInvocationItem> daoMethods = new List<DAOMethodInvocationItem>();
            daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                this.processor.ProcessID, NewProcessStatus.Processed));

            // Without a base process the integration is built from the current processor; with
            // one, from the job and that stored process.
            if (baseIntegrationProcess == null)
                ERPManager.CreateIntegrationProcess(this.processor, integrationProcessType, daoMethods, NewProcessStatus.NotProcessed);
            else
                ERPManager.CreateIntegrationProcess((TORRELIOEletronicJobVO)processor.TorrelioJob, baseIntegrationProcess, integrationProcessType, daoMethods, NewProcessStatus.NotProcessed);

            this.processor.ProcessService.InvokeDAOMethods(daoMethods);
        }

        /// <summary>
        /// Same as the overload above but also passes processDataId to ERPManager; the per-event
        /// integrations use this overload.
        /// </summary>
        private void CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum integrationProcessType, NewProcessVO baseIntegrationProcess, long processDataId)
        {
            List<DAOMethodInvocationItem> daoMethods = new List<DAOMethodInvocationItem>();
            daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                this.processor.ProcessID, NewProcessStatus.Processed));

            if (baseIntegrationProcess == null)
                ERPManager.CreateIntegrationProcess(this.processor, integrationProcessType, daoMethods, processDataId, NewProcessStatus.NotProcessed);
            else
                ERPManager.CreateIntegrationProcess((TORRELIOEletronicJobVO)this.processor.TorrelioJob, baseIntegrationProcess, integrationProcessType, daoMethods, processDataId, NewProcessStatus.NotProcessed);

            this.processor.ProcessService.InvokeDAOMethods(daoMethods);
        }

        /// <summary>
        /// Exceptions passed here are ignored.
        /// </summary>
        public void Recovery(Exception ex)
        {}

        /// <summary>
        /// Fixed name of this processor.
        /// </summary>
        public string Name
        {
            get { return "NFeConsult"; }
        }
    }    
}
