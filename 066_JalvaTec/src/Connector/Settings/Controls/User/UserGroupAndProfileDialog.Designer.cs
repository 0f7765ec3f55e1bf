using Telerik.WinControls.UI;

namespace JalvaTec.Connector.Settings.Controls.User
{
    partial class UserGroupAndProfileDialog
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtUsersAndGroups", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGroupAndProfileDialog));
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.gridMembers = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsUsersAndGroups = new System.Data.DataSet();
            this.dtUsersAndGroups = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dtTabsMonitor = new System.Data.DataTable();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dtDepartment = new System.Data.DataTable();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dtPrinter = new System.Data.DataTable();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddUser = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveUser = new System.Windows.Forms.ToolStripButton();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.chkInterestedActor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkInsuccess = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkShowEmitCNPJColumn = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkShowErpControlColumn = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.checkEDisplayColumnISIBSCBSEmission = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkRequestExtension = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkExportCSV = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkNullify = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCCe = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCancel = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayColumnLastRejectionOfTheDocument = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayColumnFilterDest = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkMonitorRequests = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkReimpression = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAllowSearchThroughERPIdentifierField = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkRejections = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkReprocess = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDownload = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAbort = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkPrint = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.chkEntryIntegrationDate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryIntegration = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryReceiptDate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryOrigin = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.checkEDisplayColumnISIBSCBSReception = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryCancelServiceInDisagreement = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryTransportOperationConfirm = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryExportCSV = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryMonitorRequests = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryServiceInDisagreement = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryVisualize = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryDownload = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntrySearchEvents = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryReprocess = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryKnowledgeOperation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryWaitCancellation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryUnknownOperation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryOperationNotConfirmed = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryOperationConfirmed = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryConsultDFe = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkReports = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtAssociatedDocs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkDowloadAssociatedDocs = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEmailEdition = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDowloadCold = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkRequests = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCSV = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkMail = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkBiDestinationFiles = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.gridIPs = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsIPs = new System.Data.DataSet();
            this.dtIPs = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnAddIP = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveIP = new System.Windows.Forms.ToolStripButton();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkReprocessB2B = new System.Windows.Forms.CheckBox();
            this.chkCreateAdjustProcess = new System.Windows.Forms.CheckBox();
            this.chkReprocessLastRejectedEvent = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chkEventIntegration = new System.Windows.Forms.CheckBox();
            this.chkRejectionIntegration = new System.Windows.Forms.CheckBox();
            this.chkNullifyIntegration = new System.Windows.Forms.CheckBox();
            this.chkCancelIntegration = new System.Windows.Forms.CheckBox();
            this.chkAuthorizationIntegration = new System.Windows.Forms.CheckBox();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelMaxPedDown = new System.Windows.Forms.Label();
            this.txtMaxPedDown = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkDownloadLimit = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkBlockPwdChange = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkPreVisualizeDownload = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkHiddenNullifyCold = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.label8 = new System.Windows.Forms.Label();
            this.gridCNPJs = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCNPJs = new System.Data.DataSet();
            this.dtCNPJs = new System.Data.DataTable();
            this.dataColumn8 = new System.Data.DataColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveCNPJ = new System.Windows.Forms.ToolStripButton();
            this.tabControlFrontEnd = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnRemoveAllCstats = new Infragistics.Win.Misc.UltraButton();
            this.btnAddCstat = new Infragistics.Win.Misc.UltraButton();
            this.btnAddAllCstats = new Infragistics.Win.Misc.UltraButton();
            this.btnRemoveCstat = new Infragistics.Win.Misc.UltraButton();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.listBoxGroupFixableCstats = new System.Windows.Forms.ListBox();
            this.listBoxAllFixableCstats = new System.Windows.Forms.ListBox();
            this.ultraTabPageControl9 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.gridMonitorPermissions = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsMonitorPermissions = new System.Data.DataSet();
            this.dtMonitorPermissions = new System.Data.DataTable();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.btnAddMonitorPermission = new System.Windows.Forms.ToolStripButton();
            this.btnEditMonitorPermission = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteMonitorPermission = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtMonitorPermissionFilter = new System.Windows.Forms.ToolStripTextBox();
            this.ultraTabPageControl10 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.gridColdProfiles = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsColdProfiles = new System.Data.DataSet();
            this.dtColdProfiles = new System.Data.DataTable();
            this.dataColumn24 = new System.Data.DataColumn();
            this.dataColumn25 = new System.Data.DataColumn();
            this.dataColumn23 = new System.Data.DataColumn();
            this.dataColumn26 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.btnAddColdProfile = new System.Windows.Forms.ToolStripButton();
            this.btnEditColdProfile = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteColdProfile = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.txtColdProfilesFilter = new System.Windows.Forms.ToolStripTextBox();
            this.ultraTabPageControl11 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmbPrinter = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.label11 = new System.Windows.Forms.Label();
            this.chkDisplayPrinterOnlyLinkedUser = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl12 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chkDisplayScreenForDataAnalysis = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForCertificates = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForUnauthorizedEvents = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkUnlockFieldsCorretionEMonitor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForNumberFailure = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForRecopi = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEnableRegisterConsult = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForProcessManager = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForCorrectionsOfDocument = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForInvalidEntryDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForEntryDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForControlledPrint = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForRelatedDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDisplayScreenForInvalidDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.label12 = new System.Windows.Forms.Label();
            this.chkDisplayScreenForProcessedDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPasswordConf = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.cbAdmin = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbChangePassword = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbGroup = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.cmbTabsMonitor = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.label5 = new System.Windows.Forms.Label();
            this.cbMaster = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbDepartment = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cbProfile = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraCheckEditor12 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraCheckEditor111 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraCheckEditor7 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.IconPasswordTooltip = new System.Windows.Forms.PictureBox();
            this.passwordTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.txtEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label13 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkFinancialEvt = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEntryFinancialEvt = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMembers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUsersAndGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUsersAndGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTabsMonitor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtPrinter)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkInterestedActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowEmitCNPJColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowErpControlColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEDisplayColumnISIBSCBSEmission)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRequestExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportCSV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNullify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCCe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayColumnLastRejectionOfTheDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayColumnFilterDest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonitorRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReimpression)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowSearchThroughERPIdentifierField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRejections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReprocess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDownload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAbort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrint)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryIntegrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryIntegration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryReceiptDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryOrigin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEDisplayColumnISIBSCBSReception)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryCancelServiceInDisagreement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryTransportOperationConfirm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryExportCSV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryMonitorRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryServiceInDisagreement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryVisualize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryDownload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntrySearchEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryReprocess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryKnowledgeOperation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryWaitCancellation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryUnknownOperation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryOperationNotConfirmed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryOperationConfirmed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryConsultDFe)).BeginInit();
            this.ultraTabPageControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAssociatedDocs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDowloadAssociatedDocs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmailEdition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDowloadCold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCSV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBiDestinationFiles)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridIPs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsIPs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtIPs)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.ultraTabPageControl5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.ultraTabPageControl6.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxPedDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDownloadLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBlockPwdChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPreVisualizeDownload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHiddenNullifyCold)).BeginInit();
            this.ultraTabPageControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCNPJs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCNPJs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCNPJs)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tabControlFrontEnd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            this.ultraTabPageControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMonitorPermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMonitorPermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtMonitorPermissions)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.ultraTabPageControl10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColdProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColdProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtColdProfiles)).BeginInit();
            this.toolStrip4.SuspendLayout();
            this.ultraTabPageControl11.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPrinter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayPrinterOnlyLinkedUser)).BeginInit();
            this.ultraTabPageControl12.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForDataAnalysis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForCertificates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForUnauthorizedEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUnlockFieldsCorretionEMonitor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForNumberFailure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForRecopi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableRegisterConsult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForProcessManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForCorrectionsOfDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForInvalidEntryDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForEntryDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForControlledPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForRelatedDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForInvalidDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplayScreenForProcessedDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPasswordConf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAdmin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbChangePassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTabsMonitor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditor12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditor111)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditor7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IconPasswordTooltip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFinancialEvt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEntryFinancialEvt)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.gridMembers);
            this.ultraTabPageControl1.Controls.Add(this.toolStrip);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(483, 309);
            // 
            // gridMembers
            // 
            this.gridMembers.DataMember = "dtUsersAndGroups";
            this.gridMembers.DataSource = this.dsUsersAndGroups;
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            appearance27.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridMembers.DisplayLayout.Appearance = appearance27;
            this.gridMembers.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 62;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 138;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.gridMembers.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridMembers.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridMembers.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.gridMembers.DisplayLayout.GroupByBox.Appearance = appearance11;
            appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridMembers.DisplayLayout.GroupByBox.BandLabelAppearance = appearance12;
            this.gridMembers.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance13.BackColor2 = System.Drawing.SystemColors.Control;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridMembers.DisplayLayout.GroupByBox.PromptAppearance = appearance13;
            this.gridMembers.DisplayLayout.MaxColScrollRegions = 1;
            this.gridMembers.DisplayLayout.MaxRowScrollRegions = 1;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            appearance21.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridMembers.DisplayLayout.Override.ActiveCellAppearance = appearance21;
            appearance14.BackColor = System.Drawing.SystemColors.Highlight;
            appearance14.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridMembers.DisplayLayout.Override.ActiveRowAppearance = appearance14;
            this.gridMembers.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gridMembers.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridMembers.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridMembers.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridMembers.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridMembers.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridMembers.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridMembers.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridMembers.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridMembers.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridMembers.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridMembers.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridMembers.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridMembers.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridMembers.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.gridMembers.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridMembers.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridMembers.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            this.gridMembers.DisplayLayout.Override.CardAreaAppearance = appearance3;
            appearance4.BorderColor = System.Drawing.Color.Silver;
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridMembers.DisplayLayout.Override.CellAppearance = appearance4;
            this.gridMembers.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridMembers.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.gridMembers.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance8.TextHAlignAsString = "Left";
            this.gridMembers.DisplayLayout.Override.HeaderAppearance = appearance8;
            this.gridMembers.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridMembers.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            this.gridMembers.DisplayLayout.Override.RowAppearance = appearance7;
            this.gridMembers.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.gridMembers.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridMembers.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridMembers.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridMembers.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridMembers.DisplayLayout.Override.TemplateAddRowAppearance = appearance9;
            this.gridMembers.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridMembers.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridMembers.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridMembers.Location = new System.Drawing.Point(0, 105);
            this.gridMembers.Name = "gridMembers";
            this.gridMembers.Size = new System.Drawing.Size(483, 204);
            this.gridMembers.TabIndex = 1;
            this.gridMembers.Text = "ultraGrid1";
            // 
            // dsUsersAndGroups
            // 
            this.dsUsersAndGroups.DataSetName = "NewDataSet";
            this.dsUsersAndGroups.Tables.AddRange(new System.Data.DataTable[] {
            this.dtUsersAndGroups,
            this.dtTabsMonitor,
            this.dtDepartment,
            this.dtPrinter});
            // 
            // dtUsersAndGroups
            // 
            this.dtUsersAndGroups.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtUsersAndGroups.TableName = "dtUsersAndGroups";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome";
            this.dataColumn2.ColumnName = "name";
            // 
            // dtTabsMonitor
            // 
            this.dtTabsMonitor.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4});
            this.dtTabsMonitor.TableName = "dtTabsMonitor";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "tab";
            this.dataColumn3.ColumnMapping = System.Data.MappingType.Hidden;
            this.dataColumn3.ColumnName = "tab";
            this.dataColumn3.DataType = typeof(int);
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Descrição";
            this.dataColumn4.ColumnName = "description";
            // 
            // dtDepartment
            // 
            this.dtDepartment.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn6,
            this.dataColumn7});
            this.dtDepartment.TableName = "dtDepartment";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Id";
            this.dataColumn6.ColumnMapping = System.Data.MappingType.Hidden;
            this.dataColumn6.ColumnName = "id";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Nome";
            this.dataColumn7.ColumnName = "name";
            // 
            // dtPrinter
            // 
            this.dtPrinter.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn10,
            this.dataColumn18});
            this.dtPrinter.TableName = "dtPrinter";
            // 
            // dataColumn10
            // 
            this.dataColumn10.Caption = "Id";
            this.dataColumn10.ColumnName = "id";
            // 
            // dataColumn18
            // 
            this.dataColumn18.Caption = "Impressora";
            this.dataColumn18.ColumnName = "name";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddUser,
            this.btnRemoveUser});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(483, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddUser
            // 
            this.btnAddUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddUser.Image = ((System.Drawing.Image)(resources.GetObject("btnAddUser.Image")));
            this.btnAddUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(23, 22);
            this.btnAddUser.Text = "Adicionar usuário";
            this.btnAddUser.ToolTipText = "Adicionar usuário";
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // btnRemoveUser
            // 
            this.btnRemoveUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveUser.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveUser.Image")));
            this.btnRemoveUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveUser.Name = "btnRemoveUser";
            this.btnRemoveUser.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveUser.Text = "Remover usuário";
            this.btnRemoveUser.ToolTipText = "Remover usuário";
            this.btnRemoveUser.Click += new System.EventHandler(this.btnRemoveUser_Click);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ultraGroupBox1);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(483, 309);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Office2003;
            this.ultraGroupBox1.Controls.Add(this.panel4);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(483, 309);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Marque as ações permitidas ao usuário";
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.Controls.Add(this.chkFinancialEvt);
            this.panel4.Controls.Add(this.chkInterestedActor);
            this.panel4.Controls.Add(this.chkInsuccess);
            this.panel4.Controls.Add(this.chkShowEmitCNPJColumn);
            this.panel4.Controls.Add(this.chkShowErpControlColumn);
            this.panel4.Controls.Add(this.checkEDisplayColumnISIBSCBSEmission);
            this.panel4.Controls.Add(this.chkRequestExtension);
            this.panel4.Controls.Add(this.chkExportCSV);
            this.panel4.Controls.Add(this.chkNullify);
            this.panel4.Controls.Add(this.chkCCe);
            this.panel4.Controls.Add(this.chkCancel);
            this.panel4.Controls.Add(this.chkDisplayColumnLastRejectionOfTheDocument);
            this.panel4.Controls.Add(this.chkDisplayColumnFilterDest);
            this.panel4.Controls.Add(this.chkMonitorRequests);
            this.panel4.Controls.Add(this.chkReimpression);
            this.panel4.Controls.Add(this.chkAllowSearchThroughERPIdentifierField);
            this.panel4.Controls.Add(this.chkRejections);
            this.panel4.Controls.Add(this.chkReprocess);
            this.panel4.Controls.Add(this.chkDownload);
            this.panel4.Controls.Add(this.chkAbort);
            this.panel4.Controls.Add(this.chkPrint);
            this.panel4.Location = new System.Drawing.Point(1, 16);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(500, 304);
            this.panel4.TabIndex = 0;
            // 
            // chkInterestedActor
            // 
            this.chkInterestedActor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkInterestedActor.Location = new System.Drawing.Point(206, 216);
            this.chkInterestedActor.Name = "chkInterestedActor";
            this.chkInterestedActor.Size = new System.Drawing.Size(139, 20);
            this.chkInterestedActor.TabIndex = 30;
            this.chkInterestedActor.Text = "Ator Interessado";
            this.toolTip1.SetToolTip(this.chkInterestedActor, "Habilita opção de gerar o evento de Ator Interessado.");
            this.chkInterestedActor.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkInsuccess
            // 
            this.chkInsuccess.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkInsuccess.Location = new System.Drawing.Point(9, 216);
            this.chkInsuccess.Name = "chkInsuccess";
            this.chkInsuccess.Size = new System.Drawing.Size(139, 20);
            this.chkInsuccess.TabIndex = 29;
            this.chkInsuccess.Text = "Insucesso na Entrega";
            this.toolTip1.SetToolTip(this.chkInsuccess, "Habilita opções de Autorização e Cancelamento do Insucesso na Entrega");
            this.chkInsuccess.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkShowEmitCNPJColumn
            // 
            this.chkShowEmitCNPJColumn.Location = new System.Drawing.Point(206, 111);
            this.chkShowEmitCNPJColumn.Name = "chkShowEmitCNPJColumn";
            this.chkShowEmitCNPJColumn.Size = new System.Drawing.Size(207, 20);
            this.chkShowEmitCNPJColumn.TabIndex = 28;
            this.chkShowEmitCNPJColumn.Text = "Exibir coluna CNPJ do Emitente";
            this.chkShowEmitCNPJColumn.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkShowErpControlColumn
            // 
            this.chkShowErpControlColumn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkShowErpControlColumn.Location = new System.Drawing.Point(206, 85);
            this.chkShowErpControlColumn.Name = "chkShowErpControlColumn";
            this.chkShowErpControlColumn.Size = new System.Drawing.Size(157, 20);
            this.chkShowErpControlColumn.TabIndex = 27;
            this.chkShowErpControlColumn.Text = "Exibir coluna ErpControl";
            this.chkShowErpControlColumn.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // checkEDisplayColumnISIBSCBSEmission
            // 
            this.checkEDisplayColumnISIBSCBSEmission.Location = new System.Drawing.Point(9, 242);
            this.checkEDisplayColumnISIBSCBSEmission.Name = "checkEDisplayColumnISIBSCBSEmission";
            this.checkEDisplayColumnISIBSCBSEmission.Size = new System.Drawing.Size(191, 18);
            this.checkEDisplayColumnISIBSCBSEmission.TabIndex = 19;
            this.checkEDisplayColumnISIBSCBSEmission.Text = "Exibir coluna Total (IS/IBS/CBS)";
            this.checkEDisplayColumnISIBSCBSEmission.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkRequestExtension
            // 
            this.chkRequestExtension.Location = new System.Drawing.Point(206, 189);
            this.chkRequestExtension.Name = "chkRequestExtension";
            this.chkRequestExtension.Size = new System.Drawing.Size(207, 20);
            this.chkRequestExtension.TabIndex = 25;
            this.chkRequestExtension.Text = "Criar Prorrogação de ICMS";
            this.chkRequestExtension.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkExportCSV
            // 
            this.chkExportCSV.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkExportCSV.Location = new System.Drawing.Point(9, 188);
            this.chkExportCSV.Name = "chkExportCSV";
            this.chkExportCSV.Size = new System.Drawing.Size(139, 20);
            this.chkExportCSV.TabIndex = 26;
            this.chkExportCSV.Text = "Exportar CSV";
            this.chkExportCSV.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkNullify
            // 
            this.chkNullify.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkNullify.Location = new System.Drawing.Point(9, 137);
            this.chkNullify.Name = "chkNullify";
            this.chkNullify.Size = new System.Drawing.Size(135, 20);
            this.chkNullify.TabIndex = 24;
            this.chkNullify.Text = "Criar Inutilização";
            this.chkNullify.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkCCe
            // 
            this.chkCCe.Location = new System.Drawing.Point(206, 164);
            this.chkCCe.Name = "chkCCe";
            this.chkCCe.Size = new System.Drawing.Size(207, 20);
            this.chkCCe.TabIndex = 23;
            this.chkCCe.Text = "Criar Carta de Correção";
            this.chkCCe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkCancel
            // 
            this.chkCancel.Location = new System.Drawing.Point(206, 138);
            this.chkCancel.Name = "chkCancel";
            this.chkCancel.Size = new System.Drawing.Size(258, 20);
            this.chkCancel.TabIndex = 22;
            this.chkCancel.Text = "Criar cancelamento";
            this.chkCancel.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayColumnLastRejectionOfTheDocument
            // 
            this.chkDisplayColumnLastRejectionOfTheDocument.Location = new System.Drawing.Point(206, 59);
            this.chkDisplayColumnLastRejectionOfTheDocument.Name = "chkDisplayColumnLastRejectionOfTheDocument";
            this.chkDisplayColumnLastRejectionOfTheDocument.Size = new System.Drawing.Size(258, 20);
            this.chkDisplayColumnLastRejectionOfTheDocument.TabIndex = 21;
            this.chkDisplayColumnLastRejectionOfTheDocument.Text = "Exibir coluna de última rejeição do documento";
            this.chkDisplayColumnLastRejectionOfTheDocument.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayColumnFilterDest
            // 
            this.chkDisplayColumnFilterDest.Location = new System.Drawing.Point(206, 33);
            this.chkDisplayColumnFilterDest.Name = "chkDisplayColumnFilterDest";
            this.chkDisplayColumnFilterDest.Size = new System.Drawing.Size(269, 20);
            this.chkDisplayColumnFilterDest.TabIndex = 20;
            this.chkDisplayColumnFilterDest.Text = "Exibir coluna/filtro de destinatário";
            this.chkDisplayColumnFilterDest.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkMonitorRequests
            // 
            this.chkMonitorRequests.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkMonitorRequests.Location = new System.Drawing.Point(9, 162);
            this.chkMonitorRequests.Name = "chkMonitorRequests";
            this.chkMonitorRequests.Size = new System.Drawing.Size(118, 22);
            this.chkMonitorRequests.TabIndex = 15;
            this.chkMonitorRequests.Text = "Solicitações";
            this.chkMonitorRequests.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkReimpression
            // 
            this.chkReimpression.Location = new System.Drawing.Point(9, 111);
            this.chkReimpression.Name = "chkReimpression";
            this.chkReimpression.Size = new System.Drawing.Size(139, 20);
            this.chkReimpression.TabIndex = 16;
            this.chkReimpression.Text = "Log de reimpressões";
            this.chkReimpression.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAllowSearchThroughERPIdentifierField
            // 
            this.chkAllowSearchThroughERPIdentifierField.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkAllowSearchThroughERPIdentifierField.Location = new System.Drawing.Point(206, 7);
            this.chkAllowSearchThroughERPIdentifierField.Name = "chkAllowSearchThroughERPIdentifierField";
            this.chkAllowSearchThroughERPIdentifierField.Size = new System.Drawing.Size(271, 26);
            this.chkAllowSearchThroughERPIdentifierField.TabIndex = 18;
            this.chkAllowSearchThroughERPIdentifierField.Text = "Permitir pesquisa via campo identificador do ERP";
            this.chkAllowSearchThroughERPIdentifierField.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkRejections
            // 
            this.chkRejections.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkRejections.Location = new System.Drawing.Point(206, 242);
            this.chkRejections.Name = "chkRejections";
            this.chkRejections.Size = new System.Drawing.Size(139, 18);
            this.chkRejections.TabIndex = 19;
            this.chkRejections.Text = "Cadastrar rejeições";
            this.chkRejections.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkReprocess
            // 
            this.chkReprocess.Location = new System.Drawing.Point(9, 59);
            this.chkReprocess.Name = "chkReprocess";
            this.chkReprocess.Size = new System.Drawing.Size(100, 20);
            this.chkReprocess.TabIndex = 14;
            this.chkReprocess.Text = "Reprocessar";
            this.chkReprocess.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDownload
            // 
            this.chkDownload.Location = new System.Drawing.Point(9, 85);
            this.chkDownload.Name = "chkDownload";
            this.chkDownload.Size = new System.Drawing.Size(100, 20);
            this.chkDownload.TabIndex = 17;
            this.chkDownload.Text = "Download";
            this.chkDownload.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAbort
            // 
            this.chkAbort.Location = new System.Drawing.Point(9, 33);
            this.chkAbort.Name = "chkAbort";
            this.chkAbort.Size = new System.Drawing.Size(100, 20);
            this.chkAbort.TabIndex = 13;
            this.chkAbort.Text = "Abortar";
            this.chkAbort.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }

        #endregion
    }
}
