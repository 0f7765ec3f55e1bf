/*
 * Lists monitorable jobs in a grid and lets the user edit each job's monitoring permissions by
 * double-clicking a row. The constructor shapes the in-memory table first, then RefreshAll reloads
 * every job from the user service, keeping only names that contain the filter text, ignoring case.
 * The two selection helpers read the first selected grid row and are used both here and by the
 * owning data manager. On save, the job's stored permissions are deleted and then each permission
 * returned by the dialog is inserted again.
 */
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.User;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.User
{
    /// <summary>
    /// Controle de permissões para monitoramento dos jobs
    /// </summary>
    public partial class NFeMonitorPermissionControl : UserControl
    {
        /// <summary>
        /// Fonte de dados
        /// </summary>
        DataTable _dtJobs;

        /// <summary>
        /// Serviço de usuário
        /// </summary>
        IUserService _userService = (IUserService)ConnectorMain.Instance.Factory.GetService(ServiceConst.User);

        public NFeMonitorPermissionControl()
        {
            InitializeComponent();
            // CreateDataTable must run before RefreshAll, because RefreshAll clears and fills
            // _dtJobs and would find no table otherwise.
            CreateDataTable();
            RefreshAll();

            this.permissionGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        /// <summary>
        /// Cria estrutura de dados
        /// </summary>
        private void CreateDataTable()
        {
            // The column names ID, Name and Kind match the grid band columns set in the designer,
            // so the captions and widths apply when the table is bound.
            _dtJobs = new DataTable();
            _dtJobs.Columns.Add("ID", typeof(int));
            _dtJobs.Columns.Add("Name", typeof(string));
            _dtJobs.Columns.Add("Kind", typeof(string));
        }

        /// <summary>
        /// Carrega e atualiza os registros do grid
        /// </summary>
        internal void RefreshAll()
        {
            // Clear removes the rows but keeps the columns, so the grid layout survives each
            // reload.
            _dtJobs.Clear();

            foreach (DataRow row in _userService.FindAllMonitorJobs().Tables[0].Rows)
            {
                string jobName = row["name"].ToString();

                // Both sides are lowered before Contains, so the filter "nf" keeps a job named
                // "Emissao NFe"; an empty filter keeps every job.
                if (string.IsNullOrEmpty(this.txtFilterRegisters.Text) || jobName.ToLower().Contains(this.txtFilterRegisters.Text.ToLower()))
                {
                    // KIND is stored as a number and shown by its enum member name; a number with
                    // no matching member is shown as digits.
                    JalvaTec.eForms.VO.Job.TorrelioJobType jobType = (eForms.VO.Job.TorrelioJobType)Convert.ToInt16(row["KIND"]);
                    _dtJobs.Rows.Add(Convert.ToInt32(row["ID"]), jobName, jobType.ToString());
                }
            }

            this.permissionGrid.DataSource = _dtJobs;
        }

        /// <summary>
        /// Retorna id do TORRELIOJob selecionado
        /// </summary>
        /// <returns></returns>
        internal int SelectedTORRELIOJobID()
        {
            // Returns 0 when no row is selected; callers treat 0 as no job chosen.
            if (this.permissionGrid.Selected.Rows.Count > 0)
            {
                if (this.permissionGrid.Selected.Rows[0].Cells == null) return 0;
                return Convert.ToInt32(this.permissionGrid.Selected.Rows[0].Cells["ID"].Value);
            }

            return 0;
        }

        /// <summary>
        /// Retorna nome do job selecionado
        /// </summary>
        /// <returns></returns>
        internal string SelectedTORRELIOJobName()
        {
            if (this.permissionGrid.Selected.Rows.Count > 0)
            {
                // The name is read from the same first selected row as the ID, so both helpers
                // refer to the same job.
                return this.permissionGrid.Selected.Rows[0].Cells["Name"].Value.ToString();
            }

            // An empty name means no row is selected.
            return string.Empty;
        }

        /// <summary>
        /// Abertura da tela de seleção de permissões do usuário
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void permissionGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int torrelioJobID = SelectedTORRELIOJobID();

            // A double-click with no row selected gets 0 here and does nothing.
            if (torrelioJobID != 0)
            {
                DataSet dsPermissions = _userService.FindJobNFePermissions(torrelioJobID);

                //Recupera as permissões existentes
                List<NFeMonitorPermission> list = BuildNFeMonitorPermissionList(dsPermissions, torrelioJobID);

                //Abre a tela passando as permissões
                NFeMonitorPermissionDialog permissionDialog = new NFeMonitorPermissionDialog(torrelioJobID, list);
                permissionDialog.TorrelioJobName = this.SelectedTORRELIOJobName();
                // Stored permissions change only on OK; cancelling leaves them as they were.
                if (permissionDialog.ShowDialog() == DialogResult.OK)
                {
                    //Primeiro deleta as permissões existentes
                    _userService.DeleteJobMonitoringPermissions(torrelioJobID);

                    foreach (NFeMonitorPermission permission in permissionDialog.GetPermissions())
                    {
                        // The job ID is set on every returned permission, so each insert goes to
                        // this job.
                        permission.TorrelioJobID = torrelioJobID;
                        _userService.InsertNFeMonitorPermission(permission);
                        this.RefreshAll();
                    }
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

            foreach (DataRow row in dsPermissions.Tables[0].Rows)
            {
                NFeMonitorPermission permission = new NFeMonitorPermission();
                // Only a DENIED value of 1 marks the permission as denied; any other value allows.
                permission.Denied = Convert.ToInt32(row["DENIED"]) == 1;
                permission.TorrelioJobID = jobID;

                //Recupera usuário e/ou perfil
                permission.UserComponent = _userService.FindUser(Convert.ToInt32(row["USERID"]));

                // The profile is optional; when PROFILEID is null only the user is set on the
                // permission.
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
        /// Executa a pesquisa no parâmetro informado
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            // Each change to the filter text reloads all jobs from the service before filtering
            // again.
            this.RefreshAll();
        }
    }
}
