/*
 * Provides the tab that edits which users may or may not use an e-mail account. Only the edit
 * action is supported. It reads the account selected in the control and loads its permission rows
 * from the user service into UserEmailAccountPermissionVO objects for the dialog. When the dialog
 * is confirmed, it replaces every stored permission for that account with the dialog's list. As in
 * the other tab managers, GetControl must run before EditData, since EditData reads _control.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Controls.Connection;
using System.Windows.Forms;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Business.Email;

namespace JalvaTec.Connector.Settings.Controls.User
{
    class UserEmailAccountPermissionDataManager : ITabDataManager
    {

        private UserEmailAccountPermissionControl _control;

        /// <summary>
        /// Resolved once, when the manager is created, from the factory on the shared ConnectorMain
        /// instance.
        /// </summary>
        private IUserService _userService = (IUserService)Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.User);

        #region ITabDataManager Members

        public void AddData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void EditData()
        {

            UserEmailAccountPermissionDialog dialog = new UserEmailAccountPermissionDialog();

            // Without a selected account the method stops here and stores nothing.
            EmailAccountVO emailAccountVO = _control.GetSelectedEmailAccount();
            if (emailAccountVO == null)
            {
                Utility.ShowError("Nenhuma conta de e-mail selecionada. Para editar é necessário ter uma conta selecionada");
                return;
            }

            dialog.Email = emailAccountVO.Email;

            // Buscando as permissões digitalizadas para essa conta de e-mail e preenchendo na janela de edição de permissões-
            DataSet dsPermissions = _userService.FindUserEmailAccountPermissions(emailAccountVO.Id);
            List<UserEmailAccountPermissionVO> emailPermissions = BuildEmailPermissionList(dsPermissions, emailAccountVO);
            dialog.EmailPermissions = emailPermissions;

            // Nothing is deleted or written unless the dialog returns OK.
            if (dialog.ShowDialog() == DialogResult.OK)
            {

                // Deletando as permissões na conta de e-mail, para em seguida inserir todas permissões que estavam na lista da janela de edição. 
                // Se a lista estiver vazia, todas as permissões serão deletadas
                _userService.DeleteUserEmailAccountPermissions(emailAccountVO.Id);

                // Deletion runs before insertion, so the account ends with exactly the permissions
                // listed in the dialog.
                foreach (UserEmailAccountPermissionVO permission in dialog.EmailPermissions)
                {
                    // Each entry is pointed at the selected account before insert, whatever
                    // account the dialog entry held.
                    permission.EmailAccount = emailAccountVO;
                    _userService.InsertUserEmailAccountPermission(permission);
                }

            }
        }

        /// <summary>
        /// Converts the first table of the permission DataSet into a list, one entry per row. An
        /// empty table gives an empty list.
        /// </summary>
        private List<UserEmailAccountPermissionVO> BuildEmailPermissionList(DataSet dsPermissions, EmailAccountVO emailAccount)
        {
            List<UserEmailAccountPermissionVO> emailPermissionsList = new List<UserEmailAccountPermissionVO>();

            foreach (DataRow dr in dsPermissions.Tables[0].Rows)
            {
                UserEmailAccountPermissionVO emailPermission = new UserEmailAccountPermissionVO();

                // Only the value 1 marks a denial. Example: a row with DENIED=1 and USERID=7 gives
                // Denied=true and User=FindUser(7), while DENIED=0 gives Denied=false.
                emailPermission.Denied = Convert.ToInt32(dr["DENIED"]) == 1;
                emailPermission.EmailAccount = emailAccount;
                // The user service is called once for every row to load the full user.
                emailPermission.User = _userService.FindUser(Convert.ToInt32(dr["USERID"]));

                emailPermissionsList.Add(emailPermission);

            }

            return emailPermissionsList;
        }

        public void DuplicateData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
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
            _control = new UserEmailAccountPermissionControl();
            return _control;
        }

        public string Description()
        {
            return "Configuração das permissões para contas de e-mail";
        }

        public MainToolTipMessage GetToolTipMessage()
        {

            return new MainToolTipMessage()
            {                
                Edit = "Editar Permissões"                
            };
        }

        /// <summary>
        /// Only Edit is enabled, which matches the only action this manager implements.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled()
            {
                Add = false,
                Edit = true,
                Remove = false,
                Duplicate = false
            };

        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
