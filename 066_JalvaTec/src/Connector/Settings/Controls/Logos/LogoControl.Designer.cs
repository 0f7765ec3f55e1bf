namespace JalvaTec.Connector.Settings.Controls.Logos
{
   partial class LogoControl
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

      #region Component Designer generated code

      private void InitializeComponent()
      {
         Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtLogo", -1);
         Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
         Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
         this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
         this.dsLogo = new System.Data.DataSet();
         this.dtLogo = new System.Data.DataTable();
         this.id = new System.Data.DataColumn();
         this.name = new System.Data.DataColumn();
         this.dgLogo = new Infragistics.Win.UltraWinGrid.UltraGrid();
         this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         ((System.ComponentModel.ISupportInitialize)(this.dsLogo)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.dtLogo)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.dgLogo)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
         this.SuspendLayout();
         // 
         // ultraExplorerBarContainerControl1
         // 
         this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(1, 26);
         this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
         this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(728, 309);
         this.ultraExplorerBarContainerControl1.TabIndex = 0;
         // 
         // dsLogo
         // 
         this.dsLogo.DataSetName = "NewDataSet";
         this.dsLogo.Tables.AddRange(new System.Data.DataTable[] {
            this.dtLogo});
         // 
         // dtLogo
         // 
         this.dtLogo.Columns.AddRange(new System.Data.DataColumn[] {
            this.id,
            this.name});
         this.dtLogo.TableName = "dtLogo";
         // 
         // id
         // 
         this.id.Caption = "Id";
         this.id.ColumnName = "id";
         this.id.DataType = typeof(long);
         // 
         // name
         // 
         this.name.Caption = "Nome";
         this.name.ColumnName = "name";
         // 
         // dgLogo
         // 
         this.dgLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.dgLogo.DataMember = "dtLogo";
         this.dgLogo.DataSource = this.dsLogo;
         this.dgLogo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
         ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
         ultraGridColumn1.Header.VisiblePosition = 0;
         ultraGridColumn1.MaxWidth = 150;
         ultraGridColumn1.MinWidth = 150;
         ultraGridColumn1.Width = 150;
         ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
         ultraGridColumn2.Header.VisiblePosition = 1;
         ultraGridColumn2.Width = 559;
         ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
         this.dgLogo.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
         this.dgLogo.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
         this.dgLogo.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
         this.dgLogo.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
         this.dgLogo.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
         this.dgLogo.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
         this.dgLogo.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
         this.dgLogo.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
         this.dgLogo.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
         this.dgLogo.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
         this.dgLogo.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
         this.dgLogo.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
         this.dgLogo.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
         this.dgLogo.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
         this.dgLogo.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
         this.dgLogo.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
         this.dgLogo.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
         this.dgLogo.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
         this.dgLogo.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
         this.dgLogo.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
         this.dgLogo.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
         this.dgLogo.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
         this.dgLogo.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
         this.dgLogo.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
         this.dgLogo.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
         this.dgLogo.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
         this.dgLogo.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
         this.dgLogo.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
         this.dgLogo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.dgLogo.Location = new System.Drawing.Point(0, 0);
         this.dgLogo.Name = "dgLogo";
         this.dgLogo.Size = new System.Drawing.Size(730, 372);
         this.dgLogo.TabIndex = 4;
         this.dgLogo.Text = "ultraGrid1";
         this.dgLogo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgLogo_MouseDoubleClick);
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
         this.txtFilterRegisters.TabIndex = 15;
         this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
         // 
         // LogoControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.AutoSize = true;
         this.Controls.Add(this.txtFilterRegisters);
         this.Controls.Add(this.dgLogo);
         this.Name = "LogoControl";
         this.Size = new System.Drawing.Size(733, 375);
         ((System.ComponentModel.ISupportInitialize)(this.dsLogo)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.dtLogo)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.dgLogo)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
      private System.Data.DataSet dsLogo;
      private System.Data.DataTable dtLogo;
      private System.Data.DataColumn id;
      private Infragistics.Win.UltraWinGrid.UltraGrid dgLogo;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;
      private System.Data.DataColumn name;
   }
}
