/*
 * Shows the email accounts from the email service in a grid, filtered by the text typed in the
 * filter box, and hands the selected rows to callers as account objects looked up again by id. The
 * constructor loads the grid at once, and each change to the filter text reloads the whole list
 * from the service. When the control sits on MainForm, a double click opens a permission dialog
 * filled with the account's stored user permissions. On OK, the account's stored permissions are
 * deleted and replaced by the dialog's list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.User;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.Connector.Settings.Controls.User
{
    public partial class UserEmailAccountPermissionControl : UserControl
    {
        /// <summary>
        /// Serviço para obtenção de servidores de e-mail
        /// </summary>
        private IEmailService _service;

        /// <summary>
        /// Serviço para obtenção das permissões no EmailAccount
        /// </summary>
        private IUserService _userService = (IUserService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.User);

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public UserEmailAccountPermissionControl()
        {
            InitializeComponent();
            // The email service must be set before RefreshAll, which uses it on the next line;
            // _userService is already set because field initializers run before this body.
            _service = (IEmailService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.Email);
            RefreshAll();
            emailAccountGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        /// <summary>
        /// Atualiza o grid com a lista de e-mails
        /// </summary>
        internal void RefreshAll()
        {
            // Each refresh, including each edit of the filter text, fetches the full account list
            // again; the filter is applied locally below.
            var lst = _service.FindAllEmailAccounts();

            // Clone copies only the schema, giving an empty table with the same columns to receive
            // the matching rows.
            var rs = lst.Clone();

            foreach (DataRow dr in lst.Tables[0].Rows)
            {
                var email = (string)dr["email"];
                // An empty filter keeps every row; otherwise the match is a case-insensitive
                // substring, so a filter of "Sales" keeps an address containing "sales".
                if (string.IsNullOrEmpty(txtFilterRegisters.Text) || email.ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                {
                    var nRow = rs.Tables[0].NewRow();
                    // Values are copied into a new row because a DataRow that belongs to one table
                    // cannot be added to another.
                    nRow.ItemArray = dr.ItemArray;
                    rs.Tables[0].Rows.Add(nRow);
                }
            }

            emailAccountGrid.DataSource = rs;
            emailAccountGrid.DataBind();
            Utility.SetGlobalGridProperties(emailAccountGrid);

        }

        /// <summary>
        /// Adiciona um evento para alteração da conta selecionada ao passar pela linha do grid
        /// </summary>
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            // Handlers are added, not replaced; adding the same one twice makes it run twice.
            emailAccountGrid.AfterSelectChange += handler;
        }

        /// <summary>
        /// Adiciona um evento para abertura da tela de permissões deste e-mail
        /// </summary>
        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            // The designer already wires emailAccountGrid_MouseDoubleClick, so a handler added
            // here runs in addition to the permission dialog logic.
            emailAccountGrid.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Obtém o registro da configuração de e-mail selecionada
        /// </summary>
        internal EmailAccountVO GetSelectedEmailAccount()
        {
            var list = Utility.RowsSelecteds(emailAccountGrid);
            // With no selection the method returns null instead of throwing, so callers must check
            // for null.
            if (list.Count == 0)
                return null;
            
            // Only the first selected row is used, even when multi-selection is on.
            var row = (UltraGridRow)list[0];
            if (row.Cells == null)
                return null;

            // The account is read again from the service by id, so the result reflects stored data
            // rather than the grid's copy.
            var idConf = Convert.ToInt32(row.Cells["id"].Value);
            return _service.FindEmailAccountById(idConf);
        }

        /// <summary>
        /// Obtém os registros das configurações de e-mail selecionadas
        /// </summary>
        internal List<EmailAccountVO> GetSelectedEmailAccountList()
        {
            var rs = new List<EmailAccountVO>();

            // With nothing selected the list comes back empty; each selected row costs one service
            // lookup.
            var selectedEmails = Utility.RowsSelecteds(emailAccountGrid);
            foreach (UltraGridRow row in selectedEmails)
            {
                var idConf = Convert.ToInt32(row.Cells["id"].Value);
                var vo = _service.FindEmailAccountById(idConf);
                rs.Add(vo);
            }

            return rs;
        }

        #region Getters && setters

        /// <summary>
        /// Se o controle permite múltiplas seleções
        /// </summary>
        internal bool AllowMultiSelection
        {
            get
            {
                // Only Extended counts as multi-selection; any other mode reads as false.
                return emailAccountGrid.DisplayLayout.Override.SelectTypeRow == SelectType.Extended;

            }
            set
            {
                emailAccountGrid.DisplayLayout.Override.SelectTypeRow = value ? SelectType.Extended : SelectType.Single;
            }
        }

        #endregion

        #region Eventos do controle de UserEmailAccount

        /// <summary>
        /// Evento de Duplo clique no grid de contas de e-mail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void emailAccountGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Outside MainForm the built-in double click does nothing, leaving the work to
            // handlers added through AddMouseDoubleClickEvent.
            if (ParentForm is MainForm)
            {
                var dialog = new UserEmailAccountPermissionDialog();
                var emailAcc = GetSelectedEmailAccount();

                if (emailAcc == null)
                {
                    Utility.ShowError("Nenhuma conta de e-mail selecionada. Para editar é necessário ter uma conta selecionada");
                    return;
                }

                dialog.Email = emailAcc.Email;
                var emailPermissions = _userService.FindUserEmailAccountPermissions(emailAcc.Id);
                var lst = BuildEmailPermissionList(emailPermissions, emailAcc);

                dialog.EmailPermissions = lst;

                // Shown modally, so the code below runs only after the dialog closes.
                var result = dialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    // All stored permissions for the account are removed first, so entries dropped
                    // in the dialog disappear and the dialog's list becomes the full set.
                    _userService.DeleteUserEmailAccountPermissions(emailAcc.Id);

                    foreach (var emailPermissionVo in dialog.EmailPermissions)
                    {
                        // Each permission is tied to the account before it is inserted.
                        emailPermissionVo.EmailAccount = emailAcc;
                        _userService.InsertUserEmailAccountPermission(emailPermissionVo);
                    }
                }
            }
        }

        private List<UserEmailAccountPermissionVO> BuildEmailPermissionList(DataSet dsPermissions, EmailAccountVO emailAccount)
        {
            var rs = new List<UserEmailAccountPermissionVO>();

            foreach (DataRow dr in dsPermissions.Tables[0].Rows)
            {
                // DENIED equal to 1 marks the user as denied, and any other value, such as 0, as
                // allowed; each row makes its own FindUser call.
                var vo = new UserEmailAccountPermissionVO
                             {
                                 Denied = Convert.ToInt32(dr["DENIED"]) == 1,
                                 EmailAccount = emailAccount,
                                 User = _userService.FindUser(Convert.ToInt32(dr["USERID"]))
                             };
                rs.Add(vo);
            }

            return rs;
        }

        #endregion

        /// <summary>
        /// Atualiza o grid sempre que o texto for alterado
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            // Each edit of the text refilters by reloading the full list through RefreshAll.
            RefreshAll();
        }

    }
}
