using JalvaTec.eForms.Connector.Settings.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    partial class CTeJobDialog
    {
        private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeJobDialog));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            ultraTab2.ActiveAppearance = appearance15;
            ultraTab2.TabPage = this.ultraTabPageControl1;
            ultraTab2.Text = "Conexões";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab20 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            ultraTab20.TabPage = this.ultraTabPageControl15;
            ultraTab20.Text = "Integração";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            appearance16.BackColor = System.Drawing.SystemColors.Control;
            ultraTab3.ActiveAppearance = appearance16;
            ultraTab3.TabPage = this.ultraTabPageControl2;
            ultraTab3.Text = "Formulários";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            appearance17.BackColor = System.Drawing.SystemColors.Control;
            ultraTab4.ActiveAppearance = appearance17;
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "Formulários CT-e";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            appearance21.BackColor = System.Drawing.Color.White;
            ultraTab8.ActiveAppearance = appearance21;
            ultraTab8.TabPage = this.ultraTabPageControl8;
            ultraTab8.Text = "Impressão";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            appearance19.BackColor = System.Drawing.SystemColors.Control;
            ultraTab6.ActiveAppearance = appearance19;
            ultraTab6.Key = "3";
            ultraTab6.TabPage = this.ultraTabPageControl3;
            ultraTab6.Text = "Campos automáticos";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab21 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            appearance22.BackColor = System.Drawing.SystemColors.Control;
            ultraTab21.ActiveAppearance = appearance22;
            ultraTab21.Key = "5";
            ultraTab21.TabPage = this.ultraTabPageControl5;
            ultraTab21.Text = "E-mail B2B";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab13 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            appearance27.BackColor = System.Drawing.SystemColors.Control;
            ultraTab13.ActiveAppearance = appearance27;
            ultraTab13.TabPage = this.ultraTabPageControl14;
            ultraTab13.Text = "Dados Adicionais Automáticos";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab12 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            appearance26.BackColor = System.Drawing.SystemColors.Control;
            ultraTab12.ActiveAppearance = appearance26;
            ultraTab12.TabPage = this.ultraTabPageControl6;
            ultraTab12.Text = "Automatização - Envio";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab11 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            appearance25.BackColor = System.Drawing.SystemColors.Control;
            ultraTab11.ActiveAppearance = appearance25;
            ultraTab11.TabPage = this.ultraTabPageControl9;
            ultraTab11.Text = "Automatização - Retorno";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            appearance14.BackColor = System.Drawing.SystemColors.Control;
            ultraTab1.ActiveAppearance = appearance14;
            ultraTab1.TabPage = this.ultraTabPageControl10;
            ultraTab1.Text = "Automatização - Geral";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            appearance20.BackColor = System.Drawing.SystemColors.Control;
            ultraTab7.ActiveAppearance = appearance20;
            ultraTab7.TabPage = this.ultraTabPageControl7;
            ultraTab7.Text = "Conversão";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab10 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            appearance24.BackColor = System.Drawing.SystemColors.Control;
            ultraTab10.ActiveAppearance = appearance24;
            ultraTab10.TabPage = this.ultraTabPageControl11;
            ultraTab10.Text = "Eventos";
            ultraTab10.Visible = false;
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab14 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            appearance28.BackColor = System.Drawing.SystemColors.Control;
            ultraTab14.ActiveAppearance = appearance28;
            ultraTab14.TabPage = this.ultraTabPageControl12;
            ultraTab14.Text = "AD-e";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab16 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            appearance30.BackColor = System.Drawing.SystemColors.Control;
            ultraTab16.ActiveAppearance = appearance30;
            ultraTab16.TabPage = this.ultraTabPageControl13;
            ultraTab16.Text = "Retrocompatibilidade";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            ultraTab5.TabPage = this.ultraTabPageControl16;
            ultraTab5.Text = "Usuários";
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab16418 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            ultraTab16418.TabPage = this.ultraTabPageControl17;
            ultraTab16418.Text = "TORRELIO Space";

            this.tabCtrlJob.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2,
            ultraTab20,
            ultraTab3,
            ultraTab4,
            ultraTab8,
            ultraTab6,
            ultraTab21,
            ultraTab13,
            ultraTab12,
            ultraTab11,
            ultraTab1,
            ultraTab7,
            ultraTab10,
            ultraTab14,
            ultraTab16,
            ultraTab5,
            ultraTab16418});

            this.tabCtrlJob.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabCtrlJob_SelectedTabChanged);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "Adicionar formulário";
            this.toolStripButton3.ToolTipText = "Adicionar";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton4.Text = "Remover formulário";
            this.toolStripButton4.ToolTipText = "Remover";
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dtFormularys,
            this.dtFormularysDetails});
            // 
            // dtFormularys
            // 
            this.dtFormularys.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8});
            this.dtFormularys.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "id"}, false)});
            this.dtFormularys.TableName = "dtFormularys";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "id";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Caminho do formulário";
            this.dataColumn6.ColumnName = "filepath";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Caminho do formulário pai";
            this.dataColumn7.ColumnName = "filepathparent";
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "Index";
            this.dataColumn8.ColumnName = "selectedIndex";
            // 
            // dtFormularysDetails
            // 
            this.dtFormularysDetails.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11});
            this.dtFormularysDetails.TableName = "dtFormularysDetails";
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Id";
            this.dataColumn9.ColumnName = "id";
            // 
            // dataColumn10
            // 
            this.dataColumn10.Caption = "Campo";
            this.dataColumn10.ColumnName = "field";
            // 
            // dataColumn11
            // 
            this.dataColumn11.Caption = "Valor";
            this.dataColumn11.ColumnName = "value";
            // 
            // btnFindIntegration
            // 
            this.btnFindIntegration.Location = new System.Drawing.Point(513, 105);
            this.btnFindIntegration.Name = "btnFindIntegration";
            this.btnFindIntegration.Size = new System.Drawing.Size(24, 21);
            this.btnFindIntegration.TabIndex = 9;
            this.btnFindIntegration.Text = "...";
            this.btnFindIntegration.Click += new System.EventHandler(this.btnFindIntegration_Click);
            // 
            // txtIntegration
            // 
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            appearance31.BackColor = System.Drawing.Color.White;
            this.txtIntegration.Appearance = appearance31;
            this.txtIntegration.BackColor = System.Drawing.Color.White;
            this.txtIntegration.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtIntegration.Location = new System.Drawing.Point(164, 105);
            this.txtIntegration.Name = "txtIntegration";
            this.txtIntegration.ReadOnly = true;
            this.txtIntegration.Size = new System.Drawing.Size(344, 21);
            this.txtIntegration.TabIndex = 8;
            this.txtIntegration.ValueChanged += new System.EventHandler(this.txtIntegration_ValueChanged);
            // 
            // ultraLabel24
            // 
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(8, 109);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(61, 14);
            this.ultraLabel24.TabIndex = 65;
            this.ultraLabel24.Text = "Integração:";
            // 
            // btnCleanDLL
            // 
            this.btnCleanDLL.Location = new System.Drawing.Point(543, 80);
            this.btnCleanDLL.Name = "btnCleanDLL";
            this.btnCleanDLL.Size = new System.Drawing.Size(55, 21);
            this.btnCleanDLL.TabIndex = 7;
            this.btnCleanDLL.Text = "Limpar";
            this.btnCleanDLL.Click += new System.EventHandler(this.btnCleanDLL_Click);
            // 
            // btnCleanIntegration
            // 
            this.btnCleanIntegration.Enabled = false;
            this.btnCleanIntegration.Location = new System.Drawing.Point(543, 105);
            this.btnCleanIntegration.Name = "btnCleanIntegration";
            this.btnCleanIntegration.Size = new System.Drawing.Size(55, 21);
            this.btnCleanIntegration.TabIndex = 10;
            this.btnCleanIntegration.Text = "Limpar";
            this.btnCleanIntegration.Click += new System.EventHandler(this.btnCleanIntegration_Click);
            // 
            // dsContingencyType
            // 
            this.dsContingencyType.DataSetName = "dsContingencyType";
            this.dsContingencyType.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn12,
            this.dataColumn13});
            this.dataTable1.TableName = "Table1";
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "TpEmis";
            this.dataColumn12.DataType = typeof(int);
            // 
            // dataColumn13
            // 
            this.dataColumn13.ColumnName = "Descrição";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(8, 161);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel8.TabIndex = 68;
            this.ultraLabel8.Text = "Certificado:";
            // 
            // dsCert
            // 
            this.dsCert.DataSetName = "NewDataSet";
            this.dsCert.Tables.AddRange(new System.Data.DataTable[] {
            this.dtCertificate});
            // 
            // dtCertificate
            // 
            this.dtCertificate.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn14});
            this.dtCertificate.TableName = "dtCertificate";
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "Nome";
            // 
            // chkIgnoreAccessKeyChanges
            // 
            this.chkIgnoreAccessKeyChanges.AutoSize = true;
            this.chkIgnoreAccessKeyChanges.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreAccessKeyChanges.Location = new System.Drawing.Point(9, 207);
            this.chkIgnoreAccessKeyChanges.Name = "chkIgnoreAccessKeyChanges";
            this.chkIgnoreAccessKeyChanges.Size = new System.Drawing.Size(356, 17);
            this.chkIgnoreAccessKeyChanges.TabIndex = 13;
            this.chkIgnoreAccessKeyChanges.Text = "Ignorar variações de chave de acesso para um mesmo documento";
            this.chkIgnoreAccessKeyChanges.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUseSVC
            // 
            this.chkUseSVC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseSVC.Location = new System.Drawing.Point(164, 184);
            this.chkUseSVC.Name = "chkUseSVC";
            this.chkUseSVC.Size = new System.Drawing.Size(90, 20);
            this.chkUseSVC.TabIndex = 14;
            this.chkUseSVC.Text = "SVC";
            this.chkUseSVC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUseOffline
            // 
            this.chkUseOffline.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseOffline.Location = new System.Drawing.Point(357, 184);
            this.chkUseOffline.Name = "chkUseOffline";
            this.chkUseOffline.Size = new System.Drawing.Size(90, 20);
            this.chkUseOffline.TabIndex = 14;
            this.chkUseOffline.Text = "OFFLINE";
            this.chkUseOffline.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbSVCRS
            // 
            this.rbSVCRS.AutoSize = true;
            this.rbSVCRS.Checked = true;
            this.rbSVCRS.Location = new System.Drawing.Point(215, 185);
            this.rbSVCRS.Name = "rbSVCRS";
            this.rbSVCRS.Size = new System.Drawing.Size(72, 19);
            this.rbSVCRS.TabIndex = 17;
            this.rbSVCRS.TabStop = true;
            this.rbSVCRS.Text = "SVC-RS";
            this.rbSVCRS.UseVisualStyleBackColor = true;
            this.rbSVCRS.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbSVCSP
            // 
            this.rbSVCSP.AutoSize = true;
            this.rbSVCSP.Location = new System.Drawing.Point(285, 185);
            this.rbSVCSP.Name = "rbSVCSP";
            this.rbSVCSP.Size = new System.Drawing.Size(71, 19);
            this.rbSVCSP.TabIndex = 18;
            this.rbSVCSP.Text = "SVC-SP";
            this.rbSVCSP.UseVisualStyleBackColor = true;
            this.rbSVCSP.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSimplifiedHeader
            // 
            this.chkSimplifiedHeader.AutoSize = true;
            this.chkSimplifiedHeader.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSimplifiedHeader.Location = new System.Drawing.Point(9, 230);
            this.chkSimplifiedHeader.Name = "chkSimplifiedHeader";
            this.chkSimplifiedHeader.Size = new System.Drawing.Size(144, 17);
            this.chkSimplifiedHeader.TabIndex = 19;
            this.chkSimplifiedHeader.Text = "Namespace simplificado";
            this.chkSimplifiedHeader.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUseEPEC
            // 
            this.chkUseEPEC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseEPEC.Location = new System.Drawing.Point(453, 184);
            this.chkUseEPEC.Name = "chkUseEPEC";
            this.chkUseEPEC.Size = new System.Drawing.Size(90, 20);
            this.chkUseEPEC.TabIndex = 15;
            this.chkUseEPEC.Text = "EPEC";
            this.chkUseEPEC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnPublishConfigs
            // 
            this.btnPublishConfigs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.btnPublishConfigs.Location = new System.Drawing.Point(149, 727);
            this.btnPublishConfigs.Name = "btnPublishConfigs";
            this.btnPublishConfigs.Size = new System.Drawing.Size(130, 23);
            this.btnPublishConfigs.TabIndex = 80;
            this.btnPublishConfigs.Text = "Publicar configurações";
            this.btnPublishConfigs.Visible = false;
            this.btnPublishConfigs.Click += new System.EventHandler(this.btnPublishConfigs_Click);
            // 
            // btnPublishForms
            // 
            this.btnPublishForms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.btnPublishForms.Location = new System.Drawing.Point(13, 727);
            this.btnPublishForms.Name = "btnPublishForms";
            this.btnPublishForms.Size = new System.Drawing.Size(130, 23);
            this.btnPublishForms.TabIndex = 79;
            this.btnPublishForms.Text = "Publicar formulários";
            this.btnPublishForms.Visible = false;
            this.btnPublishForms.Click += new System.EventHandler(this.btnPublishForms_Click);
            // 
            // cmbNomenclature
            // 
            this.cmbNomenclature.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmbNomenclature.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.cmbNomenclature.AutoSuggestFilterMode = Infragistics.Win.AutoSuggestFilterMode.Contains;
            this.cmbNomenclature.CausesValidation = false;
            this.cmbNomenclature.CheckedListSettings.CheckStateMember = "";
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            appearance32.BackColor = System.Drawing.Color.White;
            this.cmbNomenclature.Appearance = appearance32;
            this.cmbNomenclature.DataMember = "dtNomenclature";
            this.cmbNomenclature.LimitToList = true;
            this.cmbNomenclature.DataSource = dsTorrelioJob;
            this.cmbNomenclature.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbNomenclature.DropDownWidth = 435;
            this.cmbNomenclature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbNomenclature.Location = new System.Drawing.Point(164, 130);
            this.cmbNomenclature.Name = "cmbNomenclature";
            this.cmbNomenclature.Size = new System.Drawing.Size(434, 26);
            this.cmbNomenclature.TabIndex = 11;
            this.cmbNomenclature.Leave += new System.EventHandler(this.cmbNomenclature_Leave);
            {
                this.cmbNomenclature.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
                Infragistics.Win.UltraWinGrid.UltraGridBand band0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtNomenclature", -1);
                Infragistics.Win.UltraWinGrid.UltraGridColumn column0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
                Infragistics.Win.UltraWinGrid.UltraGridColumn column1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
                column0.Header.VisiblePosition = 0;
                column0.Hidden = true;
                column1.Header.VisiblePosition = 1;
                band0.Columns.AddRange(new object[] {
            column0,
            column1});
                this.cmbNomenclature.DisplayLayout.BandsSerializer.Add(band0);
                this.cmbNomenclature.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
                this.cmbNomenclature.DisplayMember = "Name";
                this.cmbNomenclature.ValueMember = "Id";
            }
            // 
            // ultraLabel39
            // 
            this.ultraLabel39.AutoSize = true;
            this.ultraLabel39.Location = new System.Drawing.Point(8, 135);
            this.ultraLabel39.Name = "ultraLabel39";
            this.ultraLabel39.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel39.TabIndex = 87;
            this.ultraLabel39.Text = "Nomenclatura de arquivo:";
            // 
            // chkValidateSchemasBeforeSend
            // 
            this.chkValidateSchemasBeforeSend.AutoSize = true;
            this.chkValidateSchemasBeforeSend.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateSchemasBeforeSend.Location = new System.Drawing.Point(9, 253);
            this.chkValidateSchemasBeforeSend.Name = "chkValidateSchemasBeforeSend";
            this.chkValidateSchemasBeforeSend.Size = new System.Drawing.Size(254, 17);
            this.chkValidateSchemasBeforeSend.TabIndex = 88;
            this.chkValidateSchemasBeforeSend.Text = "Validar schema antes de enviar para a SEFAZ";
            this.chkValidateSchemasBeforeSend.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnSelecJobCertificate
            // 
            this.btnSelecJobCertificate.Location = new System.Drawing.Point(518, 158);
            this.btnSelecJobCertificate.Name = "btnSelecJobCertificate";
            this.btnSelecJobCertificate.Size = new System.Drawing.Size(80, 21);
            this.btnSelecJobCertificate.TabIndex = 90;
            this.btnSelecJobCertificate.Text = "Localizar";
            this.btnSelecJobCertificate.Click += new System.EventHandler(this.btnSelecJobCertificate_Click);
            // 
            // txtCertificateName
            // 
            Infragistics.Win.Appearance appearance996 = new Infragistics.Win.Appearance();
            appearance996.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.Appearance = appearance996;
            this.txtCertificateName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCertificateName.Location = new System.Drawing.Point(164, 157);
            this.txtCertificateName.Name = "txtCertificateName";
            this.txtCertificateName.ReadOnly = true;
            this.txtCertificateName.Size = new System.Drawing.Size(348, 21);
            this.txtCertificateName.TabIndex = 89;
            // 
            // chkUseFSDA
            // 
            this.chkUseFSDA.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseFSDA.Location = new System.Drawing.Point(510, 184);
            this.chkUseFSDA.Name = "chkUseFSDA";
            this.chkUseFSDA.Size = new System.Drawing.Size(90, 20);
            this.chkUseFSDA.TabIndex = 91;
            this.chkUseFSDA.Text = "FSDA";
            this.chkUseFSDA.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // picOfflineInfo
            // 
            this.picOfflineInfo.Image = ((System.Drawing.Image)(Resources.if_Information_27854));
            this.picOfflineInfo.Location = new System.Drawing.Point(425, 185);
            this.picOfflineInfo.Name = "picOfflineInfo";
            this.picOfflineInfo.Size = new System.Drawing.Size(16, 16);
            this.picOfflineInfo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picOfflineInfo.TabIndex = 95;
            this.picOfflineInfo.TabStop = false;
            this.picOfflineInfo.Visible = false;
            // 
            // lbContingencyTypeCTe
            // 
            this.lbContingencyTypeCTe.AutoSize = true;
            this.lbContingencyTypeCTe.Location = new System.Drawing.Point(9, 184);
            this.lbContingencyTypeCTe.Name = "lbContingencyTypeCTe";
            this.lbContingencyTypeCTe.Size = new System.Drawing.Size(112, 14);
            this.lbContingencyTypeCTe.TabIndex = 92;
            this.lbContingencyTypeCTe.Text = "Tipo de contingência:";
            // 
            // chkValidateUFBeforeSend
            // 
            this.chkValidateUFBeforeSend.AutoSize = true;
            this.chkValidateUFBeforeSend.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateUFBeforeSend.Location = new System.Drawing.Point(8, 276);
            this.chkValidateUFBeforeSend.Name = "chkValidateUFBeforeSend";
            this.chkValidateUFBeforeSend.Size = new System.Drawing.Size(229, 17);
            this.chkValidateUFBeforeSend.TabIndex = 94;
            this.chkValidateUFBeforeSend.Text = "Validar UF antes de enviar para a SEFAZ";
            this.chkValidateUFBeforeSend.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // CTeJobDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(616, 764);
            this.Controls.Add(this.picOfflineInfo);
            this.Controls.Add(this.chkValidateUFBeforeSend);
            this.Controls.Add(this.lbContingencyTypeCTe);
            this.Controls.Add(this.chkUseFSDA);
            this.Controls.Add(this.btnSelecJobCertificate);
            this.Controls.Add(this.txtCertificateName);
            this.Controls.Add(this.chkValidateSchemasBeforeSend);
            this.Controls.Add(this.cmbNomenclature);
            this.Controls.Add(this.ultraLabel39);
            this.Controls.Add(this.btnPublishConfigs);
            this.Controls.Add(this.btnPublishForms);
            this.Controls.Add(this.chkUseEPEC);
            this.Controls.Add(this.chkSimplifiedHeader);
            this.Controls.Add(this.rbSVCSP);
            this.Controls.Add(this.rbSVCRS);
            this.Controls.Add(this.chkUseOffline);
            this.Controls.Add(this.chkUseSVC);
            this.Controls.Add(this.chkIgnoreAccessKeyChanges);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.btnCleanIntegration);
            this.Controls.Add(this.btnCleanDLL);
            this.Controls.Add(this.btnFindIntegration);
            this.Controls.Add(this.txtIntegration);
            this.Controls.Add(this.ultraLabel24);
            this.Controls.Add(this.txtETimeOut);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.btnDllFind);
            this.Controls.Add(this.tabCtrlJob);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.txtDll);
            this.Controls.Add(this.lbDLL);
            this.Controls.Add(this.txtFileSize);
            this.Controls.Add(this.labFileSize);
            this.Controls.Add(this.txtLotSize);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CTeJobDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TORRELIO-CTeJob";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TORRELIOJobDialog_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtResendInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReconsultInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUseOnlyFormsOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeOutputConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSVC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConn)).EndInit();
            this.ultraTabPageControl15.ResumeLayout(false);
            this.ultraTabPageControl15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateCodeBarFsda)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGenerateErrorIntegrationOnSchemaFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHandleResentDocumentAsIntegration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateProc)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.formPanel.ResumeLayout(false);
            this.formPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyFormularyCTeLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormularyCTeLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLFooterCTe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLHeaderCTe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).EndInit();
            this.ultraGroupBox9.ResumeLayout(false);
            this.ultraGroupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawDataContingency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinterContingency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).EndInit();
            this.ultraGroupBox8.ResumeLayout(false);
            this.ultraGroupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFinalTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInitialTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyFormularyCTe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormularyCTe)).EndInit();
            this.ultraTabPageControl8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtXObsPrintBreaker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearchColdDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAddValueQRCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).EndInit();
            this.ultraGroupBox11.ResumeLayout(false);
            this.ultraGroupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInfCteComplxObsLineBreakerCharacters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).EndInit();
            this.ultraGroupBox10.ResumeLayout(false);
            this.ultraGroupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseDirectPrintConfigFromOutputConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            this.ultraGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormatFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintCCe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpClearableFields)).EndInit();
            this.grpClearableFields.ResumeLayout(false);
            this.grpClearableFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreFirstMedicalLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClearableFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHandleResentDocumentAsReprint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGrouped)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNotPrintDetVag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSequentialPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideRemDocuments)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticFieldsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTorrelioJob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAutomaticFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularyCte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeCompactType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDadosAdic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNomenclature)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendDeliveryReceiptImageByB2B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearchAutomaticallyB2BForCCe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseB2BLegacyDefaultName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BCancBodySubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearchAutomaticallyB2BForCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendPdfB2bShortName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2bCopyDests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendB2BOneToOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificatesDests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendOtherDocumentsWithDacte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendPDFWithXML)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BBodySubject)).EndInit();
            this.ultraTabPageControl14.ResumeLayout(false);
            this.ultraTabPageControl14.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDadosAdic)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.pnlAutEnvScroll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxEPEC)).EndInit();
            this.groupBoxEPEC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkReuseSerieNDocEPEC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateAlternativeDocumentGenEPEC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateNullifyEPEC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxNormal)).EndInit();
            this.groupBoxNormal.ResumeLayout(false);
            this.groupBoxNormal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateIfOnlySvcIsActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateNullify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateContingDocGenSend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReuseSerieNDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSVC)).EndInit();
            this.groupBoxSVC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkReuseSerieNDocSVC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateNullifySVC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateContingencyDocumentsGenerationSendSVC)).EndInit();
            this.ultraTabPageControl9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSVCReturn)).EndInit();
            this.groupBoxSVCReturn.ResumeLayout(false);
            this.groupBoxSVCReturn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateContingencyDocumentsGenerationReturnSVC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateCanInuCSV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSVCReceiveTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxReturn)).EndInit();
            this.groupBoxReturn.ResumeLayout(false);
            this.groupBoxReturn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateContingDocGenReturn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomateCanInu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceiveTimeout)).EndInit();
            this.ultraTabPageControl10.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCTe11)).EndInit();
            this.ultraGroupBoxCTe11.ResumeLayout(false);
            this.ultraGroupBoxCTe11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAddvICMSSTOnEPEC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChangeHourOnDhEmi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox12)).EndInit();
            this.ultraGroupBox12.ResumeLayout(false);
            this.ultraGroupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateSubWhenAuthorizeOrForbidContingency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).EndInit();
            this.ultraGroupBox7.ResumeLayout(false);
            this.ultraGroupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableSefazUnstableControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAlwaysWaitReceptionTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
            this.ultraGroupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkCalculateContingencyDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEpecContingencySeries)).EndInit();
            this.grpEpecContingencySeries.ResumeLayout(false);
            this.grpEpecContingencySeries.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEpecContingencySeries)).EndInit();
            this.ultraTabPageControl7.ResumeLayout(false);
            this.ultraTabPageControl7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoveSpecialAndAccentedCharacters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeCompactType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEventsJobKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileFinalTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGenerateErrorIntegration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeType)).EndInit();
            this.ultraTabPageControl11.ResumeLayout(false);
            this.ultraTabPageControl11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotSizeEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeoutEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileSizeEvents)).EndInit();
            this.ultraTabPageControl12.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUseADe)).EndInit();
            this.pnlADe.ResumeLayout(false);
            this.pnlADe.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateADe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtADeToken)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpContingencyADe)).EndInit();
            this.grpContingencyADe.ResumeLayout(false);
            this.grpContingencyADe.PerformLayout();
            this.ultraTabPageControl13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateEventsCstats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateCancEventsAsCanc)).EndInit();
            this.ultraTabPageControl16.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCreateUserForDest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCreateUserForReceb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCreateUserForExped)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCreateUserForRem)).EndInit();
            this.ultraTabPageControl17.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientSecret)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientId)).EndInit();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAnaliseDeDados)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtETimeOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrlJob)).EndInit();
            this.tabCtrlJob.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularysDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIntegration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsContingencyType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreAccessKeyChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSVC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseOffline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSimplifiedHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseEPEC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNomenclature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateSchemasBeforeSend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseFSDA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOfflineInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateUFBeforeSend)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
