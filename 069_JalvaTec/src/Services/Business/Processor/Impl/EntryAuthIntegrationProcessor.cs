/*
 * Sends an authorized incoming document, or with a subclass's situation its cancellation, to the
 * ERP integration and marks its process Processed. Process reloads the document XML from the
 * process and passes it with the situation and the entry job to
 * EntryDocumentsERPManager.Integrate. It then sets the status and logs N099 success when a log
 * document exists. A DataBaseException puts the processor back on top of the queue for another
 * try. Any other failure logs N099 as an error and is rethrown as an EntryException, the only kind
 * Recovery acts on, setting the process to Error.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using JalvaTec.eFormsMessages;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// The ERP integration of an authorized incoming document (its proc), written in the pattern of the reject integration
    /// processor: sends it with the Send situation (another situation where a subclass names one), then marks its process Processed.
    /// </summary>
    public class EntryAuthIntegrationProcessor : AbstractProcessor, IProcessor
    {
        EntryProcessorVO processor;
        log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
        /// <summary>
        /// The situation, the integration text used in the log lines and Name are fixed per
        /// subclass through the protected constructor.
        /// </summary>
        readonly ERPSituationNote situation;
        readonly string integration, name;
        /// <summary>
        /// The authorization case: Send situation, named EntryAuthIntegration.
        /// </summary>
        public EntryAuthIntegrationProcessor(ProcessorVO processorVO) : this(processorVO, ERPSituationNote.Send, "autorização", "EntryAuthIntegration") { }
        protected EntryAuthIntegrationProcessor(ProcessorVO processorVO, ERPSituationNote situation, string integration, string name) : base(processorVO)
        {
            this.situation = situation;
            this.integration = integration;
            this.name = name;
        }
        
        public void Process()
        {
            try
            {
                this.processor = (EntryProcessorVO)this._processorVO;
                // The XML is read again from the process row rather than taken from the queued
                // data.
                this.processor.eXml = this.processor.ProcessService.GetProcessWithoutLogDocument(this.processor.ProcessID).Document;

                TorrelioEntryJobVO job = (TorrelioEntryJobVO)this.processor.TorrelioJob;

                log.DebugFormat("Disparando integração de {0} para o documento {1} processo {2}", integration, processor.DocumentKey, processor.ProcessID);

                EntryDocumentsERPManager.Integrate(this.processor.eXml, situation, job);

                this.processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Processed);
                // Documents with no log document (LogDocID 0 or less) get no success message.
                if(this.processor.LogDocID > 0)
                    MessagesManager.InsertLogMessage(this.processor, Messages.N099, StatusMessages.Sucesso);
            }
            catch (DataBaseException dbe)
            {
                // The exception is kept on ProcessorData and the same processor is requeued at the
                // head rather than failed.
                ProcessorData.DBException = dbe;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception e)
            {
                MessagesManager.InsertLogMessage(this.processor, Messages.N099, StatusMessages.Erro);
                string msg = string.Format("Erro disparando integração de {0} para o documento {1} processo {2}", integration, processor.DocumentKey, processor.ProcessID);
                log.Error(msg);
                // Wrapping in EntryException is what lets Recovery tell this failure apart and set
                // the process to Error.
                throw new EntryException(msg, e);
            }
        }
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                var processor = (EntryProcessorVO)this._processorVO;
                try
                {
                    this.processor.ProcessService.SetProcessStatus(this.processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception e)
                {
                    // A failure while setting Error is only logged, not rethrown.
                    log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    string msg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.InputFileName);
                    _log.Error(msg, e);
                }
            }
        }
        public string Name
        {
            get { return name; }
        }
    }
}
