namespace JalvaTec.Connector.Settings.Controls.Job
{
    partial class FormularyDanfeDialog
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
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel51 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel53 = new Infragistics.Win.Misc.UltraLabel();
            this.txtQtdDanfe1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtQtdDanfe2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cbDanfe1 = new System.Windows.Forms.ComboBox();
            this.cbDanfe2 = new System.Windows.Forms.ComboBox();
            this.txtPrinter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnFindPrinter = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinter)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel2
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel2.Appearance = appearance1;
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(11, 102);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel2.TabIndex = 123;
            this.ultraLabel2.Text = "Nº de itens:";
            // 
            // ultraLabel1
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel1.Appearance = appearance2;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(11, 48);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel1.TabIndex = 121;
            this.ultraLabel1.Text = "Nº de itens:";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(128, 168);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(208, 168);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(73, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ultraLabel51
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel51.Appearance = appearance3;
            this.ultraLabel51.AutoSize = true;
            this.ultraLabel51.Location = new System.Drawing.Point(11, 75);
            this.ultraLabel51.Name = "ultraLabel51";
            this.ultraLabel51.Size = new System.Drawing.Size(69, 14);
            this.ultraLabel51.TabIndex = 112;
            this.ultraLabel51.Text = "Danfe 2º via:";
            // 
            // ultraLabel53
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel53.Appearance = appearance4;
            this.ultraLabel53.AutoSize = true;
            this.ultraLabel53.Location = new System.Drawing.Point(11, 21);
            this.ultraLabel53.Name = "ultraLabel53";
            this.ultraLabel53.Size = new System.Drawing.Size(69, 14);
            this.ultraLabel53.TabIndex = 110;
            this.ultraLabel53.Text = "Danfe 1º via:";
            // 
            // txtQtdDanfe1
            // 
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtQtdDanfe1.Appearance = appearance5;
            this.txtQtdDanfe1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtQtdDanfe1.Location = new System.Drawing.Point(86, 44);
            this.txtQtdDanfe1.MaskInput = "nnn";
            this.txtQtdDanfe1.MinValue = 0;
            this.txtQtdDanfe1.Name = "txtQtdDanfe1";
            this.txtQtdDanfe1.Nullable = true;
            this.txtQtdDanfe1.PromptChar = ' ';
            this.txtQtdDanfe1.Size = new System.Drawing.Size(34, 21);
            this.txtQtdDanfe1.TabIndex = 1;
            this.txtQtdDanfe1.Value = null;
            this.txtQtdDanfe1.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.txtQtdDanfe1_ValidationError);
            this.txtQtdDanfe1.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtQtdDanfe2
            // 
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtQtdDanfe2.Appearance = appearance6;
            this.txtQtdDanfe2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtQtdDanfe2.Location = new System.Drawing.Point(86, 98);
            this.txtQtdDanfe2.MaskInput = "nnn";
            this.txtQtdDanfe2.MinValue = 0;
            this.txtQtdDanfe2.Name = "txtQtdDanfe2";
            this.txtQtdDanfe2.Nullable = true;
            this.txtQtdDanfe2.PromptChar = ' ';
            this.txtQtdDanfe2.Size = new System.Drawing.Size(34, 21);
            this.txtQtdDanfe2.TabIndex = 3;
            this.txtQtdDanfe2.Value = null;
            this.txtQtdDanfe2.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.txtQtdDanfe2_ValidationError);
            this.txtQtdDanfe2.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbDanfe1
            // 
            this.cbDanfe1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.cbDanfe1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDanfe1.ForeColor = System.Drawing.SystemColors.Window;
            this.cbDanfe1.FormattingEnabled = true;
            this.cbDanfe1.Location = new System.Drawing.Point(86, 18);
            this.cbDanfe1.Name = "cbDanfe1";
            this.cbDanfe1.Size = new System.Drawing.Size(254, 21);
            this.cbDanfe1.TabIndex = 0;
            this.cbDanfe1.SelectedIndexChanged += new System.EventHandler(this.cbDanfe1_SelectedIndexChanged);
            // 
            // cbDanfe2
            // 
            this.cbDanfe2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.cbDanfe2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDanfe2.ForeColor = System.Drawing.SystemColors.Window;
            this.cbDanfe2.FormattingEnabled = true;
            this.cbDanfe2.Location = new System.Drawing.Point(86, 72);
            this.cbDanfe2.Name = "cbDanfe2";
            this.cbDanfe2.Size = new System.Drawing.Size(254, 21);
            this.cbDanfe2.TabIndex = 2;
            this.cbDanfe2.SelectedIndexChanged += new System.EventHandler(this.cbDanfe2_SelectedIndexChanged);
            // 
            // txtPrinter
            // 
            appearance7.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance7.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance7.ForeColor = System.Drawing.Color.White;
            this.txtPrinter.Appearance = appearance7;
            this.txtPrinter.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPrinter.Location = new System.Drawing.Point(86, 125);
            this.txtPrinter.Name = "txtPrinter";
            this.txtPrinter.ReadOnly = true;
            this.txtPrinter.Size = new System.Drawing.Size(254, 21);
            this.txtPrinter.TabIndex = 4;
            this.txtPrinter.TabStop = false;
            this.txtPrinter.ValueChanged += new System.EventHandler(this.txtPrinter_ValueChanged);
            // 
            // btnFindPrinter
            // 
            this.btnFindPrinter.Location = new System.Drawing.Point(346, 122);
            this.btnFindPrinter.Name = "btnFindPrinter";
            this.btnFindPrinter.Size = new System.Drawing.Size(41, 24);
            this.btnFindPrinter.TabIndex = 5;
            this.btnFindPrinter.Text = "...";
            this.btnFindPrinter.Click += new System.EventHandler(this.btnFindPrinter_Click_1);
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(11, 128);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(64, 14);
            this.ultraLabel9.TabIndex = 128;
            this.ultraLabel9.Text = "Impressora:";
            // 
            // FormularyDanfeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 215);
            this.Controls.Add(this.txtPrinter);
            this.Controls.Add(this.btnFindPrinter);
            this.Controls.Add(this.ultraLabel9);
            this.Controls.Add(this.cbDanfe2);
            this.Controls.Add(this.cbDanfe1);
            this.Controls.Add(this.txtQtdDanfe2);
            this.Controls.Add(this.txtQtdDanfe1);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ultraLabel51);
            this.Controls.Add(this.ultraLabel53);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormularyDanfeDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Formulários";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormularyDanfeDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraLabel ultraLabel51;
        private Infragistics.Win.Misc.UltraLabel ultraLabel53;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQtdDanfe1;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQtdDanfe2;
        private System.Windows.Forms.ComboBox cbDanfe1;
        private System.Windows.Forms.ComboBox cbDanfe2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPrinter;
        private Infragistics.Win.Misc.UltraButton btnFindPrinter;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
    }
}
