/*
 * Loads the pending and deferred process counts per job from `_service` into two grids, and drives
 * the checkbox, numeric editor and label sets that hold a selected pending job's totals per
 * process kind. Each refresh replaces `_dicPendingProcess` or `_dicDeferredProcess` and rebuilds
 * the dataset from it. It then calls the grid's click handler, which reads the selected row back
 * through that same dictionary, so the dictionary must be loaded before any selection is
 * evaluated. `btnDefer` follows the checkbox states. A separate helper builds a message naming the
 * entry or connector services, tied to the selected jobs, that are not stopped.
 */
#region --------------------------- Utilizações ----------------------------
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Util.Business.Tool;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.Executor;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Processor.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
#endregion

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
        #region -------------------------- Métodos privados ---------------------------
        /// <summary>
        /// Sets one checkbox, numeric editor and label set from a total. A total of zero disables
        /// the checkbox and hides the editor and label. A positive total enables the checkbox,
        /// leaves it unchecked, and makes the editor both capped at and defaulting to that total.
        /// Example: total 7 gives an enabled, unchecked box, editor max 7 with value 7, and label
        /// "de 7".
        /// </summary>
        private void PrepareCheckboxAndNumericTxt(Infragistics.Win.UltraWinEditors.UltraCheckEditor chk, Infragistics.Win.UltraWinEditors.UltraNumericEditor txt, UltraLabel lbl, Int32 total)
        {
            chk.Enabled = (total > 0);
            // Unchecked on every call, so a check made for one job never carries over to another
            // job's counts or to a refresh.
            chk.Checked = false;
            // The maximum is set first, so the value assigned next is the top of the new range.
            txt.MaxValue = total;
            txt.Value = total;
            lbl.Text = "de " + total.ToString();
            txt.Visible = (total > 0);
            lbl.Visible = (total > 0);
        }

        /// <summary>
        /// Walks `_jobs` twice. The first pass covers event-kind jobs through their entry instances
        /// and entry services; the second covers the other jobs through connector instances and
        /// connector services. Both passes add to one list, so the result names each service at
        /// most once. Returns an empty string when no matching service is running, which lets the
        /// caller test for emptiness.
        /// </summary>
        private String VerifyServicesToStop(List<Int32> selectedJobIds)
        {
            String lblMessage = String.Empty;
            List<String> runningServices = new List<String>();

            // First pass: only event-kind jobs are looked at here; the second pass skips exactly
            // these.
            foreach (KeyValuePair<Int64, SimpleJobVO> item in _jobs)
            {
                // É evento ?
                if (item.Value.Kind == TorrelioJobType.Event || item.Value.Kind == TorrelioJobType.Event)
                {
                    // A job counts only if it is selected, has a positive executor id, and that
                    // executor is mapped to an entry instance; any other job is passed over
                    // silently.
                    if (selectedJobIds.Contains(item.Value.Id) && item.Value.ExecutorId > 0 && _entryInstanceIdsByExecutor.ContainsKey(item.Value.ExecutorId))
                    {
                        Int64 instanceId = _entryInstanceIdsByExecutor[item.Value.ExecutorId];

                        // Achou a entrada ?
                        if (_entryInstances.ContainsKey(instanceId))
                        {
                            EntryInstanceVO instance = _entryInstances[instanceId];
                            // The default entry service keeps this fixed display name.
                            String name = "JalvaTec e-Forms Entry Documents Service";

                            // Any other entry service name gets a display name ending in the
                            // instance's `ControlId`, so several entry instances stay distinct in
                            // the message.
                            if (instance.ServiceName != "JalvaTeceFormsEntryDocumentsService")
                                name = "JalvaTec e-Forms Entry Documents " + instance.ControlId.ToString();

                            // The display name is added once even when several selected jobs share
                            // the service, and only when its status is anything other than Stopped
                            // (so pending or paused states also count).
                            if (!runningServices.Contains(name) && _entryServicesStatus[instance.ServiceName] != ServiceControllerStatus.Stopped)
                                runningServices.Add(name);
                        }
                    }
                }//if
            }//foreach

            // Second pass: same walk for the non-event jobs, mapped through
            // `_outInstanceIdsByExecutor` to connector instances.
            foreach (KeyValuePair<Int64, SimpleJobVO> item in _jobs)
            {
                // Não é evento
                if (item.Value.Kind == TorrelioJobType.Event || item.Value.Kind == TorrelioJobType.Event)
                    continue;

                // Same filter as the entry pass: selected, positive executor id, and an executor
                // mapped to a connector instance.
                if (selectedJobIds.Contains(item.Value.Id) && item.Value.ExecutorId > 0 && _outInstanceIdsByExecutor.ContainsKey(item.Value.ExecutorId))
                {
                    Int64 instanceId = _outInstanceIdsByExecutor[item.Value.ExecutorId];

                    // Achou o connector ?
                    if (_connectorInstances.ContainsKey(instanceId))
                    {
                        ConnectorInstanceVO instance = _connectorInstances[instanceId];
                        // The two default connector service names each map to their own fixed
                        // display name.
                        String name = instance.ServiceName == "JalvaTeceFormsConnectorServices" ? "JalvaTec e-Forms Connector Services" : "JalvaTec e-Forms Connector Service";

                        // Any service name other than the two defaults is shown with the
                        // instance's `ControlId` appended instead.
                        if (instance.ServiceName != "JalvaTeceFormsConnectorService" && instance.ServiceName != "JalvaTeceFormsConnectorServices")
                            name = "JalvaTec e-Forms Connector " + instance.ControlId.ToString();

                        // Shares the list with the entry pass, so duplicates are suppressed across
                        // both passes.
                        if (!runningServices.Contains(name) && _connectorServicesStatus[instance.ServiceName] != ServiceControllerStatus.Stopped)
                            runningServices.Add(name);
                    }
                }
            }//foreach

            // Encontrou algum ?
            if (runningServices.Count > 0)
            {
                // Monta o rótulo
                lblMessage = runningServices.Count > 1 ? "Os seguintes serviços precisam ser parados para executar esta ação:" : "O seguinte serviço precisa ser parado para executar esta ação:";

                // Monta o label dos services
                foreach (String name in runningServices)
                    lblMessage += System.Environment.NewLine + name;
            }

            // When services were found, the heading is singular or plural by count, followed by
            // one line per display name, entry services first and then connectors in `_jobs`
            // order. Example: two services give the plural heading plus two lines; none gives an
            // empty string.
            return lblMessage;
        }//VerifyServicesToStop
        #endregion

        #region -------------------------- Eventos ---------------------------
        /// <summary>
        /// Reloads the pending grid. It is also called with a null sender; in that case the "no
        /// pending processes" information box is suppressed, because that box appears only when
        /// sender is non-null and the dictionary is empty.
        /// </summary>
        private void btnRefreshPendingGrid_Click(Object sender, EventArgs e)
        {
            // Kept disabled until the dataset, the grid columns and the option controls have all
            // been rebuilt.
            btnRefreshPendingGrid.Enabled = false;

            // Pega o dicionário de processes pendentes
            _dicPendingProcess = _service.GetJobPendingProcess(false);

            // Cleared before refilling so no row from the previous dictionary survives, since
            // `_dicPendingProcess` was just replaced as a whole.
            dsPendingProcess.Clear();
            if (_dicPendingProcess.Any())
            {
                // Event-kind jobs stay in the dictionary but get no grid row. The information box
                // tests the dictionary count, not the row count, so a result holding only events
                // shows no message and an empty grid.
                foreach (Int32 jobId in _dicPendingProcess.Keys)
                {
                    // Ignora eventos
                    if (_dicPendingProcess[jobId].Job.Kind == TorrelioJobType.Event || _dicPendingProcess[jobId].Job.Kind == TorrelioJobType.Event)
                        continue;

                    DataRow row = dsPendingProcess.Tables[0].NewRow();
                    row["JOBID"] = jobId;
                    row["JOBNAME"] = _dicPendingProcess[jobId].Job.JobName;
                    // Executor and instance cells are filled only for a positive executor id. The
                    // instance cell is filled only when a name is known; otherwise it is left
                    // unset.
                    if (_dicPendingProcess[jobId].Job.ExecutorId > 0)
                    {
                        row["Executor"] = _outExecutorNames[_dicPendingProcess[jobId].Job.ExecutorId];
                        if (_outInstancesNamesByExecutor.ContainsKey(_dicPendingProcess[jobId].Job.ExecutorId))
                            row["Instância"] = _outInstancesNamesByExecutor[_dicPendingProcess[jobId].Job.ExecutorId];
                    }

                    // Only summary names matching an existing column of the table are copied, so a
                    // process kind with no column is dropped rather than added. Example: summaries
                    // for two kinds, only one of which has a column, give a row with one count.
                    foreach (String processSummaryName in _dicPendingProcess[jobId].ProcessSummaries.Keys)
                        if (dsPendingProcess.Tables[0].Columns.Contains(processSummaryName))
                            row[processSummaryName] = _dicPendingProcess[jobId].GetTotal(processSummaryName);

                    dsPendingProcess.Tables[0].Rows.Add(row);
                }

                // Column visibility goes through `HideEmptyColumns` only when there is data; an
                // empty result calls `ShowColumns` instead.
                HideEmptyColumns(dsPendingProcess, gridPendingProcess, _dicPendingProcess);
            }
            else
                ShowColumns(gridPendingProcess);

            // Exibir o info se for clicado no botão de atualizar e não tiver nenhum processo.
            if ((sender != null) && (_dicPendingProcess.Count == 0))
                Utility.ShowInformation("Não foram encontrados processos pendentes na base");

            // Re-evaluates the selection against the freshly loaded dictionary, so the option
            // controls match current data. With no selected row, every set is zeroed.
            gridPendingProcess_Click(null, null);

            btnRefreshPendingGrid.Enabled = true;
        }//btnRefreshPendingGrid_Click

        /// <summary>
        /// Returns the entry for the first selected row of the pending grid, and stores its id in
        /// `_pendingJobId` as a side effect. Returns null when nothing is selected or the `JOBID`
        /// cell is empty. The lookup uses the dictionary indexer, so it relies on the grid having
        /// been built from the current `_dicPendingProcess`.
        /// </summary>
        private JobPendingOrDeferredProcess SelectedJobPendingProcess()
        {
            ArrayList selectedRows = Utility.RowsSelecteds(gridPendingProcess);
            if (selectedRows.Count == 0)
                return null;

            // Only the first selected row is used, even when several are selected.
            UltraGridRow row = (UltraGridRow)selectedRows[0];
            if (row.Cells != null && row.Cells["JOBID"].Value != null)
            {
                // The cell value is an object, so it is converted before being used as the
                // dictionary key.
                _pendingJobId = Convert.ToInt32(row.Cells["JOBID"].Value);
                return _dicPendingProcess[_pendingJobId];
            }

            return null;
        }//SelectedJobPendingProcess

        /// <summary>
        /// Sets every option set from the selected pending job's totals, or resets them all when no
        /// job is selected. Both the refresh and the selection-change handler route through here.
        /// </summary>
        private void gridPendingProcess_Click(Object sender, EventArgs e)
        {
            JobPendingOrDeferredProcess jobPendingProcess = SelectedJobPendingProcess();
            if (jobPendingProcess == null)
            {
                // No selection: `btnDefer` is off, and every set gets total 0, which disables its
                // checkbox and hides its editor and label.
                btnDefer.Enabled = false;
                PrepareCheckboxAndNumericTxt(chkSend, txtCountSend, lbOfSend, 0);
                PrepareCheckboxAndNumericTxt(chkCancel, txtCountCancel, lbOfCancel, 0);
                PrepareCheckboxAndNumericTxt(chkInut, txtCountInut, lbOfInut, 0);
                PrepareCheckboxAndNumericTxt(chkCancInut, txtCountCancInut, lbOfCancInut, 0);
                PrepareCheckboxAndNumericTxt(chkCancInutCTe, txtCountCancInutCTe, lbOfCancInutCTe, 0);
                PrepareCheckboxAndNumericTxt(chkColdAut, txtCountColdAut, lbOfColdAut, 0);
                PrepareCheckboxAndNumericTxt(chkColdCanc, txtCountColdCanc, lbOfColdCanc, 0);
                PrepareCheckboxAndNumericTxt(chkColdUpdateVoided, txtCountColdUpdateVoided, lbOfColdUpdateVoided, 0);
                PrepareCheckboxAndNumericTxt(chkColdUpdateReplaced, txtCountColdUpdateReplaced, lbOfColdUpdateReplaced, 0);
                PrepareCheckboxAndNumericTxt(chkColdRelated, txtCountColdRelated, lbOfColdRelated, 0);
                PrepareCheckboxAndNumericTxt(chkB2B, txtCountB2B, lbOfB2B, 0);
                PrepareCheckboxAndNumericTxt(chkB2BDirectory, txtCountB2BDirectory, lblOfB2BDirectory, 0);
                PrepareCheckboxAndNumericTxt(chkForms, txtCountForms, lbOfForms, 0);
                PrepareCheckboxAndNumericTxt(chkImprControl, txtCountImprControl, lbOfImprControl, 0);
                PrepareCheckboxAndNumericTxt(chkRetRec, txtCountRetRec, lbOfRetRec, 0);
                PrepareCheckboxAndNumericTxt(chkRec, txtCountRec, lbOfRec, 0);
                PrepareCheckboxAndNumericTxt(chkRegistry, txtCountRegistry, lbOfRegistry, 0);
                PrepareCheckboxAndNumericTxt(chkAdjust, txtCountAdjust, lbOfAdjust, 0);
                PrepareCheckboxAndNumericTxt(chkB2BEvent, txtCountB2BEvent, lblOfB2BEvent, 0);
                PrepareCheckboxAndNumericTxt(chkB2BEventDirectory, txtCountB2BEventDirectory, lblOfB2BEventDirectory, 0);
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, 0);
                PrepareCheckboxAndNumericTxt(chkColdSendEvent, txtCountColdSendEvent, lblOfColdSendEvent, 0);
                PrepareCheckboxAndNumericTxt(chkLoteEvento, txtCountLoteEvento, lblOfLoteEvento, 0);
                PrepareCheckboxAndNumericTxt(chkDocEvento, txtCountDocEvento, lblOfDocEvento, 0);
            }
            else
            {
                // `btnDefer` is switched on here, but `PendingProcessCheckBoxChanged` recomputes
                // it at the end. Because every `PrepareCheckboxAndNumericTxt` call unchecks its
                // box, that recomputation turns it off again until the user checks an option.
                btnDefer.Enabled = true;
                // Each set takes the total of one `ProcessorEnum` kind for the selected job, via
                // `GetTotal`.
                PrepareCheckboxAndNumericTxt(chkSend, txtCountSend, lbOfSend, jobPendingProcess.GetTotal(ProcessorEnum.NFeSend));
                PrepareCheckboxAndNumericTxt(chkCancel, txtCountCancel, lbOfCancel, jobPendingProcess.GetTotal(ProcessorEnum.NFeCancel));
                PrepareCheckboxAndNumericTxt(chkInut, txtCountInut, lbOfInut, jobPendingProcess.GetTotal(ProcessorEnum.NFeNullify));
                PrepareCheckboxAndNumericTxt(chkCancInut, txtCountCancInut, lbOfCancInut, jobPendingProcess.GetTotal(ProcessorEnum.NFeCancelOrInut));
                PrepareCheckboxAndNumericTxt(chkCancInutCTe, txtCountCancInutCTe, lbOfCancInutCTe, jobPendingProcess.GetTotal(ProcessorEnum.CTeCancelOrInut));
                PrepareCheckboxAndNumericTxt(chkColdAut, txtCountColdAut, lbOfColdAut, jobPendingProcess.GetTotal(ProcessorEnum.ColdSend));
                PrepareCheckboxAndNumericTxt(chkColdCanc, txtCountColdCanc, lbOfColdCanc, jobPendingProcess.GetTotal(ProcessorEnum.ColdSendCanc));
                PrepareCheckboxAndNumericTxt(chkColdUpdateVoided, txtCountColdUpdateVoided, lbOfColdUpdateVoided, jobPendingProcess.GetTotal(ProcessorEnum.ColdUpdateVoided));
                PrepareCheckboxAndNumericTxt(chkColdUpdateReplaced, txtCountColdUpdateReplaced, lbOfColdUpdateReplaced, jobPendingProcess.GetTotal(ProcessorEnum.ColdUpdateReplaced));
                PrepareCheckboxAndNumericTxt(chkColdRelated, txtCountColdRelated, lbOfColdRelated, jobPendingProcess.GetTotal(ProcessorEnum.ColdUpdateRelated));
                PrepareCheckboxAndNumericTxt(chkB2B, txtCountB2B, lbOfB2B, jobPendingProcess.GetTotal(ProcessorEnum.B2B));
                PrepareCheckboxAndNumericTxt(chkB2BDirectory, txtCountB2BDirectory, lblOfB2BDirectory, jobPendingProcess.GetTotal(ProcessorEnum.B2BDirectory));
                PrepareCheckboxAndNumericTxt(chkForms, txtCountForms, lbOfForms, jobPendingProcess.GetTotal(ProcessorEnum.FormsSend));
                PrepareCheckboxAndNumericTxt(chkImprControl, txtCountImprControl, lbOfImprControl, jobPendingProcess.GetTotal(ProcessorEnum.FormsReceive));
                PrepareCheckboxAndNumericTxt(chkRetRec, txtCountRetRec, lbOfRetRec, jobPendingProcess.GetTotal(ProcessorEnum.RetReception));
                PrepareCheckboxAndNumericTxt(chkRec, txtCountRec, lbOfRec, jobPendingProcess.GetTotal(ProcessorEnum.Reception));
                PrepareCheckboxAndNumericTxt(chkRegistry, txtCountRegistry, lbOfRegistry, jobPendingProcess.GetTotal(ProcessorEnum.Registry));
                PrepareCheckboxAndNumericTxt(chkAdjust, txtCountAdjust, lbOfAdjust, jobPendingProcess.GetTotal(ProcessorEnum.NFeAdjust));
                PrepareCheckboxAndNumericTxt(chkAdjust, txtCountAdjust, lbOfAdjust, jobPendingProcess.GetTotal(ProcessorEnum.CTeAdjust));
                PrepareCheckboxAndNumericTxt(chkAdjust, txtCountAdjust, lbOfAdjust, jobPendingProcess.GetTotal(ProcessorEnum.MDFeAdjust));
                PrepareCheckboxAndNumericTxt(chkB2BEvent, txtCountB2BEvent, lblOfB2BEvent, jobPendingProcess.GetTotal(ProcessorEnum.B2BEvent));
                PrepareCheckboxAndNumericTxt(chkB2BEventDirectory, txtCountB2BEventDirectory, lblOfB2BEventDirectory, jobPendingProcess.GetTotal(ProcessorEnum.B2BEventDirectory));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.MDFeConductorInclusionEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.MDFeTransportPaymentEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.MDFePaymentAlterationEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.CTeCCeEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.CTeCancEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.MDFeCloseEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.MDFeCancelEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.NFeCancelEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent));
                PrepareCheckboxAndNumericTxt(chkEvento, txtCountEvento, lblOfEvento, jobPendingProcess.GetTotal(ProcessorEnum.NFeCCe));
                PrepareCheckboxAndNumericTxt(chkColdSendEvent, txtCountColdSendEvent, lblOfColdSendEvent, jobPendingProcess.GetTotal(ProcessorEnum.ColdSendEvent));
                PrepareCheckboxAndNumericTxt(chkLoteEvento, txtCountLoteEvento, lblOfLoteEvento, jobPendingProcess.GetTotal(ProcessorEnum.EventLot));
                PrepareCheckboxAndNumericTxt(chkDocEvento, txtCountDocEvento, lblOfDocEvento, jobPendingProcess.GetTotal(ProcessorEnum.RegistryEvent));

                // Called directly with null arguments to bring `btnDefer` in line with the
                // checkbox states that were just reset.
                PendingProcessCheckBoxChanged(null, null);
            }
        }//gridPendingProcess_Click

        /// <summary>
        /// A selection change reuses the click logic, so keyboard and programmatic selection update
        /// the option controls the same way as a mouse click.
        /// </summary>
        private void gridPendingProcess_AfterSelectChange(Object sender, AfterSelectChangeEventArgs e)
        {
            gridPendingProcess_Click(null, null);
        }//gridPendingProcess_AfterSelectChange

        /// <summary>
        /// Enables `btnDefer` only while at least one of the option checkboxes is checked. A
        /// checkbox added to the sets in `gridPendingProcess_Click` affects the button only if it
        /// is also listed here.
        /// </summary>
        private void PendingProcessCheckBoxChanged(Object sender, EventArgs e)
        {
            btnDefer.Enabled = (this.chkSend.Checked ||
                                this.chkColdAut.Checked ||
                                this.chkColdCanc.Checked ||
                                this.chkForms.Checked ||
                                this.chkImprControl.Checked ||
                                this.chkRetRec.Checked ||
                                this.chkRec.Checked ||
                                this.chkCancel.Checked ||
                                this.chkInut.Checked ||
                                this.chkCancInut.Checked ||
                                this.chkColdUpdateVoided.Checked ||
                                this.chkColdUpdateReplaced.Checked ||
                                this.chkCancInutCTe.Checked ||
                                this.chkColdRelated.Checked ||
                                this.chkB2B.Checked ||
                                this.chkRegistry.Checked ||
                                this.chkAdjust.Checked ||
                                this.chkB2BEvent.Checked ||
                                this.chkEvento.Checked ||
                                this.chkColdSendEvent.Checked ||
                                this.chkLoteEvento.Checked ||
                                this.chkDocEvento.Checked ||
                                this.chkB2BDirectory.Checked ||
                                this.chkB2BEventDirectory.Checked);
        }//PendingProcessCheckBoxChanged

        /// <summary>
        /// Deferred counterpart of `SelectedJobPendingProcess`. It uses the first selected row of
        /// `gridDeferredProcess`, stores its id in `_deferredJobId`, and looks the entry up in
        /// `_dicDeferredProcess`. Returns null when nothing is selected or the `JOBID` cell is
        /// empty.
        /// </summary>
        private JobPendingOrDeferredProcess SelectedJobDeferrecProcess()
        {
            ArrayList selectedRows = Utility.RowsSelecteds(gridDeferredProcess);
            if (selectedRows.Count == 0)
                return null;

            UltraGridRow row = (UltraGridRow)selectedRows[0];
            if (row.Cells["JOBID"].Value != null)
            {
                // The cell value is an object, so it is converted before being used as the
                // dictionary key.
                _deferredJobId = Convert.ToInt32(row.Cells["JOBID"].Value);
                return _dicDeferredProcess[_deferredJobId];
            }

            return null;
        }//SelectedJobDeferrecProcess

        /// <summary>
        /// Reloads the deferred grid the same way as the pending refresh, with two differences: no
        /// job kind is filtered out, and no executor or instance cells are filled. A null sender
        /// suppresses the "no deferred processes" information box.
        /// </summary>
        private void btnRefreshDeferredProcess_Click(Object sender, EventArgs e)
        {
            // Kept disabled until the dataset, columns and dependent controls have all been
            // rebuilt.
            btnRefreshDeferredProcess.Enabled = false;

            // Pega o dicionário de processes deferidos
            _dicDeferredProcess = _service.GetJobDeferredProcess(false);

            // Cleared so only rows from the newly fetched `_dicDeferredProcess` remain.
            dsDeferredProcess.Clear();
            if (_dicDeferredProcess.Any())
            {
                // Every job in the dictionary gets a row here, event-kind jobs included, unlike
                // the pending grid.
                foreach (Int32 jobId in _dicDeferredProcess.Keys)
                {
                    DataRow row = dsDeferredProcess.Tables[0].NewRow();
                    row["JOBID"] = jobId;
                    row["JOBNAME"] = _dicDeferredProcess[jobId].Job.JobName;

                    // Same column matching as the pending grid: summary names with no matching
                    // column are skipped.
                    foreach (String processSummaryName in _dicDeferredProcess[jobId].ProcessSummaries.Keys)
                        if (dsDeferredProcess.Tables[0].Columns.Contains(processSummaryName))
                            row[processSummaryName] = _dicDeferredProcess[jobId].GetTotal(processSummaryName);

                    dsDeferredProcess.Tables[0].Rows.Add(row);
                }

                // `HideEmptyColumns` runs only when there is data; an empty result calls
                // `ShowColumns` instead.
                HideEmptyColumns(dsDeferredProcess, gridDeferredProcess, _dicDeferredProcess);
            }
            else
                ShowColumns(gridDeferredProcess);

            // Exibir o info se for clicado no botão de atualizar e não tiver nenhum processo.
            if ((sender != null) && (_dicDeferredProcess.Count == 0))
                Utility.ShowInformation("Não foram encontrados processos adiados na base");

            // Re-evaluates the deferred selection against the freshly loaded dictionary.
            gridDeferredProcess_Click(null, null);

            btnRefreshDeferredProcess.Enabled = true;
        }//btnRefreshDeferredProcess_Click

        /// <summary>
        /// A selection change in the deferred grid reuses its click handler, with null arguments.
        /// </summary>
        private void gridDeferredProcess_AfterSelectChange(Object sender, AfterSelectChangeEventArgs e)
        {
            gridDeferredProcess_Click(null, null);
        }//gridDeferredProcess_AfterSelectChange
        #endregion
    }//ProcessorManagerControl
}//JalvaTec.Connector.Settings.Controls.Tools
