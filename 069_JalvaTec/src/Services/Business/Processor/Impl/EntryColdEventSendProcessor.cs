/*
 * Sends one entry event document, such as a correction letter, to the Cold store, running at most
 * once a minute for each processor record. Process resolves and caches the Cold connection, then
 * either runs InsertEventDocument or requeues itself. InsertEventDocument loads and wraps the
 * event XML when it is missing, fills in the event type and sequence number if they are unset, and
 * then writes files through the local Cold service or calls the Cold web service Event method. A
 * created file marks the process as Processed; an error status or any exception requeues the
 * processor. Recovery logs the failure, writes a message and sets the process to Error for any
 * exception it receives.
 */
using JalvaTec.eForms.Services.wsCold;
using System;
using System.Threading;
using log4net;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Queued processor that keeps its own ProcessorVO and lazily loaded connection across
    /// requeues, because this same instance is put back on the queue.
    /// </summary>
    public class EntryColdEventSendProcessor : AbstractProcessor, IProcessor 
    {
        #region Atributos

        /// <summary>
        /// Conexão do destino cold
        /// </summary>
        private ColdConnectionVO _connection;

        /// <summary>
        /// Log.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

        #endregion
        
        /// <summary>
        /// Construtor 
        /// </summary>
        public EntryColdEventSendProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        /// <summary>
        /// Processa o envio do evento para a tabela de entrada do cold.
        /// </summary>
        public void Process()
        {
            // The connection is looked up only on the first call and reused on later passes of
            // this instance.
            if (_connection == null)
                _connection = (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(_processorVO.ConnectionID);

            TimeSpan timeSpan = DateTime.Now.Subtract(_processorVO.LastExecution);
            
            // Throttle of one minute. For example, a last run 30 seconds ago gives TotalMinutes
            // 0.5, so the processor sleeps 10 ms and requeues.
            if (timeSpan.TotalMinutes >= 1)
            {
                // Stamped before the insert, so a failed attempt also waits a full minute before
                // it runs again.
                _processorVO.LastExecution = DateTime.Now;
                InsertEventDocument();
            }
            else
            {
                Thread.Sleep(10);
                _processorVO.QueueManager.Enqueue(this);
            }
        }

        private void InsertEventDocument()
        {
            // The XML is reloaded only when it is empty, so a later requeue reuses the XML already
            // built here.
            if (String.IsNullOrEmpty(_processorVO.eXml))
            {
                var newProcess = _processorVO.ProcessService.GetProcess(_processorVO.ProcessID);
                _processorVO.eXml = newProcess.Document;
                _processorVO.eAutXml = newProcess.AutXml;
                // A stored document without a procEventoNFe element is combined with its AutXml by
                // B2BHelper to build the full event XML.
                if (!_processorVO.eXml.Contains("<procEventoNFe"))
                    _processorVO.eXml = eForms.Services.Business.B2BService.B2BHelper.GetXmlEventB2BNFe(_processorVO.eXml, _processorVO.eAutXml, string.Empty);
            }

            try
            {
                // get tipo do evento e o numero sequencial
                _log.DebugFormat("Processando envio de evento de {0} sequencial {1} para o cold para o documento {2} - processo - {3}", _processorVO.EventType, _processorVO.EventSequentialNumber, _processorVO.DocumentKey, _processorVO.ProcessID);

                // An Unknown type or a sequence number of 0 means the values were not set, so both
                // are read again from the event XML.
                if (_processorVO.EventType == eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.Unknown || _processorVO.EventSequentialNumber == 0)
                {
                    _log.DebugFormat("O arquivo gerado para o cold possui um tipo de evento ou numero sequencial inválido, refazendo a leitura. XML: {0}",_processorVO.eXml);
                    System.Xml.Linq.XDocument eventDocument = System.Xml.Linq.XDocument.Parse(_processorVO.eXml);
                    // nSeqEvento is converted to Int16. A value outside that range throws, and the
                    // catch below turns that into a requeue.
                    var eventSequentialNumber = Convert.ToInt16(eventDocument.FindElement("nSeqEvento").ValueOrDefault());
                    // The event type is derived in two steps: first the process type from the XML,
                    // then the event type for that process type.
                    _processorVO.EventType = eForms.Services.Business.Events.EventsHelper.GetEventTypeByProcessType(eForms.Services.Business.Events.EventsHelper.GetSpecificEventProcessType(_processorVO.eXml));
                    _processorVO.EventSequentialNumber = eventSequentialNumber;
                }

                OperationSummary ret = null;
                ColdInstanceVO coldInstance;
                string formularyCCe = string.Empty;
                // MDFe jobs are read through their own type. Every other job is cast to
                // TorrelioEntryJobVO, and only NFe jobs supply a CCe formulary.
                if (_processorVO.TorrelioJob is TorrelioEntryMDFeJobVO)
                    coldInstance = ((ThreadTORRELIOJobVO)((TorrelioEntryMDFeJobVO)_processorVO.TorrelioJob).EntryExecutor).ColdInstance;
                else
                {
                    // Any job that is not MDFe is cast to TorrelioEntryJobVO; a job of another
                    // type throws here, and the catch requeues.
                    coldInstance = ((ThreadTORRELIOJobVO)((TorrelioEntryJobVO)_processorVO.TorrelioJob).EntryExecutor).ColdInstance;

                    if (_processorVO.TorrelioJob is TorrelioEntryNFeJobVO)
                        formularyCCe = ((TorrelioEntryNFeJobVO)_processorVO.TorrelioJob).XMLConfig.FormularyCCe;
                }

                //Verifica se o Cold deve usar o serviço ou o componente
                if (RegConfig.Instance.ColdUseNewService && !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) && (_connection.webServiceAddress.ToLower().IndexOf("localhost") != -1 || _connection.webServiceAddress.ToLower().IndexOf("127.0.0.1") != -1 || RegConfig.Instance.ColdForceLocal) && coldInstance != null)
                {
                    _log.DebugFormat("Gerando arquivo diretamente para o Cold Processor para o evento de {0} sequencial {1} documento {2} - processo - {3}", _processorVO.EventType, _processorVO.EventSequentialNumber, _processorVO.DocumentKey, _processorVO.ProcessID);

                    IColdService coldService = (IColdService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Cold);

                    // Files are written under the work path of the job executor's ColdInstance.
                    coldService.WorkPath = coldInstance.WorkPath;

                    // Gerar arquivo de evento
                    string returnPath = coldService.CreateEventProcessFile(_connection.id, _processorVO.eXml, _processorVO.EventID,
                                                                           _processorVO.DocumentKey, _processorVO.EventType,
                                                                           _processorVO.EventSequentialNumber, _processorVO.LogDocID,
                                                                           _processorVO.ProcessID, String.Empty);

                    //Gera arquivo extra caso seja uma carta de correção a enviar para os clientes
                    if (!string.IsNullOrWhiteSpace(formularyCCe) && _processorVO.EventType == eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCCe)
                    {
                        //Faz a leitura do arquivo colocando na tag correta :)
                        //Constrói novo arquivo de texto de correção do c500
                        string eventXml = string.Empty;
                        // The event XML is merged with the job's CCe formulary, then the formulary
                        // text is taken from that data for the extra file.
                        eventXml = HelperXml.CreateXmlDataFromProcEventEntryNFe(_processorVO.eXml, formularyCCe);
                        string formularyTextCCe = HelperXml.GetCCeFormularyFromXmlData(eventXml);

                        var coldServiceCCeExtraEvent = (IColdService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Cold);

                        //gera arquivo extra de evento de carta de correção 
                        var returnCCePath = coldServiceCCeExtraEvent.CreateExtraDocProcessFile(_connection.id, formularyTextCCe, _processorVO.DocumentKey, _processorVO.LogDocID, _processorVO.ProcessID);

                        // The path of the extra CCe file is only logged; ret below depends on the
                        // main event file alone.
                        _log.DebugFormat("Documento de Carta de Correção: {0} gerado com sucesso para posterior inserção. Processo {1}", returnCCePath, _processorVO.ProcessID);
                    }

                    ret = new OperationSummary();
                    // An empty path means no event file; the text in InsertQuery is what the Error
                    // log in the switch prints.
                    if (string.IsNullOrEmpty(returnPath))
                    {
                        ret.Status = OperationStatusEnum.Error;
                        ret.InsertQuery = "Não foi possível gerar o arquivo de evento para o Cold Processor";
                    }
                    else
                    {
                        ret.Status = OperationStatusEnum.FileCreated;
                    }
                }
                else
                {
                    _log.DebugFormat("Invocando ColdServiceWeb para gerar arquivo para o Cold Processor para o evento de {0} sequencial {1} documento {2} - processo - {3}", _processorVO.EventType, _processorVO.EventSequentialNumber, _processorVO.DocumentKey, _processorVO.ProcessID);

                    // The web service is used when the local file conditions above fail; the event
                    // type is sent as its integer value.
                    ColdWebService coldService = new ColdWebService();
                    coldService.Url = _connection.webServiceAddress;

                    ret = coldService.Event(_connection.id, _processorVO.eXml, _processorVO.EventID,
                                              _processorVO.DocumentKey, (int)_processorVO.EventType,
                                              _processorVO.EventSequentialNumber, _processorVO.LogDocID,
                                              _processorVO.ProcessID, String.Empty);
                                              
                    // Disposed only after Event returns; if Event throws, control goes straight to
                    // the catch.
                    coldService.Dispose();
                }


                // Only Error and FileCreated are handled; any other status leaves the process as
                // it is and does not requeue.
                switch (ret.Status)
                {
                    case OperationStatusEnum.Error:
                        _log.ErrorFormat("Erro processando envio de evento de {0} sequencial {1} para o cold para o documento {2} - processo - {3} - Detalhes: {4}", _processorVO.EventType, _processorVO.EventSequentialNumber, _processorVO.DocumentKey, _processorVO.ProcessID, ret.InsertQuery);

                        Enqueue();
                        break;
                    case OperationStatusEnum.FileCreated:
                        _log.DebugFormat("Arquivo de evento de {0} sequencial {1} do documento {2} gerado com sucesso para posterior inserção.", _processorVO.EventType, _processorVO.EventSequentialNumber, _processorVO.DocumentKey);

                        // Sets the status directly instead of through a DAO batch; no log message
                        // is added for this case.
                        _processorVO.ProcessService.SetProcessStatus(_processorVO.ProcessID, NewProcessStatus.Processed);
                        break;
                }

            }
            catch (Exception ex)
            {
                // Every exception in the send path is only logged and requeued, so Recovery is
                // reached only through failures thrown from Process outside this method.
                _log.ErrorFormat("Erro inserindo evento no cold para o processo {0} - documento - {1} - Detalhes {2}",
                                 _processorVO.ProcessID, _processorVO.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                Enqueue();
            }
        }

        /// <summary>
        /// Reenfileira o processador
        /// </summary>
        private void Enqueue()
        {
            _processorVO.QueueManager.Enqueue(this);
        }

        #region IProcessor

        /// <summary>
        /// Executa Recuperação do processador de Insert
        /// </summary>
        public void Recovery(Exception ex)
        {
            // Unlike a filter on exception type, this recovery runs for every exception passed in
            // and ends with the process in Error.
            try
            {
                string messageError = string.Format("Erro no processo de evento de entrada no cold do processo: {0} - documento: {1} - Detalhes: {2}", _processorVO.ProcessID, _processorVO.DocumentKey, ex.Message);
                _log.Error(messageError, ex);


                // Writes the ColdUnprocessedEvent message directly, passing no DAO list.
                MessagesManager.InsertLogMessage(this, Messages.ColdUnprocessedEvent, StatusMessages.Erro, null);

                _processorVO.ProcessService.SetProcessStatus(_processorVO.ProcessID, NewProcessStatus.Error);
            }
            catch (Exception exRecovery)
            {
                string messageError = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", _processorVO.ProcessID, _processorVO.DocumentKey);
                // A failure while recovering is only logged, so Recovery does not throw.
                _log.Error(messageError, exRecovery);
            }
        }

        public string Name
        {
            // Fixed name that identifies this processor type.
            get { return "EntryColdEventSend"; }
        }

        #endregion
    }
}
