using CustomPanel = JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.CustomPanel;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS
{
    partial class TORRELIOEntryCTeOSJobDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOEntryCTeOSJobDialog));
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeCompactType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Codificação usada para compactar o texto que será salvo no banco de dados.", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo3 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Codificação usada para compactar o texto que será salvo no banco de dados.", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand8 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab10 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab11 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtAmbientKinds", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Code");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtNomenclature", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cnpjPanel = new CustomPanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnEditCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveCNPJ = new System.Windows.Forms.ToolStripButton();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cnpjBlockedPanel = new CustomPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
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
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.logoPanelCTe = new System.Windows.Forms.Panel();
            this.ultraGroupBox10 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtLogoName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnClearLogo = new Infragistics.Win.Misc.UltraButton();
            this.btnSelectLogo = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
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
            this.chkProcCTeOSDistDFeLayout = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel7 = new JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.CustomPanel();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnDFeOutput = new Infragistics.Win.Misc.UltraButton();
            this.txtDFeOutput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnCleanDFeOutput = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox9 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkDFeConsultNotReceivedDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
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
            this.chkGenerateErrorIntegration = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage3 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.chkReplaceSemicolon = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.chkIgnoreCstat217 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkIgnoreDigestValueValidation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
            this.chkDontValidateDocumentOnSefaz = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkValidateContent = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbAmbientKind = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmbNomenclature = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.btnSelecJobCertificate = new Infragistics.Win.Misc.UltraButton();
            this.txtCertificateName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chxBlockDocumentsDuplicate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkProcessForbiddenDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkValidateDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkUtilizeManualDfe = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl6.SuspendLayout();
            this.cnpjPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.ultraTabPageControl7.SuspendLayout();
            this.cnpjBlockedPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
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
            this.ultraTabPageControl3.SuspendLayout();
            this.logoPanelCTe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).BeginInit();
            this.ultraGroupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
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
            this.ultraTabPageControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreAccessKeyChanges)).BeginInit();
            this.gpBoxEventsCentral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCTeOSDistDFeLayout)).BeginInit();
            this.ultraTabPageControl8.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).BeginInit();
            this.ultraGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDFeConsultNotReceivedDocuments)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.chkGenerateErrorIntegration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReplaceSemicolon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreCstat217)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreDigestValueValidation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontValidateDocumentOnSefaz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAmbientKind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNomenclature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chxBlockDocumentsDuplicate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessForbiddenDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUtilizeManualDfe)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.cnpjPanel);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(533, 286);
            // 
            // cnpjPanel
            // 
            this.cnpjPanel.AutoScroll = true;
            this.cnpjPanel.Controls.Add(this.toolStrip);
            this.cnpjPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cnpjPanel.Location = new System.Drawing.Point(0, 0);
            this.cnpjPanel.Name = "cnpjPanel";
            this.cnpjPanel.Size = new System.Drawing.Size(533, 286);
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
            this.toolStrip.Size = new System.Drawing.Size(533, 25);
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
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.cnpjBlockedPanel);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(533, 286);
            // 
            // cnpjBlockedPanel
            // 
            this.cnpjBlockedPanel.AutoScroll = true;
            this.cnpjBlockedPanel.Controls.Add(this.toolStrip1);
            this.cnpjBlockedPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cnpjBlockedPanel.Location = new System.Drawing.Point(0, 0);
            this.cnpjBlockedPanel.Name = "cnpjBlockedPanel";
            this.cnpjBlockedPanel.Size = new System.Drawing.Size(533, 286);
            this.cnpjBlockedPanel.TabIndex = 6;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddCNPJBlock,
            this.btnEditCNPJBlock,
            this.btnRemoveCNPJBlock});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(533, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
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
            this.ultraTabPageControl1.Size = new System.Drawing.Size(535, 304);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.ultraGroupBox1);
            this.panel2.Controls.Add(this.ultraGroupBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(535, 304);
            this.panel2.TabIndex = 49;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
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
            appearance17.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance17.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance17.ForeColorDisabled = System.Drawing.Color.White;
            this.txtSVCRSCTeConnection.Appearance = appearance17;
            this.txtSVCRSCTeConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtSVCRSCTeConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance18.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance18.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance18.ForeColorDisabled = System.Drawing.Color.White;
            this.txtSVCSPCTeConnection.Appearance = appearance18;
            this.txtSVCSPCTeConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtSVCSPCTeConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            this.ultraGroupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox2.Controls.Add(this.ultraGroupBox4);
            this.ultraGroupBox2.Controls.Add(this.panel1);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel10);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox2.Controls.Add(this.btnInput);
            this.ultraGroupBox2.Controls.Add(this.txtInputConn);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(515, 301);
            this.ultraGroupBox2.TabIndex = 40;
            this.ultraGroupBox2.Text = "Conexões de Entrada";
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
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
            appearance19.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance19.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance19.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputEventsConn.Appearance = appearance19;
            this.txtInputEventsConn.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInputEventsConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            this.rbDatabase.Location = new System.Drawing.Point(77, 4);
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
            this.rbEmailShared.Location = new System.Drawing.Point(286, 4);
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
            this.rbEmailExclusive.Location = new System.Drawing.Point(144, 4);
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
            appearance20.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance20.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance20.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputConn.Appearance = appearance20;
            this.txtInputConn.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInputConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            this.ultraTabPageControl10.Size = new System.Drawing.Size(535, 304);
            // 
            // formPanelCTe
            // 
            this.formPanelCTe.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.formPanelCTe.Controls.Add(this.btnClearFormulary);
            this.formPanelCTe.Controls.Add(this.labelFormulary);
            this.formPanelCTe.Controls.Add(this.btnSelectFormulary);
            this.formPanelCTe.Controls.Add(this.txtFormularyCTe);
            this.formPanelCTe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formPanelCTe.Location = new System.Drawing.Point(0, 0);
            this.formPanelCTe.Margin = new System.Windows.Forms.Padding(0);
            this.formPanelCTe.Name = "formPanelCTe";
            this.formPanelCTe.Size = new System.Drawing.Size(535, 304);
            this.formPanelCTe.TabIndex = 42;
            this.formPanelCTe.Text = "Formulários";
            // 
            // btnClearFormulary
            // 
            this.btnClearFormulary.AutoSize = true;
            this.btnClearFormulary.Location = new System.Drawing.Point(463, 29);
            this.btnClearFormulary.Name = "ultraButton1";
            this.btnClearFormulary.Size = new System.Drawing.Size(49, 24);
            this.btnClearFormulary.TabIndex = 42;
            this.btnClearFormulary.Text = "Limpar";
            this.btnClearFormulary.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // labelFormulary
            // 
            this.labelFormulary.AutoSize = true;
            this.labelFormulary.Location = new System.Drawing.Point(15, 35);
            this.labelFormulary.Name = "ultraLabel21";
            this.labelFormulary.Size = new System.Drawing.Size(62, 14);
            this.labelFormulary.TabIndex = 41;
            this.labelFormulary.Text = "Formulário:";
            // 
            // btnSelectFormulary
            // 
            this.btnSelectFormulary.AutoSize = true;
            this.btnSelectFormulary.Location = new System.Drawing.Point(433, 29);
            this.btnSelectFormulary.Name = "ultraButton2";
            this.btnSelectFormulary.Size = new System.Drawing.Size(24, 24);
            this.btnSelectFormulary.TabIndex = 19;
            this.btnSelectFormulary.Text = "...";
            this.btnSelectFormulary.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // txtFormularyCTe
            // 
            appearance22.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance22.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance22.ForeColorDisabled = System.Drawing.Color.White;
            this.txtFormularyCTe.Appearance = appearance22;
            this.txtFormularyCTe.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFormularyCTe.Enabled = false;
            this.txtFormularyCTe.Location = new System.Drawing.Point(83, 32);
            this.txtFormularyCTe.Name = "txtFormularyCTe";
            this.txtFormularyCTe.ReadOnly = true;
            this.txtFormularyCTe.Size = new System.Drawing.Size(342, 21);
            this.txtFormularyCTe.TabIndex = 18;
            this.txtFormularyCTe.TabStop = false;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.logoPanelCTe);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(535, 304);
            // 
            // logoPanelCTe
            // 
            this.logoPanelCTe.Controls.Add(this.ultraGroupBox10);
            this.logoPanelCTe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logoPanelCTe.Location = new System.Drawing.Point(0, 0);
            this.logoPanelCTe.Name = "logoPanelCTe";
            this.logoPanelCTe.Size = new System.Drawing.Size(535, 304);
            this.logoPanelCTe.TabIndex = 0;
            // 
            // ultraGroupBox10
            // 
            this.ultraGroupBox10.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox10.Controls.Add(this.txtLogoName);
            this.ultraGroupBox10.Controls.Add(this.btnClearLogo);
            this.ultraGroupBox10.Controls.Add(this.btnSelectLogo);
            this.ultraGroupBox10.Controls.Add(this.ultraLabel14);
            this.ultraGroupBox10.Location = new System.Drawing.Point(2, 1);
            this.ultraGroupBox10.Name = "ultraGroupBox10";
            this.ultraGroupBox10.Size = new System.Drawing.Size(530, 54);
            this.ultraGroupBox10.TabIndex = 99;
            this.ultraGroupBox10.Text = "Logotipo usado nos formulários";
            // 
            // txtLogoName
            // 
            appearance30.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance30.BackColor2 = System.Drawing.Color.Transparent;
            appearance30.ForeColor = System.Drawing.Color.White;
            this.txtLogoName.Appearance = appearance30;
            this.txtLogoName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLogoName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLogoName.Location = new System.Drawing.Point(83, 29);
            this.txtLogoName.Name = "txtLogoName";
            this.txtLogoName.ReadOnly = true;
            this.txtLogoName.Size = new System.Drawing.Size(342, 21);
            this.txtLogoName.TabIndex = 0;
            // 
            // btnClearLogo
            // 
            this.btnClearLogo.Location = new System.Drawing.Point(463, 28);
            this.btnClearLogo.Name = "btnClearLogo";
            this.btnClearLogo.Size = new System.Drawing.Size(49, 23);
            this.btnClearLogo.TabIndex = 2;
            this.btnClearLogo.Text = "Limpar";
            this.btnClearLogo.Click += new System.EventHandler(this.btnClearLogo_Click);
            // 
            // btnSelectLogo
            // 
            this.btnSelectLogo.Location = new System.Drawing.Point(433, 28);
            this.btnSelectLogo.Name = "btnSelectLogo";
            this.btnSelectLogo.Size = new System.Drawing.Size(24, 23);
            this.btnSelectLogo.TabIndex = 1;
            this.btnSelectLogo.Text = "...";
            this.btnSelectLogo.Click += new System.EventHandler(this.btnSelectLogo_Click);
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(15, 33);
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
            this.ultraTabPageControl4.Size = new System.Drawing.Size(535, 304);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox3.Controls.Add(this.ultraTabControl1);
            this.ultraGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(535, 304);
            this.ultraGroupBox3.TabIndex = 0;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl6);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl7);
            this.ultraTabControl1.Location = new System.Drawing.Point(-1, -4);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(537, 312);
            this.ultraTabControl1.TabIndex = 7;
            ultraTab1.TabPage = this.ultraTabPageControl6;
            ultraTab1.Text = "Autorizados";
            ultraTab2.TabPage = this.ultraTabPageControl7;
            ultraTab2.Text = "Bloqueados";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(533, 286);
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.panel4);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(535, 304);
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
            this.panel4.Size = new System.Drawing.Size(535, 304);
            this.panel4.TabIndex = 0;
            // 
            // lblJobKeyEntry
            // 
            this.lblJobKeyEntry.AutoSize = true;
            this.lblJobKeyEntry.Location = new System.Drawing.Point(6, 23);
            this.lblJobKeyEntry.Name = "lblJobKeyEntry";
            this.lblJobKeyEntry.Size = new System.Drawing.Size(211, 14);
            this.lblJobKeyEntry.TabIndex = 63;
            this.lblJobKeyEntry.Text = "Chave do Job (Exclusivo para recepção):";
            // 
            // txtJobKeyEntry
            // 
            appearance31.BackColor = System.Drawing.Color.White;
            this.txtJobKeyEntry.Appearance = appearance31;
            this.txtJobKeyEntry.BackColor = System.Drawing.Color.White;
            this.txtJobKeyEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobKeyEntry.Location = new System.Drawing.Point(246, 19);
            this.txtJobKeyEntry.MaxLength = 60;
            this.txtJobKeyEntry.Name = "txtJobKeyEntry";
            this.txtJobKeyEntry.Size = new System.Drawing.Size(277, 21);
            this.txtJobKeyEntry.TabIndex = 58;
            this.txtJobKeyEntry.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cmbEncodeCompactType
            // 
            appearance36.BackColor = System.Drawing.Color.White;
            this.cmbEncodeCompactType.Appearance = appearance36;
            this.cmbEncodeCompactType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeCompactType.DataMember = "dtEncodeCompactType";
            this.cmbEncodeCompactType.DataSource = this.dsTorrelioJob;
            appearance37.BackColor = System.Drawing.Color.White;
            appearance37.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeCompactType.DisplayLayout.Appearance = appearance37;
            this.cmbEncodeCompactType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn4.Header.VisiblePosition = 0;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn4.Width = 76;
            ultraGridColumn3.Header.VisiblePosition = 1;
            ultraGridColumn3.Width = 189;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn4,
            ultraGridColumn3});
            this.cmbEncodeCompactType.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmbEncodeCompactType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeCompactType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance42.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance42.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance42.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance42.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.Appearance = appearance42;
            appearance43.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance43;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance44.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance44.BackColor2 = System.Drawing.SystemColors.Control;
            appearance44.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance44.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.PromptAppearance = appearance44;
            this.cmbEncodeCompactType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeCompactType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance45.BackColor = System.Drawing.SystemColors.Window;
            appearance45.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveCellAppearance = appearance45;
            appearance46.BackColor = System.Drawing.SystemColors.Highlight;
            appearance46.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveRowAppearance = appearance46;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance47.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.CardAreaAppearance = appearance47;
            appearance48.BorderColor = System.Drawing.Color.Silver;
            appearance48.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellAppearance = appearance48;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellPadding = 0;
            appearance49.BackColor = System.Drawing.SystemColors.Control;
            appearance49.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance49.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance49.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance49.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.GroupByRowAppearance = appearance49;
            appearance50.TextHAlignAsString = "Left";
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderAppearance = appearance50;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance51.BackColor = System.Drawing.SystemColors.Window;
            appearance51.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowAppearance = appearance51;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance52.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeCompactType.DisplayLayout.Override.TemplateAddRowAppearance = appearance52;
            this.cmbEncodeCompactType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeCompactType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeCompactType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeCompactType.DisplayMember = "name";
            this.cmbEncodeCompactType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEncodeCompactType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeCompactType.Location = new System.Drawing.Point(246, 103);
            this.cmbEncodeCompactType.Name = "cmbEncodeCompactType";
            this.cmbEncodeCompactType.Size = new System.Drawing.Size(208, 22);
            this.cmbEncodeCompactType.TabIndex = 60;
            ultraToolTipInfo2.ToolTipText = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            ultraToolTipInfo2.ToolTipTextFormatted = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            this.toolTipManager.SetUltraToolTip(this.cmbEncodeCompactType, ultraToolTipInfo2);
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
            this.label1.Location = new System.Drawing.Point(6, 107);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 13);
            this.label1.TabIndex = 60;
            this.label1.Text = "Codificação da compactação:";
            ultraToolTipInfo3.ToolTipText = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            ultraToolTipInfo3.ToolTipTextFormatted = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            this.toolTipManager.SetUltraToolTip(this.label1, ultraToolTipInfo3);
            // 
            // lblJobKey
            // 
            this.lblJobKey.AutoSize = true;
            this.lblJobKey.Location = new System.Drawing.Point(6, 51);
            this.lblJobKey.Name = "lblJobKey";
            this.lblJobKey.Size = new System.Drawing.Size(238, 14);
            this.lblJobKey.TabIndex = 58;
            this.lblJobKey.Text = "Chave do Job (Exclusivo eventos e consultas):";
            // 
            // txtJobKey
            // 
            appearance55.BackColor = System.Drawing.Color.White;
            this.txtJobKey.Appearance = appearance55;
            this.txtJobKey.BackColor = System.Drawing.Color.White;
            this.txtJobKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobKey.Location = new System.Drawing.Point(246, 47);
            this.txtJobKey.MaxLength = 60;
            this.txtJobKey.Name = "txtJobKey";
            this.txtJobKey.Size = new System.Drawing.Size(277, 21);
            this.txtJobKey.TabIndex = 57;
            this.txtJobKey.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(6, 79);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(183, 14);
            this.ultraLabel16.TabIndex = 59;
            this.ultraLabel16.Text = "Codificação de leitura dos arquivos:";
            // 
            // cmbEncodeType
            // 
            appearance56.BackColor = System.Drawing.Color.White;
            this.cmbEncodeType.Appearance = appearance56;
            this.cmbEncodeType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeType.DataMember = "dtEncodeType";
            this.cmbEncodeType.DataSource = this.dsTorrelioJob;
            appearance57.BackColor = System.Drawing.Color.White;
            appearance57.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeType.DisplayLayout.Appearance = appearance57;
            this.cmbEncodeType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn8.Header.VisiblePosition = 0;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn8.Width = 76;
            ultraGridColumn10.Header.VisiblePosition = 1;
            ultraGridColumn10.Width = 152;
            ultraGridBand8.Columns.AddRange(new object[] {
            ultraGridColumn8,
            ultraGridColumn10});
            this.cmbEncodeType.DisplayLayout.BandsSerializer.Add(ultraGridBand8);
            this.cmbEncodeType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance62.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance62.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance62.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance62.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.GroupByBox.Appearance = appearance62;
            appearance63.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance63;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance64.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance64.BackColor2 = System.Drawing.SystemColors.Control;
            appearance64.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance64.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.PromptAppearance = appearance64;
            this.cmbEncodeType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance65.BackColor = System.Drawing.SystemColors.Window;
            appearance65.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveCellAppearance = appearance65;
            appearance66.BackColor = System.Drawing.SystemColors.Highlight;
            appearance66.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveRowAppearance = appearance66;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance67.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.CardAreaAppearance = appearance67;
            appearance68.BorderColor = System.Drawing.Color.Silver;
            appearance68.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeType.DisplayLayout.Override.CellAppearance = appearance68;
            this.cmbEncodeType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbEncodeType.DisplayLayout.Override.CellPadding = 0;
            appearance69.BackColor = System.Drawing.SystemColors.Control;
            appearance69.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance69.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance69.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance69.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.GroupByRowAppearance = appearance69;
            appearance70.TextHAlignAsString = "Left";
            this.cmbEncodeType.DisplayLayout.Override.HeaderAppearance = appearance70;
            this.cmbEncodeType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance71.BackColor = System.Drawing.SystemColors.Window;
            appearance71.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeType.DisplayLayout.Override.RowAppearance = appearance71;
            this.cmbEncodeType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance58.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeType.DisplayLayout.Override.TemplateAddRowAppearance = appearance58;
            this.cmbEncodeType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeType.DisplayMember = "name";
            this.cmbEncodeType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEncodeType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeType.Location = new System.Drawing.Point(246, 75);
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
            this.ultraTabPageControl2.Size = new System.Drawing.Size(535, 304);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.groupBox1);
            this.panel6.Controls.Add(this.gpBoxEventsCentral);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(535, 304);
            this.panel6.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkIgnoreAccessKeyChanges);
            this.groupBox1.Location = new System.Drawing.Point(4, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(527, 48);
            this.groupBox1.TabIndex = 114;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Validações";
            // 
            // chkIgnoreAccessKeyChanges
            // 
            this.chkIgnoreAccessKeyChanges.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreAccessKeyChanges.Location = new System.Drawing.Point(6, 19);
            this.chkIgnoreAccessKeyChanges.Name = "chkIgnoreAccessKeyChanges";
            this.chkIgnoreAccessKeyChanges.Size = new System.Drawing.Size(360, 20);
            this.chkIgnoreAccessKeyChanges.TabIndex = 81;
            this.chkIgnoreAccessKeyChanges.Text = "Ignorar variações de chave de acesso para um mesmo documento";
            this.chkIgnoreAccessKeyChanges.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // gpBoxEventsCentral
            // 
            this.gpBoxEventsCentral.Controls.Add(this.chkProcCTeOSDistDFeLayout);
            this.gpBoxEventsCentral.Location = new System.Drawing.Point(3, 57);
            this.gpBoxEventsCentral.Name = "gpBoxEventsCentral";
            this.gpBoxEventsCentral.Size = new System.Drawing.Size(529, 53);
            this.gpBoxEventsCentral.TabIndex = 113;
            this.gpBoxEventsCentral.TabStop = false;
            this.gpBoxEventsCentral.Text = "Central de Soluções";
            this.gpBoxEventsCentral.Visible = false;
            // 
            // chkProcCTeOSDistDFeLayout
            // 
            this.chkProcCTeOSDistDFeLayout.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcCTeOSDistDFeLayout.Location = new System.Drawing.Point(6, 19);
            this.chkProcCTeOSDistDFeLayout.Name = "chkProcCTeOSDistDFeLayout";
            this.chkProcCTeOSDistDFeLayout.Size = new System.Drawing.Size(369, 17);
            this.chkProcCTeOSDistDFeLayout.TabIndex = 110;
            this.chkProcCTeOSDistDFeLayout.Text = "Integrar retorno do DF-e com leiaute CTeProcDistDFe";
            this.chkProcCTeOSDistDFeLayout.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.Controls.Add(this.panel7);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(535, 304);
            // 
            // panel7
            // 
            this.panel7.AutoScroll = true;
            this.panel7.Controls.Add(this.ultraGroupBox5);
            this.panel7.Controls.Add(this.ultraGroupBox9);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(535, 304);
            this.panel7.TabIndex = 3;
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox5.Controls.Add(this.btnDFeOutput);
            this.ultraGroupBox5.Controls.Add(this.txtDFeOutput);
            this.ultraGroupBox5.Controls.Add(this.btnCleanDFeOutput);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox5.Location = new System.Drawing.Point(3, 52);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(514, 45);
            this.ultraGroupBox5.TabIndex = 103;
            this.ultraGroupBox5.Text = "Conexões";
            // 
            // btnDFeOutput
            // 
            this.btnDFeOutput.AutoSize = true;
            this.btnDFeOutput.Location = new System.Drawing.Point(415, 18);
            this.btnDFeOutput.Name = "btnDFeOutput";
            this.btnDFeOutput.Size = new System.Drawing.Size(24, 24);
            this.btnDFeOutput.TabIndex = 104;
            this.btnDFeOutput.Text = "...";
            this.btnDFeOutput.Click += new System.EventHandler(this.btnDFeOutput_Click);
            // 
            // txtDFeOutput
            // 
            appearance76.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance76.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance76.ForeColorDisabled = System.Drawing.Color.White;
            this.txtDFeOutput.Appearance = appearance76;
            this.txtDFeOutput.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDFeOutput.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(5, 22);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(64, 14);
            this.ultraLabel4.TabIndex = 105;
            this.ultraLabel4.Text = "Sefaz DF-e:";
            // 
            // ultraGroupBox9
            // 
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox9.Controls.Add(this.chkDFeConsultNotReceivedDocuments);
            this.ultraGroupBox9.Location = new System.Drawing.Point(1, 3);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(516, 43);
            this.ultraGroupBox9.TabIndex = 96;
            this.ultraGroupBox9.Text = "WS de distribuição DFe";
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
            this.ultraLabel8.Location = new System.Drawing.Point(9, 134);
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
            this.btnCleanDLL.Location = new System.Drawing.Point(496, 52);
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
            appearance59.BackColor = System.Drawing.Color.White;
            this.txtIntegration.Appearance = appearance59;
            this.txtIntegration.BackColor = System.Drawing.Color.White;
            this.txtIntegration.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtIntegration.Location = new System.Drawing.Point(150, 78);
            this.txtIntegration.Name = "txtIntegration";
            this.txtIntegration.ReadOnly = true;
            this.txtIntegration.Size = new System.Drawing.Size(310, 21);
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
            this.btnDllFind.Location = new System.Drawing.Point(466, 52);
            this.btnDllFind.Name = "btnDllFind";
            this.btnDllFind.Size = new System.Drawing.Size(24, 21);
            this.btnDllFind.TabIndex = 2;
            this.btnDllFind.Text = "...";
            this.btnDllFind.Click += new System.EventHandler(this.btnDllFind_Click);
            // 
            // txtDll
            // 
            appearance60.BackColor = System.Drawing.Color.White;
            this.txtDll.Appearance = appearance60;
            this.txtDll.BackColor = System.Drawing.Color.White;
            this.txtDll.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDll.Location = new System.Drawing.Point(150, 53);
            this.txtDll.Name = "txtDll";
            this.txtDll.ReadOnly = true;
            this.txtDll.Size = new System.Drawing.Size(310, 21);
            this.txtDll.TabIndex = 1;
            this.txtDll.ValueChanged += new System.EventHandler(this.txtDll_ValueChanged);
            // 
            // lbDLL
            // 
            this.lbDLL.AutoSize = true;
            this.lbDLL.Location = new System.Drawing.Point(9, 57);
            this.lbDLL.Name = "lbDLL";
            this.lbDLL.Size = new System.Drawing.Size(100, 14);
            this.lbDLL.TabIndex = 70;
            this.lbDLL.Text = "DLL de integração:";
            // 
            // txtName
            // 
            appearance61.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance61;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(150, 29);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(401, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance72.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance72.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance72.ForeColorDisabled = System.Drawing.Color.White;
            appearance72.TextHAlignAsString = "Right";
            appearance72.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance72;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(150, 5);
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
            // chkGenerateErrorIntegration
            // 
            this.chkGenerateErrorIntegration.AutoSize = true;
            this.chkGenerateErrorIntegration.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGenerateErrorIntegration.Location = new System.Drawing.Point(363, 185);
            this.chkGenerateErrorIntegration.Name = "chkGenerateErrorIntegration";
            this.chkGenerateErrorIntegration.Size = new System.Drawing.Size(176, 17);
            this.chkGenerateErrorIntegration.TabIndex = 11;
            this.chkGenerateErrorIntegration.Text = "Gerar integração das rejeições";
            this.chkGenerateErrorIntegration.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage3);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Controls.Add(this.ultraTabPageControl4);
            this.tabControl.Controls.Add(this.ultraTabPageControl5);
            this.tabControl.Controls.Add(this.ultraTabPageControl10);
            this.tabControl.Controls.Add(this.ultraTabPageControl2);
            this.tabControl.Controls.Add(this.ultraTabPageControl3);
            this.tabControl.Controls.Add(this.ultraTabPageControl8);
            this.tabControl.Location = new System.Drawing.Point(13, 290);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage3;
            this.tabControl.Size = new System.Drawing.Size(539, 330);
            this.tabControl.TabIndex = 16;
            appearance84.BackColor = System.Drawing.SystemColors.Control;
            ultraTab5.ActiveAppearance = appearance84;
            ultraTab5.TabPage = this.ultraTabPageControl1;
            ultraTab5.Text = "Conexões";
            appearance77.BackColor = System.Drawing.SystemColors.Control;
            ultraTab6.ActiveAppearance = appearance77;
            ultraTab6.TabPage = this.ultraTabPageControl10;
            ultraTab6.Text = "Formulários";
            ultraTab7.TabPage = this.ultraTabPageControl3;
            ultraTab7.Text = "Impressões";
            appearance78.BackColor = System.Drawing.SystemColors.Control;
            ultraTab9.ActiveAppearance = appearance78;
            ultraTab9.TabPage = this.ultraTabPageControl4;
            ultraTab9.Text = "CNPJs";
            appearance79.BackColor = System.Drawing.SystemColors.Control;
            ultraTab8.ActiveAppearance = appearance79;
            ultraTab8.TabPage = this.ultraTabPageControl5;
            ultraTab8.Text = "Conversão";
            appearance80.BackColor = System.Drawing.SystemColors.Control;
            ultraTab10.ActiveAppearance = appearance80;
            ultraTab10.TabPage = this.ultraTabPageControl2;
            ultraTab10.Text = "Eventos";
            ultraTab11.TabPage = this.ultraTabPageControl8;
            ultraTab11.Text = "Config Doc. não Recebido";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab9,
            ultraTab8,
            ultraTab10,
            ultraTab11});
            // 
            // ultraTabSharedControlsPage3
            // 
            this.ultraTabSharedControlsPage3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage3.Name = "ultraTabSharedControlsPage3";
            this.ultraTabSharedControlsPage3.Size = new System.Drawing.Size(535, 304);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(419, 625);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(63, 23);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(488, 625);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(63, 23);
            this.btnSave.TabIndex = 18;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "dll";
            this.openFileDialog.Filter = "Arquivos Dll  (*.dll)|*.dll";
            this.openFileDialog.Title = "DLL de Integração";
            // 
            // chkReplaceSemicolon
            // 
            this.chkReplaceSemicolon.AutoSize = true;
            this.chkReplaceSemicolon.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReplaceSemicolon.Location = new System.Drawing.Point(7, 185);
            this.chkReplaceSemicolon.Name = "chkReplaceSemicolon";
            this.chkReplaceSemicolon.Size = new System.Drawing.Size(339, 17);
            this.chkReplaceSemicolon.TabIndex = 10;
            this.chkReplaceSemicolon.Text = "Substituir ponto-e-vírgula \";\" por vírgula \",\" em integrações texto";
            this.chkReplaceSemicolon.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // toolTipManager
            // 
            this.toolTipManager.AutoPopDelay = 20000;
            this.toolTipManager.ContainingControl = this;
            // 
            // chkIgnoreCstat217
            // 
            this.chkIgnoreCstat217.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreCstat217.Location = new System.Drawing.Point(7, 220);
            this.chkIgnoreCstat217.Name = "chkIgnoreCstat217";
            this.chkIgnoreCstat217.Size = new System.Drawing.Size(291, 27);
            this.chkIgnoreCstat217.TabIndex = 12;
            this.chkIgnoreCstat217.Text = "Ignorar cStat 217/731 (Documento não consta na base de dados da Sefaz)";
            this.chkIgnoreCstat217.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIgnoreDigestValueValidation
            // 
            this.chkIgnoreDigestValueValidation.AutoSize = true;
            this.chkIgnoreDigestValueValidation.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreDigestValueValidation.Location = new System.Drawing.Point(363, 205);
            this.chkIgnoreDigestValueValidation.Name = "chkIgnoreDigestValueValidation";
            this.chkIgnoreDigestValueValidation.Size = new System.Drawing.Size(145, 17);
            this.chkIgnoreDigestValueValidation.TabIndex = 13;
            this.chkIgnoreDigestValueValidation.Text = "Ignorar validação DigVal";
            this.chkIgnoreDigestValueValidation.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel26
            // 
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(9, 162);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(96, 14);
            this.ultraLabel26.TabIndex = 97;
            this.ultraLabel26.Text = "Tipo de Ambiente:";
            // 
            // chkDontValidateDocumentOnSefaz
            // 
            this.chkDontValidateDocumentOnSefaz.AutoSize = true;
            this.chkDontValidateDocumentOnSefaz.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDontValidateDocumentOnSefaz.Location = new System.Drawing.Point(363, 225);
            this.chkDontValidateDocumentOnSefaz.Name = "chkDontValidateDocumentOnSefaz";
            this.chkDontValidateDocumentOnSefaz.Size = new System.Drawing.Size(193, 17);
            this.chkDontValidateDocumentOnSefaz.TabIndex = 15;
            this.chkDontValidateDocumentOnSefaz.Text = "Não validar documento na SEFAZ";
            this.chkDontValidateDocumentOnSefaz.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkValidateContent
            // 
            this.chkValidateContent.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateContent.Location = new System.Drawing.Point(7, 245);
            this.chkValidateContent.Name = "chkValidateContent";
            this.chkValidateContent.Size = new System.Drawing.Size(330, 20);
            this.chkValidateContent.TabIndex = 14;
            this.chkValidateContent.Text = "Validar se o conteúdo do arquivo condiz com a assinatura";
            this.chkValidateContent.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cmbAmbientKind
            // 
            this.cmbAmbientKind.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance81.BackColor = System.Drawing.Color.White;
            this.cmbAmbientKind.Appearance = appearance81;
            this.cmbAmbientKind.CheckedListSettings.CheckStateMember = "";
            this.cmbAmbientKind.DataMember = "dtAmbientKinds";
            this.cmbAmbientKind.DataSource = this.dsTorrelioJob;
            this.cmbAmbientKind.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn1.Width = 8;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 50;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            ultraGridBand1.GroupHeadersVisible = false;
            ultraGridBand1.Header.Enabled = false;
            this.cmbAmbientKind.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbAmbientKind.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbAmbientKind.DisplayMember = "Name";
            this.cmbAmbientKind.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbAmbientKind.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbAmbientKind.DropDownWidth = 146;
            this.cmbAmbientKind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbAmbientKind.LimitToList = true;
            this.cmbAmbientKind.Location = new System.Drawing.Point(150, 155);
            this.cmbAmbientKind.Name = "cmbAmbientKind";
            this.cmbAmbientKind.Size = new System.Drawing.Size(146, 22);
            this.cmbAmbientKind.TabIndex = 9;
            this.cmbAmbientKind.ValueMember = "Code";
            this.cmbAmbientKind.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cmbNomenclature
            // 
            this.cmbNomenclature.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance85.BackColor = System.Drawing.Color.White;
            this.cmbNomenclature.Appearance = appearance85;
            this.cmbNomenclature.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.cmbNomenclature.AutoSuggestFilterMode = Infragistics.Win.AutoSuggestFilterMode.Contains;
            this.cmbNomenclature.CausesValidation = false;
            this.cmbNomenclature.CheckedListSettings.CheckStateMember = "";
            this.cmbNomenclature.DataMember = "dtNomenclature";
            this.cmbNomenclature.DataSource = this.dsTorrelioJob;
            this.cmbNomenclature.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6});
            this.cmbNomenclature.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.cmbNomenclature.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbNomenclature.DisplayMember = "Name";
            this.cmbNomenclature.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbNomenclature.DropDownWidth = 427;
            this.cmbNomenclature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbNomenclature.LimitToList = true;
            this.cmbNomenclature.Location = new System.Drawing.Point(150, 103);
            this.cmbNomenclature.Name = "cmbNomenclature";
            this.cmbNomenclature.Size = new System.Drawing.Size(401, 22);
            this.cmbNomenclature.TabIndex = 7;
            this.cmbNomenclature.ValueMember = "Id";
            this.cmbNomenclature.Leave += new System.EventHandler(this.cmbNomenclature_Leave);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(10, 107);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel3.TabIndex = 105;
            this.ultraLabel3.Text = "Nomenclatura de arquivo:";
            // 
            // btnSelecJobCertificate
            // 
            this.btnSelecJobCertificate.Location = new System.Drawing.Point(466, 130);
            this.btnSelecJobCertificate.Name = "btnSelecJobCertificate";
            this.btnSelecJobCertificate.Size = new System.Drawing.Size(83, 21);
            this.btnSelecJobCertificate.TabIndex = 107;
            this.btnSelecJobCertificate.Text = "Localizar";
            this.btnSelecJobCertificate.Click += new System.EventHandler(this.btnSelecJobCertificate_Click);
            // 
            // txtCertificateName
            // 
            appearance86.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.Appearance = appearance86;
            this.txtCertificateName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCertificateName.Location = new System.Drawing.Point(150, 129);
            this.txtCertificateName.Name = "txtCertificateName";
            this.txtCertificateName.ReadOnly = true;
            this.txtCertificateName.Size = new System.Drawing.Size(310, 21);
            this.txtCertificateName.TabIndex = 106;
            // 
            // chxBlockDocumentsDuplicate
            // 
            this.chxBlockDocumentsDuplicate.AutoSize = true;
            this.chxBlockDocumentsDuplicate.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chxBlockDocumentsDuplicate.Location = new System.Drawing.Point(7, 265);
            this.chxBlockDocumentsDuplicate.Name = "chxBlockDocumentsDuplicate";
            this.chxBlockDocumentsDuplicate.Size = new System.Drawing.Size(189, 17);
            this.chxBlockDocumentsDuplicate.TabIndex = 111;
            this.chxBlockDocumentsDuplicate.Text = "Bloquear documentos duplicados";
            this.chxBlockDocumentsDuplicate.CheckedChanged += new System.EventHandler(this.chxBlockDocumentsDuplicate_CheckedChanged);
            // 
            // chkProcessForbiddenDocuments
            // 
            this.chkProcessForbiddenDocuments.AutoSize = true;
            this.chkProcessForbiddenDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcessForbiddenDocuments.Location = new System.Drawing.Point(363, 245);
            this.chkProcessForbiddenDocuments.Name = "chkProcessForbiddenDocuments";
            this.chkProcessForbiddenDocuments.Size = new System.Drawing.Size(196, 17);
            this.chkProcessForbiddenDocuments.TabIndex = 112;
            this.chkProcessForbiddenDocuments.Text = "Processar documentos denegados";
            this.chkProcessForbiddenDocuments.Visible = false;
            this.chkProcessForbiddenDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkValidateDocuments
            // 
            this.chkValidateDocuments.AutoSize = true;
            this.chkValidateDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateDocuments.Location = new System.Drawing.Point(7, 202);
            this.chkValidateDocuments.Name = "chkValidateDocuments";
            this.chkValidateDocuments.Size = new System.Drawing.Size(352, 17);
            this.chkValidateDocuments.TabIndex = 113;
            this.chkValidateDocuments.Text = "Validar situação dos documentos autorizados após o recebimento";
            this.chkValidateDocuments.Visible = false;
            this.chkValidateDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUtilizeManualDfe
            // 
            this.chkUtilizeManualDfe.AutoSize = true;
            this.chkUtilizeManualDfe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUtilizeManualDfe.Location = new System.Drawing.Point(363, 265);
            this.chkUtilizeManualDfe.Name = "chkUtilizeManualDfe";
            this.chkUtilizeManualDfe.Size = new System.Drawing.Size(166, 17);
            this.chkUtilizeManualDfe.TabIndex = 112;
            this.chkUtilizeManualDfe.Text = "Utilizar consulta DFe manual";
            this.chkUtilizeManualDfe.Visible = false;
            this.chkUtilizeManualDfe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // TORRELIOEntryCTeOSJobDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 654);
            this.Controls.Add(this.chkValidateDocuments);
            this.Controls.Add(this.chkUtilizeManualDfe);
            this.Controls.Add(this.chkProcessForbiddenDocuments);
            this.Controls.Add(this.chxBlockDocumentsDuplicate);
            this.Controls.Add(this.btnSelecJobCertificate);
            this.Controls.Add(this.txtCertificateName);
            this.Controls.Add(this.cmbNomenclature);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.cmbAmbientKind);
            this.Controls.Add(this.chkValidateContent);
            this.Controls.Add(this.ultraLabel26);
            this.Controls.Add(this.chkIgnoreCstat217);
            this.Controls.Add(this.chkDontValidateDocumentOnSefaz);
            this.Controls.Add(this.chkIgnoreDigestValueValidation);
            this.Controls.Add(this.chkReplaceSemicolon);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.chkGenerateErrorIntegration);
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
            this.Name = "TORRELIOEntryCTeOSJobDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TORRELIO-EntryCTeOSJob";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TORRELIOEntryCTeJobDialog_FormClosing);
            this.ultraTabPageControl6.ResumeLayout(false);
            this.cnpjPanel.ResumeLayout(false);
            this.cnpjPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ultraTabPageControl7.ResumeLayout(false);
            this.cnpjBlockedPanel.ResumeLayout(false);
            this.cnpjBlockedPanel.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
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
            this.ultraTabPageControl3.ResumeLayout(false);
            this.logoPanelCTe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).EndInit();
            this.ultraGroupBox10.ResumeLayout(false);
            this.ultraGroupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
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
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCTeOSDistDFeLayout)).EndInit();
            this.ultraTabPageControl8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).EndInit();
            this.ultraGroupBox9.ResumeLayout(false);
            this.ultraGroupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDFeConsultNotReceivedDocuments)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.chkGenerateErrorIntegration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkReplaceSemicolon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreCstat217)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreDigestValueValidation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontValidateDocumentOnSefaz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAmbientKind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNomenclature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chxBlockDocumentsDuplicate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessForbiddenDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUtilizeManualDfe)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
