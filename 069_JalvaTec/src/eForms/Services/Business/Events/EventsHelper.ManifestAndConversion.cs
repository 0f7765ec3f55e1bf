/*
 * Builds electronic fiscal event documents (NF-e, CT-e and MDF-e) as XML, and turns stored pending
 * event lots into queued send processors. The recipient-manifestation methods share one path:
 * CreateEventVO builds the event object, a type-specific detEvento is attached, SerializeEventVO
 * renders it, and CreateEventProcess persists it under a processor type chosen by whether the
 * request came from the web. The Convert* methods only return XML strings, and return empty for
 * job types they do not handle. The disagreement methods build CT-e events and create
 * RegistryEvent processes directly. GetAndEnqueuePendingEventsLots reads lots through the shared
 * _logService and _processService and hands one lot processor per lot to the QueueManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using log4net;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Util;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Monitor;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.Services.Business.Events
{
    public static partial class EventsHelper
    {
        #region Processamento de eventos pendentes

        /// <summary>
        /// Gera processo de evento de operação não realizada
        /// </summary>
        /// <param name="logDocId">Id do documento</param>
        /// <param name="job">Job com a configuração para o processamento</param>
        /// <param name="cnpjDest">CNPJ do destinatário</param>
        /// <param name="documentKey">Documento com prefixo</param>
        /// <param name="nfeConnection">Configurações da conexão</param>
        /// <param name="xJust">Justificativa da operação não realizada</param>
        /// <param name="fromWeb">Se gerado por processo WEB</param>
        /// <param name="dateEvent">Data do evento</param>
        /// <param name="nSeq">Número sequencial da manifestação/evento</param>
        public static void CreateOperationNotConfirmedEventProcess(long logDocId, TorrelioEntryJobVO job, string cnpjDest,
            string documentKey, NfeConnectionVO nfeConnection, string xJust, bool fromWeb, string dateEvent = "",
            short nSeq = 1)
        {
            // The logger is fetched on each call from the entry-documents channel, so these debug
            // lines appear alongside other entry-document processing.
            var log = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);
            log.DebugFormat("Gerando processo de evento de operação não realizada para o documento {0}, job {1}",
                documentKey, job.jobName);

            // Criaçña da VO de evento
            var detalheEvento = CreateEventVO(cnpjDest, documentKey, nfeConnection,
                GetTpEventoCode(EventEnum.NFeOperationNotConfirmed), nSeq, dateEvent, fromWeb);

            // Gerar conteúdo do evento
            var detEvento = new DetEventoNFeOperationNotConfirmed
            {
                versao = nfeConnection.CabEvents,
                descEvento = "Operacao nao Realizada",
                xJust = xJust
            };

            // Informar em infEvento o detalhe do evento
            (((detalheEvento as EventoNFe).infEvento) as NFeInfEvento).detEvento = detEvento;

            // Serializa a VO do evento em xml
            var eventXml = SerializeEventVO(job, detalheEvento, !fromWeb);

            // Web-generated events go to the event's own processor, all others to RegistryEvent.
            var process = CreateEventProcess(logDocId, job, nfeConnection, detalheEvento, eventXml,
                fromWeb ? ProcessorEnum.NFeOperationNotConfirmedEvent : ProcessorEnum.RegistryEvent);
            // ProcessID is read from the returned process, so CreateEventProcess must return a
            // non-null process for this log line to succeed.
            log.DebugFormat("Processo de evento de operação não realizada gerado para o documento {0}, job {1} - ID: {2}",
                documentKey, job.jobName, process.ProcessID);
        }
        /// <summary>
        /// Gera processo de evento de ciência da operação
        /// </summary>
        public static void CreateOperationKnowledgeEventProcess(long logDocId, TorrelioEntryJobVO job, string cnpjDest,
            string documentKey, NfeConnectionVO nfeConnection, bool fromWeb = false, string dateEvent = "", short nSeq = 1)
        {
            // Delegates to CreateOperationEventProcess with the event enum, a label used only in
            // the two debug messages, and a detEvento whose version comes from the connection's
            // CabEvents.
            CreateOperationEventProcess(logDocId, job, cnpjDest, documentKey, nfeConnection, fromWeb, dateEvent, nSeq,
                EventEnum.NFeOperationKnowledge, "ciência da operação",
                new DetEventoNFeOperationKnowledge { versao = nfeConnection.CabEvents, descEvento = "Ciencia da Operacao" });
        }

        /// <summary>
        /// Gera processo de evento de confirmação da operação
        /// </summary>
        public static void CreateOperationConfirmEventProcess(long logDocId, TorrelioEntryJobVO job, string cnpjDest,
            string documentKey, NfeConnectionVO nfeConnection, bool fromWeb = false, string dateEvent = "", short nSeq = 1)
        {
            // Same delegation as the knowledge event; only the enum, the log label and the
            // detEvento type and description differ.
            CreateOperationEventProcess(logDocId, job, cnpjDest, documentKey, nfeConnection, fromWeb, dateEvent, nSeq,
                EventEnum.NFeOperationConfirm, "confirmação da operação",
                new DetEventoNFeOperationConfirm { versao = nfeConnection.CabEvents, descEvento = "Confirmacao da Operacao" });
        }

        /// <summary>
        /// Gera processo de evento de desconhecimento da operação
        /// </summary>
        public static void CreateOperationUnknownEventProcess(long logDocId, TorrelioEntryJobVO job, string cnpjDest,
            string documentKey, NfeConnectionVO nfeConnection, bool fromWeb = false, string dateEvent = "", short nSeq = 1)
        {
            // Same delegation again, for the unknown-operation manifestation.
            CreateOperationEventProcess(logDocId, job, cnpjDest, documentKey, nfeConnection, fromWeb, dateEvent, nSeq,
                EventEnum.NFeOperationUnknown, "desconhecimento da operação",
                new DetEventoNFeOperationUnknown { versao = nfeConnection.CabEvents, descEvento = "Desconhecimento da Operacao" });
        }

        /// <summary>
        /// The recipient manifestation event process, as CreateOperationNotConfirmedEventProcess builds it, for the given
        /// event and its detEvento.
        /// </summary>
        private static void CreateOperationEventProcess(long logDocId, TorrelioEntryJobVO job, string cnpjDest,
            string documentKey, NfeConnectionVO nfeConnection, bool fromWeb, string dateEvent, short nSeq,
            EventEnum eventType, string eventName, DetEvento detEvento)
        {
            // Repeats the not-confirmed flow step for step. The one difference is that web
            // requests get their processor from GetEventProcessorTypeByEventType instead of a
            // fixed enum value.
            var log = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);
            log.DebugFormat("Gerando processo de evento de {0} para o documento {1}, job {2}", eventName, documentKey, job.jobName);

            // The casts on the next line assume CreateEventVO returns an EventoNFe whose infEvento
            // is an NFeInfEvento. Otherwise the as-casts yield null and the assignment throws.
            var detalheEvento = CreateEventVO(cnpjDest, documentKey, nfeConnection, GetTpEventoCode(eventType), nSeq, dateEvent, fromWeb);
            (((detalheEvento as EventoNFe).infEvento) as NFeInfEvento).detEvento = detEvento;
            // The last argument is the inverse of fromWeb, the same as in the not-confirmed
            // method.
            var eventXml = SerializeEventVO(job, detalheEvento, !fromWeb);

            // Non-web requests always go to RegistryEvent, whatever the event type.
            var process = CreateEventProcess(logDocId, job, nfeConnection, detalheEvento, eventXml,
                fromWeb ? GetEventProcessorTypeByEventType(eventType) : ProcessorEnum.RegistryEvent);
            log.DebugFormat("Processo de evento de {0} gerado para o documento {1}, job {2} - ID: {3}",
                eventName, documentKey, job.jobName, process.ProcessID);
        }

        /// <summary>
        /// For each job, loads the lots stored in the base, rebuilds one processor per distinct
        /// event in each lot, and enqueues a single lot processor that carries them all in its
        /// DicProcessors.
        /// </summary>
        public static void GetAndEnqueuePendingEventsLots(List<TorrelioJobVO> torrelioJobList, ILog log, QueueManager queueManager) 
        {
            // An empty job list returns before any database query is made.
            if (torrelioJobList.Count == 0)
                return;

            // One query covers all jobs by id. Each returned row has at least LOTID, JOBID and
            // CREATEDATE.
            var table = _logService.GetEventsLots(torrelioJobList.Select(x => x.id).ToList());

            if (table.Rows.Count > 0)
            {
                log.DebugFormat("Processando {0} lotes de eventos com envio pendente encontrados na base...", table.Rows.Count);
            }

            foreach (DataRow row in table.Rows)
            {
                // Convert.ToInt64 throws on DBNull, so rows without a lot or job id stop the whole
                // loop.
                var lotID = Convert.ToInt64(row["LOTID"]);
                var jobId = Convert.ToInt64(row["JOBID"]);
                // Lots with no linked process IDs are skipped silently and keep their current
                // status.
                var lotProcessID = _processService.GetLotsProcessID(lotID);

                if (lotProcessID.Count() > 0)
                {
                    var dicProcessor = new Dictionary<string, IProcessor>();
                    var identifyList = new List<string>();
                    // Picks the job matching the row's JOBID. If no job in the list matches, this
                    // is null.
                    var torrelioJob = torrelioJobList.Where(x => x.id == jobId).FirstOrDefault();

                    // With ShortMemory on, the lot XML is not loaded here and eLotXml is set to
                    // null.
                    string stringXmlLot = RegConfig.Instance.ShortMemory ? null : HelperXml.GetEventLotXml(lotID, torrelioJob);

                    // Fetches the pending reception processes for the lot's IDs, passing true as
                    // the second argument.
                    var processList = _processService.GetPendingEventsReceptionProcess(lotProcessID, true);

                    foreach (var process in processList)
                    {
                        // The key is built from event type, document key and sequential number.
                        // Two processes for the same event in the same lot produce the same key.
                        var identify = GetEventIdAttribute(process.EventType, process.DocumentKey, process.EventSequentialNumber);

                        // Skipping a repeated key also keeps the dictionary Add below from
                        // throwing on a duplicate key. identifyList is rebuilt per lot, so repeats
                        // are detected only within one lot.
                        if (identifyList.Contains(identify))
                        {
                            // Não processa eventos duplicados, já foram enviados.
                            continue;
                        }

                        identifyList.Add(identify);

                        // ReProcess is always true here, which marks these processors as coming
                        // from the pending-lot path.
                        EventProcessorVO eventProcessorVO = new EventProcessorVO()
                        {
                            eXml = RegConfig.Instance.ShortMemory ? null : process.Document,
                            OutputConnection = torrelioJob is TorrelioNfeJobVO ? torrelioJob.TORRELIOLinkComponent.OutputConnection : OutputConnectionManager.Instance.GetOutputConnection(process.ConnectionID),
                            ProcessID = process.ProcessID,
                            ProcessDataID = process.ProcessDataID,
                            DocumentKey = process.DocumentKey,
                            TorrelioJob = torrelioJob,
                            InputFileName = process.InputFileName,
                            LogDocID = process.LogDocId,
                            RegistryProcessID = process.RegistryProcessID,
                            QueueManager = queueManager,
                            ReProcess = true,
                            EventID = process.EventID,
                            EventSequentialNumber = process.EventSequentialNumber,
                            EventType = process.EventType,
                            DocSearchProtocol = process.DocSearchProtocol
                        };

                        // ExtraDoc is copied only when memory saving is off and the process
                        // actually has one. Otherwise it stays at the VO's default.
                        if (!RegConfig.Instance.ShortMemory && !string.IsNullOrEmpty(process.ExtraDoc))
                            eventProcessorVO.ExtraDoc = process.ExtraDoc;

                        // Each child processor is created from the process's own ProcessorType. It
                        // is not enqueued by itself, only through the lot processor.
                        var proc = ProcessorFactory.Instance.CreateProcessor(process.ProcessorType, eventProcessorVO);

                        // dicProcessor and identifyList share the same keys in the same insertion
                        // order.
                        dicProcessor.Add(identify, proc);
                    }

                    // If every process was a duplicate or none were returned, nothing is enqueued
                    // and the lot status is left unchanged.
                    if (processList.Count > 0)
                    {
                        EletronicSendVO eletronicSendVO = new EletronicSendVO();
                        // The lot processor type comes from the first process's event type only,
                        // so the whole lot is handled as that type.
                        var procType = GetEventLotProcessorTypeByEventType(processList[0].EventType);

                        eletronicSendVO.DicProcessors = dicProcessor;
                        eletronicSendVO.IdentifyList = identifyList;
                        eletronicSendVO.QueueManager = queueManager;
                        eletronicSendVO.TorrelioJob = torrelioJob;
                        // LotID is passed as its decimal string form, for example 1234 becomes
                        // "1234".
                        eletronicSendVO.LotID = lotID.ToString();
                        eletronicSendVO.eLotXml = stringXmlLot;
                        // RegistryProcessID and InputFileName are also taken from the first
                        // process and stand for the whole lot.
                        eletronicSendVO.RegistryProcessID = processList[0].RegistryProcessID;
                        eletronicSendVO.InputFileName = processList[0].InputFileName;
                        // Convert.ToDateTime throws if CREATEDATE is DBNull.
                        eletronicSendVO.LotDate = Convert.ToDateTime(row["CREATEDATE"]);

                        IProcessor proc = ProcessorFactory.Instance.CreateProcessor(procType, eletronicSendVO);

                        log.DebugFormat("Enfileirando lote de eventos de {0}, ID {1}", procType, lotID);

                        // Enqueue happens before the status update, so a failure in
                        // SetEventsLotStatus leaves the processor already queued.
                        queueManager.Enqueue(proc);

                        // Only entry jobs mark the lot InProcessing. Other job types leave the lot
                        // status as stored.
                        if(torrelioJob is TorrelioEntryJobVO)
                            _logService.SetEventsLotStatus(lotID, LotStatus.InProcessing);
                    }
                }
            }
        }
        #endregion Processamento de eventos pendentes

        #region Converter pedido de eventos

        /// <summary>
        /// Returns an empty string for any job that is not an NFe job. For NFe jobs, builds a
        /// one-event envEvento batch that cancels an earlier extension request, identified by
        /// idPedidoCancelado.
        /// </summary>
        public static string ConvertRequestCancelToEvt(string documentKey, string nProtAuth, string idPedidoCancelado, TorrelioJobVO job, int typeEvent, int nextSequence)
        {
            // Starting empty means non-NFe jobs return string.Empty, not null.
            string eventXml = string.Empty;
            // The event time is always the current local time, so the K specifier below adds the
            // machine's UTC offset.
            var dateEvent = DateTime.Now;

            // Verifica se é um job NFe
            if (job is TorrelioNfeJobVO)
            {
                // If the output connection is not an NfeConnectionVO, this is null and the next
                // property access throws.
                NfeConnectionVO NFeConnection = (job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO);

                // Remove o prefixo NFe
                var docKey = documentKey.RemoveDocumentKeyPrefix();

                // Values with fewer than 10 digits get one leading zero: 1 becomes "01" and 12
                // becomes "012". Values with 10 or more digits are used unchanged.
                var sequenceZip = nextSequence.ToString().Length >= 10 ?
                    nextSequence.ToString() : "0" + nextSequence.ToString();

                // Determina o raiz
                EnvEvento envEvento = new EnvEvento();
                // The batch version, the event version and verEvento all come from the same
                // CabEvents value.
                envEvento.versao = NFeConnection.CabEvents;
                // The batch id is fixed at "1", since each call builds a batch holding one event.
                envEvento.idLote = "1";                

                //Determina o detalhe do evento
                EventoNFe evento = new EventoNFe();
                NFeInfEvento infEvento = new NFeInfEvento();
                evento.versao = NFeConnection.CabEvents;

                //Determina o detalhe das informações do evento
                infEvento.id = string.Format("ID{0}{1}{2}", typeEvent.ToString(), docKey, sequenceZip);                
                // With "scan" in the NFeEvents setting, cOrgao is the fixed "91". Otherwise it is
                // the first two digits of the key. RemoveDocumentKeyPrefix runs again on an
                // already stripped key.
                infEvento.cOrgao = NFeConnection.NFeEvents.Contains("scan") ? "91" : docKey.RemoveDocumentKeyPrefix().Substring(0, 2);
                // ambientType is written as its ToString form, as the tpAmb value.
                infEvento.tpAmb = NFeConnection.ambientType.ToString();
                // Takes the 14 characters from index 6, the issuer CNPJ position in the access
                // key. A key shorter than 20 characters throws ArgumentOutOfRangeException.
                infEvento.cnpj = docKey.Substring(6, 14);
                infEvento.chNFe = docKey;
                // The "K" specifier renders the offset of a local DateTime, for example
                // "2024-01-31T10:00:00-03:00". A DateTime of unspecified kind gets no offset.
                infEvento.dhEvento = dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
                infEvento.tpEvento = typeEvent.ToString();
                // nSeqEvento holds the unpadded number, while the id above uses the zero-padded
                // form.
                infEvento.nSeqEvento = nextSequence.ToString();
                infEvento.verEvento = NFeConnection.CabEvents;

                // Determina o conteúdo do evento
                DetEventoNFeCancelExtension detEvento = new DetEventoNFeCancelExtension();
                detEvento.versao = NFeConnection.CabEvents;
                detEvento.descEvento = "Cancelamento de Pedido de Prorrogacao";
                // Links this cancellation to the extension request being withdrawn. nProt carries
                // the authorization protocol of the NF-e.
                detEvento.idPedidoCancelado = idPedidoCancelado;
                detEvento.nProt = nProtAuth;
                infEvento.detEvento = detEvento;
                evento.infEvento = infEvento;

                //Monta o XML
                if (envEvento.listEvento == null)
                    envEvento.listEvento = new ArrayList();

                ((ArrayList)envEvento.listEvento).Add(evento);                

                //Serializa VO
                eventXml = CoreUtil.SerializeWithoutNamespace(envEvento).Replace(" Id=\"\"", "");
                // Serialization drops empty Id attributes first, then NFe namespace declarations
                // are inserted into the plain XML.
                eventXml = DataServiceHelper.InsertXmlnsNFeTags(eventXml);
            }
            // Every NFe path ends here with the serialized batch.
            return eventXml;
        }

        /// <summary>
        /// Builds an extension request event listing item numbers and quantities. Like the cancel
        /// variant, it returns an empty string for non-NFe jobs.
        /// </summary>
        public static string ConvertRequestToEvt(string documentKey, string nProtAuth, TorrelioJobVO job, List<RequestOfExtensionItens> requestItens, int typeEvent, int nextSequence, DateTime dateEvent = default(DateTime))
        {
            // Remains empty when the job is not an NFe job.
            string eventXml = string.Empty;
            
            // default(DateTime) stands for "no date given", and the current local time is used in
            // its place.
            if (dateEvent == default(DateTime))
            {
                dateEvent = DateTime.Now;
            }

            // Uses the same padding rule as the cancel request: 3 becomes "03" and 123 becomes
            // "0123".
            var sequenceZip = nextSequence.ToString().Length >= 10 ?
                    nextSequence.ToString() : "0" + nextSequence.ToString();

            // Verifica se é um job NFe
            if (job is TorrelioNfeJobVO)
            {
                // A null connection from a mismatched as-cast would throw at the next line.
                NfeConnectionVO NFeConnection = (job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO);

                // Remove o prefixo NFe
                var docKey = documentKey.RemoveDocumentKeyPrefix();

                // Determina o raiz
                EnvEvento envEvento = new EnvEvento();
                // All version fields share CabEvents.
                envEvento.versao = NFeConnection.CabEvents;
                // Fixed batch id for a single-event batch.
                envEvento.idLote = "1";                

                //Determina o detalhe do evento
                EventoNFe evento = new EventoNFe();
                NFeInfEvento infEvento = new NFeInfEvento();
                evento.versao = NFeConnection.CabEvents;

                //Determina o detalhe das informações do evento
                infEvento.id = String.Format("ID{0}{1}{2}", typeEvent, docKey, sequenceZip);
                // Same cOrgao choice as the other NFe events: "91" when NFeEvents contains "scan",
                // else the key's first two digits.
                infEvento.cOrgao = NFeConnection.NFeEvents.Contains("scan") ? "91" : docKey.RemoveDocumentKeyPrefix().Substring(0, 2);
                infEvento.tpAmb = NFeConnection.ambientType.ToString();
                // Requires a key of at least 20 characters after the prefix is stripped.
                infEvento.cnpj = docKey.Substring(6, 14);
                infEvento.chNFe = docKey;
                // A passed-in dateEvent keeps its own DateTimeKind, so the offset appears only for
                // local or UTC values.
                infEvento.dhEvento = dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
                infEvento.tpEvento = typeEvent.ToString();
                // Not zero-padded, unlike the id.
                infEvento.nSeqEvento = nextSequence.ToString();
                infEvento.verEvento = NFeConnection.CabEvents;

                // Determina o conteúdo do evento
                DetEventoNFeExtension detEvento = new DetEventoNFeExtension();
                // The version and description are fixed per event type, and nProt is the NF-e
                // authorization protocol.
                detEvento.versao = NFeConnection.CabEvents;
                detEvento.descEvento = "Pedido de Prorrogacao";
                detEvento.nProt = nProtAuth;

                // A fresh list is always created, so an empty requestItens still yields an
                // itemPedido with no entries.
                detEvento.itemPedido = new ArrayList();

                // A null requestItens throws NullReferenceException here.
                foreach (var item in requestItens)
                {
                    // This is an exact string comparison: only "0" is rejected, while "00" or an
                    // empty string passes.
                    if (item.itemQtd == "0" || item.nItem == "0")
                    {
                        // Throwing inside the loop discards the partly built event, and no XML is
                        // returned.
                        throw new Exception("Número e quantidade de itens deve ser maior que zero");
                    }
                    // One order item is created per request item, in input order.
                    var itemExt = new DetEventoNFeExtensionOrderItem();

                    itemExt.numItem = item.nItem;
                    // itemQtd is already a string, so ToString keeps the value as it is.
                    itemExt.qtdeItem = item.itemQtd.ToString();

                    // itemPedido is typed loosely, so each item is added as an object.
                    detEvento.itemPedido.Add(itemExt);
                }

                // The detail is attached only after all items pass the zero check.
                infEvento.detEvento = detEvento;
                // Links the info block to the event before it is added to the batch.
                evento.infEvento = infEvento;

                //Monta o XML
                if (envEvento.listEvento == null)
                    envEvento.listEvento = new ArrayList();

                ((ArrayList)envEvento.listEvento).Add(evento);

                //Serializa VO
                eventXml = CoreUtil.SerializeWithoutNamespace(envEvento).Replace(" Id=\"\"", "");
                // Inserts the NFe namespace declarations into the XML serialized without
                // namespaces.
                eventXml = DataServiceHelper.InsertXmlnsNFeTags(eventXml);
            }
            // Returns the serialized batch, or empty for non-NFe jobs.
            return eventXml;
        }

        #endregion

        #region Criação do input para o processamento

        /// <summary>
        /// Converte cancelamento de NF-e para xml de Evento
        /// </summary>
        public static string ConvertCancToEvt(string documentKey, string nProtAuth, string xJustCanc, string xmlAddData, string xmlTimeLimit, TorrelioJobVO job, DateTime dateEvent = default(DateTime), List<B2BEmailFields> b2bEmails = null)
        {
            // Unsupported job types fall through the if-chain and return this empty string.
            string eventXml = string.Empty;

            // A default date is replaced by the current local time.
            if (dateEvent == default(DateTime))
            {
                // The current local time makes the K specifier render the local offset.
                dateEvent = DateTime.Now;
            }
            // A null justification throws here, before any job-type check.
            xJustCanc = xJustCanc.Trim();

            // Verifica se é um job NFe
            if (job is TorrelioNfeJobVO)
            {
                // NFe branch: a single cancellation event in an envEvento batch, always with
                // sequence 1.
                NfeConnectionVO NFeConnection = (job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO);

                // Remove o prefixo NFe
                var docKey = documentKey.RemoveDocumentKeyPrefix();

                // Determina o raiz
                EnvEvento envEvento = new EnvEvento();
                // Batch and event versions both come from CabEvents.
                envEvento.versao = NFeConnection.CabEvents;
                // Fixed batch id for the single event.
                envEvento.idLote = "1";

                //Determina o detalhe do evento
                EventoNFe evento = new EventoNFe();
                // The event version also comes from CabEvents.
                evento.versao = NFeConnection.CabEvents;
                // The null-conditional Count is null for a null list, and the comparison then is
                // false, so no dadosAdic element is built for null or empty lists.
                if(b2bEmails?.Count > 0)
                    evento.dadosAdic = new DadosAdicVO() { b2bEmailList = b2bEmails };
                
                //Determina o detalhe das informações do evento
                NFeInfEvento infEvento = new NFeInfEvento();
                // The cancel type is fixed, so the id is "ID110111" plus the 44-character key plus
                // "01".
                infEvento.id = string.Format("ID110111{0}01", docKey);
                // Uses the same "scan" rule as the other NFe events.
                infEvento.cOrgao = NFeConnection.NFeEvents.Contains("scan") ? "91" : docKey.RemoveDocumentKeyPrefix().Substring(0, 2);
                infEvento.tpAmb = NFeConnection.ambientType.ToString();
                // Requires a key of at least 20 characters.
                infEvento.cnpj = docKey.Substring(6, 14);
                infEvento.chNFe = docKey;
                // Keeps the offset only for local or UTC dates.
                infEvento.dhEvento = dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
                // The tpEvento value matches the code embedded in the id above.
                infEvento.tpEvento = "110111";
                // Cancellation always uses sequence 1, which matches the "01" suffix of the id.
                infEvento.nSeqEvento = "1";
                // verEvento also comes from CabEvents.
                infEvento.verEvento = NFeConnection.CabEvents;
                // The event is linked to its info block before the detail is attached.
                evento.infEvento = infEvento;

                // Determina o conteúdo do evento
                DetEventoNFeCancelamento detEvento = new DetEventoNFeCancelamento();
                // The cancel detail version also comes from CabEvents.
                detEvento.versao = NFeConnection.CabEvents;
                // The description is fixed for this event type.
                detEvento.descEvento = "Cancelamento";
                // nProt is the authorization protocol of the NF-e being cancelled.
                detEvento.nProt = nProtAuth;
                // Uses the trimmed justification from above.
                detEvento.xJust = xJustCanc;
                ((evento.infEvento as NFeInfEvento).detEvento) = detEvento;

                //Monta o XML
                if (envEvento.listEvento == null)
                    envEvento.listEvento = new ArrayList();

                ((ArrayList)envEvento.listEvento).Add(evento);

                //Serializa VO
                eventXml = CoreUtil.SerializeWithoutNamespace(envEvento).Replace(" Id=\"\"", "");
                // Each fragment is inserted right after </infEvento>. Time limit goes first and
                // add data second, so the result reads infEvento, addData, timeLimit.
                if (!string.IsNullOrEmpty(xmlTimeLimit)) eventXml = eventXml.Replace("</infEvento>", "</infEvento>" + xmlTimeLimit);
                // Replace acts on every "</infEvento>" in the string. The batch holds one event,
                // so each fragment is inserted once.
                if (!string.IsNullOrEmpty(xmlAddData)) eventXml = eventXml.Replace("</infEvento>", "</infEvento>" + xmlAddData);
                // Namespaces are inserted after the fragments, so the fragments are part of the
                // namespaced result.
                eventXml = DataServiceHelper.InsertXmlnsNFeTags(eventXml);
            }
            else if (job is TorrelioCteJobVO)
            {
                // CTe branch: the CTe event is serialized on its own, with no batch wrapper.
                CteConnectionVO CTeConnection = (job.TORRELIOLinkComponent.OutputConnection as CteConnectionVO);

                // Remove o prefixo CTe
                var docKey = documentKey.RemoveDocumentKeyPrefix();

                // The CTe event is the root element here, unlike the NFe envEvento wrapper.
                CTeEventVO evento = new CTeEventVO();
                // With the version fixed at "4.00", the id below always takes the "001" suffix and
                // dhEvento always includes the offset.
                evento.versao = "4.00";
                // Same null-or-empty check as the NFe branch.
                if (b2bEmails?.Count > 0)
                    evento.dadosAdic = new DadosAdicVO() { b2bEmailList = b2bEmails };
                //Determina o detalhe das informações do evento
                CTeInfEventoVO infEvento = new CTeInfEventoVO();
                // The result is "ID110111" plus the key plus "001": the sequence is written with
                // three digits for version 4.00.
                infEvento.id = evento.versao == "4.00" ? string.Format("ID110111{0}001", docKey) : string.Format("ID110111{0}01", docKey);
                // cOrgao comes from the connection's uf setting, not from the key.
                infEvento.cOrgao = CTeConnection.uf.ToString();
                // ambientType is rendered with ToString.
                infEvento.tpAmb = CTeConnection.ambientType.ToString();
                // Requires a key of at least 20 characters.
                infEvento.cnpj = docKey.Substring(6, 14);
                infEvento.chCTe = docKey;
                // Both branches of the version check lead to the offset format for "3.00" and
                // "4.00".
                infEvento.dhEvento = (evento.versao == "3.00" || evento.versao == "4.00") ? dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK") : dateEvent.ToString("yyyy-MM-ddTHH:mm:ss");
                // The cancel type code is the same as for NF-e.
                infEvento.tpEvento = "110111";
                // Cancellation uses sequence 1.
                infEvento.nSeqEvento = "1";

                //Determina o conteúdo do evento
                DetEventoCTeCancelamentoVO detEvento = new DetEventoCTeCancelamentoVO();
                // The CTe detail version is also fixed.
                detEvento.versao = "4.00";
                // The cancel data is nested in evCancCTe rather than set on the detail itself.
                detEvento.evCancCTe = new CTeEventoCancelamentoVO();
                detEvento.evCancCTe.descEvento = "Cancelamento";
                detEvento.evCancCTe.nProt = nProtAuth;
                // Uses the trimmed justification.
                detEvento.evCancCTe.xJust = xJustCanc;
                // Attaches the cancel detail to the info block.
                infEvento.detEvento = detEvento;

                // Links the info block to the event.
                evento.infEvento = infEvento;

                // This serializer keeps namespaces and type attributes, which the next lines
                // remove.
                eventXml = CoreUtil.Serialize(evento);
                // Removes the xsi:type attributes written for the derived info and detail classes.
                eventXml = eventXml.Replace(" xsi:type=\"CTeInfEventoVO\"", string.Empty).Replace(" xsi:type=\"DetEventoCTeCancelamentoVO\"", string.Empty);
                // Inserts the fragments in the same order as the NFe branch.
                if (!string.IsNullOrEmpty(xmlTimeLimit)) eventXml = eventXml.Replace("</infEvento>", "</infEvento>" + xmlTimeLimit);
                // Add data lands right after </infEvento>, ahead of the time limit.
                if (!string.IsNullOrEmpty(xmlAddData)) eventXml = eventXml.Replace("</infEvento>", "</infEvento>" + xmlAddData);

                // Strips all namespaces, then lets InsertXmlnsCTeTags add them back as
                // RemoveEventNamespaces dictates.
                eventXml = InsertXmlnsCTeTags(uUtil.RemoveNamespaceFromXml(eventXml), CTeConnection.RemoveEventNamespaces);
            }
            else if (job is TorrelioMDFeJobVO)
            {
                // MDFe branch: building the whole XML is delegated to HelperXml.
                MdfeConnectionVO mdfeConnection = (job.TORRELIOLinkComponent.OutputConnection as MdfeConnectionVO);

                // Remove o prefixo MDFe
                var docKey = documentKey.RemoveDocumentKeyPrefix();

                // Passes the stripped key, the trimmed justification and the resolved date.
                eventXml = HelperXml.CreateXmlCancelMDFe(mdfeConnection, docKey, nProtAuth, xJustCanc, dateEvent);
            }

            // Returns the XML for the matched job type, or string.Empty.
            return eventXml;
        }

        /// <summary>
        /// Builds an NF-e event that names an interested actor by CNPJ. There is no job-type check:
        /// a non-NFe connection makes the as-cast null and the first property access throws.
        /// </summary>
        public static string ConvertInterestedActorToEvt(string documentKey, string xmlAddData, string xmlTimeLimit, TorrelioJobVO job, string nSeq, string CNPJ, bool tpAut)
        {
            // Overwritten below on every path.
            string eventXml = string.Empty;
            // Always the current local time, with no override parameter.
            DateTime dateEvent = DateTime.Now;

            // The connection is used without a job-type check.
            NfeConnectionVO NFeConnection = (job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO);

            // Remove o prefixo NFe
            var docKey = documentKey.RemoveDocumentKeyPrefix();

            // Determina o raiz
            EnvEvento envEvento = new EnvEvento();
            // All version fields come from CabEvents.
            envEvento.versao = NFeConnection.CabEvents;
            // Fixed batch id for the single event.
            envEvento.idLote = "1";

            //Determina o detalhe do evento
            EventoNFe evento = new EventoNFe();
            // The event version is also CabEvents.
            evento.versao = NFeConnection.CabEvents;

            //Determina o detalhe das informações do evento
            NFeInfEvento infEvento = new NFeInfEvento();
            // The id pads nSeq to two characters: "1" becomes "01" and "12" stays "12". nSeqEvento
            // below keeps the raw string.
            infEvento.id = String.Format("ID{0}{1}{2}", "110150", docKey, nSeq.PadLeft(2, '0'));
            // A fixed "91" here, unlike the UF-based cOrgao of the other NFe events.
            infEvento.cOrgao = "91";//Nacional
            // ambientType is rendered with ToString.
            infEvento.tpAmb = NFeConnection.ambientType.ToString();
            // Requires a key of at least 20 characters.
            infEvento.cnpj = docKey.Substring(6, 14);
            // chNFe holds the key without its prefix.
            infEvento.chNFe = docKey;
            // Local time, so K adds the local offset.
            infEvento.dhEvento = dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK");
            // Matches the code embedded in the id.
            infEvento.tpEvento = "110150";
            // nSeq is used as given, without padding.
            infEvento.nSeqEvento = nSeq;
            // verEvento also comes from CabEvents.
            infEvento.verEvento = NFeConnection.CabEvents;
            // Links the info block before the detail is built.
            evento.infEvento = infEvento;

            // Determina o conteúdo do evento
            DetEventoNFeInterestedPlayer detEvento = new DetEventoNFeInterestedPlayer();

            // autXml carries the single CNPJ being authorized.
            AutXml autXml = new AutXml();

            // The detail version is also CabEvents.
            detEvento.versao = NFeConnection.CabEvents;
            // The description is fixed for this event type.
            detEvento.descEvento = "Ator interessado na NF-e";
            // cOrgaoAutor always comes from the key's first two digits, even though the event's
            // cOrgao is "91".
            detEvento.cOrgaoAutor = docKey.RemoveDocumentKeyPrefix().Substring(0, 2);
            // tpAutor and verAplic are fixed values.
            detEvento.tpAutor = "1";
            // verAplic is the fixed application label.
            detEvento.verAplic = "JalvaTec";
            // The CNPJ is stored as given, without padding.
            autXml.CpfCnpj = CNPJ;
            // Attaches the actor to the detail.
            detEvento.autXml = autXml;

            // tpAut false writes "0" and true writes "1". The tag is always set.
            if (!tpAut) //se não for autorização de download o serviço deixa nulo o tag
                detEvento.tpAutorizacao = "0";
            else
                detEvento.tpAutorizacao = "1";

            ((evento.infEvento as NFeInfEvento).detEvento) = detEvento;

            //Monta o XML
            if (envEvento.listEvento == null)
                envEvento.listEvento = new ArrayList();

            ((ArrayList)envEvento.listEvento).Add(evento);

            //Serializa VO
            eventXml = CoreUtil.SerializeWithoutNamespace(envEvento).Replace(" Id=\"\"", "");
            // The time limit fragment goes first and add data second, so add data ends up directly
            // after </infEvento>.
            if (!string.IsNullOrEmpty(xmlTimeLimit)) eventXml = eventXml.Replace("</infEvento>", "</infEvento>" + xmlTimeLimit);
            // Inserts the add data fragment, if any.
            if (!string.IsNullOrEmpty(xmlAddData)) eventXml = eventXml.Replace("</infEvento>", "</infEvento>" + xmlAddData);
            // Namespaces are inserted last.
            eventXml = DataServiceHelper.InsertXmlnsNFeTags(eventXml);

            // Always returns the XML, never empty.
            return eventXml;
        }
        #endregion Criação do input para o processamento

        #region Evento desacordo de serviço

        /// <summary>
        /// Builds a CT-e "service in disagreement" event with observation text and registers it as
        /// a RegistryEvent process. Unlike the Convert* methods, it returns nothing.
        /// </summary>
        public static void GenerateEvtSerivceInDisagreement(long logDocId, TorrelioEntryJobVO job, string documentKey, string CNPJToma, string observation, CteConnectionVO connection, DateTime dateEvent)
        {
            // Assigned below before use.
            string eventXml = string.Empty;
            // Only trailing whitespace is removed, and a null observation throws here.
            observation = observation.TrimEnd();

            // Remove o prefixo CTe
            var docKey = documentKey.RemoveDocumentKeyPrefix();

            // Determina o raiz
            CTeEventVO evento = new CTeEventVO();
            // A fixed "4.00", so the id takes the "001" form and dhEvento keeps the offset.
            evento.versao = "4.00";

            //Determina o detalhe das informações do evento
            CTeInfEventoVO infEvento = new CTeInfEventoVO();
            // Gives "ID610110" plus the key plus "001".
            infEvento.id = !evento.versao.Equals("4.00") ? string.Format("ID{0}{1}01", "610110", docKey) : string.Format("ID{0}{1}001", "610110", docKey);
            // cOrgao is the key's first two digits, taken from the original documentKey after its
            // prefix is stripped.
            infEvento.cOrgao = documentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
            // ambientType is rendered with ToString.
            infEvento.tpAmb = connection.ambientType.ToString();
            // Left-pads with zeros to 14 characters: "12345" becomes "00000000012345". Longer
            // values are left unchanged.
            infEvento.cnpj = CNPJToma.PadLeft(14, '0');
            // chCTe holds the key without its prefix.
            infEvento.chCTe = docKey;
            // Takes the offset format, since the version is "4.00".
            infEvento.dhEvento = (evento.versao == "3.00" || evento.versao == "4.00") ? dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK") : dateEvent.ToString("yyyy-MM-ddTHH:mm:ss");
            // Matches the code in the id.
            infEvento.tpEvento = "610110";
            // The sequence is always 1, matching the "001" suffix.
            infEvento.nSeqEvento = "1";

            //Determina o conteúdo do evento
            DetEventoCTeEvPrestDesacordoVO detEvento = new DetEventoCTeEvPrestDesacordoVO();
            // The detail version is also fixed.
            detEvento.versao = "4.00";
            detEvento.evPrestDesacordo = new CTeEvPrestDesacordoVO();
            // indDesacordoOper is always "1". The observation is the only free text.
            detEvento.evPrestDesacordo.indDesacordoOper = "1";
            detEvento.evPrestDesacordo.xObs = observation;
            // Attaches the detail to the info block.
            infEvento.detEvento = detEvento;

            // Links the info block to the event.
            evento.infEvento = infEvento;

            // Serialized with namespaces, which are cleaned below.
            eventXml = CoreUtil.Serialize(evento);
            // Removes the listed xsi:type attributes from the serialized event.
            eventXml = eventXml.Replace(" xsi:type=\"CTeInfEventoVO\"", string.Empty).Replace(" xsi:type=\"DetEventoCTeCancelamentoVO\"", string.Empty);

            // Re-inserts CTe namespaces as the connection's RemoveEventNamespaces setting
            // dictates.
            eventXml = InsertXmlnsCTeTags(uUtil.RemoveNamespaceFromXml(eventXml), connection.RemoveEventNamespaces);

            // Drops the XML declaration only when it is followed by exactly CRLF.
            eventXml = eventXml.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n", "");
            // The event is persisted through the shared CreateEventProcess. The returned process
            // is not used afterwards.
            var process = CreateEventProcess(logDocId, job, connection, evento, eventXml, ProcessorEnum.RegistryEvent);
        }

        /// <summary>
        /// Builds the CT-e event that cancels an earlier disagreement, referenced by that event's
        /// protocol, and registers it as a RegistryEvent process.
        /// </summary>
        public static void GenerateEvtCancelServiceInDisagreement(long logDocId, TorrelioEntryJobVO job, string documentKey, string CNPJToma, string nProtEvPrestDes, CteConnectionVO connection, DateTime dateEvent)
        {
            // Assigned below before use.
            string eventXml = string.Empty;

            // Remove o prefixo CTe
            var docKey = documentKey.RemoveDocumentKeyPrefix();

            // Determina o raiz
            CTeEventVO evento = new CTeEventVO();
            // The version is fixed at "4.00".
            evento.versao = "4.00";

            //Determina o detalhe das informações do evento
            CTeInfEventoVO infEvento = new CTeInfEventoVO();
            // The id format is fixed: "ID610111" plus the key plus "001".
            infEvento.id = string.Format("ID{0}{1}001", "610111", docKey);
            // cOrgao is the key's first two digits.
            infEvento.cOrgao = documentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
            // ambientType is rendered with ToString.
            infEvento.tpAmb = connection.ambientType.ToString();
            // Zero-pads the taker CNPJ to 14 characters, as in the disagreement event.
            infEvento.cnpj = CNPJToma.PadLeft(14, '0');
            // chCTe holds the key without its prefix.
            infEvento.chCTe = docKey;
            // Takes the offset format for version "4.00".
            infEvento.dhEvento = (evento.versao == "3.00" || evento.versao == "4.00") ? dateEvent.ToString("yyyy-MM-ddTHH:mm:ssK") : dateEvent.ToString("yyyy-MM-ddTHH:mm:ss");
            // Matches the code in the id.
            infEvento.tpEvento = "610111";
            // The sequence is always 1.
            infEvento.nSeqEvento = "1";

            //Determina o conteúdo do evento
            DetEventoCTeEvCancPrestDesacordoVO detEvento = new DetEventoCTeEvCancPrestDesacordoVO();
            // The detail version is also fixed.
            detEvento.versao = "4.00";
            detEvento.evCancPrestDesacordo = new CTeEvCancPrestDesacordoVO();
            // nProtEvPrestDes is the only content of the cancellation detail.
            detEvento.evCancPrestDesacordo.nProtEvPrestDes = nProtEvPrestDes;
            // Attaches the detail to the info block.
            infEvento.detEvento = detEvento;

            // Links the info block to the event.
            evento.infEvento = infEvento;

            // Serialized with namespaces before cleanup.
            eventXml = CoreUtil.Serialize(evento);
            // Applies the same xsi:type removals as the disagreement event.
            eventXml = eventXml.Replace(" xsi:type=\"CTeInfEventoVO\"", string.Empty).Replace(" xsi:type=\"DetEventoCTeCancelamentoVO\"", string.Empty);

            // Namespaces are handled as the connection's RemoveEventNamespaces setting dictates.
            eventXml = InsertXmlnsCTeTags(uUtil.RemoveNamespaceFromXml(eventXml), connection.RemoveEventNamespaces);

            // Drops the XML declaration only when it is followed by exactly CRLF.
            eventXml = eventXml.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n", "");
            // Persists the process. The returned value is discarded.
            var process = CreateEventProcess(logDocId, job, connection, evento, eventXml, ProcessorEnum.RegistryEvent);
        }
        #endregion
    }
}
