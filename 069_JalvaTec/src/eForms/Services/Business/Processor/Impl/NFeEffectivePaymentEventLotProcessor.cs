namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    using TORRELIO.Space.Base.Domain;
    using JalvaTec.eForms.Services.Business.B2BService;
    using JalvaTec.eForms.Services.Business.Events;
    using JalvaTec.eForms.Services.Business.Processor.Core;
    using JalvaTec.eFormsMessages;
    using JalvaTec.Services.Business.LogDocument;
    using JalvaTec.Services.Business.Process;
    using JalvaTec.Services.Business.Processor;
    using JalvaTec.Services.Business.Processor.Core;
    using JalvaTec.Services.Util;
    using Oblato.Parser;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Processa os eventos de nota fiscal do tipo de informação do efetivo pagamento, tendo como base o código do evento.
    /// </summary>
    internal class NFeEffectivePaymentEventLotProcessor : AbstractNFeEventLotProcessor
    {
        /// <summary>
        /// Gets o nome do processador de registro de evento
        /// </summary>
        public override string Name
        {
            get
            {
                return "Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente";
            }
        }

        /// <summary>
        /// Gets o código do evento de registro 112110
        /// </summary>
        public override string Code => "112110";

        /// <summary>
        /// Inicializa uma nova instância de <see cref="NFeEffectivePaymentEventLotProcessor"/>.
        /// </summary>
        /// <param name="processorVO"><see cref="ProcessorVO"/> que contém os dados necessários para o processador.</param>
        public NFeEffectivePaymentEventLotProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        /// <inheritdoc/>
        protected override string GetSchemaFilePath()
        {
            // The schema folder and file suffix both come from CabEvents. For example, "1.00"
            // gives ...\schemas\NFe\1.00\e112110_v1.00.xsd, so that file must exist for every
            // configured version.
            return $@"{RegConfig.Instance.ConnectorFolder}\schemas\NFe\{_connection.CabEvents}\e112110_v{_connection.CabEvents}.xsd";
        }

        /// <inheritdoc/>
        protected override Messages GetSendingEventMessage()
        {
            return Messages.NET_SND_S_NFE_EVENT_214_EffectivePaymentInfo;
        }

        /// <inheritdoc/>
        protected override void ProcessReturn(string xmlReturned)
        {
            // This is paired with FreeMemory at the end of the method. Every processor in the lot
            // gets its XML filled, even those absent from the reply.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // None of these collections touches the database or the repository while the reply is
            // read. All the work is queued here and run after the loop.
            var coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();

            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            var writeRepositoryFilesMethods = new List<MethodInvocationItem>();

            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            XmlManipulation xMan = new XmlManipulation();

            // Each Read below yields one infEvento block from the retEvento entries of the reply.
            xMan.ExecuteXMLReader(xmlReturned, "retEvento",
                                                "infEvento",
                                                true);

            while (xMan.Read())
            {
                string eventXML = xMan.XMLResult;

                // Processador de eventos
                string eventIdAttr = EventsHelper.GetEventIdAttribute(eventXML);
                // The id is recorded before the lot lookup. An id the lot does not know still
                // counts as returned but receives no update.
                returnedEventIds.Add(eventIdAttr);

                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    // An unknown id is only logged. No status, message or event update is queued
                    // for it.
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", Name, eventIdAttr, _processor.LotID, eventXML);
                    continue;
                }

                IProcessor eventProcessor = _processor.DicProcessors[eventIdAttr];
                EventProcessorVO evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

                // int.Parse throws if cStat is absent or not numeric. Nothing has been written yet
                // at that point, so the whole reply is left unapplied.
                int cStat = int.Parse(xMan.TagSeek(eventXML, "cStat"));
                string xMotivo = xMan.TagSeek(eventXML, "xMotivo");

                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr, _processor.LotID, cStat, xMotivo);

                switch (cStat)
                {
                    // Both 135 and 136 take the accepted path. Every other code, including unknown
                    // ones, is handled as a rejection.
                    case 135:
                    case 136:
                        HandleReceivedReturn(
                            coldProcessDictionary,
                            sameTransactionMethods,
                            writeRepositoryFilesMethods,
                            xMan,
                            eventXML,
                            eventIdAttr,
                            eventProcessor,
                            evtProcessor,
                            cStat);
                        break;
                    default:
                        HandleRejectedReturn(sameTransactionMethods, eventXML, eventIdAttr, eventProcessor, evtProcessor, cStat, xMotivo);
                        break;
                }

                // This is queued after the handler's items, so each event found in the lot gets
                // its log document finalized whether accepted or rejected.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            // This must run after the loop, because it needs the complete list of returned ids.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

            // The lot is marked Sent even when every event was rejected or missing. The invoke
            // below runs all queued updates, and cold processes and file writes follow only if it
            // returns.
            SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Invoca os métodos que atualizam os processos e grava as mensagens de segurança e stacktrace na mesma tranzação do evento
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Chama os processos que ficaram em AguardaRetorno
            EnqueueColdProcess(coldProcessDictionary);

            // Grava em lote os arquivos no repositório
            Repository.WriteFiles(writeRepositoryFilesMethods);

            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);

            // This releases the documents filled at the start of the method.
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Método para tratar o retorno recebido do evento.
        /// </summary>
        /// <param name="coldProcessDictionary">Lista de processos que terão em <see cref="ProcessStatus.WaitingReturn"/>.</param>
        /// <param name="sameTransactionMethods">Lista de métodos que serão gravados na mesma transação do evento.</param>
        /// <param name="writeRepositoryFilesMethods">Lista de métodos de grava arquivos no repositório.</param>
        /// <param name="xMan">Instância do xml manipulation.</param>
        /// <param name="infEventoXml">XMl do evento.</param>
        /// <param name="eventIdAttr">Evendo id.</param>
        /// <param name="eventProcessor">Instância do processador.</param>
        /// <param name="evtProcessor">Instância do <see cref="EventProcessorVO"/>.</param>
        /// <param name="cStat">Código de retorno.</param>
        private void HandleReceivedReturn(
            Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary,
            List<DAOMethodInvocationItem> sameTransactionMethods,
            List<MethodInvocationItem> writeRepositoryFilesMethods,
            XmlManipulation xMan,
            string infEventoXml,
            string eventIdAttr,
            IProcessor eventProcessor,
            EventProcessorVO evtProcessor,
            int cStat)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", Name, eventIdAttr, _processor.LotID);
            // eAutXml is set before the B2B XML is built from the sent event and this return. The
            // same B2B string is both stored and used to create cold processes.
            evtProcessor.eAutXml = infEventoXml;
            string xmlB2B = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);

            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, xmlB2B);

            NewProcessVO newProcess = UpdateProcess(sameTransactionMethods, evtProcessor);

            // Verifica se há processos que deverão ser monitorados.
            CreateColdEventProcess(xmlB2B, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            // Grava a mensagem de apenas log
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFeEffectivePayment, sameTransactionMethods);
            // Two statuses are added: the one specific to this event type, then the generic
            // EventAuthorized.
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

            // Atualiza o evento para o atributo código de retorno que é utilizado na tabela gnre.GNRE_EVENTO_NFE_AMBIENTE_VENDA 
            // para saber se os eventos foram seja cancelado no ERP
            var nProt = xMan.TagSeek(infEventoXml, "nProt");
            // Only the accepted path passes the protocol number. Rejected and missing events
            // update the event without it.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent,
                evtProcessor.EventID,
                cStat,
                EventsHelper.GetDHRegEvento(infEventoXml),
                nProt));

            // Cria log message
            MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.TORRELIOSegurancaMensagem, StatusMessages.Informativo, MessageType.Sefaz, msgCode: cStat);
        }

        /// <summary>
        /// Método para tratar o retorno recebido do processador.
        /// </summary>
        /// <param name="sameTransactionMethods">Lista de métodos que serão gravados na mesma transação do evento.</param>
        /// <param name="infEventoXml">XMl do evento.</param>
        /// <param name="eventIdAttr">Evendo id.</param>
        /// <param name="eventProcessor">Instância do processador.</param>
        /// <param name="evtProcessor">Instância do <see cref="EventProcessorVO"/>.</param>
        /// <param name="cStat">Código de retorno.</param>
        /// <param name="xMotivo">Motivo do retorno.</param>
        private void HandleRejectedReturn(List<DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml, string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat, string xMotivo)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", Name, eventIdAttr, _processor.LotID);
            // The rejection reason is derived from the returned cStat and xMotivo. The code is
            // also kept as the message code below.
            var returnConfigMessage = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo);

            MessagesManager.AddLogMessageAndStatus(
                            eventProcessor,
                            LogDocumentStatusEnum.RejectedEvent,
                            MessageFactoryType.TORRELIOSegurancaMensagem,
                            StatusMessages.Erro,
                            cStat: cStat,
                            sameTransactionMethods,
                            msgDescription: returnConfigMessage,
                            messageType: MessageType.Sefaz);

            // Rejections use the cStat-specific integration, while accepted events use the
            // integration fed by the return XML.
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml)));
        }

        /// <summary>
        /// Método para tratar as chaves que não vieram no retorno do processador.
        /// </summary>
        /// <param name="xmlReturned">XML retornado pela SEFAZ.</param>
        /// <param name="sameTransactionMethods">Lista de métodos que serão gravados na mesma transação do evento.</param>
        /// <param name="returnedEventIds">Lista de ids enviados na consulta.</param>
        private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
        {
            // These are the ids sent in the lot but not found in the reply. If the reply has no
            // infEvento at all, every sent id lands here.
            foreach (string sentKey in _processor.IdentifyList.Where(key => !(returnedEventIds.Contains(key))))
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, sentKey);
                // Every id in IdentifyList must be a key of DicProcessors, or this indexer throws.
                var eventProcessor = _processor.DicProcessors[sentKey];

                // 999 stands in for a cStat on events that got no individual return. It is used
                // again in the event update and log message below.
                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, Messages.SERV_CHAVENAORETORNO, StatusMessages.Erro, 999, sameTransactionMethods);

                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

                // With no per-event return, the registration time is read from the whole batch
                // reply.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned)));

                MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.TORRELIOSegurancaMensagem, StatusMessages.Erro, MessageType.Sefaz, 999);
            }
        }
    }
}
