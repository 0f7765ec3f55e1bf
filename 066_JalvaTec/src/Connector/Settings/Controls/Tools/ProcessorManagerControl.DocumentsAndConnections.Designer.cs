namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : System.Windows.Forms.UserControl
    {
        private void InitializeComponentPart4()
        {
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand13 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbDocuments", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn170 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Select");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn171 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LogDocId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn172 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Número");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn173 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Série", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn174 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Emissão");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn175 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Job");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn176 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sincronizado");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand14 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbColdConnections", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn197 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn198 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn199 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Compiled");
            Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand15 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbOfflineConnectionsAutomatic", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn200 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn201 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Conexão");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn202 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tipo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn203 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Instancia");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn204 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Job");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn205 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID do lote");
            Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance118 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance121 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance122 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance123 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand16 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbOfflineConnectionsConfig", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn206 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn207 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Conexão");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn208 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tipo");
            Infragistics.Win.Appearance appearance124 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance125 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance126 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance127 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance128 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance129 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance130 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance131 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance132 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance134 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessorManagerControl));
            this.btnDocSeachCheckAll.Text = "Marcar todos";
            this.btnDocSeachCheckAll.Click += new System.EventHandler(this.btnDocSearchCheckAll_Click);
            // 
            // btnDocSeachUncheckAll
            // 
            this.btnDocSeachUncheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDocSeachUncheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnDocSeachUncheckAll.Image")));
            this.btnDocSeachUncheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDocSeachUncheckAll.Name = "btnDocSeachUncheckAll";
            this.btnDocSeachUncheckAll.Size = new System.Drawing.Size(100, 22);
            this.btnDocSeachUncheckAll.Text = "Desmarcar todos";
            this.btnDocSeachUncheckAll.Click += new System.EventHandler(this.btnDocSearchUnCheckAll_Click);
            // 
            // btnValidateDocument
            // 
            this.btnValidateDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValidateDocument.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013;
            this.btnValidateDocument.Enabled = false;
            this.btnValidateDocument.Location = new System.Drawing.Point(724, 180);
            this.btnValidateDocument.Name = "btnValidateDocument";
            this.btnValidateDocument.Size = new System.Drawing.Size(123, 23);
            this.btnValidateDocument.TabIndex = 15;
            this.btnValidateDocument.Text = "Validar documento";
            this.btnValidateDocument.Click += new System.EventHandler(this.btnValidateDocument_Click);
            // 
            // btnNotSync
            // 
            this.btnNotSync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNotSync.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013;
            this.btnNotSync.Location = new System.Drawing.Point(611, 180);
            this.btnNotSync.Name = "btnNotSync";
            this.btnNotSync.Size = new System.Drawing.Size(107, 23);
            this.btnNotSync.TabIndex = 5;
            this.btnNotSync.Text = "Não sincronizado";
            this.btnNotSync.Click += new System.EventHandler(this.btnNotSync_Click);
            // 
            // gridDocuments
            // 
            this.gridDocuments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDocuments.DataMember = "tbDocuments";
            this.gridDocuments.DataSource = this.dsAdvanced;
            appearance101.BackColor = System.Drawing.SystemColors.Control;
            appearance101.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridDocuments.DisplayLayout.Appearance = appearance101;
            this.gridDocuments.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn170.Header.VisiblePosition = 0;
            ultraGridColumn170.Tag = "allowedit";
            ultraGridColumn170.Width = 23;
            ultraGridColumn171.Header.VisiblePosition = 1;
            ultraGridColumn171.Width = 123;
            ultraGridColumn172.Header.VisiblePosition = 2;
            ultraGridColumn172.Width = 127;
            ultraGridColumn173.Header.VisiblePosition = 3;
            ultraGridColumn173.Width = 100;
            ultraGridColumn174.Format = "dd/MM/yyyy HH:mm:ss";
            ultraGridColumn174.Header.VisiblePosition = 4;
            ultraGridColumn174.Width = 164;
            ultraGridColumn175.Header.VisiblePosition = 5;
            ultraGridColumn175.Width = 203;
            ultraGridColumn176.Header.VisiblePosition = 6;
            ultraGridColumn176.Width = 99;
            ultraGridBand13.Columns.AddRange(new object[] {
            ultraGridColumn170,
            ultraGridColumn171,
            ultraGridColumn172,
            ultraGridColumn173,
            ultraGridColumn174,
            ultraGridColumn175,
            ultraGridColumn176});
            ultraGridBand13.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridDocuments.DisplayLayout.BandsSerializer.Add(ultraGridBand13);
            this.gridDocuments.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridDocuments.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance25.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance25.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance25.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDocuments.DisplayLayout.GroupByBox.Appearance = appearance25;
            appearance26.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridDocuments.DisplayLayout.GroupByBox.BandLabelAppearance = appearance26;
            this.gridDocuments.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridDocuments.DisplayLayout.GroupByBox.Hidden = true;
            this.gridDocuments.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance27.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance27.BackColor2 = System.Drawing.SystemColors.Control;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance27.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridDocuments.DisplayLayout.GroupByBox.PromptAppearance = appearance27;
            this.gridDocuments.DisplayLayout.MaxColScrollRegions = 1;
            this.gridDocuments.DisplayLayout.MaxRowScrollRegions = 1;
            appearance102.BackColor = System.Drawing.SystemColors.Window;
            appearance102.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDocuments.DisplayLayout.Override.ActiveCellAppearance = appearance102;
            this.gridDocuments.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gridDocuments.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridDocuments.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridDocuments.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridDocuments.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridDocuments.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridDocuments.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridDocuments.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridDocuments.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridDocuments.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridDocuments.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridDocuments.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridDocuments.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridDocuments.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance103.BackColor = System.Drawing.SystemColors.Window;
            this.gridDocuments.DisplayLayout.Override.CardAreaAppearance = appearance103;
            appearance104.BorderColor = System.Drawing.Color.Silver;
            appearance104.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridDocuments.DisplayLayout.Override.CellAppearance = appearance104;
            this.gridDocuments.DisplayLayout.Override.CellPadding = 0;
            appearance105.BackColor = System.Drawing.SystemColors.Control;
            appearance105.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance105.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance105.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance105.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDocuments.DisplayLayout.Override.GroupByRowAppearance = appearance105;
            appearance106.TextHAlignAsString = "Center";
            this.gridDocuments.DisplayLayout.Override.HeaderAppearance = appearance106;
            this.gridDocuments.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridDocuments.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance107.BackColor = System.Drawing.SystemColors.Window;
            appearance107.BorderColor = System.Drawing.Color.Silver;
            this.gridDocuments.DisplayLayout.Override.RowAppearance = appearance107;
            this.gridDocuments.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridDocuments.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridDocuments.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridDocuments.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridDocuments.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance108.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridDocuments.DisplayLayout.Override.TemplateAddRowAppearance = appearance108;
            this.gridDocuments.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridDocuments.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridDocuments.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridDocuments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridDocuments.Location = new System.Drawing.Point(3, 43);
            this.gridDocuments.Name = "gridDocuments";
            this.gridDocuments.Size = new System.Drawing.Size(841, 131);
            this.gridDocuments.TabIndex = 14;
            this.gridDocuments.Text = "ultraGrid1";
            this.gridDocuments.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridDocuments_AfterSelectChange);
            this.gridDocuments.Click += new System.EventHandler(this.gridDocuments_Click);
            // 
            // btnDeleteLog
            // 
            this.btnDeleteLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteLog.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013;
            this.btnDeleteLog.Location = new System.Drawing.Point(498, 180);
            this.btnDeleteLog.Name = "btnDeleteLog";
            this.btnDeleteLog.Size = new System.Drawing.Size(107, 23);
            this.btnDeleteLog.TabIndex = 4;
            this.btnDeleteLog.Text = "Excluir log";
            this.btnDeleteLog.Click += new System.EventHandler(this.btnDeleteLog_Click);
            // 
            // tabAdvancedCadastre
            // 
            this.tabAdvancedCadastre.Controls.Add(this.ultraGroupBox21);
            this.tabAdvancedCadastre.Location = new System.Drawing.Point(-10000, -10000);
            this.tabAdvancedCadastre.Name = "tabAdvancedCadastre";
            this.tabAdvancedCadastre.Size = new System.Drawing.Size(1242, 674);
            // 
            // ultraGroupBox21
            // 
            this.ultraGroupBox21.Controls.Add(this.ultraLabel17);
            this.ultraGroupBox21.Controls.Add(this.cmbColdConnections);
            this.ultraGroupBox21.Controls.Add(this.btColdConnectionNotCompiled);
            this.ultraGroupBox21.Controls.Add(this.btColdConnectionCompiled);
            this.ultraGroupBox21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox21.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox21.Name = "ultraGroupBox21";
            this.ultraGroupBox21.Size = new System.Drawing.Size(1242, 674);
            this.ultraGroupBox21.TabIndex = 0;
            this.ultraGroupBox21.Text = "Filtros";
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(15, 23);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(31, 14);
            this.ultraLabel17.TabIndex = 6;
            this.ultraLabel17.Text = "Cold:";
            // 
            // cmbColdConnections
            // 
            this.cmbColdConnections.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance110.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbColdConnections.Appearance = appearance110;
            this.cmbColdConnections.CheckedListSettings.CheckStateMember = "";
            this.cmbColdConnections.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.dsAdvanced, "tbColdConnections.ID", true));
            this.cmbColdConnections.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dsAdvanced, "tbColdConnections.Name", true));
            this.cmbColdConnections.DataMember = "tbColdConnections";
            this.cmbColdConnections.DataSource = this.dsAdvanced;
            this.cmbColdConnections.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn197.Header.VisiblePosition = 0;
            ultraGridColumn198.Header.VisiblePosition = 1;
            ultraGridColumn199.Header.VisiblePosition = 2;
            ultraGridColumn199.Hidden = true;
            ultraGridBand14.Columns.AddRange(new object[] {
            ultraGridColumn197,
            ultraGridColumn198,
            ultraGridColumn199});
            this.cmbColdConnections.DisplayLayout.BandsSerializer.Add(ultraGridBand14);
            this.cmbColdConnections.DisplayMember = "Name";
            this.cmbColdConnections.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbColdConnections.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbColdConnections.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbColdConnections.Location = new System.Drawing.Point(63, 19);
            this.cmbColdConnections.Name = "cmbColdConnections";
            this.cmbColdConnections.Size = new System.Drawing.Size(341, 22);
            this.cmbColdConnections.TabIndex = 5;
            this.cmbColdConnections.ValueMember = "ID";
            this.cmbColdConnections.ValueChanged += new System.EventHandler(this.cmbColdConnections_ValueChanged);
            // 
            // btColdConnectionNotCompiled
            // 
            this.btColdConnectionNotCompiled.Location = new System.Drawing.Point(552, 18);
            this.btColdConnectionNotCompiled.Name = "btColdConnectionNotCompiled";
            this.btColdConnectionNotCompiled.Size = new System.Drawing.Size(100, 23);
            this.btColdConnectionNotCompiled.TabIndex = 4;
            this.btColdConnectionNotCompiled.Text = "Não compilada";
            this.btColdConnectionNotCompiled.Click += new System.EventHandler(this.btColdConnectionNotCompiled_Click);
            // 
            // btColdConnectionCompiled
            // 
            this.btColdConnectionCompiled.Location = new System.Drawing.Point(431, 18);
            this.btColdConnectionCompiled.Name = "btColdConnectionCompiled";
            this.btColdConnectionCompiled.Size = new System.Drawing.Size(100, 23);
            this.btColdConnectionCompiled.TabIndex = 3;
            this.btColdConnectionCompiled.Text = "Compilada";
            this.btColdConnectionCompiled.Click += new System.EventHandler(this.btColdConnectionCompiled_Click);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.panel1);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(1242, 674);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRefreshOfflineConnections);
            this.panel1.Controls.Add(this.ultraGroupBox23);
            this.panel1.Controls.Add(this.ultraGroupBox22);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1242, 674);
            this.panel1.TabIndex = 24;
            // 
            // btnRefreshOfflineConnections
            // 
            this.btnRefreshOfflineConnections.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013;
            this.btnRefreshOfflineConnections.Location = new System.Drawing.Point(5, 5);
            this.btnRefreshOfflineConnections.Name = "btnRefreshOfflineConnections";
            this.btnRefreshOfflineConnections.Size = new System.Drawing.Size(94, 23);
            this.btnRefreshOfflineConnections.TabIndex = 18;
            this.btnRefreshOfflineConnections.Text = "Atualizar";
            this.btnRefreshOfflineConnections.Click += new System.EventHandler(this.btnRefreshOfflineConnections_Click);
            // 
            // ultraGroupBox23
            // 
            this.ultraGroupBox23.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox23.Controls.Add(this.gridOfflineConnectionsAutomatic);
            this.ultraGroupBox23.Location = new System.Drawing.Point(3, 322);
            this.ultraGroupBox23.Name = "ultraGroupBox23";
            this.ultraGroupBox23.Size = new System.Drawing.Size(1233, 352);
            this.ultraGroupBox23.TabIndex = 17;
            this.ultraGroupBox23.Text = "Conexões de saída off-line automaticamente";
            // 
            // gridOfflineConnectionsAutomatic
            // 
            this.gridOfflineConnectionsAutomatic.DataMember = "tbOfflineConnectionsAutomatic";
            this.gridOfflineConnectionsAutomatic.DataSource = this.dsAdvanced;
            appearance111.BackColor = System.Drawing.SystemColors.Control;
            appearance111.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Appearance = appearance111;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn200.Header.VisiblePosition = 0;
            ultraGridColumn200.Width = 112;
            ultraGridColumn201.Header.VisiblePosition = 1;
            ultraGridColumn201.Width = 401;
            ultraGridColumn202.Header.VisiblePosition = 2;
            ultraGridColumn202.Width = 91;
            ultraGridColumn203.Header.VisiblePosition = 3;
            ultraGridColumn203.Width = 243;
            ultraGridColumn204.Header.VisiblePosition = 4;
            ultraGridColumn204.Width = 257;
            ultraGridColumn205.Header.VisiblePosition = 5;
            ultraGridColumn205.Width = 121;
            ultraGridBand15.Columns.AddRange(new object[] {
            ultraGridColumn200,
            ultraGridColumn201,
            ultraGridColumn202,
            ultraGridColumn203,
            ultraGridColumn204,
            ultraGridColumn205});
            this.gridOfflineConnectionsAutomatic.DisplayLayout.BandsSerializer.Add(ultraGridBand15);
            this.gridOfflineConnectionsAutomatic.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance112.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance112.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance112.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance112.BorderColor = System.Drawing.SystemColors.Window;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.GroupByBox.Appearance = appearance112;
            appearance113.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.GroupByBox.BandLabelAppearance = appearance113;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.GroupByBox.Hidden = true;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance114.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance114.BackColor2 = System.Drawing.SystemColors.Control;
            appearance114.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance114.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.GroupByBox.PromptAppearance = appearance114;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.MaxColScrollRegions = 1;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.MaxRowScrollRegions = 1;
            appearance115.BackColor = System.Drawing.SystemColors.Window;
            appearance115.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.ActiveCellAppearance = appearance115;
            appearance116.BackColor = System.Drawing.SystemColors.Highlight;
            appearance116.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.ActiveRowAppearance = appearance116;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance117.BackColor = System.Drawing.SystemColors.Window;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.CardAreaAppearance = appearance117;
            appearance118.BorderColor = System.Drawing.Color.Silver;
            appearance118.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.CellAppearance = appearance118;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.CellPadding = 0;
            appearance119.BackColor = System.Drawing.SystemColors.Control;
            appearance119.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance119.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance119.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance119.BorderColor = System.Drawing.SystemColors.Window;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.GroupByRowAppearance = appearance119;
            appearance120.TextHAlignAsString = "Center";
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.HeaderAppearance = appearance120;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance121.BackColor = System.Drawing.SystemColors.Window;
            appearance121.BorderColor = System.Drawing.Color.Silver;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.RowAppearance = appearance121;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance122.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.Override.TemplateAddRowAppearance = appearance122;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridOfflineConnectionsAutomatic.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridOfflineConnectionsAutomatic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridOfflineConnectionsAutomatic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridOfflineConnectionsAutomatic.Location = new System.Drawing.Point(3, 16);
            this.gridOfflineConnectionsAutomatic.Name = "gridOfflineConnectionsAutomatic";
            this.gridOfflineConnectionsAutomatic.Size = new System.Drawing.Size(1227, 333);
            this.gridOfflineConnectionsAutomatic.TabIndex = 16;
            this.gridOfflineConnectionsAutomatic.Text = "ultraGrid3";
            // 
            // ultraGroupBox22
            // 
            this.ultraGroupBox22.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox22.Controls.Add(this.gridOfflineConnectionsConfig);
            this.ultraGroupBox22.Location = new System.Drawing.Point(3, 34);
            this.ultraGroupBox22.Name = "ultraGroupBox22";
            this.ultraGroupBox22.Size = new System.Drawing.Size(1236, 282);
            this.ultraGroupBox22.TabIndex = 4;
            this.ultraGroupBox22.Text = "Conexões de saída configuradas como off-line";
            // 
            // gridOfflineConnectionsConfig
            // 
            this.gridOfflineConnectionsConfig.DataMember = "tbOfflineConnectionsConfig";
            this.gridOfflineConnectionsConfig.DataSource = this.dsAdvanced;
            appearance123.BackColor = System.Drawing.SystemColors.Control;
            appearance123.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridOfflineConnectionsConfig.DisplayLayout.Appearance = appearance123;
            this.gridOfflineConnectionsConfig.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn206.Header.VisiblePosition = 0;
            ultraGridColumn206.Width = 185;
            ultraGridColumn207.Header.VisiblePosition = 1;
            ultraGridColumn207.Width = 795;
            ultraGridColumn208.Header.VisiblePosition = 2;
            ultraGridColumn208.Width = 248;
            ultraGridBand16.Columns.AddRange(new object[] {
            ultraGridColumn206,
            ultraGridColumn207,
            ultraGridColumn208});
            this.gridOfflineConnectionsConfig.DisplayLayout.BandsSerializer.Add(ultraGridBand16);
            this.gridOfflineConnectionsConfig.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridOfflineConnectionsConfig.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance124.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance124.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance124.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance124.BorderColor = System.Drawing.SystemColors.Window;
            this.gridOfflineConnectionsConfig.DisplayLayout.GroupByBox.Appearance = appearance124;
            appearance125.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridOfflineConnectionsConfig.DisplayLayout.GroupByBox.BandLabelAppearance = appearance125;
            this.gridOfflineConnectionsConfig.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridOfflineConnectionsConfig.DisplayLayout.GroupByBox.Hidden = true;
            this.gridOfflineConnectionsConfig.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance126.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance126.BackColor2 = System.Drawing.SystemColors.Control;
            appearance126.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance126.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridOfflineConnectionsConfig.DisplayLayout.GroupByBox.PromptAppearance = appearance126;
            this.gridOfflineConnectionsConfig.DisplayLayout.MaxColScrollRegions = 1;
            this.gridOfflineConnectionsConfig.DisplayLayout.MaxRowScrollRegions = 1;
            appearance127.BackColor = System.Drawing.SystemColors.Window;
            appearance127.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.ActiveCellAppearance = appearance127;
            appearance128.BackColor = System.Drawing.SystemColors.Highlight;
            appearance128.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.ActiveRowAppearance = appearance128;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance129.BackColor = System.Drawing.SystemColors.Window;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.CardAreaAppearance = appearance129;
            appearance130.BorderColor = System.Drawing.Color.Silver;
            appearance130.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.CellAppearance = appearance130;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.CellPadding = 0;
            appearance131.BackColor = System.Drawing.SystemColors.Control;
            appearance131.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance131.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance131.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance131.BorderColor = System.Drawing.SystemColors.Window;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.GroupByRowAppearance = appearance131;
            appearance132.TextHAlignAsString = "Center";
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.HeaderAppearance = appearance132;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance133.BackColor = System.Drawing.SystemColors.Window;
            appearance133.BorderColor = System.Drawing.Color.Silver;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.RowAppearance = appearance133;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance134.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridOfflineConnectionsConfig.DisplayLayout.Override.TemplateAddRowAppearance = appearance134;
            this.gridOfflineConnectionsConfig.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridOfflineConnectionsConfig.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridOfflineConnectionsConfig.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridOfflineConnectionsConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridOfflineConnectionsConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridOfflineConnectionsConfig.Location = new System.Drawing.Point(3, 16);
            this.gridOfflineConnectionsConfig.Name = "gridOfflineConnectionsConfig";
            this.gridOfflineConnectionsConfig.Size = new System.Drawing.Size(1230, 263);
            this.gridOfflineConnectionsConfig.TabIndex = 16;
            this.gridOfflineConnectionsConfig.Text = "ultraGrid3";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ultraGroupBox24);
            this.ultraTabPageControl3.Controls.Add(this.panel3);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(1242, 674);
            // 
            // ultraGroupBox24
            // 
            this.ultraGroupBox24.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ultraGroupBox24.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultraGroupBox24.Controls.Add(this.label1);
            this.ultraGroupBox24.Controls.Add(this.cmbCacheInstances);
            this.ultraGroupBox24.Controls.Add(this.ultraLabel136);
            this.ultraGroupBox24.Controls.Add(this.ultraButton1);
            this.ultraGroupBox24.Location = new System.Drawing.Point(3, 18);
            this.ultraGroupBox24.Name = "ultraGroupBox24";
            this.ultraGroupBox24.Size = new System.Drawing.Size(865, 145);
            this.ultraGroupBox24.TabIndex = 24;
            this.ultraGroupBox24.Text = "Cache de Configuração";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(18, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(705, 13);
            this.label1.TabIndex = 109;
            this.label1.Text = "Antes de realizar a limpeza do cache certifique-se que o serviço da instância de " +
    "processamento para qual será feita a operação encontra-se parado.";
        }
    }
}
