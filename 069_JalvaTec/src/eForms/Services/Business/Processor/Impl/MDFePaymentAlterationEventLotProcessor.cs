using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class MDFePaymentAlterationEventLotProcessor : AbstractMDFeEventLotProcessor
    {
        private List<object> _authProcess;

        public override string Name
        {
            get { return "Alteração do Pagamento do Serviço de Transporte "; }
        }

        public override string Code
        {
            get { return "110118"; }
        }

        public MDFePaymentAlterationEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {
            _authProcess = new List<Object>();
        }

        /// <summary>
        /// Runs one lot send. Connection failures to the tax authority mark the whole lot as
        /// failed, and database failures push the processor back to the top of its queue so it is
        /// picked up again.
        /// </summary>
        public override void Process()
        {
            try
            {
                //Verifica se a conexão foi criada, caso não, cria a conexão
                if (this._connection == null)
                    this.SetMDFeConnection();

                if (!this.AllowProcess())
                {
                    // O processo não pode ser feito no momento, o processo é reenfileirado na fila fria
                    Enqueue();
                    // Returns before LastExecution is stamped, so a deferred run is not counted as
                    // an execution.
                    return;
                }

                _processor.LastExecution = DateTime.Now;

                // Envio do Lote
                SendEventLot();
            }
            catch (SEFAZConsultException exception)
            {
                // Caso o Webservice esteja parado ou com problemas de conexão ele joga a exception
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", exception.Message);

                // Every lot and process update from this handler goes into one list and is applied
                // by a single DAO call below.
                List<DAOMethodInvocationItem> sameTransaction = new List<DAOMethodInvocationItem>();

                List<Int64> lstProcessIds = new List<Int64>();
                // Processos
                foreach (IProcessor processor in _processor.DicProcessors.Values)
                {
                    // Collects every process in the lot, so all of them are set to error, not just
                    // the one that failed.
                    lstProcessIds.Add(processor.ProcessorData.ProcessID);
                }

                // Atualiza os documentos e os processos para error e cria uma ocorrencia do tipo 34				
                base.SetEventLot(LotStatus.Error, DateTime.MinValue, lstProcessIds, sameTransaction);

                _processor.ProcessService.InvokeDAOMethods(sameTransaction);
            }
            catch (JalvaTec.eForms.Core.DataBaseException exception)
            {
                //Armazena a exessão para que que ela seja tratada no processo de inicialização do sistema
                this.ProcessorData.DBException = exception;

                //Reconhece que que a exessão é relacionada a conexão e reenvia o processo para a primeira fila (a fila que reinicia o processo deste item)
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Traz a mensagem quando o evento é enviado
        /// </summary>
        /// <returns></returns>
        protected override Messages GetSendingEventMessage()
        {
            return Messages.EnviandoEventoAlteracaoPagamentoServicoDeTransporte;
        }

        /// <summary>
        /// Traz o caminho do schema do evento baseado na versão de cabEvent do connector
        /// </summary>
        /// <returns></returns>
        protected override string GetSchemaFilePath()
        {
            // Picks the subfolder whose name sorts last as a string. For example, between "1.00"
            // and "3.00" it takes "3.00". Directory.GetDirectories throws if the base folder does
            // not exist.
            string folder = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + this._connection.CabEvents;
            string cabEventFolder = Directory.GetDirectories(folder).OrderByDescending(x => x).FirstOrDefault();
            return cabEventFolder + @"\evAlteracaoPagtoServMDFe_v" + this._connection.CabEvents + ".xsd";
        }

        /// <summary>
        /// Processa o retorno do Webservice
        /// </summary>
        /// <param name="xmlReturned">XML retornado</param>
        protected override void ProcessReturn(string xmlReturned)
        {
            // Runs before the reply is read, and HelperXml.FreeMemory at the end releases the same
            // processors. If the method throws in between, that release is not reached.
            HelperXml.FillXmlDocuments(this._processor, this._processor.DicProcessors.Values.ToList());

            // Everything queued here is applied by the single InvokeDAOMethods call after the
            // loop. If anything throws first, including int.Parse on cStat, none of it is written.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();
            List<MethodInvocationItem> repositoryInsertCollection = new List<MethodInvocationItem>();
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Alteração do Pagamento do Serviço de Transporte MDFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            XmlManipulation xmlManip = new XmlManipulation();
            //Varre nodo a nodo do XML
            xmlManip.ExecuteXMLReader(xmlReturned, "retEventoMDFe", "infEvento", true);

            while (xmlManip.Read())
            {
                string eventReturned = xmlManip.XMLResult;
                string evtIdAttribute = EventsHelper.GetEventIdAttribute(_processor.eLotXml, "chMDFe", 3);

                // Some replies omit chMDFe, so the key is taken from the lot XML and inserted
                // right after </xMotivo>. If that tag is absent, Replace changes nothing.
                if (eventReturned.Contains("chMDFe") == false)
                {
                    string chMDFe = xmlManip.TagSeek(_processor.eLotXml, "chMDFe");
                    eventReturned = eventReturned.Replace("</xMotivo>", String.Format("</xMotivo><chMDFe>{0}</chMDFe>", chMDFe));
                }

                // This must stay after the chMDFe insertion, because tpEvento is placed after
                // </chMDFe>, which may only exist once the block above has added it.
                if (eventReturned.Contains("tpEvento") == false)
                {
                    string tpEvento = xmlManip.TagSeek(_processor.eLotXml, "tpEvento");
                    eventReturned = eventReturned.Replace("</chMDFe>", String.Format("</chMDFe><tpEvento>{0}</tpEvento>", tpEvento));
                }
                List<string> possibleKeys = EventsHelper.GetPossibleKeys(evtIdAttribute);
                //Localiza o processador do evento no dicionário de processadores
                string key = possibleKeys.FirstOrDefault(k => _processor.DicProcessors.ContainsKey(k));
                IProcessor evtProc;
                EventProcessorVO evtProcessor;

                if (key != null)
                {
                    evtProc = _processor.DicProcessors[key];
                    evtProcessor = (EventProcessorVO)evtProc.ProcessorData;
                    returnedEventIds.Add(key);
                }
                else
                {
                    _log.DebugFormat("Evento de Alteração do Pagamento do Serviço de Transporte MDFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", evtIdAttribute, _processor.LotID, eventReturned);
                    continue;
                }

                // int.Parse throws if cStat is missing or not numeric, which aborts the whole lot
                // before any database change.
                int eventStat = int.Parse(xmlManip.TagSeek(eventReturned, "cStat"));
                string eventReason = xmlManip.TagSeek(eventReturned, "xMotivo");

                _log.DebugFormat("Evento de Alteração do Pagamento do Serviço de Transporte MDFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", evtIdAttribute, _processor.LotID, eventStat, eventReason);

                // cStat=631 = Duplicidade de evento.
                // Ao identificar uma duplicidade de evento a SEFAZ retorna alguns dados do evento gerando uma inconsistência no processamento.
                // Caso isso aconteça realizamos uma consulta de evento no mesmo lote.
                if (eventStat == 631
                    || eventStat == 609
                )
                {
                    /* Validamos o retorno da consulta de evento duplicado gerando um novo cStat no escopo. */
                    ConsultDuplicateEvent(evtProc, ref evtIdAttribute, ref eventStat, ref eventReturned, sameTransactionMethods);
                }

                // cStat=135 = Evento registrado e vinculado a MDFe
                if (eventStat == 135)
                {
                    _log.DebugFormat("Evento de Alteração do Pagamento do Serviço de Transporte MDFe: {0} - lote: {1} - RECEBIDO", evtIdAttribute, _processor.LotID);

                    // Set before the B2B XML is built, so the processor already carries the
                    // authorized reply.
                    evtProcessor.eAutXml = eventReturned;

                    string xmlEventB2B = B2BHelper.GetXmlEventB2BMDFe(evtProcessor.eXml, eventReturned, _connection.CabEvents);

                    //Insere o evento, a chave de acesso do processo encadeado do evento e o XML autorizado na tabela de documentos encadeados
                    SaveProcEvent(repositoryInsertCollection, evtProcessor, xmlEventB2B);

                    // Atualiza o ProcessDataID e o ProcessStatus do processo				
                    UpdateProcess(sameTransactionMethods, evtProcessor);

                    // Cria o processo da integração a frio
                    CreateColdEventProcess(xmlEventB2B, evtProcessor, sameTransactionMethods, coldProcessDic);

                    // Queued for every authorized event, whichever environment this is. Rejections
                    // only queue integration outside the central environment.
                    ERPManager.CreateIntegrationProcess(evtProcessor, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

                    // Atualiza o evento no banco
                    string nProt = xmlManip.TagSeek(eventReturned, "nProt");
                    // Only the authorized path stores nProt. Rejected and missing events store
                    // null.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, eventStat, EventsHelper.GetDHRegEvento(eventReturned), nProt));

                    // Log de Status e Mensagens
                    MessagesManager.InsertLogMessage(evtProc, MessageFactoryType.MDFe, StatusMessages.Sucesso, MessageType.ReturnOfConsult, eventStat);
                    MessagesManager.AddLogStatus(evtProc.ProcessorData.ProcessID, evtProc.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, eventStat, sameTransactionMethods, MessageFactoryType.MDFe);
                    MessagesManager.AddLogStatus(evtProc.ProcessorData.ProcessID, evtProc.ProcessorData.LogDocID, LogDocumentStatusEnum.MDFePaymentAlteration, sameTransactionMethods);
                }
                else
                {
                    _log.DebugFormat("Evento de Alteração do Pagamento do Serviço de Transporte MDFe: {0} - lote: {1} - REJEITADO", evtIdAttribute, _processor.LotID);

                    // The central environment records only the rejected-event status. Otherwise
                    // the rejection is logged for integration and an integration process is
                    // queued.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(evtProc.ProcessorData.ProcessID, evtProc.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, eventStat, sameTransactionMethods, MessageFactoryType.MDFe);
                    else
                    {
                        // Log de Status e Mensagens
                        MessagesManager.AddLogMessageAndStatus(evtProc, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.MDFe, StatusMessages.Rejected, eventStat, sameTransactionMethods, null);
                        MessagesManager.AddLogStatus(evtProc.ProcessorData.ProcessID, evtProc.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, eventStat, sameTransactionMethods, MessageFactoryType.MDFe);

                        // Enfileira o processo de integração
                        ERPManager.CreateIntegrationProcess(evtProcessor, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }

                    // Atualiza o evento no banco	
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, eventStat, EventsHelper.GetDHRegEvento(eventReturned), null));
                }

                // Altera o status dos documentos dos eventos para finalizado para que possa ser exortado
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }


            _log.DebugFormat("Terminou de varrer os {0} eventos de Alteração do Pagamento do Serviço de Transporte MDFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Every identified event that had no matching reply is closed with cStat 999.
            // IdentifyList keys must also exist in DicProcessors, or the indexer below throws
            // KeyNotFoundException.
            _processor.IdentifyList.ForEach((key) =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Alteração do Pagamento do Serviço de Transporte MDFe {0} não estava presente no retorno do lote", key);

                    IProcessor evtProc = _processor.DicProcessors[key];

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        // Log de Status e Mensagens
                        MessagesManager.AddLogMessage(evtProc, Messages.ErroEventoNaoEstavaPresenteNoRetornoDoLote, StatusMessages.Rejected, sameTransactionMethods: sameTransactionMethods);
                        MessagesManager.AddLogMessage(evtProc, MessageFactoryType.MDFe, StatusMessages.Rejected, 999, sameTransactionMethods: sameTransactionMethods);
                        MessagesManager.AddLogStatus(evtProc.ProcessorData.ProcessID, evtProc.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                    }
                    else
                    {
                        // Log de Status e Mensagens
                        MessagesManager.AddLogMessageAndStatus(evtProc, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.ErroEventoNaoEstavaPresenteNoRetornoDoLote, StatusMessages.Rejected, 999, sameTransactionMethods, null);

                        // Enfileira o processo de integração
                        ERPManager.CreateIntegrationProcess(evtProc.ProcessorData, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                        MessagesManager.InsertLogMessage(evtProc, MessageFactoryType.MDFe, StatusMessages.Rejected, MessageType.ReturnOfConsult, 999);
                    }

                    // 999 é o cStat de "Rejeição: Erro não catalogado" que é utilizado quando nao encontramos o retorno do evento.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProc.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));

                    // Altera o status do processo para finalizar o processo e atualiza o processo dos eventos
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProc.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                }
            });

            // Altera o status do lote
            SetEventLot(LotStatus.Sent, DateTime.Now, sameTransactionMethods: sameTransactionMethods);

            // Invoca os métodos no banco de dados
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Files are written only after the database call returns, so a failed transaction
            // leaves no stored files.
            Repository.WriteFiles(repositoryInsertCollection);

            //Cria os processos da integração a frio
            foreach (ProcessorVO processor in coldProcessDic.Keys)
            {
                // The IDs are read back only after the DAO methods have run, so the process rows
                // exist before the processors reach the cold queue.
                processor.ProcessID = coldProcessDic[processor].ProcessID;
                processor.ProcessDataID = coldProcessDic[processor].ProcessDataID;

                IProcessor finalProcessor = ProcessorFactory.Instance.CreateProcessor(coldProcessDic[processor].ProcessorType, processor);
                // Cold processes go to the cold queue rather than running in this pass.
                _processor.QueueManager.ColdQueue.Enqueue(finalProcessor);
            }

            _log.DebugFormat("Lote de evento de alteração do pagamento do serviço de transporte MDFe: {0} atualizado no banco de dados", _processor.LotID);

            //Limpa os objetos contidos em cada processador liberando espaço em memória.
            HelperXml.FreeMemory((new List<IProcessor>(_processor.DicProcessors.Values)));
        }

        private void FinishProcessWithNotCataloguedError(EventProcessorVO processor)
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Atualiza o processo (que foi gerado pelo Evento) para Error			
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));

            // Altera o status do processo para finalizar o processo e atualiza o processo dos eventos			
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.EventID, 999, DateTime.Now, null));

            // Log de Status e Mensagens
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, MessageFactoryType.MDFe, StatusMessages.Rejected, 999, 999, sameTransactionMethods);
            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Rejected, 999);

            // Enfileira o processo de integração
            ERPManager.CreateIntegrationProcess(processor, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        private void FinishProcessWithCstat999(EventProcessorVO processor)
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Atualiza o processo (que foi gerado pelo Evento) para Error			
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));

            // Altera o status do processo para finalizar o processo e atualiza o processo dos eventos			
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            // Atualiza o evento no banco	
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.EventID, 999, DateTime.Now, null));

            // Log de Status e Mensagens
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.ErroNaoEncontradoDocumentoMDFeReferenteAutorizacao, StatusMessages.Rejected, 999, sameTransactionMethods, null);
            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Rejected, 999);

            // Enfileira o processo de integração
            ERPManager.CreateIntegrationProcess(processor, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        private bool HasReturnAborted(EventProcessorVO evtProcessor)
        {
            // Busca no banco de dados se o "Retorno of Abortada"
            return _processor.LogDocumentService.HasStatus(evtProcessor.LogDocID, LogDocumentStatusEnum.ReturnAborted);
        }


        private void CreateColdUpdateRelatedProcess(List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic, ProcessorVO processor)
        {
            List<ColdConnectionVO> coldConnections = GetColdConnections();
            if (coldConnections == null) return;

            coldConnections.ForEach(coldConnection =>
            {
                foreach (dynamic proc in this._authProcess)
                {
                    if (proc.Process.LogDocId == processor.LogDocID)
                    {
                        if (((TORRELIOEletronicJobVO)_processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                        {
                            ProcessorVO cloneProcessor = (ProcessorVO)processor.Clone();
                            cloneProcessor.OutputConnection = coldConnection;

                            NewProcessVO coldProcess = ReceiveManager.GetNewProcessVO(coldConnection, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.ColdUpdateRelated, cloneProcessor);

                            coldProcessDic[cloneProcessor] = coldProcess;

                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldProcess));
                        }
                    }
                }
            });
        }
    }
}
