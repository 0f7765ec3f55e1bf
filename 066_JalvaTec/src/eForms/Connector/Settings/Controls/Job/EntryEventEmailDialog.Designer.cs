namespace JalvaTec.eForms.Connector.Settings.Controls.Job {
    partial class EntryEventEmailDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.ComboBox cmbTipoEvento;
        private Infragistics.Win.Misc.UltraLabel ultraLabel61;
        private Infragistics.Win.Misc.UltraButton btnClearBodySubject;
        private Infragistics.Win.Misc.UltraButton btnFindBodySubject;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBodySubject;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmailDest;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbTipoEvento = new System.Windows.Forms.ComboBox();
            this.ultraLabel61 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClearBodySubject = new Infragistics.Win.Misc.UltraButton();
            this.btnFindBodySubject = new Infragistics.Win.Misc.UltraButton();
            this.txtBodySubject = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.txtEmailDest = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtBodySubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailDest)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            appearance12.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance12;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(88, 21);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Tipo de evento:";
            // 
            // cmbTipoEvento
            // 
            this.cmbTipoEvento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTipoEvento.FormattingEnabled = true;
            this.cmbTipoEvento.Items.AddRange(new object[] {
            "Carta de Correção NF-e"});
            this.cmbTipoEvento.Location = new System.Drawing.Point(106, 12);
            this.cmbTipoEvento.Name = "cmbTipoEvento";
            this.cmbTipoEvento.Size = new System.Drawing.Size(190, 21);
            this.cmbTipoEvento.TabIndex = 1;
            this.cmbTipoEvento.SelectedIndexChanged += new System.EventHandler(this.ValueChanged);
            // 
            // ultraLabel61
            // 
            appearance13.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel61.Appearance = appearance13;
            this.ultraLabel61.AutoSize = true;
            this.ultraLabel61.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel61.Location = new System.Drawing.Point(12, 41);
            this.ultraLabel61.Name = "ultraLabel61";
            this.ultraLabel61.Size = new System.Drawing.Size(163, 14);
            this.ultraLabel61.TabIndex = 112;
            this.ultraLabel61.Text = "Destinatários separados por \";\":";
            // 
            // btnClearBodySubject
            // 
            this.btnClearBodySubject.Location = new System.Drawing.Point(450, 88);
            this.btnClearBodySubject.Name = "btnClearBodySubject";
            this.btnClearBodySubject.Size = new System.Drawing.Size(50, 23);
            this.btnClearBodySubject.TabIndex = 115;
            this.btnClearBodySubject.Text = "Limpar";
            this.btnClearBodySubject.Click += new System.EventHandler(this.btnClearBodySubject_Click);
            // 
            // btnFindBodySubject
            // 
            this.btnFindBodySubject.Location = new System.Drawing.Point(407, 88);
            this.btnFindBodySubject.Name = "btnFindBodySubject";
            this.btnFindBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindBodySubject.TabIndex = 114;
            this.btnFindBodySubject.Text = "...";
            this.btnFindBodySubject.Click += new System.EventHandler(this.btnFindBodySubject_Click);
            // 
            // txtBodySubject
            // 
            appearance39.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance39.BackColor2 = System.Drawing.Color.Transparent;
            appearance39.ForeColor = System.Drawing.Color.White;
            this.txtBodySubject.Appearance = appearance39;
            this.txtBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtBodySubject.Location = new System.Drawing.Point(100, 88);
            this.txtBodySubject.Name = "txtBodySubject";
            this.txtBodySubject.ReadOnly = true;
            this.txtBodySubject.Size = new System.Drawing.Size(301, 21);
            this.txtBodySubject.TabIndex = 113;
            this.txtBodySubject.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(12, 92);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(82, 14);
            this.ultraLabel19.TabIndex = 116;
            this.ultraLabel19.Text = "Assunto/Corpo:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(344, 133);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 117;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(425, 133);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 118;
            this.btnSave.Text = "Aplicar";
            // 
            // txtEmailDest
            // 
            appearance29.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtEmailDest.Appearance = appearance29;
            this.txtEmailDest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtEmailDest.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtEmailDest.Location = new System.Drawing.Point(12, 61);
            this.txtEmailDest.MaxLength = 1000;
            this.txtEmailDest.Name = "txtEmailDest";
            this.txtEmailDest.Size = new System.Drawing.Size(486, 21);
            this.txtEmailDest.TabIndex = 119;
            this.txtEmailDest.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // EntryEventEmailDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 166);
            this.Controls.Add(this.txtEmailDest);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClearBodySubject);
            this.Controls.Add(this.btnFindBodySubject);
            this.Controls.Add(this.txtBodySubject);
            this.Controls.Add(this.ultraLabel19);
            this.Controls.Add(this.ultraLabel61);
            this.Controls.Add(this.cmbTipoEvento);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EntryEventEmailDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Envio de e-mail para evento de entrada";
            ((System.ComponentModel.ISupportInitialize)(this.txtBodySubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailDest)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
