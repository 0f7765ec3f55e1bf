using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;

namespace JalvaTec.Connector.Settings.Controls.Job.MDFe
{
    public partial class MDFeJobDialog : global::System.Windows.Forms.Form
    {
        private void InitializeComponentPart5() {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MDFeJobDialog));
            this.txtETimeOut.Appearance.BackColor = Color.FromArgb(byte.MaxValue, byte.MaxValue, 192);
            this.txtETimeOut.BackColor = Color.FromArgb(byte.MaxValue, byte.MaxValue, 192);
            this.txtETimeOut.Location = new System.Drawing.Point(527, 55);
            this.txtETimeOut.MaskInput = "nnnn";
            this.txtETimeOut.MaxValue = (object) 3600;
            this.txtETimeOut.MinValue = (object) 1;
            this.txtETimeOut.Name = "txtETimeOut";
            this.txtETimeOut.PromptChar = ' ';
            this.txtETimeOut.Size = new System.Drawing.Size(72, 21);
            this.txtETimeOut.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.txtETimeOut.TabIndex = 4;
            this.txtETimeOut.ValueChanged += new EventHandler(this.ValueChangedControl);
            this.txtETimeOut.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.txtETimeOut_ValidationError);
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = (Image)componentResourceManager.GetObject("toolStripButton1.Image");
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Adicionar formulário";
            this.toolStripButton1.ToolTipText = "Adicionar";
            this.toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = (Image)componentResourceManager.GetObject("toolStripButton2.Image");
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "Remover formulário";
            this.toolStripButton2.ToolTipText = "Remover";
            this.toolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "Adicionar formulário";
            this.toolStripButton3.ToolTipText = "Adicionar";
            this.toolStripButton4.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.ImageTransparentColor = Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton4.Text = "Remover formulário";
            this.toolStripButton4.ToolTipText = "Remover";
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new DataTable[2]
            {
                this.dtFormularys,
                this.dtFormularysDetails
            });
            this.dtFormularys.Columns.AddRange(new DataColumn[4]
            {
                this.dataColumn5,
                this.dataColumn6,
                this.dataColumn7,
                this.dataColumn8
            });
            this.dtFormularys.Constraints.AddRange(new Constraint[1]
            {
                new UniqueConstraint("Constraint1", new string[1]
                {
                    "id"
                }, false)
            });
            this.dtFormularys.TableName = "dtFormularys";
            this.dataColumn5.ColumnName = "id";
            this.dataColumn6.Caption = "Caminho do formulário";
            this.dataColumn6.ColumnName = "filepath";
            this.dataColumn7.Caption = "Caminho do formulário pai";
            this.dataColumn7.ColumnName = "filepathparent";
            this.dataColumn8.Caption = "Index";
            this.dataColumn8.ColumnName = "selectedIndex";
            this.dtFormularysDetails.Columns.AddRange(new DataColumn[3]
            {
                this.dataColumn9,
                this.dataColumn10,
                this.dataColumn11
            });
            this.dtFormularysDetails.TableName = "dtFormularysDetails";
            this.dataColumn9.Caption = "Id";
            this.dataColumn9.ColumnName = "id";
            this.dataColumn10.Caption = "Campo";
            this.dataColumn10.ColumnName = "field";
            this.dataColumn11.Caption = "Valor";
            this.dataColumn11.ColumnName = "value";
            this.btnFindIntegration.Enabled = false;
            this.btnFindIntegration.Location = new System.Drawing.Point(513, 105);
            this.btnFindIntegration.Name = "btnFindIntegration";
            this.btnFindIntegration.Size = new System.Drawing.Size(24, 21);
            this.btnFindIntegration.TabIndex = 9;
            this.btnFindIntegration.Text = "...";
            this.btnFindIntegration.Click += new EventHandler(this.btnFindIntegration_Click);
            this.txtIntegration.Appearance.BackColor = Color.White;
            this.txtIntegration.BackColor = Color.White;
            this.txtIntegration.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtIntegration.Location = new System.Drawing.Point(164, 105);
            this.txtIntegration.Name = "txtIntegration";
            this.txtIntegration.ReadOnly = true;
            this.txtIntegration.Size = new System.Drawing.Size(344, 21);
            this.txtIntegration.TabIndex = 8;
            this.txtIntegration.ValueChanged += new EventHandler(this.txtIntegration_ValueChanged);
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(8, 110);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(61, 14);
            this.ultraLabel24.TabIndex = 65;
            this.ultraLabel24.Text = "Integração:";
            this.btnCleanDLL.Location = new System.Drawing.Point(543, 80);
            this.btnCleanDLL.Name = "btnCleanDLL";
            this.btnCleanDLL.Size = new System.Drawing.Size(55, 21);
            this.btnCleanDLL.TabIndex = 7;
            this.btnCleanDLL.Text = "Limpar";
            this.btnCleanDLL.Click += new EventHandler(this.btnCleanDLL_Click);
            this.btnCleanIntegration.Enabled = false;
            this.btnCleanIntegration.Location = new System.Drawing.Point(543, 105);
            this.btnCleanIntegration.Name = "btnCleanIntegration";
            this.btnCleanIntegration.Size = new System.Drawing.Size(55, 21);
            this.btnCleanIntegration.TabIndex = 10;
            this.btnCleanIntegration.Text = "Limpar";
            this.btnCleanIntegration.Click += new EventHandler(this.btnCleanIntegration_Click);
            this.dsContingencyType.DataSetName = "dsContingencyType";
            this.dsContingencyType.Tables.AddRange(new DataTable[1]
            {
                this.dataTable1
            });
            this.dataTable1.Columns.AddRange(new DataColumn[2]
            {
                this.dataColumn12,
                this.dataColumn13
            });
            this.dataTable1.TableName = "Table1";
            this.dataColumn12.ColumnName = "TpEmis";
            this.dataColumn12.DataType = typeof(int);
            this.dataColumn13.ColumnName = "Descrição";
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(9, 161);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel8.TabIndex = 68;
            this.ultraLabel8.Text = "Certificado:";
            this.dsCert.DataSetName = "NewDataSet";
            this.dsCert.Tables.AddRange(new DataTable[1]
            {
                this.dtCertificate
            });
            this.dtCertificate.Columns.AddRange(new DataColumn[1]
            {
                this.dataColumn14
            });
            this.dtCertificate.TableName = "dtCertificate";
            this.dataColumn14.ColumnName = "Nome";
            this.chkIgnoreAccessKeyChanges.GlyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreAccessKeyChanges.Location = new System.Drawing.Point(13, 189);
            this.chkIgnoreAccessKeyChanges.Name = "chkIgnoreAccessKeyChanges";
            this.chkIgnoreAccessKeyChanges.Size = new System.Drawing.Size(372, 34);
            this.chkIgnoreAccessKeyChanges.TabIndex = 13;
            this.chkIgnoreAccessKeyChanges.Text = "Ignorar variações de chave de acesso para um mesmo documento";
            this.chkIgnoreAccessKeyChanges.CheckedChanged += new EventHandler(this.ValueChangedControl);
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = DockStyle.None;
            this.miniToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.miniToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.miniToolStrip.Location = new System.Drawing.Point(0, 0);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new System.Drawing.Size(585, 25);
            this.miniToolStrip.TabIndex = 3;
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(585, 209);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabSharedControlsPage1);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl1);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl3);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl4);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl8);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl6);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl7);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl9);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl10);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl2);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl5);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl11);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl12);
            ((System.Windows.Forms.Control) this.tabCtrlJob).Controls.Add((Control) this.ultraTabPageControl13);
            this.tabCtrlJob.Location = new System.Drawing.Point(12, 424);
            this.tabCtrlJob.Name = "tabCtrlJob";
            this.tabCtrlJob.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabCtrlJob.ShowButtonSeparators = true;
            this.tabCtrlJob.Size = new System.Drawing.Size(589, 235);
            this.tabCtrlJob.TabIndex = 19;
            UltraTab tab1 = new UltraTab();
            tab1.ActiveAppearance.BackColor = SystemColors.Control;
            tab1.Appearance.BackColor = SystemColors.Control;
            tab1.TabPage = this.ultraTabPageControl1;
            tab1.Text = "Conexões";
            UltraTab tab2 = new UltraTab();
            tab2.TabPage = this.ultraTabPageControl12;
            tab2.Text = "Integração";
            UltraTab tab3 = new UltraTab();
            tab3.ActiveAppearance.BackColor = SystemColors.Control;
            tab3.Appearance.BackColor = SystemColors.Control;
            tab3.TabPage = this.ultraTabPageControl4;
            tab3.Text = "Formulários MDF-e";
            UltraTab tab4 = new UltraTab();
            tab4.TabPage = this.ultraTabPageControl13;
            tab4.Text = "DFe";
            UltraTab tab5 = new UltraTab();
            tab5.ActiveAppearance.BackColor = SystemColors.Control;
            tab5.ActiveAppearance.BackColor2 = SystemColors.Control;
            tab5.Appearance.BackColor = SystemColors.Control;
            tab5.Appearance.BackColor2 = SystemColors.Control;
            tab5.TabPage = this.ultraTabPageControl8;
            tab5.Text = "Impressão";
            UltraTab tab6 = new UltraTab();
            tab6.ActiveAppearance.BackColor = SystemColors.Control;
            tab6.Appearance.BackColor = SystemColors.Control;
            tab6.Key = "3";
            tab6.TabPage = this.ultraTabPageControl3;
            tab6.Text = "Campos automáticos";
            UltraTab tab7 = new UltraTab();
            tab7.ActiveAppearance.BackColor = SystemColors.Control;
            tab7.Appearance.BackColor = SystemColors.Control;
            tab7.TabPage = this.ultraTabPageControl2;
            tab7.Text = "E-mail B2B";
            UltraTab tab8 = new UltraTab();
            tab8.ActiveAppearance.BackColor = SystemColors.Control;
            tab8.Appearance.BackColor = SystemColors.Control;
            tab8.TabPage = this.ultraTabPageControl6;
            tab8.Text = "Automatização - Envio";
            UltraTab tab9 = new UltraTab();
            tab9.ActiveAppearance.BackColor = SystemColors.Control;
            tab9.Appearance.BackColor = SystemColors.Control;
            tab9.TabPage = this.ultraTabPageControl9;
            tab9.Text = "Automatização - Retorno";
            tab9.Visible = false;
            UltraTab tab10 = new UltraTab();
            tab10.ActiveAppearance.BackColor = SystemColors.Control;
            tab10.Appearance.BackColor = SystemColors.Control;
            tab10.TabPage = this.ultraTabPageControl10;
            tab10.Text = "Automatização - Geral";
            UltraTab tab11 = new UltraTab();
            tab11.ActiveAppearance.BackColor = SystemColors.Control;
            tab11.Appearance.BackColor = SystemColors.Control;
            tab11.TabPage = this.ultraTabPageControl7;
            tab11.Text = "Conversão";
            UltraTab tab12 = new UltraTab();
            tab12.ActiveAppearance.BackColor = SystemColors.Control;
            tab12.Appearance.BackColor = SystemColors.Control;
            tab12.TabPage = this.ultraTabPageControl5;
            tab12.Text = "Outros";
            UltraTab tab13 = new UltraTab();
            tab13.TabPage = this.ultraTabPageControl11;
            tab13.Text = "Usuários";
            this.tabCtrlJob.Tabs.AddRange(new UltraTab[13]
            {
                tab1,
                tab2,
                tab3,
                tab4,
                tab5,
                tab6,
                tab7,
                tab8,
                tab9,
                tab10,
                tab11,
                tab12,
                tab13
            });
            this.btnPublishConfigs.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnPublishConfigs.Location = new System.Drawing.Point(145, 664);
            this.btnPublishConfigs.Name = "btnPublishConfigs";
            this.btnPublishConfigs.Size = new System.Drawing.Size(130, 23);
            this.btnPublishConfigs.TabIndex = 21;
            this.btnPublishConfigs.Text = "Publicar configurações";
            this.btnPublishConfigs.Visible = false;
            this.btnPublishConfigs.Click += new EventHandler(this.btnPublishConfigs_Click);
            this.toolTipManager.ContainingControl = (Control) this;
            this.btnPublishForms.Anchor = AnchorStyles.Left;
            this.btnPublishForms.Location = new System.Drawing.Point(9, 664);
            this.btnPublishForms.Name = "btnPublishForms";
            this.btnPublishForms.Size = new System.Drawing.Size(130, 23);
            this.btnPublishForms.TabIndex = 20;
            this.btnPublishForms.Text = "Publicar formulários";
            this.btnPublishForms.Visible = false;
            this.btnPublishForms.Click += new EventHandler(this.btnPublishForms_Click);
            this.chkWaitCancOrCloseEvents.Enabled = false;
            this.chkWaitCancOrCloseEvents.GlyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkWaitCancOrCloseEvents.Location = new System.Drawing.Point(13, 257);
            this.chkWaitCancOrCloseEvents.Name = "chkWaitCancOrCloseEvents";
            this.chkWaitCancOrCloseEvents.Size = new System.Drawing.Size(581, 28);
            this.chkWaitCancOrCloseEvents.TabIndex = 17;
            this.chkWaitCancOrCloseEvents.Text = "Não encaminhar o envio do 2º documento MDF-e para a SEFAZ caso não seja efetivado o cancelamento/encerramento do 1º MDF-e";
            this.chkWaitCancOrCloseEvents.CheckedChanged += new EventHandler(this.ValueChangedControl);
            this.chkWaitPendingCancOrCloseEvents.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            this.chkWaitPendingCancOrCloseEvents.GlyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkWaitPendingCancOrCloseEvents.Location = new System.Drawing.Point(13, 222);
            this.chkWaitPendingCancOrCloseEvents.Name = "chkWaitPendingCancOrCloseEvents";
            this.chkWaitPendingCancOrCloseEvents.Size = new System.Drawing.Size(581, 29);
            this.chkWaitPendingCancOrCloseEvents.TabIndex = 16;
            this.chkWaitPendingCancOrCloseEvents.Text = "Represar o envio do MDF-e (rodoviário) à SEFAZ caso já exista algum processo em andamento de cancelamento/encerramento para a mesma placa";
            this.chkWaitPendingCancOrCloseEvents.CheckedChanged += new EventHandler(this.chkWaitPendingCancOrCloseEvents_CheckedChanged);
            this.cmbNomenclature.AllowNull = DefaultableBoolean.True;
            this.cmbNomenclature.Appearance.BackColor = Color.White;
            this.cmbNomenclature.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmbNomenclature.AutoSuggestFilterMode = AutoSuggestFilterMode.Contains;
            this.cmbNomenclature.CausesValidation = false;
            this.cmbNomenclature.CheckedListSettings.CheckStateMember = "";
            this.cmbNomenclature.DataMember = "dtNomenclature";
            this.cmbNomenclature.DataSource = (object) this.dsTorrelioJob;
            this.cmbNomenclature.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            UltraGridBand band1 = new UltraGridBand("dtNomenclature", -1);
            UltraGridColumn ultraGridColumn1 = new UltraGridColumn("Id");
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            UltraGridColumn ultraGridColumn2 = new UltraGridColumn("Name");
            ultraGridColumn2.Header.VisiblePosition = 1;
            band1.Columns.AddRange(new object[2]
            {
                ultraGridColumn1,
                ultraGridColumn2
            });
            this.cmbNomenclature.DisplayLayout.BandsSerializer.Add(band1);
            this.cmbNomenclature.DisplayLayout.Override.ColumnSizingArea = ColumnSizingArea.EntireColumn;
            this.cmbNomenclature.DisplayMember = "Name";
            this.cmbNomenclature.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.cmbNomenclature.DropDownWidth = 435;
            this.cmbNomenclature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            this.cmbNomenclature.LimitToList = true;
            this.cmbNomenclature.Location = new System.Drawing.Point(164, 130);
            this.cmbNomenclature.Name = "cmbNomenclature";
            this.cmbNomenclature.Size = new System.Drawing.Size(434, 22);
            this.cmbNomenclature.TabIndex = 11;
            this.cmbNomenclature.ValueMember = "Id";
            this.cmbNomenclature.Leave += new EventHandler(this.cmbNomenclature_Leave);
            this.ultraLabel39.AutoSize = true;
            this.ultraLabel39.Location = new System.Drawing.Point(9, 136);
            this.ultraLabel39.Name = "ultraLabel39";
            this.ultraLabel39.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel39.TabIndex = 89;
            this.ultraLabel39.Text = "Nomenclatura de arquivo:";
            this.chkValidateSchemasBeforeSend.AutoSize = true;
            this.chkValidateSchemasBeforeSend.GlyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateSchemasBeforeSend.Location = new System.Drawing.Point(13, 291);
            this.chkValidateSchemasBeforeSend.Name = "chkValidateSchemasBeforeSend";
            this.chkValidateSchemasBeforeSend.Size = new System.Drawing.Size(254, 17);
            this.chkValidateSchemasBeforeSend.TabIndex = 90;
            this.chkValidateSchemasBeforeSend.Text = "Validar schema antes de enviar para a SEFAZ";
            this.chkValidateSchemasBeforeSend.CheckedChanged += new EventHandler(this.ValueChangedControl);
            this.btnSelecJobCertificate.Location = new System.Drawing.Point(518, 158);
            this.btnSelecJobCertificate.Name = "btnSelecJobCertificate";
            this.btnSelecJobCertificate.Size = new System.Drawing.Size(85, 21);
            this.btnSelecJobCertificate.TabIndex = 92;
            this.btnSelecJobCertificate.Text = "Localizar";
            this.btnSelecJobCertificate.Click += new EventHandler(this.btnSelecJobCertificate_Click);
            this.txtCertificateName.Appearance.BackColor = Color.FromArgb(byte.MaxValue, byte.MaxValue, 192);
            this.txtCertificateName.BackColor = Color.FromArgb(byte.MaxValue, byte.MaxValue, 192);
            this.txtCertificateName.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtCertificateName.Location = new System.Drawing.Point(164, 157);
            this.txtCertificateName.Name = "txtCertificateName";
            this.txtCertificateName.ReadOnly = true;
            this.txtCertificateName.Size = new System.Drawing.Size(348, 21);
            this.txtCertificateName.TabIndex = 91;
            this.chkValidateUFBeforeSend.AutoSize = true;
            this.chkValidateUFBeforeSend.GlyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateUFBeforeSend.Location = new System.Drawing.Point(13, 314);
            this.chkValidateUFBeforeSend.Name = "chkValidateUFBeforeSend";
            this.chkValidateUFBeforeSend.Size = new System.Drawing.Size(229, 17);
            this.chkValidateUFBeforeSend.TabIndex = 93;
            this.chkValidateUFBeforeSend.Text = "Validar UF antes de enviar para a SEFAZ";
            this.chkValidateUFBeforeSend.CheckedChanged += new EventHandler(this.ValueChangedControl);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(611, 705);
            this.Controls.Add((Control) this.chkValidateUFBeforeSend);
            this.Controls.Add((Control) this.btnSelecJobCertificate);
            this.Controls.Add((Control) this.txtCertificateName);
            this.Controls.Add((Control) this.chkValidateSchemasBeforeSend);
            this.Controls.Add((Control) this.cmbNomenclature);
            this.Controls.Add((Control) this.ultraLabel39);
            this.Controls.Add((Control) this.chkWaitCancOrCloseEvents);
            this.Controls.Add((Control) this.chkWaitPendingCancOrCloseEvents);
            this.Controls.Add((Control) this.btnPublishForms);
            this.Controls.Add((Control) this.btnPublishConfigs);
            this.Controls.Add((Control) this.chkIgnoreAccessKeyChanges);
            this.Controls.Add((Control) this.ultraLabel8);
            this.Controls.Add((Control) this.btnCleanIntegration);
            this.Controls.Add((Control) this.btnCleanDLL);
            this.Controls.Add((Control) this.btnFindIntegration);
            this.Controls.Add((Control) this.txtIntegration);
            this.Controls.Add((Control) this.ultraLabel24);
            this.Controls.Add((Control) this.txtETimeOut);
            this.Controls.Add((Control) this.ultraLabel7);
            this.Controls.Add((Control) this.btnDllFind);
            this.Controls.Add((Control) this.tabCtrlJob);
            this.Controls.Add((Control) this.ultraGroupBox2);
            this.Controls.Add((Control) this.txtDll);
            this.Controls.Add((Control) this.lbDLL);
            this.Controls.Add((Control) this.txtFileSize);
            this.Controls.Add((Control) this.labFileSize);
            this.Controls.Add((Control) this.txtLotSize);
            this.Controls.Add((Control) this.txtName);
            this.Controls.Add((Control) this.txtId);
            this.Controls.Add((Control) this.ultraLabel3);
            this.Controls.Add((Control) this.ultraLabel1);
            this.Controls.Add((Control) this.ultraLabel2);
            this.Controls.Add((Control) this.btnClose);
            this.Controls.Add((Control) this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MDFeJobDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "TORRELIO-MDFeJob";
            this.FormClosing += new FormClosingEventHandler(this.TORRELIOJobDialog_FormClosing);
            ((System.Windows.Forms.Control) this.ultraTabPageControl1).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel1).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel1).PerformLayout();
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox1).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox1).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox1).PerformLayout();
            ((System.ComponentModel.ISupportInitialize) this.txtSyncParalelism).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.chkUseSyncWS).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.treeOutputConn).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.txtInputConn).EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl12).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel7).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel7).PerformLayout();
            this.chkGenerateErrorIntegrationOnSchemaFail.EndInit();
            this.chkIntegrateProc.EndInit();
            this.chkHandleResentDocumentAsIntegration.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl4).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel2).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel2).PerformLayout();
            this.txtLandscapeContingencyFormularyMDFe.EndInit();
            this.txtLandscapeFormularyMDFe.EndInit();
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox3).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox3).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox3).PerformLayout();
            this.txtPJLFooterMDFe.EndInit();
            this.txtPJLHeaderMDFe.EndInit();
            this.txtNPrint.EndInit();
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox9).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox9).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox9).PerformLayout();
            this.txtRawDataContingency.EndInit();
            this.txtPrinterContingency.EndInit();
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox8).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox8).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox8).PerformLayout();
            this.txtRawData.EndInit();
            this.txtPrinter.EndInit();
            this.txtFinalTag.EndInit();
            this.txtInitialTag.EndInit();
            this.txtPortraitContingencyFormularyMDFe.EndInit();
            this.txtPortraitFormularyMDFe.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl13).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraTabPageControl13).PerformLayout();
            ((System.Windows.Forms.Control) this.toolStrip4).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.toolStrip4).PerformLayout();
            this.gridDFeCnpjs.EndInit();
            this.dsTorrelioJob.EndInit();
            this.tbAutomaticFields.EndInit();
            this.dtFormularyCte.EndInit();
            this.dtEncodeType.EndInit();
            this.dtEncodeCompactType.EndInit();
            this.dtCNPJsCPFs.EndInit();
            this.dtNomenclature.EndInit();
            this.dtDFeCnpjs.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl8).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.formPanel).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.formPanel).PerformLayout();
            this.chkAddValueQRCode.EndInit();
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox11).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox11).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox11).PerformLayout();
            this.txtLogoName.EndInit();
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox10).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox10).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox10).PerformLayout();
            this.txtInfAdicPrintBreakerLandscapeMdfe.EndInit();
            this.txtInfAdicPrintBreakermdfe.EndInit();
            this.txtInfAdicInfCplLineBreakerCharacters.EndInit();
            this.chkGrouped.EndInit();
            this.chkAddRenavamToPlate.EndInit();
            this.grpDynamicFields.EndInit();
            ((System.Windows.Forms.Control) this.grpDynamicFields).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.grpDynamicFields).PerformLayout();
            this.txtDynDefinition.EndInit();
            this.chkUseDirectPrintConfigFromOutputConn.EndInit();
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox4).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox4).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox4).PerformLayout();
            this.txtFormatFields.EndInit();
            this.chkConstrastCNPJCPFSerieNumberDoc.EndInit();
            this.chkSequentialPrint.EndInit();
            this.chkOrginaryDoc.EndInit();
            this.chkHandleResentDocumentAsReprint.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl3).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraTabPageControl3).PerformLayout();
            ((System.Windows.Forms.Control) this.toolStrip1).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.toolStrip1).PerformLayout();
            this.automaticFieldsGrid.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl2).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel3).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel3).PerformLayout();
            this.chkUseB2BLegacyDefaultName.EndInit();
            this.txtB2BCancBodySubject.EndInit();
            this.txtB2bCopyDests.EndInit();
            this.txtCertificatesDests.EndInit();
            this.chkSendPdfB2bShortName.EndInit();
            this.chkSendB2BOneToOne.EndInit();
            this.chkSendPDFWithXML.EndInit();
            this.chkSearchAutomaticallyB2BForCancel.EndInit();
            this.txtB2BEmail.EndInit();
            this.txtB2BBodySubject.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl6).ResumeLayout(false);
            this.groupBoxNormal.EndInit();
            ((System.Windows.Forms.Control) this.groupBoxNormal).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.groupBoxNormal).PerformLayout();
            this.txtSendTimeout.EndInit();
            this.chkAutomateContingDocGenSend.EndInit();
            this.chkReuseSerieNDoc.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl9).ResumeLayout(false);
            this.groupBoxReturn.EndInit();
            ((System.Windows.Forms.Control) this.groupBoxReturn).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.groupBoxReturn).PerformLayout();
            this.chkAutomateContingDocGenReturn.EndInit();
            this.chkAutomateCanInu.EndInit();
            this.txtReceiveTimeout.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl10).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel4).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox5).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox5).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox5).PerformLayout();
            this.chkAlwaysWaitReceptionTime.EndInit();
            this.txtConnectionOfflineTime.EndInit();
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox6).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox6).ResumeLayout(false);
            this.chkCalculateContingencyDate.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl7).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel6).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel6).PerformLayout();
            this.chkRemoveSpecialAndAccentedCharacters.EndInit();
            this.cmbEncodeType.EndInit();
            this.cmbEncodeCompactType.EndInit();
            this.chkValidateDocuments.EndInit();
            this.txtEventsJobKey.EndInit();
            this.txtJobKey.EndInit();
            this.txtFileFinalTag.EndInit();
            this.chkGenerateErrorIntegration.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl5).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox7).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox7).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox7).PerformLayout();
            ((System.Windows.Forms.Control) this.toolStrip3).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.toolStrip3).PerformLayout();
            this.cnpjCPFGrid.EndInit();
            ((System.Windows.Forms.Control) this.ultraTabPageControl11).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel5).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.panel5).PerformLayout();
            this.chkCreateUserForVeicProp.EndInit();
            this.txtId.EndInit();
            this.txtName.EndInit();
            this.txtLotSize.EndInit();
            this.txtFileSize.EndInit();
            ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox2).EndInit();
            ((System.Windows.Forms.Control) this.ultraGroupBox2).ResumeLayout(false);
            ((System.Windows.Forms.Control) this.ultraGroupBox2).PerformLayout();
            this.txtPJLFooter.EndInit();
            this.txtPJLHeader.EndInit();
            this.txtDll.EndInit();
            this.txtETimeOut.EndInit();
            this.dataSet1.EndInit();
            this.dtFormularys.EndInit();
            this.dtFormularysDetails.EndInit();
            this.txtIntegration.EndInit();
            this.dsContingencyType.EndInit();
            this.dataTable1.EndInit();
            this.dsCert.EndInit();
            this.dtCertificate.EndInit();
            this.chkIgnoreAccessKeyChanges.EndInit();
            this.tabCtrlJob.EndInit();
            ((System.Windows.Forms.Control) this.tabCtrlJob).ResumeLayout(false);
            this.chkWaitCancOrCloseEvents.EndInit();
            this.chkWaitPendingCancOrCloseEvents.EndInit();
            this.cmbNomenclature.EndInit();
            this.chkValidateSchemasBeforeSend.EndInit();
            this.txtCertificateName.EndInit();
            this.chkValidateUFBeforeSend.EndInit();
            ((System.Windows.Forms.Control) this).ResumeLayout(false);
            ((System.Windows.Forms.Control) this).PerformLayout();
        }
    }
}
