namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIOJobDialog
    {
        private void InitializeComponentPart2()
        {
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOJobDialog));
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtDFeCnpjs", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CNPJ", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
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

            this.txtSyncParalelism.PromptChar = ' ';
            this.txtSyncParalelism.Size = new System.Drawing.Size(27, 21);
            this.txtSyncParalelism.TabIndex = 97;
            this.txtSyncParalelism.Value = null;
            this.txtSyncParalelism.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUseSyncWS
            // 
            this.chkUseSyncWS.AutoSize = true;
            this.chkUseSyncWS.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseSyncWS.Location = new System.Drawing.Point(298, 108);
            this.chkUseSyncWS.Name = "chkUseSyncWS";
            this.chkUseSyncWS.Size = new System.Drawing.Size(166, 17);
            this.chkUseSyncWS.TabIndex = 92;
            this.chkUseSyncWS.Text = "Utilizar WebService síncrono";
            this.chkUseSyncWS.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(500, 112);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 93;
            this.label5.Text = "Paralelismo";
            // 
            // btnRemotePrint
            // 
            this.btnRemotePrint.Location = new System.Drawing.Point(469, 85);
            this.btnRemotePrint.Name = "btnRemotePrint";
            this.btnRemotePrint.Size = new System.Drawing.Size(86, 20);
            this.btnRemotePrint.TabIndex = 5;
            this.btnRemotePrint.Text = "Remote Print";
            this.btnRemotePrint.Visible = false;
            this.btnRemotePrint.Click += new System.EventHandler(this.btnRemotePrint_Click);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(469, 63);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(86, 20);
            this.removeButton.TabIndex = 3;
            this.removeButton.Text = "Remover";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // editButton
            // 
            this.editButton.Location = new System.Drawing.Point(469, 41);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(86, 20);
            this.editButton.TabIndex = 2;
            this.editButton.Text = "Editar";
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // chkUseOnlyFormsOutput
            // 
            this.chkUseOnlyFormsOutput.AutoSize = true;
            this.chkUseOnlyFormsOutput.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseOnlyFormsOutput.Location = new System.Drawing.Point(6, 108);
            this.chkUseOnlyFormsOutput.Name = "chkUseOnlyFormsOutput";
            this.chkUseOnlyFormsOutput.Size = new System.Drawing.Size(245, 17);
            this.chkUseOnlyFormsOutput.TabIndex = 6;
            this.chkUseOnlyFormsOutput.Text = "Utilizar somente conexão de saída do Forms";
            this.chkUseOnlyFormsOutput.Visible = false;
            this.chkUseOnlyFormsOutput.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnAddOutput
            // 
            this.btnAddOutput.Location = new System.Drawing.Point(469, 19);
            this.btnAddOutput.Name = "btnAddOutput";
            this.btnAddOutput.Size = new System.Drawing.Size(86, 20);
            this.btnAddOutput.TabIndex = 1;
            this.btnAddOutput.Text = "Adicionar";
            this.btnAddOutput.Click += new System.EventHandler(this.btnAddOutput_Click);
            // 
            // treeOutputConn
            // 
            this.treeOutputConn.Location = new System.Drawing.Point(6, 19);
            this.treeOutputConn.Name = "treeOutputConn";
            this.treeOutputConn.Size = new System.Drawing.Size(457, 86);
            this.treeOutputConn.TabIndex = 0;
            this.treeOutputConn.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeOutputConn_AfterSelect);
            // 
            // btnInput
            // 
            this.btnInput.Location = new System.Drawing.Point(483, 12);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(85, 21);
            this.btnInput.TabIndex = 0;
            this.btnInput.Text = "Selecionar";
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            // 
            // lblIntervalBetweenReconsults
            // 
            this.lblIntervalBetweenReconsults.AutoSize = true;
            this.lblIntervalBetweenReconsults.Location = new System.Drawing.Point(17, 171);
            this.lblIntervalBetweenReconsults.Name = "lblIntervalBetweenReconsults";
            this.lblIntervalBetweenReconsults.Size = new System.Drawing.Size(225, 13);
            this.lblIntervalBetweenReconsults.TabIndex = 74;
            this.lblIntervalBetweenReconsults.Text = "Intervalo entre reconsultas no WS de retorno: ";
            this.lblIntervalBetweenReconsults.Visible = false;
            // 
            // txtSVC
            // 
            appearance7.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance7.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance7.ForeColorDisabled = System.Drawing.Color.White;
            this.txtSVC.Appearance = appearance7;
            this.txtSVC.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtSVC.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSVC.Enabled = false;
            this.txtSVC.Location = new System.Drawing.Point(105, 222);
            this.txtSVC.Name = "txtSVC";
            this.txtSVC.ReadOnly = true;
            this.txtSVC.Size = new System.Drawing.Size(372, 21);
            this.txtSVC.TabIndex = 11;
            this.txtSVC.TabStop = false;
            this.txtSVC.Visible = false;
            this.txtSVC.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // lblSVC
            // 
            this.lblSVC.AutoSize = true;
            this.lblSVC.Location = new System.Drawing.Point(20, 226);
            this.lblSVC.Name = "lblSVC";
            this.lblSVC.Size = new System.Drawing.Size(79, 14);
            this.lblSVC.TabIndex = 13;
            this.lblSVC.Text = "Conexão SVC:";
            this.lblSVC.Visible = false;
            // 
            // txtInputConn
            // 
            appearance8.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance8.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance8.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputConn.Appearance = appearance8;
            this.txtInputConn.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInputConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInputConn.Enabled = false;
            this.txtInputConn.Location = new System.Drawing.Point(67, 12);
            this.txtInputConn.Name = "txtInputConn";
            this.txtInputConn.ReadOnly = true;
            this.txtInputConn.Size = new System.Drawing.Size(410, 21);
            this.txtInputConn.TabIndex = 0;
            this.txtInputConn.TabStop = false;
            this.txtInputConn.ValueChanged += new System.EventHandler(this.txtInputConn_ValueChanged);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(14, 15);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel6.TabIndex = 6;
            this.ultraLabel6.Text = "Entrada:";
            // 
            // ultraTabPageControl18
            // 
            this.ultraTabPageControl18.Controls.Add(this.panel7);
            this.ultraTabPageControl18.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl18.Name = "ultraTabPageControl18";
            this.ultraTabPageControl18.Size = new System.Drawing.Size(585, 253);
            // 
            // panel7
            // 
            this.panel7.AutoScroll = true;
            this.panel7.Controls.Add(this.chkIntegrateProcEvt);
            this.panel7.Controls.Add(this.chkIntegrateProc);
            this.panel7.Controls.Add(this.chkAddDadosAdicToIntegrations);
            this.panel7.Controls.Add(this.chkGenerateErrorIntegrationOnSchemaFail);
            this.panel7.Controls.Add(this.chkGenerateConciliationPendingIntegration);
            this.panel7.Controls.Add(this.chkIntegrarReenvios);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(585, 253);
            this.panel7.TabIndex = 92;
            // 
            // chkIntegrateProcEvt
            // 
            this.chkIntegrateProcEvt.AutoSize = true;
            this.chkIntegrateProcEvt.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateProcEvt.Location = new System.Drawing.Point(10, 128);
            this.chkIntegrateProcEvt.Name = "chkIntegrateProcEvt";
            this.chkIntegrateProcEvt.Size = new System.Drawing.Size(122, 17);
            this.chkIntegrateProcEvt.TabIndex = 97;
            this.chkIntegrateProcEvt.Text = "Integrar ProcEvento";
            this.chkIntegrateProcEvt.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIntegrateProc
            // 
            this.chkIntegrateProc.AutoSize = true;
            this.chkIntegrateProc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateProc.Location = new System.Drawing.Point(11, 105);
            this.chkIntegrateProc.Name = "chkIntegrateProc";
            this.chkIntegrateProc.Size = new System.Drawing.Size(87, 17);
            this.chkIntegrateProc.TabIndex = 96;
            this.chkIntegrateProc.Text = "Integrar Proc";
            this.chkIntegrateProc.CheckStateChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAddDadosAdicToIntegrations
            // 
            this.chkAddDadosAdicToIntegrations.AutoSize = true;
            this.chkAddDadosAdicToIntegrations.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAddDadosAdicToIntegrations.Location = new System.Drawing.Point(11, 82);
            this.chkAddDadosAdicToIntegrations.Name = "chkAddDadosAdicToIntegrations";
            this.chkAddDadosAdicToIntegrations.Size = new System.Drawing.Size(296, 17);
            this.chkAddDadosAdicToIntegrations.TabIndex = 95;
            this.chkAddDadosAdicToIntegrations.Text = "Retornar os dados adicionais junto com as integrações";
            this.chkAddDadosAdicToIntegrations.CheckStateChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkGenerateErrorIntegrationOnSchemaFail
            // 
            this.chkGenerateErrorIntegrationOnSchemaFail.AutoSize = true;
            this.chkGenerateErrorIntegrationOnSchemaFail.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGenerateErrorIntegrationOnSchemaFail.Location = new System.Drawing.Point(11, 13);
            this.chkGenerateErrorIntegrationOnSchemaFail.Name = "chkGenerateErrorIntegrationOnSchemaFail";
            this.chkGenerateErrorIntegrationOnSchemaFail.Size = new System.Drawing.Size(351, 17);
            this.chkGenerateErrorIntegrationOnSchemaFail.TabIndex = 92;
            this.chkGenerateErrorIntegrationOnSchemaFail.Text = "Gerar integração de erros para documentos com falha de schema";
            this.chkGenerateErrorIntegrationOnSchemaFail.CheckStateChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkGenerateConciliationPendingIntegration
            // 
            this.chkGenerateConciliationPendingIntegration.AutoSize = true;
            this.chkGenerateConciliationPendingIntegration.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGenerateConciliationPendingIntegration.Location = new System.Drawing.Point(11, 59);
            this.chkGenerateConciliationPendingIntegration.Name = "chkGenerateConciliationPendingIntegration";
            this.chkGenerateConciliationPendingIntegration.Size = new System.Drawing.Size(337, 17);
            this.chkGenerateConciliationPendingIntegration.TabIndex = 94;
            this.chkGenerateConciliationPendingIntegration.Text = "Gerar nas integrações EPEC chaves pendentes de conciliação";
            this.chkGenerateConciliationPendingIntegration.Visible = false;
            this.chkGenerateConciliationPendingIntegration.CheckStateChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIntegrarReenvios
            // 
            this.chkIntegrarReenvios.AutoSize = true;
            this.chkIntegrarReenvios.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrarReenvios.Location = new System.Drawing.Point(11, 36);
            this.chkIntegrarReenvios.Name = "chkIntegrarReenvios";
            this.chkIntegrarReenvios.Size = new System.Drawing.Size(256, 17);
            this.chkIntegrarReenvios.TabIndex = 93;
            this.chkIntegrarReenvios.Text = "Gerar integrações de status final para reenvios";
            this.chkIntegrarReenvios.CheckedChanged += new System.EventHandler(this.chkIntegrarReenvios_CheckedChanged_1);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.formPanel);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(585, 253);
            // 
            // formPanel
            // 
            this.formPanel.AutoScroll = true;
            this.formPanel.Controls.Add(this.toolStrip);
            this.formPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formPanel.Location = new System.Drawing.Point(0, 0);
            this.formPanel.Name = "formPanel";
            this.formPanel.Size = new System.Drawing.Size(585, 253);
            this.formPanel.TabIndex = 0;
            // 
            // toolStrip
            // 
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddForm,
            this.btnEditForm,
            this.btnRemoveForm});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(585, 27);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            //
            // btnAddForm
            // 
            this.btnAddForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddForm.Image = ((System.Drawing.Image)(resources.GetObject("btnAddForm.Image")));
            this.btnAddForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddForm.Name = "btnAddForm";
            this.btnAddForm.Size = new System.Drawing.Size(24, 24);
            this.btnAddForm.Text = "Adicionar formulário";
            this.btnAddForm.Click += new System.EventHandler(this.btnAddForm_Click);
            // 
            // btnEditForm
            // 
            this.btnEditForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditForm.Image = ((System.Drawing.Image)(resources.GetObject("btnEditForm.Image")));
            this.btnEditForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditForm.Name = "btnEditForm";
            this.btnEditForm.Size = new System.Drawing.Size(24, 24);
            this.btnEditForm.Text = "Editar formulário";
            this.btnEditForm.Click += new System.EventHandler(this.btnEditForm_Click);
            // 
            // btnRemoveForm
            // 
            this.btnRemoveForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveForm.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveForm.Image")));
            this.btnRemoveForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveForm.Name = "btnRemoveForm";
            this.btnRemoveForm.Size = new System.Drawing.Size(24, 24);
            this.btnRemoveForm.Text = "Remover formulário";
            this.btnRemoveForm.Click += new System.EventHandler(this.btnRemoveForm_Click);
            // 
            // ultraTabPageControl17
            // 
            this.ultraTabPageControl17.Controls.Add(this.ultraGroupBox10);
            this.ultraTabPageControl17.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl17.Name = "ultraTabPageControl17";
            this.ultraTabPageControl17.Size = new System.Drawing.Size(585, 253);
            // 
            // ultraGroupBox10
            // 
            this.ultraGroupBox10.Controls.Add(this.toolStrip4);
            this.ultraGroupBox10.Controls.Add(this.gridDFeCnpjs);
            this.ultraGroupBox10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox10.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox10.Name = "ultraGroupBox10";
            this.ultraGroupBox10.Size = new System.Drawing.Size(585, 253);
            this.ultraGroupBox10.TabIndex = 4;
            this.ultraGroupBox10.Text = "CNPJs para confirmação de pedido de prorrogação de prazos";
            // 
            // toolStrip4
            // 
            this.toolStrip4.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnDFeAddCnpj,
            this.toolStripBtnDFeRemoveCnpj});
            this.toolStrip4.Location = new System.Drawing.Point(3, 16);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(579, 27);
            this.toolStrip4.TabIndex = 3;
            this.toolStrip4.Text = "toolStrip1";
            // 
            // toolStripBtnDFeAddCnpj
            // 
            this.toolStripBtnDFeAddCnpj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnDFeAddCnpj.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnDFeAddCnpj.Image")));
            this.toolStripBtnDFeAddCnpj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnDFeAddCnpj.Name = "toolStripBtnDFeAddCnpj";
            this.toolStripBtnDFeAddCnpj.Size = new System.Drawing.Size(24, 24);
            this.toolStripBtnDFeAddCnpj.Text = "Adicionar CNPJ";
            this.toolStripBtnDFeAddCnpj.Click += new System.EventHandler(this.toolStripBtnDFeAddCnpj_Click);
            // 
            // toolStripBtnDFeRemoveCnpj
            // 
            this.toolStripBtnDFeRemoveCnpj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnDFeRemoveCnpj.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnDFeRemoveCnpj.Image")));
            this.toolStripBtnDFeRemoveCnpj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnDFeRemoveCnpj.Name = "toolStripBtnDFeRemoveCnpj";
            this.toolStripBtnDFeRemoveCnpj.Size = new System.Drawing.Size(24, 24);
            this.toolStripBtnDFeRemoveCnpj.Text = "Remover CNPJ ";
            this.toolStripBtnDFeRemoveCnpj.Click += new System.EventHandler(this.toolStripBtnDFeRemoveCnpj_Click);
            // 
            // gridDFeCnpjs
            // 
            this.gridDFeCnpjs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDFeCnpjs.DataMember = "dtDFeCnpjs";
            this.gridDFeCnpjs.DataSource = this.dsTorrelioJob;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridDFeCnpjs.DisplayLayout.Appearance = appearance9;
            ultraGridColumn8.Header.VisiblePosition = 0;
            ultraGridColumn8.Width = 579;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn8});
            this.gridDFeCnpjs.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.gridDFeCnpjs.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridDFeCnpjs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance10.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDFeCnpjs.DisplayLayout.GroupByBox.Appearance = appearance10;
            appearance11.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridDFeCnpjs.DisplayLayout.GroupByBox.BandLabelAppearance = appearance11;
            this.gridDFeCnpjs.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridDFeCnpjs.DisplayLayout.GroupByBox.Hidden = true;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance12.BackColor2 = System.Drawing.SystemColors.Control;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridDFeCnpjs.DisplayLayout.GroupByBox.PromptAppearance = appearance12;
            this.gridDFeCnpjs.DisplayLayout.MaxColScrollRegions = 1;
            this.gridDFeCnpjs.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridDFeCnpjs.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridDFeCnpjs.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridDFeCnpjs.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            this.gridDFeCnpjs.DisplayLayout.Override.CardAreaAppearance = appearance13;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridDFeCnpjs.DisplayLayout.Override.CellAppearance = appearance14;
            this.gridDFeCnpjs.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridDFeCnpjs.DisplayLayout.Override.CellPadding = 0;
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDFeCnpjs.DisplayLayout.Override.GroupByRowAppearance = appearance15;
            appearance16.TextHAlignAsString = "Left";
            this.gridDFeCnpjs.DisplayLayout.Override.HeaderAppearance = appearance16;
            this.gridDFeCnpjs.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.BorderColor = System.Drawing.Color.Silver;
            this.gridDFeCnpjs.DisplayLayout.Override.RowAppearance = appearance17;
            this.gridDFeCnpjs.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridDFeCnpjs.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridDFeCnpjs.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance18.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridDFeCnpjs.DisplayLayout.Override.TemplateAddRowAppearance = appearance18;
            this.gridDFeCnpjs.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
            this.gridDFeCnpjs.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridDFeCnpjs.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridDFeCnpjs.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridDFeCnpjs.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridDFeCnpjs.Location = new System.Drawing.Point(3, 44);
            this.gridDFeCnpjs.Name = "gridDFeCnpjs";
            this.gridDFeCnpjs.Size = new System.Drawing.Size(579, 206);
            this.gridDFeCnpjs.TabIndex = 2;
            this.gridDFeCnpjs.Text = "ultraGrid1";
            // 
            // dsTorrelioJob
            // 
            this.dsTorrelioJob.DataSetName = "dsTorrelioJob";
            this.dsTorrelioJob.Tables.AddRange(new System.Data.DataTable[] {
            this.tbAutomaticFields,
            this.dtFormularyCte,
            this.dtEncodeType,
            this.dtEncodeCompactType,
            this.tbDadosAdic,
            this.tbERPState,
            this.dtCNPJsCPFs,
            this.dtDFeCnpjs,
            this.dtNomenclature});
            // 
            // tbAutomaticFields
            // 
            this.tbAutomaticFields.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcName,
            this.dcValue});
            this.tbAutomaticFields.TableName = "tbAutomaticFields";
            this.dcName.Caption = "Nome";
            this.dcName.ColumnName = "name";
            this.dcValue.Caption = "Valor";
            this.dcValue.ColumnName = "value";
            // 
            // dtFormularyCte
            // 
            this.dtFormularyCte.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtFormularyCte.TableName = "dtFormularyCTe";
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            this.dataColumn1.DataType = typeof(short);
            this.dataColumn2.Caption = "Nome da configuração";
            this.dataColumn2.ColumnName = "name";
            // 
            // dtEncodeType
            // 
            this.dtEncodeType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4});
            this.dtEncodeType.TableName = "dtEncodeType";
            this.dataColumn3.Caption = "Id";
            this.dataColumn3.ColumnName = "id";
            this.dataColumn4.Caption = "Nome";
            this.dataColumn4.ColumnName = "name";
            // 
            // dtEncodeCompactType
            // 
            this.dtEncodeCompactType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn15,
            this.dataColumn16});
            this.dtEncodeCompactType.TableName = "dtEncodeCompactType";
            this.dataColumn15.Caption = "ID";
            this.dataColumn15.ColumnName = "id";
            this.dataColumn16.Caption = "Nome";
            this.dataColumn16.ColumnName = "name";
            // 
            // tbDadosAdic
            // 
            this.tbDadosAdic.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn17,
            this.dataColumn18});
            this.tbDadosAdic.TableName = "tbDadosAdic";
            this.dataColumn17.Caption = "Nome";
            this.dataColumn17.ColumnName = "name";
            this.dataColumn18.Caption = "Valor";
            this.dataColumn18.ColumnName = "value";
            // 
            // tbERPState
            // 
            this.tbERPState.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn19,
            this.dataColumn20});
            this.tbERPState.TableName = "tbERPState";
            this.dataColumn19.ColumnName = "Id";
            this.dataColumn19.DataType = typeof(int);
            this.dataColumn19.ReadOnly = true;
            this.dataColumn20.ColumnName = "Descrição";
            this.dataColumn20.ReadOnly = true;
            // 
            // dtCNPJsCPFs
            // 
            this.dtCNPJsCPFs.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn21});
            this.dtCNPJsCPFs.TableName = "dtCNPJsCPFs";
            this.dataColumn21.Caption = "CNPJ / CPF";
            this.dataColumn21.ColumnName = "CNPJCPF";
            // 
            // dtDFeCnpjs
            // 
            this.dtDFeCnpjs.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn22});
            this.dtDFeCnpjs.TableName = "dtDFeCnpjs";
            this.dataColumn22.ColumnName = "CNPJ";
            // 
            // dtNomenclature
            // 
            this.dtNomenclature.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn23,
            this.dataColumn24});
            this.dtNomenclature.TableName = "dtNomenclature";
            this.dataColumn23.ColumnName = "Id";
            this.dataColumn24.Caption = "Nome";
            this.dataColumn24.ColumnName = "Name";
            // 
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.AutoScroll = true;
            this.ultraTabPageControl8.Controls.Add(this.panelImpressao);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(585, 253);
            // 
            // panelImpressao
            // 
            this.panelImpressao.AutoScroll = true;
            this.panelImpressao.Controls.Add(this.grpDuplicate);
            this.panelImpressao.Controls.Add(this.chkPrintPortal);
            this.panelImpressao.Controls.Add(this.chkFCP);
            this.panelImpressao.Controls.Add(this.chkDeliveryProhibited);
            this.panelImpressao.Controls.Add(this.gbZpl);
            this.panelImpressao.Controls.Add(this.chkAutomaticPrintForCancel);
            this.panelImpressao.Controls.Add(this.grpContingencyImpression);
            this.panelImpressao.Controls.Add(this.gbLogotipo);
            this.panelImpressao.Controls.Add(this.chkAddRastroToInfAdProd);
            this.panelImpressao.Controls.Add(this.ultraGroupBox3);
            this.panelImpressao.Controls.Add(this.chkGrouped);
            this.panelImpressao.Controls.Add(this.ultraGroupBox4);
            this.panelImpressao.Controls.Add(this.chkUseDirectPrintConfigFromOutputConn);
            this.panelImpressao.Controls.Add(this.grpClearableFields);
            this.panelImpressao.Controls.Add(this.grpDynamicFields);
            this.panelImpressao.Controls.Add(this.chkUseMedicalSummaryLine);
            this.panelImpressao.Controls.Add(this.chkReplicateNfciToInfAdProd);
            this.panelImpressao.Controls.Add(this.chkAgroupProductLots);
            this.panelImpressao.Controls.Add(this.chkNotPrintDetVag);
            this.panelImpressao.Controls.Add(this.chkFileEnvAsPrintBatch);
            this.panelImpressao.Controls.Add(this.chkHideRemDocuments);
            this.panelImpressao.Controls.Add(this.chkHandleResentDocumentAsReprint);
            this.panelImpressao.Controls.Add(this.chkIgnoreMedicalData);
            this.panelImpressao.Controls.Add(this.chkPrintCCe);
            this.panelImpressao.Controls.Add(this.chkSequentialPrint);
            this.panelImpressao.Controls.Add(this.chkCreateProductLine);
            this.panelImpressao.Controls.Add(this.chkOrderItemsAlphabetically);
            this.panelImpressao.Location = new System.Drawing.Point(0, 0);
            this.panelImpressao.Name = "panelImpressao";
            this.panelImpressao.Size = new System.Drawing.Size(585, 263);
            this.panelImpressao.TabIndex = 94;
            // 
            // grpDuplicate
            // 
            this.grpDuplicate.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.grpDuplicate.Controls.Add(this.txtDupLandscapePag2);
            this.grpDuplicate.Controls.Add(this.txtDupLandscapePag1);
            this.grpDuplicate.Controls.Add(this.ultraLabel18);
            this.grpDuplicate.Controls.Add(this.ultraLabel40);
            this.grpDuplicate.Controls.Add(this.txtDupPag2);
            this.grpDuplicate.Controls.Add(this.txtDupPag1);
            this.grpDuplicate.Controls.Add(this.ultraLabel41);
            this.grpDuplicate.Controls.Add(this.ultraLabel42);
            this.grpDuplicate.Location = new System.Drawing.Point(6, 822);
            this.grpDuplicate.Name = "grpDuplicate";
            this.grpDuplicate.Size = new System.Drawing.Size(559, 129);
            this.grpDuplicate.TabIndex = 99;
            this.grpDuplicate.Text = "Duplicatas";
            this.grpDuplicate.Visible = false;
            // 
            // txtDupLandscapePag2
            // 
            this.txtDupLandscapePag2.AlwaysInEditMode = true;
            appearance19.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDupLandscapePag2.Appearance = appearance19;
            this.txtDupLandscapePag2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDupLandscapePag2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDupLandscapePag2.Location = new System.Drawing.Point(241, 100);
            this.txtDupLandscapePag2.MaskInput = "nnnnn";
            this.txtDupLandscapePag2.MaxValue = 99999;
            this.txtDupLandscapePag2.MinValue = 0;
            this.txtDupLandscapePag2.Name = "txtDupLandscapePag2";
            this.txtDupLandscapePag2.PromptChar = ' ';
            this.txtDupLandscapePag2.Size = new System.Drawing.Size(116, 21);
            this.txtDupLandscapePag2.TabIndex = 78;
            // 
            // txtDupLandscapePag1
            // 
            this.txtDupLandscapePag1.AlwaysInEditMode = true;
            appearance20.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDupLandscapePag1.Appearance = appearance20;
            this.txtDupLandscapePag1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDupLandscapePag1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDupLandscapePag1.Location = new System.Drawing.Point(241, 73);
            this.txtDupLandscapePag1.MaskInput = "nnnnn";
            this.txtDupLandscapePag1.MaxValue = 99999;
            this.txtDupLandscapePag1.MinValue = 0;
            this.txtDupLandscapePag1.Name = "txtDupLandscapePag1";
            this.txtDupLandscapePag1.PromptChar = ' ';
            this.txtDupLandscapePag1.Size = new System.Drawing.Size(116, 21);
            this.txtDupLandscapePag1.TabIndex = 77;
            // 
            // ultraLabel18
            // 
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel18.Location = new System.Drawing.Point(12, 104);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(202, 14);
            this.ultraLabel18.TabIndex = 76;
            this.ultraLabel18.Text = "Quantidade segunda página paisagem:";
            // 
            // ultraLabel40
            // 
            this.ultraLabel40.AutoSize = true;
            this.ultraLabel40.Location = new System.Drawing.Point(12, 77);
            this.ultraLabel40.Name = "ultraLabel40";
            this.ultraLabel40.Size = new System.Drawing.Size(199, 14);
            this.ultraLabel40.TabIndex = 75;
            this.ultraLabel40.Text = "Quantidade primeira página paisagem:";
            // 
            // txtDupPag2
            // 
            this.txtDupPag2.AlwaysInEditMode = true;
            appearance21.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDupPag2.Appearance = appearance21;
            this.txtDupPag2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDupPag2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDupPag2.Location = new System.Drawing.Point(241, 46);
            this.txtDupPag2.MaskInput = "nnnnn";
            this.txtDupPag2.MaxValue = 99999;
            this.txtDupPag2.MinValue = 0;
            this.txtDupPag2.Name = "txtDupPag2";
            this.txtDupPag2.PromptChar = ' ';
            this.txtDupPag2.Size = new System.Drawing.Size(116, 21);
            this.txtDupPag2.TabIndex = 74;
            // 
            // txtDupPag1
            // 
            this.txtDupPag1.AlwaysInEditMode = true;
            appearance22.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDupPag1.Appearance = appearance22;
            this.txtDupPag1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDupPag1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDupPag1.Location = new System.Drawing.Point(241, 19);
            this.txtDupPag1.MaskInput = "nnnnn";
            this.txtDupPag1.MaxValue = 99999;
            this.txtDupPag1.MinValue = 0;
            this.txtDupPag1.Name = "txtDupPag1";
            this.txtDupPag1.PromptChar = ' ';
            this.txtDupPag1.Size = new System.Drawing.Size(116, 21);
            this.txtDupPag1.TabIndex = 73;
            // 
            // ultraLabel41
            // 
            this.ultraLabel41.AutoSize = true;
            this.ultraLabel41.Location = new System.Drawing.Point(12, 50);
            this.ultraLabel41.Name = "ultraLabel41";
            this.ultraLabel41.Size = new System.Drawing.Size(185, 14);
            this.ultraLabel41.TabIndex = 42;
            this.ultraLabel41.Text = "Quantidade segunda página retrato:";
            // 
            // ultraLabel42
            // 
            this.ultraLabel42.AutoSize = true;
            this.ultraLabel42.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel42.Name = "ultraLabel42";
            this.ultraLabel42.Size = new System.Drawing.Size(183, 14);
            this.ultraLabel42.TabIndex = 40;
            this.ultraLabel42.Text = "Quantidade primeira página retrato:";
            // 
            // chkPrintPortal
            // 
            this.chkPrintPortal.AutoSize = true;
            this.chkPrintPortal.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkPrintPortal.Location = new System.Drawing.Point(12, 258);
            this.chkPrintPortal.Name = "chkPrintPortal";
            this.chkPrintPortal.Size = new System.Drawing.Size(334, 17);
            this.chkPrintPortal.TabIndex = 104;
            this.chkPrintPortal.Text = "Exibir impressão pelo portal nas informações complementares";
            // 
            // chkFCP
            // 
            this.chkFCP.AutoSize = true;
            this.chkFCP.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkFCP.Location = new System.Drawing.Point(12, 281);
            this.chkFCP.Name = "chkFCP";
            this.chkFCP.Size = new System.Drawing.Size(241, 17);
            this.chkFCP.TabIndex = 103;
            this.chkFCP.Text = "Adicionar informações do FCP na tag infCpl";
            // 
            // chkDeliveryProhibited
            // 
            this.chkDeliveryProhibited.AutoSize = true;
            this.chkDeliveryProhibited.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDeliveryProhibited.Location = new System.Drawing.Point(12, 235);
            this.chkDeliveryProhibited.Name = "chkDeliveryProhibited";
            this.chkDeliveryProhibited.Size = new System.Drawing.Size(290, 17);
            this.chkDeliveryProhibited.TabIndex = 101;
            this.chkDeliveryProhibited.Text = "Exibir marca d\'água entrega futura CFOP(5119,5922)";
            // 
            // gbZpl
            // 
            this.gbZpl.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.gbZpl.Controls.Add(this.chkUseZpl);
            this.gbZpl.Controls.Add(this.zplModelTextEditor);
            this.gbZpl.Controls.Add(this.btnClearZplModel);
            this.gbZpl.Controls.Add(this.ultraLabel13);
            this.gbZpl.Controls.Add(this.btnSelectZplModel);
            this.gbZpl.Location = new System.Drawing.Point(6, 961);
            this.gbZpl.Name = "gbZpl";
            this.gbZpl.Size = new System.Drawing.Size(559, 83);
            this.gbZpl.TabIndex = 99;
            this.gbZpl.Text = "Configurações ZPL";
            // 
            // chkUseZpl
            // 
            this.chkUseZpl.AutoSize = true;
            this.chkUseZpl.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseZpl.Location = new System.Drawing.Point(10, 23);
            this.chkUseZpl.Name = "chkUseZpl";
            this.chkUseZpl.Size = new System.Drawing.Size(136, 17);
            this.chkUseZpl.TabIndex = 70;
            this.chkUseZpl.Text = "Utilizar Impressão ZPL";
            this.chkUseZpl.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // zplModelTextEditor
            // 
            appearance23.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance23.BackColor2 = System.Drawing.Color.Transparent;
            appearance23.ForeColor = System.Drawing.Color.White;
            this.zplModelTextEditor.Appearance = appearance23;
            this.zplModelTextEditor.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.zplModelTextEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.zplModelTextEditor.Enabled = false;
            this.zplModelTextEditor.Location = new System.Drawing.Point(195, 52);
            this.zplModelTextEditor.Name = "zplModelTextEditor";
            this.zplModelTextEditor.ReadOnly = true;
            this.zplModelTextEditor.Size = new System.Drawing.Size(257, 21);
            this.zplModelTextEditor.TabIndex = 0;
            // 
            // btnClearZplModel
            // 
            this.btnClearZplModel.Enabled = false;
            this.btnClearZplModel.Location = new System.Drawing.Point(500, 51);
            this.btnClearZplModel.Name = "btnClearZplModel";
            this.btnClearZplModel.Size = new System.Drawing.Size(51, 23);
            this.btnClearZplModel.TabIndex = 2;
            this.btnClearZplModel.Text = "Limpar";
            this.btnClearZplModel.Click += new System.EventHandler(this.btnClearZplModel_Click);
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(10, 56);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(127, 14);
            this.ultraLabel13.TabIndex = 69;
            this.ultraLabel13.Text = "Modelo do arquivo ZPL :";
            // 
            // btnSelectZplModel
            // 
            this.btnSelectZplModel.Enabled = false;
            this.btnSelectZplModel.Location = new System.Drawing.Point(458, 51);
            this.btnSelectZplModel.Name = "btnSelectZplModel";
            this.btnSelectZplModel.Size = new System.Drawing.Size(36, 23);
            this.btnSelectZplModel.TabIndex = 1;
            this.btnSelectZplModel.Text = "...";
            this.btnSelectZplModel.Click += new System.EventHandler(this.btnSelectZplModel_Click);
            // 
            // chkAutomaticPrintForCancel
            // 
            this.chkAutomaticPrintForCancel.AutoSize = true;
            this.chkAutomaticPrintForCancel.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomaticPrintForCancel.Location = new System.Drawing.Point(12, 304);
            this.chkAutomaticPrintForCancel.Name = "chkAutomaticPrintForCancel";
            this.chkAutomaticPrintForCancel.Size = new System.Drawing.Size(331, 17);
            this.chkAutomaticPrintForCancel.TabIndex = 98;
            this.chkAutomaticPrintForCancel.Text = "Imprimir automaticamente após autorização do cancelamento";
            this.chkAutomaticPrintForCancel.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // grpContingencyImpression
            // 
            this.grpContingencyImpression.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.grpContingencyImpression.Controls.Add(this.txtContingencyEPECTotalPrint);
            this.grpContingencyImpression.Controls.Add(this.ultraLabel11);
            this.grpContingencyImpression.Location = new System.Drawing.Point(6, 762);
            this.grpContingencyImpression.Name = "grpContingencyImpression";
            this.grpContingencyImpression.Size = new System.Drawing.Size(559, 52);
            this.grpContingencyImpression.TabIndex = 97;
            this.grpContingencyImpression.Text = "Contingência";
            // 
            // txtContingencyEPECTotalPrint
            // 
            this.txtContingencyEPECTotalPrint.AlwaysInEditMode = true;
            appearance24.BackColor = System.Drawing.Color.White;
            this.txtContingencyEPECTotalPrint.Appearance = appearance24;
            this.txtContingencyEPECTotalPrint.BackColor = System.Drawing.Color.White;
            this.txtContingencyEPECTotalPrint.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtContingencyEPECTotalPrint.Location = new System.Drawing.Point(241, 19);
            this.txtContingencyEPECTotalPrint.MaskInput = "nnnn";
            this.txtContingencyEPECTotalPrint.MaxValue = 999;
            this.txtContingencyEPECTotalPrint.MinValue = 0;
            this.txtContingencyEPECTotalPrint.Name = "txtContingencyEPECTotalPrint";
            this.txtContingencyEPECTotalPrint.Nullable = true;
        }
    }
}
