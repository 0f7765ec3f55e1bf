namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    partial class NullifyToolControl
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbStates", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cUF");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Estado");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            this.groupInut = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnSearchFile = new Infragistics.Win.Misc.UltraButton();
            this.btnValidateFile = new Infragistics.Win.Misc.UltraButton();
            this.txtNProt = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbDHRecbto = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraCalendarLook1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            this.txtEndNumber = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtStartNumber = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtSerie = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtCNPJ = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lbSelectFile = new Infragistics.Win.Misc.UltraLabel();
            this.cmbEmissionDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.rbManualInsert = new System.Windows.Forms.RadioButton();
            this.rbFileInsert = new System.Windows.Forms.RadioButton();
            this.lbNProt = new Infragistics.Win.Misc.UltraLabel();
            this.cmbState = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ds = new System.Data.DataSet();
            this.tbStates = new System.Data.DataTable();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.lbEmissionDate = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.lbDHRecbto = new Infragistics.Win.Misc.UltraLabel();
            this.lbNumber = new Infragistics.Win.Misc.UltraLabel();
            this.lbNumberTo = new Infragistics.Win.Misc.UltraLabel();
            this.lbSerie = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.txtFilePath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lbError = new Infragistics.Win.Misc.UltraLabel();
            this.chkInsertStatistics = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkInsertNullifyStatus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.prgBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.btnProcess = new Infragistics.Win.Misc.UltraButton();
            this.chkIntegrate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbNFe = new System.Windows.Forms.RadioButton();
            this.lblDocumentKind = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.groupInut)).BeginInit();
            this.groupInut.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNProt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDHRecbto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStartNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSerie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCNPJ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmissionDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsertStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsertNullifyStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrate)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupInut
            // 
            this.groupInut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupInut.Controls.Add(this.panel1);
            this.groupInut.Controls.Add(this.lblDocumentKind);
            this.groupInut.Controls.Add(this.btnSearchFile);
            this.groupInut.Controls.Add(this.btnValidateFile);
            this.groupInut.Controls.Add(this.txtNProt);
            this.groupInut.Controls.Add(this.cmbDHRecbto);
            this.groupInut.Controls.Add(this.txtEndNumber);
            this.groupInut.Controls.Add(this.txtStartNumber);
            this.groupInut.Controls.Add(this.txtSerie);
            this.groupInut.Controls.Add(this.txtCNPJ);
            this.groupInut.Controls.Add(this.lbSelectFile);
            this.groupInut.Controls.Add(this.cmbEmissionDate);
            this.groupInut.Controls.Add(this.rbManualInsert);
            this.groupInut.Controls.Add(this.rbFileInsert);
            this.groupInut.Controls.Add(this.lbNProt);
            this.groupInut.Controls.Add(this.cmbState);
            this.groupInut.Controls.Add(this.lbEmissionDate);
            this.groupInut.Controls.Add(this.ultraLabel1);
            this.groupInut.Controls.Add(this.lbDHRecbto);
            this.groupInut.Controls.Add(this.lbNumber);
            this.groupInut.Controls.Add(this.lbNumberTo);
            this.groupInut.Controls.Add(this.lbSerie);
            this.groupInut.Controls.Add(this.ultraLabel12);
            this.groupInut.Controls.Add(this.txtFilePath);
            this.groupInut.Location = new System.Drawing.Point(3, 3);
            this.groupInut.Name = "groupInut";
            this.groupInut.Size = new System.Drawing.Size(758, 281);
            this.groupInut.TabIndex = 1;
            this.groupInut.Text = "Insira os valores de inutilização";
            // 
            // btnSearchFile
            // 
            this.btnSearchFile.Location = new System.Drawing.Point(674, 47);
            this.btnSearchFile.Name = "btnSearchFile";
            this.btnSearchFile.Size = new System.Drawing.Size(24, 21);
            this.btnSearchFile.TabIndex = 4;
            this.btnSearchFile.Text = "...";
            this.btnSearchFile.Click += new System.EventHandler(this.btnSearchFile_Click);
            // 
            // btnValidateFile
            // 
            this.btnValidateFile.Location = new System.Drawing.Point(368, 73);
            this.btnValidateFile.Name = "btnValidateFile";
            this.btnValidateFile.Size = new System.Drawing.Size(104, 23);
            this.btnValidateFile.TabIndex = 5;
            this.btnValidateFile.Text = "Validar arquivo";
            this.btnValidateFile.Click += new System.EventHandler(this.btnValidateFile_Click);
            // 
            // txtNProt
            // 
            this.txtNProt.AlwaysInEditMode = true;
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNProt.Appearance = appearance1;
            this.txtNProt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNProt.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNProt.Location = new System.Drawing.Point(162, 238);
            this.txtNProt.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludePromptChars;
            this.txtNProt.MaskInput = "nnnnnnnnnnnnnnn";
            this.txtNProt.MaxValue = 999999999999999L;
            this.txtNProt.MinValue = 0;
            this.txtNProt.Name = "txtNProt";
            this.txtNProt.Nullable = true;
            this.txtNProt.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtNProt.PromptChar = ' ';
            this.txtNProt.Size = new System.Drawing.Size(134, 21);
            this.txtNProt.TabIndex = 12;
            this.txtNProt.Value = null;
            this.txtNProt.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtNProt.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // cmbDHRecbto
            // 
            this.cmbDHRecbto.AllowNull = false;
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbDHRecbto.Appearance = appearance2;
            this.cmbDHRecbto.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbDHRecbto.CalendarLook = this.ultraCalendarLook1;
            this.cmbDHRecbto.DateButtons.Add(dateButton1);
            this.cmbDHRecbto.Format = "dd/MM/yyyy HH:mm:ss";
            this.cmbDHRecbto.Location = new System.Drawing.Point(162, 211);
            this.cmbDHRecbto.Name = "cmbDHRecbto";
            this.cmbDHRecbto.NonAutoSizeHeight = 21;
            this.cmbDHRecbto.Size = new System.Drawing.Size(134, 21);
            this.cmbDHRecbto.TabIndex = 11;
            this.cmbDHRecbto.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbDHRecbto.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraCalendarLook1
            // 
            this.ultraCalendarLook1.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;
            // 
            // txtEndNumber
            // 
            this.txtEndNumber.AlwaysInEditMode = true;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtEndNumber.Appearance = appearance3;
            this.txtEndNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtEndNumber.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtEndNumber.Location = new System.Drawing.Point(280, 156);
            this.txtEndNumber.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludePromptChars;
            this.txtEndNumber.MaskInput = "nnnnnnnnn";
            this.txtEndNumber.MaxValue = 999999999;
            this.txtEndNumber.MinValue = 0;
            this.txtEndNumber.Name = "txtEndNumber";
            this.txtEndNumber.Nullable = true;
            this.txtEndNumber.PromptChar = ' ';
            this.txtEndNumber.Size = new System.Drawing.Size(82, 21);
            this.txtEndNumber.TabIndex = 9;
            this.txtEndNumber.Value = null;
            this.txtEndNumber.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtEndNumber.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // txtStartNumber
            // 
            this.txtStartNumber.AlwaysInEditMode = true;
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtStartNumber.Appearance = appearance4;
            this.txtStartNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtStartNumber.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtStartNumber.Location = new System.Drawing.Point(162, 156);
            this.txtStartNumber.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludePromptChars;
            this.txtStartNumber.MaskInput = "nnnnnnnnn";
            this.txtStartNumber.MaxValue = 999999999;
            this.txtStartNumber.MinValue = 0;
            this.txtStartNumber.Name = "txtStartNumber";
            this.txtStartNumber.Nullable = true;
            this.txtStartNumber.PromptChar = ' ';
            this.txtStartNumber.Size = new System.Drawing.Size(82, 21);
            this.txtStartNumber.TabIndex = 8;
            this.txtStartNumber.Value = null;
            this.txtStartNumber.ValueChanged += new System.EventHandler(this.txtStartNumber_ValueChanged);
            this.txtStartNumber.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // txtSerie
            // 
            this.txtSerie.AlwaysInEditMode = true;
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtSerie.Appearance = appearance5;
            this.txtSerie.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtSerie.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSerie.Location = new System.Drawing.Point(162, 129);
            this.txtSerie.MaskInput = "nnn";
            this.txtSerie.MaxValue = 999;
            this.txtSerie.MinValue = 0;
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Nullable = true;
            this.txtSerie.PromptChar = ' ';
            this.txtSerie.Size = new System.Drawing.Size(45, 21);
            this.txtSerie.TabIndex = 7;
            this.txtSerie.Value = null;
            this.txtSerie.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtSerie.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // txtCNPJ
            // 
            this.txtCNPJ.AlwaysInEditMode = true;
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCNPJ.Appearance = appearance6;
            this.txtCNPJ.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCNPJ.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCNPJ.Location = new System.Drawing.Point(162, 102);
            this.txtCNPJ.Name = "txtCNPJ";
            this.txtCNPJ.Nullable = true;
            this.txtCNPJ.Size = new System.Drawing.Size(134, 21);
            this.txtCNPJ.TabIndex = 6;
            this.txtCNPJ.Value = null;
            this.txtCNPJ.ValueChanged += new System.EventHandler(this.txtCnpj_ValueChanged);
            this.txtCNPJ.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCNPJ.MaxLength = 14;
            this.txtCNPJ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtCnpj_KeyPress);
            // 
            // lbSelectFile
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            this.lbSelectFile.Appearance = appearance7;
            this.lbSelectFile.AutoSize = true;
            this.lbSelectFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbSelectFile.Location = new System.Drawing.Point(368, 26);
            this.lbSelectFile.Name = "lbSelectFile";
            this.lbSelectFile.Size = new System.Drawing.Size(300, 14);
            this.lbSelectFile.TabIndex = 100;
            this.lbSelectFile.Text = "Selecione o arquivo que contém o registro de inutilizações:";
            // 
            // cmbEmissionDate
            // 
            this.cmbEmissionDate.AllowNull = false;
            appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbEmissionDate.Appearance = appearance8;
            this.cmbEmissionDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbEmissionDate.CalendarLook = this.ultraCalendarLook1;
            this.cmbEmissionDate.DateButtons.Add(dateButton2);
            this.cmbEmissionDate.Format = "dd/MM/yyyy";
            this.cmbEmissionDate.Location = new System.Drawing.Point(162, 75);
            this.cmbEmissionDate.Name = "cmbEmissionDate";
            this.cmbEmissionDate.NonAutoSizeHeight = 21;
            this.cmbEmissionDate.Size = new System.Drawing.Size(93, 21);
            this.cmbEmissionDate.TabIndex = 2;
            this.cmbEmissionDate.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbEmissionDate.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // rbManualInsert
            // 
            this.rbManualInsert.AutoSize = true;
            this.rbManualInsert.Checked = true;
            this.rbManualInsert.Location = new System.Drawing.Point(16, 24);
            this.rbManualInsert.Name = "rbManualInsert";
            this.rbManualInsert.Size = new System.Drawing.Size(103, 17);
            this.rbManualInsert.TabIndex = 0;
            this.rbManualInsert.TabStop = true;
            this.rbManualInsert.Text = "Inserção manual";
            this.rbManualInsert.UseVisualStyleBackColor = true;
            this.rbManualInsert.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // rbFileInsert
            // 
            this.rbFileInsert.AutoSize = true;
            this.rbFileInsert.Location = new System.Drawing.Point(125, 24);
            this.rbFileInsert.Name = "rbFileInsert";
            this.rbFileInsert.Size = new System.Drawing.Size(128, 17);
            this.rbFileInsert.TabIndex = 1;
            this.rbFileInsert.Text = "A partir de um arquivo";
            this.rbFileInsert.UseVisualStyleBackColor = true;
            this.rbFileInsert.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // lbNProt
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            this.lbNProt.Appearance = appearance9;
            this.lbNProt.AutoSize = true;
            this.lbNProt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbNProt.Location = new System.Drawing.Point(16, 242);
            this.lbNProt.Name = "lbNProt";
            this.lbNProt.Size = new System.Drawing.Size(132, 14);
            this.lbNProt.TabIndex = 96;
            this.lbNProt.Text = "Protocolo de autorização:";
            // 
            // cmbState
            // 
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbState.Appearance = appearance10;
            this.cmbState.CheckedListSettings.CheckStateMember = "";
            this.cmbState.DataMember = "tbStates";
            this.cmbState.DataSource = this.ds;
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance11.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbState.DisplayLayout.Appearance = appearance11;
            this.cmbState.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 66;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 115;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmbState.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbState.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbState.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbState.DisplayLayout.GroupByBox.Appearance = appearance12;
            appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbState.DisplayLayout.GroupByBox.BandLabelAppearance = appearance13;
            this.cmbState.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance14.BackColor2 = System.Drawing.SystemColors.Control;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance14.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbState.DisplayLayout.GroupByBox.PromptAppearance = appearance14;
            this.cmbState.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbState.DisplayLayout.MaxRowScrollRegions = 1;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbState.DisplayLayout.Override.ActiveCellAppearance = appearance15;
            appearance16.BackColor = System.Drawing.SystemColors.Highlight;
            appearance16.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbState.DisplayLayout.Override.ActiveRowAppearance = appearance16;
            this.cmbState.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbState.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            this.cmbState.DisplayLayout.Override.CardAreaAppearance = appearance17;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            appearance18.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbState.DisplayLayout.Override.CellAppearance = appearance18;
            this.cmbState.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbState.DisplayLayout.Override.CellPadding = 0;
            appearance19.BackColor = System.Drawing.SystemColors.Control;
            appearance19.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance19.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance19.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbState.DisplayLayout.Override.GroupByRowAppearance = appearance19;
            appearance20.TextHAlignAsString = "Left";
            this.cmbState.DisplayLayout.Override.HeaderAppearance = appearance20;
            this.cmbState.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbState.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            appearance21.BorderColor = System.Drawing.Color.Silver;
            this.cmbState.DisplayLayout.Override.RowAppearance = appearance21;
            this.cmbState.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance22.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbState.DisplayLayout.Override.TemplateAddRowAppearance = appearance22;
            this.cmbState.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbState.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbState.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbState.DisplayMember = "Estado";
            this.cmbState.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbState.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbState.Location = new System.Drawing.Point(162, 183);
            this.cmbState.Name = "cmbState";
            this.cmbState.Size = new System.Drawing.Size(200, 22);
            this.cmbState.TabIndex = 10;
            this.cmbState.ValueMember = "cUF";
            this.cmbState.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ds
            // 
            this.ds.DataSetName = "ds";
            this.ds.Tables.AddRange(new System.Data.DataTable[] {
            this.tbStates});
            // 
            // tbStates
            // 
            this.tbStates.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn12,
            this.dataColumn13});
            this.tbStates.TableName = "tbStates";
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "cUF";
            this.dataColumn12.DataType = typeof(int);
            // 
            // dataColumn13
            // 
            this.dataColumn13.ColumnName = "Estado";
            // 
            // lbEmissionDate
            // 
            appearance23.BackColor = System.Drawing.Color.Transparent;
            this.lbEmissionDate.Appearance = appearance23;
            this.lbEmissionDate.AutoSize = true;
            this.lbEmissionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbEmissionDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbEmissionDate.Location = new System.Drawing.Point(16, 78);
            this.lbEmissionDate.Name = "lbEmissionDate";
            this.lbEmissionDate.Size = new System.Drawing.Size(92, 14);
            this.lbEmissionDate.TabIndex = 94;
            this.lbEmissionDate.Text = "Data de emissão:";
            // 
            // ultraLabel1
            // 
            appearance24.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel1.Appearance = appearance24;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel1.Location = new System.Drawing.Point(16, 106);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(99, 14);
            this.ultraLabel1.TabIndex = 92;
            this.ultraLabel1.Text = "CNPJ do emitente:";
            // 
            // lbDHRecbto
            // 
            appearance25.BackColor = System.Drawing.Color.Transparent;
            this.lbDHRecbto.Appearance = appearance25;
            this.lbDHRecbto.AutoSize = true;
            this.lbDHRecbto.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbDHRecbto.Location = new System.Drawing.Point(16, 214);
            this.lbDHRecbto.Name = "lbDHRecbto";
            this.lbDHRecbto.Size = new System.Drawing.Size(147, 14);
            this.lbDHRecbto.TabIndex = 89;
            this.lbDHRecbto.Text = "Data e hora do recebimento:";
            // 
            // lbNumber
            // 
            appearance26.BackColor = System.Drawing.Color.Transparent;
            this.lbNumber.Appearance = appearance26;
            this.lbNumber.AutoSize = true;
            this.lbNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbNumber.Location = new System.Drawing.Point(16, 160);
            this.lbNumber.Name = "lbNumber";
            this.lbNumber.Size = new System.Drawing.Size(81, 14);
            this.lbNumber.TabIndex = 88;
            this.lbNumber.Text = "Numeração de:";
            // 
            // lbNumberTo
            // 
            appearance27.BackColor = System.Drawing.Color.Transparent;
            this.lbNumberTo.Appearance = appearance27;
            this.lbNumberTo.AutoSize = true;
            this.lbNumberTo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbNumberTo.Location = new System.Drawing.Point(251, 160);
            this.lbNumberTo.Name = "lbNumberTo";
            this.lbNumberTo.Size = new System.Drawing.Size(23, 14);
            this.lbNumberTo.TabIndex = 87;
            this.lbNumberTo.Text = "até:";
            // 
            // lbSerie
            // 
            appearance28.BackColor = System.Drawing.Color.Transparent;
            this.lbSerie.Appearance = appearance28;
            this.lbSerie.AutoSize = true;
            this.lbSerie.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbSerie.Location = new System.Drawing.Point(16, 133);
            this.lbSerie.Name = "lbSerie";
            this.lbSerie.Size = new System.Drawing.Size(34, 14);
            this.lbSerie.TabIndex = 85;
            this.lbSerie.Text = "Série:";
            // 
            // ultraLabel12
            // 
            appearance29.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel12.Appearance = appearance29;
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel12.Location = new System.Drawing.Point(16, 188);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(43, 14);
            this.ultraLabel12.TabIndex = 86;
            this.ultraLabel12.Text = "Estado:";
            // 
            // txtFilePath
            // 
            appearance30.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance30.ForeColor = System.Drawing.Color.White;
            this.txtFilePath.Appearance = appearance30;
            this.txtFilePath.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFilePath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilePath.Location = new System.Drawing.Point(368, 46);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.Size = new System.Drawing.Size(300, 21);
            this.txtFilePath.TabIndex = 3;
            this.txtFilePath.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // lbError
            // 
            appearance31.FontData.BoldAsString = "False";
            appearance31.ForeColor = System.Drawing.Color.Red;
            this.lbError.Appearance = appearance31;
            this.lbError.AutoSize = true;
            this.lbError.Location = new System.Drawing.Point(100, 321);
            this.lbError.Name = "lbError";
            this.lbError.Size = new System.Drawing.Size(100, 14);
            this.lbError.TabIndex = 107;
            this.lbError.Text = "Erros encontrados:";
            this.lbError.Visible = false;
            // 
            // chkInsertStatistics
            // 
            this.chkInsertStatistics.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkInsertStatistics.Location = new System.Drawing.Point(223, 290);
            this.chkInsertStatistics.Name = "chkInsertStatistics";
            this.chkInsertStatistics.Size = new System.Drawing.Size(111, 20);
            this.chkInsertStatistics.TabIndex = 103;
            this.chkInsertStatistics.Text = "Inserir estatística";
            this.chkInsertStatistics.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // chkInsertNullifyStatus
            // 
            this.chkInsertNullifyStatus.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkInsertNullifyStatus.Location = new System.Drawing.Point(19, 290);
            this.chkInsertNullifyStatus.Name = "chkInsertNullifyStatus";
            this.chkInsertNullifyStatus.Size = new System.Drawing.Size(207, 20);
            this.chkInsertNullifyStatus.TabIndex = 102;
            this.chkInsertNullifyStatus.Text = "Inserir status inutilizado (e-Monitor)";
            this.chkInsertNullifyStatus.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.Controls.Add(this.prgBar);
            this.ultraGroupBox1.Location = new System.Drawing.Point(9, 347);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(758, 46);
            this.ultraGroupBox1.TabIndex = 106;
            this.ultraGroupBox1.Text = "Status do processamento";
            // 
            // prgBar
            // 
            this.prgBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.prgBar.Enabled = false;
            this.prgBar.Location = new System.Drawing.Point(6, 17);
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(746, 23);
            this.prgBar.TabIndex = 28;
            this.prgBar.Text = "[Formatted]";
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(19, 316);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(75, 23);
            this.btnProcess.TabIndex = 105;
            this.btnProcess.Text = "Processar";
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // chkIntegrate
            // 
            this.chkIntegrate.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrate.Location = new System.Drawing.Point(343, 290);
            this.chkIntegrate.Name = "chkIntegrate";
            this.chkIntegrate.Size = new System.Drawing.Size(122, 20);
            this.chkIntegrate.TabIndex = 104;
            this.chkIntegrate.Text = "Integrar com ERP";
            this.chkIntegrate.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Arquivos texto  (*.txt)|*.txt";
            this.openFileDialog.Title = "Selecionar arquivo de registro de inutilizações";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbNFe);
            this.panel1.Location = new System.Drawing.Point(162, 47);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(99, 23);
            this.panel1.TabIndex = 108;
            // 
            // rbNFe
            // 
            this.rbNFe.AutoSize = true;
            this.rbNFe.Checked = true;
            this.rbNFe.Location = new System.Drawing.Point(3, 4);
            this.rbNFe.Name = "rbNFe";
            this.rbNFe.Size = new System.Drawing.Size(45, 17);
            this.rbNFe.TabIndex = 104;
            this.rbNFe.TabStop = true;
            this.rbNFe.Text = "NFe";
            this.rbNFe.UseVisualStyleBackColor = true;
            // 
            // lblDocumentKind
            // 
            appearance32.BackColor = System.Drawing.Color.Transparent;
            this.lblDocumentKind.Appearance = appearance32;
            this.lblDocumentKind.AutoSize = true;
            this.lblDocumentKind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblDocumentKind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDocumentKind.Location = new System.Drawing.Point(16, 53);
            this.lblDocumentKind.Name = "lblDocumentKind";
            this.lblDocumentKind.Size = new System.Drawing.Size(104, 14);
            this.lblDocumentKind.TabIndex = 107;
            this.lblDocumentKind.Text = "Tipo de documento:";
            // 
            // NullifyToolControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbError);
            this.Controls.Add(this.chkInsertStatistics);
            this.Controls.Add(this.chkInsertNullifyStatus);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.btnProcess);
            this.Controls.Add(this.chkIntegrate);
            this.Controls.Add(this.groupInut);
            this.Name = "NullifyToolControl";
            this.Size = new System.Drawing.Size(764, 402);
            ((System.ComponentModel.ISupportInitialize)(this.groupInut)).EndInit();
            this.groupInut.ResumeLayout(false);
            this.groupInut.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNProt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDHRecbto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStartNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSerie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCNPJ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmissionDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsertStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsertNullifyStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrate)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox groupInut;
        private Infragistics.Win.Misc.UltraButton btnSearchFile;
        private Infragistics.Win.Misc.UltraButton btnValidateFile;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtNProt;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo cmbDHRecbto;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtEndNumber;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtStartNumber;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtSerie;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCNPJ;
        private Infragistics.Win.Misc.UltraLabel lbSelectFile;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo cmbEmissionDate;
        private System.Windows.Forms.RadioButton rbManualInsert;
        private System.Windows.Forms.RadioButton rbFileInsert;
        private Infragistics.Win.Misc.UltraLabel lbNProt;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbState;
        private Infragistics.Win.Misc.UltraLabel lbEmissionDate;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel lbDHRecbto;
        private Infragistics.Win.Misc.UltraLabel lbNumber;
        private Infragistics.Win.Misc.UltraLabel lbNumberTo;
        private Infragistics.Win.Misc.UltraLabel lbSerie;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilePath;
        private Infragistics.Win.Misc.UltraLabel lbError;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkInsertStatistics;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkInsertNullifyStatus;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar prgBar;
        private Infragistics.Win.Misc.UltraButton btnProcess;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIntegrate;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarLook1;
        private System.Data.DataSet ds;
        private System.Data.DataTable tbStates;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbNFe;
        private Infragistics.Win.Misc.UltraLabel lblDocumentKind;
    }
}
