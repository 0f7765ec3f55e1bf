using JalvaTec.Connector.Settings.Controls.User;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.User;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Gerenciador de dados para as permissões de monitoramento dos Jobs
    /// </summary>
    class NFeMonitorPermissionDataManager : ITabDataManager
    {
        /// <summary>
        /// Controle
        /// </summary>
        NFeMonitorPermissionControl _control;

        /// <summary>
        /// Serviço de usuário
        /// </summary>
        IUserService _userService = (IUserService)ConnectorMain.Instance.Factory.GetService(ServiceConst.User);

        /// <summary>
        /// Adicionar não suportado
        /// </summary>
        public void AddData()
        {
            // Adding is switched off through GetActionButtonEnabled, so this should not be reached
            // from the toolbar buttons.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Deletar não suportado
        /// </summary>
        public void RemoveData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Descrição da atividade
        /// </summary>
        /// <returns></returns>
        public string Description()
        {
            return "Configuração das permissões para o e-Monitor";
        }

        /// <summary>
        /// Edita as configurações selecionadas
        /// </summary>
        public void EditData()
        {
            //Verifica se há um job selecionado
            int torrelioJobID = _control.SelectedTORRELIOJobID();

            // Uses the 0 returned for "no selection"; a negative ID is also rejected here.
            if (torrelioJobID <= 0)
            {
                Utility.ShowError("Nenhum TORRELIOJob selecionado. Para editar é necessário ter um TORRELIOJob selecionado");
                return;
            }

            DataSet dsPermissions = _userService.FindJobNFePermissions(torrelioJobID);

            //Recupera as permissões existentes
            List<NFeMonitorPermission> list = BuildNFeMonitorPermissionList(dsPermissions, torrelioJobID);

            //Abre a tela passando as permissões
            NFeMonitorPermissionDialog permissionDialog = new NFeMonitorPermissionDialog(torrelioJobID, list);
            permissionDialog.TorrelioJobName = this._control.SelectedTORRELIOJobName();
            // Unlike the double-click path in the control, the grid is not reloaded after the
            // save.
            if (permissionDialog.ShowDialog() == DialogResult.OK)
            {
                //Primeiro deleta as permissões existentes
                _userService.DeleteJobMonitoringPermissions(torrelioJobID);

                // Delete-then-insert replaces the whole rule set. If an insert fails partway, the
                // rules already deleted are not restored here.
                foreach (NFeMonitorPermission permission in permissionDialog.GetPermissions())
                {
                    permission.TorrelioJobID = torrelioJobID;
                    _userService.InsertNFeMonitorPermission(permission);                 
                }
            }
        }

        /// <summary>
        /// Constroi lista de permissões para o NDDjob
        /// </summary>
        /// <param name="dsPermissions"></param>
        /// <param name="jobID"></param>
        /// <returns></returns>
        private List<NFeMonitorPermission> BuildNFeMonitorPermissionList(DataSet dsPermissions, int jobID)
        {
            List<NFeMonitorPermission> list = new List<NFeMonitorPermission>();

            // Same conversion as in the control: DENIED == 1 means denied, a null PROFILEID means
            // the rule has no profile, and each row costs one user lookup.
            foreach (DataRow row in dsPermissions.Tables[0].Rows)
            {
                NFeMonitorPermission permission = new NFeMonitorPermission();
                permission.Denied = Convert.ToInt32(row["DENIED"]) == 1;
                permission.TorrelioJobID = jobID;

                //Recupera usuário e/ou perfil
                permission.UserComponent = _userService.FindUser(Convert.ToInt32(row["USERID"]));

                if (row["PROFILEID"] != DBNull.Value)
                {
                    UserProfileVO profile = new UserProfileVO();
                    profile.ID = Convert.ToInt32(row["PROFILEID"]);
                    profile.Name = row["PROFILENAME"].ToString();

                    permission.Profile = profile;
                }

                list.Add(permission);
            }

            return list;
        }

        /// <summary>
        /// Duplicar não suportado
        /// </summary>
        public void DuplicateData()
        {
            throw new Exception("The method or operation is not implemented.");
        }        

        /// <summary>
        /// Não implementado
        /// </summary>
        public void UpdateFormsData()
        {
        }

        /// <summary>
        /// Não implementado
        /// </summary>
        public void ConvertCTe()
        {
        }

        /// <summary>
        /// Não implementado
        /// </summary>
        public void CreateEmissionPoint()
        {
        }

        /// <summary>
        /// Retorna controle
        /// </summary>
        /// <param name="type"></param>
        /// <param name="coldConpiledConnection"></param>
        /// <returns></returns>
        public UserControl GetControl(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // A new control is created on each call and kept in _control. EditData reads the
            // selection from it, so GetControl must run before EditData.
            _control = new NFeMonitorPermissionControl();
            return _control;
        }

        /// <summary>
        /// Mensagem nos botões
        /// </summary>
        /// <returns></returns>
        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage { Edit = "Editar Permissões" };
        }

        /// <summary>
        /// Habilita botões
        /// </summary>
        /// <returns></returns>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Only Edit is enabled, which matches AddData, RemoveData and DuplicateData throwing.
            return new ActionButtonEnabled { Add = false, Edit = true, Remove = false, Duplicate = false };
        }

        /// <summary>
        /// Não implementado
        /// </summary>
        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
