/*
 * Builds and runs database maintenance scripts, and manages the list of input connections that the
 * input cleaning task works on. The correction button collects statistics updates and index
 * rebuilds into one SQL script, then runs it through the maintenance service or saves it to a
 * file. The input cleaning handlers edit the connection list held in _inputCleaningConfig, reload
 * the grid after each change, and set _saved to false until the save button persists the config.
 * Adding a connection first checks that its table has an insert date column, and can add that
 * column through provider-specific DDL.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Connector.Settings.Controls.Tools.DbMaintenance;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.DbMaintenance;
using JalvaTec.eForms.Services.Business.InputConnection;
using JalvaTec.eForms.Services.Business.TaskRunner;
using JalvaTec.eForms.VO.DbMaintenance;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.Services.Business.InputConnection;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class DbMaintenanceControl : UserControl
    {
        /// <summary>
        /// Reaches the script only after the connection test passes, and shows the confirmation
        /// dialog only when the script has at least one command.
        /// </summary>
        private void btnCorrection_Click(object sender, EventArgs e)
        {
            if (!TestConnection(_databaseConnectionConfig, false))
            {
                MessageBox.Show("Não foi possível abrir conexão com a base de dados");
                return;
            }

            var script = new StringBuilder();

            // A statistic qualifies when it is more than 14 days old and its table is critical.
            // One dated 15 days ago is selected, and one dated 10 days ago is not. StatisticDate
            // is read with .Value, so every entry is expected to carry a date.
            var statisticsCommands = _statisticsToAdjust
                .Where(x => DateTime.Now > x.StatisticDate.Value.AddDays(14) && x.Table.Critical)
                .Select(y => y.Table.Name);

            // Distinct keeps the statement to one per table, even when several stale statistics
            // belong to the same table.
            foreach (var statisticsCommand in statisticsCommands.Distinct())
            {
                // Each block starts with two line breaks, so commands stay separated and the
                // script itself begins with blank lines.
                script.Append(Environment.NewLine);
                script.Append(Environment.NewLine);
                script.Append(string.Format("--Atualiação de estatísticas da tabela {0}", statisticsCommand));
                script.Append(Environment.NewLine);
                script.Append(string.Format("UPDATE STATISTICS {0}", statisticsCommand));
            }

            // Only indexes on critical tables with more than 25 fragmentation are considered, and
            // of those only the ones marked Critical produce a command. Others add nothing to the
            // script.
            foreach (var index in _indexToAdjust.Where(x => x.Fragmentation > 25  && x.Table.Critical))
            {
                if(index.Status == IndexStatus.Critical)
                {
                    script.Append(Environment.NewLine);
                    script.Append(Environment.NewLine);
                    script.Append(string.Format("--Recriação do índice {0}", index.Name));
                    script.Append(Environment.NewLine);
                    script.Append(string.Format("ALTER INDEX [{0}] ON [{1}] REBUILD", index.Name, index.Table.Name));
                }
            }

            // Only whole blocks are ever appended, so a script that is blank here means neither
            // loop produced a command.
            if (string.IsNullOrWhiteSpace(script.ToString()))
            {
                Utility.ShowInformation("A análise não encontrou problemas críticos no ambiente. Nenhuma ação será necessária.");
                return;
            }

            // OK runs the script and Export writes it to a file. Any other choice ends the handler
            // without running or saving anything.
            var confirmation = new ConfirmationDialog(null);
            confirmation.ShowDialog();

            if(confirmation.GetSelectedOption() == ConfirmationEnum.OK)
            {
                // The whole script is sent as a single string.
                _dbMaintenanceService.ExecuteCorrectionCommands(_databaseConnectionConfig, script.ToString());
                Utility.ShowInformation("Comandos executados com sucesso.");
            }
            else if (confirmation.GetSelectedOption() == ConfirmationEnum.Export)
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.FileName = "Manutenção_Connector.sql";
                fileDialog.Filter = "SQL-File | *.sql";

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // A StreamWriter built from a path replaces any existing file at that path.
                    using (StreamWriter outputFile = new StreamWriter(fileDialog.FileName))
                    {
                        outputFile.WriteLine(script);
                    }
                }

                Utility.ShowInformation("Comandos exportados com sucesso.");
            }
        }

        /// <summary>
        /// Mirrors the checkbox into the config and marks the settings as unsaved.
        /// </summary>
        private void InputCleaningScreenControl(object sender, EventArgs e)
        {
            _saved = false;
            _inputCleaningConfig.Active = chkEnableInputCleaningConfig.Checked;
        }

        private void btnAddInputConnection_Click(object sender, EventArgs e)
        {
            // The ids of the connections already configured are passed to the dialog.
            var ids = _inputCleaningConfig.Connections.Select(x => x.ConnectionId).ToList();

            InputCleaningConfigDialog dialog = new InputCleaningConfigDialog(ids);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (HasInputDatabaseStructure(dialog.Connection))
                {
                    // Removing by id before adding keeps at most one entry per ConnectionId, so
                    // re-adding a connection replaces its old settings.
                    _inputCleaningConfig.Connections.RemoveAll(x => x.ConnectionId == dialog.Connection.ConnectionId);
                    _inputCleaningConfig.Connections.Add(dialog.Connection);

                    LoadInputCleaningConnections();

                    _saved = false;

                    return;
                }
                
                // Reached when the table lacks the required structure, or when the user declined
                // or only exported the DDL.
                Utility.ShowInformation("A tabela não será adicionada a rotina de limpeza pois não possui a estrutura necessária");
            }
        }

        private void btnRemoveInputConnection_Click(object sender, EventArgs e)
        {
            // SelectedConnection returns -1 when there is no usable selection, so the positive
            // check covers that case.
            long connectionId = SelectedConnection();
            if (connectionId > 0)
            {
                if (Utility.ShowQuestion("Tem certeza que deseja excluir?", MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    _inputCleaningConfig.Connections.RemoveAll(x => x.ConnectionId == connectionId);
                    LoadInputCleaningConnections();
                    _saved = false;
                }
            }
            else
            {
                Utility.ShowInformation("Selecione uma conexão");
            }
        }

        /// <summary>
        /// Reads the id from the first cell of the first selected row by converting the cell value
        /// to text and then to long. For example, a cell holding 12 gives "12" and then 12. Returns
        /// -1 when there is no selection or the row has no cells.
        /// </summary>
        private long SelectedConnection()
        {
            var selectedRows = Utility.RowsSelecteds(gridConnections);
            if (selectedRows == null || selectedRows.Count == 0)
            {
                return -1;
            }

            UltraGridRow row = (UltraGridRow)selectedRows[0];
            if (row.Cells == null)
            {
                return -1;
            }

            return Convert.ToInt64(row.Cells[0].Value.ToString());
        }

        /// <summary>
        /// The dialog edits a clone, so cancelling leaves the stored entry unchanged. On OK the
        /// entry with the same id is replaced.
        /// </summary>
        private void btnEditInputConnection_Click(object sender, EventArgs e)
        {
            long connectionId = SelectedConnection();
            if (connectionId > 0)
            {
                var config = _inputCleaningConfig.Connections.Where(x => x.ConnectionId == connectionId).FirstOrDefault();
                InputCleaningConfigDialog dialog = new InputCleaningConfigDialog((InputConnectionCleaningVO)config.Clone());

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _inputCleaningConfig.Connections.RemoveAll(x => x.ConnectionId == dialog.Connection.ConnectionId);
                    _inputCleaningConfig.Connections.Add(dialog.Connection);
                    LoadInputCleaningConnections();

                    _saved = false;
                }
            }
            else
            {
                Utility.ShowInformation("Selecione uma conexão");
            }
        }

        /// <summary>
        /// Persists the whole input cleaning config under the InputCleaning task type and marks the
        /// settings as saved.
        /// </summary>
        private void btnSaveInputCleanningConfig_Click(object sender, EventArgs e)
        {
            _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.InputCleaning, _inputCleaningConfig, true);

            Utility.ShowInformation("Configurações atualizadas com sucesso.");
            _saved = true;
        }

        /// <summary>
        /// Returns true when the table already has the insert date column, or when every DDL
        /// command that adds it succeeds. Returns false when the dialog is closed, when any command
        /// fails, or after an export.
        /// </summary>
        public bool HasInputDatabaseStructure(InputConnectionCleaningVO inputConnection)
        {
            var inputConn = _inputConnectionService.GetInputConnection((int)inputConnection.ConnectionId);

            // The cast expects the connection to be a database input connection.
            var dbInputConn = (DataBaseInputConnectionVO)inputConn;

            DataBaseInputServiceImpl dbService = new DataBaseInputServiceImpl();

            dbService.ConnectionData = dbInputConn;

            if (dbService.HasInsertDateColumn(dbInputConn.TableName) == false)
            {
                var confirmation = new ConfirmationDialog("Uma coluna precisa ser adicionada à tabela para ela poder ser incluída na rotina de limpeza. Dependendo do tamanho da tabela a alteração poderá deixar a tabela indisponível por um período. Deseja alterar a tabela agora?");
                confirmation.ShowDialog();

                // Closing the dialog returns before any DDL is built.
                if(confirmation.GetSelectedOption() == ConfirmationEnum.closed)
                {
                    return false;
                }

                // Picks every script whose key matches the connection's provider and replaces the
                // TBDATABASEINPUT placeholder with the real table name. For a table named ORDERS,
                // each occurrence of TBDATABASEINPUT becomes ORDERS.
                var ddlExecutionStrings = _inputUpdateScripts.Where(x => x.Key == dbInputConn.DataBaseProvider).Select(x => x.Value.Replace("TBDATABASEINPUT",dbInputConn.TableName)).ToList();

                if(confirmation.GetSelectedOption() == ConfirmationEnum.OK)
                {
                    bool sucesso = true;
                    
                    // Every command is attempted even after one fails. Each failure shows a
                    // message and clears the success flag.
                    ddlExecutionStrings.ForEach(x => { if (dbService.ExecuteDDLCommand(x) == false) {
                            Utility.ShowInformation("Erro ao executar os comandos, verifique o Event Viewer.");
                            sucesso = false;
                        } });
                    
                    if (sucesso)
                    {
                        Utility.ShowInformation("Configurações atualizadas com sucesso.");
                    }
                    else
                    {
                        Utility.ShowInformation("Erro ao executar os comandos, verifique o Event Viewer.");
                    }
                    
                    return sucesso;

                } else if (confirmation.GetSelectedOption() == ConfirmationEnum.Export)
                {

                    // The commands are joined one per line into a single export text.
                    string ddls = string.Join(Environment.NewLine,ddlExecutionStrings);
                    SaveFileDialog fileDialog = new SaveFileDialog();
                    fileDialog.FileName = "databaseinput.sql";
                    fileDialog.Filter = "SQL-File | *.sql";

                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        using (StreamWriter outputFile = new StreamWriter(fileDialog.FileName))
                        {
                            outputFile.WriteLine(ddls);
                        }
                    }

                    Utility.ShowInformation("Comandos exportados com sucesso.");
                    // Export returns false, so the connection is not added while the table still
                    // lacks the column.
                    return false;
                }                
            }

            // Also reached when the dialog returns an option other than the three handled above.
            return true;
        }

        /// <summary>
        /// Rebuilds the rows of tbInputConnections from the config with the connection id in the
        /// first column, then clears the grid selection and the active row and cell appearance. Any
        /// exception is caught and reported with a single message.
        /// </summary>
        private void LoadInputCleaningConnections()
        {
            try
            {
                this.tbInputConnections.Rows.Clear();
                foreach (var connection in _inputCleaningConfig?.Connections)
                {
                    // Looks up the input connection for each entry to get its display name.
                    var inputConnection = _inputConnectionService.GetInputConnection((int)connection.ConnectionId);
                    this.tbInputConnections.Rows.Add(
                        new object[] { connection.ConnectionId, inputConnection.name, connection.StartTime.ToString("HH:mm"), connection.Duration, connection.RetentionDays,connection.LimitOfExclusion });
                }

                gridConnections.Selected.Rows.Clear();
                gridConnections.DisplayLayout.Override.ActiveCellAppearance.Reset();
                gridConnections.DisplayLayout.Override.ActiveRowAppearance.Reset();
            }
            catch { Utility.ShowInformation("Não foi possível carregar as conexões de entrada."); }
        }

        /// <summary>
        /// When leaving the tab with unsaved changes, answering No moves focus to the save button.
        /// With no pending changes, the main window's message is cleared instead.
        /// </summary>
        private void ultraTabPageControl11_Leave(object sender, EventArgs e)
        {
            if (!_saved)
            {
                if (Utility.ShowQuestion("As configurações de limpeza não foram salvas! Deseja continuar?", MessageBoxIcon.Warning) == DialogResult.No)
                {
                    this.btnSaveInputCleanningConfig.Focus();
                }
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        /// <summary>
        /// Same effect as InputCleaningScreenControl: copies the checkbox state and marks the
        /// settings as unsaved.
        /// </summary>
        private void chkEnableInputCleaningConfig_CheckedChanged(object sender, EventArgs e)
        {
            this._inputCleaningConfig.Active = chkEnableInputCleaningConfig.Checked;
            _saved = false;
        }

        /// <summary>
        /// Reuses the edit handler, which does not read its arguments, so passing nulls is enough.
        /// </summary>
        private void gridConnections_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            btnEditInputConnection_Click(null, null);
        }

        /// <summary>
        /// Disposes the designer components only on an explicit dispose, then lets the base control
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
