namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    partial class FormularyControl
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
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.cbDanfe2 = new System.Windows.Forms.ComboBox();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.cbDanfe1 = new System.Windows.Forms.ComboBox();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.txtQtdDanfe2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel32 = new Infragistics.Win.Misc.UltraLabel();
            this.txtQtdDanfe1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.frmInsertExtraForms = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel35 = new Infragistics.Win.Misc.UltraLabel();
            this.cbDanfeCCe = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frmInsertExtraForms)).BeginInit();
            this.frmInsertExtraForms.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraLabel15
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel15.Appearance = appearance1;
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(34, 22);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel15.TabIndex = 145;
            this.ultraLabel15.Text = "1ª via:";
            // 
            // cbDanfe2
            // 
            this.cbDanfe2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.cbDanfe2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDanfe2.ForeColor = System.Drawing.SystemColors.Window;
            this.cbDanfe2.FormattingEnabled = true;
            this.cbDanfe2.Location = new System.Drawing.Point(112, 73);
            this.cbDanfe2.Name = "cbDanfe2";
            this.cbDanfe2.Size = new System.Drawing.Size(371, 21);
            this.cbDanfe2.TabIndex = 143;
            this.cbDanfe2.SelectedIndexChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel18
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel18.Appearance = appearance2;
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel18.Location = new System.Drawing.Point(34, 76);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel18.TabIndex = 146;
            this.ultraLabel18.Text = "2ª via:";
            // 
            // cbDanfe1
            // 
            this.cbDanfe1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.cbDanfe1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDanfe1.ForeColor = System.Drawing.SystemColors.Window;
            this.cbDanfe1.FormattingEnabled = true;
            this.cbDanfe1.Location = new System.Drawing.Point(112, 19);
            this.cbDanfe1.Name = "cbDanfe1";
            this.cbDanfe1.Size = new System.Drawing.Size(371, 21);
            this.cbDanfe1.TabIndex = 141;
            this.cbDanfe1.SelectedIndexChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel20
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel20.Appearance = appearance3;
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel20.Location = new System.Drawing.Point(34, 49);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel20.TabIndex = 147;
            this.ultraLabel20.Text = "Nº de itens:";
            // 
            // txtQtdDanfe2
            // 
            appearance4.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtQtdDanfe2.Appearance = appearance4;
            this.txtQtdDanfe2.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtQtdDanfe2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtQtdDanfe2.Location = new System.Drawing.Point(112, 100);
            this.txtQtdDanfe2.MaskInput = "nnn";
            this.txtQtdDanfe2.MaxValue = 990;
            this.txtQtdDanfe2.MinValue = 0;
            this.txtQtdDanfe2.Name = "txtQtdDanfe2";
            this.txtQtdDanfe2.PromptChar = ' ';
            this.txtQtdDanfe2.Size = new System.Drawing.Size(34, 21);
            this.txtQtdDanfe2.TabIndex = 144;
            this.txtQtdDanfe2.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel32
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel32.Appearance = appearance5;
            this.ultraLabel32.AutoSize = true;
            this.ultraLabel32.Location = new System.Drawing.Point(34, 103);
            this.ultraLabel32.Name = "ultraLabel32";
            this.ultraLabel32.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel32.TabIndex = 148;
            this.ultraLabel32.Text = "Nº de itens:";
            // 
            // txtQtdDanfe1
            // 
            appearance6.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtQtdDanfe1.Appearance = appearance6;
            this.txtQtdDanfe1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtQtdDanfe1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtQtdDanfe1.Location = new System.Drawing.Point(112, 45);
            this.txtQtdDanfe1.MaskInput = "nnn";
            this.txtQtdDanfe1.MaxValue = 990;
            this.txtQtdDanfe1.MinValue = 0;
            this.txtQtdDanfe1.Name = "txtQtdDanfe1";
            this.txtQtdDanfe1.PromptChar = ' ';
            this.txtQtdDanfe1.Size = new System.Drawing.Size(34, 21);
            this.txtQtdDanfe1.TabIndex = 142;
            this.txtQtdDanfe1.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // frmInsertExtraForms
            // 
            this.frmInsertExtraForms.Controls.Add(this.ultraLabel35);
            this.frmInsertExtraForms.Controls.Add(this.cbDanfeCCe);
            this.frmInsertExtraForms.Controls.Add(this.cbDanfe1);
            this.frmInsertExtraForms.Controls.Add(this.ultraLabel15);
            this.frmInsertExtraForms.Controls.Add(this.txtQtdDanfe1);
            this.frmInsertExtraForms.Controls.Add(this.cbDanfe2);
            this.frmInsertExtraForms.Controls.Add(this.ultraLabel32);
            this.frmInsertExtraForms.Controls.Add(this.ultraLabel18);
            this.frmInsertExtraForms.Controls.Add(this.txtQtdDanfe2);
            this.frmInsertExtraForms.Controls.Add(this.ultraLabel20);
            this.frmInsertExtraForms.Location = new System.Drawing.Point(11, 14);
            this.frmInsertExtraForms.Margin = new System.Windows.Forms.Padding(0);
            this.frmInsertExtraForms.Name = "frmInsertExtraForms";
            this.frmInsertExtraForms.Size = new System.Drawing.Size(516, 190);
            this.frmInsertExtraForms.TabIndex = 149;
            this.frmInsertExtraForms.Text = "Formulários";
            // 
            // ultraLabel35
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel35.Appearance = appearance7;
            this.ultraLabel35.AutoSize = true;
            this.ultraLabel35.Location = new System.Drawing.Point(34, 130);
            this.ultraLabel35.Name = "ultraLabel35";
            this.ultraLabel35.Size = new System.Drawing.Size(34, 14);
            this.ultraLabel35.TabIndex = 150;
            this.ultraLabel35.Text = "CC-e:";
            // 
            // cbDanfeCCe
            // 
            this.cbDanfeCCe.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.cbDanfeCCe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDanfeCCe.ForeColor = System.Drawing.SystemColors.Window;
            this.cbDanfeCCe.FormattingEnabled = true;
            this.cbDanfeCCe.Location = new System.Drawing.Point(112, 127);
            this.cbDanfeCCe.Name = "cbDanfeCCe";
            this.cbDanfeCCe.Size = new System.Drawing.Size(371, 21);
            this.cbDanfeCCe.TabIndex = 149;
            this.cbDanfeCCe.SelectedIndexChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // FormularyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.frmInsertExtraForms);
            this.Name = "FormularyControl";
            this.Size = new System.Drawing.Size(537, 310);
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frmInsertExtraForms)).EndInit();
            this.frmInsertExtraForms.ResumeLayout(false);
            this.frmInsertExtraForms.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private System.Windows.Forms.ComboBox cbDanfe2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        private System.Windows.Forms.ComboBox cbDanfe1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQtdDanfe2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel32;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQtdDanfe1;
        private Infragistics.Win.Misc.UltraGroupBox frmInsertExtraForms;
        private Infragistics.Win.Misc.UltraLabel ultraLabel35;
        private System.Windows.Forms.ComboBox cbDanfeCCe;
    }
}
