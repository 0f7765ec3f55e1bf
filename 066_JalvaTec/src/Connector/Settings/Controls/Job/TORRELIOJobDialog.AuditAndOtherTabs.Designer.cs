using JalvaTec.eForms.Core;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    partial class TORRELIOJobDialog
    {
        private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOJobDialog));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtCNPJsCPFs", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CNPJCPF", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.ultraGroupBox5);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(585, 253);
            this.panel11.TabIndex = 82;
            // 
            // chkIntegrateCancEventsAsCanc
            // 
            this.chkIntegrateCancEventsAsCanc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateCancEventsAsCanc.Location = new System.Drawing.Point(19, 13);
            this.chkIntegrateCancEventsAsCanc.Name = "chkIntegrateCancEventsAsCanc";
            this.chkIntegrateCancEventsAsCanc.Size = new System.Drawing.Size(511, 20);
            this.chkIntegrateCancEventsAsCanc.TabIndex = 78;
            this.chkIntegrateCancEventsAsCanc.Text = "Utilizar layout de integração de cancelamento para integrar eventos de cancelament" +
    "o com o ERP";
            this.chkIntegrateCancEventsAsCanc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox5.Controls.Add(this.chkDontIntegrateEventsCstats);
            this.ultraGroupBox5.Controls.Add(this.chkIntegrateOnlyOldCstats);
            this.ultraGroupBox5.Location = new System.Drawing.Point(6, 48);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(574, 88);
            this.ultraGroupBox5.TabIndex = 81;
            this.ultraGroupBox5.Text = "cStat";
            // 
            // chkDontIntegrateEventsCstats
            // 
            this.chkDontIntegrateEventsCstats.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDontIntegrateEventsCstats.Location = new System.Drawing.Point(13, 48);
            this.chkDontIntegrateEventsCstats.Name = "chkDontIntegrateEventsCstats";
            this.chkDontIntegrateEventsCstats.Size = new System.Drawing.Size(511, 20);
            this.chkDontIntegrateEventsCstats.TabIndex = 79;
            this.chkDontIntegrateEventsCstats.Text = "Não retornar códigos de eventos de cancelamento";
            this.chkDontIntegrateEventsCstats.CheckedChanged += new System.EventHandler(this.chkDontIntegrateEventsCstats_CheckedChanged);
            // 
            // chkIntegrateOnlyOldCstats
            // 
            this.chkIntegrateOnlyOldCstats.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateOnlyOldCstats.Location = new System.Drawing.Point(13, 22);
            this.chkIntegrateOnlyOldCstats.Name = "chkIntegrateOnlyOldCstats";
            this.chkIntegrateOnlyOldCstats.Size = new System.Drawing.Size(511, 20);
            this.chkIntegrateOnlyOldCstats.TabIndex = 77;
            this.chkIntegrateOnlyOldCstats.Text = "Somente integrar com status antigos (cStat 100 ou 101)";
            this.chkIntegrateOnlyOldCstats.CheckedChanged += new System.EventHandler(this.chkIntegrateOnlyOldCstats_CheckedChanged);
            // 
            // ultraTabPageControl15
            // 
            this.ultraTabPageControl15.Controls.Add(this.panel4);
            this.ultraTabPageControl15.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl15.Name = "ultraTabPageControl15";
            this.ultraTabPageControl15.Size = new System.Drawing.Size(585, 253);
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.Controls.Add(this.gbAuditorOtherOptions);
            this.panel4.Controls.Add(this.gbAutidorInformations);
            this.panel4.Controls.Add(this.chkUseAuditorNFe);
            this.panel4.Controls.Add(this.txtWSAuditorReceipt);
            this.panel4.Controls.Add(this.lblWSAuditorReceipt);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(585, 253);
            this.panel4.TabIndex = 3;
            // 
            // gbAuditorOtherOptions
            // 
            this.gbAuditorOtherOptions.Controls.Add(this.rbIgnoreAuditor);
            this.gbAuditorOtherOptions.Controls.Add(this.rbAuditorRejectDocument);
            this.gbAuditorOtherOptions.Controls.Add(this.rbWaitAuditor);
            this.gbAuditorOtherOptions.Controls.Add(this.label2);
            this.gbAuditorOtherOptions.Controls.Add(this.chkAuditorBlockDocumentWithInconsistencies);
            this.gbAuditorOtherOptions.Location = new System.Drawing.Point(2, 166);
            this.gbAuditorOtherOptions.Name = "gbAuditorOtherOptions";
            this.gbAuditorOtherOptions.Size = new System.Drawing.Size(563, 130);
            this.gbAuditorOtherOptions.TabIndex = 4;
            this.gbAuditorOtherOptions.TabStop = false;
            this.gbAuditorOtherOptions.Text = "Outros";
            // 
            // rbIgnoreAuditor
            // 
            this.rbIgnoreAuditor.AutoSize = true;
            this.rbIgnoreAuditor.Location = new System.Drawing.Point(41, 104);
            this.rbIgnoreAuditor.Name = "rbIgnoreAuditor";
            this.rbIgnoreAuditor.Size = new System.Drawing.Size(237, 17);
            this.rbIgnoreAuditor.TabIndex = 2;
            this.rbIgnoreAuditor.Text = "Realizar o envio para a SEFAZ sem o auditor";
            this.rbIgnoreAuditor.UseVisualStyleBackColor = true;
            this.rbIgnoreAuditor.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbAuditorRejectDocument
            // 
            this.rbAuditorRejectDocument.AutoSize = true;
            this.rbAuditorRejectDocument.Location = new System.Drawing.Point(41, 81);
            this.rbAuditorRejectDocument.Name = "rbAuditorRejectDocument";
            this.rbAuditorRejectDocument.Size = new System.Drawing.Size(126, 17);
            this.rbAuditorRejectDocument.TabIndex = 2;
            this.rbAuditorRejectDocument.Text = "Rejeitar o documento";
            this.rbAuditorRejectDocument.UseVisualStyleBackColor = true;
            this.rbAuditorRejectDocument.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbWaitAuditor
            // 
            this.rbWaitAuditor.AutoSize = true;
            this.rbWaitAuditor.Checked = true;
            this.rbWaitAuditor.Location = new System.Drawing.Point(41, 58);
            this.rbWaitAuditor.Name = "rbWaitAuditor";
            this.rbWaitAuditor.Size = new System.Drawing.Size(338, 17);
            this.rbWaitAuditor.TabIndex = 2;
            this.rbWaitAuditor.TabStop = true;
            this.rbWaitAuditor.Text = "Aguardar até que a comunicação com o auditor seja restabelecida";
            this.rbWaitAuditor.UseVisualStyleBackColor = true;
            this.rbWaitAuditor.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Contingência Auditor NF-e";
            // 
            // chkAuditorBlockDocumentWithInconsistencies
            // 
            this.chkAuditorBlockDocumentWithInconsistencies.AutoSize = true;
            this.chkAuditorBlockDocumentWithInconsistencies.Location = new System.Drawing.Point(8, 19);
            this.chkAuditorBlockDocumentWithInconsistencies.Name = "chkAuditorBlockDocumentWithInconsistencies";
            this.chkAuditorBlockDocumentWithInconsistencies.Size = new System.Drawing.Size(300, 17);
            this.chkAuditorBlockDocumentWithInconsistencies.TabIndex = 0;
            this.chkAuditorBlockDocumentWithInconsistencies.Text = "Bloquear o envio de documentos com incoerências fiscais";
            this.chkAuditorBlockDocumentWithInconsistencies.UseVisualStyleBackColor = true;
            this.chkAuditorBlockDocumentWithInconsistencies.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // gbAutidorInformations
            // 
            this.gbAutidorInformations.Controls.Add(this.txtAuditorPassword);
            this.gbAutidorInformations.Controls.Add(this.txtAuditorEmail);
            this.gbAutidorInformations.Controls.Add(this.label4);
            this.gbAutidorInformations.Controls.Add(this.label3);
            this.gbAutidorInformations.Location = new System.Drawing.Point(3, 76);
            this.gbAutidorInformations.Name = "gbAutidorInformations";
            this.gbAutidorInformations.Size = new System.Drawing.Size(564, 86);
            this.gbAutidorInformations.TabIndex = 3;
            this.gbAutidorInformations.TabStop = false;
            this.gbAutidorInformations.Text = "Dados do usuário";
            // 
            // txtAuditorPassword
            // 
            this.txtAuditorPassword.Location = new System.Drawing.Point(63, 52);
            this.txtAuditorPassword.MaxLength = 64;
            this.txtAuditorPassword.Name = "txtAuditorPassword";
            this.txtAuditorPassword.PasswordChar = '*';
            this.txtAuditorPassword.Size = new System.Drawing.Size(369, 20);
            this.txtAuditorPassword.TabIndex = 4;
            this.txtAuditorPassword.UseSystemPasswordChar = true;
            this.txtAuditorPassword.TextChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtAuditorEmail
            // 
            this.txtAuditorEmail.Location = new System.Drawing.Point(63, 26);
            this.txtAuditorEmail.MaxLength = 60;
            this.txtAuditorEmail.Name = "txtAuditorEmail";
            this.txtAuditorEmail.Size = new System.Drawing.Size(369, 20);
            this.txtAuditorEmail.TabIndex = 3;
            this.txtAuditorEmail.TextChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Senha:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Usuário:";
            // 
            // chkUseAuditorNFe
            // 
            this.chkUseAuditorNFe.AutoSize = true;
            this.chkUseAuditorNFe.Location = new System.Drawing.Point(16, 18);
            this.chkUseAuditorNFe.Name = "chkUseAuditorNFe";
            this.chkUseAuditorNFe.Size = new System.Drawing.Size(248, 17);
            this.chkUseAuditorNFe.TabIndex = 0;
            this.chkUseAuditorNFe.Text = "Utilizar auditor de documentos eletrônicos NF-e";
            this.chkUseAuditorNFe.UseVisualStyleBackColor = true;
            this.chkUseAuditorNFe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtWSAuditorReceipt
            // 
            this.txtWSAuditorReceipt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtWSAuditorReceipt.Location = new System.Drawing.Point(141, 46);
            this.txtWSAuditorReceipt.Name = "txtWSAuditorReceipt";
            this.txtWSAuditorReceipt.Size = new System.Drawing.Size(416, 20);
            this.txtWSAuditorReceipt.TabIndex = 1;
            this.txtWSAuditorReceipt.TextChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblWSAuditorReceipt
            // 
            this.lblWSAuditorReceipt.AutoSize = true;
            this.lblWSAuditorReceipt.Location = new System.Drawing.Point(13, 49);
            this.lblWSAuditorReceipt.Name = "lblWSAuditorReceipt";
            this.lblWSAuditorReceipt.Size = new System.Drawing.Size(122, 13);
            this.lblWSAuditorReceipt.TabIndex = 1;
            this.lblWSAuditorReceipt.Text = "WS Recepção de NF-e:";
            // 
            // ultraTabPageControl16
            // 
            this.ultraTabPageControl16.Controls.Add(this.ultraGroupBox6);
            this.ultraTabPageControl16.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl16.Name = "ultraTabPageControl16";
            this.ultraTabPageControl16.Size = new System.Drawing.Size(585, 253);
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.Controls.Add(this.toolStrip3);
            this.ultraGroupBox6.Controls.Add(this.cnpjCPFGrid);
            this.ultraGroupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox6.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(585, 253);
            this.ultraGroupBox6.TabIndex = 16;
            this.ultraGroupBox6.Text = "CNPJs e CPFs autorizados para o download do XML da NF-e";
            // 
            // toolStrip3
            // 
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddCNPJCPF,
            this.btnEditCNPJCPF,
            this.btnRemoveCNPJCPF});
            this.toolStrip3.Location = new System.Drawing.Point(3, 16);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(579, 27);
            this.toolStrip3.TabIndex = 3;
            this.toolStrip3.Text = "toolStrip1";
            // 
            // btnAddCNPJCPF
            // 
            this.btnAddCNPJCPF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddCNPJCPF.Image = ((System.Drawing.Image)(resources.GetObject("btnAddCNPJCPF.Image")));
            this.btnAddCNPJCPF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddCNPJCPF.Name = "btnAddCNPJCPF";
            this.btnAddCNPJCPF.Size = new System.Drawing.Size(24, 24);
            this.btnAddCNPJCPF.Text = "Adicionar CNPJ / CPF";
            this.btnAddCNPJCPF.Click += new System.EventHandler(this.btnAddCNPJCPF_Click);
            // 
            // btnEditCNPJCPF
            // 
            this.btnEditCNPJCPF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditCNPJCPF.Image = ((System.Drawing.Image)(resources.GetObject("btnEditCNPJCPF.Image")));
            this.btnEditCNPJCPF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditCNPJCPF.Name = "btnEditCNPJCPF";
            this.btnEditCNPJCPF.Size = new System.Drawing.Size(24, 24);
            this.btnEditCNPJCPF.Text = "Editar CNPJ / CPF";
            this.btnEditCNPJCPF.Click += new System.EventHandler(this.btnEditCNPJCPF_Click);
            // 
            // btnRemoveCNPJCPF
            // 
            this.btnRemoveCNPJCPF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveCNPJCPF.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveCNPJCPF.Image")));
            this.btnRemoveCNPJCPF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveCNPJCPF.Name = "btnRemoveCNPJCPF";
            this.btnRemoveCNPJCPF.Size = new System.Drawing.Size(24, 24);
            this.btnRemoveCNPJCPF.Text = "Remover CNPJ / CPF";
            this.btnRemoveCNPJCPF.Click += new System.EventHandler(this.btnRemoveCNPJCPF_Click);
            // 
            // cnpjCPFGrid
            // 
            this.cnpjCPFGrid.DataMember = "dtCNPJsCPFs";
            this.cnpjCPFGrid.DataSource = this.dsTorrelioJob;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cnpjCPFGrid.DisplayLayout.Appearance = appearance5;
            ultraGridColumn4.Header.VisiblePosition = 0;
            ultraGridColumn4.Width = 560;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn4});
            this.cnpjCPFGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cnpjCPFGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjCPFGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance6.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjCPFGrid.DisplayLayout.GroupByBox.Appearance = appearance6;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjCPFGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
            this.cnpjCPFGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cnpjCPFGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance8.BackColor2 = System.Drawing.SystemColors.Control;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cnpjCPFGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
            this.cnpjCPFGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.cnpjCPFGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.cnpjCPFGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjCPFGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cnpjCPFGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.cnpjCPFGrid.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cnpjCPFGrid.DisplayLayout.Override.CellAppearance = appearance10;
            this.cnpjCPFGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cnpjCPFGrid.DisplayLayout.Override.CellPadding = 0;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.cnpjCPFGrid.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            appearance12.TextHAlignAsString = "Left";
            this.cnpjCPFGrid.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.cnpjCPFGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.cnpjCPFGrid.DisplayLayout.Override.RowAppearance = appearance13;
            this.cnpjCPFGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cnpjCPFGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.cnpjCPFGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cnpjCPFGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.cnpjCPFGrid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
            this.cnpjCPFGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cnpjCPFGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cnpjCPFGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cnpjCPFGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cnpjCPFGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cnpjCPFGrid.Location = new System.Drawing.Point(3, 45);
            this.cnpjCPFGrid.Name = "cnpjCPFGrid";
            this.cnpjCPFGrid.Size = new System.Drawing.Size(579, 205);
            this.cnpjCPFGrid.TabIndex = 2;
            this.cnpjCPFGrid.Text = "ultraGrid1";
            this.cnpjCPFGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.cnpjCPFGrid_DoubleClickRow);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.panel2);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(585, 253);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.chkCreateNewColdUser);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(585, 253);
            this.panel2.TabIndex = 4;
            // 
            // chkCreateNewColdUser
            // 
            this.chkCreateNewColdUser.AutoSize = true;
            this.chkCreateNewColdUser.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCreateNewColdUser.Location = new System.Drawing.Point(25, 18);
            this.chkCreateNewColdUser.Name = "chkCreateNewColdUser";
            this.chkCreateNewColdUser.Size = new System.Drawing.Size(363, 17);
            this.chkCreateNewColdUser.TabIndex = 20;
            this.chkCreateNewColdUser.Text = "Criar um usuário para o e-ColdWeb para cada CNPJ do destinatário";
            this.chkCreateNewColdUser.Visible = false;
            this.chkCreateNewColdUser.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl20
            // 
            this.ultraTabPageControl20.Controls.Add(this.panel8);
            this.ultraTabPageControl20.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl20.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTabPageControl20.Name = "ultraTabPageControl20";
            this.ultraTabPageControl20.Size = new System.Drawing.Size(585, 253);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.chkConciliacaoFinanceira);
            this.panel8.Controls.Add(this.chkAnaliseDeDados);
            this.panel8.Controls.Add(this.groupBox2);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(585, 253);
            this.panel8.TabIndex = 1;
            // 
            // chkConciliacaoFinanceira
            // 
            this.chkConciliacaoFinanceira.AutoSize = true;
            this.chkConciliacaoFinanceira.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkConciliacaoFinanceira.Location = new System.Drawing.Point(10, 120);
            this.chkConciliacaoFinanceira.Margin = new System.Windows.Forms.Padding(2);
            this.chkConciliacaoFinanceira.Name = "chkConciliacaoFinanceira";
            this.chkConciliacaoFinanceira.Size = new System.Drawing.Size(214, 17);
            this.chkConciliacaoFinanceira.TabIndex = 24;
            this.chkConciliacaoFinanceira.Text = "Habilitar Conciliação Fiscal-Financeira";
            this.chkConciliacaoFinanceira.Visible = false;
            this.chkConciliacaoFinanceira.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAnaliseDeDados
            // 
            this.chkAnaliseDeDados.AutoSize = true;
            this.chkAnaliseDeDados.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAnaliseDeDados.Location = new System.Drawing.Point(10, 102);
            this.chkAnaliseDeDados.Margin = new System.Windows.Forms.Padding(2);
            this.chkAnaliseDeDados.Name = "chkAnaliseDeDados";
            this.chkAnaliseDeDados.Size = new System.Drawing.Size(155, 17);
            this.chkAnaliseDeDados.TabIndex = 23;
            this.chkAnaliseDeDados.Text = "Habilitar Análise de Dados";
            this.chkAnaliseDeDados.Visible = false;
            this.chkAnaliseDeDados.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ultraLabel31);
            this.groupBox2.Controls.Add(this.txtClientSecret);
            this.groupBox2.Controls.Add(this.ultraLabel21);
            this.groupBox2.Controls.Add(this.txtClientId);
            this.groupBox2.Location = new System.Drawing.Point(13, 15);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(560, 85);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Autenticação";
            // 
            // ultraLabel31
            // 
            this.ultraLabel31.AutoSize = true;
            this.ultraLabel31.Location = new System.Drawing.Point(20, 50);
            this.ultraLabel31.Name = "ultraLabel31";
            this.ultraLabel31.Size = new System.Drawing.Size(69, 14);
            this.ultraLabel31.TabIndex = 71;
            this.ultraLabel31.Text = "ClientSecret:";
            // 
            // txtClientSecret
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            this.txtClientSecret.Appearance = appearance2;
            this.txtClientSecret.BackColor = System.Drawing.Color.White;
            this.txtClientSecret.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtClientSecret.Location = new System.Drawing.Point(142, 46);
            this.txtClientSecret.MaxLength = 255;
            this.txtClientSecret.Name = "txtClientSecret";
            this.txtClientSecret.Size = new System.Drawing.Size(340, 21);
            this.txtClientSecret.TabIndex = 70;
            this.txtClientSecret.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.AutoSize = true;
            this.ultraLabel21.Location = new System.Drawing.Point(20, 23);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(48, 14);
            this.ultraLabel21.TabIndex = 69;
            this.ultraLabel21.Text = "ClientID:";
            // 
            // txtClientId
            // 
            appearance15.BackColor = System.Drawing.Color.White;
            this.txtClientId.Appearance = appearance15;
            this.txtClientId.BackColor = System.Drawing.Color.White;
            this.txtClientId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtClientId.Location = new System.Drawing.Point(142, 19);
            this.txtClientId.MaxLength = 255;
            this.txtClientId.Name = "txtClientId";
            this.txtClientId.Size = new System.Drawing.Size(340, 21);
            this.txtClientId.TabIndex = 68;
            this.txtClientId.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkBlockCanInuUntilEpecSync
            // 
            this.chkBlockCanInuUntilEpecSync.AutoSize = true;
            this.chkBlockCanInuUntilEpecSync.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkBlockCanInuUntilEpecSync.Location = new System.Drawing.Point(8, 330);
            this.chkBlockCanInuUntilEpecSync.Name = "chkBlockCanInuUntilEpecSync";
            this.chkBlockCanInuUntilEpecSync.Size = new System.Drawing.Size(350, 17);
            this.chkBlockCanInuUntilEpecSync.TabIndex = 95;
            this.chkBlockCanInuUntilEpecSync.Text = "Represar CAN/INU até que o status do documento seja finalizado";
            this.chkBlockCanInuUntilEpecSync.Visible = false;
            this.chkBlockCanInuUntilEpecSync.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(528, 753);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 27;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(443, 754);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 26;
            this.btnClose.Text = "Fechar";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(8, 34);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 3;
            this.ultraLabel2.Text = "Nome:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(8, 9);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 4;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(7, 59);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(153, 14);
            this.ultraLabel3.TabIndex = 5;
            this.ultraLabel3.Text = "Quantidade de notas por lote:";
            // 
            // txtId
            // 
            appearance16.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance16.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance16.ForeColorDisabled = System.Drawing.Color.White;
            appearance16.TextHAlignAsString = "Right";
            appearance16.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance16;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(157, 5);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // txtName
            // 
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance17;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(157, 30);
            this.txtName.MaxLength = 200;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(441, 21);
            this.txtName.TabIndex = 1;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtLotSize
            // 
            this.txtLotSize.AlwaysInEditMode = true;
            appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtLotSize.Appearance = appearance18;
            this.txtLotSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtLotSize.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLotSize.Location = new System.Drawing.Point(157, 55);
            this.txtLotSize.MaskInput = "nn";
            this.txtLotSize.MaxValue = 50;
            this.txtLotSize.MinValue = 1;
            this.txtLotSize.Name = "txtLotSize";
            this.txtLotSize.PromptChar = ' ';
            this.txtLotSize.Size = new System.Drawing.Size(53, 21);
            this.txtLotSize.TabIndex = 2;
            this.txtLotSize.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtLotSize.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // labFileSize
            // 
            this.labFileSize.AutoSize = true;
            this.labFileSize.Location = new System.Drawing.Point(216, 62);
            this.labFileSize.Name = "labFileSize";
            this.labFileSize.Size = new System.Drawing.Size(142, 14);
            this.labFileSize.TabIndex = 12;
            this.labFileSize.Text = "Tamanho arquivo (KBytes):";
            // 
            // txtFileSize
            // 
            this.txtFileSize.AlwaysInEditMode = true;
            appearance19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtFileSize.Appearance = appearance19;
            this.txtFileSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtFileSize.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFileSize.Location = new System.Drawing.Point(352, 56);
            this.txtFileSize.MaskInput = "nnn";
            this.txtFileSize.MaxValue = 500;
            this.txtFileSize.MinValue = 10;
            this.txtFileSize.Name = "txtFileSize";
            this.txtFileSize.PromptChar = ' ';
            this.txtFileSize.Size = new System.Drawing.Size(49, 21);
            this.txtFileSize.TabIndex = 3;
            this.txtFileSize.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtFileSize.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox2.Controls.Add(this.txtPJLFooter);
            this.ultraGroupBox2.Controls.Add(this.chkGenerateDateHour);
            this.ultraGroupBox2.Controls.Add(this.txtPJLHeader);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox2.Location = new System.Drawing.Point(10, 377);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(595, 99);
            this.ultraGroupBox2.TabIndex = 22;
            this.ultraGroupBox2.Text = "PJL";
            // 
            // txtPJLFooter
            // 
            appearance20.BackColor = System.Drawing.Color.White;
            this.txtPJLFooter.Appearance = appearance20;
            this.txtPJLFooter.BackColor = System.Drawing.Color.White;
            this.txtPJLFooter.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPJLFooter.Location = new System.Drawing.Point(304, 42);
            this.txtPJLFooter.MaxLength = 255;
            this.txtPJLFooter.Multiline = true;
            this.txtPJLFooter.Name = "txtPJLFooter";
            this.txtPJLFooter.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLFooter.Size = new System.Drawing.Size(284, 43);
            this.txtPJLFooter.TabIndex = 1;
            this.txtPJLFooter.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtPJLHeader
            // 
            appearance21.BackColor = System.Drawing.Color.White;
            this.txtPJLHeader.Appearance = appearance21;
            this.txtPJLHeader.BackColor = System.Drawing.Color.White;
            this.txtPJLHeader.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPJLHeader.Location = new System.Drawing.Point(14, 42);
            this.txtPJLHeader.MaxLength = 255;
            this.txtPJLHeader.Multiline = true;
            this.txtPJLHeader.Name = "txtPJLHeader";
            this.txtPJLHeader.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLHeader.Size = new System.Drawing.Size(284, 43);
            this.txtPJLHeader.TabIndex = 0;
            this.txtPJLHeader.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(304, 22);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel5.TabIndex = 1;
            this.ultraLabel5.Text = "Rodapé:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(14, 19);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel4.TabIndex = 0;
            this.ultraLabel4.Text = "Cabeçalho:";
            // 
            // lbDLL
            // 
            this.lbDLL.AutoSize = true;
            this.lbDLL.Location = new System.Drawing.Point(8, 84);
            this.lbDLL.Name = "lbDLL";
            this.lbDLL.Size = new System.Drawing.Size(100, 14);
            this.lbDLL.TabIndex = 0;
            this.lbDLL.Text = "DLL de integração:";
            // 
            // btnDllFind
            // 
            this.btnDllFind.Location = new System.Drawing.Point(512, 80);
            this.btnDllFind.Name = "btnDllFind";
            this.btnDllFind.Size = new System.Drawing.Size(24, 21);
            this.btnDllFind.TabIndex = 6;
            this.btnDllFind.Text = "...";
            this.btnDllFind.Click += new System.EventHandler(this.btnDllFind_Click);
            // 
            // txtDll
            // 
            appearance22.BackColor = System.Drawing.Color.White;
            this.txtDll.Appearance = appearance22;
            this.txtDll.BackColor = System.Drawing.Color.White;
            this.txtDll.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDll.Location = new System.Drawing.Point(157, 80);
            this.txtDll.Name = "txtDll";
            this.txtDll.ReadOnly = true;
            this.txtDll.Size = new System.Drawing.Size(349, 21);
            this.txtDll.TabIndex = 5;
            this.txtDll.ValueChanged += new System.EventHandler(this.txtDll_ValueChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "dll";
            this.openFileDialog.Filter = "Arquivos Dll  (*.dll)|*.dll";
            this.openFileDialog.Title = "DLL de Integração";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(418, 63);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(106, 14);
            this.ultraLabel7.TabIndex = 18;
            this.ultraLabel7.Text = "Tempo espera(seg):";
            // 
            // txtETimeOut
            // 
            appearance23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtETimeOut.Appearance = appearance23;
            this.txtETimeOut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtETimeOut.Location = new System.Drawing.Point(520, 55);
            this.txtETimeOut.MaskInput = "nnnn";
            this.txtETimeOut.MaxValue = 3600;
            this.txtETimeOut.MinValue = 1;
            this.txtETimeOut.Name = "txtETimeOut";
            this.txtETimeOut.PromptChar = ' ';
            this.txtETimeOut.Size = new System.Drawing.Size(77, 21);
            this.txtETimeOut.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.txtETimeOut.TabIndex = 4;
            this.txtETimeOut.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtETimeOut.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.txtETimeOut_ValidationError);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Adicionar formulário";
            this.toolStripButton1.ToolTipText = "Adicionar";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "Remover formulário";
            this.toolStripButton2.ToolTipText = "Remover";
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(585, 253);
            // 
            // tabCtrlJob
            // 
            this.tabCtrlJob.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl1);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl2);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl3);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl5);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl8);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl6);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl7);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl9);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl10);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl11);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl12);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl13);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl14);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl15);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl16);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl17);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl18);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl4);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl20);
            this.tabCtrlJob.Location = new System.Drawing.Point(10, 468);
            this.tabCtrlJob.Name = "tabCtrlJob";
            this.tabCtrlJob.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabCtrlJob.ShowButtonSeparators = true;
            this.tabCtrlJob.Size = new System.Drawing.Size(589, 279);
            this.tabCtrlJob.TabIndex = 23;
        }
    }
}
