namespace JalvaTec.eForms.Connector.Settings.Controls.Cold
{
    partial class ColdFileGeneratorInstanceDialog
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se os recursos gerenciados devem ser descartados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnRegisterSave = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.rbFileType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.txtNThreads = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel27 = new Infragistics.Win.Misc.UltraLabel();
            this.chkSmallRequests = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbFileType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNThreads)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSmallRequests)).BeginInit();
            this.SuspendLayout();
            // 
            // txtName
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance1;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtName.Location = new System.Drawing.Point(98, 36);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(313, 21);
            this.txtName.TabIndex = 1;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            appearance2.TextHAlignAsString = "Right";
            appearance2.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance2;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(98, 7);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(10, 10);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 23;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(10, 39);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 22;
            this.ultraLabel2.Text = "Nome:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(331, 136);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Fechar";
            // 
            // btnRegisterSave
            // 
            this.btnRegisterSave.Location = new System.Drawing.Point(98, 136);
            this.btnRegisterSave.Name = "btnRegisterSave";
            this.btnRegisterSave.Size = new System.Drawing.Size(139, 23);
            this.btnRegisterSave.TabIndex = 4;
            this.btnRegisterSave.Text = "Gravar/Registrar serviço";
            this.btnRegisterSave.Click += new System.EventHandler(this.btnRegisterSave_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(245, 136);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(9, 65);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(85, 14);
            this.ultraLabel3.TabIndex = 27;
            this.ultraLabel3.Text = "Tipo de arquivo:";
            // 
            // rbFileType
            // 
            this.rbFileType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.DataValue = "XML";
            valueListItem1.DisplayText = "XML";
            valueListItem2.DataValue = "PDF";
            valueListItem2.DisplayText = "PDF";
            valueListItem3.DataValue = "Outros";
            valueListItem3.DisplayText = "Outros";
            valueListItem4.DataValue = "Relatorio";
            valueListItem4.DisplayText = "Relatório";
            this.rbFileType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
            this.rbFileType.Location = new System.Drawing.Point(98, 65);
            this.rbFileType.Name = "rbFileType";
            this.rbFileType.Size = new System.Drawing.Size(227, 18);
            this.rbFileType.TabIndex = 2;
            this.rbFileType.ValueChanged += new System.EventHandler(this.RadioButtonChanged);
            // 
            // txtNThreads
            // 
            this.txtNThreads.AlwaysInEditMode = true;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNThreads.Appearance = appearance3;
            this.txtNThreads.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNThreads.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtNThreads.Enabled = false;
            this.txtNThreads.Location = new System.Drawing.Point(98, 85);
            this.txtNThreads.MaskInput = "nnnn";
            this.txtNThreads.MaxValue = 50;
            this.txtNThreads.MinValue = 1;
            this.txtNThreads.Name = "txtNThreads";
            this.txtNThreads.PromptChar = ' ';
            this.txtNThreads.Size = new System.Drawing.Size(36, 21);
            this.txtNThreads.TabIndex = 3;
            this.txtNThreads.Value = 1;
            this.txtNThreads.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtNThreads.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel27
            // 
            this.ultraLabel27.AutoSize = true;
            this.ultraLabel27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ultraLabel27.Location = new System.Drawing.Point(10, 89);
            this.ultraLabel27.Name = "ultraLabel27";
            this.ultraLabel27.Size = new System.Drawing.Size(76, 14);
            this.ultraLabel27.TabIndex = 29;
            this.ultraLabel27.Text = "Nº de threads:";
            // 
            // chkSmallRequests
            // 
            this.chkSmallRequests.Location = new System.Drawing.Point(99, 109);
            this.chkSmallRequests.Name = "chkSmallRequests";
            this.chkSmallRequests.Size = new System.Drawing.Size(310, 20);
            this.chkSmallRequests.TabIndex = 49;
            this.chkSmallRequests.Text = "Processar apenas requisiçoes com menos de 30 itens";
            this.chkSmallRequests.CheckedValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ColdFileGeneratorInstanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 168);
            this.Controls.Add(this.chkSmallRequests);
            this.Controls.Add(this.txtNThreads);
            this.Controls.Add(this.ultraLabel27);
            this.Controls.Add(this.rbFileType);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRegisterSave);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraLabel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColdFileGeneratorInstanceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Instância do Cold File Generator Service";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColdFileGeneratorInstanceDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbFileType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNThreads)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSmallRequests)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnRegisterSave;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbFileType;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtNThreads;
        private Infragistics.Win.Misc.UltraLabel ultraLabel27;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSmallRequests;
    }
}
