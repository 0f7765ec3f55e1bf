/*
 * Shows and edits the tracking data behind one logged document, checks configured output
 * connections, and revalidates or reprocesses documents and events. gridDocuments_Click fills the
 * status, message, process, lot and event tables for the selected document, and it calls
 * gridEvents_Click to set the event buttons and _jobId. The status, message and reprocess handlers
 * reload the view by calling gridDocuments_Click again. btnValidateDocument_Click depends on the
 * _processToValidate field that gridDocuments_Click sets. The cold-connection buttons switch a
 * compiled flag and reload the combo. The offline refresh lists online connections and, for
 * offline ones, the created lots that reach each connection's lot threshold.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ServiceProcess;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Connector.Settings.Controls.Tools;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
        /// <summary>
        /// Rebuilds every detail table for the first selected document, using one service call for
        /// the status, message, process and event data and one more call per send process for its
        /// lots.
        /// </summary>
        private void gridDocuments_Click(object sender, EventArgs e)
        {
            // Clearing comes first, so an empty selection or a row without LOGDOCID leaves empty
            // tables and a disabled validate button instead of the previous document's data.
            tbStatus.Clear();
            tbMessages.Clear();
            tbProcess.Clear();
            tbLot.Clear();
            tbEvents.Clear();
            _processToValidate = null;
            btnValidateDocument.Enabled = false;

            var rows = Utility.RowsSelecteds(gridDocuments);

            if (rows.Count == 0)
            {
                return;
            }

            var row = (UltraGridRow)rows[0];

            // Returning here leaves _selectedLogDocId holding the previous document's id, because
            // it is only assigned below.
            if (row.Cells["LOGDOCID"].Value == null)
            {
                return;
            }

            _selectedLogDocId = Convert.ToInt64(row.Cells["LOGDOCID"].Value);

            DataSet logDocVO;
            DataSet messageStatusVO;
            DataSet processVO;
            DataSet allEvents;

            // All four result sets are read from their first table only.
            _service.FindLogAndProcessItensByLogDocId(_selectedLogDocId, out logDocVO, out messageStatusVO, out processVO, out allEvents);

            foreach (DataRow rwItem in allEvents.Tables[0].Rows)
            {
                // The raw event number is kept as the last value of the row, next to its
                // description, so the event kind can be recovered without parsing display text.
                int eventEnum = Convert.ToInt32(rwItem["TPEVENTO"]);

                string status;

                // A DBNull or non-numeric CSTAT makes Convert.ToInt32 throw, and that event is
                // shown as "Pendente".
                try
                {
                    int cstat = Convert.ToInt32(rwItem["CSTAT"]);

                    // Only the listed codes count as received. For example, a CSTAT of 135 gives
                    // "Recebido" and any other number, such as 200, gives "Rejeitado".
                    // gridEvents_Click matches these exact strings, so any change to them must be
                    // made in both places.
                    status = cstat == 100 || cstat == 101 || cstat == 103 || cstat == 104 || cstat == 105 || cstat == 106 || cstat == 135 || cstat == 136 || cstat == 155 || cstat == 653 ? "Recebido" : "Rejeitado";
                }
                catch (Exception)
                {
                    status = "Pendente";
                }

                tbEvents.Rows.Add(
                    new object[]
                                {
                                    ((JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)eventEnum).GetDescription(),
                                    rwItem["NSEQ"],
                                    rwItem["EVENTDATE"],
                                    status,
                                    rwItem["LOGDOCID"],
                                    rwItem["PROCESSDATAID"],
                                    eventEnum
                                }
                    );
            }

            // Commits the new event rows to the grid before gridEvents_Click reads the selected
            // event row. If no event is selected, gridEvents_Click returns early and leaves the
            // event buttons and _jobId unchanged.
            gridEvents.UpdateData();
            gridEvents_Click(null, null);

            // -1 means no incomplete status. If several status rows have the IncompleteDocument
            // kind, the PROCESSID of the last one wins.
            long processId = -1;

            foreach (DataRow rwItem in logDocVO.Tables[0].Rows)
            {
                LogDocumentStatusEnum logDocSt = (LogDocumentStatusEnum)Convert.ToInt32(rwItem["KIND"]);

                tbStatus.Rows.Add(
                    new object[]
                                {
                                    false,
                                    #region Utilizando o datamapper pega uma descricao em específico do enum
                                    logDocSt.GetDescription(),
                                    #endregion
                                    rwItem["DATESTATUS"],
                                    rwItem["LOGDOCSTATUSID"]
                                }
                    );

                if (logDocSt == LogDocumentStatusEnum.IncompleteDocument)
                {
                    processId = Convert.ToInt64(rwItem["PROCESSID"]);
                }
            }

            // Validation is offered only when the incomplete process came from a .txt input. The
            // check is case-insensitive, so "DOC.TXT" qualifies and "doc.xml" does not. The
            // process actually validated is the one named by RegistryProcessID, not the incomplete
            // process itself.
            if (processId > 0)
            {
                var processVOId = _processService.GetProcessWithoutLogDocument(processId);

                if (processVOId.InputFileName.ToLower().EndsWith(".txt"))
                {
                    _processToValidate = _processService.GetProcessWithoutLogDocument(processVOId.RegistryProcessID);

                    btnValidateDocument.Enabled = true;
                }

            }

            foreach (DataRow rwItem in messageStatusVO.Tables[0].Rows)
            {
                // The message text comes from the factory selected by the row's KIND, using the
                // stored MSGCODE. The grid therefore shows text, not the raw code.
                tbMessages.Rows.Add(
                    new object[]
                                {
                                    false,
                                    #region Utilizando o MessageFactory pega a mensagem
                                    MessageFactory.MessageFactories[(MessageFactoryType)Convert.ToInt16(rwItem["KIND"])].GetMessage(Convert.ToInt16(rwItem["MSGCODE"])),
                                    #endregion
                                    rwItem["MSGDATE"],
                                    rwItem["MSGID"]
                                }
                    );
            }

            foreach (DataRow rwItem in processVO.Tables[0].Rows)
            {
                // The same id fills the process grid and is used to find lots that include this
                // process.
                long processIdVO = Convert.ToInt64(rwItem["PROCESSID"]);
                var processorEnum = (ProcessorEnum)Convert.ToInt32(rwItem["KIND"]);

                tbProcess.Rows.Add(
                    new object[]
                                {
                                    processIdVO,
                                    #region Utilizando o datamapper pega uma descricao em específico do enum
                                    processorEnum.GetDescription(),
                                    ((NewProcessStatus)Convert.ToInt32(rwItem["PROCESSSTATUS"])).GetDescription(),
                                    #endregion
                                    rwItem["STARTDATE"],
                                    rwItem["ENDDATE"]
                                }
                    );

                // Lots are looked up only for the send processes. Every other process kind appears
                // only in the process grid.
                if (processorEnum != ProcessorEnum.CTeSend && processorEnum != ProcessorEnum.CTeSend && processorEnum != ProcessorEnum.CTeSend &&
                    processorEnum != ProcessorEnum.NFeSend && processorEnum != ProcessorEnum.NFeSend && processorEnum != ProcessorEnum.NFeSend &&
                    processorEnum != ProcessorEnum.NFeSend && processorEnum != ProcessorEnum.NFeSend)
                {
                    continue;
                }

                var ds = _service.FindLotsByProcessID(processIdVO);

                foreach (DataRow drItem in ds.Tables[0].Rows)
                {
                    // PROCESSIDLIST is normalised by stripping parentheses and spaces and then
                    // splitting on commas. For example, "(12, 34)" becomes ["12","34"]. The match
                    // is an exact string match, so a process with id 12 matches that list but not
                    // "(123)".
                    var lotVO = new List<string>(Convert.ToString(drItem["PROCESSIDLIST"]).Replace("(", string.Empty).Replace(")", string.Empty).Replace(" ", string.Empty).Split(','));

                    if (!lotVO.Contains(processIdVO.ToString()))
                    {
                        continue;
                    }

                    tbLot.Rows.Add(
                        new object[]
                                    {
                                        drItem["LOTID"],
                                        ((LotStatus)Convert.ToInt32(drItem["LOTSTATUS"])).GetDescription(),
                                        drItem["LOTDATE"]
                                    }
                        );
                }
            }
        }

        /// <summary>
        /// Acts on every row ticked in the "Select" column, not just the highlighted row, and asks
        /// for one confirmation for the whole batch.
        /// </summary>
        private void btnNotSync_Click(object sender, EventArgs e)
        {
            var rows = Utility.RowsSelecteds(gridDocuments, "Select");

            if (rows.Count == 0)
            {
                Utility.ShowError("Nenhum Log selecionado");

                return;
            }

            if (Utility.ShowQuestion("Deseja realmente 'não sincronizar' " + (rows.Count > 1 ? "os Logs selecionados" : "o Log selecionado") + "?") == DialogResult.No)
            {
                return;
            }

            foreach (UltraGridRow row in rows)
            {
                _service.NotSyncronizeLogDocument(Convert.ToInt64(row.Cells["LOGDOCID"].Value));
            }

            // Runs the document search again instead of gridDocuments_Click, because marking logs
            // not to synchronize can change which documents the list shows.
            btnSearchDocsAdvanced_Click(null, null);
        }

        /// <summary>
        /// The new status is tied to the first selected document and to the first row of
        /// gridProcess, which is the first process loaded by the last gridDocuments_Click.
        /// </summary>
        private void btnAddDocStatus_Click(object sender, EventArgs e)
        {
            var rows = Utility.RowsSelecteds(gridDocuments);

            if (rows.Count == 0)
            {
                Utility.ShowError("Nenhum Documento selecionado");

                return;
            }

            var selectLogDocumentStatusDialog = new SelectLogDocumentStatusDialog();

            selectLogDocumentStatusDialog.Instance.DocumentId = Convert.ToInt64(((UltraGridRow)rows[0]).Cells["LOGDOCID"].Value);
            selectLogDocumentStatusDialog.Instance.ProcessId = Convert.ToInt64(gridProcess.Rows[0].Cells["ProcessID"].Value);

            if (selectLogDocumentStatusDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The status is stored only when the dialog returns OK. The detail tables are then
                // reloaded from the service so the new row appears with its stored date.
                _logDocumentService.InsertLogMessageStatus(selectLogDocumentStatusDialog.Instance);

                gridDocuments_Click(null, null);
            }
        }

        private void btnRemoveDocStatus_Click(object sender, EventArgs e)
        {
            // Removal uses the rows ticked in gridStatus and the ID cell, which
            // gridDocuments_Click filled from LOGDOCSTATUSID.
            var rows = Utility.RowsSelecteds(gridStatus, "Select");

            if (rows.Count == 0)
            {
                Utility.ShowError("Nenhum Status selecionado");

                return;
            }

            if (Utility.ShowQuestion("Deseja realmente excluir " + (rows.Count > 1 ? "os Status selecionados" : "o Status selecionado") + "?") == DialogResult.No)
            {
                return;
            }

            foreach (var row in rows.Cast<UltraGridRow>())
            {
                _logDocumentService.RemoveLogMessageStatus(Convert.ToInt64(row.Cells["ID"].Value));
            }

            gridDocuments_Click(null, null);
        }

        /// <summary>
        /// Works the same way as adding a status: the first selected document and the first loaded
        /// process are passed to the message dialog.
        /// </summary>
        private void btnAddDocMessage_Click(object sender, EventArgs e)
        {
            var rows = Utility.RowsSelecteds(gridDocuments);

            if (rows.Count == 0)
            {
                Utility.ShowError("Nenhum Documento selecionado");

                return;
            }

            var selectLogDocumentMessageDialog = new SelectLogDocumentMessageDialog();

            selectLogDocumentMessageDialog.Instance.DocumentId = Convert.ToInt64(((UltraGridRow)rows[0]).Cells["LOGDOCID"].Value);
            selectLogDocumentMessageDialog.Instance.ProcessId = Convert.ToInt64(gridProcess.Rows[0].Cells["ProcessID"].Value);

            if (selectLogDocumentMessageDialog.ShowDialog(this) == DialogResult.OK)
            {
                _logDocumentService.InsertLogMessage(selectLogDocumentMessageDialog.Instance);

                gridDocuments_Click(null, null);
            }
        }

        private void btnRemoveDocMessage_Click(object sender, EventArgs e)
        {
            // Removal uses the rows ticked in gridMessages and the ID cell, which
            // gridDocuments_Click filled from MSGID.
            var rows = Utility.RowsSelecteds(gridMessages, "Select");

            if (rows.Count == 0)
            {
                Utility.ShowError("Nenhuma Mensagem selecionada");

                return;
            }

            if (Utility.ShowQuestion("Deseja realmente excluir " + (rows.Count > 1 ? "as Mensagens selecionadas" : "a Mensagem selecionada") + "?") == DialogResult.No)
            {
                return;
            }

            foreach (var row in rows.Cast<UltraGridRow>())
            {
                _logDocumentService.RemoveLogMessage(Convert.ToInt64(row.Cells["ID"].Value));
            }

            gridDocuments_Click(null, null);
        }

        /// <summary>
        /// Both toggle buttons stay disabled until the combo's value changes again, because the
        /// reload does not re-evaluate the current selection.
        /// </summary>
        private void refreshCmbColdConnections()
        {
            btColdConnectionCompiled.Enabled = btColdConnectionNotCompiled.Enabled = false;

            dsAdvanced.Tables["tbColdConnections"].Rows.Clear();

            var dt = _outputConnectionService.FindAllColdConnectionsForProcessManager().Tables[0];

            // Keeps only three columns, with distinct set to false so duplicate rows are
            // preserved. The third column is renamed to Compiled to match the target table's
            // schema.
            var dt1 = dt.DefaultView.ToTable(false, "ID", "Name", "COMPILED");

            dt1.Columns[0].ColumnName = "ID";
            dt1.Columns[1].ColumnName = "Name";
            dt1.Columns[2].ColumnName = "Compiled";

            // OverwriteChanges writes the incoming values as both current and original values, so
            // the copied rows do not appear as pending changes.
            dt1.AsEnumerable().Take(dt.Rows.Count).CopyToDataTable(dsAdvanced.Tables["tbColdConnections"], LoadOption.OverwriteChanges);
        }

        /// <summary>
        /// The two buttons are mutually exclusive. A compiled connection enables only "not
        /// compiled", an uncompiled one enables only "compiled", and no selection disables both.
        /// </summary>
        private void cmbColdConnections_ValueChanged(object sender, EventArgs e)
        {
            if (cmbColdConnections.SelectedRow != null)
            {
                btColdConnectionNotCompiled.Enabled = Convert.ToBoolean(cmbColdConnections.SelectedRow.Cells["COMPILED"].Value);
                btColdConnectionCompiled.Enabled = !btColdConnectionNotCompiled.Enabled;
            }
            else
            {
                btColdConnectionNotCompiled.Enabled = false;
                btColdConnectionCompiled.Enabled = false;
            }
        }

        private void btColdConnectionCompiled_Click(object sender, EventArgs e)
        {
            if (Utility.ShowQuestion("Deseja realmente alterar esta Conexão Cold para Compilada?") == DialogResult.No)
            {
                return;
            }

            // Loads the full connection by its ID so that only the compiled flag changes when the
            // record is saved back.
            var cnc = _outputConnectionService.FindColdByCode(Convert.ToInt32(cmbColdConnections.SelectedRow.Cells["ID"].Value));

            // 1 marks the connection as compiled. The sibling handler writes 0 for not compiled.
            cnc.compiled = 1;

            _outputConnectionService.UpdateColdConnection(cnc);

            refreshCmbColdConnections();
        }

        private void btColdConnectionNotCompiled_Click(object sender, EventArgs e)
        {
            if (Utility.ShowQuestion("Deseja realmente alterar esta Conexão Cold para Nâo Compilada?") == DialogResult.No)
            {
                return;
            }

            var cnc = _outputConnectionService.FindColdByCode(Convert.ToInt32(cmbColdConnections.SelectedRow.Cells["ID"].Value));

            cnc.compiled = 0;

            _outputConnectionService.UpdateColdConnection(cnc);

            refreshCmbColdConnections();
        }

        /// <summary>
        /// Fills two tables. Online CTe, NFe and MDFe connections go to the config table. For
        /// offline connections, their created lots are listed only when the number of qualifying
        /// lots reaches NumberLotsToOffline. The button stays disabled while this runs.
        /// </summary>
        private void btnRefreshOfflineConnections_Click(object sender, EventArgs e)
        {
            btnRefreshOfflineConnections.Enabled = false;

            tbOfflineConnectionsConfig.Clear();
            tbOfflineConnectionsAutomatic.Clear();

            var cteConns = new List<CteConnectionVO>();

            // The list query supplies only IDs. Each connection is then loaded in full, one
            // service call per row, to read its status and lot threshold.
            foreach (DataRow row in _outputConnectionService.FindAllCteConnections().Tables[0].Rows)
            {
                cteConns.Add(_outputConnectionService.FindCteByCode(Convert.ToInt32(row["ID"])));
            }

            var nfeConns = new List<NfeConnectionVO>();

            foreach (DataRow row in _outputConnectionService.FindAllNfeConnections().Tables[0].Rows)
            {
                nfeConns.Add(_outputConnectionService.FindNfeByCode(Convert.ToInt32(row["ID"])));
            }

            var mdfeConns = new List<MdfeConnectionVO>();

            foreach (DataRow row in _outputConnectionService.FindAllMdfeConnections().Tables[0].Rows)
            {
                mdfeConns.Add(_outputConnectionService.FindMdfeByCode(Convert.ToInt32(row["ID"])));
            }

            foreach (var cteConn in cteConns)
            {
                if (cteConn.CurrentStatus == ConnectionStatus.Online)
                {
                    tbOfflineConnectionsConfig.Rows.Add(cteConn.id, cteConn.name, "CTe");

                    continue;
                }

                // A threshold of zero or less turns the automatic lot listing off for this
                // connection.
                if (cteConn.NumberLotsToOffline <= 0)
                {
                    continue;
                }

                // Lots are keyed by LOTID in the dictionary, so a repeated lot id overwrites its
                // earlier job instead of counting twice.
                var dsLot = _logService.GetLots(LotStatus.Created, cteConn.id);
                var allJobIdsProcessId = new Dictionary<long, long>();

                foreach (DataRow row in dsLot.Tables[0].Rows)
                {
                    long jobId = Convert.ToInt64(row["JOBID"]);
                    var jobVO = _jobs[jobId];

                    // A lot counts only if its job has a positive executor that is known in
                    // _outInstanceIdsByExecutor. This also guarantees that the instance name
                    // lookup below succeeds.
                    if (jobVO.ExecutorId <= 0 || !_outInstanceIdsByExecutor.ContainsKey(jobVO.ExecutorId))
                    {
                        continue;
                    }

                    var lotVO = Convert.ToString(row["PROCESSIDLIST"]).Replace("(", string.Empty).Replace(")", string.Empty).Replace(" ", string.Empty).Split(',');
                    // Only the first process id in the lot's list decides whether the whole lot
                    // qualifies.
                    var processWithoutProcessData = _processService.GetProcessWithoutProcessData(Convert.ToInt64(lotVO[0]));

                    // CTe lots use IsCTeNormal. The NFe and MDFe loops below test the key
                    // character at index 37 directly.
                    if (IsCTeNormal(processWithoutProcessData.LogDocId, processWithoutProcessData.DocumentKey, cteConn))
                    {
                        allJobIdsProcessId[Convert.ToInt64(row["LOTID"])] = jobId;
                    }
                }

                // The threshold applies to qualifying lots only. For example, with
                // NumberLotsToOffline set to 3, two qualifying lots list nothing and three list
                // all three.
                if (allJobIdsProcessId.Count < cteConn.NumberLotsToOffline)
                {
                    continue;
                }

                foreach (long lotId in allJobIdsProcessId.Keys)
                {
                    var jobId = allJobIdsProcessId[lotId];
                    var jobVO = _jobs[jobId];

                    tbOfflineConnectionsAutomatic.Rows.Add(cteConn.id, cteConn.name, "CTe",
                        _outInstancesNamesByExecutor[jobVO.ExecutorId], jobVO.JobName, lotId);
                }
            }

            // Applies the same rules as the CTe loop. The only difference is the qualifying test,
            // which reads the key character at index 37 instead of calling IsCTeNormal.
            foreach (var nfeConn in nfeConns)
            {
                if (nfeConn.CurrentStatus == ConnectionStatus.Online)
                {
                    tbOfflineConnectionsConfig.Rows.Add(nfeConn.id, nfeConn.name, "NFe");

                    continue;
                }

                if (nfeConn.NumberLotsToOffline <= 0)
                {
                    continue;
                }

                var dsLot = _logService.GetLots(LotStatus.Created, nfeConn.id);
                var allJobIdsProcessId = new Dictionary<long, long>();

                foreach (DataRow row in dsLot.Tables[0].Rows)
                {
                    long jobId = Convert.ToInt64(row["JOBID"]);
                    var jobVO = _jobs[jobId];

                    if (jobVO.ExecutorId <= 0 || !_outInstanceIdsByExecutor.ContainsKey(jobVO.ExecutorId))
                    {
                        continue;
                    }

                    var lotVO = Convert.ToString(row["PROCESSIDLIST"]).Replace("(", string.Empty).Replace(")", string.Empty).Replace(" ", string.Empty).Split(',');
                    var processWithoutProcessData = _processService.GetProcessWithoutProcessData(Convert.ToInt64(lotVO[0]));

                    if (processWithoutProcessData.DocumentKey.Substring(37, 1) == "1")
                    {
                        allJobIdsProcessId[Convert.ToInt64(row["LOTID"])] = jobId;
                    }
                }

                if (allJobIdsProcessId.Count < nfeConn.NumberLotsToOffline)
                {
                    continue;
                }

                foreach (long lotId in allJobIdsProcessId.Keys)
                {
                    var jobId = allJobIdsProcessId[lotId];
                    var jobVO = _jobs[jobId];

                    tbOfflineConnectionsAutomatic.Rows.Add(nfeConn.id, nfeConn.name, "NFe",
                        _outInstancesNamesByExecutor[jobVO.ExecutorId], jobVO.JobName, lotId);
                }
            }

            // Applies the same rules as the NFe loop, tagged as MDFe.
            foreach (var mdfeConn in mdfeConns)
            {
                if (mdfeConn.CurrentStatus == ConnectionStatus.Online)
                {
                    tbOfflineConnectionsConfig.Rows.Add(mdfeConn.id, mdfeConn.name, "MDFe");

                    continue;
                }

                if (mdfeConn.NumberLotsToOffline <= 0)
                {
                    continue;
                }

                var dsLot = _logService.GetLots(LotStatus.Created, mdfeConn.id);
                var allJobIdsProcessId = new Dictionary<long, long>();

                foreach (DataRow row in dsLot.Tables[0].Rows)
                {
                    long jobId = Convert.ToInt64(row["JOBID"]);
                    var jobVO = _jobs[jobId];

                    if (jobVO.ExecutorId <= 0 || !_outInstanceIdsByExecutor.ContainsKey(jobVO.ExecutorId))
                    {
                        continue;
                    }

                    var lotVO = Convert.ToString(row["PROCESSIDLIST"]).Replace("(", string.Empty).Replace(")", string.Empty).Replace(" ", string.Empty).Split(',');
                    var processWithoutProcessData = _processService.GetProcessWithoutProcessData(Convert.ToInt64(lotVO[0]));

                    if (processWithoutProcessData.DocumentKey.Substring(37, 1) == "1")
                    {
                        allJobIdsProcessId[Convert.ToInt64(row["LOTID"])] = jobId;
                    }
                }

                if (allJobIdsProcessId.Count < mdfeConn.NumberLotsToOffline)
                {
                    continue;
                }

                foreach (long lotId in allJobIdsProcessId.Keys)
                {
                    var jobId = allJobIdsProcessId[lotId];
                    var jobVO = _jobs[jobId];

                    tbOfflineConnectionsAutomatic.Rows.Add(mdfeConn.id, mdfeConn.name, "MDFe",
                        _outInstancesNamesByExecutor[jobVO.ExecutorId], jobVO.JobName, lotId);
                }
            }

            btnRefreshOfflineConnections.Enabled = true;

            // The information message appears only when neither table received a row.
            if (tbOfflineConnectionsConfig.Rows.Count == 0 && tbOfflineConnectionsAutomatic.Rows.Count == 0)
            {
                Utility.ShowInformation("Não foram encontradas conexões de saída offline");
            }
        }

        /// <summary>
        /// When the connection's CabSynchronous is exactly "1.03", the answer comes from the stored
        /// CTeNormal status of the log document. Otherwise the key character at index 37 must be
        /// "1".
        /// </summary>
        private bool IsCTeNormal(long logDocId, string documentKey, CteConnectionVO cteConn)
        {
            if (cteConn.CabSynchronous == "1.03")
            {
                return _logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.CTeNormal);
            }

            return documentKey.Substring(37, 1) == "1";
        }

        /// <summary>
        /// Requires the _processToValidate field set by gridDocuments_Click, which is why the
        /// button is enabled only there. The handler builds _paramVO from the stored job and checks
        /// the original text without sending anything.
        /// </summary>
        private void btnValidateDocument_Click(object sender, EventArgs e)
        {
            var job = _jobs[_processToValidate.JobID];

            var storedJob = _jobService.FindTorrelioJobByCode(job.Id);

            // Any job kind other than NFe is treated as CTe here and in every branch below.
            _paramVO.JobType = job.Kind == TorrelioJobType.NFe ? JobType.JobTypeNFe : JobType.JobTypeCTe;
            // Special characters are removed if either the parameter flag or the stored job's
            // setting asks for it.
            _paramVO.StringTxt = _paramVO.RemoveSpecialCharEnabled || storedJob.RemoveSpecialAndAccentedCharacters ? _processToValidate.OriginalDocument.RemoveSpecialCaracters() : _processToValidate.OriginalDocument;
            _paramVO.AutomaticMod = job.Kind == TorrelioJobType.NFe ? "55" : "57";

            // For NFe, the version comes from the connection's CabReceipt. For CTe, it comes from
            // CabSynchronous.
            if (job.Kind == TorrelioJobType.NFe)
            {
                _paramVO.AutomaticTpAmb = ((NfeConnectionVO)storedJob.TORRELIOLinkComponent.OutputConnection).ambientType.ToString();
                _paramVO.AutomaticVersion = ((NfeConnectionVO)storedJob.TORRELIOLinkComponent.OutputConnection).CabReceipt;
            }
            else
            {
                _paramVO.AutomaticTpAmb = ((CteConnectionVO)storedJob.TORRELIOLinkComponent.OutputConnection).ambientType.ToString();
                _paramVO.AutomaticVersion = ((CteConnectionVO)storedJob.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
            }

            AbstractTransformToXmlEngine transform;

            // NFe always uses the 4.00 engine. For CTe, a CabReceipt of "3.00" selects the 3.00
            // engine. Otherwise, text containing "ENVIOSIMP" selects the simplified 4.00 engine,
            // and all other text uses the regular 4.00 engine.
            if (_paramVO.JobType == JobType.JobTypeNFe)
            {
                transform = new TransformToXmlEngineNFe400();
            }
            else
            {
                var version = ((CteConnectionVO)storedJob.TORRELIOLinkComponent.OutputConnection).CabReceipt;
                if (version == "3.00")
                {
                    transform = new TransformToXmlEngineCTe300();
                }
                else if (_paramVO.StringTxt.Contains("ENVIOSIMP"))
                {
                    transform = new TransformToXmlEngineCTeSimp400();
                }
                else
                {
                    transform = new TransformToXmlEngineCTe400();
                }
            }

            // Parameters must be assigned before VerifyText runs, because the engine reads the
            // text, type and version from them.
            transform.Parans = _paramVO;
            transform.VerifyText(TransformEngineEnum.VerifyFile);

            // Errors are collected in ListError, not thrown. An empty list means the original file
            // passed verification.
            if (transform.ListError.Count > 0)
            {
                var formError = new FormError(transform.ListError);

                formError.ShowDialog(this);
            }
            else
            {
                Utility.ShowInformation("Não foram encontrados erros no arquivo original");
            }
        }

        /// <summary>
        /// Resets one selected event to its matching processor. For jobs that are not multijob
        /// kinds, this is refused while the job's connector service is running.
        /// </summary>
        private void btnReprocess_Click(object sender, EventArgs e)
        {
            var rows = Utility.RowsSelecteds(gridEvents);

            if (rows.Count == 0)
            {
                Utility.ShowError("Nenhum Evento selecionado");

                return;
            }

            // _jobId was set by the most recent gridEvents_Click, so it belongs to the last
            // clicked event row.
            var jobVO = _service.GetSimpleJob(_jobId);

            if (jobVO.Kind != TorrelioJobType.NfeMultijob && jobVO.Kind != TorrelioJobType.CteMultijob)
            {
                long instanceId = _outInstanceIdsByExecutor[jobVO.ExecutorId];

                // If the executor's instance is not in _connectorInstances, the running-service
                // check is skipped and reprocessing continues.
                if (_connectorInstances.ContainsKey(instanceId))
                {
                    ConnectorInstanceVO instanceVO = _connectorInstances[instanceId];

                    if (_connectorServicesStatus[instanceVO.ServiceName] == ServiceControllerStatus.Running)
                    {
                        Utility.ShowError("O evento só pode ser reprocessado se o serviço do connector estiver parado.\nPare o serviço e tente novamente.");

                        return;
                    }
                }
            }

           // The EVENTKIND cell holds the raw event number, which EventsHelper maps to the
           // processor that handles that event type.
           var realtiveProcessor = EventsHelper.GetEventProcessorTypeByEventType((EventEnum)((UltraGridRow)rows[0]).Cells["EVENTKIND"].Value);

           var processDataId = Convert.ToInt64(((UltraGridRow)rows[0]).Cells["PROCESSDATAID"].Value);
           var logDocId = Convert.ToInt64(((UltraGridRow)rows[0]).Cells["LOGDOCID"].Value);

            try
            {
                // Only that single processor is reset for the event's process data and log
                // document.
                _service.ChangeProcessStatus(processDataId, logDocId, new[] { realtiveProcessor });

                Utility.ShowInformation("Operação concluída com sucesso");
            }
            catch (Exception ex)
            {
                // On failure the exception text is shown and the tables are not reloaded.
                Utility.ShowInformation(ex.Message);

                return;
            }

            gridDocuments_Click(null, null);
        }

        /// <summary>
        /// Unlike btnReprocess_Click, this handler does not check whether the connector service is
        /// running, and it resets both B2B processors at once.
        /// </summary>
        private void btnReprocessB2B_Click(object sender, EventArgs e)
        {
            var rows = Utility.RowsSelecteds(gridEvents);

            if (rows.Count == 0)
            {
                Utility.ShowError("Nenhum Evento selecionado");

                return;
            }

            var processDataId = Convert.ToInt64(((UltraGridRow)(rows[0])).Cells["PROCESSDATAID"].Value);
            var logDocId = Convert.ToInt64(((UltraGridRow)rows[0]).Cells["LOGDOCID"].Value);

            try
            {
                _service.ChangeProcessStatus(processDataId, logDocId, new[] { ProcessorEnum.B2BEvent, ProcessorEnum.B2BEventDirectory });
            }
            catch (Exception ex)
            {
                Utility.ShowInformation(ex.Message);

                return;
            }

            // The success message is shown only when ChangeProcessStatus did not throw. The tables
            // are then reloaded.
            Utility.ShowInformation("Operação concluída com sucesso");

            gridDocuments_Click(null, null);
        }

        /// <summary>
        /// Sets the event buttons from the status text written by gridDocuments_Click. "Recebido"
        /// allows integration and B2B reprocessing, "Rejeitado" allows only reprocessing, and
        /// "Pendente" allows neither.
        /// </summary>
        private void gridEvents_Click(object sender, EventArgs e)
        {
            var rows = Utility.RowsSelecteds(gridEvents);

            // With no selected event row or no events loaded, both the buttons and _jobId keep
            // their previous values.
            if (rows.Count == 0 || tbEvents.Rows.Count == 0) return;

            var status = Convert.ToString(((UltraGridRow)rows[0]).Cells["STATUS"].Value);

            if (status.Equals("Recebido"))
            {
                btnTriggerIntegration.Enabled = true;
                btnReprocessB2B.Enabled = true;
                btnReprocess.Enabled = false;
            }
            else if (status.Equals("Rejeitado"))
            {
                btnTriggerIntegration.Enabled = false;
                btnReprocessB2B.Enabled = false;
                btnReprocess.Enabled = true;
            }
            else if (status.Equals("Pendente"))
            {
                btnTriggerIntegration.Enabled = false;
                btnReprocessB2B.Enabled = false;
                btnReprocess.Enabled = false;
            }

            // Updates _jobId on every event click, because btnReprocess_Click uses it to find the
            // executor and connector instance.
            _jobId = _service.GetJobIdByLogDocId(Convert.ToInt64(((UltraGridRow)rows[0]).Cells["LOGDOCID"].Value));
        }                
    }
}
