/*
 * Moves batches of one job's processes between statuses, one processor kind at a time, for three
 * buttons. Defer acts on the job in _pendingJobId and sets the chosen kinds to Deferred; the other
 * two act on the job in _deferredJobId and move Deferred processes either back to NotProcessed or
 * to Aborted. Each ticked box becomes one _service.ChangeProcessStatusByProcessorType call with
 * the number from its paired count control, and the Adjust and Event boxes send several kinds in a
 * single call. Every handler asks for confirmation first and calls RefreshGrids after its last
 * change; only Defer first asks VerifyServicesToStop whether it may go ahead.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business.Pending;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
        /// <summary>
        /// Defers the pending processes of the selected output job, per checked kind and up to its
        /// count, as the entry tab does for entry jobs.
        /// </summary>
        private void btnDefer_Click(object sender, System.EventArgs e)
        {
            // The services check runs only when at least one kind is ticked. With none ticked, the
            // confirmation still appears, no status call is made, and the grids are still
            // refreshed and the success message shown. The condition lists the same 24 boxes that
            // the calls below use, so a kind left out of the condition would be deferred without
            // the services check when it is the only one ticked.
            if (chkSend.Checked || chkCancel.Checked || chkInut.Checked || chkCancInut.Checked || chkCancInutCTe.Checked || chkColdAut.Checked || chkColdCanc.Checked || chkColdUpdateVoided.Checked || chkColdUpdateReplaced.Checked || chkColdRelated.Checked || chkB2B.Checked || chkB2BDirectory.Checked || chkForms.Checked || chkImprControl.Checked || chkRetRec.Checked || chkRec.Checked || chkRegistry.Checked || chkAdjust.Checked || chkB2BEvent.Checked || chkB2BEventDirectory.Checked || chkEvento.Checked || chkColdSendEvent.Checked || chkLoteEvento.Checked || chkDocEvento.Checked)
            {
                // Only the pending job's id is checked, wrapped in a one-item list. A non-empty
                // string is taken as the reason deferring cannot go ahead; it is shown, and the
                // handler returns before asking anything or changing any status.
                string ret = VerifyServicesToStop(new List<int> { _pendingJobId });
                if (!string.IsNullOrEmpty(ret))
                {
                    Utility.ShowError(ret);
                    return;
                }
            }

            // The services check comes before this question, so a blocked job never reaches it.
            // Answering No leaves every status as it was and skips the refresh.
            if (Utility.ShowQuestion("Deseja realmente adiar o processamento dos processos selecionados?") == DialogResult.No)
                return;

            // NotProcessed and InProcessing fill the argument position where the other two
            // handlers pass the single status Deferred. This one list is shared by every defer
            // call below.
            var excludeDeferred = new List<NewProcessStatus> { NewProcessStatus.NotProcessed, NewProcessStatus.InProcessing };

            // Each ticked kind is a separate call that takes its count from the paired control,
            // run in the order written here. For example, Send ticked with 10 and Cancel ticked
            // with 5 gives an NFeSend call for 10, then an NFeCancel call for 5. Nothing here
            // catches exceptions, so if one call throws, the earlier calls keep their changes and
            // the later calls, the refresh and the message do not run.
            if (chkSend.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.NFeSend, (int)txtCountSend.Value);
            if (chkCancel.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.NFeCancel, (int)txtCountCancel.Value);
            // The Inut box maps to ProcessorEnum.NFeNullify. Box names and enum names differ in
            // several rows, so go by the enum when adding or moving a row.
            if (chkInut.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.NFeNullify, (int)txtCountInut.Value);
            if (chkCancInut.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.NFeCancelOrInut, (int)txtCountCancInut.Value);
            if (chkCancInutCTe.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.CTeCancelOrInut, (int)txtCountCancInutCTe.Value);
            // ColdAut maps to ColdSend, and ColdCanc on the next line maps to ColdSendCanc.
            if (chkColdAut.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.ColdSend, (int)txtCountColdAut.Value);
            if (chkColdCanc.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.ColdSendCanc, (int)txtCountColdCanc.Value);
            if (chkColdUpdateVoided.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.ColdUpdateVoided, (int)txtCountColdUpdateVoided.Value);
            if (chkColdUpdateReplaced.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.ColdUpdateReplaced, (int)txtCountColdUpdateReplaced.Value);
            // ColdRelated maps to ColdUpdateRelated, following the two ColdUpdate kinds above.
            if (chkColdRelated.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.ColdUpdateRelated, (int)txtCountColdRelated.Value);
            if (chkB2B.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.B2B, (int)txtCountB2B.Value);
            if (chkB2BDirectory.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.B2BDirectory, (int)txtCountB2BDirectory.Value);
            if (chkForms.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.FormsSend, (int)txtCountForms.Value);
            // ImprControl maps to FormsReceive, while Forms on the line above maps to FormsSend.
            if (chkImprControl.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.FormsReceive, (int)txtCountImprControl.Value);
            // RetRec maps to RetReception and Rec maps to Reception; these are two different kinds
            // with their own boxes and counts.
            if (chkRetRec.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.RetReception, (int)txtCountRetRec.Value);
            if (chkRec.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.Reception, (int)txtCountRec.Value);
            if (chkRegistry.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.Registry, (int)txtCountRegistry.Value);
            // Adjust covers the NFe, CTe and MDFe adjust kinds in one list-taking call with a
            // single count from txtCountAdjust, instead of one call per kind.
            if (chkAdjust.Checked)
            {
                var processors = new List<ProcessorEnum> { ProcessorEnum.NFeAdjust, ProcessorEnum.CTeAdjust, ProcessorEnum.MDFeAdjust };
                _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, processors, (int)txtCountAdjust.Value);
            }
            if (chkB2BEvent.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.B2BEvent, (int)txtCountB2BEvent.Value);
            if (chkB2BEventDirectory.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.B2BEventDirectory, (int)txtCountB2BEventDirectory.Value);
            // The event box sends thirteen event kinds in one call with the single count from
            // txtCountEvento. The same thirteen-entry list is repeated in the other two handlers,
            // so a kind added here must also be added there, or it could be deferred but never
            // resumed or aborted through these buttons.
            if (chkEvento.Checked)
            {
                var processors = new List<ProcessorEnum> { ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent, ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent, ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent, ProcessorEnum.MDFeConductorInclusionEvent, ProcessorEnum.MDFeTransportPaymentEvent, ProcessorEnum.MDFePaymentAlterationEvent, ProcessorEnum.CTeCCeEvent, ProcessorEnum.CTeCancEvent, ProcessorEnum.MDFeCloseEvent, ProcessorEnum.MDFeCancelEvent, ProcessorEnum.NFeCancelEvent, ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent, ProcessorEnum.NFeCCe };
                _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, processors, (int)txtCountEvento.Value);
            }
            // ColdSendEvent, EventLot (LoteEvento) and RegistryEvent (DocEvento) each have their
            // own box and count and are not part of the event group above.
            if (chkColdSendEvent.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.ColdSendEvent, (int)txtCountColdSendEvent.Value);
            if (chkLoteEvento.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.EventLot, (int)txtCountLoteEvento.Value);
            if (chkDocEvento.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobId, ProcessorEnum.RegistryEvent, (int)txtCountDocEvento.Value);

            // The grids are reloaded only after every ticked kind has been sent, so they show the
            // combined result of all the calls.
            RefreshGrids();
            Utility.ShowMessageBox("Processos adiados com sucesso", MessageEnum.Information);
        }

        /// <summary>
        /// Puts the deferred processes of the selected output job back to pending.
        /// </summary>
        private void btnCancelDefer_Click(object sender, System.EventArgs e)
        {
            // Unlike deferring, resuming does not call VerifyServicesToStop; it only asks for
            // confirmation.
            if (Utility.ShowQuestion("Deseja realmente colocar em processamento os processos selecionados?") == DialogResult.No)
                return;

            // Here Deferred is the status passed first and NotProcessed the new one, for the job
            // in _deferredJobId. The Def-suffixed boxes and counts are a separate set from the
            // defer tab's, so ticks made for deferring have no effect here.
            if (chkSendDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.NFeSend, (int)txtCountSendDef.Value);
            if (chkCancelDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.NFeCancel, (int)txtCountCancelDef.Value);
            if (chkInutDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.NFeNullify, (int)txtCountInutDef.Value);
            if (chkCancInutDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.NFeCancelOrInut, (int)txtCountCancInutDef.Value);
            if (chkCancInutCTeDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.CTeCancelOrInut, (int)txtCountCancInutCTeDef.Value);
            if (chkColdAutDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.ColdSend, (int)txtCountColdAutDef.Value);
            if (chkColdCancDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.ColdSendCanc, (int)txtCountColdCancDef.Value);
            if (chkColdUpdateVoidedDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.ColdUpdateVoided, (int)txtCountColdUpdateVoidedDef.Value);
            if (chkColdUpdateReplacedDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.ColdUpdateReplaced, (int)txtCountColdUpdateReplacedDef.Value);
            if (chkColdRelatedDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.ColdUpdateRelated, (int)txtCountColdRelatedDef.Value);
            if (chkB2BDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.B2B, (int)txtCountB2BDef.Value);
            if (chkB2BDirectoryDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.B2BDirectory, (int)txtCountB2BDirectoryDef.Value);
            if (chkFormsDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.FormsSend, (int)txtCountFormsDef.Value);
            if (chkImprControlDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.FormsReceive, (int)txtCountImprControlDef.Value);
            if (chkRetRecDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.RetReception, (int)txtCountRetRecDef.Value);
            if (chkRecDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.Reception, (int)txtCountRecDef.Value);
            if (chkRegistryDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.Registry, (int)txtCountRegistryDef.Value);
            // These are the same three adjust kinds as in the defer handler, here with the count
            // from txtCountAdjustDef.
            if (chkAdjustDef.Checked)
            {
                var processors = new List<ProcessorEnum> { ProcessorEnum.NFeAdjust, ProcessorEnum.CTeAdjust, ProcessorEnum.MDFeAdjust };
                _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, processors, (int)txtCountAdjustDef.Value);
            }
            if (chkB2BEventDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.B2BEvent, (int)txtCountB2BEventDef.Value);
            if (chkB2BEventDirectoryDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.B2BEventDirectory, (int)txtCountB2BEventDirectoryDef.Value);
            // The thirteen event kinds match the defer list entry for entry. Keep them identical
            // so that everything deferred as an event can be put back.
            if (chkEventoDef.Checked)
            {
                var processors = new List<ProcessorEnum> { ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent, ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent, ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent, ProcessorEnum.MDFeConductorInclusionEvent, ProcessorEnum.MDFeTransportPaymentEvent, ProcessorEnum.MDFePaymentAlterationEvent, ProcessorEnum.CTeCCeEvent, ProcessorEnum.CTeCancEvent, ProcessorEnum.MDFeCloseEvent, ProcessorEnum.MDFeCancelEvent, ProcessorEnum.NFeCancelEvent, ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent, ProcessorEnum.NFeCCe };
                _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, processors, (int)txtCountEventoDef.Value);
            }
            if (chkColdSendEventDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.ColdSendEvent, (int)txtCountColdSendEventDef.Value);
            if (chkLoteEventoDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.EventLot, (int)txtCountLoteEventoDef.Value);
            if (chkDocEventoDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobId, ProcessorEnum.RegistryEvent, (int)txtCountDocEventoDef.Value);

            // The grids are refreshed only after all the calls. With nothing ticked, this just
            // reloads the grids, and success is still reported.
            RefreshGrids();
            Utility.ShowMessageBox("Processos colocados em processamento com sucesso", MessageEnum.Information);
        }

        /// <summary>
        /// Aborts the deferred processes of the selected output job.
        /// </summary>
        private void btnAbort_Click(object sender, System.EventArgs e)
        {
            // Abort reads the same Def boxes and counts as the resume button, so whatever is
            // ticked there is aborted here; only the new status differs.
            if (Utility.ShowQuestion("Deseja realmente abortar os processos selecionados?") == DialogResult.No)
                return;

            // Deferred processes of the job in _deferredJobId move to Aborted. For example, Send
            // ticked with a count of 20 gives one NFeSend call for 20.
            if (chkSendDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.NFeSend, (int)txtCountSendDef.Value);
            if (chkCancelDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.NFeCancel, (int)txtCountCancelDef.Value);
            if (chkInutDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.NFeNullify, (int)txtCountInutDef.Value);
            if (chkCancInutDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.NFeCancelOrInut, (int)txtCountCancInutDef.Value);
            if (chkCancInutCTeDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.CTeCancelOrInut, (int)txtCountCancInutCTeDef.Value);
            if (chkColdAutDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.ColdSend, (int)txtCountColdAutDef.Value);
            if (chkColdCancDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.ColdSendCanc, (int)txtCountColdCancDef.Value);
            if (chkColdUpdateVoidedDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.ColdUpdateVoided, (int)txtCountColdUpdateVoidedDef.Value);
            if (chkColdUpdateReplacedDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.ColdUpdateReplaced, (int)txtCountColdUpdateReplacedDef.Value);
            if (chkColdRelatedDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.ColdUpdateRelated, (int)txtCountColdRelatedDef.Value);
            if (chkB2BDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.B2B, (int)txtCountB2BDef.Value);
            if (chkB2BDirectoryDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.B2BDirectory, (int)txtCountB2BDirectoryDef.Value);
            if (chkFormsDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.FormsSend, (int)txtCountFormsDef.Value);
            if (chkImprControlDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.FormsReceive, (int)txtCountImprControlDef.Value);
            if (chkRetRecDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.RetReception, (int)txtCountRetRecDef.Value);
            if (chkRecDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.Reception, (int)txtCountRecDef.Value);
            if (chkRegistryDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.Registry, (int)txtCountRegistryDef.Value);
            // Adjust again sends its three kinds in a single call with one shared count.
            if (chkAdjustDef.Checked)
            {
                var processors = new List<ProcessorEnum> { ProcessorEnum.NFeAdjust, ProcessorEnum.CTeAdjust, ProcessorEnum.MDFeAdjust };
                _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, processors, (int)txtCountAdjustDef.Value);
            }
            if (chkB2BEventDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.B2BEvent, (int)txtCountB2BEventDef.Value);
            if (chkB2BEventDirectoryDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.B2BEventDirectory, (int)txtCountB2BEventDirectoryDef.Value);
            // This is the same thirteen-kind event list as in the other two handlers.
            if (chkEventoDef.Checked)
            {
                var processors = new List<ProcessorEnum> { ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent, ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent, ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent, ProcessorEnum.MDFeConductorInclusionEvent, ProcessorEnum.MDFeTransportPaymentEvent, ProcessorEnum.MDFePaymentAlterationEvent, ProcessorEnum.CTeCCeEvent, ProcessorEnum.CTeCancEvent, ProcessorEnum.MDFeCloseEvent, ProcessorEnum.MDFeCancelEvent, ProcessorEnum.NFeCancelEvent, ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent, ProcessorEnum.NFeCCe };
                _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, processors, (int)txtCountEventoDef.Value);
            }
            if (chkColdSendEventDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.ColdSendEvent, (int)txtCountColdSendEventDef.Value);
            if (chkLoteEventoDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.EventLot, (int)txtCountLoteEventoDef.Value);
            if (chkDocEventoDef.Checked) _service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobId, ProcessorEnum.RegistryEvent, (int)txtCountDocEventoDef.Value);

            // As with the other two buttons, an exception in any call above skips this refresh and
            // the message below, leaving the grids showing the statuses from before the click.
            RefreshGrids();
            Utility.ShowMessageBox("Processos abortados com sucesso", MessageEnum.Information);
        }
    }
}
