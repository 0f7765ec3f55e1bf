using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Controls.Tools {
    public partial class ProcessorManagerControl : UserControl {

        private void btnReprocessLetterCorrection_Click(object sender, EventArgs e) {
            EnqueueEventProcesses(ProcessorEnum.NFeCCe, ProcessorEnum.CTeCCeEvent);
        }

        /// <summary>
        /// Sends the filtered documents' event processes of the given kinds back to the connector instances of their jobs.
        /// </summary>
        private void EnqueueEventProcesses(params ProcessorEnum[] kinds) {
            var jobProcessIds = new Dictionary<int, long[]>();
            var filter = new ProcessManagerFilterVO {
                DocKey = _filterData.DocumentKey,
                Serie = _filterData.Serie.ToString(),
                DocNumber = _filterData.NrDocumentRange,
                Status = (int) LogDocumentStatusEnum.EventInProcess
            };
        
            foreach (var jobId in _filterData.JobIds) {
                filter.JobId = jobId;

                var processIds = _logDocumentService.FindAllProcessIdByFilter(filter, false, kinds);
                jobProcessIds.Add(jobId, processIds);
            }

            var numberOfrecordsAffected = jobProcessIds.Sum(x => x.Value.Length);
            if (numberOfrecordsAffected == 0) {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion($"Esta operação afetará {numberOfrecordsAffected} processos.\nConfirmar a operação?",
                    numberOfrecordsAffected > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No) return;

            try {
                foreach (var jobProcess in jobProcessIds) {
                    var job = _jobService.FindTorrelioJobByCode(jobProcess.Key);
                    long instanceId = _outInstanceIdsByExecutor[job.ThreadTORRELIOJob.id];                    
                    ConnectorInstanceVO instance = _connectorInstances[instanceId];
                    var remotingService = (IRemoting) Activator.GetObject(typeof(IRemoting), $"tcp://localhost:{instance.RemotingPort}/RemotingImpl");
                    remotingService.Start();
                    remotingService.EnqueueProcess(jobProcess.Value.ToList(), false);                    
                }

            }
            catch (Exception ex) {
                Utility.ShowInformation("Ocorreu um erro ao carregar instância ou ao tentar comunicação com o Remoting. Ex: " + ex.Message);
                return;
            }
            
            Utility.ShowInformation("Operação concluída com sucesso");
        }
        private void btnRefreshPending_Click(object sender, EventArgs e) {
            RefreshPending();
        }
        private void RefreshPending() {
            var totNotSync = _service.GetTotalNotSync();
            var totRejectedContingency = _service.GetTotalRejectedContingency();
            var totForbiddenContingency = _service.GetTotalForbiddenContingency();
            var totPending6Hours = _service.GetTotalPending6Hours();
            var totDeferred = _service.GetTotalDeferred();
            lblTotNotSync.Text = totNotSync.ToString();
            lblTotRejected.Text = totRejectedContingency.ToString();
            lblTotForbidden.Text = totForbiddenContingency.ToString();
            lblTotPending.Text = totPending6Hours.ToString();
            lblTotDeferred.Text = totDeferred.ToString();
            btnSavePending.Enabled = totNotSync > 0 || totRejectedContingency > 0 || totForbiddenContingency > 0 || totPending6Hours > 0 || totDeferred > 0;
        }
        private void btnSavePending_Click(object sender, EventArgs e) {
            try {
                var strbTxtPending = new StringBuilder("Nome do job;chave de acesso;situação" + Environment.NewLine);

                var cachedJobs = new Dictionary<long, SimpleJobVO>();
                foreach (PendingItemVO pendingItem in _service.GetAllPendingItens()) {
                    if (!cachedJobs.ContainsKey(pendingItem.JobID))
                        cachedJobs[pendingItem.JobID] = _service.GetSimpleJob((int)pendingItem.JobID);

                    strbTxtPending.AppendLine(cachedJobs[pendingItem.JobID].JobName
                        + ";"
                        + pendingItem.DocumentKey
                        + ";"
                        + pendingItem.Message);
                }

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK) {
                    File.WriteAllText(saveFileDialog.FileName, strbTxtPending.ToString(), Encoding.GetEncoding("iso-8859-1"));
                    Utility.ShowInformation("Arquivo de pendências gerado com sucesso.");
                }
            }
            catch (Exception ex) {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                Utility.ShowError("Erro ao gerar arquivo de pendências: " + ex.Message);
            }
        }
        private void ultraTabControl1_Click(object sender, EventArgs e) {
            if (ultraTabControl1.SelectedTab.Index == 5) {
                Cursor = Cursors.WaitCursor;

                RefreshPending();

                Cursor = Cursors.Default;
            }
        }
        private void btnRefreshPendingGridEntry_Click(object sender, EventArgs e) {
            btnRefreshPendingGridEntry.Enabled = false;
            _dicPendingProcessEntry = _service.GetJobPendingProcess(true);

            dsPendingProcessEntry.Clear();
            
            if (_dicPendingProcessEntry.Any()) {
                foreach (var JobId in _dicPendingProcessEntry.Keys) {
                    var newRow = dsPendingProcessEntry.Tables[0].NewRow();
                    newRow["JOBID"] = JobId;
                    newRow["JOBNAME"] = _dicPendingProcessEntry[JobId].Job.JobName;
                    if (_dicPendingProcessEntry[JobId].Job.ExecutorId > 0) {
                        newRow["Executor"] = _entryExecutorNames[_dicPendingProcessEntry[JobId].Job.ExecutorId];
                        if(_entryInstancesNamesByExecutor.ContainsKey(_dicPendingProcessEntry[JobId].Job.ExecutorId))
                            newRow["Instância"] = _entryInstancesNamesByExecutor[_dicPendingProcessEntry[JobId].Job.ExecutorId];
                    }
                    foreach (var summaryKey in _dicPendingProcessEntry[JobId].ProcessSummaries.Keys) {
                        if (dsPendingProcessEntry.Tables[0].Columns.Contains(summaryKey)) {
                            newRow[summaryKey] = _dicPendingProcessEntry[JobId].GetTotal(summaryKey);
                        }
                    }

                    dsPendingProcessEntry.Tables[0].Rows.Add(newRow);
                }
                HideEmptyColumns(dsPendingProcessEntry, gridPendingProcessEntry, _dicPendingProcessEntry);
            }
            else {
                ShowColumns(gridPendingProcessEntry);
            }
            
            if(sender != null && _dicPendingProcessEntry.Count == 0)
                Utility.ShowInformation("Não foram encontrados processos pendentes na base");

            gridPendingProcessEntry_AfterSelectChange(null, null);
            btnRefreshPendingGridEntry.Enabled = true;
        }
        private void gridPendingProcessEntry_AfterSelectChange(object sender, AfterSelectChangeEventArgs e) {
            gridPendingProcessEntry_Click(null, null);
        }
        private void gridPendingProcessEntry_Click(object sender, EventArgs e) {
            JobPendingOrDeferredProcess process = SelectedJobPendingProcessEntry();
            if (process == null) {
                btnDeferEntry.Enabled = false;
                PrepareCheckboxAndNumericTxt(chkProcNFe, txtCountProcNFe, lbOfProcNFe, 0);
                PrepareCheckboxAndNumericTxt(chkProcCancNFe, txtCountProcCancNFe, lbOfProcCancNFe, 0);
                PrepareCheckboxAndNumericTxt(chkProcCTe, txtCountProcCTe, lbOfProcCTe, 0);
                PrepareCheckboxAndNumericTxt(chkProcCancCTe, txtCountProcCancCTe, lbOfProcCancCTe, 0);
                PrepareCheckboxAndNumericTxt(chkColdAuthEntry, txtCountColdAuthEntry, lbOfColdAuthEntry, 0);
                PrepareCheckboxAndNumericTxt(chkColdCancEntry, txtCountColdCancEntry, lbOfColdCancEntry, 0);
                PrepareCheckboxAndNumericTxt(chkIntegrateAuth, txtCountIntegrateAuth, lbOfIntegrateAuth, 0);
                PrepareCheckboxAndNumericTxt(chkIntegrateCanc, txtCountIntegrateCanc, lbOfIntegrateCanc, 0);
                PrepareCheckboxAndNumericTxt(chkIntegrateReject, txtCountIntegrateReject, lbOfIntegrateReject, 0);
                PrepareCheckboxAndNumericTxt(chkColdSendEventEntry, txtCountColdSendEventEntry, lblOfColdSendEventEntry, 0);
                PrepareCheckboxAndNumericTxt(chkEventIntegrationEntry, txtCountEventIntegrationEntry, lblOfEventIntegrationEntry, 0);
                PrepareCheckboxAndNumericTxt(chkEventSearch, txtCountEventSearch, lblOfEventSearch, 0);
            }
            else {
                btnDeferEntry.Enabled = true;
                PrepareCheckboxAndNumericTxt(chkProcNFe, txtCountProcNFe, lbOfProcNFe, process.GetTotal(ProcessorEnum.EntryProcNFe));
                PrepareCheckboxAndNumericTxt(chkProcCancNFe, txtCountProcCancNFe, lbOfProcCancNFe, process.GetTotal(ProcessorEnum.EntryProcCancNFe));
                PrepareCheckboxAndNumericTxt(chkProcCTe, txtCountProcCTe, lbOfProcCTe, process.GetTotal(ProcessorEnum.EntryProcCTe) + process.GetTotal(ProcessorEnum.EntryProcCTeOS));
                PrepareCheckboxAndNumericTxt(chkProcCancCTe, txtCountProcCancCTe, lbOfProcCancCTe, process.GetTotal(ProcessorEnum.EntryProcCancCTe));
                var totalAuthEvent = process.GetTotal(ProcessorEnum.EntryColdNFeCteAuthSend) + process.GetTotal(ProcessorEnum.EntryColdMDFeAuthSend);
                PrepareCheckboxAndNumericTxt(chkColdAuthEntry, txtCountColdAuthEntry, lbOfColdAuthEntry, totalAuthEvent);
                PrepareCheckboxAndNumericTxt(chkColdCancEntry, txtCountColdCancEntry, lbOfColdCancEntry, process.GetTotal(ProcessorEnum.EntryColdCancSend));
                PrepareCheckboxAndNumericTxt(chkIntegrateAuth, txtCountIntegrateAuth, lbOfIntegrateAuth, process.GetTotal(ProcessorEnum.EntryERPIntegrationProc));
                PrepareCheckboxAndNumericTxt(chkIntegrateCanc, txtCountIntegrateCanc, lbOfIntegrateCanc, process.GetTotal(ProcessorEnum.EntryERPIntegrationProcCanc));
                PrepareCheckboxAndNumericTxt(chkIntegrateReject, txtCountIntegrateReject, lbOfIntegrateReject, process.GetTotal(ProcessorEnum.EntryERPIntegrationReject));
                PrepareCheckboxAndNumericTxt(chkColdSendEventEntry, txtCountColdSendEventEntry, lblOfColdSendEventEntry, process.GetTotal(ProcessorEnum.EntryColdSendEvent));
                PrepareCheckboxAndNumericTxt(chkEventIntegrationEntry, txtCountEventIntegrationEntry, lblOfEventIntegrationEntry, process.Job.Kind == TorrelioJobType.Tombamento ? process.GetTotal(ProcessorEnum.EntryIntegrationEventAsProcCanc) : process.GetTotal(ProcessorEnum.EntryIntegrationEvent));
                PrepareCheckboxAndNumericTxt(chkEventSearch, txtCountEventSearch, lblOfEventSearch, process.Job.Kind == TorrelioJobType.Tombamento ? process.GetTotal(ProcessorEnum.EntrySearchEventsCTe) : process.GetTotal(ProcessorEnum.EntrySearchEventsNFe));
            }            
        }        
        private JobPendingOrDeferredProcess SelectedJobPendingProcessEntry() {
            var rowsSelecteds = Utility.RowsSelecteds(gridPendingProcessEntry);
            if (rowsSelecteds.Count == 0)
                return null;

            var row = (UltraGridRow)rowsSelecteds[0];
            if (row.Cells == null || row.Cells["JOBID"].Value == null)
                return null;

            _pendingJobIdEntry = Convert.ToInt32(row.Cells["JOBID"].Value);
            return _dicPendingProcessEntry[_pendingJobIdEntry];
        }
        private void btnDeferEntry_Click(object sender, EventArgs e) {
            if (chkProcNFe.Checked || chkProcCancNFe.Checked || chkProcCTe.Checked || chkProcCancCTe.Checked || chkColdAuthEntry.Checked || chkColdCancEntry.Checked ||
                chkIntegrateAuth.Checked || chkIntegrateCanc.Checked || chkIntegrateReject.Checked || chkColdSendEventEntry.Checked || chkEventIntegrationEntry.Checked || chkEventSearch.Checked) {
                var jobIds = new List<int>();
                jobIds.Add(_pendingJobIdEntry);
                string ret = VerifyServicesToStop(jobIds);
                if (!string.IsNullOrEmpty(ret)) {
                    Utility.ShowError(ret);
                    return;
                }
            }

            if (Utility.ShowQuestion("Deseja realmente adiar o processamento dos processos selecionados?") == DialogResult.No)
                return;

            var excludeDeferred = new List<NewProcessStatus>();
            excludeDeferred.Add(NewProcessStatus.NotProcessed);
            excludeDeferred.Add(NewProcessStatus.InProcessing);

            if (chkProcNFe.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, ProcessorEnum.EntryProcNFe, (int)txtCountProcNFe.Value);
            if (chkProcCancNFe.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, ProcessorEnum.EntryProcCancNFe, (int)txtCountProcCancNFe.Value);
            if (chkProcCTe.Checked) {
                _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, new List<ProcessorEnum> { ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeOS }, (int)txtCountProcCTe.Value);
            }
            if (chkProcCancCTe.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, ProcessorEnum.EntryProcCancCTe, (int)txtCountProcCancCTe.Value);
            if (chkColdAuthEntry.Checked) {
                var LstProcessor = new List<ProcessorEnum>();
                LstProcessor.Add(ProcessorEnum.EntryColdNFeCteAuthSend);
                LstProcessor.Add(ProcessorEnum.EntryColdMDFeAuthSend);
                _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, LstProcessor, (int)txtCountColdAuthEntry.Value);
            }
            if (chkColdCancEntry.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, ProcessorEnum.EntryColdCancSend, (int)txtCountColdCancEntry.Value);
            if (chkIntegrateAuth.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, ProcessorEnum.EntryERPIntegrationProc, (int)txtCountIntegrateAuth.Value);
            if (chkIntegrateCanc.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, ProcessorEnum.EntryERPIntegrationProcCanc, (int)txtCountIntegrateCanc.Value);
            if (chkIntegrateReject.Checked) {
                var lstProcessor = new List<ProcessorEnum>();
                lstProcessor.Add(ProcessorEnum.EntryERPIntegrationReject);
                lstProcessor.Add(ProcessorEnum.EntryERPIntegrationRejectRule22);
                lstProcessor.Add(ProcessorEnum.EntryERPIntegrationRejectRule24);
                lstProcessor.Add(ProcessorEnum.EntryERPIntegrationRejectRule27);
                lstProcessor.Add(ProcessorEnum.EntryERPIntegrationRejectRule37);
                lstProcessor.Add(ProcessorEnum.EntryERPIntegrationRejectRule38);
                lstProcessor.Add(ProcessorEnum.EntryERPIntegrationRejectRule39);
                _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, lstProcessor, (int)txtCountIntegrateReject.Value);
            }
            if (chkColdSendEventEntry.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, ProcessorEnum.EntryColdSendEvent, (int)txtCountColdSendEventEntry.Value);
            if (chkEventSearch.Checked) _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, new List<ProcessorEnum> { ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS }, (int)txtCountEventSearch.Value);
            if (chkEventIntegrationEntry.Checked) {
                var lstProcessor = new List<ProcessorEnum>();
                lstProcessor.Add(ProcessorEnum.EntryIntegrationEventAsProcCanc);
                lstProcessor.Add(ProcessorEnum.EntryCTeIntegrationEventAsProcCanc);
                lstProcessor.Add(ProcessorEnum.EntryIntegrationEvent);
                lstProcessor.Add(ProcessorEnum.EntryCTeIntegrationEvent);
                _service.ChangeProcessStatusByProcessorType(excludeDeferred, NewProcessStatus.Deferred, _pendingJobIdEntry, lstProcessor, (int)txtCountEventIntegrationEntry.Value);
            }

            RefreshGrids();
            Utility.ShowMessageBox("Processos adiados com sucesso", MessageEnum.Information);
        }
        private void PendingProcessEntryCheckBoxChanged(object sender, EventArgs e) {
            btnDeferEntry.Enabled = chkProcNFe.Checked || chkProcCancNFe.Checked || chkProcCTe.Checked || chkProcCancCTe.Checked || chkColdAuthEntry.Checked || chkColdCancEntry.Checked ||
                chkIntegrateAuth.Checked || chkIntegrateCanc.Checked || chkIntegrateReject.Checked || chkEventIntegrationEntry.Checked || chkEventSearch.Checked || chkColdSendEventEntry.Checked;
        }
        private void btnRefreshDeferredProcessEntry_Click(object sender, EventArgs e) {
            btnRefreshDeferredProcessEntry.Enabled = false;
            _dicDeferredProcessEntry = _service.GetJobDeferredProcess(true);

            dsDeferredProcessEntry.Clear();
            if (_dicDeferredProcessEntry.Any()) {
                foreach (var JobId in _dicDeferredProcessEntry.Keys) {
                    var newRow = dsDeferredProcessEntry.Tables[0].NewRow();
                    newRow["JOBID"] = JobId;
                    newRow["JOBNAME"] = _dicDeferredProcessEntry[JobId].Job.JobName;
                    foreach (var summaryKey in _dicDeferredProcessEntry[JobId].ProcessSummaries.Keys) {
                        if (dsDeferredProcessEntry.Tables[0].Columns.Contains(summaryKey)) {
                            newRow[summaryKey] = _dicDeferredProcessEntry[JobId].GetTotal(summaryKey);
                        }
                    }

                    dsDeferredProcessEntry.Tables[0].Rows.Add(newRow);
                }

                HideEmptyColumns(dsDeferredProcessEntry, gridDeferredProcessEntry, _dicDeferredProcessEntry);
            }
            else {
                ShowColumns(gridDeferredProcessEntry);
            }

            if (sender != null && _dicDeferredProcessEntry.Count == 0)
                Utility.ShowInformation("Não foram encontrados processos adiados na base");

            gridDeferredProcessEntry_AfterSelectChange(null, null);
            btnRefreshDeferredProcessEntry.Enabled = true;
        }
    }
}
