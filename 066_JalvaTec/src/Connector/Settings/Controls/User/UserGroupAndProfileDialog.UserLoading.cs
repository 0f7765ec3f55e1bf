/*
 * Fills the user/group/profile settings dialog from a UserComponent and loads the lookup data its
 * grids and combos show. The constructor runs first: it resolves the services from the connector
 * factories, decides which tabs and boxes are visible from the registry, the SELDERIX mode and the
 * database provider, and loads the tab-monitor and department lists. Setting UserComponent then
 * copies each flag from Config.Fields and Config.Fields.Processes into its checkbox and branches
 * on Kind to load user-only, group-only or profile-only data. It then loads the IPs and CNPJs, and
 * the fixable cstats in SELDERIX second-model mode. The Load* helpers clear a DataTable before
 * refilling it, so repeated calls do not duplicate rows.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using log4net;
using TORRELIO.Cache;
using TORRELIO.Cache.Connector;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.Core.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Department;
using JalvaTec.Services.Business.Fte;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.eForms.Services.Business.Department;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.SigningListInspection;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.Connector.Settings;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Department;

#endregion

namespace JalvaTec.Connector.Settings.Controls.User
{
    public partial class UserGroupAndProfileDialog : Form
    {
        #region Fields
        public UserComponent UserComponent
        {
            get { return _userComponent; }
            // The setter depends on the services resolved in the constructor, so it must not run
            // before construction finishes. _setting is raised first and lowered only at the end,
            // just before DoOperation, so it marks the whole span in which controls are filled
            // from the component.
            set
            {
                _setting = true;
                _userComponent = value;
                this.txtName.Value = _userComponent.Name;
                // Keeps the name as loaded, separate from the text box the user may edit.
                this.originalName = _userComponent.Name;
                this.txtEmail.Value = _userComponent.Email;
                // Kind selects at most one of these two boxes; a plain user leaves both unchecked.
                this.cbGroup.Checked = _userComponent.Kind == UserComponentKindEnum.Group;
                this.cbProfile.Checked = _userComponent.Kind == UserComponentKindEnum.Profile;
                this.chkEntryOperationConfirmed.Checked = _userComponent.Config.Fields.AllowOperationConfirm;
                this.chkEntryServiceInDisagreement.Checked = _userComponent.Config.Fields.AllowServiceInDisagreement;
                this.chkEntryCancelServiceInDisagreement.Checked = _userComponent.Config.Fields.AllowCancelServiceInDisagreement;
                this.chkEntryExportCSV.Checked = _userComponent.Config.Fields.AllowExportCSVEntry;
                this.chkEntryConsultDFe.Checked = _userComponent.Config.Fields.AllowConsultDFeEntry;
                this.chkEntryMonitorRequests.Checked = _userComponent.Config.Fields.AllowMonitorRequestsEntry;
                this.chkEntryUnknownOperation.Checked = _userComponent.Config.Fields.AllowOperationUnknown;
                this.chkEntryOperationNotConfirmed.Checked = _userComponent.Config.Fields.AllowOperationNotConfirmed;
                this.chkEntryKnowledgeOperation.Checked = _userComponent.Config.Fields.AllowOperationKnowledge;
                this.chkEntryWaitCancellation.Checked = _userComponent.Config.Fields.AllowWaitingCanceling;
                this.chkEntryReprocess.Checked = _userComponent.Config.Fields.AllowReprocessEntry;
                this.chkEntrySearchEvents.Checked = _userComponent.Config.Fields.AllowSearchEvent;
                this.chkEntryDownload.Checked = _userComponent.Config.Fields.AllowDownloadEntry;
                this.chkEntryVisualize.Checked = _userComponent.Config.Fields.AllowVisualizeEntry;
                this.chkPrint.Checked = _userComponent.Config.Fields.AllowPrint;
                this.chkAbort.Checked = _userComponent.Config.Fields.AllowAbort;
                this.chkCancel.Checked = _userComponent.Config.Fields.AllowCancel;
                this.chkRequestExtension.Checked = _userComponent.Config.Fields.AllowRequestExtension;
                this.chkInsuccess.Checked = _userComponent.Config.Fields.AllowInsuccess;
                this.chkCCe.Checked = _userComponent.Config.Fields.AllowCCe;
                this.chkNullify.Checked = _userComponent.Config.Fields.AllowNullify;
                this.chkReprocess.Checked = _userComponent.Config.Fields.AllowReprocess;
                this.chkDownload.Checked = _userComponent.Config.Fields.AllowDownload;
                this.chkRejections.Checked = _userComponent.Config.Fields.AllowRejections;
                this.chkExportCSV.Checked = _userComponent.Config.Fields.AllowExportCSV;
                this.chkReimpression.Checked = _userComponent.Config.Fields.AllowReprintLog;
                this.chkMonitorRequests.Checked = _userComponent.Config.Fields.AllowMonitorRequests;
                this.chkEntryTransportOperationConfirm.Checked = _userComponent.Config.Fields.AllowTransportOperationConfirm;
                this.chkInterestedActor.Checked = _userComponent.Config.Fields.AllowInterestedActor;
                this.checkEDisplayColumnISIBSCBSReception.Checked = _userComponent.Config.Fields.AllowColumnISIBSCBSReception;
                this.checkEDisplayColumnISIBSCBSEmission.Checked = _userComponent.Config.Fields.AllowColumnISIBSCBSEmission;
                this.chkFinancialEvt.Checked = _userComponent.Config.Fields.AllowFinancialEvtEmission;
                this.chkEntryFinancialEvt.Checked = _userComponent.Config.Fields.AllowFinancialEvtReception;

                // With the Informix provider these boxes are hidden, but their Checked state is
                // still copied from the config below.
                if (DatabaseContext.Instance.Provider is ConnectorInformixProvider)
                {
                    this.chkEntryOrigin.Visible = false;
                    this.chkEntryReceiptDate.Visible = false;
                    this.chkEntryIntegration.Visible = false;
                    this.chkEntryIntegrationDate.Visible = false;
                    this.chkDisplayScreenForDataAnalysis.Visible = false;
                }

                this.chkEntryOrigin.Checked = _userComponent.Config.Fields.AllowOrigin;
                this.chkEntryReceiptDate.Checked = _userComponent.Config.Fields.AllowReceiptDate;
                this.chkEntryIntegration.Checked = _userComponent.Config.Fields.AllowIntegration;
                this.chkEntryIntegrationDate.Checked = _userComponent.Config.Fields.AllowIntegrationDate;
                this.chkAuthorizationIntegration.Checked = _userComponent.Config.Fields.Processes.Authorization;
                this.chkCancelIntegration.Checked = _userComponent.Config.Fields.Processes.Cancel;
                this.chkNullifyIntegration.Checked = _userComponent.Config.Fields.Processes.Nullify;
                this.chkRejectionIntegration.Checked = _userComponent.Config.Fields.Processes.Rejections;
                this.chkEventIntegration.Checked = _userComponent.Config.Fields.Processes.Events;
                this.chkReprocessLastRejectedEvent.Checked = _userComponent.Config.Fields.Processes.ReprocessLastRejectedEvent;
                this.chkCreateAdjustProcess.Checked = _userComponent.Config.Fields.Processes.CreateAdjustProcess;
                this.chkReprocessB2B.Checked = _userComponent.Config.Fields.Processes.ReprocessB2B;
                this.chkBiDestinationFiles.Checked = _userComponent.Config.Fields.AllowBiDestinationFiles;
                this.chkDowloadCold.Checked = _userComponent.Config.Fields.AllowDownloadCold;
                // The box is derived from the text rather than from a stored flag: AssociatedDocs
                // null or "" gives an unchecked box and a disabled text field, while any other
                // value checks it and enables the field.
                this.chkDowloadAssociatedDocs.Checked = !string.IsNullOrEmpty(_userComponent.Config.Fields.AssociatedDocs);
                this.txtAssociatedDocs.Enabled = chkDowloadAssociatedDocs.Checked;
                this.txtAssociatedDocs.Text = _userComponent.Config.Fields.AssociatedDocs;
                this.chkReports.Checked = _userComponent.Config.Fields.AllowReports;
                this.chkCSV.Checked = _userComponent.Config.Fields.AllowCSV;
                this.chkRequests.Checked = _userComponent.Config.Fields.AllowRequests;
                this.chkMail.Checked = _userComponent.Config.Fields.AllowMail;
                this.chkEmailEdition.Checked = _userComponent.Config.Fields.AllowMailEdition;
                this.chkHiddenNullifyCold.Checked = _userComponent.Config.Fields.HiddenNullifyCold;
                this.chkPreVisualizeDownload.Checked = _userComponent.Config.Fields.AllowPreVisualizeDownloadCold;
                this.chkDownloadLimit.Checked = _userComponent.Config.Fields.AllowDownloadLimit;
                // QntDownload is copied as text into the field, not parsed as a number here.
                this.txtMaxPedDown.Text = _userComponent.Config.Fields.QntDownload;
                this.chkBlockPwdChange.Checked = _userComponent.Config.Fields.BlockPwdChange;
                this.checkEDisplayColumnISIBSCBSEmission.Checked = _userComponent.Config.Fields.AllowColumnISIBSCBSEmission;
                this.checkEDisplayColumnISIBSCBSReception.Checked = _userComponent.Config.Fields.AllowColumnISIBSCBSReception;
                this.chkAllowSearchThroughERPIdentifierField.Checked = _userComponent.Config.Fields.AllowSearchThroughERPIdentifierField;
                this.chkDisplayColumnFilterDest.Checked = _userComponent.Config.Fields.AllowDisplayColumnFilterDest;
                this.chkDisplayColumnLastRejectionOfTheDocument.Checked = _userComponent.Config.Fields.AllowDisplayColumnLastRejectionOfTheDocument;
                this.chkShowErpControlColumn.Checked = _userComponent.Config.Fields.AllowDisplayErpControlColumn;
                this.chkShowEmitCNPJColumn.Checked = _userComponent.Config.Fields.AllowDisplayEmitCNPJColumn;
                this.chkShowEmitCNPJColumn.Checked = _userComponent.Config.Fields.AllowDisplayEmitCNPJColumn;
                this.chkDisplayPrinterOnlyLinkedUser.Checked = _userComponent.Config.Fields.AllowDisplayPrinterOnlyLinkedUser;
                this.chkDisplayScreenForProcessedDocuments.Checked = _userComponent.Config.Fields.AllowDisplayScreenForProcessedDocuments;
                this.chkDisplayScreenForInvalidDocuments.Checked = _userComponent.Config.Fields.AllowDisplayScreenForInvalidDocuments;
                this.chkDisplayScreenForRelatedDocuments.Checked = _userComponent.Config.Fields.AllowDisplayScreenForRelatedDocuments;
                this.chkDisplayScreenForControlledPrint.Checked = _userComponent.Config.Fields.AllowDisplayScreenForControlledPrint;
                this.chkDisplayScreenForEntryDocuments.Checked = _userComponent.Config.Fields.AllowDisplayScreenForEntryDocuments;
                this.chkDisplayScreenForInvalidEntryDocuments.Checked = _userComponent.Config.Fields.AllowDisplayScreenForInvalidEntryDocuments;
                this.chkDisplayScreenForProcessManager.Checked = _userComponent.Config.Fields.AllowDisplayScreenForProcessManager;
                this.chkEnableRegisterConsult.Checked = _userComponent.Config.Fields.AllowRegisterConsult;
                this.chkDisplayScreenForUnauthorizedEvents.Checked = _userComponent.Config.Fields.AllowDisplayScreenForUnauthorizedEvents;
                this.chkDisplayScreenForRecopi.Checked = _userComponent.Config.Fields.AllowDisplayScreenForRecopi;
                this.chkDisplayScreenForNumberFailure.Checked = _userComponent.Config.Fields.AllowDisplayScreenForNumberFailure; 
                // In SELDERIX mode the corrections screen is always shown unchecked, whatever is
                // stored, and the constructor hides the box.
                this.chkDisplayScreenForCorrectionsOfDocument.Checked = (!RegConfig.Instance.IsSELDERIX) && _userComponent.Config.Fields.AllowDisplayScreenForCorrectionsOfDocument;
                this.chkUnlockFieldsCorretionEMonitor.Checked = _userComponent.Config.Fields.AllowEditAllFieldsForCorrectionsOfDocument;
                this.chkDisplayScreenForCertificates.Checked = _userComponent.Config.Fields.AllowDisplayScreenForCertificates;
                
                // Users that are neither admin nor master get the data-analysis box disabled, so
                // it cannot be toggled from this dialog.
                if (!this._userComponent.IsAdmin 
                    && !this._userComponent.IsMaster)
                {
                    this.chkDisplayScreenForDataAnalysis.Enabled = false;
                    this.chkDisplayScreenForDataAnalysis.Checked = false;    
                }

                this.chkDisplayScreenForDataAnalysis.Checked = _userComponent.Config.Fields.AllowDisplayScreenForDataAnalysis;
                switch (this._userComponent.Kind)
                {
                    case UserComponentKindEnum.User:
                        // Only the User branch casts to EndUserVO and loads the per-user grids,
                        // printers and password; groups and profiles skip these loads.
                        EndUserVO user = (EndUserVO)this._userComponent;

                        LoadMonitorPermissions();
                        LoadColdProfiles();
                        LoadAllPrinter();
                        // The loaded password and change-password flag are kept apart from the
                        // controls, and both password fields get the same value so they match on
                        // load.
                        this.oldPassword = user.Password;
                        this.oldChkChangePwd = user.ChangePwd;
                        this.txtPassword.Value = user.Password;
                        this.txtPasswordConf.Value = user.Password;
                        this.cbChangePassword.Checked = user.ChangePwd;
                        this.cbAdmin.Checked = user.IsAdmin;
                        this.cbMaster.Checked = user.IsMaster;
                        // Departments were loaded in the constructor with a blank row of id 0
                        // first, so a department id of 0 selects that blank row.
                        this.cmbDepartment.Value = Convert.ToInt32(user.DepartmentId);
                        // The printer id is fetched fresh from the printer service rather than
                        // taken from the VO. It is written back onto the user and kept in
                        // _printerIdOld as the value at load time.
                        user.PrinterId = this._printerService.GetPrinterKeyByUserId(user.ID);
                        this.cmbPrinter.Value = Convert.ToInt32(user.PrinterId);
                        this._printerIdOld = user.PrinterId;
                        // Must run before the tab-monitor check below, because it sets
                        // _hasWayConnection, which that check reads.
                        CheckUserPermissions(user);
                        this.LoadTabsMonitor();
                        //Se não possuir vías de conexão disponiveis e eo usuário estiver configurado para a nova pagina, forçar usar a pagina padrão
                        if(!_hasWayConnection && user.TabMonitor == eForms.Services.Business.User.TabMonitor.New)
                            this.cmbTabsMonitor.Value = 0;
                        else
                            this.cmbTabsMonitor.Value = Convert.ToInt32(user.TabMonitor);
                        break;

                    // Groups keep their admin and master flags but cannot set a department, tab
                    // monitor or forced password change, so those controls are disabled.
                    case UserComponentKindEnum.Group:
                        UserGroupVO group = (UserGroupVO)this._userComponent;
                        this.cmbDepartment.Enabled = false;
                        this.cmbTabsMonitor.Enabled = false;
                        this.cbChangePassword.Enabled = false;
                        this.cbAdmin.Checked = group.IsAdmin;
                        this.cbMaster.Checked = group.IsMaster;
                        this.LoadGroupUsers((UserGroupVO)this._userComponent);
                        break;

                    // Profiles disable the same controls as groups and also lock the profile box.
                    // No admin/master state is copied in this branch.
                    case UserComponentKindEnum.Profile:
                        this.cmbDepartment.Enabled = false;
                        this.cmbTabsMonitor.Enabled = false;
                        this.cbChangePassword.Enabled = false;
                        this.cbProfile.Enabled = false;
                        break;
                }

                // Groups open on tab 0; users and profiles open on tab 1.
                this.tabControl.Tabs[_userComponent.Kind == UserComponentKindEnum.Group ? 0 : 1].Selected = true;
                this.LoadIPs(this._userComponent);
                this.LoadCNPJs(this._userComponent);

                // Same condition that makes the front-end tab visible in the constructor, so
                // cstats are only loaded when that tab is shown.
                if (RegConfig.Instance.IsSELDERIX
                && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                {
                    LoadFixableCstats();
                }

                this._setting = false;
                this.DoOperation();
            }
        }

        /// <summary>
        /// IDs of the group members listed in the members grid; LoadGroupUsers refills it alongside
        /// dtUsersAndGroups.
        /// </summary>
        List<int> usersSelecteds = new List<int>();
        #endregion

        int hoveredIndex = -1;
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<UserColdProfileDTO> DeleteColdProfiles { get; private set; } = new List<UserColdProfileDTO>();

        public UserGroupAndProfileDialog()
        {
            InitializeComponent();
            // All services come from ConnectorMain's factory except the event service, which comes
            // from ConnectorServiceFactory.Instance.
            this._userService = (IUserService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.User);
            this._departmentService = (IDepartmentService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.DepartmentService);
            this._outputConnectionService = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.OutputConnection);
            this._selderixService = (ISelderixService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.Selderix);
            this._configService = (IConfigService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.Config);
            this._eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(Services.Business.ServiceConst.EventsService);
            this._printerService = (IPrinterService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.Printer);
            // Checked once, when the dialog is built; later changes to profiles are not picked up
            // by this field.
            this._existProfiles = this._userService.ExistsProfiles();
            // Only the presence of this registry key matters: OpenSubKey returns null when it is
            // missing, which hides the entry-document tab (index 2).
            var entryLocalMachine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\JalvaTec\\eForms\\Entry");
            this._enableEntryDocTab = entryLocalMachine != null;
            this.tabControl.Tabs[2].Visible = this._enableEntryDocTab;
            // The rejections box appears only in SELDERIX mode without the second front-end model,
            // while the front-end tab appears only with it, so at most one of the two is visible.
            this.chkRejections.Visible = RegConfig.Instance.IsSELDERIX && !GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel;

            this.tabControlFrontEnd.Tab.Visible = RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel;


            // In SELDERIX mode both correction-screen boxes are hidden, matching the forced
            // unchecked state in the setter.
            this.chkDisplayScreenForCorrectionsOfDocument.Visible = !RegConfig.Instance.IsSELDERIX;
            this.chkUnlockFieldsCorretionEMonitor.Visible = !RegConfig.Instance.IsSELDERIX;
            this.chkDisplayScreenForNumberFailure.Visible = true;
            // Monitor requests and reports can only be toggled with the SQL Server provider; with
            // any other provider the boxes are disabled but still show the stored value.
            this.chkMonitorRequests.Enabled = ((DatabaseContext.Instance.Provider is ConnectorSqlServerProvider));
            this.chkReports.Enabled = ((DatabaseContext.Instance.Provider is ConnectorSqlServerProvider));
            this.passwordTooltip.SetToolTip(this.IconPasswordTooltip, PasswordAdvisor.PasswordValidationMessage);
            LoadTabsMonitor();
            LoadAllDepartments();

            ConfigToolTip();
        }

        public void LoadMonitorPermissions()
        {
            // A no-op unless the component is a user with a non-negative ID whose permissions have
            // not yet been loaded. The flag makes every later call return early, so the server
            // lookup happens once per dialog.
            if (this._userComponent.Kind != UserComponentKindEnum.User || _userComponent.ID < 0 || _loadedMonitorPermissions)
                return;

            ((EndUserVO)_userComponent).MonitorPermissions = _userService.FindUserMonitorPermissions(_userComponent.ID);

            // The grid is filled from MonitorPermissions after the lookup result has been stored
            // on the user.
            this.LoadPermissionsIntoGrid(MonitorPermissions);

            this._loadedMonitorPermissions = true;
        }

        public void LoadColdProfiles()
        {
            // Uses the same guards as LoadMonitorPermissions, with its own flag, so cold profiles
            // are fetched at most once per dialog.
            if (this._userComponent.Kind != UserComponentKindEnum.User || _userComponent.ID < 0 || _loadedColdProfiles)
                return;

            ((EndUserVO)_userComponent).ColdProfiles = _userService.FindUserColdProfiles(_userComponent.ID);

            this.LoadColdProfilesIntoGrid(ColdProfiles);

            this._loadedColdProfiles = true;
        }

        private void LoadPermissionsIntoGrid(IEnumerable<UserMonitorPermissionDTO> permissions)
        {
            // Each DTO becomes one row whose values must follow the column order of
            // dtMonitorPermissions. A null ProfileID is stored as -1, and the last column starts
            // false for every row.
            dtMonitorPermissions.Rows.Clear();

            foreach (UserMonitorPermissionDTO monitorPermission in permissions)
            {
                object[] row = new object[]
                {
                    monitorPermission.UserID,
                    monitorPermission.JobId,
                    monitorPermission.JobName,
                    monitorPermission.Denied,
                    monitorPermission.ProfileID is null ? -1 : monitorPermission.ProfileID,
                    monitorPermission.ProfileName,
                    false
                };

                dtMonitorPermissions.Rows.Add(row);
            }
        }

        private void LoadColdProfilesIntoGrid(IEnumerable<UserColdProfileDTO> profiles)
        {
            // Five values per row in dtColdProfiles column order. A null ProfileID becomes -1, and
            // the trailing column starts false.
            dtColdProfiles.Rows.Clear();

            foreach (UserColdProfileDTO profile in profiles)
            {
                object[] row = new object[]
                {
                    profile.ColdId,
                    profile.ColdName,
                    profile.ProfileID is null ? -1 : profile.ProfileID,
                    profile.ProfileName,
                    false
                };

                dtColdProfiles.Rows.Add(row);
            }

            // After a reload the header checkbox of the first column is reset to unchecked for all
            // rows, so it agrees with the trailing false values.
            gridColdProfiles.DisplayLayout.Bands[0].Columns[0].SetHeaderCheckedState(gridColdProfiles.Rows, false);
        }

        /// <summary>
        /// Builds a fresh tt1 each call. Times are in milliseconds: a tip appears after 1 s,
        /// disappears after 5 s, and takes 0.5 s between controls. ShowAlways shows tips even when
        /// the form is not active.
        /// </summary>
        void ConfigToolTip()
        {
            tt1 = new ToolTip();

            tt1.AutoPopDelay = 5000;
            tt1.InitialDelay = 1000;
            tt1.ReshowDelay = 500;
            tt1.ShowAlways = true;
        }

        /// <summary>
        /// Splits the cstats into selected and available lists that never overlap. A null result
        /// from the service is treated as empty. For example, all = {A, B, C} and allowed = {B}
        /// gives selected {B} and available {A, C}, and both lists are then bound to the list
        /// boxes.
        /// </summary>
        private void LoadFixableCstats()
        {

            listOfAllCstats = _selderixService.FindAllFixableCstats() ?? new List<FixableCstatVO>();
            listOfSelectedCstats = new List<FixableCstatVO>();

            listOfSelectedCstats = listOfAllCstats.Where(x => this._userComponent.Config.Fields.AllowedFrontEndCstats.FixableCstat.Contains(x.FixableCstat)).ToList();

            List<String> selectedListTmp = listOfSelectedCstats.Select(y => y.FixableCstat).ToList();

            listOfAllCstats.RemoveAll(x => selectedListTmp.Contains(x.FixableCstat));
            BindDataListBoxComponents();
        }

        /// <summary>
        /// Resolves the user service on demand if it is missing. It reads the job ids from the
        /// first column of the first returned table and stores the service's answer for those ids
        /// in _hasWayConnection. A user with no jobs passes an empty array.
        /// </summary>
        private void CheckUserPermissions(UserComponent endUser)
        {
            if (this._userService is null)
                this._userService = (IUserService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.User);
            var dsMonitorJobs = this._userService.FindUserMonitorJobs(endUser.ID);
            DataTable dt = dsMonitorJobs.Tables[0];
            var jobIds = new List<int>();
            foreach (DataRow row in dt.Rows)
            {
                jobIds.Add(Convert.ToInt32(row[0]));
            }
            _hasWayConnection = this._outputConnectionService.HasWayConnectionByJobIds(jobIds.ToArray());
        }

        /// <summary>
        /// Rebuilds both the members table and usersSelecteds from the group's components, so the
        /// two stay in step. The first grid row is activated only when the group has at least one
        /// member.
        /// </summary>
        private void LoadGroupUsers(UserGroupVO group)
        {
            this.dtUsersAndGroups.Clear();
            usersSelecteds.Clear();
            foreach (var user in group.GroupComponents)
            {
                object[] row = new object[] { user.ID, user.Name };
                dtUsersAndGroups.Rows.Add(row);
                usersSelecteds.Add(user.ID);
            }
            if (group.GroupComponents.Count > 0)
            {
                this.gridMembers.Rows[0].Activate();
            }
        }

        /// <summary>
        /// One row per allowed IP. Resetting the active cell and row appearance afterwards stops
        /// the refreshed grid from showing an active highlight.
        /// </summary>
        private void LoadIPs(UserComponent user)
        {
            this.dtIPs.Clear();
            foreach (string ip in user.Config.Fields.AllowAccess.IP)
            {
                object[] row = new object[] { ip };
                dtIPs.Rows.Add(row);
            }

            this.gridIPs.DisplayLayout.Override.ActiveCellAppearance.Reset();
            this.gridIPs.DisplayLayout.Override.ActiveRowAppearance.Reset();
        }

        /// <summary>
        /// Rows are added only when the service returns a list. The leading row {0, ""} lets a
        /// department id of 0 show as blank; if the service returns null, the table stays empty.
        /// </summary>
        private void LoadAllDepartments()
        {
            this.dtDepartment.Rows.Clear();

            var departments = _departmentService.GetAllDepartments();

            if (departments != null)
            {
                this.dtDepartment.Rows.Add(new object[] { 0, "" });

                foreach (DepartmentVO department in departments)
                {
                    this.dtDepartment.Rows.Add(new object[] { department.Id, department.Nome });
                }
            }
        }

        /// <summary>
        /// Like the department list: rows are added only for a non-null result, with a placeholder
        /// row of id -1 first, so a printer id of -1 selects that row.
        /// </summary>
        private void LoadAllPrinter()
        {
            this.dtPrinter.Rows.Clear();

            var printers = this._printerService.GetPrinters(true);

            if (printers != null)
            {
                this.dtPrinter.Rows.Add(new object[] { -1, "Nenhuma" });

                foreach (PrinterVO printer in printers)
                {
                    this.dtPrinter.Rows.Add(new object[] { printer.id, printer.name });
                }
            }
        }
    }
}
