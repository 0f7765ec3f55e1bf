using System;
using System.Linq;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Connector.Settings.Controls.Document
{
    /// <summary>
    /// The two output-document operations the synchronizer runs after a search (G19): documents the Cold lacks
    /// get an adjust process of their job's kind, nullified documents a Cold send of their nullification. Each
    /// new process copies the document's last process that holds its data, and the result is written back on
    /// the row the grid shows.
    /// </summary>
    public partial class SynchronizerControl
    {
        private void CreateAdjustProcessForOutputDocuments()
        {
            foreach (var doc in _outputDocumentsToSync.Where(x => x.SyncOperation == ColdSyncOperation.CreatePedAdjust))
            {
                doc.SyncResult = AddProcessFromDocument(doc, GetProcessorKindByJobKind(doc.JobType))
                    ? ColdSyncResult.AdjustProcessCreated
                    : ColdSyncResult.AuthNotFound;
            }
        }

        private void SedNullifyDocumentsToCold()
        {
            foreach (var doc in _outputDocumentsToSync.Where(x => x.SyncOperation == ColdSyncOperation.SendNullify))
            {
                doc.SyncResult = AddProcessFromDocument(doc, ProcessorEnum.ColdSendNullify)
                    ? ColdSyncResult.NullifySentToCold
                    : ColdSyncResult.NullifyProcessError;
            }
        }

        private bool AddProcessFromDocument(ColdSyncOutputDocumentsVO doc, ProcessorEnum kind)
        {
            long processId = _processService.GetProcessWithProcessData(doc.LogDocId);
            if (processId <= 0)
                return false;

            NewProcessVO source = _processService.GetProcessWithoutLogDocument(processId);
            if (source == null)
                return false;

            _processService.AddProcess(new NewProcessVO
            {
                JobID = (int)doc.JobId,
                LogDocId = doc.LogDocId,
                ConnectionID = (int)doc.OutputConnectionId,
                DocumentKey = doc.DocumentKey,
                ProcessDataID = source.ProcessDataID,
                RegistryProcessID = source.RegistryProcessID,
                ProcessorType = kind,
                Status = NewProcessStatus.NotProcessed
            });
            return true;
        }
    }
}
