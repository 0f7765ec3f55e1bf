namespace JalvaTec.Connector.Settings.Controls.EEIntegration
{
    partial class IntegrationDatabaseDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtFormatType2", -1);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntegrationDatabaseDialog));
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncoding", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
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
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.dsGeneralSettings = new System.Data.DataSet();
            this.dtTypeFile = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dtDatabase = new System.Data.DataTable();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dtFormatType = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dtDatabase2 = new System.Data.DataTable();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dtFormatType2 = new System.Data.DataTable();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dtEspecificationDestFile = new System.Data.DataTable();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dtCleanDatabase = new System.Data.DataTable();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dtEncoding = new System.Data.DataTable();
            this.dataColumn20 = new System.Data.DataColumn();
            this.dataColumn21 = new System.Data.DataColumn();
            this.directoryDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.cmbTypeFile2 = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel54 = new Infragistics.Win.Misc.UltraLabel();
            this.btnFindDirectory = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel53 = new Infragistics.Win.Misc.UltraLabel();
            this.txtDIRepository = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSelectConnetion = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel50 = new Infragistics.Win.Misc.UltraLabel();
            this.txttablename = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtConnection = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel51 = new Infragistics.Win.Misc.UltraLabel();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.btnValidateConnection = new System.Windows.Forms.Button();
            this.cmbEncoding = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.chkRemoveTimeZone = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkReturnRecopi = new System.Windows.Forms.CheckBox();
            this.chkReturnBol = new System.Windows.Forms.CheckBox();
            this.chkReturnConsNaoEnc = new System.Windows.Forms.CheckBox();
            this.chkReturnDFe = new System.Windows.Forms.CheckBox();
            this.chkReturnAuditor = new System.Windows.Forms.CheckBox();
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
            this.btnValidateRepository = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlSVCNFe = new System.Windows.Forms.Panel();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.rbIntegrationTypeSchemaErrorsText = new System.Windows.Forms.RadioButton();
            this.rbIntegrationTypeSchemaErrorsXml = new System.Windows.Forms.RadioButton();
            this.gbToken = new System.Windows.Forms.GroupBox();
            this.lblToken = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnToken = new System.Windows.Forms.Button();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTokenDesc = new Infragistics.Win.Misc.UltraLabel();
            this.chkReturnPix = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dsGeneralSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTypeFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDatabase2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatType2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEspecificationDestFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCleanDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncoding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTypeFile2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDIRepository)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttablename)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncoding)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.pnlSVCNFe.SuspendLayout();
            this.gbToken.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblToken)).BeginInit();
            this.SuspendLayout();
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.SelectedPath = "C:\\TORRELIOTemp\\JalvaTec\\Sapiens";
            // 
            // dsGeneralSettings
            // 
            this.dsGeneralSettings.DataSetName = "NewDataSet";
            this.dsGeneralSettings.Tables.AddRange(new System.Data.DataTable[] {
            this.dtTypeFile,
            this.dtDatabase,
            this.dtFormatType,
            this.dtDatabase2,
            this.dtFormatType2,
            this.dtEspecificationDestFile,
            this.dtCleanDatabase,
            this.dtEncoding});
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
            // dtDatabase
            // 
            this.dtDatabase.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4});
            this.dtDatabase.TableName = "dtDatabase";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Id";
            this.dataColumn3.ColumnName = "id";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "SGBD";
            this.dataColumn4.ColumnName = "sgbd";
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
            // dtDatabase2
            // 
            this.dtDatabase2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn7,
            this.dataColumn8});
            this.dtDatabase2.TableName = "dtDatabase2";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "id";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "sgbd";
            // 
            // dtFormatType2
            // 
            this.dtFormatType2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn9,
            this.dataColumn10});
            this.dtFormatType2.TableName = "dtFormatType2";
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "id";
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "name";
            // 
            // dtEspecificationDestFile
            // 
            this.dtEspecificationDestFile.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn14});
            this.dtEspecificationDestFile.TableName = "dtEspecificationDestFile";
            // 
            // dataColumn11
            // 
            this.dataColumn11.Caption = "CNPJ";
            this.dataColumn11.ColumnName = "cnpj";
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
            // dtCleanDatabase
            // 
            this.dtCleanDatabase.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn19});
            this.dtCleanDatabase.TableName = "dtCleanDatabase";
            // 
            // dataColumn15
            // 
            this.dataColumn15.Caption = "Data de execução";
            this.dataColumn15.ColumnName = "executionDate";
            // 
            // dataColumn16
            // 
            this.dataColumn16.Caption = "Tempo de exclusão";
            this.dataColumn16.ColumnName = "timeOfExclusion";
            // 
            // dataColumn17
            // 
            this.dataColumn17.Caption = "Descrição";
            this.dataColumn17.ColumnName = "description";
            // 
            // dataColumn18
            // 
            this.dataColumn18.Caption = "Banco de dados";
            this.dataColumn18.ColumnName = "database";
            // 
            // dataColumn19
            // 
            this.dataColumn19.Caption = "Usuário";
            this.dataColumn19.ColumnName = "user";
            // 
            // dtEncoding
            // 
            this.dtEncoding.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn20,
            this.dataColumn21});
            this.dtEncoding.TableName = "dtEncoding";
            // 
            // dataColumn20
            // 
            this.dataColumn20.ColumnName = "id";
            // 
            // dataColumn21
            // 
            this.dataColumn21.ColumnName = "name";
            // 
            // directoryDialog
            // 
            this.directoryDialog.SelectedPath = "C:\\TORRELIOTemp\\JalvaTec\\Sapiens";
            // 
            // cmbTypeFile2
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.cmbTypeFile2.Appearance = appearance1;
            this.cmbTypeFile2.CheckedListSettings.CheckStateMember = "";
            this.cmbTypeFile2.DataMember = "dtFormatType2";
            this.cmbTypeFile2.DataSource = this.dsGeneralSettings;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbTypeFile2.DisplayLayout.Appearance = appearance2;
            this.cmbTypeFile2.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn1.Width = 50;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 156;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmbTypeFile2.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbTypeFile2.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbTypeFile2.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbTypeFile2.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbTypeFile2.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.cmbTypeFile2.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbTypeFile2.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.cmbTypeFile2.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbTypeFile2.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbTypeFile2.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbTypeFile2.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.cmbTypeFile2.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbTypeFile2.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.cmbTypeFile2.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbTypeFile2.DisplayLayout.Override.CellAppearance = appearance9;
            this.cmbTypeFile2.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbTypeFile2.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbTypeFile2.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.cmbTypeFile2.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.cmbTypeFile2.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbTypeFile2.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.cmbTypeFile2.DisplayLayout.Override.RowAppearance = appearance12;
            this.cmbTypeFile2.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbTypeFile2.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.cmbTypeFile2.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbTypeFile2.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbTypeFile2.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbTypeFile2.DisplayMember = "name";
            this.cmbTypeFile2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbTypeFile2.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbTypeFile2.Location = new System.Drawing.Point(155, 147);
            this.cmbTypeFile2.Name = "cmbTypeFile2";
            this.cmbTypeFile2.Size = new System.Drawing.Size(175, 22);
            this.cmbTypeFile2.TabIndex = 7;
            this.cmbTypeFile2.ValueMember = "id";
            this.cmbTypeFile2.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel54
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel54.Appearance = appearance14;
            this.ultraLabel54.AutoSize = true;
            this.ultraLabel54.Location = new System.Drawing.Point(9, 151);
            this.ultraLabel54.Name = "ultraLabel54";
            this.ultraLabel54.Size = new System.Drawing.Size(85, 14);
            this.ultraLabel54.TabIndex = 68;
            this.ultraLabel54.Text = "Tipo de arquivo:";
            // 
            // btnFindDirectory
            // 
            this.btnFindDirectory.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnFindDirectory.Location = new System.Drawing.Point(491, 63);
            this.btnFindDirectory.Name = "btnFindDirectory";
            this.btnFindDirectory.Size = new System.Drawing.Size(40, 23);
            this.btnFindDirectory.TabIndex = 2;
            this.btnFindDirectory.Text = "...";
            this.btnFindDirectory.Click += new System.EventHandler(this.btnFindDirectory_Click);
            // 
            // ultraLabel53
            // 
            appearance15.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel53.Appearance = appearance15;
            this.ultraLabel53.AutoSize = true;
            this.ultraLabel53.Location = new System.Drawing.Point(9, 68);
            this.ultraLabel53.Name = "ultraLabel53";
            this.ultraLabel53.Size = new System.Drawing.Size(92, 14);
            this.ultraLabel53.TabIndex = 65;
            this.ultraLabel53.Text = "Repositório base:";
            // 
            // txtDIRepository
            // 
            appearance16.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtDIRepository.Appearance = appearance16;
            this.txtDIRepository.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtDIRepository.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDIRepository.Location = new System.Drawing.Point(155, 65);
            this.txtDIRepository.Name = "txtDIRepository";
            this.txtDIRepository.Size = new System.Drawing.Size(330, 21);
            this.txtDIRepository.TabIndex = 1;
            this.txtDIRepository.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnSelectConnetion
            // 
            appearance17.Image = resources.GetObject("appearance15.Image");
            this.btnSelectConnetion.Appearance = appearance17;
            this.btnSelectConnetion.Location = new System.Drawing.Point(491, 93);
            this.btnSelectConnetion.Name = "btnSelectConnetion";
            this.btnSelectConnetion.Size = new System.Drawing.Size(40, 23);
            this.btnSelectConnetion.TabIndex = 5;
            this.btnSelectConnetion.Text = "...";
            this.toolTip1.SetToolTip(this.btnSelectConnetion, "Selecionar conexão");
            this.btnSelectConnetion.Click += new System.EventHandler(this.btnSelectConnection_Click);
            // 
            // ultraLabel50
            // 
            appearance18.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel50.Appearance = appearance18;
            this.ultraLabel50.AutoSize = true;
            this.ultraLabel50.Location = new System.Drawing.Point(9, 123);
            this.ultraLabel50.Name = "ultraLabel50";
            this.ultraLabel50.Size = new System.Drawing.Size(71, 14);
            this.ultraLabel50.TabIndex = 62;
            this.ultraLabel50.Text = "Nome tabela:";
            // 
            // txttablename
            // 
            appearance19.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txttablename.Appearance = appearance19;
            this.txttablename.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txttablename.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txttablename.Location = new System.Drawing.Point(155, 120);
            this.txttablename.Name = "txttablename";
            this.txttablename.Size = new System.Drawing.Size(330, 21);
            this.txttablename.TabIndex = 6;
            this.txttablename.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtConnection
            // 
            appearance20.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance20.ForeColor = System.Drawing.Color.White;
            this.txtConnection.Appearance = appearance20;
            this.txtConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtConnection.Location = new System.Drawing.Point(155, 93);
            this.txtConnection.Name = "txtConnection";
            this.txtConnection.ReadOnly = true;
            this.txtConnection.Size = new System.Drawing.Size(330, 21);
            this.txtConnection.TabIndex = 4;
            this.txtConnection.TabStop = false;
            this.txtConnection.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel51
            // 
            appearance21.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel51.Appearance = appearance21;
            this.ultraLabel51.AutoSize = true;
            this.ultraLabel51.Location = new System.Drawing.Point(9, 96);
            this.ultraLabel51.Name = "ultraLabel51";
            this.ultraLabel51.Size = new System.Drawing.Size(98, 14);
            this.ultraLabel51.TabIndex = 58;
            this.ultraLabel51.Text = "Conexão c/ banco:";
            // 
            // txtName
            // 
            appearance22.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.Appearance = appearance22;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(155, 38);
            this.txtName.MaxLength = 500;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(379, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance23.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance23.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance23.ForeColorDisabled = System.Drawing.Color.White;
            appearance23.TextHAlignAsString = "Right";
            appearance23.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance23;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(155, 12);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(70, 21);
            this.txtId.TabIndex = 74;
            this.txtId.TabStop = false;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(9, 41);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 73;
            this.ultraLabel2.Text = "Nome:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(14, 15);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 72;
            this.ultraLabel1.Text = "Id:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(380, 638);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(461, 638);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = "Gravar";
            // 
            // btnValidateConnection
            // 
            this.btnValidateConnection.Location = new System.Drawing.Point(276, 638);
            this.btnValidateConnection.Name = "btnValidateConnection";
            this.btnValidateConnection.Size = new System.Drawing.Size(98, 23);
            this.btnValidateConnection.TabIndex = 12;
            this.btnValidateConnection.Text = "Validar Conexão";
            this.btnValidateConnection.UseVisualStyleBackColor = true;
            this.btnValidateConnection.Click += new System.EventHandler(this.btnValidateConnection_Click);
            // 
            // cmbEncoding
            // 
            appearance24.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.cmbEncoding.Appearance = appearance24;
            this.cmbEncoding.CheckedListSettings.CheckStateMember = "";
            this.cmbEncoding.DataMember = "dtEncoding";
            this.cmbEncoding.DataSource = this.dsGeneralSettings;
            appearance25.BackColor = System.Drawing.Color.White;
            appearance25.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncoding.DisplayLayout.Appearance = appearance25;
            this.cmbEncoding.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn3.Width = 65;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridColumn4.Width = 156;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            this.cmbEncoding.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmbEncoding.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncoding.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance26.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance26.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance26.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncoding.DisplayLayout.GroupByBox.Appearance = appearance26;
            appearance27.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncoding.DisplayLayout.GroupByBox.BandLabelAppearance = appearance27;
            this.cmbEncoding.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance28.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance28.BackColor2 = System.Drawing.SystemColors.Control;
            appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance28.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncoding.DisplayLayout.GroupByBox.PromptAppearance = appearance28;
            this.cmbEncoding.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncoding.DisplayLayout.MaxRowScrollRegions = 1;
            appearance29.BackColor = System.Drawing.SystemColors.Window;
            appearance29.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncoding.DisplayLayout.Override.ActiveCellAppearance = appearance29;
            appearance30.BackColor = System.Drawing.SystemColors.Highlight;
            appearance30.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncoding.DisplayLayout.Override.ActiveRowAppearance = appearance30;
            this.cmbEncoding.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncoding.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance31.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncoding.DisplayLayout.Override.CardAreaAppearance = appearance31;
            appearance32.BorderColor = System.Drawing.Color.Silver;
            appearance32.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncoding.DisplayLayout.Override.CellAppearance = appearance32;
            this.cmbEncoding.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbEncoding.DisplayLayout.Override.CellPadding = 0;
            appearance33.BackColor = System.Drawing.SystemColors.Control;
            appearance33.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance33.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance33.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncoding.DisplayLayout.Override.GroupByRowAppearance = appearance33;
            appearance34.TextHAlignAsString = "Left";
            this.cmbEncoding.DisplayLayout.Override.HeaderAppearance = appearance34;
            this.cmbEncoding.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncoding.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance35.BackColor = System.Drawing.SystemColors.Window;
            appearance35.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncoding.DisplayLayout.Override.RowAppearance = appearance35;
            this.cmbEncoding.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance36.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncoding.DisplayLayout.Override.TemplateAddRowAppearance = appearance36;
            this.cmbEncoding.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncoding.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncoding.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncoding.DisplayMember = "name";
            this.cmbEncoding.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEncoding.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncoding.Location = new System.Drawing.Point(155, 177);
            this.cmbEncoding.Name = "cmbEncoding";
            this.cmbEncoding.Size = new System.Drawing.Size(175, 22);
            this.cmbEncoding.TabIndex = 8;
            this.cmbEncoding.ValueMember = "id";
            this.cmbEncoding.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel3
            // 
            appearance37.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel3.Appearance = appearance37;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(9, 181);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(138, 14);
            this.ultraLabel3.TabIndex = 77;
            this.ultraLabel3.Text = "Codificação de caracteres:";
            // 
            // chkRemoveTimeZone
            // 
            this.chkRemoveTimeZone.AutoSize = true;
            this.chkRemoveTimeZone.Location = new System.Drawing.Point(9, 210);
            this.chkRemoveTimeZone.Name = "chkRemoveTimeZone";
            this.chkRemoveTimeZone.Size = new System.Drawing.Size(249, 17);
            this.chkRemoveTimeZone.TabIndex = 9;
            this.chkRemoveTimeZone.Text = "Remover time zone dos campos de data e hora";
            this.chkRemoveTimeZone.UseVisualStyleBackColor = true;
            this.chkRemoveTimeZone.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkReturnPix);
            this.groupBox1.Controls.Add(this.chkReturnRecopi);
            this.groupBox1.Controls.Add(this.chkReturnBol);
            this.groupBox1.Controls.Add(this.chkReturnConsNaoEnc);
            this.groupBox1.Controls.Add(this.chkReturnDFe);
            this.groupBox1.Controls.Add(this.chkReturnAuditor);
            this.groupBox1.Controls.Add(this.chkReturnConsDest);
            this.groupBox1.Controls.Add(this.chkReturnEPEC);
            this.groupBox1.Controls.Add(this.chkReturnCancCut);
            this.groupBox1.Controls.Add(this.chkReturnADe);
            this.groupBox1.Controls.Add(this.chkReturnProcEvent);
            this.groupBox1.Controls.Add(this.chkReturnEvent);
            this.groupBox1.Controls.Add(this.chkReturnError);
            this.groupBox1.Controls.Add(this.chkReturnRelated);
            this.groupBox1.Controls.Add(this.chkReturnDPEC);
            this.groupBox1.Controls.Add(this.chkReturnPrint);
            this.groupBox1.Controls.Add(this.chkReturnNullify);
            this.groupBox1.Controls.Add(this.chkReturnCanc);
            this.groupBox1.Controls.Add(this.chkReturnSend);
            this.groupBox1.Location = new System.Drawing.Point(9, 365);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(525, 267);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Arquivos para Integração";
            // 
            // chkReturnRecopi
            // 
            this.chkReturnRecopi.AutoSize = true;
            this.chkReturnRecopi.Location = new System.Drawing.Point(281, 212);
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
            this.chkReturnBol.Location = new System.Drawing.Point(12, 212);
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
            this.chkReturnConsNaoEnc.Location = new System.Drawing.Point(281, 189);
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
            this.chkReturnDFe.Location = new System.Drawing.Point(12, 189);
            this.chkReturnDFe.Name = "chkReturnDFe";
            this.chkReturnDFe.Size = new System.Drawing.Size(158, 17);
            this.chkReturnDFe.TabIndex = 15;
            this.chkReturnDFe.Text = "Retorno da distribuição DFe";
            this.chkReturnDFe.UseVisualStyleBackColor = true;
            this.chkReturnDFe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkReturnAuditor
            // 
            this.chkReturnAuditor.AutoSize = true;
            this.chkReturnAuditor.Location = new System.Drawing.Point(281, 166);
            this.chkReturnAuditor.Name = "chkReturnAuditor";
            this.chkReturnAuditor.Size = new System.Drawing.Size(126, 17);
            this.chkReturnAuditor.TabIndex = 14;
            this.chkReturnAuditor.Text = "Retorno Auditor NF-e";
            this.chkReturnAuditor.UseVisualStyleBackColor = true;
            this.chkReturnAuditor.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkReturnConsDest
            // 
            this.chkReturnConsDest.AutoSize = true;
            this.chkReturnConsDest.Location = new System.Drawing.Point(12, 166);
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
            this.chkReturnEPEC.Location = new System.Drawing.Point(281, 143);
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
            this.chkReturnCancCut.Location = new System.Drawing.Point(12, 143);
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
            this.chkReturnADe.Location = new System.Drawing.Point(281, 120);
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
            this.chkReturnProcEvent.Location = new System.Drawing.Point(12, 120);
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
            this.chkReturnEvent.Location = new System.Drawing.Point(281, 97);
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
            this.chkReturnError.Location = new System.Drawing.Point(12, 97);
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
            this.chkReturnRelated.Location = new System.Drawing.Point(281, 74);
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
            this.chkReturnDPEC.Location = new System.Drawing.Point(12, 74);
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
            this.chkReturnPrint.Location = new System.Drawing.Point(281, 51);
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
            this.chkReturnNullify.Location = new System.Drawing.Point(12, 51);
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
            this.chkReturnCanc.Location = new System.Drawing.Point(281, 28);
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
            this.chkReturnSend.Location = new System.Drawing.Point(12, 28);
            this.chkReturnSend.Name = "chkReturnSend";
            this.chkReturnSend.Size = new System.Drawing.Size(108, 17);
            this.chkReturnSend.TabIndex = 0;
            this.chkReturnSend.Text = "Retorno de envio";
            this.chkReturnSend.UseVisualStyleBackColor = true;
            this.chkReturnSend.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnValidateRepository
            // 
            this.btnValidateRepository.Location = new System.Drawing.Point(172, 638);
            this.btnValidateRepository.Name = "btnValidateRepository";
            this.btnValidateRepository.Size = new System.Drawing.Size(98, 23);
            this.btnValidateRepository.TabIndex = 11;
            this.btnValidateRepository.Text = "Validar repositório";
            this.btnValidateRepository.UseVisualStyleBackColor = true;
            this.btnValidateRepository.Click += new System.EventHandler(this.btnValidateRepository_Click);
            // 
            // pnlSVCNFe
            // 
            this.pnlSVCNFe.Controls.Add(this.ultraLabel16);
            this.pnlSVCNFe.Controls.Add(this.rbIntegrationTypeSchemaErrorsText);
            this.pnlSVCNFe.Controls.Add(this.rbIntegrationTypeSchemaErrorsXml);
            this.pnlSVCNFe.Location = new System.Drawing.Point(1, 235);
            this.pnlSVCNFe.Name = "pnlSVCNFe";
            this.pnlSVCNFe.Size = new System.Drawing.Size(448, 25);
            this.pnlSVCNFe.TabIndex = 78;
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
            // gbToken
            // 
            this.gbToken.Controls.Add(this.lblToken);
            this.gbToken.Controls.Add(this.btnToken);
            this.gbToken.Controls.Add(this.ultraLabel5);
            this.gbToken.Controls.Add(this.lblTokenDesc);
            this.gbToken.Location = new System.Drawing.Point(9, 266);
            this.gbToken.Name = "gbToken";
            this.gbToken.Size = new System.Drawing.Size(527, 91);
            this.gbToken.TabIndex = 79;
            this.gbToken.TabStop = false;
            this.gbToken.Text = "Token";
            // 
            // lblToken
            // 
            appearance38.BackColor = System.Drawing.SystemColors.Control;
            appearance38.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            this.lblToken.Appearance = appearance38;
            this.lblToken.BackColor = System.Drawing.SystemColors.Control;
            this.lblToken.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.lblToken.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToken.Location = new System.Drawing.Point(12, 39);
            this.lblToken.MaxLength = 500;
            this.lblToken.Name = "lblToken";
            this.lblToken.ReadOnly = true;
            this.lblToken.Size = new System.Drawing.Size(379, 24);
            this.lblToken.TabIndex = 80;
            this.lblToken.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnToken
            // 
            this.btnToken.Enabled = false;
            this.btnToken.Location = new System.Drawing.Point(441, 37);
            this.btnToken.Name = "btnToken";
            this.btnToken.Size = new System.Drawing.Size(75, 23);
            this.btnToken.TabIndex = 84;
            this.btnToken.Text = "Gerar token";
            this.btnToken.UseVisualStyleBackColor = true;
            this.btnToken.Click += new System.EventHandler(this.btnToken_Click);
            // 
            // ultraLabel5
            // 
            appearance39.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel5.Appearance = appearance39;
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(12, 66);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(510, 14);
            this.ultraLabel5.TabIndex = 82;
            this.ultraLabel5.Text = "Na sua aplicação, inclua o token nas chamadas para retornar os dados referentes a essa integração.";
            // 
            // lblTokenDesc
            // 
            appearance40.BackColor = System.Drawing.Color.Transparent;
            this.lblTokenDesc.Appearance = appearance40;
            this.lblTokenDesc.AutoSize = true;
            this.lblTokenDesc.Location = new System.Drawing.Point(12, 19);
            this.lblTokenDesc.Name = "lblTokenDesc";
            this.lblTokenDesc.Size = new System.Drawing.Size(90, 14);
            this.lblTokenDesc.TabIndex = 80;
            this.lblTokenDesc.Text = "Token de acesso";
            // 
            // chkReturnPix
            // 
            this.chkReturnPix.AutoSize = true;
            this.chkReturnPix.Location = new System.Drawing.Point(12, 235);
            this.chkReturnPix.Name = "chkReturnPix";
            this.chkReturnPix.Size = new System.Drawing.Size(96, 17);
            this.chkReturnPix.TabIndex = 20;
            this.chkReturnPix.Text = "Retorno do Pix";
            this.chkReturnPix.UseVisualStyleBackColor = true;
            this.chkReturnPix.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // IntegrationDatabaseDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 673);
            this.Controls.Add(this.gbToken);
            this.Controls.Add(this.pnlSVCNFe);
            this.Controls.Add(this.btnValidateRepository);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chkRemoveTimeZone);
            this.Controls.Add(this.cmbEncoding);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.btnValidateConnection);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.cmbTypeFile2);
            this.Controls.Add(this.ultraLabel54);
            this.Controls.Add(this.btnFindDirectory);
            this.Controls.Add(this.ultraLabel53);
            this.Controls.Add(this.txtDIRepository);
            this.Controls.Add(this.btnSelectConnetion);
            this.Controls.Add(this.ultraLabel50);
            this.Controls.Add(this.txttablename);
            this.Controls.Add(this.txtConnection);
            this.Controls.Add(this.ultraLabel51);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntegrationDatabaseDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configurações de Integração com o banco";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IntegrationDatabaseDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dsGeneralSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTypeFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDatabase2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormatType2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEspecificationDestFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCleanDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncoding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTypeFile2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDIRepository)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttablename)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncoding)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlSVCNFe.ResumeLayout(false);
            this.pnlSVCNFe.PerformLayout();
            this.gbToken.ResumeLayout(false);
            this.gbToken.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblToken)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Data.DataSet dsGeneralSettings;
        private System.Data.DataTable dtTypeFile;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataTable dtDatabase;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataTable dtFormatType;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataTable dtDatabase2;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataTable dtFormatType2;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataTable dtEspecificationDestFile;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataTable dtCleanDatabase;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataColumn dataColumn18;
        private System.Data.DataColumn dataColumn19;
        private System.Windows.Forms.FolderBrowserDialog directoryDialog;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbTypeFile2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel54;
        private Infragistics.Win.Misc.UltraButton btnFindDirectory;
        private Infragistics.Win.Misc.UltraLabel ultraLabel53;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDIRepository;
        private Infragistics.Win.Misc.UltraButton btnSelectConnetion;
        private Infragistics.Win.Misc.UltraLabel ultraLabel50;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txttablename;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConnection;
        private Infragistics.Win.Misc.UltraLabel ultraLabel51;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private System.Windows.Forms.Button btnValidateConnection;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbEncoding;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private System.Data.DataTable dtEncoding;
        private System.Data.DataColumn dataColumn20;
        private System.Data.DataColumn dataColumn21;
        private System.Windows.Forms.CheckBox chkRemoveTimeZone;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkReturnConsNaoEnc;
        private System.Windows.Forms.CheckBox chkReturnDFe;
        private System.Windows.Forms.CheckBox chkReturnAuditor;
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
        private System.Windows.Forms.CheckBox chkReturnBol;
        private System.Windows.Forms.CheckBox chkReturnRecopi;
        private System.Windows.Forms.Button btnValidateRepository;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlSVCNFe;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private System.Windows.Forms.RadioButton rbIntegrationTypeSchemaErrorsText;
        private System.Windows.Forms.RadioButton rbIntegrationTypeSchemaErrorsXml;
        private System.Windows.Forms.GroupBox gbToken;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel lblTokenDesc;
        private System.Windows.Forms.Button btnToken;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor lblToken;
        private System.Windows.Forms.CheckBox chkReturnPix;
    }
}
