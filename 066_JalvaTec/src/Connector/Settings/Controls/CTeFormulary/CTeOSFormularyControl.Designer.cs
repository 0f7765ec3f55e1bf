namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    partial class CTeOSFormularyControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Data.DataSet dataSet1;
        private System.Data.DataTable dtFormulary;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtFormulary", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.dataSet1 = new System.Data.DataSet();
            this.dtFormulary = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.cteFormularyGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormulary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cteFormularyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dtFormulary});
            // 
            // dtFormulary
            // 
            this.dtFormulary.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtFormulary.TableName = "dtFormulary";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            this.dataColumn1.DataType = typeof(short);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome da configuração";
            this.dataColumn2.ColumnName = "name";
            // 
            // cteFormularyGrid
            // 
            this.cteFormularyGrid.DataMember = "dtFormulary";
            this.cteFormularyGrid.DataSource = this.dataSet1;
            this.cteFormularyGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 78;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 539;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cteFormularyGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cteFormularyGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cteFormularyGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.cteFormularyGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.cteFormularyGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.cteFormularyGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.cteFormularyGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.cteFormularyGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinGroup;
            this.cteFormularyGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroups;
            this.cteFormularyGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.GridBag;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.GridBag;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.GridBag;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.GridBag;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.GridBag;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.cteFormularyGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.cteFormularyGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.cteFormularyGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.WindowsXPCommand;
            this.cteFormularyGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.cteFormularyGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.cteFormularyGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteFormularyGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.cteFormularyGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteFormularyGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cteFormularyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cteFormularyGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cteFormularyGrid.Location = new System.Drawing.Point(0, 0);
            this.cteFormularyGrid.Name = "cteFormularyGrid";
            this.cteFormularyGrid.Size = new System.Drawing.Size(638, 312);
            this.cteFormularyGrid.TabIndex = 2;
            this.cteFormularyGrid.Text = "ultraGrid1";
            this.cteFormularyGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cteFormularyGrid_MouseDoubleClick);
            // 
            // txtFilterRegisters
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance1;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtFilterRegisters.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance2.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance2;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 13;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // CTeFormularyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.cteFormularyGrid);
            this.Name = "CTeFormularyControl";
            this.Size = new System.Drawing.Size(638, 312);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormulary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cteFormularyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
        private Infragistics.Win.UltraWinGrid.UltraGrid cteFormularyGrid;
    }
}
