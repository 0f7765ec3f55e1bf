/*
 * Implements the user, group and profile tab for the settings window's toolbar actions, working
 * through the grid control created by GetControl and the user and printer services taken from the
 * application factory. GetControl must run before any action, because every action reads or
 * refreshes _control. Edit, remove and duplicate start from _control.Selected(), which loads a
 * fresh UserComponent from the service, and each refuses to act on the account named nddmaster.
 * Add and duplicate rebuild the whole grid after saving. Edit and remove only touch the selected
 * row.
 */
using System;
using System.Linq;
using JalvaTec.Services.Business.User;
using JalvaTec.eForms.Services.Business.User;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO;

namespace JalvaTec.Connector.Settings.Controls.User
{
    class UserDataManager : ITabDataManager
    {
        /// <summary>
        /// Assigned only in GetControl; each call replaces it with a new control.
        /// </summary>
        private UserGroupAndProfileControl _control;
        /// <summary>
        /// Both services are resolved once, when the manager is created, from the factory on the
        /// shared ConnectorMain instance.
        /// </summary>
        private IUserService _service = (IUserService)Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.User);
        private Services.Business.Printer.IPrinterService _printerService = (Services.Business.Printer.IPrinterService)Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.Printer);

        public void AddData()
        {
            // The dialog starts with a blank EndUserVO, so a new entry is a user unless the dialog
            // changes the component or its kind.
            UserGroupAndProfileDialog dialog = new UserGroupAndProfileDialog();
            dialog.UserComponent = new EndUserVO();
            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                _service.InsertUser(dialog.UserComponent);

                // Printer linking runs only after InsertUser, and it uses the component's ID as it
                // stands after that call.
                if (dialog.UserComponent.Kind == UserComponentKindEnum.User)
                {
                    int printerId = ((EndUserVO)dialog.UserComponent).PrinterId;
                    // A PrinterId of zero or less means no printer was chosen, so no printer key
                    // is written.
                    if (printerId > 0)
                    {
                        _printerService.InsertPrinterKeyByUserId(printerId, dialog.UserComponent.ID);
                    }
                }

                // Reloads every row so the new entry shows up under the current name filter.
                _control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            var selected = _control.Selected();
            if (selected == null)
            {
                Utility.ShowError("Nenhum usuário/grupo/perfil selecionado. Selecionar um usuário/grupo/perfil antes de solicitar a exclusão");
                return;
            }

            // This name check matches case and exact spelling only.
            if (selected.Name == "nddmaster")
            {
                Utility.ShowError("Não é possível excluir o usuário nddmaster");
                return;
            }

            if (Utility.ShowQuestion("Deseja remover o usuário/grupo/perfil selecionado?") == DialogResult.Yes)
            {
                try
                {
                    // If DeleteUser throws a BusinessException, _control.Delete is skipped and the
                    // row stays in the grid.
                    _service.DeleteUser(selected.ID);
                    _control.Delete();
                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }                
            }
        }

        public void EditData()
        {
            var selected = _control.Selected();
            if (selected == null)
            {
                Utility.ShowError("Nenhum usuário/grupo/perfil selecionado. Selecionar um usuário/grupo/perfil antes de solicitar a edição");
                return;
            }

            if (selected.Name == "nddmaster")
            {
                Utility.ShowError("Não é possível editar as informações do usuário nddmaster");
                return;
            }

            UserGroupAndProfileDialog dialog = new UserGroupAndProfileDialog();
            dialog.UserComponent = selected;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // UpdateUser receives the same instance that was handed to the dialog, together
                // with the dialog's DeleteColdProfiles choice.
                _service.UpdateUser(selected, dialog.DeleteColdProfiles);
                // Writes the name back into the selected grid row instead of reloading the list.
                _control.Select(selected);
            }
        }

        public void DuplicateData()
        {
            var selected = _control.Selected();
            if (selected == null)
            {
                Utility.ShowError("Nenhum usuário/grupo/perfil selecionado. Selecionar um usuário/grupo/perfil antes de solicitar a duplicação");
                return;
            }

            if (selected.Name == "nddmaster")
            {
                Utility.ShowError("Não é possível duplicar o usuário nddmaster");
                return;
            }

            // The ID is reset on the copy loaded by Selected(); the grid row is not changed. For a
            // group, the copy also carries the members loaded by Selected().
            selected.ID = -1;

            UserGroupAndProfileDialog dialog = new UserGroupAndProfileDialog();
            dialog.UserComponent = selected;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The copy is saved as a new record, and the grid is then reloaded to show it.
                _service.InsertUser(dialog.UserComponent);

                _control.RefreshAll();
            }
        }

        public void UpdateFormsData()
        {

        }

        public void ConvertCTe()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CreateEmissionPoint()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public UserControl GetControl(Controls.Connection.OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // The type and coldConpiledConnection arguments are ignored; a new control is built on
            // every call.
            _control = new UserGroupAndProfileControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastro de Usuários/Grupos/Perfis";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Adicionar um novo usuário/grupo/perfil",
                Edit = "Editar usuário/grupo/perfil selecionado",
                Remove = "Remover usuário/grupo/perfil selecionado",
                Duplicate = "Duplicar usuário/grupo/perfil selecionado",
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled()
            {
                Add = true,
                Edit = true,
                Remove = true,
                Duplicate = true
            };
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
