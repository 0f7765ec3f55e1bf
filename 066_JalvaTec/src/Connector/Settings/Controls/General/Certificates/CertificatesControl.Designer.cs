namespace JalvaTec.Connector.Settings.Controls.General.Certificates
{
    partial class CertificatesControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtCertificate", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("nome", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cnpj");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("expirationDate");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.dsCertificate = new System.Data.DataSet();
            this.dtCertificate = new System.Data.DataTable();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dgCertificate = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.dsCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgCertificate)).BeginInit();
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
            // dsCertificate
            // 
            this.dsCertificate.DataSetName = "NewDataSet";
            this.dsCertificate.Tables.AddRange(new System.Data.DataTable[] {
            this.dtCertificate});
            // 
            // dtCertificate
            // 
            this.dtCertificate.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4});
            this.dtCertificate.TableName = "dtCertificate";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome";
            this.dataColumn2.ColumnName = "nome";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "CNPJ";
            this.dataColumn3.ColumnName = "cnpj";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Data de expiração";
            this.dataColumn4.ColumnName = "expirationDate";
            this.dataColumn4.DataType = typeof(System.DateTime);
            // 
            // dgCertificate
            // 
            this.dgCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgCertificate.DataMember = "dtCertificate";
            this.dgCertificate.DataSource = this.dsCertificate;
            this.dgCertificate.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 280;
            appearance1.TextHAlignAsString = "Center";
            ultraGridColumn2.CellAppearance = appearance1;
            ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 201;
            appearance2.TextHAlignAsString = "Center";
            ultraGridColumn3.CellAppearance = appearance2;
            ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 228;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            this.dgCertificate.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.dgCertificate.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.dgCertificate.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.dgCertificate.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.dgCertificate.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.dgCertificate.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.dgCertificate.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dgCertificate.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.dgCertificate.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.dgCertificate.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.dgCertificate.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.dgCertificate.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgCertificate.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgCertificate.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.dgCertificate.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgCertificate.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgCertificate.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.dgCertificate.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.dgCertificate.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.dgCertificate.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            this.dgCertificate.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.dgCertificate.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.dgCertificate.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.dgCertificate.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dgCertificate.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dgCertificate.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dgCertificate.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.dgCertificate.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.dgCertificate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgCertificate.Location = new System.Drawing.Point(0, 0);
            this.dgCertificate.Name = "dgCertificate";
            this.dgCertificate.Size = new System.Drawing.Size(730, 372);
            this.dgCertificate.TabIndex = 4;
            this.dgCertificate.Text = "ultraGrid1";
            this.dgCertificate.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.dgCertificate_DoubleClickCell);
            // 
            // txtFilterRegisters
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance3;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.txtFilterRegisters.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance4.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance4;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 15;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // CertificatesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.dgCertificate);
            this.Name = "CertificatesControl";
            this.Size = new System.Drawing.Size(733, 375);
            ((System.ComponentModel.ISupportInitialize)(this.dsCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private System.Data.DataSet dsCertificate;
        private System.Data.DataTable dtCertificate;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private Infragistics.Win.UltraWinGrid.UltraGrid dgCertificate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;
    }
}
