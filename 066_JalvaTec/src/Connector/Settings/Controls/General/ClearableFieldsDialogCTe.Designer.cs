namespace JalvaTec.Connector.Settings.Controls.General
{
    partial class ClearableFieldsDialogCTe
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("serie");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("nDCL");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("dEmi");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("qVag");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("pCalc");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("vTar");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("vFrete");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("vSAcess");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("vTServ");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("idTrem");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("nVag");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("cap");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("tpVag");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("pesoR");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("pesoBC");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("detVagDCL", new System.Windows.Forms.TreeNode[] {
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15});
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("DCL", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode16});
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("nVag");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("cap");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("tpVag");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("pesoR");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("pesoBC");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("detVag", new System.Windows.Forms.TreeNode[] {
            treeNode18,
            treeNode19,
            treeNode20,
            treeNode21,
            treeNode22});
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.treeFields = new System.Windows.Forms.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(127, 442);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 33;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(208, 442);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 34;
            this.btnSave.Text = "Gravar";
            // 
            // txtName
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance1;
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtName.Location = new System.Drawing.Point(56, 34);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(226, 21);
            this.txtName.TabIndex = 30;
            this.txtName.ValueChanged += new System.EventHandler(this.txtName_ValueChanged);
            // 
            // txtId
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            appearance2.TextHAlignAsString = "Right";
            appearance2.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance2;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(56, 9);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(55, 21);
            this.txtId.TabIndex = 29;
            this.txtId.TabStop = false;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(12, 37);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 32;
            this.ultraLabel2.Text = "Nome:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 31;
            this.ultraLabel1.Text = "Id:";
            // 
            // treeFields
            // 
            this.treeFields.CheckBoxes = true;
            this.treeFields.Location = new System.Drawing.Point(12, 61);
            this.treeFields.Name = "treeFields";
            treeNode1.Name = "DCL.serie";
            treeNode1.Text = "serie";
            treeNode2.Name = "DCL.nDCL";
            treeNode2.Text = "nDCL";
            treeNode3.Name = "DCL.dEmi";
            treeNode3.Text = "dEmi";
            treeNode4.Name = "DCL.qVag";
            treeNode4.Text = "qVag";
            treeNode5.Name = "DCL.pCalc";
            treeNode5.Text = "pCalc";
            treeNode6.Name = "DCL.vTar";
            treeNode6.Text = "vTar";
            treeNode7.Name = "DCL.vFrete";
            treeNode7.Text = "vFrete";
            treeNode8.Name = "DCL.vSAcess";
            treeNode8.Text = "vSAcess";
            treeNode9.Name = "DCL.vTServ";
            treeNode9.Text = "vTServ";
            treeNode10.Name = "DCL.idTrem";
            treeNode10.Text = "idTrem";
            treeNode11.Name = "detVagDCL.nVag";
            treeNode11.Text = "nVag";
            treeNode12.Name = "detVagDCL.cap";
            treeNode12.Text = "cap";
            treeNode13.Name = "detVagDCL.tpVag";
            treeNode13.Text = "tpVag";
            treeNode14.Name = "detVagDCL.pesoR";
            treeNode14.Text = "pesoR";
            treeNode15.Name = "detVagDCL.pesoBC";
            treeNode15.Text = "pesoBC";
            treeNode16.Name = "detVagDCL";
            treeNode16.Text = "detVagDCL";
            treeNode17.Name = "DCL";
            treeNode17.Text = "DCL";
            treeNode18.Name = "detVag.nVag";
            treeNode18.Text = "nVag";
            treeNode19.Name = "detVag.cap";
            treeNode19.Text = "cap";
            treeNode20.Name = "detVag.tpVag";
            treeNode20.Text = "tpVag";
            treeNode21.Name = "detVag.pesoR";
            treeNode21.Text = "pesoR";
            treeNode22.Name = "detVag.pesoBC";
            treeNode22.Text = "pesoBC";
            treeNode23.Name = "detVag";
            treeNode23.Text = "detVag";
            this.treeFields.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode17,
            treeNode23});
            this.treeFields.Size = new System.Drawing.Size(270, 375);
            this.treeFields.TabIndex = 36;
            this.treeFields.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeFields_AfterCheck);
            // 
            // ClearableFieldsDialogCTe
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(293, 472);
            this.Controls.Add(this.treeFields);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ClearableFieldsDialogCTe";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Limpeza de campos para CTe";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClearableFieldsDialogCTe_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.TreeView treeFields;
    }
}
