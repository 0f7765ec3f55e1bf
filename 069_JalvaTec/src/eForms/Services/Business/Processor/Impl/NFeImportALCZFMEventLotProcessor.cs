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
    /// Processa os eventos de nota fiscal do tipo de importação em ALC/ZFM não convertida em isenção, tendo como base o código do evento.
    /// </summary>
    internal class NFeImportALCZFMEventLotProcessor : AbstractNFeEventLotProcessor
    {
        /// <summary>
        /// Gets o nome do processador de registro de evento
        /// </summary>
        public override string Name
        {
            get
            {
                return "Importação em ALC/ZFM Não Convertida em Isenção";
            }
        }

        /// <summary>
        /// Gets o código do evento de registro 112120
        /// </summary>
        public override string Code => "112120";

        /// <summary>
        /// Inicializa uma nova instância de <see cref="NFeImportALCZFMEventLotProcessor"/>.
        /// </summary>
        /// <param name="processorVO"><see cref="ProcessorVO"/> que contém os dados necessários para o processador.</param>
        public NFeImportALCZFMEventLotProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        /// <inheritdoc/>
        protected override string GetSchemaFilePath()
        {
            // The path depends on CabEvents. For example, "1.00" resolves to
            // ...\schemas\NFe\1.00\e112120_v1.00.xsd.
            return $@"{RegConfig.Instance.ConnectorFolder}\schemas\NFe\{_connection.CabEvents}\e112120_v{_connection.CabEvents}.xsd";
        }

        /// <inheritdoc/>
        protected override Messages GetSendingEventMessage()
        {
            return Messages.NET_SND_S_NFE_EVENT_216_ImportALCZFMInfo;
        }

        /// <inheritdoc/>
        protected override void ProcessReturn(string xmlReturned)
        {
            // Released by FreeMemory at the end of this method. All processors of the lot are
            // filled, not only those in the reply.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Every update, cold process and file write is only collected here. Nothing is
            // persisted until after the loop.
            var coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();

            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            var writeRepositoryFilesMethods = new List<MethodInvocationItem>();

            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            XmlManipulation xMan = new XmlManipulation();

            // Each Read yields one infEvento block under retEvento.
            xMan.ExecuteXMLReader(xmlReturned, "retEvento",
                                                "infEvento",
                                                true);

            while (xMan.Read())
            {
                string eventXML = xMan.XMLResult;

                // Processador de eventos
                string eventIdAttr = EventsHelper.GetEventIdAttribute(eventXML);
                // The id is added before checking the lot, so a foreign id counts as returned but
                // causes no update.
                returnedEventIds.Add(eventIdAttr);

                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    // An event outside the lot is logged and skipped without any status change.
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", Name, eventIdAttr, _processor.LotID, eventXML);
                    continue;
                }

                IProcessor eventProcessor = _processor.DicProcessors[eventIdAttr];
                EventProcessorVO evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

                // A missing or non-numeric cStat makes int.Parse throw before anything has been
                // persisted.
                int cStat = int.Parse(xMan.TagSeek(eventXML, "cStat"));
                string xMotivo = xMan.TagSeek(eventXML, "xMotivo");

                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr, _processor.LotID, cStat, xMotivo);

                switch (cStat)
                {
                    // 135 and 136 are the only accepted codes. Anything else goes to the rejection
                    // handler.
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

                // Queued after the handler's own items, this finalizes the log document of each
                // event found, accepted or rejected.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            // This needs the full set of returned ids, so it stays after the loop.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

            // The lot becomes Sent regardless of outcome. The invoke below runs everything queued,
            // and enqueueing and file writing happen only after it returns.
            SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Invoca os métodos que atualizam os processos e grava as mensagens de segurança e stacktrace na mesma tranzação do evento
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Chama os processos que ficaram em AguardaRetorno
            EnqueueColdProcess(coldProcessDictionary);

            // Grava em lote os arquivos no repositório
            Repository.WriteFiles(writeRepositoryFilesMethods);

            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);

            // This pairs with FillXmlDocuments at the top of the method.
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
            // eAutXml holds this return before the B2B XML is built. That XML is then both saved
            // and passed to the cold process check.
            evtProcessor.eAutXml = infEventoXml;
            string xmlB2B = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);

            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, xmlB2B);

            NewProcessVO newProcess = UpdateProcess(sameTransactionMethods, evtProcessor);

            // Verifica se há processos que deverão ser monitorados.
            CreateColdEventProcess(xmlB2B, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            // Grava a mensagem de apenas log
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFeImportALCZFM, sameTransactionMethods);
            // The event-type status NFeImportALCZFM is recorded first, then EventAuthorized.
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

            // Atualiza o evento para o atributo código de retorno que é utilizado na tabela gnre.GNRE_EVENTO_NFE_AMBIENTE_VENDA 
            // para saber se os eventos foram seja cancelado no ERP
            var nProt = xMan.TagSeek(infEventoXml, "nProt");
            // Only accepted events store nProt. The rejected and missing paths update the event
            // without it.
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
            // The message reason is built from the returned cStat and xMotivo.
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

            // Rejected events use the cStat-specific integration. Accepted ones use the
            // integration based on the return XML.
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
            // These are the sent ids absent from the reply. An empty reply marks every sent event.
            foreach (string sentKey in _processor.IdentifyList.Where(key => !(returnedEventIds.Contains(key))))
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, sentKey);
                // This throws if IdentifyList holds an id that is not a key of DicProcessors.
                var eventProcessor = _processor.DicProcessors[sentKey];

                // 999 is the code used when an event got no individual return. The update and log
                // message below repeat it.
                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, Messages.SERV_CHAVENAORETORNO, StatusMessages.Erro, 999, sameTransactionMethods);

                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

                // No per-event XML exists here, so the registration time comes from the whole
                // batch reply.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned)));

                MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.TORRELIOSegurancaMensagem, StatusMessages.Erro, MessageType.Sefaz, 999);
            }
        }
    }
}
