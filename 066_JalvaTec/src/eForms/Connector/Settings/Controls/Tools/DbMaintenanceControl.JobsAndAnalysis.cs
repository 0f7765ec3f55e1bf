/*
 * Manages the job, maintenance-routine and analysis tabs of the database maintenance control. Job
 * actions run only after TestConnection succeeds: adjust jobs can be scheduled, and cleaning and
 * adjust jobs can be edited, removed or reloaded. Install, update and delete steps go through a
 * ConfirmationDialog that either runs the action through _dbMaintenanceService or exports the
 * matching SQL script to a file the user picks. Edits on the adjust tab are copied into the shared
 * _dbAdjustParams object, validated to toggle the save button, and persisted by replacing the
 * stored parameters. The analysis tab runs index and statistics queries on two BackgroundWorkers
 * whose shared completion handler fills the result tables and restores the controls once neither
 * worker is busy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using System.ComponentModel;
using System.Threading;
using JalvaTec.eForms.Connector.Settings.Controls.Tools.DbMaintenance;
using JalvaTec.eForms.Utilities;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.DbMaintenance;
using JalvaTec.eForms.VO.DbMaintenance;
using JalvaTec.eForms.VO;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class DbMaintenanceControl : UserControl
    {
        /// <summary>
        /// A reachable database is required first. The selected cleaning job goes to the schedule
        /// dialog with the cleaning params version. The grid is reloaded after the modal dialog
        /// closes, whether or not the user saved anything there.
        /// </summary>
        void btnEditJob_Click(object sender, EventArgs e)
        {
            if (TestConnection(_databaseConnectionConfig, false))
            {
                var selectedJob = SelectedCleaningJob();

                if (selectedJob != null)
                {
                    var form = new DbCleaningScheduleDialog(selectedJob, _dbCleaningParams.Version, _databaseConnectionConfig, _originalUser, JobTypeEnum.Cleaning);
                    form.ShowDialog();
                    LoadCleaningJobsGrid();
                }
                else
                    Utility.ShowInformation("Selecione um job para a edição");
            }
            else
                Utility.ShowError("Não foi possível conectar no banco de dados");
        }

        /// <summary>
        /// Deletion has two outcomes from the ConfirmationDialog. Execute deletes the job in the
        /// database with the current connection and user. Export only builds the delete script and
        /// writes it to a .sql file, leaving the job in place. Any other choice does nothing.
        /// </summary>
        void btnRemoveJob_Click(object sender, EventArgs e)
        {
            if (TestConnection(_databaseConnectionConfig, false))
            {
                var selectedJob = SelectedCleaningJob();

                if (selectedJob != null)
                {
                    var confirmation = new ConfirmationDialog(null);
                    confirmation.ShowDialog();

                    if (confirmation.GetSelectedOption() == ConfirmationEnum.Execute)
                    {
                        // The job is identified by its JobName alone.
                        _dbMaintenanceService.DeleteJob(selectedJob.JobName, _databaseConnectionConfig, _originalUser);

                        Utility.ShowInformation("Job removido com sucesso");

                        // The grid is reloaded only on the Execute path, because Export does not
                        // remove the job.
                        LoadCleaningJobsGrid();
                    }
                    else if (confirmation.GetSelectedOption() == ConfirmationEnum.Export)
                    {
                        // The delete script is built from the job name and original user only,
                        // without the connection config.
                        string exportedScript = _dbMaintenanceService.GetDeleteJobScript(selectedJob.JobName, _originalUser);

                        var fileDialog = new SaveFileDialog();
                        fileDialog.FileName = "Limpeza_Connector.sql";
                        fileDialog.Filter = "SQL-File | *.sql";

                        if (fileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // StreamWriter with a plain path overwrites an existing file, and
                            // WriteLine adds a line terminator after the script.
                            using (StreamWriter sw = new StreamWriter(fileDialog.FileName))
                            {
                                sw.WriteLine(exportedScript);
                            }
                        }
                    }
                }
                else
                    Utility.ShowInformation("Selecione um job");
            }
            else
                Utility.ShowError("Não foi possível conectar no banco de dados");
        }

        /// <summary>
        /// Reloads the cleaning jobs only when the connection test passes, so the grid is not
        /// cleared or rebuilt against an unreachable database.
        /// </summary>
        void btnRefreshConnections_Click(object sender, EventArgs e)
        {
            if (TestConnection(_databaseConnectionConfig, false))
                LoadCleaningJobsGrid();
            else
                Utility.ShowError("Não foi possível conectar no banco de dados");
        }

        /// <summary>
        /// Realiza a filtragem de logs de execução
        /// </summary>
        void ultraButton1_Click(object sender, EventArgs e)
        {
            LoadCleaningExecutionLogs();
        }

        /// <summary>
        /// Shows the row returned by SelectedHistory in a modal dialog. Unlike the job buttons, no
        /// connection test is made first.
        /// </summary>
        void gridHistory_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            var form = new ExecutionHistoryDialog(SelectedHistory());
            form.ShowDialog();
        }

        private void btnEditJob_Click(object sender, DoubleClickRowEventArgs e)
        {

        }

        /// <summary>
        /// Runs in two stages. ValidateAdjustParams must pass first, and any exception it throws,
        /// of whatever type, becomes the "fill in the required fields" notice and ends the handler.
        /// Only then is the user asked to Execute the update or Export its script.
        /// </summary>
        void btnUpdateAdjustScript_Click(object sender, EventArgs e)
        {
            try
            {
                _dbMaintenanceService.ValidateAdjustParams(_dbAdjustParams);
            }
            catch
            {
                Utility.ShowInformation("Informe todos os campos de configuração obrigatórios antes de realizar a atualização da rotina");
                return;
            }

            try
            {
                var selectedOption = new ConfirmationDialog(null);
                selectedOption.ShowDialog();

                if (selectedOption.GetSelectedOption() == ConfirmationEnum.Execute)
                {
                    // The version is raised to CurrentdbAdjustVersion in memory before
                    // UpdateAjustVersion and SaveDbAdjustConfig run, so the saved parameters carry
                    // the new version. LoadAdjustFields then re-reads the stored values and
                    // recomputes the update button from them.
                    txtVersion.Text = CurrentdbAdjustVersion;
                    _dbAdjustParams.Version = CurrentdbAdjustVersion;
                    _dbMaintenanceService.UpdateAjustVersion();
                    SaveDbAdjustConfig();
                    LoadAdjustFields();
                    Utility.ShowInformation("Rotina atualizada com sucesso.");
                }
                else if (selectedOption.GetSelectedOption() == ConfirmationEnum.Export)
                {
                    // The script is built from the current params and the target version. Unlike
                    // Execute, this path leaves _dbAdjustParams.Version unchanged and saves
                    // nothing.
                    string script = _dbMaintenanceService.GetUpdateAdjustScripts(_dbAdjustParams, CurrentdbAdjustVersion);

                    var fileDialog = new SaveFileDialog();
                    fileDialog.FileName = "Manutenção_Connector.sql";
                    fileDialog.Filter = "SQL-File | *.sql";

                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        using (StreamWriter sw = new StreamWriter(fileDialog.FileName))
                        {
                            sw.WriteLine(script);
                        }
                    }

                    Utility.ShowInformation("Rotina exportada com sucesso.");
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog, the service or the file write are shown with their
                // message. They are also logged as errors to the Windows event log under the
                // "JalvaTec Connector Settings" source.
                Utility.ShowError("Ocorreu um erro ao realizar a atualização da rotina. Erro: "+ex.Message);
                EventLog.WriteEntry("JalvaTec Connector Settings", JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Replaces the stored adjust parameters with the in-memory _dbAdjustParams by removing the
        /// stored set first and then adding the current one.
        /// </summary>
        private void SaveDbAdjustConfig()
        {
            _dbMaintenanceService.RemoveDAdjustParams();
            _dbMaintenanceService.AddDbAdjustParams(_dbAdjustParams);
        }

        /// <summary>
        /// Fills the adjust tab from the stored parameters, not from _dbAdjustParams. The
        /// update-script button is enabled only when the procedures exist and the stored version
        /// differs from CurrentdbAdjustVersion. For example, a stored version equal to the current
        /// one gives false.
        /// </summary>
        private void LoadAdjustFields()
        {
            try
            {
                ShowLogControls();

                DbAdjustParamsVO dbAdjustParams = _dbMaintenanceService.GetDbAdjustParams();

                chkAdjustTipLimTLog.Checked = dbAdjustParams.TipLimTLog;
                chkAdjustLimTLog.Checked = dbAdjustParams.LimTLog;
                txtAdjustNomeJobTLog.Text = dbAdjustParams.NomJobTLog;
                txtAdjustVersion.Text = dbAdjustParams.Version;
                txtAdjustDirBkpTLog.Text = dbAdjustParams.DirBkpTLog;

                // If reading the parameters or filling the controls throws, the catch below still
                // decides the button, enabling it whenever the procedures exist.
                btnAdjustUpdateScript.Enabled = dbAdjustParams.Version != CurrentdbAdjustVersion && _dbMaintenanceService.AdjustProceduresExist();
            }
            catch
            {
                btnAdjustUpdateScript.Enabled = _dbMaintenanceService.AdjustProceduresExist();
            }
        }

        void btnUpdateAdjustGrids_Click(object sender, EventArgs e)
        {
            LoadAdjustExecutionLogs();
        }

        /// <summary>
        /// If the adjust procedures are not in the database yet, they are handled first. Execute
        /// creates them, Export writes their script to a file, and cancelling either dialog returns
        /// before anything is saved. If the procedures already exist, the parameters are saved
        /// directly.
        /// </summary>
        void btnAdjustSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_dbMaintenanceService.AdjustProceduresExist())
                {
                    // The version is set before the dialog opens, so it stays changed in memory
                    // even if the user then cancels.
                    _dbAdjustParams.Version = CurrentdbAdjustVersion;

                    var selectedOption = new ConfirmationDialog(null);
                    selectedOption.ShowDialog();

                    if (selectedOption.GetSelectedOption() == ConfirmationEnum.Execute)
                    {
                        _dbMaintenanceService.CreateAdjustProcedures();
                    }
                    else if (selectedOption.GetSelectedOption() == ConfirmationEnum.Export)
                    {
                        string script = _dbMaintenanceService.GetAdjustProceduresScripts();

                        var fileDialog = new SaveFileDialog();
                        fileDialog.FileName = "Manutenção_Connector.sql";
                        fileDialog.Filter = "SQL-File | *.sql";

                        if (fileDialog.ShowDialog() == DialogResult.OK)
                        {
                            using (StreamWriter sw = new StreamWriter(fileDialog.FileName))
                            {
                                sw.WriteLine(script);
                            }
                        }
                        else
                        {
                            // Cancelling the file dialog abandons the whole save here, so no
                            // parameters are stored without the script having been written.
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                   
                } 

                // Reached after creating the procedures, after exporting their script, or when
                // they already existed. In the Export case the parameters are saved although the
                // procedures were only written to a file.
                SaveDbAdjustConfig();
                Utility.ShowInformation("Configurações atualizadas com sucesso.");

                LoadAdjustFields();
                // This is the only place _saved becomes true. DbAdjustScreenControl sets it back
                // to false on the next edit.
                _saved = true;
            }
            catch (Exception ex)
            {
                Utility.ShowError("Erro ao atualizar as confiurações. Verifique o Event Viewer. Erro: " + ex.Message);
                EventLog.WriteEntry("JalvaTec Connector Settings", JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Change handler for the adjust controls. It clears _saved, copies every control into
        /// _dbAdjustParams and revalidates, so the in-memory params always match the screen.
        /// </summary>
        void DbAdjustScreenControl(object sender, EventArgs e)
        {
            _saved = false;
            ShowLogControls();

            // The job name field applies only while TipLimTLog is checked. Unchecking it blanks
            // and disables the field before the copy below, so an empty name is what ends up in
            // NomJobTLog.
            txtAdjustNomeJobTLog.Text = chkAdjustTipLimTLog.Checked ? txtAdjustNomeJobTLog.Text : string.Empty;
            txtAdjustNomeJobTLog.Enabled = chkAdjustTipLimTLog.Checked;

            _dbAdjustParams.DirBkpTLog = txtAdjustDirBkpTLog.Text;
            _dbAdjustParams.NomJobTLog = txtAdjustNomeJobTLog.Text;
            _dbAdjustParams.LimTLog = chkAdjustLimTLog.Checked;
            // The version is taken from the text box, so whatever it shows is what validation and
            // a later save use.
            _dbAdjustParams.Version = txtAdjustVersion.Text;
            _dbAdjustParams.TipLimTLog = chkAdjustTipLimTLog.Checked;

            ControlBtnSaveAdjustConfig();
        }

        /// <summary>
        /// Enables save only when ValidateAdjustParams accepts the current params, and clears the
        /// main window message on success. Only BusinessException is caught here, so any other
        /// exception from validation reaches the caller.
        /// </summary>
        private void ControlBtnSaveAdjustConfig()
        {
            try
            {
                _dbMaintenanceService.ValidateAdjustParams(_dbAdjustParams);

                btnAdjustSave.Enabled = true;
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
            catch (BusinessException ex)
            {
                btnAdjustSave.Enabled = false;
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
            }
        }

        void btnAdjustBkpLogDir_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog _fbd = new FolderBrowserDialog())
            {
                // The text box is changed only on OK with a non-blank path; otherwise the previous
                // directory stays.
                if (_fbd.ShowDialog() == DialogResult.OK && !String.IsNullOrWhiteSpace(_fbd.SelectedPath))
                    txtAdjustDirBkpTLog.Text = _fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Scheduling an adjust job needs a reachable database and installed adjust procedures. The
        /// dialog opens with no job and the version from _dbAdjustParams, and the adjust grid is
        /// reloaded after it closes.
        /// </summary>
        void btnAddAdjustJob_Click(object sender, EventArgs e)
        {
            if (TestConnection(_databaseConnectionConfig, false))
            {
                if (_dbMaintenanceService.AdjustProceduresExist())
                {
                    var dialog = new DbCleaningScheduleDialog(_dbAdjustParams.Version, _databaseConnectionConfig, _originalUser, JobTypeEnum.Adjust);
                    dialog.ShowDialog();
                    LoadAdjustJobsGrid();
                }
                else
                    Utility.ShowInformation("Antes de realizar o agendamento faça a configuração da rotina nos campos acima");
            }
            else
                Utility.ShowError("Não foi possível conectar no banco de dados");
        }

        /// <summary>
        /// Maps the first selected grid row back to a loaded job by matching its first cell against
        /// JobName in _adjustJobs. Returns null when nothing is selected, when the row has no
        /// cells, or when no job in _adjustJobs has that name. With several rows selected, only the
        /// first one counts.
        /// </summary>
        private DbMaintenanceJobVO SelectedAdjustJob()
        {
            ArrayList selecteds = Utility.RowsSelecteds(gridAdjustJobs);
            if (selecteds == null || selecteds.Count == 0)
                return null;

            UltraGridRow row = (UltraGridRow)selecteds[0];
            if (row.Cells == null)
                return null;

            return _adjustJobs.Where(x => x.JobName == row.Cells[0].Value.ToString()).FirstOrDefault();

        }

        /// <summary>
        /// Same flow as editing a cleaning job, but uses the adjust selection, the adjust params
        /// version and JobTypeEnum.Adjust.
        /// </summary>
        void btnEditAdjustJob_Click(object sender, EventArgs e)
        {
            if (TestConnection(_databaseConnectionConfig, false))
            {
                var selectedJob = SelectedAdjustJob();

                if (selectedJob != null)
                {
                    var form = new DbCleaningScheduleDialog(selectedJob, _dbAdjustParams.Version, _databaseConnectionConfig, _originalUser, JobTypeEnum.Adjust);
                    form.ShowDialog();
                    LoadAdjustJobsGrid();
                }
                else
                    Utility.ShowInformation("Selecione um job para a edição");
            }
            else
                Utility.ShowError("Não foi possível conectar no banco de dados");
        }

        /// <summary>
        /// Same Execute or Export flow as removing a cleaning job, but it reloads the adjust grid
        /// and proposes a different default file name.
        /// </summary>
        void btnRemoveAdjustJob_Click(object sender, EventArgs e)
        {
            if (TestConnection(_databaseConnectionConfig, false))
            {
                var selectedJob = SelectedAdjustJob();

                if (selectedJob != null)
                {
                    var confirmation = new ConfirmationDialog(null);
                    confirmation.ShowDialog();

                    if (confirmation.GetSelectedOption() == ConfirmationEnum.Execute)
                    {
                        _dbMaintenanceService.DeleteJob(selectedJob.JobName, _databaseConnectionConfig, _originalUser);

                        Utility.ShowInformation("Job removido com sucesso");

                        LoadAdjustJobsGrid();
                    }
                    else if (confirmation.GetSelectedOption() == ConfirmationEnum.Export)
                    {
                        string exportedScript = _dbMaintenanceService.GetDeleteJobScript(selectedJob.JobName, _originalUser);

                        var fileDialog = new SaveFileDialog();
                        fileDialog.FileName = "Manutenção_Connector.sql";
                        fileDialog.Filter = "SQL-File | *.sql";

                        if (fileDialog.ShowDialog() == DialogResult.OK)
                        {
                            using (StreamWriter sw = new StreamWriter(fileDialog.FileName))
                            {
                                sw.WriteLine(exportedScript);
                            }
                        }
                    }
                }
                else
                    Utility.ShowInformation("Selecione um job");
            }
            else
                Utility.ShowError("Não foi possível conectar no banco de dados");
        }

        /// <summary>
        /// Reloads the adjust jobs only when the connection test passes.
        /// </summary>
        void btnUpdateAdjustJobs_Click(object sender, EventArgs e)
        {
            if (TestConnection(_databaseConnectionConfig, false))
                LoadAdjustJobsGrid();
            else
                Utility.ShowError("Não foi possível conectar no banco de dados");
        }

        /// <summary>
        /// Aborts whichever analysis threads the DoWork handlers recorded and clears each field. A
        /// field that is already null, because its worker never started, already finished or was
        /// already cancelled, is skipped.
        /// </summary>
        public void CancelAnalysis()
        {
            if (_indexBackGroudThread != null)
            {
                _indexBackGroudThread.Abort();
                _indexBackGroudThread = null;
            }

            if (_statisticsBackGroundThread != null)
            {
                _statisticsBackGroundThread.Abort();
                _statisticsBackGroundThread = null;
            }
        }

        /// <summary>
        /// Shared completion handler for both workers. Each worker finishes separately, so this
        /// runs once per started worker and tells the results apart by the runtime type of
        /// e.Result. Each result list is sorted, kept in its field for the correction step, and its
        /// rows are appended to the matching table.
        /// </summary>
        private void bw_AnalysisCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // A query error from either worker arrives as e.Error and is shown with its full
                // details. The idle check below still runs, so the controls are restored once the
                // other worker is done.
                MessageBox.Show("Erro na consulta. Detalhes: " + e.Error.ToString());
            }
            else
            {
                if (e.Result is List<StatisticVO>)
                {
                    _statisticsToAdjust = (List<StatisticVO>)e.Result;

                    // Statistics are ordered by descending Status value, then by oldest
                    // StatisticDate first within the same status.
                    _statisticsToAdjust = _statisticsToAdjust
                        .OrderByDescending(o => o.Status)
                        .ThenBy(a => a.StatisticDate)
                        .ToList();

                    if (_statisticsToAdjust.Any())
                    {
                        btnCorrection.Enabled = true;

                        _statisticsToAdjust.ForEach(x => 
                        {
                            // Each row holds statistic name, table name, date and an icon:
                            // _criticalIcon, _warningIcon, or _validIcon for any other status.
                            tbStatsAnalyse.Rows.Add(new object[] { x.Name, x.Table.Name, x.StatisticDate, 
                                x.Status == StatisticStatus.Critical ? _criticalIcon : (x.Status == StatisticStatus.Warning ? _warningIcon : _validIcon)
                            });
                        });
                    }
                }
                else if (e.Result is List<IndexVO>)
                {
                    _indexToAdjust = (List<IndexVO>)e.Result;

                    // Indexes are ordered by descending Status value, then by highest
                    // fragmentation first within the same status.
                    _indexToAdjust = _indexToAdjust
                        .OrderByDescending(o => o.Status)
                        .ThenByDescending(a => a.Fragmentation)
                        .ToList();

                    if (_indexToAdjust.Any())
                    {
                        btnCorrection.Enabled = true;

                        _indexToAdjust.ForEach(x =>
                        {
                            // Fragmentation is formatted with two decimals in the current culture
                            // plus " %". For example, 37.456 becomes "37.46 %" with a dot
                            // separator.
                            tbIndexAnalyse.Rows.Add(new object[] { x.Name, x.Table.Name, String.Format("{0:0.00}", x.Fragmentation) + " %",
                                x.Status == IndexStatus.Critical ? _criticalIcon : (x.Status == IndexStatus.Warning ? _warningIcon : _validIcon)
                            });
                        });
                    }
                }
            }

            // BackgroundWorker reports IsBusy as false before raising its completion event. So
            // when both analyses run, the first completion leaves the controls locked and the
            // second one restores them. A worker that was created but never started is never busy.
            if (!_bwIndexes.IsBusy && !_bwStatistics.IsBusy)
            {
                btnCorrection.Enabled = false;
                progressBar1.Style = ProgressBarStyle.Continuous;
                progressBar1.MarqueeAnimationSpeed = 100;

                btnCorrection.Enabled = true;
                btnCancel.Enabled = false;
                btnAnalyse.Enabled = true;
                pnlAnalyseOpt.Enabled = true;
                chkOptIndices.Enabled = true;
                chkOptStatistics.Enabled = true;
                // The table picker is enabled again only in by-table mode.
                cmbTables.Enabled = rbByTable.Checked;
            }
        }

        private void bw_DoIndexAnalysis(object sender, DoWorkEventArgs e)
        {

            // Records the worker's own thread so CancelAnalysis can abort it. The finally clears
            // the field whether the query returns, throws or is aborted.
            _indexBackGroudThread = Thread.CurrentThread;

            try
            {
                var objs = (object[])e.Argument;
                string tableName = (string)objs[0];

                // A blank table name means every index with its fragmentation; otherwise only the
                // indexes of the named table are queried.
                if (string.IsNullOrWhiteSpace(tableName))
                    e.Result = _dbMaintenanceService.GetAllIndexesWithFragmentation(_databaseConnectionConfig);
                else
                    e.Result = _dbMaintenanceService.GetIndexesByTable(tableName, _databaseConnectionConfig);
            }
            finally
            {
                _indexBackGroudThread = null;
            }
        }

        private void bw_DoStatisticsAnalysis(object sender, DoWorkEventArgs e)
        {
            // Same tracking as the index worker, using _statisticsBackGroundThread. A blank table
            // name queries all statistics.
            _statisticsBackGroundThread = Thread.CurrentThread;

            try
            {
                var objs = (object[])e.Argument;
                string tableName = (string)objs[0];

                if (string.IsNullOrWhiteSpace(tableName))
                    e.Result = _dbMaintenanceService.GetAllStatistics(_databaseConnectionConfig);
                else
                    e.Result = _dbMaintenanceService.GetStatisticsByTable(tableName, _databaseConnectionConfig);
            }
            finally
            {
                _statisticsBackGroundThread = null;
            }
        }

        /// <summary>
        /// Checks run in order: connection, a table chosen when by-table is selected, at least one
        /// analysis option, then an OK/Cancel warning. Each failed check shows a message and
        /// returns before any control or result list changes.
        /// </summary>
        private void btnAnalyse_Click(object sender, EventArgs e)
        {
            if (!TestConnection(_databaseConnectionConfig, false))
            {
                MessageBox.Show("Não foi possível abrir conexão com a base de dados");
                return;
            }

            if (rbByTable.Checked && cmbTables.SelectedRow == null)
            {
                MessageBox.Show("Selecione uma tabela para análise");
                return;
            }

            if (!chkOptIndices.Checked && !chkOptStatistics.Checked)
            {
                MessageBox.Show("Selecione ao menos uma opção, indices ou estatísticas");
                return;
            }

            if (MessageBox.Show(this, "Este processo pode levar alguns minutos para finalizar. A análise também pode gerar um pequeno impacto no desempenho do banco. Deseja continuar?", "Confirmação", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
            {

                // Both result lists, and the two tables below, are emptied so rows from an earlier
                // run do not mix with this one.
                _indexToAdjust.Clear();
                _statisticsToAdjust.Clear();

                progressBar1.Style = ProgressBarStyle.Marquee;
                progressBar1.MarqueeAnimationSpeed = 25;
                btnCorrection.Enabled = false;
                btnCancel.Enabled = true;
                btnAnalyse.Enabled = false;
                cmbTables.Enabled = false;
                pnlAnalyseOpt.Enabled = false;
                chkOptIndices.Enabled = false;
                chkOptStatistics.Enabled = false;

                try
                {
                    // The first cell of the chosen row is the table name. An empty string tells
                    // the workers to analyse the whole database.
                    string tableName = rbByTable.Checked ? cmbTables.SelectedRow.Cells[0].Value.ToString() : string.Empty;

                    tbIndexAnalyse.Clear();
                    tbStatsAnalyse.Clear();

                    // New workers are created on every run, so each handler is attached only once.
                    // The worker for an unchecked option is created but never started, which keeps
                    // its IsBusy false for the completion check.
                    _bwStatistics = new BackgroundWorker();
                    _bwStatistics.WorkerReportsProgress = true;
                    _bwStatistics.WorkerSupportsCancellation = true;

                    _bwIndexes = new BackgroundWorker();
                    _bwIndexes.WorkerReportsProgress = true;
                    _bwIndexes.WorkerSupportsCancellation = true;

                    if (chkOptIndices.Checked)
                    {
                        _bwIndexes.DoWork += new DoWorkEventHandler(bw_DoIndexAnalysis);
                        _bwIndexes.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_AnalysisCompleted);
                        _bwIndexes.RunWorkerAsync(new object[] { tableName });
                    }

                    if (chkOptStatistics.Checked)
                    {
                        _bwStatistics.DoWork += new DoWorkEventHandler(bw_DoStatisticsAnalysis);
                        _bwStatistics.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_AnalysisCompleted);
                        _bwStatistics.RunWorkerAsync(new object[] { tableName });
                    }
                }
                catch
                {
                    // Only errors raised while preparing or starting the workers end up here.
                    // Errors from the queries themselves come back through e.Error in the
                    // completion handler.
                    MessageBox.Show("Ocorreu um erro ao realizar a análise do banco de dados.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnCorrection.Enabled = false;
                    progressBar1.Style = ProgressBarStyle.Continuous;
                    progressBar1.MarqueeAnimationSpeed = 100;
                }
            }
        }

        /// <summary>
        /// Puts the controls back in their idle state right away, then aborts whichever worker
        /// threads are still recorded.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.MarqueeAnimationSpeed = 100;
            btnCorrection.Enabled = true;
            btnCancel.Enabled = false;
            btnAnalyse.Enabled = true;
            pnlAnalyseOpt.Enabled = true;
            chkOptIndices.Enabled = true;
            chkOptStatistics.Enabled = true;
            cmbTables.Enabled = rbByTable.Checked;
            CancelAnalysis();
        }

        /// <summary>
        /// Keeps the table picker enabled only while by-table mode is selected.
        /// </summary>
        private void AnalyseScreenControl(object sender, EventArgs e)
        {
            cmbTables.Enabled = rbByTable.Checked;
        }
    }
}
