namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    partial class CnpjControl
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CNPJ");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.cnpjGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.chkFilterDocumentsByCNPJ = new System.Windows.Forms.CheckBox();
            this.chkProcessOnlyIfCnpjIsTaker = new System.Windows.Forms.CheckBox();
            this.chkValidateEmitCNPJ = new System.Windows.Forms.CheckBox();
            this.chkNotProcessDocumentsTransference = new System.Windows.Forms.CheckBox();
            this.chkValidateTransporter = new System.Windows.Forms.CheckBox();
            this.chkValidateOutsource = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.cnpjGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cnpjGrid
            // 
            this.cnpjGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cnpjGrid.DisplayLayout.Appearance = appearance1;
            appearance2.TextHAlignAsString = "Center";
            ultraGridColumn1.Header.Appearance = appearance2;
            ultraGridColumn1.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Never;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 520;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1});
            this.cnpjGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cnpjGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjGrid.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.cnpjGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.cnpjGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.cnpjGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.cnpjGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.cnpjGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.cnpjGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.cnpjGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.cnpjGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.cnpjGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.cnpjGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cnpjGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.cnpjGrid.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cnpjGrid.DisplayLayout.Override.CellAppearance = appearance7;
            this.cnpjGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.cnpjGrid.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjGrid.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this.cnpjGrid.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.cnpjGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cnpjGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.cnpjGrid.DisplayLayout.Override.RowAppearance = appearance10;
            this.cnpjGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cnpjGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.cnpjGrid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
            this.cnpjGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.cnpjGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cnpjGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cnpjGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cnpjGrid.Location = new System.Drawing.Point(0, -1);
            this.cnpjGrid.Name = "cnpjGrid";
            this.cnpjGrid.Size = new System.Drawing.Size(522, 172);
            this.cnpjGrid.TabIndex = 0;
            this.cnpjGrid.Text = "ultraGrid1";
            // 
            // chkFilterDocumentsByCNPJ
            // 
            this.chkFilterDocumentsByCNPJ.AutoSize = true;
            this.chkFilterDocumentsByCNPJ.Location = new System.Drawing.Point(3, 177);
            this.chkFilterDocumentsByCNPJ.Name = "chkFilterDocumentsByCNPJ";
            this.chkFilterDocumentsByCNPJ.Size = new System.Drawing.Size(336, 17);
            this.chkFilterDocumentsByCNPJ.TabIndex = 1;
            this.chkFilterDocumentsByCNPJ.Text = "Receber apenas documentos destinados aos CNPJs cadastrados";
            this.chkFilterDocumentsByCNPJ.UseVisualStyleBackColor = true;
            this.chkFilterDocumentsByCNPJ.CheckedChanged += new System.EventHandler(this.chkFilterDocumentsByCNPJ_CheckedChanged);
            // 
            // chkProcessOnlyIfCnpjIsTaker
            // 
            this.chkProcessOnlyIfCnpjIsTaker.AutoSize = true;
            this.chkProcessOnlyIfCnpjIsTaker.Location = new System.Drawing.Point(3, 200);
            this.chkProcessOnlyIfCnpjIsTaker.Name = "chkProcessOnlyIfCnpjIsTaker";
            this.chkProcessOnlyIfCnpjIsTaker.Size = new System.Drawing.Size(333, 17);
            this.chkProcessOnlyIfCnpjIsTaker.TabIndex = 2;
            this.chkProcessOnlyIfCnpjIsTaker.Text = "Processar documentos quando o CNPJ cadastrado for o tomador";
            this.chkProcessOnlyIfCnpjIsTaker.UseVisualStyleBackColor = true;
            this.chkProcessOnlyIfCnpjIsTaker.CheckedChanged += new System.EventHandler(this.chkProcessOnlyIfCnpjIsTaker_CheckedChanged);
            // 
            // chkValidateEmitCNPJ
            // 
            this.chkValidateEmitCNPJ.AutoSize = true;
            this.chkValidateEmitCNPJ.Enabled = false;
            this.chkValidateEmitCNPJ.Location = new System.Drawing.Point(3, 223);
            this.chkValidateEmitCNPJ.Name = "chkValidateEmitCNPJ";
            this.chkValidateEmitCNPJ.Size = new System.Drawing.Size(230, 17);
            this.chkValidateEmitCNPJ.TabIndex = 3;
            this.chkValidateEmitCNPJ.Text = "Validar documentos pelo CNPJ do emitente";
            this.chkValidateEmitCNPJ.UseVisualStyleBackColor = true;
            this.chkValidateEmitCNPJ.CheckedChanged += new System.EventHandler(this.chkValidateEmitCNPJ_CheckedChanged);
            // 
            // chkNotProcessDocumentsTransference
            // 
            this.chkNotProcessDocumentsTransference.AutoSize = true;
            this.chkNotProcessDocumentsTransference.Enabled = false;
            this.chkNotProcessDocumentsTransference.Location = new System.Drawing.Point(278, 246);
            this.chkNotProcessDocumentsTransference.Name = "chkNotProcessDocumentsTransference";
            this.chkNotProcessDocumentsTransference.Size = new System.Drawing.Size(235, 17);
            this.chkNotProcessDocumentsTransference.TabIndex = 4;
            this.chkNotProcessDocumentsTransference.Text = "Não processar documentos de transferência";
            this.chkNotProcessDocumentsTransference.UseVisualStyleBackColor = true;
            this.chkNotProcessDocumentsTransference.Visible = false;
            this.chkNotProcessDocumentsTransference.CheckedChanged += new System.EventHandler(this.chkNotProcessDocumentsTransference_CheckedChanged);
            // 
            // chkValidateTransporter
            // 
            this.chkValidateTransporter.AutoSize = true;
            this.chkValidateTransporter.Enabled = false;
            this.chkValidateTransporter.Location = new System.Drawing.Point(3, 246);
            this.chkValidateTransporter.Name = "chkValidateTransporter";
            this.chkValidateTransporter.Size = new System.Drawing.Size(168, 17);
            this.chkValidateTransporter.TabIndex = 5;
            this.chkValidateTransporter.Text = "Validar CNPJ do transportador";
            this.chkValidateTransporter.UseVisualStyleBackColor = true;
            this.chkValidateTransporter.CheckedChanged += new System.EventHandler(this.chkValidateTransporter_CheckedChanged);
            // 
            // chkValidateOutsource
            // 
            this.chkValidateOutsource.AutoSize = true;
            this.chkValidateOutsource.Enabled = false;
            this.chkValidateOutsource.Location = new System.Drawing.Point(3, 269);
            this.chkValidateOutsource.Name = "chkValidateOutsource";
            this.chkValidateOutsource.Size = new System.Drawing.Size(141, 17);
            this.chkValidateOutsource.TabIndex = 6;
            this.chkValidateOutsource.Text = "Validar CNPJ do terceiro";
            this.chkValidateOutsource.UseVisualStyleBackColor = true;
            this.chkValidateOutsource.CheckedChanged += new System.EventHandler(this.chkValidateOutsource_CheckedChanged);
            // 
            // CnpjControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.chkValidateOutsource);
            this.Controls.Add(this.chkValidateTransporter);
            this.Controls.Add(this.chkNotProcessDocumentsTransference);
            this.Controls.Add(this.chkValidateEmitCNPJ);
            this.Controls.Add(this.chkProcessOnlyIfCnpjIsTaker);
            this.Controls.Add(this.chkFilterDocumentsByCNPJ);
            this.Controls.Add(this.cnpjGrid);
            this.Name = "CnpjControl";
            this.Size = new System.Drawing.Size(525, 292);
            ((System.ComponentModel.ISupportInitialize)(this.cnpjGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid cnpjGrid;
        public System.Windows.Forms.CheckBox chkFilterDocumentsByCNPJ;
        public System.Windows.Forms.CheckBox chkProcessOnlyIfCnpjIsTaker;
        public System.Windows.Forms.CheckBox chkValidateEmitCNPJ;
        public System.Windows.Forms.CheckBox chkNotProcessDocumentsTransference;
        public System.Windows.Forms.CheckBox chkValidateTransporter;
        public System.Windows.Forms.CheckBox chkValidateOutsource;
    }
}
