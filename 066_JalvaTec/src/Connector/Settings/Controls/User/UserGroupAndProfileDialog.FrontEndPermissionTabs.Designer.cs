namespace JalvaTec.Connector.Settings.Controls.User
{
    partial class UserGroupAndProfileDialog
    {
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGroupAndProfileDialog));
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand15 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtMonitorPermissions", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn74 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UserID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn75 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JobId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn76 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JobName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn77 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Denied");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn78 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProfileId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn79 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProfileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn80 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Selected");
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand16 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtColdProfiles", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn81 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ColdConnectionID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn82 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ColdName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn83 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProfileID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn84 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProfileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn85 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Selected");
            Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.CellPadding = 0;
            appearance73.BackColor = System.Drawing.SystemColors.Control;
            appearance73.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance73.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance73.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance73.BorderColor = System.Drawing.SystemColors.Window;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.GroupByRowAppearance = appearance73;
            appearance74.TextHAlignAsString = "Left";
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.HeaderAppearance = appearance74;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance75.BackColor = System.Drawing.SystemColors.Window;
            appearance75.BorderColor = System.Drawing.Color.Silver;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.RowAppearance = appearance75;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance76.BackColor = System.Drawing.SystemColors.ControlLight;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.Override.TemplateAddRowAppearance = appearance76;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            ((Infragistics.Win.UltraWinGrid.UltraGridBase)this.gridCNPJs).DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridCNPJs.Location = new System.Drawing.Point(0, 28);
            this.gridCNPJs.Name = "gridCNPJs";
            this.gridCNPJs.Size = new System.Drawing.Size(485, 126);
            this.gridCNPJs.TabIndex = 3;
            this.gridCNPJs.Text = "ultraGrid1";
            // 
            // dsCNPJs
            // 
            this.dsCNPJs.DataSetName = "NewDataSet";
            this.dsCNPJs.Tables.AddRange(new System.Data.DataTable[] {
            this.dtCNPJs});
            // 
            // dtCNPJs
            // 
            this.dtCNPJs.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn8});
            this.dtCNPJs.TableName = "dtCNPJs";
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "CNPJ";
            this.dataColumn8.ColumnName = "cnpj";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddCNPJ,
            this.btnRemoveCNPJ});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(483, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddCNPJ
            // 
            this.btnAddCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnAddCNPJ.Image")));
            this.btnAddCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddCNPJ.Name = "btnAddCNPJ";
            this.btnAddCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnAddCNPJ.Text = "Adicionar CNPJ";
            this.btnAddCNPJ.ToolTipText = "Adicionar CNPJ";
            this.btnAddCNPJ.Click += new System.EventHandler(this.btnAddCNPJ_Click);
            // 
            // btnRemoveCNPJ
            // 
            this.btnRemoveCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveCNPJ.Image")));
            this.btnRemoveCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveCNPJ.Name = "btnRemoveCNPJ";
            this.btnRemoveCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveCNPJ.Text = "Remover CNPJ";
            this.btnRemoveCNPJ.ToolTipText = "Remover CNPJ";
            this.btnRemoveCNPJ.Click += new System.EventHandler(this.btnRemoveCNPJ_Click);
            // 
            // tabControlFrontEnd
            // 
            this.tabControlFrontEnd.Controls.Add(this.ultraGroupBox4);
            this.tabControlFrontEnd.Location = new System.Drawing.Point(-10000, -10000);
            this.tabControlFrontEnd.Name = "tabControlFrontEnd";
            this.tabControlFrontEnd.Size = new System.Drawing.Size(483, 309);
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded1;
            this.ultraGroupBox4.Controls.Add(this.btnRemoveAllCstats);
            this.ultraGroupBox4.Controls.Add(this.btnAddCstat);
            this.ultraGroupBox4.Controls.Add(this.btnAddAllCstats);
            this.ultraGroupBox4.Controls.Add(this.btnRemoveCstat);
            this.ultraGroupBox4.Controls.Add(this.label9);
            this.ultraGroupBox4.Controls.Add(this.label10);
            this.ultraGroupBox4.Controls.Add(this.listBoxGroupFixableCstats);
            this.ultraGroupBox4.Controls.Add(this.listBoxAllFixableCstats);
            this.ultraGroupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox4.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(483, 309);
            this.ultraGroupBox4.TabIndex = 16;
            this.ultraGroupBox4.Text = "cStats passíveis de correção";
            // 
            // btnRemoveAllCstats
            // 
            this.btnRemoveAllCstats.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveAllCstats.Location = new System.Drawing.Point(225, 269);
            this.btnRemoveAllCstats.Name = "btnRemoveAllCstats";
            this.btnRemoveAllCstats.Size = new System.Drawing.Size(31, 23);
            this.btnRemoveAllCstats.TabIndex = 22;
            this.btnRemoveAllCstats.Text = ">>";
            this.btnRemoveAllCstats.Click += new System.EventHandler(this.btnRemoveAllCstats_Click);
            // 
            // btnAddCstat
            // 
            this.btnAddCstat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddCstat.Location = new System.Drawing.Point(225, 182);
            this.btnAddCstat.Name = "btnAddCstat";
            this.btnAddCstat.Size = new System.Drawing.Size(31, 23);
            this.btnAddCstat.TabIndex = 21;
            this.btnAddCstat.Text = "<";
            this.btnAddCstat.Click += new System.EventHandler(this.btnAddCstat_Click);
            // 
            // btnAddAllCstats
            // 
            this.btnAddAllCstats.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddAllCstats.Location = new System.Drawing.Point(225, 240);
            this.btnAddAllCstats.Name = "btnAddAllCstats";
            this.btnAddAllCstats.Size = new System.Drawing.Size(31, 23);
            this.btnAddAllCstats.TabIndex = 20;
            this.btnAddAllCstats.Text = "<<";
            this.btnAddAllCstats.Click += new System.EventHandler(this.btnAddAllCstats_Click);
            // 
            // btnRemoveCstat
            // 
            this.btnRemoveCstat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveCstat.Location = new System.Drawing.Point(225, 211);
            this.btnRemoveCstat.Name = "btnRemoveCstat";
            this.btnRemoveCstat.Size = new System.Drawing.Size(31, 23);
            this.btnRemoveCstat.TabIndex = 19;
            this.btnRemoveCstat.Text = ">";
            this.btnRemoveCstat.Click += new System.EventHandler(this.btnRemoveCstat_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(261, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "Disponíveis";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(4, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(71, 13);
            this.label10.TabIndex = 17;
            this.label10.Text = "Selecionados";
            // 
            // listBoxGroupFixableCstats
            // 
            this.listBoxGroupFixableCstats.FormattingEnabled = true;
            this.listBoxGroupFixableCstats.Location = new System.Drawing.Point(7, 40);
            this.listBoxGroupFixableCstats.Name = "listBoxGroupFixableCstats";
            this.listBoxGroupFixableCstats.Size = new System.Drawing.Size(215, 134);
            this.listBoxGroupFixableCstats.TabIndex = 16;
            this.listBoxGroupFixableCstats.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listBoxGroupFixableCstats_MouseMove);
            // 
            // listBoxAllFixableCstats
            // 
            this.listBoxAllFixableCstats.FormattingEnabled = true;
            this.listBoxAllFixableCstats.Location = new System.Drawing.Point(264, 40);
            this.listBoxAllFixableCstats.Name = "listBoxAllFixableCstats";
            this.listBoxAllFixableCstats.Size = new System.Drawing.Size(215, 134);
            this.listBoxAllFixableCstats.TabIndex = 15;
            this.listBoxAllFixableCstats.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listBoxAllFixableCstats_MouseMove);
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.gridMonitorPermissions);
            this.ultraTabPageControl9.Controls.Add(this.toolStrip3);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(483, 309);
            // 
            // gridMonitorPermissions
            // 
            this.gridMonitorPermissions.DataMember = "dtMonitorPermissions";
            this.gridMonitorPermissions.DataSource = this.dsMonitorPermissions;
            appearance77.BackColor = System.Drawing.SystemColors.Window;
            appearance77.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridMonitorPermissions.DisplayLayout.Appearance = appearance77;
            this.gridMonitorPermissions.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn74.Header.VisiblePosition = 0;
            ultraGridColumn74.Hidden = true;
            ultraGridColumn75.Header.VisiblePosition = 2;
            ultraGridColumn75.Hidden = true;
            ultraGridColumn76.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn76.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn76.Header.VisiblePosition = 3;
            ultraGridColumn76.Width = 210;
            ultraGridColumn77.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn77.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn77.Header.VisiblePosition = 5;
            ultraGridColumn77.Width = 23;
            ultraGridColumn78.Header.VisiblePosition = 6;
            ultraGridColumn78.Hidden = true;
            ultraGridColumn79.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn79.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn79.Header.VisiblePosition = 4;
            ultraGridColumn79.Width = 160;
            ultraGridColumn80.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn80.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridColumn80.Header.CheckBoxSynchronization = Infragistics.Win.UltraWinGrid.HeaderCheckBoxSynchronization.RowsCollection;
            ultraGridColumn80.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Always;
            ultraGridColumn80.Header.VisiblePosition = 1;
            ultraGridColumn80.MaxWidth = 40;
            ultraGridColumn80.MinWidth = 40;
            ultraGridColumn80.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn80.Width = 40;
            ultraGridBand15.Columns.AddRange(new object[] {
            ultraGridColumn74,
            ultraGridColumn75,
            ultraGridColumn76,
            ultraGridColumn77,
            ultraGridColumn78,
            ultraGridColumn79,
            ultraGridColumn80});
            ultraGridBand15.GroupHeadersVisible = false;
            ultraGridBand15.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridMonitorPermissions.DisplayLayout.BandsSerializer.Add(ultraGridBand15);
            this.gridMonitorPermissions.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridMonitorPermissions.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance78.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance78.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance78.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance78.BorderColor = System.Drawing.SystemColors.Window;
            this.gridMonitorPermissions.DisplayLayout.GroupByBox.Appearance = appearance78;
            appearance79.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridMonitorPermissions.DisplayLayout.GroupByBox.BandLabelAppearance = appearance79;
            this.gridMonitorPermissions.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridMonitorPermissions.DisplayLayout.GroupByBox.Hidden = true;
            this.gridMonitorPermissions.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance80.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance80.BackColor2 = System.Drawing.SystemColors.Control;
            appearance80.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance80.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridMonitorPermissions.DisplayLayout.GroupByBox.PromptAppearance = appearance80;
            this.gridMonitorPermissions.DisplayLayout.MaxRowScrollRegions = 1;
            appearance81.BackColor = System.Drawing.SystemColors.Window;
            appearance81.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridMonitorPermissions.DisplayLayout.Override.ActiveCellAppearance = appearance81;
            appearance82.BackColor = System.Drawing.SystemColors.Highlight;
            appearance82.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridMonitorPermissions.DisplayLayout.Override.ActiveRowAppearance = appearance82;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridMonitorPermissions.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridMonitorPermissions.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridMonitorPermissions.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance83.BackColor = System.Drawing.SystemColors.Window;
            this.gridMonitorPermissions.DisplayLayout.Override.CardAreaAppearance = appearance83;
            appearance84.BorderColor = System.Drawing.Color.Silver;
            appearance84.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridMonitorPermissions.DisplayLayout.Override.CellAppearance = appearance84;
            this.gridMonitorPermissions.DisplayLayout.Override.CellPadding = 0;
            appearance85.BackColor = System.Drawing.SystemColors.Control;
            appearance85.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance85.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance85.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance85.BorderColor = System.Drawing.SystemColors.Window;
            this.gridMonitorPermissions.DisplayLayout.Override.GroupByRowAppearance = appearance85;
            appearance86.TextHAlignAsString = "Left";
            this.gridMonitorPermissions.DisplayLayout.Override.HeaderAppearance = appearance86;
            this.gridMonitorPermissions.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridMonitorPermissions.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance87.BackColor = System.Drawing.SystemColors.Window;
            appearance87.BorderColor = System.Drawing.Color.Silver;
            this.gridMonitorPermissions.DisplayLayout.Override.RowAppearance = appearance87;
            this.gridMonitorPermissions.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridMonitorPermissions.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridMonitorPermissions.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridMonitorPermissions.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance88.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridMonitorPermissions.DisplayLayout.Override.TemplateAddRowAppearance = appearance88;
            this.gridMonitorPermissions.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridMonitorPermissions.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridMonitorPermissions.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridMonitorPermissions.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridMonitorPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMonitorPermissions.ExitEditModeOnLeave = false;
            this.gridMonitorPermissions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridMonitorPermissions.Location = new System.Drawing.Point(0, 33);
            this.gridMonitorPermissions.Name = "gridMonitorPermissions";
            this.gridMonitorPermissions.Size = new System.Drawing.Size(483, 276);
            this.gridMonitorPermissions.TabIndex = 26;
            this.gridMonitorPermissions.Text = "ultraGrid1";
            this.gridMonitorPermissions.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gridSelecteds_InitializeLayout);
            this.gridMonitorPermissions.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.gridMonitorPermissions_ClickCell);
            // 
            // dsMonitorPermissions
            // 
            this.dsMonitorPermissions.DataSetName = "NewDataSet";
            this.dsMonitorPermissions.Tables.AddRange(new System.Data.DataTable[] {
            this.dtMonitorPermissions});
            // 
            // dtMonitorPermissions
            // 
            this.dtMonitorPermissions.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17});
            this.dtMonitorPermissions.TableName = "dtMonitorPermissions";
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "UserID";
            this.dataColumn11.DataType = typeof(long);
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "JobId";
            this.dataColumn12.DataType = typeof(long);
            // 
            // dataColumn13
            // 
            this.dataColumn13.Caption = "Job";
            this.dataColumn13.ColumnName = "JobName";
            // 
            // dataColumn14
            // 
            this.dataColumn14.Caption = "Negado";
            this.dataColumn14.ColumnName = "Denied";
            this.dataColumn14.DataType = typeof(bool);
            // 
            // dataColumn15
            // 
            this.dataColumn15.ColumnName = "ProfileId";
            this.dataColumn15.DataType = typeof(long);
            // 
            // dataColumn16
            // 
            this.dataColumn16.Caption = "Perfil";
            this.dataColumn16.ColumnName = "ProfileName";
            // 
            // dataColumn17
            // 
            this.dataColumn17.Caption = "";
            this.dataColumn17.ColumnName = "Selected";
            this.dataColumn17.DataType = typeof(bool);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddMonitorPermission,
            this.btnEditMonitorPermission,
            this.btnDeleteMonitorPermission,
            this.toolStripLabel1,
            this.txtMonitorPermissionFilter});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(483, 33);
            this.toolStrip3.TabIndex = 2;
            this.toolStrip3.Text = "toolStrip1";
            this.toolStrip3.TextChanged += new System.EventHandler(this.FilterMonitorPermissions);
            // 
            // btnAddMonitorPermission
            // 
            this.btnAddMonitorPermission.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddMonitorPermission.Image = ((System.Drawing.Image)(resources.GetObject("btnAddMonitorPermission.Image")));
            this.btnAddMonitorPermission.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddMonitorPermission.Name = "btnAddMonitorPermission";
            this.btnAddMonitorPermission.Size = new System.Drawing.Size(23, 30);
            this.btnAddMonitorPermission.Text = "Adicionar permissão";
            this.btnAddMonitorPermission.ToolTipText = "Adicionar permissão";
            this.btnAddMonitorPermission.Click += new System.EventHandler(this.btnAddMonitorPermission_Click);
            // 
            // btnEditMonitorPermission
            // 
            this.btnEditMonitorPermission.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditMonitorPermission.Image = ((System.Drawing.Image)(resources.GetObject("btnEditMonitorPermission.Image")));
            this.btnEditMonitorPermission.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditMonitorPermission.Name = "btnEditMonitorPermission";
            this.btnEditMonitorPermission.Size = new System.Drawing.Size(23, 30);
            this.btnEditMonitorPermission.Text = "Editar permissão";
            this.btnEditMonitorPermission.Click += new System.EventHandler(this.btnEditMonitorPermission_Click);
            // 
            // btnDeleteMonitorPermission
            // 
            this.btnDeleteMonitorPermission.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteMonitorPermission.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteMonitorPermission.Image")));
            this.btnDeleteMonitorPermission.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteMonitorPermission.Name = "btnDeleteMonitorPermission";
            this.btnDeleteMonitorPermission.Size = new System.Drawing.Size(23, 30);
            this.btnDeleteMonitorPermission.Text = "Remover permissão";
            this.btnDeleteMonitorPermission.ToolTipText = "Remover permissão";
            this.btnDeleteMonitorPermission.Click += new System.EventHandler(this.btnDeleteMonitorPermission_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(215, 3, 0, 2);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(37, 28);
            this.toolStripLabel1.Text = "Filtrar";
            // 
            // txtMonitorPermissionFilter
            // 
            this.txtMonitorPermissionFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMonitorPermissionFilter.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtMonitorPermissionFilter.Margin = new System.Windows.Forms.Padding(1, 5, 1, 5);
            this.txtMonitorPermissionFilter.Name = "txtMonitorPermissionFilter";
            this.txtMonitorPermissionFilter.Size = new System.Drawing.Size(150, 23);
            this.txtMonitorPermissionFilter.TextChanged += new System.EventHandler(this.FilterMonitorPermissions);
            // 
            // ultraTabPageControl10
            // 
            this.ultraTabPageControl10.Controls.Add(this.gridColdProfiles);
            this.ultraTabPageControl10.Controls.Add(this.toolStrip4);
            this.ultraTabPageControl10.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl10.Name = "ultraTabPageControl10";
            this.ultraTabPageControl10.Size = new System.Drawing.Size(483, 309);
            // 
            // gridColdProfiles
            // 
            this.gridColdProfiles.DataMember = "dtColdProfiles";
            this.gridColdProfiles.DataSource = this.dsColdProfiles;
            appearance89.BackColor = System.Drawing.SystemColors.Window;
            appearance89.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridColdProfiles.DisplayLayout.Appearance = appearance89;
            this.gridColdProfiles.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn81.Header.Caption = "ColdConnectionId";
            ultraGridColumn81.Header.VisiblePosition = 1;
            ultraGridColumn81.Hidden = true;
            ultraGridColumn81.Width = 60;
            ultraGridColumn82.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn82.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn82.Header.Caption = "Cold";
            ultraGridColumn82.Header.VisiblePosition = 2;
            ultraGridColumn82.Width = 240;
            ultraGridColumn83.Header.VisiblePosition = 4;
            ultraGridColumn83.Hidden = true;
            ultraGridColumn84.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn84.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn84.Header.Caption = "Perfil";
            ultraGridColumn84.Header.VisiblePosition = 3;
            ultraGridColumn84.Width = 190;
            ultraGridColumn85.Header.Caption = "";
            ultraGridColumn85.Header.CheckBoxSynchronization = Infragistics.Win.UltraWinGrid.HeaderCheckBoxSynchronization.RowsCollection;
            ultraGridColumn85.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Always;
            ultraGridColumn85.Header.VisiblePosition = 0;
            ultraGridColumn85.MaxWidth = 40;
            ultraGridColumn85.MinWidth = 40;
            ultraGridColumn85.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn85.Width = 40;
            ultraGridBand16.Columns.AddRange(new object[] {
            ultraGridColumn81,
            ultraGridColumn82,
            ultraGridColumn83,
            ultraGridColumn84,
            ultraGridColumn85});
            ultraGridBand16.GroupHeadersVisible = false;
            ultraGridBand16.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridColdProfiles.DisplayLayout.BandsSerializer.Add(ultraGridBand16);
            this.gridColdProfiles.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridColdProfiles.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance90.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance90.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance90.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance90.BorderColor = System.Drawing.SystemColors.Window;
            this.gridColdProfiles.DisplayLayout.GroupByBox.Appearance = appearance90;
            appearance91.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridColdProfiles.DisplayLayout.GroupByBox.BandLabelAppearance = appearance91;
            this.gridColdProfiles.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridColdProfiles.DisplayLayout.GroupByBox.Hidden = true;
            this.gridColdProfiles.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance92.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance92.BackColor2 = System.Drawing.SystemColors.Control;
            appearance92.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance92.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridColdProfiles.DisplayLayout.GroupByBox.PromptAppearance = appearance92;
            this.gridColdProfiles.DisplayLayout.MaxRowScrollRegions = 1;
            appearance93.BackColor = System.Drawing.SystemColors.Window;
            appearance93.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridColdProfiles.DisplayLayout.Override.ActiveCellAppearance = appearance93;
            appearance94.BackColor = System.Drawing.SystemColors.Highlight;
            appearance94.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridColdProfiles.DisplayLayout.Override.ActiveRowAppearance = appearance94;
            this.gridColdProfiles.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridColdProfiles.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridColdProfiles.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridColdProfiles.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridColdProfiles.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridColdProfiles.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridColdProfiles.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridColdProfiles.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridColdProfiles.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridColdProfiles.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridColdProfiles.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridColdProfiles.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridColdProfiles.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridColdProfiles.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridColdProfiles.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridColdProfiles.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridColdProfiles.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridColdProfiles.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance95.BackColor = System.Drawing.SystemColors.Window;
            this.gridColdProfiles.DisplayLayout.Override.CardAreaAppearance = appearance95;
            appearance96.BorderColor = System.Drawing.Color.Silver;
            appearance96.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridColdProfiles.DisplayLayout.Override.CellAppearance = appearance96;
            this.gridColdProfiles.DisplayLayout.Override.CellPadding = 0;
            appearance97.BackColor = System.Drawing.SystemColors.Control;
            appearance97.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance97.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance97.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance97.BorderColor = System.Drawing.SystemColors.Window;
            this.gridColdProfiles.DisplayLayout.Override.GroupByRowAppearance = appearance97;
            appearance98.TextHAlignAsString = "Left";
            this.gridColdProfiles.DisplayLayout.Override.HeaderAppearance = appearance98;
            this.gridColdProfiles.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridColdProfiles.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance99.BackColor = System.Drawing.SystemColors.Window;
            appearance99.BorderColor = System.Drawing.Color.Silver;
            this.gridColdProfiles.DisplayLayout.Override.RowAppearance = appearance99;
            this.gridColdProfiles.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridColdProfiles.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridColdProfiles.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridColdProfiles.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance100.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridColdProfiles.DisplayLayout.Override.TemplateAddRowAppearance = appearance100;
            this.gridColdProfiles.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridColdProfiles.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridColdProfiles.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridColdProfiles.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridColdProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridColdProfiles.ExitEditModeOnLeave = false;
            this.gridColdProfiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridColdProfiles.Location = new System.Drawing.Point(0, 33);
            this.gridColdProfiles.Name = "gridColdProfiles";
            this.gridColdProfiles.Size = new System.Drawing.Size(483, 276);
            this.gridColdProfiles.TabIndex = 28;
            this.gridColdProfiles.Text = "ultraGrid1";
            // 
            // dsColdProfiles
            // 
            this.dsColdProfiles.DataSetName = "NewDataSet";
            this.dsColdProfiles.Tables.AddRange(new System.Data.DataTable[] {
            this.dtColdProfiles});
            // 
            // dtColdProfiles
            // 
            this.dtColdProfiles.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn24,
            this.dataColumn25,
            this.dataColumn23,
            this.dataColumn26,
            this.dataColumn9});
            this.dtColdProfiles.TableName = "dtColdProfiles";
            // 
            // dataColumn24
            // 
            this.dataColumn24.ColumnName = "ColdConnectionID";
            this.dataColumn24.DataType = typeof(long);
            // 
            // dataColumn25
            // 
            this.dataColumn25.Caption = "ColdName";
            this.dataColumn25.ColumnName = "ColdName";
            // 
            // dataColumn23
            // 
            this.dataColumn23.ColumnName = "ProfileID";
            this.dataColumn23.DataType = typeof(long);
            // 
            // dataColumn26
            // 
            this.dataColumn26.ColumnName = "ProfileName";
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "Selected";
            this.dataColumn9.DataType = typeof(bool);
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddColdProfile,
            this.btnEditColdProfile,
            this.btnDeleteColdProfile,
            this.toolStripLabel2,
            this.txtColdProfilesFilter});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(483, 33);
            this.toolStrip4.TabIndex = 27;
            this.toolStrip4.Text = "toolStrip1";
            // 
            // btnAddColdProfile
            // 
            this.btnAddColdProfile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddColdProfile.Image = ((System.Drawing.Image)(resources.GetObject("btnAddColdProfile.Image")));
            this.btnAddColdProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddColdProfile.Name = "btnAddColdProfile";
            this.btnAddColdProfile.Size = new System.Drawing.Size(23, 30);
            this.btnAddColdProfile.Text = "Adicionar perfil";
            this.btnAddColdProfile.ToolTipText = "Adicionar perfil";
            this.btnAddColdProfile.Click += new System.EventHandler(this.btnAddColdProfile_Click);
            // 
            // btnEditColdProfile
            // 
            this.btnEditColdProfile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditColdProfile.Image = ((System.Drawing.Image)(resources.GetObject("btnEditColdProfile.Image")));
            this.btnEditColdProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditColdProfile.Name = "btnEditColdProfile";
            this.btnEditColdProfile.Size = new System.Drawing.Size(23, 30);
            this.btnEditColdProfile.Text = "Editar perfil";
            this.btnEditColdProfile.Click += new System.EventHandler(this.btnEditColdProfile_Click);
            // 
            // btnDeleteColdProfile
            // 
            this.btnDeleteColdProfile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteColdProfile.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteColdProfile.Image")));
            this.btnDeleteColdProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteColdProfile.Name = "btnDeleteColdProfile";
            this.btnDeleteColdProfile.Size = new System.Drawing.Size(23, 30);
            this.btnDeleteColdProfile.Text = "Remover perfil";
            this.btnDeleteColdProfile.Click += new System.EventHandler(this.btnDeleteColdProfile_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Margin = new System.Windows.Forms.Padding(215, 3, 0, 2);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(37, 28);
            this.toolStripLabel2.Text = "Filtrar";
            // 
            // txtColdProfilesFilter
            // 
            this.txtColdProfilesFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtColdProfilesFilter.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtColdProfilesFilter.Margin = new System.Windows.Forms.Padding(1, 5, 1, 5);
            this.txtColdProfilesFilter.Name = "txtColdProfilesFilter";
            this.txtColdProfilesFilter.Size = new System.Drawing.Size(150, 23);
            this.txtColdProfilesFilter.TextChanged += new System.EventHandler(this.FilterColdProfiles);
            // 
            // ultraTabPageControl11
            // 
            this.ultraTabPageControl11.Controls.Add(this.panel3);
            this.ultraTabPageControl11.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl11.Name = "ultraTabPageControl11";
            this.ultraTabPageControl11.Size = new System.Drawing.Size(483, 309);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cmbPrinter);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.chkDisplayPrinterOnlyLinkedUser);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(483, 309);
            this.panel3.TabIndex = 2;
            // 
            // cmbPrinter
            // 
            appearance101.BackColor = System.Drawing.Color.White;
            this.cmbPrinter.Appearance = appearance101;
            this.cmbPrinter.CheckedListSettings.CheckStateMember = "";
            this.cmbPrinter.DataMember = "dtPrinter";
            this.cmbPrinter.DataSource = this.dsUsersAndGroups;
        }
    }
}
