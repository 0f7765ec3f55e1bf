/*
 * Drives the authentication tab's toolbar: it creates the AuthenticationControl and carries out
 * add, duplicate, edit and remove against the authentication service, then updates that control.
 * GetControl must run before any command, because every command works through the control it
 * stores. Add, duplicate and edit first check the Okta configuration, and when Okta authentication
 * is enabled they only show a warning. Inserts reload the whole list, while edits and removals
 * patch the selected grid row.
 */
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.VO.Authentication;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.Config;

namespace JalvaTec.eForms.Connector.Settings.Controls.User
{
    public class AuthenticationDataManager : ITabDataManager
    {
        /// <summary>
        /// Both services are resolved when the manager is constructed, so the connector's factory
        /// must already be available then.
        /// </summary>
        private readonly IAuthenticationService _service = (IAuthenticationService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Authentication);

        private readonly IConfigService _configService = (IConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);

        /// <summary>
        /// Replaced by each GetControl call, so commands act on the latest control returned.
        /// </summary>
        private AuthenticationControl _control;

        public void AddData()
        {
            if (VerifyOkta())
            {
                var FrmAuthentication = new AuthenticationDialog();
                // A new, empty record is handed to the dialog, and whatever the dialog leaves in
                // AuthenticationVO is inserted.
                FrmAuthentication.AuthenticationVO = new AuthenticationVO();
                if (FrmAuthentication.ShowDialog(_control) == DialogResult.OK)
                {
                    _service.InsertAuthentication(FrmAuthentication.AuthenticationVO);
                    // A full reload is needed because the new record has no row in the grid yet.
                    _control.RefreshAll();
                }
            }
        }

        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new AuthenticationControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastro de Autenticação";
        }

        public void DuplicateData()
        {
            if (VerifyOkta())
            {
                var authentication = _control.Selected();
                if (authentication == null)
                {
                    Utility.ShowMessageBox("Nenhuma Autenticação selecionada. Selecione uma Autenticação antes de solicitar a duplicação", MessageEnum.Warning);
                    return;
                }
                var FrmAuthentication = new AuthenticationDialog();
                // The copy fetched by Selected gets Id -1 before it goes to the dialog and to
                // InsertAuthentication. It is inserted rather than updated, then the list is
                // reloaded.
                authentication.Id = -1;
                FrmAuthentication.AuthenticationVO = authentication;
                if (FrmAuthentication.ShowDialog(_control) == DialogResult.OK)
                {
                    _service.InsertAuthentication(FrmAuthentication.AuthenticationVO);

                    _control.RefreshAll();
                    ConnectorMain.Instance.ShowMessage();
                }
            }
        }

        public void EditData()
        {
            if (VerifyOkta())
            {
                var authentication = _control.Selected();
                if (authentication == null)
                {
                    Utility.ShowMessageBox("Nenhuma Autenticação selecionada. Selecione uma Autenticação antes de solicitar a edição", MessageEnum.Warning);
                    return;
                }

                var FrmAuthentication = new AuthenticationDialog
                {
                    AuthenticationVO = authentication,
                };

                if (FrmAuthentication.ShowDialog(_control) == DialogResult.OK)
                {
                    // Saves the object that was handed to the dialog, then Select writes its new
                    // values into the selected row. The same path runs on a grid double-click in
                    // AuthenticationControl.
                    _service.UpdateAuthentication(authentication);
                    _control.Select(authentication);
                    ConnectorMain.Instance.ShowMessage();
                }
            }
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Returns a default-constructed instance, and no button flags are set here.
            return new ActionButtonEnabled();
        }

        /// <summary>
        /// Same effect as the other overload: a fresh control is created and stored.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type = OutputConnectionEnum.None)
        {
            _control = new AuthenticationControl();
            return _control;
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            // Tooltip texts for the four toolbar commands of this tab.
            return new MainToolTipMessage
            {
                Add = "Criar uma nova Autenticação",
                Duplicate = "Duplicar a Autenticação selecionada",
                Edit = "Editar a Autenticação selecionada",
                Remove = "Remover a Autenticação selecionada"
            };
        }


        public void RemoveData()
        {
            // Runs without the Okta check that the other commands perform.
            var authentication = _control.Selected();
            if (authentication == null)
            {
                Utility.ShowMessageBox("Nenhuma Autenticação selecionada. Selecione uma Autenticação antes de solicitar a exclusão.", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover a Autenticação selecionado?") == DialogResult.Yes)
            {
                try
                {
                    // The stored record is deleted first, and the grid row is dropped only if that
                    // succeeds. A BusinessException leaves the row in place and shows its message,
                    // while any other exception propagates.
                    _service.DeleteAuthentication(authentication.Id);
                    _control.Delete();
                }
                catch (JalvaTec.eForms.VO.BusinessException ee)
                {
                    Utility.ShowMessageBox(ee.Message, MessageEnum.Error);
                }
            }
        }

        public void ConvertCTe()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void SyncConnnectorInstances()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void UpdateFormsData()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void CreateEmissionPoint()
        {
            throw new System.NotSupportedException();
        }

        private bool VerifyOkta()
        {
            // Same check as in AuthenticationControl: a missing Okta config allows the action, and
            // an enabled one blocks it with a warning.
            var okta = _configService.GetConfig<ConfigOktaVO>(ParametersType.ParametersOkta);
            if (okta != null && okta.UseOkta)
            {
                Utility.ShowMessageBox("Não é possível realizar a ação pois a autenticação com OKTA está habilitada", MessageEnum.Warning);
                return false;
            }

            return true;
        }
    }
}
