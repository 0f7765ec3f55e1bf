using System;

namespace JalvaTec.Connector.Settings.Controls.User
{
    partial class UserGroupAndProfileDialog
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGroupAndProfileDialog));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtIPs", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ip", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtCNPJs", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cnpj");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            this.chkPrint.Location = new System.Drawing.Point(9, 7);
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.Size = new System.Drawing.Size(100, 20);
            this.chkPrint.TabIndex = 12;
            this.chkPrint.Text = "Imprimir";
            this.chkPrint.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.ultraGroupBox3);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(483, 309);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox3.Controls.Add(this.panel6);
            this.ultraGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(483, 309);
            this.ultraGroupBox3.TabIndex = 0;
            this.ultraGroupBox3.Text = "Marque as ações permitidas ao usuário";
            // 
            // panel6
            // 
            this.panel6.AutoScroll = true;
            this.panel6.Controls.Add(this.chkEntryFinancialEvt);
            this.panel6.Controls.Add(this.chkEntryIntegrationDate);
            this.panel6.Controls.Add(this.chkEntryIntegration);
            this.panel6.Controls.Add(this.chkEntryReceiptDate);
            this.panel6.Controls.Add(this.chkEntryOrigin);
            this.panel6.Controls.Add(this.checkEDisplayColumnISIBSCBSReception);
            this.panel6.Controls.Add(this.chkEntryCancelServiceInDisagreement);
            this.panel6.Controls.Add(this.chkEntryTransportOperationConfirm);
            this.panel6.Controls.Add(this.chkEntryExportCSV);
            this.panel6.Controls.Add(this.chkEntryMonitorRequests);
            this.panel6.Controls.Add(this.chkEntryServiceInDisagreement);
            this.panel6.Controls.Add(this.chkEntryVisualize);
            this.panel6.Controls.Add(this.chkEntryDownload);
            this.panel6.Controls.Add(this.chkEntrySearchEvents);
            this.panel6.Controls.Add(this.chkEntryReprocess);
            this.panel6.Controls.Add(this.chkEntryKnowledgeOperation);
            this.panel6.Controls.Add(this.chkEntryWaitCancellation);
            this.panel6.Controls.Add(this.chkEntryUnknownOperation);
            this.panel6.Controls.Add(this.chkEntryOperationNotConfirmed);
            this.panel6.Controls.Add(this.chkEntryOperationConfirmed);
            this.panel6.Controls.Add(this.chkEntryConsultDFe);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(1, 16);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(481, 292);
            this.panel6.TabIndex = 0;
            // 
            // chkEntryIntegrationDate
            // 
            this.chkEntryIntegrationDate.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkEntryIntegrationDate.Location = new System.Drawing.Point(210, 217);
            this.chkEntryIntegrationDate.Name = "chkEntryIntegrationDate";
            this.chkEntryIntegrationDate.Size = new System.Drawing.Size(206, 20);
            this.chkEntryIntegrationDate.TabIndex = 34;
            this.chkEntryIntegrationDate.Text = "Exibir coluna Data de integração";
            this.chkEntryIntegrationDate.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryIntegration
            // 
            this.chkEntryIntegration.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkEntryIntegration.Location = new System.Drawing.Point(9, 217);
            this.chkEntryIntegration.Name = "chkEntryIntegration";
            this.chkEntryIntegration.Size = new System.Drawing.Size(157, 20);
            this.chkEntryIntegration.TabIndex = 33;
            this.chkEntryIntegration.Text = "Exibir coluna Integração";
            this.chkEntryIntegration.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryReceiptDate
            // 
            this.chkEntryReceiptDate.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkEntryReceiptDate.Location = new System.Drawing.Point(210, 191);
            this.chkEntryReceiptDate.Name = "chkEntryReceiptDate";
            this.chkEntryReceiptDate.Size = new System.Drawing.Size(206, 20);
            this.chkEntryReceiptDate.TabIndex = 32;
            this.chkEntryReceiptDate.Text = "Exibir coluna Data de recebimento";
            this.chkEntryReceiptDate.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryOrigin
            // 
            this.chkEntryOrigin.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkEntryOrigin.Location = new System.Drawing.Point(9, 243);
            this.chkEntryOrigin.Name = "chkEntryOrigin";
            this.chkEntryOrigin.Size = new System.Drawing.Size(157, 20);
            this.chkEntryOrigin.TabIndex = 31;
            this.chkEntryOrigin.Text = "Exibir coluna Origem";
            this.chkEntryOrigin.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // checkEDisplayColumnISIBSCBSReception
            // 
            this.checkEDisplayColumnISIBSCBSReception.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.checkEDisplayColumnISIBSCBSReception.Location = new System.Drawing.Point(210, 243);
            this.checkEDisplayColumnISIBSCBSReception.Name = "checkEDisplayColumnISIBSCBSReception";
            this.checkEDisplayColumnISIBSCBSReception.Size = new System.Drawing.Size(194, 20);
            this.checkEDisplayColumnISIBSCBSReception.TabIndex = 31;
            this.checkEDisplayColumnISIBSCBSReception.Text = "Exibir coluna Total (IS/IBS/CBS)";
            this.checkEDisplayColumnISIBSCBSReception.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryCancelServiceInDisagreement
            // 
            this.chkEntryCancelServiceInDisagreement.Location = new System.Drawing.Point(210, 137);
            this.chkEntryCancelServiceInDisagreement.Name = "chkEntryCancelServiceInDisagreement";
            this.chkEntryCancelServiceInDisagreement.Size = new System.Drawing.Size(250, 20);
            this.chkEntryCancelServiceInDisagreement.TabIndex = 30;
            this.chkEntryCancelServiceInDisagreement.Text = "Canc. da Prestação de serviço em desacordo";
            this.chkEntryCancelServiceInDisagreement.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryTransportOperationConfirm
            // 
            this.chkEntryTransportOperationConfirm.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkEntryTransportOperationConfirm.Location = new System.Drawing.Point(210, 163);
            this.chkEntryTransportOperationConfirm.Name = "chkEntryTransportOperationConfirm";
            this.chkEntryTransportOperationConfirm.Size = new System.Drawing.Size(211, 20);
            this.chkEntryTransportOperationConfirm.TabIndex = 29;
            this.chkEntryTransportOperationConfirm.Text = "Confirmação do serviço de transporte";
            this.chkEntryTransportOperationConfirm.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryExportCSV
            // 
            this.chkEntryExportCSV.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkEntryExportCSV.Location = new System.Drawing.Point(9, 165);
            this.chkEntryExportCSV.Name = "chkEntryExportCSV";
            this.chkEntryExportCSV.Size = new System.Drawing.Size(139, 20);
            this.chkEntryExportCSV.TabIndex = 28;
            this.chkEntryExportCSV.Text = "Exportar CSV";
            this.chkEntryExportCSV.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryMonitorRequests
            // 
            this.chkEntryMonitorRequests.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkEntryMonitorRequests.Location = new System.Drawing.Point(9, 137);
            this.chkEntryMonitorRequests.Name = "chkEntryMonitorRequests";
            this.chkEntryMonitorRequests.Size = new System.Drawing.Size(118, 22);
            this.chkEntryMonitorRequests.TabIndex = 27;
            this.chkEntryMonitorRequests.Text = "Solicitações";
            this.chkEntryMonitorRequests.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryServiceInDisagreement
            // 
            this.chkEntryServiceInDisagreement.Location = new System.Drawing.Point(210, 111);
            this.chkEntryServiceInDisagreement.Name = "chkEntryServiceInDisagreement";
            this.chkEntryServiceInDisagreement.Size = new System.Drawing.Size(206, 20);
            this.chkEntryServiceInDisagreement.TabIndex = 9;
            this.chkEntryServiceInDisagreement.Text = "Prestação de serviço em desacordo";
            this.chkEntryServiceInDisagreement.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryVisualize
            // 
            this.chkEntryVisualize.Location = new System.Drawing.Point(210, 85);
            this.chkEntryVisualize.Name = "chkEntryVisualize";
            this.chkEntryVisualize.Size = new System.Drawing.Size(107, 20);
            this.chkEntryVisualize.TabIndex = 8;
            this.chkEntryVisualize.Text = "Visualizar";
            this.chkEntryVisualize.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryDownload
            // 
            this.chkEntryDownload.Location = new System.Drawing.Point(210, 59);
            this.chkEntryDownload.Name = "chkEntryDownload";
            this.chkEntryDownload.Size = new System.Drawing.Size(107, 20);
            this.chkEntryDownload.TabIndex = 7;
            this.chkEntryDownload.Text = "Download";
            this.chkEntryDownload.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntrySearchEvents
            // 
            this.chkEntrySearchEvents.Location = new System.Drawing.Point(210, 33);
            this.chkEntrySearchEvents.Name = "chkEntrySearchEvents";
            this.chkEntrySearchEvents.Size = new System.Drawing.Size(107, 20);
            this.chkEntrySearchEvents.TabIndex = 6;
            this.chkEntrySearchEvents.Text = "Buscar eventos";
            this.chkEntrySearchEvents.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryReprocess
            // 
            this.chkEntryReprocess.Location = new System.Drawing.Point(210, 7);
            this.chkEntryReprocess.Name = "chkEntryReprocess";
            this.chkEntryReprocess.Size = new System.Drawing.Size(107, 20);
            this.chkEntryReprocess.TabIndex = 5;
            this.chkEntryReprocess.Text = "Reprocessar";
            this.chkEntryReprocess.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryKnowledgeOperation
            // 
            this.chkEntryKnowledgeOperation.Location = new System.Drawing.Point(9, 85);
            this.chkEntryKnowledgeOperation.Name = "chkEntryKnowledgeOperation";
            this.chkEntryKnowledgeOperation.Size = new System.Drawing.Size(132, 20);
            this.chkEntryKnowledgeOperation.TabIndex = 3;
            this.chkEntryKnowledgeOperation.Text = "Ciência da operação";
            this.chkEntryKnowledgeOperation.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryWaitCancellation
            // 
            this.chkEntryWaitCancellation.Location = new System.Drawing.Point(9, 111);
            this.chkEntryWaitCancellation.Name = "chkEntryWaitCancellation";
            this.chkEntryWaitCancellation.Size = new System.Drawing.Size(152, 20);
            this.chkEntryWaitCancellation.TabIndex = 4;
            this.chkEntryWaitCancellation.Text = "Aguardar cancelamento";
            this.chkEntryWaitCancellation.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryUnknownOperation
            // 
            this.chkEntryUnknownOperation.Location = new System.Drawing.Point(9, 33);
            this.chkEntryUnknownOperation.Name = "chkEntryUnknownOperation";
            this.chkEntryUnknownOperation.Size = new System.Drawing.Size(181, 20);
            this.chkEntryUnknownOperation.TabIndex = 1;
            this.chkEntryUnknownOperation.Text = "Desconhecimento da operação";
            this.chkEntryUnknownOperation.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryOperationNotConfirmed
            // 
            this.chkEntryOperationNotConfirmed.Location = new System.Drawing.Point(9, 59);
            this.chkEntryOperationNotConfirmed.Name = "chkEntryOperationNotConfirmed";
            this.chkEntryOperationNotConfirmed.Size = new System.Drawing.Size(152, 20);
            this.chkEntryOperationNotConfirmed.TabIndex = 2;
            this.chkEntryOperationNotConfirmed.Text = "Operação não realizada";
            this.chkEntryOperationNotConfirmed.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryOperationConfirmed
            // 
            this.chkEntryOperationConfirmed.Location = new System.Drawing.Point(9, 7);
            this.chkEntryOperationConfirmed.Name = "chkEntryOperationConfirmed";
            this.chkEntryOperationConfirmed.Size = new System.Drawing.Size(160, 20);
            this.chkEntryOperationConfirmed.TabIndex = 0;
            this.chkEntryOperationConfirmed.Text = "Confirmação da operação";
            this.chkEntryOperationConfirmed.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEntryConsultDFe
            // 
            this.chkEntryConsultDFe.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.chkEntryConsultDFe.Location = new System.Drawing.Point(9, 191);
            this.chkEntryConsultDFe.Name = "chkEntryConsultDFe";
            this.chkEntryConsultDFe.Size = new System.Drawing.Size(139, 20);
            this.chkEntryConsultDFe.TabIndex = 31;
            this.chkEntryConsultDFe.Text = "Consulta DFe";
            this.chkEntryConsultDFe.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.ultraGroupBox2);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(483, 309);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox2.Controls.Add(this.chkReports);
            this.ultraGroupBox2.Controls.Add(this.txtAssociatedDocs);
            this.ultraGroupBox2.Controls.Add(this.chkDowloadAssociatedDocs);
            this.ultraGroupBox2.Controls.Add(this.chkEmailEdition);
            this.ultraGroupBox2.Controls.Add(this.chkDowloadCold);
            this.ultraGroupBox2.Controls.Add(this.chkRequests);
            this.ultraGroupBox2.Controls.Add(this.chkCSV);
            this.ultraGroupBox2.Controls.Add(this.chkMail);
            this.ultraGroupBox2.Controls.Add(this.chkBiDestinationFiles);
            this.ultraGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(483, 309);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Marque as ações permitidas ao usuário";
            // 
            // chkReports
            // 
            this.chkReports.Location = new System.Drawing.Point(10, 127);
            this.chkReports.Name = "chkReports";
            this.chkReports.Size = new System.Drawing.Size(188, 20);
            this.chkReports.TabIndex = 8;
            this.chkReports.Text = "Relatórios";
            this.chkReports.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // txtAssociatedDocs
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtAssociatedDocs.Appearance = appearance1;
            this.txtAssociatedDocs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtAssociatedDocs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtAssociatedDocs.Enabled = false;
            this.txtAssociatedDocs.Location = new System.Drawing.Point(223, 101);
            this.txtAssociatedDocs.MaxLength = 50;
            this.txtAssociatedDocs.Name = "txtAssociatedDocs";
            this.txtAssociatedDocs.Size = new System.Drawing.Size(253, 21);
            this.txtAssociatedDocs.TabIndex = 7;
            this.txtAssociatedDocs.ValueChanged += new EventHandler(ValueChangedControl);
            // 
            // chkDowloadAssociatedDocs
            // 
            this.chkDowloadAssociatedDocs.Location = new System.Drawing.Point(10, 101);
            this.chkDowloadAssociatedDocs.Name = "chkDowloadAssociatedDocs";
            this.chkDowloadAssociatedDocs.Size = new System.Drawing.Size(207, 20);
            this.chkDowloadAssociatedDocs.TabIndex = 6;
            this.chkDowloadAssociatedDocs.Text = "Permitir download docs associados";
            this.chkDowloadAssociatedDocs.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkEmailEdition
            // 
            this.chkEmailEdition.Location = new System.Drawing.Point(10, 75);
            this.chkEmailEdition.Name = "chkEmailEdition";
            this.chkEmailEdition.Size = new System.Drawing.Size(198, 20);
            this.chkEmailEdition.TabIndex = 5;
            this.chkEmailEdition.Text = "Permitir editar conteúdo do e-Mail";
            this.chkEmailEdition.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkDowloadCold
            // 
            this.chkDowloadCold.Location = new System.Drawing.Point(227, 23);
            this.chkDowloadCold.Name = "chkDowloadCold";
            this.chkDowloadCold.Size = new System.Drawing.Size(188, 20);
            this.chkDowloadCold.TabIndex = 4;
            this.chkDowloadCold.Text = "Download";
            this.chkDowloadCold.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkRequests
            // 
            this.chkRequests.Location = new System.Drawing.Point(227, 49);
            this.chkRequests.Name = "chkRequests";
            this.chkRequests.Size = new System.Drawing.Size(188, 20);
            this.chkRequests.TabIndex = 3;
            this.chkRequests.Text = "Solicitações";
            this.chkRequests.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkCSV
            // 
            this.chkCSV.Location = new System.Drawing.Point(227, 75);
            this.chkCSV.Name = "chkCSV";
            this.chkCSV.Size = new System.Drawing.Size(188, 20);
            this.chkCSV.TabIndex = 2;
            this.chkCSV.Text = "Exportar CSV";
            this.chkCSV.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkMail
            // 
            this.chkMail.Location = new System.Drawing.Point(10, 49);
            this.chkMail.Name = "chkMail";
            this.chkMail.Size = new System.Drawing.Size(188, 20);
            this.chkMail.TabIndex = 1;
            this.chkMail.Text = "e-Mail";
            this.chkMail.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkBiDestinationFiles
            // 
            this.chkBiDestinationFiles.Location = new System.Drawing.Point(10, 23);
            this.chkBiDestinationFiles.Name = "chkBiDestinationFiles";
            this.chkBiDestinationFiles.Size = new System.Drawing.Size(188, 20);
            this.chkBiDestinationFiles.TabIndex = 0;
            this.chkBiDestinationFiles.Text = "Permitir gerar arquivos para BI";
            this.chkBiDestinationFiles.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.gridIPs);
            this.ultraTabPageControl2.Controls.Add(this.toolStrip2);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(483, 309);
            // 
            // gridIPs
            // 
            this.gridIPs.DataMember = "dtIPs";
            this.gridIPs.DataSource = this.dsIPs;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridIPs.DisplayLayout.Appearance = appearance4;
            this.gridIPs.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1});
            this.gridIPs.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridIPs.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridIPs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.gridIPs.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridIPs.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridIPs.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance9.BackColor2 = System.Drawing.SystemColors.Control;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridIPs.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
            this.gridIPs.DisplayLayout.MaxColScrollRegions = 1;
            this.gridIPs.DisplayLayout.MaxRowScrollRegions = 1;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridIPs.DisplayLayout.Override.ActiveCellAppearance = appearance10;
            appearance17.BackColor = System.Drawing.SystemColors.Highlight;
            appearance17.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridIPs.DisplayLayout.Override.ActiveRowAppearance = appearance17;
            this.gridIPs.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridIPs.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridIPs.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridIPs.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridIPs.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridIPs.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridIPs.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridIPs.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridIPs.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridIPs.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridIPs.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridIPs.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridIPs.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridIPs.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridIPs.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.gridIPs.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridIPs.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridIPs.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            this.gridIPs.DisplayLayout.Override.CardAreaAppearance = appearance12;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridIPs.DisplayLayout.Override.CellAppearance = appearance14;
            this.gridIPs.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridIPs.DisplayLayout.Override.CellPadding = 0;
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.gridIPs.DisplayLayout.Override.GroupByRowAppearance = appearance15;
            appearance16.TextHAlignAsString = "Left";
            this.gridIPs.DisplayLayout.Override.HeaderAppearance = appearance16;
            this.gridIPs.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridIPs.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            this.gridIPs.DisplayLayout.Override.RowAppearance = appearance18;
            this.gridIPs.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ExtendFirstColumn;
            this.gridIPs.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridIPs.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridIPs.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridIPs.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance20.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridIPs.DisplayLayout.Override.TemplateAddRowAppearance = appearance20;
            this.gridIPs.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.gridIPs.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridIPs.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridIPs.Location = new System.Drawing.Point(0, 105);
            this.gridIPs.Name = "gridIPs";
            this.gridIPs.Size = new System.Drawing.Size(483, 204);
            this.gridIPs.TabIndex = 2;
            this.gridIPs.Text = "ultraGrid1";
            // 
            // dsIPs
            // 
            this.dsIPs.DataSetName = "NewDataSet";
            this.dsIPs.Tables.AddRange(new System.Data.DataTable[] {
            this.dtIPs});
            // 
            // dtIPs
            // 
            this.dtIPs.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5});
            this.dtIPs.TableName = "dtIPs";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "IP";
            this.dataColumn5.ColumnName = "ip";
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddIP,
            this.btnRemoveIP});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(483, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip1";
            // 
            // btnAddIP
            // 
            this.btnAddIP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddIP.Image = ((System.Drawing.Image)(resources.GetObject("btnAddIP.Image")));
            this.btnAddIP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddIP.Name = "btnAddIP";
            this.btnAddIP.Size = new System.Drawing.Size(23, 22);
            this.btnAddIP.Text = "Adicionar IP";
            this.btnAddIP.ToolTipText = "Adicionar IP selecionado";
            this.btnAddIP.Click += new System.EventHandler(this.btnAddIP_Click);
            // 
            // btnRemoveIP
            // 
            this.btnRemoveIP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveIP.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveIP.Image")));
            this.btnRemoveIP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveIP.Name = "btnRemoveIP";
            this.btnRemoveIP.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveIP.Text = "Remover IP";
            this.btnRemoveIP.ToolTipText = "Remover IP selecionado";
            this.btnRemoveIP.Click += new System.EventHandler(this.btnRemoveIP_Click);
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.panel1);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(483, 309);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkReprocessB2B);
            this.panel1.Controls.Add(this.chkCreateAdjustProcess);
            this.panel1.Controls.Add(this.chkReprocessLastRejectedEvent);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.chkEventIntegration);
            this.panel1.Controls.Add(this.chkRejectionIntegration);
            this.panel1.Controls.Add(this.chkNullifyIntegration);
            this.panel1.Controls.Add(this.chkCancelIntegration);
            this.panel1.Controls.Add(this.chkAuthorizationIntegration);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(483, 309);
            this.panel1.TabIndex = 0;
            // 
            // chkReprocessB2B
            // 
            this.chkReprocessB2B.AutoSize = true;
            this.chkReprocessB2B.Location = new System.Drawing.Point(235, 82);
            this.chkReprocessB2B.Name = "chkReprocessB2B";
            this.chkReprocessB2B.Size = new System.Drawing.Size(109, 17);
            this.chkReprocessB2B.TabIndex = 4;
            this.chkReprocessB2B.Text = "Reprocessar B2B";
            this.chkReprocessB2B.UseVisualStyleBackColor = true;
            this.chkReprocessB2B.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkCreateAdjustProcess
            // 
            this.chkCreateAdjustProcess.AutoSize = true;
            this.chkCreateAdjustProcess.Location = new System.Drawing.Point(235, 59);
            this.chkCreateAdjustProcess.Name = "chkCreateAdjustProcess";
            this.chkCreateAdjustProcess.Size = new System.Drawing.Size(139, 17);
            this.chkCreateAdjustProcess.TabIndex = 3;
            this.chkCreateAdjustProcess.Text = "Criar processo de ajuste";
            this.chkCreateAdjustProcess.UseVisualStyleBackColor = true;
            this.chkCreateAdjustProcess.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkReprocessLastRejectedEvent
            // 
            this.chkReprocessLastRejectedEvent.AutoSize = true;
            this.chkReprocessLastRejectedEvent.Location = new System.Drawing.Point(235, 36);
            this.chkReprocessLastRejectedEvent.Name = "chkReprocessLastRejectedEvent";
            this.chkReprocessLastRejectedEvent.Size = new System.Drawing.Size(195, 17);
            this.chkReprocessLastRejectedEvent.TabIndex = 2;
            this.chkReprocessLastRejectedEvent.Text = "Reprocessar último evento rejeitado";
            this.chkReprocessLastRejectedEvent.UseVisualStyleBackColor = true;
            this.chkReprocessLastRejectedEvent.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(204, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Permitir a realização das seguintes ações:";
            // 
            // chkEventIntegration
            // 
            this.chkEventIntegration.AutoSize = true;
            this.chkEventIntegration.Location = new System.Drawing.Point(14, 128);
            this.chkEventIntegration.Name = "chkEventIntegration";
            this.chkEventIntegration.Size = new System.Drawing.Size(133, 17);
            this.chkEventIntegration.TabIndex = 0;
            this.chkEventIntegration.Text = "Integração de eventos";
            this.chkEventIntegration.UseVisualStyleBackColor = true;
            this.chkEventIntegration.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkRejectionIntegration
            // 
            this.chkRejectionIntegration.AutoSize = true;
            this.chkRejectionIntegration.Location = new System.Drawing.Point(14, 105);
            this.chkRejectionIntegration.Name = "chkRejectionIntegration";
            this.chkRejectionIntegration.Size = new System.Drawing.Size(132, 17);
            this.chkRejectionIntegration.TabIndex = 0;
            this.chkRejectionIntegration.Text = "Integração de rejeição";
            this.chkRejectionIntegration.UseVisualStyleBackColor = true;
            this.chkRejectionIntegration.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkNullifyIntegration
            // 
            this.chkNullifyIntegration.AutoSize = true;
            this.chkNullifyIntegration.Location = new System.Drawing.Point(14, 82);
            this.chkNullifyIntegration.Name = "chkNullifyIntegration";
            this.chkNullifyIntegration.Size = new System.Drawing.Size(147, 17);
            this.chkNullifyIntegration.TabIndex = 0;
            this.chkNullifyIntegration.Text = "Integração de inutilização";
            this.chkNullifyIntegration.UseVisualStyleBackColor = true;
            this.chkNullifyIntegration.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkCancelIntegration
            // 
            this.chkCancelIntegration.AutoSize = true;
            this.chkCancelIntegration.Location = new System.Drawing.Point(14, 59);
            this.chkCancelIntegration.Name = "chkCancelIntegration";
            this.chkCancelIntegration.Size = new System.Drawing.Size(162, 17);
            this.chkCancelIntegration.TabIndex = 0;
            this.chkCancelIntegration.Text = "Integração de cancelamento";
            this.chkCancelIntegration.UseVisualStyleBackColor = true;
            this.chkCancelIntegration.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkAuthorizationIntegration
            // 
            this.chkAuthorizationIntegration.AutoSize = true;
            this.chkAuthorizationIntegration.Location = new System.Drawing.Point(14, 36);
            this.chkAuthorizationIntegration.Name = "chkAuthorizationIntegration";
            this.chkAuthorizationIntegration.Size = new System.Drawing.Size(150, 17);
            this.chkAuthorizationIntegration.TabIndex = 0;
            this.chkAuthorizationIntegration.Text = "Integração de autorização";
            this.chkAuthorizationIntegration.UseVisualStyleBackColor = true;
            this.chkAuthorizationIntegration.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.panel2);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(483, 309);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.labelMaxPedDown);
            this.panel2.Controls.Add(this.txtMaxPedDown);
            this.panel2.Controls.Add(this.chkDownloadLimit);
            this.panel2.Controls.Add(this.chkBlockPwdChange);
            this.panel2.Controls.Add(this.chkPreVisualizeDownload);
            this.panel2.Controls.Add(this.chkHiddenNullifyCold);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(483, 309);
            this.panel2.TabIndex = 1;
            // 
            // labelMaxPedDown
            // 
            this.labelMaxPedDown.AutoSize = true;
            this.labelMaxPedDown.Location = new System.Drawing.Point(348, 54);
            this.labelMaxPedDown.Name = "labelMaxPedDown";
            this.labelMaxPedDown.Size = new System.Drawing.Size(135, 13);
            this.labelMaxPedDown.TabIndex = 21;
            this.labelMaxPedDown.Text = "Quantidade ped. download";
            // 
            // txtMaxPedDown
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtMaxPedDown.Appearance = appearance2;
            this.txtMaxPedDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtMaxPedDown.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtMaxPedDown.Location = new System.Drawing.Point(287, 50);
            this.txtMaxPedDown.MaskInput = "nnn";
            this.txtMaxPedDown.MinValue = 0;
            this.txtMaxPedDown.Name = "txtMaxPedDown";
            this.txtMaxPedDown.Nullable = true;
            this.txtMaxPedDown.PromptChar = ' ';
            this.txtMaxPedDown.Size = new System.Drawing.Size(55, 21);
            this.txtMaxPedDown.TabIndex = 20;
            this.txtMaxPedDown.ValueChanged += new EventHandler(ValueChangedControl);
            // 
            // chkDownloadLimit
            // 
            this.chkDownloadLimit.Location = new System.Drawing.Point(265, 13);
            this.chkDownloadLimit.Name = "chkDownloadLimit";
            this.chkDownloadLimit.Size = new System.Drawing.Size(218, 31);
            this.chkDownloadLimit.TabIndex = 19;
            this.chkDownloadLimit.Text = "Habilitar limite de Pedido de Download do Cold";
            this.chkDownloadLimit.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkBlockPwdChange
            // 
            this.chkBlockPwdChange.Location = new System.Drawing.Point(12, 13);
            this.chkBlockPwdChange.Name = "chkBlockPwdChange";
            this.chkBlockPwdChange.Size = new System.Drawing.Size(233, 31);
            this.chkBlockPwdChange.TabIndex = 18;
            this.chkBlockPwdChange.Text = "Bloquear alteração de senha";
            this.chkBlockPwdChange.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkPreVisualizeDownload
            // 
            this.chkPreVisualizeDownload.Location = new System.Drawing.Point(12, 50);
            this.chkPreVisualizeDownload.Name = "chkPreVisualizeDownload";
            this.chkPreVisualizeDownload.Size = new System.Drawing.Size(233, 31);
            this.chkPreVisualizeDownload.TabIndex = 17;
            this.chkPreVisualizeDownload.Text = "Habilitar pré-visualização de documentos na ação de download do Cold";
            this.chkPreVisualizeDownload.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // chkHiddenNullifyCold
            // 
            this.chkHiddenNullifyCold.Location = new System.Drawing.Point(12, 87);
            this.chkHiddenNullifyCold.Name = "chkHiddenNullifyCold";
            this.chkHiddenNullifyCold.Size = new System.Drawing.Size(197, 31);
            this.chkHiddenNullifyCold.TabIndex = 15;
            this.chkHiddenNullifyCold.Text = "Ocultar a aba de inutilização no Cold";
            this.chkHiddenNullifyCold.CheckedChanged += new EventHandler(ValueChangedControl);
            // 
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.Controls.Add(this.label8);
            this.ultraTabPageControl8.Controls.Add(this.gridCNPJs);
            this.ultraTabPageControl8.Controls.Add(this.toolStrip1);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(483, 309);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(2, 157);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(226, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = "* Configuração para uso exclusivo do Connect";
            // 
            // gridCNPJs
            // 
            this.gridCNPJs.DataMember = "dtCNPJs";
            this.gridCNPJs.DataSource = this.dsCNPJs;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            appearance19.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridCNPJs.DisplayLayout.Appearance = appearance19;
            this.gridCNPJs.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn2});
            this.gridCNPJs.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.gridCNPJs.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridCNPJs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance21.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            this.gridCNPJs.DisplayLayout.GroupByBox.Appearance = appearance21;
            appearance27.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridCNPJs.DisplayLayout.GroupByBox.BandLabelAppearance = appearance27;
            this.gridCNPJs.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance22.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance22.BackColor2 = System.Drawing.SystemColors.Control;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance22.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridCNPJs.DisplayLayout.GroupByBox.PromptAppearance = appearance22;
            this.gridCNPJs.DisplayLayout.MaxColScrollRegions = 1;
            this.gridCNPJs.DisplayLayout.MaxRowScrollRegions = 1;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridCNPJs.DisplayLayout.Override.ActiveCellAppearance = appearance28;
            appearance29.BackColor = System.Drawing.SystemColors.Highlight;
            appearance29.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridCNPJs.DisplayLayout.Override.ActiveRowAppearance = appearance29;
            this.gridCNPJs.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridCNPJs.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridCNPJs.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridCNPJs.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridCNPJs.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridCNPJs.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridCNPJs.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridCNPJs.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.gridCNPJs.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridCNPJs.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridCNPJs.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            this.gridCNPJs.DisplayLayout.Override.CardAreaAppearance = appearance23;
            appearance24.BorderColor = System.Drawing.Color.Silver;
            appearance24.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridCNPJs.DisplayLayout.Override.CellAppearance = appearance24;
        }
    }
}
