/*
 * Collects forms processors for one output connection and sends them in batches. Callers add
 * pending processors with AddFormsProcessor. Execute, called repeatedly by the batch manager,
 * moves up to MaxDocumentsOnBatch of them into the lot once the batch timeout has passed or enough
 * are pending, then hands the lot to one forms batch send processor. HasProcessors and
 * AllowRemoveQueue let the manager decide when to run the queue and when to drop it.
 */
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue
{
    public class FormsBatchQueue
    {
        private FormConnectionVO _connection;
        private ILog _log;

        /// <summary>
        /// Pending processors, shared with callers on other threads and guarded by _lockObj.
        /// </summary>
        private List<IProcessorDTO> _formsProcessors = new List<IProcessorDTO>();
        /// <summary>
        /// The lot being built or retried; documents put back after a DatabaseException stay here
        /// for the next send.
        /// </summary>
        private List<IProcessorDTO> _formsLot = new List<IProcessorDTO>();

        /// <summary>
        /// Set at construction and after each successful send only, so both the batch timeout and
        /// the idle check count from the last successful lot.
        /// </summary>
        private DateTime _lastLotSent = DateTime.Now;

        private object _lockObj = new object();

        public FormsBatchQueue(FormConnectionVO formsConnection)
        {
            _connection = formsConnection;

            _log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
        }

        public void AddFormsProcessor(IProcessorDTO processor)
        {
            lock (_lockObj)
            {
                _formsProcessors.Add(processor);
            }
        }

        public bool HasProcessors()
        {
            if (_formsLot.Count > 0)
                return true;

            lock (_lockObj)
            {
                if (_formsProcessors.Count > 0)
                    return true;
            }

            return false;
        }

        public bool AllowRemoveQueue()
        {
            if (HasProcessors())
                return false;

            // Subtract gives a negative span because _lastLotSent is in the past, hence Math.Abs.
            // Example: a last lot at 10:00:00 and a current time of 10:04:00 give 240 seconds,
            // below 300, so the queue is kept.
            TimeSpan sinceLastLot = _lastLotSent.Subtract(DateTime.Now);
            long secondsRemaining = (long)Math.Abs(sinceLastLot.TotalSeconds);

            if (secondsRemaining < 300)
                return false;

            return true;
        }

        public void Execute()
        {
            TimeSpan sinceLastLot = _lastLotSent.Subtract(DateTime.Now);
            long secondsRemaining = (long)Math.Abs(sinceLastLot.TotalSeconds);

            lock (_lockObj)
            {
                // Example with BatchTimeout 30 and MaxDocumentsOnBatch 50: 12 pending after 10
                // seconds returns without sending, while 60 pending moves 50 into the lot and
                // leaves 10. If the lot already holds 5 retried documents, only 45 are moved.
                if (secondsRemaining >= _connection.BatchTimeout || _formsProcessors.Count >= _connection.MaxDocumentsOnBatch)
                {
                    if (_connection.SortDocuments)
                    {
                        switch (_connection.SortKind)
                        {
                            case FormsSortEnum.LogDocId:
                                // OrderBy is stable, so documents with equal keys keep the order
                                // in which they were added.
                                _formsProcessors = _formsProcessors.OrderBy(p => p.LogDocID).ToList();
                                break;
                            case FormsSortEnum.DocumentNumber:
                                _formsProcessors = _formsProcessors.OrderBy(p => p.DocumentNumber).ToList();
                                break;
                            // Default não precisa ser trabalhado
                        }
                    }

                    while (_formsLot.Count < _connection.MaxDocumentsOnBatch)
                    {
                        if (_formsProcessors.Count > 0)
                        {
                            // The cast to ProcessorDTO throws InvalidCastException for any other
                            // IProcessorDTO implementation.
                            _formsLot.Add((ProcessorDTO)_formsProcessors[0]);
                            _formsProcessors.RemoveAt(0);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                    return;
            }

            if (_formsLot.Count > 0)
            {
                // One send processor, chosen by the first document's TorrelioJob, processes the
                // whole lot.
                IFormsBatchSendProcessor processor =
                    (IFormsBatchSendProcessor)SpringContextManager.Instance.GetObject(Constants.SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.CTeProcessor, _formsLot[0].TorrelioJob));

                // The lot is copied and cleared before sending. On a DatabaseException the copy is
                // added back for a later Execute, while any other exception is only logged and
                // those documents are not queued again.
                processor.ProcessorsList = new List<IProcessorDTO>(_formsLot);
                _formsLot.Clear();

                using (SessionHelper.CreateSessionScope())
                {
                    try
                    {
                        processor.Process();

                        _lastLotSent = DateTime.Now;
                    }
                    catch (DatabaseException)
                    {
                        _formsLot.AddRange(processor.ProcessorsList);
                    }
                    catch (Exception ex)
                    {
                        QueueHelper.LogException(processor, ex, _log);
                    }
                }
            }
            else
            {
                Thread.Sleep(100);
            }
        }
    }
}
