using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;



namespace JalvaTec.Connector.Settings.Controls.JobCte20 {
    public partial class CTeJobDialog :Form {

		#region Métodos

		/// <summary>
		/// Método responsável por inicializar os componentes de tela do cadastro de Job
		/// </summary>
		private void InitializeComponentPart5() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeJobDialog));
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance140 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance160 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance167 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance146 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance148 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance143 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance144 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance166 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance141 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance118 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance129 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance121 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            // 
            // cmbEncodeType
            // 
            appearance54.BackColor = System.Drawing.SystemColors.Window;
            appearance54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveCellAppearance = appearance54;
            appearance55.BackColor = System.Drawing.SystemColors.Highlight;
            appearance55.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveRowAppearance = appearance55;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance58.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.CardAreaAppearance = appearance58;
            appearance59.BorderColor = System.Drawing.Color.Silver;
            appearance59.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeType.DisplayLayout.Override.CellAppearance = appearance59;
            this.cmbEncodeType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmbEncodeType.DisplayLayout.Override.CellPadding = 0;
            appearance60.BackColor = System.Drawing.SystemColors.Control;
            appearance60.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance60.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance60.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance60.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.GroupByRowAppearance = appearance60;
            appearance61.TextHAlignAsString = "Left";
            this.cmbEncodeType.DisplayLayout.Override.HeaderAppearance = appearance61;
            this.cmbEncodeType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance62.BackColor = System.Drawing.SystemColors.Window;
            appearance62.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeType.DisplayLayout.Override.RowAppearance = appearance62;
            this.cmbEncodeType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance63.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeType.DisplayLayout.Override.TemplateAddRowAppearance = appearance63;
            this.cmbEncodeType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeType.DisplayMember = "name";
            this.cmbEncodeType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.cmbEncodeType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeType.Location = new System.Drawing.Point(222, 11);
            this.cmbEncodeType.Name = "cmbEncodeType";
            this.cmbEncodeType.Size = new System.Drawing.Size(246, 22);
            this.cmbEncodeType.TabIndex = 12;
            this.cmbEncodeType.ValueMember = "id";
            this.cmbEncodeType.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl11
            // 
            this.ultraTabPageControl11.Controls.Add(this.txtLotSizeEvents);
            this.ultraTabPageControl11.Controls.Add(this.txtTimeoutEvents);
            this.ultraTabPageControl11.Controls.Add(this.ultraLabel30);
            this.ultraTabPageControl11.Controls.Add(this.ultraLabel28);
            this.ultraTabPageControl11.Controls.Add(this.txtFileSizeEvents);
            this.ultraTabPageControl11.Controls.Add(this.ultraLabel29);
            this.ultraTabPageControl11.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl11.Name = "ultraTabPageControl11";
            this.ultraTabPageControl11.Size = new System.Drawing.Size(600, 297);
            // 
            // txtLotSizeEvents
            // 
            this.txtLotSizeEvents.AlwaysInEditMode = true;
            appearance140.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtLotSizeEvents.Appearance = appearance140;
            this.txtLotSizeEvents.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtLotSizeEvents.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtLotSizeEvents.Location = new System.Drawing.Point(175, 9);
            this.txtLotSizeEvents.MaskInput = "nn";
            this.txtLotSizeEvents.MaxValue = 20;
            this.txtLotSizeEvents.MinValue = 1;
            this.txtLotSizeEvents.Name = "txtLotSizeEvents";
            this.txtLotSizeEvents.PromptChar = ' ';
            this.txtLotSizeEvents.Size = new System.Drawing.Size(72, 21);
            this.txtLotSizeEvents.TabIndex = 69;
            this.txtLotSizeEvents.Value = 1;
            this.txtLotSizeEvents.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtLotSizeEvents.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // txtTimeoutEvents
            // 
            appearance160.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtTimeoutEvents.Appearance = appearance160;
            this.txtTimeoutEvents.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtTimeoutEvents.Location = new System.Drawing.Point(175, 63);
            this.txtTimeoutEvents.MaskInput = "nnnn";
            this.txtTimeoutEvents.MaxValue = 3600;
            this.txtTimeoutEvents.MinValue = 1;
            this.txtTimeoutEvents.Name = "txtTimeoutEvents";
            this.txtTimeoutEvents.PromptChar = ' ';
            this.txtTimeoutEvents.Size = new System.Drawing.Size(72, 21);
            this.txtTimeoutEvents.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.txtTimeoutEvents.TabIndex = 71;
            this.txtTimeoutEvents.Value = 30;
            this.txtTimeoutEvents.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtTimeoutEvents.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel30
            // 
            this.ultraLabel30.AutoSize = true;
            this.ultraLabel30.Location = new System.Drawing.Point(13, 13);
            this.ultraLabel30.Name = "ultraLabel30";
            this.ultraLabel30.Size = new System.Drawing.Size(165, 14);
            this.ultraLabel30.TabIndex = 72;
            this.ultraLabel30.Text = "Quantidade de eventos por lote:";
            // 
            // ultraLabel28
            // 
            this.ultraLabel28.AutoSize = true;
            this.ultraLabel28.Location = new System.Drawing.Point(13, 67);
            this.ultraLabel28.Name = "ultraLabel28";
            this.ultraLabel28.Size = new System.Drawing.Size(122, 14);
            this.ultraLabel28.TabIndex = 74;
            this.ultraLabel28.Text = "Tempo de espera(seg):";
            // 
            // txtFileSizeEvents
            // 
            this.txtFileSizeEvents.AlwaysInEditMode = true;
            appearance167.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtFileSizeEvents.Appearance = appearance167;
            this.txtFileSizeEvents.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtFileSizeEvents.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtFileSizeEvents.Location = new System.Drawing.Point(175, 36);
            this.txtFileSizeEvents.MaskInput = "nnn";
            this.txtFileSizeEvents.MaxValue = 500;
            this.txtFileSizeEvents.MinValue = 10;
            this.txtFileSizeEvents.Name = "txtFileSizeEvents";
            this.txtFileSizeEvents.PromptChar = ' ';
            this.txtFileSizeEvents.Size = new System.Drawing.Size(72, 21);
            this.txtFileSizeEvents.TabIndex = 70;
            this.txtFileSizeEvents.Value = 500;
            this.txtFileSizeEvents.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtFileSizeEvents.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel29
            // 
            this.ultraLabel29.AutoSize = true;
            this.ultraLabel29.Location = new System.Drawing.Point(13, 40);
            this.ultraLabel29.Name = "ultraLabel29";
            this.ultraLabel29.Size = new System.Drawing.Size(157, 14);
            this.ultraLabel29.TabIndex = 73;
            this.ultraLabel29.Text = "Tamanho do arquivo (KBytes):";
            // 
            // ultraTabPageControl12
            // 
            this.ultraTabPageControl12.Controls.Add(this.panel5);
            this.ultraTabPageControl12.Controls.Add(this.pnlADe);
            this.ultraTabPageControl12.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl12.Name = "ultraTabPageControl12";
            this.ultraTabPageControl12.Size = new System.Drawing.Size(600, 297);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.chkUseADe);
            this.panel5.Location = new System.Drawing.Point(-1, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(587, 29);
            this.panel5.TabIndex = 84;
            // 
            // chkUseADe
            // 
            appearance146.BackColor = System.Drawing.Color.Transparent;
            this.chkUseADe.Appearance = appearance146;
            this.chkUseADe.BackColor = System.Drawing.Color.Transparent;
            this.chkUseADe.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkUseADe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseADe.Location = new System.Drawing.Point(9, 6);
            this.chkUseADe.Name = "chkUseADe";
            this.chkUseADe.Size = new System.Drawing.Size(511, 20);
            this.chkUseADe.TabIndex = 76;
            this.chkUseADe.Text = "Utilizar o auditor de documentos eletrônicos";
            this.chkUseADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // pnlADe
            // 
            this.pnlADe.Controls.Add(this.chkIntegrateADe);
            this.pnlADe.Controls.Add(this.txtADeToken);
            this.pnlADe.Controls.Add(this.lblADeToken);
            this.pnlADe.Controls.Add(this.grpContingencyADe);
            this.pnlADe.Location = new System.Drawing.Point(0, 24);
            this.pnlADe.Name = "pnlADe";
            this.pnlADe.Size = new System.Drawing.Size(585, 301);
            this.pnlADe.TabIndex = 83;
            // 
            // chkIntegrateADe
            // 
            appearance148.BackColor = System.Drawing.Color.Transparent;
            this.chkIntegrateADe.Appearance = appearance148;
            this.chkIntegrateADe.BackColor = System.Drawing.Color.Transparent;
            this.chkIntegrateADe.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkIntegrateADe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateADe.Location = new System.Drawing.Point(8, 5);
            this.chkIntegrateADe.Name = "chkIntegrateADe";
            this.chkIntegrateADe.Size = new System.Drawing.Size(511, 20);
            this.chkIntegrateADe.TabIndex = 77;
            this.chkIntegrateADe.Text = "Gerar integração de rejeições AD-e";
            this.chkIntegrateADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtADeToken
            // 
            appearance143.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtADeToken.Appearance = appearance143;
            this.txtADeToken.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtADeToken.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtADeToken.Location = new System.Drawing.Point(107, 35);
            this.txtADeToken.MaxLength = 30;
            this.txtADeToken.Name = "txtADeToken";
            this.txtADeToken.Size = new System.Drawing.Size(343, 21);
            this.txtADeToken.TabIndex = 78;
            this.txtADeToken.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblADeToken
            // 
            appearance144.BackColor = System.Drawing.Color.Transparent;
            this.lblADeToken.Appearance = appearance144;
            this.lblADeToken.AutoSize = true;
            this.lblADeToken.Location = new System.Drawing.Point(8, 39);
            this.lblADeToken.Name = "lblADeToken";
            this.lblADeToken.Size = new System.Drawing.Size(93, 14);
            this.lblADeToken.TabIndex = 79;
            this.lblADeToken.Text = "Token de acesso:";
            // 
            // grpContingencyADe
            // 
            appearance166.BackColor = System.Drawing.Color.Transparent;
            this.grpContingencyADe.Appearance = appearance166;
            this.grpContingencyADe.Controls.Add(this.rbIgnoreADe);
            this.grpContingencyADe.Controls.Add(this.rbRejectDocuments);
            this.grpContingencyADe.Controls.Add(this.rbWaitADe);
            this.grpContingencyADe.Location = new System.Drawing.Point(8, 62);
            this.grpContingencyADe.Name = "grpContingencyADe";
            this.grpContingencyADe.Size = new System.Drawing.Size(559, 124);
            this.grpContingencyADe.TabIndex = 80;
            this.grpContingencyADe.Text = "Contingência AD-e";
            // 
            // rbIgnoreADe
            // 
            this.rbIgnoreADe.AutoSize = true;
            this.rbIgnoreADe.Location = new System.Drawing.Point(14, 68);
            this.rbIgnoreADe.Name = "rbIgnoreADe";
            this.rbIgnoreADe.Size = new System.Drawing.Size(272, 19);
            this.rbIgnoreADe.TabIndex = 74;
            this.rbIgnoreADe.Text = "Realizar o envio para a SEFAZ sem o auditor";
            this.rbIgnoreADe.UseVisualStyleBackColor = true;
            this.rbIgnoreADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbRejectDocuments
            // 
            this.rbRejectDocuments.AutoSize = true;
            this.rbRejectDocuments.Location = new System.Drawing.Point(14, 45);
            this.rbRejectDocuments.Name = "rbRejectDocuments";
            this.rbRejectDocuments.Size = new System.Drawing.Size(158, 19);
            this.rbRejectDocuments.TabIndex = 73;
            this.rbRejectDocuments.Text = "Rejeitar os documentos";
            this.rbRejectDocuments.UseVisualStyleBackColor = true;
            this.rbRejectDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbWaitADe
            // 
            this.rbWaitADe.AutoSize = true;
            this.rbWaitADe.Checked = true;
            this.rbWaitADe.Location = new System.Drawing.Point(14, 22);
            this.rbWaitADe.Name = "rbWaitADe";
            this.rbWaitADe.Size = new System.Drawing.Size(390, 19);
            this.rbWaitADe.TabIndex = 72;
            this.rbWaitADe.TabStop = true;
            this.rbWaitADe.Text = "Aguardar até que a comunicação com o auditor seja restabelecida";
            this.rbWaitADe.UseVisualStyleBackColor = true;
            this.rbWaitADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl13
            // 
            this.ultraTabPageControl13.Controls.Add(this.ultraGroupBox5);
            this.ultraTabPageControl13.Controls.Add(this.chkIntegrateCancEventsAsCanc);
            this.ultraTabPageControl13.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl13.Name = "ultraTabPageControl13";
            this.ultraTabPageControl13.Size = new System.Drawing.Size(600, 297);
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded3;
            this.ultraGroupBox5.Controls.Add(this.chkDontIntegrateEventsCstats);
            this.ultraGroupBox5.Location = new System.Drawing.Point(0, 57);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(585, 286);
            this.ultraGroupBox5.TabIndex = 81;
            this.ultraGroupBox5.Text = "cStat";
            // 
            // chkDontIntegrateEventsCstats
            // 
            this.chkDontIntegrateEventsCstats.AutoSize = true;
            this.chkDontIntegrateEventsCstats.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDontIntegrateEventsCstats.Location = new System.Drawing.Point(13, 31);
            this.chkDontIntegrateEventsCstats.Name = "chkDontIntegrateEventsCstats";
            this.chkDontIntegrateEventsCstats.Size = new System.Drawing.Size(255, 17);
            this.chkDontIntegrateEventsCstats.TabIndex = 79;
            this.chkDontIntegrateEventsCstats.Text = "Retornar códigos de eventos de cancelamento";
            this.chkDontIntegrateEventsCstats.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIntegrateCancEventsAsCanc
            // 
            this.chkIntegrateCancEventsAsCanc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateCancEventsAsCanc.Location = new System.Drawing.Point(13, 19);
            this.chkIntegrateCancEventsAsCanc.Name = "chkIntegrateCancEventsAsCanc";
            this.chkIntegrateCancEventsAsCanc.Size = new System.Drawing.Size(511, 20);
            this.chkIntegrateCancEventsAsCanc.TabIndex = 78;
            this.chkIntegrateCancEventsAsCanc.Text = "Utilizar layout de integração de cancelamento para integrar eventos de cancelament" +
    "o com o ERP";
            this.chkIntegrateCancEventsAsCanc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl16
            // 
            this.ultraTabPageControl16.Controls.Add(this.panel6);
            this.ultraTabPageControl16.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl16.Name = "ultraTabPageControl16";
            this.ultraTabPageControl16.Size = new System.Drawing.Size(600, 297);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.chkCreateUserForDest);
            this.panel6.Controls.Add(this.chkCreateUserForReceb);
            this.panel6.Controls.Add(this.chkCreateUserForExped);
            this.panel6.Controls.Add(this.chkCreateUserForRem);
            this.panel6.Location = new System.Drawing.Point(0, -2);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(585, 301);
            this.panel6.TabIndex = 84;
            // 
            // chkCreateUserForDest
            // 
            this.chkCreateUserForDest.AutoSize = true;
            this.chkCreateUserForDest.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCreateUserForDest.Location = new System.Drawing.Point(13, 84);
            this.chkCreateUserForDest.Name = "chkCreateUserForDest";
            this.chkCreateUserForDest.Size = new System.Drawing.Size(346, 17);
            this.chkCreateUserForDest.TabIndex = 92;
            this.chkCreateUserForDest.Text = "Criar um usuário para o e-ColdWeb para o CNPJ do Destinatário";
            this.chkCreateUserForDest.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkCreateUserForReceb
            // 
            this.chkCreateUserForReceb.AutoSize = true;
            this.chkCreateUserForReceb.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCreateUserForReceb.Location = new System.Drawing.Point(13, 61);
            this.chkCreateUserForReceb.Name = "chkCreateUserForReceb";
            this.chkCreateUserForReceb.Size = new System.Drawing.Size(341, 17);
            this.chkCreateUserForReceb.TabIndex = 91;
            this.chkCreateUserForReceb.Text = "Criar um usuário para o e-ColdWeb para o CNPJ do Recebedor";
            this.chkCreateUserForReceb.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkCreateUserForExped
            // 
            this.chkCreateUserForExped.AutoSize = true;
            this.chkCreateUserForExped.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCreateUserForExped.Location = new System.Drawing.Point(13, 38);
            this.chkCreateUserForExped.Name = "chkCreateUserForExped";
            this.chkCreateUserForExped.Size = new System.Drawing.Size(337, 17);
            this.chkCreateUserForExped.TabIndex = 90;
            this.chkCreateUserForExped.Text = "Criar um usuário para o e-ColdWeb para o CNPJ do Expedidor";
            this.chkCreateUserForExped.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkCreateUserForRem
            // 
            this.chkCreateUserForRem.AutoSize = true;
            this.chkCreateUserForRem.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCreateUserForRem.Location = new System.Drawing.Point(13, 15);
            this.chkCreateUserForRem.Name = "chkCreateUserForRem";
            this.chkCreateUserForRem.Size = new System.Drawing.Size(341, 17);
            this.chkCreateUserForRem.TabIndex = 89;
            this.chkCreateUserForRem.Text = "Criar um usuário para o e-ColdWeb para o CNPJ do Remetente";
            this.chkCreateUserForRem.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl17
            // 
            this.ultraTabPageControl17.Controls.Add(this.groupBox2);
            this.ultraTabPageControl17.Controls.Add(this.panel8);
            this.ultraTabPageControl17.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl17.Name = "ultraTabPageControl17";
            this.ultraTabPageControl17.Size = new System.Drawing.Size(600, 297);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ultraLabel41);
            this.groupBox2.Controls.Add(this.txtClientSecret);
            this.groupBox2.Controls.Add(this.ultraLabel42);
            this.groupBox2.Controls.Add(this.txtClientId);
            this.groupBox2.Location = new System.Drawing.Point(14, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(560, 85);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Autenticação";
            // 
            // ultraLabel41
            // 
            this.ultraLabel41.AutoSize = true;
            this.ultraLabel41.Location = new System.Drawing.Point(20, 50);
            this.ultraLabel41.Name = "ultraLabel41";
            this.ultraLabel41.Size = new System.Drawing.Size(69, 14);
            this.ultraLabel41.TabIndex = 71;
            this.ultraLabel41.Text = "ClientSecret:";
            // 
            // txtClientSecret
            // 
            appearance141.BackColor = System.Drawing.Color.White;
            this.txtClientSecret.Appearance = appearance141;
            this.txtClientSecret.BackColor = System.Drawing.Color.White;
            this.txtClientSecret.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtClientSecret.Location = new System.Drawing.Point(142, 46);
            this.txtClientSecret.MaxLength = 255;
            this.txtClientSecret.Name = "txtClientSecret";
            this.txtClientSecret.Size = new System.Drawing.Size(340, 21);
            this.txtClientSecret.TabIndex = 70;
            this.txtClientSecret.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel42
            // 
            this.ultraLabel42.AutoSize = true;
            this.ultraLabel42.Location = new System.Drawing.Point(20, 23);
            this.ultraLabel42.Name = "ultraLabel42";
            this.ultraLabel42.Size = new System.Drawing.Size(48, 14);
            this.ultraLabel42.TabIndex = 69;
            this.ultraLabel42.Text = "ClientID:";
            // 
            // txtClientId
            // 
            appearance100.BackColor = System.Drawing.Color.White;
            this.txtClientId.Appearance = appearance100;
            this.txtClientId.BackColor = System.Drawing.Color.White;
            this.txtClientId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtClientId.Location = new System.Drawing.Point(142, 19);
            this.txtClientId.MaxLength = 255;
            this.txtClientId.Name = "txtClientId";
            this.txtClientId.Size = new System.Drawing.Size(340, 21);
            this.txtClientId.TabIndex = 68;
            this.txtClientId.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.chkAnaliseDeDados);
            this.panel8.Location = new System.Drawing.Point(0, -2);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(585, 301);
            this.panel8.TabIndex = 85;
            // 
            // chkAnaliseDeDados
            // 
            this.chkAnaliseDeDados.AutoSize = true;
            this.chkAnaliseDeDados.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAnaliseDeDados.Location = new System.Drawing.Point(13, 127);
            this.chkAnaliseDeDados.Name = "chkAnaliseDeDados";
            this.chkAnaliseDeDados.Size = new System.Drawing.Size(155, 17);
            this.chkAnaliseDeDados.TabIndex = 25;
            this.chkAnaliseDeDados.Text = "Habilitar Análise de Dados";
            this.chkAnaliseDeDados.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(532, 727);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 25;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(451, 727);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 24;
            this.btnClose.Text = "Fechar";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(8, 37);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 3;
            this.ultraLabel2.Text = "Nome:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(8, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 4;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(8, 62);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(153, 14);
            this.ultraLabel3.TabIndex = 5;
            this.ultraLabel3.Text = "Quantidade de notas por lote:";
            // 
            // txtId
            // 
            appearance117.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance117.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance117.ForeColorDisabled = System.Drawing.Color.White;
            appearance117.TextHAlignAsString = "Right";
            appearance117.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance117;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(164, 5);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // txtName
            // 
            appearance118.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance118;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtName.Location = new System.Drawing.Point(164, 30);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(435, 21);
            this.txtName.TabIndex = 1;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtLotSize
            // 
            this.txtLotSize.AlwaysInEditMode = true;
            appearance119.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtLotSize.Appearance = appearance119;
            this.txtLotSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtLotSize.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtLotSize.Location = new System.Drawing.Point(164, 55);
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
            this.labFileSize.Location = new System.Drawing.Point(223, 62);
            this.labFileSize.Name = "labFileSize";
            this.labFileSize.Size = new System.Drawing.Size(142, 14);
            this.labFileSize.TabIndex = 12;
            this.labFileSize.Text = "Tamanho arquivo (KBytes):";
            // 
            // txtFileSize
            // 
            this.txtFileSize.AlwaysInEditMode = true;
            appearance120.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtFileSize.Appearance = appearance120;
            this.txtFileSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtFileSize.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtFileSize.Location = new System.Drawing.Point(359, 56);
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
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded3;
            this.ultraGroupBox2.Controls.Add(this.txtPJLFooter);
            this.ultraGroupBox2.Controls.Add(this.txtPJLHeader);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox2.Location = new System.Drawing.Point(12, 296);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(595, 87);
            this.ultraGroupBox2.TabIndex = 22;
            this.ultraGroupBox2.Text = "PJL";
            // 
            // txtPJLFooter
            // 
            appearance87.BackColor = System.Drawing.Color.White;
            this.txtPJLFooter.Appearance = appearance87;
            this.txtPJLFooter.BackColor = System.Drawing.Color.White;
            this.txtPJLFooter.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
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
            appearance129.BackColor = System.Drawing.Color.White;
            this.txtPJLHeader.Appearance = appearance129;
            this.txtPJLHeader.BackColor = System.Drawing.Color.White;
            this.txtPJLHeader.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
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
            this.btnDllFind.Location = new System.Drawing.Point(513, 80);
            this.btnDllFind.Name = "btnDllFind";
            this.btnDllFind.Size = new System.Drawing.Size(24, 21);
            this.btnDllFind.TabIndex = 6;
            this.btnDllFind.Text = "...";
            this.btnDllFind.Click += new System.EventHandler(this.btnDllFind_Click);
            // 
            // txtDll
            // 
            appearance121.BackColor = System.Drawing.Color.White;
            this.txtDll.Appearance = appearance121;
            this.txtDll.BackColor = System.Drawing.Color.White;
            this.txtDll.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.HighContrast;
            this.txtDll.Location = new System.Drawing.Point(164, 80);
            this.txtDll.Name = "txtDll";
            this.txtDll.ReadOnly = true;
            this.txtDll.Size = new System.Drawing.Size(343, 21);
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
            this.ultraLabel7.Location = new System.Drawing.Point(425, 63);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(106, 14);
            this.ultraLabel7.TabIndex = 18;
            this.ultraLabel7.Text = "Tempo espera(seg):";
            // 
            // txtETimeOut
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtETimeOut.Appearance = appearance1;
            this.txtETimeOut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtETimeOut.Location = new System.Drawing.Point(527, 55);
            this.txtETimeOut.MaskInput = "nnnn";
            this.txtETimeOut.MaxValue = 3600;
            this.txtETimeOut.MinValue = 1;
            this.txtETimeOut.Name = "txtETimeOut";
            this.txtETimeOut.PromptChar = ' ';
            this.txtETimeOut.Size = new System.Drawing.Size(72, 21);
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
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(600, 297);
            // 
            // tabCtrlJob
            // 
            this.tabCtrlJob.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl1);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl2);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl3);
            this.tabCtrlJob.Controls.Add(this.ultraTabPageControl4);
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
            this.tabCtrlJob.Location = new System.Drawing.Point(12, 396);
            this.tabCtrlJob.Name = "tabCtrlJob";
            this.tabCtrlJob.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabCtrlJob.ShowButtonSeparators = true;
            this.tabCtrlJob.Size = new System.Drawing.Size(604, 323);
            this.tabCtrlJob.TabIndex = 23;
        }
		
		#endregion
	}
}
