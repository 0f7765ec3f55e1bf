namespace JalvaTec.Connector.Settings.Controls.General
{
    partial class EmailBodySubjectControl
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("subject");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("body");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.bodySubjectGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.bodySubjectGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.bodySubjectGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // bodySubjectGrid
            // 
            this.bodySubjectGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance1.TextHAlignAsString = "Right";
            ultraGridColumn1.Header.Appearance = appearance1;
            ultraGridColumn1.Header.Caption = "Id";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 63;
            appearance2.TextHAlignAsString = "Left";
            ultraGridColumn2.Header.Appearance = appearance2;
            ultraGridColumn2.Header.Caption = "Nome";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 216;
            ultraGridColumn3.Header.Caption = "Assunto";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 305;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.bodySubjectGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.bodySubjectGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.bodySubjectGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.bodySubjectGrid.DisplayLayout.NewColumnLoadStyle = Infragistics.Win.UltraWinGrid.NewColumnLoadStyle.Hide;
            this.bodySubjectGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.bodySubjectGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.bodySubjectGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.bodySubjectGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.bodySubjectGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.bodySubjectGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.bodySubjectGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.bodySubjectGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.bodySubjectGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.bodySubjectGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.bodySubjectGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.bodySubjectGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.bodySubjectGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.bodySubjectGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.bodySubjectGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.bodySubjectGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.bodySubjectGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.bodySubjectGrid.DisplayLayout.Override.GroupByRowInitialExpansionState = Infragistics.Win.UltraWinGrid.GroupByRowInitialExpansionState.Expanded;
            this.bodySubjectGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.bodySubjectGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.bodySubjectGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.bodySubjectGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.bodySubjectGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.bodySubjectGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.bodySubjectGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.bodySubjectGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.bodySubjectGrid.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.bodySubjectGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.bodySubjectGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodySubjectGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bodySubjectGrid.Location = new System.Drawing.Point(0, 0);
            this.bodySubjectGrid.Name = "bodySubjectGrid";
            this.bodySubjectGrid.Size = new System.Drawing.Size(605, 285);
            this.bodySubjectGrid.TabIndex = 3;
            this.bodySubjectGrid.Text = "ultraGrid1";
            this.bodySubjectGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.bodySubjectGrid_MouseDoubleClick);
            // 
            // txtFilterRegisters
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance3;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegisters.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance4.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance4;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 14;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // EmailBodySubjectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.bodySubjectGrid);
            this.Name = "EmailBodySubjectControl";
            this.Size = new System.Drawing.Size(605, 285);
            ((System.ComponentModel.ISupportInitialize)(this.bodySubjectGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Infragistics.Win.UltraWinGrid.UltraGrid bodySubjectGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;
    }
}
