namespace JalvaTec.Connector.Settings.Controls.User
{
    partial class ColdPermissionDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColdPermissionDialog));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtPermissions", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtRestrictions", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtUsersGroups", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("profile");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("profileid");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddAllowed = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveAllowed = new System.Windows.Forms.ToolStripButton();
            this.allowedGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsPermissionsRestrictions = new System.Data.DataSet();
            this.dtPermissions = new System.Data.DataTable();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dtRestrictions = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.txtAllowed = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddDenied = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveDenied = new System.Windows.Forms.ToolStripButton();
            this.deniedGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtDenied = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.fieldGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.groupRestrictiveFields = new Infragistics.Win.Misc.UltraGroupBox();
            this.groupUsers = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnAddUser = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveUser = new System.Windows.Forms.ToolStripButton();
            this.dgUsersGroups = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsUsers = new System.Data.DataSet();
            this.dtUsersGroups = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.groupPermissionsRestrictions = new Infragistics.Win.Misc.UltraGroupBox();
            this.tabPermissionsRestrictions = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.txtMetadata = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.treeImages = new System.Windows.Forms.ImageList(this.components);
            this.chkInvertUserPermissionLogicalOperator = new System.Windows.Forms.CheckBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtFilterUserRegisters = new System.Windows.Forms.ToolStripTextBox();
            this.ultraTabPageControl1.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allowedGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPermissionsRestrictions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtPermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtRestrictions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAllowed)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deniedGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDenied)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupRestrictiveFields)).BeginInit();
            this.groupRestrictiveFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupUsers)).BeginInit();
            this.groupUsers.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgUsersGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUsersGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupPermissionsRestrictions)).BeginInit();
            this.groupPermissionsRestrictions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabPermissionsRestrictions)).BeginInit();
            this.tabPermissionsRestrictions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMetadata)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.toolStrip);
            this.ultraTabPageControl1.Controls.Add(this.allowedGrid);
            this.ultraTabPageControl1.Controls.Add(this.txtAllowed);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(411, 154);
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAllowed,
            this.btnRemoveAllowed});
            this.toolStrip.Location = new System.Drawing.Point(318, 4);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(58, 25);
            this.toolStrip.TabIndex = 9;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddAllowed
            // 
            this.btnAddAllowed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddAllowed.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAllowed.Image")));
            this.btnAddAllowed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAllowed.Name = "btnAddAllowed";
            this.btnAddAllowed.Size = new System.Drawing.Size(23, 22);
            this.btnAddAllowed.Text = "Adicionar valor";
            this.btnAddAllowed.Click += new System.EventHandler(this.btnAddAllowed_Click);
            // 
            // btnRemoveAllowed
            // 
            this.btnRemoveAllowed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveAllowed.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAllowed.Image")));
            this.btnRemoveAllowed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveAllowed.Name = "btnRemoveAllowed";
            this.btnRemoveAllowed.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveAllowed.Text = "Remover valor";
            this.btnRemoveAllowed.Click += new System.EventHandler(this.btnRemoveAllowed_Click);
            // 
            // allowedGrid
            // 
            this.allowedGrid.DataMember = "dtPermissions";
            this.allowedGrid.DataSource = this.dsPermissionsRestrictions;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.allowedGrid.DisplayLayout.Appearance = appearance1;
            this.allowedGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.Caption = "Valores Permitidos";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1});
            this.allowedGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.allowedGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.allowedGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.allowedGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.allowedGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.allowedGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.allowedGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.allowedGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.allowedGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.allowedGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.allowedGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.allowedGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.allowedGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.allowedGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.allowedGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.allowedGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.allowedGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.allowedGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.allowedGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.allowedGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.allowedGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.allowedGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.allowedGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.allowedGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.allowedGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.allowedGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.allowedGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.allowedGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.allowedGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.allowedGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.allowedGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.allowedGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.allowedGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.allowedGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.allowedGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.allowedGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.allowedGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.allowedGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.allowedGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.allowedGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.allowedGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.allowedGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.allowedGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.allowedGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.allowedGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.allowedGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.allowedGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.allowedGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.allowedGrid.Location = new System.Drawing.Point(3, 34);
            this.allowedGrid.Name = "allowedGrid";
            this.allowedGrid.Size = new System.Drawing.Size(408, 120);
            this.allowedGrid.TabIndex = 10;
            this.allowedGrid.Text = "ultraGrid1";
            // 
            // dsPermissionsRestrictions
            // 
            this.dsPermissionsRestrictions.DataSetName = "NewDataSet";
            this.dsPermissionsRestrictions.Tables.AddRange(new System.Data.DataTable[] {
            this.dtPermissions,
            this.dtRestrictions});
            // 
            // dtPermissions
            // 
            this.dtPermissions.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn2});
            this.dtPermissions.TableName = "dtPermissions";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Valores permitidos";
            this.dataColumn2.ColumnName = "value";
            // 
            // dtRestrictions
            // 
            this.dtRestrictions.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5});
            this.dtRestrictions.TableName = "dtRestrictions";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Valores Negados";
            this.dataColumn5.ColumnName = "value";
            // 
            // txtAllowed
            // 
            appearance13.BackColor = System.Drawing.Color.White;
            this.txtAllowed.Appearance = appearance13;
            this.txtAllowed.BackColor = System.Drawing.Color.White;
            this.txtAllowed.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtAllowed.Location = new System.Drawing.Point(3, 8);
            this.txtAllowed.Name = "txtAllowed";
            this.txtAllowed.Size = new System.Drawing.Size(312, 21);
            this.txtAllowed.TabIndex = 8;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.toolStrip1);
            this.ultraTabPageControl2.Controls.Add(this.deniedGrid);
            this.ultraTabPageControl2.Controls.Add(this.txtDenied);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(411, 154);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddDenied,
            this.btnRemoveDenied});
            this.toolStrip1.Location = new System.Drawing.Point(318, 4);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(58, 25);
            this.toolStrip1.TabIndex = 26;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddDenied
            // 
            this.btnAddDenied.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddDenied.Image = ((System.Drawing.Image)(resources.GetObject("btnAddDenied.Image")));
            this.btnAddDenied.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddDenied.Name = "btnAddDenied";
            this.btnAddDenied.Size = new System.Drawing.Size(23, 22);
            this.btnAddDenied.Text = "Adicionar valor";
            this.btnAddDenied.Click += new System.EventHandler(this.btnAddDenied_Click);
            // 
            // btnRemoveDenied
            // 
            this.btnRemoveDenied.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveDenied.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveDenied.Image")));
            this.btnRemoveDenied.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveDenied.Name = "btnRemoveDenied";
            this.btnRemoveDenied.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveDenied.Text = "Remover valor";
            this.btnRemoveDenied.Click += new System.EventHandler(this.btnRemoveDenied_Click);
            // 
            // deniedGrid
            // 
            this.deniedGrid.DataMember = "dtRestrictions";
            this.deniedGrid.DataSource = this.dsPermissionsRestrictions;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.deniedGrid.DisplayLayout.Appearance = appearance14;
            this.deniedGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn2});
            this.deniedGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.deniedGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.deniedGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.deniedGrid.DisplayLayout.GroupByBox.Appearance = appearance15;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            this.deniedGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance16;
            this.deniedGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance17.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance17.BackColor2 = System.Drawing.SystemColors.Control;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance17.ForeColor = System.Drawing.SystemColors.GrayText;
            this.deniedGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance17;
            this.deniedGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.deniedGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deniedGrid.DisplayLayout.Override.ActiveCellAppearance = appearance18;
            appearance19.BackColor = System.Drawing.SystemColors.Highlight;
            appearance19.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.deniedGrid.DisplayLayout.Override.ActiveRowAppearance = appearance19;
            this.deniedGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.deniedGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.deniedGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            this.deniedGrid.DisplayLayout.Override.CardAreaAppearance = appearance20;
            appearance21.BorderColor = System.Drawing.Color.Silver;
            appearance21.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.deniedGrid.DisplayLayout.Override.CellAppearance = appearance21;
            this.deniedGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.deniedGrid.DisplayLayout.Override.CellPadding = 0;
            appearance22.BackColor = System.Drawing.SystemColors.Control;
            appearance22.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance22.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance22.BorderColor = System.Drawing.SystemColors.Window;
            this.deniedGrid.DisplayLayout.Override.GroupByRowAppearance = appearance22;
            appearance23.TextHAlignAsString = "Left";
            this.deniedGrid.DisplayLayout.Override.HeaderAppearance = appearance23;
            this.deniedGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.deniedGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance24.BackColor = System.Drawing.SystemColors.Window;
            appearance24.BorderColor = System.Drawing.Color.Silver;
            this.deniedGrid.DisplayLayout.Override.RowAppearance = appearance24;
            this.deniedGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.deniedGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.deniedGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.deniedGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance25.BackColor = System.Drawing.SystemColors.ControlLight;
            this.deniedGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance25;
            this.deniedGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.deniedGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.deniedGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deniedGrid.Location = new System.Drawing.Point(3, 34);
            this.deniedGrid.Name = "deniedGrid";
            this.deniedGrid.Size = new System.Drawing.Size(408, 120);
            this.deniedGrid.TabIndex = 24;
            this.deniedGrid.Text = "ultraGrid1";
            // 
            // txtDenied
            // 
            appearance26.BackColor = System.Drawing.Color.White;
            this.txtDenied.Appearance = appearance26;
            this.txtDenied.BackColor = System.Drawing.Color.White;
            this.txtDenied.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtDenied.Location = new System.Drawing.Point(3, 8);
            this.txtDenied.Name = "txtDenied";
            this.txtDenied.Size = new System.Drawing.Size(312, 21);
            this.txtDenied.TabIndex = 25;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel2.TabIndex = 0;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel1.TabIndex = 7;
            this.ultraLabel1.Text = "Metadata:";
            // 
            // fieldGrid
            // 
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            appearance27.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.fieldGrid.DisplayLayout.Appearance = appearance27;
            this.fieldGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn3.Header.Caption = "Nome";
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Width = 138;
            ultraGridColumn4.Header.Caption = "Descrição";
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            this.fieldGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.fieldGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.fieldGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance28.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance28.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance28.BorderColor = System.Drawing.SystemColors.Window;
            this.fieldGrid.DisplayLayout.GroupByBox.Appearance = appearance28;
            appearance29.ForeColor = System.Drawing.SystemColors.GrayText;
            this.fieldGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance29;
            this.fieldGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance30.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance30.BackColor2 = System.Drawing.SystemColors.Control;
            appearance30.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this.fieldGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance30;
            this.fieldGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.fieldGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance31.BackColor = System.Drawing.SystemColors.Window;
            appearance31.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fieldGrid.DisplayLayout.Override.ActiveCellAppearance = appearance31;
            appearance32.BackColor = System.Drawing.SystemColors.Highlight;
            appearance32.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.fieldGrid.DisplayLayout.Override.ActiveRowAppearance = appearance32;
            this.fieldGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.fieldGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.fieldGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.fieldGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.fieldGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.fieldGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.fieldGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.fieldGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.fieldGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.fieldGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.fieldGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.fieldGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.fieldGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.fieldGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.fieldGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.fieldGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.fieldGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.fieldGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance33.BackColor = System.Drawing.SystemColors.Window;
            this.fieldGrid.DisplayLayout.Override.CardAreaAppearance = appearance33;
            appearance34.BorderColor = System.Drawing.Color.Silver;
            appearance34.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.fieldGrid.DisplayLayout.Override.CellAppearance = appearance34;
            this.fieldGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.fieldGrid.DisplayLayout.Override.CellPadding = 0;
            appearance35.BackColor = System.Drawing.SystemColors.Control;
            appearance35.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance35.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance35.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance35.BorderColor = System.Drawing.SystemColors.Window;
            this.fieldGrid.DisplayLayout.Override.GroupByRowAppearance = appearance35;
            appearance36.TextHAlignAsString = "Left";
            this.fieldGrid.DisplayLayout.Override.HeaderAppearance = appearance36;
            this.fieldGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.fieldGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance37.BackColor = System.Drawing.SystemColors.Window;
            appearance37.BorderColor = System.Drawing.Color.Silver;
            this.fieldGrid.DisplayLayout.Override.RowAppearance = appearance37;
            this.fieldGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.fieldGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.fieldGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.fieldGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.fieldGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance38.BackColor = System.Drawing.SystemColors.ControlLight;
            this.fieldGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance38;
            this.fieldGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.fieldGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.fieldGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fieldGrid.Location = new System.Drawing.Point(4, 21);
            this.fieldGrid.Name = "fieldGrid";
            this.fieldGrid.Size = new System.Drawing.Size(363, 407);
            this.fieldGrid.TabIndex = 2;
            this.fieldGrid.Text = "ultraGrid1";
            this.fieldGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.fieldGrid_AfterSelectChange);
            // 
            // groupRestrictiveFields
            // 
            this.groupRestrictiveFields.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.groupRestrictiveFields.Controls.Add(this.fieldGrid);
            this.groupRestrictiveFields.Location = new System.Drawing.Point(22, 46);
            this.groupRestrictiveFields.Name = "groupRestrictiveFields";
            this.groupRestrictiveFields.Size = new System.Drawing.Size(371, 432);
            this.groupRestrictiveFields.TabIndex = 1;
            this.groupRestrictiveFields.Text = "Campos restritivos";
            // 
            // groupUsers
            // 
            this.groupUsers.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.groupUsers.Controls.Add(this.toolStrip2);
            this.groupUsers.Controls.Add(this.dgUsersGroups);
            this.groupUsers.Location = new System.Drawing.Point(411, 46);
            this.groupUsers.Name = "groupUsers";
            this.groupUsers.Size = new System.Drawing.Size(416, 223);
            this.groupUsers.TabIndex = 2;
            this.groupUsers.Text = "Usuários/Grupos";
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddUser,
            this.btnEdit,
            this.btnRemoveUser,
            this.toolStripLabel1,
            this.txtFilterUserRegisters});
            this.toolStrip2.Location = new System.Drawing.Point(0, 23);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(416, 25);
            this.toolStrip2.Stretch = true;
            this.toolStrip2.TabIndex = 11;
            this.toolStrip2.Text = "toolStrip1";
            // 
            // btnAddUser
            // 
            this.btnAddUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddUser.Image = ((System.Drawing.Image)(resources.GetObject("btnAddUser.Image")));
            this.btnAddUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(23, 22);
            this.btnAddUser.Text = "Adicionar usuário/grupo";
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEdit.Enabled = false;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(23, 22);
            this.btnEdit.Text = "Editar Perfil";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnRemoveUser
            // 
            this.btnRemoveUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveUser.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveUser.Image")));
            this.btnRemoveUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveUser.Name = "btnRemoveUser";
            this.btnRemoveUser.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveUser.Text = "Remover usuário/grupo";
            this.btnRemoveUser.Click += new System.EventHandler(this.btnRemoveUser_Click);
            // 
            // dgUsersGroups
            // 
            this.dgUsersGroups.DataMember = "dtUsersGroups";
            this.dgUsersGroups.DataSource = this.dsUsers;
            appearance39.BackColor = System.Drawing.SystemColors.Window;
            appearance39.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.dgUsersGroups.DisplayLayout.Appearance = appearance39;
            this.dgUsersGroups.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn5.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridColumn6.Width = 185;
            ultraGridColumn7.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn7.Header.VisiblePosition = 2;
            ultraGridColumn7.Width = 94;
            ultraGridColumn8.Header.Caption = "Perfil";
            ultraGridColumn8.Header.VisiblePosition = 3;
            ultraGridColumn9.Header.VisiblePosition = 4;
            ultraGridColumn9.Hidden = true;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9});
            this.dgUsersGroups.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.dgUsersGroups.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.dgUsersGroups.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance40.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance40.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance40.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance40.BorderColor = System.Drawing.SystemColors.Window;
            this.dgUsersGroups.DisplayLayout.GroupByBox.Appearance = appearance40;
            appearance41.ForeColor = System.Drawing.SystemColors.GrayText;
            this.dgUsersGroups.DisplayLayout.GroupByBox.BandLabelAppearance = appearance41;
            this.dgUsersGroups.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.dgUsersGroups.DisplayLayout.GroupByBox.Hidden = true;
            appearance42.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance42.BackColor2 = System.Drawing.SystemColors.Control;
            appearance42.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance42.ForeColor = System.Drawing.SystemColors.GrayText;
            this.dgUsersGroups.DisplayLayout.GroupByBox.PromptAppearance = appearance42;
            this.dgUsersGroups.DisplayLayout.MaxColScrollRegions = 1;
            this.dgUsersGroups.DisplayLayout.MaxRowScrollRegions = 1;
            appearance43.BackColor = System.Drawing.SystemColors.Window;
            appearance43.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dgUsersGroups.DisplayLayout.Override.ActiveCellAppearance = appearance43;
            appearance44.BackColor = System.Drawing.SystemColors.Highlight;
            appearance44.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgUsersGroups.DisplayLayout.Override.ActiveRowAppearance = appearance44;
            this.dgUsersGroups.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.dgUsersGroups.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.dgUsersGroups.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.dgUsersGroups.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dgUsersGroups.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.dgUsersGroups.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.dgUsersGroups.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.dgUsersGroups.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.dgUsersGroups.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.dgUsersGroups.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgUsersGroups.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgUsersGroups.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.dgUsersGroups.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgUsersGroups.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgUsersGroups.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.dgUsersGroups.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.dgUsersGroups.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.dgUsersGroups.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance45.BackColor = System.Drawing.SystemColors.Window;
            this.dgUsersGroups.DisplayLayout.Override.CardAreaAppearance = appearance45;
            appearance46.BorderColor = System.Drawing.Color.Silver;
            appearance46.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.dgUsersGroups.DisplayLayout.Override.CellAppearance = appearance46;
            this.dgUsersGroups.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.dgUsersGroups.DisplayLayout.Override.CellPadding = 0;
            appearance47.BackColor = System.Drawing.SystemColors.Control;
            appearance47.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance47.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance47.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance47.BorderColor = System.Drawing.SystemColors.Window;
            this.dgUsersGroups.DisplayLayout.Override.GroupByRowAppearance = appearance47;
            appearance48.TextHAlignAsString = "Left";
            this.dgUsersGroups.DisplayLayout.Override.HeaderAppearance = appearance48;
            this.dgUsersGroups.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.dgUsersGroups.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance49.BackColor = System.Drawing.SystemColors.Window;
            appearance49.BorderColor = System.Drawing.Color.Silver;
            this.dgUsersGroups.DisplayLayout.Override.RowAppearance = appearance49;
            this.dgUsersGroups.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.dgUsersGroups.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.dgUsersGroups.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.dgUsersGroups.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dgUsersGroups.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance50.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dgUsersGroups.DisplayLayout.Override.TemplateAddRowAppearance = appearance50;
            this.dgUsersGroups.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.dgUsersGroups.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.dgUsersGroups.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.dgUsersGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgUsersGroups.Location = new System.Drawing.Point(0, 51);
            this.dgUsersGroups.Name = "dgUsersGroups";
            this.dgUsersGroups.Size = new System.Drawing.Size(416, 168);
            this.dgUsersGroups.TabIndex = 3;
            this.dgUsersGroups.Text = "ultraGrid1";
            this.dgUsersGroups.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.Ultragrid_AfterSelectChange);
            this.dgUsersGroups.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.dgUsersGroups_DoubleClickRow);
            // 
            // dsUsers
            // 
            this.dsUsers.DataSetName = "NewDataSet";
            this.dsUsers.Tables.AddRange(new System.Data.DataTable[] {
            this.dtUsersGroups});
            // 
            // dtUsersGroups
            // 
            this.dtUsersGroups.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn6,
            this.dataColumn7});
            this.dtUsersGroups.TableName = "dtUsersGroups";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "ID";
            this.dataColumn1.ColumnName = "id";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Nome";
            this.dataColumn3.ColumnName = "name";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Tipo";
            this.dataColumn4.ColumnName = "type";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "profile";
            this.dataColumn6.ColumnName = "profile";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "profileid";
            // 
            // groupPermissionsRestrictions
            // 
            this.groupPermissionsRestrictions.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.groupPermissionsRestrictions.Controls.Add(this.tabPermissionsRestrictions);
            this.groupPermissionsRestrictions.Location = new System.Drawing.Point(408, 275);
            this.groupPermissionsRestrictions.Name = "groupPermissionsRestrictions";
            this.groupPermissionsRestrictions.Size = new System.Drawing.Size(419, 203);
            this.groupPermissionsRestrictions.TabIndex = 3;
            this.groupPermissionsRestrictions.Text = "Permissões/Restrições";
            // 
            // tabPermissionsRestrictions
            // 
            this.tabPermissionsRestrictions.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabPermissionsRestrictions.Controls.Add(this.ultraTabPageControl1);
            this.tabPermissionsRestrictions.Controls.Add(this.ultraTabPageControl2);
            this.tabPermissionsRestrictions.Location = new System.Drawing.Point(4, 19);
            this.tabPermissionsRestrictions.Name = "tabPermissionsRestrictions";
            this.tabPermissionsRestrictions.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabPermissionsRestrictions.Size = new System.Drawing.Size(415, 180);
            this.tabPermissionsRestrictions.TabIndex = 7;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Permitido";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Negado";
            this.tabPermissionsRestrictions.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(411, 154);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(671, 493);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(752, 493);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtMetadata
            // 
            appearance51.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance51.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance51.ForeColor = System.Drawing.Color.White;
            appearance51.ForeColorDisabled = System.Drawing.Color.White;
            appearance51.TextHAlignAsString = "Left";
            appearance51.TextVAlignAsString = "Middle";
            this.txtMetadata.Appearance = appearance51;
            this.txtMetadata.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtMetadata.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtMetadata.Enabled = false;
            this.txtMetadata.Location = new System.Drawing.Point(73, 9);
            this.txtMetadata.Name = "txtMetadata";
            this.txtMetadata.ReadOnly = true;
            this.txtMetadata.Size = new System.Drawing.Size(320, 21);
            this.txtMetadata.TabIndex = 0;
            this.txtMetadata.TabStop = false;
            // 
            // treeImages
            // 
            this.treeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImages.ImageStream")));
            this.treeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImages.Images.SetKeyName(0, "User 3.png");
            this.treeImages.Images.SetKeyName(1, "Group.png");
            // 
            // chkInvertUserPermissionLogicalOperator
            // 
            this.chkInvertUserPermissionLogicalOperator.AutoSize = true;
            this.chkInvertUserPermissionLogicalOperator.Location = new System.Drawing.Point(12, 499);
            this.chkInvertUserPermissionLogicalOperator.Name = "chkInvertUserPermissionLogicalOperator";
            this.chkInvertUserPermissionLogicalOperator.Size = new System.Drawing.Size(478, 17);
            this.chkInvertUserPermissionLogicalOperator.TabIndex = 12;
            this.chkInvertUserPermissionLogicalOperator.Text = "A ocorrência de apenas uma das permissões já permite a exibição do documento no e-ColdWeb";
            this.chkInvertUserPermissionLogicalOperator.UseVisualStyleBackColor = true;
            this.chkInvertUserPermissionLogicalOperator.CheckedChanged += new System.EventHandler(this.chkInvertUserPermissionLogicalOperator_CheckedChanged);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Padding = new System.Windows.Forms.Padding(155, 0, 0, 0);
            this.toolStripLabel1.Size = new System.Drawing.Size(192, 22);
            this.toolStripLabel1.Text = "Filtrar";
            this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFilterUserRegisters
            // 
            this.txtFilterUserRegisters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilterUserRegisters.Name = "txtFilterUserRegisters";
            this.txtFilterUserRegisters.Size = new System.Drawing.Size(140, 25);
            this.txtFilterUserRegisters.TextChanged += new System.EventHandler(this.txtFilterUserRegisters_ValueChanged);
            // 
            // ColdPermissionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 530);
            this.Controls.Add(this.chkInvertUserPermissionLogicalOperator);
            this.Controls.Add(this.groupPermissionsRestrictions);
            this.Controls.Add(this.txtMetadata);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupUsers);
            this.Controls.Add(this.groupRestrictiveFields);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColdPermissionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Permissões e-ColdWeb";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColdPermissionDialog_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allowedGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPermissionsRestrictions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtPermissions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtRestrictions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAllowed)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deniedGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDenied)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupRestrictiveFields)).EndInit();
            this.groupRestrictiveFields.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupUsers)).EndInit();
            this.groupUsers.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgUsersGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUsersGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupPermissionsRestrictions)).EndInit();
            this.groupPermissionsRestrictions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabPermissionsRestrictions)).EndInit();
            this.tabPermissionsRestrictions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMetadata)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinGrid.UltraGrid fieldGrid;
        private Infragistics.Win.Misc.UltraGroupBox groupRestrictiveFields;
        private Infragistics.Win.Misc.UltraGroupBox groupUsers;
        private Infragistics.Win.Misc.UltraGroupBox groupPermissionsRestrictions;
        private Infragistics.Win.UltraWinGrid.UltraGrid allowedGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAllowed;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabPermissionsRestrictions;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinGrid.UltraGrid deniedGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDenied;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnAddAllowed;
        private System.Windows.Forms.ToolStripButton btnRemoveAllowed;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAddDenied;
        private System.Windows.Forms.ToolStripButton btnRemoveDenied;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMetadata;
        private System.Windows.Forms.ImageList treeImages;
        private System.Windows.Forms.CheckBox chkInvertUserPermissionLogicalOperator;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnAddUser;
        private System.Windows.Forms.ToolStripButton btnRemoveUser;
        private Infragistics.Win.UltraWinGrid.UltraGrid dgUsersGroups;
        private System.Data.DataSet dsUsers;
        private System.Data.DataTable dtUsersGroups;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataSet dsPermissionsRestrictions;
        private System.Data.DataTable dtPermissions;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataTable dtRestrictions;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Data.DataColumn dataColumn7;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox txtFilterUserRegisters;
    }
}
