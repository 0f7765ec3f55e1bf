namespace JalvaTec.Connector.Settings.Controls.General.License
{
    partial class LicenseControl
    {
        /// <summary> 
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtLicenses", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cnpj", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("product");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("operationType");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("expirationDate");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.dsLicenses = new System.Data.DataSet();
            this.dtLicenses = new System.Data.DataTable();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtLimitForValidation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtGraceTime = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txtLicenseName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.dgCertificate = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.dsLicenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtLicenses)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitForValidation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGraceTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLicenseName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgCertificate)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(1, 26);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(728, 309);
            this.ultraExplorerBarContainerControl1.TabIndex = 0;
            // 
            // dsLicenses
            // 
            this.dsLicenses.DataSetName = "NewDataSet";
            this.dsLicenses.Tables.AddRange(new System.Data.DataTable[] {
            this.dtLicenses});
            // 
            // dtLicenses
            // 
            this.dtLicenses.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn4});
            this.dtLicenses.TableName = "dtLicenses";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "CNPJ";
            this.dataColumn3.ColumnName = "cnpj";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Produto";
            this.dataColumn1.ColumnName = "product";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Tipo de Operação";
            this.dataColumn2.ColumnName = "operationType";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Data de Expiração";
            this.dataColumn4.ColumnName = "expirationDate";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtLimitForValidation);
            this.groupBox1.Controls.Add(this.txtGraceTime);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Controls.Add(this.ultraLabel7);
            this.groupBox1.Controls.Add(this.txtLicenseName);
            this.groupBox1.Controls.Add(this.dgCertificate);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(733, 375);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dados da Licença Atual";
            // 
            // txtLimitForValidation
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLimitForValidation.Appearance = appearance1;
            this.txtLimitForValidation.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLimitForValidation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLimitForValidation.Location = new System.Drawing.Point(128, 73);
            this.txtLimitForValidation.Name = "txtLimitForValidation";
            this.txtLimitForValidation.ReadOnly = true;
            this.txtLimitForValidation.Size = new System.Drawing.Size(249, 21);
            this.txtLimitForValidation.TabIndex = 32;
            // 
            // txtGraceTime
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtGraceTime.Appearance = appearance2;
            this.txtGraceTime.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtGraceTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtGraceTime.Location = new System.Drawing.Point(128, 46);
            this.txtGraceTime.Name = "txtGraceTime";
            this.txtGraceTime.ReadOnly = true;
            this.txtGraceTime.Size = new System.Drawing.Size(249, 21);
            this.txtGraceTime.TabIndex = 31;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel2.Location = new System.Drawing.Point(6, 77);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(116, 14);
            this.ultraLabel2.TabIndex = 30;
            this.ultraLabel2.Text = "Limite para Validação:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel1.Location = new System.Drawing.Point(6, 50);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(107, 14);
            this.ultraLabel1.TabIndex = 29;
            this.ultraLabel1.Text = "Tempo de Carência:";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel7.Location = new System.Drawing.Point(6, 23);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(95, 14);
            this.ultraLabel7.TabIndex = 28;
            this.ultraLabel7.Text = "Nome da Licença:";
            // 
            // txtLicenseName
            // 
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLicenseName.Appearance = appearance3;
            this.txtLicenseName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLicenseName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLicenseName.Location = new System.Drawing.Point(128, 19);
            this.txtLicenseName.Name = "txtLicenseName";
            this.txtLicenseName.ReadOnly = true;
            this.txtLicenseName.Size = new System.Drawing.Size(249, 21);
            this.txtLicenseName.TabIndex = 27;
            // 
            // dgCertificate
            // 
            this.dgCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgCertificate.DataMember = "dtLicenses";
            this.dgCertificate.DataSource = this.dsLicenses;
            this.dgCertificate.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance4.TextHAlignAsString = "Center";
            ultraGridColumn1.CellAppearance = appearance4;
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 177;
            appearance5.TextHAlignAsString = "Center";
            ultraGridColumn2.CellAppearance = appearance5;
            ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 177;
            appearance6.TextHAlignAsString = "Center";
            ultraGridColumn3.CellAppearance = appearance6;
            ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 177;
            appearance7.TextHAlignAsString = "Center";
            ultraGridColumn4.CellAppearance = appearance7;
            ultraGridColumn4.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 181;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.dgCertificate.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.dgCertificate.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.dgCertificate.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.dgCertificate.DisplayLayout.MaxRowScrollRegions = 1;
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
            this.dgCertificate.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.dgCertificate.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.dgCertificate.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.dgCertificate.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.dgCertificate.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dgCertificate.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dgCertificate.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dgCertificate.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.dgCertificate.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.dgCertificate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgCertificate.Location = new System.Drawing.Point(0, 100);
            this.dgCertificate.Name = "dgCertificate";
            this.dgCertificate.Size = new System.Drawing.Size(733, 275);
            this.dgCertificate.TabIndex = 5;
            this.dgCertificate.Text = "ultraGrid1";
            // 
            // LicenseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupBox1);
            this.Name = "LicenseControl";
            this.Size = new System.Drawing.Size(733, 375);
            ((System.ComponentModel.ISupportInitialize)(this.dsLicenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtLicenses)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitForValidation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGraceTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLicenseName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgCertificate)).EndInit();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private System.Data.DataSet dsLicenses;
        private System.Data.DataTable dtLicenses;
        private System.Data.DataColumn dataColumn3;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.UltraWinGrid.UltraGrid dgCertificate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLimitForValidation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtGraceTime;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLicenseName;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn4;
    }
}
