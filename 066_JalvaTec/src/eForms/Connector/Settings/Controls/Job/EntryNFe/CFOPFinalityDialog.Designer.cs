namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    partial class CFOPFinalityDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtCFOP = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label2 = new System.Windows.Forms.Label();
            this.dropFinality = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtCFOP)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(106, 95);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(187, 95);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Adicionar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 32;
            this.label1.Text = "Finalidade:";
            // 
            // txtCFOP
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCFOP.Appearance = appearance1;
            this.txtCFOP.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCFOP.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtCFOP.Location = new System.Drawing.Point(88, 12);
            this.txtCFOP.MaxLength = 4;
            this.txtCFOP.Name = "txtCFOP";
            this.txtCFOP.Size = new System.Drawing.Size(121, 21);
            this.txtCFOP.TabIndex = 0;
            this.txtCFOP.ValueChanged += new System.EventHandler(this.DoOperation);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "CFOP:";
            // 
            // dropFinality
            // 
            this.dropFinality.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.dropFinality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dropFinality.ForeColor = System.Drawing.Color.Black;
            this.dropFinality.FormattingEnabled = true;
            this.dropFinality.Location = new System.Drawing.Point(88, 40);
            this.dropFinality.Name = "dropFinality";
            this.dropFinality.Size = new System.Drawing.Size(174, 21);
            this.dropFinality.TabIndex = 35;
            this.dropFinality.SelectedIndexChanged += new System.EventHandler(this.DoOperation);
            // 
            // CFOPFinalityDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 130);
            this.Controls.Add(this.dropFinality);
            this.Controls.Add(this.txtCFOP);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFOPFinalityDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Combinação";
            ((System.ComponentModel.ISupportInitialize)(this.txtCFOP)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCFOP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox dropFinality;
    }
}
