/*
 * Backs several maintenance tabs of the processor manager: listing and cancelling Cold download
 * requests, finding documents pending return, exporting them to CSV, finishing them, and clearing
 * Redis cache entries. The pending-documents flow shares two fields: _searchList, which the search
 * replaces and which the CSV export and the finishing step both read, and _torrelioJobs, a job
 * cache filled during the search. The process button is enabled only by a search that finds
 * documents, so finishing always runs on the last search result. Finishing runs on a background
 * thread and reaches the controls through Invoke. The remaining handlers tick or untick grid rows
 * and limit which keys the document key box accepts.
 */
using Infragistics.Win.UltraWinGrid;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.New.Core;
using System.Linq;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.User;
using JalvaTec.eForms.VO.Cold;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
        #region [ Eventos - FORM ]

        /// <summary>
        /// Verificar as conexões de saída Cold.
        /// </summary>
        private void ultraTabControl2_Click(object sender, EventArgs e)
        {
            // Only the tab at index 1 reloads the Cold connections combo, with a wait cursor shown
            // while it loads.
            if (ultraTabControl2.SelectedTab.Index == 1)
            {
                this.Cursor = Cursors.WaitCursor;
                this.refreshCmbColdConnections();
                this.Cursor = Cursors.Default;
            }
        }

        private void btnRefreshColdRequestsGrid_Click(object sender, EventArgs e)
        {
            // Without a database connection on the Cold output connection, nothing is queried and
            // the grid keeps its current rows.
            if (_coldService.ConnectionData.databaseConnection == null)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Nenhuma Saída de Conexão do Cold configurada");
                return;
            }

            var requests = _coldService.FindAllDownloadRequest();

            // A null result leaves the grid as it was. An empty list goes on, clears the grid and
            // adds no rows.
            if (requests == null)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Não foram encontradas Solicitações na base");
                return;
            }

            // The whole dataset is cleared, so the grid shows only the requests returned by this
            // query.
            dsColdRequestEntry.Clear();

            foreach (var request in requests)
            {
                // ColdConnectionId is converted to int to find the connection whose name fills the
                // first column.
                var coldConnection = _outputConnectionService.FindColdByCode(Convert.ToInt32(request.ColdConnectionId));
                string userName;

                // With IsSELDERIX set, user names longer than 10 characters are shown as stored.
                // Other names are looked up, and unknown users show as empty.
                if (RegConfig.Instance.IsSELDERIX && request.UserName.Length > 10)
                {
                    userName = request.UserName;
                }
                else
                {
                    var user = _userService.FindByName(request.UserName);
                    userName = user != null ? user.Name : string.Empty;
                }

                // The values are positional and must follow the column order of the tbColdRequest
                // table. CSV requests always show 1 document to process, whatever DocsToProcess
                // holds.
                dsColdRequestEntry.Tables["tbColdRequest"].Rows.Add(new object[]
                {
                    coldConnection.name,
                    userName,
                    request.RequestId,
                    request.RequestName,
                    request.Status,
                    string.Format("{0:#%}", request.Percentage.ToString()),
                    request.RequestDate.ToShortDateString(),
                    request.Type == "CSV" ? 1 : request.DocsToProcess,
                    request.Type
                });
            }
        }

        private void gridColdRequest_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // InitializeRow runs for each row, so every row whose Status text contains "Erro" is
            // drawn in red.
            UltraGridCell Cell = e.Row.Cells["Status"];

            if (Cell.Text.Contains("Erro"))
            {
                Cell.Appearance.ForeColor = System.Drawing.Color.Red;
            }
        }

        private void btnCancelColdRequest_Click(object sender, EventArgs e)
        {
            // With nothing selected, an error is shown and nothing is cancelled. The confirmation
            // uses the plural wording when more than one row is selected.
            ArrayList rows = JalvaTec.Connector.Settings.Util.Utility.RowsSelecteds(gridColdRequest);

            if (rows.Count == 0)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowError("Nenhuma Solicitação selecionada");
                return;
            }

            if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion(string.Format("Deseja realmente cancelar {0}?",
                        rows.Count > 1 ? "as Solicitações selecionadas" : "a Solicitação selecionada"))
                                         == DialogResult.No)
            {
                return;
            }

            foreach (UltraGridRow row in rows)
            {
                // Each selected request is cancelled by the value of its ID cell, converted to
                // long. The grid is then reloaded by calling the refresh handler directly, which
                // ignores its null arguments.
                _coldService.CancelDownloadRequest(Convert.ToInt64(row.Cells["ID"].Value));
            }

            btnRefreshColdRequestsGrid_Click(null, null);
        }

        #endregion [ Eventos - FORM ]

        #region [ Funcões ]

        /// <summary>
        /// Passing false disables search, CSV export and processing, enables the progress bar,
        /// locks the tab control and shows the wait cursor. Passing true re-enables search and
        /// export but leaves the process button as it is, so only a search with results turns
        /// processing back on.
        /// </summary>
        private void EnableComponents(bool enable)
        {
            btnSearchPendingDocuments.Enabled = enable;
            btnSaveCSVPendingDocuments.Enabled = enable;

            if (!enable)
            {
                btnProcessPendingDocuments.Enabled = enable;
            }

            prgBar.Enabled = !enable;
            ultraTabControl1.Enabled = enable;

            this.Cursor = enable ? Cursors.Default : Cursors.WaitCursor;
        }

        #endregion [ Funcões ]

        #region [ Documentos Pendentes de Retorno - Delegates e Eventos - Inicio ]

        private void btnSearchPendingDocuments_Click(object sender, EventArgs e)
        {
            this.EnableComponents(false);
            // Scroll bars are hidden while the rows are rebuilt and set back to Both at the end of
            // the handler, in both branches.
            gridFinishPendingDocuments.ScrollBars = ScrollBars.None;
            gridFinishPendingDocuments.Rows.Clear();

            _log.Debug("Buscando documentos pendentes de retorno inconsistentes na base");

            // This replaces the list shared with the CSV export and the finishing thread.
            _searchList = _toolService.GetPendingDocuments();

            // The job cache is reused by later searches and rebuilt when a pending document's job
            // is not in it. It keeps only NFe and CTE kinds, keyed by id, for the lookups by
            // item.JobId below.
            if (_torrelioJobs == null || _searchList.Any(i => !_torrelioJobs.ContainsKey(i.JobId)))
            {
                _torrelioJobs = new Dictionary<long, TorrelioJobVO>();

                // Every simple job is listed and each one is loaded again by its code, so that the
                // kind can be checked before it is cached.
                var torrelioJobs = this._service.GetAllSimpleJobs(JalvaTec.eForms.Services.Business.Statistics.StatisticsDocumentType.All);

                foreach (var item in torrelioJobs)
                {
                    var torrelioJob = this._jobService.FindTorrelioJobByCode(item.Id);
                    if (torrelioJob.kind.IsEqualsAny(new int[] { (int)TorrelioJobType.NFe, (int)TorrelioJobType.CTe }))
                    {
                        _torrelioJobs[torrelioJob.id] = torrelioJob;
                    }
                }
            }

            if (_searchList.Any())
            {
                foreach (var item in _searchList)
                {
                    var newRow = gridFinishPendingDocuments.Rows.Add();
                    // JobName is written back into the item here. The CSV export reads this value
                    // later and does not look the job up again.
                    item.JobName = _torrelioJobs[item.JobId].jobName;

                    gridFinishPendingDocuments.Rows[newRow].Cells["Job"].Value = item.JobName;
                    gridFinishPendingDocuments.Rows[newRow].Cells["LogDocId"].Value = item.LogDocId;
                    gridFinishPendingDocuments.Rows[newRow].Cells["DocumentKey"].Value = item.DocumentKey;
                    // The same dd/MM/yyyy HH:mm:ss format is used in the CSV, so the grid and the
                    // file show identical dates.
                    gridFinishPendingDocuments.Rows[newRow].Cells["EmissionDate"].Value = item.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss");
                }

                // The process button is enabled only in this branch. After an empty search it
                // stays disabled, and so does CSV export, because EnableComponents(false) turned
                // both off.
                btnSaveCSVPendingDocuments.Enabled = true;
                btnProcessPendingDocuments.Enabled = true;
                btnSearchPendingDocuments.Enabled = true;

                this.Cursor = Cursors.Default;
                ultraTabControl1.Enabled = true;

                JalvaTec.Connector.Settings.Util.Utility.ShowInformation(String.Format("Encontrados {0} documentos pendentes de retorno inconsistentes", _searchList.Count));
            }
            else
            {
                this.Cursor = Cursors.Default;
                btnSearchPendingDocuments.Enabled = true;
                ultraTabControl1.Enabled = true;

                JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Não foram encontrados documentos pendentes de retorno inconsistentes.");
            }

            gridFinishPendingDocuments.ScrollBars = ScrollBars.Both;
        }

        private void btnSaveCSVPendingDocuments_Click(object sender, EventArgs e)
        {
            // If the save dialog is cancelled, nothing is written. If the last search found
            // nothing, no file is written and no message appears.
            if (this.sfdFinishPendingDocuments.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (_searchList.Any())
            {
                // The header row and the data rows are separated by semicolons. Each row is
                // prefixed with a newline, so the file does not end with a line break.
                StringBuilder csvFile = new StringBuilder("Job;Id do Documento;Chave do Documento;Data de Emissão");

                foreach (var item in _searchList)
                {
                    csvFile.Append(Environment.NewLine + String.Format("{0};{1};{2};{3}", item.JobName, item.LogDocId, item.DocumentKey, item.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")));
                }

                // The text is written as ISO-8859-1 (Latin-1), so accented header text such as
                // "Emissão" is stored as single bytes.
                var csvFileEncode = Encoding.GetEncoding("iso-8859-1");

                File.WriteAllText(this.sfdFinishPendingDocuments.FileName, csvFile.ToString(), csvFileEncode);

                JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Arquivo CSV gerado com sucesso.");
            }
        }

        private delegate void DelSetProgressBarValue(int value);

        private void btnProcessPendingDocuments_Click(object sender, EventArgs e)
        {
            this.EnableComponents(false);
            prgBar.Value = 0;
            // The maximum equals the number of documents, and the worker adds 1 for each one
            // finished. For example, 5 documents take the bar from 0 to 5.
            prgBar.Maximum = _searchList.Count;

            // The work runs on a background thread, so the UI stays responsive and the thread does
            // not keep the process alive on exit.
            var thProcessPendingDocuments = new Thread(new ThreadStart(FinishPendingDocumets)) { IsBackground = true };

            thProcessPendingDocuments.Start();
        }

        private delegate void DelEnableComponents(bool enable);

        private void FinishPendingDocumets()
        {
            _log.DebugFormat("Iniciando finalização de {0} documentos pendentes de retorno", _searchList.Count);

            try
            {
                foreach (var item in _searchList)
                {
                    _log.DebugFormat("Finalizando documento {0} - LOGDOCID {1}", item.DocumentKey, item.LogDocId);

                    // The cached job is taken as an electronic job, because only NFe and CTe kinds
                    // were cached. An empty FileIntegration skips the ERP call, but the document
                    // is still marked processed and finalized below.
                    var torrelioJob = _torrelioJobs[item.JobId] as TORRELIOEletronicJobVO;

                    if (!String.IsNullOrEmpty(torrelioJob.FileIntegration))
                    {
                        string xmlIntegration = string.Empty;
                        
                        if (torrelioJob.kind == (int)TorrelioJobType.CTe)
                        {
                            // The ambient type comes from the job's CTe output connection. The NFe
                            // branch reads it from the NfeConnectionVO instead. Both pass the
                            // fixed value 999 to GetSendXmlERP.
                            string ambient = (((TorrelioCteJobVO)torrelioJob).TORRELIOLinkComponent.OutputConnection as Services.Business.OutputConnection.CteConnectionVO).ambientType.ToString();
                            xmlIntegration = HelperXml.GetSendXmlERP(item.DocumentKey, 999, JalvaTec.Services.Util.DocumentType.CTe, ambient, item.LogDocId);
                        }
                        else
                        {
                            string ambient = (((TorrelioNfeJobVO)torrelioJob).TORRELIOLinkComponent.OutputConnection as JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO).ambientType.ToString();
                            xmlIntegration = HelperXml.GetSendXmlERP(item.DocumentKey, 999, JalvaTec.Services.Util.DocumentType.NFe, ambient, item.LogDocId);
                        }

                        // The integration is called with the ReturnSend call type and the job's
                        // integration id.
                        ERPManager.Integrate(torrelioJob, torrelioJob.FileIntegration, xmlIntegration, ERPCall.ReturnSend, torrelioJob.Integration.Id, _log);
                    }
                    else
                    {
                        _log.DebugFormat("Não será disparada integração para o documento {0}, LOGDOCID {1}, pois o Job {2} não possui DLL de integração configurada", item.DocumentKey, item.LogDocId, torrelioJob.jobName);
                    }

                    // Each document gets a Processed log message with warning status, and then its
                    // pending status is set to Finalized, whether or not an integration ran.
                    MessagesManager.InsertLogMessageAndStatus(item.ProcessId, item.LogDocId, Services.Business.LogDocument.LogDocumentStatusEnum.Processed, JalvaTec.eFormsMessages.Messages.IntegracaoRetornoEnvioRealizada, JalvaTec.eFormsMessages.StatusMessages.Warning);
                    this._logDocumentService.SetDocumentStatus(item.LogDocId, LogDocumentPendingStatusEnum.Finalized);

                    // Progress is updated through Invoke, because this method runs on the worker
                    // thread.
                    prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), prgBar.Value + 1);
                }

                // On success, search and export are re-enabled. The process button is then turned
                // off, so the same list cannot be finished twice without a new search.
                this.Invoke(new DelEnableComponents(EnableComponents), true);
                btnProcessPendingDocuments.Enabled = false;

                JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Documentos finalizados com sucesso");
            }
            catch (Exception exc)
            {
                // An exception stops the loop at the failing document. Documents already finalized
                // stay finalized. The error goes to the log and the Windows Event Viewer, and the
                // controls are re-enabled.
                _log.ErrorFormat("Erro finalizando documentos pendentes de retorno - Detalhes {0}", HelperXml.FormatExceptionMsg(exc));
                this.Invoke(new DelEnableComponents(EnableComponents), true);

                JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Erro finalizando documentos pendentes de retorno.\nVerifique o Event Viewer para mais detalhes.");

                JalvaTec.Util.uUtil.WriteLogOnEventViewer("Erro finalizando documentos pendentes de retorno.\nDETALHES: " + exc.Message);
            }

            // The bar is reset to 0 after both success and failure.
            prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), 0);
        }

        private void SetProgressBarValue(int value)
        {
            prgBar.Value = value;
        }

        #endregion [ Documentos Pendentes de Retorno - Delegates e Eventos - Fim ]

        private void ultraButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // With no row selected, the value is null and Convert.ToInt32 returns 0, which
                // selects the general cleanup.
                var cacheId = Convert.ToInt32(cmbCacheInstances.SelectedRow?.Cells["Id"].Value);

                // The Redis address comes from the general settings, and a new client is created
                // on each click.
                var redisClient = new ServiceStack.Redis.RedisClient(GeneralSettings.Instance.GeneralSettingsConfig.RedisAddress);

                if (cacheId <= 0)
                {
                    // limpeza geral
                    for (int i = 0; i < 20; i++)
                    {
                        redisClient.Remove(string.Format("EntryInstance_{0}", i));
                        redisClient.Remove(string.Format("EntryInstance_{0}_UpdTime", i));
                        redisClient.Remove(string.Format("DFeInstance_{0}", i));
                        redisClient.Remove(string.Format("DFeInstance_{0}_UpdTime", i));
                    }
                }
                else
                {
                    var name = cmbCacheInstances.SelectedRow.Cells["Name"].Value.ToString();
                    // The row name picks the key family. For example, id 3 with a name containing
                    // "Entry" removes EntryInstance_3 and EntryInstance_3_UpdTime. Any other name
                    // removes DFeInstance_3 and DFeInstance_3_UpdTime.
                    if (name.Contains("Entry"))
                    {
                        redisClient.Remove(string.Format("EntryInstance_{0}", cacheId));
                        redisClient.Remove(string.Format("EntryInstance_{0}_UpdTime", cacheId));
                    }
                    else
                    {
                        redisClient.Remove(string.Format("DFeInstance_{0}", cacheId));
                        redisClient.Remove(string.Format("DFeInstance_{0}_UpdTime", cacheId));
                    }
                }

                MessageBox.Show("Limpeza efetuada com sucesso", "Sucesso", MessageBoxButtons.OK);
            }
            catch (Exception exc)
            {
                // Any failure, such as an unreachable server, is shown in a message box instead of
                // being thrown.
                MessageBox.Show("Erro ao realizar a limpeza: " + exc.Message, "Falha", MessageBoxButtons.OK);
            }
        }

        private void ultraTabControl2_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {

        }

        private void btnDocSearchCheckAll_Click(object sender, EventArgs e)
        {
            // GetAllNonGroupByRows also returns data rows nested under group-by rows. Update
            // commits each cell change to the bound data.
            foreach (var row in gridDocuments.Rows.GetAllNonGroupByRows())
            {
                row.Cells["Select"].Value = true;
                row.Update();
            }
        }

        private void btnDocSearchUnCheckAll_Click(object sender, EventArgs e)
        {
            // Same walk as check all, but clears the Select cell of every data row in the
            // documents grid.
            foreach (var row in gridDocuments.Rows.GetAllNonGroupByRows())
            {
                row.Cells["Select"].Value = false;
                row.Update();
            }
        }

        private void btnMessagesCheckAll_Click(object sender, EventArgs e)
        {
            // Ticks every data row of the messages grid, including rows inside group-by groups.
            foreach (var row in gridMessages.Rows.GetAllNonGroupByRows())
            {
                row.Cells["Select"].Value = true;
                row.Update();
            }
        }

        private void btnMessagesUnCheckAll_Click(object sender, EventArgs e)
        {
            foreach (var row in gridMessages.Rows.GetAllNonGroupByRows())
            {
                row.Cells["Select"].Value = false;
                row.Update();
            }
        }

        private void btnStatsUnCheckAll_Click(object sender, EventArgs e)
        {
            // Unticks every data row of the status grid and commits each change with Update.
            foreach (var row in gridStatus.Rows.GetAllNonGroupByRows())
            {
                row.Cells["Select"].Value = false;
                row.Update();
            }
        }

        private void btnStatsCheckAll_Click(object sender, EventArgs e)
        {
            foreach (var row in gridStatus.Rows.GetAllNonGroupByRows())
            {
                row.Cells["Select"].Value = true;
                row.Update();
            }
        }

        private void txtDocumentKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as backspace pass through, so editing keys still work.
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }

            // Any other key that is not a letter or a digit is rejected by marking the event
            // handled.
            if (!Char.IsLetterOrDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Any exception from aborting the refresh thread is ignored, so the components and
                // the base class are still disposed.
                _refreshThread.Abort();
            }
            catch { }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
