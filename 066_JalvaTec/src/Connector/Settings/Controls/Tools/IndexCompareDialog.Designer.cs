namespace JalvaTec.Connector.Settings.Controls.Tools
{
    partial class IndexCompareDialog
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

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearanceObs = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand bandColumns = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtColumns", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn columnName = new Infragistics.Win.UltraWinGrid.UltraGridColumn("columnName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn columnIsIncluded = new Infragistics.Win.UltraWinGrid.UltraGridColumn("isIncluded");
            Infragistics.Win.Appearance appearanceScript = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceIndice = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceTabela = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexCompareDialog));
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.txtObs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.dsColumns = new System.Data.DataSet();
            this.dtColumns = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.gridColumns = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtScript = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtIndice = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtTabela = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtObs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtScript)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtIndice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTabela)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(709, 337);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 19;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtObs
            // 
            appearanceObs.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearanceObs.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearanceObs.ForeColorDisabled = System.Drawing.Color.White;
            appearanceObs.TextVAlignAsString = "Middle";
            this.txtObs.Appearance = appearanceObs;
            this.txtObs.AutoSize = false;
            this.txtObs.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtObs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtObs.Enabled = false;
            this.txtObs.Location = new System.Drawing.Point(88, 78);
            this.txtObs.Multiline = true;
            this.txtObs.Name = "txtObs";
            this.txtObs.ReadOnly = true;
            this.txtObs.Size = new System.Drawing.Size(255, 88);
            this.txtObs.TabIndex = 15;
            this.txtObs.TabStop = false;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(7, 55);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 13;
            this.ultraLabel2.Text = "Índice:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(7, 28);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(42, 14);
            this.ultraLabel1.TabIndex = 12;
            this.ultraLabel1.Text = "Tabela:";
            // 
            // dsColumns
            // 
            this.dsColumns.DataSetName = "dsColumns";
            this.dsColumns.Tables.AddRange(new System.Data.DataTable[] {
            this.dtColumns});
            // 
            // dtColumns
            // 
            this.dtColumns.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtColumns.TableName = "dtColumns";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Coluna";
            this.dataColumn1.ColumnName = "columnName";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Included";
            this.dataColumn2.ColumnName = "isIncluded";
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(7, 80);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(74, 14);
            this.ultraLabel14.TabIndex = 24;
            this.ultraLabel14.Text = "Observações:";
            // 
            // gridColumns
            // 
            this.gridColumns.DataMember = "dtColumns";
            this.gridColumns.DataSource = this.dsColumns;
            this.gridColumns.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.gridColumns.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            bandColumns.AddButtonCaption = "Campos automáticos";
            bandColumns.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            columnName.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            columnName.Header.VisiblePosition = 0;
            columnName.Width = 284;
            columnIsIncluded.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            columnIsIncluded.Header.VisiblePosition = 1;
            columnIsIncluded.Width = 39;
            bandColumns.Columns.AddRange(new object[] {
            columnName,
            columnIsIncluded});
            this.gridColumns.DisplayLayout.BandsSerializer.Add(bandColumns);
            this.gridColumns.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridColumns.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.HideRowSelector;
            this.gridColumns.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridColumns.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridColumns.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridColumns.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridColumns.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridColumns.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridColumns.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridColumns.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridColumns.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridColumns.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridColumns.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridColumns.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridColumns.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridColumns.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridColumns.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            this.gridColumns.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.gridColumns.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridColumns.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridColumns.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridColumns.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridColumns.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridColumns.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridColumns.Location = new System.Drawing.Point(4, 18);
            this.gridColumns.Name = "gridColumns";
            this.gridColumns.Size = new System.Drawing.Size(407, 156);
            this.gridColumns.TabIndex = 1;
            this.gridColumns.Text = "ultraGrid1";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox2.Controls.Add(this.txtScript);
            this.ultraGroupBox2.Location = new System.Drawing.Point(11, 190);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(773, 148);
            this.ultraGroupBox2.TabIndex = 1036;
            this.ultraGroupBox2.Text = "Script de Criação";
            // 
            // txtScript
            // 
            appearanceScript.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearanceScript.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearanceScript.ForeColorDisabled = System.Drawing.Color.White;
            appearanceScript.TextVAlignAsString = "Middle";
            this.txtScript.Appearance = appearanceScript;
            this.txtScript.AutoSize = false;
            this.txtScript.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtScript.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtScript.Location = new System.Drawing.Point(4, 19);
            this.txtScript.Multiline = true;
            this.txtScript.Name = "txtScript";
            this.txtScript.ReadOnly = true;
            this.txtScript.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtScript.Size = new System.Drawing.Size(769, 118);
            this.txtScript.TabIndex = 1039;
            this.txtScript.TabStop = false;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox1.Controls.Add(this.gridColumns);
            this.ultraGroupBox1.Location = new System.Drawing.Point(373, 12);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(411, 174);
            this.ultraGroupBox1.TabIndex = 5;
            this.ultraGroupBox1.Text = "Colunas Afetadas";
            // 
            // txtIndice
            // 
            appearanceIndice.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearanceIndice.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearanceIndice.ForeColorDisabled = System.Drawing.Color.White;
            appearanceIndice.TextVAlignAsString = "Middle";
            this.txtIndice.Appearance = appearanceIndice;
            this.txtIndice.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtIndice.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtIndice.Enabled = false;
            this.txtIndice.Location = new System.Drawing.Point(88, 51);
            this.txtIndice.Name = "txtIndice";
            this.txtIndice.ReadOnly = true;
            this.txtIndice.Size = new System.Drawing.Size(255, 21);
            this.txtIndice.TabIndex = 1037;
            this.txtIndice.TabStop = false;
            // 
            // txtTabela
            // 
            appearanceTabela.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearanceTabela.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearanceTabela.ForeColorDisabled = System.Drawing.Color.White;
            appearanceTabela.TextVAlignAsString = "Middle";
            this.txtTabela.Appearance = appearanceTabela;
            this.txtTabela.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtTabela.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtTabela.Enabled = false;
            this.txtTabela.Location = new System.Drawing.Point(88, 24);
            this.txtTabela.Name = "txtTabela";
            this.txtTabela.ReadOnly = true;
            this.txtTabela.Size = new System.Drawing.Size(255, 21);
            this.txtTabela.TabIndex = 1038;
            this.txtTabela.TabStop = false;
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox3.Controls.Add(this.txtObs);
            this.ultraGroupBox3.Controls.Add(this.txtTabela);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox3.Controls.Add(this.txtIndice);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel14);
            this.ultraGroupBox3.Location = new System.Drawing.Point(11, 12);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(356, 174);
            this.ultraGroupBox3.TabIndex = 1038;
            this.ultraGroupBox3.Text = "Informações do Índice";
            // 
            // IndexCompareDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 371);
            this.Controls.Add(this.ultraGroupBox3);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.ultraGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IndexCompareDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Informações do Índice";
            ((System.ComponentModel.ISupportInitialize)(this.txtObs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtScript)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtIndice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTabela)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtObs;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Data.DataSet dsColumns;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridColumns;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtIndice;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTabela;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private System.Data.DataTable dtColumns;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtScript;
    }
}
