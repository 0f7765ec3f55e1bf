/*
 * Keeps the user, group or profile being edited in `_userComponent` in step with the dialog's
 * controls. Handlers such as `ValueChangedControl` and `cbGroup_CheckedChanged` call
 * `DoOperation`. That method copies the checkbox and text states into `Config.Fields`, shows,
 * hides, enables and disables tabs and controls by component kind, then runs the `_userService`
 * checks and enables or disables Save from the outcome. The add and remove handlers keep
 * `GroupComponents`, `usersSelecteds` and the `dtUsersAndGroups` grid in step. Save checks
 * password strength for users, syncs the printer key through `_printerService` and closes with
 * `OK`. While `_setting` is true, these handlers do nothing.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Enumerators;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.DAOFactory;
using JalvaTec.Services.Util;
using JalvaTec.Services.Services;
using JalvaTec.eForms.Services.Services;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Provider;
using JalvaTec.Connector.Settings.Main;
using Newtonsoft.Json;

namespace JalvaTec.Connector.Settings.Controls.User
{
    public partial class UserGroupAndProfileDialog : Form
    {
        /// <summary>
        /// Rebuilds both the model and the control state from scratch on each call. It writes every
        /// flag, then reshapes the controls by kind, then validates. Because each step reads some
        /// checkbox states before later steps may clear them, a value cleared here often reaches
        /// `Config.Fields` only on the next call.
        /// </summary>
        private void DoOperation()
        {
            // While `_setting` is true, nothing is copied into `_userComponent` and no control
            // state is changed.
            if (_setting)
            {
                return;
            }

            // These are switched on unconditionally and then switched off again in the Group and
            // Profile branches below, so each call starts from the same baseline.
            txtPassword.Enabled = true;
            txtPasswordConf.Enabled = true;
            cmbTabsMonitor.Enabled = true;

            // This only enables or disables the email-edition box. Its `Checked` state is left as
            // is and is still copied into `AllowMailEdition` further down.
            chkEmailEdition.Enabled = chkMail.Checked;
            _userComponent.Name = Convert.ToString(txtName.Value);
            _userComponent.Email = Convert.ToString(txtEmail.Value);

            // These two loads run on every pass, before the flags are copied.
            LoadMonitorPermissions();
            LoadColdProfiles();

            // The kind is captured before the branches. Later, this value alone decides whether
            // tab 0 is shown: only for groups, whatever the branches below set.
            bool useProfileVisibility = _userComponent.Kind == UserComponentKindEnum.Group;

            // Each of these assignments overwrites its flag from the current checkbox, whether or
            // not the checkbox is visible or enabled. `Config.Fields` therefore mirrors the
            // checkboxes as they stand at this point of the call.
            _userComponent.Config.Fields.AllowOperationConfirm = chkEntryOperationConfirmed.Checked;
            _userComponent.Config.Fields.AllowServiceInDisagreement = chkEntryServiceInDisagreement.Checked;
            _userComponent.Config.Fields.AllowCancelServiceInDisagreement = chkEntryCancelServiceInDisagreement.Checked;
            _userComponent.Config.Fields.AllowExportCSVEntry = chkEntryExportCSV.Checked;
            _userComponent.Config.Fields.AllowConsultDFeEntry = chkEntryConsultDFe.Checked;
            _userComponent.Config.Fields.AllowMonitorRequestsEntry = chkEntryMonitorRequests.Checked;
            _userComponent.Config.Fields.AllowOperationUnknown = chkEntryUnknownOperation.Checked;
            _userComponent.Config.Fields.AllowOperationNotConfirmed = chkEntryOperationNotConfirmed.Checked;
            _userComponent.Config.Fields.AllowOperationKnowledge = chkEntryKnowledgeOperation.Checked;
            _userComponent.Config.Fields.AllowWaitingCanceling = chkEntryWaitCancellation.Checked;
            _userComponent.Config.Fields.AllowReprocessEntry = chkEntryReprocess.Checked;
            _userComponent.Config.Fields.AllowSearchEvent = chkEntrySearchEvents.Checked;
            _userComponent.Config.Fields.AllowDownloadEntry = chkEntryDownload.Checked;
            _userComponent.Config.Fields.AllowVisualizeEntry = chkEntryVisualize.Checked;
            _userComponent.Config.Fields.AllowTransportOperationConfirm = chkEntryTransportOperationConfirm.Checked;
            _userComponent.Config.Fields.AllowOrigin = chkEntryOrigin.Checked;
            _userComponent.Config.Fields.AllowReceiptDate = chkEntryReceiptDate.Checked;
            _userComponent.Config.Fields.AllowIntegration = chkEntryIntegration.Checked;
            _userComponent.Config.Fields.AllowIntegrationDate = chkEntryIntegrationDate.Checked;
            _userComponent.Config.Fields.AllowPrint = chkPrint.Checked;
            _userComponent.Config.Fields.AllowAbort = chkAbort.Checked;
            _userComponent.Config.Fields.AllowCancel = chkCancel.Checked;
            _userComponent.Config.Fields.AllowRequestExtension = chkRequestExtension.Checked;
            _userComponent.Config.Fields.AllowCCe = chkCCe.Checked;
            _userComponent.Config.Fields.AllowNullify = chkNullify.Checked;
            _userComponent.Config.Fields.AllowReprocess = chkReprocess.Checked;
            _userComponent.Config.Fields.AllowDownload = chkDownload.Checked;
            _userComponent.Config.Fields.AllowRejections = chkRejections.Checked;
            _userComponent.Config.Fields.AllowExportCSV = chkExportCSV.Checked;
            _userComponent.Config.Fields.AllowReprintLog = chkReimpression.Checked;
            _userComponent.Config.Fields.AllowMonitorRequests = chkMonitorRequests.Checked;
            _userComponent.Config.Fields.AllowSearchThroughERPIdentifierField = chkAllowSearchThroughERPIdentifierField.Checked;
            // The `Processes` sub-object holds the per-integration process flags, filled the same
            // way from their own checkboxes.
            _userComponent.Config.Fields.Processes.Authorization = chkAuthorizationIntegration.Checked;
            _userComponent.Config.Fields.Processes.Cancel = chkCancelIntegration.Checked;
            _userComponent.Config.Fields.Processes.Nullify = chkNullifyIntegration.Checked;
            _userComponent.Config.Fields.Processes.Rejections = chkRejectionIntegration.Checked;
            _userComponent.Config.Fields.Processes.Events = chkEventIntegration.Checked;
            _userComponent.Config.Fields.Processes.ReprocessLastRejectedEvent = chkReprocessLastRejectedEvent.Checked;
            _userComponent.Config.Fields.Processes.CreateAdjustProcess = chkCreateAdjustProcess.Checked;
            _userComponent.Config.Fields.Processes.ReprocessB2B = chkReprocessB2B.Checked;
            _userComponent.Config.Fields.AllowBiDestinationFiles = chkBiDestinationFiles.Checked;

            // Download Cold
            _userComponent.Config.Fields.AllowDownloadCold = chkDowloadCold.Checked;
            // This stores the text as it is now. If `chkDowloadAssociatedDocs` is unchecked, the
            // text box is emptied further down, and that empty value reaches `AssociatedDocs` only
            // on a later call.
            _userComponent.Config.Fields.AssociatedDocs = txtAssociatedDocs.Text;

            _userComponent.Config.Fields.AllowCSV = chkCSV.Checked;
            _userComponent.Config.Fields.AllowRequests = chkRequests.Checked;
            _userComponent.Config.Fields.AllowMail = chkMail.Checked;
            _userComponent.Config.Fields.HiddenNullifyCold = chkHiddenNullifyCold.Checked;
            _userComponent.Config.Fields.AllowPreVisualizeDownloadCold = chkPreVisualizeDownload.Checked;
            _userComponent.Config.Fields.AllowDownloadLimit = chkDownloadLimit.Checked;
            // `Convert.ToString` turns a null control value into an empty string. When the
            // download limit is off, this value is replaced with "0" a few lines below.
            _userComponent.Config.Fields.QntDownload = Convert.ToString(txtMaxPedDown.Value);
            _userComponent.Config.Fields.BlockPwdChange = chkBlockPwdChange.Checked;
            _userComponent.Config.Fields.AllowDisplayColumnFilterDest = chkDisplayColumnFilterDest.Checked;
            _userComponent.Config.Fields.AllowDisplayColumnLastRejectionOfTheDocument = chkDisplayColumnLastRejectionOfTheDocument.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForCorrectionsOfDocument = chkDisplayScreenForCorrectionsOfDocument.Checked;
            _userComponent.Config.Fields.AllowDisplayErpControlColumn = chkShowErpControlColumn.Checked;
            _userComponent.Config.Fields.AllowDisplayEmitCNPJColumn = chkShowEmitCNPJColumn.Checked;
            _userComponent.Config.Fields.AllowMailEdition = chkEmailEdition.Checked;
            _userComponent.Config.Fields.AllowReports = chkReports.Checked;
            _userComponent.Config.Fields.AllowInsuccess = chkInsuccess.Checked;
            _userComponent.Config.Fields.AllowInterestedActor = chkInterestedActor.Checked;
            _userComponent.Config.Fields.AllowColumnISIBSCBSReception = checkEDisplayColumnISIBSCBSReception.Checked;
            _userComponent.Config.Fields.AllowColumnISIBSCBSEmission = checkEDisplayColumnISIBSCBSEmission.Checked;
            _userComponent.Config.Fields.AllowFinancialEvtEmission = chkFinancialEvt.Checked;
            _userComponent.Config.Fields.AllowFinancialEvtReception = chkEntryFinancialEvt.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForProcessedDocuments = chkDisplayScreenForProcessedDocuments.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForInvalidDocuments = chkDisplayScreenForInvalidDocuments.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForRelatedDocuments = chkDisplayScreenForRelatedDocuments.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForControlledPrint = chkDisplayScreenForControlledPrint.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForEntryDocuments = chkDisplayScreenForEntryDocuments.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForInvalidEntryDocuments = chkDisplayScreenForInvalidEntryDocuments.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForProcessManager = chkDisplayScreenForProcessManager.Checked;
            _userComponent.Config.Fields.AllowRegisterConsult = chkEnableRegisterConsult.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForUnauthorizedEvents = chkDisplayScreenForUnauthorizedEvents.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForRecopi = chkDisplayScreenForRecopi.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForNumberFailure = chkDisplayScreenForNumberFailure.Checked;
            _userComponent.Config.Fields.AllowDisplayScreenForCertificates = chkDisplayScreenForCertificates.Checked;

            // The data-analysis screen can be granted only to admin or master components.
            // Otherwise the box is disabled and unchecked, and the flag is forced to false.
            if (cbAdmin.Checked || cbMaster.Checked)
            {
                chkDisplayScreenForDataAnalysis.Enabled = true;
                _userComponent.Config.Fields.AllowDisplayScreenForDataAnalysis = chkDisplayScreenForDataAnalysis.Checked;

                // The `as` cast yields null for any other provider type. On the Informix provider
                // the flag is forced to false even though the checkbox stays enabled and checked.
                // For example, an admin with the box ticked on Informix still gets
                // `AllowDisplayScreenForDataAnalysis` = false.
                if (DatabaseContext.Instance.Provider as ConnectorInformixProvider != null)
                {
                    _userComponent.Config.Fields.AllowDisplayScreenForDataAnalysis = false;
                }
            }
            else
            {
                chkDisplayScreenForDataAnalysis.Enabled = false;
                chkDisplayScreenForDataAnalysis.Checked = false;
                _userComponent.Config.Fields.AllowDisplayScreenForDataAnalysis = false;
            }

            // Unlocking all correction fields depends on the corrections screen. Unchecking the
            // screen also unchecks the unlock box, so the assignment just after stores false.
            if (chkDisplayScreenForCorrectionsOfDocument.Checked)
            {
                chkUnlockFieldsCorretionEMonitor.Enabled = true;
            }
            else
            {
                chkUnlockFieldsCorretionEMonitor.Enabled = false;
                chkUnlockFieldsCorretionEMonitor.Checked = false;
            }
            _userComponent.Config.Fields.AllowEditAllFieldsForCorrectionsOfDocument = chkUnlockFieldsCorretionEMonitor.Checked;
            // This is copied before the user branch and the tab-11 check below, which may uncheck
            // this box. The false then reaches the flag on the next call.
            _userComponent.Config.Fields.AllowDisplayPrinterOnlyLinkedUser = chkDisplayPrinterOnlyLinkedUser.Checked;

            // When the limit is off, the quantity is stored as "0", whatever the text box holds.
            if (chkDownloadLimit.Checked)
            {
                txtMaxPedDown.Enabled = true;
                labelMaxPedDown.Enabled = true;
            }
            else
            {
                txtMaxPedDown.Enabled = false;
                labelMaxPedDown.Enabled = false;
                _userComponent.Config.Fields.QntDownload = "0";
            }

            // The associated-docs text is editable only while its checkbox is checked. Unchecking
            // it empties the text.
            txtAssociatedDocs.Enabled = this.chkDowloadAssociatedDocs.Checked;
            if (!txtAssociatedDocs.Enabled)
            {
                txtAssociatedDocs.Text = string.Empty;
            }

            // In the User branch, every identity field and tabs 0, 4, 6, 7 and 9 to 12 are shown.
            // Tab 8 also depends on the `RegConfig` and `GeneralSettings` switches.
            if (_userComponent.Kind == UserComponentKindEnum.User)
            {
                cbGroup.Enabled = true;
                cbAdmin.Enabled = true;
                cbMaster.Enabled = true;
                txtPassword.Enabled = true;
                txtPasswordConf.Enabled = true;
                cmbDepartment.Enabled = true;
                cbChangePassword.Enabled = true;
                cmbTabsMonitor.Enabled = true;
                txtEmail.Enabled = true;
                tabControl.Tabs[0].Visible = true;
                tabControl.Tabs[4].Visible = true;
                tabControl.Tabs[6].Visible = true;
                tabControl.Tabs[7].Visible = true;
                tabControl.Tabs[8].Visible = RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel;
                tabControl.Tabs[9].Visible = true;
                tabControl.Tabs[10].Visible = true;
                tabControl.Tabs[11].Visible = true;
                tabControl.Tabs[12].Visible = true;
                chkBlockPwdChange.Visible = true;
                chkPreVisualizeDownload.Visible = true;
                chkHiddenNullifyCold.Visible = true;
                chkDownloadLimit.Visible = true;
                txtMaxPedDown.Visible = true;
                labelMaxPedDown.Visible = true;

                // The cast assumes a User-kind component is an `EndUserVO`. Any other type throws
                // `InvalidCastException` here.
                var userVO = (EndUserVO)_userComponent;
                userVO.Password = Convert.ToString(txtPassword.Value);
                userVO.PasswdConf = Convert.ToString(txtPasswordConf.Value);
                userVO.ChangePwd = cbChangePassword.Checked;
                userVO.IsAdmin = cbAdmin.Checked;
                userVO.IsMaster = cbMaster.Checked;
                // A null combo value converts to 0. `Enum.ToObject` accepts an integer even when
                // `TabMonitor` has no member with that value.
                userVO.TabMonitor = (TabMonitor)Enum.ToObject(typeof(TabMonitor), Convert.ToInt32(cmbTabsMonitor.Value));
                userVO.DepartmentId = Convert.ToInt32(cmbDepartment.Value);
                // A null printer selection becomes 0. Only a negative id unchecks the
                // linked-printer option below.
                userVO.PrinterId = Convert.ToInt32(cmbPrinter.Value);

                if(userVO.PrinterId < 0)
                    chkDisplayPrinterOnlyLinkedUser.Checked = false;
            }
            else if (_userComponent.Kind == UserComponentKindEnum.Group)
            {
                // In the Group branch, only the admin and master flags are copied. The department
                // is cleared and the per-user fields (department, monitor tab, passwords, email)
                // are disabled. Tabs 9 to 11 and the download-limit controls are hidden. Save is
                // enabled here, but the validation below may disable it again.
                var groupVO = (UserGroupVO)_userComponent;
                groupVO.IsAdmin = cbAdmin.Checked;
                groupVO.IsMaster = cbMaster.Checked;
                cbGroup.Enabled = true;
                cbAdmin.Enabled = true;
                cbMaster.Enabled = true;
                tabControl.Tabs[0].Visible = true;
                tabControl.Tabs[4].Visible = true;
                tabControl.Tabs[6].Visible = true;
                tabControl.Tabs[7].Visible = true;
                tabControl.Tabs[8].Visible = RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel;
                tabControl.Tabs[9].Visible = false;
                tabControl.Tabs[10].Visible = false;
                tabControl.Tabs[11].Visible = false;
                tabControl.Tabs[12].Visible = true;
                ClearDepartment();
                cmbDepartment.Enabled = false;
                cmbTabsMonitor.Enabled = false;
                txtPassword.Enabled = false;
                txtPasswordConf.Enabled = false;
                txtEmail.Enabled = false;
                btnSave.Enabled = true;
                chkBlockPwdChange.Visible = true;
                // Hidden options are also unchecked, so their flags become false on the next call
                // instead of keeping a value the user can no longer see.
                chkPreVisualizeDownload.Visible = false;
                chkPreVisualizeDownload.Checked = false;
                chkHiddenNullifyCold.Visible = false;
                chkHiddenNullifyCold.Checked = false;
                chkDownloadLimit.Visible = false;
                txtMaxPedDown.Visible = false;
                labelMaxPedDown.Visible = false;
            }
            else if (_userComponent.Kind == UserComponentKindEnum.Profile)
            {
                cbGroup.Enabled = false;
                cbAdmin.Enabled = false;
                cbMaster.Enabled = false;
                txtPassword.Enabled = false;
                txtPasswordConf.Enabled = false;
                cmbDepartment.Enabled = false;
                cbChangePassword.Enabled = false;
                txtEmail.Enabled = false;
                cmbTabsMonitor.Enabled = false;
                tabControl.Tabs[0].Visible = false;
                tabControl.Tabs[4].Visible = false;
                tabControl.Tabs[6].Visible = true;
                tabControl.Tabs[7].Visible = false;
                tabControl.Tabs[8].Visible = false;
                tabControl.Tabs[9].Visible = false;
                tabControl.Tabs[10].Visible = false;
                tabControl.Tabs[11].Visible = false;
                tabControl.Tabs[12].Visible = false;
                chkPreVisualizeDownload.Visible = false;
                chkPreVisualizeDownload.Checked = false;
                chkHiddenNullifyCold.Visible = false;
                chkHiddenNullifyCold.Checked = false;
                chkBlockPwdChange.Visible = false;
                chkBlockPwdChange.Checked = false;
                chkDownloadLimit.Visible = true;
                txtMaxPedDown.Visible = true;
                labelMaxPedDown.Visible = true;
                ClearDepartment();
                btnSave.Enabled = true;
            }

            // If tab 6 is hidden, the Recopi permission is cleared. Tab 6 is set visible by all
            // three branches, so this only matters when the kind matches none of them.
            if (!tabControl.Tabs[6].Visible && chkDisplayScreenForRecopi.Checked)
                chkDisplayScreenForRecopi.Checked = false;

            // Tab 11 is hidden for groups and profiles, so for them the linked-printer option is
            // cleared.
            if(!tabControl.Tabs[11].Visible && chkDisplayPrinterOnlyLinkedUser.Checked)
                chkDisplayPrinterOnlyLinkedUser.Checked = false;
            
            // The checks run in order, and the first failure wins: `CheckUser`, name uniqueness,
            // associated docs, then email for users. Any `BusinessException` disables Save and
            // shows its message. Other exception types are not caught here.
            try
            {
                // The component is checked against the `oldPassword` and `oldChkChangePwd` fields.
                _userService.CheckUser(_userComponent, oldPassword, oldChkChangePwd);

                if (_userComponent.Kind == UserComponentKindEnum.User)
                {
                    EndUserVO user = (EndUserVO)_userComponent;
                    // For users, Save is enabled here only after `CheckUser` has passed without
                    // throwing.
                    if (user.Password != null && user.PasswdConf != null)
                    {
                        btnSave.Enabled = true;
                    }
                }

                // A name lookup happens only for new components (ID below 0) or when the name
                // changed, compared case-insensitively. Renaming "Admin" to "ADMIN" therefore
                // skips the lookup, while "Admin2" triggers it.
                if (_userComponent.ID < 0 || !_userComponent.Name.ToLowerInvariant().Equals(originalName.ToLowerInvariant()))
                {
                    if (_userService.UserExists(_userComponent.Name))
                    {
                        throw new BusinessException("Este nome já foi atribuído a outro usuário/grupo/perfil. Informe outro nome.");
                    }
                }

                // Checking the associated-docs download without filling in its text blocks saving.
                if (chkDowloadAssociatedDocs.Checked && string.IsNullOrEmpty(this.txtAssociatedDocs.Text))
                {
                    throw new BusinessException("Informar informação para download dos documentos associados.");
                }

                // Only users need an email address. Groups and profiles skip this check.
                if (_userComponent.Kind == UserComponentKindEnum.User)
                {
                    if(String.IsNullOrWhiteSpace(_userComponent.Email) || !IsValidEmail(_userComponent.Email))
                    {
                        throw new BusinessException("O email deve estar em um formato válido");
                    }
                }

                ConnectorMain.Instance.ShowMessage("O usuário/grupo já pode ser gravado", MessageEnum.Information);
            }
            catch (BusinessException message)
            {
                btnSave.Enabled = false;
                ConnectorMain.Instance.ShowMessage(message.Message, MessageEnum.Error);
            }

            // Overrides whatever the branches set for tab 0. A User branch that made it visible is
            // hidden again here.
            tabControl.Tabs[0].Visible = useProfileVisibility;

            // For saved components (ID 0 or more), the kind can no longer change, so both kind
            // boxes are locked and the ID is shown. For new ones, only the box for the current
            // kind stays enabled. The User kind, or any other kind, leaves both enabled.
            if (_userComponent.ID > -1)
            {
                cbGroup.Enabled = false;
                cbProfile.Enabled = false;
                txtId.Value = _userComponent.ID;
            }
            else
            {
                if (_userComponent.Kind == UserComponentKindEnum.Group)
                {
                    cbGroup.Enabled = true;
                    cbProfile.Enabled = false;
                }
                else if (_userComponent.Kind == UserComponentKindEnum.Profile)
                {
                    cbGroup.Enabled = false;
                    cbProfile.Enabled = true;
                }
                else
                {
                    cbGroup.Enabled = true;
                    cbProfile.Enabled = true;
                }
                txtId.Value = string.Empty;
            }
        }

        /// <summary>
        /// Marks the form dirty so closing without saving asks for confirmation. It then calls
        /// `DoOperation` unconditionally, because `DoOperation` does its own `_setting` check.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
			if (!_setting)
            {
                _confirmFormClosing = true;
            }
			
			DoOperation();
        }

        /// <summary>
        /// Toggling the group box replaces `_userComponent` with a fresh `UserGroupVO` or
        /// `EndUserVO`. Only the name carries over, so the ID, password and members of the previous
        /// object are dropped.
        /// </summary>
        private void cbGroup_CheckedChanged(object sender, EventArgs e)
        {
            if (_setting)
            {
                return;
            }

            _confirmFormClosing = true;

            UserComponent userVO = null;
            if (cbGroup.Checked)
            {
                userVO = new UserGroupVO();
                cbChangePassword.Enabled = false;
                ClearDepartment();
                cmbDepartment.Enabled = false;
                cbProfile.Enabled = false;
            }
            else
            {
                userVO = new EndUserVO();
                cbChangePassword.Enabled = true;
                cmbDepartment.Enabled = true;
                cbProfile.Enabled = true;
            }
            // Selects tab 0 for a group and tab 1 for a user.
            tabControl.Tabs[cbGroup.Checked ? 0 : 1].Selected = true;

            // The name has to be read from the old component before the field is reassigned.
            userVO.Name = _userComponent.Name;
            _userComponent = userVO;

            DoOperation();
        }

        /// <summary>
        /// Confirmation is asked only when the dialog is not closing with `OK` and something
        /// changed. Otherwise the status message is cleared.
        /// </summary>
        private void UserAndGroupControl_FormClosing(object sender, FormClosingEventArgs e)
        {
			if (this.DialogResult != DialogResult.OK && _confirmFormClosing)
			{
				Util.Utility.ConfirmFormClosing(e);			
			}
			else
			{
				ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);			
			}
        }

        /// <summary>
        /// Replaces the group's whole membership with the users chosen in the selection dialog. The
        /// model, `usersSelecteds` and the grid table are all cleared first, so earlier members not
        /// reselected are dropped.
        /// </summary>
        private void btnAddUser_Click(object sender, EventArgs e)
        {            
            // The current selection is passed in.
            SelectUserDialog selectUserForm = new SelectUserDialog(this.usersSelecteds, true);
            if (selectUserForm.ShowDialog() == DialogResult.OK)
            {
                this.dtUsersAndGroups.Rows.Clear();
                if(this.usersSelecteds != null)
                {
                    this.usersSelecteds.Clear();
                }
                var groupVO = (UserGroupVO)_userComponent;
                groupVO.GroupComponents.Clear();
                // The cast assumes the component is a group. `DoOperation` runs once per added
                // member, inside the loop.
                foreach (EndUserVO user in selectUserForm.Users)
                {
                    // Each member is reloaded by ID through `_userService`. The full record, not
                    // the one returned by the selection dialog, is stored in `GroupComponents` and
                    // shown in the grid.
                    var completeUserInfo = _userService.FindUser(user.ID);
                    groupVO.GroupComponents.Add(completeUserInfo);
                    this.usersSelecteds.Add(user.ID);
                    this.dtUsersAndGroups.Rows.Add(new object[] { completeUserInfo.ID, completeUserInfo.Name });
                    DoOperation();
                }
            }
        }

        /// <summary>
        /// Removes the active grid row's member from `GroupComponents`, matched by its Name cell.
        /// `LoadGroupUsers` then redisplays the group from the updated list.
        /// </summary>
        private void btnRemoveUser_Click(object sender, EventArgs e)
        {
            UltraGridRow row = this.gridMembers.ActiveRow;
            if (row == null)
            {
                Utility.ShowError("Nenhum usuário selecionado para exclusão");
            }
            else if (Utility.ShowQuestion("Confirma remoção do usuário selecionado?") == DialogResult.Yes)
            {
                int index = this.FindUserIndex(row.Cells["Name"].Value.ToString());
                var groupVO = (UserGroupVO)_userComponent;
                groupVO.GroupComponents.RemoveAt(index);
                LoadGroupUsers(groupVO);
            }
        }

        /// <summary>
        /// Returns the position of the first member whose name matches exactly, or -1 when none
        /// does. `string.Equals` here is ordinal and case-sensitive, so "ana" does not match "Ana",
        /// and with duplicate names the earlier one is returned.
        /// </summary>
        private int FindUserIndex(string userName)
        {
            var groupVO = ((UserGroupVO)_userComponent);
            for (int i = 0; i < groupVO.GroupComponents.Count; i++)
            {
                if (userName.Equals(groupVO.GroupComponents[i].Name))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// For users, a password-strength message blocks saving only when "change password" is
        /// unchecked. A weak password is accepted when the user must change it anyway.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {

            if (_userComponent.Kind == UserComponentKindEnum.User)
            {
                string passwordValidationMessage = PasswordAdvisor.CheckStrengthAndGetValidationMessage(this.txtPassword.Text, txtName.Value.ToString());
                if (!string.IsNullOrEmpty(passwordValidationMessage) && !cbChangePassword.Checked)
                {
                    MessageBox.Show(passwordValidationMessage, "Senha inválida", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
            }

            // The printer key is written to storage before the dialog closes.
            this.UpdatePrinterKey();
            this._hasColdPendingAddorEdit = false;

            // Setting `OK` before `Close` makes the `FormClosing` handler skip the unsaved-changes
            // confirmation.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Runs only for existing users (ID above 0). It compares the printer loaded at start with
        /// the current selection. For example: old -1 and new 5 inserts a key; old 3 and new 5
        /// updates it; old 3 and new -1 deletes the key for printer 3. If the ids are equal,
        /// nothing is written.
        /// </summary>
        private void UpdatePrinterKey()
        {
            if (_userComponent.Kind == UserComponentKindEnum.User && _userComponent.ID > 0)
            {
                int printerIdActive = Convert.ToInt32(this.cmbPrinter.Value);

                if (this._printerIdOld == -1 && printerIdActive > 0)
                {
                    this._printerService.InsertPrinterKeyByUserId(printerIdActive, this._userComponent.ID);
                }
                else if (this._printerIdOld != printerIdActive && printerIdActive > 0)
                {
                    this._printerService.UpdatePrinterKeyByUserId(printerIdActive, this._userComponent.ID);
                }
                else if (this._printerIdOld != printerIdActive)
                {
                    this._printerService.DeletePrinterKeyByUserId(this._printerIdOld, _userComponent.ID);
                }
            }
        }

        /// <summary>
        /// Rebuilds the monitor-tab choices from scratch, clearing first so repeated calls do not
        /// duplicate rows. Each row pairs the `TabMonitor` value as an int with its label. Optional
        /// rows depend on `_hasWayConnection`, `_enableEntryDocTab`, `_enableDestConsult` and the
        /// event service's answer.
        /// </summary>
        private void LoadTabsMonitor()
        {
            this.dtTabsMonitor.Rows.Clear();
            this.dtTabsMonitor.Rows.Add(new object[] { Convert.ToInt32(TabMonitor.ProcessedDocuments), "Documentos Processados" });
            this.dtTabsMonitor.Rows.Add(new object[] { Convert.ToInt32(TabMonitor.InvalidDocuments), "Documentos Inválidos" });

            if (_hasWayConnection)
            {
                this.dtTabsMonitor.Rows.Add(new object[] { Convert.ToInt32(TabMonitor.ControlledPrint), "Impressão Controlada" });
            }

            if (_enableEntryDocTab)
            {
                this.dtTabsMonitor.Rows.Add(new object[] { Convert.ToInt32(TabMonitor.Entries), "Documentos de Entrada" });
            }

            this.dtTabsMonitor.Rows.Add(new object[] { Convert.ToInt32(TabMonitor.InvalidEntries), "Entradas Inválidas" });
            this.dtTabsMonitor.Rows.Add(new object[] { Convert.ToInt32(TabMonitor.ProcessManager), "Gerenciador de Processos" });

            if (_enableDestConsult)
            {
                this.dtTabsMonitor.Rows.Add(new object[] { Convert.ToInt32(TabMonitor.DestConsult), "Consulta de Cadastro" });
            }

            if (this._eventService.AllowDisplayTabUnauthorizedEvents())
            {
                this.dtTabsMonitor.Rows.Add(new object[] { Convert.ToInt32(TabMonitor.UnauthorizedEvents), "Eventos não autorizados" });
            }
        }
    }
}
