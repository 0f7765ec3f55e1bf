/*
 * Edits the list of users and groups allowed or denied a job, using two Infragistics grids over
 * one DataSet with three tables: candidates (index 0), allowed entries with an optional profile
 * (index 1), and denied entries (index 2). The constructor fills tables 1 and 2 from the given
 * permissions, then fills table 0 with every non-profile user or group the user service returns
 * whose ID is not already used. The add and remove buttons move checked rows between table 0 and
 * whichever table the allow/deny option selects, and the caller reads the result back through
 * GetPermissions. The _confirmFormClosing flag, set by any edit, makes closing without OK ask for
 * confirmation.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.User;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace JalvaTec.Connector.Settings.Controls.User
{
    public class NFeMonitorPermissionDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Resolved once in the constructor and read only by LoadToSelectUserList.
        /// </summary>
        private IUserService _userService;
        /// <summary>
        /// Set true by add, remove and profile edits, even when no row was checked; the closing
        /// handler reads it to decide whether to ask before discarding.
        /// </summary>
        private bool _confirmFormClosing;
        private int _jobId;

        /// <summary>
        /// The selected lists are loaded before the candidate list, but neither depends on the
        /// other, because the candidate filter reads the permissions argument rather than tables 1
        /// and 2.
        /// </summary>
        public NFeMonitorPermissionDialog(int jobId, List<NFeMonitorPermission> permissions)
        {
            InitializeComponent();
            _userService = (IUserService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.User);
            this.LoadSelectedUserList(permissions);
            this.LoadToSelectUserList(permissions);
            _jobId = jobId;
        }

        /// <summary>
        /// Reads and writes the read-only name box shown at the top of the dialog; the getter calls
        /// ToString on the editor value.
        /// </summary>
        public string TorrelioJobName
        {
            get
            {
                return txtJobName.Value.ToString();
            }
            set
            {
                txtJobName.Value = value;
            }
        }

        /// <summary>
        /// Denied rows get four values, so their profile columns stay null; allowed rows carry the
        /// profile's ID and name, or nulls when Profile is null. Every row starts unchecked.
        /// </summary>
        private void LoadSelectedUserList(List<NFeMonitorPermission> permissions)
        {
            foreach (NFeMonitorPermission p in permissions)
            {
                if (p.Denied)
                {
                    this.dsUsers.Tables[2].Rows.Add(new object[] { false, p.UserComponent.ID, p.UserComponent.Name, p.UserComponent.Kind == UserComponentKindEnum.Group });
                }
                else
                {
                    this.dsUsers.Tables[1].Rows.Add(new object[] { false, p.UserComponent.ID, p.UserComponent.Name, p.UserComponent.Kind == UserComponentKindEnum.Group, ((UserComponent)p.Profile)?.ID, ((UserComponent)p.Profile)?.Name });
                }
            }
        }

        /// <summary>
        /// Allowed rows come first, then denied rows. Each UserComponent is a new EndUserVO
        /// carrying only the ID, for groups too. DataRow column lookup is case-insensitive, so "ID"
        /// finds the id column.
        /// </summary>
        public List<NFeMonitorPermission> GetPermissions()
        {
            List<NFeMonitorPermission> list = new List<NFeMonitorPermission>();
            foreach (DataRow row in dsUsers.Tables[1].Rows)
            {
                NFeMonitorPermission p = new NFeMonitorPermission();
                p.Denied = false;
                p.UserComponent = new EndUserVO()
                {
                    ID = Convert.ToInt32(row["ID"])
                };
                // A DBNull profile ID leaves Profile null, meaning no profile is attached.
                if ((row["PROFILEID"] != DBNull.Value))
                {
                    p.Profile = new UserProfileVO()
                    {
                        ID = Convert.ToInt32(row["PROFILEID"])
                    };
                }
                list.Add(p);
            }
            foreach (DataRow row in dsUsers.Tables[2].Rows)
            {
                NFeMonitorPermission p = new NFeMonitorPermission();
                p.Denied = true;
                p.UserComponent = new EndUserVO()
                {
                    ID = Convert.ToInt32(row["ID"])
                };
                list.Add(p);
            }
            return list;
        }

        /// <summary>
        /// Profiles are skipped, and so is any ID already present in permissions, allowed or
        /// denied. With permissions for IDs 5 and 9, service rows with IDs 5, 7 and 9 give only 7.
        /// </summary>
        private void LoadToSelectUserList(List<NFeMonitorPermission> permissions)
        {
            dsUsers.Tables[0].Rows.Clear();
            foreach (DataRow row in _userService.FindAll().Tables[0].Rows)
            {
                UserComponentKindEnum kind = (UserComponentKindEnum)Convert.ToInt32(row["KIND"]);
                if (kind != UserComponentKindEnum.Profile)
                {
                    int id = Convert.ToInt32(row["ID"]);
                    string name = row["NAME"].ToString();
                    bool isGroup = kind == UserComponentKindEnum.Group;
                    if (!permissions.Exists(x => x.UserComponent.ID == id))
                    {
                        dsUsers.Tables[0].Rows.Add(new object[] { false, id, name, isGroup });
                    }
                }
            }
        }

        /// <summary>
        /// Pending checkbox edits in the grid are committed first, so the "selected" values read
        /// below match what the user sees.
        /// </summary>
        private void btnaddUser_Click(object sender, EventArgs e)
        {
            this.UpdateRows(gridAvaliables);
            List<int> indexList = new List<int>();
            DataRowCollection rows = dsUsers.Tables[0].Rows;

            // The profile picker is offered only when at least one checked row is a user (not a
            // group) and the mode is allow.
            bool openSelectProfile = OpenProfileSelector();
            bool denied = Convert.ToBoolean(rbDenied.Value);
            UserProfileVO profile = null;

            if (openSelectProfile && !denied)
            {
                SelectProfileUserDialog dialog = new SelectProfileUserDialog(true);
                // When no profiles exist, no dialog is shown and users are added with no profile;
                // cancelling the picker aborts the whole add, and nothing moves.
                if (dialog.ContainsProfiles)
                {
                    if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                    profile = dialog.Profile;
                }
                // Groups never take a profile, so when groups and users are checked together the
                // user is told only the users get it.
                if (ShowMessageGroup() && profile != null)
                {
                    Utility.ShowInformation("O perfil de acesso selecionado será vinculado apenas aos usuários.");
                }
            }
            _confirmFormClosing = true;
            // All rows of the data table are scanned, so checked rows hidden by the filter are
            // moved as well.
            for (int i = 0; i < rows.Count; i++)
            {
                if (Convert.ToBoolean(rows[i]["selected"]))
                {
                    int id = Convert.ToInt32(rows[i]["ID"]);
                    string name = rows[i]["NAME"].ToString();
                    bool isGroup = Convert.ToBoolean(rows[i]["ISGROUP"]);
                    if (denied)
                    {
                        this.dsUsers.Tables[2].Rows.Add(new object[] { false, id, name, isGroup, null, null });
                    }
                    else if (isGroup)
                    {
                        this.dsUsers.Tables[1].Rows.Add(new object[] { false, id, name, isGroup, null, null });
                    }
                    else
                    {
                        this.dsUsers.Tables[1].Rows.Add(new object[] { false, id, name, isGroup, ((UserComponent)profile)?.ID, ((UserComponent)profile)?.Name });
                    }
                    indexList.Add(i);
                }
            }
            // Rows are removed from the highest index down so earlier removals do not shift later
            // ones. With checked rows 1 and 3, removing 1 first would move the old row 3 to index
            // 2; descending order removes 3 and then 1.
            indexList = indexList.OrderByDescending(x => x).ToList();
            foreach (int index in indexList)
            {
                dsUsers.Tables[0].Rows.RemoveAt(index);
            }
        }

        /// <summary>
        /// True when any candidate row is checked and is not a group; btnaddUser_Click uses it to
        /// decide whether to ask for a profile.
        /// </summary>
        public bool OpenProfileSelector()
        {
            foreach (DataRow row in dsUsers.Tables[0].Rows)
            {
                if (Convert.ToBoolean(row["selected"]) && !Convert.ToBoolean(row["ISGROUP"]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any checked candidate is a group; used to warn that a chosen profile skips
        /// groups.
        /// </summary>
        public bool ShowMessageGroup()
        {
            foreach (DataRow row in dsUsers.Tables[0].Rows)
            {
                if (Convert.ToBoolean(row["selected"]) && Convert.ToBoolean(row["ISGROUP"]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Calls Update on each grid row to push pending cell values into the bound DataRows.
        /// </summary>
        private void UpdateRows(UltraGrid grid)
        {
            foreach (UltraGridRow row in grid.Rows)
            {
                row.Update();
            }
        }

        /// <summary>
        /// The source table follows the current option, matching what gridSelecteds is showing.
        /// Moved rows go back to the candidates unchecked and lose any profile.
        /// </summary>
        private void btndelUser_Click(object sender, EventArgs e)
        {
            _confirmFormClosing = true;
            this.UpdateRows(gridSelecteds);
            DataTable dataTable = null;
            if (Convert.ToBoolean(rbDenied.Value))
            {
                dataTable = dsUsers.Tables[2];
            }
            else
            {
                dataTable = dsUsers.Tables[1];
            }
            DataRowCollection rows = dataTable.Rows;

            List<int> indexList = new List<int>();
            for (int i = 0; i < rows.Count; i++)
            {
                if (Convert.ToBoolean(rows[i]["selected"]))
                {
                    int id = Convert.ToInt32(rows[i]["ID"]);
                    string name = rows[i]["NAME"].ToString();
                    bool isGroup = Convert.ToBoolean(rows[i]["ISGROUP"]);
                    dsUsers.Tables[0].Rows.Add(new object[] { false, id, name, isGroup });
                    indexList.Add(i);
                }
            }
            // Removal runs from the highest index down, as in the add handler, so indices
            // collected earlier stay valid.
            indexList = indexList.OrderByDescending(x => x).ToList();
            foreach (int index in indexList)
            {
                dataTable.Rows.RemoveAt(index);
            }
        }

        /// <summary>
        /// Deny mode binds the grid to the denied table, hides the profile column and disables
        /// profile editing; allow mode restores them and re-evaluates the edit button.
        /// </summary>
        private void rbDenied_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToBoolean(rbDenied.Value))
            {
                gridSelecteds.DataMember = "dtDeniedSelecteds";
                gridSelecteds.DisplayLayout.Bands[0].Columns["profileName"].Hidden = true;
                btnEdit.Enabled = false;
            }
            else
            {
                gridSelecteds.DataMember = "dtSelecteds";
                gridSelecteds.DisplayLayout.Bands[0].Columns["profileName"].Hidden = false;
                this.EnabledEditButton();
            }
            // Re-applies the current filter text to the rows of the newly bound table.
            txtFilterSelecteds_TextChanged(sender, e);
        }

        /// <summary>
        /// Any result other than OK after an edit goes through the shared confirmation, which
        /// receives the event arguments. Otherwise the main window's message is cleared.
        /// </summary>
        private void NFeMonitorPermissionDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if ((DialogResult != System.Windows.Forms.DialogResult.OK) && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        /// <summary>
        /// Shared by both grids: the hidden isGroup value chooses image 1 (group) or image 0 (user)
        /// in the type column, with a matching tooltip.
        /// </summary>
        private void gridAvaliables_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            bool isGroup = (bool)e.Row.Cells["isGroup"].Value;
            if (isGroup)
            {
                e.Row.Cells["image"].ToolTipText = "Grupo";
                e.Row.Cells["image"].Value = treeImages.Images[1];
            }
            else
            {
                e.Row.Cells["image"].ToolTipText = "Usuário";
                e.Row.Cells["image"].Value = treeImages.Images[0];
            }
        }

        /// <summary>
        /// Shared by both grids: a click anywhere on a row toggles its checkbox, and Update commits
        /// it at once, which raises AfterRowUpdate so gridSelecteds re-checks the edit button.
        /// </summary>
        private void gridAvaliables_ClickCell(object sender, ClickCellEventArgs e)
        {
            e.Cell.Row.Cells["selected"].Value = !Convert.ToBoolean(e.Cell.Row.Cells["selected"].Value);
            e.Cell.Row.Update();
        }

        /// <summary>
        /// Runs only when a checked non-group row exists. Checked groups are left untouched. A
        /// picker result of null clears the profile of every checked user, and any other result
        /// sets it on each one.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (ExistsUserSelected())
            {
                SelectProfileUserDialog dialog = new SelectProfileUserDialog(true);
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    bool updatedProfile = false;
                    bool showMessage = false;
                    _confirmFormClosing = true;
                    foreach (UltraGridRow row in gridSelecteds.Rows)
                    {
                        if (Convert.ToBoolean(row.Cells["selected"].Value))
                        {
                            if (Convert.ToBoolean(row.Cells["ISGROUP"].Value))
                            {
                                showMessage = true;
                            }
                            else
                            {
                                if (dialog.Profile == null)
                                {
                                    row.Cells["PROFILEID"].Value = DBNull.Value;
                                    row.Cells["PROFILENAME"].Value = DBNull.Value;
                                }
                                else
                                {
                                    updatedProfile = true;
                                    row.Cells["PROFILEID"].Value = dialog.Profile.ID;
                                    row.Cells["PROFILENAME"].Value = dialog.Profile.Name;
                                }
                                row.Update();
                            }
                        }
                    }
                    // The groups-skipped notice is shown only when a profile was actually applied
                    // to users and at least one group was checked.
                    if (updatedProfile && showMessage)
                    {
                        Utility.ShowInformation("O perfil de acesso selecionado será vinculado apenas aos usuários.");
                    }
                }
            }
        }

        private void gridSelecteds_AfterHeaderCheckStateChanged(object sender, AfterHeaderCheckStateChangedEventArgs e)
        {
            EnabledEditButton();
        }

        private void gridSelecteds_AfterRowUpdate(object sender, RowEventArgs e)
        {
            EnabledEditButton();
        }

        /// <summary>
        /// Enabled only in allow mode with at least one checked user; groups alone keep it
        /// disabled.
        /// </summary>
        private void EnabledEditButton()
        {
            if (ExistsUserSelected() && !Convert.ToBoolean(rbDenied.Value))
            {
                btnEdit.Enabled = true;
            }
            else
            {
                btnEdit.Enabled = false;
            }
        }

        /// <summary>
        /// Scans gridSelecteds.Rows rather than a data table, so it reflects whichever table the
        /// grid is bound to at the moment.
        /// </summary>
        private bool ExistsUserSelected()
        {
            foreach (UltraGridRow row in gridSelecteds.Rows)
            {
                if (Convert.ToBoolean(row.Cells["selected"].Value) && (!Convert.ToBoolean(row.Cells["ISGROUP"].Value)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cancel makes FormClosing ask for confirmation if edits were made.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Case-insensitive substring match on name or profile name; blank or whitespace-only text
        /// shows every row. A null profile name converts to an empty string and never matches
        /// non-empty text, so denied rows match by name only. Filter "ad" keeps "Admin" and also a
        /// user whose profile is "Leads".
        /// </summary>
        private void txtFilterSelecteds_TextChanged(object sender, EventArgs e)
        {
            string filterText = txtFilterSelecteds.Text;
            gridSelecteds.BeginUpdate();
            if ((!String.IsNullOrWhiteSpace(filterText)))
            {
                foreach (UltraGridRow row in gridSelecteds.Rows)
                {
                    if (((row.Cells["name"].Value.ToString().ToLower().IndexOf(filterText.ToLower()) == -1) && ((row.Cells["profilename"].Value.ToString().ToLower().IndexOf(filterText.ToLower()) == -1))))
                    {
                        row.Hidden = true;
                    }
                    else
                    {
                        row.Hidden = false;
                    }
                }
            }
            else
            {
                foreach (UltraGridRow row in gridSelecteds.Rows)
                {
                    row.Hidden = false;
                }
            }
            gridSelecteds.EndUpdate();
        }

        /// <summary>
        /// Same filtering as the selected grid, but only on the name.
        /// </summary>
        private void txtFilterAvaliables_TextChanged(object sender, EventArgs e)
        {
            string filterText = txtFilterAvaliables.Text;
            gridAvaliables.BeginUpdate();
            if ((!String.IsNullOrWhiteSpace(filterText)))
            {
                foreach (UltraGridRow row in gridAvaliables.Rows)
                {
                    if (row.Cells["name"].Value.ToString().ToLower().IndexOf(filterText.ToLower()) == -1)
                    {
                        row.Hidden = true;
                    }
                    else
                    {
                        row.Hidden = false;
                    }
                }
            }
            else
            {
                foreach (UltraGridRow row in gridAvaliables.Rows)
                {
                    row.Hidden = false;
                }
            }
            gridAvaliables.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of dsUsers.Tables.AddRange fixes the indices 0, 1 and 2 used throughout, and
        /// the column order of each table fixes the object[] positions used in Rows.Add: selected,
        /// id, name, isGroup, then profileID and profileName. Images 0 and 1 of treeImages are the
        /// user and group icons. btnSave's DialogResult is OK, and it has no click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NFeMonitorPermissionDialog));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtAvaliables", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("selected");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("isGroup");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("image", 0);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtSelecteds", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("selected");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("isGroup");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("profileID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("profileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("image", 0);
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.btndelUser = new Infragistics.Win.Misc.UltraButton();
            this.btnaddUser = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.gridAvaliables = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsUsers = new System.Data.DataSet();
            this.dtAvaliables = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dtSelecteds = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dtDeniedSelecteds = new System.Data.DataTable();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.gridSelecteds = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtJobName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.treeImages = new System.Windows.Forms.ImageList(this.components);
            this.rbDenied = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtFilterSelecteds = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.txtFilterAvaliables = new System.Windows.Forms.ToolStripTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAvaliables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAvaliables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtSelecteds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDeniedSelecteds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSelecteds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbDenied)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btndelUser
            // 
            appearance1.Image = resources.GetObject("appearance1.Image");
            this.btndelUser.Appearance = appearance1;
            this.btndelUser.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003ToolbarButton;
            this.btndelUser.Location = new System.Drawing.Point(346, 165);
            this.btndelUser.Name = "btndelUser";
            this.btndelUser.Size = new System.Drawing.Size(26, 23);
            this.btndelUser.TabIndex = 9;
            this.btndelUser.Click += new System.EventHandler(this.btndelUser_Click);
            // 
            // btnaddUser
            // 
            appearance2.Image = resources.GetObject("appearance2.Image");
            this.btnaddUser.Appearance = appearance2;
            this.btnaddUser.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003ToolbarButton;
            this.btnaddUser.Location = new System.Drawing.Point(346, 113);
            this.btnaddUser.Name = "btnaddUser";
            this.btnaddUser.Size = new System.Drawing.Size(26, 23);
            this.btnaddUser.TabIndex = 8;
            this.btnaddUser.Click += new System.EventHandler(this.btnaddUser_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(485, 443);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(566, 443);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Gravar";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Header;
            this.ultraGroupBox1.Controls.Add(this.btnaddUser);
            this.ultraGroupBox1.Controls.Add(this.btndelUser);
            this.ultraGroupBox1.Controls.Add(this.ultraGroupBox3);
            this.ultraGroupBox1.Location = new System.Drawing.Point(12, 106);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(634, 331);
            this.ultraGroupBox1.TabIndex = 2;
            this.ultraGroupBox1.Text = "Usuários/Grupos";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Header;
            this.ultraGroupBox3.Controls.Add(this.toolStrip1);
            this.ultraGroupBox3.Controls.Add(this.gridAvaliables);
            this.ultraGroupBox3.Location = new System.Drawing.Point(378, 20);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(252, 311);
            this.ultraGroupBox3.TabIndex = 27;
            this.ultraGroupBox3.Text = "Disponíveis";
            // 
            // gridAvaliables
            // 
            this.gridAvaliables.DataMember = "dtAvaliables";
            this.gridAvaliables.DataSource = this.dsUsers;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridAvaliables.DisplayLayout.Appearance = appearance3;
            this.gridAvaliables.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn1.Header.CheckBoxSynchronization = Infragistics.Win.UltraWinGrid.HeaderCheckBoxSynchronization.RowsCollection;
            ultraGridColumn1.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Always;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.MaxWidth = 40;
            ultraGridColumn1.MinWidth = 40;
            ultraGridColumn1.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn1.Width = 40;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Hidden = true;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn3.Header.VisiblePosition = 3;
            ultraGridColumn3.Width = 50;
            ultraGridColumn4.Header.VisiblePosition = 4;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn5.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn5.CellAppearance = appearance4;
            ultraGridColumn5.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn5.DataType = typeof(System.Drawing.Image);
            ultraGridColumn5.Header.Caption = "Tipo";
            ultraGridColumn5.Header.VisiblePosition = 2;
            ultraGridColumn5.Width = 36;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
            ultraGridBand1.GroupHeadersVisible = false;
            ultraGridBand1.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridAvaliables.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridAvaliables.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridAvaliables.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.gridAvaliables.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridAvaliables.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
            this.gridAvaliables.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridAvaliables.DisplayLayout.GroupByBox.Hidden = true;
            this.gridAvaliables.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance7.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridAvaliables.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this.gridAvaliables.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridAvaliables.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            appearance9.BackColor = System.Drawing.SystemColors.Highlight;
            appearance9.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridAvaliables.DisplayLayout.Override.ActiveRowAppearance = appearance9;
            this.gridAvaliables.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridAvaliables.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridAvaliables.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridAvaliables.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridAvaliables.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridAvaliables.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridAvaliables.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridAvaliables.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridAvaliables.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridAvaliables.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridAvaliables.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridAvaliables.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridAvaliables.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridAvaliables.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridAvaliables.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridAvaliables.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridAvaliables.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridAvaliables.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this.gridAvaliables.DisplayLayout.Override.CardAreaAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.gridAvaliables.DisplayLayout.Override.CellAppearance = appearance11;
            this.gridAvaliables.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.gridAvaliables.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Left";
            this.gridAvaliables.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.gridAvaliables.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridAvaliables.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this.gridAvaliables.DisplayLayout.Override.RowAppearance = appearance14;
            this.gridAvaliables.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridAvaliables.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridAvaliables.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridAvaliables.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridAvaliables.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
            this.gridAvaliables.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridAvaliables.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridAvaliables.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridAvaliables.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridAvaliables.ExitEditModeOnLeave = false;
            this.gridAvaliables.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridAvaliables.Location = new System.Drawing.Point(1, 44);
            this.gridAvaliables.Name = "gridAvaliables";
            this.gridAvaliables.Size = new System.Drawing.Size(251, 263);
            this.gridAvaliables.TabIndex = 25;
            this.gridAvaliables.Text = "ultraGrid1";
            this.gridAvaliables.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridAvaliables_InitializeRow);
            this.gridAvaliables.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.gridAvaliables_ClickCell);
            // 
            // dsUsers
            // 
            this.dsUsers.DataSetName = "dsUsers";
            this.dsUsers.Tables.AddRange(new System.Data.DataTable[] {
            this.dtAvaliables,
            this.dtSelecteds,
            this.dtDeniedSelecteds});
            // 
            // dtAvaliables
            // 
            this.dtAvaliables.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn4,
            this.dataColumn3});
            this.dtAvaliables.TableName = "dtAvaliables";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "";
            this.dataColumn1.ColumnName = "selected";
            this.dataColumn1.DataType = typeof(bool);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "id";
            this.dataColumn2.DataType = typeof(int);
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Nome";
            this.dataColumn4.ColumnName = "name";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "isGroup";
            this.dataColumn3.DataType = typeof(bool);
            // 
            // dtSelecteds
            // 
            this.dtSelecteds.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10});
            this.dtSelecteds.TableName = "dtSelecteds";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "";
            this.dataColumn5.ColumnName = "selected";
            this.dataColumn5.DataType = typeof(bool);
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "id";
            this.dataColumn6.DataType = typeof(int);
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Nome";
            this.dataColumn7.ColumnName = "name";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "isGroup";
            this.dataColumn8.DataType = typeof(bool);
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "profileID";
            this.dataColumn9.DataType = typeof(uint);
            // 
            // dataColumn10
            // 
            this.dataColumn10.Caption = "Perfil";
            this.dataColumn10.ColumnName = "profileName";
            // 
            // dtDeniedSelecteds
            // 
            this.dtDeniedSelecteds.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn19,
            this.dataColumn20});
            this.dtDeniedSelecteds.TableName = "dtDeniedSelecteds";
            // 
            // dataColumn15
            // 
            this.dataColumn15.Caption = "";
            this.dataColumn15.ColumnName = "selected";
            this.dataColumn15.DataType = typeof(bool);
            // 
            // dataColumn16
            // 
            this.dataColumn16.ColumnName = "id";
            this.dataColumn16.DataType = typeof(int);
            // 
            // dataColumn17
            // 
            this.dataColumn17.Caption = "Nome";
            this.dataColumn17.ColumnName = "name";
            // 
            // dataColumn18
            // 
            this.dataColumn18.ColumnName = "isGroup";
            this.dataColumn18.DataType = typeof(bool);
            // 
            // dataColumn19
            // 
            this.dataColumn19.ColumnName = "profileID";
            this.dataColumn19.DataType = typeof(uint);
            // 
            // dataColumn20
            // 
            this.dataColumn20.Caption = "Perfil";
            this.dataColumn20.ColumnName = "profileName";
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Header;
            this.ultraGroupBox4.Controls.Add(this.toolStrip2);
            this.ultraGroupBox4.Controls.Add(this.gridSelecteds);
            this.ultraGroupBox4.Location = new System.Drawing.Point(12, 126);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(339, 311);
            this.ultraGroupBox4.TabIndex = 28;
            this.ultraGroupBox4.Text = "Selecionados";
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEdit,
            this.toolStripLabel1,
            this.txtFilterSelecteds});
            this.toolStrip2.Location = new System.Drawing.Point(1, 16);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(337, 25);
            this.toolStrip2.Stretch = true;
            this.toolStrip2.TabIndex = 30;
            this.toolStrip2.Text = "toolStrip1";
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEdit.Enabled = false;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(23, 22);
            this.btnEdit.Text = "Editar Perfil";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // gridSelecteds
            // 
            this.gridSelecteds.DataMember = "dtSelecteds";
            this.gridSelecteds.DataSource = this.dsUsers;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            appearance16.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridSelecteds.DisplayLayout.Appearance = appearance16;
            this.gridSelecteds.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn6.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn6.Header.CheckBoxSynchronization = Infragistics.Win.UltraWinGrid.HeaderCheckBoxSynchronization.RowsCollection;
            ultraGridColumn6.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Always;
            ultraGridColumn6.Header.VisiblePosition = 0;
            ultraGridColumn6.MaxWidth = 40;
            ultraGridColumn6.MinWidth = 40;
            ultraGridColumn6.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn6.Width = 40;
            ultraGridColumn7.Header.VisiblePosition = 1;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn7.Width = 20;
            ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn8.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn8.Header.VisiblePosition = 3;
            ultraGridColumn8.Width = 135;
            ultraGridColumn9.Header.VisiblePosition = 4;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn10.Header.VisiblePosition = 5;
            ultraGridColumn10.Hidden = true;
            ultraGridColumn11.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn11.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn11.Header.VisiblePosition = 6;
            ultraGridColumn12.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance17.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance17.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn12.CellAppearance = appearance17;
            ultraGridColumn12.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn12.DataType = typeof(System.Drawing.Image);
            ultraGridColumn12.Header.Caption = "Tipo";
            ultraGridColumn12.Header.VisiblePosition = 2;
            ultraGridColumn12.Width = 36;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12});
            ultraGridBand2.GroupHeadersVisible = false;
            ultraGridBand2.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridSelecteds.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.gridSelecteds.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridSelecteds.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance18.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance18.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance18.BorderColor = System.Drawing.SystemColors.Window;
            this.gridSelecteds.DisplayLayout.GroupByBox.Appearance = appearance18;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridSelecteds.DisplayLayout.GroupByBox.BandLabelAppearance = appearance19;
            this.gridSelecteds.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridSelecteds.DisplayLayout.GroupByBox.Hidden = true;
            this.gridSelecteds.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance20.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance20.BackColor2 = System.Drawing.SystemColors.Control;
            appearance20.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance20.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridSelecteds.DisplayLayout.GroupByBox.PromptAppearance = appearance20;
            this.gridSelecteds.DisplayLayout.MaxRowScrollRegions = 1;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            appearance21.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridSelecteds.DisplayLayout.Override.ActiveCellAppearance = appearance21;
            appearance22.BackColor = System.Drawing.SystemColors.Highlight;
            appearance22.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridSelecteds.DisplayLayout.Override.ActiveRowAppearance = appearance22;
            this.gridSelecteds.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridSelecteds.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridSelecteds.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridSelecteds.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridSelecteds.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridSelecteds.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridSelecteds.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridSelecteds.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridSelecteds.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridSelecteds.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridSelecteds.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridSelecteds.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridSelecteds.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridSelecteds.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridSelecteds.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridSelecteds.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridSelecteds.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridSelecteds.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            this.gridSelecteds.DisplayLayout.Override.CardAreaAppearance = appearance23;
            appearance24.BorderColor = System.Drawing.Color.Silver;
            appearance24.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.gridSelecteds.DisplayLayout.Override.CellAppearance = appearance24;
            this.gridSelecteds.DisplayLayout.Override.CellPadding = 0;
            appearance25.BackColor = System.Drawing.SystemColors.Control;
            appearance25.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance25.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance25.BorderColor = System.Drawing.SystemColors.Window;
            this.gridSelecteds.DisplayLayout.Override.GroupByRowAppearance = appearance25;
            appearance26.TextHAlignAsString = "Left";
            this.gridSelecteds.DisplayLayout.Override.HeaderAppearance = appearance26;
            this.gridSelecteds.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridSelecteds.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            appearance27.BorderColor = System.Drawing.Color.Silver;
            this.gridSelecteds.DisplayLayout.Override.RowAppearance = appearance27;
            this.gridSelecteds.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridSelecteds.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridSelecteds.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridSelecteds.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance28.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridSelecteds.DisplayLayout.Override.TemplateAddRowAppearance = appearance28;
            this.gridSelecteds.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridSelecteds.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridSelecteds.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridSelecteds.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridSelecteds.ExitEditModeOnLeave = false;
            this.gridSelecteds.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridSelecteds.Location = new System.Drawing.Point(1, 44);
            this.gridSelecteds.Name = "gridSelecteds";
            this.gridSelecteds.Size = new System.Drawing.Size(337, 263);
            this.gridSelecteds.TabIndex = 25;
            this.gridSelecteds.Text = "ultraGrid1";
            this.gridSelecteds.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridAvaliables_InitializeRow);
            this.gridSelecteds.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.gridSelecteds_AfterRowUpdate);
            this.gridSelecteds.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.gridAvaliables_ClickCell);
            this.gridSelecteds.AfterHeaderCheckStateChanged += new Infragistics.Win.UltraWinGrid.AfterHeaderCheckStateChangedEventHandler(this.gridSelecteds_AfterHeaderCheckStateChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(13, 26);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel1.TabIndex = 28;
            this.ultraLabel1.Text = "Nome:";
            // 
            // txtJobName
            // 
            appearance29.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance29.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance29.ForeColor = System.Drawing.Color.White;
            appearance29.ForeColorDisabled = System.Drawing.Color.White;
            appearance29.TextHAlignAsString = "Left";
            appearance29.TextVAlignAsString = "Middle";
            this.txtJobName.Appearance = appearance29;
            this.txtJobName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtJobName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobName.Enabled = false;
            this.txtJobName.Location = new System.Drawing.Point(53, 20);
            this.txtJobName.Name = "txtJobName";
            this.txtJobName.ReadOnly = true;
            this.txtJobName.Size = new System.Drawing.Size(576, 21);
            this.txtJobName.TabIndex = 0;
            this.txtJobName.TabStop = false;
            // 
            // treeImages
            // 
            this.treeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImages.ImageStream")));
            this.treeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImages.Images.SetKeyName(0, "User 3.png");
            this.treeImages.Images.SetKeyName(1, "Group.png");
            // 
            // rbDenied
            // 
            this.rbDenied.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbDenied.CheckedIndex = 0;
            valueListItem1.DataValue = false;
            valueListItem1.DisplayText = "Permitir";
            valueListItem2.DataValue = true;
            valueListItem2.DisplayText = "Negar";
            this.rbDenied.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.rbDenied.ItemSpacingHorizontal = 5;
            this.rbDenied.ItemSpacingVertical = 5;
            this.rbDenied.Location = new System.Drawing.Point(14, 24);
            this.rbDenied.Name = "rbDenied";
            this.rbDenied.Size = new System.Drawing.Size(120, 18);
            this.rbDenied.TabIndex = 0;
            this.rbDenied.Text = "Permitir";
            this.rbDenied.ValueChanged += new System.EventHandler(this.rbDenied_ValueChanged);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Header;
            this.ultraGroupBox2.Controls.Add(this.rbDenied);
            this.ultraGroupBox2.Location = new System.Drawing.Point(12, 57);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(634, 51);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Tipo da restrição";
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Header;
            this.ultraGroupBox5.Controls.Add(this.txtJobName);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox5.Location = new System.Drawing.Point(12, 9);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(634, 51);
            this.ultraGroupBox5.TabIndex = 29;
            this.ultraGroupBox5.Text = "TORRELIOJob";
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.txtFilterAvaliables});
            this.toolStrip1.Location = new System.Drawing.Point(1, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(250, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 31;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Padding = new System.Windows.Forms.Padding(123, 0, 0, 0);
            this.toolStripLabel1.Size = new System.Drawing.Size(160, 22);
            this.toolStripLabel1.Text = "Filtrar";
            this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFilterSelecteds
            // 
            this.txtFilterSelecteds.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilterSelecteds.Name = "txtFilterSelecteds";
            this.txtFilterSelecteds.Size = new System.Drawing.Size(140, 23);
            this.txtFilterSelecteds.TextChanged += new System.EventHandler(this.txtFilterSelecteds_TextChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Padding = new System.Windows.Forms.Padding(59, 0, 0, 0);
            this.toolStripLabel2.Size = new System.Drawing.Size(96, 22);
            this.toolStripLabel2.Text = "Filtrar";
            this.toolStripLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFilterAvaliables
            // 
            this.txtFilterAvaliables.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilterAvaliables.Name = "txtFilterAvaliables";
            this.txtFilterAvaliables.Size = new System.Drawing.Size(140, 23);
            this.txtFilterAvaliables.TextChanged += new System.EventHandler(this.txtFilterAvaliables_TextChanged);
            // 
            // NFeMonitorPermissionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 474);
            this.Controls.Add(this.ultraGroupBox5);
            this.Controls.Add(this.ultraGroupBox4);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NFeMonitorPermissionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Permissões e-Monitor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NFeMonitorPermissionDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAvaliables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAvaliables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtSelecteds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDeniedSelecteds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSelecteds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbDenied)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton btndelUser;
        private Infragistics.Win.Misc.UltraButton btnaddUser;
        private Infragistics.Win.Misc.UltraButton btnClose;
        /// <summary>
        /// Closes the dialog with OK through its DialogResult, which skips the closing
        /// confirmation.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtJobName;
        /// <summary>
        /// Index 0 holds the user icon and index 1 the group icon, as read by the row initializer.
        /// </summary>
        private System.Windows.Forms.ImageList treeImages;
        /// <summary>
        /// Its value is false for allow (the initial item) and true for deny, read with
        /// Convert.ToBoolean throughout.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbDenied;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        /// <summary>
        /// Holds the candidate, allowed and denied tables in that order; both grids bind to it by
        /// table name.
        /// </summary>
        private System.Data.DataSet dsUsers;
        private System.Data.DataTable dtAvaliables;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridAvaliables;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn3;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridSelecteds;
        private System.Data.DataTable dtSelecteds;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataColumn dataColumn18;
        private System.Data.DataColumn dataColumn19;
        private System.Data.DataColumn dataColumn20;
        private System.Data.DataTable dtDeniedSelecteds;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox txtFilterSelecteds;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox txtFilterAvaliables;
    }
}
