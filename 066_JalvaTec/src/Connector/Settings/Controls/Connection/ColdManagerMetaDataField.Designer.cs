namespace JalvaTec.Connector.Settings.Controls.Connection
{
    partial class ColdManagerMetaDataField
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
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem14 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem15 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem16 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem17 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem18 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem19 = new Infragistics.Win.ValueListItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColdManagerMetaDataField));
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtfield = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.gbconfiguracoescampo = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnClearRegex = new System.Windows.Forms.Button();
            this.txtRegex = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
            this.txtDBFormat = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.txtInputFormat = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.rbRestrict = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.rbIdentifier = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.rbvisible = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.cbtype = new System.Windows.Forms.ComboBox();
            this.txtsize = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.rbrequired = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.txtdescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtdecimal = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtdatabaseName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.gbRange = new Infragistics.Win.Misc.UltraGroupBox();
            this.rbRangeTemplateoperationfield = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.txtRangeTemplatemiddlelabel = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.gbtipocampo = new Infragistics.Win.Misc.UltraGroupBox();
            this.cbSearchType = new System.Windows.Forms.ComboBox();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.gbopcoes = new Infragistics.Win.Misc.UltraGroupBox();
            this.lbcombonomes = new System.Windows.Forms.CheckedListBox();
            this.rbsorted = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.rbreadonly = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.btndel = new Infragistics.Win.Misc.UltraButton();
            this.btnadd = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtnome = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtvisualtemplatesize = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.txtvisualtemplateprimarylabel = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.rbtipocampo = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.rbdatasearch = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtfield)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbconfiguracoescampo)).BeginInit();
            this.gbconfiguracoescampo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDBFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbRestrict)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbIdentifier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbvisible)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtsize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbrequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdecimal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdatabaseName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbRange)).BeginInit();
            this.gbRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbRangeTemplateoperationfield)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTemplatemiddlelabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbtipocampo)).BeginInit();
            this.gbtipocampo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbopcoes)).BeginInit();
            this.gbopcoes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbsorted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbreadonly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtnome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtvisualtemplatesize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtvisualtemplateprimarylabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtipocampo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbdatasearch)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(257, 635);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 23;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(343, 635);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 22;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            this.ultraGroupBox1.Controls.Add(this.txtfield);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Location = new System.Drawing.Point(7, 12);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(415, 60);
            this.ultraGroupBox1.TabIndex = 999;
            this.ultraGroupBox1.Text = "Dados";
            // 
            // txtfield
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            appearance1.TextHAlignAsString = "Right";
            appearance1.TextVAlignAsString = "Middle";
            this.txtfield.Appearance = appearance1;
            this.txtfield.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtfield.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtfield.Enabled = false;
            this.txtfield.Location = new System.Drawing.Point(70, 26);
            this.txtfield.Name = "txtfield";
            this.txtfield.ReadOnly = true;
            this.txtfield.Size = new System.Drawing.Size(254, 21);
            this.txtfield.TabIndex = 999;
            this.txtfield.TabStop = false;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(20, 29);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(44, 14);
            this.ultraLabel2.TabIndex = 37;
            this.ultraLabel2.Text = "Campo:";
            // 
            // gbconfiguracoescampo
            // 
            this.gbconfiguracoescampo.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            this.gbconfiguracoescampo.Controls.Add(this.btnClearRegex);
            this.gbconfiguracoescampo.Controls.Add(this.txtRegex);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel21);
            this.gbconfiguracoescampo.Controls.Add(this.txtDBFormat);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel19);
            this.gbconfiguracoescampo.Controls.Add(this.txtInputFormat);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel18);
            this.gbconfiguracoescampo.Controls.Add(this.rbRestrict);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel17);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel6);
            this.gbconfiguracoescampo.Controls.Add(this.rbIdentifier);
            this.gbconfiguracoescampo.Controls.Add(this.rbvisible);
            this.gbconfiguracoescampo.Controls.Add(this.cbtype);
            this.gbconfiguracoescampo.Controls.Add(this.txtsize);
            this.gbconfiguracoescampo.Controls.Add(this.rbrequired);
            this.gbconfiguracoescampo.Controls.Add(this.txtdescription);
            this.gbconfiguracoescampo.Controls.Add(this.txtdecimal);
            this.gbconfiguracoescampo.Controls.Add(this.txtdatabaseName);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel10);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel9);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel8);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel7);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel5);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel4);
            this.gbconfiguracoescampo.Controls.Add(this.ultraLabel3);
            this.gbconfiguracoescampo.Location = new System.Drawing.Point(7, 130);
            this.gbconfiguracoescampo.Name = "gbconfiguracoescampo";
            this.gbconfiguracoescampo.Size = new System.Drawing.Size(415, 243);
            this.gbconfiguracoescampo.TabIndex = 3;
            this.gbconfiguracoescampo.Text = "Configurações campo";
            // 
            // btnClearRegex
            // 
            this.btnClearRegex.Location = new System.Drawing.Point(353, 156);
            this.btnClearRegex.Name = "btnClearRegex";
            this.btnClearRegex.Size = new System.Drawing.Size(47, 23);
            this.btnClearRegex.TabIndex = 59;
            this.btnClearRegex.Text = "Limpar";
            this.btnClearRegex.UseVisualStyleBackColor = true;
            this.btnClearRegex.Click += new System.EventHandler(this.btnClearRegex_Click);
            // 
            // txtRegex
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColor = System.Drawing.Color.White;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            this.txtRegex.Appearance = appearance2;
            this.txtRegex.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtRegex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRegex.Location = new System.Drawing.Point(135, 157);
            this.txtRegex.Name = "txtRegex";
            this.txtRegex.ReadOnly = true;
            this.txtRegex.Size = new System.Drawing.Size(212, 21);
            this.txtRegex.TabIndex = 57;
            this.txtRegex.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtRegex.Enter += new System.EventHandler(this.txtRegex_Enter);
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.AutoSize = true;
            this.ultraLabel21.Location = new System.Drawing.Point(6, 161);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(99, 14);
            this.ultraLabel21.TabIndex = 58;
            this.ultraLabel21.Text = "Expressão regular:";
            // 
            // txtDBFormat
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDBFormat.Appearance = appearance3;
            this.txtDBFormat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDBFormat.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDBFormat.Enabled = false;
            this.txtDBFormat.Location = new System.Drawing.Point(312, 130);
            this.txtDBFormat.Name = "txtDBFormat";
            this.txtDBFormat.Size = new System.Drawing.Size(88, 21);
            this.txtDBFormat.TabIndex = 10;
            this.txtDBFormat.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(233, 133);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(83, 14);
            this.ultraLabel19.TabIndex = 56;
            this.ultraLabel19.Text = "Formato banco:";
            // 
            // txtInputFormat
            // 
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtInputFormat.Appearance = appearance4;
            this.txtInputFormat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtInputFormat.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInputFormat.Enabled = false;
            this.txtInputFormat.Location = new System.Drawing.Point(135, 130);
            this.txtInputFormat.Name = "txtInputFormat";
            this.txtInputFormat.Size = new System.Drawing.Size(86, 21);
            this.txtInputFormat.TabIndex = 9;
            this.txtInputFormat.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel18
            // 
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel18.Location = new System.Drawing.Point(5, 131);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(107, 14);
            this.ultraLabel18.TabIndex = 54;
            this.ultraLabel18.Text = "Formato de entrada:";
            // 
            // rbRestrict
            // 
            this.rbRestrict.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbRestrict.CheckedIndex = 1;
            valueListItem1.DataValue = true;
            valueListItem1.DisplayText = "Sim";
            valueListItem2.DataValue = false;
            valueListItem2.DisplayText = "Não";
            this.rbRestrict.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.rbRestrict.ItemSpacingHorizontal = 5;
            this.rbRestrict.ItemSpacingVertical = 5;
            this.rbRestrict.Location = new System.Drawing.Point(293, 215);
            this.rbRestrict.Name = "rbRestrict";
            this.rbRestrict.Size = new System.Drawing.Size(89, 18);
            this.rbRestrict.TabIndex = 14;
            this.rbRestrict.Text = "Não";
            this.rbRestrict.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(220, 217);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel17.TabIndex = 51;
            this.ultraLabel17.Text = "Restritivo:";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(218, 193);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(69, 14);
            this.ultraLabel6.TabIndex = 50;
            this.ultraLabel6.Text = "Identificador:";
            // 
            // rbIdentifier
            // 
            this.rbIdentifier.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbIdentifier.CheckedIndex = 1;
            valueListItem3.DataValue = true;
            valueListItem3.DisplayText = "Sim";
            valueListItem4.DataValue = false;
            valueListItem4.DisplayText = "Não";
            this.rbIdentifier.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3,
            valueListItem4});
            this.rbIdentifier.ItemSpacingHorizontal = 5;
            this.rbIdentifier.ItemSpacingVertical = 5;
            this.rbIdentifier.Location = new System.Drawing.Point(293, 191);
            this.rbIdentifier.Name = "rbIdentifier";
            this.rbIdentifier.Size = new System.Drawing.Size(89, 18);
            this.rbIdentifier.TabIndex = 12;
            this.rbIdentifier.Text = "Não";
            this.rbIdentifier.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbvisible
            // 
            this.rbvisible.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbvisible.CheckedIndex = 0;
            valueListItem5.DataValue = true;
            valueListItem5.DisplayText = "Sim";
            valueListItem6.DataValue = false;
            valueListItem6.DisplayText = "Não";
            this.rbvisible.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem5,
            valueListItem6});
            this.rbvisible.ItemSpacingHorizontal = 5;
            this.rbvisible.ItemSpacingVertical = 5;
            this.rbvisible.Location = new System.Drawing.Point(81, 213);
            this.rbvisible.Name = "rbvisible";
            this.rbvisible.Size = new System.Drawing.Size(120, 18);
            this.rbvisible.TabIndex = 13;
            this.rbvisible.Text = "Sim";
            this.rbvisible.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbtype
            // 
            this.cbtype.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cbtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbtype.FormattingEnabled = true;
            this.cbtype.Location = new System.Drawing.Point(135, 76);
            this.cbtype.Name = "cbtype";
            this.cbtype.Size = new System.Drawing.Size(265, 21);
            this.cbtype.TabIndex = 6;
            this.cbtype.SelectedValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtsize
            // 
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtsize.Appearance = appearance5;
            this.txtsize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtsize.Location = new System.Drawing.Point(135, 103);
            this.txtsize.Name = "txtsize";
            this.txtsize.PromptChar = ' ';
            this.txtsize.Size = new System.Drawing.Size(84, 21);
            this.txtsize.TabIndex = 7;
            this.txtsize.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbrequired
            // 
            this.rbrequired.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbrequired.CheckedIndex = 0;
            valueListItem7.DataValue = true;
            valueListItem7.DisplayText = "Sim";
            valueListItem8.DataValue = false;
            valueListItem8.DisplayText = "Não";
            this.rbrequired.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7,
            valueListItem8});
            this.rbrequired.ItemSpacingHorizontal = 5;
            this.rbrequired.ItemSpacingVertical = 5;
            this.rbrequired.Location = new System.Drawing.Point(81, 189);
            this.rbrequired.Name = "rbrequired";
            this.rbrequired.Size = new System.Drawing.Size(120, 18);
            this.rbrequired.TabIndex = 11;
            this.rbrequired.Text = "Sim";
            this.rbrequired.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtdescription
            // 
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtdescription.Appearance = appearance6;
            this.txtdescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtdescription.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtdescription.Location = new System.Drawing.Point(135, 22);
            this.txtdescription.Name = "txtdescription";
            this.txtdescription.Size = new System.Drawing.Size(265, 21);
            this.txtdescription.TabIndex = 4;
            this.txtdescription.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtdecimal
            // 
            appearance7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtdecimal.Appearance = appearance7;
            this.txtdecimal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtdecimal.Enabled = false;
            this.txtdecimal.Location = new System.Drawing.Point(312, 103);
            this.txtdecimal.MaxValue = 99;
            this.txtdecimal.MinValue = -99;
            this.txtdecimal.Name = "txtdecimal";
            this.txtdecimal.PromptChar = ' ';
            this.txtdecimal.Size = new System.Drawing.Size(88, 21);
            this.txtdecimal.TabIndex = 8;
            this.txtdecimal.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtdatabaseName
            // 
            appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtdatabaseName.Appearance = appearance8;
            this.txtdatabaseName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtdatabaseName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtdatabaseName.Location = new System.Drawing.Point(135, 49);
            this.txtdatabaseName.Name = "txtdatabaseName";
            this.txtdatabaseName.Size = new System.Drawing.Size(265, 21);
            this.txtdatabaseName.TabIndex = 5;
            this.txtdatabaseName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(8, 215);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(40, 14);
            this.ultraLabel10.TabIndex = 48;
            this.ultraLabel10.Text = "Visível:";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(6, 79);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(29, 14);
            this.ultraLabel9.TabIndex = 47;
            this.ultraLabel9.Text = "Tipo:";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(5, 104);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel8.TabIndex = 46;
            this.ultraLabel8.Text = "Tamanho:";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(7, 191);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(60, 14);
            this.ultraLabel7.TabIndex = 45;
            this.ultraLabel7.Text = "Requerido:";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(4, 25);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(58, 14);
            this.ultraLabel5.TabIndex = 43;
            this.ultraLabel5.Text = "Descrição:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(233, 107);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(48, 14);
            this.ultraLabel4.TabIndex = 42;
            this.ultraLabel4.Text = "Decimal:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(4, 52);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(135, 14);
            this.ultraLabel3.TabIndex = 41;
            this.ultraLabel3.Text = "Campo (banco de dados):";
            // 
            // gbRange
            // 
            this.gbRange.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            this.gbRange.Controls.Add(this.rbRangeTemplateoperationfield);
            this.gbRange.Controls.Add(this.txtRangeTemplatemiddlelabel);
            this.gbRange.Controls.Add(this.ultraLabel13);
            this.gbRange.Controls.Add(this.ultraLabel14);
            this.gbRange.Location = new System.Drawing.Point(7, 507);
            this.gbRange.Name = "gbRange";
            this.gbRange.Size = new System.Drawing.Size(415, 110);
            this.gbRange.TabIndex = 17;
            this.gbRange.Text = "Faixa de valores";
            this.gbRange.Visible = false;
            // 
            // rbRangeTemplateoperationfield
            // 
            this.rbRangeTemplateoperationfield.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbRangeTemplateoperationfield.CheckedIndex = 0;
            valueListItem9.DataValue = true;
            valueListItem9.DisplayText = "Sim";
            valueListItem10.DataValue = false;
            valueListItem10.DisplayText = "Não";
            this.rbRangeTemplateoperationfield.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem9,
            valueListItem10});
            this.rbRangeTemplateoperationfield.ItemSpacingHorizontal = 5;
            this.rbRangeTemplateoperationfield.ItemSpacingVertical = 5;
            this.rbRangeTemplateoperationfield.Location = new System.Drawing.Point(101, 58);
            this.rbRangeTemplateoperationfield.Name = "rbRangeTemplateoperationfield";
            this.rbRangeTemplateoperationfield.Size = new System.Drawing.Size(120, 18);
            this.rbRangeTemplateoperationfield.TabIndex = 19;
            this.rbRangeTemplateoperationfield.Text = "Sim";
            this.rbRangeTemplateoperationfield.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtRangeTemplatemiddlelabel
            // 
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtRangeTemplatemiddlelabel.Appearance = appearance9;
            this.txtRangeTemplatemiddlelabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtRangeTemplatemiddlelabel.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRangeTemplatemiddlelabel.Location = new System.Drawing.Point(101, 31);
            this.txtRangeTemplatemiddlelabel.Name = "txtRangeTemplatemiddlelabel";
            this.txtRangeTemplatemiddlelabel.Size = new System.Drawing.Size(187, 21);
            this.txtRangeTemplatemiddlelabel.TabIndex = 18;
            this.txtRangeTemplatemiddlelabel.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(14, 34);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(71, 14);
            this.ultraLabel13.TabIndex = 54;
            this.ultraLabel13.Text = "Campo meio:";
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(14, 60);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(57, 14);
            this.ultraLabel14.TabIndex = 58;
            this.ultraLabel14.Text = "Operação:";
            // 
            // gbtipocampo
            // 
            this.gbtipocampo.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            this.gbtipocampo.Controls.Add(this.cbSearchType);
            this.gbtipocampo.Controls.Add(this.ultraLabel20);
            this.gbtipocampo.Controls.Add(this.ultraLabel12);
            this.gbtipocampo.Controls.Add(this.gbopcoes);
            this.gbtipocampo.Controls.Add(this.txtvisualtemplatesize);
            this.gbtipocampo.Controls.Add(this.ultraLabel11);
            this.gbtipocampo.Controls.Add(this.txtvisualtemplateprimarylabel);
            this.gbtipocampo.Controls.Add(this.rbtipocampo);
            this.gbtipocampo.Location = new System.Drawing.Point(7, 379);
            this.gbtipocampo.Name = "gbtipocampo";
            this.gbtipocampo.Size = new System.Drawing.Size(415, 245);
            this.gbtipocampo.TabIndex = 13;
            this.gbtipocampo.Text = "Tipo do campo";
            // 
            // cbSearchType
            // 
            this.cbSearchType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cbSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSearchType.Enabled = false;
            this.cbSearchType.FormattingEnabled = true;
            this.cbSearchType.Items.AddRange(new object[] {
            "Exata",
            "Iniciando com",
            "Contém"});
            this.cbSearchType.Location = new System.Drawing.Point(206, 78);
            this.cbSearchType.Name = "cbSearchType";
            this.cbSearchType.Size = new System.Drawing.Size(194, 21);
            this.cbSearchType.TabIndex = 57;
            this.cbSearchType.SelectedValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel20
            // 
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel20.Location = new System.Drawing.Point(115, 81);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel20.TabIndex = 58;
            this.ultraLabel20.Text = "Tipo de pesquisa:";
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(115, 55);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel12.TabIndex = 52;
            this.ultraLabel12.Text = "Tamanho:";
            // 
            // gbopcoes
            // 
            this.gbopcoes.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            this.gbopcoes.Controls.Add(this.lbcombonomes);
            this.gbopcoes.Controls.Add(this.rbsorted);
            this.gbopcoes.Controls.Add(this.ultraLabel16);
            this.gbopcoes.Controls.Add(this.ultraLabel15);
            this.gbopcoes.Controls.Add(this.rbreadonly);
            this.gbopcoes.Controls.Add(this.btndel);
            this.gbopcoes.Controls.Add(this.btnadd);
            this.gbopcoes.Controls.Add(this.ultraLabel1);
            this.gbopcoes.Controls.Add(this.txtnome);
            this.gbopcoes.Location = new System.Drawing.Point(0, 100);
            this.gbopcoes.Name = "gbopcoes";
            this.gbopcoes.Size = new System.Drawing.Size(415, 150);
            this.gbopcoes.TabIndex = 3;
            this.gbopcoes.Text = "Opções";
            this.gbopcoes.Visible = false;
            // 
            // lbcombonomes
            // 
            this.lbcombonomes.CheckOnClick = true;
            this.lbcombonomes.FormattingEnabled = true;
            this.lbcombonomes.Location = new System.Drawing.Point(52, 48);
            this.lbcombonomes.Name = "lbcombonomes";
            this.lbcombonomes.Size = new System.Drawing.Size(183, 64);
            this.lbcombonomes.TabIndex = 49;
            this.lbcombonomes.SelectedIndexChanged += new System.EventHandler(this.lbcombonomes_SelectedIndexChanged);
            this.lbcombonomes.Validated += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbsorted
            // 
            this.rbsorted.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbsorted.CheckedIndex = 0;
            valueListItem11.DataValue = true;
            valueListItem11.DisplayText = "Sim";
            valueListItem12.DataValue = false;
            valueListItem12.DisplayText = "Não";
            this.rbsorted.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem11,
            valueListItem12});
            this.rbsorted.Location = new System.Drawing.Point(253, 82);
            this.rbsorted.Name = "rbsorted";
            this.rbsorted.Size = new System.Drawing.Size(87, 17);
            this.rbsorted.TabIndex = 19;
            this.rbsorted.Text = "Sim";
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(253, 62);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(43, 14);
            this.ultraLabel16.TabIndex = 43;
            this.ultraLabel16.Text = "Sortido:";
            // 
            // ultraLabel15
            // 
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(253, 22);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(87, 14);
            this.ultraLabel15.TabIndex = 42;
            this.ultraLabel15.Text = "Somente leitura:";
            // 
            // rbreadonly
            // 
            this.rbreadonly.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbreadonly.CheckedIndex = 0;
            valueListItem13.DataValue = true;
            valueListItem13.DisplayText = "Sim";
            valueListItem14.DataValue = false;
            valueListItem14.DisplayText = "Não";
            this.rbreadonly.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem13,
            valueListItem14});
            this.rbreadonly.Location = new System.Drawing.Point(253, 42);
            this.rbreadonly.Name = "rbreadonly";
            this.rbreadonly.Size = new System.Drawing.Size(87, 17);
            this.rbreadonly.TabIndex = 18;
            this.rbreadonly.Text = "Sim";
            // 
            // btndel
            // 
            this.btndel.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btndel.Location = new System.Drawing.Point(160, 122);
            this.btndel.Name = "btndel";
            this.btndel.Size = new System.Drawing.Size(75, 23);
            this.btndel.TabIndex = 21;
            this.btndel.Text = "Apagar";
            this.btndel.UseAppStyling = false;
            this.btndel.Click += new System.EventHandler(this.btndel_Click);
            // 
            // btnadd
            // 
            this.btnadd.Location = new System.Drawing.Point(52, 122);
            this.btnadd.Name = "btnadd";
            this.btnadd.Size = new System.Drawing.Size(75, 23);
            this.btnadd.TabIndex = 20;
            this.btnadd.Text = "Adicionar";
            this.btnadd.Click += new System.EventHandler(this.btnadd_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(8, 24);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel1.TabIndex = 40;
            this.ultraLabel1.Text = "Nome:";
            // 
            // txtnome
            // 
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtnome.Appearance = appearance10;
            this.txtnome.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtnome.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtnome.Location = new System.Drawing.Point(52, 21);
            this.txtnome.Name = "txtnome";
            this.txtnome.Size = new System.Drawing.Size(183, 21);
            this.txtnome.TabIndex = 14;
            // 
            // txtvisualtemplatesize
            // 
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtvisualtemplatesize.Appearance = appearance11;
            this.txtvisualtemplatesize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtvisualtemplatesize.Location = new System.Drawing.Point(206, 51);
            this.txtvisualtemplatesize.Name = "txtvisualtemplatesize";
            this.txtvisualtemplatesize.PromptChar = ' ';
            this.txtvisualtemplatesize.Size = new System.Drawing.Size(100, 21);
            this.txtvisualtemplatesize.TabIndex = 17;
            this.txtvisualtemplatesize.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(115, 27);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel11.TabIndex = 41;
            this.ultraLabel11.Text = "Nome:";
            // 
            // txtvisualtemplateprimarylabel
            // 
            appearance12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtvisualtemplateprimarylabel.Appearance = appearance12;
            this.txtvisualtemplateprimarylabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtvisualtemplateprimarylabel.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtvisualtemplateprimarylabel.Location = new System.Drawing.Point(206, 22);
            this.txtvisualtemplateprimarylabel.Name = "txtvisualtemplateprimarylabel";
            this.txtvisualtemplateprimarylabel.Size = new System.Drawing.Size(194, 21);
            this.txtvisualtemplateprimarylabel.TabIndex = 16;
            this.txtvisualtemplateprimarylabel.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbtipocampo
            // 
            this.rbtipocampo.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbtipocampo.CheckedIndex = 0;
            valueListItem15.DataValue = "string";
            valueListItem15.DisplayText = "Texto";
            valueListItem16.DataValue = "range";
            valueListItem16.DisplayText = "Faixa valores";
            valueListItem17.DataValue = "combo";
            valueListItem17.DisplayText = "Seleção";
            this.rbtipocampo.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem15,
            valueListItem16,
            valueListItem17});
            this.rbtipocampo.ItemSpacingVertical = 3;
            this.rbtipocampo.Location = new System.Drawing.Point(18, 24);
            this.rbtipocampo.Name = "rbtipocampo";
            this.rbtipocampo.Size = new System.Drawing.Size(91, 55);
            this.rbtipocampo.TabIndex = 15;
            this.rbtipocampo.Text = "Texto";
            this.rbtipocampo.ValueChanged += new System.EventHandler(this.rbtipocampo_ValueChanged);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            this.ultraGroupBox2.Controls.Add(this.rbdatasearch);
            this.ultraGroupBox2.Location = new System.Drawing.Point(7, 74);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(415, 50);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Tipo";
            // 
            // rbdatasearch
            // 
            this.rbdatasearch.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbdatasearch.CheckedIndex = 1;
            valueListItem18.DataValue = true;
            valueListItem18.DisplayText = "Consulta";
            valueListItem19.DataValue = false;
            valueListItem19.DisplayText = "Dado";
            this.rbdatasearch.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem18,
            valueListItem19});
            this.rbdatasearch.ItemSpacingHorizontal = 30;
            this.rbdatasearch.ItemSpacingVertical = 5;
            this.rbdatasearch.Location = new System.Drawing.Point(7, 29);
            this.rbdatasearch.Name = "rbdatasearch";
            this.rbdatasearch.Size = new System.Drawing.Size(177, 20);
            this.rbdatasearch.TabIndex = 2;
            this.rbdatasearch.Text = "Dado";
            this.rbdatasearch.ValueChanged += new System.EventHandler(this.rbdatasearch_ValueChanged);
            // 
            // ColdManagerMetaDataField
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 668);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gbRange);
            this.Controls.Add(this.gbconfiguracoescampo);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbtipocampo);
            this.Controls.Add(this.ultraGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColdManagerMetaDataField";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuração de campo do Metadata";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColdManagerMetaDataField_FormClosing);
            this.Load += new System.EventHandler(this.ColdManagerMetaDataField_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtfield)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbconfiguracoescampo)).EndInit();
            this.gbconfiguracoescampo.ResumeLayout(false);
            this.gbconfiguracoescampo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDBFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbRestrict)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbIdentifier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbvisible)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtsize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbrequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdecimal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdatabaseName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbRange)).EndInit();
            this.gbRange.ResumeLayout(false);
            this.gbRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbRangeTemplateoperationfield)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTemplatemiddlelabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbtipocampo)).EndInit();
            this.gbtipocampo.ResumeLayout(false);
            this.gbtipocampo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbopcoes)).EndInit();
            this.gbopcoes.ResumeLayout(false);
            this.gbopcoes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbsorted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbreadonly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtnome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtvisualtemplatesize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtvisualtemplateprimarylabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtipocampo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbdatasearch)).EndInit();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtfield;
        private Infragistics.Win.Misc.UltraGroupBox gbtipocampo;
        private Infragistics.Win.Misc.UltraGroupBox gbopcoes;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtnome;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbtipocampo;
        private Infragistics.Win.Misc.UltraButton btndel;
        private Infragistics.Win.Misc.UltraButton btnadd;
        private Infragistics.Win.Misc.UltraGroupBox gbconfiguracoescampo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtdecimal;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtdatabaseName;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtsize;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbrequired;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtdescription;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbvisible;
        private System.Windows.Forms.ComboBox cbtype;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtvisualtemplateprimarylabel;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtvisualtemplatesize;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRangeTemplatemiddlelabel;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbRangeTemplateoperationfield;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbsorted;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbreadonly;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbdatasearch;
        private Infragistics.Win.Misc.UltraGroupBox gbRange;
        private System.Windows.Forms.CheckedListBox lbcombonomes;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbIdentifier;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbRestrict;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInputFormat;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDBFormat;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private System.Windows.Forms.ComboBox cbSearchType;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRegex;
        private Infragistics.Win.Misc.UltraLabel ultraLabel21;
        private System.Windows.Forms.Button btnClearRegex;
    }
}
