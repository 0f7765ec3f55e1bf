namespace JalvaTec.Connector.Settings.Controls.Connection
{
    partial class ColdMaskDialog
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColdMaskDialog));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Date", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileBuffer");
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
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtSGBD = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtConnectionName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDBConnection = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnAddMask = new System.Windows.Forms.ToolStripButton();
            this.btnEditMask = new System.Windows.Forms.ToolStripButton();
            this.BtnRefreshMasks = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtFilter = new System.Windows.Forms.ToolStripTextBox();
            this.maskGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnMaskCompile = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnAddMultiple = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSGBD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnectionName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDBConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maskGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox1.Controls.Add(this.txtSGBD);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.txtConnectionName);
            this.ultraGroupBox1.Controls.Add(this.txtDBConnection);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Location = new System.Drawing.Point(3, 11);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(629, 107);
            this.ultraGroupBox1.TabIndex = 31;
            this.ultraGroupBox1.Text = "Dados da Conexão";
            // 
            // txtSGBD
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.txtSGBD.Appearance = appearance1;
            this.txtSGBD.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtSGBD.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtSGBD.Enabled = false;
            this.txtSGBD.Location = new System.Drawing.Point(115, 46);
            this.txtSGBD.Name = "txtSGBD";
            this.txtSGBD.ReadOnly = true;
            this.txtSGBD.Size = new System.Drawing.Size(510, 21);
            this.txtSGBD.TabIndex = 27;
            this.txtSGBD.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(9, 22);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel1.TabIndex = 22;
            this.ultraLabel1.Text = "Banco de dados:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(9, 49);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(39, 14);
            this.ultraLabel3.TabIndex = 26;
            this.ultraLabel3.Text = "SGBD:";
            // 
            // txtConnectionName
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.txtConnectionName.Appearance = appearance2;
            this.txtConnectionName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtConnectionName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtConnectionName.Enabled = false;
            this.txtConnectionName.Location = new System.Drawing.Point(115, 19);
            this.txtConnectionName.Name = "txtConnectionName";
            this.txtConnectionName.ReadOnly = true;
            this.txtConnectionName.Size = new System.Drawing.Size(510, 21);
            this.txtConnectionName.TabIndex = 23;
            this.txtConnectionName.TabStop = false;
            // 
            // txtDBConnection
            // 
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance3.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance3.ForeColorDisabled = System.Drawing.Color.White;
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.txtDBConnection.Appearance = appearance3;
            this.txtDBConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDBConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtDBConnection.Enabled = false;
            this.txtDBConnection.Location = new System.Drawing.Point(115, 73);
            this.txtDBConnection.Name = "txtDBConnection";
            this.txtDBConnection.ReadOnly = true;
            this.txtDBConnection.Size = new System.Drawing.Size(510, 21);
            this.txtDBConnection.TabIndex = 25;
            this.txtDBConnection.TabStop = false;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(9, 76);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(53, 14);
            this.ultraLabel2.TabIndex = 24;
            this.ultraLabel2.Text = "Conexão:";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox2.Controls.Add(this.toolStrip2);
            this.ultraGroupBox2.Controls.Add(this.maskGrid);
            this.ultraGroupBox2.Location = new System.Drawing.Point(3, 115);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(629, 338);
            this.ultraGroupBox2.TabIndex = 0;
            this.ultraGroupBox2.Text = "Máscaras";
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddMask,
            this.btnAddMultiple,
            this.btnEditMask,
            this.BtnRefreshMasks,
            this.toolStripLabel1,
            this.txtFilter});
            this.toolStrip2.Location = new System.Drawing.Point(9, 13);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(616, 25);
            this.toolStrip2.Stretch = true;
            this.toolStrip2.TabIndex = 19;
            this.toolStrip2.Text = "toolStrip1";
            // 
            // btnAddMask
            // 
            this.btnAddMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddMask.Image = ((System.Drawing.Image)(resources.GetObject("btnAddMask.Image")));
            this.btnAddMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddMask.Name = "btnAddMask";
            this.btnAddMask.Size = new System.Drawing.Size(23, 22);
            this.btnAddMask.Text = "Adicionar máscara";
            this.btnAddMask.Click += new System.EventHandler(this.btnAddMask_Click);
            // 
            // btnEditMask
            // 
            this.btnEditMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditMask.Enabled = false;
            this.btnEditMask.Image = ((System.Drawing.Image)(resources.GetObject("btnEditMask.Image")));
            this.btnEditMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditMask.Name = "btnEditMask";
            this.btnEditMask.Size = new System.Drawing.Size(23, 22);
            this.btnEditMask.Text = "Editar máscara";
            this.btnEditMask.Click += new System.EventHandler(this.btnEditMask_Click_1);
            // 
            // BtnRefreshMasks
            // 
            this.BtnRefreshMasks.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnRefreshMasks.Image = ((System.Drawing.Image)(resources.GetObject("BtnRefreshMasks.Image")));
            this.BtnRefreshMasks.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnRefreshMasks.Name = "BtnRefreshMasks";
            this.BtnRefreshMasks.Size = new System.Drawing.Size(23, 22);
            this.BtnRefreshMasks.Text = "Recarregar máscaras";
            this.BtnRefreshMasks.Click += new System.EventHandler(this.btnRefreshMasks_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Padding = new System.Windows.Forms.Padding(273, 0, 0, 0);
            this.toolStripLabel1.Size = new System.Drawing.Size(310, 22);
            this.toolStripLabel1.Text = "Filtrar";
            this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFilter
            // 
            this.txtFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(200, 23);
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // maskGrid
            // 
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.maskGrid.DisplayLayout.Appearance = appearance4;
            this.maskGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.Caption = "Nome";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 199;
            ultraGridColumn2.Header.Caption = "Data";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 93;
            ultraGridColumn3.Header.Caption = "Descrição";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.maskGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.maskGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.maskGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.maskGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.maskGrid.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.maskGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
            this.maskGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.maskGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.maskGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this.maskGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.maskGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.maskGrid.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            this.maskGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.maskGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.maskGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.maskGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.maskGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.maskGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.maskGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.maskGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Default;
            this.maskGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.maskGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.maskGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.maskGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.maskGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.maskGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.maskGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.maskGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.maskGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.maskGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.maskGrid.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.maskGrid.DisplayLayout.Override.CellAppearance = appearance10;
            this.maskGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.maskGrid.DisplayLayout.Override.CellPadding = 0;
            this.maskGrid.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.maskGrid.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            appearance12.TextHAlignAsString = "Left";
            this.maskGrid.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.maskGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.maskGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.maskGrid.DisplayLayout.Override.RowAppearance = appearance13;
            this.maskGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.maskGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.maskGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.maskGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.maskGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.maskGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.maskGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.maskGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.maskGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.maskGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maskGrid.Location = new System.Drawing.Point(9, 39);
            this.maskGrid.Name = "maskGrid";
            this.maskGrid.Size = new System.Drawing.Size(616, 295);
            this.maskGrid.TabIndex = 18;
            this.maskGrid.TabStop = false;
            this.maskGrid.Text = "ultraGrid1";
            this.maskGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.maskGrid_DoubleClickRow);
            this.maskGrid.Click += new System.EventHandler(this.maskGrid_Click);
            // 
            // btnMaskCompile
            // 
            this.btnMaskCompile.Location = new System.Drawing.Point(553, 459);
            this.btnMaskCompile.Name = "btnMaskCompile";
            this.btnMaskCompile.Size = new System.Drawing.Size(75, 23);
            this.btnMaskCompile.TabIndex = 2;
            this.btnMaskCompile.Text = "Compilar";
            this.btnMaskCompile.Click += new System.EventHandler(this.btnMaskCompile_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(472, 459);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnAddMultiple
            // 
            this.btnAddMultiple.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddMultiple.Image = ((System.Drawing.Image)(resources.GetObject("btnAddMultiple.Image")));
            this.btnAddMultiple.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddMultiple.Name = "btnAddMultiple";
            this.btnAddMultiple.Size = new System.Drawing.Size(23, 22);
            this.btnAddMultiple.Text = "Adicionar múltiplas máscaras";
            this.btnAddMultiple.Click += new System.EventHandler(this.btnAddMultiple_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Arquivos Pdf  (*.pdf)|*.pdf";
            this.openFileDialog.Multiselect = true;
            // 
            // ColdMaskDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 492);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnMaskCompile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColdMaskDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Máscaras do Cold";
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSGBD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnectionName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDBConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maskGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSGBD;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConnectionName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDBConnection;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinGrid.UltraGrid maskGrid;
        private Infragistics.Win.Misc.UltraButton btnMaskCompile;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnAddMask;
        private System.Windows.Forms.ToolStripButton btnEditMask;
        private System.Windows.Forms.ToolStripButton BtnRefreshMasks;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox txtFilter;
        private System.Windows.Forms.ToolStripButton btnAddMultiple;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
