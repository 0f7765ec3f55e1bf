namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    partial class ExportDatabaseConfigControl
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
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDatabaseConfigControl));
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            this.groupDestDB = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.cbProvider = new System.Windows.Forms.ComboBox();
            this.btnTestDatabaseConnection = new Infragistics.Win.Misc.UltraButton();
            this.txtExtraInfo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblExtra = new Infragistics.Win.Misc.UltraLabel();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.txtServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtUser = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDatabase = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.prgBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.btnExport = new Infragistics.Win.Misc.UltraButton();
            this.panInfo = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbInfo = new Infragistics.Win.Misc.UltraLabel();
            this.btnStopServices = new Infragistics.Win.Misc.UltraButton();
            this.groupOptions = new Infragistics.Win.Misc.UltraGroupBox();
            this.cbUncompiledInstance = new System.Windows.Forms.CheckBox();
            this.cbUncompiledCold = new System.Windows.Forms.CheckBox();
            this.txtNewLiteral = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtOldLiteral = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cbColdMetadata = new System.Windows.Forms.CheckBox();
            this.cbColdTable = new System.Windows.Forms.CheckBox();
            this.cbColdOutput = new System.Windows.Forms.CheckBox();
            this.cbJobKey = new System.Windows.Forms.CheckBox();
            this.cbJobName = new System.Windows.Forms.CheckBox();
            this.lblPara = new System.Windows.Forms.Label();
            this.lblSubstituirLiteral = new System.Windows.Forms.Label();
            this.cbConvertJob = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupDestDB)).BeginInit();
            this.groupDestDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtraInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).BeginInit();
            this.panInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupOptions)).BeginInit();
            this.groupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewLiteral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOldLiteral)).BeginInit();
            this.SuspendLayout();
            // 
            // groupDestDB
            // 
            this.groupDestDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDestDB.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.groupDestDB.Controls.Add(this.ultraLabel13);
            this.groupDestDB.Controls.Add(this.cbProvider);
            this.groupDestDB.Controls.Add(this.btnTestDatabaseConnection);
            this.groupDestDB.Controls.Add(this.txtExtraInfo);
            this.groupDestDB.Controls.Add(this.lblExtra);
            this.groupDestDB.Controls.Add(this.txtPassword);
            this.groupDestDB.Controls.Add(this.ultraLabel9);
            this.groupDestDB.Controls.Add(this.ultraLabel10);
            this.groupDestDB.Controls.Add(this.ultraLabel11);
            this.groupDestDB.Controls.Add(this.ultraLabel12);
            this.groupDestDB.Controls.Add(this.txtServer);
            this.groupDestDB.Controls.Add(this.txtUser);
            this.groupDestDB.Controls.Add(this.txtDatabase);
            this.groupDestDB.Location = new System.Drawing.Point(10, 39);
            this.groupDestDB.Name = "groupDestDB";
            this.groupDestDB.Size = new System.Drawing.Size(727, 240);
            this.groupDestDB.TabIndex = 28;
            this.groupDestDB.Text = "Base de destino";
            // 
            // ultraLabel13
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel13.Appearance = appearance1;
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel13.Location = new System.Drawing.Point(16, 34);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(39, 14);
            this.ultraLabel13.TabIndex = 92;
            this.ultraLabel13.Text = "SGBD:";
            // 
            // cbProvider
            // 
            this.cbProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProvider.FormattingEnabled = true;
            this.cbProvider.Items.AddRange(new object[] {
            "SQLServer",
            "Oracle"});
            this.cbProvider.Location = new System.Drawing.Point(109, 31);
            this.cbProvider.Name = "cbProvider";
            this.cbProvider.Size = new System.Drawing.Size(233, 21);
            this.cbProvider.TabIndex = 91;
            this.cbProvider.TextChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnTestDatabaseConnection
            // 
            this.btnTestDatabaseConnection.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnTestDatabaseConnection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTestDatabaseConnection.Location = new System.Drawing.Point(357, 31);
            this.btnTestDatabaseConnection.Name = "btnTestDatabaseConnection";
            this.btnTestDatabaseConnection.Size = new System.Drawing.Size(117, 22);
            this.btnTestDatabaseConnection.TabIndex = 90;
            this.btnTestDatabaseConnection.Text = "Testar conexão";
            this.btnTestDatabaseConnection.Click += new System.EventHandler(this.btnTestDatabaseConnection_Click);
            // 
            // txtExtraInfo
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            this.txtExtraInfo.Appearance = appearance2;
            this.txtExtraInfo.BackColor = System.Drawing.Color.White;
            this.txtExtraInfo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtExtraInfo.Location = new System.Drawing.Point(109, 167);
            this.txtExtraInfo.Multiline = true;
            this.txtExtraInfo.Name = "txtExtraInfo";
            this.txtExtraInfo.Size = new System.Drawing.Size(236, 65);
            this.txtExtraInfo.TabIndex = 84;
            this.txtExtraInfo.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblExtra
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.lblExtra.Appearance = appearance3;
            this.lblExtra.AutoSize = true;
            this.lblExtra.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExtra.Location = new System.Drawing.Point(13, 168);
            this.lblExtra.Name = "lblExtra";
            this.lblExtra.Size = new System.Drawing.Size(75, 14);
            this.lblExtra.TabIndex = 89;
            this.lblExtra.Text = "Outros dados:";
            // 
            // txtPassword
            // 
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPassword.Appearance = appearance4;
            this.txtPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPassword.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPassword.Location = new System.Drawing.Point(108, 139);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(236, 21);
            this.txtPassword.TabIndex = 83;
            this.txtPassword.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel9
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel9.Appearance = appearance5;
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel9.Location = new System.Drawing.Point(13, 88);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel9.TabIndex = 88;
            this.ultraLabel9.Text = "Banco de dados:";
            // 
            // ultraLabel10
            // 
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel10.Appearance = appearance6;
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel10.Location = new System.Drawing.Point(13, 115);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(46, 14);
            this.ultraLabel10.TabIndex = 87;
            this.ultraLabel10.Text = "Usuário:";
            // 
            // ultraLabel11
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel11.Appearance = appearance7;
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel11.Location = new System.Drawing.Point(13, 61);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(50, 14);
            this.ultraLabel11.TabIndex = 85;
            this.ultraLabel11.Text = "Servidor:";
            // 
            // ultraLabel12
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel12.Appearance = appearance8;
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel12.Location = new System.Drawing.Point(13, 142);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(40, 14);
            this.ultraLabel12.TabIndex = 86;
            this.ultraLabel12.Text = "Senha:";
            // 
            // txtServer
            // 
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtServer.Appearance = appearance9;
            this.txtServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtServer.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtServer.Location = new System.Drawing.Point(108, 58);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(236, 21);
            this.txtServer.TabIndex = 80;
            this.txtServer.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtUser
            // 
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtUser.Appearance = appearance10;
            this.txtUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtUser.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtUser.Location = new System.Drawing.Point(108, 112);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(236, 21);
            this.txtUser.TabIndex = 82;
            this.txtUser.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtDatabase
            // 
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDatabase.Appearance = appearance11;
            this.txtDatabase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDatabase.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDatabase.Location = new System.Drawing.Point(108, 85);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(236, 21);
            this.txtDatabase.TabIndex = 81;
            this.txtDatabase.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // prgBar
            // 
            this.prgBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgBar.Location = new System.Drawing.Point(10, 566);
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(727, 23);
            this.prgBar.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
            this.prgBar.TabIndex = 36;
            this.prgBar.Text = "[Formatted]";
            // 
            // btnExport
            // 
            this.btnExport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnExport.Location = new System.Drawing.Point(10, 537);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(95, 23);
            this.btnExport.TabIndex = 35;
            this.btnExport.Text = "Exportar";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // panInfo
            // 
            this.panInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panInfo.Controls.Add(this.pictureBox1);
            this.panInfo.Controls.Add(this.lbInfo);
            this.panInfo.Location = new System.Drawing.Point(10, 601);
            this.panInfo.Name = "panInfo";
            this.panInfo.Size = new System.Drawing.Size(727, 114);
            this.panInfo.TabIndex = 62;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(15, 40);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(28, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // lbInfo
            // 
            this.lbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance12.TextVAlignAsString = "Middle";
            this.lbInfo.Appearance = appearance12;
            this.lbInfo.Location = new System.Drawing.Point(53, 5);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(664, 102);
            this.lbInfo.TabIndex = 1;
            this.lbInfo.Text = "info";
            // 
            // btnStopServices
            // 
            this.btnStopServices.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnStopServices.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnStopServices.Location = new System.Drawing.Point(10, 11);
            this.btnStopServices.Name = "btnStopServices";
            this.btnStopServices.Size = new System.Drawing.Size(117, 22);
            this.btnStopServices.TabIndex = 91;
            this.btnStopServices.Text = "Parar os serviços";
            this.btnStopServices.Click += new System.EventHandler(this.btnStopServices_Click);
            // 
            // groupOptions
            // 
            this.groupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOptions.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.groupOptions.Controls.Add(this.cbUncompiledInstance);
            this.groupOptions.Controls.Add(this.cbUncompiledCold);
            this.groupOptions.Controls.Add(this.txtNewLiteral);
            this.groupOptions.Controls.Add(this.txtOldLiteral);
            this.groupOptions.Controls.Add(this.cbColdMetadata);
            this.groupOptions.Controls.Add(this.cbColdTable);
            this.groupOptions.Controls.Add(this.cbColdOutput);
            this.groupOptions.Controls.Add(this.cbJobKey);
            this.groupOptions.Controls.Add(this.cbJobName);
            this.groupOptions.Controls.Add(this.lblPara);
            this.groupOptions.Controls.Add(this.lblSubstituirLiteral);
            this.groupOptions.Controls.Add(this.cbConvertJob);
            this.groupOptions.Location = new System.Drawing.Point(10, 279);
            this.groupOptions.Name = "groupOptions";
            this.groupOptions.Size = new System.Drawing.Size(727, 252);
            this.groupOptions.TabIndex = 91;
            this.groupOptions.Text = "Outras opções";
            // 
            // cbUncompiledInstance
            // 
            this.cbUncompiledInstance.AutoSize = true;
            this.cbUncompiledInstance.Location = new System.Drawing.Point(13, 221);
            this.cbUncompiledInstance.Name = "cbUncompiledInstance";
            this.cbUncompiledInstance.Size = new System.Drawing.Size(212, 17);
            this.cbUncompiledInstance.TabIndex = 94;
            this.cbUncompiledInstance.Text = "Deixar instâncias como não compiladas";
            this.cbUncompiledInstance.UseVisualStyleBackColor = true;
            this.cbUncompiledInstance.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbUncompiledCold
            // 
            this.cbUncompiledCold.AutoSize = true;
            this.cbUncompiledCold.Location = new System.Drawing.Point(13, 202);
            this.cbUncompiledCold.Name = "cbUncompiledCold";
            this.cbUncompiledCold.Size = new System.Drawing.Size(221, 17);
            this.cbUncompiledCold.TabIndex = 93;
            this.cbUncompiledCold.Text = "Deixar saídas Cold como não compiladas";
            this.cbUncompiledCold.UseVisualStyleBackColor = true;
            this.cbUncompiledCold.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtNewLiteral
            // 
            appearance13.BackColor = System.Drawing.Color.White;
            this.txtNewLiteral.Appearance = appearance13;
            this.txtNewLiteral.BackColor = System.Drawing.Color.White;
            this.txtNewLiteral.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNewLiteral.Location = new System.Drawing.Point(242, 55);
            this.txtNewLiteral.Name = "txtNewLiteral";
            this.txtNewLiteral.Size = new System.Drawing.Size(100, 21);
            this.txtNewLiteral.TabIndex = 92;
            this.txtNewLiteral.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtOldLiteral
            // 
            appearance14.BackColor = System.Drawing.Color.White;
            this.txtOldLiteral.Appearance = appearance14;
            this.txtOldLiteral.BackColor = System.Drawing.Color.White;
            this.txtOldLiteral.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtOldLiteral.Location = new System.Drawing.Point(102, 55);
            this.txtOldLiteral.Name = "txtOldLiteral";
            this.txtOldLiteral.Size = new System.Drawing.Size(100, 21);
            this.txtOldLiteral.TabIndex = 91;
            this.txtOldLiteral.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbColdMetadata
            // 
            this.cbColdMetadata.AutoSize = true;
            this.cbColdMetadata.Location = new System.Drawing.Point(37, 179);
            this.cbColdMetadata.Name = "cbColdMetadata";
            this.cbColdMetadata.Size = new System.Drawing.Size(200, 17);
            this.cbColdMetadata.TabIndex = 9;
            this.cbColdMetadata.Text = "No nome do metadata da saída Cold";
            this.cbColdMetadata.UseVisualStyleBackColor = true;
            this.cbColdMetadata.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbColdTable
            // 
            this.cbColdTable.AutoSize = true;
            this.cbColdTable.Location = new System.Drawing.Point(37, 156);
            this.cbColdTable.Name = "cbColdTable";
            this.cbColdTable.Size = new System.Drawing.Size(140, 17);
            this.cbColdTable.TabIndex = 8;
            this.cbColdTable.Text = "No nome da tabela Cold";
            this.cbColdTable.UseVisualStyleBackColor = true;
            this.cbColdTable.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbColdOutput
            // 
            this.cbColdOutput.AutoSize = true;
            this.cbColdOutput.Location = new System.Drawing.Point(37, 133);
            this.cbColdOutput.Name = "cbColdOutput";
            this.cbColdOutput.Size = new System.Drawing.Size(138, 17);
            this.cbColdOutput.TabIndex = 7;
            this.cbColdOutput.Text = "No nome da saída Cold";
            this.cbColdOutput.UseVisualStyleBackColor = true;
            this.cbColdOutput.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbJobKey
            // 
            this.cbJobKey.AutoSize = true;
            this.cbJobKey.Location = new System.Drawing.Point(37, 110);
            this.cbJobKey.Name = "cbJobKey";
            this.cbJobKey.Size = new System.Drawing.Size(78, 17);
            this.cbJobKey.TabIndex = 6;
            this.cbJobKey.Text = "No JobKey";
            this.cbJobKey.UseVisualStyleBackColor = true;
            this.cbJobKey.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbJobName
            // 
            this.cbJobName.AutoSize = true;
            this.cbJobName.Location = new System.Drawing.Point(37, 87);
            this.cbJobName.Name = "cbJobName";
            this.cbJobName.Size = new System.Drawing.Size(104, 17);
            this.cbJobName.TabIndex = 5;
            this.cbJobName.Text = "No nome do Job";
            this.cbJobName.UseVisualStyleBackColor = true;
            this.cbJobName.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblPara
            // 
            this.lblPara.AutoSize = true;
            this.lblPara.Location = new System.Drawing.Point(208, 59);
            this.lblPara.Name = "lblPara";
            this.lblPara.Size = new System.Drawing.Size(28, 13);
            this.lblPara.TabIndex = 3;
            this.lblPara.Text = "para";
            // 
            // lblSubstituirLiteral
            // 
            this.lblSubstituirLiteral.AutoSize = true;
            this.lblSubstituirLiteral.Location = new System.Drawing.Point(10, 59);
            this.lblSubstituirLiteral.Name = "lblSubstituirLiteral";
            this.lblSubstituirLiteral.Size = new System.Drawing.Size(86, 13);
            this.lblSubstituirLiteral.TabIndex = 1;
            this.lblSubstituirLiteral.Text = "Substituir o literal";
            // 
            // cbConvertJob
            // 
            this.cbConvertJob.AutoSize = true;
            this.cbConvertJob.Location = new System.Drawing.Point(13, 29);
            this.cbConvertJob.Name = "cbConvertJob";
            this.cbConvertJob.Size = new System.Drawing.Size(246, 17);
            this.cbConvertJob.TabIndex = 0;
            this.cbConvertJob.Text = "Converter Job de homologação para produção";
            this.cbConvertJob.UseVisualStyleBackColor = true;
            this.cbConvertJob.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ExportDatabaseConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnStopServices);
            this.Controls.Add(this.groupOptions);
            this.Controls.Add(this.panInfo);
            this.Controls.Add(this.prgBar);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.groupDestDB);
            this.Name = "ExportDatabaseConfigControl";
            this.Size = new System.Drawing.Size(748, 725);
            ((System.ComponentModel.ISupportInitialize)(this.groupDestDB)).EndInit();
            this.groupDestDB.ResumeLayout(false);
            this.groupDestDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtraInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).EndInit();
            this.panInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupOptions)).EndInit();
            this.groupOptions.ResumeLayout(false);
            this.groupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewLiteral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOldLiteral)).EndInit();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraGroupBox groupDestDB;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtExtraInfo;
        private Infragistics.Win.Misc.UltraLabel lblExtra;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPassword;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtUser;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDatabase;
        private Infragistics.Win.Misc.UltraButton btnTestDatabaseConnection;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar prgBar;
        private Infragistics.Win.Misc.UltraButton btnExport;
        private System.Windows.Forms.Panel panInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Infragistics.Win.Misc.UltraLabel lbInfo;
        private Infragistics.Win.Misc.UltraButton btnStopServices;
        private Infragistics.Win.Misc.UltraGroupBox groupOptions;
        private System.Windows.Forms.CheckBox cbConvertJob;
        private System.Windows.Forms.Label lblPara;
        private System.Windows.Forms.Label lblSubstituirLiteral;
        private System.Windows.Forms.CheckBox cbJobName;
        private System.Windows.Forms.CheckBox cbJobKey;
        private System.Windows.Forms.CheckBox cbColdTable;
        private System.Windows.Forms.CheckBox cbColdOutput;
        private System.Windows.Forms.CheckBox cbColdMetadata;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNewLiteral;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOldLiteral;
        private System.Windows.Forms.CheckBox cbUncompiledCold;
        private System.Windows.Forms.CheckBox cbUncompiledInstance;
        private System.Windows.Forms.ComboBox cbProvider;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtServer;
    }
}
