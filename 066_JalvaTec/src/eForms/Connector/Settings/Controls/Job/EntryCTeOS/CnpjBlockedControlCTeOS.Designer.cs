namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS
{
    partial class CnpjBlockedControlCTeOS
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
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CNPJ");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            this.chkBlockEmitCNPJ = new System.Windows.Forms.CheckBox();
            this.cnpjBlockGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.cnpjBlockGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // chkBlockEmitCNPJ
            // 
            this.chkBlockEmitCNPJ.AutoSize = true;
            this.chkBlockEmitCNPJ.Enabled = false;
            this.chkBlockEmitCNPJ.Location = new System.Drawing.Point(3, 214);
            this.chkBlockEmitCNPJ.Name = "chkBlockEmitCNPJ";
            this.chkBlockEmitCNPJ.Size = new System.Drawing.Size(240, 17);
            this.chkBlockEmitCNPJ.TabIndex = 13;
            this.chkBlockEmitCNPJ.Text = "Bloquear documentos pelo CNPJ do emitente";
            this.chkBlockEmitCNPJ.UseVisualStyleBackColor = true;
            this.chkBlockEmitCNPJ.CheckedChanged += new System.EventHandler(this.chkBlockEmitCNPJ_CheckedChanged);
            this.chkBlockEmitCNPJ.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ClickEventCheckBox);
            // 
            // cnpjBlockGrid
            // 
            this.cnpjBlockGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cnpjBlockGrid.DisplayLayout.Appearance = appearance6;
            appearance5.TextHAlignAsString = "Center";
            ultraGridColumn1.Header.Appearance = appearance5;
            ultraGridColumn1.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Never;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 520;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1});
            this.cnpjBlockGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cnpjBlockGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjBlockGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance9.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.Appearance = appearance9;
            appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance13;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance14.BackColor2 = System.Drawing.SystemColors.Control;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance14.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjBlockGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance14;
            this.cnpjBlockGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.cnpjBlockGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.cnpjBlockGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cnpjBlockGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            this.cnpjBlockGrid.DisplayLayout.Override.CardAreaAppearance = appearance15;
            appearance16.BorderColor = System.Drawing.Color.Silver;
            appearance16.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cnpjBlockGrid.DisplayLayout.Override.CellAppearance = appearance16;
            this.cnpjBlockGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cnpjBlockGrid.DisplayLayout.Override.CellPadding = 0;
            appearance17.BackColor = System.Drawing.SystemColors.Control;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjBlockGrid.DisplayLayout.Override.GroupByRowAppearance = appearance17;
            appearance18.TextHAlignAsString = "Left";
            this.cnpjBlockGrid.DisplayLayout.Override.HeaderAppearance = appearance18;
            this.cnpjBlockGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cnpjBlockGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            appearance19.BorderColor = System.Drawing.Color.Silver;
            this.cnpjBlockGrid.DisplayLayout.Override.RowAppearance = appearance19;
            this.cnpjBlockGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjBlockGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.cnpjBlockGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance20.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cnpjBlockGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance20;
            this.cnpjBlockGrid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
            this.cnpjBlockGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cnpjBlockGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cnpjBlockGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cnpjBlockGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cnpjBlockGrid.Location = new System.Drawing.Point(0, -1);
            this.cnpjBlockGrid.Name = "cnpjBlockGrid";
            this.cnpjBlockGrid.Size = new System.Drawing.Size(522, 208);
            this.cnpjBlockGrid.TabIndex = 12;
            this.cnpjBlockGrid.Text = "ultraGrid1";
            // 
            // CnpjBlockedControlCTeOS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkBlockEmitCNPJ);
            this.Controls.Add(this.cnpjBlockGrid);
            this.Name = "CnpjBlockedControlCTeOS";
            this.Size = new System.Drawing.Size(525, 263);
            ((System.ComponentModel.ISupportInitialize)(this.cnpjBlockGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public System.Windows.Forms.CheckBox chkBlockEmitCNPJ;
        private Infragistics.Win.UltraWinGrid.UltraGrid cnpjBlockGrid;
    }
}
