/*
 * Prepares one event and hands it to a lot manager instead of sending it alone. Process runs the
 * event at most once every 30 seconds per ProcessorVO and otherwise puts itself back in the queue;
 * after a DataBaseException it goes back to the head of the queue. ProcessEvent fills in the
 * document XML, the sequential number and the event row when they are missing. It then registers
 * this processor with EntryEventsLotsManager for entry jobs and with ConnectorEventsLotsManager
 * otherwise.
 */
using log4net;
using System;
using System.Threading;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Core;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeGenericCancellationEventProcessor : AbstractProcessor, IProcessor
    {
        private JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO _processor;
        public string Name
        {
            get { return "Cancelamento de Evento"; }
        }

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeGenericCancellationEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;
                // Example: a LastExecution 12 s ago gives 12, so the processor pauses 10 ms and is
                // requeued at the back; 31 s ago gives 31, so LastExecution is stamped and the
                // event runs.
                var ts = DateTime.Now.Subtract(_processor.LastExecution);
                if (ts.TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;
                    ProcessEvent();
                }
                else
                {
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException e)
            {
                // Stores the exception on the processor data and requeues at the front, so this
                // event is retried ahead of other work.
                ProcessorData.DBException = e;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                var errorMsg = String.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                throw new EntryException(errorMsg, ex);
            }
        }

        private void ProcessEvent()
        {
            // Entry jobs go to the entry lot manager; any other job type goes to the connector lot
            // manager.
            var isEntry = _processor.TorrelioJob is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO;
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                // The stored process is read only when eXml is empty; ExtraDoc is replaced only by
                // a non-empty value.
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;

                if (!String.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A value below 1 counts as unset and is taken from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // An EventID below 1 means there is no event row yet; the log line reads EventID after
            // InsertEvent has run.
            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}",
                                    Name,
                                    _processor.EventSequentialNumber,
                                    _processor.DocumentKey,
                                    _processor.EventID);
            }

            if (isEntry) EntryEventsLotsManager.Instance.AddEventProcessor(this);
            else ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
        }

        public void Recovery(Exception ex)
        {

        }
    }
}
