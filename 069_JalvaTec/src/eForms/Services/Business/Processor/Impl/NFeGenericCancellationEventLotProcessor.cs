/*
 * Processes the authority's reply to a lot of generic cancellation events. ProcessReturn reads
 * each retEvento/infEvento in the reply and matches its Id against the lot's DicProcessors. A
 * matched event goes to HandleReceivedReturn when cStat is 135 or 136 and to HandleRejectedReturn
 * for any other code; afterwards CheckKeysWithoutReturn rejects lot members the reply left out.
 * None of these touch the database directly: they append DAOMethodInvocationItem entries to one
 * shared list, which a single InvokeDAOMethods call runs together with the lot's Sent status. Only
 * after that call are cold processes enqueued and repository files written. _processor and
 * _connection come from AbstractNFeEventLotProcessor.
 */
using log4net;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Process;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Overrides only the naming, schema path, sending message and reply handling of
    /// AbstractNFeEventLotProcessor; everything else, including when ProcessReturn is reached, is
    /// inherited.
    /// </summary>
    internal class NFeGenericCancellationEventLotProcessor : AbstractNFeEventLotProcessor
    {
        /// <summary>
        /// Label used in this class's debug log lines.
        /// </summary>
        public override string Name
        {
            get { return "Cancelamento de Evento"; }
        }

        public override string Code
        {
            // Event type code; the same digits form the schema file name below and, per the loop's
            // comment, the prefix of each returned event Id.
            get { return "110001"; }
        }

        public NFeGenericCancellationEventLotProcessor(ProcessorVO processorVO) : base(processorVO) { }

        protected override string GetSchemaFilePath()
        {
            // With ConnectorFolder F and CabEvents V this yields F\schemas\NFe\V\e110001_vV.xsd,
            // so the event layout version picks both the folder and the file.
            return RegConfig.Instance.ConnectorFolder + "\\schemas\\NFe\\" + _connection.CabEvents + "\\e110001_v" + _connection.CabEvents + ".xsd";
        }

        protected override JalvaTec.eFormsMessages.Messages GetSendingEventMessage()
        {
            return JalvaTec.eFormsMessages.Messages.SENT_GENERIC_CANCELLATION_EVENT;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Receives the same processor list that HelperXml.FreeMemory gets at the end of this
            // method, bracketing all work on the lot's documents.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Cold processes keyed by the processor they belong to. It is filled only on the
            // received path, by CreateColdEventProcess, and enqueued only after the database batch
            // has run.
            var coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
            // Every database change produced by this reply collects here. Nothing is written until
            // InvokeDAOMethods receives the whole list, so the handlers, CheckKeysWithoutReturn
            // and SetEventLot all feed the same batch.
            var sameTransactionDAOMethods = new List<DAOMethodInvocationItem>();
            // File writes gathered through SaveProcEvent; Repository.WriteFiles carries them out
            // after the database batch and the cold enqueue.
            var writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            // Every Id seen in the reply, including Ids that match no processor;
            // CheckKeysWithoutReturn compares the lot against it.
            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}",
                _processor.IdentifyList.Count,
                this.Name,
                this._processor.LotID);

            //Obtem cada retEvento do retorno e busca correspondência dele com um evento da transação, pelo número do identificador Id="ID110001..."
            var x = new XmlManipulation();
            // Positions the reader on the infEvento elements inside retEvento; each successful
            // Read exposes one element's XML through XMLResult.
            x.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);
            while (x.Read())
            {
                var infEventoXml = x.XMLResult;
                var eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);

                // Recorded before the membership check, so an unknown Id still counts as answered.
                // An Id that appears twice in the reply is handled twice.
                returnedEventIds.Add(eventIdAttr);

                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}",
                        this.Name,
                        eventIdAttr,
                        this._processor.LotID,
                        infEventoXml);
                    // An unmatched event gets no status, no UpdateEvent and no Finalized entry;
                    // the reply is only logged.
                    continue;
                }

                var eventProcessor = _processor.DicProcessors[eventIdAttr];
                var evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

                // Int32.Parse throws when cStat is missing or not numeric; that ends ProcessReturn
                // before any queued DAO item has been run.
                var cStat = Int32.Parse(x.TagSeek(infEventoXml, "cStat"));
                var xMotivo = x.TagSeek(infEventoXml, "xMotivo");

                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}",
                    this.Name,
                    eventIdAttr,
                    this._processor.LotID,
                    cStat,
                    xMotivo);

                // For example, cStat 135 or 136 takes the received path, while any other value,
                // such as 200, takes the rejected path. In both cases the loop then queues the
                // Finalized status for the event's document.
                switch (cStat)
                {
                    // 135 - evento reconhecido e registrado
                    // 136 - evento reconhecido e registrado
                    case 135:
                    case 136:
                        HandleReceivedReturn(
                            coldProcessDictionary,
                            sameTransactionDAOMethods,
                            writeRepositoryFilesMethods,
                            x,
                            infEventoXml,
                            eventIdAttr,
                            eventProcessor,
                            evtProcessor,
                            cStat);
                        break;
                    default:
                        HandleRejectedReturn(
                          sameTransactionDAOMethods,
                          infEventoXml,
                          eventIdAttr,
                          eventProcessor,
                          evtProcessor,
                          cStat,
                          xMotivo);
                        break;
                }

                // Envio o evento para o Finalizado, independente dele ser Autorizado ou Rejeitado
                sameTransactionDAOMethods.Add(
                    new DAOMethodInvocationItem(
                        DAOMethod.SetDocumentStatus,
                        new Object[]
                        {
                                    evtProcessor.LogDocID,
                                    JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized
                        }));
            }
            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}",
                _processor.IdentifyList.Count,
                this.Name,
                this._processor.LotID);

            // Must run after the loop, once returnedEventIds is complete, and before
            // InvokeDAOMethods, so that its rejections commit in the same batch.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionDAOMethods, returnedEventIds);

            // Appends the lot's Sent status and timestamp to the shared list, so the lot and all
            // its events are updated in one invocation.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionDAOMethods);
            // If this call throws, the steps below do not run: no cold process is enqueued and no
            // repository file is written.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionDAOMethods);
            //Monta os processos da eFormsCold Instance
            EnqueueColdProcess(coldProcessDictionary);

            // Writes the proc-event files that SaveProcEvent queued for received events; a
            // rejected event contributes none.
            Repository.WriteFiles(writeRepositoryFilesMethods);
            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", this.Name, this._processor.LotID);

            //Apaga o cache da lista de processadores
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Evento recebido pela Sefaz
        /// </summary>
        private void HandleReceivedReturn(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary,
                                            List<DAOMethodInvocationItem> sameTransactionMethods,
                                            List<MethodInvocationItem> writeRepositoryFilesMethods,
                                            XmlManipulation xMan,
                                            string infEventoXml,
                                            string eventIdAttr,
                                            IProcessor eventProcessor,
                                            EventProcessorVO evtProcessor,
                                            int cStat)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", this.Name, eventIdAttr, this._processor.LotID);
            // Keeps the authority's infEvento on the event processor alongside the event as sent.
            evtProcessor.eAutXml = infEventoXml;

            // Combines the event as sent (eXml) with the returned infEvento for the connection's
            // event layout version; the same result is used for the repository file and for the
            // cold process.
            var eventRet = JalvaTec.eForms.Services.Business.B2BService.B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);

            // SaveProcEvent gets the file list and UpdateProcess the DAO list, so their work joins
            // the deferred batches rather than running here.
            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, eventRet);
            var updateProcessVO = UpdateProcess(sameTransactionMethods, evtProcessor);

            //Cria processos caso documento de entrada
            this.CreateColdEventProcess(eventRet, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            //Atualiza o status da transação p/ "Cancelamento de Evento"
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.NFeGenericCancellationEvent, sameTransactionMethods);

            //Atualiza o status da transação p/ "Evento Autorizado"
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            //Cria processo de integração
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

            //Atualiza o retorno do evento na transação normal
            var nProt = xMan.TagSeek(infEventoXml, "nProt");
            // Writes cStat, the registration timestamp read from infEvento and the protocol number
            // nProt onto the event row. The rejected path queues the same item with null in place
            // of nProt.
            sameTransactionMethods.Add(
                new DAOMethodInvocationItem(
                    DAOMethod.UpdateEvent,
                    new Object[]
                    {
                        evtProcessor.EventID,
                        cStat,
                        EventsHelper.GetDHRegEvento(infEventoXml),
                        nProt
                    }));

            //Adiciona mensagem de log
            MessagesManager.InsertLogMessage(eventProcessor, JalvaTec.eFormsMessages.MessageFactoryType.ConnectorDefaultMessages, JalvaTec.eFormsMessages.StatusMessages.Received, JalvaTec.eFormsMessages.MessageType.Success, cStat);
        }

        /// <summary>
        /// Evento rejeitado pela Sefaz
        /// </summary>
        private void HandleRejectedReturn(
            List<DAOMethodInvocationItem> sameTransactionMethods,
            string infEventoXml,
            string eventIdAttr,
            IProcessor eventProcessor,
            EventProcessorVO evtProcessor,
            int cStat,
            string xMotivo)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", this.Name, eventIdAttr, this._processor.LotID);

            // Builds the rejection text from cStat and xMotivo using the NFe send message factory;
            // this text becomes the description of the RejectedEvent status below.
            var description = HelperXml.GetDynamicMessage(new JalvaTec.eFormsMessages.NFeSendFactory(), cStat, xMotivo, null, false);
            // Marks the document RejectedEvent together with that message; the item is appended to
            // the shared list, not run here.
            MessagesManager.AddLogMessageAndStatus(eventProcessor, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.RejectedEvent, JalvaTec.eFormsMessages.MessageFactoryType.ConnectorDefaultMessages, JalvaTec.eFormsMessages.StatusMessages.Rejected, cStat, sameTransactionMethods, description, JalvaTec.eFormsMessages.MessageType.Success);

            //Cria processo de integração
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

            //Atualiza o retorno do evento na transação normal
            sameTransactionMethods.Add(
                new DAOMethodInvocationItem(
                    DAOMethod.UpdateEvent,
                    new Object[]
                    {
                        evtProcessor.EventID,
                        cStat,
                        EventsHelper.GetDHRegEvento(infEventoXml),
                        null
                    }));
        }

        /// <summary>
        /// Caso a porta SEFAZ tenha recebido um lote de eventos gerado manualmente, ela retorna os key só do que foi processado.
        /// Este método verifica quais keys não constam no retorno e dá os devidos tratamentos.
        /// </summary>
        /// <param name="xmlReturned"></param>
        /// <param name="sameTransactionDAOMethods"></param>
        /// <param name="returnedEventIds"></param>
        private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionDAOMethods, List<String> returnedEventIds)
        {
            // Lot members whose Id never appeared in the reply. Example: an IdentifyList of A, B
            // and C with replies for A and C leaves only B, which is then rejected with cStat 999.
            var noreturnKeys = _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key));
            foreach (string key in noreturnKeys)
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", this.Name, key);

                // Each missing Id is expected to be a key of DicProcessors; the indexer throws for
                // an Id that is not.
                var proc = _processor.DicProcessors[key];

                //Atualiza o status da transação p/ "Evento Rejeitado"
                MessagesManager.AddLogMessageAndStatus(proc, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.RejectedEvent, JalvaTec.eFormsMessages.Messages.Event_NotIn_ListOfProcessors_BecauseOfMissingReturn, JalvaTec.eFormsMessages.StatusMessages.Rejected, 999, sameTransactionDAOMethods);

                //Cria processo de integração
                ERPManager.CreateIntegrationProcess(proc.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionDAOMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

                //Atualiza o retorno do evento na transação normal
                sameTransactionDAOMethods.Add(
                    new DAOMethodInvocationItem(
                        DAOMethod.UpdateEvent,
                        new Object[]
                        {
                            proc.ProcessorData.EventID,
                            // código "fictício" para SemRetorno 
                            999,
                            EventsHelper.GetDHRegEvento(xmlReturned),
                            null
                        }));
                // Logs the rejection with the same 999 code already used for the status and for
                // the event row.
                MessagesManager.InsertLogMessage(proc, JalvaTec.eFormsMessages.MessageFactoryType.ConnectorDefaultMessages, JalvaTec.eFormsMessages.StatusMessages.Rejected, JalvaTec.eFormsMessages.MessageType.Success, 999);
            }
        }
    }
}
