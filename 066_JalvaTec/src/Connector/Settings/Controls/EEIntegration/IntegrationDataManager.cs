/*
 * Manages the integration settings tab. It builds the tab's IntegrationControl, and its add, edit,
 * duplicate and remove actions open a dialog for the chosen integration type, save the result
 * through the integration service and then refresh the control. Add, Edit and Duplicate switch on
 * the type selected in the control and hand off to a Default or Database helper; any other type
 * falls through and nothing happens. Every action reads the control field, which only GetControl
 * sets, so GetControl must run before any action. The service is called only when the dialog
 * closes with OK, and RefreshAll runs only after that call.
 */
using System;
using Infragistics.Win.UltraWinExplorerBar;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Controls.Connection;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Connector.Settings.i18n;
using JalvaTec.Connector.Settings.Controls.Transmission.Pane;
using JalvaTec.Connector.Settings.Controls.Documents;
using JalvaTec.Connector.Settings.Controls.ConnectionMonitor;
using JalvaTec.Services.Business;
using JalvaTec.Core.Message;
using JalvaTec.Core.Service;

namespace JalvaTec.Connector.Settings.Controls.EEIntegration
{
    public class IntegrationDataManager : ITabDataManager
    {

        /// <summary>
        /// Resolved once per instance, when the manager is constructed, from the connector's
        /// service factory; the cast throws if the factory returns an object that does not
        /// implement IIntegrationService.
        /// </summary>
        private IIntegrationService service = (IIntegrationService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Integration);

        /// <summary>
        /// Null until GetControl runs. Each GetControl call replaces it with a new control, so
        /// later actions work on the most recently created one.
        /// </summary>
        private IntegrationControl control;

        /// <summary>
        /// Opens an empty dialog for the selected type. Nothing is inserted if the user cancels.
        /// </summary>
        public void AddData()
        {
            switch (control.SelectedType())
            {
                case IntegrationType.Default:
                    AddDefaultIntegration();
                    break;
                case IntegrationType.Database:
                    AddDatabaseIntegration();
                    break;
                default:
                    break;
            }
        }

        private void AddDatabaseIntegration()
        {
            // A new value object is handed to the dialog to fill in. After OK the dialog's
            // Integration property is read back rather than vo, so whatever object the dialog
            // exposes is what gets inserted.
            AbstractIntegrationVO vo = new DatabaseIntegrationVO();
            IntegrationDatabaseDialog dialog = new IntegrationDatabaseDialog();
            dialog.Integration = vo;
            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                service.InsertIntegration(dialog.Integration);
                control.RefreshAll();
            }
        }

        private void AddDefaultIntegration()
        {
            AbstractIntegrationVO vo = new DefaultIntegrationVO();
            IntegrationDefaultDialog dialog = new IntegrationDefaultDialog();
            dialog.Integration = vo;
            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                service.InsertIntegration(dialog.Integration);
                control.RefreshAll();
            }
        }

        /// <summary>
        /// Removal works on the selected item whatever its type, so it does not switch on
        /// SelectedType. With nothing selected it shows a warning and returns; otherwise it asks
        /// for confirmation and removes only on Yes.
        /// </summary>
        public void RemoveData()
        {
            AbstractIntegrationVO vo = control.SelectedIntegration();
            if (vo == null)
            {
                Utility.ShowMessageBox("Nenhuma integração selecionada. Selecionar uma integração antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowMessageBox("Deseja excluir a integração selecionada?", MessageEnum.Question) == DialogResult.Yes)
            {
                service.RemoveIntegration(vo);
                control.RefreshAll();
            }

        }

        /// <summary>
        /// The selected object is given to the dialog, and after OK whatever the dialog returns as
        /// Integration is sent to UpdateIntegration rather than InsertIntegration.
        /// </summary>
        public void EditData()
        {
            switch (control.SelectedType())
            {
                case IntegrationType.Default:
                    EditDefaultIntegration();
                    break;
                case IntegrationType.Database:
                    EditDatabaseIntegration();
                    break;
                default:
                    break;
            }
        }

        private void EditDatabaseIntegration()
        {
            AbstractIntegrationVO vo = control.SelectedIntegration();
            if (vo == null)
            {
                Utility.ShowMessageBox("Nenhuma integração selecionada. Selecionar uma integração antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            IntegrationDatabaseDialog dialog = new IntegrationDatabaseDialog();
            dialog.Integration = vo;
            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                service.UpdateIntegration(dialog.Integration);
                control.RefreshAll();
            }
        }

        private void EditDefaultIntegration()
        {
            AbstractIntegrationVO vo = control.SelectedIntegration();
            if (vo == null)
            {
                Utility.ShowMessageBox("Nenhuma integração selecionada. Selecionar uma integração antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            IntegrationDefaultDialog dialog = new IntegrationDefaultDialog();
            dialog.Integration = vo;
            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                service.UpdateIntegration(dialog.Integration);
                control.RefreshAll();
            }
        }

        /// <summary>
        /// Duplicating reuses the selected object. Its Id is set to -1 before the dialog opens, and
        /// the result goes to InsertIntegration instead of UpdateIntegration.
        /// </summary>
        public void DuplicateData()
        {
            switch (control.SelectedType())
            {
                case IntegrationType.Default:
                    DuplicateDefaultIntegration();
                    break;
                case IntegrationType.Database:
                    DuplicateDatabaseIntegration();
                    break;
                default:
                    break;
            }
        }

        private void DuplicateDatabaseIntegration()
        {
            AbstractIntegrationVO vo = control.SelectedIntegration();
            if (vo == null)
            {
                Utility.ShowMessageBox("Nenhuma integração selecionada. Selecionar uma integração antes de solicitar a edição", MessageEnum.Warning);
                return;
            }
            // Only the database path resets Token to 0; the default path leaves Token as it was on
            // the selection.
            vo.Token = 0;

            IntegrationDatabaseDialog dialog = new IntegrationDatabaseDialog();

            // These assignments change the object returned by SelectedIntegration before the
            // dialog is shown, so they have already happened even if the user then cancels.
            vo.Id = -1;
            dialog.Integration = vo;
            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                service.InsertIntegration(dialog.Integration);
                control.RefreshAll();
            }
        }

        private void DuplicateDefaultIntegration()
        {
            AbstractIntegrationVO vo = control.SelectedIntegration();
            if (vo == null)
            {
                Utility.ShowMessageBox("Nenhuma integração selecionada. Selecionar uma integração antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            IntegrationDefaultDialog dialog = new IntegrationDefaultDialog();

            // Same Id reset as the database path, with the result again going to InsertIntegration
            // on OK.
            vo.Id = -1;

            dialog.Integration = vo;
            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                service.InsertIntegration(dialog.Integration);
                control.RefreshAll();
            }
        }

        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe()
        {
            throw new NotImplementedException();
        }


        public void CreateEmissionPoint()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both parameters are ignored. A new IntegrationControl is created on every call and kept
        /// in the field for the action methods to use.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            control = new IntegrationControl();
            return control;
        }


        /// <summary>
        /// The tab title, in Portuguese like the other user-facing text in this class.
        /// </summary>
        public string Description()
        {
            return "Cadastro de Integrações";
        }


        /// <summary>
        /// Tooltip texts for the four toolbar actions this manager handles: add, duplicate, edit
        /// and remove.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Criar uma nova configuração de integração",
                Duplicate = "Duplicar a configuração de integração selecionada",
                Edit = "Editar a configuração de integração selecionada",
                Remove = "Remover a configuração de integração selecionada"
            };
        }

        /// <summary>
        /// Returns a default-constructed ActionButtonEnabled, so which buttons are enabled depends
        /// on that type's default values.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled();
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
