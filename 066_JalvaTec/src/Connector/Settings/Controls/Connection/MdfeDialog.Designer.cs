namespace JalvaTec.Connector.Settings.Controls.Connection
{
    partial class MDFeDialog
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtTypeAmb", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtUf", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDFeDialog));
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbRemoveTags", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Caminho da Tag");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2096 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2098 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2099 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2101 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2100 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2102 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2103 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			this.btnClose = new Infragistics.Win.Misc.UltraButton();
			this.btnSave = new Infragistics.Win.Misc.UltraButton();
			this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.dllFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.dataSet1 = new System.Data.DataSet();
			this.dtTypeAmb = new System.Data.DataTable();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dtUf = new System.Data.DataTable();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn5 = new System.Data.DataColumn();
			this.tbRemoveTags = new System.Data.DataTable();
			this.tagPathColumn = new System.Data.DataColumn();
			this.cmbTypeAmb = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
			this.cmbUf = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
			this.txtLotsToOffline = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
			this.txtTimeZone = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtTimeLimitCanc = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.txtTagPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnRemoveTag = new Infragistics.Win.Misc.UltraButton();
			this.btnAddTag = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
			this.removeTagsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.txtCabSynchronous = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtSynchronous = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
			this.txtCabQrCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtQRcode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
			this.txtCabVersionConsultDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtConsultDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			this.txtConnectionOfflineTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
			this.txtCabConsultNotClosed = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtConsultNotClosed = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
			this.txtOfflineMsg = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.rbCurrentStatus = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
			this.lbTimeZone = new Infragistics.Win.Misc.UltraLabel();
			this.txtCabEvent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtEvent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
			this.txtCabStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lbTimeLimitCanc = new Infragistics.Win.Misc.UltraLabel();
			this.txtCabConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.chkControlCancTime = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.txtStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.chkDontUseSOAPHeader = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtTypeAmb)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtUf)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRemoveTags)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTypeAmb)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbUf)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLotsToOffline)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTimeZone)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTimeLimitCanc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtTagPath)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeTagsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtCabSynchronous)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSynchronous)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabQrCode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtQRcode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabVersionConsultDFe)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtConsultDFe)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabConsultNotClosed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtConsultNotClosed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOfflineMsg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCurrentStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabEvent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtEvent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabConsultation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkControlCancTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtConsultation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDontUseSOAPHeader)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(905, 402);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 19;
			this.btnClose.Text = "Fechar";
			// 
			// btnSave
			// 
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSave.Location = new System.Drawing.Point(986, 402);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 18;
			this.btnSave.Text = "Gravar";
			// 
			// txtName
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtName.Appearance = appearance1;
			this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtName.Location = new System.Drawing.Point(131, 34);
			this.txtName.MaxLength = 50;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(403, 21);
			this.txtName.TabIndex = 0;
			this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// txtId
			// 
			appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
			appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
			appearance2.ForeColorDisabled = System.Drawing.Color.White;
			appearance2.TextHAlignAsString = "Right";
			appearance2.TextVAlignAsString = "Middle";
			this.txtId.Appearance = appearance2;
			this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
			this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtId.Enabled = false;
			this.txtId.Location = new System.Drawing.Point(130, 7);
			this.txtId.Name = "txtId";
			this.txtId.ReadOnly = true;
			this.txtId.Size = new System.Drawing.Size(57, 21);
			this.txtId.TabIndex = 15;
			this.txtId.TabStop = false;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(11, 37);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
			this.ultraLabel2.TabIndex = 13;
			this.ultraLabel2.Text = "Nome:";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(11, 10);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
			this.ultraLabel1.TabIndex = 12;
			this.ultraLabel1.Text = "Id:";
			// 
			// dllFileDialog
			// 
			this.dllFileDialog.DefaultExt = "dll";
			this.dllFileDialog.Filter = "Arquivos Dll  (*.dll)|*.dll";
			this.dllFileDialog.ShowHelp = true;
			this.dllFileDialog.Title = "Dll WebService";
			// 
			// dataSet1
			// 
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dtTypeAmb,
            this.dtUf,
            this.tbRemoveTags});
			// 
			// dtTypeAmb
			// 
			this.dtTypeAmb.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn2,
            this.dataColumn3});
			this.dtTypeAmb.TableName = "dtTypeAmb";
			// 
			// dataColumn2
			// 
			this.dataColumn2.Caption = "Tipo";
			this.dataColumn2.ColumnName = "id";
			// 
			// dataColumn3
			// 
			this.dataColumn3.Caption = "Descrição";
			this.dataColumn3.ColumnName = "name";
			// 
			// dtUf
			// 
			this.dtUf.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn4,
            this.dataColumn5});
			this.dtUf.TableName = "dtUf";
			// 
			// dataColumn4
			// 
			this.dataColumn4.Caption = "Cód. UF";
			this.dataColumn4.ColumnName = "id";
			this.dataColumn4.DataType = typeof(short);
			// 
			// dataColumn5
			// 
			this.dataColumn5.Caption = "Nome do estado";
			this.dataColumn5.ColumnName = "name";
			// 
			// tbRemoveTags
			// 
			this.tbRemoveTags.Columns.AddRange(new System.Data.DataColumn[] {
            this.tagPathColumn});
			this.tbRemoveTags.TableName = "tbRemoveTags";
			// 
			// tagPathColumn
			// 
			this.tagPathColumn.ColumnName = "Caminho da Tag";
			// 
			// cmbTypeAmb
			// 
			this.cmbTypeAmb.AllowNull = Infragistics.Win.DefaultableBoolean.True;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.cmbTypeAmb.Appearance = appearance3;
			this.cmbTypeAmb.CheckedListSettings.CheckStateMember = "";
			this.cmbTypeAmb.DataMember = "dtTypeAmb";
			this.cmbTypeAmb.DataSource = this.dataSet1;
			this.cmbTypeAmb.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn2.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.SiblingRowsOnly;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
			this.cmbTypeAmb.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.cmbTypeAmb.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.AllColumnHeaders;
			this.cmbTypeAmb.DisplayMember = "name";
			this.cmbTypeAmb.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.cmbTypeAmb.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.cmbTypeAmb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbTypeAmb.LimitToList = true;
			this.cmbTypeAmb.Location = new System.Drawing.Point(131, 61);
			this.cmbTypeAmb.Name = "cmbTypeAmb";
			this.cmbTypeAmb.Size = new System.Drawing.Size(403, 22);
			this.cmbTypeAmb.TabIndex = 1;
			this.cmbTypeAmb.ValueMember = "id";
			this.cmbTypeAmb.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel14
			// 
			this.ultraLabel14.AutoSize = true;
			this.ultraLabel14.Location = new System.Drawing.Point(12, 67);
			this.ultraLabel14.Name = "ultraLabel14";
			this.ultraLabel14.Size = new System.Drawing.Size(95, 14);
			this.ultraLabel14.TabIndex = 24;
			this.ultraLabel14.Text = "Tipo de ambiente:";
			// 
			// cmbUf
			// 
			this.cmbUf.AllowNull = Infragistics.Win.DefaultableBoolean.True;
			appearance16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.cmbUf.Appearance = appearance16;
			this.cmbUf.CheckedListSettings.CheckStateMember = "";
			this.cmbUf.DataMember = "dtUf";
			this.cmbUf.DataSource = this.dataSet1;
			this.cmbUf.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridColumn4.Header.VisiblePosition = 1;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
			this.cmbUf.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.cmbUf.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.AllColumnHeaders;
			this.cmbUf.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.cmbUf.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.cmbUf.DisplayMember = "name";
			this.cmbUf.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.cmbUf.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.cmbUf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbUf.Location = new System.Drawing.Point(131, 89);
			this.cmbUf.Name = "cmbUf";
			this.cmbUf.Size = new System.Drawing.Size(403, 22);
			this.cmbUf.TabIndex = 2;
			this.cmbUf.ValueMember = "id";
			this.cmbUf.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel15
			// 
			this.ultraLabel15.AutoSize = true;
			this.ultraLabel15.Location = new System.Drawing.Point(13, 95);
			this.ultraLabel15.Name = "ultraLabel15";
			this.ultraLabel15.Size = new System.Drawing.Size(43, 14);
			this.ultraLabel15.TabIndex = 26;
			this.ultraLabel15.Text = "Estado:";
			// 
			// txtLotsToOffline
			// 
			this.txtLotsToOffline.AlwaysInEditMode = true;
			appearance21.BackColor = System.Drawing.Color.White;
			this.txtLotsToOffline.Appearance = appearance21;
			this.txtLotsToOffline.BackColor = System.Drawing.Color.White;
			this.txtLotsToOffline.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtLotsToOffline.Location = new System.Drawing.Point(438, 117);
			this.txtLotsToOffline.MaskInput = "nn";
			this.txtLotsToOffline.MaxValue = 50;
			this.txtLotsToOffline.MinValue = 0;
			this.txtLotsToOffline.Name = "txtLotsToOffline";
			this.txtLotsToOffline.Nullable = true;
			this.txtLotsToOffline.PromptChar = ' ';
			this.txtLotsToOffline.Size = new System.Drawing.Size(96, 21);
			this.txtLotsToOffline.TabIndex = 3;
			this.txtLotsToOffline.Value = null;
			this.txtLotsToOffline.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.AutoSize = true;
			this.ultraLabel3.Location = new System.Drawing.Point(12, 121);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(415, 14);
			this.ultraLabel3.TabIndex = 1002;
			this.ultraLabel3.Text = "Quantidade limite de lotes pendentes de retorno para determinar conexão off-line:" +
    "";
			// 
			// toolTipManager
			// 
			this.toolTipManager.ContainingControl = this;
			// 
			// txtTimeZone
			// 
			this.txtTimeZone.AlwaysInEditMode = true;
			appearance27.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtTimeZone.Appearance = appearance27;
			this.txtTimeZone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtTimeZone.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtTimeZone.Location = new System.Drawing.Point(478, 302);
			this.txtTimeZone.MaskInput = "-nnn";
			this.txtTimeZone.MaxValue = 120;
			this.txtTimeZone.MinValue = -120;
			this.txtTimeZone.Name = "txtTimeZone";
			this.txtTimeZone.PromptChar = ' ';
			this.txtTimeZone.Size = new System.Drawing.Size(38, 21);
			this.txtTimeZone.TabIndex = 18;
			ultraToolTipInfo1.ToolTipTextFormatted = resources.GetString("ultraToolTipInfo1.ToolTipTextFormatted");
			this.toolTipManager.SetUltraToolTip(this.txtTimeZone, ultraToolTipInfo1);
			this.txtTimeZone.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// txtTimeLimitCanc
			// 
			this.txtTimeLimitCanc.AlwaysInEditMode = true;
			appearance28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtTimeLimitCanc.Appearance = appearance28;
			this.txtTimeLimitCanc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtTimeLimitCanc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtTimeLimitCanc.Location = new System.Drawing.Point(357, 301);
			this.txtTimeLimitCanc.MaskInput = "nnnnn";
			this.txtTimeLimitCanc.MaxValue = 1440;
			this.txtTimeLimitCanc.MinValue = 30;
			this.txtTimeLimitCanc.Name = "txtTimeLimitCanc";
			this.txtTimeLimitCanc.PromptChar = ' ';
			this.txtTimeLimitCanc.Size = new System.Drawing.Size(43, 21);
			this.txtTimeLimitCanc.TabIndex = 17;
			ultraToolTipInfo2.ToolTipTextFormatted = "Tempo limite para o cancelamento de um documento após a autorização na SEFAZ.<br/" +
    ">Mínimo: 30 minutos, Máximo: 1440 minutos.";
			this.toolTipManager.SetUltraToolTip(this.txtTimeLimitCanc, ultraToolTipInfo2);
			this.txtTimeLimitCanc.Value = 1440;
			this.txtTimeLimitCanc.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
			this.ultraGroupBox2.Controls.Add(this.txtTagPath);
			this.ultraGroupBox2.Controls.Add(this.btnRemoveTag);
			this.ultraGroupBox2.Controls.Add(this.btnAddTag);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel12);
			this.ultraGroupBox2.Controls.Add(this.removeTagsGrid);
			this.ultraGroupBox2.Location = new System.Drawing.Point(11, 174);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new System.Drawing.Size(523, 222);
			this.ultraGroupBox2.TabIndex = 1036;
			this.ultraGroupBox2.Text = "Tags a serem removidas em XML de Autorização";
			// 
			// txtTagPath
			// 
			appearance26.BackColor = System.Drawing.Color.White;
			this.txtTagPath.Appearance = appearance26;
			this.txtTagPath.BackColor = System.Drawing.Color.White;
			this.txtTagPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtTagPath.Location = new System.Drawing.Point(185, 20);
			this.txtTagPath.MaxLength = 255;
			this.txtTagPath.Name = "txtTagPath";
			this.txtTagPath.Size = new System.Drawing.Size(249, 21);
			this.txtTagPath.TabIndex = 1035;
			this.txtTagPath.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// btnRemoveTag
			// 
			this.btnRemoveTag.Location = new System.Drawing.Point(440, 53);
			this.btnRemoveTag.Name = "btnRemoveTag";
			this.btnRemoveTag.Size = new System.Drawing.Size(75, 23);
			this.btnRemoveTag.TabIndex = 1037;
			this.btnRemoveTag.Text = "Remover";
			this.btnRemoveTag.Click += new System.EventHandler(this.btnRemoveTag_Click_1);
			// 
			// btnAddTag
			// 
			this.btnAddTag.Enabled = false;
			this.btnAddTag.Location = new System.Drawing.Point(440, 18);
			this.btnAddTag.Name = "btnAddTag";
			this.btnAddTag.Size = new System.Drawing.Size(75, 23);
			this.btnAddTag.TabIndex = 1036;
			this.btnAddTag.Text = "Adicionar";
			this.btnAddTag.Click += new System.EventHandler(this.btnAddTag_Click_1);
			// 
			// ultraLabel12
			// 
			this.ultraLabel12.AutoSize = true;
			this.ultraLabel12.Location = new System.Drawing.Point(4, 23);
			this.ultraLabel12.Name = "ultraLabel12";
			this.ultraLabel12.Size = new System.Drawing.Size(185, 14);
			this.ultraLabel12.TabIndex = 1036;
			this.ultraLabel12.Text = "Caminho da Tag (separado por \' / \'):";
			// 
			// removeTagsGrid
			// 
			this.removeTagsGrid.DataMember = "tbRemoveTags";
			this.removeTagsGrid.DataSource = this.dataSet1;
			this.removeTagsGrid.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
			this.removeTagsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridBand3.AddButtonCaption = "Campos automáticos";
			ultraGridBand3.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
			ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn5});
			this.removeTagsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.removeTagsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.removeTagsGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendRowSelector;
			this.removeTagsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
			this.removeTagsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.removeTagsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.removeTagsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.removeTagsGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.removeTagsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.removeTagsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.removeTagsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.removeTagsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.removeTagsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.removeTagsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
			this.removeTagsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.removeTagsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
			this.removeTagsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			this.removeTagsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.removeTagsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.removeTagsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.removeTagsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.removeTagsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.removeTagsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.removeTagsGrid.Location = new System.Drawing.Point(1, 53);
			this.removeTagsGrid.Name = "removeTagsGrid";
			this.removeTagsGrid.Size = new System.Drawing.Size(433, 168);
			this.removeTagsGrid.TabIndex = 1;
			this.removeTagsGrid.Text = "ultraGrid1";
			this.removeTagsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.removeTagsGrid_BeforeCellUpdate);
			this.removeTagsGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.removeTagsGrid_AfterCellUpdate);
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
			this.ultraGroupBox1.Controls.Add(this.txtCabSynchronous);
			this.ultraGroupBox1.Controls.Add(this.txtSynchronous);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel19);
			this.ultraGroupBox1.Controls.Add(this.txtCabQrCode);
			this.ultraGroupBox1.Controls.Add(this.txtQRcode);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel18);
			this.ultraGroupBox1.Controls.Add(this.txtCabVersionConsultDFe);
			this.ultraGroupBox1.Controls.Add(this.txtConsultDFe);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel8);
			this.ultraGroupBox1.Controls.Add(this.txtConnectionOfflineTime);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel23);
			this.ultraGroupBox1.Controls.Add(this.txtCabConsultNotClosed);
			this.ultraGroupBox1.Controls.Add(this.txtConsultNotClosed);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel6);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel20);
			this.ultraGroupBox1.Controls.Add(this.txtOfflineMsg);
			this.ultraGroupBox1.Controls.Add(this.txtTimeZone);
			this.ultraGroupBox1.Controls.Add(this.rbCurrentStatus);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel17);
			this.ultraGroupBox1.Controls.Add(this.lbTimeZone);
			this.ultraGroupBox1.Controls.Add(this.txtCabEvent);
			this.ultraGroupBox1.Controls.Add(this.txtEvent);
			this.ultraGroupBox1.Controls.Add(this.txtTimeLimitCanc);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel13);
			this.ultraGroupBox1.Controls.Add(this.txtCabStatus);
			this.ultraGroupBox1.Controls.Add(this.lbTimeLimitCanc);
			this.ultraGroupBox1.Controls.Add(this.txtCabConsultation);
			this.ultraGroupBox1.Controls.Add(this.chkControlCancTime);
			this.ultraGroupBox1.Controls.Add(this.txtStatus);
			this.ultraGroupBox1.Controls.Add(this.txtConsultation);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel11);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel10);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel9);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel7);
			this.ultraGroupBox1.Location = new System.Drawing.Point(540, 9);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(531, 335);
			this.ultraGroupBox1.TabIndex = 1037;
			this.ultraGroupBox1.Text = "Serviços de conexão c/ SEFAZ";
			// 
			// txtCabSynchronous
			// 
			appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtCabSynchronous.Appearance = appearance10;
			this.txtCabSynchronous.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtCabSynchronous.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtCabSynchronous.Location = new System.Drawing.Point(411, 37);
			this.txtCabSynchronous.MaxLength = 20;
			this.txtCabSynchronous.Name = "txtCabSynchronous";
			this.txtCabSynchronous.Size = new System.Drawing.Size(110, 21);
			this.txtCabSynchronous.TabIndex = 1048;
			this.txtCabSynchronous.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// txtSynchronous
			// 
			appearance13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtSynchronous.Appearance = appearance13;
			this.txtSynchronous.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtSynchronous.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtSynchronous.Location = new System.Drawing.Point(133, 37);
			this.txtSynchronous.MaxLength = 255;
			this.txtSynchronous.Name = "txtSynchronous";
			this.txtSynchronous.Size = new System.Drawing.Size(272, 21);
			this.txtSynchronous.TabIndex = 1047;
			this.txtSynchronous.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel19
			// 
			this.ultraLabel19.AutoSize = true;
			this.ultraLabel19.Location = new System.Drawing.Point(0, 41);
			this.ultraLabel19.Name = "ultraLabel19";
			this.ultraLabel19.Size = new System.Drawing.Size(52, 14);
			this.ultraLabel19.TabIndex = 1049;
			this.ultraLabel19.Text = "Síncrono:";
			// 
			// txtCabQrCode
			// 
			appearance2096.BackColor = System.Drawing.Color.White;
			this.txtCabQrCode.Appearance = appearance2096;
			this.txtCabQrCode.BackColor = System.Drawing.Color.White;
			this.txtCabQrCode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtCabQrCode.Enabled = false;
			this.txtCabQrCode.Location = new System.Drawing.Point(411, 215);
			this.txtCabQrCode.MaxLength = 20;
			this.txtCabQrCode.Name = "txtCabQrCode";
			this.txtCabQrCode.Size = new System.Drawing.Size(110, 21);
			this.txtCabQrCode.TabIndex = 1043;
			this.txtCabQrCode.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// txtQRcode
			// 
			appearance14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtQRcode.Appearance = appearance14;
			this.txtQRcode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtQRcode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtQRcode.Location = new System.Drawing.Point(132, 215);
			this.txtQRcode.MaxLength = 255;
			this.txtQRcode.Name = "txtQRcode";
			this.txtQRcode.Size = new System.Drawing.Size(273, 21);
			this.txtQRcode.TabIndex = 1042;
			this.txtQRcode.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel18
			// 
			this.ultraLabel18.AutoSize = true;
			this.ultraLabel18.Location = new System.Drawing.Point(1, 219);
			this.ultraLabel18.Name = "ultraLabel18";
			this.ultraLabel18.Size = new System.Drawing.Size(44, 14);
			this.ultraLabel18.TabIndex = 1041;
			this.ultraLabel18.Text = "QrCode";
			// 
			// txtCabVersionConsultDFe
			// 
			appearance2098.BackColor = System.Drawing.Color.White;
			this.txtCabVersionConsultDFe.Appearance = appearance2098;
			this.txtCabVersionConsultDFe.BackColor = System.Drawing.Color.White;
			this.txtCabVersionConsultDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtCabVersionConsultDFe.Location = new System.Drawing.Point(411, 268);
			this.txtCabVersionConsultDFe.MaxLength = 20;
			this.txtCabVersionConsultDFe.Name = "txtCabVersionConsultDFe";
			this.txtCabVersionConsultDFe.Size = new System.Drawing.Size(110, 21);
			this.txtCabVersionConsultDFe.TabIndex = 1036;
			this.txtCabVersionConsultDFe.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// txtConsultDFe
			// 
			appearance2099.BackColor = System.Drawing.Color.White;
			this.txtConsultDFe.Appearance = appearance2099;
			this.txtConsultDFe.BackColor = System.Drawing.Color.White;
			this.txtConsultDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtConsultDFe.Location = new System.Drawing.Point(133, 268);
			this.txtConsultDFe.MaxLength = 255;
			this.txtConsultDFe.Name = "txtConsultDFe";
			this.txtConsultDFe.Size = new System.Drawing.Size(272, 21);
			this.txtConsultDFe.TabIndex = 1035;
			this.txtConsultDFe.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel8
			// 
			this.ultraLabel8.Location = new System.Drawing.Point(0, 272);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new System.Drawing.Size(128, 28);
			this.ultraLabel8.TabIndex = 1037;
			this.ultraLabel8.Text = "Consulta DF-e:";
			// 
			// txtConnectionOfflineTime
			// 
			this.txtConnectionOfflineTime.AlwaysInEditMode = true;
			appearance2101.BackColor = System.Drawing.Color.White;
			this.txtConnectionOfflineTime.Appearance = appearance2101;
			this.txtConnectionOfflineTime.BackColor = System.Drawing.Color.White;
			this.txtConnectionOfflineTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtConnectionOfflineTime.Location = new System.Drawing.Point(187, 107);
			this.txtConnectionOfflineTime.MaskInput = "nnnn";
			this.txtConnectionOfflineTime.MaxValue = 60;
			this.txtConnectionOfflineTime.MinValue = 0;
			this.txtConnectionOfflineTime.Name = "txtConnectionOfflineTime";
			this.txtConnectionOfflineTime.Nullable = true;
			this.txtConnectionOfflineTime.PromptChar = ' ';
			this.txtConnectionOfflineTime.Size = new System.Drawing.Size(36, 21);
			this.txtConnectionOfflineTime.TabIndex = 1033;
			this.txtConnectionOfflineTime.Value = null;
			this.txtConnectionOfflineTime.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel23
			// 
			this.ultraLabel23.AutoSize = true;
			this.ultraLabel23.Location = new System.Drawing.Point(-2, 111);
			this.ultraLabel23.Name = "ultraLabel23";
			this.ultraLabel23.Size = new System.Drawing.Size(183, 14);
			this.ultraLabel23.TabIndex = 1034;
			this.ultraLabel23.Text = "Tempo para conexão off-line (min) : ";
			// 
			// txtCabConsultNotClosed
			// 
			appearance2100.BackColor = System.Drawing.Color.White;
			this.txtCabConsultNotClosed.Appearance = appearance2100;
			this.txtCabConsultNotClosed.BackColor = System.Drawing.Color.White;
			this.txtCabConsultNotClosed.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtCabConsultNotClosed.Location = new System.Drawing.Point(411, 241);
			this.txtCabConsultNotClosed.MaxLength = 20;
			this.txtCabConsultNotClosed.Name = "txtCabConsultNotClosed";
			this.txtCabConsultNotClosed.Size = new System.Drawing.Size(110, 21);
			this.txtCabConsultNotClosed.TabIndex = 1027;
			this.txtCabConsultNotClosed.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// txtConsultNotClosed
			// 
			appearance2102.BackColor = System.Drawing.Color.White;
			this.txtConsultNotClosed.Appearance = appearance2102;
			this.txtConsultNotClosed.BackColor = System.Drawing.Color.White;
			this.txtConsultNotClosed.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtConsultNotClosed.Location = new System.Drawing.Point(133, 241);
			this.txtConsultNotClosed.MaxLength = 255;
			this.txtConsultNotClosed.Name = "txtConsultNotClosed";
			this.txtConsultNotClosed.Size = new System.Drawing.Size(272, 21);
			this.txtConsultNotClosed.TabIndex = 1026;
			this.txtConsultNotClosed.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel6
			// 
			this.ultraLabel6.Location = new System.Drawing.Point(0, 241);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(128, 28);
			this.ultraLabel6.TabIndex = 1028;
			this.ultraLabel6.Text = "Consulta de Doc. Não Encerrados:";
			// 
			// ultraLabel20
			// 
			this.ultraLabel20.AutoSize = true;
			this.ultraLabel20.Location = new System.Drawing.Point(-2, 87);
			this.ultraLabel20.Name = "ultraLabel20";
			this.ultraLabel20.Size = new System.Drawing.Size(265, 14);
			this.ultraLabel20.TabIndex = 1025;
			this.ultraLabel20.Text = "Mensagem para WebService off-line (e-Integration):";
			// 
			// txtOfflineMsg
			// 
			appearance2103.BackColor = System.Drawing.Color.White;
			this.txtOfflineMsg.Appearance = appearance2103;
			this.txtOfflineMsg.BackColor = System.Drawing.Color.White;
			this.txtOfflineMsg.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtOfflineMsg.Location = new System.Drawing.Point(274, 83);
			this.txtOfflineMsg.MaxLength = 255;
			this.txtOfflineMsg.Name = "txtOfflineMsg";
			this.txtOfflineMsg.Size = new System.Drawing.Size(247, 21);
			this.txtOfflineMsg.TabIndex = 9;
			this.txtOfflineMsg.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// rbCurrentStatus
			// 
			this.rbCurrentStatus.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.rbCurrentStatus.CheckedIndex = 1;
			valueListItem1.DataValue = "Default Item";
			valueListItem1.DisplayText = "Off-line";
			valueListItem2.DataValue = "ValueListItem1";
			valueListItem2.DisplayText = "On-line";
			this.rbCurrentStatus.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
			this.rbCurrentStatus.Location = new System.Drawing.Point(180, 63);
			this.rbCurrentStatus.Name = "rbCurrentStatus";
			this.rbCurrentStatus.Size = new System.Drawing.Size(118, 14);
			this.rbCurrentStatus.TabIndex = 8;
			this.rbCurrentStatus.Text = "On-line";
			this.rbCurrentStatus.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel17
			// 
			this.ultraLabel17.AutoSize = true;
			this.ultraLabel17.Location = new System.Drawing.Point(-2, 64);
			this.ultraLabel17.Name = "ultraLabel17";
			this.ultraLabel17.Size = new System.Drawing.Size(174, 14);
			this.ultraLabel17.TabIndex = 4;
			this.ultraLabel17.Text = "Status atual Recepção e Retorno:";
			// 
			// lbTimeZone
			// 
			this.lbTimeZone.AutoSize = true;
			this.lbTimeZone.Location = new System.Drawing.Point(406, 305);
			this.lbTimeZone.Name = "lbTimeZone";
			this.lbTimeZone.Size = new System.Drawing.Size(71, 14);
			this.lbTimeZone.TabIndex = 1011;
			this.lbTimeZone.Text = "Fuso horário:";
			// 
			// txtCabEvent
			// 
			appearance29.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtCabEvent.Appearance = appearance29;
			this.txtCabEvent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtCabEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtCabEvent.Location = new System.Drawing.Point(411, 188);
			this.txtCabEvent.MaxLength = 20;
			this.txtCabEvent.Name = "txtCabEvent";
			this.txtCabEvent.Size = new System.Drawing.Size(110, 21);
			this.txtCabEvent.TabIndex = 15;
			this.txtCabEvent.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// txtEvent
			// 
			appearance30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtEvent.Appearance = appearance30;
			this.txtEvent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtEvent.Location = new System.Drawing.Point(133, 188);
			this.txtEvent.MaxLength = 255;
			this.txtEvent.Name = "txtEvent";
			this.txtEvent.Size = new System.Drawing.Size(272, 21);
			this.txtEvent.TabIndex = 14;
			this.txtEvent.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel13
			// 
			this.ultraLabel13.AutoSize = true;
			this.ultraLabel13.Location = new System.Drawing.Point(0, 192);
			this.ultraLabel13.Name = "ultraLabel13";
			this.ultraLabel13.Size = new System.Drawing.Size(118, 14);
			this.ultraLabel13.TabIndex = 23;
			this.ultraLabel13.Text = "Recepção de Eventos:";
			// 
			// txtCabStatus
			// 
			appearance31.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtCabStatus.Appearance = appearance31;
			this.txtCabStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtCabStatus.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtCabStatus.Location = new System.Drawing.Point(411, 161);
			this.txtCabStatus.MaxLength = 20;
			this.txtCabStatus.Name = "txtCabStatus";
			this.txtCabStatus.Size = new System.Drawing.Size(110, 21);
			this.txtCabStatus.TabIndex = 13;
			this.txtCabStatus.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// lbTimeLimitCanc
			// 
			this.lbTimeLimitCanc.AutoSize = true;
			this.lbTimeLimitCanc.Location = new System.Drawing.Point(250, 305);
			this.lbTimeLimitCanc.Name = "lbTimeLimitCanc";
			this.lbTimeLimitCanc.Size = new System.Drawing.Size(101, 14);
			this.lbTimeLimitCanc.TabIndex = 1010;
			this.lbTimeLimitCanc.Text = "Tempo limite (min):";
			// 
			// txtCabConsultation
			// 
			appearance32.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtCabConsultation.Appearance = appearance32;
			this.txtCabConsultation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtCabConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtCabConsultation.Location = new System.Drawing.Point(411, 134);
			this.txtCabConsultation.MaxLength = 20;
			this.txtCabConsultation.Name = "txtCabConsultation";
			this.txtCabConsultation.Size = new System.Drawing.Size(110, 21);
			this.txtCabConsultation.TabIndex = 11;
			this.txtCabConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// chkControlCancTime
			// 
			this.chkControlCancTime.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
			this.chkControlCancTime.Location = new System.Drawing.Point(4, 303);
			this.chkControlCancTime.Name = "chkControlCancTime";
			this.chkControlCancTime.Size = new System.Drawing.Size(233, 20);
			this.chkControlCancTime.TabIndex = 16;
			this.chkControlCancTime.Text = "Controlar tempo limite para cancelamento";
			this.chkControlCancTime.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// txtStatus
			// 
			appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtStatus.Appearance = appearance11;
			this.txtStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtStatus.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtStatus.Location = new System.Drawing.Point(133, 161);
			this.txtStatus.MaxLength = 255;
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.Size = new System.Drawing.Size(272, 21);
			this.txtStatus.TabIndex = 12;
			this.txtStatus.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// txtConsultation
			// 
			appearance15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtConsultation.Appearance = appearance15;
			this.txtConsultation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.txtConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtConsultation.Location = new System.Drawing.Point(132, 134);
			this.txtConsultation.MaxLength = 255;
			this.txtConsultation.Name = "txtConsultation";
			this.txtConsultation.Size = new System.Drawing.Size(273, 21);
			this.txtConsultation.TabIndex = 10;
			this.txtConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// ultraLabel11
			// 
			this.ultraLabel11.AutoSize = true;
			this.ultraLabel11.Location = new System.Drawing.Point(411, 17);
			this.ultraLabel11.Name = "ultraLabel11";
			this.ultraLabel11.Size = new System.Drawing.Size(95, 14);
			this.ultraLabel11.TabIndex = 10;
			this.ultraLabel11.Text = "Versão cabeçalho";
			// 
			// ultraLabel10
			// 
			this.ultraLabel10.AutoSize = true;
			this.ultraLabel10.Location = new System.Drawing.Point(133, 17);
			this.ultraLabel10.Name = "ultraLabel10";
			this.ultraLabel10.Size = new System.Drawing.Size(65, 14);
			this.ultraLabel10.TabIndex = 9;
			this.ultraLabel10.Text = "WebService";
			// 
			// ultraLabel9
			// 
			this.ultraLabel9.AutoSize = true;
			this.ultraLabel9.Location = new System.Drawing.Point(0, 165);
			this.ultraLabel9.Name = "ultraLabel9";
			this.ultraLabel9.Size = new System.Drawing.Size(39, 14);
			this.ultraLabel9.TabIndex = 8;
			this.ultraLabel9.Text = "Status:";
			// 
			// ultraLabel7
			// 
			this.ultraLabel7.AutoSize = true;
			this.ultraLabel7.Location = new System.Drawing.Point(-1, 138);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(52, 14);
			this.ultraLabel7.TabIndex = 6;
			this.ultraLabel7.Text = "Consulta:";
			// 
			// chkDontUseSOAPHeader
			// 
			this.chkDontUseSOAPHeader.AutoSize = true;
			this.chkDontUseSOAPHeader.Location = new System.Drawing.Point(11, 141);
			this.chkDontUseSOAPHeader.Name = "chkDontUseSOAPHeader";
			this.chkDontUseSOAPHeader.Size = new System.Drawing.Size(308, 17);
			this.chkDontUseSOAPHeader.TabIndex = 1039;
			this.chkDontUseSOAPHeader.Text = "Não usar o SOAP Header ao se conectar no WebService";
			this.chkDontUseSOAPHeader.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
			// 
			// MDFeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1073, 436);
			this.Controls.Add(this.chkDontUseSOAPHeader);
			this.Controls.Add(this.ultraGroupBox1);
			this.Controls.Add(this.ultraGroupBox2);
			this.Controls.Add(this.txtLotsToOffline);
			this.Controls.Add(this.ultraLabel3);
			this.Controls.Add(this.cmbUf);
			this.Controls.Add(this.ultraLabel15);
			this.Controls.Add(this.cmbTypeAmb);
			this.Controls.Add(this.ultraLabel14);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txtId);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.ultraLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MDFeDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MDFe";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MDFeDialog_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtTypeAmb)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtUf)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRemoveTags)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTypeAmb)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbUf)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLotsToOffline)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTimeZone)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTimeLimitCanc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			this.ultraGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtTagPath)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeTagsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtCabSynchronous)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSynchronous)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabQrCode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtQRcode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabVersionConsultDFe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtConsultDFe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabConsultNotClosed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtConsultNotClosed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOfflineMsg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCurrentStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabEvent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtEvent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCabConsultation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkControlCancTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtConsultation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDontUseSOAPHeader)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }
}
