namespace JalvaTec.Connector.Settings.Controls.General
{
    partial class FieldDialog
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("type");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldDialog));
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.gbLineBreak = new System.Windows.Forms.GroupBox();
            this.txtBreakCharacters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkMultipleLines = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtLineSize = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkBeginLine = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtPDFField = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.cbFieldType = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.dsFieldTypes = new System.Data.DataSet();
            this.dtType = new System.Data.DataTable();
            this.dataColumn4 = new System.Data.DataColumn();
            this.lblMaxChars = new Infragistics.Win.Misc.UltraLabel();
            this.lblBreakLineChars = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.gbLineBreak.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBreakCharacters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMultipleLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLineSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBeginLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPDFField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFieldType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFieldTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtType)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox2.Controls.Add(this.gbLineBreak);
            this.ultraGroupBox2.Controls.Add(this.chkBeginLine);
            this.ultraGroupBox2.Controls.Add(this.txtName);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox2.Controls.Add(this.txtPDFField);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel10);
            this.ultraGroupBox2.Location = new System.Drawing.Point(12, 51);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(426, 207);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Definição";
            // 
            // gbLineBreak
            // 
            this.gbLineBreak.Controls.Add(this.lblBreakLineChars);
            this.gbLineBreak.Controls.Add(this.lblMaxChars);
            this.gbLineBreak.Controls.Add(this.txtBreakCharacters);
            this.gbLineBreak.Controls.Add(this.chkMultipleLines);
            this.gbLineBreak.Controls.Add(this.txtLineSize);
            this.gbLineBreak.Location = new System.Drawing.Point(0, 99);
            this.gbLineBreak.Name = "gbLineBreak";
            this.gbLineBreak.Size = new System.Drawing.Size(422, 108);
            this.gbLineBreak.TabIndex = 71;
            this.gbLineBreak.TabStop = false;
            this.gbLineBreak.Text = "Quebra de linha";
            // 
            // txtBreakCharacters
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtBreakCharacters.Appearance = appearance1;
            this.txtBreakCharacters.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtBreakCharacters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtBreakCharacters.Location = new System.Drawing.Point(287, 77);
            this.txtBreakCharacters.MaxLength = 5;
            this.txtBreakCharacters.Name = "txtBreakCharacters";
            this.txtBreakCharacters.Size = new System.Drawing.Size(58, 21);
            this.txtBreakCharacters.TabIndex = 72;
            this.txtBreakCharacters.ValueChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // chkMultipleLines
            // 
            this.chkMultipleLines.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkMultipleLines.Location = new System.Drawing.Point(17, 23);
            this.chkMultipleLines.Name = "chkMultipleLines";
            this.chkMultipleLines.Size = new System.Drawing.Size(215, 20);
            this.chkMultipleLines.TabIndex = 3;
            this.chkMultipleLines.Text = "Utilizar mais de uma linha";
            this.chkMultipleLines.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // txtLineSize
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtLineSize.Appearance = appearance2;
            this.txtLineSize.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtLineSize.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLineSize.Location = new System.Drawing.Point(287, 50);
            this.txtLineSize.MaskInput = "nnn";
            this.txtLineSize.MaxValue = 500;
            this.txtLineSize.MinValue = 0;
            this.txtLineSize.Name = "txtLineSize";
            this.txtLineSize.Nullable = true;
            this.txtLineSize.PromptChar = ' ';
            this.txtLineSize.Size = new System.Drawing.Size(36, 21);
            this.txtLineSize.TabIndex = 4;
            this.txtLineSize.ValueChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // chkBeginLine
            // 
            this.chkBeginLine.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkBeginLine.Location = new System.Drawing.Point(110, 73);
            this.chkBeginLine.Name = "chkBeginLine";
            this.chkBeginLine.Size = new System.Drawing.Size(296, 20);
            this.chkBeginLine.TabIndex = 2;
            this.chkBeginLine.Text = "Iniciar impressão na mesma linha do item/produto";
            this.chkBeginLine.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // txtName
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.Appearance = appearance3;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(110, 19);
            this.txtName.MaxLength = 500;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(296, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(19, 22);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel1.TabIndex = 66;
            this.ultraLabel1.Text = "Nome:";
            // 
            // txtPDFField
            // 
            appearance4.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtPDFField.Appearance = appearance4;
            this.txtPDFField.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtPDFField.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPDFField.Location = new System.Drawing.Point(110, 46);
            this.txtPDFField.MaxLength = 500;
            this.txtPDFField.Name = "txtPDFField";
            this.txtPDFField.Size = new System.Drawing.Size(296, 21);
            this.txtPDFField.TabIndex = 1;
            this.txtPDFField.ValueChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(19, 49);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(85, 14);
            this.ultraLabel10.TabIndex = 64;
            this.ultraLabel10.Text = "Campo no PDF:";
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(12, 15);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(85, 14);
            this.ultraLabel16.TabIndex = 64;
            this.ultraLabel16.Text = "Tipo do Campo:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(282, 274);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(363, 274);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "OK";
            // 
            // cbFieldType
            // 
            appearance5.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.cbFieldType.Appearance = appearance5;
            this.cbFieldType.CheckedListSettings.CheckStateMember = "";
            this.cbFieldType.DataMember = "dType";
            this.cbFieldType.DataSource = this.dsFieldTypes;
            appearance6.BackColor = System.Drawing.Color.White;
            appearance6.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cbFieldType.DisplayLayout.Appearance = appearance6;
            this.cbFieldType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn1.Width = 184;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1});
            this.cbFieldType.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cbFieldType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cbFieldType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.cbFieldType.DisplayLayout.GroupByBox.Appearance = appearance7;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbFieldType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
            this.cbFieldType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance9.BackColor2 = System.Drawing.SystemColors.Control;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbFieldType.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
            this.cbFieldType.DisplayLayout.MaxColScrollRegions = 1;
            this.cbFieldType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbFieldType.DisplayLayout.Override.ActiveCellAppearance = appearance10;
            appearance11.BackColor = System.Drawing.SystemColors.Highlight;
            appearance11.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cbFieldType.DisplayLayout.Override.ActiveRowAppearance = appearance11;
            this.cbFieldType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cbFieldType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            this.cbFieldType.DisplayLayout.Override.CardAreaAppearance = appearance12;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cbFieldType.DisplayLayout.Override.CellAppearance = appearance13;
            this.cbFieldType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cbFieldType.DisplayLayout.Override.CellPadding = 0;
            appearance14.BackColor = System.Drawing.SystemColors.Control;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.cbFieldType.DisplayLayout.Override.GroupByRowAppearance = appearance14;
            appearance15.TextHAlignAsString = "Left";
            this.cbFieldType.DisplayLayout.Override.HeaderAppearance = appearance15;
            this.cbFieldType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cbFieldType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            appearance16.BorderColor = System.Drawing.Color.Silver;
            this.cbFieldType.DisplayLayout.Override.RowAppearance = appearance16;
            this.cbFieldType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance17.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cbFieldType.DisplayLayout.Override.TemplateAddRowAppearance = appearance17;
            this.cbFieldType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cbFieldType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cbFieldType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cbFieldType.DisplayMember = "type";
            this.cbFieldType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cbFieldType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cbFieldType.Location = new System.Drawing.Point(103, 12);
            this.cbFieldType.Name = "cbFieldType";
            this.cbFieldType.Size = new System.Drawing.Size(203, 22);
            this.cbFieldType.TabIndex = 0;
            this.cbFieldType.ValueMember = "type";
            this.cbFieldType.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.cbFieldType_RowSelected);
            // 
            // dsFieldTypes
            // 
            this.dsFieldTypes.DataSetName = "dsFieldTypes";
            this.dsFieldTypes.Tables.AddRange(new System.Data.DataTable[] {
            this.dtType});
            // 
            // dtType
            // 
            this.dtType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn4});
            this.dtType.TableName = "dType";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Tipo";
            this.dataColumn4.ColumnName = "type";
            // 
            // lblMaxChars
            // 
            this.lblMaxChars.AutoSize = true;
            this.lblMaxChars.Location = new System.Drawing.Point(38, 54);
            this.lblMaxChars.Name = "lblMaxChars";
            this.lblMaxChars.Size = new System.Drawing.Size(227, 14);
            this.lblMaxChars.TabIndex = 72;
            this.lblMaxChars.Text = "Quantidade máxima de caracteres por linha:";
            // 
            // lblBreakLineChars
            // 
            this.lblBreakLineChars.AutoSize = true;
            this.lblBreakLineChars.Location = new System.Drawing.Point(38, 81);
            this.lblBreakLineChars.Name = "lblBreakLineChars";
            this.lblBreakLineChars.Size = new System.Drawing.Size(241, 14);
            this.lblBreakLineChars.TabIndex = 73;
            this.lblBreakLineChars.Text = "Quebrar linha ao encontrar o(os) caractere(es):";
            // 
            // FieldDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 304);
            this.Controls.Add(this.cbFieldType);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ultraLabel16);
            this.Controls.Add(this.ultraGroupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Definição do Campo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FieldDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            this.gbLineBreak.ResumeLayout(false);
            this.gbLineBreak.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBreakCharacters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMultipleLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLineSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBeginLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPDFField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFieldType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFieldTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLineSize;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMultipleLines;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBeginLine;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPDFField;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.UltraWinGrid.UltraCombo cbFieldType;
        private System.Data.DataSet dsFieldTypes;
        private System.Data.DataTable dtType;
        private System.Data.DataColumn dataColumn4;
        private System.Windows.Forms.GroupBox gbLineBreak;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBreakCharacters;
        private Infragistics.Win.Misc.UltraLabel lblBreakLineChars;
        private Infragistics.Win.Misc.UltraLabel lblMaxChars;
    }
}
