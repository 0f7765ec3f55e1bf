namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    partial class ConnectorInstanceDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectorInstanceDialog));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.jobPanel = new Infragistics.Win.Misc.UltraGroupBox();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddThreadJob = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveThreadJob = new System.Windows.Forms.ToolStripButton();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtPort = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.btnRegisterSave = new Infragistics.Win.Misc.UltraButton();
            this.btnVerifyPort = new Infragistics.Win.Misc.UltraButton();
            this.chkMonitorWebServices = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).BeginInit();
            this.jobPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonitorWebServices)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(421, 413);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(318, 413);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // jobPanel
            // 
            this.jobPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.jobPanel.Controls.Add(this.controlPanel);
            this.jobPanel.Controls.Add(this.toolStrip);
            this.jobPanel.Location = new System.Drawing.Point(12, 125);
            this.jobPanel.Name = "jobPanel";
            this.jobPanel.Size = new System.Drawing.Size(489, 282);
            this.jobPanel.TabIndex = 4;
            this.jobPanel.Text = "Executores";
            // 
            // controlPanel
            // 
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlPanel.Location = new System.Drawing.Point(1, 41);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(487, 240);
            this.controlPanel.TabIndex = 4;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddThreadJob,
            this.btnRemoveThreadJob});
            this.toolStrip.Location = new System.Drawing.Point(1, 16);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(487, 25);
            this.toolStrip.TabIndex = 3;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddThreadJob
            // 
            this.btnAddThreadJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddThreadJob.Image = ((System.Drawing.Image)(resources.GetObject("btnAddThreadJob.Image")));
            this.btnAddThreadJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddThreadJob.Name = "btnAddThreadJob";
            this.btnAddThreadJob.Size = new System.Drawing.Size(23, 22);
            this.btnAddThreadJob.Text = "Adicionar executor";
            this.btnAddThreadJob.Click += new System.EventHandler(this.btnAddThreadJob_Click);
            // 
            // btnRemoveThreadJob
            // 
            this.btnRemoveThreadJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveThreadJob.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveThreadJob.Image")));
            this.btnRemoveThreadJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveThreadJob.Name = "btnRemoveThreadJob";
            this.btnRemoveThreadJob.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveThreadJob.Text = "Remover executor";
            this.btnRemoveThreadJob.Click += new System.EventHandler(this.btnRemoveThreadJob_Click);
            // 
            // txtName
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance1;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(55, 38);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(331, 21);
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
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(55, 9);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 19;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(12, 41);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 18;
            this.ultraLabel2.Text = "Nome:";
            // 
            // txtPort
            // 
            this.txtPort.AlwaysInEditMode = true;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPort.Appearance = appearance3;
            this.txtPort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPort.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPort.Location = new System.Drawing.Point(55, 68);
            this.txtPort.MaskInput = "nnnnn";
            this.txtPort.MaxValue = 65535;
            this.txtPort.MinValue = 0;
            this.txtPort.Name = "txtPort";
            this.txtPort.PromptChar = ' ';
            this.txtPort.Size = new System.Drawing.Size(63, 21);
            this.txtPort.TabIndex = 2;
            this.txtPort.Value = 30;
            this.txtPort.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtPort.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel3.Location = new System.Drawing.Point(12, 72);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(34, 14);
            this.ultraLabel3.TabIndex = 47;
            this.ultraLabel3.Text = "Porta:";
            // 
            // btnRegisterSave
            // 
            this.btnRegisterSave.Location = new System.Drawing.Point(173, 413);
            this.btnRegisterSave.Name = "btnRegisterSave";
            this.btnRegisterSave.Size = new System.Drawing.Size(139, 23);
            this.btnRegisterSave.TabIndex = 5;
            this.btnRegisterSave.Text = "Gravar/Registrar serviço";
            this.btnRegisterSave.Click += new System.EventHandler(this.btnRegisterSave_Click);
            // 
            // btnVerifyPort
            // 
            this.btnVerifyPort.Location = new System.Drawing.Point(127, 67);
            this.btnVerifyPort.Name = "btnVerifyPort";
            this.btnVerifyPort.Size = new System.Drawing.Size(144, 23);
            this.btnVerifyPort.TabIndex = 3;
            this.btnVerifyPort.Text = "Verificar disponibilidade";
            this.btnVerifyPort.Click += new System.EventHandler(this.btnVerifyPort_Click);
            // 
            // chkMonitorWebServices
            // 
            this.chkMonitorWebServices.Location = new System.Drawing.Point(13, 95);
            this.chkMonitorWebServices.Name = "chkMonitorWebServices";
            this.chkMonitorWebServices.Size = new System.Drawing.Size(276, 20);
            this.chkMonitorWebServices.TabIndex = 48;
            this.chkMonitorWebServices.Text = "Monitorar chamadas de Web Services da SEFAZ ";
            this.chkMonitorWebServices.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ConnectorInstanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 448);
            this.Controls.Add(this.chkMonitorWebServices);
            this.Controls.Add(this.btnVerifyPort);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRegisterSave);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.jobPanel);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraLabel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectorInstanceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Instância do Connector Service";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectorInstanceDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).EndInit();
            this.jobPanel.ResumeLayout(false);
            this.jobPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonitorWebServices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraGroupBox jobPanel;
        private System.Windows.Forms.Panel controlPanel;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnAddThreadJob;
        private System.Windows.Forms.ToolStripButton btnRemoveThreadJob;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtPort;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraButton btnRegisterSave;
        private Infragistics.Win.Misc.UltraButton btnVerifyPort;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMonitorWebServices;
    }
}
