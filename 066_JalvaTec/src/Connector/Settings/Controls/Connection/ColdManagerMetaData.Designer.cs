namespace JalvaTec.Connector.Settings.Controls.Connection
{
    partial class ColdManagerMetaData
    {
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private System.Windows.Forms.ComboBox cbformdata;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraButton btnSelecionar;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbDocumentFieldCompact;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private System.Windows.Forms.ComboBox cbFiedlType;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtcoldmetadataname;
        private Infragistics.Win.UltraWinGrid.UltraGrid dgManagerMetaData;
        private System.Windows.Forms.CheckedListBox lbFields;
        private Infragistics.Win.Misc.UltraButton btnRemoveFields;
        private Infragistics.Win.Misc.UltraButton btnAddfields;
        private System.Windows.Forms.ListBox lbFieldsSelected;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraButton btnConfigurarCampo;
        private Infragistics.Win.Misc.UltraButton btnApagarCampos;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtdatabasename;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSpecialKind;
        private Infragistics.Win.Misc.UltraButton btnEdit;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbMultiplePages;
        private System.Windows.Forms.ComboBox cbSpecialKind;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private System.Windows.Forms.ComboBox cbOrderByField;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private System.Windows.Forms.ComboBox cbOrderType;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkOrderBy;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("description");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("visible");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColdManagerMetaData));
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.cbformdata = new System.Windows.Forms.ComboBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnConfigurarCampo = new Infragistics.Win.Misc.UltraButton();
            this.btnEdit = new Infragistics.Win.Misc.UltraButton();
            this.btnApagarCampos = new Infragistics.Win.Misc.UltraButton();
            this.lbFieldsSelected = new System.Windows.Forms.ListBox();
            this.btnRemoveFields = new Infragistics.Win.Misc.UltraButton();
            this.btnAddfields = new Infragistics.Win.Misc.UltraButton();
            this.lbFields = new System.Windows.Forms.CheckedListBox();
            this.dgManagerMetaData = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.cbDocumentFieldCompact = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.cbFiedlType = new System.Windows.Forms.ComboBox();
            this.btnSelecionar = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.txtcoldmetadataname = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtdatabasename = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.chkSpecialKind = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbMultiplePages = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbSpecialKind = new System.Windows.Forms.ComboBox();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cbOrderType = new System.Windows.Forms.ComboBox();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.chkOrderBy = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbOrderByField = new System.Windows.Forms.ComboBox();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgManagerMetaData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDocumentFieldCompact)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtcoldmetadataname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtdatabasename)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSpecialKind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMultiplePages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkOrderBy)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(423, 651);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(504, 651);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cbformdata
            // 
            this.cbformdata.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cbformdata.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbformdata.FormattingEnabled = true;
            this.cbformdata.Location = new System.Drawing.Point(101, 118);
            this.cbformdata.Name = "cbformdata";
            this.cbformdata.Size = new System.Drawing.Size(396, 21);
            this.cbformdata.TabIndex = 4;
            this.cbformdata.SelectedIndexChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 121);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel1.TabIndex = 35;
            this.ultraLabel1.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox1.Controls.Add(this.btnConfigurarCampo);
            this.ultraGroupBox1.Controls.Add(this.btnEdit);
            this.ultraGroupBox1.Controls.Add(this.btnApagarCampos);
            this.ultraGroupBox1.Controls.Add(this.lbFieldsSelected);
            this.ultraGroupBox1.Controls.Add(this.btnRemoveFields);
            this.ultraGroupBox1.Controls.Add(this.btnAddfields);
            this.ultraGroupBox1.Controls.Add(this.lbFields);
            this.ultraGroupBox1.Controls.Add(this.dgManagerMetaData);
            this.ultraGroupBox1.Location = new System.Drawing.Point(4, 141);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(580, 335);
            this.ultraGroupBox1.TabIndex = 6;
            this.ultraGroupBox1.Text = "Campos";
            // 
            // btnConfigurarCampo
            // 
            this.btnConfigurarCampo.Location = new System.Drawing.Point(459, 120);
            this.btnConfigurarCampo.Name = "btnConfigurarCampo";
            this.btnConfigurarCampo.Size = new System.Drawing.Size(117, 23);
            this.btnConfigurarCampo.TabIndex = 12;
            this.btnConfigurarCampo.Text = "Configurar campo";
            this.btnConfigurarCampo.Click += new System.EventHandler(this.btnConfigurarCampo_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(419, 306);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 14;
            this.btnEdit.Text = "Editar";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnApagarCampos
            // 
            this.btnApagarCampos.Location = new System.Drawing.Point(500, 306);
            this.btnApagarCampos.Name = "btnApagarCampos";
            this.btnApagarCampos.Size = new System.Drawing.Size(75, 23);
            this.btnApagarCampos.TabIndex = 15;
            this.btnApagarCampos.Text = "Apagar";
            this.btnApagarCampos.Click += new System.EventHandler(this.btnApagarCampos_Click);
            // 
            // lbFieldsSelected
            // 
            this.lbFieldsSelected.ColumnWidth = 115;
            this.lbFieldsSelected.FormattingEnabled = true;
            this.lbFieldsSelected.Location = new System.Drawing.Point(325, 19);
            this.lbFieldsSelected.Name = "lbFieldsSelected";
            this.lbFieldsSelected.Size = new System.Drawing.Size(250, 95);
            this.lbFieldsSelected.TabIndex = 11;
            this.lbFieldsSelected.DoubleClick += new System.EventHandler(this.lbFieldsSelected_DoubleClick);
            // 
            // btnRemoveFields
            // 
            this.btnRemoveFields.Location = new System.Drawing.Point(274, 73);
            this.btnRemoveFields.Name = "btnRemoveFields";
            this.btnRemoveFields.Size = new System.Drawing.Size(38, 23);
            this.btnRemoveFields.TabIndex = 10;
            this.btnRemoveFields.Text = "<<";
            this.btnRemoveFields.Click += new System.EventHandler(this.btnRemoveFields_Click);
            // 
            // btnAddfields
            // 
            this.btnAddfields.Location = new System.Drawing.Point(274, 35);
            this.btnAddfields.Name = "btnAddfields";
            this.btnAddfields.Size = new System.Drawing.Size(38, 23);
            this.btnAddfields.TabIndex = 9;
            this.btnAddfields.Text = ">>";
            this.btnAddfields.Click += new System.EventHandler(this.btnAddfields_Click);
            // 
            // lbFields
            // 
            this.lbFields.CheckOnClick = true;
            this.lbFields.FormattingEnabled = true;
            this.lbFields.Location = new System.Drawing.Point(11, 19);
            this.lbFields.Name = "lbFields";
            this.lbFields.Size = new System.Drawing.Size(250, 94);
            this.lbFields.Sorted = true;
            this.lbFields.TabIndex = 8;
            // 
            // dgManagerMetaData
            // 
            this.dgManagerMetaData.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.Caption = "Nome";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 206;
            ultraGridColumn2.Header.Caption = "Descrição";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 214;
            ultraGridColumn3.Header.Caption = "Tipo";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 73;
            ultraGridColumn4.Header.Caption = "Visível";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 52;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.dgManagerMetaData.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.dgManagerMetaData.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.dgManagerMetaData.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.dgManagerMetaData.DisplayLayout.MaxRowScrollRegions = 1;
            this.dgManagerMetaData.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.dgManagerMetaData.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.dgManagerMetaData.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.dgManagerMetaData.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dgManagerMetaData.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.dgManagerMetaData.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.dgManagerMetaData.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.dgManagerMetaData.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.dgManagerMetaData.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.dgManagerMetaData.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgManagerMetaData.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgManagerMetaData.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.dgManagerMetaData.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgManagerMetaData.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgManagerMetaData.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.dgManagerMetaData.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.dgManagerMetaData.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.dgManagerMetaData.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.dgManagerMetaData.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.dgManagerMetaData.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.dgManagerMetaData.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.dgManagerMetaData.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dgManagerMetaData.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dgManagerMetaData.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dgManagerMetaData.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.dgManagerMetaData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgManagerMetaData.Location = new System.Drawing.Point(9, 149);
            this.dgManagerMetaData.Name = "dgManagerMetaData";
            this.dgManagerMetaData.Size = new System.Drawing.Size(566, 151);
            this.dgManagerMetaData.TabIndex = 13;
            this.dgManagerMetaData.Text = "ultraGrid1";
            this.dgManagerMetaData.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.dgManagerMetaData_DoubleClickRow);
            this.dgManagerMetaData.Validated += new System.EventHandler(this.dgManagerMetaData_Validated);
            // 
            // cbDocumentFieldCompact
            // 
            this.cbDocumentFieldCompact.Location = new System.Drawing.Point(26, 46);
            this.cbDocumentFieldCompact.Name = "cbDocumentFieldCompact";
            this.cbDocumentFieldCompact.Size = new System.Drawing.Size(85, 20);
            this.cbDocumentFieldCompact.TabIndex = 17;
            this.cbDocumentFieldCompact.Text = "Compactado";
            this.cbDocumentFieldCompact.Visible = false;
            this.cbDocumentFieldCompact.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(124, 49);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(29, 14);
            this.ultraLabel3.TabIndex = 39;
            this.ultraLabel3.Text = "Tipo:";
            // 
            // cbFiedlType
            // 
            this.cbFiedlType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cbFiedlType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFiedlType.FormattingEnabled = true;
            this.cbFiedlType.Location = new System.Drawing.Point(167, 46);
            this.cbFiedlType.Name = "cbFiedlType";
            this.cbFiedlType.Size = new System.Drawing.Size(199, 21);
            this.cbFiedlType.TabIndex = 18;
            this.cbFiedlType.SelectedIndexChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnSelecionar
            // 
            this.btnSelecionar.Location = new System.Drawing.Point(503, 116);
            this.btnSelecionar.Name = "btnSelecionar";
            this.btnSelecionar.Size = new System.Drawing.Size(75, 23);
            this.btnSelecionar.TabIndex = 5;
            this.btnSelecionar.Text = "Selecionar";
            this.btnSelecionar.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel4.TabIndex = 39;
            this.ultraLabel4.Text = "Nome:";
            // 
            // txtcoldmetadataname
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtcoldmetadataname.Appearance = appearance1;
            this.txtcoldmetadataname.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtcoldmetadataname.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtcoldmetadataname.Location = new System.Drawing.Point(101, 9);
            this.txtcoldmetadataname.Name = "txtcoldmetadataname";
            this.txtcoldmetadataname.Size = new System.Drawing.Size(396, 21);
            this.txtcoldmetadataname.TabIndex = 0;
            this.txtcoldmetadataname.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox3.Controls.Add(this.txtdatabasename);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox3.Controls.Add(this.cbFiedlType);
            this.ultraGroupBox3.Controls.Add(this.cbDocumentFieldCompact);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox3.Location = new System.Drawing.Point(13, 476);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(571, 73);
            this.ultraGroupBox3.TabIndex = 7;
            this.ultraGroupBox3.Text = "Campo Documento";
            // 
            // txtdatabasename
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtdatabasename.Appearance = appearance2;
            this.txtdatabasename.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtdatabasename.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtdatabasename.Location = new System.Drawing.Point(167, 19);
            this.txtdatabasename.Name = "txtdatabasename";
            this.txtdatabasename.Size = new System.Drawing.Size(199, 21);
            this.txtdatabasename.TabIndex = 16;
            this.txtdatabasename.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(26, 22);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(135, 14);
            this.ultraLabel2.TabIndex = 53;
            this.ultraLabel2.Text = "Campo (banco de dados):";
            // 
            // chkSpecialKind
            // 
            this.chkSpecialKind.Location = new System.Drawing.Point(101, 39);
            this.chkSpecialKind.Name = "chkSpecialKind";
            this.chkSpecialKind.Size = new System.Drawing.Size(240, 20);
            this.chkSpecialKind.TabIndex = 1;
            this.chkSpecialKind.Text = "Utilizar modelo de Metadados pré-definido";
            this.chkSpecialKind.CheckedChanged += new System.EventHandler(this.cbNFe_CheckedChanged);
            // 
            // cbMultiplePages
            // 
            this.cbMultiplePages.Location = new System.Drawing.Point(101, 92);
            this.cbMultiplePages.Name = "cbMultiplePages";
            this.cbMultiplePages.Size = new System.Drawing.Size(314, 20);
            this.cbMultiplePages.TabIndex = 3;
            this.cbMultiplePages.Text = "Permite múltiplas páginas";
            this.cbMultiplePages.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbSpecialKind
            // 
            this.cbSpecialKind.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cbSpecialKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpecialKind.FormattingEnabled = true;
            this.cbSpecialKind.Location = new System.Drawing.Point(101, 65);
            this.cbSpecialKind.Name = "cbSpecialKind";
            this.cbSpecialKind.Size = new System.Drawing.Size(397, 21);
            this.cbSpecialKind.TabIndex = 2;
            this.cbSpecialKind.SelectedIndexChanged += new System.EventHandler(this.cbSpecialKind_SelectedIndexChanged);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox2.Controls.Add(this.cbOrderType);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox2.Controls.Add(this.chkOrderBy);
            this.ultraGroupBox2.Controls.Add(this.cbOrderByField);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox2.Enabled = false;
            this.ultraGroupBox2.Location = new System.Drawing.Point(15, 555);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(569, 73);
            this.ultraGroupBox2.TabIndex = 8;
            this.ultraGroupBox2.Text = "Ordenação";
            // 
            // cbOrderType
            // 
            this.cbOrderType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cbOrderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrderType.Enabled = false;
            this.cbOrderType.FormattingEnabled = true;
            this.cbOrderType.Items.AddRange(new object[] {
            "Crescente",
            "Decrescente"});
            this.cbOrderType.Location = new System.Drawing.Point(408, 48);
            this.cbOrderType.Name = "cbOrderType";
            this.cbOrderType.Size = new System.Drawing.Size(108, 21);
            this.cbOrderType.TabIndex = 2;
            this.cbOrderType.SelectedIndexChanged += new System.EventHandler(this.cbOrderByField_SelectedIndexChanged);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(356, 51);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(46, 14);
            this.ultraLabel5.TabIndex = 56;
            this.ultraLabel5.Text = "Sentido:";
            // 
            // chkOrderBy
            // 
            this.chkOrderBy.Location = new System.Drawing.Point(24, 22);
            this.chkOrderBy.Name = "chkOrderBy";
            this.chkOrderBy.Size = new System.Drawing.Size(170, 20);
            this.chkOrderBy.TabIndex = 0;
            this.chkOrderBy.Text = "Definir campo de ordenação";
            this.chkOrderBy.CheckedChanged += new System.EventHandler(this.chkOrderBy_CheckedChanged);
            // 
            // cbOrderByField
            // 
            this.cbOrderByField.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cbOrderByField.DisplayMember = "description";
            this.cbOrderByField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrderByField.Enabled = false;
            this.cbOrderByField.FormattingEnabled = true;
            this.cbOrderByField.Location = new System.Drawing.Point(95, 48);
            this.cbOrderByField.Name = "cbOrderByField";
            this.cbOrderByField.Size = new System.Drawing.Size(206, 21);
            this.cbOrderByField.TabIndex = 1;
            this.cbOrderByField.ValueMember = "name";
            this.cbOrderByField.SelectedIndexChanged += new System.EventHandler(this.cbOrderByField_SelectedIndexChanged);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(45, 51);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(44, 14);
            this.ultraLabel6.TabIndex = 53;
            this.ultraLabel6.Text = "Campo:";
            // 
            // ColdManagerMetaData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(591, 686);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.cbSpecialKind);
            this.Controls.Add(this.cbMultiplePages);
            this.Controls.Add(this.chkSpecialKind);
            this.Controls.Add(this.ultraGroupBox3);
            this.Controls.Add(this.txtcoldmetadataname);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.btnSelecionar);
            this.Controls.Add(this.cbformdata);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ultraGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColdManagerMetaData";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuração de Metadata";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColdManagerMetaData_FormClosing);
            this.Load += new System.EventHandler(this.ColdManagerMetaData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgManagerMetaData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDocumentFieldCompact)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtcoldmetadataname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtdatabasename)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSpecialKind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMultiplePages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkOrderBy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
