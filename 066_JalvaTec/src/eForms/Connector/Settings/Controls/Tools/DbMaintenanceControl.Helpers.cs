/*
 * Database maintenance tab of the settings screen: it fills the adjust and cleaning job grids, the
 * cleaning execution logs and cleaning parameters, the Cold connection lists, and it compares,
 * schedules or runs index scripts. Before any database call, the main connection gets the user and
 * password from the text boxes, or its ExtraInfo when it uses a complete Oracle string. Index
 * searches fill the shared _tables list, which SelectedIndex later reads, and _scripts holds the
 * commands that GenerateScript, ExecuteNow and ExecuteOn turn into SQL. ExecuteNow runs the
 * scripts on a background thread, and that thread reaches every control only through Invoke.
 */
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.ColdDb;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.Controllers;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.eForms.VO.ColdDb;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Documents;
using JalvaTec.Services.Exceptions;
using JalvaTec.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class DbMaintenanceControl : UserControl
    {
        #region private methods

        /// <summary>
        /// Reloads the adjust job grid from the service for the current user. Each row shows the
        /// job name, its weekday descriptions joined with "-", the start time as HH:mm, and the
        /// duration, which is blank when it is zero or less. Any failure ends in one information
        /// message, and the grid stays cleared.
        /// </summary>
        private void LoadAdjustJobsGrid()
        {
            try
            {
                // Copies the current credentials into the main connection first, so the job query
                // uses what is typed in the text boxes.
                RefreshConnection();

                tbAdjustJobs.Rows.Clear();

                // _adjustJobs keeps the loaded list so that rows can later be matched back to job
                // objects. If this call throws, the field keeps its earlier value.
                _adjustJobs = _dbMaintenanceService.GetJobList(_databaseConnectionConfig, _originalUser, JobTypeEnum.Adjust);

                _adjustJobs.ForEach(x =>
                {
                    List<string> days = new List<string>();
                    x.WeekDays.ForEach(day => days.Add(day.GetDescription()));

                    tbAdjustJobs.Rows.Add(x.JobName,
                        string.Join("-", days),
                        x.StartDateTime.ToString("HH:mm"),
                        x.Duration > 0 ? x.Duration.ToString() : string.Empty);
                });

                // Clearing the selection and resetting the active appearances leaves no row
                // looking picked after a reload.
                gridAdjustJobs.Selected.Rows.Clear();

                gridAdjustJobs.DisplayLayout.Override.ActiveCellAppearance.Reset();
                gridAdjustJobs.DisplayLayout.Override.ActiveRowAppearance.Reset();
            }
            catch
            {
                Utility.ShowInformation("Não foi possível carregar os jobs do usuário.");
            }
        }

        /// <summary>
        /// Same flow as LoadAdjustJobsGrid, but for cleaning jobs, with gridJobs and _cleaningJobs.
        /// SelectedCleaningJob depends on _cleaningJobs matching what this method loaded.
        /// </summary>
        private void LoadCleaningJobsGrid()
        {
            try
            {
                RefreshConnection();

                tbCleaningJobs.Rows.Clear();

                _cleaningJobs = _dbMaintenanceService.GetJobList(_databaseConnectionConfig, _originalUser, JobTypeEnum.Cleaning);

                _cleaningJobs.ForEach(x =>
                {
                    List<string> days = new List<string>();
                    x.WeekDays.ForEach(day => days.Add(day.GetDescription()));

                    tbCleaningJobs.Rows.Add(x.JobName,
                        string.Join("-", days),
                        x.StartDateTime.ToString("HH:mm"),
                        x.Duration > 0 ? x.Duration.ToString() : string.Empty);
                });

                gridJobs.Selected.Rows.Clear();

                gridJobs.DisplayLayout.Override.ActiveCellAppearance.Reset();
                gridJobs.DisplayLayout.Override.ActiveRowAppearance.Reset();
            }
            catch
            {
                Utility.ShowInformation("Não foi possível carregar os jobs do usuário.");
            }
        }

        /// <summary>
        /// Fills the execution history table and the detail messages of the last cleaning run. Both
        /// tables are cleared before the try, so a failure, which is swallowed with no message,
        /// leaves them empty or only partly filled.
        /// </summary>
        private void LoadCleaningExecutionLogs()
        {
            tbExecHistory.Clear();
            tbLastExecDetail.Clear();

            try
            {
                _executionHistory = _dbMaintenanceService.GetExecutionHistory();
                // The Id in column 0 is the key that SelectedHistory uses to find the history
                // entry again.
                _executionHistory.ForEach(x => tbExecHistory.Rows.Add(x.Id, x.HoraIniLim, x.GetHorFimLim(), x.StatusAtual));

                _dbMaintenanceService.GetLastCleaningDetail().ForEach(x => tbLastExecDetail.Rows.Add(x.IdLogMsg, x.IdLogLimpDocs, x.HoraLog, x.TxtMsg));
            }
            catch { }
        }

        /// <summary>
        /// Copies the stored cleaning parameters into the form controls.
        /// </summary>
        private void LoadDbCleaningFields()
        {
            try
            {
                ShowLogControls();

                DbCleaningParamsVO dbParams = _dbMaintenanceService.GetDbCleaningParams();

                chkBulkLogged.Checked = dbParams.BulkLogged;
                // The checkbox is the inverse of the stored flag: when PreserveRejecteds is true,
                // the box is unchecked.
                chkRemoveRejecteds.Checked = !dbParams.PreserveRejecteds;
                chkTipLimTLog.Checked = dbParams.TipLimTLog;
                chkLimTLog.Checked = dbParams.LimTLog;

                txtNomJobTLog.Text = dbParams.NomJobTLog;
                txtVersion.Text = dbParams.Version;
                txtDiaVidDoc.Text = dbParams.DiaVidDoc.ToString();
                txtDirBkpTLog.Text = dbParams.DirBkpTLog;
                txtQtdRegLimLoo.Text = dbParams.QtdRegLimLoo.ToString();
                txtVersion.Text = dbParams.Version;
                txtTotDiaExc.Text = dbParams.TotDiaExc.ToString();

                // The update button is offered only when the stored script version differs from
                // CurrentdbCleaningVersion and the cleaning procedures already exist. For example,
                // a stored version that matches the current one keeps the button disabled.
                btnUpdateScripts.Enabled = dbParams.Version != CurrentdbCleaningVersion &&
                                            _dbMaintenanceService.CleaningProceduresExist();
            }
            catch
            {
                // If reading the parameters fails, the button state rests only on whether the
                // procedures exist. An exception from that check is not caught here.
                btnUpdateScripts.Enabled = _dbMaintenanceService.CleaningProceduresExist();
            }
        }

        /// <summary>
        /// Rebuilds the shared database choice table (Tables[2]) from _coldConnections. Example:
        /// connections A and B on "dbx" and C on "dby" give the rows Todas, "Banco de dados: DBX",
        /// A, B, C.
        /// </summary>
        private void LoadColdConnections()
        {
            dsDbMaintenance.Tables[2].Rows.Clear();

            _coldConnections.ForEach(x =>
            {
                // For complete Oracle strings, this overwrites each connection's Database with
                // OracleCompleteDatabase, so the grouping below and the later filters work on that
                // name.
                x.Database = x.IsOracleCompleteString ? x.OracleCompleteDatabase : x.Database;
            });

            // load databases grid
            var databases = _coldConnections.GroupBy(config => config.Database.ToUpper());

            dsDbMaintenance.Tables[2].Rows.Add("Todas");

            foreach (var database in databases)
            {
                // Only a database shared by two or more connections gets a group row. Its key is
                // upper-cased, and LoadIndexesCold relies on that when it matches the group.
                if (database.ToList().Count > 1)
                {
                    dsDbMaintenance.Tables[2].Rows.Add("Banco de dados: " + database.Key);
                }
            }

            foreach (var config in _coldConnections)
            {
                dsDbMaintenance.Tables[2].Rows.Add(config.ConnectionName);
            }

            // Both selectors start on their first row after a rebuild.
            cmbDataBase.SelectedRow = cmbDataBase.Rows[0];
            cmbAgDatabase.SelectedRow = cmbAgDatabase.Rows[0];
        }

        /// <summary>
        /// Brings the main connection's credentials up to date. A complete Oracle string is used as
        /// given from ExtraInfo. Otherwise the text box user and password are copied in, and the
        /// connection string is rebuilt, only while txtUser is enabled, so nothing is overwritten
        /// while EnableComponents(false) is in effect.
        /// </summary>
        private void RefreshConnection()
        {
            if (_databaseConnectionConfig.IsOracleCompleteString)
            {
                _databaseConnectionConfig.ConnectionString = _databaseConnectionConfig.ExtraInfo;
            }
            else
            {
                if (txtUser.Enabled)
                {
                    _databaseConnectionConfig.User = txtUser.Text;
                    _databaseConnectionConfig.Password = txtPassword.Text;
                    _databaseConnectionConfig.MountConnectionString();
                }
            }
        }

        /// <summary>
        /// Same rule as the other overload, applied to the given connection. Through
        /// TestConnection, the typed credentials are also copied into each Cold connection that is
        /// tested.
        /// </summary>
        private void RefreshConnection(ConfigDatabaseConnectionVO connection)
        {
            if (connection.IsOracleCompleteString)
            {
                connection.ConnectionString = connection.ExtraInfo;
            }
            else
            {
                if (txtUser.Enabled)
                {
                    connection.User = txtUser.Text;
                    connection.Password = txtPassword.Text;
                    connection.MountConnectionString();
                }
            }
        }

        /// <summary>
        /// Fills the schedule table (Tables[1]) with pending index jobs, each row starting as
        /// checked. In Cold scheduling mode, the selected entry decides the source: "Todas" merges
        /// the schedules of every reachable Cold connection, a database group reads from the main
        /// connection, and a single connection keeps only commands that mention its table name.
        /// </summary>
        private void LoadSchedules()
        {
            dsDbMaintenance.Tables[1].Clear();

            if (rdbAgCold.Checked)
            {
                var databaseSelected = cmbAgDatabase.SelectedRow.GetCellValue("database").ToString();

                // _tables is emptied only in the Cold branch, so the index rows loaded earlier no
                // longer match SelectedIndex lookups.
                _tables.Clear();

                if (databaseSelected == "Todas")
                {
                    List<IndexJobVO> schedules = new List<IndexJobVO>();

                    foreach (var connection in _coldConnections)
                    {
                        // An unreachable connection gets its own message, and the loop continues
                        // with the next one.
                        if (TestConnection(connection, false))
                        {
                            foreach (var schedule in _indexCompare.GetSchedules(connection, true))
                            {
                                // Duplicates are removed by schedule name, and the first
                                // connection that returns a name wins.
                                if (!schedules.Exists(x => x.Name == schedule.Name))
                                {
                                    schedules.Add(schedule);
                                }
                            }
                        }
                        else
                        {
                            Utility.ShowInformation($"Não foi possível conectar no banco de dados do Cold ({connection.ConnectionName}).");
                        }
                    }

                    foreach (var schedule in schedules)
                    {
                        dsDbMaintenance.Tables[1].Rows.Add(true, schedule.Name, schedule.ExecuteDate.ToString("dd/MM/yyyy HH:mm"), schedule.IndexCommand, schedule.ConnectionXml);
                    }
                }
                else if (databaseSelected.IndexOf("Banco de dados:") > -1)
                {
                    if (TestConnection(_databaseConnectionConfig, false))
                    {
                        foreach (var schedule in _indexCompare.GetSchedules(_databaseConnectionConfig, true))
                        {
                            dsDbMaintenance.Tables[1].Rows.Add(true, schedule.Name, schedule.ExecuteDate.ToString("dd/MM/yyyy HH:mm"), schedule.IndexCommand, schedule.ConnectionXml);
                        }
                    }
                    else
                    {
                        Utility.ShowInformation("Não foi possível conectar no banco de dados do Cold.");
                        return;
                    }
                }
                else
                {
                    if (TestConnection(_databaseConnectionConfig, false))
                    {
                        foreach (var schedule in _indexCompare.GetSchedules(_databaseConnectionConfig, true))
                        {
                            // The test is a case-insensitive substring check. For example, a table
                            // "DOC" also matches a command on "DOC_HIST".
                            if (schedule.IndexCommand.ToUpper().IndexOf(_databaseConnectionConfig.TableName.ToUpper()) > -1)
                            {
                                dsDbMaintenance.Tables[1].Rows.Add(true, schedule.Name, schedule.ExecuteDate.ToString("dd/MM/yyyy HH:mm"), schedule.IndexCommand, schedule.ConnectionXml);
                            }
                        }
                    }
                    else
                    {
                        Utility.ShowInformation("Não foi possível conectar no banco de dados do Cold.");
                        return;
                    }
                }
            }
            else
            {
                // Without Cold scheduling, schedules come from the main connection, with the flag
                // passed as false.
                if (TestConnection(_databaseConnectionConfig, false))
                {
                    foreach (var schedule in _indexCompare.GetSchedules(_databaseConnectionConfig, false))
                    {
                        dsDbMaintenance.Tables[1].Rows.Add(true, schedule.Name, schedule.ExecuteDate.ToString("dd/MM/yyyy HH:mm"), schedule.IndexCommand, schedule.ConnectionXml);
                    }
                }
                else
                {
                    Utility.ShowInformation("Não foi possível conectar no banco de dados do Cold.");
                    return;
                }
            }
        }

        /// <summary>
        /// Locks index rows whose "enabled" cell does not parse as true. A null or unparseable
        /// value also counts as false, so that row is unchecked and can't be edited.
        /// </summary>
        private void DisableIndexWithJobCreated()
        {
            foreach (UltraGridRow row in gridIndexes.Rows.GetAllNonGroupByRows())
            {
                bool.TryParse(row.Cells["enabled"].Value?.ToString(), out bool visible);

                if (!visible)
                {
                    row.Cells["Select"].Value = false;
                    row.Cells["Select"].Activation = Activation.NoEdit;
                    // Update commits the changed cell values to the row's data source.
                    row.Update();
                }
            }
        }

        /// <summary>
        /// Returns the index object for the first selected grid row, or null when nothing is
        /// selected or no table or index name matches. Along the way it writes the table name
        /// (column 1) and the observation (column 4) into _dialog, so callers get that side effect
        /// even when the result is null.
        /// </summary>
        private DataTableIndexVO SelectedIndex()
        {
            ArrayList selectedRows = Utility.RowsSelecteds(gridIndexes);

            if (selectedRows == null || selectedRows.Count == 0)
            {
                return null;
            }

            UltraGridRow row = (UltraGridRow)selectedRows[0];

            if (row.Cells == null)
            {
                return null;
            }

            _dialog.TableName = row.Cells[1].Value.ToString();
            _dialog.Obs = row.Cells[4].Value.ToString();

            // Looks up the table by column 1 and then the index by column 2 inside _tables. If
            // names repeat, the first match is used.
            return _tables.Find(x => x.Name == row.Cells[1].Value.ToString())?.Indexs.Find(x => x.Name == row.Cells[2].Value.ToString());
        }

        /// <summary>
        /// Maps the first selected cleaning row back to a job by its name in column 0. With
        /// duplicate job names, the first job in _cleaningJobs is returned.
        /// </summary>
        private DbMaintenanceJobVO SelectedCleaningJob()
        {
            ArrayList selectedRows = Utility.RowsSelecteds(gridJobs);

            if (selectedRows == null || selectedRows.Count == 0)
            {
                return null;
            }

            UltraGridRow row = (UltraGridRow)selectedRows[0];

            if (row.Cells == null)
            {
                return null;
            }

            return _cleaningJobs.Where(x => x.JobName == row.Cells[0].Value.ToString()).FirstOrDefault();
        }

        /// <summary>
        /// Maps the first selected history row to its entry by the integer Id in column 0.
        /// </summary>
        private DbHistoryCleaningVO SelectedHistory()
        {
            ArrayList selectedRows = Utility.RowsSelecteds(gridHistory);

            if (selectedRows == null || selectedRows.Count == 0)
            {
                return null;
            }

            UltraGridRow row = (UltraGridRow)selectedRows[0];

            if (row.Cells == null)
            {
                return null;
            }
            return _executionHistory.Where(x => x.Id == Convert.ToInt32(row.Cells[0].Value)).FirstOrDefault();
        }

        /// <summary>
        /// Enables or disables the credential, connection test, pending index and action controls
        /// together, and the main form's explorer with them, so the user can't switch views or
        /// start work during a run.
        /// </summary>
        private void EnableComponents(bool enable)
        {
            txtUser.Enabled = enable;
            txtPassword.Enabled = enable;
            btnTestDatabaseConnection.Enabled = enable;
            groupPendentIndex.Enabled = enable;
            groupActions.Enabled = enable;

            ConnectorMain.Instance.MainForm.EnableMainExplorer(enable);
        }

        /// <summary>
        /// Writes the SQL of _scripts to a text file the user picks. The dialog result is not
        /// checked: the file is written only when FileName has changed from the default, so closing
        /// the dialog with the default name writes nothing.
        /// </summary>
        private void GenerateScript()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Texto|*.txt";
            sfd.Title = "Salvar o Script";
            sfd.FileName = "IndexScript.txt";
            sfd.ShowDialog();

            if (!string.IsNullOrWhiteSpace(sfd.FileName) && sfd.FileName != "IndexScript.txt")
            {
                using (StreamWriter sw = new StreamWriter(sfd.FileName))
                {
                    sw.WriteLine(GetIndexesCommands(_scripts));
                }

                Utility.ShowInformation("O script foi gerado com sucesso.");
            }
        }

        /// <summary>
        /// Starts running _scripts right away. The controls are locked first and unlocked again by
        /// the worker thread.
        /// </summary>
        private void ExecuteNow()
        {
            EnableComponents(false);

            _totalCommands = _scripts.Count;
            // This is integer division. With 3 commands each step adds 33, so the bar ends at 99
            // of 100.
            _valueToIncrement = 100 / _totalCommands;
            _actualCommand = 1;

            // A background thread keeps the UI responsive, and IsBackground lets the process exit
            // without waiting for it.
            new Thread(new ThreadStart(ExecuteNowScripts)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Worker thread body. Every control is touched only through Invoke, because this code runs
        /// outside the UI thread.
        /// </summary>
        private void ExecuteNowScripts()
        {
            bool resultSucess = true;

            prgBar.Invoke(new DelInitializeProgressBar(InitializeProgressBar), 100);

            foreach (IndexCommandVO indexCommand in _scripts)
            {
                // The bar moves forward before each script runs, so the text "Executando 1 de 3"
                // appears while the first script executes.
                prgBar.Invoke(new DelIncrementProgressBar(IncrementProgressBar));

                // A failed script only sets the result to failure, and the loop goes on with the
                // remaining scripts.
                if (!_indexCompare.ExecuteScript(indexCommand.ConfigConnection, indexCommand.Script))
                {
                    resultSucess = false;
                }

                _log.Debug($"Execução da criação do índice. DataBase: {indexCommand.ConfigConnection.Database} Script: {indexCommand.Script}");
            }

            // The components are enabled again and the result text is set before the search runs
            // once more to show the new index state.
            ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
            groupActions.Invoke(new DelSetComponentsEnable(EnableComponents), true);
            prgBar.Invoke(new DelFinalizeProgressBar(FinalizeProgressBar), resultSucess);

            Invoke(new MethodInvoker(() => btnSearch_Click_1(null, null)));
        }

        /// <summary>
        /// Returns whether the connection opens, and shows a message only when showAlert is true.
        /// RefreshConnection runs first, so the test uses the current credentials.
        /// </summary>
        private bool TestConnection(ConfigDatabaseConnectionVO connection, bool showAlert)
        {
            RefreshConnection(connection);

            try
            {
                _configService.TestDatabaseConnectionIndex(connection);

                if (showAlert)
                {
                    Utility.ShowInformation("Conexão efetuada com sucesso");
                }

                return true;
            }
            catch (Exception ex)
            {
                if (showAlert)
                {
                    Utility.ShowError("Não foi possível abrir conexão com a base de dados. Erro: " + ex.Message);
                }

                return false;
            }
        }

        /// <summary>
        /// Schedules _scripts for the chosen date, with one job for each distinct database and
        /// server pair. A date that is not later than now is rejected before anything else runs.
        /// </summary>
        private void ExecuteOn()
        {
            if (cmbDateExecute.DateTime <= DateTime.Now)
            {
                Utility.ShowInformation("A data do agendamento não pode ser menor que a data atual.");
                return;
            }

            // The grouping is case-insensitive on both database and server. A null server adds
            // nothing to the key, so such commands group by database alone.
            var scriptList = _scripts.GroupBy(command => (command.ConfigConnection.Database.ToUpper() + "                                                                                  " + command.ConfigConnection.Server?.ToUpper()));

            foreach (var scripts in scriptList)
            {
                List<IndexCommandVO> commands = scripts.ToList();

                string scriptComplete = string.Empty;

                // The script format follows the main connection's provider, not each group's own
                // connection.
                if (_databaseConnectionConfig.Provider == DBProviders.Oracle)
                {
                    scriptComplete = GetIndexesCommandsOracle(commands);
                }
                else
                {
                    scriptComplete = GetIndexesCommands(commands);
                }

                try
                {
                    // Each job is created on the first command's connection in its group. A
                    // failure shows an error and the next group is still tried.
                    _indexCompare.ScheduleJob(commands[0].ConfigConnection, cmbDateExecute.DateTime, scriptComplete, rdbCold.Checked);

                    _log.Debug($"Agendamento para criação de índice. DataBase: {commands[0].ConfigConnection.Database} Script: {scriptComplete}");
                }
                catch (Exception ex)
                {
                    Utility.ShowError("Não foi possível realizar o agendamento. Erro: " + ex.Message);
                }
            }

            // The success message follows the loop, after any error messages from individual
            // groups.
            Utility.ShowInformation("O agendamento foi realizado com sucesso.");

            btnSearch_Click_1(null, null);
        }

        /// <summary>
        /// Joins the scripts with a batch divider, "GO" for SQL Server and "/" for other providers.
        /// The position is checked against the count of _scripts, so when scripts is _scripts with
        /// 3 entries, the divider follows the first two and not the last.
        /// </summary>
        private string GetIndexesCommands(List<IndexCommandVO> scripts)
        {
            string divider = "/";
            if (_databaseConnectionConfig.Provider == DBProviders.SQLServer)
            {
                divider = "GO";
            }

            StringBuilder sb = new StringBuilder();

            int length = 1;
            foreach (IndexCommandVO item in scripts)
            {
                sb.AppendLine(item.Script);
                if (length < _scripts.Count)
                {
                    sb.AppendLine(divider);
                }

                length++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Wraps each script as EXECUTE IMMEDIATE between doubled single quotes, followed by a
        /// semicolon. The entries are joined without line breaks.
        /// </summary>
        private string GetIndexesCommandsOracle(List<IndexCommandVO> scripts)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in scripts)
            {
                sb.Append("EXECUTE IMMEDIATE ''" + item.Script + "'';");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Empties the first two tables of the dataset. Tables[1] holds the schedule rows filled by
        /// LoadSchedules.
        /// </summary>
        private void ClearTables()
        {
            dsDbMaintenance.Tables[0].Rows.Clear();
            dsDbMaintenance.Tables[1].Rows.Clear();
        }

        // UI invoke methods
        private void InitializeProgressBar(int max)
        {
            prgBar.Value = 0;
            prgBar.Maximum = max;
            prgBar.Refresh();
        }

        /// <summary>
        /// Resets the bar to zero and shows a success or failure text for the whole run.
        /// </summary>
        private void FinalizeProgressBar(bool sucess)
        {
            prgBar.Value = 0;

            if (sucess)
            {
                prgBar.Text = "Comandos executados com sucesso.";
            }
            else
            {
                prgBar.Text = "Houve falha na execução dos comandos.";
            }

            prgBar.Refresh();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. _actualCommand counts the commands started so far
        /// and is set to 1 by ExecuteNow.
        /// </summary>
        private void IncrementProgressBar()
        {
            prgBar.Value += _valueToIncrement;
            prgBar.Text = String.Format("Executando {0} de {1}", _actualCommand, _totalCommands);
            _actualCommand++;
            prgBar.Refresh();
        }

        private void RefreshMainForm()
        {
            ConnectorMain.Instance.MainForm.Refresh();
        }
        #endregion

        #region events

        // on test connection button clicked
        private void btnTestDatabaseConnection_Click(object sender, EventArgs e)
        {
            TestConnection(_databaseConnectionConfig, true);
        }

        // on search button clicked
        private void btnSearch_Click_1(object sender, EventArgs e)
        {
            // The Cold option chooses which comparison runs. Both paths end in RefreshGrid, and
            // after that the last-compare record is updated.
            if (rdbCold.Checked)
            {
                LoadIndexesCold();
            }
            else
            {
                LoadIndexesProcessamento();
            }

            UpdateWarning();
        }

        #endregion

        /// <summary>
        /// Saves the current database version and the current time as the last index comparison in
        /// the configuration.
        /// </summary>
        private void UpdateWarning()
        {
            var version = _configService.GetDataBaseVersionParameters();
            ConfigIndexCompare compare = new ConfigIndexCompare();
            compare.Version = version.ToString();
            compare.LastExecution = DateTime.Now;

            _configService.UpdateConfig(ParametersType.ParametersLastIndexCompare, compare);
        }
        #region index methods

        /// <summary>
        /// Compares the indexes of the Cold tables for the selected entry and collects those tables
        /// in _tables. Table lists are built before the connection test, but only the tables of
        /// reachable connections are added.
        /// </summary>
        private void LoadIndexesCold()
        {
            var databaseSelected = cmbDataBase.SelectedRow.GetCellValue("database").ToString();
            _tables.Clear();

            if (databaseSelected == "Todas")
            {
                foreach (var connection in _coldConnections)
                {
                    ColdDataTableBuild dataTableBuild = new ColdDataTableBuild(connection);
                    List<DataTableVO> tables = dataTableBuild.Tables;

                    if (TestConnection(connection, false))
                    {
                        _indexCompare.Compare(connection, tables);
                        _anySearchIndexSucess = true;
                        _tables.AddRange(tables);
                    }
                    else
                    {
                        Utility.ShowInformation($"Não foi possível conectar no banco de dados do Cold ({connection.ConnectionName}).");
                    }
                }
            }
            else if (databaseSelected.IndexOf("Banco de dados:") > -1)
            {
                // The group label is stored in upper case, so removing the prefix gives a name
                // that matches the upper-cased Database of each connection.
                var connections = _coldConnections.FindAll(x => x.Database.ToUpper() == databaseSelected.Replace("Banco de dados: ", ""));
                foreach (var connection in connections)
                {
                    ColdDataTableBuild dataTableBuild = new ColdDataTableBuild(connection);
                    List<DataTableVO> tables = dataTableBuild.Tables;

                    if (TestConnection(connection, false))
                    {
                        _indexCompare.Compare(connection, tables);
                        _anySearchIndexSucess = true;
                        _tables.AddRange(tables);
                    }
                    else
                    {
                        Utility.ShowInformation($"Não foi possível conectar no banco de dados do Cold ({connection.ConnectionName}).");
                    }
                }
            }
            else
            {
                var connection = _coldConnections.Find(x => x.ConnectionName == databaseSelected);
                ColdDataTableBuild dataTableBuild = new ColdDataTableBuild(connection);
                List<DataTableVO> tables = dataTableBuild.Tables;

                if (TestConnection(connection, false))
                {
                    _indexCompare.Compare(connection, tables);
                    _anySearchIndexSucess = true;
                    _tables.AddRange(tables);
                }
                else
                {
                    Utility.ShowInformation($"Não foi possível conectar no banco de dados do Cold ({connection.ConnectionName}).");
                }
            }

            RefreshGrid();
        }

        /// <summary>
        /// Compares the indexes of the main database. An unreachable database ends here with an
        /// error.
        /// </summary>
        private void LoadIndexesProcessamento()
        {
            if (!TestConnection(_databaseConnectionConfig, false))
            {
                Utility.ShowError("Não foi possível abrir conexão com a base de dados.");
                return;
            }

            var dataTableBuild = new DataTableBuild(_databaseConnectionConfig);
            List<DataTableVO> tables = dataTableBuild.Tables;

            try
            {
                _log.Debug($"Consultando as pendencias de índices.");
                // A comparison error is shown, but the tables that were built still replace
                // _tables and the grid is still refreshed. _anySearchIndexSucess is set only when
                // Compare returns normally.
                _indexCompare.Compare(_databaseConnectionConfig, tables);
                _anySearchIndexSucess = true;

            }
            catch (Exception ex)
            {
                Utility.ShowError("Erro na verificação de índices do banco de dados. Erro: " + ex.Message);
            }

            _tables.Clear();
            _tables.AddRange(tables);
            RefreshGrid();
        }
        #endregion
    }
}
