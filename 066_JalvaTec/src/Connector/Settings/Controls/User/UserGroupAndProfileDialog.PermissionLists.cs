/*
 * Handles the list-editing events of the user, group and profile dialog: allowed IPs, filtered
 * CNPJs, the front end cstat lists, monitor permissions and cold profiles. IP, CNPJ and cstat
 * handlers change the configuration of the shared _userComponent and then rebuild the matching
 * DataTable or list box from it. Monitor permissions and cold profiles live in the
 * MonitorPermissions and ColdProfiles collections. Rows are picked by a Selected checkbox column
 * and matched back by job or cold connection id. Detail dialogs get the ids already listed; what
 * they return is appended or replaces the edited entries. Many handlers set _confirmFormClosing so
 * the form knows it has unsaved changes.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using JalvaTec.eForms.Connector.Settings.Properties;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.User;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.eForms.Services.Business.IRecepedi;
using JalvaTec.eForms.Services.Business.Service;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Business.Control;
using JalvaTec.Services.Business.Department;
using JalvaTec.Services.Business.Group;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using ColumnHeader = Infragistics.Win.UltraWinListView.ColumnHeader;
using UserGroupVO = JalvaTec.Services.Business.User.UserGroupVO;
#endregion


namespace JalvaTec.Connector.Settings.Controls.User
{
    public partial class UserGroupAndProfileDialog : Form {
        #region Construtores/Destrutores
        #endregion

        #region Atributos
        #endregion

        #region Propriedades
        #endregion

        #region Propriedades Publicas
        #endregion

        #region Propriedades Privadas
        #endregion

        #region Atributos Privados
        #endregion

        #region Metodos
        #endregion

        #region Metodos Publicos
        #endregion

        #region Metodos Privados
        /// <summary>
        /// Opens AddIPDialog on the current user component. On OK the IP table is cleared and
        /// refilled from aff.User's AllowAccess.IP list. On any other result the grid is left as it
        /// was. DoOperation sits inside the loop, so it runs once per listed IP and not at all when
        /// the list is empty.
        /// </summary>
        private void btnAddIP_Click(object sender, System.EventArgs e) {
            AddIPDialog aff = new AddIPDialog();
            aff.User = _userComponent;
            if (aff.ShowDialog() == DialogResult.OK) {
                dtIPs.Rows.Clear();
                foreach (string ip in aff.User.Config.Fields.AllowAccess.IP) {
                    dtIPs.Rows.Add(ip);
                    DoOperation();
                }
            }
        }
        
        /// <summary>
        /// Only the first selected row is used, even when several are highlighted. Its IP text is
        /// removed from the stored AllowAccess.IP list, and LoadIPs then redraws the grid from the
        /// user component rather than deleting the grid row directly.
        /// </summary>
        private void btnRemoveIP_Click(object sender, System.EventArgs e) {
            SelectedRowsCollection selectedRows = gridIPs.Selected.Rows;
            if (selectedRows == null || selectedRows.Count == 0) {
                Utility.ShowError("Nenhum IP selecionado para exclusão");
                return;
            }

            if (Utility.ShowQuestion("Confirma remoção do IP selecionado?") == DialogResult.Yes) {
                _userComponent.Config.Fields.AllowAccess.IP.Remove(selectedRows[0].Cells["IP"].Value.ToString());
                LoadIPs(_userComponent);
            }
        }
        
        /// <summary>
        /// A null value leaves the department combo with no department chosen.
        /// </summary>
        private void ClearDepartment() { cmbDepartment.Value = null; }
        
        /// <summary>
        /// _confirmFormClosing is raised only when _setting is off, so values loaded by code do not
        /// count as user edits. _enableDestConsult is updated before LoadTabsMonitor rebuilds the
        /// combo, and Rows[0] then expects the rebuilt combo to have at least one row.
        /// </summary>
        private void chkEnableRegisterConsult_CheckedChanged(object sender, EventArgs e) {
            if (!_setting) {
                _confirmFormClosing = true;
            }
            _enableDestConsult = chkEnableRegisterConsult.Checked;
            LoadTabsMonitor();
            cmbTabsMonitor.Rows[0].Selected = true;
            DoOperation();
        }

        /// <summary>
        /// Works like the IP add, except each stored CNPJ goes through ApplyCnpjMask. The grid
        /// therefore holds masked text while the configuration keeps the stored form, which is why
        /// removal has to mask the stored entries to find a match.
        /// </summary>
        private void btnAddCNPJ_Click(object sender, EventArgs e) {
            AddCNPJDialog aff = new AddCNPJDialog();
            aff.User = _userComponent;
            if (aff.ShowDialog() == DialogResult.OK) {
                dtCNPJs.Rows.Clear();
                foreach (string ip in aff.User.Config.Fields.ConnectFilterCNPJ.CNPJ) {
                    dtCNPJs.Rows.Add(ip.ApplyCnpjMask());
                    DoOperation();
                }
            }
        }
        
        private void btnRemoveCNPJ_Click(object sender, System.EventArgs e) {
            SelectedRowsCollection selectedRows = gridCNPJs.Selected.Rows;
            if (selectedRows == null || selectedRows.Count == 0) {
                Utility.ShowError("Nenhum CNPJ selecionado para exclusão");
                return;
            }

            if (Utility.ShowQuestion("Confirma remoção do CNPJ selecionado?") == DialogResult.Yes) {
                // The grid text is shown with the CNPJ mask applied, so the stored entry whose
                // masked form matches it is the one removed.
                string cnpj = selectedRows[0].Cells["CNPJ"].Value.ToString();
                _userComponent.Config.Fields.ConnectFilterCNPJ.CNPJ.Remove(_userComponent.Config.Fields.ConnectFilterCNPJ.CNPJ.FirstOrDefault(x => x.ApplyCnpjMask() == cnpj));
                LoadCNPJs(_userComponent);
            }
        }
        
        /// <summary>
        /// dtCNPJs.Clear() empties the table before the masked CNPJs are added back in stored
        /// order. The active cell and row appearances are then reset on the rebuilt grid.
        /// </summary>
        private void LoadCNPJs(UserComponent user) {
            dtCNPJs.Clear();
            foreach (string ips in user.Config.Fields.ConnectFilterCNPJ.CNPJ) {
                dtCNPJs.Rows.Add(ips.ApplyCnpjMask                ());
            }
            gridCNPJs.DisplayLayout.Override.ActiveCellAppearance.Reset();
            gridCNPJs.DisplayLayout.Override.ActiveRowAppearance.Reset();
        }
        
        /// <summary>
        /// Botão de adição da lista de cstats monitorados pelo FrontEnd.
        /// </summary>
        private void btnAddCstat_Click(object sender, EventArgs e) {
            // With nothing selected, SelectedItem is null, the cast yields null and only the
            // rebind below runs.
            var selectedItem = (FixableCstatVO)listBoxAllFixableCstats.SelectedItem;

            if (selectedItem != null) {
                AddCstat(selectedItem);
            }
            
            // The rebind runs whether or not an item moved, so both list boxes are redrawn from
            // listOfAllCstats and listOfSelectedCstats.
            BindDataListBoxComponents();
        }

        /// <summary>
        /// Botão de remoção da lista de cstats monitorados pelo FrontEnd.
        /// </summary>
        private void btnRemoveCstat_Click(object sender, EventArgs e) {
            var selectedItem = (FixableCstatVO)listBoxGroupFixableCstats.SelectedItem;
            if (selectedItem != null) {
                RemoveCstat(selectedItem);
            }

            BindDataListBoxComponents();
        }

        /// <summary>
        /// Botão de adição da lista de cstats monitorados pelo FrontEnd.
        /// </summary>
        private void btnAddAllCstats_Click(object sender, EventArgs e) {
            // ToList takes a copy of listOfAllCstats first, because AddCstat removes entries from
            // that same list and changing a list while iterating over it would fail. Codes already
            // selected are skipped inside AddCstat.
            listOfAllCstats.Select(x => x).ToList().ForEach(x => {
                AddCstat(x);
            });
            
            BindDataListBoxComponents();
        }

        /// <summary>
        /// Botão de remoção da lista de cstats monitorados pelo FrontEnd.
        /// </summary>
        private void btnRemoveAllCstats_Click(object sender, EventArgs e) {
            // AddRange runs before Clear, because clearing first would leave nothing to move back.
            // The user's config FixableCstat list is cleared as well, so the three collections
            // agree that nothing is selected.
            listOfAllCstats.AddRange(listOfSelectedCstats.Select(x => x).ToList());
            listOfSelectedCstats.Clear();
            
            this._userComponent.Config.Fields.AllowedFrontEndCstats.FixableCstat.Clear();

            BindDataListBoxComponents();
        }

        /// <summary>
        /// Adiciona o cstat a seleção.
        /// </summary>
        /// <param name="selectedItem"></param>
        private void AddCstat(FixableCstatVO selectedItem) {
            // Duplicates are matched by FixableCstat code, not by object identity, so adding a
            // code that is already selected changes nothing. Otherwise the code goes into the user
            // config and the object into listOfSelectedCstats. Every entry with that code leaves
            // listOfAllCstats. For example, adding code 539 twice stores it once and removes it
            // from the available list.
            if (listOfSelectedCstats.Any(x => x.FixableCstat == selectedItem.FixableCstat) == false) {
                this._userComponent.Config.Fields.AllowedFrontEndCstats.FixableCstat.Add(selectedItem.FixableCstat);
                listOfSelectedCstats.Add(selectedItem);
                listOfAllCstats.RemoveAll(x => x.FixableCstat == selectedItem.FixableCstat);
            }
        }

        /// <summary>
        /// Remove o cstat da seleção e volta para as opções.
        /// </summary>
        /// <param name="selectedItem"></param>
        private void RemoveCstat(FixableCstatVO selectedItem) {
            // Only a code that is currently selected is moved back. RemoveAll drops every selected
            // object with that code, while only the passed object is added to listOfAllCstats.
            if (listOfSelectedCstats.Any(x => x.FixableCstat == selectedItem.FixableCstat)) {
                this._userComponent.Config.Fields.AllowedFrontEndCstats.FixableCstat.Remove(selectedItem.FixableCstat);
                listOfSelectedCstats.RemoveAll(x => x.FixableCstat == selectedItem.FixableCstat);
                listOfAllCstats.Add(selectedItem);
            }
        }

        /// <summary>
        /// Define a DataSource dos DataBindings das ListBox.
        /// </summary>
        private void BindDataListBoxComponents() {
            // Each list box is rebound to a fresh copy sorted by FixableCstat code, and its
            // previous SelectedIndex is restored only if it still fits. For example, with index 3
            // saved and 3 items left (last index 2), 2 < 3, so the selection becomes -1 (none).
            // With index 1 and 3 items it stays at 1.
            var index = listBoxAllFixableCstats.SelectedIndex;
            listBoxAllFixableCstats.DataSource = listOfAllCstats.OrderBy(x => x.FixableCstat).ToList();
            // DisplayMember is blanked and then set again so the list box reapplies the property
            // name to the new data source, even though the name has not changed.
            listBoxAllFixableCstats.DisplayMember = "";
            listBoxAllFixableCstats.DisplayMember = nameof(FixableCstatVO.FormsDisplayDescription);
            listBoxAllFixableCstats.ValueMember = nameof(FixableCstatVO.Id);
            listBoxAllFixableCstats.SelectedIndex = listBoxAllFixableCstats.Items.Count - 1 < index ? -1 : index;

            index = listBoxGroupFixableCstats.SelectedIndex;
            listBoxGroupFixableCstats.DataSource = listOfSelectedCstats.OrderBy(x => x.FixableCstat).ToList();
            listBoxGroupFixableCstats.DisplayMember = "";
            listBoxGroupFixableCstats.DisplayMember = nameof(FixableCstatVO.FormsDisplayDescription);
            listBoxGroupFixableCstats.ValueMember = nameof(FixableCstatVO.Id);
            listBoxGroupFixableCstats.SelectedIndex = listBoxGroupFixableCstats.Items.Count - 1 < index ? -1 : index;
        }

        /// <summary>
        /// Evento para exibir o tooltip quando passar o mouse em cima de itens da ListBox.
        /// </summary>
        private void listBoxGroupFixableCstats_MouseMove(object sender, MouseEventArgs e) {
            // IndexFromPoint returns -1 when the pointer is over no item. The tooltip text is
            // reassigned only when the hovered index changes, so moving within one item does not
            // reset it on every mouse move. With an empty list the tooltip is switched off.
            var hoveredIndex = this.listBoxGroupFixableCstats.IndexFromPoint(e.Location);

            if (listBoxGroupFixableCstats.Items.Count == 0) {
                tt1.Active = false;
            }

            if (this.hoveredIndex != hoveredIndex) {
                this.hoveredIndex = hoveredIndex;

                if (hoveredIndex > -1) {
                    // The tooltip is switched off while its text is replaced and switched on again
                    // afterward, so it shows the hovered item's FormsDisplayDescription.
                    tt1.Active = false;
                    tt1.SetToolTip(this.listBoxGroupFixableCstats, ((FixableCstatVO)this.listBoxGroupFixableCstats.Items[hoveredIndex]).FormsDisplayDescription);
                    tt1.Active = true;
                }
            }
        }

        /// <summary>
        /// Evento para exibir o tooltip quando passar o mouse em cima de itens da ListBox.
        /// </summary>
        private void listBoxAllFixableCstats_MouseMove(object sender, MouseEventArgs e) {
            // Mirrors the selected-list handler for the available list, using the same tt1 tooltip
            // and the same hoveredIndex field.
            var hoveredIndex = this.listBoxAllFixableCstats.IndexFromPoint(e.Location);

            if (listBoxAllFixableCstats.Items.Count == 0) {
                tt1.Active = false;
            }

            if (this.hoveredIndex != hoveredIndex) {
                this.hoveredIndex = hoveredIndex;
                
                if (hoveredIndex > -1) {
                    tt1.Active = false;                        
                    tt1.SetToolTip(this.listBoxAllFixableCstats, ((FixableCstatVO) this.listBoxAllFixableCstats.Items[hoveredIndex]).FormsDisplayDescription);
                    tt1.Active = true;
                }
            }
        }
        
        /// <summary>
        /// Toggling the checkbox replaces _userComponent with a newly built UserProfileVO or
        /// EndUserVO. Only the Name is copied from the previous component here, and DoOperation
        /// then runs on the new one.
        /// </summary>
        private void cbProfile_CheckedChanged(object sender, EventArgs e) {
            // Ignored while _setting is on, so loading the dialog's values does not rebuild the
            // component.
            if (_setting) { return; }
            _confirmFormClosing = true;
            UserComponent user = null;
            // Profile mode disables the group, admin, master, password, department and
            // change-password controls, hides tabs 0, 4, 7 and 8, and selects tab 1, since tab 0
            // is hidden.
            if (cbProfile.Checked) {
                user = new UserProfileVO();
                cbGroup.Enabled           = false;
                cbAdmin.Enabled           = false;
                cbMaster.Enabled          = false;
                txtPassword.Enabled       = false;
                txtPasswordConf.Enabled   = false;
                cmbDepartment.Enabled     = false;
                cbChangePassword.Enabled  = false;
                tabControl.Tabs[0].Visible = false;
                tabControl.Tabs[4].Visible = false;
                tabControl.Tabs[7].Visible = false;
                tabControl.Tabs[8].Visible = false;

                
                user                      = new UserProfileVO();
                tabControl.Tabs[1].Selected = true;
            }
            else {
                cbGroup.Enabled = true;
                user = new EndUserVO();
                cbGroup.Enabled          = true;
                cbAdmin.Enabled          = true;
                cbMaster.Enabled         = true;
                txtPassword.Enabled      = true;
                txtPasswordConf.Enabled  = true;
                cmbDepartment.Enabled    = true;
                cbChangePassword.Enabled = true;
                // User mode re-enables those controls, shows tabs 0, 4 and 7 and returns the
                // selection to tab 0.
                tabControl.Tabs[0].Visible = true;
                tabControl.Tabs[4].Visible = true;
                tabControl.Tabs[7].Visible = true;
                // Tab 8 is shown in user mode only when both the SELDERIX registration flag and
                // the front end second-model setting are on.
                tabControl.Tabs[8].Visible = RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel;

                tabControl.Tabs[0].Selected = true;
            }

            user.Name = _userComponent.Name;
            _userComponent = user;
            DoOperation();
        }
        
        private void tabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e) {
        }
        
        /// <summary>
        /// Job ids already in MonitorPermissions are handed to the dialog. On OK each returned
        /// permission is appended and the grid is reloaded from the whole collection.
        /// </summary>
        private void btnAddMonitorPermission_Click(object sender, EventArgs e) {
            List<long> selectedJobs = MonitorPermissions.Select(x => Convert.ToInt64(x.JobId)).ToList();

            UserMonitorPermissionDetailsDialog dialog = new UserMonitorPermissionDetailsDialog(_userComponent, selectedJobs);
            if (dialog.ShowDialog() == DialogResult.OK) {
                _confirmFormClosing = true;

                foreach (UserMonitorPermissionDTO permission in dialog.MonitorPermissions) {
                    MonitorPermissions.Add(permission);
                }

                LoadPermissionsIntoGrid(MonitorPermissions);
            }
        }

        /// <summary>
        /// Rows count as selected when their Selected checkbox is set, not when they are merely
        /// highlighted. Each such row's JobId locates its DTO, and First throws if none has that
        /// id. After OK the originals are removed by JobId and the dialog's returned set is
        /// appended, so the returned count may differ from the number selected.
        /// </summary>
        private void btnEditMonitorPermission_Click(object sender, EventArgs e) {
            List<DataRow> selected = GetMonitorPermissionsSelectedRows();
            if (selected == null || selected.Count == 0) {
                Utility.ShowError("Selecione um registro para edição");
                return;
            }

            List<long> selectedJobs = MonitorPermissions.Select(x => Convert.ToInt64(x.JobId)).ToList();
            List<UserMonitorPermissionDTO> selectedMonitorPermissions = new List<UserMonitorPermissionDTO>();
            foreach (DataRow row in selected) {
                long jobId = Convert.ToInt64(row["JobId"].ToString());
                UserMonitorPermissionDTO register = MonitorPermissions.First(x => x.JobId == jobId);
                selectedMonitorPermissions.Add(register);
            }

            // The selected DTOs are passed in a new list object, so selectedMonitorPermissions
            // itself is still available for the removal loop after the dialog closes.
            UserMonitorPermissionDetailsDialog dialog = new UserMonitorPermissionDetailsDialog(_userComponent, new List<UserMonitorPermissionDTO>(selectedMonitorPermissions), selectedJobs);
            if (dialog.ShowDialog() == DialogResult.OK) {
                _confirmFormClosing = true;

                foreach (UserMonitorPermissionDTO register in selectedMonitorPermissions) {
                    MonitorPermissions.Remove(MonitorPermissions.First(x => x.JobId == register.JobId));
                }
                
                foreach (UserMonitorPermissionDTO permission in dialog.MonitorPermissions) {
                    MonitorPermissions.Add(permission);
                }

                LoadPermissionsIntoGrid(MonitorPermissions);
            }
        }

        /// <summary>
        /// Each checked row is converted to a DTO only to read its JobId, and the first permission
        /// in MonitorPermissions with that id is removed before the grid is rebuilt.
        /// </summary>
        private void btnDeleteMonitorPermission_Click(object sender, EventArgs e) {
            List<DataRow> selected = GetMonitorPermissionsSelectedRows();
            if (selected == null || selected.Count == 0) {
                Utility.ShowError("Nenhuma permissão selecionada para exclusão");
                return;
            }

            if (Utility.ShowQuestion("Confirma remoção da(s) permissão(ões) selecionada(as)?") == DialogResult.Yes) {
                _confirmFormClosing = true;

                foreach (DataRow row in selected) {
                    UserMonitorPermissionDTO permission = ConvertPermissionRowToObject(row);
                    MonitorPermissions.Remove(MonitorPermissions.First(x => x.JobId == permission.JobId));
                }

                LoadPermissionsIntoGrid(MonitorPermissions);
            }
        }

        /// <summary>
        /// Update() on every grid row commits pending cell edits to dtMonitorPermissions, so a
        /// checkbox just ticked is counted. Selected is compared as lower-cased text against
        /// "true", which matches both a boolean cell and the "True" string written by the ClickCell
        /// handler.
        /// </summary>
        private List<DataRow> GetMonitorPermissionsSelectedRows() {
            List<DataRow> selected = new List<DataRow>();
            foreach (UltraGridRow row in gridMonitorPermissions.Rows) {
                row.Update();
            }

            foreach (DataRow row in dtMonitorPermissions.Rows) {
                if (row["Selected"].ToString().ToLower() == "true") {
                    selected.Add(row);
                }
            }

            return selected;
        }

        /// <summary>
        /// Same commit-then-scan approach as for monitor permissions, applied to gridColdProfiles
        /// and dtColdProfiles.
        /// </summary>
        private List<DataRow> GetMonitorColdProfilesSelectedRows() {
            List<DataRow> selected = new List<DataRow>();
            foreach (UltraGridRow row in gridColdProfiles.Rows) {
                row.Update();
            }

            foreach (DataRow row in dtColdProfiles.Rows) {
                if (row["Selected"].ToString().ToLower() == "true") {
                    selected.Add(row);
                }
            }

            return selected;
        }

        /// <summary>
        /// UserId, JobId and Denied are converted strictly and throw on text they cannot parse.
        /// ProfileID uses TryParse, so an empty or invalid cell gives 0. Any profile id of 0 or
        /// below becomes null. For example, "" gives 0 and a null profile, while "12" gives profile
        /// 12.
        /// </summary>
        private UserMonitorPermissionDTO ConvertPermissionRowToObject(DataRow row) {
            long userId = Convert.ToInt64(row["UserId"].ToString());
            long jobId = Convert.ToInt64(row["JobId"].ToString());
            string jobName = row["JobName"].ToString();
            bool denied = Convert.ToBoolean(row["Denied"].ToString());
            long profileId;
            string profileName = row["ProfileName"].ToString();
            long.TryParse(row["ProfileID"].ToString(), out profileId);
            long? profileOid = profileId > 0 ? profileId : default(long?);
            
            return new UserMonitorPermissionDTO(userId, jobId, jobName, denied, profileOid, profileName);
        }
               
        private void gridSelecteds_InitializeLayout(object sender, InitializeLayoutEventArgs e) { }

        private void gridMonitorPermissions_Click(object sender, EventArgs e) { }

        /// <summary>
        /// A click on any cell flips the Selected value of every highlighted row between "True" and
        /// "False". The first Update commits pending edits so the current value is read, and the
        /// second commits the flipped string.
        /// </summary>
        private void gridMonitorPermissions_ClickCell(object sender, ClickCellEventArgs e) {
            foreach (UltraGridRow row in gridMonitorPermissions.Selected.Rows) {
                row.Update();
                if (row.Cells["Selected"].Value.ToString().ToLower() == "true") {
                    row.Cells["Selected"].Value = "False";
                }
                else {
                    row.Cells["Selected"].Value = "True";
                }

                row.Update();
            }
        }

        /// <summary>
        /// ColdId values already listed are given to the dialog. On OK the returned profiles are
        /// appended, the grid is rebuilt, and _hasColdPendingAddorEdit is set.
        /// </summary>
        private void btnAddColdProfile_Click(object sender, EventArgs e) {
            List<long> selectedCfgs = ColdProfiles.Select(x => x.ColdId).ToList();

            UserColdProfileDetailsDialog dialog = new UserColdProfileDetailsDialog(_userComponent, selectedCfgs);
            if (dialog.ShowDialog() == DialogResult.OK) {
                _confirmFormClosing = true;

                foreach (UserColdProfileDTO permission in dialog.ColdProfiles) {
                    ColdProfiles.Add(permission);
                }

                LoadColdProfilesIntoGrid(ColdProfiles);
                _hasColdPendingAddorEdit = true;
            }
        }

        /// <summary>
        /// Same replace-by-id pattern as the monitor permission edit, matching the ColdConnectionID
        /// column to ColdId. First throws if a checked row has no matching profile.
        /// </summary>
        private void btnEditColdProfile_Click(object sender, EventArgs e) {
            List<DataRow> selected = GetMonitorColdProfilesSelectedRows();
            if (selected == null || selected.Count == 0) {
                Utility.ShowError("Selecione pelo menos um registro para edição");
                return;
            }

            List<long> selectedCfgs = ColdProfiles.Select(x => x.ColdId).ToList();
            List<UserColdProfileDTO> selectedDetailsCfg = new List<UserColdProfileDTO>();
            foreach (DataRow row in selected) {
                long connId = Convert.ToInt64(row["ColdConnectionID"].ToString());
                UserColdProfileDTO register = ColdProfiles.First(x => x.ColdId == connId);
                selectedDetailsCfg.Add(register);
            }

            UserColdProfileDetailsDialog dialog = new UserColdProfileDetailsDialog(_userComponent, new List<UserColdProfileDTO>(selectedDetailsCfg), selectedCfgs);

            if (dialog.ShowDialog() == DialogResult.OK) {
                _confirmFormClosing = true;

                foreach (UserColdProfileDTO register in selectedDetailsCfg) {
                    ColdProfiles.Remove(ColdProfiles.First(x => x.ColdId == register.ColdId));
                }

                foreach (UserColdProfileDTO permission in dialog.ColdProfiles) {
                    ColdProfiles.Add(permission);
                }

                LoadColdProfilesIntoGrid(ColdProfiles);
                // Marks unsaved edits; while set, deletion of cold profiles is refused.
                _hasColdPendingAddorEdit = true;
            }
        }

        private void btnDeleteColdProfile_Click(object sender, EventArgs e) {
            List<DataRow> selected = GetMonitorColdProfilesSelectedRows();
            if (selected == null || selected.Count == 0) {
                Utility.ShowError("Nenhum perfil Cold selecionado para exclusão");
                return;
            }

            // The check does not depend on the row. Since selected is non-empty at this point, the
            // loop runs at least once, and a set pending flag refuses the whole deletion before
            // any confirmation is asked.
            foreach (DataRow row in selected) {
                if (_hasColdPendingAddorEdit) {
                    Utility.ShowInformation("Certifique-se que não existe(m) conexão(ões) com pendência(s) de adição ou edição antes da exclusão.");
                    return;
                }
            }

            if (Utility.ShowQuestion("Confirma remoção da(s) permissão(ões) selecionada(as)?") == DialogResult.Yes) {
                _confirmFormClosing = true;

                // Each removed profile is also added to DeleteColdProfiles, so the removal is
                // recorded as well as taken out of ColdProfiles before the grid is rebuilt.
                foreach (DataRow row in selected) {
                    long connId = Convert.ToInt64(row["ColdConnectionID"].ToString());
                    var profile = ColdProfiles.Find(x => x.ColdId == connId);
                    ColdProfiles.Remove(ColdProfiles.Find(x => x.ColdId == connId));
                    DeleteColdProfiles.Add(profile);
                }

                LoadColdProfilesIntoGrid(ColdProfiles);
            }
        }
        
        #endregion

        #region Construtores
        #endregion

        #region Destrutores
        #endregion

        #region Atributos Publicos
        #endregion

        #region Eventos
        #endregion
        #region Eventos Publicos
        #endregion
        #region Eventos Protegidos
        #endregion
        #region Eventos Privados
        #endregion

        #region Classes Privadas

        #endregion
    }
}
