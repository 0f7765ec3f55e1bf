namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS
{
    partial class CentralFormularyCTeOSControl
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
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.groupExtraForms = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnCCePath = new Infragistics.Win.Misc.UltraButton();
            this.txtCCePath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCCe = new Infragistics.Win.Misc.UltraLabel();
            this.groupForms = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtDacteLandscape = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnDacteLandscape = new Infragistics.Win.Misc.UltraButton();
            this.lblLandscape = new Infragistics.Win.Misc.UltraLabel();
            this.txtDactePortraitOrLandscape = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnDactePortraitOrLandscape = new Infragistics.Win.Misc.UltraButton();
            this.lbPortraitOrLandscape = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.groupExtraForms)).BeginInit();
            this.groupExtraForms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCCePath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupForms)).BeginInit();
            this.groupForms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDacteLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDactePortraitOrLandscape)).BeginInit();
            this.SuspendLayout();
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Location = new System.Drawing.Point(149, 7);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(111, 17);
            this.rbAll.TabIndex = 164;
            this.rbAll.Text = "Retrato/Paisagem";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(72, 7);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(71, 17);
            this.rbLandscape.TabIndex = 163;
            this.rbLandscape.Text = "Paisagem";
            this.rbLandscape.UseVisualStyleBackColor = true;
            this.rbLandscape.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new System.Drawing.Point(8, 7);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(60, 17);
            this.rbPortrait.TabIndex = 162;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Retrato";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // groupExtraForms
            // 
            this.groupExtraForms.Controls.Add(this.btnCCePath);
            this.groupExtraForms.Controls.Add(this.txtCCePath);
            this.groupExtraForms.Controls.Add(this.lblCCe);
            this.groupExtraForms.Location = new System.Drawing.Point(8, 81);
            this.groupExtraForms.Margin = new System.Windows.Forms.Padding(0);
            this.groupExtraForms.Name = "groupExtraForms";
            this.groupExtraForms.Size = new System.Drawing.Size(516, 48);
            this.groupExtraForms.TabIndex = 161;
            this.groupExtraForms.Text = "Formulários Adicionais";
            // 
            // btnCCePath
            // 
            this.btnCCePath.AutoSize = true;
            this.btnCCePath.Location = new System.Drawing.Point(463, 19);
            this.btnCCePath.Name = "btnCCePath";
            this.btnCCePath.Size = new System.Drawing.Size(24, 24);
            this.btnCCePath.TabIndex = 64;
            this.btnCCePath.Text = "...";
            this.btnCCePath.Click += new System.EventHandler(this.BtnCCePath_Click);
            // 
            // txtCCePath
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCCePath.Appearance = appearance1;
            this.txtCCePath.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCCePath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCCePath.Location = new System.Drawing.Point(115, 20);
            this.txtCCePath.Name = "txtCCePath";
            this.txtCCePath.Size = new System.Drawing.Size(342, 21);
            this.txtCCePath.TabIndex = 65;
            this.txtCCePath.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblCCe
            // 
            this.lblCCe.AutoSize = true;
            this.lblCCe.Location = new System.Drawing.Point(31, 24);
            this.lblCCe.Name = "lblCCe";
            this.lblCCe.Size = new System.Drawing.Size(34, 14);
            this.lblCCe.TabIndex = 66;
            this.lblCCe.Text = "CC-e:";
            // 
            // groupForms
            // 
            this.groupForms.Controls.Add(this.txtDacteLandscape);
            this.groupForms.Controls.Add(this.btnDacteLandscape);
            this.groupForms.Controls.Add(this.lblLandscape);
            this.groupForms.Controls.Add(this.txtDactePortraitOrLandscape);
            this.groupForms.Controls.Add(this.btnDactePortraitOrLandscape);
            this.groupForms.Controls.Add(this.lbPortraitOrLandscape);
            this.groupForms.Location = new System.Drawing.Point(8, 27);
            this.groupForms.Margin = new System.Windows.Forms.Padding(0);
            this.groupForms.Name = "groupForms";
            this.groupForms.Size = new System.Drawing.Size(516, 53);
            this.groupForms.TabIndex = 160;
            this.groupForms.Text = "Formulários";
            // 
            // txtDacteLandscape
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            this.txtDacteLandscape.Appearance = appearance2;
            this.txtDacteLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDacteLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDacteLandscape.Location = new System.Drawing.Point(115, 54);
            this.txtDacteLandscape.Name = "txtDacteLandscape";
            this.txtDacteLandscape.ReadOnly = true;
            this.txtDacteLandscape.Size = new System.Drawing.Size(342, 21);
            this.txtDacteLandscape.TabIndex = 170;
            this.txtDacteLandscape.TabStop = false;
            // 
            // btnDacteLandscape
            // 
            this.btnDacteLandscape.AutoSize = true;
            this.btnDacteLandscape.Location = new System.Drawing.Point(463, 54);
            this.btnDacteLandscape.Name = "btnDacteLandscape";
            this.btnDacteLandscape.Size = new System.Drawing.Size(24, 24);
            this.btnDacteLandscape.TabIndex = 168;
            this.btnDacteLandscape.Text = "...";
            this.btnDacteLandscape.Click += new System.EventHandler(this.BtnDacteLandscapePath_Click);
            // 
            // lblLandscape
            // 
            this.lblLandscape.AutoSize = true;
            this.lblLandscape.Location = new System.Drawing.Point(30, 58);
            this.lblLandscape.Name = "lblLandscape";
            this.lblLandscape.Size = new System.Drawing.Size(58, 14);
            this.lblLandscape.TabIndex = 169;
            this.lblLandscape.Text = "Paisagem:";
            // 
            // txtDactePortraitOrLandscape
            // 
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance3.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance3.ForeColorDisabled = System.Drawing.Color.White;
            this.txtDactePortraitOrLandscape.Appearance = appearance3;
            this.txtDactePortraitOrLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDactePortraitOrLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDactePortraitOrLandscape.Location = new System.Drawing.Point(115, 18);
            this.txtDactePortraitOrLandscape.Name = "txtDactePortraitOrLandscape";
            this.txtDactePortraitOrLandscape.ReadOnly = true;
            this.txtDactePortraitOrLandscape.Size = new System.Drawing.Size(342, 21);
            this.txtDactePortraitOrLandscape.TabIndex = 160;
            this.txtDactePortraitOrLandscape.TabStop = false;
            this.txtDactePortraitOrLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnDactePortraitOrLandscape
            // 
            this.btnDactePortraitOrLandscape.AutoSize = true;
            this.btnDactePortraitOrLandscape.Location = new System.Drawing.Point(463, 17);
            this.btnDactePortraitOrLandscape.Name = "btnDactePortraitOrLandscape";
            this.btnDactePortraitOrLandscape.Size = new System.Drawing.Size(24, 24);
            this.btnDactePortraitOrLandscape.TabIndex = 156;
            this.btnDactePortraitOrLandscape.Text = "...";
            this.btnDactePortraitOrLandscape.Click += new System.EventHandler(this.BtnDactePortraitOrLandscape_Click);
            // 
            // lbPortraitOrLandscape
            // 
            this.lbPortraitOrLandscape.AutoSize = true;
            this.lbPortraitOrLandscape.Location = new System.Drawing.Point(30, 22);
            this.lbPortraitOrLandscape.Name = "lbPortraitOrLandscape";
            this.lbPortraitOrLandscape.Size = new System.Drawing.Size(44, 14);
            this.lbPortraitOrLandscape.TabIndex = 157;
            this.lbPortraitOrLandscape.Text = "Retrato:";
            // 
            // CentralFormularyCTeOSControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbAll);
            this.Controls.Add(this.rbLandscape);
            this.Controls.Add(this.rbPortrait);
            this.Controls.Add(this.groupExtraForms);
            this.Controls.Add(this.groupForms);
            this.Name = "CentralFormularyCTeOSControl";
            this.Size = new System.Drawing.Size(535, 188);
            ((System.ComponentModel.ISupportInitialize)(this.groupExtraForms)).EndInit();
            this.groupExtraForms.ResumeLayout(false);
            this.groupExtraForms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCCePath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupForms)).EndInit();
            this.groupForms.ResumeLayout(false);
            this.groupForms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDacteLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDactePortraitOrLandscape)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.RadioButton rbLandscape;
        private System.Windows.Forms.RadioButton rbPortrait;
        private Infragistics.Win.Misc.UltraGroupBox groupExtraForms;
        public Infragistics.Win.Misc.UltraButton btnCCePath;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtCCePath;
        private Infragistics.Win.Misc.UltraLabel lblCCe;
        private Infragistics.Win.Misc.UltraGroupBox groupForms;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtDactePortraitOrLandscape;
        private Infragistics.Win.Misc.UltraButton btnDactePortraitOrLandscape;
        private Infragistics.Win.Misc.UltraLabel lbPortraitOrLandscape;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtDacteLandscape;
        private Infragistics.Win.Misc.UltraButton btnDacteLandscape;
        private Infragistics.Win.Misc.UltraLabel lblLandscape;
    }
}
