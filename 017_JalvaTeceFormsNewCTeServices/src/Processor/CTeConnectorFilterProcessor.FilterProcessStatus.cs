/*
 * Helpers for the connector filter processor that write process state through the service pool.
 * They update the status of the filter processor's own process and of its registry process,
 * persist process data, and queue work on the filter processor. They also create a specific
 * process under the registry process, and when it has a log document they record a Processed
 * status for that document.
 */
using System;

using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        /// <summary>
        /// Persists the ProcessStatus already set on the registry process, so the caller must
        /// assign the status first; UpdateById is passed that one property's info alongside the
        /// object.
        /// </summary>
        private void SetInErrorToFilterProcessorRP()
        {
            _pool.ProcessService.UpdateById(_filterProcessorRegistryProcess, _filterProcessorRegistryProcess.GetPropertyInfo(() => _filterProcessorRegistryProcess.ProcessStatus));
        }

        /// <summary>
        /// Creates the registry process's ProcessData record and returns the result of that create
        /// call.
        /// </summary>
        private ProcessDataVO CreateProcessDataVOForFilterProcessorLogDocument()
        {
            return _pool.ProcessDataService.Create(_filterProcessorRegistryProcess.ProcessData);
        }

        /// <summary>
        /// Updates only the DocumentLegacy property of the registry process's ProcessData.
        /// </summary>
        private void UpdateDocumentLegacyForFilterProcessorLogDocument()
        {
            _pool.ProcessDataService.UpdateById(_filterProcessorRegistryProcess.ProcessData, _filterProcessorRegistryProcess.ProcessData.GetPropertyInfo(() => _filterProcessorRegistryProcess.ProcessData.DocumentLegacy));
        }

        /// <summary>
        /// Persists whatever ProcessStatus is currently on the filter processor's process; it does
        /// not assign a value itself.
        /// </summary>
        private void SetInErrorToFilterProcessor()
        {
            _pool.ProcessService.UpdateById(_filterProcessorProcess, _filterProcessorProcess.GetPropertyInfo(() => _filterProcessorProcess.ProcessStatus));
        }

        /// <summary>
        /// Hands the processor to the filter processor's queue manager.
        /// </summary>
        private void EnqueueOnSpecificProcessor(IProcessor x)
        {
            _filterProcessor.QueueManager.Enqueue(x);
        }

        /// <summary>
        /// Sets the status by registry process ID rather than through a process object.
        /// </summary>
        private void SetInProcessToFilterProcessor()
        {
            _pool.ProcessService.SetProcessStatus(_filterProcessor.RegistryProcessID, ProcessStatusEnum.InProcessing);
        }

        /// <summary>
        /// Links the specific process to the registry process, then creates its ProcessData before
        /// the process itself, each in its own facade call.
        /// </summary>
        private void CheckConditionsToCreateProcess(ProcessVO especificProcess)
        {
            if (especificProcess.LogDocument != null)
            {
                especificProcess.RegistryProcess = _filterProcessorRegistryProcess;
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(especificProcess.ProcessData));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(especificProcess));

                _log.DebugFormat("Processo específico criado");

                // Records that the log document was processed by this new process, dated with
                // local time.
                LogDocumentStatusVO statusvo = new LogDocumentStatusVO();
                statusvo.Kind = LogDocumentStatusEnum.Processed;
                statusvo.Process = especificProcess;
                statusvo.Document = especificProcess.LogDocument;
                statusvo.StatusDate = DateTime.Now;
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.Create(statusvo));

                _log.DebugFormat("Status criado");
            }
            else
            {
                especificProcess.RegistryProcess = _filterProcessorRegistryProcess;
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(especificProcess.ProcessData));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(especificProcess));
            }
        }

        /// <summary>
        /// Writes the same InProcessing status by registry process ID.
        /// </summary>
        private void SetBackInProcessToFilterProcessor()
        {
            _pool.ProcessService.SetProcessStatus(_filterProcessor.RegistryProcessID, ProcessStatusEnum.InProcessing);
        }

        /// <summary>
        /// Persists the ProcessStatus already on the filter processor's process, so the caller must
        /// set the completion value first.
        /// </summary>
        private void SetCompletionToFilterProcessor()
        {
            _pool.ProcessService.UpdateById(_filterProcessorProcess, _filterProcessorProcess.GetPropertyInfo(() => _filterProcessorProcess.ProcessStatus));
        }
    }
}
