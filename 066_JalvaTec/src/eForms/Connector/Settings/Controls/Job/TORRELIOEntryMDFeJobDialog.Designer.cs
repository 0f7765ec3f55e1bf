namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public partial class TORRELIOEntryMDFeJobDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOEntryMDFeJobDialog));
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeCompactType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Codificação usada para compactar o texto que será salvo no banco de dados.", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Codificação usada para compactar o texto que será salvo no banco de dados.", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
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
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTabNotReceivedDocuments = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtNomenclature", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtAmbientKinds", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Code");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtColdOutput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.clearColdOutput = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.btnColdOutput = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnInputEvents = new Infragistics.Win.Misc.UltraButton();
            this.txtInputEventsConn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBoxInputConnection = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnInputConnection = new Infragistics.Win.Misc.UltraButton();
            this.txtInputConnection = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.labelInputConnection = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl14 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.formPanelMDFe = new System.Windows.Forms.Panel();
            this.groupBoxForm = new Infragistics.Win.Misc.UltraGroupBox();
            this.labelFormulary = new Infragistics.Win.Misc.UltraLabel();
            this.txtFormularyMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSelectFormulary = new Infragistics.Win.Misc.UltraButton();
            this.btnCleanFormulary = new Infragistics.Win.Misc.UltraButton();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.labelFormularyLandscape = new Infragistics.Win.Misc.UltraLabel();
            this.txtFormularyLandscape = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSelectFormularyLandscape = new Infragistics.Win.Misc.UltraButton();
            this.btnCleanFormularyLandscape = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl9 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panelImpressao = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox10 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtLogoName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnClearLogo = new Infragistics.Win.Misc.UltraButton();
            this.btnSelectLogo = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClearDefinition = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
            this.btnFindDefinition = new Infragistics.Win.Misc.UltraButton();
            this.txtDynDefinition = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cnpjPanel = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnEditCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveCNPJ = new System.Windows.Forms.ToolStripButton();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel7 = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtDFeOutput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnCleanDFeOutput = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.btnDFeOutput = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox9 = new Infragistics.Win.Misc.UltraGroupBox();
            this.gboxDownloadDFe = new System.Windows.Forms.GroupBox();
            this.dateAuth = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.rdbAuthDate = new System.Windows.Forms.RadioButton();
            this.rdbFirstNSU = new System.Windows.Forms.RadioButton();
            this.rdbLastNSU = new System.Windows.Forms.RadioButton();
            this.chkDFeConsultNotReceivedDocuments = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel4 = new System.Windows.Forms.Panel();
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
            this.dtNomenclature = new System.Data.DataTable();
            this.dataColumn23 = new System.Data.DataColumn();
            this.dataColumn24 = new System.Data.DataColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.lblJobKey = new Infragistics.Win.Misc.UltraLabel();
            this.txtJobKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbEncodeType = new Infragistics.Win.UltraWinGrid.UltraCombo();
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
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage3 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.chkReplaceSemicolon = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.cmbNomenclature = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.btnSelecJobCertificate = new Infragistics.Win.Misc.UltraButton();
            this.txtCertificateName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chxBlockDocumentsDuplicate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbAmbientKind = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
            this.chkUtilizeManualDfe = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtColdOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputEventsConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxInputConnection)).BeginInit();
            this.groupBoxInputConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConnection)).BeginInit();
            this.ultraTabPageControl14.SuspendLayout();
            this.formPanelMDFe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxForm)).BeginInit();
            this.groupBoxForm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormularyMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormularyLandscape)).BeginInit();
            this.ultraTabPageControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelImpressao)).BeginInit();
            this.panelImpressao.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).BeginInit();
            this.ultraGroupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDynDefinition)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            this.cnpjPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.ultraTabPageControl8.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).BeginInit();
            this.ultraGroupBox9.SuspendLayout();
            this.gboxDownloadDFe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateAuth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDFeConsultNotReceivedDocuments)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeCompactType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTorrelioJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAutomaticFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularyCte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEventsConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeCompactType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAmbientKinds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNomenclature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeType)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReplaceSemicolon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNomenclature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chxBlockDocumentsDuplicate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAmbientKind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUtilizeManualDfe)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.panel2);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(542, 164);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.ultraGroupBox2);
            this.panel2.Controls.Add(this.ultraGroupBox5);
            this.panel2.Controls.Add(this.groupBoxInputConnection);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(542, 164);
            this.panel2.TabIndex = 49;
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox2.Controls.Add(this.txtColdOutput);
            this.ultraGroupBox2.Controls.Add(this.clearColdOutput);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox2.Controls.Add(this.btnColdOutput);
            this.ultraGroupBox2.Location = new System.Drawing.Point(2, 100);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(522, 60);
            this.ultraGroupBox2.TabIndex = 103;
            this.ultraGroupBox2.Text = "Conexões de Saída Cold";
            // 
            // txtColdOutput
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            this.txtColdOutput.Appearance = appearance1;
            this.txtColdOutput.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtColdOutput.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtColdOutput.Enabled = false;
            this.txtColdOutput.Location = new System.Drawing.Point(63, 20);
            this.txtColdOutput.Name = "txtColdOutput";
            this.txtColdOutput.ReadOnly = true;
            this.txtColdOutput.Size = new System.Drawing.Size(364, 21);
            this.txtColdOutput.TabIndex = 102;
            this.txtColdOutput.TabStop = false;
            // 
            // clearColdOutput
            // 
            this.clearColdOutput.AutoSize = true;
            this.clearColdOutput.Location = new System.Drawing.Point(466, 17);
            this.clearColdOutput.Name = "clearColdOutput";
            this.clearColdOutput.Size = new System.Drawing.Size(49, 24);
            this.clearColdOutput.TabIndex = 14;
            this.clearColdOutput.Text = "Limpar";
            this.clearColdOutput.Click += new System.EventHandler(this.clearColdOutput_Click);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(4, 23);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel4.TabIndex = 105;
            this.ultraLabel4.Text = "Conexão :";
            // 
            // btnColdOutput
            // 
            this.btnColdOutput.AutoSize = true;
            this.btnColdOutput.Location = new System.Drawing.Point(436, 17);
            this.btnColdOutput.Name = "btnColdOutput";
            this.btnColdOutput.Size = new System.Drawing.Size(24, 24);
            this.btnColdOutput.TabIndex = 13;
            this.btnColdOutput.Text = "...";
            this.btnColdOutput.Click += new System.EventHandler(this.btnAddOutput_Click);
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox5.Controls.Add(this.btnInputEvents);
            this.ultraGroupBox5.Controls.Add(this.txtInputEventsConn);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox5.Location = new System.Drawing.Point(2, 51);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(519, 60);
            this.ultraGroupBox5.TabIndex = 106;
            this.ultraGroupBox5.Text = "Processamento de Eventos";
            // 
            // btnInputEvents
            // 
            this.btnInputEvents.AutoSize = true;
            this.btnInputEvents.Location = new System.Drawing.Point(433, 18);
            this.btnInputEvents.Name = "btnInputEvents";
            this.btnInputEvents.Size = new System.Drawing.Size(77, 24);
            this.btnInputEvents.TabIndex = 106;
            this.btnInputEvents.Text = "Selecionar...";
            this.btnInputEvents.Click += new System.EventHandler(this.btnInputEvents_Click);
            // 
            // txtInputEventsConn
            // 
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance3.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance3.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputEventsConn.Appearance = appearance3;
            this.txtInputEventsConn.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInputEventsConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInputEventsConn.Enabled = false;
            this.txtInputEventsConn.Location = new System.Drawing.Point(63, 19);
            this.txtInputEventsConn.Name = "txtInputEventsConn";
            this.txtInputEventsConn.ReadOnly = true;
            this.txtInputEventsConn.Size = new System.Drawing.Size(364, 21);
            this.txtInputEventsConn.TabIndex = 102;
            this.txtInputEventsConn.TabStop = false;
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(4, 23);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel6.TabIndex = 105;
            this.ultraLabel6.Text = "Conexão :";
            // 
            // groupBoxInputConnection
            // 
            this.groupBoxInputConnection.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.groupBoxInputConnection.Controls.Add(this.btnInputConnection);
            this.groupBoxInputConnection.Controls.Add(this.txtInputConnection);
            this.groupBoxInputConnection.Controls.Add(this.labelInputConnection);
            this.groupBoxInputConnection.Location = new System.Drawing.Point(2, 7);
            this.groupBoxInputConnection.Name = "groupBoxInputConnection";
            this.groupBoxInputConnection.Size = new System.Drawing.Size(519, 50);
            this.groupBoxInputConnection.TabIndex = 106;
            this.groupBoxInputConnection.Text = "Conexão de Entrada:";
            this.groupBoxInputConnection.Visible = false;
            // 
            // btnInputConnection
            // 
            this.btnInputConnection.Location = new System.Drawing.Point(433, 18);
            this.btnInputConnection.Name = "btnInputConnection";
            this.btnInputConnection.Size = new System.Drawing.Size(77, 24);
            this.btnInputConnection.TabIndex = 106;
            this.btnInputConnection.Text = "Selecionar...";
            this.btnInputConnection.Click += new System.EventHandler(this.btnInputConnection_Click);
            // 
            // txtInputConnection
            // 
            appearance4.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance4.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance4.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputConnection.Appearance = appearance4;
            this.txtInputConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInputConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInputConnection.Enabled = false;
            this.txtInputConnection.Location = new System.Drawing.Point(63, 19);
            this.txtInputConnection.Name = "txtInputConnection";
            this.txtInputConnection.ReadOnly = true;
            this.txtInputConnection.Size = new System.Drawing.Size(364, 21);
            this.txtInputConnection.TabIndex = 107;
            this.txtInputConnection.TabStop = false;
            this.txtInputConnection.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // labelInputConnection
            // 
            this.labelInputConnection.AutoSize = true;
            this.labelInputConnection.Location = new System.Drawing.Point(4, 24);
            this.labelInputConnection.Name = "labelInputConnection";
            this.labelInputConnection.Size = new System.Drawing.Size(56, 14);
            this.labelInputConnection.TabIndex = 108;
            this.labelInputConnection.Text = "Conexão : ";
            // 
            // ultraTabPageControl14
            // 
            this.ultraTabPageControl14.Controls.Add(this.formPanelMDFe);
            this.ultraTabPageControl14.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl14.Name = "ultraTabPageControl14";
            this.ultraTabPageControl14.Size = new System.Drawing.Size(542, 164);
            // 
            // formPanelMDFe
            // 
            this.formPanelMDFe.AutoScroll = true;
            this.formPanelMDFe.Controls.Add(this.groupBoxForm);
            this.formPanelMDFe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formPanelMDFe.Location = new System.Drawing.Point(0, 0);
            this.formPanelMDFe.Name = "formPanelMDFe";
            this.formPanelMDFe.Size = new System.Drawing.Size(542, 164);
            this.formPanelMDFe.TabIndex = 50;
            // 
            // groupBoxForm
            // 
            this.groupBoxForm.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.groupBoxForm.Controls.Add(this.labelFormulary);
            this.groupBoxForm.Controls.Add(this.txtFormularyMDFe);
            this.groupBoxForm.Controls.Add(this.btnSelectFormulary);
            this.groupBoxForm.Controls.Add(this.btnCleanFormulary);
            this.groupBoxForm.Controls.Add(this.rbLandscape);
            this.groupBoxForm.Controls.Add(this.rbPortrait);
            this.groupBoxForm.Controls.Add(this.labelFormularyLandscape);
            this.groupBoxForm.Controls.Add(this.txtFormularyLandscape);
            this.groupBoxForm.Controls.Add(this.btnSelectFormularyLandscape);
            this.groupBoxForm.Controls.Add(this.btnCleanFormularyLandscape);
            this.groupBoxForm.Location = new System.Drawing.Point(1, 3);
            this.groupBoxForm.Name = "groupBoxForm";
            this.groupBoxForm.Size = new System.Drawing.Size(525, 120);
            this.groupBoxForm.TabIndex = 104;
            this.groupBoxForm.Text = "Formulários";
            // 
            // labelFormulary
            // 
            this.labelFormulary.AutoSize = true;
            this.labelFormulary.Location = new System.Drawing.Point(5, 55);
            this.labelFormulary.Name = "labelFormulary";
            this.labelFormulary.Size = new System.Drawing.Size(99, 14);
            this.labelFormulary.TabIndex = 110;
            this.labelFormulary.Text = "Formulário MDF-e:";
            // 
            // txtFormularyMDFe
            // 
            appearance5.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance5.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance5.ForeColorDisabled = System.Drawing.Color.White;
            this.txtFormularyMDFe.Appearance = appearance5;
            this.txtFormularyMDFe.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyMDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFormularyMDFe.Location = new System.Drawing.Point(120, 53);
            this.txtFormularyMDFe.Name = "txtFormularyMDFe";
            this.txtFormularyMDFe.ReadOnly = true;
            this.txtFormularyMDFe.Size = new System.Drawing.Size(314, 21);
            this.txtFormularyMDFe.TabIndex = 108;
            this.txtFormularyMDFe.TabStop = false;
            this.txtFormularyMDFe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnSelectFormulary
            // 
            this.btnSelectFormulary.AutoSize = true;
            this.btnSelectFormulary.Location = new System.Drawing.Point(440, 50);
            this.btnSelectFormulary.Name = "btnSelectFormulary";
            this.btnSelectFormulary.Size = new System.Drawing.Size(24, 24);
            this.btnSelectFormulary.TabIndex = 109;
            this.btnSelectFormulary.Text = "...";
            this.btnSelectFormulary.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // btnCleanFormulary
            // 
            this.btnCleanFormulary.AutoSize = true;
            this.btnCleanFormulary.Location = new System.Drawing.Point(470, 50);
            this.btnCleanFormulary.Name = "btnCleanFormulary";
            this.btnCleanFormulary.Size = new System.Drawing.Size(49, 24);
            this.btnCleanFormulary.TabIndex = 111;
            this.btnCleanFormulary.Text = "Limpar";
            this.btnCleanFormulary.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(92, 22);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(71, 17);
            this.rbLandscape.TabIndex = 117;
            this.rbLandscape.Text = "Paisagem";
            this.rbLandscape.UseVisualStyleBackColor = true;
            this.rbLandscape.Visible = false;
            this.rbLandscape.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new System.Drawing.Point(14, 22);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(60, 17);
            this.rbPortrait.TabIndex = 116;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Retrato";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.Visible = false;
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // labelFormularyLandscape
            // 
            this.labelFormularyLandscape.AutoSize = true;
            this.labelFormularyLandscape.Location = new System.Drawing.Point(5, 85);
            this.labelFormularyLandscape.Name = "labelFormularyLandscape";
            this.labelFormularyLandscape.Size = new System.Drawing.Size(114, 14);
            this.labelFormularyLandscape.TabIndex = 110;
            this.labelFormularyLandscape.Text = "Formulário paisagem:";
            this.labelFormularyLandscape.Visible = false;
            // 
            // txtFormularyLandscape
            // 
            this.txtFormularyLandscape.Appearance = appearance5;
            this.txtFormularyLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFormularyLandscape.Location = new System.Drawing.Point(120, 83);
            this.txtFormularyLandscape.Name = "txtFormularyLandscape";
            this.txtFormularyLandscape.ReadOnly = true;
            this.txtFormularyLandscape.Size = new System.Drawing.Size(314, 21);
            this.txtFormularyLandscape.TabIndex = 108;
            this.txtFormularyLandscape.TabStop = false;
            this.txtFormularyLandscape.Visible = false;
            this.txtFormularyLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnSelectFormularyLandscape
            // 
            this.btnSelectFormularyLandscape.AutoSize = true;
            this.btnSelectFormularyLandscape.Location = new System.Drawing.Point(440, 80);
            this.btnSelectFormularyLandscape.Name = "btnSelectFormularyLandscape";
            this.btnSelectFormularyLandscape.Size = new System.Drawing.Size(24, 24);
            this.btnSelectFormularyLandscape.TabIndex = 109;
            this.btnSelectFormularyLandscape.Text = "...";
            this.btnSelectFormularyLandscape.Visible = false;
            this.btnSelectFormularyLandscape.Click += new System.EventHandler(this.btnSelectFormularyLandscape_Click);
            // 
            // btnCleanFormularyLandscape
            // 
            this.btnCleanFormularyLandscape.AutoSize = true;
            this.btnCleanFormularyLandscape.Location = new System.Drawing.Point(470, 80);
            this.btnCleanFormularyLandscape.Name = "btnCleanFormularyLandscape";
            this.btnCleanFormularyLandscape.Size = new System.Drawing.Size(49, 24);
            this.btnCleanFormularyLandscape.TabIndex = 111;
            this.btnCleanFormularyLandscape.Text = "Limpar";
            this.btnCleanFormularyLandscape.Visible = false;
            this.btnCleanFormularyLandscape.Click += new System.EventHandler(this.btnCleanFormularyLandscape_Click);
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.panelImpressao);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(542, 164);
            // 
            // panelImpressao
            // 
            this.panelImpressao.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.panelImpressao.Controls.Add(this.ultraGroupBox10);
            this.panelImpressao.Controls.Add(this.btnClearDefinition);
            this.panelImpressao.Controls.Add(this.ultraLabel22);
            this.panelImpressao.Controls.Add(this.btnFindDefinition);
            this.panelImpressao.Controls.Add(this.txtDynDefinition);
            this.panelImpressao.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImpressao.Location = new System.Drawing.Point(0, 0);
            this.panelImpressao.Margin = new System.Windows.Forms.Padding(0);
            this.panelImpressao.Name = "panelImpressao";
            this.panelImpressao.Size = new System.Drawing.Size(542, 164);
            this.panelImpressao.TabIndex = 41;
            this.panelImpressao.Text = "Campos Dinâmicos";
            // 
            // ultraGroupBox10
            // 
            this.ultraGroupBox10.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox10.Controls.Add(this.txtLogoName);
            this.ultraGroupBox10.Controls.Add(this.btnClearLogo);
            this.ultraGroupBox10.Controls.Add(this.btnSelectLogo);
            this.ultraGroupBox10.Controls.Add(this.ultraLabel14);
            this.ultraGroupBox10.Location = new System.Drawing.Point(2, 59);
            this.ultraGroupBox10.Name = "ultraGroupBox10";
            this.ultraGroupBox10.Size = new System.Drawing.Size(526, 54);
            this.ultraGroupBox10.TabIndex = 98;
            this.ultraGroupBox10.Text = "Logotipo usado nos formulários";
            // 
            // txtLogoName
            // 
            appearance6.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance6.BackColor2 = System.Drawing.Color.Transparent;
            appearance6.ForeColor = System.Drawing.Color.White;
            this.txtLogoName.Appearance = appearance6;
            this.txtLogoName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLogoName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLogoName.Location = new System.Drawing.Point(186, 20);
            this.txtLogoName.Name = "txtLogoName";
            this.txtLogoName.ReadOnly = true;
            this.txtLogoName.Size = new System.Drawing.Size(247, 21);
            this.txtLogoName.TabIndex = 0;
            // 
            // btnClearLogo
            // 
            this.btnClearLogo.Location = new System.Drawing.Point(471, 19);
            this.btnClearLogo.Name = "btnClearLogo";
            this.btnClearLogo.Size = new System.Drawing.Size(49, 23);
            this.btnClearLogo.TabIndex = 2;
            this.btnClearLogo.Text = "Limpar";
            this.btnClearLogo.Click += new System.EventHandler(this.btnClearLogo_Click);
            // 
            // btnSelectLogo
            // 
            this.btnSelectLogo.Location = new System.Drawing.Point(441, 18);
            this.btnSelectLogo.Name = "btnSelectLogo";
            this.btnSelectLogo.Size = new System.Drawing.Size(24, 23);
            this.btnSelectLogo.TabIndex = 1;
            this.btnSelectLogo.Text = "...";
            this.btnSelectLogo.Click += new System.EventHandler(this.btnSelectLogo_Click);
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(51, 14);
            this.ultraLabel14.TabIndex = 69;
            this.ultraLabel14.Text = "Logotipo:";
            // 
            // btnClearDefinition
            // 
            this.btnClearDefinition.AutoSize = true;
            this.btnClearDefinition.Location = new System.Drawing.Point(473, 19);
            this.btnClearDefinition.Name = "btnClearDefinition";
            this.btnClearDefinition.Size = new System.Drawing.Size(49, 24);
            this.btnClearDefinition.TabIndex = 42;
            this.btnClearDefinition.Text = "Limpar";
            this.btnClearDefinition.Click += new System.EventHandler(this.btnClearDefinition_Click);
            // 
            // ultraLabel22
            // 
            this.ultraLabel22.AutoSize = true;
            this.ultraLabel22.Location = new System.Drawing.Point(15, 24);
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Size = new System.Drawing.Size(167, 14);
            this.ultraLabel22.TabIndex = 41;
            this.ultraLabel22.Text = "Definição de campos dinâmicos:";
            // 
            // btnFindDefinition
            // 
            this.btnFindDefinition.AutoSize = true;
            this.btnFindDefinition.Location = new System.Drawing.Point(443, 19);
            this.btnFindDefinition.Name = "btnFindDefinition";
            this.btnFindDefinition.Size = new System.Drawing.Size(24, 24);
            this.btnFindDefinition.TabIndex = 19;
            this.btnFindDefinition.Text = "...";
            this.btnFindDefinition.Click += new System.EventHandler(this.btnFindDefinition_Click);
            // 
            // txtDynDefinition
            // 
            appearance7.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance7.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance7.ForeColorDisabled = System.Drawing.Color.White;
            this.txtDynDefinition.Appearance = appearance7;
            this.txtDynDefinition.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDynDefinition.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDynDefinition.Enabled = false;
            this.txtDynDefinition.Location = new System.Drawing.Point(188, 20);
            this.txtDynDefinition.Name = "txtDynDefinition";
            this.txtDynDefinition.ReadOnly = true;
            this.txtDynDefinition.Size = new System.Drawing.Size(248, 21);
            this.txtDynDefinition.TabIndex = 18;
            this.txtDynDefinition.TabStop = false;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.ultraGroupBox3);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(542, 164);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox3.Controls.Add(this.cnpjPanel);
            this.ultraGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(542, 164);
            this.ultraGroupBox3.TabIndex = 0;
            this.ultraGroupBox3.Text = "CNPJs";
            // 
            // cnpjPanel
            // 
            this.cnpjPanel.Controls.Add(this.toolStrip);
            this.cnpjPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cnpjPanel.Location = new System.Drawing.Point(1, 16);
            this.cnpjPanel.Name = "cnpjPanel";
            this.cnpjPanel.Size = new System.Drawing.Size(540, 147);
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
            this.toolStrip.Size = new System.Drawing.Size(540, 25);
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
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.Controls.Add(this.panel7);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(542, 164);
            // 
            // panel7
            // 
            this.panel7.AutoScroll = true;
            this.panel7.Controls.Add(this.ultraGroupBox1);
            this.panel7.Controls.Add(this.ultraGroupBox9);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(542, 164);
            this.panel7.TabIndex = 0;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox1.Controls.Add(this.txtDFeOutput);
            this.ultraGroupBox1.Controls.Add(this.btnCleanDFeOutput);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.btnDFeOutput);
            this.ultraGroupBox1.Location = new System.Drawing.Point(2, 99);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(525, 45);
            this.ultraGroupBox1.TabIndex = 102;
            this.ultraGroupBox1.Text = "Conexões";
            // 
            // txtDFeOutput
            // 
            appearance8.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance8.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance8.ForeColorDisabled = System.Drawing.Color.White;
            this.txtDFeOutput.Appearance = appearance8;
            this.txtDFeOutput.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDFeOutput.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDFeOutput.Enabled = false;
            this.txtDFeOutput.Location = new System.Drawing.Point(72, 18);
            this.txtDFeOutput.Name = "txtDFeOutput";
            this.txtDFeOutput.ReadOnly = true;
            this.txtDFeOutput.Size = new System.Drawing.Size(358, 21);
            this.txtDFeOutput.TabIndex = 102;
            this.txtDFeOutput.TabStop = false;
            // 
            // btnCleanDFeOutput
            // 
            this.btnCleanDFeOutput.AutoSize = true;
            this.btnCleanDFeOutput.Location = new System.Drawing.Point(466, 17);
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
            this.btnDFeOutput.Location = new System.Drawing.Point(436, 17);
            this.btnDFeOutput.Name = "btnDFeOutput";
            this.btnDFeOutput.Size = new System.Drawing.Size(24, 24);
            this.btnDFeOutput.TabIndex = 103;
            this.btnDFeOutput.Text = "...";
            this.btnDFeOutput.Click += new System.EventHandler(this.btnDFeOutput_Click);
            // 
            // ultraGroupBox9
            // 
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox9.Controls.Add(this.gboxDownloadDFe);
            this.ultraGroupBox9.Controls.Add(this.chkDFeConsultNotReceivedDocuments);
            this.ultraGroupBox9.Location = new System.Drawing.Point(0, 3);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(525, 97);
            this.ultraGroupBox9.TabIndex = 96;
            this.ultraGroupBox9.Text = "WS de distribuição DF-e";
            // 
            // gboxDownloadDFe
            // 
            this.gboxDownloadDFe.Controls.Add(this.dateAuth);
            this.gboxDownloadDFe.Controls.Add(this.rdbAuthDate);
            this.gboxDownloadDFe.Controls.Add(this.rdbFirstNSU);
            this.gboxDownloadDFe.Controls.Add(this.rdbLastNSU);
            this.gboxDownloadDFe.Location = new System.Drawing.Point(12, 42);
            this.gboxDownloadDFe.Name = "gboxDownloadDFe";
            this.gboxDownloadDFe.Size = new System.Drawing.Size(509, 47);
            this.gboxDownloadDFe.TabIndex = 101;
            this.gboxDownloadDFe.TabStop = false;
            this.gboxDownloadDFe.Text = "Iniciar download por:";
            // 
            // dateAuth
            // 
            this.dateAuth.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.dateAuth.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.dateAuth.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.dateAuth.Location = new System.Drawing.Point(370, 14);
            this.dateAuth.Name = "dateAuth";
            this.dateAuth.Size = new System.Drawing.Size(103, 21);
            this.dateAuth.TabIndex = 105;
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
            this.chkDFeConsultNotReceivedDocuments.Checked = true;
            this.chkDFeConsultNotReceivedDocuments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDFeConsultNotReceivedDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDFeConsultNotReceivedDocuments.Location = new System.Drawing.Point(12, 19);
            this.chkDFeConsultNotReceivedDocuments.Name = "chkDFeConsultNotReceivedDocuments";
            this.chkDFeConsultNotReceivedDocuments.Size = new System.Drawing.Size(209, 17);
            this.chkDFeConsultNotReceivedDocuments.TabIndex = 97;
            this.chkDFeConsultNotReceivedDocuments.Text = "Consultar documentos não recebidos";
            this.chkDFeConsultNotReceivedDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.panel4);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(542, 164);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cmbEncodeCompactType);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.lblJobKey);
            this.panel4.Controls.Add(this.txtJobKey);
            this.panel4.Controls.Add(this.ultraLabel16);
            this.panel4.Controls.Add(this.cmbEncodeType);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(542, 164);
            this.panel4.TabIndex = 1;
            // 
            // cmbEncodeCompactType
            // 
            appearance9.BackColor = System.Drawing.Color.White;
            this.cmbEncodeCompactType.Appearance = appearance9;
            this.cmbEncodeCompactType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeCompactType.DataMember = "dtEncodeCompactType";
            this.cmbEncodeCompactType.DataSource = this.dsTorrelioJob;
            appearance10.BackColor = System.Drawing.Color.White;
            appearance10.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeCompactType.DisplayLayout.Appearance = appearance10;
            this.cmbEncodeCompactType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn1.Width = 76;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 189;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmbEncodeCompactType.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbEncodeCompactType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeCompactType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance34.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance34.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance34.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.Appearance = appearance34;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance15.BackColor2 = System.Drawing.SystemColors.Control;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.PromptAppearance = appearance15;
            this.cmbEncodeCompactType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeCompactType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveCellAppearance = appearance26;
            appearance11.BackColor = System.Drawing.SystemColors.Highlight;
            appearance11.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveRowAppearance = appearance11;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.CardAreaAppearance = appearance13;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellAppearance = appearance14;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellPadding = 0;
            appearance27.BackColor = System.Drawing.SystemColors.Control;
            appearance27.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance27.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance27.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.GroupByRowAppearance = appearance27;
            appearance28.TextHAlignAsString = "Left";
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderAppearance = appearance28;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance29.BackColor = System.Drawing.SystemColors.Window;
            appearance29.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowAppearance = appearance29;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance33.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeCompactType.DisplayLayout.Override.TemplateAddRowAppearance = appearance33;
            this.cmbEncodeCompactType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeCompactType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeCompactType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeCompactType.DisplayMember = "name";
            this.cmbEncodeCompactType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEncodeCompactType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeCompactType.Location = new System.Drawing.Point(171, 75);
            this.cmbEncodeCompactType.Name = "cmbEncodeCompactType";
            this.cmbEncodeCompactType.Size = new System.Drawing.Size(208, 22);
            this.cmbEncodeCompactType.TabIndex = 61;
            ultraToolTipInfo1.ToolTipText = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            ultraToolTipInfo1.ToolTipTextFormatted = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            this.toolTipManager.SetUltraToolTip(this.cmbEncodeCompactType, ultraToolTipInfo1);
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
            // dtNomenclature
            // 
            this.dtNomenclature.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn23,
            this.dataColumn24});
            this.dtNomenclature.TableName = "dtNomenclature";
            // 
            // dataColumn23
            // 
            this.dataColumn23.ColumnName = "Id";
            // 
            // dataColumn24
            // 
            this.dataColumn24.Caption = "Nome";
            this.dataColumn24.ColumnName = "Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 13);
            this.label1.TabIndex = 60;
            this.label1.Text = "Codificação da compactação:";
            ultraToolTipInfo2.ToolTipText = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            ultraToolTipInfo2.ToolTipTextFormatted = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            this.toolTipManager.SetUltraToolTip(this.label1, ultraToolTipInfo2);
            // 
            // lblJobKey
            // 
            this.lblJobKey.AutoSize = true;
            this.lblJobKey.Location = new System.Drawing.Point(19, 24);
            this.lblJobKey.Name = "lblJobKey";
            this.lblJobKey.Size = new System.Drawing.Size(77, 14);
            this.lblJobKey.TabIndex = 58;
            this.lblJobKey.Text = "Chave do Job:";
            // 
            // txtJobKey
            // 
            appearance30.BackColor = System.Drawing.Color.White;
            this.txtJobKey.Appearance = appearance30;
            this.txtJobKey.BackColor = System.Drawing.Color.White;
            this.txtJobKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobKey.Location = new System.Drawing.Point(102, 20);
            this.txtJobKey.MaxLength = 60;
            this.txtJobKey.Name = "txtJobKey";
            this.txtJobKey.Size = new System.Drawing.Size(277, 21);
            this.txtJobKey.TabIndex = 57;
            this.txtJobKey.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(19, 51);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(183, 14);
            this.ultraLabel16.TabIndex = 59;
            this.ultraLabel16.Text = "Codificação de leitura dos arquivos:";
            // 
            // cmbEncodeType
            // 
            appearance31.BackColor = System.Drawing.Color.White;
            this.cmbEncodeType.Appearance = appearance31;
            this.cmbEncodeType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeType.DataMember = "dtEncodeType";
            this.cmbEncodeType.DataSource = this.dsTorrelioJob;
            appearance32.BackColor = System.Drawing.Color.White;
            appearance32.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeType.DisplayLayout.Appearance = appearance32;
            this.cmbEncodeType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn3.Width = 76;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridColumn4.Width = 152;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            this.cmbEncodeType.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmbEncodeType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance35.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance35.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance35.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance35.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.GroupByBox.Appearance = appearance35;
            appearance36.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance36;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance37.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance37.BackColor2 = System.Drawing.SystemColors.Control;
            appearance37.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance37.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.PromptAppearance = appearance37;
            this.cmbEncodeType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance38.BackColor = System.Drawing.SystemColors.Window;
            appearance38.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveCellAppearance = appearance38;
            appearance39.BackColor = System.Drawing.SystemColors.Highlight;
            appearance39.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveRowAppearance = appearance39;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance40.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.CardAreaAppearance = appearance40;
            appearance41.BorderColor = System.Drawing.Color.Silver;
            appearance41.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeType.DisplayLayout.Override.CellAppearance = appearance41;
            this.cmbEncodeType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.cmbEncodeType.DisplayLayout.Override.CellPadding = 0;
            appearance42.BackColor = System.Drawing.SystemColors.Control;
            appearance42.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance42.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance42.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance42.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.GroupByRowAppearance = appearance42;
            appearance43.TextHAlignAsString = "Left";
            this.cmbEncodeType.DisplayLayout.Override.HeaderAppearance = appearance43;
            this.cmbEncodeType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance44.BackColor = System.Drawing.SystemColors.Window;
            appearance44.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeType.DisplayLayout.Override.RowAppearance = appearance44;
            this.cmbEncodeType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance45.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeType.DisplayLayout.Override.TemplateAddRowAppearance = appearance45;
            this.cmbEncodeType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeType.DisplayMember = "name";
            this.cmbEncodeType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEncodeType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeType.Location = new System.Drawing.Point(208, 47);
            this.cmbEncodeType.Name = "cmbEncodeType";
            this.cmbEncodeType.Size = new System.Drawing.Size(171, 22);
            this.cmbEncodeType.TabIndex = 56;
            this.cmbEncodeType.ValueMember = "id";
            this.cmbEncodeType.ValueChanged += new System.EventHandler(this.ValueChangedControl);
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
            this.dtFormularys.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "id"}, false)});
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
            this.ultraLabel8.Location = new System.Drawing.Point(14, 133);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel8.TabIndex = 93;
            this.ultraLabel8.Text = "Certificado:";
            // 
            // btnCleanIntegration
            // 
            this.btnCleanIntegration.Enabled = false;
            this.btnCleanIntegration.Location = new System.Drawing.Point(486, 77);
            this.btnCleanIntegration.Name = "btnCleanIntegration";
            this.btnCleanIntegration.Size = new System.Drawing.Size(55, 21);
            this.btnCleanIntegration.TabIndex = 6;
            this.btnCleanIntegration.Text = "Limpar";
            this.btnCleanIntegration.Click += new System.EventHandler(this.btnCleanIntegration_Click);
            // 
            // btnCleanDLL
            // 
            this.btnCleanDLL.Location = new System.Drawing.Point(486, 53);
            this.btnCleanDLL.Name = "btnCleanDLL";
            this.btnCleanDLL.Size = new System.Drawing.Size(55, 21);
            this.btnCleanDLL.TabIndex = 3;
            this.btnCleanDLL.Text = "Limpar";
            this.btnCleanDLL.Click += new System.EventHandler(this.btnCleanDLL_Click);
            // 
            // btnFindIntegration
            // 
            this.btnFindIntegration.Location = new System.Drawing.Point(456, 77);
            this.btnFindIntegration.Name = "btnFindIntegration";
            this.btnFindIntegration.Size = new System.Drawing.Size(24, 21);
            this.btnFindIntegration.TabIndex = 5;
            this.btnFindIntegration.Text = "...";
            this.btnFindIntegration.Click += new System.EventHandler(this.btnFindIntegration_Click);
            // 
            // txtIntegration
            // 
            appearance46.BackColor = System.Drawing.Color.White;
            this.txtIntegration.Appearance = appearance46;
            this.txtIntegration.BackColor = System.Drawing.Color.White;
            this.txtIntegration.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtIntegration.Location = new System.Drawing.Point(150, 77);
            this.txtIntegration.Name = "txtIntegration";
            this.txtIntegration.ReadOnly = true;
            this.txtIntegration.Size = new System.Drawing.Size(298, 21);
            this.txtIntegration.TabIndex = 4;
            this.txtIntegration.ValueChanged += new System.EventHandler(this.txtIntegration_ValueChanged);
            // 
            // ultraLabel24
            // 
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(13, 82);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(61, 14);
            this.ultraLabel24.TabIndex = 91;
            this.ultraLabel24.Text = "Integração:";
            // 
            // btnDllFind
            // 
            this.btnDllFind.Location = new System.Drawing.Point(456, 53);
            this.btnDllFind.Name = "btnDllFind";
            this.btnDllFind.Size = new System.Drawing.Size(24, 21);
            this.btnDllFind.TabIndex = 2;
            this.btnDllFind.Text = "...";
            this.btnDllFind.Click += new System.EventHandler(this.btnDllFind_Click);
            // 
            // txtDll
            // 
            appearance47.BackColor = System.Drawing.Color.White;
            this.txtDll.Appearance = appearance47;
            this.txtDll.BackColor = System.Drawing.Color.White;
            this.txtDll.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDll.Location = new System.Drawing.Point(150, 53);
            this.txtDll.Name = "txtDll";
            this.txtDll.ReadOnly = true;
            this.txtDll.Size = new System.Drawing.Size(298, 21);
            this.txtDll.TabIndex = 1;
            this.txtDll.ValueChanged += new System.EventHandler(this.txtDll_ValueChanged);
            // 
            // lbDLL
            // 
            this.lbDLL.AutoSize = true;
            this.lbDLL.Location = new System.Drawing.Point(14, 57);
            this.lbDLL.Name = "lbDLL";
            this.lbDLL.Size = new System.Drawing.Size(100, 14);
            this.lbDLL.TabIndex = 70;
            this.lbDLL.Text = "DLL de integração:";
            // 
            // txtName
            // 
            appearance24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance24;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(150, 29);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(393, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance57.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance57.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance57.ForeColorDisabled = System.Drawing.Color.White;
            appearance57.TextHAlignAsString = "Right";
            appearance57.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance57;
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
            this.ultraLabel1.Location = new System.Drawing.Point(14, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 77;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(13, 35);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 75;
            this.ultraLabel2.Text = "Nome:";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage3);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Controls.Add(this.ultraTabPageControl4);
            this.tabControl.Controls.Add(this.ultraTabPageControl8);
            this.tabControl.Controls.Add(this.ultraTabPageControl9);
            this.tabControl.Controls.Add(this.ultraTabPageControl14);
            this.tabControl.Controls.Add(this.ultraTabPageControl2);
            this.tabControl.Location = new System.Drawing.Point(6, 240);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage3;
            this.tabControl.Size = new System.Drawing.Size(546, 190);
            this.tabControl.TabIndex = 13;
            appearance52.BackColor = System.Drawing.SystemColors.Control;
            ultraTab1.ActiveAppearance = appearance52;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Conexões";
            appearance53.BackColor = System.Drawing.SystemColors.Control;
            ultraTab7.ActiveAppearance = appearance53;
            appearance54.BackColor = System.Drawing.SystemColors.Control;
            ultraTab7.Appearance = appearance54;
            ultraTab7.TabPage = this.ultraTabPageControl14;
            ultraTab7.Text = "Formulários MDF-e";
            appearance55.BackColor = System.Drawing.SystemColors.Control;
            ultraTab5.ActiveAppearance = appearance55;
            ultraTab5.TabPage = this.ultraTabPageControl9;
            ultraTab5.Text = "Impressão";
            appearance56.BackColor = System.Drawing.SystemColors.Control;
            ultraTab4.ActiveAppearance = appearance56;
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "CNPJs";
            appearance62.BackColor = System.Drawing.SystemColors.Control;
            ultraTabNotReceivedDocuments.ActiveAppearance = appearance62;
            ultraTabNotReceivedDocuments.TabPage = this.ultraTabPageControl8;
            ultraTabNotReceivedDocuments.Text = "Config. Doc. não Recebido";
            appearance58.BackColor = System.Drawing.SystemColors.Control;
            ultraTab2.ActiveAppearance = appearance58;
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Conversão";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab7,
            ultraTab5,
            ultraTab4,
            ultraTabNotReceivedDocuments,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage3
            // 
            this.ultraTabSharedControlsPage3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage3.Name = "ultraTabSharedControlsPage3";
            this.ultraTabSharedControlsPage3.Size = new System.Drawing.Size(542, 164);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(405, 430);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(63, 23);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(474, 430);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(63, 23);
            this.btnSave.TabIndex = 16;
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
            this.chkReplaceSemicolon.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReplaceSemicolon.Location = new System.Drawing.Point(14, 180);
            this.chkReplaceSemicolon.Name = "chkReplaceSemicolon";
            this.chkReplaceSemicolon.Size = new System.Drawing.Size(339, 17);
            this.chkReplaceSemicolon.TabIndex = 11;
            this.chkReplaceSemicolon.Text = "Substituir ponto-e-vírgula \";\" por vírgula \",\" em integrações texto";
            this.chkReplaceSemicolon.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // toolTipManager
            // 
            this.toolTipManager.AutoPopDelay = 20000;
            this.toolTipManager.ContainingControl = this;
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
            this.cmbNomenclature.Location = new System.Drawing.Point(150, 102);
            this.cmbNomenclature.Name = "cmbNomenclature";
            this.cmbNomenclature.Size = new System.Drawing.Size(391, 22);
            this.cmbNomenclature.TabIndex = 7;
            this.cmbNomenclature.ValueMember = "Id";
            this.cmbNomenclature.Leave += new System.EventHandler(this.cmbNomenclature_Leave);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(14, 107);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel5.TabIndex = 95;
            this.ultraLabel5.Text = "Nomenclatura de arquivo:";
            // 
            // btnSelecJobCertificate
            // 
            this.btnSelecJobCertificate.Location = new System.Drawing.Point(456, 129);
            this.btnSelecJobCertificate.Name = "btnSelecJobCertificate";
            this.btnSelecJobCertificate.Size = new System.Drawing.Size(85, 21);
            this.btnSelecJobCertificate.TabIndex = 9;
            this.btnSelecJobCertificate.Text = "Localizar";
            this.btnSelecJobCertificate.Click += new System.EventHandler(this.btnSelecJobCertificate_Click);
            // 
            // txtCertificateName
            // 
            appearance48.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.Appearance = appearance48;
            this.txtCertificateName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCertificateName.Location = new System.Drawing.Point(150, 128);
            this.txtCertificateName.Name = "txtCertificateName";
            this.txtCertificateName.ReadOnly = true;
            this.txtCertificateName.Size = new System.Drawing.Size(298, 21);
            this.txtCertificateName.TabIndex = 8;
            // 
            // chxBlockDocumentsDuplicate
            // 
            this.chxBlockDocumentsDuplicate.AutoSize = true;
            this.chxBlockDocumentsDuplicate.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chxBlockDocumentsDuplicate.Location = new System.Drawing.Point(14, 200);
            this.chxBlockDocumentsDuplicate.Name = "chxBlockDocumentsDuplicate";
            this.chxBlockDocumentsDuplicate.Size = new System.Drawing.Size(189, 17);
            this.chxBlockDocumentsDuplicate.TabIndex = 12;
            this.chxBlockDocumentsDuplicate.Text = "Bloquear documentos duplicados";
            this.chxBlockDocumentsDuplicate.CheckedChanged += new System.EventHandler(this.chxBlockDocumentsDuplicate_CheckedChanged);
            // 
            // cmbAmbientKind
            // 
            this.cmbAmbientKind.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmbAmbientKind.Appearance = appearance4;
            this.cmbAmbientKind.CheckedListSettings.CheckStateMember = "";
            this.cmbAmbientKind.DataMember = "dtAmbientKinds";
            this.cmbAmbientKind.DataSource = this.dsTorrelioJob;
            this.cmbAmbientKind.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand4.ColHeadersVisible = false;
            ultraGridColumn7.Header.VisiblePosition = 0;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn7.Width = 8;
            ultraGridColumn8.Header.VisiblePosition = 1;
            ultraGridColumn8.Width = 50;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn7,
            ultraGridColumn8});
            ultraGridBand4.GroupHeadersVisible = false;
            ultraGridBand4.Header.Enabled = false;
            this.cmbAmbientKind.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.cmbAmbientKind.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbAmbientKind.DisplayMember = "Name";
            this.cmbAmbientKind.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbAmbientKind.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbAmbientKind.DropDownWidth = 146;
            this.cmbAmbientKind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbAmbientKind.LimitToList = true;
            this.cmbAmbientKind.Location = new System.Drawing.Point(150, 153);
            this.cmbAmbientKind.Name = "cmbAmbientKind";
            this.cmbAmbientKind.Size = new System.Drawing.Size(146, 22);
            this.cmbAmbientKind.TabIndex = 10;
            this.cmbAmbientKind.ValueMember = "Code";
            this.cmbAmbientKind.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel26
            // 
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(14, 158);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(96, 14);
            this.ultraLabel26.TabIndex = 112;
            this.ultraLabel26.Text = "Tipo de Ambiente:";
            // 
            // chkUtilizeManualDfe
            // 
            this.chkUtilizeManualDfe.AutoSize = true;
            this.chkUtilizeManualDfe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUtilizeManualDfe.Location = new System.Drawing.Point(14, 220);
            this.chkUtilizeManualDfe.Name = "chkUtilizeManualDfe";
            this.chkUtilizeManualDfe.Size = new System.Drawing.Size(166, 17);
            this.chkUtilizeManualDfe.TabIndex = 12;
            this.chkUtilizeManualDfe.Text = "Utilizar consulta DFe manual";
            this.chkUtilizeManualDfe.Visible = false;
            this.chkUtilizeManualDfe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // TORRELIOEntryMDFeJobDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 465);
            this.Controls.Add(this.cmbAmbientKind);
            this.Controls.Add(this.ultraLabel26);
            this.Controls.Add(this.chkUtilizeManualDfe);
            this.Controls.Add(this.chxBlockDocumentsDuplicate);
            this.Controls.Add(this.btnSelecJobCertificate);
            this.Controls.Add(this.txtCertificateName);
            this.Controls.Add(this.cmbNomenclature);
            this.Controls.Add(this.ultraLabel5);
            this.Controls.Add(this.chkReplaceSemicolon);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabControl);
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
            this.Name = "TORRELIOEntryMDFeJobDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TORRELIO-EntryMDFeJob";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TORRELIOEntryJobDialog_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtColdOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputEventsConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxInputConnection)).EndInit();
            this.groupBoxInputConnection.ResumeLayout(false);
            this.groupBoxInputConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConnection)).EndInit();
            this.ultraTabPageControl14.ResumeLayout(false);
            this.formPanelMDFe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxForm)).EndInit();
            this.groupBoxForm.ResumeLayout(false);
            this.groupBoxForm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormularyMDFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormularyLandscape)).EndInit();
            this.ultraTabPageControl9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelImpressao)).EndInit();
            this.panelImpressao.ResumeLayout(false);
            this.panelImpressao.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).EndInit();
            this.ultraGroupBox10.ResumeLayout(false);
            this.ultraGroupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDynDefinition)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.cnpjPanel.ResumeLayout(false);
            this.cnpjPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ultraTabPageControl8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).EndInit();
            this.ultraGroupBox9.ResumeLayout(false);
            this.ultraGroupBox9.PerformLayout();
            this.gboxDownloadDFe.ResumeLayout(false);
            this.gboxDownloadDFe.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateAuth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDFeConsultNotReceivedDocuments)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeCompactType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTorrelioJob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAutomaticFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularyCte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEventsConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeCompactType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAmbientKinds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNomenclature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeType)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkReplaceSemicolon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNomenclature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chxBlockDocumentsDuplicate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAmbientKind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUtilizeManualDfe)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
