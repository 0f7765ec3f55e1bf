namespace JalvaTec.Connector.Settings.Controls.Document
{
    partial class ExtractDocumentControl
    {
        /// <summary>Component designer generated code</summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractDocumentControl));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Table1", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("documentoVinculado");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tipoEvento");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sequencial");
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Table1", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SelectLotEvent");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LOTID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CREATEDATE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LOTIDLotEvent");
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
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();

            appearance1.TextHAlignAsString = "Left";
            this.gridInvalidEntry.DisplayLayout.Override.HeaderAppearance = appearance1;
            this.gridInvalidEntry.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.gridInvalidEntry.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.Color.Silver;
            this.gridInvalidEntry.DisplayLayout.Override.RowAppearance = appearance2;
            this.gridInvalidEntry.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridInvalidEntry.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridInvalidEntry.DisplayLayout.Override.TemplateAddRowAppearance = appearance3;
            this.gridInvalidEntry.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridInvalidEntry.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridInvalidEntry.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridInvalidEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridInvalidEntry.Location = new System.Drawing.Point(0, 0);
            this.gridInvalidEntry.Name = "gridInvalidEntry";
            this.gridInvalidEntry.Size = new System.Drawing.Size(839, 531);
            this.gridInvalidEntry.TabIndex = 0;
            this.gridInvalidEntry.Text = "ultraGrid1";
            // 
            // dsInvalidEntry
            // 
            this.dsInvalidEntry.DataSetName = "dsDocument";
            this.dsInvalidEntry.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn13,
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn19});
            this.dataTable1.TableName = "tbInvalidEntry";
            // 
            // dataColumn13
            // 
            this.dataColumn13.Caption = "Marcar";
            this.dataColumn13.ColumnName = "Select";
            this.dataColumn13.DataType = typeof(bool);
            this.dataColumn13.DefaultValue = false;
            // 
            // dataColumn14
            // 
            this.dataColumn14.Caption = "Arquivo";
            this.dataColumn14.ColumnName = "FILENAME";
            // 
            // dataColumn15
            // 
            this.dataColumn15.Caption = "Data";
            this.dataColumn15.ColumnName = "ENTRYDATE";
            this.dataColumn15.DataType = typeof(System.DateTime);
            // 
            // dataColumn16
            // 
            this.dataColumn16.Caption = "Nome do Job";
            this.dataColumn16.ColumnName = "JobName";
            // 
            // dataColumn19
            // 
            this.dataColumn19.Caption = "Local";
            this.dataColumn19.ColumnName = "FILEPATH";
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.toolStrip3);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel12.Location = new System.Drawing.Point(1, 16);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(839, 31);
            this.panel12.TabIndex = 1;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCheckAllInvEntry,
            this.btnUncheckAllInvEntry,
            this.btnExtractInvEntry});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(839, 25);
            this.toolStrip3.TabIndex = 0;
            this.toolStrip3.TabStop = true;
            this.toolStrip3.Text = "toolStrip1";
            // 
            // btnCheckAllInvEntry
            // 
            this.btnCheckAllInvEntry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCheckAllInvEntry.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAllInvEntry.Image")));
            this.btnCheckAllInvEntry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckAllInvEntry.Name = "btnCheckAllInvEntry";
            this.btnCheckAllInvEntry.Size = new System.Drawing.Size(81, 22);
            this.btnCheckAllInvEntry.Text = "Marcar todos";
            this.btnCheckAllInvEntry.Click += new System.EventHandler(this.btnCheckAllInvEntry_Click);
            // 
            // btnUncheckAllInvEntry
            // 
            this.btnUncheckAllInvEntry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnUncheckAllInvEntry.Image = ((System.Drawing.Image)(resources.GetObject("btnUncheckAllInvEntry.Image")));
            this.btnUncheckAllInvEntry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUncheckAllInvEntry.Name = "btnUncheckAllInvEntry";
            this.btnUncheckAllInvEntry.Size = new System.Drawing.Size(100, 22);
            this.btnUncheckAllInvEntry.Text = "Desmarcar todos";
            this.btnUncheckAllInvEntry.Click += new System.EventHandler(this.btnUncheckAllInvEntry_Click);
            // 
            // btnExtractInvEntry
            // 
            this.btnExtractInvEntry.Enabled = false;
            this.btnExtractInvEntry.Image = ((System.Drawing.Image)(resources.GetObject("btnExtractInvEntry.Image")));
            this.btnExtractInvEntry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExtractInvEntry.Name = "btnExtractInvEntry";
            this.btnExtractInvEntry.Size = new System.Drawing.Size(59, 22);
            this.btnExtractInvEntry.Text = "Extrair";
            this.btnExtractInvEntry.ToolTipText = "Extrair documento(s) marcado(s)";
            this.btnExtractInvEntry.Click += new System.EventHandler(this.btnExtractInvEntry_Click);
            // 
            // ultraGroupBox9
            // 
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorder;
            this.ultraGroupBox9.Controls.Add(this.cmbDateEndEntryInv);
            this.ultraGroupBox9.Controls.Add(this.cmbDateStartEntryInv);
            this.ultraGroupBox9.Controls.Add(this.cmbInvEntryJobs);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel15);
            this.ultraGroupBox9.Controls.Add(this.btnSearchInvEntry);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel13);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel14);
            this.ultraGroupBox9.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBox9.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(841, 68);
            this.ultraGroupBox9.TabIndex = 1;
            this.ultraGroupBox9.Text = "Filtros";
            // 
            // cmbDateEndEntryInv
            // 
            this.cmbDateEndEntryInv.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateEndEntryInv.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbDateEndEntryInv.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateEndEntryInv.Location = new System.Drawing.Point(113, 35);
            this.cmbDateEndEntryInv.Name = "cmbDateEndEntryInv";
            this.cmbDateEndEntryInv.Size = new System.Drawing.Size(87, 21);
            this.cmbDateEndEntryInv.TabIndex = 16;
            this.cmbDateEndEntryInv.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateEndEntryInv.ValueChanged += new System.EventHandler(this.ValideFilterInv);
            // 
            // cmbDateStartEntryInv
            // 
            this.cmbDateStartEntryInv.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartEntryInv.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbDateStartEntryInv.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateStartEntryInv.Location = new System.Drawing.Point(4, 35);
            this.cmbDateStartEntryInv.Name = "cmbDateStartEntryInv";
            this.cmbDateStartEntryInv.Size = new System.Drawing.Size(87, 21);
            this.cmbDateStartEntryInv.TabIndex = 15;
            this.cmbDateStartEntryInv.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartEntryInv.ValueChanged += new System.EventHandler(this.ValideFilterInv);
            // 
            // cmbInvEntryJobs
            // 
            this.cmbInvEntryJobs.DisplayMember = "name";
            this.cmbInvEntryJobs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInvEntryJobs.FormattingEnabled = true;
            this.cmbInvEntryJobs.Location = new System.Drawing.Point(227, 36);
            this.cmbInvEntryJobs.Name = "cmbInvEntryJobs";
            this.cmbInvEntryJobs.Size = new System.Drawing.Size(257, 21);
            this.cmbInvEntryJobs.TabIndex = 12;
            this.cmbInvEntryJobs.ValueMember = "id";
            // 
            // ultraLabel15
            // 
            this.ultraLabel15.Location = new System.Drawing.Point(227, 19);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(29, 23);
            this.ultraLabel15.TabIndex = 11;
            this.ultraLabel15.Text = "Job:";
            // 
            // btnSearchInvEntry
            // 
            this.btnSearchInvEntry.Location = new System.Drawing.Point(513, 36);
            this.btnSearchInvEntry.Name = "btnSearchInvEntry";
            this.btnSearchInvEntry.Size = new System.Drawing.Size(75, 23);
            this.btnSearchInvEntry.TabIndex = 4;
            this.btnSearchInvEntry.Text = "Pesquisar";
            this.btnSearchInvEntry.Click += new System.EventHandler(this.btnSearchInvEntry_Click);
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.Location = new System.Drawing.Point(113, 19);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(60, 23);
            this.ultraLabel13.TabIndex = 2;
            this.ultraLabel13.Text = "Data final:";
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.Location = new System.Drawing.Point(4, 19);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(66, 23);
            this.ultraLabel14.TabIndex = 0;
            this.ultraLabel14.Text = "Data inicial:";
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.ultraGroupBox11);
            this.ultraTabPageControl6.Controls.Add(this.ultraGroupBox12);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(841, 647);
            // 
            // ultraGroupBox11
            // 
            this.ultraGroupBox11.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorder;
            this.ultraGroupBox11.Controls.Add(this.panel13);
            this.ultraGroupBox11.Controls.Add(this.panel14);
            this.ultraGroupBox11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox11.Location = new System.Drawing.Point(0, 128);
            this.ultraGroupBox11.Name = "ultraGroupBox11";
            this.ultraGroupBox11.Size = new System.Drawing.Size(841, 519);
            this.ultraGroupBox11.TabIndex = 3;
            this.ultraGroupBox11.Text = "Lotes";
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.eventGrid);
            this.panel13.Controls.Add(this.lotEventGrid);
            this.panel13.Controls.Add(this.label10);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(1, 47);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(839, 471);
            this.panel13.TabIndex = 2;
            // 
            // eventGrid
            // 
            this.eventGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.eventGrid.DataMember = "Table1";
            this.eventGrid.DataSource = this.dsEventGrid;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.eventGrid.DisplayLayout.Appearance = appearance4;
            this.eventGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn32.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn32.Header.VisiblePosition = 0;
            ultraGridColumn32.Width = 140;
            ultraGridColumn33.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn33.Header.VisiblePosition = 1;
            ultraGridColumn33.Width = 129;
            ultraGridColumn34.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn34.Header.VisiblePosition = 2;
            ultraGridColumn34.Width = 219;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34});
            this.eventGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.eventGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.eventGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.eventGrid.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eventGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
            this.eventGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.eventGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.eventGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance7.ForeColor = System.Drawing.SystemColors.Highlight;
            this.eventGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this.eventGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.eventGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.eventGrid.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            appearance9.BackColor = System.Drawing.SystemColors.Highlight;
            appearance9.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.eventGrid.DisplayLayout.Override.ActiveRowAppearance = appearance9;
            this.eventGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.eventGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.eventGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.eventGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.eventGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.eventGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.eventGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.eventGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.eventGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.eventGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.eventGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.eventGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.eventGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.eventGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.eventGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.eventGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.eventGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.eventGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this.eventGrid.DisplayLayout.Override.CardAreaAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.eventGrid.DisplayLayout.Override.CellAppearance = appearance11;
            this.eventGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.eventGrid.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.eventGrid.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Left";
            this.eventGrid.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.eventGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.eventGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this.eventGrid.DisplayLayout.Override.RowAppearance = appearance14;
            this.eventGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.eventGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
            this.eventGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
            this.eventGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.eventGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.eventGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.eventGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.eventGrid.Location = new System.Drawing.Point(346, 19);
            this.eventGrid.Name = "eventGrid";
            this.eventGrid.Size = new System.Drawing.Size(490, 452);
            this.eventGrid.TabIndex = 7;
            this.eventGrid.Text = "ultraGrid1";
            // 
            // dsEventGrid
            // 
            this.dsEventGrid.DataSetName = "NewDataSet";
            this.dsEventGrid.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable3});
            // 
            // dataTable3
            // 
            this.dataTable3.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn24,
            this.dataColumn25,
            this.dataColumn26});
            this.dataTable3.TableName = "Table1";
            // 
            // dataColumn24
            // 
            this.dataColumn24.Caption = "Documento vinculado";
            this.dataColumn24.ColumnName = "documentoVinculado";
            // 
            // dataColumn25
            // 
            this.dataColumn25.Caption = "Tipo do evento";
            this.dataColumn25.ColumnName = "tipoEvento";
            // 
            // dataColumn26
            // 
            this.dataColumn26.Caption = "Sequencial";
            this.dataColumn26.ColumnName = "sequencial";
            // 
            // lotEventGrid
            // 
            this.lotEventGrid.DataMember = "Table1";
            this.lotEventGrid.DataSource = this.dsLotEventGrid;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            appearance16.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.lotEventGrid.DisplayLayout.Appearance = appearance16;
            this.lotEventGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn35.Format = "dd/MM/yyyy";
            ultraGridColumn35.Header.VisiblePosition = 0;
            ultraGridColumn35.Width = 72;
            ultraGridColumn36.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn36.Header.VisiblePosition = 1;
            ultraGridColumn36.Width = 120;
            ultraGridColumn37.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn37.Header.Caption = "Data de criação";
            ultraGridColumn37.Header.VisiblePosition = 2;
            ultraGridColumn37.Width = 143;
            ultraGridColumn38.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn38.Header.VisiblePosition = 3;
            ultraGridColumn38.Hidden = true;
            ultraGridColumn38.Width = 94;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn35,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38});
            ultraGridBand2.GroupHeadersVisible = false;
            this.lotEventGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.lotEventGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.lotEventGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance17.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.lotEventGrid.DisplayLayout.GroupByBox.Appearance = appearance17;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lotEventGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance18;
            this.lotEventGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.lotEventGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.lotEventGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance19.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance19.BackColor2 = System.Drawing.SystemColors.Control;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance19.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lotEventGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance19;
            this.lotEventGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.lotEventGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lotEventGrid.DisplayLayout.Override.ActiveCellAppearance = appearance20;
            appearance21.BackColor = System.Drawing.SystemColors.Highlight;
            appearance21.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lotEventGrid.DisplayLayout.Override.ActiveRowAppearance = appearance21;
            this.lotEventGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.lotEventGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.lotEventGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.lotEventGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.lotEventGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.lotEventGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.lotEventGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.lotEventGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.lotEventGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.lotEventGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.lotEventGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.lotEventGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.lotEventGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.lotEventGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.lotEventGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.lotEventGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.lotEventGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.lotEventGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance22.BackColor = System.Drawing.SystemColors.Window;
            this.lotEventGrid.DisplayLayout.Override.CardAreaAppearance = appearance22;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            appearance23.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.lotEventGrid.DisplayLayout.Override.CellAppearance = appearance23;
            this.lotEventGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.lotEventGrid.DisplayLayout.Override.CellPadding = 0;
            appearance24.BackColor = System.Drawing.SystemColors.Control;
            appearance24.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance24.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.BorderColor = System.Drawing.SystemColors.Window;
            this.lotEventGrid.DisplayLayout.Override.GroupByRowAppearance = appearance24;
            appearance25.TextHAlignAsString = "Left";
            this.lotEventGrid.DisplayLayout.Override.HeaderAppearance = appearance25;
            this.lotEventGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.lotEventGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.BorderColor = System.Drawing.Color.Silver;
            this.lotEventGrid.DisplayLayout.Override.RowAppearance = appearance26;
            this.lotEventGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.lotEventGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lotEventGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance27;
            this.lotEventGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.lotEventGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.lotEventGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.lotEventGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.lotEventGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.lotEventGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lotEventGrid.Location = new System.Drawing.Point(0, 0);
            this.lotEventGrid.Name = "lotEventGrid";
            this.lotEventGrid.Size = new System.Drawing.Size(337, 471);
            this.lotEventGrid.TabIndex = 6;
            this.lotEventGrid.Text = "ultraGrid1";
            this.lotEventGrid.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.lotEventGrid_AfterRowInsert);
            this.lotEventGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.lotEventGrid_AfterSelectChange);
            // 
            // dsLotEventGrid
            // 
            this.dsLotEventGrid.DataSetName = "NewDataSet";
            this.dsLotEventGrid.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable2});
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn20,
            this.dataColumn21,
            this.dataColumn22,
            this.dataColumn23});
            this.dataTable2.TableName = "Table1";
            // 
            // dataColumn20
            // 
            this.dataColumn20.Caption = "Marcar";
            this.dataColumn20.ColumnName = "SelectLotEvent";
            this.dataColumn20.DataType = typeof(bool);
            // 
            // dataColumn21
            // 
            this.dataColumn21.Caption = "Id do lote";
            this.dataColumn21.ColumnName = "LOTID";
            // 
            // dataColumn22
            // 
            this.dataColumn22.ColumnName = "CREATEDATE";
            // 
            // dataColumn23
            // 
            this.dataColumn23.ColumnName = "LOTIDLotEvent";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(343, 3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(84, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "Eventos do lote:";
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.toolStrip4);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel14.Location = new System.Drawing.Point(1, 16);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(839, 31);
            this.panel14.TabIndex = 1;
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCheckAllLotEvent,
            this.btnUnCheckAllLotEvent,
            this.btnExtractLotEvent});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(839, 25);
            this.toolStrip4.TabIndex = 0;
            this.toolStrip4.TabStop = true;
            this.toolStrip4.Text = "toolStrip2";
            // 
            // btnCheckAllLotEvent
            // 
            this.btnCheckAllLotEvent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCheckAllLotEvent.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAllLotEvent.Image")));
            this.btnCheckAllLotEvent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckAllLotEvent.Name = "btnCheckAllLotEvent";
            this.btnCheckAllLotEvent.Size = new System.Drawing.Size(81, 22);
            this.btnCheckAllLotEvent.Text = "Marcar todos";
            this.btnCheckAllLotEvent.Click += new System.EventHandler(this.btnCheckAllLotEvent_Click);
            // 
            // btnUnCheckAllLotEvent
            // 
            this.btnUnCheckAllLotEvent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnUnCheckAllLotEvent.Image = ((System.Drawing.Image)(resources.GetObject("btnUnCheckAllLotEvent.Image")));
            this.btnUnCheckAllLotEvent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnCheckAllLotEvent.Name = "btnUnCheckAllLotEvent";
            this.btnUnCheckAllLotEvent.Size = new System.Drawing.Size(100, 22);
            this.btnUnCheckAllLotEvent.Text = "Desmarcar todos";
            this.btnUnCheckAllLotEvent.Click += new System.EventHandler(this.btnUnCheckAllLotEvent_Click);
            // 
            // btnExtractLotEvent
            // 
            this.btnExtractLotEvent.Image = ((System.Drawing.Image)(resources.GetObject("btnExtractLotEvent.Image")));
            this.btnExtractLotEvent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExtractLotEvent.Name = "btnExtractLotEvent";
            this.btnExtractLotEvent.Size = new System.Drawing.Size(59, 22);
            this.btnExtractLotEvent.Text = "Extrair";
            this.btnExtractLotEvent.ToolTipText = "Extrair documento(s) marcado(s)";
            this.btnExtractLotEvent.Click += new System.EventHandler(this.btnExtractLotEvent_Click);
            // 
            // ultraGroupBox12
            // 
            this.ultraGroupBox12.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorder;
            this.ultraGroupBox12.Controls.Add(this.cmbDateStartLotEvent);
            this.ultraGroupBox12.Controls.Add(this.txtLotEventID);
            this.ultraGroupBox12.Controls.Add(this.ultraLabel19);
            this.ultraGroupBox12.Controls.Add(this.cmbJobEvent);
            this.ultraGroupBox12.Controls.Add(this.label12);
            this.ultraGroupBox12.Controls.Add(this.label13);
            this.ultraGroupBox12.Controls.Add(this.txtLotEventContent);
            this.ultraGroupBox12.Controls.Add(this.btnSearchLotEvent);
            this.ultraGroupBox12.Controls.Add(this.ultraLabel20);
            this.ultraGroupBox12.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBox12.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox12.Name = "ultraGroupBox12";
            this.ultraGroupBox12.Size = new System.Drawing.Size(841, 128);
            this.ultraGroupBox12.TabIndex = 2;
            this.ultraGroupBox12.Text = "Filtros";
            // 
            // cmbDateStartLotEvent
            // 
            this.cmbDateStartLotEvent.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartLotEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbDateStartLotEvent.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateStartLotEvent.Location = new System.Drawing.Point(157, 48);
            this.cmbDateStartLotEvent.Name = "cmbDateStartLotEvent";
            this.cmbDateStartLotEvent.Size = new System.Drawing.Size(102, 21);
            this.cmbDateStartLotEvent.TabIndex = 23;
            this.cmbDateStartLotEvent.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartLotEvent.ValueChanged += new System.EventHandler(this.ValideFilterLot_Data);
            // 
            // txtLotEventID
            // 
            this.txtLotEventID.AlwaysInEditMode = true;
            appearance28.BackColor = System.Drawing.Color.White;
            this.txtLotEventID.Appearance = appearance28;
            this.txtLotEventID.BackColor = System.Drawing.Color.White;
            this.txtLotEventID.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLotEventID.Location = new System.Drawing.Point(67, 19);
            this.txtLotEventID.MaskInput = "nnnnnnnnnnnnnnnnnnn";
            this.txtLotEventID.MaxValue = ((double)(9.223372036854776E+18D));
            this.txtLotEventID.MinValue = 1;
            this.txtLotEventID.Name = "txtLotEventID";
            this.txtLotEventID.Nullable = true;
            this.txtLotEventID.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtLotEventID.PromptChar = ' ';
            this.txtLotEventID.Size = new System.Drawing.Size(192, 21);
            this.txtLotEventID.TabIndex = 0;
            this.txtLotEventID.Value = null;
            this.txtLotEventID.ValueChanged += new System.EventHandler(this.cmbJobEvent_SelectedIndexChanged);
            this.txtLotEventID.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(5, 23);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel19.TabIndex = 10;
            this.ultraLabel19.Text = "ID do lote:";
            // 
            // cmbJobEvent
            // 
            this.cmbJobEvent.DisplayMember = "jobname";
            this.cmbJobEvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJobEvent.FormattingEnabled = true;
            this.cmbJobEvent.Location = new System.Drawing.Point(317, 48);
            this.cmbJobEvent.Name = "cmbJobEvent";
            this.cmbJobEvent.Size = new System.Drawing.Size(200, 21);
            this.cmbJobEvent.TabIndex = 2;
            this.cmbJobEvent.ValueMember = "id";
            this.cmbJobEvent.SelectedIndexChanged += new System.EventHandler(this.cmbJobEvent_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(4, 51);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(147, 13);
            this.label12.TabIndex = 9;
            this.label12.Text = "Lotes criados a partir da data:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(4, 79);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(133, 13);
            this.label13.TabIndex = 7;
            this.label13.Text = "Parte do conteúdo do lote:";
            // 
            // txtLotEventContent
            // 
            appearance29.BackColor = System.Drawing.Color.White;
            this.txtLotEventContent.Appearance = appearance29;
            this.txtLotEventContent.BackColor = System.Drawing.Color.White;
            this.txtLotEventContent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLotEventContent.Location = new System.Drawing.Point(6, 95);
            this.txtLotEventContent.Name = "txtLotEventContent";
            this.txtLotEventContent.Size = new System.Drawing.Size(510, 21);
            this.txtLotEventContent.TabIndex = 3;
            this.txtLotEventContent.ValueChanged += new System.EventHandler(this.cmbJobEvent_SelectedIndexChanged);
            // 
            // btnSearchLotEvent
            // 
            this.btnSearchLotEvent.Location = new System.Drawing.Point(541, 95);
            this.btnSearchLotEvent.Name = "btnSearchLotEvent";
            this.btnSearchLotEvent.Size = new System.Drawing.Size(93, 23);
            this.btnSearchLotEvent.TabIndex = 4;
            this.btnSearchLotEvent.Text = "Pesquisar";
            this.btnSearchLotEvent.Click += new System.EventHandler(this.btnSearchLotEvent_Click);
            // 
            // ultraLabel20
            // 
            this.ultraLabel20.Location = new System.Drawing.Point(282, 51);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(29, 23);
            this.ultraLabel20.TabIndex = 0;
            this.ultraLabel20.Text = "Job:";
            // 
            // ultraCalendarLook1
            // 
            this.ultraCalendarLook1.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Simple;
            // 
            // directoryDialog
            // 
            this.directoryDialog.Description = "Extrair arquivos para a pasta";
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(841, 647);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Controls.Add(this.ultraTabPageControl2);
            this.tabControl.Controls.Add(this.ultraTabPageControl3);
            this.tabControl.Controls.Add(this.ultraTabPageControl4);
            this.tabControl.Controls.Add(this.ultraTabPageControl5);
            this.tabControl.Controls.Add(this.ultraTabPageControl6);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabControl.Size = new System.Drawing.Size(845, 670);
            this.tabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio;
            this.tabControl.TabIndex = 0;
            ultraTab1.Key = "invalid";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Documentos inválidos";
            ultraTab1.ToolTipText = "Documentos inválidos";
            ultraTab2.Key = "processed";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Documentos processados";
            ultraTab2.ToolTipText = "Documentos processados";
            ultraTab3.Key = "lot";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Lotes criados";
            ultraTab3.ToolTipText = "Lotes enviados";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "Documentos de Entrada";
            ultraTab5.TabPage = this.ultraTabPageControl5;
            ultraTab5.Text = "Entradas Inválidas";
            ultraTab6.Key = "LotEvent";
            ultraTab6.TabPage = this.ultraTabPageControl6;
            ultraTab6.Text = "Lotes de eventos";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6});
            this.tabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Standard;
            this.tabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabControl_SelectedTabChanged);
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(395, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Descompactar:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 67);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(291, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Nome completo ou parte do nome do arquivo a ser extraído:";
            // 
            // ultraOptionSet1
            // 
            this.ultraOptionSet1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraOptionSet1.CheckedIndex = 0;
        }
    }
}
