namespace JalvaTec.Connector.Settings.Controls.User {
    partial class UserGroupAndProfileDialog {
        private void InitializeComponentPart4() {
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand11 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtPrinter", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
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
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab10 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab11 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab12 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab13 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand12 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtTabsMonitor", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tab");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("description");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand13 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtDepartment", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            // 
            // cmbPrinter
            // 
            appearance10.BackColor = System.Drawing.SystemColors.ControlLight;
            appearance10.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbPrinter.DisplayLayout.Appearance = appearance10;
            ultraGridColumn18.Header.VisiblePosition = 0;
            ultraGridColumn18.Hidden = true;
            ultraGridColumn19.Header.VisiblePosition = 1;
            ultraGridColumn19.Width = 273;
            ultraGridBand11.Columns.AddRange(new object[] {
            ultraGridColumn18,
            ultraGridColumn19});
            this.cmbPrinter.DisplayLayout.BandsSerializer.Add(ultraGridBand11);
            this.cmbPrinter.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbPrinter.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPrinter.DisplayLayout.GroupByBox.Appearance = appearance11;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPrinter.DisplayLayout.GroupByBox.BandLabelAppearance = appearance12;
            this.cmbPrinter.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance13.BackColor2 = System.Drawing.SystemColors.Control;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
            appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPrinter.DisplayLayout.GroupByBox.PromptAppearance = appearance13;
            this.cmbPrinter.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbPrinter.DisplayLayout.MaxRowScrollRegions = 1;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbPrinter.DisplayLayout.Override.ActiveCellAppearance = appearance14;
            appearance15.BackColor = System.Drawing.SystemColors.Highlight;
            appearance15.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbPrinter.DisplayLayout.Override.ActiveRowAppearance = appearance15;
            this.cmbPrinter.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbPrinter.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            this.cmbPrinter.DisplayLayout.Override.CardAreaAppearance = appearance16;
            appearance17.BorderColor = System.Drawing.Color.Silver;
            appearance17.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbPrinter.DisplayLayout.Override.CellAppearance = appearance17;
            this.cmbPrinter.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmbPrinter.DisplayLayout.Override.CellPadding = 0;
            appearance18.BackColor = System.Drawing.SystemColors.Control;
            appearance18.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance18.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
            appearance18.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPrinter.DisplayLayout.Override.GroupByRowAppearance = appearance18;
            appearance19.TextHAlignAsString = "Left";
            this.cmbPrinter.DisplayLayout.Override.HeaderAppearance = appearance19;
            this.cmbPrinter.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmbPrinter.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.BorderColor = System.Drawing.Color.Silver;
            this.cmbPrinter.DisplayLayout.Override.RowAppearance = appearance20;
            this.cmbPrinter.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance21.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbPrinter.DisplayLayout.Override.TemplateAddRowAppearance = appearance21;
            this.cmbPrinter.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbPrinter.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbPrinter.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbPrinter.DisplayMember = "name";
            this.cmbPrinter.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbPrinter.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbPrinter.DropDownWidth = 275;
            this.cmbPrinter.Location = new System.Drawing.Point(158, 19);
            this.cmbPrinter.Name = "cmbPrinter";
            this.cmbPrinter.Size = new System.Drawing.Size(321, 22);
            this.cmbPrinter.TabIndex = 71;
            this.cmbPrinter.ValueMember = "id";
            this.cmbPrinter.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 23);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(149, 13);
            this.label11.TabIndex = 70;
            this.label11.Text = "Impressora padrão do usuário:";
            // 
            // chkDisplayPrinterOnlyLinkedUser
            // 
            this.chkDisplayPrinterOnlyLinkedUser.Location = new System.Drawing.Point(6, 47);
            this.chkDisplayPrinterOnlyLinkedUser.Name = "chkDisplayPrinterOnlyLinkedUser";
            this.chkDisplayPrinterOnlyLinkedUser.Size = new System.Drawing.Size(470, 20);
            this.chkDisplayPrinterOnlyLinkedUser.TabIndex = 12;
            this.chkDisplayPrinterOnlyLinkedUser.Text = "Exibir no e-Monitor apenas a impressora vinculada ao usuário";
            this.chkDisplayPrinterOnlyLinkedUser.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl12
            // 
            this.ultraTabPageControl12.Controls.Add(this.panel5);
            this.ultraTabPageControl12.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl12.Name = "ultraTabPageControl12";
            this.ultraTabPageControl12.Size = new System.Drawing.Size(483, 309);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.chkDisplayScreenForDataAnalysis);
            this.panel5.Controls.Add(this.chkDisplayScreenForCertificates);
            this.panel5.Controls.Add(this.chkDisplayScreenForUnauthorizedEvents);
            this.panel5.Controls.Add(this.chkUnlockFieldsCorretionEMonitor);
            this.panel5.Controls.Add(this.chkDisplayScreenForNumberFailure);
            this.panel5.Controls.Add(this.chkDisplayScreenForRecopi);
            this.panel5.Controls.Add(this.chkEnableRegisterConsult);
            this.panel5.Controls.Add(this.chkDisplayScreenForProcessManager);
            this.panel5.Controls.Add(this.chkDisplayScreenForCorrectionsOfDocument);
            this.panel5.Controls.Add(this.chkDisplayScreenForInvalidEntryDocuments);
            this.panel5.Controls.Add(this.chkDisplayScreenForEntryDocuments);
            this.panel5.Controls.Add(this.chkDisplayScreenForControlledPrint);
            this.panel5.Controls.Add(this.chkDisplayScreenForRelatedDocuments);
            this.panel5.Controls.Add(this.chkDisplayScreenForInvalidDocuments);
            this.panel5.Controls.Add(this.label12);
            this.panel5.Controls.Add(this.chkDisplayScreenForProcessedDocuments);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(483, 309);
            this.panel5.TabIndex = 2;
            // 
            // chkDisplayScreenForDataAnalysis
            // 
            this.chkDisplayScreenForDataAnalysis.Location = new System.Drawing.Point(13, 206);
            this.chkDisplayScreenForDataAnalysis.Name = "chkDisplayScreenForDataAnalysis";
            this.chkDisplayScreenForDataAnalysis.Size = new System.Drawing.Size(222, 20);
            this.chkDisplayScreenForDataAnalysis.TabIndex = 31;
            this.chkDisplayScreenForDataAnalysis.Text = "Análise de Dados";
            this.chkDisplayScreenForDataAnalysis.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForCertificates
            // 
            this.chkDisplayScreenForCertificates.Location = new System.Drawing.Point(240, 129);
            this.chkDisplayScreenForCertificates.Name = "chkDisplayScreenForCertificates";
            this.chkDisplayScreenForCertificates.Size = new System.Drawing.Size(222, 20);
            this.chkDisplayScreenForCertificates.TabIndex = 30;
            this.chkDisplayScreenForCertificates.Text = "Certificados";
            this.chkDisplayScreenForCertificates.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForUnauthorizedEvents
            // 
            this.chkDisplayScreenForUnauthorizedEvents.Location = new System.Drawing.Point(240, 33);
            this.chkDisplayScreenForUnauthorizedEvents.Name = "chkDisplayScreenForUnauthorizedEvents";
            this.chkDisplayScreenForUnauthorizedEvents.Size = new System.Drawing.Size(222, 20);
            this.chkDisplayScreenForUnauthorizedEvents.TabIndex = 29;
            this.chkDisplayScreenForUnauthorizedEvents.Text = "Eventos não Autorizados";
            this.chkDisplayScreenForUnauthorizedEvents.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUnlockFieldsCorretionEMonitor
            // 
            this.chkUnlockFieldsCorretionEMonitor.Location = new System.Drawing.Point(259, 174);
            this.chkUnlockFieldsCorretionEMonitor.Name = "chkUnlockFieldsCorretionEMonitor";
            this.chkUnlockFieldsCorretionEMonitor.Size = new System.Drawing.Size(206, 32);
            this.chkUnlockFieldsCorretionEMonitor.TabIndex = 28;
            this.chkUnlockFieldsCorretionEMonitor.Text = "Permitir a alteração dos campos vinculados a chave do documento";
            this.chkUnlockFieldsCorretionEMonitor.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForNumberFailure
            // 
            this.chkDisplayScreenForNumberFailure.Location = new System.Drawing.Point(240, 105);
            this.chkDisplayScreenForNumberFailure.Name = "chkDisplayScreenForNumberFailure";
            this.chkDisplayScreenForNumberFailure.Size = new System.Drawing.Size(222, 20);
            this.chkDisplayScreenForNumberFailure.TabIndex = 27;
            this.chkDisplayScreenForNumberFailure.Text = "Falha de Numeração de Documentos";
            this.chkDisplayScreenForNumberFailure.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForRecopi
            // 
            this.chkDisplayScreenForRecopi.Location = new System.Drawing.Point(240, 81);
            this.chkDisplayScreenForRecopi.Name = "chkDisplayScreenForRecopi";
            this.chkDisplayScreenForRecopi.Size = new System.Drawing.Size(73, 20);
            this.chkDisplayScreenForRecopi.TabIndex = 25;
            this.chkDisplayScreenForRecopi.Text = "Recopi";
            this.chkDisplayScreenForRecopi.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkEnableRegisterConsult
            // 
            this.chkEnableRegisterConsult.Location = new System.Drawing.Point(240, 57);
            this.chkEnableRegisterConsult.Name = "chkEnableRegisterConsult";
            this.chkEnableRegisterConsult.Size = new System.Drawing.Size(222, 20);
            this.chkEnableRegisterConsult.TabIndex = 22;
            this.chkEnableRegisterConsult.Text = "Consulta de Cadastro de Contribuintes";
            this.chkEnableRegisterConsult.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForProcessManager
            // 
            this.chkDisplayScreenForProcessManager.Location = new System.Drawing.Point(13, 180);
            this.chkDisplayScreenForProcessManager.Name = "chkDisplayScreenForProcessManager";
            this.chkDisplayScreenForProcessManager.Size = new System.Drawing.Size(222, 20);
            this.chkDisplayScreenForProcessManager.TabIndex = 22;
            this.chkDisplayScreenForProcessManager.Text = "Gerenciador de Processos";
            this.chkDisplayScreenForProcessManager.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForCorrectionsOfDocument
            // 
            this.chkDisplayScreenForCorrectionsOfDocument.Location = new System.Drawing.Point(240, 154);
            this.chkDisplayScreenForCorrectionsOfDocument.Name = "chkDisplayScreenForCorrectionsOfDocument";
            this.chkDisplayScreenForCorrectionsOfDocument.Size = new System.Drawing.Size(211, 20);
            this.chkDisplayScreenForCorrectionsOfDocument.TabIndex = 22;
            this.chkDisplayScreenForCorrectionsOfDocument.Text = "Correção de Documentos Rejeitados";
            this.chkDisplayScreenForCorrectionsOfDocument.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForInvalidEntryDocuments
            // 
            this.chkDisplayScreenForInvalidEntryDocuments.Location = new System.Drawing.Point(13, 154);
            this.chkDisplayScreenForInvalidEntryDocuments.Name = "chkDisplayScreenForInvalidEntryDocuments";
            this.chkDisplayScreenForInvalidEntryDocuments.Size = new System.Drawing.Size(193, 20);
            this.chkDisplayScreenForInvalidEntryDocuments.TabIndex = 22;
            this.chkDisplayScreenForInvalidEntryDocuments.Text = "Documentos de Entrada Inválidos";
            this.chkDisplayScreenForInvalidEntryDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForEntryDocuments
            // 
            this.chkDisplayScreenForEntryDocuments.Location = new System.Drawing.Point(13, 129);
            this.chkDisplayScreenForEntryDocuments.Name = "chkDisplayScreenForEntryDocuments";
            this.chkDisplayScreenForEntryDocuments.Size = new System.Drawing.Size(166, 20);
            this.chkDisplayScreenForEntryDocuments.TabIndex = 22;
            this.chkDisplayScreenForEntryDocuments.Text = "Documentos de Entrada";
            this.chkDisplayScreenForEntryDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForControlledPrint
            // 
            this.chkDisplayScreenForControlledPrint.Location = new System.Drawing.Point(13, 105);
            this.chkDisplayScreenForControlledPrint.Name = "chkDisplayScreenForControlledPrint";
            this.chkDisplayScreenForControlledPrint.Size = new System.Drawing.Size(166, 20);
            this.chkDisplayScreenForControlledPrint.TabIndex = 21;
            this.chkDisplayScreenForControlledPrint.Text = "Impressão Controlada";
            this.chkDisplayScreenForControlledPrint.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForRelatedDocuments
            // 
            this.chkDisplayScreenForRelatedDocuments.Location = new System.Drawing.Point(13, 81);
            this.chkDisplayScreenForRelatedDocuments.Name = "chkDisplayScreenForRelatedDocuments";
            this.chkDisplayScreenForRelatedDocuments.Size = new System.Drawing.Size(166, 20);
            this.chkDisplayScreenForRelatedDocuments.TabIndex = 20;
            this.chkDisplayScreenForRelatedDocuments.Text = "Documentos Relacionados";
            this.chkDisplayScreenForRelatedDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDisplayScreenForInvalidDocuments
            // 
            this.chkDisplayScreenForInvalidDocuments.Location = new System.Drawing.Point(13, 57);
            this.chkDisplayScreenForInvalidDocuments.Name = "chkDisplayScreenForInvalidDocuments";
            this.chkDisplayScreenForInvalidDocuments.Size = new System.Drawing.Size(166, 20);
            this.chkDisplayScreenForInvalidDocuments.TabIndex = 19;
            this.chkDisplayScreenForInvalidDocuments.Text = "Documentos Inválidos";
            this.chkDisplayScreenForInvalidDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 11);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(251, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "Permitir a exibição das seguintes abas do e-Monitor:";
            // 
            // chkDisplayScreenForProcessedDocuments
            // 
            this.chkDisplayScreenForProcessedDocuments.Location = new System.Drawing.Point(13, 33);
            this.chkDisplayScreenForProcessedDocuments.Name = "chkDisplayScreenForProcessedDocuments";
            this.chkDisplayScreenForProcessedDocuments.Size = new System.Drawing.Size(166, 20);
            this.chkDisplayScreenForProcessedDocuments.TabIndex = 17;
            this.chkDisplayScreenForProcessedDocuments.Text = "Documentos Processados";
            this.chkDisplayScreenForProcessedDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(19, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Id:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Nome:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Senha:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 123);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Confirme senha:";
            // 
            // txtId
            // 
            appearance7.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance7.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance7.ForeColorDisabled = System.Drawing.Color.White;
            appearance7.TextHAlignAsString = "Right";
            appearance7.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance7;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(108, 12);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(36, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // txtPasswordConf
            // 
            appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPasswordConf.Appearance = appearance8;
            this.txtPasswordConf.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPasswordConf.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPasswordConf.Location = new System.Drawing.Point(108, 119);
            this.txtPasswordConf.MaxLength = 100;
            this.txtPasswordConf.Name = "txtPasswordConf";
            this.txtPasswordConf.PasswordChar = '*';
            this.txtPasswordConf.Size = new System.Drawing.Size(387, 21);
            this.txtPasswordConf.TabIndex = 4;
            this.txtPasswordConf.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtPassword
            // 
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPassword.Appearance = appearance9;
            this.txtPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPassword.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPassword.Location = new System.Drawing.Point(108, 92);
            this.txtPassword.MaxLength = 100;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(387, 21);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtName
            // 
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance4;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(108, 39);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(387, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(343, 642);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(424, 642);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cbAdmin
            // 
            this.cbAdmin.AutoSize = true;
            this.cbAdmin.Location = new System.Drawing.Point(343, 66);
            this.cbAdmin.Name = "cbAdmin";
            this.cbAdmin.Size = new System.Drawing.Size(87, 17);
            this.cbAdmin.TabIndex = 2;
            this.cbAdmin.Text = "Administador";
            this.cbAdmin.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbChangePassword
            // 
            this.cbChangePassword.Location = new System.Drawing.Point(12, 210);
            this.cbChangePassword.Name = "cbChangePassword";
            this.cbChangePassword.Size = new System.Drawing.Size(269, 20);
            this.cbChangePassword.TabIndex = 5;
            this.cbChangePassword.Text = "Usuário deverá alterar senha no próximo acesso";
            this.cbChangePassword.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbGroup
            // 
            this.cbGroup.AutoSize = true;
            this.cbGroup.Location = new System.Drawing.Point(108, 66);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(53, 17);
            this.cbGroup.TabIndex = 1;
            this.cbGroup.Text = "Grupo";
            this.cbGroup.CheckedChanged += new System.EventHandler(this.cbGroup_CheckedChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Controls.Add(this.ultraTabPageControl3);
            this.tabControl.Controls.Add(this.ultraTabPageControl4);
            this.tabControl.Controls.Add(this.ultraTabPageControl2);
            this.tabControl.Controls.Add(this.ultraTabPageControl5);
            this.tabControl.Controls.Add(this.ultraTabPageControl6);
            this.tabControl.Controls.Add(this.ultraTabPageControl7);
            this.tabControl.Controls.Add(this.ultraTabPageControl8);
            this.tabControl.Controls.Add(this.tabControlFrontEnd);
            this.tabControl.Controls.Add(this.ultraTabPageControl9);
            this.tabControl.Controls.Add(this.ultraTabPageControl10);
            this.tabControl.Controls.Add(this.ultraTabPageControl11);
            this.tabControl.Controls.Add(this.ultraTabPageControl12);
            this.tabControl.Location = new System.Drawing.Point(12, 268);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabControl.Size = new System.Drawing.Size(487, 335);
            this.tabControl.TabIndex = 7;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Membros Grupo";
            ultraTab2.TabPage = this.ultraTabPageControl3;
            ultraTab2.Text = "Ações e-Monitor Doc. Saída";
            ultraTab3.TabPage = this.ultraTabPageControl4;
            ultraTab3.Text = "Ações e-Monitor Doc. Entrada";
            ultraTab4.TabPage = this.ultraTabPageControl7;
            ultraTab4.Text = "Ações e-ColdWeb";
            ultraTab5.TabPage = this.ultraTabPageControl2;
            ultraTab5.Text = "IPs de acesso";
            ultraTab6.TabPage = this.ultraTabPageControl5;
            ultraTab6.Text = "Processos";
            ultraTab7.TabPage = this.ultraTabPageControl6;
            ultraTab7.Text = "Geral";
            ultraTab8.TabPage = this.ultraTabPageControl8;
            ultraTab8.Text = "Cadastro de Filial Física";
            ultraTab9.TabPage = this.tabControlFrontEnd;
            ultraTab9.Text = "Front-End";
            ultraTab10.TabPage = this.ultraTabPageControl9;
            ultraTab10.Text = "Permissões e-Monitor";
            ultraTab11.TabPage = this.ultraTabPageControl10;
            ultraTab11.Text = "Perfis e-ColdWeb";
            ultraTab12.TabPage = this.ultraTabPageControl11;
            ultraTab12.Text = "Impressoras";
            ultraTab13.TabPage = this.ultraTabPageControl12;
            ultraTab13.Text = "Abas e-Monitor";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab8,
            ultraTab9,
            ultraTab10,
            ultraTab11,
            ultraTab12,
            ultraTab13});
            this.tabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabControl_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(483, 309);
            // 
            // cmbTabsMonitor
            // 
            appearance29.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbTabsMonitor.Appearance = appearance29;
            this.cmbTabsMonitor.CheckedListSettings.CheckStateMember = "";
            this.cmbTabsMonitor.DataMember = "dtTabsMonitor";
            this.cmbTabsMonitor.DataSource = this.dsUsersAndGroups;
            this.cmbTabsMonitor.DisplayLayout.Appearance = appearance12;
            ultraGridColumn20.Header.VisiblePosition = 0;
            ultraGridColumn20.Hidden = true;
            ultraGridColumn21.Header.VisiblePosition = 1;
            ultraGridColumn21.Width = 300;
            ultraGridBand12.Columns.AddRange(new object[] {
            ultraGridColumn20,
            ultraGridColumn21});
            this.cmbTabsMonitor.DisplayLayout.BandsSerializer.Add(ultraGridBand12);
            this.cmbTabsMonitor.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbTabsMonitor.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance30.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance30.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance30.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance30.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbTabsMonitor.DisplayLayout.GroupByBox.Appearance = appearance30;
            appearance31.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbTabsMonitor.DisplayLayout.GroupByBox.BandLabelAppearance = appearance31;
            this.cmbTabsMonitor.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance32.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance32.BackColor2 = System.Drawing.SystemColors.Control;
            appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
            appearance32.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbTabsMonitor.DisplayLayout.GroupByBox.PromptAppearance = appearance32;
            this.cmbTabsMonitor.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbTabsMonitor.DisplayLayout.MaxRowScrollRegions = 1;
            appearance33.BackColor = System.Drawing.SystemColors.Window;
            appearance33.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbTabsMonitor.DisplayLayout.Override.ActiveCellAppearance = appearance33;
            appearance34.BackColor = System.Drawing.SystemColors.Highlight;
            appearance34.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbTabsMonitor.DisplayLayout.Override.ActiveRowAppearance = appearance34;
            this.cmbTabsMonitor.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbTabsMonitor.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance35.BackColor = System.Drawing.SystemColors.Window;
            this.cmbTabsMonitor.DisplayLayout.Override.CardAreaAppearance = appearance35;
            appearance36.BorderColor = System.Drawing.Color.Silver;
            appearance36.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbTabsMonitor.DisplayLayout.Override.CellAppearance = appearance36;
            this.cmbTabsMonitor.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmbTabsMonitor.DisplayLayout.Override.CellPadding = 0;
            appearance37.BackColor = System.Drawing.SystemColors.Control;
            appearance37.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance37.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance37.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
            appearance37.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbTabsMonitor.DisplayLayout.Override.GroupByRowAppearance = appearance37;
            appearance38.TextHAlignAsString = "Left";
            this.cmbTabsMonitor.DisplayLayout.Override.HeaderAppearance = appearance38;
            this.cmbTabsMonitor.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmbTabsMonitor.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance39.BackColor = System.Drawing.SystemColors.Window;
            appearance39.BorderColor = System.Drawing.Color.Silver;
            this.cmbTabsMonitor.DisplayLayout.Override.RowAppearance = appearance39;
            this.cmbTabsMonitor.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cmbTabsMonitor.DisplayLayout.Override.TemplateAddRowAppearance = appearance10;
            this.cmbTabsMonitor.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbTabsMonitor.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbTabsMonitor.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbTabsMonitor.DisplayMember = "description";
            this.cmbTabsMonitor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbTabsMonitor.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbTabsMonitor.DropDownWidth = 302;
            this.cmbTabsMonitor.Location = new System.Drawing.Point(137, 237);
            this.cmbTabsMonitor.Name = "cmbTabsMonitor";
            this.cmbTabsMonitor.Size = new System.Drawing.Size(355, 22);
            this.cmbTabsMonitor.TabIndex = 6;
            this.cmbTabsMonitor.ValueMember = "tab";
            this.cmbTabsMonitor.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 241);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 13);
            this.label5.TabIndex = 65;
            this.label5.Text = "Aba inicial no e-Monitor:";
            // 
            // cbMaster
            // 
            this.cbMaster.AutoSize = true;
            this.cbMaster.Location = new System.Drawing.Point(436, 66);
            this.cbMaster.Name = "cbMaster";
            this.cbMaster.Size = new System.Drawing.Size(56, 17);
            this.cbMaster.TabIndex = 66;
            this.cbMaster.Text = "Master";
            this.cbMaster.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 177);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 13);
            this.label6.TabIndex = 68;
            this.label6.Text = "Departamento:";
            // 
            // cmbDepartment
            // 
            appearance40.BackColor = System.Drawing.Color.White;
            this.cmbDepartment.Appearance = appearance40;
            this.cmbDepartment.CheckedListSettings.CheckStateMember = "";
            this.cmbDepartment.DataMember = "dtDepartment";
            this.cmbDepartment.DataSource = this.dsUsersAndGroups;
            appearance41.BackColor = System.Drawing.SystemColors.ControlLight;
            appearance41.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbDepartment.DisplayLayout.Appearance = appearance41;
            ultraGridColumn22.Header.VisiblePosition = 0;
            ultraGridColumn22.Hidden = true;
            ultraGridColumn23.Header.VisiblePosition = 1;
            ultraGridColumn23.Width = 338;
            ultraGridBand13.Columns.AddRange(new object[] {
            ultraGridColumn22,
            ultraGridColumn23});
            this.cmbDepartment.DisplayLayout.BandsSerializer.Add(ultraGridBand13);
            this.cmbDepartment.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbDepartment.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance42.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance42.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance42.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance42.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbDepartment.DisplayLayout.GroupByBox.Appearance = appearance42;
            appearance43.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbDepartment.DisplayLayout.GroupByBox.BandLabelAppearance = appearance43;
            this.cmbDepartment.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance44.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance44.BackColor2 = System.Drawing.SystemColors.Control;
            appearance44.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
            appearance44.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbDepartment.DisplayLayout.GroupByBox.PromptAppearance = appearance44;
            this.cmbDepartment.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbDepartment.DisplayLayout.MaxRowScrollRegions = 1;
            appearance45.BackColor = System.Drawing.SystemColors.Window;
            appearance45.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbDepartment.DisplayLayout.Override.ActiveCellAppearance = appearance45;
            appearance46.BackColor = System.Drawing.SystemColors.Highlight;
            appearance46.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbDepartment.DisplayLayout.Override.ActiveRowAppearance = appearance46;
            this.cmbDepartment.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbDepartment.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance47.BackColor = System.Drawing.SystemColors.Window;
            this.cmbDepartment.DisplayLayout.Override.CardAreaAppearance = appearance47;
            appearance48.BorderColor = System.Drawing.Color.Silver;
            appearance48.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbDepartment.DisplayLayout.Override.CellAppearance = appearance48;
            this.cmbDepartment.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmbDepartment.DisplayLayout.Override.CellPadding = 0;
            appearance49.BackColor = System.Drawing.SystemColors.Control;
            appearance49.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance49.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance49.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
            appearance49.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbDepartment.DisplayLayout.Override.GroupByRowAppearance = appearance49;
            appearance50.TextHAlignAsString = "Left";
            this.cmbDepartment.DisplayLayout.Override.HeaderAppearance = appearance50;
            this.cmbDepartment.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmbDepartment.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance51.BackColor = System.Drawing.SystemColors.Window;
            appearance51.BorderColor = System.Drawing.Color.Silver;
            this.cmbDepartment.DisplayLayout.Override.RowAppearance = appearance51;
            this.cmbDepartment.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cmbDepartment.DisplayLayout.Override.TemplateAddRowAppearance = appearance41;
            this.cmbDepartment.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbDepartment.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbDepartment.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbDepartment.DisplayMember = "name";
            this.cmbDepartment.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbDepartment.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbDepartment.DropDownWidth = 340;
            this.cmbDepartment.Location = new System.Drawing.Point(108, 173);
            this.cmbDepartment.Name = "cmbDepartment";
            this.cmbDepartment.Size = new System.Drawing.Size(387, 22);
            this.cmbDepartment.TabIndex = 67;
            this.cmbDepartment.ValueMember = "id";
            this.cmbDepartment.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cbProfile
            // 
            this.cbProfile.AutoSize = true;
            this.cbProfile.Location = new System.Drawing.Point(167, 66);
            this.cbProfile.Name = "cbProfile";
            this.cbProfile.Size = new System.Drawing.Size(47, 17);
            this.cbProfile.TabIndex = 69;
            this.cbProfile.Text = "Perfil";
            this.cbProfile.CheckedChanged += new System.EventHandler(this.cbProfile_CheckedChanged);
            // 
            // ultraCheckEditor12
            //
            this.ultraCheckEditor12.Location = new System.Drawing.Point(242, 77);
            this.ultraCheckEditor12.Name = "ultraCheckEditor12";
            this.ultraCheckEditor12.Size = new System.Drawing.Size(222, 20);
            this.ultraCheckEditor12.TabIndex = 23;
        }
    }
}
