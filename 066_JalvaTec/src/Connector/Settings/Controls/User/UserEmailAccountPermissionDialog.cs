/*
 * Edits which users and groups are allowed or denied on one e-mail account, using two list views:
 * the available entries loaded from the user service, and the entries selected for the mode chosen
 * in rbDenied. The caller sets Email and EmailPermissions; the setter fills the selected list for
 * the current mode, and SynchronizeUserLists then drops those names from the available list. Add
 * and remove clicks move items between the lists and add or remove entries in the shared
 * _emailPermissions list, which the getter hands back by reference. Switching the mode rebuilds
 * both lists, and closing without Gravar after a change goes through a confirmation helper.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business.User;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.Connector.Settings.Controls.User
{
    public partial class UserEmailAccountPermissionDialog : Form
    {
        private IUserService _userService;
        /// <summary>
        /// Set by any add or remove click that had a selection, even if every add was refused, and
        /// read only when the form closes.
        /// </summary>
        private bool _confirmFormClosing = false;
        /// <summary>
        /// Holds both allow and deny entries at once; the lists only ever show the entries whose
        /// Denied matches rbDenied.
        /// </summary>
        private List<UserEmailAccountPermissionVO> _emailPermissions = new List<UserEmailAccountPermissionVO>();

        #region [ CONSTRUCTORS ]

        public UserEmailAccountPermissionDialog()
        {
            InitializeComponent();
            // The service must be resolved before LoadToSelectUserList, which reads all users and
            // groups from it.
            _userService = (IUserService)ConnectorMain.Instance.Factory.GetService(global::JalvaTec.Services.Business.ServiceConst.User);
            LoadToSelectUserList();
        }
        #endregion

        #region [ PROPERTIES ]

        public List<JalvaTec.Services.Business.User.UserEmailAccountPermissionVO> EmailPermissions
        {
            get
            {
                return _emailPermissions;
            }
            set
            {
                // The list is kept by reference, so later add and remove clicks change the
                // caller's own list.
                _emailPermissions = value;
                // rbDenied.Value is the DataValue of the checked item, false for Permitir and true
                // for Negar, so it picks which entries are shown.
                LoadEmailUsers(Convert.ToBoolean(rbDenied.Value));
            }
        }

        /// <summary>
        /// Sets or gets the Email
        /// </summary>
        public String Email
        {
            get
            {
                return txtEmail.Value.ToString();
            }
            set
            {
                txtEmail.Value = value;
            }
        }
        #endregion

        #region [ SYNCHRONIZE LIST ]

        #region [ LOAD AND REMOVE DATA FROM SHOW LIST ]
        /// <summary>
        /// Rebuilds the selected list from _emailPermissions for one mode, then removes the same
        /// names from the available list so no name appears in both.
        /// </summary>
        private void LoadEmailUsers(bool denied)
        {
            lstSelectedUsers.Items.Clear();
            // selected in the list of selected
            foreach (JalvaTec.Services.Business.User.UserEmailAccountPermissionVO emailUser in _emailPermissions)
            {
                if (emailUser.Denied == denied)
                {
                    UltraListViewItem itemList = new UltraListViewItem();
                    itemList.Value = emailUser.User.Name;
                    itemList.Tag = emailUser.User;
                    // Index 1 of treeImages is the group icon and index 0 the user icon, matching
                    // the key names set on the image list.
                    itemList.Appearance.Image = emailUser.User.Kind == UserComponentKindEnum.Group ? treeImages.Images[1] : treeImages.Images[0]; ;
                    lstSelectedUsers.Items.Add(itemList);
                }
            }
            SynchronizeUserLists();
        }

        /// <summary>
        /// Rebuilds the available list from the first table returned by FindAll, with a group or
        /// end user object in each item's Tag carrying its ID and name.
        /// </summary>
        private void LoadToSelectUserList()
        {
            lstUserToSelect.Items.Clear();
            foreach (DataRow row in _userService.FindAll().Tables[0].Rows)
            {
                // The KIND column is converted to int and cast to the enum, so it must hold a
                // numeric value.
                UserComponentKindEnum userKind = (UserComponentKindEnum)Convert.ToInt32(row["KIND"]);
                // Profiles are never offered, so only users and groups reach the lists.
                if (userKind != UserComponentKindEnum.Profile)
                {
                    UltraListViewItem itemList = new UltraListViewItem();
                    itemList.Value = row["NAME"];
                    if (userKind == UserComponentKindEnum.Group)
                    {
                        UserGroupVO userGroup = new UserGroupVO();
                        ((global::JalvaTec.Services.Business.User.UserComponent)userGroup).ID = Convert.ToInt32(row["ID"]);
                        userGroup.Name = row["NAME"].ToString();
                        itemList.Tag = userGroup;
                        itemList.Appearance.Image = treeImages.Images[1];
                    }
                    else
                    {
                        EndUserVO endUser = new EndUserVO();
                        ((global::JalvaTec.Services.Business.User.UserComponent)endUser).ID = Convert.ToInt32(row["ID"]);
                        ((global::JalvaTec.Services.Business.User.UserComponent)endUser).Name = (string)row["NAME"];
                        itemList.Tag = endUser;
                        itemList.Appearance.Image = treeImages.Images[0];
                    }
                    lstUserToSelect.Items.Add(itemList);
                }
            }
        }

        /// <summary>
        /// Matches by display name, not by ID, and removes only the first available item with that
        /// name.
        /// </summary>
        private void SynchronizeUserLists()
        {
            foreach (UltraListViewItem item in lstSelectedUsers.Items)
            {
                bool find = false;
                int index = -1;
                foreach (UltraListViewItem item1 in lstUserToSelect.Items)
                {
                    if (item.Value.Equals(item1.Value))
                    {
                        find = true;
                        index = item1.Index;
                        break;
                    }
                }
                if (find)
                {
                    lstUserToSelect.Items.RemoveAt(index);
                }
            }
        }
        #endregion

        #region [ BUTTONS ]

        private void btnaddUser_Click(object sender, EventArgs e)
        {
            if (lstUserToSelect.SelectedItems.Count > 0)
            {
                _confirmFormClosing = true;
                lstSelectedUsers.SelectedItems.Clear();
                // The selection is copied with ToList because the loop moves items out of the
                // collection it reads.
                foreach (UltraListViewItem item in lstUserToSelect.SelectedItems.Cast<UltraListViewItem>().ToList())
                {
                    // A name that already has any entry, in either mode, is refused with a
                    // warning, so each user or group gets at most one permission here.
                    if (!isSelected(item))
                    {
                        lstUserToSelect.Items.Remove(item);
                        lstSelectedUsers.Items.Add(item);
                        lstSelectedUsers.SelectedItems.Add(item);

                        // The new entry takes the current mode; for example, adding a group while
                        // Negar is checked stores Denied = true.
                        UserComponent user = (UserComponent)item.Tag;
                        UserEmailAccountPermissionVO emailPermission = new UserEmailAccountPermissionVO();
                        emailPermission.Denied = Convert.ToBoolean(rbDenied.Value);
                        emailPermission.User = user;
                        _emailPermissions.Add(emailPermission);
                        
                        ConnectorMain.Instance.ShowMessage(String.Empty, MessageEnum.None);
                    }
                    else
                    {
                        ConnectorMain.Instance.ShowMessage("O usuário/grupo possui permissionamento.", MessageEnum.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the entry by user ID and mode; returns null when none matches.
        /// </summary>
        private UserEmailAccountPermissionVO GetUserEmailAccountPermission(UserComponent user, bool denied)
        {
            foreach (UserEmailAccountPermissionVO userEmailPermission in _emailPermissions)
            {
                if (userEmailPermission.User.ID == user.ID && userEmailPermission.Denied == denied)
                {
                    return userEmailPermission;
                }
            }
            return null;
        }

        private void btndelUser_Click(object sender, EventArgs e)
        {
            if (lstSelectedUsers.SelectedItems.Count > 0)
            {
                _confirmFormClosing = true;
                foreach (UltraListViewItem item in lstSelectedUsers.SelectedItems.Cast<UltraListViewItem>().ToList())
                {
                    lstSelectedUsers.Items.Remove(item);
                    lstUserToSelect.Items.Add(item);
                    lstUserToSelect.SelectedItems.Add(item);

                    UserComponent user = (UserComponent)item.Tag;
                    // Only the entry of the current mode is removed, so an entry for the same user
                    // in the other mode stays.
                    UserEmailAccountPermissionVO emailPermission = GetUserEmailAccountPermission(user, Convert.ToBoolean(rbDenied.Value));
                    _emailPermissions.Remove(emailPermission);
                }
            }
            ConnectorMain.Instance.ShowMessage(String.Empty, MessageEnum.None);
        }

        /// <summary>
        /// Reloads the available list from the service and fills the selected list for the new
        /// mode, then reapplies the selected-list filter to the new items.
        /// </summary>
        private void rbDenied_ValueChanged(object sender, EventArgs e)
        {
            LoadToSelectUserList();
            SynchronizeUserLists();
            LoadEmailUsers(Convert.ToBoolean(rbDenied.Value));
            ConnectorMain.Instance.ShowMessage(String.Empty, MessageEnum.None);
            txtFilterSelecteds_TextChanged(sender, e);
        }

        #endregion

        #endregion

        /// <summary>
        /// Compares the item's display name with every entry's user name, in both modes.
        /// </summary>
        private bool isSelected(UltraListViewItem verifyItem)
        {
            foreach (UserEmailAccountPermissionVO emailPermission in _emailPermissions)
            {
                if (verifyItem.Value.Equals(emailPermission.User.Name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Closing through Gravar sets DialogResult to OK and skips the check; any other close
        /// after a change hands the event to Utility.ConfirmFormClosing.
        /// </summary>
        private void UserEmailAccountPermissionDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != System.Windows.Forms.DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(String.Empty, MessageEnum.None);
            }
        }

        /// <summary>
        /// Hides available items whose name lacks the filter text, ignoring case; for example,
        /// "ana" keeps "Mariana" and hides "Pedro". Empty or blank text shows all items.
        /// </summary>
        private void txtFilterAvaliables_TextChanged(object sender, EventArgs e)
        {
            string filterText = txtFilterAvaliables.Text;
            // BeginUpdate and EndUpdate wrap the loop so the list repaints once rather than for
            // each item.
            lstUserToSelect.BeginUpdate();
            if (!string.IsNullOrWhiteSpace(filterText))
            {
                foreach (UltraListViewItem item in lstUserToSelect.Items)
                {
                    if (item.Value.ToString().ToLower().IndexOf(filterText.ToLower()) == -1)
                    {
                        item.Visible = false;
                    }
                    else
                    {
                        item.Visible = true;
                    }
                }
            }
            else
            {
                foreach (UltraListViewItem item in lstUserToSelect.Items)
                {
                    item.Visible = true;
                }
            }
            lstUserToSelect.EndUpdate();
        }

        /// <summary>
        /// Same case-insensitive substring filter as the available list, applied to the selected
        /// list.
        /// </summary>
        private void txtFilterSelecteds_TextChanged(object sender, EventArgs e)
        {
            string filterText = txtFilterSelecteds.Text;
            lstSelectedUsers.BeginUpdate();
            if (!string.IsNullOrWhiteSpace(filterText))
            {
                foreach (UltraListViewItem item in lstSelectedUsers.Items)
                {
                    if (item.Value.ToString().ToLower().IndexOf(filterText.ToLower()) == -1)
                    {
                        item.Visible = false;
                    }
                    else
                    {
                        item.Visible = true;
                    }
                }
            }
            else
            {
                foreach (UltraListViewItem item in lstSelectedUsers.Items)
                {
                    item.Visible = true;
                }
            }
            lstSelectedUsers.EndUpdate();
        }
    }
}
