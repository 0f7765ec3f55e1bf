namespace JalvaTec.Connector.Settings.Controls.Job.MDFe
{
    partial class MDFeJobDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtSyncParalelism = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkUseSyncWS = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.label5 = new System.Windows.Forms.Label();
            this.btnRemotePrint = new Infragistics.Win.Misc.UltraButton();
            this.removeButton = new Infragistics.Win.Misc.UltraButton();
            this.editButton = new Infragistics.Win.Misc.UltraButton();
            this.btnAddOutput = new Infragistics.Win.Misc.UltraButton();
            this.treeOutputConn = new Infragistics.Win.UltraWinTree.UltraTree();
            this.btnInput = new Infragistics.Win.Misc.UltraButton();
            this.txtInputConn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl12 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel7 = new System.Windows.Forms.Panel();
            this.chkGenerateErrorIntegrationOnSchemaFail = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkIntegrateProc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkHandleResentDocumentAsIntegration = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.btnLandscapeContingencyFormulary = new Infragistics.Win.Misc.UltraButton();
            this.btnLandscapeFormulary = new Infragistics.Win.Misc.UltraButton();
            this.txtLandscapeContingencyFormularyMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel30 = new Infragistics.Win.Misc.UltraLabel();
            this.txtLandscapeFormularyMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel32 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtPJLFooterMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPJLHeaderMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNPrint = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox9 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtRawDataContingency = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.txtPrinterContingency = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnFindPrinterContingencia = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox8 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtRawData = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.txtPrinter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnFindPrinter = new Infragistics.Win.Misc.UltraButton();
            this.txtFinalTag = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.txtInitialTag = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.txtPortraitContingencyFormularyMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel31 = new Infragistics.Win.Misc.UltraLabel();
            this.txtPortraitFormularyMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl13 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.btnAddCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveCNPJ = new System.Windows.Forms.ToolStripButton();
            this.gridDFeCnpjs = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsTorrelioJob = new System.Data.DataSet();
            this.tbAutomaticFields = new System.Data.DataTable();
            this.dcName = new System.Data.DataColumn();
            this.dcValue = new System.Data.DataColumn();
            this.dtFormularyCte = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dtEncodeType = new System.Data.DataTable();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dtEncodeCompactType = new System.Data.DataTable();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dtCNPJsCPFs = new System.Data.DataTable();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dtNomenclature = new System.Data.DataTable();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dtDFeCnpjs = new System.Data.DataTable();
            this.dataColumn20 = new System.Data.DataColumn();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.formPanel = new System.Windows.Forms.Panel();
            this.chkAddValueQRCode = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox11 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtLogoName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnClearLogo = new Infragistics.Win.Misc.UltraButton();
            this.btnSelectLogo = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel29 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox10 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtInfAdicPrintBreakerLandscapeMdfe = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lbInfAdicLandscapeMdfe = new Infragistics.Win.Misc.UltraLabel();
            this.txtInfAdicPrintBreakermdfe = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lbinfAdicMdfe = new Infragistics.Win.Misc.UltraLabel();
            this.txtInfAdicInfCplLineBreakerCharacters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel28 = new Infragistics.Win.Misc.UltraLabel();
            this.chkGrouped = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAddRenavamToPlate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpDynamicFields = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnClearDefinition = new Infragistics.Win.Misc.UltraButton();
            this.txtDynDefinition = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnFindDefinition = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
            this.chkUseDirectPrintConfigFromOutputConn = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnClearFormatFields = new Infragistics.Win.Misc.UltraButton();
            this.txtFormatFields = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnFindFormatFields = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
            this.chkConstrastCNPJCPFSerieNumberDoc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSequentialPrint = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkOrginaryDoc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkHandleResentDocumentAsReprint = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddAutomaticFields = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveAutomaticFields = new System.Windows.Forms.ToolStripButton();
            this.automaticFieldsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkUseB2BLegacyDefaultName = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnClearCancBodySubject = new Infragistics.Win.Misc.UltraButton();
            this.btnFindCancBodySubject = new Infragistics.Win.Misc.UltraButton();
            this.txtB2BCancBodySubject = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel25 = new Infragistics.Win.Misc.UltraLabel();
            this.txtB2bCopyDests = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel34 = new Infragistics.Win.Misc.UltraLabel();
            this.txtCertificatesDests = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel61 = new Infragistics.Win.Misc.UltraLabel();
            this.chkSendPdfB2bShortName = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSendB2BOneToOne = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSendPDFWithXML = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSearchAutomaticallyB2BForCancel = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnClearBodySubject = new Infragistics.Win.Misc.UltraButton();
            this.btnClearEmail = new Infragistics.Win.Misc.UltraButton();
            this.txtB2BEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.btnFindBodySubject = new Infragistics.Win.Misc.UltraButton();
            this.btnFindEmail = new Infragistics.Win.Misc.UltraButton();
            this.txtB2BBodySubject = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBoxNormal = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtSendTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel27 = new Infragistics.Win.Misc.UltraLabel();
            this.chkAutomateContingDocGenSend = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkReuseSerieNDoc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl9 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBoxReturn = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkAutomateContingDocGenReturn = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAutomateCanInu = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtReceiveTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblReceiveTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl10 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkAlwaysWaitReceptionTime = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtConnectionOfflineTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel36 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkCalculateContingencyDate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.chkRemoveSpecialAndAccentedCharacters = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbEncodeType = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmbEncodeCompactType = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.chkValidateDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtEventsJobKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtJobKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblEventsJobKey = new Infragistics.Win.Misc.UltraLabel();
            this.lblJobKey = new Infragistics.Win.Misc.UltraLabel();
            this.txtFileFinalTag = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkGenerateErrorIntegration = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox7 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.btnAddCNPJCPF = new System.Windows.Forms.ToolStripButton();
            this.btnEditCNPJCPF = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveCNPJCPF = new System.Windows.Forms.ToolStripButton();
            this.cnpjCPFGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl11 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chkCreateUserForVeicProp = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtLotSize = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.labFileSize = new Infragistics.Win.Misc.UltraLabel();
            this.txtFileSize = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtPJLFooter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPJLHeader = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.lbDLL = new Infragistics.Win.Misc.UltraLabel();
            this.btnDllFind = new Infragistics.Win.Misc.UltraButton();
            this.txtDll = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txtETimeOut = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.dataSet1 = new System.Data.DataSet();
            this.dtFormularys = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dtFormularysDetails = new System.Data.DataTable();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.btnFindIntegration = new Infragistics.Win.Misc.UltraButton();
            this.txtIntegration = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCleanDLL = new Infragistics.Win.Misc.UltraButton();
            this.btnCleanIntegration = new Infragistics.Win.Misc.UltraButton();
            this.dsContingencyType = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.dsCert = new System.Data.DataSet();
            this.dtCertificate = new System.Data.DataTable();
            this.dataColumn14 = new System.Data.DataColumn();
            this.chkIgnoreAccessKeyChanges = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.tabCtrlJob = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.btnPublishConfigs = new Infragistics.Win.Misc.UltraButton();
            this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.btnPublishForms = new Infragistics.Win.Misc.UltraButton();
            this.chkWaitCancOrCloseEvents = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkWaitPendingCancOrCloseEvents = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbNomenclature = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel39 = new Infragistics.Win.Misc.UltraLabel();
            this.chkValidateSchemasBeforeSend = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnSelecJobCertificate = new Infragistics.Win.Misc.UltraButton();
            this.txtCertificateName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkValidateUFBeforeSend = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSyncParalelism)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSyncWS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeOutputConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConn)).BeginInit();
            this.ultraTabPageControl12.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkGenerateErrorIntegrationOnSchemaFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateProc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHandleResentDocumentAsIntegration)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLandscapeContingencyFormularyMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLandscapeFormularyMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLFooterMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLHeaderMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).BeginInit();
            this.ultraGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawDataContingency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinterContingency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).BeginInit();
            this.ultraGroupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFinalTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInitialTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPortraitContingencyFormularyMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPortraitFormularyMDFe)).BeginInit();
            this.ultraTabPageControl13.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDFeCnpjs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTorrelioJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAutomaticFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularyCte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeCompactType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCNPJsCPFs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNomenclature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDFeCnpjs)).BeginInit();
            this.ultraTabPageControl8.SuspendLayout();
            this.formPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAddValueQRCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).BeginInit();
            this.ultraGroupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).BeginInit();
            this.ultraGroupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInfAdicPrintBreakerLandscapeMdfe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInfAdicPrintBreakermdfe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInfAdicInfCplLineBreakerCharacters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGrouped)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAddRenavamToPlate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDynamicFields)).BeginInit();
            this.grpDynamicFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDynDefinition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseDirectPrintConfigFromOutputConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormatFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConstrastCNPJCPFSerieNumberDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSequentialPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOrginaryDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHandleResentDocumentAsReprint)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticFieldsGrid)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseB2BLegacyDefaultName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BCancBodySubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2bCopyDests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificatesDests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendPdfB2bShortName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendB2BOneToOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendPDFWithXML)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearchAutomaticallyB2BForCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BBodySubject)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxNormal)).BeginInit();
            this.groupBoxNormal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateContingDocGenSend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReuseSerieNDoc)).BeginInit();
            this.ultraTabPageControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxReturn)).BeginInit();
            this.groupBoxReturn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateContingDocGenReturn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateCanInu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceiveTimeout)).BeginInit();
            this.ultraTabPageControl10.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAlwaysWaitReceptionTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).BeginInit();
            this.ultraGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCalculateContingencyDate)).BeginInit();
            this.ultraTabPageControl7.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoveSpecialAndAccentedCharacters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeCompactType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEventsJobKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileFinalTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGenerateErrorIntegration)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).BeginInit();
            this.ultraGroupBox7.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cnpjCPFGrid)).BeginInit();
            this.ultraTabPageControl11.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCreateUserForVeicProp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtETimeOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularysDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIntegration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsContingencyType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreAccessKeyChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrlJob)).BeginInit();
            this.tabCtrlJob.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkWaitCancOrCloseEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWaitPendingCancOrCloseEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNomenclature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateSchemasBeforeSend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateUFBeforeSend)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.panel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(585, 209);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraGroupBox1);
            this.panel1.Controls.Add(this.btnInput);
            this.panel1.Controls.Add(this.txtInputConn);
            this.panel1.Controls.Add(this.ultraLabel6);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(585, 209);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox1.Controls.Add(this.txtSyncParalelism);
            this.ultraGroupBox1.Controls.Add(this.chkUseSyncWS);
            this.ultraGroupBox1.Controls.Add(this.label5);
            this.ultraGroupBox1.Controls.Add(this.btnRemotePrint);
            this.ultraGroupBox1.Controls.Add(this.removeButton);
            this.ultraGroupBox1.Controls.Add(this.editButton);
            this.ultraGroupBox1.Controls.Add(this.btnAddOutput);
            this.ultraGroupBox1.Controls.Add(this.treeOutputConn);
            this.ultraGroupBox1.Location = new System.Drawing.Point(14, 42);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(562, 165);
            this.ultraGroupBox1.TabIndex = 10;
            this.ultraGroupBox1.Text = "Conexões de Saída";
            // 
            // txtSyncParalelism
            // 
            this.txtSyncParalelism.AlwaysInEditMode = true;
            appearance1.BackColor = System.Drawing.Color.White;
            this.txtSyncParalelism.Appearance = appearance1;
            this.txtSyncParalelism.BackColor = System.Drawing.Color.White;
            this.txtSyncParalelism.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSyncParalelism.Location = new System.Drawing.Point(468, 134);
            this.txtSyncParalelism.MaskInput = "nnn";
            this.txtSyncParalelism.MaxValue = 999;
            this.txtSyncParalelism.MinValue = 0;
            this.txtSyncParalelism.Name = "txtSyncParalelism";
            this.txtSyncParalelism.Nullable = true;
            this.txtSyncParalelism.PromptChar = ' ';
            this.txtSyncParalelism.Size = new System.Drawing.Size(27, 21);
            this.txtSyncParalelism.TabIndex = 94;
            this.txtSyncParalelism.Value = null;
            this.txtSyncParalelism.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUseSyncWS
            // 
            this.chkUseSyncWS.AutoSize = true;
            this.chkUseSyncWS.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseSyncWS.Location = new System.Drawing.Point(283, 134);
            this.chkUseSyncWS.Name = "chkUseSyncWS";
            this.chkUseSyncWS.Size = new System.Drawing.Size(166, 17);
            this.chkUseSyncWS.TabIndex = 92;
            this.chkUseSyncWS.Text = "Utilizar WebService síncrono";
            this.chkUseSyncWS.Visible = false;
            this.chkUseSyncWS.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(501, 135);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 93;
            this.label5.Text = "Paralelismo";
            // 
            // btnRemotePrint
            // 
            this.btnRemotePrint.Location = new System.Drawing.Point(468, 106);
            this.btnRemotePrint.Name = "btnRemotePrint";
            this.btnRemotePrint.Size = new System.Drawing.Size(88, 23);
            this.btnRemotePrint.TabIndex = 5;
            this.btnRemotePrint.Text = "Remote Print";
            this.btnRemotePrint.Visible = false;
            this.btnRemotePrint.Click += new System.EventHandler(this.btnRemotePrint_Click);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(468, 77);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(88, 23);
            this.removeButton.TabIndex = 3;
            this.removeButton.Text = "Remover";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // editButton
            // 
            this.editButton.Location = new System.Drawing.Point(468, 48);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(88, 23);
            this.editButton.TabIndex = 2;
            this.editButton.Text = "Editar";
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // btnAddOutput
            // 
            this.btnAddOutput.Location = new System.Drawing.Point(468, 19);
            this.btnAddOutput.Name = "btnAddOutput";
            this.btnAddOutput.Size = new System.Drawing.Size(88, 23);
            this.btnAddOutput.TabIndex = 1;
            this.btnAddOutput.Text = "Adicionar";
            this.btnAddOutput.Click += new System.EventHandler(this.btnAddOutput_Click);
            // 
            // treeOutputConn
            // 
            this.treeOutputConn.Location = new System.Drawing.Point(6, 19);
            this.treeOutputConn.Name = "treeOutputConn";
            this.treeOutputConn.Size = new System.Drawing.Size(456, 110);
            this.treeOutputConn.TabIndex = 0;
            this.treeOutputConn.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeOutputConn_AfterSelect);
            // 
            // btnInput
            // 
            this.btnInput.Location = new System.Drawing.Point(482, 14);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(88, 24);
            this.btnInput.TabIndex = 1;
            this.btnInput.Text = "Selecionar";
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            // 
            // txtInputConn
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputConn.Appearance = appearance2;
            this.txtInputConn.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInputConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInputConn.Enabled = false;
            this.txtInputConn.Location = new System.Drawing.Point(67, 15);
            this.txtInputConn.Name = "txtInputConn";
            this.txtInputConn.ReadOnly = true;
            this.txtInputConn.Size = new System.Drawing.Size(409, 21);
            this.txtInputConn.TabIndex = 0;
            this.txtInputConn.TabStop = false;
            this.txtInputConn.ValueChanged += new System.EventHandler(this.txtInputConn_ValueChanged);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(14, 18);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel6.TabIndex = 6;
            this.ultraLabel6.Text = "Entrada:";
            // 
            // ultraTabPageControl12
            // 
            this.ultraTabPageControl12.Controls.Add(this.panel7);
            this.ultraTabPageControl12.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl12.Name = "ultraTabPageControl12";
            this.ultraTabPageControl12.Size = new System.Drawing.Size(585, 209);
            // 
            // panel7
            // 
            this.panel7.AutoScroll = true;
            this.panel7.Controls.Add(this.chkGenerateErrorIntegrationOnSchemaFail);
            this.panel7.Controls.Add(this.chkIntegrateProc);
            this.panel7.Controls.Add(this.chkHandleResentDocumentAsIntegration);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(585, 209);
            this.panel7.TabIndex = 95;
            // 
            // chkGenerateErrorIntegrationOnSchemaFail
            // 
            this.chkGenerateErrorIntegrationOnSchemaFail.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGenerateErrorIntegrationOnSchemaFail.Location = new System.Drawing.Point(15, 16);
            this.chkGenerateErrorIntegrationOnSchemaFail.Name = "chkGenerateErrorIntegrationOnSchemaFail";
            this.chkGenerateErrorIntegrationOnSchemaFail.Size = new System.Drawing.Size(357, 30);
            this.chkGenerateErrorIntegrationOnSchemaFail.TabIndex = 14;
            this.chkGenerateErrorIntegrationOnSchemaFail.Text = "Gerar integração de erros para documentos com falha de schema";
            this.chkGenerateErrorIntegrationOnSchemaFail.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIntegrateProc
            // 
            this.chkIntegrateProc.AutoSize = true;
            this.chkIntegrateProc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateProc.Location = new System.Drawing.Point(15, 72);
            this.chkIntegrateProc.Name = "chkIntegrateProc";
            this.chkIntegrateProc.Size = new System.Drawing.Size(87, 17);
            this.chkIntegrateProc.TabIndex = 92;
            this.chkIntegrateProc.Text = "Integrar Proc";
            this.chkIntegrateProc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkHandleResentDocumentAsIntegration
            // 
            this.chkHandleResentDocumentAsIntegration.AutoSize = true;
            this.chkHandleResentDocumentAsIntegration.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkHandleResentDocumentAsIntegration.Location = new System.Drawing.Point(15, 49);
            this.chkHandleResentDocumentAsIntegration.Name = "chkHandleResentDocumentAsIntegration";
            this.chkHandleResentDocumentAsIntegration.Size = new System.Drawing.Size(256, 17);
            this.chkHandleResentDocumentAsIntegration.TabIndex = 15;
            this.chkHandleResentDocumentAsIntegration.Text = "Gerar integrações de status final para reenvios";
            this.chkHandleResentDocumentAsIntegration.CheckedChanged += new System.EventHandler(this.chkHandleResentDocumentAsIntegration_CheckedChanged_1);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.panel2);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(585, 209);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.rbLandscape);
            this.panel2.Controls.Add(this.rbPortrait);
            this.panel2.Controls.Add(this.btnLandscapeContingencyFormulary);
            this.panel2.Controls.Add(this.btnLandscapeFormulary);
            this.panel2.Controls.Add(this.txtLandscapeContingencyFormularyMDFe);
            this.panel2.Controls.Add(this.ultraLabel30);
            this.panel2.Controls.Add(this.txtLandscapeFormularyMDFe);
            this.panel2.Controls.Add(this.ultraLabel32);
            this.panel2.Controls.Add(this.ultraGroupBox3);
            this.panel2.Controls.Add(this.txtNPrint);
            this.panel2.Controls.Add(this.ultraLabel18);
            this.panel2.Controls.Add(this.ultraGroupBox9);
            this.panel2.Controls.Add(this.ultraLabel10);
            this.panel2.Controls.Add(this.ultraGroupBox8);
            this.panel2.Controls.Add(this.txtFinalTag);
            this.panel2.Controls.Add(this.ultraLabel15);
            this.panel2.Controls.Add(this.txtInitialTag);
            this.panel2.Controls.Add(this.ultraButton2);
            this.panel2.Controls.Add(this.ultraButton1);
            this.panel2.Controls.Add(this.txtPortraitContingencyFormularyMDFe);
            this.panel2.Controls.Add(this.ultraLabel31);
            this.panel2.Controls.Add(this.txtPortraitFormularyMDFe);
            this.panel2.Controls.Add(this.ultraLabel9);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(585, 209);
            this.panel2.TabIndex = 73;
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(86, 13);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(71, 17);
            this.rbLandscape.TabIndex = 95;
            this.rbLandscape.Text = "Paisagem";
            this.rbLandscape.UseVisualStyleBackColor = true;
            this.rbLandscape.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new System.Drawing.Point(8, 13);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(60, 17);
            this.rbPortrait.TabIndex = 94;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Retrato";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnLandscapeContingencyFormulary
            // 
            this.btnLandscapeContingencyFormulary.Location = new System.Drawing.Point(477, 123);
            this.btnLandscapeContingencyFormulary.Name = "btnLandscapeContingencyFormulary";
            this.btnLandscapeContingencyFormulary.Size = new System.Drawing.Size(77, 24);
            this.btnLandscapeContingencyFormulary.TabIndex = 91;
            this.btnLandscapeContingencyFormulary.Text = "Selecionar...";
            this.btnLandscapeContingencyFormulary.Click += new System.EventHandler(this.btnLandscapeContingencyFormulary_Click);
            // 
            // btnLandscapeFormulary
            // 
            this.btnLandscapeFormulary.Location = new System.Drawing.Point(477, 96);
            this.btnLandscapeFormulary.Name = "btnLandscapeFormulary";
            this.btnLandscapeFormulary.Size = new System.Drawing.Size(77, 24);
            this.btnLandscapeFormulary.TabIndex = 90;
            this.btnLandscapeFormulary.Text = "Selecionar...";
            this.btnLandscapeFormulary.Click += new System.EventHandler(this.btnLandscapeFormulary_Click);
            // 
            // txtLandscapeContingencyFormularyMDFe
            // 
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance3.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance3.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtLandscapeContingencyFormularyMDFe.Appearance = appearance3;
            this.txtLandscapeContingencyFormularyMDFe.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLandscapeContingencyFormularyMDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLandscapeContingencyFormularyMDFe.Enabled = false;
            this.txtLandscapeContingencyFormularyMDFe.Location = new System.Drawing.Point(136, 124);
            this.txtLandscapeContingencyFormularyMDFe.Name = "txtLandscapeContingencyFormularyMDFe";
            this.txtLandscapeContingencyFormularyMDFe.ReadOnly = true;
            this.txtLandscapeContingencyFormularyMDFe.Size = new System.Drawing.Size(334, 21);
            this.txtLandscapeContingencyFormularyMDFe.TabIndex = 86;
            this.txtLandscapeContingencyFormularyMDFe.TabStop = false;
            this.txtLandscapeContingencyFormularyMDFe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel30
            // 
            this.ultraLabel30.AutoSize = true;
            this.ultraLabel30.Location = new System.Drawing.Point(10, 128);
            this.ultraLabel30.Name = "ultraLabel30";
            this.ultraLabel30.Size = new System.Drawing.Size(132, 14);
            this.ultraLabel30.TabIndex = 88;
            this.ultraLabel30.Text = "Paisagem (contingência):";
            // 
            // txtLandscapeFormularyMDFe
            // 
            appearance4.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance4.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance4.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtLandscapeFormularyMDFe.Appearance = appearance4;
            this.txtLandscapeFormularyMDFe.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLandscapeFormularyMDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLandscapeFormularyMDFe.Enabled = false;
            this.txtLandscapeFormularyMDFe.Location = new System.Drawing.Point(136, 98);
            this.txtLandscapeFormularyMDFe.Name = "txtLandscapeFormularyMDFe";
            this.txtLandscapeFormularyMDFe.ReadOnly = true;
            this.txtLandscapeFormularyMDFe.Size = new System.Drawing.Size(334, 21);
            this.txtLandscapeFormularyMDFe.TabIndex = 87;
            this.txtLandscapeFormularyMDFe.TabStop = false;
            this.txtLandscapeFormularyMDFe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel32
            // 
            this.ultraLabel32.AutoSize = true;
            this.ultraLabel32.Location = new System.Drawing.Point(9, 101);
            this.ultraLabel32.Name = "ultraLabel32";
            this.ultraLabel32.Size = new System.Drawing.Size(58, 14);
            this.ultraLabel32.TabIndex = 89;
            this.ultraLabel32.Text = "Paisagem:";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox3.Controls.Add(this.txtPJLFooterMDFe);
            this.ultraGroupBox3.Controls.Add(this.txtPJLHeaderMDFe);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel20);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel21);
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 345);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(566, 83);
            this.ultraGroupBox3.TabIndex = 9;
            this.ultraGroupBox3.Text = "PJL";
            // 
            // txtPJLFooterMDFe
            // 
            appearance5.BackColor = System.Drawing.Color.White;
            this.txtPJLFooterMDFe.Appearance = appearance5;
            this.txtPJLFooterMDFe.BackColor = System.Drawing.Color.White;
            this.txtPJLFooterMDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPJLFooterMDFe.Location = new System.Drawing.Point(356, 19);
            this.txtPJLFooterMDFe.MaxLength = 255;
            this.txtPJLFooterMDFe.Multiline = true;
            this.txtPJLFooterMDFe.Name = "txtPJLFooterMDFe";
            this.txtPJLFooterMDFe.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLFooterMDFe.Size = new System.Drawing.Size(189, 60);
            this.txtPJLFooterMDFe.TabIndex = 1;
            this.txtPJLFooterMDFe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtPJLHeaderMDFe
            // 
            appearance6.BackColor = System.Drawing.Color.White;
            this.txtPJLHeaderMDFe.Appearance = appearance6;
            this.txtPJLHeaderMDFe.BackColor = System.Drawing.Color.White;
            this.txtPJLHeaderMDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPJLHeaderMDFe.Location = new System.Drawing.Point(84, 19);
            this.txtPJLHeaderMDFe.MaxLength = 255;
            this.txtPJLHeaderMDFe.Multiline = true;
            this.txtPJLHeaderMDFe.Name = "txtPJLHeaderMDFe";
            this.txtPJLHeaderMDFe.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLHeaderMDFe.Size = new System.Drawing.Size(189, 60);
            this.txtPJLHeaderMDFe.TabIndex = 0;
            this.txtPJLHeaderMDFe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel20
            // 
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel20.Location = new System.Drawing.Point(291, 28);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel20.TabIndex = 1;
            this.ultraLabel20.Text = "Rodapé:";
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.AutoSize = true;
            this.ultraLabel21.Location = new System.Drawing.Point(0, 28);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel21.TabIndex = 0;
            this.ultraLabel21.Text = "Cabeçalho:";
            // 
            // txtNPrint
            // 
            this.txtNPrint.AlwaysInEditMode = true;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }

        #endregion
    }
}
