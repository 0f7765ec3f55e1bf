/*
 * A modal editor for the allowed and denied value lists that each user or group gets for each
 * field of one cold connection's metadata. The constructor reads every stored permission row from
 * the user service into `_permissions`, an in-memory list with one entry per user and field. It
 * then fills the field grid. Choosing a field refreshes the user grid, and choosing a user shows
 * the entry for that field and user in the Permitido and Negado grids. Add, remove and profile
 * edits change only those in-memory entries, and removed users are flagged ToDelete rather than
 * dropped. Gravar validates the whole list and passes it to SavePermissions in one call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.User;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business;

namespace JalvaTec.Connector.Settings.Controls.User
{
    public partial class ColdPermissionDialog : Form
    {
        #region Propriedades

        private ColdMetadataVO _metadata;

        /// <summary>
        /// The setter also writes the name into the read-only header box, so it can only be used
        /// after InitializeComponent has created that control.
        /// </summary>
        public ColdMetadataVO Metadata
        {
            get { return this._metadata; }
            set
            {
                this._metadata = value;
                this.txtMetadata.Text = this._metadata.name;
            }
        }

        private bool _invertUserPermissionLogicalOperator;

        /// <summary>
        /// The setter mirrors the value onto the checkbox. The checkbox's CheckedChanged handler
        /// writes it back, so the two stay in step whichever side changes.
        /// </summary>
        public bool InvertUserPermissionLogicalOperator
        {
            get { return this._invertUserPermissionLogicalOperator; }
            set 
            { 
                this._invertUserPermissionLogicalOperator = value;
                chkInvertUserPermissionLogicalOperator.Checked = this._invertUserPermissionLogicalOperator;
            }
        }

        /// <summary>
        /// Used in every service query and stamped on every entry built in this dialog.
        /// </summary>
        public int ConnectionID { get; set; }

        private IUserService _userService;
        /// <summary>
        /// Ids, as strings, of users added during this session. GetElegibleUsers passes them to the
        /// service so they are not offered again, and btnRemoveUser_Click takes them out.
        /// </summary>
        private List<string> _idsIncluded = new List<string>();
        /// <summary>
        /// Set by any edit. While it is true and the dialog is not closing with OK, FormClosing
        /// asks for confirmation.
        /// </summary>
        private bool _confirmFormClosing = false;
        /// <summary>
        /// While true, fieldGrid_AfterSelectChange ignores selection events, so programmatic
        /// reselection does not reload the user grid once per change.
        /// </summary>
        private bool _selectingField = false;
        /// <summary>
        /// Cache of user components keyed by ID, used to build new entries. Rows from the
        /// connection query fill it, and AddUserToUserList fills it on demand.
        /// </summary>
        private List<UserComponent> Users = new List<UserComponent>();
        /// <summary>
        /// Backing table for the field grid. TotalPermissionFacilitator also walks its rows to
        /// reach every selectable field.
        /// </summary>
        private DataTable fieldTable = new DataTable();
        /// <summary>
        /// Flat list of entries, at most one per user id and field name compared without case.
        /// Deleted users stay in it with ToDelete set.
        /// </summary>
        private List<ColdPermissionDTO> _permissions;

        #endregion

        #region Construtores

        /// <summary>
        /// InitializeComponent must run first because the Metadata and
        /// InvertUserPermissionLogicalOperator setters write to controls. The service must be
        /// resolved before LoadToSelectUserList queries it.
        /// </summary>
        public ColdPermissionDialog(int connectionID, ColdMetadataVO metadata)
        {
            InitializeComponent();

            _permissions = new List<ColdPermissionDTO>();
            ConnectionID = connectionID;
            Metadata = metadata;
            InvertUserPermissionLogicalOperator = metadata.InvertUserPermissionLogicalOperator;
            _userService = (IUserService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.User);
            // Starts with the value tabs disabled and empty until a field and a user are chosen.
            SetTabControlEnabled(false);
            LoadToSelectUserList();
            LoadMetadataFields();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Builds the two-column field table from the metadata fields marked Allowable, leaving out
        /// BLOB and HyperLink fields. It binds the table and then selects the first row.
        /// </summary>
        private void LoadMetadataFields()
        {            
            fieldTable.Clear();
            fieldTable.Columns.Add("Name", typeof(string));
            fieldTable.Columns.Add("Description", typeof(string));
       

            var Allowable = Metadata.fields.Where(x => x.Allowable).ToList();

            foreach (var field in Allowable)
            {
                if (field.type != FieldType.BLOB && field.type != FieldType.HyperLink && field.Allowable)
                {
                    fieldTable.Rows.Add(new object[] { field.name, field.description });
                }
            }
            fieldGrid.DisplayLayout.Override.ActiveCellAppearance.Reset();
            fieldGrid.DisplayLayout.Override.ActiveRowAppearance.Reset();
            // Rebinding replaces the designer's dataset binding with fieldTable, whose columns
            // Name and Description match the designer's band.
            fieldGrid.DataSource = fieldTable;
            SelectFirstField();
        }

        /// <summary>
        /// Clears and sets the selection with the guard flag raised. It then makes one explicit
        /// call to the change handler, so the user grid reloads exactly once. With no rows the
        /// handler does nothing, because it needs a selected row.
        /// </summary>
        private void SelectFirstField()
        {
            _selectingField = true;

            fieldGrid.Selected.Rows.Clear();

            if (fieldGrid.Rows.Count > 0)
            {
                fieldGrid.Rows[0].Selected = true;
            }
            _selectingField = false;
            fieldGrid_AfterSelectChange(null, null);
        }

        /// <summary>
        /// Runs only for a real selection outside SelectFirstField. It clears the value tabs and
        /// rebuilds the user grid, whose selection handler then loads the entry for the new field.
        /// </summary>
        private void fieldGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (fieldGrid.Selected.Rows.Count > 0 && !_selectingField)
            {
                SetTabControlEnabled(false);
                LoadUserGrid(_permissions);
            }
        }

        private void LoadToSelectUserList()
        {
            // Each row pairs a user with one field, one expression and a DENIED flag, plus KIND,
            // NAME and an optional profile.
            var usuarios = _userService.FindUsersByColdConnection(ConnectionID).Tables[0].Rows;

            foreach (DataRow userRow in usuarios)
            {
                // Criando o usuario.
                bool isGroup = Convert.ToInt32(userRow["KIND"]) == (int)UserComponentKindEnum.Group;
                UserComponent user = null;
                if (isGroup) user = new UserGroupVO(); else user = new EndUserVO();
                user.ID = Convert.ToInt32(userRow["ID"]);
                user.Name = userRow["NAME"].ToString();

                // A user appears on many rows, one per field or expression, so only the first row
                // for an ID adds it to the cache.
                if (Users.Any(x => x.ID == user.ID) == false) Users.Add(user);

                UserProfileVO profile = null;
                if (userRow["PROFILEID"] != DBNull.Value)
                {
                    profile = new UserProfileVO();
                    profile.ID = Convert.ToInt32(userRow["PROFILEID"]);
                    profile.Name = userRow["PROFILENAME"].ToString();
                }

                // Criando a entrada de permissão caso não exista.
                string fieldName = userRow["FIELDNAME"].ToString();
                // Rows for the same user and field fold into a single entry. Example: rows (5,
                // "cpf", "123", allowed) and (5, "CPF", "456", denied) give one entry with
                // AllowedList ["123"] and DeniedList ["456"].
                ColdPermissionDTO userPermission = (_permissions).Find(x => x.UserID == user.ID && x.FieldName.ToUpper() == fieldName.ToUpper());
                string userExpression = userRow["EXPRESSION"].ToString();
                // Se for "negado não exibe, senão exibe.
                bool userDenied = Convert.ToBoolean(userRow["DENIED"]);

                // The profile of the first row for this user and field is the one kept. Entries
                // built here are marked PermissionsLoaded, so LoadPermissions will not query the
                // service for them again.
                if (userPermission == null)
                {
                    userPermission = CreatePermission(user, profile, fieldName);
                    _permissions.Add(userPermission);
                }

                // Atribuindo Permissão/Restrição ao usuário.
                if (userPermission.DeniedList == null) userPermission.DeniedList = new List<string>();
                if (userPermission.AllowedList == null) userPermission.AllowedList = new List<string>();
                // A blank expression still creates the entry with empty lists, but it adds no
                // value.
                if (!string.IsNullOrWhiteSpace(userExpression))
                {
                    if (userDenied) userPermission.DeniedList.Add(userExpression);
                    else userPermission.AllowedList.Add(userExpression);
                }
            }

            LoadUserGrid(_permissions);
        }

        /// <summary>
        /// Builds an entry for one user, field and profile, marked PermissionsLoaded with its lists
        /// left unset. The group flag comes from the user's Kind.
        /// </summary>
        private ColdPermissionDTO CreatePermission(UserComponent user, UserProfileVO profile, string fieldName)
        {
            return new ColdPermissionDTO()
            {
                UserID = user.ID,
                UserName = user.Name,
                IsGroup = user.Kind == UserComponentKindEnum.Group,
                ConnectionID = this.ConnectionID,
                FieldName = fieldName,
                Profile = profile,
                PermissionsLoaded = true
            };
        }

        /// <summary>
        /// Shows one row per user, not per field, and skips ToDelete entries. The entry passed in
        /// decides the name, type and profile shown.
        /// </summary>
        private void LoadUserGrid(List<ColdPermissionDTO> users)
        {
            dtUsersGroups.Rows.Clear();

            // GroupBy on UserID followed by First keeps the earliest entry in list order. Example:
            // user 5 with entries for "CPF" and "NOME" yields one row taken from whichever was
            // added first.
            foreach (ColdPermissionDTO user in users.Where(x => !x.ToDelete).GroupBy(x => x.UserID).Select(grp => grp.First()).ToList())
            {
                // The type cell receives the entry's Description. The selection handler compares
                // that text with "Grupo" to decide whether a profile can be edited.
                dtUsersGroups.Rows.Add(new object[] { user.UserID, user.UserName, user.Description, user.Profile?.Name, user.Profile?.ID });
            }

            // Selecting row 0 drives Ultragrid_AfterSelectChange. With no rows the value tabs are
            // disabled and cleared instead.
            if (dtUsersGroups.Rows.Count > 0)
            {
                btnEdit.Enabled = true;
                dgUsersGroups.Rows[0].Selected = true;
            }
            else
            {
                btnEdit.Enabled = false;
                SetTabControlEnabled(false);
            }

        }

        /// <summary>
        /// Loads the entry for the selected field and user into the value grids. It then clears
        /// both input boxes and enables profile editing only for rows whose type is not "Grupo".
        /// </summary>
        private void Ultragrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            LoadPermissions();

            //CLEANUP THE PERMISSIONS/RESTRICTIONS TEXTBOXES
            txtDenied.Text = string.Empty;
            txtAllowed.Text = string.Empty;

            if (dgUsersGroups.Selected.Rows.Count > 0)
            {
                // The type cell holds the entry's Description, so this match depends on that text
                // being exactly "Grupo".
                if (dgUsersGroups.Selected.Rows[0].Cells["type"].Value.ToString() == "Grupo")
                {
                    btnEdit.Enabled = false;
                }
                else btnEdit.Enabled = true;
            }
        }

        /// <summary>
        /// With no entry yet for this field and user, empty grids are shown and enabled, provided
        /// the user grid has rows, so values can be typed. The add handlers create the entry on
        /// first use.
        /// </summary>
        private void LoadPermissions()
        {
            ColdPermissionDTO userPermissions = GetPermissions();
            if (userPermissions == null)
            {
                if (dgUsersGroups.Rows.Count > 0)
                {
                    LoadDeniedValues(new List<string>());
                    LoadAllowedValues(new List<string>());
                    groupPermissionsRestrictions.Enabled = true;
                }
            }
            else
            {
                // Lazy load: only entries not yet marked PermissionsLoaded fetch their stored
                // lists from the service before display.
                if (!userPermissions.PermissionsLoaded)
                {
                    LoadPermissionsList(userPermissions);
                }

                LoadDeniedValues(userPermissions.DeniedList ?? new List<string>());
                LoadAllowedValues(userPermissions.AllowedList ?? new List<string>());
                groupPermissionsRestrictions.Enabled = true;
            }
        }

        /// <summary>
        /// Each stored row carries a semicolon-separated EXPRESSION. Example: "A;B" becomes ["A",
        /// "B"] in the denied or allowed list, according to the row's DENIED flag.
        /// </summary>
        private void LoadPermissionsList(ColdPermissionDTO userPermissions)
        {
            DataSet dsPerm = _userService.FindUserPermissions(userPermissions.UserID, ConnectionID, userPermissions.FieldName);

            foreach (DataRow perm in dsPerm.Tables[0].Rows)
            {
                bool denied = Convert.ToBoolean(perm["DENIED"]);

                userPermissions.DeniedList = userPermissions.DeniedList ?? new List<string>();
                userPermissions.AllowedList = userPermissions.AllowedList ?? new List<string>();

                // The list is replaced, not appended, so each row sets the list of its kind from
                // its own expression.
                if (denied) userPermissions.DeniedList = perm["EXPRESSION"].ToString().Split(';').ToList();
                else userPermissions.AllowedList = perm["EXPRESSION"].ToString().Split(';').ToList();

                userPermissions.PermissionsLoaded = true;
            }
        }

        /// <summary>
        /// Rebinds the allowed grid from the given list. When the list is not empty it enables the
        /// group and selects the first row, so the remove button has a target.
        /// </summary>
        private void LoadAllowedValues(List<string> allowedList)
        {
            dtPermissions.Rows.Clear();

            foreach (string perm in allowedList)
            {
                dtPermissions.Rows.Add(new object[] { perm });
            }

            if (allowedList.Any())
            {
                groupPermissionsRestrictions.Enabled = true;
                allowedGrid.Rows[0].Selected = true;
            }

        }

        /// <summary>
        /// Same as LoadAllowedValues, but for the denied grid.
        /// </summary>
        private void LoadDeniedValues(List<string> deniedList)
        {
            dtRestrictions.Rows.Clear();

            foreach (string restr in deniedList)
            {
                dtRestrictions.Rows.Add(new object[] { restr });
            }

            if (deniedList.Any())
            {
                groupPermissionsRestrictions.Enabled = true;
                deniedGrid.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Returns an empty string when no field is selected.
        /// </summary>
        private string SelectedFieldName()
        {
            if (fieldGrid.Selected.Rows.Count > 0)
            {
                return fieldGrid.Selected.Rows[0].Cells["Name"].Value.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns -1 when no user is selected. DataRow-style lookup of "ID" reaches the grid's
        /// "id" column.
        /// </summary>
        private int SelectedUserID()
        {
            if (dgUsersGroups.Selected.Rows.Count > 0)
            {
                return Convert.ToInt32(dgUsersGroups.Selected.Rows[0].Cells["ID"].Value);
            }

            return -1;
        }

        /// <summary>
        /// Returns null when no user is selected or the row has no profile id. Otherwise it
        /// rebuilds a profile from the hidden profileid column and the visible profile name.
        /// </summary>
        private UserProfileVO SelectedProfile()
        {
            UserProfileVO profile = null;
            if (dgUsersGroups.Selected.Rows.Count > 0 && dgUsersGroups.Selected.Rows[0].Cells["PROFILEID"].Value != DBNull.Value)
            {
                profile = new UserProfileVO();
                profile.ID = Convert.ToInt32(dgUsersGroups.Selected.Rows[0].Cells["PROFILEID"].Value);
                profile.Name = dgUsersGroups.Selected.Rows[0].Cells["PROFILE"].Value.ToString();
            }

            return profile;
        }

        /// <summary>
        /// Looks up the entry for the selected field and user by field name, ignoring case. It
        /// returns null when that pair has no entry yet.
        /// </summary>
        private ColdPermissionDTO GetPermissions()
        {
            string fieldName = SelectedFieldName();
            int userID = SelectedUserID();

            return _permissions.FirstOrDefault(x => x.UserID.Equals(userID) && string.Equals(x.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        #region Permissões

        /// <summary>
        /// Adds the typed value to the allowed list of the current field and user. A value that is
        /// already allowed, or already denied, is refused, and the comparison is exact and
        /// case-sensitive.
        /// </summary>
        private void btnAddAllowed_Click(object sender, EventArgs e)
        {
            // Set before validation, so even a blank or refused attempt makes closing ask for
            // confirmation.
            this._confirmFormClosing = true;
            string allowedValue = txtAllowed.Text.Trim();
            ColdPermissionDTO permission = GetPermissions();

            if (!string.IsNullOrWhiteSpace(allowedValue))
            {
                string msg = string.Empty;
                if (permission?.AllowedList != null && permission.AllowedList.Contains(allowedValue))
                {
                    ConnectorMain.Instance.ShowMessage("Não é permitido o cadastro de permissões repetidas", MessageEnum.Error);
                    return;
                }

                if (permission?.DeniedList != null && permission.DeniedList.Contains(allowedValue))
                {
                    ConnectorMain.Instance.ShowMessage("Não é permitido o cadastro de permissões que já estão na lista de restrições", MessageEnum.Error);
                    return;
                }

                // The first value for this field and user creates the entry from the cached user
                // and the selected row's profile.
                if (permission == null)
                {
                    int userID = SelectedUserID();
                    UserProfileVO profile = SelectedProfile();
                    string fieldName = SelectedFieldName();
                    permission = CreatePermission(this.Users.FirstOrDefault(x => x.ID == userID), profile, fieldName);
                    permission.PermissionsLoaded = true;
                    _permissions.Add(permission);
                    // Looking the entry up again returns the object just added, so later steps
                    // work on the stored instance.
                    permission = GetPermissions();
                }

                if (permission.AllowedList == null)
                {
                    permission.PermissionsLoaded = true;
                    permission.AllowedList = new List<string>();
                }
                permission.AllowedList.Add(allowedValue);
                LoadAllowedValues(permission.AllowedList);
                txtAllowed.Text = string.Empty;

                // An empty message with MessageEnum.None clears any earlier error shown by the
                // main window.
                ConnectorMain.Instance.ShowMessage(msg, MessageEnum.None);
            }
        }

        /// <summary>
        /// Removes the selected allowed value from the current entry and rebinds the grid.
        /// </summary>
        private void btnRemoveAllowed_Click(object sender, EventArgs e)
        {
            if (allowedGrid.Selected.Rows.Count > 0)
            {
                this._confirmFormClosing = true;
                ColdPermissionDTO permission = GetPermissions();
                if (permission != null)
                {
                    string value = allowedGrid.Selected.Rows[0].Cells["value"].Value.ToString();
                    // Only the first exact match is removed. Duplicates cannot normally exist
                    // because the add handler refuses them.
                    permission.AllowedList.Remove(permission.AllowedList.FirstOrDefault(x => x.Equals(value)));
                    LoadAllowedValues(permission.AllowedList);

                    // Emptied lists are set back to null. The save check that rejects an entry
                    // with two empty lists only looks at non-null lists, so an entry cleared this
                    // way does not block saving.
                    if (permission.AllowedList.Count == 0)
                    {
                        permission.AllowedList = null;
                    }

                    if (permission.DeniedList != null && permission.DeniedList.Count == 0)
                    {
                        permission.DeniedList = null;
                    }

                    txtAllowed.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Mirror of btnAddAllowed_Click for the denied list. A value already denied, or already
        /// allowed, is refused before the entry is created or extended.
        /// </summary>
        private void btnAddDenied_Click(object sender, EventArgs e)
        {
            this._confirmFormClosing = true;
            string restriction = txtDenied.Text.Trim();
            ColdPermissionDTO permission = GetPermissions();

            if (!string.IsNullOrWhiteSpace(restriction))
            {
                string msg = string.Empty;
                if (permission?.DeniedList != null && permission.DeniedList.Contains(restriction))
                {
                    ConnectorMain.Instance.ShowMessage("Não é permitido o cadastro de restrições repetidas", MessageEnum.Error);
                    return;
                }

                if (permission?.AllowedList != null && permission.AllowedList.Contains(restriction))
                {
                    ConnectorMain.Instance.ShowMessage("Não é permitido o cadastro de restrições que já estão na lista de permissões", MessageEnum.Error);
                    return;
                }

                if (permission == null)
                {
                    int userID = SelectedUserID();
                    UserProfileVO profile = SelectedProfile();
                    string fieldName = SelectedFieldName();
                    permission = CreatePermission(this.Users.FirstOrDefault(x => x.ID == userID), profile, fieldName);
                    permission.PermissionsLoaded = true;
                    _permissions.Add(permission);
                    permission = GetPermissions();
                }

                // A denied value alone is not enough to save. btnSave_Click also requires "*" in
                // the same entry's allowed list.
                if (permission.DeniedList == null) permission.DeniedList = new List<string>();
                permission.DeniedList.Add(restriction);
                LoadDeniedValues(permission.DeniedList);
                txtDenied.Text = string.Empty;

                ConnectorMain.Instance.ShowMessage(msg, MessageEnum.None);
            }
        }

        /// <summary>
        /// Removes the selected denied value and, like the allowed case, sets lists that end up
        /// empty back to null.
        /// </summary>
        private void btnRemoveDenied_Click(object sender, EventArgs e)
        {
            if (deniedGrid.Selected.Rows.Count > 0)
            {
                if (deniedGrid.Selected.Rows.Count > 0)
                {
                    this._confirmFormClosing = true;
                    ColdPermissionDTO permission = GetPermissions();
                    if (permission != null)
                    {
                        string value = deniedGrid.Selected.Rows[0].Cells["value"].Value.ToString();
                        permission.DeniedList.Remove(permission.DeniedList.FirstOrDefault(x => x.Equals(value)));
                        LoadDeniedValues(permission.DeniedList);

                        if (permission.AllowedList != null && permission.AllowedList.Count == 0)
                        {
                            permission.AllowedList = null;
                        }

                        // Checked after the rebind, because LoadDeniedValues needs a non-null list
                        // to enumerate.
                        if (permission.DeniedList.Count == 0)
                        {
                            permission.DeniedList = null;
                        }

                        txtAllowed.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Enabling only switches the group on. Disabling also returns to the Permitido tab and
        /// empties both inputs and both grids, so no values from the previous user stay visible.
        /// </summary>
        private void SetTabControlEnabled(bool enabled)
        {
            groupPermissionsRestrictions.Enabled = enabled;

            if (!enabled)
            {
                tabPermissionsRestrictions.Tabs[0].Selected = true;
                txtDenied.Text = string.Empty;
                txtAllowed.Text = string.Empty;
                LoadAllowedValues(new List<string>());
                LoadDeniedValues(new List<string>());
            }
        }

        /// <summary>
        /// Runs for every close path. Closing with OK, or with no pending edits, just clears the
        /// status message. Otherwise the utility receives the event so it can confirm the close.
        /// </summary>
        private void ColdPermissionDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // btnSave_Click sets the result to None when validation fails, and that path keeps the
            // dialog open.
            if (this.DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Util.Utility.ConfirmFormClosing(e);
            }
            else ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        #endregion

        #endregion

        /// <summary>
        /// Keeps the backing field in step with the box. The setter is not used here, to avoid
        /// writing the checkbox again.
        /// </summary>
        private void chkInvertUserPermissionLogicalOperator_CheckedChanged(object sender, EventArgs e)
        {
            this._invertUserPermissionLogicalOperator = chkInvertUserPermissionLogicalOperator.Checked;
        }

        /// <summary>
        /// Case-insensitive substring filter over user name or profile name. The matches still go
        /// through LoadUserGrid, which drops deleted entries and merges duplicate users.
        /// </summary>
        private void txtFilterUserRegisters_ValueChanged(object sender, EventArgs e)
        {
            var filter = txtFilterUserRegisters.Text;

            if (!string.IsNullOrWhiteSpace(filter))
            {
                // Example: "adm" matches a user named "Admin" because IndexOf returns 0. An entry
                // without a profile gives null on the right side, and null > -1 is false.
                List<ColdPermissionDTO> users = _permissions.Where(x => x.UserName.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) > -1 ||
                    x.Profile?.Name.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) > -1).ToList();
                LoadUserGrid(users);
            }
            else LoadUserGrid(_permissions);
        }

        #region Gerenciar Usuários/Grupos

        /// <summary>
        /// Offers eligible users in a selection dialog and adds an entry for each chosen one on the
        /// selected field. An entry removed earlier in this session is revived rather than added a
        /// second time.
        /// </summary>
        private void btnAddUser_Click(object sender, EventArgs e)
        {
            List<ColdPermissionDTO> elegibleUsers = this.GetElegibleUsers();
            ColdPermissionUserSelectionDialog dialog = new ColdPermissionUserSelectionDialog(elegibleUsers);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _confirmFormClosing = true;
                foreach (ColdPermissionDTO permission in dialog.UsersSelecteds)
                {
                    // Matches only a ToDelete entry for the same user and selected field, so a
                    // user removed earlier is brought back instead of duplicated.
                    ColdPermissionDTO userPermission = _permissions.FirstOrDefault(x => x.UserID == permission.UserID
                        && string.Equals(x.FieldName, SelectedFieldName(), StringComparison.OrdinalIgnoreCase) && x.ToDelete);

                    if (userPermission == null)
                    {
                        userPermission = permission;
                        // Entries flagged TotalPermissionFacilitator are not stored themselves.
                        // TotalPermissionFacilitator builds the per-field entries from them
                        // instead.
                        if (!permission.TotalPermissionFacilitator)
                        {
                            _permissions.Add(permission);
                        }
                    }

                    if (!permission.TotalPermissionFacilitator)
                    {
                        string fieldName = SelectedFieldName();
                        userPermission.ConnectionID = this.ConnectionID;
                        userPermission.FieldName = fieldName;
                        // Fresh empty lists mean that saving before any value is added stops with
                        // the missing-value message in btnSave_Click.
                        userPermission.AllowedList = new List<string>();
                        userPermission.DeniedList = new List<string>();
                        userPermission.PermissionsLoaded = true;
                        userPermission.ToDelete = false;
                    }
                    else
                    {
                        TotalPermissionFacilitator(userPermission);
                    }

                    // Recorded so the next GetElegibleUsers call excludes this user from the
                    // service query.
                    this._idsIncluded.Add(userPermission.UserID.ToString());

                    AddUserToUserList(userPermission.UserID);                    

                    // Rebuilt after each selected user, so the grid shows the additions so far.
                    LoadUserGrid(_permissions);
                }

            }
        }

        /// <summary>
        /// Grants full access by adding, for every field in the field table, an entry whose
        /// allowed list is only "*", reviving an entry removed earlier for that field. The profile
        /// comes from the entry passed in.
        /// </summary>
        private void TotalPermissionFacilitator(ColdPermissionDTO permissions)
        {
            // The single allowed value "*" is the one btnSave_Click accepts alongside denied
            // values.
            string restriction = "*";

            // Walks every row of the field table, not only the selected field. Example: fields
            // "CPF" and "NOME" for user 7 give two entries, each with AllowedList ["*"].
            for (int i = 0, l = fieldTable.Rows.Count; i < l; i++)
            {
                string fieldName = fieldTable.Rows[i]["Name"].ToString();
                var profile = permissions.Profile;
                this.AddUserToUserList(permissions.UserID);
                var user = this.Users.FirstOrDefault(x => x.ID == permissions.UserID);
                ColdPermissionDTO removed = _permissions.FirstOrDefault(x => x.UserID == permissions.UserID && string.Equals(x.FieldName, fieldName, StringComparison.OrdinalIgnoreCase) && x.ToDelete);

                // The parameter is reassigned, so the next iteration takes its user id and profile
                // from the entry just built or revived.
                permissions = removed ?? CreatePermission(user, profile, fieldName);
                permissions.ToDelete = false;
                permissions.PermissionsLoaded = true;
                permissions.TotalPermissionFacilitator = true;

                permissions.AllowedList = new List<string>();
                permissions.AllowedList.Add(restriction);
                LoadAllowedValues(permissions.AllowedList);
                // Revived entries are already in the list, so only newly created ones are
                // appended.
                if (removed == null) _permissions.Add(permissions);
            }
        }

        /// <summary>
        /// Queries the service only for an ID that is not cached yet. A null result leaves the
        /// cache unchanged.
        /// </summary>
        private void AddUserToUserList(int userId)
        {
            if (this.Users.All(x => x.ID != userId))
            {
                UserComponent user = this._userService.FindUser(userId);
                if (user != null)
                {
                    this.Users.Add(user);
                }
            }
        }

        /// <summary>
        /// Builds the candidate list for the selected field from the service, leaving out ids in
        /// `_idsIncluded`. Users removed in this session are appended so they can be added back.
        /// </summary>
        private List<ColdPermissionDTO> GetElegibleUsers()
        {
            List<ColdPermissionDTO> allUsers = new List<ColdPermissionDTO>();
            string fieldName = SelectedFieldName();

            var usuarios = _userService.FindUsersNotInPermissions(ConnectionID, fieldName, _idsIncluded).Tables[0].Rows;
            foreach (DataRow dr in usuarios)
            {
                int id = Convert.ToInt32(dr["ID"]);
                string userName = dr["NAME"].ToString();
                bool isGroup = Convert.ToInt32(dr["KIND"]) == (int)UserComponentKindEnum.Group;

                allUsers.Add(new ColdPermissionDTO()
                {
                    UserID = id,
                    UserName = userName,
                    IsGroup = isGroup
                });
            }

            // A removed user is appended only when the service did not already return that id, so
            // each id appears once.
            foreach (var user in _permissions.Where(x => x.ToDelete).ToList())
            {
                if (allUsers.All(x => x.UserID != user.UserID)) allUsers.Add(user);
            }

            return allUsers;
        }

        /// <summary>
        /// After confirmation, empties the lists of every entry of the selected user across all
        /// fields and flags each ToDelete. The entries stay in `_permissions`, so SavePermissions
        /// receives them with the flag set.
        /// </summary>
        private void btnRemoveUser_Click(object sender, EventArgs e)
        {
            if (dgUsersGroups.Selected.Rows.Count > 0)
            {
                if (MessageBox.Show("Deseja excluir todas as permissões/restrições relacionadas ao usuário/grupo selecionado e removê-lo da lista?", "Atenção!",
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this._confirmFormClosing = true;
                    int userID = SelectedUserID();

                    // ToList copies the matches first, so the loop only changes entries and never
                    // the collection it walks.
                    foreach (ColdPermissionDTO permission in _permissions.Where(x => x.UserID.Equals(userID)).ToList())
                    {
                        permission.AllowedList = new List<string>();
                        permission.DeniedList = new List<string>();
                        permission.ToDelete = true;

                        // Taking the id out lets the eligibility query offer this user again.
                        if (_idsIncluded.Contains(permission.UserID.ToString()))
                        {
                            _idsIncluded.Remove(_idsIncluded.FirstOrDefault(x => x.Equals(permission.UserID.ToString())));
                        }
                    }

                    LoadUserGrid(_permissions);
                }
            }
        }
        #endregion

        /// <summary>
        /// Setting Cancel closes the modal form, and FormClosing then decides whether to ask for
        /// confirmation.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The designer gives this button DialogResult.OK. Each failed check sets the result to
        /// None, which keeps the dialog open instead.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            foreach (var item in _permissions)
            {
                // Rejects a live entry whose two lists exist but are both empty, such as a user
                // just added with no value. Lists set back to null by the remove handlers pass
                // this check.
                if ((item.AllowedList != null && item.DeniedList != null) && !item.ToDelete && item.AllowedList.Count() == 0 && item.DeniedList.Count() == 0)
                {
                    MessageBox.Show(string.Format("O usuário/grupo '{0}' não possui o valor referente a permissão / restrição informada", item.UserName), "Atenção!");
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            // An entry with denied values also needs "*" among its allowed values. An allowed list
            // that is null counts as lacking it.
            if (_permissions.Any(x => x.DeniedList != null && x.DeniedList.Count > 0 && (x.AllowedList == null || !x.AllowedList.Any(y => y == "*")) && !x.ToDelete))
            {
                // Example: AllowedList ["123"] with DeniedList ["456"] stops here, while ["*",
                // "123"] with the same denied list passes.
                MessageBox.Show("Existem usuários que não possuem o valor * para permitir a exibição de todos os documentos no e-Forms e-ColdWeb, porém tem permissões negadas", "Atenção!");
                DialogResult = DialogResult.None;
                return;
            }

            // The whole list is sent, including ToDelete entries. The pending-edit flag is cleared
            // before the result is set, so FormClosing does not ask for confirmation.
            _userService.SavePermissions(_permissions);
            this._confirmFormClosing = false;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Applies the profile chosen in the dialog to every entry of the selected user, across all
        /// fields, and to that user's grid rows.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (dgUsersGroups.Selected.Rows.Count > 0)
            {
                SelectProfileUserDialog selectionDialog = new SelectProfileUserDialog(true);
                if (selectionDialog.ShowDialog() == DialogResult.OK)
                {
                    // The DataRow lookups of "ID", "PROFILEID" and "PROFILE" resolve to the
                    // lower-case columns because DataTable column names fall back to a
                    // case-insensitive match.
                    int userid = Convert.ToInt32(dgUsersGroups.Selected.Rows[0].Cells["ID"].Value);
                    foreach (var item in this._permissions)
                    {
                        if (item.UserID == userid)
                        {
                            item.Profile = selectionDialog.Profile;
                        }
                    }
                    // The grid rows are updated in place, so the new profile shows without
                    // rebuilding the user grid.
                    foreach (DataRow item in dtUsersGroups.Rows)
                    {
                        if (Convert.ToInt32(item["ID"]) == userid)
                        {
                            item["PROFILEID"] = selectionDialog.Profile?.ID;
                            item["PROFILE"] = selectionDialog.Profile?.Name;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same profile update as btnEdit_Click, but for the double-clicked row. Rows whose type is
        /// "Grupo" are skipped.
        /// </summary>
        private void dgUsersGroups_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (e.Row.Cells["type"].Value.ToString() != "Grupo")
            {
                SelectProfileUserDialog selectionDialog = new SelectProfileUserDialog(true);
                if (selectionDialog.ShowDialog() == DialogResult.OK)
                {
                    int userid = Convert.ToInt32(e.Row.Cells["ID"].Value);
                    foreach (var item in this._permissions)
                    {
                        if (item.UserID == userid)
                        {
                            item.Profile = selectionDialog.Profile;
                        }
                    }
                    foreach (DataRow item in dtUsersGroups.Rows)
                    {
                        if (Convert.ToInt32(item["ID"]) == userid)
                        {
                            item["PROFILEID"] = selectionDialog.Profile?.ID;
                            item["PROFILE"] = selectionDialog.Profile?.Name;
                        }
                    }
                }
            }
        }
    }
}
