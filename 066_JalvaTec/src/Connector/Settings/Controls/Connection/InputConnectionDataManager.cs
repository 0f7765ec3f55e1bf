/*
 * Backs the input-connection tab of the settings screen by building an InputConnectionControl in
 * GetControl and routing add, edit, remove and duplicate to file, spool or database handlers,
 * chosen by the type the control reports as selected. Each handler reads the selected entry from
 * the control and shows a modal dialog or a confirmation. It then persists the change through the
 * input connection service and refreshes, deletes from or reselects in the control. GetControl
 * must run before any action method, because the actions dereference the control field it sets.
 * Removing a database connection also strips it from the input-cleaning task configuration.
 */
using System;
using System.Linq;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Connection.InputConnection;
using System.Windows.Forms;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Device;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.eForms.Services.Business.TaskRunner;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    class InputConnectionDataManager : ITabDataManager
    {
        /// <summary>
        /// Null until GetControl runs. Each GetControl call replaces it with a fresh control, so
        /// every action works on the control returned last.
        /// </summary>
        private InputConnectionControl control = null;
        /// <summary>
        /// Resolved once, when the manager is constructed, from the connector's factory; the cast
        /// throws InvalidCastException if the factory returns a different service type.
        /// </summary>
        private IInputConnectionService service = (IInputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.InputConnection);

        #region ITabDataManager Members

        public void AddData()
        {
            // The type selected in the control picks the handler; any other value reaches the
            // default branch and nothing happens.
            switch (control.ConnectionSelected())
            {
                case (InputConnectionType.FileInput):
                    AddFileConnection();
                    break;
                case (InputConnectionType.SpoolInput):
                    AddSpoolConnection();
                    break;
                case (InputConnectionType.DataBaseInput):
                    AddDatabaseConnection();
                    break;
                default:
                    break;
            }
        }

        private void AddDatabaseConnection()
        {
            // A blank database VO is handed to the dedicated database dialog. File and spool
            // instead share InputConnectionDialog, which is told the type in its constructor.
            InputConnectionVO inputConnectionVO = new DataBaseInputConnectionVO();
            InputConnectionDatabaseDialog dlg = new InputConnectionDatabaseDialog();
            dlg.InputConnection = inputConnectionVO;
            if (dlg.ShowDialog(control) == DialogResult.OK)
            {
                // Only an OK result stores anything. The inserted object is whatever the dialog
                // exposes afterwards, and the whole list is rebuilt with RefreshAll instead of
                // selecting one row.
                service.InsertInputConnection(dlg.InputConnection);
                control.RefreshAll();
            }
        }

        private void AddSpoolConnection()
        {
            InputConnectionVO inputConnectionVO = new SpoolInputConnectionVO();
            InputConnectionDialog dlg = new InputConnectionDialog(InputConnectionType.SpoolInput);
            dlg.InputConnection = inputConnectionVO;
            if (dlg.ShowDialog(control) == DialogResult.OK)
            {
                service.InsertInputConnection(dlg.InputConnection);
                control.RefreshAll();
            }
        }

        private void AddFileConnection()
        {
            InputConnectionVO inputConnectionVO = new FileInputConnectionVO();
            InputConnectionDialog dlg = new InputConnectionDialog(InputConnectionType.FileInput);
            dlg.InputConnection = inputConnectionVO;
            if (dlg.ShowDialog(control) == DialogResult.OK)
            {
                service.InsertInputConnection(dlg.InputConnection);
                control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            // Same dispatch as AddData; the handler reads the selected entry of that type itself.
            switch (control.ConnectionSelected())
            {
                case (InputConnectionType.FileInput):
                    RemoveFileConnection();
                    break;
                case (InputConnectionType.SpoolInput):
                    RemoveSpoolConnection();
                    break;
                case (InputConnectionType.DataBaseInput):
                    RemoveDatabaseConnection();
                    break;
                default:
                    break;
            }
        }

        private void RemoveDatabaseConnection()
        {
            InputConnectionVO inputConnection = control.SelectedConnection(InputConnectionType.DataBaseInput);

            // Comes from ConnectorServiceFactory.Instance, not the factory used for the service
            // field, and is fetched before the selection is checked.
            var taskRunnerService = (ITaskRunnerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TaskRunnerService);

            // With nothing selected the user is warned and neither the service nor the task
            // configuration is touched.
            if (inputConnection == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowMessageBox("Deseja excluir a conexão de entrada selecionada?", MessageEnum.Question) == DialogResult.Yes)
            {
                try
                {
                    // The service takes an array of ids, so the single id is wrapped in a
                    // one-element array. The removal happens before control.Delete, so a
                    // BusinessException from the service leaves the list unchanged.
                    service.RemoveInputConnections(new int[] { inputConnection.id });
                    control.Delete(InputConnectionType.DataBaseInput);

                    //Remove conexão do limpador de conexões
                    var cleaningConnectionTask = taskRunnerService.GetTaskByType<InputCleaningTaskVO>(TaskRunnerTypeEnum.InputCleaning);
                    // When no input-cleaning task exists, only the connection itself is removed.
                    if (cleaningConnectionTask != null)
                    {
                        // RemoveAll drops every entry whose ConnectionId matches, so repeated
                        // references to the same connection all go.
                        cleaningConnectionTask.Connections.RemoveAll(x => x.ConnectionId == inputConnection.id );

                        // Runs whenever the task exists, even if RemoveAll matched nothing.
                        taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.InputCleaning, cleaningConnectionTask, true); //Atualiza config e cliente
                    }
                }
                catch (eForms.VO.BusinessException ex)
                {
                    // A BusinessException thrown by the task-runner calls is caught here too, but
                    // by then the connection is already removed from the service and deleted from
                    // the control.
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }

            }
        }

        private void RemoveSpoolConnection()
        {
            // Same flow as the database removal but with no input-cleaning cleanup.
            InputConnectionVO inputConnection = control.SelectedConnection(InputConnectionType.SpoolInput);
            if (inputConnection == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }
            if (Utility.ShowMessageBox("Deseja excluir a conexão de entrada selecionada?", MessageEnum.Question) == DialogResult.Yes)
            {
                try
                {
                    service.RemoveInputConnections(new int[] { inputConnection.id });
                    control.Delete(InputConnectionType.SpoolInput);
                }
                catch (eForms.VO.BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }

            }
        }

        private void RemoveFileConnection()
        {
            InputConnectionVO inputConnection = control.SelectedConnection(InputConnectionType.FileInput);
            if (inputConnection == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }
            if (Utility.ShowMessageBox("Deseja excluir a conexão de entrada selecionada?", MessageEnum.Question) == DialogResult.Yes)
            {
                try
                {
                    service.RemoveInputConnections(new int[] { inputConnection.id});
                    control.Delete(InputConnectionType.FileInput);
                }
                catch (eForms.VO.BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }

            }
        }

        public void EditData()
        {
            switch (control.ConnectionSelected())
            {
                case (InputConnectionType.FileInput):
                    EditFileConnection();
                    break;
                case (InputConnectionType.SpoolInput):
                    EditSpoolConnection();
                    break;
                case (InputConnectionType.DataBaseInput):
                    EditDatabaseConnection();
                    break;
                default:
                    break;
            }
        }

        private void EditDatabaseConnection()
        {
            // The dialog receives the selected object itself, not a copy.
            InputConnectionVO inputConnection = control.SelectedConnection(InputConnectionType.DataBaseInput);
            if (inputConnection == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão antes de solicitar a edição", MessageEnum.Warning);
                return;
            }
            InputConnectionDatabaseDialog dlg = new InputConnectionDatabaseDialog();
            dlg.InputConnection = inputConnection;
            if (dlg.ShowDialog(control) == DialogResult.OK)
            {
                // The update persists the dialog's InputConnection, and the original reference is
                // then reselected so the edited row stays highlighted.
                service.UpdateInputConnection(dlg.InputConnection);
                control.Select(inputConnection);
            }
        }

        private void EditSpoolConnection()
        {
            // Spool edit mirrors the database edit but uses the shared dialog in spool mode.
            InputConnectionVO inputConnection = control.SelectedConnection(InputConnectionType.SpoolInput);
            if (inputConnection == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão antes de solicitar a edição", MessageEnum.Warning);
                return;
            }
            InputConnectionDialog dlg = new InputConnectionDialog(InputConnectionType.SpoolInput);
            dlg.InputConnection = inputConnection;
            if (dlg.ShowDialog(control) == DialogResult.OK)
            {
                service.UpdateInputConnection(dlg.InputConnection);
                control.Select(inputConnection);
            }
        }

        private void EditFileConnection()
        {
            // File edit follows the same steps with the shared dialog in file mode.
            InputConnectionVO inputConnection = control.SelectedConnection(InputConnectionType.FileInput);
            if (inputConnection == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão antes de solicitar a edição", MessageEnum.Warning);
                return;
            }
            InputConnectionDialog dlg = new InputConnectionDialog(InputConnectionType.FileInput);
            dlg.InputConnection = inputConnection;
            if (dlg.ShowDialog(control) == DialogResult.OK)
            {
                service.UpdateInputConnection(dlg.InputConnection);
                control.Select(inputConnection);
            }
        }

        public void DuplicateData()
        {
            // Only database connections can be duplicated; for file or spool the user just gets an
            // information message.
            if (this.control.ConnectionSelected() == InputConnectionType.DataBaseInput)
            {
                this.DuplicateDatabaseConnection();
            }
            else
            {
                Utility.ShowInformation("Tipo de conexão não possui duplicação implementada");
            }
        }

        private void DuplicateDatabaseConnection()
        {
            InputConnectionVO input = this.control.SelectedConnection(InputConnectionType.DataBaseInput);

            if (input == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            // The selected object is changed in place rather than copied. Its id and name are set
            // to the InitField values before it is offered in the dialog as a new entry.
            input.id = eForms.VO.Util.InitField.iNumberOpt;
            input.name = eForms.VO.Util.InitField.iTextOpt;

            InputConnectionDatabaseDialog databaseDialog = new InputConnectionDatabaseDialog
            {
                InputConnection = input
            };
            if (databaseDialog.ShowDialog(this.control) == DialogResult.OK)
            {
                // This inserts the local input object rather than databaseDialog.InputConnection,
                // unlike the add handlers, and then rebuilds the list.
                service.InsertInputConnection(input);
                this.control.RefreshAll();
            }
        }

        /// <summary>
        /// Interface member with no work for this tab; ConvertCTe and CreateEmissionPoint below are
        /// empty as well.
        /// </summary>
        public void UpdateFormsData()
        {

        }

        public void ConvertCTe()
        {
        }

        public void CreateEmissionPoint()
        {
        }

        /// <summary>
        /// Both parameters are ignored; every call builds a new InputConnectionControl(true, 0) and
        /// stores it in the control field used by the action methods.
        /// </summary>
        public System.Windows.Forms.UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            control = new InputConnectionControl(true, 0);
            return control;
        }

        public string Description()
        {
            return "Cadastro de conexões de entrada";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            // One tooltip text for each of the four toolbar actions this manager handles.
            return new MainToolTipMessage()
            {
                Add = "Criar uma nova conexão de entrada",
                Duplicate = "Duplicar a conexão de entrada selecionada",
                Edit = "Editar a conexão de entrada selecionada",
                Remove = "Remover a conexão de entrada selecionada"
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Only Duplicate is set explicitly, matching DuplicateData; the other flags keep the
            // defaults of ActionButtonEnabled.
            return new ActionButtonEnabled()
            {
                Duplicate = true
            };
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
