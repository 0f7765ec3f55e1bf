namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    partial class EntryInstanceDialog
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel lblId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnRegisterSave;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraGroupBox jobPanel;
        private System.Windows.Forms.Panel controlPanel;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnAddEntryExecutor;
        private System.Windows.Forms.ToolStripButton btnRemoveEntryExecutor;
        private System.Windows.Forms.Panel panelInfo;
        private Infragistics.Win.Misc.UltraLabel lbInfo;
        private System.Windows.Forms.PictureBox pictureInfo;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryInstanceDialog));
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblId = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnRegisterSave = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.jobPanel = new Infragistics.Win.Misc.UltraGroupBox();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddEntryExecutor = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveEntryExecutor = new System.Windows.Forms.ToolStripButton();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.lbInfo = new Infragistics.Win.Misc.UltraLabel();
            this.pictureInfo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).BeginInit();
            this.jobPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.panelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // txtName
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.Appearance = appearance1;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(58, 53);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(331, 21);
            this.txtName.TabIndex = 21;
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
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(58, 24);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 20;
            this.txtId.TabStop = false;
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.Location = new System.Drawing.Point(15, 27);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(17, 14);
            this.lblId.TabIndex = 23;
            this.lblId.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(15, 56);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 22;
            this.ultraLabel2.Text = "Nome:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(422, 411);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 27;
            this.btnClose.Text = "Fechar";
            // 
            // btnRegisterSave
            // 
            this.btnRegisterSave.Location = new System.Drawing.Point(174, 411);
            this.btnRegisterSave.Name = "btnRegisterSave";
            this.btnRegisterSave.Size = new System.Drawing.Size(139, 23);
            this.btnRegisterSave.TabIndex = 25;
            this.btnRegisterSave.Text = "Gravar/Registrar serviço";
            this.btnRegisterSave.Click += new System.EventHandler(this.btnRegisterSave_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(319, 411);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.TabIndex = 26;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // jobPanel
            // 
            this.jobPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.jobPanel.Controls.Add(this.panelInfo);
            this.jobPanel.Controls.Add(this.controlPanel);
            this.jobPanel.Controls.Add(this.toolStrip);
            this.jobPanel.Location = new System.Drawing.Point(14, 80);
            this.jobPanel.Name = "jobPanel";
            this.jobPanel.Size = new System.Drawing.Size(489, 325);
            this.jobPanel.TabIndex = 24;
            this.jobPanel.Text = "Executores";
            // 
            // controlPanel
            // 
            this.controlPanel.Location = new System.Drawing.Point(1, 41);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(487, 284);
            this.controlPanel.TabIndex = 4;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddEntryExecutor,
            this.btnRemoveEntryExecutor});
            this.toolStrip.Location = new System.Drawing.Point(1, 16);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(487, 25);
            this.toolStrip.TabIndex = 3;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddEntryExecutor
            // 
            this.btnAddEntryExecutor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddEntryExecutor.Image = ((System.Drawing.Image)(resources.GetObject("btnAddEntryExecutor.Image")));
            this.btnAddEntryExecutor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddEntryExecutor.Name = "btnAddEntryExecutor";
            this.btnAddEntryExecutor.Size = new System.Drawing.Size(23, 22);
            this.btnAddEntryExecutor.Text = "Adicionar executor";
            this.btnAddEntryExecutor.Click += new System.EventHandler(this.btnAddEntryExecutor_Click);
            // 
            // btnRemoveEntryExecutor
            // 
            this.btnRemoveEntryExecutor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveEntryExecutor.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveEntryExecutor.Image")));
            this.btnRemoveEntryExecutor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveEntryExecutor.Name = "btnRemoveEntryExecutor";
            this.btnRemoveEntryExecutor.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveEntryExecutor.Text = "Remover executor";
            this.btnRemoveEntryExecutor.Click += new System.EventHandler(this.btnRemoveEntryExecutor_Click);
            // 
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.panelInfo.Controls.Add(this.lbInfo);
            this.panelInfo.Controls.Add(this.pictureInfo);
            this.panelInfo.Location = new System.Drawing.Point(0, 251);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(488, 73);
            this.panelInfo.TabIndex = 0;
            this.panelInfo.Visible = false;
            // 
            // lbInfo
            // 
            this.lbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.TextVAlignAsString = "Middle";
            this.lbInfo.Appearance = appearance3;
            this.lbInfo.Location = new System.Drawing.Point(47, 3);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(438, 67);
            this.lbInfo.TabIndex = 2;
            this.lbInfo.Text = "info";
            this.lbInfo.Visible = false;
            // 
            // pictureInfo
            // 
            this.pictureInfo.Image = ((System.Drawing.Image)(resources.GetObject("pictureInfo.Image")));
            this.pictureInfo.Location = new System.Drawing.Point(13, 20);
            this.pictureInfo.Name = "pictureInfo";
            this.pictureInfo.Size = new System.Drawing.Size(28, 32);
            this.pictureInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureInfo.TabIndex = 3;
            this.pictureInfo.TabStop = false;
            this.pictureInfo.Visible = false;
            // 
            // EntryInstanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 446);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRegisterSave);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.jobPanel);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.lblId);
            this.Controls.Add(this.ultraLabel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EntryInstanceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Instância do Serviço de Entrada";
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).EndInit();
            this.jobPanel.ResumeLayout(false);
            this.jobPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panelInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
