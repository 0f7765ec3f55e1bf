/*
 * Event handlers for the database maintenance settings control, working through four flows. Search
 * results in _tables fill the index grid. Selected grid rows become drop and create commands in
 * _scripts, which are then scripted, run now or scheduled. Existing schedules can be listed and
 * cancelled. Cleaning routine parameters in _dbCleaningParams are edited, validated and saved. The
 * credential fields and _databaseConnectionConfig switch between a chosen cold connection and the
 * connector's own connection, and _saved tracks whether the cleaning parameters were stored.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.Core.DAL;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.Tools.DbMaintenance;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;


namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class DbMaintenanceControl : System.Windows.Forms.UserControl
    {
        #region Events

        /// <summary>
        /// Atualiza o grid de indices
        /// </summary>
        private void RefreshGrid()
        {
            // The grid is rebuilt from _tables on every refresh, so clearing first keeps rows from
            // an earlier search from piling up as duplicates.
            dsDbMaintenance.Tables[0].Clear();

            foreach (var valuesIndice in _tables)
            {
                // Tables that don't exist add no rows at all, not even for their uncontrolled
                // indexes.
                if (valuesIndice.TableExists)
                {
                    foreach (var indice in valuesIndice.Indexs)
                    {
                        // A non-empty JobCreatedDesc wins over the existence checks below: the row
                        // shows that text as its information and carries no connection or drop
                        // script.
                        if (!string.IsNullOrWhiteSpace(indice.JobCreatedDesc))
                        {
                            // Values in column order are: the selected flag, table name, index
                            // name, index columns joined as "A, B", information text, create
                            // script and a boolean flag. Here the flag is false, as for
                            // uncontrolled indexes, while missing or divergent indexes get true.
                            dsDbMaintenance.Tables[0].Rows.Add(new object[] {
                                true, valuesIndice.Name, indice.Name, string.Join(", ", indice.Columns.Select(x => x.Name)), indice.JobCreatedDesc, indice.ScriptCreate, false
                            });

                            _log.Debug("Tabela: " + valuesIndice.Name + ", Índice: " + indice.Name + ". Informação: " + indice.JobCreatedDesc);
                        }
                        else if (indice.IndexExists)
                        {
                            // This is a deferred LINQ query, so Any and string.Join below each
                            // enumerate the columns again.
                            var colunasNaoEncontradas = indice.Columns.Where(column => !column.ColumnExists).Select(column => column.Name);

                            var message = string.Empty;
                            // The message grows in two parts. A missing column X and an extra
                            // column Y give "Colunas não encontradas (X). Colunas encontradas que
                            // não estão na lista de configuração (Y).", and the divergence
                            // sentence is prefixed after that.
                            if (colunasNaoEncontradas.Any())
                            {
                                message = "Colunas não encontradas (" + string.Join(", ", colunasNaoEncontradas) + "). ";
                            }

                            if (indice.ColumnsNotControled.Any())
                            {
                                message += "Colunas encontradas que não estão na lista de configuração (" + string.Join(", ", indice.ColumnsNotControled.Select(x => x.Name).ToList()) + ").";
                            }

                            // An existing index with all its columns present and none uncontrolled
                            // gets no row, since it needs no action.
                            if (!string.IsNullOrWhiteSpace(message))
                            {
                                message = "Foram encontradas divergências para este índice. " + message;

                                // SQL Server needs the table in the drop syntax: index IX1 on
                                // table T gives "DROP INDEX IX1 ON T", and other providers get
                                // "DROP INDEX IX1". This row carries the connection XML and the
                                // drop script, so button1_Click emits a drop before the create.
                                var dropScript = "DROP INDEX " + indice.Name + (RegConfig.Instance.Provider == DBProviders.SQLServer ? " ON " + valuesIndice.Name : string.Empty);
                                dsDbMaintenance.Tables[0].Rows.Add(new object[] {
                                true, valuesIndice.Name, indice.Name, string.Join(", ", indice.Columns.Select(x => x.Name)), message, indice.ScriptCreate, true, valuesIndice.ConnectionXml, dropScript
                            });

                                _log.Debug("Tabela: " + valuesIndice.Name + ", Índice: " + indice.Name + ". Informação: " + message);
                            }
                        }
                        else
                        {
                            // A configured index that isn't in the database gets its create script
                            // and connection, but no drop script.
                            dsDbMaintenance.Tables[0].Rows.Add(new object[] {
                            true, valuesIndice.Name, indice.Name, string.Join(", ", indice.Columns.Select(x => x.Name)), "Este índice não foi encontrado.", indice.ScriptCreate, true, valuesIndice.ConnectionXml
                        });

                            _log.Debug("Tabela: " + valuesIndice.Name + ", Índice: " + indice.Name + ". Informação:Este índice não foi encontrado.");
                        }
                    }

                    // Indexes found in the database but missing from the configuration are listed
                    // with the flag false and no connection.
                    foreach (var indice in valuesIndice.IndexsNotControled)
                    {
                        dsDbMaintenance.Tables[0].Rows.Add(new object[] {
                            true, valuesIndice.Name, indice.Name, string.Join(", ", indice.Columns.Select(x => x.Name)), "Este índice não pertence a lista de índices configurados.", indice.ScriptCreate, false
                        });

                        _log.Debug("Tabela: " + valuesIndice.Name + ", Índice: " + indice.Name + ". Este índice não pertence a lista de índices configurados.");
                    }
                }
            }

            // Runs only after every row has been added, so it acts on the complete grid.
            DisableIndexWithJobCreated();
        }

        /// <summary>
        /// Abre o detalhe do índice selecionado ao clicar duas vezes na grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridIndexes_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // The detail dialog opens only when the control is hosted by MainForm; under any other
            // parent a double-click does nothing.
            if (ParentForm is MainForm)
            {
                var indexSelected = SelectedIndex();

                if (indexSelected != null)
                {
                    // The same dialog instance is reused, so Index must be set again before each
                    // showing.
                    _dialog.Index = indexSelected;
                    _dialog.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Evento de marcar todos os itens da grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheckAllInv_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in this.gridIndexes.Rows.GetAllNonGroupByRows())
            {
                // Only rows whose enabled cell is true get checked, so disabled rows stay
                // unselected.
                if ((bool)row.Cells["enabled"].Value)
                {
                    row.Cells["Select"].Value = true;
                    // Update commits the cell change to the bound row.
                    row.Update();
                }
            }
        }

        /// <summary>
        /// Evento de desmarcar todos os itens da grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUnCheckAllInv_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in this.gridIndexes.Rows.GetAllNonGroupByRows())
            {
                // Every row is unchecked, including disabled ones.
                row.Cells["Select"].Value = false;
                row.Update();
            }
        }

        /// <summary>
        /// Evento Criar Script ou Executar Agora
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // A new list is built on each click so earlier selections don't carry over.
            // GenerateScript, ExecuteNow and ExecuteOn all read this shared field.
            _scripts = new List<IndexCommandVO>();

            foreach (UltraGridRow row in gridIndexes.Rows.GetAllNonGroupByRows())
            {
                // Committing the row first makes a checkbox that was just clicked read with its
                // new value.
                row.Update();

                if (Convert.ToBoolean(row.Cells["Select"].Value))
                {
                    // The drop goes in before the create, so a divergent index is removed and then
                    // rebuilt. For example, a row with both scripts yields two commands in that
                    // order for the same database.
                    if (!string.IsNullOrWhiteSpace(row.Cells["dropScript"].Value.ToString()))
                    {
                        _scripts.Add(new IndexCommandVO(row.Cells["dropScript"].Value.ToString(), row.Cells["database"].Value.ToString()));
                    }

                    _scripts.Add(new IndexCommandVO(row.Cells["script"].Value.ToString(), row.Cells["database"].Value.ToString()));
                }
            }

            // With nothing selected, the user is told and nothing runs.
            if (_scripts.Count == 0)
            {
                Utility.ShowInformation("Para a execução é necessário selecionar no mínimo um índice.");
                return;
            }

            // The radio buttons choose the mode: generate a script, run now, or otherwise
            // schedule.
            if (rdbGenerateScript.Checked)
            {
                GenerateScript();
            }
            else if (rdbExecuteNow.Checked)
            {
                // Running now needs confirmation. Answering No leaves _scripts filled but runs
                // nothing.
                if (Utility.ShowQuestion("A criação de índices pode demorar alguns minutos, confirma a execução?") == DialogResult.Yes)
                {
                    ExecuteNow();
                }
            }
            else
            {
                ExecuteOn();
            }
        }

        /// <summary>
        /// Kind of Execution Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdb_CheckedChanged(object sender, EventArgs e)
        {
            // The date combo is usable only when scheduled execution is chosen.
            if (rdbExecuteOn.Checked)
            {
                cmbDateExecute.Enabled = true;
            }
            else
            {
                cmbDateExecute.Enabled = false;
            }
        }

        /// <summary>
        /// Evento de busca de agendamentos
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event params</param>
        private void btnAgSearch_Click(object sender, EventArgs e)
        {
            // The connection is refreshed before the schedules are read, so they come from the
            // current settings.
            this.RefreshConnection();

            LoadSchedules();
        }

        /// <summary>
        /// Check All ItemsData
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event params</param>
        private void tsbCheckAll_Click(object sender, EventArgs e)
        {
            // Unlike the index grid, every schedule row is checked here, with no enabled test.
            foreach (UltraGridRow row in gridSchedules.Rows.GetAllNonGroupByRows())
            {
                row.Cells["selected"].Value = true;
                row.Update();
            }
        }

        /// <summary>
        /// Uncheck All ItemsData
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event params</param>
        private void tsbUncheckAll_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridSchedules.Rows.GetAllNonGroupByRows())
            {
                row.Cells["selected"].Value = false;
                row.Update();
            }
        }

        /// <summary>
        /// Click Event Cancel Selected
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event params</param>
        private void btnCancelSelecteds_Click(object sender, EventArgs e)
        {
            try
            {
                // The count picks the closing message: 0 asks for a selection, 1 gives the
                // singular text and more gives the plural.
                var cancelados = 0;

                foreach (UltraGridRow row in gridSchedules.Rows.GetAllNonGroupByRows())
                {
                    // Commits a pending checkbox edit before the selected cell is read.
                    row.Update();

                    if ((bool)row.Cells["selected"].Value)
                    {
                        var name = row.Cells["name"].Value.ToString();
                        var script = row.Cells["script"].Value.ToString();

                        // The database cell holds a serialized connection configuration. It is
                        // deserialized per row, so each schedule is cancelled on its own database.
                        var dbConfig = (row.Cells["database"].Value.ToString()).Deserialize<ConfigDatabaseConnectionVO>();

                        _indexCompare.CancelSchedule(dbConfig, name);

                        _log.Debug("Cancelamento de agendamento. Nome: " + name + " Script: " + script);

                        cancelados++;
                    }
                }

                Utility.ShowInformation(cancelados == 0 ? "Para efetuar o cancelamento selecione no mínimo um agendamento." : (cancelados > 1 ? "Os cancelamentos foram realizados com sucesso." : "O cancelamento foi realizado com sucesso."));
            }
            catch (Exception exception)
            {
                // The return skips LoadSchedules, so the grid isn't reloaded after an error, even
                // if some schedules were already cancelled.
                Utility.ShowError("Não foi possível realizar o cancelamento do agendamento. Erro: " + exception.Message);
                return;
            }

            // Reloads after a successful pass so cancelled schedules drop out of the grid.
            LoadSchedules();
        }

        /// <summary>
        /// Abre popup agendamento
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridSchedules_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (ParentForm is MainForm)
            {
                // Only the first selected row is used.
                var row = Utility.RowsSelecteds(gridSchedules);

                if (row == null || row.Count == 0)
                {
                    return;
                }

                var rowSelected = (UltraGridRow)row[0];

                if (rowSelected.Cells == null)
                {
                    return;
                }

                // Cells are read by position: 1 is the schedule, 2 the date and 3 the script.
                // Reordering the grid columns changes what the dialog shows.
                _dialogSchedule.Schedule = rowSelected.Cells[1].Value.ToString();
                _dialogSchedule.Date = rowSelected.Cells[2].Value.ToString();
                _dialogSchedule.Script = rowSelected.Cells[3].Value.ToString();
                _dialogSchedule.ShowDialog(this);
            }
        }

        private void table_CheckChanged(object sender, EventArgs e)
        {
            // For cold tables the combo is enabled and its handler is rerun, so the credentials
            // match the current selection. Otherwise the credentials become editable and the combo
            // is locked. The tables are cleared either way.
            if (rdbCold.Checked)
            {
                cmbDataBase.Enabled = true;
                cmbDataBase_ValueChanged(sender, e);
            }
            else
            {
                this.txtPassword.Enabled = true;
                this.txtUser.Enabled = true;
                btnTestDatabaseConnection.Enabled = true;
                cmbDataBase.Enabled = false;
            }

            ClearTables();
        }

        private void cmbDataBase_ValueChanged(object sender, EventArgs e)
        {
            if (rdbCold.Checked)
            {
                // "Todas" selects the connector's own connection: its user and password are shown,
                // and the fields and connection test are locked.
                if (cmbDataBase.SelectedRow.GetCellValue("database").ToString() == "Todas")
                {
                    this.txtUser.Enabled = false;
                    this.txtPassword.Enabled = false;
                    btnTestDatabaseConnection.Enabled = false;

                    _databaseConnectionConfig = _connectorDatabaseConnectionConfig;

                    this.txtUser.Text = _databaseConnectionConfig.User;
                    this.txtPassword.Text = _databaseConnectionConfig.Password;
                }
                else
                {
                    this.txtUser.Enabled = true;
                    this.txtPassword.Enabled = true;
                    btnTestDatabaseConnection.Enabled = true;

                    var selected = cmbDataBase.SelectedRow.GetCellValue("database").ToString();

                    // Entries prefixed "Banco de dados: " are matched on the database name with
                    // the prefix removed, case-insensitively, so "Banco de dados: prod" matches
                    // Database "PROD". Other entries are matched on ConnectionName.
                    if (selected.IndexOf("Banco de dados:") > -1)
                    {
                        _databaseConnectionConfig = _coldConnections.Find(x => x.Database.ToUpper() == selected.Replace("Banco de dados: ", "").ToUpper());
                    }
                    else
                    {
                        _databaseConnectionConfig = _coldConnections.Find(x => x.ConnectionName.ToUpper() == selected.ToUpper());
                    }
                    this.txtUser.Text = _databaseConnectionConfig.User;
                    this.txtPassword.Text = _databaseConnectionConfig.Password;

                    // A complete Oracle connection string carries its own credentials, so the
                    // user, password and test button are disabled.
                    if (_databaseConnectionConfig.IsOracleCompleteString)
                    {
                        this.txtUser.Enabled = false;
                        this.txtPassword.Enabled = false;
                        btnTestDatabaseConnection.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors cmbDataBase_ValueChanged for the schedule tab. It uses rdbAgCold and
        /// cmbAgDatabase but writes the same credential fields and _databaseConnectionConfig.
        /// </summary>
        private void cmbAgDataBase_ValueChanged(object sender, EventArgs e)
        {
            if (rdbAgCold.Checked)
            {
                if (cmbAgDatabase.SelectedRow.GetCellValue("database").ToString() == "Todas")
                {
                    this.txtUser.Enabled = false;
                    this.txtPassword.Enabled = false;
                    btnTestDatabaseConnection.Enabled = false;

                    _databaseConnectionConfig = _connectorDatabaseConnectionConfig;

                    this.txtUser.Text = _databaseConnectionConfig.User;
                    this.txtPassword.Text = _databaseConnectionConfig.Password;
                }
                else
                {
                    this.txtUser.Enabled = true;
                    this.txtPassword.Enabled = true;
                    btnTestDatabaseConnection.Enabled = true;

                    var selected = cmbAgDatabase.SelectedRow.GetCellValue("database").ToString();
                    if (selected.IndexOf("Banco de dados:") > -1)
                    {
                        _databaseConnectionConfig = _coldConnections.Find(x => x.Database.ToUpper() == selected.Replace("Banco de dados: ", "").ToUpper());
                    }
                    else
                    {
                        _databaseConnectionConfig = _coldConnections.Find(x => x.ConnectionName.ToUpper() == selected.ToUpper());
                    }
                    this.txtUser.Text = _databaseConnectionConfig.User;
                    this.txtPassword.Text = _databaseConnectionConfig.Password;

                    if (_databaseConnectionConfig.IsOracleCompleteString)
                    {
                        this.txtUser.Enabled = false;
                        this.txtPassword.Enabled = false;
                        btnTestDatabaseConnection.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors table_CheckChanged for the schedule tab's radio buttons and combo.
        /// </summary>
        private void tableAg_CheckChanged(object sender, EventArgs e)
        {
            if (rdbAgCold.Checked)
            {
                cmbAgDatabase.Enabled = true;
                cmbAgDataBase_ValueChanged(sender, e);
            }
            else
            {
                this.txtPassword.Enabled = true;
                this.txtUser.Enabled = true;
                btnTestDatabaseConnection.Enabled = true;
                cmbAgDatabase.Enabled = false;
            }

            ClearTables();
        }

        /// <summary>
        /// Shared change handler for the cleaning fields. Any edit marks the configuration unsaved,
        /// reapplies the control enabling, copies every field into _dbCleaningParams and
        /// revalidates.
        /// </summary>
        private void DbCleaningScreenControl(object sender, EventArgs e)
        {
            _saved = false;
            ShowLogControls();

            // The job name is kept only while chkTipLimTLog is checked, otherwise it is blanked
            // before being copied.
            txtNomJobTLog.Text = chkTipLimTLog.Checked ? txtNomJobTLog.Text : string.Empty;

            // Blank numeric fields become 0. Non-numeric text makes Convert.ToInt32 throw a
            // FormatException.
            _dbCleaningParams.DiaVidDoc = string.IsNullOrWhiteSpace(txtDiaVidDoc.Text) ? 0 : Convert.ToInt32(txtDiaVidDoc.Text);
            _dbCleaningParams.DirBkpTLog = txtDirBkpTLog.Text;
            _dbCleaningParams.NomJobTLog = txtNomJobTLog.Text;
            _dbCleaningParams.QtdRegLimLoo = string.IsNullOrWhiteSpace(txtQtdRegLimLoo.Text) ? 0 : Convert.ToInt32(txtQtdRegLimLoo.Text);
            _dbCleaningParams.TotDiaExc = string.IsNullOrWhiteSpace(txtTotDiaExc.Text) ? 0 : Convert.ToInt32(txtTotDiaExc.Text);
            _dbCleaningParams.LimTLog = chkLimTLog.Checked;
            _dbCleaningParams.Version = txtVersion.Text;
            _dbCleaningParams.BulkLogged = chkBulkLogged.Checked;
            _dbCleaningParams.TipLimTLog = chkTipLimTLog.Checked;
            // The inversion is intended: the checkbox asks to remove rejected items, and the
            // parameter says whether to preserve them.
            _dbCleaningParams.PreserveRejecteds = !chkRemoveRejecteds.Checked;

            ControlBtnSaveCleaningConfig();
        }
        /// <summary>
        /// Validation drives the Save button. A BusinessException disables it and shows its message
        /// in the main window, and success clears the message.
        /// </summary>
        private void ControlBtnSaveCleaningConfig()
        {
            try
            {
                _dbMaintenanceService.ValidateCleaningParams(_dbCleaningParams);
                btnSave.Enabled = true;
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
            catch (BusinessException businessException)
            {
                btnSave.Enabled = false;
                ConnectorMain.Instance.ShowMessage(businessException.Message, MessageEnum.Error);
            }
        }

        private void ShowLogControls()
        {
            // The log options apply only to SQL Server. Under Oracle they are also unchecked, so
            // the dependent controls below end up disabled.
            chkLimTLog.Enabled = chkBulkLogged.Enabled =labelDirBackup.Enabled = (RegConfig.Instance.Provider == DBProviders.SQLServer);

            if (RegConfig.Instance.Provider == DBProviders.Oracle)
            {
                this.chkLimTLog.Checked = false;
                this.chkBulkLogged.Checked = false;
            }

            // The backup folder, its browse button and the type checkbox follow chkLimTLog, and
            // the job name follows chkTipLimTLog.
            this.txtDirBkpTLog.Enabled = this.chkLimTLog.Checked;
            this.btnDirBkpTLog.Enabled = this.chkLimTLog.Checked;
            this.chkTipLimTLog.Enabled = this.chkLimTLog.Checked;
            this.txtNomJobTLog.Enabled = this.chkTipLimTLog.Checked;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // When the cleaning procedures are missing, the version is set to the current one
                // and the user chooses an option. Confirm creates them, and Export writes their
                // script to a file and still saves the configuration. Cancelling the file dialog
                // or choosing anything else returns without saving.
                if (!_dbMaintenanceService.CleaningProceduresExist())
                {
                    _dbCleaningParams.Version = CurrentdbCleaningVersion;

                    var dialog = new ConfirmationDialog(null);
                    dialog.ShowDialog();
                    if (dialog.GetSelectedOption() == ConfirmationEnum.Confirm)
                    {
                        _dbMaintenanceService.CreateCleaningProcedures();
                    }
                    else if (dialog.GetSelectedOption() == ConfirmationEnum.Export)
                    {
                        var result = _dbMaintenanceService.GetCleaningProceduresScripts();


                        SaveFileDialog fileDialog = new SaveFileDialog();
                        fileDialog.FileName = "Limpeza_Connector.sql";
                        fileDialog.Filter = "SQL-File | *.sql";

                        if (fileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // The StreamWriter creates or overwrites the chosen file, and the
                            // using block closes it.
                            using (StreamWriter writer = new StreamWriter(fileDialog.FileName))
                            {
                                writer.WriteLine(result);
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // The parameters are stored, the fields are reloaded from storage and only then is
                // the configuration marked saved.
                SaveDbCleaningConfig();
                Utility.ShowInformation("Configurações atualizadas com sucesso.");
                LoadDbCleaningFields();
                _saved = true;
            }
            catch (Exception exception)
            {
                // Failures are shown to the user and written to the Windows Event Log under the
                // source "JalvaTec Connector Settings".
                Utility.ShowError("Erro ao atualizar as confiurações. Verifique o Event Viewer. Erro: " + exception.Message);
                EventLog.WriteEntry("JalvaTec Connector Settings", HelperXml.FormatExceptionMsg(exception), EventLogEntryType.Error);
            }
        }

        private void btnUpdateScripts_Click(object sender, EventArgs e)
        {
            try
            {
                // Required parameters are checked first. Any validation exception only prompts for
                // the missing fields and stops.
                _dbMaintenanceService.ValidateCleaningParams(_dbCleaningParams);
            }
            catch
            {
                Utility.ShowInformation("Informe todos os campos de configuração obrigatórios antes de realizar a atualização da rotina");
                return;
            }

            try
            {
                var dialog = new ConfirmationDialog(null);
                dialog.ShowDialog();
                if (dialog.GetSelectedOption() == ConfirmationEnum.Confirm)
                {
                    // The text box and the parameters both take the current version before the
                    // update and save, so the stored version matches the routine.
                    txtVersion.Text = CurrentdbCleaningVersion;
                    _dbCleaningParams.Version = CurrentdbCleaningVersion;

                    _dbMaintenanceService.UpdateCleaningVersion();
                    SaveDbCleaningConfig();
                    LoadDbCleaningFields();

                    Utility.ShowInformation("Rotina atualizada com sucesso.");
                }
                else if (dialog.GetSelectedOption() == ConfirmationEnum.Export)
                {
                    // Export builds the update script from the current parameters and target
                    // version without changing the stored configuration.
                    var result = _dbMaintenanceService.GetUpdateCleaningScripts(_dbCleaningParams, CurrentdbCleaningVersion);

                    SaveFileDialog fileDialog = new SaveFileDialog();
                    fileDialog.FileName = "Limpeza_Connector.sql";
                    fileDialog.Filter = "SQL-File | *.sql";

                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        using (StreamWriter writer = new StreamWriter(fileDialog.FileName))
                        {
                            writer.WriteLine(result);
                        }
                    }
                    Utility.ShowInformation("Rotina exportada com sucesso.");
                }
            }
            catch (Exception exception)
            {
                Utility.ShowError("Ocorreu um erro ao realizar a atualização da rotina. Erro: " + exception.Message);
                EventLog.WriteEntry("JalvaTec Connector Settings", HelperXml.FormatExceptionMsg(exception), EventLogEntryType.Error);
            }

        }

        /// <summary>
        /// The stored cleaning parameters are removed first and the current ones added afterwards.
        /// </summary>
        private void SaveDbCleaningConfig()
        {
            _dbMaintenanceService.RemoveDbCleaningParams();
            _dbMaintenanceService.AddDbCleaningParams(_dbCleaningParams);
        }

        private void ultraTabControl1_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // Switching tabs clears the loaded tables.
            ClearTables();
        }

        private void ultraTabControl2_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            // Tab positions decide which validation runs: index 2 checks the adjustment settings
            // and index 1 the cleaning settings. The status message is cleared first.
            if ((sender as UltraTabControl).SelectedTab.Index == 2)
            {
                ControlBtnSaveAdjustConfig();
            }

            if ((sender as UltraTabControl).SelectedTab.Index == 1)
            {
                ControlBtnSaveCleaningConfig();
            }
        }

        private void ultraGrid2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            
        }

        private void ultraTabPageControl4_Leave(object sender, EventArgs e)
        {
            // Leaving the cleaning tab with unsaved changes asks for confirmation. Answering No
            // moves focus to the Save button, and Yes leaves without saving.
            if (!_saved)
            {
                if (Utility.ShowQuestion("As configurações de limpeza não foram salvas! Deseja continuar?", MessageBoxIcon.Warning) == DialogResult.No)
                {
                    btnSave.Focus();
                    return;
                }
            }
            else
            {
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
        }

        private void btnDirBkpTLog_Click(object sender, EventArgs e)
        {
            // The path is taken only when the dialog returns OK with a non-blank folder, and the
            // using block disposes the dialog.
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(folderDialog.SelectedPath))
                    {
                        txtDirBkpTLog.Text = folderDialog.SelectedPath;
                    }
                }
            }
        }

        #endregion Events

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Reset before searching so the no-pending-index message only follows a search that
            // set it during this click. A failed search with an empty grid stays silent.
            _anySearchIndexSucess = false;

            if (rdbCold.Checked)
            {
                LoadIndexesCold();
            }
            else
            {
                LoadIndexesProcessamento();
            }

            if (_anySearchIndexSucess && dsDbMaintenance.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("A consulta não encontrou nenhum índice pendente de criação.");
            }

            // Runs after either search path, whatever the outcome.
            UpdateWarning();
        }

        private void rdbExecuteOn_Click(object sender, EventArgs e)
        {
            // Same rule as rdb_CheckedChanged: the date combo is enabled only for scheduled
            // execution.
            if (rdbExecuteOn.Checked)
            {
                cmbDateExecute.Enabled = true;
            }
            else
            {
                cmbDateExecute.Enabled = false;
            }
        }
        private void btnAddJob_Click(object sender, EventArgs e)
        {
            // Scheduling needs, in order, a working connection, a SQL Server edition whose name
            // doesn't contain "express edition" (checked case-insensitively) and existing cleaning
            // procedures. The jobs grid is reloaded after the schedule dialog closes.
            if (TestConnection(_databaseConnectionConfig, false))
            {
                if (_dbMaintenanceService.GetSqlServerEdition().ToLower().Contains("express edition"))
                {
                    Utility.ShowInformation("O agendamento de jobs não está disponível no SQL Server Express Edition. Verifique o manual para realizar o agendamento via arquivo bat.");
                    return;
                }

                if (_dbMaintenanceService.CleaningProceduresExist())
                {
                    var form = new DbCleaningScheduleDialog(_dbCleaningParams.Version, _databaseConnectionConfig, _originalUser, JobTypeEnum.Cleaning);
                    form.ShowDialog();
                    LoadCleaningJobsGrid();
                }
                else
                {
                    Utility.ShowInformation("Antes de realizar o agendamento faça a configuração da rotina nos campos acima");
                }
            }
            else
            {
                Utility.ShowError("Não foi possível conectar no banco de dados");
            }
        }
    }
}
