/*
 * Handles an MDFe consult request taken from a processing queue. Each run is throttled to once
 * every 30 seconds; if it is not yet due, the processor sleeps briefly and re-enqueues itself.
 * ConsultMDFe loads the document XML and key, reads an optional tpConsulta tag to pick the consult
 * type, looks up the log document by key and dispatches to a handler. Most handlers do not answer
 * directly: they create a follow-up integration process of a chosen ProcessorEnum type and mark
 * this consult Processed in the same DAO batch. One type instead queries the web service itself
 * and stores the returned XML on the pending consult register.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;

using System.Collections;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Util;
using System.Net.Http;
using System.Web;
using Oblato.Parser;
using JalvaTec.eForms.DataServices.XmlData;
using log4net;
namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class MDFeConsultProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Set from _processorVO at the start of every Process call, and all handlers read the
        /// consult state (XML, keys, LogDocID) and services through it.
        /// </summary>
        private MDFeProcessorVO processor;
        /// <summary>
        /// Filled only on the first Process call and kept afterwards; only
        /// ConsultWebServiceAndSaveResult uses it, when it calls the web service.
        /// </summary>
        private OutputConnection.MdfeConnectionVO connection;
        /// <summary>
        /// Fetched again on each Process call, so it is null until Process has run.
        /// </summary>
        private ILog _log;
        
        public MDFeConsultProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process()
        {
            try
            {
                processor = (MDFeProcessorVO)_processorVO;

                // Cast from the job's output connection; a connection that is not an
                // MdfeConnectionVO throws InvalidCastException, which the DataBaseException
                // handler below does not catch.
                if (connection == null)
                    connection = (OutputConnection.MdfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                _log = LogFactory.Instance.GetLogger(LogFactory.Consult);
                
                // eConsultXml is the working copy: it is refreshed from eXml on each run, and
                // ConsultMDFe strips the tpConsulta tag from it while eXml stays untouched.
                processor.eConsultXml = processor.eXml;

                // Throttle example: if LastExecution was 12 seconds ago, span is 12, which is not
                // above 30, so the else branch runs; at 31 seconds the consult proceeds and the
                // timestamp is reset before it starts.
                TimeSpan span = DateTime.Now.Subtract(processor.LastExecution);
                
                if (span.TotalSeconds > 30D)
                {
                    processor.LastExecution = DateTime.Now;
                    ConsultMDFe();
                }
                else
                {
                    // Not yet due, so the processor waits 10 ms and goes back to the end of the
                    // queue, and the check repeats on a later dequeue.
                    System.Threading.Thread.Sleep(10);
                    processor.QueueManager.Enqueue(this);
                }
            }
            catch (eForms.Core.DataBaseException dbex)
            {
                // A database failure is recorded on ProcessorData and the processor goes back to
                // the head of the queue, so it is retried before other work; other exception types
                // propagate to the caller.
                ProcessorData.DBException = dbex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        void ConsultMDFe()
        {
            // Used for tag lookups on the raw XML string (chMDFe, tpConsulta).
            XmlManipulation xMap = new XmlManipulation();

            //Busca o XML do processo na tabela caso o mesmo esteja vazio
            if (string.IsNullOrEmpty(processor.eConsultXml))
            {
                // Both fields are replaced, so the working copy and the stored XML start again
                // from the persisted process document.
                processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;
                processor.eConsultXml = processor.eXml;
            }

            // A key already set on the processor takes precedence over the chMDFe tag.
            if (string.IsNullOrEmpty(processor.DocumentKey))
                processor.DocumentKey = xMap.TagSeek(processor.eConsultXml, "chMDFe");

            // This default is used when the XML has no tpConsulta tag.
            ConsultTypeVO consultType = ConsultTypeVO.WebService;

            // Busca o Tipo de Consulta vindo no documento
            if (processor.eConsultXml.Contains("tpConsulta"))
            {
                short consultTypeInt = 0;
                // A tag value that fails to parse leaves consultTypeInt at 0.
                short.TryParse(xMap.TagSeek(processor.eConsultXml, "tpConsulta"), out consultTypeInt);

                // Outside the central ambient only 0 through 5 are accepted; any other value marks
                // this process Error and stops without creating an integration. In the central
                // ambient the parsed value is cast without a range check.
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && (consultTypeInt < 0 || consultTypeInt > 5))
                {
                    _log.DebugFormat("Tipo de consulta inválido para consultas de MDFe.");
                    List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> daoItens = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>(); 
                    daoItens.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, processor.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Error));   
                    processor.ProcessService.InvokeDAOMethods(daoItens);
                    return;
                }

                // The tag is removed from the working XML. For example, <tpConsulta>2</tpConsulta>
                // is parsed as 2 and that exact text is deleted, so later consumers of eConsultXml
                // do not see it.
                consultType = (ConsultTypeVO)consultTypeInt;
                processor.eConsultXml = processor.eConsultXml.Replace("<tpConsulta>" + consultTypeInt + "</tpConsulta>", "");
            }

            // The prefix-stripped key gets an "MDFe" prefix. This form is used for the log
            // document lookup, the web-service call and the log messages, while
            // processor.DocumentKey keeps its original form.
            string documentKey = ("MDFe" + processor.DocumentKey.RemoveDocumentKeyPrefix());
            //Pesquisa o identificador do documento para consulta de retorno
            processor.LogDocID = processor.LogDocumentService.FindLogDocumentIDByKey(processor.TorrelioJob.id, documentKey);

            // The integrate-status types run two handlers in sequence, and each handler creates
            // its own integration process and marks this consult Processed again. A value matching
            // no case does nothing, which leaves the process status unchanged.
            switch(consultType)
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
                    ConsultProcessBaseOnlyEvents(documentKey);
                    break;

                case ConsultTypeVO.WebServiceIntegrateStatus:
                    ConsultWebService(documentKey);
                    ConsultWebServiceOnlyEvents(documentKey);
                    break;

                case ConsultTypeVO.ProcessBaseIntegrateStatus:
                    ConsultProcessBase(documentKey);
                    ConsultProcessBaseOnlyEvents(documentKey);
                    break;

                case ConsultTypeVO.ConsultAndSaveResultDocumentStatusAndEvents:
                    ConsultWebServiceAndSaveResult(consultType, documentKey);
                    break;
            }
        }

        /// <summary>
        /// Does not call the web service here; it only creates an IntegrationConsult integration
        /// process and finalizes this consult.
        /// </summary>
        private void ConsultWebService(string documentKey)
        {
            _log.DebugFormat("Criando processo de integração para consulta no WS da SEFAZ para documento {0}", documentKey);            
            CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationConsult);            
        }

        /// <summary>
        /// Works like ConsultWebService but creates an IntegrationConsultEvent process for the
        /// document's events.
        /// </summary>
        private void ConsultWebServiceOnlyEvents(string documentKey)
        {
            _log.DebugFormat("Criando processo de integração para consulta no WS da SEFAZ para documento {0}", documentKey);
            CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationConsultEvent);
        }

        /// <summary>
        /// Answers from the local processing base. Final states are checked first in a fixed
        /// priority: Cancelled, then Closed, then Authorized. The first one whose originating
        /// process can still be loaded yields an integration built on that stored process, and the
        /// method returns. Pending states come next, then the recorded error statuses.
        /// </summary>
        private void ConsultProcessBase(string documentKey)
        {
            _log.DebugFormat("Consultando documento {0} na base do Connector", documentKey);

            if (processor.LogDocID < 1L)
            {
                _log.DebugFormat("Documento {0} não consta na base de processamento", documentKey);                
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule24);//Sem Retorno
            }
            else
            {
                if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Cancelled))
                {
                    var basedProcessID = processor.ProcessService.GetProcessId(processor.LogDocID, LogDocumentStatusEnum.Cancelled);
                    var baseProcess = processor.ProcessService.GetProcess(basedProcessID);
                    
                    // If the status exists but its process record cannot be loaded, the check
                    // falls through to the next status instead of returning.
                    if (baseProcess != null)
                    {
                        _log.DebugFormat("Documento {0} cancelado na base de processamento", documentKey);
                        CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationEventFromEventProcessRetXml, baseProcess);
                        return;
                    }
                }

                if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Closed))
                {
                    var basedProcessID = processor.ProcessService.GetProcessId(processor.LogDocID, LogDocumentStatusEnum.Closed);
                    var baseProcess = processor.ProcessService.GetProcess(basedProcessID);
                    
                    if (baseProcess != null)
                    {
                        _log.DebugFormat("Documento {0} encerrado na base de processamento", documentKey);
                        CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationEventFromEventProcessRetXml, baseProcess);
                        return;
                    }
                }

                if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized))
                {
                    var basedProcessID = processor.ProcessService.GetProcessId(processor.LogDocID, LogDocumentStatusEnum.Authorized);
                    var baseProcess = processor.ProcessService.GetProcess(basedProcessID);
                    
                    if (baseProcess != null)
                    {
                        _log.DebugFormat("Documento {0} autorizado na base de processamento", documentKey);
                        CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendFromSendProcessRetXml, baseProcess);
                        return;
                    }
                }

                // Reached only when no Cancelled, Closed or Authorized base process was usable;
                // the pending status is tested before the error statuses. If nothing matches, the
                // method only logs, and this consult's status is not changed.
                var logDocument = processor.LogDocumentService.FindLogDocumentById(processor.LogDocID);

                if (logDocument.PendingStatus == LogDocumentPendingStatusEnum.SendPending)
                {
                    _log.DebugFormat("Documento {0} pendente de envio na base de processamento", documentKey);                    
                    CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule25);//Sem Retorno
                }
                else if (logDocument.PendingStatus == LogDocumentPendingStatusEnum.ReceivePending)
                {
                    _log.DebugFormat("Documento {0} pendente de retorno na base de processamento", documentKey);
                    CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule26);  //Sem Retorno
                }
                else if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.SendAborted))
                {
                    _log.DebugFormat("Documento {0} com envio abortado na base de processamento", documentKey);
                    CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule19); //Sem Retorno
                }
                else if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ReturnAborted))
                {
                    _log.DebugFormat("Documento {0} com retorno abortado na base de processamento", documentKey);
                    CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRule20); //Sem Retorno
                }
                else if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Rejected))
                {
                    _log.DebugFormat("Documento {0} rejeitado na base de processamento", documentKey);
                    CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationSendRejected);  //Sem Retorno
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
                    _log.DebugFormat("Não foi possível gerar integração para o documento {0} pois seu status não foi identificado.", documentKey);
            }
        }

        /// <summary>
        /// Integrates each event stored for the log document, with one integration process per
        /// event identified by its ProcessDataID. When integrateCancelAndClosingEvent is false,
        /// MDFe cancel and closing events are skipped.
        /// </summary>
        private void ConsultProcessBaseOnlyEvents(string documentKey, bool integrateCancelAndClosingEvent = true)
        {
            _log.DebugFormat("Consultando eventos do documento {0} na base do Connector", documentKey);
            
            if (processor.LogDocID < 1L)
            {
                _log.DebugFormat("Documento {0} não consta na base de processamento", documentKey);
                CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationEventRule24);//Sem Retorno
            }
            else
            {
                // Resolved from ServiceFactory on each call rather than held on the processor.
                var eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
                // The int array is passed to FindEventByLog as a filter, together with the log
                // document ID.
                IList<DataServices.XmlData.DocumentObjects.Events.EventsVO> eventList = eventService.FindEventByLog(processor.LogDocID, new int[] { 135, 136 });//Busca Lista de Eventos que não serão considerados

                bool hasEvent = false;

                if (eventList.Count == 0)
                {
                    _log.DebugFormat("Documento {0} sem eventos vinculados", documentKey);
                }
                else
                {
                    foreach (var item in eventList)
                    {
                        var tpEvent = (DataServices.XmlData.DocumentObjects.Events.EventEnum)item.TpEvento;
                        // Set before the skip test, so a document whose only events are skipped
                        // cancel or closing events still counts as having events and gets no
                        // Rule31 integration.
                        hasEvent = true;

                        if (!integrateCancelAndClosingEvent && tpEvent.IsIn(DataServices.XmlData.DocumentObjects.Events.EventEnum.MDFeCancel, DataServices.XmlData.DocumentObjects.Events.EventEnum.MDFeClosing))
                            continue;

                        _log.DebugFormat("Criando processo de integração para o evento de {0} do documento {1}", tpEvent, documentKey);
                        // Each call puts a Processed status for this consult into its own batch,
                        // so with several events the same status is written once per event.
                        CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationConsultEventFromProcess, null, item.ProcessDataID);
                    }
                }

                // Rule31 is created only when the event list came back empty.
                if (!hasEvent)
                    CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum.IntegrationEventRule31);//Sem Retorno
            }
        }

        /// <summary>
        /// Overload for integrations that need neither a base process nor a ProcessDataID.
        /// </summary>
        private void CreateIntegrationProcessAndFinalizeProcess(JalvaTec.Services.Business.Processor.Core.ProcessorEnum integrationProcessType)
        {
            CreateIntegrationProcessAndFinalizeProcess(integrationProcessType, null);            
        }

        /// <summary>
        /// Builds one DAO batch with this consult set to Processed as its first item. The list is
        /// then handed to ERPManager.CreateIntegrationProcess with NotProcessed as the new
        /// process's status, and only afterwards is the batch invoked. With a base process, the job
        /// is cast to TORRELIOEletronicJobVO and the base process is passed to the manager instead
        /// of the processor.
        /// </summary>
        private void CreateIntegrationProcessAndFinalizeProcess(JalvaTec.Services.Business.Processor.Core.ProcessorEnum integrationProcessType, NewProcessVO baseIntegrationProcess)
        {
            List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> daoItens = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
            daoItens.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, processor.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Processed));

            if (baseIntegrationProcess == null)
                ERPManager.CreateIntegrationProcess(processor, integrationProcessType, daoItens, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
            else
                ERPManager.CreateIntegrationProcess(((JalvaTec.Services.Business.TorrelioJob.TORRELIOEletronicJobVO)processor.TorrelioJob), baseIntegrationProcess, integrationProcessType, daoItens, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

            processor.ProcessService.InvokeDAOMethods(daoItens);
        }

        /// <summary>
        /// Uses the same batching as the two-argument overload and also passes processDataId on, so
        /// the new integration refers to one stored event.
        /// </summary>
        private void CreateIntegrationProcessAndFinalizeProcess(JalvaTec.Services.Business.Processor.Core.ProcessorEnum integrationProcessType, NewProcessVO baseIntegrationProcess, long processDataId)
        {
            List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> daoItens = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
            daoItens.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, processor.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Processed));

            if (baseIntegrationProcess == null)
                ERPManager.CreateIntegrationProcess(processor, integrationProcessType, daoItens, processDataId, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
            else
                ERPManager.CreateIntegrationProcess((JalvaTec.Services.Business.TorrelioJob.TORRELIOEletronicJobVO)processor.TorrelioJob, baseIntegrationProcess, integrationProcessType, daoItens, processDataId, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

            processor.ProcessService.InvokeDAOMethods(daoItens);
        }
        
        /// <summary>
        /// Consults the web service directly and stores the raw answer on the pending consult
        /// register found by processor.DocumentKey. It then marks the register Finished and this
        /// process Processed.
        /// </summary>
        private void ConsultWebServiceAndSaveResult(ConsultTypeVO consultType, string documentKey)
        {
            try
            {
                var registerPendingConsult = processor.ProcessService.FindRegisterPendingConsultByKey(processor.DocumentKey);

                // Called with the "MDFe"-prefixed key, the job's certificate name and the
                // connection cached in Process.
                var retEvento = WSMDFeManager.GetAutXml(documentKey, 0,0,processor.TorrelioJob.CertName, connection,false, false);

                var xml = System.Xml.Linq.XDocument.Parse(retEvento);

                // Each retEvento needs an infEvento Id of exactly 17 characters. A missing Id, or
                // one of another length, is replaced by "ID" plus the event's nProt; for example,
                // nProt 123 gives Id "ID123". The edited document is then serialized back into
                // retEvento.
                var retEventos = (xml.FindElements("retEvento")).ToList();
                foreach (var elRetEvento in retEventos)
                {
                    var infEvento = elRetEvento.FindChild("infEvento");
                    var idInf = infEvento.Attribute("Id");

                    if (idInf == null || idInf.Value.Length != 17)
                    {
                        var nProt = elRetEvento.FindChild("nProt").Value;
                        infEvento.SetAttributeValue("Id", "ID" + nProt);
                    }
                }
                retEvento = xml.ToString();

                registerPendingConsult.RetXml = retEvento;
                registerPendingConsult.Status = eForms.Services.Business.SefazStatusConsult.SefazStatusConsultEnum.Finished;
                processor.ProcessService.UpdateSefazStatusConsult(registerPendingConsult);

                // The informative log message is written only in the central ambient, and only
                // when the document exists in the log base.
                if (processor.LogDocID > 0L && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.InsertLogMessage(processor, eFormsMessages.Messages.SaveSefazResult_M00447, eFormsMessages.StatusMessages.Informativo);

                processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Processed);
            }
            catch (Exception ex)
            {
                // GetHashCode on the enum logs its underlying number, not its name. Any failure
                // ends here, including a missing register or unparsable XML: the error is logged,
                // but neither the register nor this process status is updated.
                _log.Error(string.Format("Erro ao processar o pedido de consulta do tipo {0} ID {1} para o documento {2}. Ex: {3}.", consultType.GetHashCode(), processor.ProcessID, documentKey, ex.Message));
                if (processor.LogDocID > 0L && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.InsertLogMessage(processor, eFormsMessages.Messages.ErrorSaveSefazResult_M00446, eFormsMessages.StatusMessages.Erro);
            }
        }

        #region Métodos Unused

        /// <summary>
        /// Empty, so a recovery request for this processor takes no action.
        /// </summary>
        public void Recovery(Exception ex) { }

        #endregion

        /// <summary>
        /// Fixed identifier for this processor type.
        /// </summary>
        public string Name
        {
            get { return "MDFeConsult"; }
        }
    }
}
