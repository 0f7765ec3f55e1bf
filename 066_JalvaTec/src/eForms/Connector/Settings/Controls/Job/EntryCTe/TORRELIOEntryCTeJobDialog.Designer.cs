namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe
{
    partial class TORRELIOEntryCTeJobDialog
    {
        #region Windows Form Designer generated code

		 void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOEntryCTeJobDialog));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand6 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeCompactType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo3 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Codificação usada para compactar o texto que será salvo no banco de dados.", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo4 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Codificação usada para compactar o texto que será salvo no banco de dados.", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand7 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab16 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab17 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab18 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab19 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab20 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab21 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab22 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab23 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab24 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab25 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab26 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab27 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand8 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtAmbientKinds", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Code");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand9 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtNomenclature", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl9 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cnpjPanel = new JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.CustomPanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnEditCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveCNPJ = new System.Windows.Forms.ToolStripButton();
            this.ultraTabPageControl11 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cnpjBlockedPanel = new JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.CustomPanel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnAddCNPJBlock = new System.Windows.Forms.ToolStripButton();
            this.btnEditCNPJBlock = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveCNPJBlock = new System.Windows.Forms.ToolStripButton();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.removeButton = new Infragistics.Win.Misc.UltraButton();
            this.btnCleanSVCSPCTe = new Infragistics.Win.Misc.UltraButton();
            this.editButton = new Infragistics.Win.Misc.UltraButton();
            this.btnAddOutput = new Infragistics.Win.Misc.UltraButton();
            this.btnFindSVCSPCTe = new Infragistics.Win.Misc.UltraButton();
            this.treeOutputConn = new Infragistics.Win.UltraWinTree.UltraTree();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.txtSVCRSCTeConnection = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSVCSPCTeConnection = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnFindSVCRSCTe = new Infragistics.Win.Misc.UltraButton();
            this.btnCleanSVCRSCTe = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.btnInputEvents = new Infragistics.Win.Misc.UltraButton();
            this.txtInputEventsConn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbDatabase = new System.Windows.Forms.RadioButton();
            this.rbEmailShared = new System.Windows.Forms.RadioButton();
            this.rbEmailExclusive = new System.Windows.Forms.RadioButton();
            this.rbFile = new System.Windows.Forms.RadioButton();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.btnInput = new Infragistics.Win.Misc.UltraButton();
            this.txtInputConn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl10 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.formPanelCTe = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnClearFormulary = new Infragistics.Win.Misc.UltraButton();
            this.labelFormulary = new Infragistics.Win.Misc.UltraLabel();
            this.btnSelectFormulary = new Infragistics.Win.Misc.UltraButton();
            this.txtFormularyCTe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.logoPanelCTe = new System.Windows.Forms.Panel();
            this.groupBoxPrintBreaks = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtXobsPrintBreakerLandscape = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtXObsPrintBreaker = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblXObsLandscape = new Infragistics.Win.Misc.UltraLabel();
            this.lbinfAdic = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox7 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtLogoName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnClearLogo = new Infragistics.Win.Misc.UltraButton();
            this.btnSelectLogo = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnClearEmailAccount = new Infragistics.Win.Misc.UltraButton();
            this.btnClearBodySubject = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.txtB2BBodySubject = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtB2BEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnFindEmailAccount = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.btnFindBodySubject = new Infragistics.Win.Misc.UltraButton();
            this.groupNotificacao = new Infragistics.Win.Misc.UltraGroupBox();
            this.eventPanel = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddEmail = new System.Windows.Forms.ToolStripButton();
            this.btnEditEmail = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveEmail = new System.Windows.Forms.ToolStripButton();
            this.btnClearEmail = new Infragistics.Win.Misc.UltraButton();
            this.btnFindEmail = new Infragistics.Win.Misc.UltraButton();
            this.txtEmailRemetente = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.txtCertificatesDests = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel61 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblJobKeyEntry = new Infragistics.Win.Misc.UltraLabel();
            this.txtJobKeyEntry = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbEncodeCompactType = new Infragistics.Win.UltraWinGrid.UltraCombo();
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
            this.dtEventsConnection = new System.Data.DataTable();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dtEncodeCompactType = new System.Data.DataTable();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dtAmbientKinds = new System.Data.DataTable();
            this.dataColumn22 = new System.Data.DataColumn();
            this.dataColumn21 = new System.Data.DataColumn();
            this.dtDocumentType = new System.Data.DataTable();
            this.dataColumn23 = new System.Data.DataColumn();
            this.dataColumn24 = new System.Data.DataColumn();
            this.dtNomenclature = new System.Data.DataTable();
            this.dataColumn25 = new System.Data.DataColumn();
            this.dataColumn26 = new System.Data.DataColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.lblJobKey = new Infragistics.Win.Misc.UltraLabel();
            this.txtJobKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbEncodeType = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel6 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkIgnoreAccessKeyChanges = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.gpBoxEventsCentral = new System.Windows.Forms.GroupBox();
            this.chkProcCTeDistDFeLayout = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel7 = new JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.CustomPanel();
            this.ultraGroupBox10 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtDFeOutput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnCleanDFeOutput = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.btnDFeOutput = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox9 = new Infragistics.Win.Misc.UltraGroupBox();
            this.labelAlertConsultDocuments = new System.Windows.Forms.Label();
            this.gboxDownloadDFe = new System.Windows.Forms.GroupBox();
            this.dateAuth = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.rdbAuthDate = new System.Windows.Forms.RadioButton();
            this.rdbFirstNSU = new System.Windows.Forms.RadioButton();
            this.rdbLastNSU = new System.Windows.Forms.RadioButton();
            this.chkDFeConsultNotReceivedDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel8 = new System.Windows.Forms.Panel();
            this.chkIntegrateEventCanc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox8 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkDontIntegrateVTotTrib = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkDontIntegrateEventsCstats = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl13 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel9 = new System.Windows.Forms.Panel();
            this.txtADeToken = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkIntegrateADeRejections = new System.Windows.Forms.CheckBox();
            this.chkUseADe = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.ultraTabPageControl12 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel13 = new System.Windows.Forms.Panel();
            this.chkIntegrateProcEvt = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl14 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ultraLabel41 = new Infragistics.Win.Misc.UltraLabel();
            this.txtClientSecret = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel42 = new Infragistics.Win.Misc.UltraLabel();
            this.txtClientId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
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
            this.dtUf = new System.Data.DataTable();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.dsCert = new System.Data.DataSet();
            this.dtCertificate = new System.Data.DataTable();
            this.dataColumn14 = new System.Data.DataColumn();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCleanIntegration = new Infragistics.Win.Misc.UltraButton();
            this.btnCleanDLL = new Infragistics.Win.Misc.UltraButton();
            this.btnFindIntegration = new Infragistics.Win.Misc.UltraButton();
            this.txtIntegration = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
            this.btnDllFind = new Infragistics.Win.Misc.UltraButton();
            this.txtDll = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lbDLL = new Infragistics.Win.Misc.UltraLabel();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.chkSendImmediatelyToErp = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkGenerateErrorIntegration = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSendImmediatelyToCold = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkNoteConfirmationERP = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage3 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.btnERPReturn = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.txtConfirmationErpDirectory = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.grpErpReturn = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkReplaceSemicolon = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkProcessEvents = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkValidateDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.chkProcessForbiddenDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkIgnoreCstat217 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkIgnoreDigestValueValidation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
            this.chkDontValidateDocumentOnSefaz = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkValidateContent = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbAmbientKind = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmbNomenclature = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel39 = new Infragistics.Win.Misc.UltraLabel();
            this.btnSelecJobCertificate = new Infragistics.Win.Misc.UltraButton();
            this.txtCertificateName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkDontInsertColdTransferDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDontIntegrateTransferDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chxBlockDocumentsDuplicate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkUtilizeManualDfe = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAnaliseDeDados = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl9.SuspendLayout();
            this.cnpjPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.ultraTabPageControl11.SuspendLayout();
            this.cnpjBlockedPanel.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeOutputConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSVCRSCTeConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSVCSPCTeConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputEventsConn)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConn)).BeginInit();
            this.ultraTabPageControl10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formPanelCTe)).BeginInit();
            this.formPanelCTe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormularyCTe)).BeginInit();
            this.ultraTabPageControl7.SuspendLayout();
            this.logoPanelCTe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPrintBreaks)).BeginInit();
            this.groupBoxPrintBreaks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtXobsPrintBreakerLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXObsPrintBreaker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).BeginInit();
            this.ultraGroupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BBodySubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupNotificacao)).BeginInit();
            this.groupNotificacao.SuspendLayout();
            this.eventPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailRemetente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificatesDests)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKeyEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeCompactType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTorrelioJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAutomaticFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularyCte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEventsConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeCompactType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAmbientKinds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocumentType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNomenclature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeType)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreAccessKeyChanges)).BeginInit();
            this.gpBoxEventsCentral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCTeDistDFeLayout)).BeginInit();
            this.ultraTabPageControl8.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).BeginInit();
            this.ultraGroupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).BeginInit();
            this.ultraGroupBox9.SuspendLayout();
            this.gboxDownloadDFe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateAuth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDFeConsultNotReceivedDocuments)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateEventCanc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).BeginInit();
            this.ultraGroupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateVTotTrib)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).BeginInit();
            this.ultraGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateEventsCstats)).BeginInit();
            this.ultraTabPageControl13.SuspendLayout();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtADeToken)).BeginInit();
            this.ultraTabPageControl12.SuspendLayout();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateProcEvt)).BeginInit();
            this.ultraTabPageControl14.SuspendLayout();
            this.panel5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientSecret)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularysDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIntegration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendImmediatelyToErp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGenerateErrorIntegration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendImmediatelyToCold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoteConfirmationERP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmationErpDirectory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpErpReturn)).BeginInit();
            this.grpErpReturn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReplaceSemicolon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessForbiddenDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreCstat217)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreDigestValueValidation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontValidateDocumentOnSefaz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAmbientKind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNomenclature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontInsertColdTransferDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateTransferDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chxBlockDocumentsDuplicate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAnaliseDeDados)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUtilizeManualDfe)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.cnpjPanel);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(536, 289);
            // 
            // cnpjPanel
            // 
            this.cnpjPanel.AutoScroll = true;
            this.cnpjPanel.Controls.Add(this.toolStrip);
            this.cnpjPanel.Location = new System.Drawing.Point(0, 0);
            this.cnpjPanel.Name = "cnpjPanel";
            this.cnpjPanel.Size = new System.Drawing.Size(536, 293);
            this.cnpjPanel.TabIndex = 5;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddCNPJ,
            this.btnEditCNPJ,
            this.btnRemoveCNPJ});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(536, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddCNPJ
            // 
            this.btnAddCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnAddCNPJ.Image")));
            this.btnAddCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddCNPJ.Name = "btnAddCNPJ";
            this.btnAddCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnAddCNPJ.Text = "Adicionar CNPJ";
            this.btnAddCNPJ.Click += new System.EventHandler(this.btnAddCNPJ_Click);
            // 
            // btnEditCNPJ
            // 
            this.btnEditCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnEditCNPJ.Image")));
            this.btnEditCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditCNPJ.Name = "btnEditCNPJ";
            this.btnEditCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnEditCNPJ.Text = "Editar CNPJ";
            this.btnEditCNPJ.Click += new System.EventHandler(this.btnEditCNPJ_Click);
            // 
            // btnRemoveCNPJ
            // 
            this.btnRemoveCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveCNPJ.Image")));
            this.btnRemoveCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveCNPJ.Name = "btnRemoveCNPJ";
            this.btnRemoveCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveCNPJ.Text = "Remover CNPJ";
            this.btnRemoveCNPJ.Click += new System.EventHandler(this.btnRemoveCNPJ_Click);
            // 
            // ultraTabPageControl11
            // 
            this.ultraTabPageControl11.Controls.Add(this.cnpjBlockedPanel);
            this.ultraTabPageControl11.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl11.Name = "ultraTabPageControl11";
            this.ultraTabPageControl11.Size = new System.Drawing.Size(536, 289);
            // 
            // cnpjBlockedPanel
            // 
            this.cnpjBlockedPanel.AutoScroll = true;
            this.cnpjBlockedPanel.Controls.Add(this.toolStrip2);
            this.cnpjBlockedPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cnpjBlockedPanel.Location = new System.Drawing.Point(0, 0);
            this.cnpjBlockedPanel.Name = "cnpjBlockedPanel";
            this.cnpjBlockedPanel.Size = new System.Drawing.Size(536, 289);
            this.cnpjBlockedPanel.TabIndex = 6;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddCNPJBlock,
            this.btnEditCNPJBlock,
            this.btnRemoveCNPJBlock});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(536, 25);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip1";
            // 
            // btnAddCNPJBlock
            // 
            this.btnAddCNPJBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddCNPJBlock.Image = ((System.Drawing.Image)(resources.GetObject("btnAddCNPJBlock.Image")));
            this.btnAddCNPJBlock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddCNPJBlock.Name = "btnAddCNPJBlock";
            this.btnAddCNPJBlock.Size = new System.Drawing.Size(23, 22);
            this.btnAddCNPJBlock.Text = "Adicionar CNPJ";
            this.btnAddCNPJBlock.Click += new System.EventHandler(this.btnAddCNPJBlock_Click);
            // 
            // btnEditCNPJBlock
            // 
            this.btnEditCNPJBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditCNPJBlock.Image = ((System.Drawing.Image)(resources.GetObject("btnEditCNPJBlock.Image")));
            this.btnEditCNPJBlock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditCNPJBlock.Name = "btnEditCNPJBlock";
            this.btnEditCNPJBlock.Size = new System.Drawing.Size(23, 22);
            this.btnEditCNPJBlock.Text = "Editar CNPJ";
            this.btnEditCNPJBlock.Click += new System.EventHandler(this.btnEditCNPJBlock_Click);
            // 
            // btnRemoveCNPJBlock
            // 
            this.btnRemoveCNPJBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveCNPJBlock.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveCNPJBlock.Image")));
            this.btnRemoveCNPJBlock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveCNPJBlock.Name = "btnRemoveCNPJBlock";
            this.btnRemoveCNPJBlock.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveCNPJBlock.Text = "Remover CNPJ";
            this.btnRemoveCNPJBlock.Click += new System.EventHandler(this.btnRemoveCNPJBlock_Click);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.panel2);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(535, 315);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.ultraGroupBox1);
            this.panel2.Controls.Add(this.ultraGroupBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(535, 315);
            this.panel2.TabIndex = 49;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox1.Controls.Add(this.removeButton);
            this.ultraGroupBox1.Controls.Add(this.btnCleanSVCSPCTe);
            this.ultraGroupBox1.Controls.Add(this.editButton);
            this.ultraGroupBox1.Controls.Add(this.btnAddOutput);
            this.ultraGroupBox1.Controls.Add(this.btnFindSVCSPCTe);
            this.ultraGroupBox1.Controls.Add(this.treeOutputConn);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel12);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel11);
            this.ultraGroupBox1.Controls.Add(this.txtSVCRSCTeConnection);
            this.ultraGroupBox1.Controls.Add(this.txtSVCSPCTeConnection);
            this.ultraGroupBox1.Controls.Add(this.btnFindSVCRSCTe);
            this.ultraGroupBox1.Controls.Add(this.btnCleanSVCRSCTe);
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 128);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(515, 175);
            this.ultraGroupBox1.TabIndex = 34;
            this.ultraGroupBox1.Text = "Conexões de Saída Cold";
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(430, 77);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(77, 23);
            this.removeButton.TabIndex = 22;
            this.removeButton.Text = "Remover";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // btnCleanSVCSPCTe
            // 
            this.btnCleanSVCSPCTe.AutoSize = true;
            this.btnCleanSVCSPCTe.Location = new System.Drawing.Point(458, 138);
            this.btnCleanSVCSPCTe.Name = "btnCleanSVCSPCTe";
            this.btnCleanSVCSPCTe.Size = new System.Drawing.Size(49, 24);
            this.btnCleanSVCSPCTe.TabIndex = 47;
            this.btnCleanSVCSPCTe.Text = "Limpar";
            this.btnCleanSVCSPCTe.Click += new System.EventHandler(this.btnCleanSVCSPCTe_Click);
            // 
            // editButton
            // 
            this.editButton.Location = new System.Drawing.Point(430, 48);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(77, 23);
            this.editButton.TabIndex = 21;
            this.editButton.Text = "Editar...";
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // btnAddOutput
            // 
            this.btnAddOutput.Location = new System.Drawing.Point(430, 19);
            this.btnAddOutput.Name = "btnAddOutput";
            this.btnAddOutput.Size = new System.Drawing.Size(77, 23);
            this.btnAddOutput.TabIndex = 20;
            this.btnAddOutput.Text = "Adicionar...";
            this.btnAddOutput.Click += new System.EventHandler(this.btnAddOutput_Click);
            // 
            // btnFindSVCSPCTe
            // 
            this.btnFindSVCSPCTe.AutoSize = true;
            this.btnFindSVCSPCTe.Location = new System.Drawing.Point(428, 138);
            this.btnFindSVCSPCTe.Name = "btnFindSVCSPCTe";
            this.btnFindSVCSPCTe.Size = new System.Drawing.Size(24, 24);
            this.btnFindSVCSPCTe.TabIndex = 46;
            this.btnFindSVCSPCTe.Text = "...";
            this.btnFindSVCSPCTe.Click += new System.EventHandler(this.btnFindSVCSPCTe_Click);
            // 
            // treeOutputConn
            // 
            this.treeOutputConn.Location = new System.Drawing.Point(24, 22);
            this.treeOutputConn.Name = "treeOutputConn";
            this.treeOutputConn.Size = new System.Drawing.Size(400, 82);
            this.treeOutputConn.TabIndex = 0;
            this.treeOutputConn.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeOutputConn_AfterSelect);
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.ImageTransparentColor = System.Drawing.Color.White;
            this.ultraLabel12.Location = new System.Drawing.Point(19, 143);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(98, 14);
            this.ultraLabel12.TabIndex = 48;
            this.ultraLabel12.Text = "Conexão SVC-SP:";
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.ImageTransparentColor = System.Drawing.Color.White;
            this.ultraLabel11.Location = new System.Drawing.Point(19, 113);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(98, 14);
            this.ultraLabel11.TabIndex = 44;
            this.ultraLabel11.Text = "Conexão SVC-RS:";
            // 
            // txtSVCRSCTeConnection
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            this.txtSVCRSCTeConnection.Appearance = appearance1;
            this.txtSVCRSCTeConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtSVCRSCTeConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtSVCRSCTeConnection.Enabled = false;
            this.txtSVCRSCTeConnection.Location = new System.Drawing.Point(123, 110);
            this.txtSVCRSCTeConnection.Name = "txtSVCRSCTeConnection";
            this.txtSVCRSCTeConnection.ReadOnly = true;
            this.txtSVCRSCTeConnection.Size = new System.Drawing.Size(299, 21);
            this.txtSVCRSCTeConnection.TabIndex = 41;
            this.txtSVCRSCTeConnection.TabStop = false;
            // 
            // txtSVCSPCTeConnection
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            this.txtSVCSPCTeConnection.Appearance = appearance2;
            this.txtSVCSPCTeConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtSVCSPCTeConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtSVCSPCTeConnection.Enabled = false;
            this.txtSVCSPCTeConnection.Location = new System.Drawing.Point(123, 140);
            this.txtSVCSPCTeConnection.Name = "txtSVCSPCTeConnection";
            this.txtSVCSPCTeConnection.ReadOnly = true;
            this.txtSVCSPCTeConnection.Size = new System.Drawing.Size(299, 21);
            this.txtSVCSPCTeConnection.TabIndex = 45;
            this.txtSVCSPCTeConnection.TabStop = false;
            // 
            // btnFindSVCRSCTe
            // 
            this.btnFindSVCRSCTe.AutoSize = true;
            this.btnFindSVCRSCTe.Location = new System.Drawing.Point(428, 108);
            this.btnFindSVCRSCTe.Name = "btnFindSVCRSCTe";
            this.btnFindSVCRSCTe.Size = new System.Drawing.Size(24, 24);
            this.btnFindSVCRSCTe.TabIndex = 42;
            this.btnFindSVCRSCTe.Text = "...";
            this.btnFindSVCRSCTe.Click += new System.EventHandler(this.btnFindSVCRSCTe_Click);
            // 
            // btnCleanSVCRSCTe
            // 
            this.btnCleanSVCRSCTe.AutoSize = true;
            this.btnCleanSVCRSCTe.Location = new System.Drawing.Point(458, 108);
            this.btnCleanSVCRSCTe.Name = "btnCleanSVCRSCTe";
            this.btnCleanSVCRSCTe.Size = new System.Drawing.Size(49, 24);
            this.btnCleanSVCRSCTe.TabIndex = 43;
            this.btnCleanSVCRSCTe.Text = "Limpar";
            this.btnCleanSVCRSCTe.Click += new System.EventHandler(this.btnCleanSVCRSCTe_Click);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox2.Controls.Add(this.ultraGroupBox4);
            this.ultraGroupBox2.Controls.Add(this.panel1);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel10);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox2.Controls.Add(this.btnInput);
            this.ultraGroupBox2.Controls.Add(this.txtInputConn);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(515, 312);
            this.ultraGroupBox2.TabIndex = 40;
            this.ultraGroupBox2.Text = "Conexões de Entrada";
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox4.Controls.Add(this.ultraLabel13);
            this.ultraGroupBox4.Controls.Add(this.btnInputEvents);
            this.ultraGroupBox4.Controls.Add(this.txtInputEventsConn);
            this.ultraGroupBox4.Location = new System.Drawing.Point(1, 77);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(514, 63);
            this.ultraGroupBox4.TabIndex = 43;
            this.ultraGroupBox4.Text = "Processamento de eventos e consultas";
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(4, 26);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(53, 14);
            this.ultraLabel13.TabIndex = 44;
            this.ultraLabel13.Text = "Conexão:";
            // 
            // btnInputEvents
            // 
            this.btnInputEvents.AutoSize = true;
            this.btnInputEvents.Location = new System.Drawing.Point(429, 21);
            this.btnInputEvents.Name = "btnInputEvents";
            this.btnInputEvents.Size = new System.Drawing.Size(77, 24);
            this.btnInputEvents.TabIndex = 43;
            this.btnInputEvents.Text = "Selecionar...";
            this.btnInputEvents.Click += new System.EventHandler(this.btnInputEvents_Click);
            // 
            // txtInputEventsConn
            // 
            appearance5.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance5.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance5.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputEventsConn.Appearance = appearance5;
            this.txtInputEventsConn.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInputEventsConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtInputEventsConn.Enabled = false;
            this.txtInputEventsConn.Location = new System.Drawing.Point(58, 23);
            this.txtInputEventsConn.Name = "txtInputEventsConn";
            this.txtInputEventsConn.ReadOnly = true;
            this.txtInputEventsConn.Size = new System.Drawing.Size(363, 21);
            this.txtInputEventsConn.TabIndex = 42;
            this.txtInputEventsConn.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbDatabase);
            this.panel1.Controls.Add(this.rbEmailShared);
            this.panel1.Controls.Add(this.rbEmailExclusive);
            this.panel1.Controls.Add(this.rbFile);
            this.panel1.Location = new System.Drawing.Point(49, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(458, 27);
            this.panel1.TabIndex = 42;
            // 
            // rbDatabase
            // 
            this.rbDatabase.AutoSize = true;
            this.rbDatabase.Location = new System.Drawing.Point(82, 4);
            this.rbDatabase.Name = "rbDatabase";
            this.rbDatabase.Size = new System.Drawing.Size(56, 17);
            this.rbDatabase.TabIndex = 3;
            this.rbDatabase.Text = "Banco";
            this.rbDatabase.UseVisualStyleBackColor = true;
            this.rbDatabase.CheckedChanged += new System.EventHandler(this.rbtInput_ValueChanged);
            // 
            // rbEmailShared
            // 
            this.rbEmailShared.AutoSize = true;
            this.rbEmailShared.Location = new System.Drawing.Point(297, 4);
            this.rbEmailShared.Name = "rbEmailShared";
            this.rbEmailShared.Size = new System.Drawing.Size(158, 17);
            this.rbEmailShared.TabIndex = 2;
            this.rbEmailShared.Text = "E-mail (conta compartilhada)";
            this.rbEmailShared.UseVisualStyleBackColor = true;
            this.rbEmailShared.CheckedChanged += new System.EventHandler(this.rbtInput_ValueChanged);
            // 
            // rbEmailExclusive
            // 
            this.rbEmailExclusive.AutoSize = true;
            this.rbEmailExclusive.Location = new System.Drawing.Point(149, 4);
            this.rbEmailExclusive.Name = "rbEmailExclusive";
            this.rbEmailExclusive.Size = new System.Drawing.Size(136, 17);
            this.rbEmailExclusive.TabIndex = 1;
            this.rbEmailExclusive.Text = "E-mail (conta exclusiva)";
            this.rbEmailExclusive.UseVisualStyleBackColor = true;
            this.rbEmailExclusive.CheckedChanged += new System.EventHandler(this.rbtInput_ValueChanged);
            // 
            // rbFile
            // 
            this.rbFile.AutoSize = true;
            this.rbFile.Checked = true;
            this.rbFile.Location = new System.Drawing.Point(10, 4);
            this.rbFile.Name = "rbFile";
            this.rbFile.Size = new System.Drawing.Size(61, 17);
            this.rbFile.TabIndex = 0;
            this.rbFile.TabStop = true;
            this.rbFile.Text = "Arquivo";
            this.rbFile.UseVisualStyleBackColor = true;
            this.rbFile.CheckedChanged += new System.EventHandler(this.rbtInput_ValueChanged);
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(5, 52);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(53, 14);
            this.ultraLabel10.TabIndex = 41;
            this.ultraLabel10.Text = "Conexão:";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(5, 26);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(36, 23);
            this.ultraLabel6.TabIndex = 40;
            this.ultraLabel6.Text = "Tipo:";
            // 
            // btnInput
            // 
            this.btnInput.AutoSize = true;
            this.btnInput.Location = new System.Drawing.Point(430, 47);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(77, 24);
            this.btnInput.TabIndex = 19;
            this.btnInput.Text = "Selecionar...";
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            // 
            // txtInputConn
            // 
            appearance6.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance6.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance6.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputConn.Appearance = appearance6;
            this.txtInputConn.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInputConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtInputConn.Enabled = false;
            this.txtInputConn.Location = new System.Drawing.Point(59, 49);
            this.txtInputConn.Name = "txtInputConn";
            this.txtInputConn.ReadOnly = true;
            this.txtInputConn.Size = new System.Drawing.Size(363, 21);
            this.txtInputConn.TabIndex = 18;
            this.txtInputConn.TabStop = false;
            // 
            // ultraTabPageControl10
            // 
            this.ultraTabPageControl10.Controls.Add(this.formPanelCTe);
            this.ultraTabPageControl10.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl10.Name = "ultraTabPageControl10";
            this.ultraTabPageControl10.Size = new System.Drawing.Size(535, 315);
            // 
            // formPanelCTe
            // 
            this.formPanelCTe.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.formPanelCTe.Controls.Add(this.btnClearFormulary);
            this.formPanelCTe.Controls.Add(this.labelFormulary);
            this.formPanelCTe.Controls.Add(this.btnSelectFormulary);
            this.formPanelCTe.Controls.Add(this.txtFormularyCTe);
            this.formPanelCTe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formPanelCTe.Location = new System.Drawing.Point(0, 0);
            this.formPanelCTe.Margin = new System.Windows.Forms.Padding(0);
            this.formPanelCTe.Name = "formPanelCTe";
            this.formPanelCTe.Size = new System.Drawing.Size(535, 315);
            this.formPanelCTe.TabIndex = 42;
            this.formPanelCTe.Text = "Formulários";
            // 
            // btnClearFormulary
            // 
            this.btnClearFormulary.AutoSize = true;
            this.btnClearFormulary.Location = new System.Drawing.Point(462, 31);
            this.btnClearFormulary.Name = "btnClearFormulary";
            this.btnClearFormulary.Size = new System.Drawing.Size(49, 24);
            this.btnClearFormulary.TabIndex = 42;
            this.btnClearFormulary.Text = "Limpar";
            this.btnClearFormulary.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // labelFormulary
            // 
            this.labelFormulary.AutoSize = true;
            this.labelFormulary.Location = new System.Drawing.Point(15, 35);
            this.labelFormulary.Name = "labelFormulary";
            this.labelFormulary.Size = new System.Drawing.Size(62, 14);
            this.labelFormulary.TabIndex = 41;
            this.labelFormulary.Text = "Formulário:";
            // 
            // btnSelectFormulary
            // 
            this.btnSelectFormulary.AutoSize = true;
            this.btnSelectFormulary.Location = new System.Drawing.Point(432, 31);
            this.btnSelectFormulary.Name = "btnSelectFormulary";
            this.btnSelectFormulary.Size = new System.Drawing.Size(24, 24);
            this.btnSelectFormulary.TabIndex = 19;
            this.btnSelectFormulary.Text = "...";
            this.btnSelectFormulary.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // txtFormularyCTe
            // 
            appearance7.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance7.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance7.ForeColorDisabled = System.Drawing.Color.White;
            this.txtFormularyCTe.Appearance = appearance7;
            this.txtFormularyCTe.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtFormularyCTe.Location = new System.Drawing.Point(83, 32);
            this.txtFormularyCTe.Name = "txtFormularyCTe";
            this.txtFormularyCTe.ReadOnly = true;
            this.txtFormularyCTe.Size = new System.Drawing.Size(342, 21);
            this.txtFormularyCTe.TabIndex = 18;
            this.txtFormularyCTe.TabStop = false;
            this.txtFormularyCTe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.logoPanelCTe);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(535, 315);
            // 
            // logoPanelCTe
            // 
            this.logoPanelCTe.Controls.Add(this.groupBoxPrintBreaks);
            this.logoPanelCTe.Controls.Add(this.ultraGroupBox7);
            this.logoPanelCTe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logoPanelCTe.Location = new System.Drawing.Point(0, 0);
            this.logoPanelCTe.Name = "logoPanelCTe";
            this.logoPanelCTe.Size = new System.Drawing.Size(535, 315);
            this.logoPanelCTe.TabIndex = 0;
            // 
            // groupBoxPrintBreaks
            // 
            this.groupBoxPrintBreaks.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.groupBoxPrintBreaks.Controls.Add(this.txtXobsPrintBreakerLandscape);
            this.groupBoxPrintBreaks.Controls.Add(this.txtXObsPrintBreaker);
            this.groupBoxPrintBreaks.Controls.Add(this.lblXObsLandscape);
            this.groupBoxPrintBreaks.Controls.Add(this.lbinfAdic);
            this.groupBoxPrintBreaks.Location = new System.Drawing.Point(3, 67);
            this.groupBoxPrintBreaks.Name = "ultraGroupBox11";
            this.groupBoxPrintBreaks.Size = new System.Drawing.Size(522, 103);
            this.groupBoxPrintBreaks.TabIndex = 100;
            this.groupBoxPrintBreaks.Text = "Quebras";
            this.groupBoxPrintBreaks.Visible = false;
            // 
            // txtXobsPrintBreakerLandscape
            // 
            this.txtXobsPrintBreakerLandscape.AlwaysInEditMode = true;
            this.txtXobsPrintBreakerLandscape.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtXobsPrintBreakerLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtXobsPrintBreakerLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtXobsPrintBreakerLandscape.Location = new System.Drawing.Point(448, 54);
            this.txtXobsPrintBreakerLandscape.MaskInput = "nnnnn";
            this.txtXobsPrintBreakerLandscape.MaxValue = 99999;
            this.txtXobsPrintBreakerLandscape.MinValue = 0;
            this.txtXobsPrintBreakerLandscape.Name = "txtXobsPrintBreakerLandscape";
            this.txtXobsPrintBreakerLandscape.PromptChar = ' ';
            this.txtXobsPrintBreakerLandscape.Size = new System.Drawing.Size(62, 21);
            this.txtXobsPrintBreakerLandscape.TabIndex = 102;
            this.txtXobsPrintBreakerLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtXObsPrintBreaker
            // 
            this.txtXObsPrintBreaker.AlwaysInEditMode = true;
            this.txtXObsPrintBreaker.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtXObsPrintBreaker.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtXObsPrintBreaker.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtXObsPrintBreaker.Location = new System.Drawing.Point(448, 26);
            this.txtXObsPrintBreaker.MaskInput = "nnnnn";
            this.txtXObsPrintBreaker.MaxValue = 99999;
            this.txtXObsPrintBreaker.MinValue = 0;
            this.txtXObsPrintBreaker.Name = "txtXObsPrintBreaker";
            this.txtXObsPrintBreaker.PromptChar = ' ';
            this.txtXObsPrintBreaker.Size = new System.Drawing.Size(62, 21);
            this.txtXObsPrintBreaker.TabIndex = 106;
            this.txtXObsPrintBreaker.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblXObsLandscape
            // 
            this.lblXObsLandscape.AutoSize = true;
            this.lblXObsLandscape.Location = new System.Drawing.Point(15, 59);
            this.lblXObsLandscape.Name = "lblXObsLandscape";
            this.lblXObsLandscape.Size = new System.Drawing.Size(438, 14);
            this.lblXObsLandscape.TabIndex = 101;
            this.lblXObsLandscape.Text = "Quantidade para quebra do PDF no campo de informação complementares paisagem:";
            // 
            // lbinfAdic
            // 
            this.lbinfAdic.AutoSize = true;
            this.lbinfAdic.Location = new System.Drawing.Point(15, 32);
            this.lbinfAdic.Name = "lbinfAdic";
            this.lbinfAdic.Size = new System.Drawing.Size(393, 14);
            this.lbinfAdic.TabIndex = 105;
            this.lbinfAdic.Text = "Quantidade para quebra do PDF no campo de observações complementares:";
            // 
            // ultraGroupBox7
            // 
            this.ultraGroupBox7.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox7.Controls.Add(this.txtLogoName);
            this.ultraGroupBox7.Controls.Add(this.btnClearLogo);
            this.ultraGroupBox7.Controls.Add(this.btnSelectLogo);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel14);
            this.ultraGroupBox7.Location = new System.Drawing.Point(3, 3);
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Size = new System.Drawing.Size(529, 57);
            this.ultraGroupBox7.TabIndex = 98;
            this.ultraGroupBox7.Text = "Logotipo usado nos formulários";
            // 
            // txtLogoName
            // 
            appearance8.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance8.BackColor2 = System.Drawing.Color.Transparent;
            appearance8.ForeColor = System.Drawing.Color.White;
            this.txtLogoName.Appearance = appearance8;
            this.txtLogoName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLogoName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtLogoName.Location = new System.Drawing.Point(83, 29);
            this.txtLogoName.Name = "txtLogoName";
            this.txtLogoName.ReadOnly = true;
            this.txtLogoName.Size = new System.Drawing.Size(342, 21);
            this.txtLogoName.TabIndex = 0;
            // 
            // btnClearLogo
            // 
            this.btnClearLogo.Location = new System.Drawing.Point(462, 28);
            this.btnClearLogo.Name = "btnClearLogo";
            this.btnClearLogo.Size = new System.Drawing.Size(49, 23);
            this.btnClearLogo.TabIndex = 2;
            this.btnClearLogo.Text = "Limpar";
            this.btnClearLogo.Click += new System.EventHandler(this.btnClearLogo_Click);
            // 
            // btnSelectLogo
            // 
            this.btnSelectLogo.Location = new System.Drawing.Point(432, 28);
            this.btnSelectLogo.Name = "btnSelectLogo";
            this.btnSelectLogo.Size = new System.Drawing.Size(24, 23);
            this.btnSelectLogo.TabIndex = 1;
            this.btnSelectLogo.Text = "...";
            this.btnSelectLogo.Click += new System.EventHandler(this.btnSelectLogo_Click);
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(15, 32);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(51, 14);
            this.ultraLabel14.TabIndex = 69;
            this.ultraLabel14.Text = "Logotipo:";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.ultraGroupBox3);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(535, 315);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox3.Controls.Add(this.ultraTabControl1);
            this.ultraGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(535, 315);
            this.ultraGroupBox3.TabIndex = 0;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl9);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl11);
            this.ultraTabControl1.Location = new System.Drawing.Point(-3, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(540, 315);
            this.ultraTabControl1.TabIndex = 7;
            ultraTab7.TabPage = this.ultraTabPageControl9;
            ultraTab7.Text = "Autorizados";
            ultraTab8.TabPage = this.ultraTabPageControl11;
            ultraTab8.Text = "Bloqueados";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab7,
            ultraTab8});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(536, 289);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.panel3);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(535, 315);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.ultraGroupBox5);
            this.panel3.Controls.Add(this.groupNotificacao);
            this.panel3.Controls.Add(this.txtCertificatesDests);
            this.panel3.Controls.Add(this.ultraLabel61);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(535, 315);
            this.panel3.TabIndex = 114;
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox5.Controls.Add(this.btnClearEmailAccount);
            this.ultraGroupBox5.Controls.Add(this.btnClearBodySubject);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel19);
            this.ultraGroupBox5.Controls.Add(this.txtB2BBodySubject);
            this.ultraGroupBox5.Controls.Add(this.txtB2BEmail);
            this.ultraGroupBox5.Controls.Add(this.btnFindEmailAccount);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel17);
            this.ultraGroupBox5.Controls.Add(this.btnFindBodySubject);
            this.ultraGroupBox5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraGroupBox5.Location = new System.Drawing.Point(0, 229);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(535, 86);
            this.ultraGroupBox5.TabIndex = 53;
            this.ultraGroupBox5.Text = "B2B";
            // 
            // btnClearEmailAccount
            // 
            this.btnClearEmailAccount.Location = new System.Drawing.Point(455, 19);
            this.btnClearEmailAccount.Name = "btnClearEmailAccount";
            this.btnClearEmailAccount.Size = new System.Drawing.Size(50, 23);
            this.btnClearEmailAccount.TabIndex = 47;
            this.btnClearEmailAccount.Text = "Limpar";
            this.btnClearEmailAccount.Click += new System.EventHandler(this.btnClearEmailAccount_Click);
            // 
            // btnClearBodySubject
            // 
            this.btnClearBodySubject.Location = new System.Drawing.Point(455, 45);
            this.btnClearBodySubject.Name = "btnClearBodySubject";
            this.btnClearBodySubject.Size = new System.Drawing.Size(50, 23);
            this.btnClearBodySubject.TabIndex = 50;
            this.btnClearBodySubject.Text = "Limpar";
            this.btnClearBodySubject.Click += new System.EventHandler(this.btnClearBodySubject_Click);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(15, 50);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(82, 14);
            this.ultraLabel19.TabIndex = 52;
            this.ultraLabel19.Text = "Assunto/Corpo:";
            // 
            // txtB2BBodySubject
            // 
            appearance12.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance12.BackColor2 = System.Drawing.Color.Transparent;
            appearance12.ForeColor = System.Drawing.Color.White;
            this.txtB2BBodySubject.Appearance = appearance12;
            this.txtB2BBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtB2BBodySubject.Location = new System.Drawing.Point(105, 47);
            this.txtB2BBodySubject.Name = "txtB2BBodySubject";
            this.txtB2BBodySubject.ReadOnly = true;
            this.txtB2BBodySubject.Size = new System.Drawing.Size(301, 21);
            this.txtB2BBodySubject.TabIndex = 48;
            // 
            // txtB2BEmail
            // 
            appearance60.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance60.BackColor2 = System.Drawing.Color.Transparent;
            appearance60.ForeColor = System.Drawing.Color.White;
            this.txtB2BEmail.Appearance = appearance60;
            this.txtB2BEmail.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BEmail.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtB2BEmail.Location = new System.Drawing.Point(105, 20);
            this.txtB2BEmail.Name = "txtB2BEmail";
            this.txtB2BEmail.ReadOnly = true;
            this.txtB2BEmail.Size = new System.Drawing.Size(301, 21);
            this.txtB2BEmail.TabIndex = 45;
            // 
            // btnFindEmailAccount
            // 
            this.btnFindEmailAccount.Location = new System.Drawing.Point(412, 19);
            this.btnFindEmailAccount.Name = "btnFindEmailAccount";
            this.btnFindEmailAccount.Size = new System.Drawing.Size(37, 23);
            this.btnFindEmailAccount.TabIndex = 46;
            this.btnFindEmailAccount.Text = "...";
            this.btnFindEmailAccount.Click += new System.EventHandler(this.btnFindEmailAccount_Click);
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(15, 24);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(88, 14);
            this.ultraLabel17.TabIndex = 51;
            this.ultraLabel17.Text = "Conta de E-mail:";
            // 
            // btnFindBodySubject
            // 
            this.btnFindBodySubject.Location = new System.Drawing.Point(412, 45);
            this.btnFindBodySubject.Name = "btnFindBodySubject";
            this.btnFindBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindBodySubject.TabIndex = 49;
            this.btnFindBodySubject.Text = "...";
            this.btnFindBodySubject.Click += new System.EventHandler(this.btnFindBodySubject_Click);
            // 
            // groupNotificacao
            // 
            this.groupNotificacao.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.groupNotificacao.Controls.Add(this.eventPanel);
            this.groupNotificacao.Controls.Add(this.btnClearEmail);
            this.groupNotificacao.Controls.Add(this.btnFindEmail);
            this.groupNotificacao.Controls.Add(this.txtEmailRemetente);
            this.groupNotificacao.Controls.Add(this.ultraLabel9);
            this.groupNotificacao.Enabled = false;
            this.groupNotificacao.Location = new System.Drawing.Point(0, 52);
            this.groupNotificacao.Name = "groupNotificacao";
            this.groupNotificacao.Size = new System.Drawing.Size(532, 144);
            this.groupNotificacao.TabIndex = 113;
            this.groupNotificacao.Text = "Notificação de recebimento de eventos";
            // 
            // eventPanel
            // 
            this.eventPanel.Controls.Add(this.toolStrip1);
            this.eventPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.eventPanel.Enabled = false;
            this.eventPanel.Location = new System.Drawing.Point(1, 51);
            this.eventPanel.Name = "eventPanel";
            this.eventPanel.Size = new System.Drawing.Size(530, 92);
            this.eventPanel.TabIndex = 18;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddEmail,
            this.btnEditEmail,
            this.btnRemoveEmail});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(530, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddEmail
            // 
            this.btnAddEmail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddEmail.Image = ((System.Drawing.Image)(resources.GetObject("btnAddEmail.Image")));
            this.btnAddEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddEmail.Name = "btnAddEmail";
            this.btnAddEmail.Size = new System.Drawing.Size(23, 22);
            this.btnAddEmail.Text = "Adicionar notificação";
            this.btnAddEmail.Click += new System.EventHandler(this.btnAddEmail_Click);
            // 
            // btnEditEmail
            // 
            this.btnEditEmail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditEmail.Image = ((System.Drawing.Image)(resources.GetObject("btnEditEmail.Image")));
            this.btnEditEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditEmail.Name = "btnEditEmail";
            this.btnEditEmail.Size = new System.Drawing.Size(23, 22);
            this.btnEditEmail.Text = "Editar notificação";
            this.btnEditEmail.Click += new System.EventHandler(this.btnEditEmail_Click);
            // 
            // btnRemoveEmail
            // 
            this.btnRemoveEmail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveEmail.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveEmail.Image")));
            this.btnRemoveEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveEmail.Name = "btnRemoveEmail";
            this.btnRemoveEmail.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveEmail.Text = "Remover notificação";
            this.btnRemoveEmail.Click += new System.EventHandler(this.btnRemoveEmail_Click);
            // 
            // btnClearEmail
            // 
            this.btnClearEmail.Location = new System.Drawing.Point(438, 19);
            this.btnClearEmail.Name = "btnClearEmail";
            this.btnClearEmail.Size = new System.Drawing.Size(55, 21);
            this.btnClearEmail.TabIndex = 17;
            this.btnClearEmail.Text = "Limpar";
            this.btnClearEmail.Click += new System.EventHandler(this.btnClearEmail_Click);
            // 
            // btnFindEmail
            // 
            this.btnFindEmail.Location = new System.Drawing.Point(408, 19);
            this.btnFindEmail.Name = "btnFindEmail";
            this.btnFindEmail.Size = new System.Drawing.Size(24, 21);
            this.btnFindEmail.TabIndex = 16;
            this.btnFindEmail.Text = "...";
            this.btnFindEmail.Click += new System.EventHandler(this.btnFindEmail_Click);
            // 
            // txtEmailRemetente
            // 
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance3.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance3.ForeColorDisabled = System.Drawing.Color.White;
            this.txtEmailRemetente.Appearance = appearance3;
            this.txtEmailRemetente.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtEmailRemetente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtEmailRemetente.Enabled = false;
            this.txtEmailRemetente.Location = new System.Drawing.Point(99, 19);
            this.txtEmailRemetente.Name = "txtEmailRemetente";
            this.txtEmailRemetente.ReadOnly = true;
            this.txtEmailRemetente.Size = new System.Drawing.Size(303, 21);
            this.txtEmailRemetente.TabIndex = 15;
            this.txtEmailRemetente.TabStop = false;
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Location = new System.Drawing.Point(4, 23);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(101, 17);
            this.ultraLabel9.TabIndex = 0;
            this.ultraLabel9.Text = "E-mail remetente:";
            // 
            // txtCertificatesDests
            // 
            appearance4.BackColor = System.Drawing.Color.White;
            this.txtCertificatesDests.Appearance = appearance4;
            this.txtCertificatesDests.BackColor = System.Drawing.Color.White;
            this.txtCertificatesDests.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtCertificatesDests.Location = new System.Drawing.Point(6, 27);
            this.txtCertificatesDests.MaxLength = 1000;
            this.txtCertificatesDests.Name = "txtCertificatesDests";
            this.txtCertificatesDests.Size = new System.Drawing.Size(489, 21);
            this.txtCertificatesDests.TabIndex = 111;
            this.txtCertificatesDests.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel61
            // 
            appearance39.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel61.Appearance = appearance39;
            this.ultraLabel61.AutoSize = true;
            this.ultraLabel61.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel61.Location = new System.Drawing.Point(4, 7);
            this.ultraLabel61.Name = "ultraLabel61";
            this.ultraLabel61.Size = new System.Drawing.Size(352, 14);
            this.ultraLabel61.TabIndex = 112;
            this.ultraLabel61.Text = "Destinatários separados por \";\" (alertas de expiração de certificados):";
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.panel4);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(535, 315);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblJobKeyEntry);
            this.panel4.Controls.Add(this.txtJobKeyEntry);
            this.panel4.Controls.Add(this.cmbEncodeCompactType);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.lblJobKey);
            this.panel4.Controls.Add(this.txtJobKey);
            this.panel4.Controls.Add(this.ultraLabel16);
            this.panel4.Controls.Add(this.cmbEncodeType);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(535, 315);
            this.panel4.TabIndex = 0;
            // 
            // lblJobKeyEntry
            // 
            this.lblJobKeyEntry.AutoSize = true;
            this.lblJobKeyEntry.Location = new System.Drawing.Point(9, 21);
            this.lblJobKeyEntry.Name = "lblJobKeyEntry";
            this.lblJobKeyEntry.Size = new System.Drawing.Size(211, 14);
            this.lblJobKeyEntry.TabIndex = 63;
            this.lblJobKeyEntry.Text = "Chave do Job (Exclusivo para recepção): ";
            // 
            // txtJobKeyEntry
            // 
            appearance9.BackColor = System.Drawing.Color.White;
            this.txtJobKeyEntry.Appearance = appearance9;
            this.txtJobKeyEntry.BackColor = System.Drawing.Color.White;
            this.txtJobKeyEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtJobKeyEntry.Location = new System.Drawing.Point(250, 17);
            this.txtJobKeyEntry.MaxLength = 60;
            this.txtJobKeyEntry.Name = "txtJobKeyEntry";
            this.txtJobKeyEntry.Size = new System.Drawing.Size(277, 21);
            this.txtJobKeyEntry.TabIndex = 58;
            this.txtJobKeyEntry.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cmbEncodeCompactType
            // 
            appearance10.BackColor = System.Drawing.Color.White;
            this.cmbEncodeCompactType.Appearance = appearance10;
            this.cmbEncodeCompactType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeCompactType.DataMember = "dtEncodeCompactType";
            this.cmbEncodeCompactType.DataSource = this.dsTorrelioJob;
            appearance11.BackColor = System.Drawing.Color.White;
            appearance11.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeCompactType.DisplayLayout.Appearance = appearance11;
            this.cmbEncodeCompactType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn11.Header.VisiblePosition = 0;
            ultraGridColumn11.Hidden = true;
            ultraGridColumn11.Width = 76;
            ultraGridColumn12.Header.VisiblePosition = 1;
            ultraGridColumn12.Width = 189;
            ultraGridBand6.Columns.AddRange(new object[] {
            ultraGridColumn11,
            ultraGridColumn12});
            this.cmbEncodeCompactType.DisplayLayout.BandsSerializer.Add(ultraGridBand6);
            this.cmbEncodeCompactType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeCompactType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance13.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.Appearance = appearance13;
            appearance14.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance14;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance15.BackColor2 = System.Drawing.SystemColors.Control;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.PromptAppearance = appearance15;
            this.cmbEncodeCompactType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeCompactType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            appearance16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveCellAppearance = appearance16;
            appearance17.BackColor = System.Drawing.SystemColors.Highlight;
            appearance17.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveRowAppearance = appearance17;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.CardAreaAppearance = appearance18;
            appearance19.BorderColor = System.Drawing.Color.Silver;
            appearance19.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellAppearance = appearance19;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellPadding = 0;
            appearance20.BackColor = System.Drawing.SystemColors.Control;
            appearance20.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance20.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance20.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance20.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.GroupByRowAppearance = appearance20;
            appearance21.TextHAlignAsString = "Left";
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderAppearance = appearance21;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance22.BackColor = System.Drawing.SystemColors.Window;
            appearance22.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowAppearance = appearance22;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance23.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeCompactType.DisplayLayout.Override.TemplateAddRowAppearance = appearance23;
            this.cmbEncodeCompactType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeCompactType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeCompactType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeCompactType.DisplayMember = "name";
            this.cmbEncodeCompactType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.cmbEncodeCompactType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeCompactType.Location = new System.Drawing.Point(249, 102);
            this.cmbEncodeCompactType.Name = "cmbEncodeCompactType";
            this.cmbEncodeCompactType.Size = new System.Drawing.Size(208, 22);
            this.cmbEncodeCompactType.TabIndex = 60;
            ultraToolTipInfo3.ToolTipText = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            ultraToolTipInfo3.ToolTipTextFormatted = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            this.toolTipManager.SetUltraToolTip(this.cmbEncodeCompactType, ultraToolTipInfo3);
            this.cmbEncodeCompactType.ValueMember = "id";
            this.cmbEncodeCompactType.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // dsTorrelioJob
            // 
            this.dsTorrelioJob.DataSetName = "dsTorrelioJob";
            this.dsTorrelioJob.Tables.AddRange(new System.Data.DataTable[] {
            this.tbAutomaticFields,
            this.dtFormularyCte,
            this.dtEncodeType,
            this.dtEventsConnection,
            this.dtEncodeCompactType,
            this.dtAmbientKinds,
            this.dtDocumentType,
            this.dtNomenclature});
            // 
            // tbAutomaticFields
            // 
            this.tbAutomaticFields.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcName,
            this.dcValue});
            this.tbAutomaticFields.TableName = "tbAutomaticFields";
            // 
            // dcName
            // 
            this.dcName.Caption = "Nome";
            this.dcName.ColumnName = "name";
            // 
            // dcValue
            // 
            this.dcValue.Caption = "Valor";
            this.dcValue.ColumnName = "value";
            // 
            // dtFormularyCte
            // 
            this.dtFormularyCte.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtFormularyCte.TableName = "dtFormularyCTe";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            this.dataColumn1.DataType = typeof(short);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome da configuração";
            this.dataColumn2.ColumnName = "name";
            // 
            // dtEncodeType
            // 
            this.dtEncodeType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4});
            this.dtEncodeType.TableName = "dtEncodeType";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Id";
            this.dataColumn3.ColumnName = "id";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Nome";
            this.dataColumn4.ColumnName = "name";
            // 
            // dtEventsConnection
            // 
            this.dtEventsConnection.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn15,
            this.dataColumn16});
            this.dtEventsConnection.TableName = "dtEventsConnection";
            // 
            // dataColumn12
            // 
            this.dataColumn12.Caption = "Id";
            this.dataColumn12.ColumnName = "id";
            this.dataColumn12.DataType = typeof(long);
            // 
            // dataColumn13
            // 
            this.dataColumn13.Caption = "Nome";
            this.dataColumn13.ColumnName = "nome";
            // 
            // dataColumn15
            // 
            this.dataColumn15.Caption = "UF";
            this.dataColumn15.ColumnName = "uf";
            // 
            // dataColumn16
            // 
            this.dataColumn16.Caption = "Ambiente";
            this.dataColumn16.ColumnName = "ambiente";
            // 
            // dtEncodeCompactType
            // 
            this.dtEncodeCompactType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn17,
            this.dataColumn18});
            this.dtEncodeCompactType.TableName = "dtEncodeCompactType";
            // 
            // dataColumn17
            // 
            this.dataColumn17.Caption = "ID";
            this.dataColumn17.ColumnName = "id";
            // 
            // dataColumn18
            // 
            this.dataColumn18.Caption = "Nome";
            this.dataColumn18.ColumnName = "name";
            // 
            // dtAmbientKinds
            // 
            this.dtAmbientKinds.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn22,
            this.dataColumn21});
            this.dtAmbientKinds.TableName = "dtAmbientKinds";
            // 
            // dataColumn22
            // 
            this.dataColumn22.Caption = "";
            this.dataColumn22.ColumnName = "Code";
            // 
            // dataColumn21
            // 
            this.dataColumn21.Caption = "";
            this.dataColumn21.ColumnName = "Name";
            // 
            // dtDocumentType
            // 
            this.dtDocumentType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn23,
            this.dataColumn24});
            this.dtDocumentType.TableName = "dtDocumentType";
            // 
            // dataColumn23
            // 
            this.dataColumn23.Caption = "";
            this.dataColumn23.ColumnMapping = System.Data.MappingType.Hidden;
            this.dataColumn23.ColumnName = "Code";
            // 
            // dataColumn24
            // 
            this.dataColumn24.Caption = "";
            this.dataColumn24.ColumnName = "Name";
            // 
            // dtNomenclature
            // 
            this.dtNomenclature.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn25,
            this.dataColumn26});
            this.dtNomenclature.TableName = "dtNomenclature";
            // 
            // dataColumn25
            // 
            this.dataColumn25.ColumnName = "Id";
            // 
            // dataColumn26
            // 
            this.dataColumn26.Caption = "Nome";
            this.dataColumn26.ColumnName = "Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 105);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 13);
            this.label1.TabIndex = 60;
            this.label1.Text = "Codificação da compactação:";
            ultraToolTipInfo4.ToolTipText = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            ultraToolTipInfo4.ToolTipTextFormatted = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            this.toolTipManager.SetUltraToolTip(this.label1, ultraToolTipInfo4);
            // 
            // lblJobKey
            // 
            this.lblJobKey.AutoSize = true;
            this.lblJobKey.Location = new System.Drawing.Point(9, 50);
            this.lblJobKey.Name = "lblJobKey";
            this.lblJobKey.Size = new System.Drawing.Size(238, 14);
            this.lblJobKey.TabIndex = 58;
            this.lblJobKey.Text = "Chave do Job (Exclusivo eventos e consultas):";
            // 
            // txtJobKey
            // 
            appearance24.BackColor = System.Drawing.Color.White;
            this.txtJobKey.Appearance = appearance24;
            this.txtJobKey.BackColor = System.Drawing.Color.White;
            this.txtJobKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtJobKey.Location = new System.Drawing.Point(250, 46);
            this.txtJobKey.MaxLength = 60;
            this.txtJobKey.Name = "txtJobKey";
            this.txtJobKey.Size = new System.Drawing.Size(277, 21);
            this.txtJobKey.TabIndex = 57;
            this.txtJobKey.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(9, 78);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(183, 14);
            this.ultraLabel16.TabIndex = 59;
            this.ultraLabel16.Text = "Codificação de leitura dos arquivos:";
            // 
            // cmbEncodeType
            // 
            appearance25.BackColor = System.Drawing.Color.White;
            this.cmbEncodeType.Appearance = appearance25;
            this.cmbEncodeType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeType.DataMember = "dtEncodeType";
            this.cmbEncodeType.DataSource = this.dsTorrelioJob;
            appearance26.BackColor = System.Drawing.Color.White;
            appearance26.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeType.DisplayLayout.Appearance = appearance26;
            this.cmbEncodeType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn13.Header.VisiblePosition = 0;
            ultraGridColumn13.Hidden = true;
            ultraGridColumn13.Width = 76;
            ultraGridColumn14.Header.VisiblePosition = 1;
            ultraGridColumn14.Width = 152;
            ultraGridBand7.Columns.AddRange(new object[] {
            ultraGridColumn13,
            ultraGridColumn14});
            this.cmbEncodeType.DisplayLayout.BandsSerializer.Add(ultraGridBand7);
            this.cmbEncodeType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance27.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance27.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance27.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.GroupByBox.Appearance = appearance27;
            appearance28.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance28;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance29.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance29.BackColor2 = System.Drawing.SystemColors.Control;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance29.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.PromptAppearance = appearance29;
            this.cmbEncodeType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            appearance30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveCellAppearance = appearance30;
            appearance31.BackColor = System.Drawing.SystemColors.Highlight;
            appearance31.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveRowAppearance = appearance31;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.CardAreaAppearance = appearance32;
            appearance33.BorderColor = System.Drawing.Color.Silver;
            appearance33.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeType.DisplayLayout.Override.CellAppearance = appearance33;
            this.cmbEncodeType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmbEncodeType.DisplayLayout.Override.CellPadding = 0;
            appearance34.BackColor = System.Drawing.SystemColors.Control;
            appearance34.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance34.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance34.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.GroupByRowAppearance = appearance34;
            appearance35.TextHAlignAsString = "Left";
            this.cmbEncodeType.DisplayLayout.Override.HeaderAppearance = appearance35;
            this.cmbEncodeType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance36.BackColor = System.Drawing.SystemColors.Window;
            appearance36.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeType.DisplayLayout.Override.RowAppearance = appearance36;
            this.cmbEncodeType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance37.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeType.DisplayLayout.Override.TemplateAddRowAppearance = appearance37;
            this.cmbEncodeType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeType.DisplayMember = "name";
            this.cmbEncodeType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.cmbEncodeType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeType.Location = new System.Drawing.Point(249, 74);
            this.cmbEncodeType.Name = "cmbEncodeType";
            this.cmbEncodeType.Size = new System.Drawing.Size(171, 22);
            this.cmbEncodeType.TabIndex = 59;
            this.cmbEncodeType.ValueMember = "id";
            this.cmbEncodeType.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.panel6);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(535, 315);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.groupBox1);
            this.panel6.Controls.Add(this.gpBoxEventsCentral);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(535, 315);
            this.panel6.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkIgnoreAccessKeyChanges);
            this.groupBox1.Location = new System.Drawing.Point(4, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(527, 48);
            this.groupBox1.TabIndex = 113;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Validações";
            // 
            // chkIgnoreAccessKeyChanges
            // 
            this.chkIgnoreAccessKeyChanges.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreAccessKeyChanges.Location = new System.Drawing.Point(9, 19);
            this.chkIgnoreAccessKeyChanges.Name = "chkIgnoreAccessKeyChanges";
            this.chkIgnoreAccessKeyChanges.Size = new System.Drawing.Size(360, 20);
            this.chkIgnoreAccessKeyChanges.TabIndex = 81;
            this.chkIgnoreAccessKeyChanges.Text = "Ignorar variações de chave de acesso para um mesmo documento";
            this.chkIgnoreAccessKeyChanges.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // gpBoxEventsCentral
            // 
            this.gpBoxEventsCentral.Controls.Add(this.chkProcCTeDistDFeLayout);
            this.gpBoxEventsCentral.Location = new System.Drawing.Point(3, 57);
            this.gpBoxEventsCentral.Name = "gpBoxEventsCentral";
            this.gpBoxEventsCentral.Size = new System.Drawing.Size(529, 53);
            this.gpBoxEventsCentral.TabIndex = 112;
            this.gpBoxEventsCentral.TabStop = false;
            this.gpBoxEventsCentral.Text = "Central de Soluções";
            this.gpBoxEventsCentral.Visible = false;
            // 
            // chkProcCTeDistDFeLayout
            // 
            this.chkProcCTeDistDFeLayout.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcCTeDistDFeLayout.Location = new System.Drawing.Point(6, 19);
            this.chkProcCTeDistDFeLayout.Name = "chkProcCTeDistDFeLayout";
            this.chkProcCTeDistDFeLayout.Size = new System.Drawing.Size(369, 17);
            this.chkProcCTeDistDFeLayout.TabIndex = 110;
            this.chkProcCTeDistDFeLayout.Text = "Integrar retorno do DF-e com leiaute CTeProcDistDFe";
            this.chkProcCTeDistDFeLayout.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.Controls.Add(this.panel7);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(535, 315);
            // 
            // panel7
            // 
            this.panel7.AutoScroll = true;
            this.panel7.Controls.Add(this.ultraGroupBox10);
            this.panel7.Controls.Add(this.ultraGroupBox9);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(535, 315);
            this.panel7.TabIndex = 0;
            // 
            // ultraGroupBox10
            // 
            this.ultraGroupBox10.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox10.Controls.Add(this.txtDFeOutput);
            this.ultraGroupBox10.Controls.Add(this.btnCleanDFeOutput);
            this.ultraGroupBox10.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox10.Controls.Add(this.btnDFeOutput);
            this.ultraGroupBox10.Location = new System.Drawing.Point(7, 113);
            this.ultraGroupBox10.Name = "ultraGroupBox10";
            this.ultraGroupBox10.Size = new System.Drawing.Size(501, 45);
            this.ultraGroupBox10.TabIndex = 103;
            this.ultraGroupBox10.Text = "Conexões";
            // 
            // txtDFeOutput
            // 
            appearance38.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance38.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance38.ForeColorDisabled = System.Drawing.Color.White;
            this.txtDFeOutput.Appearance = appearance38;
            this.txtDFeOutput.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDFeOutput.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtDFeOutput.Enabled = false;
            this.txtDFeOutput.Location = new System.Drawing.Point(72, 18);
            this.txtDFeOutput.Name = "txtDFeOutput";
            this.txtDFeOutput.ReadOnly = true;
            this.txtDFeOutput.Size = new System.Drawing.Size(337, 21);
            this.txtDFeOutput.TabIndex = 102;
            this.txtDFeOutput.TabStop = false;
            // 
            // btnCleanDFeOutput
            // 
            this.btnCleanDFeOutput.AutoSize = true;
            this.btnCleanDFeOutput.Location = new System.Drawing.Point(445, 17);
            this.btnCleanDFeOutput.Name = "btnCleanDFeOutput";
            this.btnCleanDFeOutput.Size = new System.Drawing.Size(49, 24);
            this.btnCleanDFeOutput.TabIndex = 104;
            this.btnCleanDFeOutput.Text = "Limpar";
            this.btnCleanDFeOutput.Click += new System.EventHandler(this.btnCleanDFeOutput_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(5, 22);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(64, 14);
            this.ultraLabel3.TabIndex = 105;
            this.ultraLabel3.Text = "Sefaz DF-e:";
            // 
            // btnDFeOutput
            // 
            this.btnDFeOutput.AutoSize = true;
            this.btnDFeOutput.Location = new System.Drawing.Point(415, 17);
            this.btnDFeOutput.Name = "btnDFeOutput";
            this.btnDFeOutput.Size = new System.Drawing.Size(24, 24);
            this.btnDFeOutput.TabIndex = 103;
            this.btnDFeOutput.Text = "...";
            this.btnDFeOutput.Click += new System.EventHandler(this.btnDFeOutput_Click);
            // 
            // ultraGroupBox9
            // 
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox9.Controls.Add(this.labelAlertConsultDocuments);
            this.ultraGroupBox9.Controls.Add(this.gboxDownloadDFe);
            this.ultraGroupBox9.Controls.Add(this.chkDFeConsultNotReceivedDocuments);
            this.ultraGroupBox9.Location = new System.Drawing.Point(1, 3);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(516, 111);
            this.ultraGroupBox9.TabIndex = 96;
            this.ultraGroupBox9.Text = "WS de distribuição DFe";
            // 
            // labelAlertConsultDocuments
            // 
            this.labelAlertConsultDocuments.AutoSize = true;
            this.labelAlertConsultDocuments.BackColor = System.Drawing.Color.Transparent;
            this.labelAlertConsultDocuments.ForeColor = System.Drawing.Color.Red;
            this.labelAlertConsultDocuments.Location = new System.Drawing.Point(232, 20);
            this.labelAlertConsultDocuments.Name = "labelAlertConsultDocuments";
            this.labelAlertConsultDocuments.Size = new System.Drawing.Size(257, 13);
            this.labelAlertConsultDocuments.TabIndex = 102;
            this.labelAlertConsultDocuments.Text = "Não é permitido consultar com CNPJ raíz cadastrado";
            this.labelAlertConsultDocuments.Click += new System.EventHandler(this.label2_Click);
            // 
            // gboxDownloadDFe
            // 
            this.gboxDownloadDFe.Controls.Add(this.dateAuth);
            this.gboxDownloadDFe.Controls.Add(this.rdbAuthDate);
            this.gboxDownloadDFe.Controls.Add(this.rdbFirstNSU);
            this.gboxDownloadDFe.Controls.Add(this.rdbLastNSU);
            this.gboxDownloadDFe.Location = new System.Drawing.Point(11, 41);
            this.gboxDownloadDFe.Name = "gboxDownloadDFe";
            this.gboxDownloadDFe.Size = new System.Drawing.Size(478, 57);
            this.gboxDownloadDFe.TabIndex = 101;
            this.gboxDownloadDFe.TabStop = false;
            this.gboxDownloadDFe.Text = "Iniciar download por:";
            // 
            // dateAuth
            // 
            this.dateAuth.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.dateAuth.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.dateAuth.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.dateAuth.Location = new System.Drawing.Point(369, 16);
            this.dateAuth.Name = "dateAuth";
            this.dateAuth.Size = new System.Drawing.Size(103, 21);
            this.dateAuth.TabIndex = 104;
            this.dateAuth.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.dateAuth.Visible = false;
            this.dateAuth.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rdbAuthDate
            // 
            this.rdbAuthDate.AutoSize = true;
            this.rdbAuthDate.Location = new System.Drawing.Point(186, 18);
            this.rdbAuthDate.Name = "rdbAuthDate";
            this.rdbAuthDate.Size = new System.Drawing.Size(178, 17);
            this.rdbAuthDate.TabIndex = 101;
            this.rdbAuthDate.Text = "Data de autorização aproximada";
            this.rdbAuthDate.UseVisualStyleBackColor = true;
            this.rdbAuthDate.Visible = false;
            this.rdbAuthDate.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rdbFirstNSU
            // 
            this.rdbFirstNSU.AutoSize = true;
            this.rdbFirstNSU.Checked = true;
            this.rdbFirstNSU.Location = new System.Drawing.Point(6, 18);
            this.rdbFirstNSU.Name = "rdbFirstNSU";
            this.rdbFirstNSU.Size = new System.Drawing.Size(88, 17);
            this.rdbFirstNSU.TabIndex = 98;
            this.rdbFirstNSU.TabStop = true;
            this.rdbFirstNSU.Text = "Primeiro NSU";
            this.rdbFirstNSU.UseVisualStyleBackColor = true;
            this.rdbFirstNSU.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rdbLastNSU
            // 
            this.rdbLastNSU.AutoSize = true;
            this.rdbLastNSU.Location = new System.Drawing.Point(100, 18);
            this.rdbLastNSU.Name = "rdbLastNSU";
            this.rdbLastNSU.Size = new System.Drawing.Size(80, 17);
            this.rdbLastNSU.TabIndex = 100;
            this.rdbLastNSU.Text = "Último NSU";
            this.rdbLastNSU.UseVisualStyleBackColor = true;
            this.rdbLastNSU.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDFeConsultNotReceivedDocuments
            // 
            this.chkDFeConsultNotReceivedDocuments.AutoSize = true;
            this.chkDFeConsultNotReceivedDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDFeConsultNotReceivedDocuments.Location = new System.Drawing.Point(12, 19);
            this.chkDFeConsultNotReceivedDocuments.Name = "chkDFeConsultNotReceivedDocuments";
            this.chkDFeConsultNotReceivedDocuments.Size = new System.Drawing.Size(209, 17);
            this.chkDFeConsultNotReceivedDocuments.TabIndex = 97;
            this.chkDFeConsultNotReceivedDocuments.Text = "Consultar documentos não recebidos";
            this.chkDFeConsultNotReceivedDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.panel8);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(535, 315);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.chkIntegrateEventCanc);
            this.panel8.Controls.Add(this.ultraGroupBox8);
            this.panel8.Controls.Add(this.ultraGroupBox6);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(535, 315);
            this.panel8.TabIndex = 101;
            // 
            // chkIntegrateEventCanc
            // 
            this.chkIntegrateEventCanc.Checked = true;
            this.chkIntegrateEventCanc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIntegrateEventCanc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateEventCanc.Location = new System.Drawing.Point(15, 14);
            this.chkIntegrateEventCanc.Name = "chkIntegrateEventCanc";
            this.chkIntegrateEventCanc.Size = new System.Drawing.Size(363, 20);
            this.chkIntegrateEventCanc.TabIndex = 95;
            this.chkIntegrateEventCanc.Text = "Integrar com o ERP eventos de cancelamento no formato procCanc";
            this.chkIntegrateEventCanc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox8
            // 
            this.ultraGroupBox8.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox8.Controls.Add(this.chkDontIntegrateVTotTrib);
            this.ultraGroupBox8.Location = new System.Drawing.Point(2, 151);
            this.ultraGroupBox8.Name = "ultraGroupBox8";
            this.ultraGroupBox8.Size = new System.Drawing.Size(534, 62);
            this.ultraGroupBox8.TabIndex = 100;
            this.ultraGroupBox8.Text = "Integração via TXT";
            // 
            // chkDontIntegrateVTotTrib
            // 
            this.chkDontIntegrateVTotTrib.AutoSize = true;
            this.chkDontIntegrateVTotTrib.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDontIntegrateVTotTrib.Location = new System.Drawing.Point(17, 30);
            this.chkDontIntegrateVTotTrib.Name = "chkDontIntegrateVTotTrib";
            this.chkDontIntegrateVTotTrib.Size = new System.Drawing.Size(147, 17);
            this.chkDontIntegrateVTotTrib.TabIndex = 98;
            this.chkDontIntegrateVTotTrib.Text = "Não integrar tag vTotTrib";
            this.chkDontIntegrateVTotTrib.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox6.Controls.Add(this.chkDontIntegrateEventsCstats);
            this.ultraGroupBox6.Location = new System.Drawing.Point(2, 60);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(535, 81);
            this.ultraGroupBox6.TabIndex = 98;
            this.ultraGroupBox6.Text = "cStat";
            // 
            // chkDontIntegrateEventsCstats
            // 
            this.chkDontIntegrateEventsCstats.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDontIntegrateEventsCstats.Location = new System.Drawing.Point(17, 31);
            this.chkDontIntegrateEventsCstats.Name = "chkDontIntegrateEventsCstats";
            this.chkDontIntegrateEventsCstats.Size = new System.Drawing.Size(363, 20);
            this.chkDontIntegrateEventsCstats.TabIndex = 97;
            this.chkDontIntegrateEventsCstats.Text = "Não retornar códigos de eventos de cancelamento";
            this.chkDontIntegrateEventsCstats.CheckedChanged += new System.EventHandler(this.chkDontIntegrateEventsCstats_CheckedChanged);
            // 
            // ultraTabPageControl13
            // 
            this.ultraTabPageControl13.Controls.Add(this.panel9);
            this.ultraTabPageControl13.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl13.Name = "ultraTabPageControl13";
            this.ultraTabPageControl13.Size = new System.Drawing.Size(535, 315);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.txtADeToken);
            this.panel9.Controls.Add(this.chkIntegrateADeRejections);
            this.panel9.Controls.Add(this.chkUseADe);
            this.panel9.Controls.Add(this.label20);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(535, 315);
            this.panel9.TabIndex = 5;
            // 
            // txtADeToken
            // 
            appearance40.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtADeToken.Appearance = appearance40;
            this.txtADeToken.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtADeToken.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtADeToken.Location = new System.Drawing.Point(116, 77);
            this.txtADeToken.MaxLength = 30;
            this.txtADeToken.Name = "txtADeToken";
            this.txtADeToken.Size = new System.Drawing.Size(343, 21);
            this.txtADeToken.TabIndex = 79;
            this.txtADeToken.TextChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIntegrateADeRejections
            // 
            this.chkIntegrateADeRejections.AutoSize = true;
            this.chkIntegrateADeRejections.Location = new System.Drawing.Point(20, 46);
            this.chkIntegrateADeRejections.Name = "chkIntegrateADeRejections";
            this.chkIntegrateADeRejections.Size = new System.Drawing.Size(197, 17);
            this.chkIntegrateADeRejections.TabIndex = 2;
            this.chkIntegrateADeRejections.Text = "Gerar integrações de rejeições AD-e";
            this.chkIntegrateADeRejections.UseVisualStyleBackColor = true;
            this.chkIntegrateADeRejections.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUseADe
            // 
            this.chkUseADe.AutoSize = true;
            this.chkUseADe.Location = new System.Drawing.Point(20, 24);
            this.chkUseADe.Name = "chkUseADe";
            this.chkUseADe.Size = new System.Drawing.Size(231, 17);
            this.chkUseADe.TabIndex = 0;
            this.chkUseADe.Text = "Utilizar o auditor de documentos eletrônicos";
            this.chkUseADe.UseVisualStyleBackColor = true;
            this.chkUseADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(17, 81);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(93, 13);
            this.label20.TabIndex = 1;
            this.label20.Text = "Token de acesso:";
            // 
            // ultraTabPageControl12
            // 
            this.ultraTabPageControl12.Controls.Add(this.panel13);
            this.ultraTabPageControl12.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl12.Name = "ultraTabPageControl12";
            this.ultraTabPageControl12.Size = new System.Drawing.Size(535, 315);
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.chkIntegrateProcEvt);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(0, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(535, 315);
            this.panel13.TabIndex = 6;
            // 
            // chkIntegrateProcEvt
            // 
            this.chkIntegrateProcEvt.AutoSize = true;
            this.chkIntegrateProcEvt.Location = new System.Drawing.Point(8, 12);
            this.chkIntegrateProcEvt.Name = "chkIntegrateProcEvt";
            this.chkIntegrateProcEvt.Size = new System.Drawing.Size(122, 17);
            this.chkIntegrateProcEvt.TabIndex = 111;
            this.chkIntegrateProcEvt.Text = "Integrar ProcEvento";
            this.chkIntegrateProcEvt.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl14
            // 
            this.ultraTabPageControl14.Controls.Add(this.panel5);
            this.ultraTabPageControl14.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl14.Name = "ultraTabPageControl14";
            this.ultraTabPageControl14.Size = new System.Drawing.Size(535, 315);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.chkAnaliseDeDados);
            this.panel5.Controls.Add(this.groupBox2);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(535, 315);
            this.panel5.TabIndex = 7;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ultraLabel41);
            this.groupBox2.Controls.Add(this.txtClientSecret);
            this.groupBox2.Controls.Add(this.ultraLabel42);
            this.groupBox2.Controls.Add(this.txtClientId);
            this.groupBox2.Location = new System.Drawing.Point(8, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(519, 85);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Autenticação";
            // 
            // ultraLabel41
            // 
            this.ultraLabel41.AutoSize = true;
            this.ultraLabel41.Location = new System.Drawing.Point(20, 50);
            this.ultraLabel41.Name = "ultraLabel41";
            this.ultraLabel41.Size = new System.Drawing.Size(69, 14);
            this.ultraLabel41.TabIndex = 71;
            this.ultraLabel41.Text = "ClientSecret:";
            // 
            // txtClientSecret
            // 
            appearance41.BackColor = System.Drawing.Color.White;
            this.txtClientSecret.Appearance = appearance41;
            this.txtClientSecret.BackColor = System.Drawing.Color.White;
            this.txtClientSecret.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtClientSecret.Location = new System.Drawing.Point(142, 46);
            this.txtClientSecret.MaxLength = 255;
            this.txtClientSecret.Name = "txtClientSecret";
            this.txtClientSecret.Size = new System.Drawing.Size(340, 21);
            this.txtClientSecret.TabIndex = 70;
            this.txtClientSecret.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel42
            // 
            this.ultraLabel42.AutoSize = true;
            this.ultraLabel42.Location = new System.Drawing.Point(20, 23);
            this.ultraLabel42.Name = "ultraLabel42";
            this.ultraLabel42.Size = new System.Drawing.Size(48, 14);
            this.ultraLabel42.TabIndex = 69;
            this.ultraLabel42.Text = "ClientID:";
            // 
            // txtClientId
            // 
            appearance42.BackColor = System.Drawing.Color.White;
            this.txtClientId.Appearance = appearance42;
            this.txtClientId.BackColor = System.Drawing.Color.White;
            this.txtClientId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtClientId.Location = new System.Drawing.Point(142, 19);
            this.txtClientId.MaxLength = 255;
            this.txtClientId.Name = "txtClientId";
            this.txtClientId.Size = new System.Drawing.Size(340, 21);
            this.txtClientId.TabIndex = 68;
            this.txtClientId.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dtFormularys,
            this.dtFormularysDetails,
            this.dtUf});
            // 
            // dtFormularys
            // 
            this.dtFormularys.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8});
            this.dtFormularys.TableName = "dtFormularys";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "id";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Caminho do formulário";
            this.dataColumn6.ColumnName = "filepath";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Caminho do formulário pai";
            this.dataColumn7.ColumnName = "filepathparent";
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "Index";
            this.dataColumn8.ColumnName = "selectedIndex";
            // 
            // dtFormularysDetails
            // 
            this.dtFormularysDetails.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11});
            this.dtFormularysDetails.TableName = "dtFormularysDetails";
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Id";
            this.dataColumn9.ColumnName = "id";
            // 
            // dataColumn10
            // 
            this.dataColumn10.Caption = "Campo";
            this.dataColumn10.ColumnName = "field";
            // 
            // dataColumn11
            // 
            this.dataColumn11.Caption = "Valor";
            this.dataColumn11.ColumnName = "value";
            // 
            // dtUf
            // 
            this.dtUf.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn19,
            this.dataColumn20});
            this.dtUf.TableName = "dtUf";
            // 
            // dataColumn19
            // 
            this.dataColumn19.Caption = "Cód. UF";
            this.dataColumn19.ColumnMapping = System.Data.MappingType.Hidden;
            this.dataColumn19.ColumnName = "id";
            this.dataColumn19.DataType = typeof(short);
            // 
            // dataColumn20
            // 
            this.dataColumn20.Caption = "Nome do estado";
            this.dataColumn20.ColumnName = "name";
            // 
            // dsCert
            // 
            this.dsCert.DataSetName = "NewDataSet";
            this.dsCert.Tables.AddRange(new System.Data.DataTable[] {
            this.dtCertificate});
            // 
            // dtCertificate
            // 
            this.dtCertificate.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn14});
            this.dtCertificate.TableName = "dtCertificate";
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "Nome";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(9, 130);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel8.TabIndex = 93;
            this.ultraLabel8.Text = "Certificado:";
            // 
            // btnCleanIntegration
            // 
            this.btnCleanIntegration.Enabled = false;
            this.btnCleanIntegration.Location = new System.Drawing.Point(496, 77);
            this.btnCleanIntegration.Name = "btnCleanIntegration";
            this.btnCleanIntegration.Size = new System.Drawing.Size(55, 21);
            this.btnCleanIntegration.TabIndex = 6;
            this.btnCleanIntegration.Text = "Limpar";
            this.btnCleanIntegration.Click += new System.EventHandler(this.btnCleanIntegration_Click);
            // 
            // btnCleanDLL
            // 
            this.btnCleanDLL.Location = new System.Drawing.Point(496, 53);
            this.btnCleanDLL.Name = "btnCleanDLL";
            this.btnCleanDLL.Size = new System.Drawing.Size(55, 21);
            this.btnCleanDLL.TabIndex = 3;
            this.btnCleanDLL.Text = "Limpar";
            this.btnCleanDLL.Click += new System.EventHandler(this.btnCleanDLL_Click);
            // 
            // btnFindIntegration
            // 
            this.btnFindIntegration.Location = new System.Drawing.Point(466, 77);
            this.btnFindIntegration.Name = "btnFindIntegration";
            this.btnFindIntegration.Size = new System.Drawing.Size(24, 21);
            this.btnFindIntegration.TabIndex = 5;
            this.btnFindIntegration.Text = "...";
            this.btnFindIntegration.Click += new System.EventHandler(this.btnFindIntegration_Click);
            // 
            // txtIntegration
            // 
            appearance43.BackColor = System.Drawing.Color.White;
            this.txtIntegration.Appearance = appearance43;
            this.txtIntegration.BackColor = System.Drawing.Color.White;
            this.txtIntegration.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtIntegration.Location = new System.Drawing.Point(152, 77);
            this.txtIntegration.Name = "txtIntegration";
            this.txtIntegration.ReadOnly = true;
            this.txtIntegration.Size = new System.Drawing.Size(308, 21);
            this.txtIntegration.TabIndex = 4;
            this.txtIntegration.ValueChanged += new System.EventHandler(this.txtIntegration_ValueChanged);
            // 
            // ultraLabel24
            // 
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(9, 81);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(61, 14);
            this.ultraLabel24.TabIndex = 91;
            this.ultraLabel24.Text = "Integração:";
            // 
            // btnDllFind
            // 
            this.btnDllFind.Location = new System.Drawing.Point(466, 53);
            this.btnDllFind.Name = "btnDllFind";
            this.btnDllFind.Size = new System.Drawing.Size(24, 21);
            this.btnDllFind.TabIndex = 2;
            this.btnDllFind.Text = "...";
            this.btnDllFind.Click += new System.EventHandler(this.btnDllFind_Click);
            // 
            // txtDll
            // 
            appearance44.BackColor = System.Drawing.Color.White;
            this.txtDll.Appearance = appearance44;
            this.txtDll.BackColor = System.Drawing.Color.White;
            this.txtDll.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtDll.Location = new System.Drawing.Point(152, 53);
            this.txtDll.Name = "txtDll";
            this.txtDll.ReadOnly = true;
            this.txtDll.Size = new System.Drawing.Size(308, 21);
            this.txtDll.TabIndex = 1;
            this.txtDll.ValueChanged += new System.EventHandler(this.txtDll_ValueChanged);
            // 
            // lbDLL
            // 
            this.lbDLL.AutoSize = true;
            this.lbDLL.Location = new System.Drawing.Point(9, 58);
            this.lbDLL.Name = "lbDLL";
            this.lbDLL.Size = new System.Drawing.Size(100, 14);
            this.lbDLL.TabIndex = 70;
            this.lbDLL.Text = "DLL de integração:";
            // 
            // txtName
            // 
            appearance45.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance45;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtName.Location = new System.Drawing.Point(152, 29);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(399, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance55.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance55.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance55.ForeColorDisabled = System.Drawing.Color.White;
            appearance55.TextHAlignAsString = "Right";
            appearance55.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance55;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(152, 5);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(9, 9);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 77;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(9, 33);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 75;
            this.ultraLabel2.Text = "Nome:";
            // 
            // chkSendImmediatelyToErp
            // 
            this.chkSendImmediatelyToErp.AutoSize = true;
            this.chkSendImmediatelyToErp.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendImmediatelyToErp.Location = new System.Drawing.Point(360, 168);
            this.chkSendImmediatelyToErp.Name = "chkSendImmediatelyToErp";
            this.chkSendImmediatelyToErp.Size = new System.Drawing.Size(192, 17);
            this.chkSendImmediatelyToErp.TabIndex = 11;
            this.chkSendImmediatelyToErp.Text = "Enviar imediatamente para o ERP";
            this.chkSendImmediatelyToErp.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkGenerateErrorIntegration
            // 
            this.chkGenerateErrorIntegration.AutoSize = true;
            this.chkGenerateErrorIntegration.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGenerateErrorIntegration.Location = new System.Drawing.Point(360, 187);
            this.chkGenerateErrorIntegration.Name = "chkGenerateErrorIntegration";
            this.chkGenerateErrorIntegration.Size = new System.Drawing.Size(176, 17);
            this.chkGenerateErrorIntegration.TabIndex = 13;
            this.chkGenerateErrorIntegration.Text = "Gerar integração das rejeições";
            this.chkGenerateErrorIntegration.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSendImmediatelyToCold
            // 
            this.chkSendImmediatelyToCold.AutoSize = true;
            this.chkSendImmediatelyToCold.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendImmediatelyToCold.Location = new System.Drawing.Point(9, 177);
            this.chkSendImmediatelyToCold.Name = "chkSendImmediatelyToCold";
            this.chkSendImmediatelyToCold.Size = new System.Drawing.Size(192, 17);
            this.chkSendImmediatelyToCold.TabIndex = 10;
            this.chkSendImmediatelyToCold.Text = "Enviar imediatamente para o Cold";
            this.chkSendImmediatelyToCold.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkNoteConfirmationERP
            // 
            this.chkNoteConfirmationERP.AutoSize = true;
            this.chkNoteConfirmationERP.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkNoteConfirmationERP.Location = new System.Drawing.Point(9, 194);
            this.chkNoteConfirmationERP.Name = "chkNoteConfirmationERP";
            this.chkNoteConfirmationERP.Size = new System.Drawing.Size(226, 17);
            this.chkNoteConfirmationERP.TabIndex = 12;
            this.chkNoteConfirmationERP.Text = "Confirmação da nota será feita pelo ERP";
            this.chkNoteConfirmationERP.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage3);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Controls.Add(this.ultraTabPageControl3);
            this.tabControl.Controls.Add(this.ultraTabPageControl4);
            this.tabControl.Controls.Add(this.ultraTabPageControl5);
            this.tabControl.Controls.Add(this.ultraTabPageControl8);
            this.tabControl.Controls.Add(this.ultraTabPageControl6);
            this.tabControl.Controls.Add(this.ultraTabPageControl10);
            this.tabControl.Controls.Add(this.ultraTabPageControl13);
            this.tabControl.Controls.Add(this.ultraTabPageControl2);
            this.tabControl.Controls.Add(this.ultraTabPageControl7);
            this.tabControl.Controls.Add(this.ultraTabPageControl12);
            this.tabControl.Controls.Add(this.ultraTabPageControl14);
            this.tabControl.Location = new System.Drawing.Point(13, 348);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage3;
            this.tabControl.Size = new System.Drawing.Size(539, 341);
            this.tabControl.TabIndex = 23;
            appearance46.BackColor = System.Drawing.SystemColors.Control;
            ultraTab16.ActiveAppearance = appearance46;
            ultraTab16.TabPage = this.ultraTabPageControl1;
            ultraTab16.Text = "Conexões";
            appearance47.BackColor = System.Drawing.SystemColors.Control;
            ultraTab17.ActiveAppearance = appearance47;
            ultraTab17.TabPage = this.ultraTabPageControl10;
            ultraTab17.Text = "Formulários";
            ultraTab18.TabPage = this.ultraTabPageControl7;
            ultraTab18.Text = "Impressão";
            appearance48.BackColor = System.Drawing.SystemColors.Control;
            ultraTab19.ActiveAppearance = appearance48;
            ultraTab19.TabPage = this.ultraTabPageControl4;
            ultraTab19.Text = "CNPJs";
            appearance49.BackColor = System.Drawing.SystemColors.Control;
            ultraTab20.ActiveAppearance = appearance49;
            ultraTab20.TabPage = this.ultraTabPageControl3;
            ultraTab20.Text = "E-Mail";
            appearance50.BackColor = System.Drawing.SystemColors.Control;
            ultraTab21.ActiveAppearance = appearance50;
            ultraTab21.TabPage = this.ultraTabPageControl5;
            ultraTab21.Text = "Conversão";
            appearance51.BackColor = System.Drawing.SystemColors.Control;
            ultraTab22.ActiveAppearance = appearance51;
            ultraTab22.TabPage = this.ultraTabPageControl2;
            ultraTab22.Text = "Eventos";
            appearance52.BackColor = System.Drawing.SystemColors.Control;
            ultraTab23.ActiveAppearance = appearance52;
            ultraTab23.TabPage = this.ultraTabPageControl8;
            ultraTab23.Text = "Config. Doc. não Recebido";
            appearance53.BackColor = System.Drawing.SystemColors.Control;
            ultraTab24.ActiveAppearance = appearance53;
            ultraTab24.TabPage = this.ultraTabPageControl6;
            ultraTab24.Text = "Retrocompatibilidade";
            appearance54.BackColor = System.Drawing.SystemColors.Control;
            ultraTab25.ActiveAppearance = appearance54;
            ultraTab25.TabPage = this.ultraTabPageControl13;
            ultraTab25.Text = "AD-e";
            ultraTab26.TabPage = this.ultraTabPageControl12;
            ultraTab26.Text = "Integração";
            ultraTab27.TabPage = this.ultraTabPageControl14;
            ultraTab27.Text = "TORRELIO Space";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab16,
            ultraTab17,
            ultraTab18,
            ultraTab19,
            ultraTab20,
            ultraTab21,
            ultraTab22,
            ultraTab23,
            ultraTab24,
            ultraTab25,
            ultraTab26,
            ultraTab27});
            this.tabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabControl_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage3
            // 
            this.ultraTabSharedControlsPage3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage3.Name = "ultraTabSharedControlsPage3";
            this.ultraTabSharedControlsPage3.Size = new System.Drawing.Size(535, 315);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(420, 690);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(63, 23);
            this.btnClose.TabIndex = 24;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(489, 690);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(63, 23);
            this.btnSave.TabIndex = 25;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "dll";
            this.openFileDialog.Filter = "Arquivos Dll  (*.dll)|*.dll";
            this.openFileDialog.Title = "DLL de Integração";
            // 
            // btnERPReturn
            // 
            this.btnERPReturn.AutoSize = true;
            this.btnERPReturn.Location = new System.Drawing.Point(503, 8);
            this.btnERPReturn.Name = "btnERPReturn";
            this.btnERPReturn.Size = new System.Drawing.Size(24, 24);
            this.btnERPReturn.TabIndex = 22;
            this.btnERPReturn.Text = "...";
            this.btnERPReturn.Click += new System.EventHandler(this.btnERPReturn_Click);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(3, 14);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(74, 14);
            this.ultraLabel4.TabIndex = 103;
            this.ultraLabel4.Text = "Retorno ERP:";
            // 
            // txtConfirmationErpDirectory
            // 
            appearance56.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance56.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance56.ForeColorDisabled = System.Drawing.Color.White;
            this.txtConfirmationErpDirectory.Appearance = appearance56;
            this.txtConfirmationErpDirectory.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtConfirmationErpDirectory.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtConfirmationErpDirectory.Enabled = false;
            this.txtConfirmationErpDirectory.Location = new System.Drawing.Point(81, 11);
            this.txtConfirmationErpDirectory.Name = "txtConfirmationErpDirectory";
            this.txtConfirmationErpDirectory.ReadOnly = true;
            this.txtConfirmationErpDirectory.Size = new System.Drawing.Size(416, 21);
            this.txtConfirmationErpDirectory.TabIndex = 14;
            this.txtConfirmationErpDirectory.TabStop = false;
            // 
            // grpErpReturn
            // 
            this.grpErpReturn.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded3;
            this.grpErpReturn.Controls.Add(this.txtConfirmationErpDirectory);
            this.grpErpReturn.Controls.Add(this.ultraLabel4);
            this.grpErpReturn.Controls.Add(this.btnERPReturn);
            this.grpErpReturn.Location = new System.Drawing.Point(9, 313);
            this.grpErpReturn.Name = "grpErpReturn";
            this.grpErpReturn.Size = new System.Drawing.Size(532, 30);
            this.grpErpReturn.TabIndex = 15;
            // 
            // chkReplaceSemicolon
            // 
            this.chkReplaceSemicolon.AutoSize = true;
            this.chkReplaceSemicolon.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReplaceSemicolon.Location = new System.Drawing.Point(9, 211);
            this.chkReplaceSemicolon.Name = "chkReplaceSemicolon";
            this.chkReplaceSemicolon.Size = new System.Drawing.Size(339, 17);
            this.chkReplaceSemicolon.TabIndex = 14;
            this.chkReplaceSemicolon.Text = "Substituir ponto-e-vírgula \";\" por vírgula \",\" em integrações texto";
            this.chkReplaceSemicolon.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkProcessEvents
            // 
            this.chkProcessEvents.AutoSize = true;
            this.chkProcessEvents.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcessEvents.Location = new System.Drawing.Point(360, 205);
            this.chkProcessEvents.Name = "chkProcessEvents";
            this.chkProcessEvents.Size = new System.Drawing.Size(115, 17);
            this.chkProcessEvents.TabIndex = 15;
            this.chkProcessEvents.Text = "Processar eventos";
            this.chkProcessEvents.BeforeCheckStateChanged += new Infragistics.Win.CheckEditor.BeforeCheckStateChangedHandler(this.chkProcessEvents_BeforeCheckStateChanged);
            this.chkProcessEvents.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkValidateDocuments
            // 
            this.chkValidateDocuments.AutoSize = true;
            this.chkValidateDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateDocuments.Location = new System.Drawing.Point(9, 227);
            this.chkValidateDocuments.Name = "chkValidateDocuments";
            this.chkValidateDocuments.Size = new System.Drawing.Size(352, 17);
            this.chkValidateDocuments.TabIndex = 16;
            this.chkValidateDocuments.Text = "Validar situação dos documentos autorizados após o recebimento";
            this.chkValidateDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // toolTipManager
            // 
            this.toolTipManager.AutoPopDelay = 20000;
            this.toolTipManager.ContainingControl = this;
            // 
            // chkProcessForbiddenDocuments
            // 
            this.chkProcessForbiddenDocuments.AutoSize = true;
            this.chkProcessForbiddenDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcessForbiddenDocuments.Location = new System.Drawing.Point(360, 223);
            this.chkProcessForbiddenDocuments.Name = "chkProcessForbiddenDocuments";
            this.chkProcessForbiddenDocuments.Size = new System.Drawing.Size(196, 17);
            this.chkProcessForbiddenDocuments.TabIndex = 17;
            this.chkProcessForbiddenDocuments.Text = "Processar documentos denegados";
            this.chkProcessForbiddenDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIgnoreCstat217
            // 
            this.chkIgnoreCstat217.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreCstat217.Location = new System.Drawing.Point(9, 244);
            this.chkIgnoreCstat217.Name = "chkIgnoreCstat217";
            this.chkIgnoreCstat217.Size = new System.Drawing.Size(291, 29);
            this.chkIgnoreCstat217.TabIndex = 18;
            this.chkIgnoreCstat217.Text = "Ignorar cStat 217/731 (Documento não consta na base de dados da Sefaz)";
            this.chkIgnoreCstat217.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIgnoreDigestValueValidation
            // 
            this.chkIgnoreDigestValueValidation.AutoSize = true;
            this.chkIgnoreDigestValueValidation.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreDigestValueValidation.Location = new System.Drawing.Point(360, 241);
            this.chkIgnoreDigestValueValidation.Name = "chkIgnoreDigestValueValidation";
            this.chkIgnoreDigestValueValidation.Size = new System.Drawing.Size(145, 17);
            this.chkIgnoreDigestValueValidation.TabIndex = 19;
            this.chkIgnoreDigestValueValidation.Text = "Ignorar validação DigVal";
            this.chkIgnoreDigestValueValidation.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel26
            // 
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(9, 156);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(96, 14);
            this.ultraLabel26.TabIndex = 97;
            this.ultraLabel26.Text = "Tipo de Ambiente:";
            // 
            // chkDontValidateDocumentOnSefaz
            // 
            this.chkDontValidateDocumentOnSefaz.AutoSize = true;
            this.chkDontValidateDocumentOnSefaz.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDontValidateDocumentOnSefaz.Location = new System.Drawing.Point(360, 259);
            this.chkDontValidateDocumentOnSefaz.Name = "chkDontValidateDocumentOnSefaz";
            this.chkDontValidateDocumentOnSefaz.Size = new System.Drawing.Size(193, 17);
            this.chkDontValidateDocumentOnSefaz.TabIndex = 21;
            this.chkDontValidateDocumentOnSefaz.Text = "Não validar documento na SEFAZ";
            this.chkDontValidateDocumentOnSefaz.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkValidateContent
            // 
            this.chkValidateContent.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateContent.Location = new System.Drawing.Point(9, 269);
            this.chkValidateContent.Name = "chkValidateContent";
            this.chkValidateContent.Size = new System.Drawing.Size(330, 20);
            this.chkValidateContent.TabIndex = 20;
            this.chkValidateContent.Text = "Validar se o conteúdo do arquivo condiz com a assinatura";
            this.chkValidateContent.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cmbAmbientKind
            // 
            this.cmbAmbientKind.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance57.BackColor = System.Drawing.Color.White;
            this.cmbAmbientKind.Appearance = appearance57;
            this.cmbAmbientKind.CheckedListSettings.CheckStateMember = "";
            this.cmbAmbientKind.DataMember = "dtAmbientKinds";
            this.cmbAmbientKind.DataSource = this.dsTorrelioJob;
            this.cmbAmbientKind.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn15.Header.VisiblePosition = 0;
            ultraGridColumn15.Hidden = true;
            ultraGridColumn15.Width = 8;
            ultraGridColumn16.Header.VisiblePosition = 1;
            ultraGridColumn16.Width = 50;
            ultraGridBand8.ColHeadersVisible = false;
            ultraGridBand8.Columns.AddRange(new object[] {
            ultraGridColumn15,
            ultraGridColumn16});
            ultraGridBand8.GroupHeadersVisible = false;
            ultraGridBand8.Header.Enabled = false;
            this.cmbAmbientKind.DisplayLayout.BandsSerializer.Add(ultraGridBand8);
            this.cmbAmbientKind.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbAmbientKind.DisplayMember = "Name";
            this.cmbAmbientKind.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.cmbAmbientKind.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbAmbientKind.DropDownWidth = 146;
            this.cmbAmbientKind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbAmbientKind.LimitToList = true;
            this.cmbAmbientKind.Location = new System.Drawing.Point(152, 153);
            this.cmbAmbientKind.Name = "cmbAmbientKind";
            this.cmbAmbientKind.Size = new System.Drawing.Size(146, 22);
            this.cmbAmbientKind.TabIndex = 9;
            this.cmbAmbientKind.ValueMember = "Code";
            this.cmbAmbientKind.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cmbNomenclature
            // 
            this.cmbNomenclature.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance59.BackColor = System.Drawing.Color.White;
            this.cmbNomenclature.Appearance = appearance59;
            this.cmbNomenclature.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmbNomenclature.AutoSuggestFilterMode = Infragistics.Win.AutoSuggestFilterMode.Contains;
            this.cmbNomenclature.CausesValidation = false;
            this.cmbNomenclature.CheckedListSettings.CheckStateMember = "";
            this.cmbNomenclature.DataMember = "dtNomenclature";
            this.cmbNomenclature.DataSource = this.dsTorrelioJob;
            this.cmbNomenclature.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn17.Header.VisiblePosition = 0;
            ultraGridColumn17.Hidden = true;
            ultraGridColumn18.Header.VisiblePosition = 1;
            ultraGridBand9.Columns.AddRange(new object[] {
            ultraGridColumn17,
            ultraGridColumn18});
            this.cmbNomenclature.DisplayLayout.BandsSerializer.Add(ultraGridBand9);
            this.cmbNomenclature.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbNomenclature.DisplayMember = "Name";
            this.cmbNomenclature.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.cmbNomenclature.DropDownWidth = 435;
            this.cmbNomenclature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbNomenclature.LimitToList = true;
            this.cmbNomenclature.Location = new System.Drawing.Point(152, 101);
            this.cmbNomenclature.Name = "cmbNomenclature";
            this.cmbNomenclature.Size = new System.Drawing.Size(399, 22);
            this.cmbNomenclature.TabIndex = 7;
            this.cmbNomenclature.ValueMember = "Id";
            this.cmbNomenclature.Leave += new System.EventHandler(this.cmbNomenclature_Leave);
            // 
            // ultraLabel39
            // 
            this.ultraLabel39.AutoSize = true;
            this.ultraLabel39.Location = new System.Drawing.Point(9, 105);
            this.ultraLabel39.Name = "ultraLabel39";
            this.ultraLabel39.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel39.TabIndex = 105;
            this.ultraLabel39.Text = "Nomenclatura de arquivo:";
            // 
            // btnSelecJobCertificate
            // 
            this.btnSelecJobCertificate.Location = new System.Drawing.Point(467, 128);
            this.btnSelecJobCertificate.Name = "btnSelecJobCertificate";
            this.btnSelecJobCertificate.Size = new System.Drawing.Size(85, 21);
            this.btnSelecJobCertificate.TabIndex = 107;
            this.btnSelecJobCertificate.Text = "Localizar";
            this.btnSelecJobCertificate.Click += new System.EventHandler(this.btnSelecJobCertificate_Click);
            // 
            // txtCertificateName
            // 
            appearance58.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.Appearance = appearance58;
            this.txtCertificateName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtCertificateName.Location = new System.Drawing.Point(152, 128);
            this.txtCertificateName.Name = "txtCertificateName";
            this.txtCertificateName.ReadOnly = true;
            this.txtCertificateName.Size = new System.Drawing.Size(308, 21);
            this.txtCertificateName.TabIndex = 106;
            // 
            // chkDontInsertColdTransferDocuments
            // 
            this.chkDontInsertColdTransferDocuments.AutoSize = true;
            this.chkDontInsertColdTransferDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDontInsertColdTransferDocuments.Location = new System.Drawing.Point(10, 289);
            this.chkDontInsertColdTransferDocuments.Name = "chkDontInsertColdTransferDocuments";
            this.chkDontInsertColdTransferDocuments.Size = new System.Drawing.Size(270, 17);
            this.chkDontInsertColdTransferDocuments.TabIndex = 108;
            this.chkDontInsertColdTransferDocuments.Text = "Não inserir em Cold documentos de transferência";
            this.chkDontInsertColdTransferDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUtilizeManualDfe
            // 
            this.chkUtilizeManualDfe.AutoSize = true;
            this.chkUtilizeManualDfe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUtilizeManualDfe.Location = new System.Drawing.Point(10, 306);
            this.chkUtilizeManualDfe.Name = "chkUtilizeManualDfe";
            this.chkUtilizeManualDfe.Size = new System.Drawing.Size(166, 17);
            this.chkUtilizeManualDfe.TabIndex = 108;
            this.chkUtilizeManualDfe.Text = "Utilizar consulta DFe manual";
            this.chkUtilizeManualDfe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            this.chkUtilizeManualDfe.Visible = false;
            // 
            // chkDontIntegrateTransferDocuments
            // 
            this.chkDontIntegrateTransferDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDontIntegrateTransferDocuments.Location = new System.Drawing.Point(360, 278);
            this.chkDontIntegrateTransferDocuments.Name = "chkDontIntegrateTransferDocuments";
            this.chkDontIntegrateTransferDocuments.Size = new System.Drawing.Size(185, 25);
            this.chkDontIntegrateTransferDocuments.TabIndex = 109;
            this.chkDontIntegrateTransferDocuments.Text = "Não integrar documentos de transferência";
            this.chkDontIntegrateTransferDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chxBlockDocumentsDuplicate
            // 
            this.chxBlockDocumentsDuplicate.AutoSize = true;
            this.chxBlockDocumentsDuplicate.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chxBlockDocumentsDuplicate.Location = new System.Drawing.Point(360, 301);
            this.chxBlockDocumentsDuplicate.Name = "chxBlockDocumentsDuplicate";
            this.chxBlockDocumentsDuplicate.Size = new System.Drawing.Size(189, 17);
            this.chxBlockDocumentsDuplicate.TabIndex = 110;
            this.chxBlockDocumentsDuplicate.Text = "Bloquear documentos duplicados";
            this.chxBlockDocumentsDuplicate.CheckedChanged += new System.EventHandler(this.chxBlockDocumentsDuplicate_CheckedChanged);
            // 
            // chkAnaliseDeDados
            // 
            this.chkAnaliseDeDados.AutoSize = true;
            this.chkAnaliseDeDados.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAnaliseDeDados.Location = new System.Drawing.Point(8, 123);
            this.chkAnaliseDeDados.Name = "chkAnaliseDeDados";
            this.chkAnaliseDeDados.Size = new System.Drawing.Size(155, 17);
            this.chkAnaliseDeDados.TabIndex = 26;
            this.chkAnaliseDeDados.Text = "Habilitar Análise de Dados";
            this.chkAnaliseDeDados.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // TORRELIOEntryCTeJobDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 719);
            this.Controls.Add(this.chxBlockDocumentsDuplicate);
            this.Controls.Add(this.chkDontIntegrateTransferDocuments);
            this.Controls.Add(this.chkUtilizeManualDfe);
            this.Controls.Add(this.chkDontInsertColdTransferDocuments);
            this.Controls.Add(this.btnSelecJobCertificate);
            this.Controls.Add(this.txtCertificateName);
            this.Controls.Add(this.cmbNomenclature);
            this.Controls.Add(this.ultraLabel39);
            this.Controls.Add(this.cmbAmbientKind);
            this.Controls.Add(this.chkValidateContent);
            this.Controls.Add(this.ultraLabel26);
            this.Controls.Add(this.chkIgnoreCstat217);
            this.Controls.Add(this.chkDontValidateDocumentOnSefaz);
            this.Controls.Add(this.chkIgnoreDigestValueValidation);
            this.Controls.Add(this.chkProcessForbiddenDocuments);
            this.Controls.Add(this.chkValidateDocuments);
            this.Controls.Add(this.chkProcessEvents);
            this.Controls.Add(this.chkReplaceSemicolon);
            this.Controls.Add(this.grpErpReturn);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.chkNoteConfirmationERP);
            this.Controls.Add(this.chkSendImmediatelyToCold);
            this.Controls.Add(this.chkGenerateErrorIntegration);
            this.Controls.Add(this.chkSendImmediatelyToErp);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.btnCleanIntegration);
            this.Controls.Add(this.btnCleanDLL);
            this.Controls.Add(this.btnFindIntegration);
            this.Controls.Add(this.txtIntegration);
            this.Controls.Add(this.ultraLabel24);
            this.Controls.Add(this.btnDllFind);
            this.Controls.Add(this.txtDll);
            this.Controls.Add(this.lbDLL);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraLabel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TORRELIOEntryCTeJobDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TORRELIO-EntryCTeJob";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TORRELIOEntryCTeJobDialog_FormClosing);
            this.ultraTabPageControl9.ResumeLayout(false);
            this.cnpjPanel.ResumeLayout(false);
            this.cnpjPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ultraTabPageControl11.ResumeLayout(false);
            this.cnpjBlockedPanel.ResumeLayout(false);
            this.cnpjBlockedPanel.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeOutputConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSVCRSCTeConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSVCSPCTeConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            this.ultraGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputEventsConn)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConn)).EndInit();
            this.ultraTabPageControl10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formPanelCTe)).EndInit();
            this.formPanelCTe.ResumeLayout(false);
            this.formPanelCTe.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormularyCTe)).EndInit();
            this.ultraTabPageControl7.ResumeLayout(false);
            this.logoPanelCTe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPrintBreaks)).EndInit();
            this.groupBoxPrintBreaks.ResumeLayout(false);
            this.groupBoxPrintBreaks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtXobsPrintBreakerLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXObsPrintBreaker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).EndInit();
            this.ultraGroupBox7.ResumeLayout(false);
            this.ultraGroupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BBodySubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupNotificacao)).EndInit();
            this.groupNotificacao.ResumeLayout(false);
            this.groupNotificacao.PerformLayout();
            this.eventPanel.ResumeLayout(false);
            this.eventPanel.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailRemetente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificatesDests)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKeyEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeCompactType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTorrelioJob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAutomaticFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularyCte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEventsConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeCompactType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAmbientKinds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocumentType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNomenclature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeType)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreAccessKeyChanges)).EndInit();
            this.gpBoxEventsCentral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCTeDistDFeLayout)).EndInit();
            this.ultraTabPageControl8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).EndInit();
            this.ultraGroupBox10.ResumeLayout(false);
            this.ultraGroupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).EndInit();
            this.ultraGroupBox9.ResumeLayout(false);
            this.ultraGroupBox9.PerformLayout();
            this.gboxDownloadDFe.ResumeLayout(false);
            this.gboxDownloadDFe.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateAuth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDFeConsultNotReceivedDocuments)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateEventCanc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).EndInit();
            this.ultraGroupBox8.ResumeLayout(false);
            this.ultraGroupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateVTotTrib)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
            this.ultraGroupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateEventsCstats)).EndInit();
            this.ultraTabPageControl13.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtADeToken)).EndInit();
            this.ultraTabPageControl12.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateProcEvt)).EndInit();
            this.ultraTabPageControl14.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientSecret)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularysDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIntegration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendImmediatelyToErp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGenerateErrorIntegration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendImmediatelyToCold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoteConfirmationERP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmationErpDirectory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpErpReturn)).EndInit();
            this.grpErpReturn.ResumeLayout(false);
            this.grpErpReturn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReplaceSemicolon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessForbiddenDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreCstat217)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreDigestValueValidation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontValidateDocumentOnSefaz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAmbientKind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNomenclature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontInsertColdTransferDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateTransferDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chxBlockDocumentsDuplicate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAnaliseDeDados)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUtilizeManualDfe)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion

        private Infragistics.Win.Misc.UltraButton btnClose;
        internal Infragistics.Win.Misc.UltraButton btnSave;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private Infragistics.Win.Misc.UltraButton btnERPReturn;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConfirmationErpDirectory;
        private Infragistics.Win.Misc.UltraGroupBox grpErpReturn;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReplaceSemicolon;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkProcessEvents;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkValidateDocuments;
		private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkProcessForbiddenDocuments;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIgnoreCstat217;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIgnoreDigestValueValidation;
        private Infragistics.Win.Misc.UltraLabel ultraLabel26;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbAmbientKind;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontValidateDocumentOnSefaz;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkValidateContent;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbNomenclature;
        private Infragistics.Win.Misc.UltraLabel ultraLabel39;
        private Infragistics.Win.Misc.UltraButton btnSelecJobCertificate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCertificateName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontInsertColdTransferDocuments;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontIntegrateTransferDocuments;
        public Infragistics.Win.UltraWinEditors.UltraCheckEditor chxBlockDocumentsDuplicate;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUtilizeManualDfe;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAnaliseDeDados;
    }
}
