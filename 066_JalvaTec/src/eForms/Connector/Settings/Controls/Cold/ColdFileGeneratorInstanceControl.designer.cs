namespace JalvaTec.eForms.Connector.Settings.Controls.Cold
{
    partial class ColdFileGeneratorInstanceControl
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Componentes

        /// <summary> 
        /// Método necessário para o suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de códigos.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand band0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbInstance", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn dataColumn0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn dataColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nome");
            Infragistics.Win.UltraWinGrid.UltraGridColumn dataColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Registrada");
            Infragistics.Win.UltraWinGrid.UltraGridColumn dataColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tipo de arquivo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn dataColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Servidor Cold");
            this.instancesGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsInstances = new System.Data.DataSet();
            this.tbInstance = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.instancesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsInstances)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInstance)).BeginInit();
            this.SuspendLayout();
            // 
            // instancesGrid
            // 
            this.instancesGrid.DataMember = "tbInstance";
            this.instancesGrid.DataSource = this.dsInstances;
            this.instancesGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            dataColumn0.Header.VisiblePosition = 0;
            dataColumn0.Width = 63;
            dataColumn1.Header.VisiblePosition = 1;
            dataColumn1.Width = 327;
            dataColumn2.Header.VisiblePosition = 2;
            dataColumn2.Width = 79;
            dataColumn3.Header.VisiblePosition = 3;
            dataColumn3.Width = 96;
            dataColumn4.Header.VisiblePosition = 4;
            dataColumn4.Width = 154;
            band0.Columns.AddRange(new object[] {
            dataColumn0,
            dataColumn1,
            dataColumn2,
            dataColumn3,
            dataColumn4});
            this.instancesGrid.DisplayLayout.BandsSerializer.Add(band0);
            this.instancesGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.instancesGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            this.instancesGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.instancesGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.instancesGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.instancesGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.instancesGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.instancesGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.instancesGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.instancesGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.instancesGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.instancesGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.instancesGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.instancesGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.instancesGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.instancesGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.instancesGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.instancesGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.instancesGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.instancesGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.instancesGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.instancesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instancesGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.instancesGrid.Location = new System.Drawing.Point(0, 0);
            this.instancesGrid.Name = "instancesGrid";
            this.instancesGrid.Size = new System.Drawing.Size(740, 437);
            this.instancesGrid.TabIndex = 1;
            this.instancesGrid.Text = "ultraGrid1";
            this.instancesGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.instancesGrid_MouseDoubleClick);
            // 
            // dsInstances
            // 
            this.dsInstances.DataSetName = "NewDataSet";
            this.dsInstances.Tables.AddRange(new System.Data.DataTable[] {
            this.tbInstance});
            // 
            // tbInstance
            // 
            this.tbInstance.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn7,
            this.dataColumn4,
            this.dataColumn5});
            this.tbInstance.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "Id"}, false)});
            this.tbInstance.TableName = "tbInstance";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Id";
            this.dataColumn1.DataType = typeof(long);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Nome";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "Registrada";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "Tipo de arquivo";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "Servidor Cold";
            // 
            // ColdFileGeneratorInstanceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.instancesGrid);
            this.Name = "ColdFileGeneratorInstanceControl";
            this.Size = new System.Drawing.Size(740, 437);
            ((System.ComponentModel.ISupportInitialize)(this.instancesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsInstances)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInstance)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid instancesGrid;
        private System.Data.DataSet dsInstances;
        private System.Data.DataTable tbInstance;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
    }
}
