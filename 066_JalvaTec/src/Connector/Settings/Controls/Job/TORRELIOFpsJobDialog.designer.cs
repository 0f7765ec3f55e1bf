namespace JalvaTec.Connector.Settings.Controls.Job
{
    partial class TORRELIOFpsJobDialog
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
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOFpsJobDialog));
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnOutput = new Infragistics.Win.Misc.UltraButton();
            this.txtOutputConn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.btnInput = new Infragistics.Win.Misc.UltraButton();
            this.txtInputConn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutputConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox2.Controls.Add(this.btnOutput);
            this.ultraGroupBox2.Controls.Add(this.txtOutputConn);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox2.Controls.Add(this.btnInput);
            this.ultraGroupBox2.Controls.Add(this.txtInputConn);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox2.Location = new System.Drawing.Point(12, 68);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(468, 99);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Conexões:";
            // 
            // btnOutput
            // 
            this.btnOutput.AutoSize = true;
            this.btnOutput.Location = new System.Drawing.Point(379, 60);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(77, 24);
            this.btnOutput.TabIndex = 3;
            this.btnOutput.Text = "Selecionar...";
            this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
            // 
            // txtOutputConn
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            this.txtOutputConn.Appearance = appearance1;
            this.txtOutputConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtOutputConn.Enabled = false;
            this.txtOutputConn.Location = new System.Drawing.Point(72, 63);
            this.txtOutputConn.Name = "txtOutputConn";
            this.txtOutputConn.ReadOnly = true;
            this.txtOutputConn.Size = new System.Drawing.Size(299, 21);
            this.txtOutputConn.TabIndex = 2;
            this.txtOutputConn.TabStop = false;
            this.txtOutputConn.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(19, 66);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(36, 14);
            this.ultraLabel3.TabIndex = 16;
            this.ultraLabel3.Text = "Saída:";
            // 
            // btnInput
            // 
            this.btnInput.AutoSize = true;
            this.btnInput.Location = new System.Drawing.Point(379, 24);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(77, 24);
            this.btnInput.TabIndex = 1;
            this.btnInput.Text = "Selecionar...";
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            // 
            // txtInputConn
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputConn.Appearance = appearance2;
            this.txtInputConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInputConn.Enabled = false;
            this.txtInputConn.Location = new System.Drawing.Point(72, 27);
            this.txtInputConn.Name = "txtInputConn";
            this.txtInputConn.ReadOnly = true;
            this.txtInputConn.Size = new System.Drawing.Size(299, 21);
            this.txtInputConn.TabIndex = 0;
            this.txtInputConn.TabStop = false;
            this.txtInputConn.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(19, 30);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel6.TabIndex = 13;
            this.ultraLabel6.Text = "Entrada:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(312, 173);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(393, 173);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Gravar";
            // 
            // txtName
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance3;
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(70, 41);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(406, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance4.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance4.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance4.ForeColorDisabled = System.Drawing.Color.White;
            appearance4.TextHAlignAsString = "Right";
            appearance4.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance4;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(70, 12);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 24;
            this.txtId.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(7, 15);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 23;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(7, 44);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 22;
            this.ultraLabel2.Text = "Nome:";
            // 
            // TORRELIOFpsJobDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 212);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraLabel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TORRELIOFpsJobDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TORRELIO-FpsJob";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TORRELIOFpsJobDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutputConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraButton btnOutput;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOutputConn;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraButton btnInput;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInputConn;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;

    }
}
