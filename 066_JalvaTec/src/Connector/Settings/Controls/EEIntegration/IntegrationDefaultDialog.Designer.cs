namespace JalvaTec.Connector.Settings.Controls.EEIntegration {
	partial class IntegrationDefaultDialog {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtFormatType", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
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
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtTypeFile", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("type");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("description");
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
			Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEspecificationDestFile", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cnpj");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("get");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("repository");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("break");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntegrationDefaultDialog));
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtAdditionalRepositories", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("repository");
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			this.btnClose = new Infragistics.Win.Misc.UltraButton();
			this.btnSave = new Infragistics.Win.Misc.UltraButton();
			this.dsGeneralSettings = new System.Data.DataSet();
			this.dtTypeFile = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dtFormatType = new System.Data.DataTable();
			this.dataColumn5 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.dtEspecificationDestFile = new System.Data.DataTable();
			this.dataColumn11 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn7 = new System.Data.DataColumn();
			this.dtAdditionalRepositories = new System.Data.DataTable();
			this.dataColumn8 = new System.Data.DataColumn();
			this.dataColumn12 = new System.Data.DataColumn();
			this.dataColumn13 = new System.Data.DataColumn();
			this.dataColumn14 = new System.Data.DataColumn();
			this.cmbFormatType = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.ultraLabel48 = new Infragistics.Win.Misc.UltraLabel();
			this.chkDefaultIntegration = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
			this.txtRepositoryDefaultIntegration = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.cmbTypeFile = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.chkHaveDigVal = new System.Windows.Forms.CheckBox();
			this.chkRemoveTimeZone = new System.Windows.Forms.CheckBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ultraGroupBox11 = new Infragistics.Win.Misc.UltraGroupBox();
			this.txtFileNameFormatedConsNaoEnc = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtFileNameFormattedRecopi = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormatedDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtFileNameFormattedBol = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormatedConsDest = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtFileNameFormatedAuditorNFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormatedEPEC = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormattedADe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormattedProcEvent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormatedCancCut = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblCancCut = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormattedEvent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormatedError = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtFileNameFormatedRelated = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormatedPrint = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtFileNameFormatedDPEC = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormatedInut = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtFileNameFormatedCanc = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtFileNameFormatedEnv = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel55 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel25 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.especificationGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnAddAutomaticFields = new System.Windows.Forms.ToolStripButton();
			this.btnEditForm = new System.Windows.Forms.ToolStripButton();
			this.btnRemoveAutomaticFields = new System.Windows.Forms.ToolStripButton();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chkReturnPix = new System.Windows.Forms.CheckBox();
			this.chkReturnRecopi = new System.Windows.Forms.CheckBox();
			this.chkReturnBol = new System.Windows.Forms.CheckBox();
			this.chkReturnConsNaoEnc = new System.Windows.Forms.CheckBox();
			this.chkReturnDFe = new System.Windows.Forms.CheckBox();
			this.chkReturnAuditorNFe = new System.Windows.Forms.CheckBox();
			this.chkReturnConsDest = new System.Windows.Forms.CheckBox();
			this.chkReturnEPEC = new System.Windows.Forms.CheckBox();
			this.chkReturnCancCut = new System.Windows.Forms.CheckBox();
			this.chkReturnADe = new System.Windows.Forms.CheckBox();
			this.chkReturnProcEvent = new System.Windows.Forms.CheckBox();
			this.chkReturnEvent = new System.Windows.Forms.CheckBox();
			this.chkReturnError = new System.Windows.Forms.CheckBox();
			this.chkReturnRelated = new System.Windows.Forms.CheckBox();
			this.chkReturnDPEC = new System.Windows.Forms.CheckBox();
			this.chkReturnPrint = new System.Windows.Forms.CheckBox();
			this.chkReturnNullify = new System.Windows.Forms.CheckBox();
			this.chkReturnCanc = new System.Windows.Forms.CheckBox();
			this.chkReturnSend = new System.Windows.Forms.CheckBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.gridRepositories = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.btnAddRepository = new System.Windows.Forms.ToolStripButton();
			this.btnEditRepository = new System.Windows.Forms.ToolStripButton();
			this.btnDeleteRepository = new System.Windows.Forms.ToolStripButton();
			this.chkHyphenSeparator = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.btnValidateRepository = new Infragistics.Win.Misc.UltraButton();
			this.pnlSVCNFe = new System.Windows.Forms.Panel();
			this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
			this.rbIntegrationTypeSchemaErrorsText = new System.Windows.Forms.RadioButton();
			this.rbIntegrationTypeSchemaErrorsXml = new System.Windows.Forms.RadioButton();
			this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFileNameFormattedPix = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			((System.ComponentModel.ISupportInitialize)(this.dsGeneralSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtTypeFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtFormatType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtEspecificationDestFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtAdditionalRepositories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbFormatType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDefaultIntegration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRepositoryDefaultIntegration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTypeFile)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).BeginInit();
			this.ultraGroupBox11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedConsNaoEnc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedRecopi)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedDFe)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedBol)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedConsDest)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedAuditorNFe)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedEPEC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedADe)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedProcEvent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedCancCut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedEvent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedError)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedRelated)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedPrint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedDPEC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedInut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedCanc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedEnv)).BeginInit();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.especificationGrid)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRepositories)).BeginInit();
			this.toolStrip2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenSeparator)).BeginInit();
			this.pnlSVCNFe.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedPix)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(467, 573);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 12;
			this.btnClose.Text = "Fechar";
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(548, 573);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 13;
			this.btnSave.Text = "Gravar";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// dsGeneralSettings
			// 
			this.dsGeneralSettings.DataSetName = "NewDataSet";
			this.dsGeneralSettings.Tables.AddRange(new System.Data.DataTable[] {
            this.dtTypeFile,
            this.dtFormatType,
            this.dtEspecificationDestFile,
            this.dtAdditionalRepositories});
			// 
			// dtTypeFile
			// 
			this.dtTypeFile.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
			this.dtTypeFile.TableName = "dtTypeFile";
			// 
			// dataColumn1
			// 
			this.dataColumn1.Caption = "Tipo de arquivo";
			this.dataColumn1.ColumnName = "type";
			// 
			// dataColumn2
			// 
			this.dataColumn2.Caption = "Descrição";
			this.dataColumn2.ColumnName = "description";
			// 
			// dtFormatType
			// 
			this.dtFormatType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5,
            this.dataColumn6});
			this.dtFormatType.TableName = "dtFormatType";
			// 
			// dataColumn5
			// 
			this.dataColumn5.Caption = "Id";
			this.dataColumn5.ColumnName = "id";
			// 
			// dataColumn6
			// 
			this.dataColumn6.Caption = "Nome";
			this.dataColumn6.ColumnName = "name";
			// 
			// dtEspecificationDestFile
			// 
			this.dtEspecificationDestFile.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn11,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn7});
			this.dtEspecificationDestFile.TableName = "dtEspecificationDestFile";
			// 
			// dataColumn11
			// 
			this.dataColumn11.Caption = "CNPJ";
			this.dataColumn11.ColumnName = "cnpj";
			// 
			// dataColumn3
			// 
			this.dataColumn3.Caption = "Busca";
			this.dataColumn3.ColumnName = "get";
			// 
			// dataColumn4
			// 
			this.dataColumn4.Caption = "Repositório";
			this.dataColumn4.ColumnName = "repository";
			// 
			// dataColumn7
			// 
			this.dataColumn7.Caption = "Quebrar por série";
			this.dataColumn7.ColumnName = "break";
			// 
			// dtAdditionalRepositories
			// 
			this.dtAdditionalRepositories.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn8});
			this.dtAdditionalRepositories.TableName = "dtAdditionalRepositories";
			// 
			// dataColumn8
			// 
			this.dataColumn8.Caption = "Caminho";
			this.dataColumn8.ColumnName = "repository";
			// 
			// dataColumn12
			// 
			this.dataColumn12.Caption = "Busca";
			this.dataColumn12.ColumnName = "get";
			// 
			// dataColumn13
			// 
			this.dataColumn13.Caption = "Repositório";
			this.dataColumn13.ColumnName = "repository";
			// 
			// dataColumn14
			// 
			this.dataColumn14.Caption = "Quebrar por série";
			this.dataColumn14.ColumnName = "break";
			// 
			// cmbFormatType
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.cmbFormatType.Appearance = appearance1;
			this.cmbFormatType.CheckedListSettings.CheckStateMember = "";
			this.cmbFormatType.DataMember = "dtFormatType";
			this.cmbFormatType.DataSource = this.dsGeneralSettings;
			appearance2.BackColor = System.Drawing.Color.White;
			appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.cmbFormatType.DisplayLayout.Appearance = appearance2;
			this.cmbFormatType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Hidden = true;
			ultraGridColumn1.Width = 48;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 121;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
			this.cmbFormatType.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.cmbFormatType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.cmbFormatType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance3.BorderColor = System.Drawing.SystemColors.Window;
			this.cmbFormatType.DisplayLayout.GroupByBox.Appearance = appearance3;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cmbFormatType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
			this.cmbFormatType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance5.BackColor2 = System.Drawing.SystemColors.Control;
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cmbFormatType.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
			this.cmbFormatType.DisplayLayout.MaxColScrollRegions = 1;
			this.cmbFormatType.DisplayLayout.MaxRowScrollRegions = 1;
			appearance6.BackColor = System.Drawing.SystemColors.Window;
			appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmbFormatType.DisplayLayout.Override.ActiveCellAppearance = appearance6;
			appearance7.BackColor = System.Drawing.SystemColors.Highlight;
			appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.cmbFormatType.DisplayLayout.Override.ActiveRowAppearance = appearance7;
			this.cmbFormatType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.cmbFormatType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance8.BackColor = System.Drawing.SystemColors.Window;
			this.cmbFormatType.DisplayLayout.Override.CardAreaAppearance = appearance8;
			appearance9.BorderColor = System.Drawing.Color.Silver;
			appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.cmbFormatType.DisplayLayout.Override.CellAppearance = appearance9;
			this.cmbFormatType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
			this.cmbFormatType.DisplayLayout.Override.CellPadding = 0;
			appearance10.BackColor = System.Drawing.SystemColors.Control;
			appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance10.BorderColor = System.Drawing.SystemColors.Window;
			this.cmbFormatType.DisplayLayout.Override.GroupByRowAppearance = appearance10;
			appearance11.TextHAlignAsString = "Left";
			this.cmbFormatType.DisplayLayout.Override.HeaderAppearance = appearance11;
			this.cmbFormatType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.cmbFormatType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance12.BackColor = System.Drawing.SystemColors.Window;
			appearance12.BorderColor = System.Drawing.Color.Silver;
			this.cmbFormatType.DisplayLayout.Override.RowAppearance = appearance12;
			this.cmbFormatType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
			this.cmbFormatType.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
			this.cmbFormatType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.cmbFormatType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.cmbFormatType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.cmbFormatType.DisplayMember = "name";
			this.cmbFormatType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.cmbFormatType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.cmbFormatType.Location = new System.Drawing.Point(487, 95);
			this.cmbFormatType.Name = "cmbFormatType";
			this.cmbFormatType.Size = new System.Drawing.Size(140, 22);
			this.cmbFormatType.TabIndex = 4;
			this.cmbFormatType.ValueMember = "id";
			this.cmbFormatType.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel48
			// 
			this.ultraLabel48.AutoSize = true;
			this.ultraLabel48.Location = new System.Drawing.Point(376, 100);
			this.ultraLabel48.Name = "ultraLabel48";
			this.ultraLabel48.Size = new System.Drawing.Size(105, 14);
			this.ultraLabel48.TabIndex = 63;
			this.ultraLabel48.Text = "Formato de arquivo:";
			// 
			// chkDefaultIntegration
			// 
			this.chkDefaultIntegration.AutoSize = true;
			this.chkDefaultIntegration.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
			this.chkDefaultIntegration.Location = new System.Drawing.Point(276, 136);
			this.chkDefaultIntegration.Name = "chkDefaultIntegration";
			this.chkDefaultIntegration.Size = new System.Drawing.Size(318, 17);
			this.chkDefaultIntegration.TabIndex = 7;
			this.chkDefaultIntegration.Text = "Habilitar opção de gravar arquivos em hierarquia de pastas";
			this.chkDefaultIntegration.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel22
			// 
			this.ultraLabel22.AutoSize = true;
			this.ultraLabel22.Location = new System.Drawing.Point(12, 100);
			this.ultraLabel22.Name = "ultraLabel22";
			this.ultraLabel22.Size = new System.Drawing.Size(85, 14);
			this.ultraLabel22.TabIndex = 60;
			this.ultraLabel22.Text = "Tipo de arquivo:";
			// 
			// ultraButton2
			// 
			this.ultraButton2.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.ultraButton2.Location = new System.Drawing.Point(553, 68);
			this.ultraButton2.Name = "ultraButton2";
			this.ultraButton2.Size = new System.Drawing.Size(74, 21);
			this.ultraButton2.TabIndex = 2;
			this.ultraButton2.Text = "...";
			this.ultraButton2.Click += new System.EventHandler(this.ultraButton2_Click);
			// 
			// txtRepositoryDefaultIntegration
			// 
			appearance14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtRepositoryDefaultIntegration.Appearance = appearance14;
			this.txtRepositoryDefaultIntegration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtRepositoryDefaultIntegration.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtRepositoryDefaultIntegration.Location = new System.Drawing.Point(126, 68);
			this.txtRepositoryDefaultIntegration.Name = "txtRepositoryDefaultIntegration";
			this.txtRepositoryDefaultIntegration.Size = new System.Drawing.Size(407, 21);
			this.txtRepositoryDefaultIntegration.TabIndex = 1;
			this.txtRepositoryDefaultIntegration.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel20
			// 
			this.ultraLabel20.AutoSize = true;
			this.ultraLabel20.Location = new System.Drawing.Point(14, 71);
			this.ultraLabel20.Name = "ultraLabel20";
			this.ultraLabel20.Size = new System.Drawing.Size(103, 14);
			this.ultraLabel20.TabIndex = 57;
			this.ultraLabel20.Text = "Repositório padrão:";
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.SelectedPath = "C:\\TORRELIOTemp\\JalvaTec\\Sapiens";
			// 
			// txtName
			// 
			appearance15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtName.Appearance = appearance15;
			this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtName.Location = new System.Drawing.Point(126, 39);
			this.txtName.MaxLength = 500;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(501, 21);
			this.txtName.TabIndex = 0;
			this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// txtId
			// 
			appearance16.BackColor = System.Drawing.Color.DarkSeaGreen;
			appearance16.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
			appearance16.ForeColorDisabled = System.Drawing.Color.White;
			appearance16.TextHAlignAsString = "Right";
			appearance16.TextVAlignAsString = "Middle";
			this.txtId.Appearance = appearance16;
			this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
			this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtId.Enabled = false;
			this.txtId.Location = new System.Drawing.Point(126, 12);
			this.txtId.Name = "txtId";
			this.txtId.ReadOnly = true;
			this.txtId.Size = new System.Drawing.Size(118, 21);
			this.txtId.TabIndex = 70;
			this.txtId.TabStop = false;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(14, 42);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
			this.ultraLabel2.TabIndex = 69;
			this.ultraLabel2.Text = "Nome:";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(14, 15);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
			this.ultraLabel1.TabIndex = 68;
			this.ultraLabel1.Text = "Id:";
			// 
			// cmbTypeFile
			// 
			appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.cmbTypeFile.Appearance = appearance17;
			this.cmbTypeFile.CheckedListSettings.CheckStateMember = "";
			this.cmbTypeFile.DataMember = "dtTypeFile";
			this.cmbTypeFile.DataSource = this.dsGeneralSettings;
			appearance18.BackColor = System.Drawing.Color.White;
			appearance18.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.cmbTypeFile.DisplayLayout.Appearance = appearance18;
			this.cmbTypeFile.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridColumn3.Hidden = true;
			ultraGridColumn3.Width = 50;
			ultraGridColumn4.Header.VisiblePosition = 1;
			ultraGridColumn4.Width = 123;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
			this.cmbTypeFile.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.cmbTypeFile.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.cmbTypeFile.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance19.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance19.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance19.BorderColor = System.Drawing.SystemColors.Window;
			this.cmbTypeFile.DisplayLayout.GroupByBox.Appearance = appearance19;
			appearance20.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cmbTypeFile.DisplayLayout.GroupByBox.BandLabelAppearance = appearance20;
			this.cmbTypeFile.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance21.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance21.BackColor2 = System.Drawing.SystemColors.Control;
			appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance21.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cmbTypeFile.DisplayLayout.GroupByBox.PromptAppearance = appearance21;
			this.cmbTypeFile.DisplayLayout.MaxColScrollRegions = 1;
			this.cmbTypeFile.DisplayLayout.MaxRowScrollRegions = 1;
			appearance22.BackColor = System.Drawing.SystemColors.Window;
			appearance22.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmbTypeFile.DisplayLayout.Override.ActiveCellAppearance = appearance22;
			appearance23.BackColor = System.Drawing.SystemColors.Highlight;
			appearance23.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.cmbTypeFile.DisplayLayout.Override.ActiveRowAppearance = appearance23;
			this.cmbTypeFile.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.cmbTypeFile.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance24.BackColor = System.Drawing.SystemColors.Window;
			this.cmbTypeFile.DisplayLayout.Override.CardAreaAppearance = appearance24;
			appearance25.BorderColor = System.Drawing.Color.Silver;
			appearance25.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.cmbTypeFile.DisplayLayout.Override.CellAppearance = appearance25;
			this.cmbTypeFile.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
			this.cmbTypeFile.DisplayLayout.Override.CellPadding = 0;
			appearance26.BackColor = System.Drawing.SystemColors.Control;
			appearance26.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance26.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance26.BorderColor = System.Drawing.SystemColors.Window;
			this.cmbTypeFile.DisplayLayout.Override.GroupByRowAppearance = appearance26;
			appearance27.TextHAlignAsString = "Left";
			this.cmbTypeFile.DisplayLayout.Override.HeaderAppearance = appearance27;
			this.cmbTypeFile.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.cmbTypeFile.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance28.BackColor = System.Drawing.SystemColors.Window;
			appearance28.BorderColor = System.Drawing.Color.Silver;
			this.cmbTypeFile.DisplayLayout.Override.RowAppearance = appearance28;
			this.cmbTypeFile.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance29.BackColor = System.Drawing.SystemColors.ControlLight;
			this.cmbTypeFile.DisplayLayout.Override.TemplateAddRowAppearance = appearance29;
			this.cmbTypeFile.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.cmbTypeFile.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.cmbTypeFile.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.cmbTypeFile.DisplayMember = "description";
			this.cmbTypeFile.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.cmbTypeFile.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.cmbTypeFile.Location = new System.Drawing.Point(126, 95);
			this.cmbTypeFile.Name = "cmbTypeFile";
			this.cmbTypeFile.Size = new System.Drawing.Size(142, 22);
			this.cmbTypeFile.TabIndex = 3;
			this.cmbTypeFile.ValueMember = "type";
			this.cmbTypeFile.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkHaveDigVal
			// 
			this.chkHaveDigVal.AutoSize = true;
			this.chkHaveDigVal.Checked = true;
			this.chkHaveDigVal.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkHaveDigVal.Location = new System.Drawing.Point(14, 136);
			this.chkHaveDigVal.Name = "chkHaveDigVal";
			this.chkHaveDigVal.Size = new System.Drawing.Size(121, 17);
			this.chkHaveDigVal.TabIndex = 6;
			this.chkHaveDigVal.Text = "Incluir código digVal";
			this.chkHaveDigVal.UseVisualStyleBackColor = true;
			this.chkHaveDigVal.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkRemoveTimeZone
			// 
			this.chkRemoveTimeZone.AutoSize = true;
			this.chkRemoveTimeZone.Location = new System.Drawing.Point(14, 159);
			this.chkRemoveTimeZone.Name = "chkRemoveTimeZone";
			this.chkRemoveTimeZone.Size = new System.Drawing.Size(249, 17);
			this.chkRemoveTimeZone.TabIndex = 8;
			this.chkRemoveTimeZone.Text = "Remover time zone dos campos de data e hora";
			this.chkRemoveTimeZone.UseVisualStyleBackColor = true;
			this.chkRemoveTimeZone.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(9, 226);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(618, 336);
			this.tabControl1.TabIndex = 10;
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.panel1);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(610, 310);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "Nomenclaturas";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.ultraGroupBox11);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(610, 310);
			this.panel1.TabIndex = 0;
			// 
			// ultraGroupBox11
			// 
			this.ultraGroupBox11.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Standard;
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedConsNaoEnc);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormattedRecopi);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel13);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel15);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedDFe);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormattedPix);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormattedBol);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel12);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel17);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel14);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedConsDest);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedAuditorNFe);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel11);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedEPEC);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel10);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel9);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormattedADe);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel8);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormattedProcEvent);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel7);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedCancCut);
			this.ultraGroupBox11.Controls.Add(this.lblCancCut);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormattedEvent);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel6);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedError);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedRelated);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel4);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedPrint);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedDPEC);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel3);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel5);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedInut);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedCanc);
			this.ultraGroupBox11.Controls.Add(this.txtFileNameFormatedEnv);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel55);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel25);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel23);
			this.ultraGroupBox11.Controls.Add(this.ultraLabel24);
			this.ultraGroupBox11.Location = new System.Drawing.Point(5, 5);
			this.ultraGroupBox11.Name = "ultraGroupBox11";
			this.ultraGroupBox11.Size = new System.Drawing.Size(589, 302);
			this.ultraGroupBox11.TabIndex = 72;
			this.ultraGroupBox11.Text = "Formatação do nome do arquivo";
			// 
			// txtFileNameFormatedConsNaoEnc
			// 
			appearance30.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedConsNaoEnc.Appearance = appearance30;
			this.txtFileNameFormatedConsNaoEnc.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedConsNaoEnc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedConsNaoEnc.Location = new System.Drawing.Point(451, 208);
			this.txtFileNameFormatedConsNaoEnc.Name = "txtFileNameFormatedConsNaoEnc";
			this.txtFileNameFormatedConsNaoEnc.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedConsNaoEnc.TabIndex = 15;
			this.txtFileNameFormatedConsNaoEnc.Text = "{data}_{hora}_consNaoEnc";
			this.txtFileNameFormatedConsNaoEnc.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// txtFileNameFormattedRecopi
			// 
			appearance31.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedRecopi.Appearance = appearance31;
			this.txtFileNameFormattedRecopi.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedRecopi.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormattedRecopi.Location = new System.Drawing.Point(452, 236);
			this.txtFileNameFormattedRecopi.Name = "txtFileNameFormattedRecopi";
			this.txtFileNameFormattedRecopi.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormattedRecopi.TabIndex = 17;
			this.txtFileNameFormattedRecopi.Text = "{idInterno}_{data}_{hora}_recopi";
			this.txtFileNameFormattedRecopi.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel13
			// 
			this.ultraLabel13.Location = new System.Drawing.Point(311, 205);
			this.ultraLabel13.Name = "ultraLabel13";
			this.ultraLabel13.Size = new System.Drawing.Size(135, 28);
			this.ultraLabel13.TabIndex = 88;
			this.ultraLabel13.Text = "Retorno da consulta de doc não encerrados:";
			// 
			// ultraLabel15
			// 
			this.ultraLabel15.AutoSize = true;
			this.ultraLabel15.Location = new System.Drawing.Point(312, 240);
			this.ultraLabel15.Name = "ultraLabel15";
			this.ultraLabel15.Size = new System.Drawing.Size(110, 14);
			this.ultraLabel15.TabIndex = 90;
			this.ultraLabel15.Text = "Retorno do RECOPI:";
			// 
			// txtFileNameFormatedDFe
			// 
			appearance32.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedDFe.Appearance = appearance32;
			this.txtFileNameFormatedDFe.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedDFe.Location = new System.Drawing.Point(168, 208);
			this.txtFileNameFormatedDFe.Name = "txtFileNameFormatedDFe";
			this.txtFileNameFormatedDFe.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedDFe.TabIndex = 14;
			this.txtFileNameFormatedDFe.Text = "{data}_{hora}_DFe";
			this.txtFileNameFormatedDFe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// txtFileNameFormattedBol
			// 
			appearance33.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedBol.Appearance = appearance33;
			this.txtFileNameFormattedBol.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedBol.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormattedBol.Location = new System.Drawing.Point(169, 236);
			this.txtFileNameFormattedBol.Name = "txtFileNameFormattedBol";
			this.txtFileNameFormattedBol.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormattedBol.TabIndex = 16;
			this.txtFileNameFormattedBol.Text = "{chave}_{data}_{hora}_bol";
			this.txtFileNameFormattedBol.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel12
			// 
			this.ultraLabel12.AutoSize = true;
			this.ultraLabel12.Location = new System.Drawing.Point(4, 212);
			this.ultraLabel12.Name = "ultraLabel12";
			this.ultraLabel12.Size = new System.Drawing.Size(148, 14);
			this.ultraLabel12.TabIndex = 86;
			this.ultraLabel12.Text = "Retorno da distribuição DFe:";
			// 
			// ultraLabel14
			// 
			this.ultraLabel14.AutoSize = true;
			this.ultraLabel14.Location = new System.Drawing.Point(5, 240);
			this.ultraLabel14.Name = "ultraLabel14";
			this.ultraLabel14.Size = new System.Drawing.Size(97, 14);
			this.ultraLabel14.TabIndex = 88;
			this.ultraLabel14.Text = "Retorno de boleto:";
			// 
			// txtFileNameFormatedConsDest
			// 
			appearance34.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedConsDest.Appearance = appearance34;
			this.txtFileNameFormatedConsDest.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedConsDest.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedConsDest.Location = new System.Drawing.Point(168, 181);
			this.txtFileNameFormatedConsDest.Name = "txtFileNameFormatedConsDest";
			this.txtFileNameFormatedConsDest.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedConsDest.TabIndex = 12;
			this.txtFileNameFormatedConsDest.Text = "{data}_{hora}_consDest";
			this.txtFileNameFormatedConsDest.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// txtFileNameFormatedAuditorNFe
			// 
			appearance35.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedAuditorNFe.Appearance = appearance35;
			this.txtFileNameFormatedAuditorNFe.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedAuditorNFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedAuditorNFe.Location = new System.Drawing.Point(451, 182);
			this.txtFileNameFormatedAuditorNFe.Name = "txtFileNameFormatedAuditorNFe";
			this.txtFileNameFormatedAuditorNFe.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedAuditorNFe.TabIndex = 13;
			this.txtFileNameFormatedAuditorNFe.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedAuditorNFe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel11
			// 
			this.ultraLabel11.AutoSize = true;
			this.ultraLabel11.Location = new System.Drawing.Point(311, 185);
			this.ultraLabel11.Name = "ultraLabel11";
			this.ultraLabel11.Size = new System.Drawing.Size(114, 14);
			this.ultraLabel11.TabIndex = 80;
			this.ultraLabel11.Text = "Retorno auditor NF-e:";
			// 
			// txtFileNameFormatedEPEC
			// 
			appearance36.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedEPEC.Appearance = appearance36;
			this.txtFileNameFormatedEPEC.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedEPEC.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedEPEC.Location = new System.Drawing.Point(451, 155);
			this.txtFileNameFormatedEPEC.Name = "txtFileNameFormatedEPEC";
			this.txtFileNameFormatedEPEC.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedEPEC.TabIndex = 11;
			this.txtFileNameFormatedEPEC.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedEPEC.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel10
			// 
			this.ultraLabel10.AutoSize = true;
			this.ultraLabel10.Location = new System.Drawing.Point(5, 185);
			this.ultraLabel10.Name = "ultraLabel10";
			this.ultraLabel10.Size = new System.Drawing.Size(149, 14);
			this.ultraLabel10.TabIndex = 82;
			this.ultraLabel10.Text = "Retorno da consulta de dest:";
			// 
			// ultraLabel9
			// 
			this.ultraLabel9.AutoSize = true;
			this.ultraLabel9.Location = new System.Drawing.Point(311, 159);
			this.ultraLabel9.Name = "ultraLabel9";
			this.ultraLabel9.Size = new System.Drawing.Size(97, 14);
			this.ultraLabel9.TabIndex = 80;
			this.ultraLabel9.Text = "Retorno do EPEC:";
			// 
			// txtFileNameFormattedADe
			// 
			appearance37.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedADe.Appearance = appearance37;
			this.txtFileNameFormattedADe.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedADe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormattedADe.Location = new System.Drawing.Point(451, 128);
			this.txtFileNameFormattedADe.Name = "txtFileNameFormattedADe";
			this.txtFileNameFormattedADe.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormattedADe.TabIndex = 9;
			this.txtFileNameFormattedADe.Text = "{chave}_{data}_{hora}_ade";
			this.txtFileNameFormattedADe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel8
			// 
			this.ultraLabel8.AutoSize = true;
			this.ultraLabel8.Location = new System.Drawing.Point(311, 132);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new System.Drawing.Size(76, 14);
			this.ultraLabel8.TabIndex = 78;
			this.ultraLabel8.Text = "Retorno AD-e:";
			// 
			// txtFileNameFormattedProcEvent
			// 
			appearance38.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedProcEvent.Appearance = appearance38;
			this.txtFileNameFormattedProcEvent.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedProcEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormattedProcEvent.Location = new System.Drawing.Point(168, 128);
			this.txtFileNameFormattedProcEvent.Name = "txtFileNameFormattedProcEvent";
			this.txtFileNameFormattedProcEvent.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormattedProcEvent.TabIndex = 8;
			this.txtFileNameFormattedProcEvent.Text = "{chave}_{tpEvento}_{data}_{hora}_procevt";
			this.txtFileNameFormattedProcEvent.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel7
			// 
			this.ultraLabel7.AutoSize = true;
			this.ultraLabel7.Location = new System.Drawing.Point(4, 132);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(124, 14);
			this.ultraLabel7.TabIndex = 76;
			this.ultraLabel7.Text = "Retorno de procEvento:";
			// 
			// txtFileNameFormatedCancCut
			// 
			appearance39.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedCancCut.Appearance = appearance39;
			this.txtFileNameFormatedCancCut.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedCancCut.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedCancCut.Location = new System.Drawing.Point(168, 155);
			this.txtFileNameFormatedCancCut.Name = "txtFileNameFormatedCancCut";
			this.txtFileNameFormatedCancCut.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedCancCut.TabIndex = 10;
			this.txtFileNameFormatedCancCut.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedCancCut.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// lblCancCut
			// 
			this.lblCancCut.AutoSize = true;
			this.lblCancCut.Location = new System.Drawing.Point(4, 158);
			this.lblCancCut.Name = "lblCancCut";
			this.lblCancCut.Size = new System.Drawing.Size(131, 14);
			this.lblCancCut.TabIndex = 73;
			this.lblCancCut.Text = "Cancelamento Reduzido:";
			// 
			// txtFileNameFormattedEvent
			// 
			appearance40.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedEvent.Appearance = appearance40;
			this.txtFileNameFormattedEvent.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormattedEvent.Location = new System.Drawing.Point(451, 101);
			this.txtFileNameFormattedEvent.Name = "txtFileNameFormattedEvent";
			this.txtFileNameFormattedEvent.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormattedEvent.TabIndex = 7;
			this.txtFileNameFormattedEvent.Text = "{chave}_{tpEvento}_{data}_{hora}_evt";
			this.txtFileNameFormattedEvent.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel6
			// 
			this.ultraLabel6.AutoSize = true;
			this.ultraLabel6.Location = new System.Drawing.Point(311, 104);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(100, 14);
			this.ultraLabel6.TabIndex = 74;
			this.ultraLabel6.Text = "Retorno de evento:";
			// 
			// txtFileNameFormatedError
			// 
			appearance41.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedError.Appearance = appearance41;
			this.txtFileNameFormatedError.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedError.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedError.Location = new System.Drawing.Point(168, 101);
			this.txtFileNameFormatedError.Name = "txtFileNameFormatedError";
			this.txtFileNameFormatedError.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedError.TabIndex = 6;
			this.txtFileNameFormatedError.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedError.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// txtFileNameFormatedRelated
			// 
			appearance42.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedRelated.Appearance = appearance42;
			this.txtFileNameFormatedRelated.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedRelated.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedRelated.Location = new System.Drawing.Point(451, 74);
			this.txtFileNameFormatedRelated.Name = "txtFileNameFormatedRelated";
			this.txtFileNameFormatedRelated.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedRelated.TabIndex = 5;
			this.txtFileNameFormatedRelated.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedRelated.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.AutoSize = true;
			this.ultraLabel4.Location = new System.Drawing.Point(4, 104);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(92, 14);
			this.ultraLabel4.TabIndex = 47;
			this.ultraLabel4.Text = "Retorno de erros:";
			// 
			// txtFileNameFormatedPrint
			// 
			appearance43.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedPrint.Appearance = appearance43;
			this.txtFileNameFormatedPrint.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedPrint.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedPrint.Location = new System.Drawing.Point(451, 47);
			this.txtFileNameFormatedPrint.Name = "txtFileNameFormatedPrint";
			this.txtFileNameFormatedPrint.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedPrint.TabIndex = 3;
			this.txtFileNameFormatedPrint.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedPrint.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// txtFileNameFormatedDPEC
			// 
			appearance44.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedDPEC.Appearance = appearance44;
			this.txtFileNameFormatedDPEC.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedDPEC.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedDPEC.Location = new System.Drawing.Point(168, 74);
			this.txtFileNameFormatedDPEC.Name = "txtFileNameFormatedDPEC";
			this.txtFileNameFormatedDPEC.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedDPEC.TabIndex = 4;
			this.txtFileNameFormatedDPEC.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedDPEC.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.AutoSize = true;
			this.ultraLabel3.Location = new System.Drawing.Point(4, 77);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(98, 14);
			this.ultraLabel3.TabIndex = 47;
			this.ultraLabel3.Text = "Retorno do DPEC:";
			// 
			// ultraLabel5
			// 
			this.ultraLabel5.AutoSize = true;
			this.ultraLabel5.Location = new System.Drawing.Point(311, 77);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(144, 14);
			this.ultraLabel5.TabIndex = 72;
			this.ultraLabel5.Text = "Retorno de relacionamento:";
			// 
			// txtFileNameFormatedInut
			// 
			appearance45.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedInut.Appearance = appearance45;
			this.txtFileNameFormatedInut.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedInut.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedInut.Location = new System.Drawing.Point(168, 47);
			this.txtFileNameFormatedInut.Name = "txtFileNameFormatedInut";
			this.txtFileNameFormatedInut.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedInut.TabIndex = 2;
			this.txtFileNameFormatedInut.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedInut.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// txtFileNameFormatedCanc
			// 
			appearance46.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedCanc.Appearance = appearance46;
			this.txtFileNameFormatedCanc.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedCanc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedCanc.Location = new System.Drawing.Point(451, 20);
			this.txtFileNameFormatedCanc.Name = "txtFileNameFormatedCanc";
			this.txtFileNameFormatedCanc.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedCanc.TabIndex = 1;
			this.txtFileNameFormatedCanc.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedCanc.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// txtFileNameFormatedEnv
			// 
			appearance47.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedEnv.Appearance = appearance47;
			this.txtFileNameFormatedEnv.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormatedEnv.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormatedEnv.Location = new System.Drawing.Point(168, 20);
			this.txtFileNameFormatedEnv.Name = "txtFileNameFormatedEnv";
			this.txtFileNameFormatedEnv.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormatedEnv.TabIndex = 0;
			this.txtFileNameFormatedEnv.Text = "{chave}{data}{hora}";
			this.txtFileNameFormatedEnv.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel55
			// 
			this.ultraLabel55.AutoSize = true;
			this.ultraLabel55.Location = new System.Drawing.Point(310, 50);
			this.ultraLabel55.Name = "ultraLabel55";
			this.ultraLabel55.Size = new System.Drawing.Size(119, 14);
			this.ultraLabel55.TabIndex = 45;
			this.ultraLabel55.Text = "Retorno da impressão:";
			// 
			// ultraLabel25
			// 
			this.ultraLabel25.AutoSize = true;
			this.ultraLabel25.Location = new System.Drawing.Point(4, 50);
			this.ultraLabel25.Name = "ultraLabel25";
			this.ultraLabel25.Size = new System.Drawing.Size(123, 14);
			this.ultraLabel25.TabIndex = 43;
			this.ultraLabel25.Text = "Retorno da inutilização:";
			// 
			// ultraLabel23
			// 
			this.ultraLabel23.AutoSize = true;
			this.ultraLabel23.Location = new System.Drawing.Point(5, 23);
			this.ultraLabel23.Name = "ultraLabel23";
			this.ultraLabel23.Size = new System.Drawing.Size(93, 14);
			this.ultraLabel23.TabIndex = 40;
			this.ultraLabel23.Text = "Retorno do envio:";
			// 
			// ultraLabel24
			// 
			this.ultraLabel24.AutoSize = true;
			this.ultraLabel24.Location = new System.Drawing.Point(309, 23);
			this.ultraLabel24.Name = "ultraLabel24";
			this.ultraLabel24.Size = new System.Drawing.Size(137, 14);
			this.ultraLabel24.TabIndex = 42;
			this.ultraLabel24.Text = "Retorno do cancelamento:";
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.especificationGrid);
			this.tabPage1.Controls.Add(this.toolStrip1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(610, 310);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Especificação para o destino do arquivo";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// especificationGrid
			// 
			this.especificationGrid.DataMember = "dtEspecificationDestFile";
			this.especificationGrid.DataSource = this.dsGeneralSettings;
			this.especificationGrid.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
			this.especificationGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridColumn5.Width = 120;
			ultraGridColumn6.Header.VisiblePosition = 1;
			ultraGridColumn7.Header.VisiblePosition = 2;
			ultraGridColumn8.Header.VisiblePosition = 3;
			ultraGridBand3.AddButtonCaption = "Campos automáticos";
			ultraGridBand3.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
			ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8});
			this.especificationGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.especificationGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.especificationGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
			this.especificationGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
			this.especificationGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.especificationGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.especificationGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.especificationGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.especificationGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.especificationGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.especificationGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
			this.especificationGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.especificationGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.especificationGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.especificationGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.especificationGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.especificationGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.especificationGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.especificationGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.especificationGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.especificationGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.especificationGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.especificationGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.especificationGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.especificationGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.especificationGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.especificationGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.especificationGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.especificationGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.especificationGrid.Location = new System.Drawing.Point(3, 28);
			this.especificationGrid.Name = "especificationGrid";
			this.especificationGrid.Size = new System.Drawing.Size(604, 279);
			this.especificationGrid.TabIndex = 5;
			this.especificationGrid.Text = "ultraGrid1";
			this.especificationGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.especificationGrid_AfterSelectChange);
			this.especificationGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.especificationGrid_DoubleClickRow);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAutomaticFields,
            this.btnEditForm,
            this.btnRemoveAutomaticFields});
			this.toolStrip1.Location = new System.Drawing.Point(3, 3);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(604, 25);
			this.toolStrip1.TabIndex = 6;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnAddAutomaticFields
			// 
			this.btnAddAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAddAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAutomaticFields.Image")));
			this.btnAddAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAddAutomaticFields.Name = "btnAddAutomaticFields";
			this.btnAddAutomaticFields.Size = new System.Drawing.Size(23, 22);
			this.btnAddAutomaticFields.Text = "Adicionar";
			this.btnAddAutomaticFields.ToolTipText = "Adicionar";
			this.btnAddAutomaticFields.Click += new System.EventHandler(this.btnAddAutomaticFields_Click);
			// 
			// btnEditForm
			// 
			this.btnEditForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnEditForm.Image = ((System.Drawing.Image)(resources.GetObject("btnEditForm.Image")));
			this.btnEditForm.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnEditForm.Name = "btnEditForm";
			this.btnEditForm.Size = new System.Drawing.Size(23, 22);
			this.btnEditForm.Text = "Editar";
			this.btnEditForm.Click += new System.EventHandler(this.btnEditForm_Click);
			// 
			// btnRemoveAutomaticFields
			// 
			this.btnRemoveAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnRemoveAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAutomaticFields.Image")));
			this.btnRemoveAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRemoveAutomaticFields.Name = "btnRemoveAutomaticFields";
			this.btnRemoveAutomaticFields.Size = new System.Drawing.Size(23, 22);
			this.btnRemoveAutomaticFields.Text = "Remover";
			this.btnRemoveAutomaticFields.Click += new System.EventHandler(this.btnRemoveAutomaticFields_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.AutoScroll = true;
			this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage2.Controls.Add(this.chkReturnPix);
			this.tabPage2.Controls.Add(this.chkReturnRecopi);
			this.tabPage2.Controls.Add(this.chkReturnBol);
			this.tabPage2.Controls.Add(this.chkReturnConsNaoEnc);
			this.tabPage2.Controls.Add(this.chkReturnDFe);
			this.tabPage2.Controls.Add(this.chkReturnAuditorNFe);
			this.tabPage2.Controls.Add(this.chkReturnConsDest);
			this.tabPage2.Controls.Add(this.chkReturnEPEC);
			this.tabPage2.Controls.Add(this.chkReturnCancCut);
			this.tabPage2.Controls.Add(this.chkReturnADe);
			this.tabPage2.Controls.Add(this.chkReturnProcEvent);
			this.tabPage2.Controls.Add(this.chkReturnEvent);
			this.tabPage2.Controls.Add(this.chkReturnError);
			this.tabPage2.Controls.Add(this.chkReturnRelated);
			this.tabPage2.Controls.Add(this.chkReturnDPEC);
			this.tabPage2.Controls.Add(this.chkReturnPrint);
			this.tabPage2.Controls.Add(this.chkReturnNullify);
			this.tabPage2.Controls.Add(this.chkReturnCanc);
			this.tabPage2.Controls.Add(this.chkReturnSend);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(610, 310);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Arquivos para Integração";
			// 
			// chkReturnPix
			// 
			this.chkReturnPix.AutoSize = true;
			this.chkReturnPix.Location = new System.Drawing.Point(16, 219);
			this.chkReturnPix.Name = "chkReturnPix";
			this.chkReturnPix.Size = new System.Drawing.Size(96, 17);
			this.chkReturnPix.TabIndex = 19;
			this.chkReturnPix.Text = "Retorno do Pix";
			this.chkReturnPix.UseVisualStyleBackColor = true;
			this.chkReturnPix.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnRecopi
			// 
			this.chkReturnRecopi.AutoSize = true;
			this.chkReturnRecopi.Location = new System.Drawing.Point(306, 196);
			this.chkReturnRecopi.Name = "chkReturnRecopi";
			this.chkReturnRecopi.Size = new System.Drawing.Size(122, 17);
			this.chkReturnRecopi.TabIndex = 18;
			this.chkReturnRecopi.Text = "Retorno do RECOPI";
			this.chkReturnRecopi.UseVisualStyleBackColor = true;
			this.chkReturnRecopi.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnBol
			// 
			this.chkReturnBol.AutoSize = true;
			this.chkReturnBol.Location = new System.Drawing.Point(16, 196);
			this.chkReturnBol.Name = "chkReturnBol";
			this.chkReturnBol.Size = new System.Drawing.Size(111, 17);
			this.chkReturnBol.TabIndex = 17;
			this.chkReturnBol.Text = "Retorno de boleto";
			this.chkReturnBol.UseVisualStyleBackColor = true;
			this.chkReturnBol.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnConsNaoEnc
			// 
			this.chkReturnConsNaoEnc.AutoSize = true;
			this.chkReturnConsNaoEnc.Location = new System.Drawing.Point(306, 173);
			this.chkReturnConsNaoEnc.Name = "chkReturnConsNaoEnc";
			this.chkReturnConsNaoEnc.Size = new System.Drawing.Size(235, 17);
			this.chkReturnConsNaoEnc.TabIndex = 16;
			this.chkReturnConsNaoEnc.Text = "Retorno da consulta de doc não encerrados";
			this.chkReturnConsNaoEnc.UseVisualStyleBackColor = true;
			this.chkReturnConsNaoEnc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnDFe
			// 
			this.chkReturnDFe.AutoSize = true;
			this.chkReturnDFe.Location = new System.Drawing.Point(16, 173);
			this.chkReturnDFe.Name = "chkReturnDFe";
			this.chkReturnDFe.Size = new System.Drawing.Size(158, 17);
			this.chkReturnDFe.TabIndex = 15;
			this.chkReturnDFe.Text = "Retorno da distribuição DFe";
			this.chkReturnDFe.UseVisualStyleBackColor = true;
			this.chkReturnDFe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnAuditorNFe
			// 
			this.chkReturnAuditorNFe.AutoSize = true;
			this.chkReturnAuditorNFe.Location = new System.Drawing.Point(306, 150);
			this.chkReturnAuditorNFe.Name = "chkReturnAuditorNFe";
			this.chkReturnAuditorNFe.Size = new System.Drawing.Size(125, 17);
			this.chkReturnAuditorNFe.TabIndex = 14;
			this.chkReturnAuditorNFe.Text = "Retorno auditor NF-e";
			this.chkReturnAuditorNFe.UseVisualStyleBackColor = true;
			this.chkReturnAuditorNFe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnConsDest
			// 
			this.chkReturnConsDest.AutoSize = true;
			this.chkReturnConsDest.Location = new System.Drawing.Point(16, 150);
			this.chkReturnConsDest.Name = "chkReturnConsDest";
			this.chkReturnConsDest.Size = new System.Drawing.Size(194, 17);
			this.chkReturnConsDest.TabIndex = 13;
			this.chkReturnConsDest.Text = "Retorno da consulta de destinatário";
			this.chkReturnConsDest.UseVisualStyleBackColor = true;
			this.chkReturnConsDest.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnEPEC
			// 
			this.chkReturnEPEC.AutoSize = true;
			this.chkReturnEPEC.Location = new System.Drawing.Point(306, 127);
			this.chkReturnEPEC.Name = "chkReturnEPEC";
			this.chkReturnEPEC.Size = new System.Drawing.Size(110, 17);
			this.chkReturnEPEC.TabIndex = 12;
			this.chkReturnEPEC.Text = "Retorno do EPEC";
			this.chkReturnEPEC.UseVisualStyleBackColor = true;
			this.chkReturnEPEC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnCancCut
			// 
			this.chkReturnCancCut.AutoSize = true;
			this.chkReturnCancCut.Location = new System.Drawing.Point(16, 127);
			this.chkReturnCancCut.Name = "chkReturnCancCut";
			this.chkReturnCancCut.Size = new System.Drawing.Size(137, 17);
			this.chkReturnCancCut.TabIndex = 11;
			this.chkReturnCancCut.Text = "Cancelamento reduzido";
			this.chkReturnCancCut.UseVisualStyleBackColor = true;
			this.chkReturnCancCut.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnADe
			// 
			this.chkReturnADe.AutoSize = true;
			this.chkReturnADe.Location = new System.Drawing.Point(306, 104);
			this.chkReturnADe.Name = "chkReturnADe";
			this.chkReturnADe.Size = new System.Drawing.Size(91, 17);
			this.chkReturnADe.TabIndex = 10;
			this.chkReturnADe.Text = "Retorno AD-e";
			this.chkReturnADe.UseVisualStyleBackColor = true;
			this.chkReturnADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnProcEvent
			// 
			this.chkReturnProcEvent.AutoSize = true;
			this.chkReturnProcEvent.Location = new System.Drawing.Point(16, 104);
			this.chkReturnProcEvent.Name = "chkReturnProcEvent";
			this.chkReturnProcEvent.Size = new System.Drawing.Size(137, 17);
			this.chkReturnProcEvent.TabIndex = 9;
			this.chkReturnProcEvent.Text = "Retorno de procEvento";
			this.chkReturnProcEvent.UseVisualStyleBackColor = true;
			this.chkReturnProcEvent.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnEvent
			// 
			this.chkReturnEvent.AutoSize = true;
			this.chkReturnEvent.Location = new System.Drawing.Point(306, 81);
			this.chkReturnEvent.Name = "chkReturnEvent";
			this.chkReturnEvent.Size = new System.Drawing.Size(116, 17);
			this.chkReturnEvent.TabIndex = 8;
			this.chkReturnEvent.Text = "Retorno de Evento";
			this.chkReturnEvent.UseVisualStyleBackColor = true;
			this.chkReturnEvent.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnError
			// 
			this.chkReturnError.AutoSize = true;
			this.chkReturnError.Location = new System.Drawing.Point(16, 81);
			this.chkReturnError.Name = "chkReturnError";
			this.chkReturnError.Size = new System.Drawing.Size(105, 17);
			this.chkReturnError.TabIndex = 7;
			this.chkReturnError.Text = "Retorno de erros";
			this.chkReturnError.UseVisualStyleBackColor = true;
			this.chkReturnError.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnRelated
			// 
			this.chkReturnRelated.AutoSize = true;
			this.chkReturnRelated.Location = new System.Drawing.Point(306, 58);
			this.chkReturnRelated.Name = "chkReturnRelated";
			this.chkReturnRelated.Size = new System.Drawing.Size(154, 17);
			this.chkReturnRelated.TabIndex = 6;
			this.chkReturnRelated.Text = "Retorno de relacionamento";
			this.chkReturnRelated.UseVisualStyleBackColor = true;
			this.chkReturnRelated.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnDPEC
			// 
			this.chkReturnDPEC.AutoSize = true;
			this.chkReturnDPEC.Location = new System.Drawing.Point(16, 58);
			this.chkReturnDPEC.Name = "chkReturnDPEC";
			this.chkReturnDPEC.Size = new System.Drawing.Size(111, 17);
			this.chkReturnDPEC.TabIndex = 5;
			this.chkReturnDPEC.Text = "Retorno do DPEC";
			this.chkReturnDPEC.UseVisualStyleBackColor = true;
			this.chkReturnDPEC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnPrint
			// 
			this.chkReturnPrint.AutoSize = true;
			this.chkReturnPrint.Location = new System.Drawing.Point(306, 35);
			this.chkReturnPrint.Name = "chkReturnPrint";
			this.chkReturnPrint.Size = new System.Drawing.Size(129, 17);
			this.chkReturnPrint.TabIndex = 4;
			this.chkReturnPrint.Text = "Retorno da impressão";
			this.chkReturnPrint.UseVisualStyleBackColor = true;
			this.chkReturnPrint.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnNullify
			// 
			this.chkReturnNullify.AutoSize = true;
			this.chkReturnNullify.Location = new System.Drawing.Point(16, 35);
			this.chkReturnNullify.Name = "chkReturnNullify";
			this.chkReturnNullify.Size = new System.Drawing.Size(134, 17);
			this.chkReturnNullify.TabIndex = 3;
			this.chkReturnNullify.Text = "Retorno da inutilização";
			this.chkReturnNullify.UseVisualStyleBackColor = true;
			this.chkReturnNullify.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnCanc
			// 
			this.chkReturnCanc.AutoSize = true;
			this.chkReturnCanc.Location = new System.Drawing.Point(306, 12);
			this.chkReturnCanc.Name = "chkReturnCanc";
			this.chkReturnCanc.Size = new System.Drawing.Size(149, 17);
			this.chkReturnCanc.TabIndex = 2;
			this.chkReturnCanc.Text = "Retorno do cancelamento";
			this.chkReturnCanc.UseVisualStyleBackColor = true;
			this.chkReturnCanc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// chkReturnSend
			// 
			this.chkReturnSend.AutoSize = true;
			this.chkReturnSend.Location = new System.Drawing.Point(16, 12);
			this.chkReturnSend.Name = "chkReturnSend";
			this.chkReturnSend.Size = new System.Drawing.Size(108, 17);
			this.chkReturnSend.TabIndex = 1;
			this.chkReturnSend.Text = "Retorno de envio";
			this.chkReturnSend.UseVisualStyleBackColor = true;
			this.chkReturnSend.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.gridRepositories);
			this.tabPage3.Controls.Add(this.toolStrip2);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(610, 310);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Repositórios Adicionais";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// gridRepositories
			// 
			this.gridRepositories.DataMember = "dtAdditionalRepositories";
			this.gridRepositories.DataSource = this.dsGeneralSettings;
			this.gridRepositories.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
			this.gridRepositories.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn9.Header.VisiblePosition = 0;
			ultraGridBand4.AddButtonCaption = "Campos automáticos";
			ultraGridBand4.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
			ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn9});
			this.gridRepositories.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
			this.gridRepositories.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.gridRepositories.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
			this.gridRepositories.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
			this.gridRepositories.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.gridRepositories.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.gridRepositories.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.gridRepositories.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.gridRepositories.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.gridRepositories.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.gridRepositories.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
			this.gridRepositories.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridRepositories.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.gridRepositories.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.gridRepositories.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.gridRepositories.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.gridRepositories.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.gridRepositories.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.gridRepositories.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.gridRepositories.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.gridRepositories.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.gridRepositories.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.gridRepositories.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.gridRepositories.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.gridRepositories.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.gridRepositories.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.gridRepositories.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.gridRepositories.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRepositories.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridRepositories.Location = new System.Drawing.Point(3, 28);
			this.gridRepositories.Name = "gridRepositories";
			this.gridRepositories.Size = new System.Drawing.Size(604, 279);
			this.gridRepositories.TabIndex = 9;
			this.gridRepositories.Text = "ultraGrid1";
			this.gridRepositories.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridRepositories_AfterSelectChange);
			this.gridRepositories.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.gridRepositories_DoubleClickRow);
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddRepository,
            this.btnEditRepository,
            this.btnDeleteRepository});
			this.toolStrip2.Location = new System.Drawing.Point(3, 3);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(604, 25);
			this.toolStrip2.TabIndex = 10;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// btnAddRepository
			// 
			this.btnAddRepository.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAddRepository.Image = ((System.Drawing.Image)(resources.GetObject("btnAddRepository.Image")));
			this.btnAddRepository.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAddRepository.Name = "btnAddRepository";
			this.btnAddRepository.Size = new System.Drawing.Size(23, 22);
			this.btnAddRepository.Text = "Adicionar";
			this.btnAddRepository.ToolTipText = "Adicionar";
			this.btnAddRepository.Click += new System.EventHandler(this.btnAddRepository_Click);
			// 
			// btnEditRepository
			// 
			this.btnEditRepository.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnEditRepository.Image = ((System.Drawing.Image)(resources.GetObject("btnEditRepository.Image")));
			this.btnEditRepository.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnEditRepository.Name = "btnEditRepository";
			this.btnEditRepository.Size = new System.Drawing.Size(23, 22);
			this.btnEditRepository.Text = "Editar";
			this.btnEditRepository.Click += new System.EventHandler(this.btnEditRepository_Click);
			// 
			// btnDeleteRepository
			// 
			this.btnDeleteRepository.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDeleteRepository.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteRepository.Image")));
			this.btnDeleteRepository.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDeleteRepository.Name = "btnDeleteRepository";
			this.btnDeleteRepository.Size = new System.Drawing.Size(23, 22);
			this.btnDeleteRepository.Text = "Remover";
			this.btnDeleteRepository.Click += new System.EventHandler(this.btnDeleteRepository_Click);
			// 
			// chkHyphenSeparator
			// 
			this.chkHyphenSeparator.AutoSize = true;
			this.chkHyphenSeparator.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
			this.chkHyphenSeparator.Enabled = false;
			this.chkHyphenSeparator.Location = new System.Drawing.Point(276, 161);
			this.chkHyphenSeparator.Name = "chkHyphenSeparator";
			this.chkHyphenSeparator.Size = new System.Drawing.Size(286, 17);
			this.chkHyphenSeparator.TabIndex = 9;
			this.chkHyphenSeparator.Text = "Considerar o hífen (-) como separador (ano-mês-dia)";
			this.chkHyphenSeparator.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// btnValidateRepository
			// 
			this.btnValidateRepository.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnValidateRepository.Location = new System.Drawing.Point(350, 573);
			this.btnValidateRepository.Name = "btnValidateRepository";
			this.btnValidateRepository.Size = new System.Drawing.Size(111, 23);
			this.btnValidateRepository.TabIndex = 11;
			this.btnValidateRepository.Text = "Validar repositório";
			this.btnValidateRepository.Click += new System.EventHandler(this.btnValidateRepository_Click);
			// 
			// pnlSVCNFe
			// 
			this.pnlSVCNFe.Controls.Add(this.ultraLabel16);
			this.pnlSVCNFe.Controls.Add(this.rbIntegrationTypeSchemaErrorsText);
			this.pnlSVCNFe.Controls.Add(this.rbIntegrationTypeSchemaErrorsXml);
			this.pnlSVCNFe.Location = new System.Drawing.Point(7, 181);
			this.pnlSVCNFe.Name = "pnlSVCNFe";
			this.pnlSVCNFe.Size = new System.Drawing.Size(448, 25);
			this.pnlSVCNFe.TabIndex = 76;
			// 
			// ultraLabel16
			// 
			this.ultraLabel16.AutoSize = true;
			this.ultraLabel16.Location = new System.Drawing.Point(6, 5);
			this.ultraLabel16.Name = "ultraLabel16";
			this.ultraLabel16.Size = new System.Drawing.Size(308, 14);
			this.ultraLabel16.TabIndex = 61;
			this.ultraLabel16.Text = "Formato de integração de detalhamento de erros de schema";
			// 
			// rbIntegrationTypeSchemaErrorsText
			// 
			this.rbIntegrationTypeSchemaErrorsText.AutoSize = true;
			this.rbIntegrationTypeSchemaErrorsText.Checked = true;
			this.rbIntegrationTypeSchemaErrorsText.Location = new System.Drawing.Point(334, 4);
			this.rbIntegrationTypeSchemaErrorsText.Name = "rbIntegrationTypeSchemaErrorsText";
			this.rbIntegrationTypeSchemaErrorsText.Size = new System.Drawing.Size(52, 17);
			this.rbIntegrationTypeSchemaErrorsText.TabIndex = 16;
			this.rbIntegrationTypeSchemaErrorsText.TabStop = true;
			this.rbIntegrationTypeSchemaErrorsText.Text = "Texto";
			this.rbIntegrationTypeSchemaErrorsText.UseVisualStyleBackColor = true;
			this.rbIntegrationTypeSchemaErrorsText.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// rbIntegrationTypeSchemaErrorsXml
			// 
			this.rbIntegrationTypeSchemaErrorsXml.AutoSize = true;
			this.rbIntegrationTypeSchemaErrorsXml.Location = new System.Drawing.Point(400, 4);
			this.rbIntegrationTypeSchemaErrorsXml.Name = "rbIntegrationTypeSchemaErrorsXml";
			this.rbIntegrationTypeSchemaErrorsXml.Size = new System.Drawing.Size(47, 17);
			this.rbIntegrationTypeSchemaErrorsXml.TabIndex = 17;
			this.rbIntegrationTypeSchemaErrorsXml.Text = "XML";
			this.rbIntegrationTypeSchemaErrorsXml.UseVisualStyleBackColor = true;
			this.rbIntegrationTypeSchemaErrorsXml.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// ultraLabel17
			// 
			this.ultraLabel17.AutoSize = true;
			this.ultraLabel17.Location = new System.Drawing.Point(5, 271);
			this.ultraLabel17.Name = "ultraLabel17";
			this.ultraLabel17.Size = new System.Drawing.Size(81, 14);
			this.ultraLabel17.TabIndex = 88;
			this.ultraLabel17.Text = "Retorno do pix:";
			// 
			// txtFileNameFormattedPix
			// 
			appearance48.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedPix.Appearance = appearance48;
			this.txtFileNameFormattedPix.BackColor = System.Drawing.Color.White;
			this.txtFileNameFormattedPix.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFileNameFormattedPix.Location = new System.Drawing.Point(169, 267);
			this.txtFileNameFormattedPix.Name = "txtFileNameFormattedPix";
			this.txtFileNameFormattedPix.Size = new System.Drawing.Size(130, 21);
			this.txtFileNameFormattedPix.TabIndex = 16;
			this.txtFileNameFormattedPix.Text = "{chave}_{data}_{hora}_bol";
			this.txtFileNameFormattedPix.ValueChanged += new System.EventHandler(this.ValueChangedControl);
			// 
			// IntegrationDefaultDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(637, 606);
			this.Controls.Add(this.pnlSVCNFe);
			this.Controls.Add(this.btnValidateRepository);
			this.Controls.Add(this.chkHyphenSeparator);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.chkRemoveTimeZone);
			this.Controls.Add(this.chkHaveDigVal);
			this.Controls.Add(this.cmbTypeFile);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.txtId);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.cmbFormatType);
			this.Controls.Add(this.ultraLabel48);
			this.Controls.Add(this.chkDefaultIntegration);
			this.Controls.Add(this.ultraLabel22);
			this.Controls.Add(this.ultraButton2);
			this.Controls.Add(this.txtRepositoryDefaultIntegration);
			this.Controls.Add(this.ultraLabel20);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IntegrationDefaultDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configurações de Integração padrão";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IntegrationDefaultDialog_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.dsGeneralSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtTypeFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtFormatType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtEspecificationDestFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtAdditionalRepositories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbFormatType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDefaultIntegration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRepositoryDefaultIntegration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTypeFile)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).EndInit();
			this.ultraGroupBox11.ResumeLayout(false);
			this.ultraGroupBox11.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedConsNaoEnc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedRecopi)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedDFe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedBol)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedConsDest)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedAuditorNFe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedEPEC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedADe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedProcEvent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedCancCut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedEvent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedError)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedRelated)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedPrint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedDPEC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedInut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedCanc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormatedEnv)).EndInit();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.especificationGrid)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRepositories)).EndInit();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenSeparator)).EndInit();
			this.pnlSVCNFe.ResumeLayout(false);
			this.pnlSVCNFe.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFileNameFormattedPix)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Infragistics.Win.Misc.UltraButton btnClose;
		private Infragistics.Win.Misc.UltraButton btnSave;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbFormatType;
		private Infragistics.Win.Misc.UltraLabel ultraLabel48;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDefaultIntegration;
		private Infragistics.Win.Misc.UltraLabel ultraLabel22;
		private Infragistics.Win.Misc.UltraButton ultraButton2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRepositoryDefaultIntegration;
		private Infragistics.Win.Misc.UltraLabel ultraLabel20;
		private System.Data.DataSet dsGeneralSettings;
		private System.Data.DataTable dtTypeFile;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataTable dtFormatType;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataTable dtEspecificationDestFile;
		private System.Data.DataColumn dataColumn11;
		private System.Data.DataColumn dataColumn12;
		private System.Data.DataColumn dataColumn13;
		private System.Data.DataColumn dataColumn14;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbTypeFile;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataColumn dataColumn7;
		private System.Windows.Forms.CheckBox chkHaveDigVal;
		private System.Windows.Forms.CheckBox chkRemoveTimeZone;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private Infragistics.Win.UltraWinGrid.UltraGrid especificationGrid;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnAddAutomaticFields;
		private System.Windows.Forms.ToolStripButton btnEditForm;
		private System.Windows.Forms.ToolStripButton btnRemoveAutomaticFields;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.CheckBox chkReturnConsNaoEnc;
		private System.Windows.Forms.CheckBox chkReturnDFe;
		private System.Windows.Forms.CheckBox chkReturnAuditorNFe;
		private System.Windows.Forms.CheckBox chkReturnConsDest;
		private System.Windows.Forms.CheckBox chkReturnEPEC;
		private System.Windows.Forms.CheckBox chkReturnCancCut;
		private System.Windows.Forms.CheckBox chkReturnADe;
		private System.Windows.Forms.CheckBox chkReturnProcEvent;
		private System.Windows.Forms.CheckBox chkReturnEvent;
		private System.Windows.Forms.CheckBox chkReturnError;
		private System.Windows.Forms.CheckBox chkReturnRelated;
		private System.Windows.Forms.CheckBox chkReturnDPEC;
		private System.Windows.Forms.CheckBox chkReturnPrint;
		private System.Windows.Forms.CheckBox chkReturnNullify;
		private System.Windows.Forms.CheckBox chkReturnCanc;
		private System.Windows.Forms.CheckBox chkReturnSend;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkHyphenSeparator;
		private System.Windows.Forms.CheckBox chkReturnBol;
		private System.Windows.Forms.CheckBox chkReturnRecopi;
		private Infragistics.Win.Misc.UltraButton btnValidateRepository;
		private System.Data.DataTable dtAdditionalRepositories;
		private System.Data.DataColumn dataColumn8;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Panel panel1;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox11;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedConsNaoEnc;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormattedRecopi;
		private Infragistics.Win.Misc.UltraLabel ultraLabel13;
		private Infragistics.Win.Misc.UltraLabel ultraLabel15;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedDFe;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormattedBol;
		private Infragistics.Win.Misc.UltraLabel ultraLabel12;
		private Infragistics.Win.Misc.UltraLabel ultraLabel14;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedConsDest;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedAuditorNFe;
		private Infragistics.Win.Misc.UltraLabel ultraLabel11;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedEPEC;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormattedADe;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormattedProcEvent;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedCancCut;
        private Infragistics.Win.Misc.UltraLabel lblCancCut;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormattedEvent;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedError;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedRelated;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedPrint;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedDPEC;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedInut;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedCanc;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormatedEnv;
		private Infragistics.Win.Misc.UltraLabel ultraLabel55;
		private Infragistics.Win.Misc.UltraLabel ultraLabel25;
		private Infragistics.Win.Misc.UltraLabel ultraLabel23;
		private Infragistics.Win.Misc.UltraLabel ultraLabel24;
		private System.Windows.Forms.TabPage tabPage3;
		private Infragistics.Win.UltraWinGrid.UltraGrid gridRepositories;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton btnAddRepository;
		private System.Windows.Forms.ToolStripButton btnEditRepository;
		private System.Windows.Forms.ToolStripButton btnDeleteRepository;
		private System.Windows.Forms.Panel pnlSVCNFe;
		private Infragistics.Win.Misc.UltraLabel ultraLabel16;
		private System.Windows.Forms.RadioButton rbIntegrationTypeSchemaErrorsText;
		private System.Windows.Forms.RadioButton rbIntegrationTypeSchemaErrorsXml;
		private System.Windows.Forms.CheckBox chkReturnPix;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFileNameFormattedPix;
		private Infragistics.Win.Misc.UltraLabel ultraLabel17;
	}
}
