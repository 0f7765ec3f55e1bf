namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    partial class CTeJobDialog
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeJobDialog));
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
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            this.chkIntegrateCodeBarFsda.GlyphInfo = global::Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateCodeBarFsda.Location = new System.Drawing.Point(13, 87);
            this.chkIntegrateCodeBarFsda.Name = "chkIntegrateCodeBarFsda";
            this.chkIntegrateCodeBarFsda.Size = new System.Drawing.Size(184, 17);
            this.chkIntegrateCodeBarFsda.TabIndex = 22;
            this.chkIntegrateCodeBarFsda.Text = "Integrar código de barras FS-DA";
            this.chkIntegrateCodeBarFsda.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkGenerateErrorIntegrationOnSchemaFail
            // 
            this.chkGenerateErrorIntegrationOnSchemaFail.AutoSize = true;
            this.chkGenerateErrorIntegrationOnSchemaFail.GlyphInfo = global::Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGenerateErrorIntegrationOnSchemaFail.Location = new System.Drawing.Point(13, 15);
            this.chkGenerateErrorIntegrationOnSchemaFail.Name = "chkGenerateErrorIntegrationOnSchemaFail";
            this.chkGenerateErrorIntegrationOnSchemaFail.Size = new System.Drawing.Size(351, 17);
            this.chkGenerateErrorIntegrationOnSchemaFail.TabIndex = 16;
            this.chkGenerateErrorIntegrationOnSchemaFail.Text = "Gerar integração de erros para documentos com falha de schema";
            this.chkGenerateErrorIntegrationOnSchemaFail.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkHandleResentDocumentAsIntegration
            // 
            this.chkHandleResentDocumentAsIntegration.AutoSize = true;
            this.chkHandleResentDocumentAsIntegration.GlyphInfo = global::Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkHandleResentDocumentAsIntegration.Location = new System.Drawing.Point(13, 38);
            this.chkHandleResentDocumentAsIntegration.Name = "chkHandleResentDocumentAsIntegration";
            this.chkHandleResentDocumentAsIntegration.Size = new System.Drawing.Size(256, 17);
            this.chkHandleResentDocumentAsIntegration.TabIndex = 20;
            this.chkHandleResentDocumentAsIntegration.Text = "Gerar integrações de status final para reenvios";
            this.chkHandleResentDocumentAsIntegration.CheckedChanged += new System.EventHandler(this.chkHandleResentDocumentAsIntegration_CheckedChanged_1);
            // 
            // chkIntegrateProc
            // 
            this.chkIntegrateProc.AutoSize = true;
            this.chkIntegrateProc.GlyphInfo = global::Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateProc.Location = new System.Drawing.Point(13, 63);
            this.chkIntegrateProc.Name = "chkIntegrateProc";
            this.chkIntegrateProc.Size = new System.Drawing.Size(87, 17);
            this.chkIntegrateProc.TabIndex = 21;
            this.chkIntegrateProc.Text = "Integrar Proc";
            this.chkIntegrateProc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.formPanel);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(600, 297);
            // 
            // formPanel
            // 
            this.formPanel.Controls.Add(this.toolStrip);
            this.formPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formPanel.Location = new System.Drawing.Point(0, 0);
            this.formPanel.Name = "formPanel";
            this.formPanel.Size = new System.Drawing.Size(600, 297);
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
            this.toolStrip.Size = new System.Drawing.Size(600, 27);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddForm
            // 
            this.btnAddForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddForm.Image = ((System.Drawing.Image)(resources.GetObject("btnAddForm.Image")));
            this.btnAddForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddForm.Name = "btnAddForm";
            this.btnAddForm.Size = new System.Drawing.Size(29, 24);
            this.btnAddForm.Text = "Adicionar formulário";
            this.btnAddForm.Click += new System.EventHandler(this.btnAddForm_Click);
            // 
            // btnEditForm
            // 
            this.btnEditForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditForm.Image = ((System.Drawing.Image)(resources.GetObject("btnEditForm.Image")));
            this.btnEditForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditForm.Name = "btnEditForm";
            this.btnEditForm.Size = new System.Drawing.Size(29, 24);
            this.btnEditForm.Text = "Editar formulário";
            this.btnEditForm.Click += new System.EventHandler(this.btnEditForm_Click);
            // 
            // btnRemoveForm
            // 
            this.btnRemoveForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveForm.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveForm.Image")));
            this.btnRemoveForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveForm.Name = "btnRemoveForm";
            this.btnRemoveForm.Size = new System.Drawing.Size(29, 24);
            this.btnRemoveForm.Text = "Remover formulário";
            this.btnRemoveForm.Click += new System.EventHandler(this.btnRemoveForm_Click);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.panel2);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(600, 297);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.rbPortraitLandscape);
            this.panel2.Controls.Add(this.rbLandscape);
            this.panel2.Controls.Add(this.rbPortrait);
            this.panel2.Controls.Add(this.btnCTeFormContingencyLandscape);
            this.panel2.Controls.Add(this.btnCTeFormLandscape);
            this.panel2.Controls.Add(this.txtContingencyFormularyCTeLandscape);
            this.panel2.Controls.Add(this.lblCTeFormContingencyLandscape);
            this.panel2.Controls.Add(this.txtFormularyCTeLandscape);
            this.panel2.Controls.Add(this.lblCTeFormLandscape);
            this.panel2.Controls.Add(this.ultraGroupBox3);
            this.panel2.Controls.Add(this.txtNPrint);
            this.panel2.Controls.Add(this.ultraLabel18);
            this.panel2.Controls.Add(this.ultraGroupBox9);
            this.panel2.Controls.Add(this.ultraLabel10);
            this.panel2.Controls.Add(this.ultraGroupBox8);
            this.panel2.Controls.Add(this.txtFinalTag);
            this.panel2.Controls.Add(this.ultraLabel15);
            this.panel2.Controls.Add(this.txtInitialTag);
            this.panel2.Controls.Add(this.btnCTeFormContingency);
            this.panel2.Controls.Add(this.btnCTeForm);
            this.panel2.Controls.Add(this.txtContingencyFormularyCTe);
            this.panel2.Controls.Add(this.lblCTeFormContingency);
            this.panel2.Controls.Add(this.txtFormularyCTe);
            this.panel2.Controls.Add(this.lblCTeForm);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(600, 297);
            this.panel2.TabIndex = 73;
            // 
            // rbPortraitLandscape
            // 
            this.rbPortraitLandscape.AutoSize = true;
            this.rbPortraitLandscape.Location = new System.Drawing.Point(146, 10);
            this.rbPortraitLandscape.Name = "rbPortraitLandscape";
            this.rbPortraitLandscape.Size = new System.Drawing.Size(137, 19);
            this.rbPortraitLandscape.TabIndex = 97;
            this.rbPortraitLandscape.Text = "Retrato e Paisagem";
            this.rbPortraitLandscape.UseVisualStyleBackColor = true;
            this.rbPortraitLandscape.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(73, 10);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(84, 19);
            this.rbLandscape.TabIndex = 96;
            this.rbLandscape.Text = "Paisagem";
            this.rbLandscape.UseVisualStyleBackColor = true;
            this.rbLandscape.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new System.Drawing.Point(12, 10);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(68, 19);
            this.rbPortrait.TabIndex = 95;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Retrato";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnCTeFormContingencyLandscape
            // 
            this.btnCTeFormContingencyLandscape.AutoSize = true;
            this.btnCTeFormContingencyLandscape.Location = new System.Drawing.Point(477, 112);
            this.btnCTeFormContingencyLandscape.Name = "btnCTeFormContingencyLandscape";
            this.btnCTeFormContingencyLandscape.Size = new System.Drawing.Size(77, 24);
            this.btnCTeFormContingencyLandscape.TabIndex = 88;
            this.btnCTeFormContingencyLandscape.Text = "Selecionar...";
            this.btnCTeFormContingencyLandscape.Click += new System.EventHandler(this.btnCTeFormContingencyLandscape_Click);
            // 
            // btnCTeFormLandscape
            // 
            this.btnCTeFormLandscape.AutoSize = true;
            this.btnCTeFormLandscape.Location = new System.Drawing.Point(477, 85);
            this.btnCTeFormLandscape.Name = "btnCTeFormLandscape";
            this.btnCTeFormLandscape.Size = new System.Drawing.Size(77, 24);
            this.btnCTeFormLandscape.TabIndex = 89;
            this.btnCTeFormLandscape.Text = "Selecionar...";
            this.btnCTeFormLandscape.Click += new System.EventHandler(this.btnCTeFormLandscape_Click);
            // 
            // txtContingencyFormularyCTeLandscape
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtContingencyFormularyCTeLandscape.Appearance = appearance1;
            this.txtContingencyFormularyCTeLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtContingencyFormularyCTeLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtContingencyFormularyCTeLandscape.Enabled = false;
            this.txtContingencyFormularyCTeLandscape.Location = new System.Drawing.Point(179, 113);
            this.txtContingencyFormularyCTeLandscape.Name = "txtContingencyFormularyCTeLandscape";
            this.txtContingencyFormularyCTeLandscape.ReadOnly = true;
            this.txtContingencyFormularyCTeLandscape.Size = new System.Drawing.Size(292, 21);
            this.txtContingencyFormularyCTeLandscape.TabIndex = 86;
            this.txtContingencyFormularyCTeLandscape.TabStop = false;
            // 
            // lblCTeFormContingencyLandscape
            // 
            this.lblCTeFormContingencyLandscape.AutoSize = true;
            this.lblCTeFormContingencyLandscape.Location = new System.Drawing.Point(9, 116);
            this.lblCTeFormContingencyLandscape.Name = "lblCTeFormContingencyLandscape";
            this.lblCTeFormContingencyLandscape.Size = new System.Drawing.Size(132, 14);
            this.lblCTeFormContingencyLandscape.TabIndex = 90;
            this.lblCTeFormContingencyLandscape.Text = "Paisagem (contingência):";
            // 
            // txtFormularyCTeLandscape
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtFormularyCTeLandscape.Appearance = appearance2;
            this.txtFormularyCTeLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyCTeLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtFormularyCTeLandscape.Enabled = false;
            this.txtFormularyCTeLandscape.Location = new System.Drawing.Point(179, 86);
            this.txtFormularyCTeLandscape.Name = "txtFormularyCTeLandscape";
            this.txtFormularyCTeLandscape.ReadOnly = true;
            this.txtFormularyCTeLandscape.Size = new System.Drawing.Size(292, 21);
            this.txtFormularyCTeLandscape.TabIndex = 87;
            this.txtFormularyCTeLandscape.TabStop = false;
            // 
            // lblCTeFormLandscape
            // 
            this.lblCTeFormLandscape.AutoSize = true;
            this.lblCTeFormLandscape.Location = new System.Drawing.Point(9, 89);
            this.lblCTeFormLandscape.Name = "lblCTeFormLandscape";
            this.lblCTeFormLandscape.Size = new System.Drawing.Size(58, 14);
            this.lblCTeFormLandscape.TabIndex = 91;
            this.lblCTeFormLandscape.Text = "Paisagem:";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox3.Controls.Add(this.txtPJLFooterCTe);
            this.ultraGroupBox3.Controls.Add(this.txtPJLHeaderCTe);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel20);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel21);
            this.ultraGroupBox3.Location = new System.Drawing.Point(9, 315);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(557, 83);
            this.ultraGroupBox3.TabIndex = 9;
            this.ultraGroupBox3.Text = "PJL";
            // 
            // txtPJLFooterCTe
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.txtPJLFooterCTe.Appearance = appearance3;
            this.txtPJLFooterCTe.BackColor = System.Drawing.Color.White;
            this.txtPJLFooterCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtPJLFooterCTe.Location = new System.Drawing.Point(356, 19);
            this.txtPJLFooterCTe.MaxLength = 255;
            this.txtPJLFooterCTe.Multiline = true;
            this.txtPJLFooterCTe.Name = "txtPJLFooterCTe";
            this.txtPJLFooterCTe.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLFooterCTe.Size = new System.Drawing.Size(189, 60);
            this.txtPJLFooterCTe.TabIndex = 1;
            this.txtPJLFooterCTe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtPJLHeaderCTe
            // 
            appearance4.BackColor = System.Drawing.Color.White;
            this.txtPJLHeaderCTe.Appearance = appearance4;
            this.txtPJLHeaderCTe.BackColor = System.Drawing.Color.White;
            this.txtPJLHeaderCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtPJLHeaderCTe.Location = new System.Drawing.Point(84, 19);
            this.txtPJLHeaderCTe.MaxLength = 255;
            this.txtPJLHeaderCTe.Multiline = true;
            this.txtPJLHeaderCTe.Name = "txtPJLHeaderCTe";
            this.txtPJLHeaderCTe.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLHeaderCTe.Size = new System.Drawing.Size(201, 60);
            this.txtPJLHeaderCTe.TabIndex = 0;
            this.txtPJLHeaderCTe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel20
            // 
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel20.Location = new System.Drawing.Point(291, 31);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel20.TabIndex = 1;
            this.ultraLabel20.Text = "Rodapé:";
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.AutoSize = true;
            this.ultraLabel21.Location = new System.Drawing.Point(0, 31);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel21.TabIndex = 0;
            this.ultraLabel21.Text = "Cabeçalho:";
            // 
            // txtNPrint
            // 
            this.txtNPrint.AlwaysInEditMode = true;
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNPrint.Appearance = appearance5;
            this.txtNPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNPrint.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtNPrint.Location = new System.Drawing.Point(136, 140);
            this.txtNPrint.MaskInput = "nnn";
            this.txtNPrint.MaxValue = 990;
            this.txtNPrint.MinValue = 0;
            this.txtNPrint.Name = "txtNPrint";
            this.txtNPrint.Nullable = true;
            this.txtNPrint.PromptChar = ' ';
            this.txtNPrint.Size = new System.Drawing.Size(53, 21);
            this.txtNPrint.TabIndex = 4;
            this.txtNPrint.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel18
            // 
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel18.Location = new System.Drawing.Point(9, 143);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(124, 14);
            this.ultraLabel18.TabIndex = 85;
            this.ultraLabel18.Text = "Número de impressões:";
            // 
            // ultraGroupBox9
            // 
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox9.Controls.Add(this.txtRawDataContingency);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel12);
            this.ultraGroupBox9.Controls.Add(this.txtPrinterContingency);
            this.ultraGroupBox9.Controls.Add(this.btnFindPrinterContingencia);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel11);
            this.ultraGroupBox9.Location = new System.Drawing.Point(-1, 243);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(567, 71);
            this.ultraGroupBox9.TabIndex = 8;
            this.ultraGroupBox9.Text = "Impressão em contingência";
            // 
            // txtRawDataContingency
            // 
            appearance6.BackColor = System.Drawing.Color.White;
            this.txtRawDataContingency.Appearance = appearance6;
            this.txtRawDataContingency.BackColor = System.Drawing.Color.White;
            this.txtRawDataContingency.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtRawDataContingency.Location = new System.Drawing.Point(137, 45);
            this.txtRawDataContingency.Name = "txtRawDataContingency";
            this.txtRawDataContingency.Size = new System.Drawing.Size(418, 21);
            this.txtRawDataContingency.TabIndex = 2;
            this.txtRawDataContingency.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(8, 52);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(133, 14);
            this.ultraLabel12.TabIndex = 59;
            this.ultraLabel12.Text = "Comandos de impressão:";
            // 
            // txtPrinterContingency
            // 
            appearance7.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance7.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinterContingency.Appearance = appearance7;
            this.txtPrinterContingency.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinterContingency.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtPrinterContingency.Location = new System.Drawing.Point(137, 18);
            this.txtPrinterContingency.Name = "txtPrinterContingency";
            this.txtPrinterContingency.ReadOnly = true;
            this.txtPrinterContingency.Size = new System.Drawing.Size(335, 21);
            this.txtPrinterContingency.TabIndex = 0;
            this.txtPrinterContingency.TabStop = false;
            this.txtPrinterContingency.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnFindPrinterContingencia
            // 
            this.btnFindPrinterContingencia.Location = new System.Drawing.Point(478, 17);
            this.btnFindPrinterContingencia.Name = "btnFindPrinterContingencia";
            this.btnFindPrinterContingencia.Size = new System.Drawing.Size(77, 24);
            this.btnFindPrinterContingencia.TabIndex = 1;
            this.btnFindPrinterContingencia.Text = "Procurar";
            this.btnFindPrinterContingencia.Click += new System.EventHandler(this.btnFindPrinterContingencia_Click);
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.Location = new System.Drawing.Point(13, 25);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(152, 17);
            this.ultraLabel11.TabIndex = 55;
            this.ultraLabel11.Text = "Impressora destino:";
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(387, 143);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(51, 14);
            this.ultraLabel10.TabIndex = 79;
            this.ultraLabel10.Text = "Tag final:";
            // 
            // ultraGroupBox8
            // 
            this.ultraGroupBox8.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox8.Controls.Add(this.txtRawData);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel13);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel14);
            this.ultraGroupBox8.Controls.Add(this.txtPrinter);
            this.ultraGroupBox8.Controls.Add(this.btnFindPrinter);
            this.ultraGroupBox8.Location = new System.Drawing.Point(-1, 165);
            this.ultraGroupBox8.Name = "ultraGroupBox8";
            this.ultraGroupBox8.Size = new System.Drawing.Size(564, 72);
            this.ultraGroupBox8.TabIndex = 7;
            this.ultraGroupBox8.Text = "Impressão";
            // 
            // txtRawData
            // 
            appearance8.BackColor = System.Drawing.Color.White;
            this.txtRawData.Appearance = appearance8;
            this.txtRawData.BackColor = System.Drawing.Color.White;
            this.txtRawData.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtRawData.Location = new System.Drawing.Point(137, 45);
            this.txtRawData.Name = "txtRawData";
            this.txtRawData.Size = new System.Drawing.Size(418, 21);
            this.txtRawData.TabIndex = 2;
            this.txtRawData.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(7, 48);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(133, 14);
            this.ultraLabel13.TabIndex = 60;
            this.ultraLabel13.Text = "Comandos de impressão:";
            // 
            // ultraLabel14
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            appearance9.BackColor2 = System.Drawing.Color.Transparent;
            this.ultraLabel14.Appearance = appearance9;
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(6, 25);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(104, 14);
            this.ultraLabel14.TabIndex = 49;
            this.ultraLabel14.Text = "Impressora destino:";
            // 
            // txtPrinter
            // 
            appearance10.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance10.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinter.Appearance = appearance10;
            this.txtPrinter.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinter.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtPrinter.Location = new System.Drawing.Point(137, 18);
            this.txtPrinter.Name = "txtPrinter";
            this.txtPrinter.ReadOnly = true;
            this.txtPrinter.Size = new System.Drawing.Size(335, 21);
            this.txtPrinter.TabIndex = 0;
            this.txtPrinter.TabStop = false;
            this.txtPrinter.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnFindPrinter
            // 
            this.btnFindPrinter.Location = new System.Drawing.Point(478, 17);
            this.btnFindPrinter.Name = "btnFindPrinter";
            this.btnFindPrinter.Size = new System.Drawing.Size(77, 24);
            this.btnFindPrinter.TabIndex = 1;
            this.btnFindPrinter.Text = "Procurar";
            this.btnFindPrinter.Click += new System.EventHandler(this.btnFindPrinter_Click);
            // 
            // txtFinalTag
            // 
            appearance11.BackColor = System.Drawing.Color.White;
            this.txtFinalTag.Appearance = appearance11;
            this.txtFinalTag.BackColor = System.Drawing.Color.White;
            this.txtFinalTag.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtFinalTag.Location = new System.Drawing.Point(440, 140);
            this.txtFinalTag.Name = "txtFinalTag";
            this.txtFinalTag.Size = new System.Drawing.Size(114, 21);
            this.txtFinalTag.TabIndex = 6;
            this.txtFinalTag.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel15
            // 
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(194, 143);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(58, 14);
            this.ultraLabel15.TabIndex = 78;
            this.ultraLabel15.Text = "Tag inicial:";
            // 
            // txtInitialTag
            // 
            appearance12.BackColor = System.Drawing.Color.White;
            this.txtInitialTag.Appearance = appearance12;
            this.txtInitialTag.BackColor = System.Drawing.Color.White;
            this.txtInitialTag.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtInitialTag.Location = new System.Drawing.Point(259, 140);
            this.txtInitialTag.Name = "txtInitialTag";
            this.txtInitialTag.Size = new System.Drawing.Size(114, 21);
            this.txtInitialTag.TabIndex = 5;
            this.txtInitialTag.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnCTeFormContingency
            // 
            this.btnCTeFormContingency.AutoSize = true;
            this.btnCTeFormContingency.Location = new System.Drawing.Point(477, 58);
            this.btnCTeFormContingency.Name = "btnCTeFormContingency";
            this.btnCTeFormContingency.Size = new System.Drawing.Size(77, 24);
            this.btnCTeFormContingency.TabIndex = 1;
            this.btnCTeFormContingency.Text = "Selecionar...";
            this.btnCTeFormContingency.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // btnCTeForm
            // 
            this.btnCTeForm.AutoSize = true;
            this.btnCTeForm.Location = new System.Drawing.Point(477, 31);
            this.btnCTeForm.Name = "btnCTeForm";
            this.btnCTeForm.Size = new System.Drawing.Size(77, 24);
            this.btnCTeForm.TabIndex = 1;
            this.btnCTeForm.Text = "Selecionar...";
            this.btnCTeForm.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // txtContingencyFormularyCTe
            // 
            appearance13.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance13.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance13.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtContingencyFormularyCTe.Appearance = appearance13;
            this.txtContingencyFormularyCTe.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtContingencyFormularyCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtContingencyFormularyCTe.Enabled = false;
            this.txtContingencyFormularyCTe.Location = new System.Drawing.Point(179, 59);
            this.txtContingencyFormularyCTe.Name = "txtContingencyFormularyCTe";
            this.txtContingencyFormularyCTe.ReadOnly = true;
            this.txtContingencyFormularyCTe.Size = new System.Drawing.Size(292, 21);
            this.txtContingencyFormularyCTe.TabIndex = 0;
            this.txtContingencyFormularyCTe.TabStop = false;
            this.txtContingencyFormularyCTe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblCTeFormContingency
            // 
            this.lblCTeFormContingency.AutoSize = true;
            this.lblCTeFormContingency.Location = new System.Drawing.Point(9, 62);
            this.lblCTeFormContingency.Name = "lblCTeFormContingency";
            this.lblCTeFormContingency.Size = new System.Drawing.Size(164, 14);
            this.lblCTeFormContingency.TabIndex = 73;
            this.lblCTeFormContingency.Text = "Formulário CT-e (contingência):";
            // 
            // txtFormularyCTe
            // 
            appearance14.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance14.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance14.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtFormularyCTe.Appearance = appearance14;
            this.txtFormularyCTe.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtFormularyCTe.Enabled = false;
            this.txtFormularyCTe.Location = new System.Drawing.Point(179, 32);
            this.txtFormularyCTe.Name = "txtFormularyCTe";
            this.txtFormularyCTe.ReadOnly = true;
            this.txtFormularyCTe.Size = new System.Drawing.Size(292, 21);
            this.txtFormularyCTe.TabIndex = 0;
            this.txtFormularyCTe.TabStop = false;
            this.txtFormularyCTe.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblCTeForm
            // 
            this.lblCTeForm.AutoSize = true;
            this.lblCTeForm.Location = new System.Drawing.Point(9, 35);
            this.lblCTeForm.Name = "lblCTeForm";
            this.lblCTeForm.Size = new System.Drawing.Size(90, 14);
            this.lblCTeForm.TabIndex = 73;
            this.lblCTeForm.Text = "Formulário CT-e:";
            // 
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.Controls.Add(this.panel7);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(600, 297);
            // 
            // panel7
            // 
            this.panel7.AutoScroll = true;
            this.panel7.Controls.Add(this.txtXObsPrintBreaker);
            this.panel7.Controls.Add(this.lbXObsLandscape);
            this.panel7.Controls.Add(this.chkSearchColdDoc);
            this.panel7.Controls.Add(this.chkAddValueQRCode);
            this.panel7.Controls.Add(this.ultraGroupBox11);
            this.panel7.Controls.Add(this.ultraGroupBox10);
            this.panel7.Controls.Add(this.chkUseDirectPrintConfigFromOutputConn);
            this.panel7.Controls.Add(this.ultraGroupBox4);
            this.panel7.Controls.Add(this.chkPrintCCe);
            this.panel7.Controls.Add(this.grpClearableFields);
            this.panel7.Controls.Add(this.chkHandleResentDocumentAsReprint);
            this.panel7.Controls.Add(this.chkGrouped);
            this.panel7.Controls.Add(this.chkNotPrintDetVag);
            this.panel7.Controls.Add(this.chkSequentialPrint);
            this.panel7.Controls.Add(this.chkHideRemDocuments);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(600, 297);
            this.panel7.TabIndex = 94;
            // 
            // txtXObsPrintBreaker
            // 
            appearance15.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance15.BackColor2 = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.Color.White;
            this.txtXObsPrintBreaker.Appearance = appearance15;
            this.txtXObsPrintBreaker.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtXObsPrintBreaker.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtXObsPrintBreaker.Location = new System.Drawing.Point(422, 215);
            this.txtXObsPrintBreaker.MaxLength = 5;
            this.txtXObsPrintBreaker.Name = "txtXObsPrintBreaker";
            this.txtXObsPrintBreaker.Size = new System.Drawing.Size(133, 21);
            this.txtXObsPrintBreaker.TabIndex = 105;
            this.txtXObsPrintBreaker.Visible = false;
            this.txtXObsPrintBreaker.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lbXObsLandscape
            // 
            this.lbXObsLandscape.AutoSize = true;
            this.lbXObsLandscape.Location = new System.Drawing.Point(16, 219);
            this.lbXObsLandscape.Name = "lbXObsLandscape";
            this.lbXObsLandscape.Size = new System.Drawing.Size(391, 14);
            this.lbXObsLandscape.TabIndex = 106;
            this.lbXObsLandscape.Text = "Quantidade para quebra do PDF no campo de informações complementares:";
            this.lbXObsLandscape.Visible = false;
            // 
            // chkSearchColdDoc
            // 
            this.chkSearchColdDoc.AutoSize = true;
            this.chkSearchColdDoc.GlyphInfo = global::Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSearchColdDoc.Location = new System.Drawing.Point(13, 150);
            this.chkSearchColdDoc.Name = "chkSearchColdDoc";
            this.chkSearchColdDoc.Size = new System.Drawing.Size(256, 17);
            this.chkSearchColdDoc.TabIndex = 104;
            this.chkSearchColdDoc.Text = "Buscar autorização no Cold para PDF de CC-e";
            this.chkSearchColdDoc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAddValueQRCode
            // 
            this.chkAddValueQRCode.AutoSize = true;
            this.chkAddValueQRCode.GlyphInfo = global::Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAddValueQRCode.Location = new System.Drawing.Point(13, 128);
            this.chkAddValueQRCode.Name = "chkAddValueQRCode";
            this.chkAddValueQRCode.Size = new System.Drawing.Size(258, 17);
            this.chkAddValueQRCode.TabIndex = 102;
            this.chkAddValueQRCode.Text = "Adicionar automaticamente o valor do QRCode";
            this.chkAddValueQRCode.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox11
            // 
            this.ultraGroupBox11.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox11.Controls.Add(this.txtInfCteComplxObsLineBreakerCharacters);
            this.ultraGroupBox11.Controls.Add(this.ultraLabel40);
            this.ultraGroupBox11.Location = new System.Drawing.Point(5, 171);
            this.ultraGroupBox11.Name = "ultraGroupBox11";
            this.ultraGroupBox11.Size = new System.Drawing.Size(559, 47);
            this.ultraGroupBox11.TabIndex = 99;
            this.ultraGroupBox11.Text = "Quebras";
            // 
            // txtInfCteComplxObsLineBreakerCharacters
            // 
            appearance16.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance16.BackColor2 = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.White;
            this.txtInfCteComplxObsLineBreakerCharacters.Appearance = appearance16;
            this.txtInfCteComplxObsLineBreakerCharacters.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfCteComplxObsLineBreakerCharacters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtInfCteComplxObsLineBreakerCharacters.Location = new System.Drawing.Point(418, 19);
            this.txtInfCteComplxObsLineBreakerCharacters.MaxLength = 5;
            this.txtInfCteComplxObsLineBreakerCharacters.Name = "txtInfCteComplxObsLineBreakerCharacters";
            this.txtInfCteComplxObsLineBreakerCharacters.Size = new System.Drawing.Size(133, 21);
            this.txtInfCteComplxObsLineBreakerCharacters.TabIndex = 0;
            this.txtInfCteComplxObsLineBreakerCharacters.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel40
            // 
            this.ultraLabel40.AutoSize = true;
            this.ultraLabel40.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel40.Name = "ultraLabel40";
            this.ultraLabel40.Size = new System.Drawing.Size(409, 14);
            this.ultraLabel40.TabIndex = 69;
            this.ultraLabel40.Text = "Caractere(s) de quebra de linha para o campo de observações complementares:";
            // 
            // ultraGroupBox10
            // 
            this.ultraGroupBox10.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox10.Controls.Add(this.txtLogoName);
            this.ultraGroupBox10.Controls.Add(this.btnClearLogo);
            this.ultraGroupBox10.Controls.Add(this.btnSelectLogo);
            this.ultraGroupBox10.Controls.Add(this.ultraLabel38);
            this.ultraGroupBox10.Location = new System.Drawing.Point(2, 357);
            this.ultraGroupBox10.Name = "ultraGroupBox10";
            this.ultraGroupBox10.Size = new System.Drawing.Size(558, 54);
            this.ultraGroupBox10.TabIndex = 98;
            this.ultraGroupBox10.Text = "Logotipo usado nos formulários";
            // 
            // txtLogoName
            // 
            appearance17.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance17.BackColor2 = System.Drawing.Color.Transparent;
            appearance17.ForeColor = System.Drawing.Color.White;
            this.txtLogoName.Appearance = appearance17;
            this.txtLogoName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLogoName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtLogoName.Location = new System.Drawing.Point(196, 20);
            this.txtLogoName.Name = "txtLogoName";
            this.txtLogoName.ReadOnly = true;
            this.txtLogoName.Size = new System.Drawing.Size(267, 21);
            this.txtLogoName.TabIndex = 0;
            // 
            // btnClearLogo
            // 
            this.btnClearLogo.Location = new System.Drawing.Point(504, 19);
            this.btnClearLogo.Name = "btnClearLogo";
            this.btnClearLogo.Size = new System.Drawing.Size(49, 23);
            this.btnClearLogo.TabIndex = 2;
            this.btnClearLogo.Text = "Limpar";
            this.btnClearLogo.Click += new System.EventHandler(this.btnClearLogo_Click);
            // 
            // btnSelectLogo
            // 
            this.btnSelectLogo.Location = new System.Drawing.Point(465, 19);
            this.btnSelectLogo.Name = "btnSelectLogo";
            this.btnSelectLogo.Size = new System.Drawing.Size(36, 23);
            this.btnSelectLogo.TabIndex = 1;
            this.btnSelectLogo.Text = "...";
            this.btnSelectLogo.Click += new System.EventHandler(this.btnSelectLogo_Click);
            // 
            // ultraLabel38
            // 
            this.ultraLabel38.AutoSize = true;
            this.ultraLabel38.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel38.Name = "ultraLabel38";
            this.ultraLabel38.Size = new System.Drawing.Size(51, 14);
            this.ultraLabel38.TabIndex = 69;
            this.ultraLabel38.Text = "Logotipo:";
            // 
            // chkUseDirectPrintConfigFromOutputConn
            // 
            this.chkUseDirectPrintConfigFromOutputConn.AutoSize = true;
            this.chkUseDirectPrintConfigFromOutputConn.GlyphInfo = global::Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseDirectPrintConfigFromOutputConn.Location = new System.Drawing.Point(13, 106);
            this.chkUseDirectPrintConfigFromOutputConn.Name = "chkUseDirectPrintConfigFromOutputConn";
            this.chkUseDirectPrintConfigFromOutputConn.Size = new System.Drawing.Size(535, 17);
            this.chkUseDirectPrintConfigFromOutputConn.TabIndex = 93;
            this.chkUseDirectPrintConfigFromOutputConn.Text = "Considerar configuração de impressão direta da saída Forms para disparar impressã" +
    "o de contingência";
            this.chkUseDirectPrintConfigFromOutputConn.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox4.Controls.Add(this.btnClearFormatFields);
            this.ultraGroupBox4.Controls.Add(this.txtFormatFields);
            this.ultraGroupBox4.Controls.Add(this.btnFindFormatFields);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel22);
            this.ultraGroupBox4.Location = new System.Drawing.Point(2, 305);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(558, 51);
            this.ultraGroupBox4.TabIndex = 41;
            this.ultraGroupBox4.Text = "Formatação de campos";
            // 
            // btnClearFormatFields
            // 
            this.btnClearFormatFields.Location = new System.Drawing.Point(504, 19);
            this.btnClearFormatFields.Name = "btnClearFormatFields";
            this.btnClearFormatFields.Size = new System.Drawing.Size(50, 23);
            this.btnClearFormatFields.TabIndex = 2;
            this.btnClearFormatFields.Text = "Limpar";
            this.btnClearFormatFields.Click += new System.EventHandler(this.btnClearFormatFields_Click);
            // 
            // txtFormatFields
            // 
            appearance18.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance18.BackColor2 = System.Drawing.Color.Transparent;
            appearance18.ForeColor = System.Drawing.Color.White;
            this.txtFormatFields.Appearance = appearance18;
            this.txtFormatFields.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormatFields.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.txtFormatFields.Location = new System.Drawing.Point(196, 20);
            this.txtFormatFields.Name = "txtFormatFields";
            this.txtFormatFields.ReadOnly = true;
            this.txtFormatFields.Size = new System.Drawing.Size(267, 21);
            this.txtFormatFields.TabIndex = 0;
            this.txtFormatFields.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // btnFindFormatFields
            // 
            this.btnFindFormatFields.Location = new System.Drawing.Point(465, 19);
            this.btnFindFormatFields.Name = "btnFindFormatFields";
            this.btnFindFormatFields.Size = new System.Drawing.Size(36, 23);
            this.btnFindFormatFields.TabIndex = 1;
            this.btnFindFormatFields.Text = "...";
            this.btnFindFormatFields.Click += new System.EventHandler(this.btnFindFormatFields_Click);
            // 
            // ultraLabel22
            // 
            this.ultraLabel22.AutoSize = true;
            this.ultraLabel22.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Size = new System.Drawing.Size(188, 14);
            this.ultraLabel22.TabIndex = 40;
            this.ultraLabel22.Text = "Definição de formatação de campos:";
            // 
            // chkPrintCCe
            // 
            this.chkPrintCCe.GlyphInfo = global::Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkPrintCCe.Location = new System.Drawing.Point(13, 12);
            this.chkPrintCCe.Name = "chkPrintCCe";
            this.chkPrintCCe.Size = new System.Drawing.Size(99, 20);
        }
    }
}
