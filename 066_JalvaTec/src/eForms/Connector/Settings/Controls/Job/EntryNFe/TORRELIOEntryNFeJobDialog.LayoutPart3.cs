/*
 * Lays out print, B2B and notification controls, routing most edits to ValueChangedControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        /// <summary>
        /// Also adds the "Autorizados" and "Bloqueados" tabs to ultraTabControl1.
        /// </summary>
        private void InitializeComponentPart3()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOEntryNFeJobDialog));
            //
            // ultraLabel20
            //
            ultraLabel20.Appearance.BackColor = Color.Transparent;
            ultraLabel20.AutoSize = true;
            ultraLabel20.Location = new System.Drawing.Point(22, 57);
            ultraLabel20.Name = "ultraLabel20";
            ultraLabel20.Size = new System.Drawing.Size(62, 14);
            ultraLabel20.TabIndex = 139;
            ultraLabel20.Text = "Nº de itens:";
            //
            // txtQtdDanfe2
            //
            txtQtdDanfe2.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            txtQtdDanfe2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            txtQtdDanfe2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            txtQtdDanfe2.Location = new System.Drawing.Point(100, 108);
            txtQtdDanfe2.MaskInput = "nnn";
            txtQtdDanfe2.MaxValue = 990;
            txtQtdDanfe2.MinValue = 0;
            txtQtdDanfe2.Name = "txtQtdDanfe2";
            txtQtdDanfe2.PromptChar = ' ';
            txtQtdDanfe2.Size = new System.Drawing.Size(34, 21);
            txtQtdDanfe2.TabIndex = 30;
            txtQtdDanfe2.ValueChanged += new System.EventHandler(ValueChangedControl);
            //
            // ultraLabel32
            //
            ultraLabel32.Appearance.BackColor = Color.Transparent;
            ultraLabel32.AutoSize = true;
            ultraLabel32.Location = new System.Drawing.Point(22, 111);
            ultraLabel32.Name = "ultraLabel32";
            ultraLabel32.Size = new System.Drawing.Size(62, 14);
            ultraLabel32.TabIndex = 140;
            ultraLabel32.Text = "Nº de itens:";
            //
            // txtQtdDanfe1
            //
            txtQtdDanfe1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            txtQtdDanfe1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            txtQtdDanfe1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            txtQtdDanfe1.Location = new System.Drawing.Point(100, 53);
            txtQtdDanfe1.MaskInput = "nnn";
            txtQtdDanfe1.MaxValue = 990;
            txtQtdDanfe1.MinValue = 0;
            txtQtdDanfe1.Name = "txtQtdDanfe1";
            txtQtdDanfe1.PromptChar = ' ';
            txtQtdDanfe1.Size = new System.Drawing.Size(34, 21);
            txtQtdDanfe1.TabIndex = 28;
            txtQtdDanfe1.ValueChanged += new System.EventHandler(ValueChangedControl);
            //
            // ultraTabPageControl9
            //
            ultraTabPageControl9.Controls.Add(panel9);
            ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl9.Name = "ultraTabPageControl9";
            ultraTabPageControl9.Size = new System.Drawing.Size(535, 310);
            //
            // panel9
            //
            panel9.AutoScroll = true;
            panel9.Controls.Add(panelImpressao);
            panel9.Dock = DockStyle.Fill;
            panel9.Location = new System.Drawing.Point(0, 0);
            panel9.Name = "panel9";
            panel9.Size = new System.Drawing.Size(535, 310);
            panel9.TabIndex = 42;
            //
            // panelImpressao
            //
            this.panelImpressao.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.panelImpressao.Controls.Add(this.groupBoxQuebras);
            this.panelImpressao.Controls.Add(this.btnClearDefinitionLandscape);
            this.panelImpressao.Controls.Add(this.labelDynDefinitionLandscape);
            this.panelImpressao.Controls.Add(this.btnFindDefinitionLandscape);
            this.panelImpressao.Controls.Add(this.txtDynDefinitionLandscape);
            this.panelImpressao.Controls.Add(this.chkIgnoreMedicalTrailData);
            this.panelImpressao.Controls.Add(this.labelLogotipo);
            this.panelImpressao.Controls.Add(this.chkPrintEntryDocuments);
            this.panelImpressao.Controls.Add(this.labelComandosPJL);
            this.panelImpressao.Controls.Add(this.btnCleanFormsConnection);
            this.panelImpressao.Controls.Add(this.btnFindFormsConnection);
            this.panelImpressao.Controls.Add(this.labelFormsConnection);
            this.panelImpressao.Controls.Add(this.txtFormsConnection);
            this.panelImpressao.Controls.Add(this.txtRawData);
            this.panelImpressao.Controls.Add(this.labelComandosImpressao);
            this.panelImpressao.Controls.Add(this.btnCleanPrinter);
            this.panelImpressao.Controls.Add(this.btnFindPrinter);
            this.panelImpressao.Controls.Add(this.labelPrinter);
            this.panelImpressao.Controls.Add(this.txtPrinter);
            this.panelImpressao.Controls.Add(this.btnClearDefinition);
            this.panelImpressao.Controls.Add(this.LabelDynDefinition);
            this.panelImpressao.Controls.Add(this.btnFindDefinition);
            this.panelImpressao.Controls.Add(this.txtDynDefinition);
            this.panelImpressao.Location = new System.Drawing.Point(0, 0);
            this.panelImpressao.Margin = new System.Windows.Forms.Padding(0);
            this.panelImpressao.Name = "panelImpressao";
            this.panelImpressao.Size = new System.Drawing.Size(518, 366);
            this.panelImpressao.TabIndex = 41;
            this.panelImpressao.Text = "Definições de impressão";
            // 
            // groupBoxQuebras
            // 
            this.groupBoxQuebras.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.groupBoxQuebras.Controls.Add(this.txtInfAdicPrintBreakerLandscape);
            this.groupBoxQuebras.Controls.Add(this.lbInfAdicLandscape);
            this.groupBoxQuebras.Controls.Add(this.txtInfAdicPrintBreaker);
            this.groupBoxQuebras.Controls.Add(this.lbinfAdic);
            this.groupBoxQuebras.Location = new System.Drawing.Point(9, 398);
            this.groupBoxQuebras.Name = "groupBoxQuebras";
            this.groupBoxQuebras.Size = new System.Drawing.Size(518, 86);
            this.groupBoxQuebras.TabIndex = 107;
            this.groupBoxQuebras.Text = "Quebras";
            this.groupBoxQuebras.Visible = false;
            // 
            // txtInfAdicPrintBreakerLandscape
            // 
            this.txtInfAdicPrintBreakerLandscape.AlwaysInEditMode = true;
            this.txtInfAdicPrintBreakerLandscape.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfAdicPrintBreakerLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfAdicPrintBreakerLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtInfAdicPrintBreakerLandscape.Location = new System.Drawing.Point(439, 47);
            this.txtInfAdicPrintBreakerLandscape.MaskInput = "nnnnn";
            this.txtInfAdicPrintBreakerLandscape.MaxValue = 99999;
            this.txtInfAdicPrintBreakerLandscape.MinValue = 0;
            this.txtInfAdicPrintBreakerLandscape.Name = "txtInfAdicPrintBreakerLandscape";
            this.txtInfAdicPrintBreakerLandscape.PromptChar = ' ';
            this.txtInfAdicPrintBreakerLandscape.Size = new System.Drawing.Size(55, 21);
            this.txtInfAdicPrintBreakerLandscape.TabIndex = 74;
            this.txtInfAdicPrintBreakerLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lbInfAdicLandscape
            // 
            this.lbInfAdicLandscape.AutoSize = true;
            this.lbInfAdicLandscape.Location = new System.Drawing.Point(11, 55);
            this.lbInfAdicLandscape.Name = "lbInfAdicLandscape";
            this.lbInfAdicLandscape.Size = new System.Drawing.Size(438, 14);
            this.lbInfAdicLandscape.TabIndex = 73;
            this.lbInfAdicLandscape.Text = "Quantidade para quebra do PDF no campo de informação complementares paisagem:";
            // 
            // txtInfAdicPrintBreaker
            // 
            this.txtInfAdicPrintBreaker.AlwaysInEditMode = true;
            this.txtInfAdicPrintBreaker.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfAdicPrintBreaker.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfAdicPrintBreaker.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtInfAdicPrintBreaker.Location = new System.Drawing.Point(439, 20);
            this.txtInfAdicPrintBreaker.MaskInput = "nnnnn";
            this.txtInfAdicPrintBreaker.MaxValue = 99999;
            this.txtInfAdicPrintBreaker.MinValue = 0;
            this.txtInfAdicPrintBreaker.Name = "txtInfAdicPrintBreaker";
            this.txtInfAdicPrintBreaker.PromptChar = ' ';
            this.txtInfAdicPrintBreaker.Size = new System.Drawing.Size(55, 21);
            this.txtInfAdicPrintBreaker.TabIndex = 72;
            this.txtInfAdicPrintBreaker.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lbinfAdic
            // 
            this.lbinfAdic.AutoSize = true;
            this.lbinfAdic.Location = new System.Drawing.Point(11, 28);
            this.lbinfAdic.Name = "lbinfAdic";
            this.lbinfAdic.Size = new System.Drawing.Size(385, 14);
            this.lbinfAdic.TabIndex = 71;
            this.lbinfAdic.Text = "Quantidade para quebra do PDF no campo de informação complementares:";
            // 
            // btnClearDefinitionLandscape
            // 
            this.btnClearDefinitionLandscape.AutoSize = true;
            this.btnClearDefinitionLandscape.Location = new System.Drawing.Point(452, 104);
            this.btnClearDefinitionLandscape.Name = "btnClearDefinitionLandscape";
            this.btnClearDefinitionLandscape.Size = new System.Drawing.Size(49, 24);
            this.btnClearDefinitionLandscape.TabIndex = 106;
            this.btnClearDefinitionLandscape.Text = "Limpar";
            this.btnClearDefinitionLandscape.Visible = false;
            this.btnClearDefinitionLandscape.Click += new System.EventHandler(this.btnClearDefinitionLandscape_Click);
            // 
            // labelDynDefinitionLandscape
            // 
            this.labelDynDefinitionLandscape.AutoSize = true;
            this.labelDynDefinitionLandscape.Location = new System.Drawing.Point(15, 109);
            this.labelDynDefinitionLandscape.Name = "labelDynDefinitionLandscape";
            this.labelDynDefinitionLandscape.Size = new System.Drawing.Size(165, 14);
            this.labelDynDefinitionLandscape.TabIndex = 105;
            this.labelDynDefinitionLandscape.Text = "Campos dinâmicos (Paisagem):";
            this.labelDynDefinitionLandscape.Visible = false;
            // 
            // btnFindDefinitionLandscape
            // 
            this.btnFindDefinitionLandscape.AutoSize = true;
            this.btnFindDefinitionLandscape.Location = new System.Drawing.Point(422, 104);
            this.btnFindDefinitionLandscape.Name = "btnFindDefinitionLandscape";
            this.btnFindDefinitionLandscape.Size = new System.Drawing.Size(24, 24);
            this.btnFindDefinitionLandscape.TabIndex = 104;
            this.btnFindDefinitionLandscape.Text = "...";
            this.btnFindDefinitionLandscape.Visible = false;
            this.btnFindDefinitionLandscape.Click += new System.EventHandler(this.btnFindDefinitionLandscape_Click);
            // 
            // txtDynDefinitionLandscape
            // 
            this.txtDynDefinitionLandscape.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDynDefinitionLandscape.Appearance.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtDynDefinitionLandscape.Appearance.ForeColorDisabled = System.Drawing.Color.White;
            this.txtDynDefinitionLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDynDefinitionLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtDynDefinitionLandscape.Enabled = false;
            this.txtDynDefinitionLandscape.Location = new System.Drawing.Point(188, 106);
            this.txtDynDefinitionLandscape.Name = "txtDynDefinitionLandscape";
            this.txtDynDefinitionLandscape.ReadOnly = true;
            this.txtDynDefinitionLandscape.Size = new System.Drawing.Size(230, 21);
            this.txtDynDefinitionLandscape.TabIndex = 103;
            this.txtDynDefinitionLandscape.TabStop = false;
            this.txtDynDefinitionLandscape.Visible = false;
            // 
            // chkIgnoreMedicalTrailData
            // 
            this.chkIgnoreMedicalTrailData.Location = new System.Drawing.Point(16, 51);
            this.chkIgnoreMedicalTrailData.Name = "chkIgnoreMedicalTrailData";
            this.chkIgnoreMedicalTrailData.Size = new System.Drawing.Size(445, 20);
            this.chkIgnoreMedicalTrailData.TabIndex = 98;
            this.chkIgnoreMedicalTrailData.Text = "Ignorar lotes de medicamentos/rastro";
            this.chkIgnoreMedicalTrailData.CheckedChanged += new EventHandler(this.ValueChangedControl);
            // 
            // labelLogotipo
            // 
            this.labelLogotipo.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.labelLogotipo.Controls.Add(this.txtLogoName);
            this.labelLogotipo.Controls.Add(this.btnClearLogo);
            this.labelLogotipo.Controls.Add(this.btnSelectLogo);
            this.labelLogotipo.Controls.Add(this.ultraLabel14);
            this.labelLogotipo.Location = new System.Drawing.Point(8, 228);
            this.labelLogotipo.Name = "labelLogotipo";
            this.labelLogotipo.Size = new System.Drawing.Size(510, 54);
            this.labelLogotipo.TabIndex = 97;
            this.labelLogotipo.Text = "Logotipo usado nos formulários";
            // 
            // txtLogoName
            // 
            this.txtLogoName.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLogoName.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.txtLogoName.Appearance.ForeColor = System.Drawing.Color.White;
            this.txtLogoName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLogoName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtLogoName.Location = new System.Drawing.Point(186, 20);
            this.txtLogoName.Name = "txtLogoName";
            this.txtLogoName.ReadOnly = true;
            this.txtLogoName.Size = new System.Drawing.Size(230, 21);
            this.txtLogoName.TabIndex = 0;
            // 
            // btnClearLogo
            // 
            this.btnClearLogo.Location = new System.Drawing.Point(450, 19);
            this.btnClearLogo.Name = "btnClearLogo";
            this.btnClearLogo.Size = new System.Drawing.Size(49, 23);
            this.btnClearLogo.TabIndex = 2;
            this.btnClearLogo.Text = "Limpar";
            this.btnClearLogo.Click += new System.EventHandler(this.btnClearLogo_Click);
            // 
            // btnSelectLogo
            // 
            this.btnSelectLogo.Location = new System.Drawing.Point(420, 19);
            this.btnSelectLogo.Name = "btnSelectLogo";
            this.btnSelectLogo.Size = new System.Drawing.Size(24, 23);
            this.btnSelectLogo.TabIndex = 1;
            this.btnSelectLogo.Text = "...";
            this.btnSelectLogo.Click += new System.EventHandler(this.btnSelectLogo_Click);
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(51, 14);
            this.ultraLabel14.TabIndex = 69;
            this.ultraLabel14.Text = "Logotipo:";
            // 
            // chkPrintEntryDocuments
            // 
            this.chkPrintEntryDocuments.Location = new System.Drawing.Point(16, 27);
            this.chkPrintEntryDocuments.Name = "chkPrintEntryDocuments";
            this.chkPrintEntryDocuments.Size = new System.Drawing.Size(445, 20);
            this.chkPrintEntryDocuments.TabIndex = 82;
            this.chkPrintEntryDocuments.Text = "Disparar automaticamente a impressão ao dar a entrada de um novo documento";
            this.chkPrintEntryDocuments.CheckedChanged += new EventHandler(this.ValueChangedControl);
            // 
            // labelComandosPJL
            // 
            this.labelComandosPJL.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.labelComandosPJL.Controls.Add(this.txtPJLFooter);
            this.labelComandosPJL.Controls.Add(this.txtPJLHeader);
            this.labelComandosPJL.Controls.Add(this.ultraLabel27);
            this.labelComandosPJL.Controls.Add(this.ultraLabel31);
            this.labelComandosPJL.Location = new System.Drawing.Point(9, 288);
            this.labelComandosPJL.Name = "labelComandosPJL";
            this.labelComandosPJL.Size = new System.Drawing.Size(508, 109);
            this.labelComandosPJL.TabIndex = 54;
            this.labelComandosPJL.Text = "Comandos PJL";
            // 
            // txtPJLFooter
            // 
            this.txtPJLFooter.Appearance.BackColor = System.Drawing.Color.White;
            this.txtPJLFooter.BackColor = System.Drawing.Color.White;
            this.txtPJLFooter.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtPJLFooter.Location = new System.Drawing.Point(271, 45);
            this.txtPJLFooter.MaxLength = 255;
            this.txtPJLFooter.Multiline = true;
            this.txtPJLFooter.Name = "txtPJLFooter";
            this.txtPJLFooter.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLFooter.Size = new System.Drawing.Size(236, 52);
            this.txtPJLFooter.TabIndex = 8;
            this.txtPJLFooter.AfterExitEditMode += new EventHandler(this.ValueChangedControl);
            // 
            // txtPJLHeader
            // 
            this.txtPJLHeader.Appearance.BackColor = System.Drawing.Color.White;
            this.txtPJLHeader.BackColor = System.Drawing.Color.White;
            this.txtPJLHeader.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtPJLHeader.Location = new System.Drawing.Point(15, 45);
            this.txtPJLHeader.MaxLength = 255;
            this.txtPJLHeader.Multiline = true;
            this.txtPJLHeader.Name = "txtPJLHeader";
            this.txtPJLHeader.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLHeader.Size = new System.Drawing.Size(236, 52);
            this.txtPJLHeader.TabIndex = 6;
            this.txtPJLHeader.AfterExitEditMode += new EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel27
            // 
            this.ultraLabel27.AutoSize = true;
            this.ultraLabel27.Location = new System.Drawing.Point(271, 25);
            this.ultraLabel27.Name = "ultraLabel27";
            this.ultraLabel27.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel27.TabIndex = 9;
            this.ultraLabel27.Text = "Rodapé:";
            // 
            // ultraLabel31
            // 
            this.ultraLabel31.AutoSize = true;
            this.ultraLabel31.Location = new System.Drawing.Point(15, 25);
            this.ultraLabel31.Name = "ultraLabel31";
            this.ultraLabel31.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel31.TabIndex = 7;
            this.ultraLabel31.Text = "Cabeçalho:";
            // 
            // btnCleanFormsConnection
            // 
            this.btnCleanFormsConnection.AutoSize = true;
            this.btnCleanFormsConnection.Location = new System.Drawing.Point(452, 186);
            this.btnCleanFormsConnection.Name = "btnCleanFormsConnection";
            this.btnCleanFormsConnection.Size = new System.Drawing.Size(49, 24);
            this.btnCleanFormsConnection.TabIndex = 52;
            this.btnCleanFormsConnection.Text = "Limpar";
            this.btnCleanFormsConnection.Click += new System.EventHandler(this.btnCleanFormsConnection_Click);
            // 
            // btnFindFormsConnection
            // 
            this.btnFindFormsConnection.AutoSize = true;
            this.btnFindFormsConnection.Location = new System.Drawing.Point(422, 186);
            this.btnFindFormsConnection.Name = "btnFindFormsConnection";
            this.btnFindFormsConnection.Size = new System.Drawing.Size(24, 24);
            this.btnFindFormsConnection.TabIndex = 51;
            this.btnFindFormsConnection.Text = "...";
            this.btnFindFormsConnection.Click += new System.EventHandler(this.btnFindFormsConnection_Click);
            // 
            // labelFormsConnection
            // 
            this.labelFormsConnection.AutoSize = true;
            this.labelFormsConnection.Location = new System.Drawing.Point(15, 190);
            this.labelFormsConnection.Name = "labelFormsConnection";
            this.labelFormsConnection.Size = new System.Drawing.Size(130, 14);
            this.labelFormsConnection.TabIndex = 50;
            this.labelFormsConnection.Text = "Conexão de saída forms:";
            // 
            // txtFormsConnection
            // 
            this.txtFormsConnection.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormsConnection.Appearance.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtFormsConnection.Appearance.ForeColorDisabled = System.Drawing.Color.White;
            this.txtFormsConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormsConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtFormsConnection.Enabled = false;
            this.txtFormsConnection.Location = new System.Drawing.Point(188, 187);
            this.txtFormsConnection.Name = "txtFormsConnection";
            this.txtFormsConnection.ReadOnly = true;
            this.txtFormsConnection.Size = new System.Drawing.Size(230, 21);
            this.txtFormsConnection.TabIndex = 49;
            this.txtFormsConnection.TabStop = false;
            // 
            // txtRawData
            // 
            this.txtRawData.Appearance.BackColor = System.Drawing.Color.White;
            this.txtRawData.BackColor = System.Drawing.Color.White;
            this.txtRawData.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtRawData.Location = new System.Drawing.Point(188, 160);
            this.txtRawData.MaxLength = 256;
            this.txtRawData.Name = "txtRawData";
            this.txtRawData.Size = new System.Drawing.Size(230, 21);
            this.txtRawData.TabIndex = 47;
            this.txtRawData.AfterExitEditMode += new System.EventHandler(this.txtRawData_AfterExitEditMode);
            // 
            // labelComandosImpressao
            // 
            this.labelComandosImpressao.AutoSize = true;
            this.labelComandosImpressao.Location = new System.Drawing.Point(15, 164);
            this.labelComandosImpressao.Name = "labelComandosImpressao";
            this.labelComandosImpressao.Size = new System.Drawing.Size(133, 14);
            this.labelComandosImpressao.TabIndex = 48;
            this.labelComandosImpressao.Text = "Comandos de impressão:";
            // 
            // btnCleanPrinter
            // 
            this.btnCleanPrinter.AutoSize = true;
            this.btnCleanPrinter.Location = new System.Drawing.Point(452, 132);
            this.btnCleanPrinter.Name = "btnCleanPrinter";
            this.btnCleanPrinter.Size = new System.Drawing.Size(49, 24);
            this.btnCleanPrinter.TabIndex = 46;
            this.btnCleanPrinter.Text = "Limpar";
            this.btnCleanPrinter.Click += new System.EventHandler(this.btnCleanPrinter_Click);
            // 
            // btnFindPrinter
            // 
            this.btnFindPrinter.AutoSize = true;
            this.btnFindPrinter.Location = new System.Drawing.Point(422, 132);
            this.btnFindPrinter.Name = "btnFindPrinter";
            this.btnFindPrinter.Size = new System.Drawing.Size(24, 24);
            this.btnFindPrinter.TabIndex = 45;
            this.btnFindPrinter.Text = "...";
            this.btnFindPrinter.Click += new System.EventHandler(this.btnFindPrinter_Click);
            // 
            // labelPrinter
            // 
            this.labelPrinter.AutoSize = true;
            this.labelPrinter.Location = new System.Drawing.Point(15, 137);
            this.labelPrinter.Name = "labelPrinter";
            this.labelPrinter.Size = new System.Drawing.Size(119, 14);
            this.labelPrinter.TabIndex = 44;
            this.labelPrinter.Text = "Impressora de destino:";
            // 
            // txtPrinter
            // 
            this.txtPrinter.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinter.Appearance.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinter.Appearance.ForeColorDisabled = System.Drawing.Color.White;
            this.txtPrinter.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinter.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtPrinter.Enabled = false;
            this.txtPrinter.Location = new System.Drawing.Point(188, 133);
            this.txtPrinter.Name = "txtPrinter";
            this.txtPrinter.ReadOnly = true;
            this.txtPrinter.Size = new System.Drawing.Size(230, 21);
            this.txtPrinter.TabIndex = 43;
            this.txtPrinter.TabStop = false;
            // 
            // btnClearDefinition
            // 
            this.btnClearDefinition.AutoSize = true;
            this.btnClearDefinition.Location = new System.Drawing.Point(452, 77);
            this.btnClearDefinition.Name = "btnClearDefinition";
            this.btnClearDefinition.Size = new System.Drawing.Size(49, 24);
            this.btnClearDefinition.TabIndex = 42;
            this.btnClearDefinition.Text = "Limpar";
            this.btnClearDefinition.Click += new System.EventHandler(this.btnClearDefinition_Click);
            // 
            // LabelDynDefinition
            // 
            this.LabelDynDefinition.AutoSize = true;
            this.LabelDynDefinition.Location = new System.Drawing.Point(15, 82);
            this.LabelDynDefinition.Name = "LabelDynDefinition";
            this.LabelDynDefinition.Size = new System.Drawing.Size(167, 14);
            this.LabelDynDefinition.TabIndex = 41;
            this.LabelDynDefinition.Text = "Definição de campos dinâmicos:";
            // 
            // btnFindDefinition
            // 
            this.btnFindDefinition.AutoSize = true;
            this.btnFindDefinition.Location = new System.Drawing.Point(422, 77);
            this.btnFindDefinition.Name = "btnFindDefinition";
            this.btnFindDefinition.Size = new System.Drawing.Size(24, 24);
            this.btnFindDefinition.TabIndex = 19;
            this.btnFindDefinition.Text = "...";
            this.btnFindDefinition.Click += new System.EventHandler(this.btnFindDefinition_Click);
            // 
            // txtDynDefinition
            // 
            this.txtDynDefinition.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDynDefinition.Appearance.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtDynDefinition.Appearance.ForeColorDisabled = System.Drawing.Color.White;
            this.txtDynDefinition.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDynDefinition.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtDynDefinition.Enabled = false;
            this.txtDynDefinition.Location = new System.Drawing.Point(188, 79);
            this.txtDynDefinition.Name = "txtDynDefinition";
            this.txtDynDefinition.ReadOnly = true;
            this.txtDynDefinition.Size = new System.Drawing.Size(230, 21);
            this.txtDynDefinition.TabIndex = 18;
            this.txtDynDefinition.TabStop = false;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.ultraGroupBox3);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(535, 310);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox3.Controls.Add(this.ultraTabControl1);
            this.ultraGroupBox3.Dock = DockStyle.Fill;
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(535, 310);
            this.ultraGroupBox3.TabIndex = 0;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl10);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl13);
            this.ultraTabControl1.Location = new System.Drawing.Point(-2, -4);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(538, 319);
            this.ultraTabControl1.TabIndex = 7;
            ultraTab2.TabPage = this.ultraTabPageControl10;
            ultraTab2.Text = "Autorizados";
            ultraTab3.TabPage = this.ultraTabPageControl13;
            ultraTab3.Text = "Bloqueados";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2,
            ultraTab3});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(534, 293);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.panel3);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(535, 310);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.ultraGroupBox5);
            this.panel3.Controls.Add(this.groupNotificacao);
            this.panel3.Controls.Add(this.txtCertificatesDests);
            this.panel3.Controls.Add(this.ultraLabel61);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(535, 310);
            this.panel3.TabIndex = 114;
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox5.Controls.Add(this.btnClearEmailAccount);
            this.ultraGroupBox5.Controls.Add(this.btnClearBodySubject);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel19);
            this.ultraGroupBox5.Controls.Add(this.txtB2BBodySubject);
            this.ultraGroupBox5.Controls.Add(this.txtB2BEmail);
            this.ultraGroupBox5.Controls.Add(this.btnFindEmailAccount);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel17);
            this.ultraGroupBox5.Controls.Add(this.btnFindBodySubject);
            this.ultraGroupBox5.Dock = DockStyle.Bottom;
            this.ultraGroupBox5.Location = new System.Drawing.Point(0, 224);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(535, 86);
            this.ultraGroupBox5.TabIndex = 53;
            this.ultraGroupBox5.Text = "B2B";
            // 
            // btnClearEmailAccount
            // 
            this.btnClearEmailAccount.Location = new System.Drawing.Point(455, 19);
            this.btnClearEmailAccount.Name = "btnClearEmailAccount";
            this.btnClearEmailAccount.Size = new System.Drawing.Size(50, 23);
            this.btnClearEmailAccount.TabIndex = 47;
            this.btnClearEmailAccount.Text = "Limpar";
            this.btnClearEmailAccount.Click += new System.EventHandler(this.btnClearEmailAccount_Click);
            // 
            // btnClearBodySubject
            // 
            this.btnClearBodySubject.Location = new System.Drawing.Point(455, 45);
            this.btnClearBodySubject.Name = "btnClearBodySubject";
            this.btnClearBodySubject.Size = new System.Drawing.Size(50, 23);
            this.btnClearBodySubject.TabIndex = 50;
            this.btnClearBodySubject.Text = "Limpar";
            this.btnClearBodySubject.Click += new System.EventHandler(this.btnClearBodySubject_Click);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(15, 50);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(82, 14);
            this.ultraLabel19.TabIndex = 52;
            this.ultraLabel19.Text = "Assunto/Corpo:";
            // 
            // txtB2BBodySubject
            // 
            this.txtB2BBodySubject.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BBodySubject.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.txtB2BBodySubject.Appearance.ForeColor = System.Drawing.Color.White;
            this.txtB2BBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtB2BBodySubject.Location = new System.Drawing.Point(105, 47);
            this.txtB2BBodySubject.Name = "txtB2BBodySubject";
            this.txtB2BBodySubject.ReadOnly = true;
            this.txtB2BBodySubject.Size = new System.Drawing.Size(301, 21);
            this.txtB2BBodySubject.TabIndex = 48;
            // 
            // txtB2BEmail
            // 
            this.txtB2BEmail.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BEmail.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.txtB2BEmail.Appearance.ForeColor = System.Drawing.Color.White;
            this.txtB2BEmail.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BEmail.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtB2BEmail.Location = new System.Drawing.Point(105, 20);
            this.txtB2BEmail.Name = "txtB2BEmail";
            this.txtB2BEmail.ReadOnly = true;
            this.txtB2BEmail.Size = new System.Drawing.Size(301, 21);
            this.txtB2BEmail.TabIndex = 45;
            // 
            // btnFindEmailAccount
            // 
            this.btnFindEmailAccount.Location = new System.Drawing.Point(412, 19);
            this.btnFindEmailAccount.Name = "btnFindEmailAccount";
            this.btnFindEmailAccount.Size = new System.Drawing.Size(37, 23);
            this.btnFindEmailAccount.TabIndex = 46;
            this.btnFindEmailAccount.Text = "...";
            this.btnFindEmailAccount.Click += new System.EventHandler(this.btnFindEmailAccount_Click);
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(15, 24);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(88, 14);
            this.ultraLabel17.TabIndex = 51;
            this.ultraLabel17.Text = "Conta de E-mail:";
            // 
            // btnFindBodySubject
            // 
            this.btnFindBodySubject.Location = new System.Drawing.Point(412, 45);
            this.btnFindBodySubject.Name = "btnFindBodySubject";
            this.btnFindBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindBodySubject.TabIndex = 49;
            this.btnFindBodySubject.Text = "...";
            this.btnFindBodySubject.Click += new System.EventHandler(this.btnFindBodySubject_Click);
            // 
            // groupNotificacao
            // 
            this.groupNotificacao.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.groupNotificacao.Controls.Add(this.eventPanel);
            this.groupNotificacao.Controls.Add(this.btnClearEmail);
            this.groupNotificacao.Controls.Add(this.btnFindEmail);
            this.groupNotificacao.Controls.Add(this.txtEmailRemetente);
            this.groupNotificacao.Controls.Add(this.ultraLabel9);
            this.groupNotificacao.Enabled = false;
            this.groupNotificacao.Location = new System.Drawing.Point(0, 52);
            this.groupNotificacao.Name = "groupNotificacao";
            this.groupNotificacao.Size = new System.Drawing.Size(532, 144);
            this.groupNotificacao.TabIndex = 113;
            this.groupNotificacao.Text = "Notificação de recebimento de eventos";
            // 
            // eventPanel
            // 
            this.eventPanel.Controls.Add(this.toolStrip1);
            this.eventPanel.Dock = DockStyle.Bottom;
            this.eventPanel.Enabled = false;
            this.eventPanel.Location = new System.Drawing.Point(1, 51);
            this.eventPanel.Name = "eventPanel";
            this.eventPanel.Size = new System.Drawing.Size(530, 92);
            this.eventPanel.TabIndex = 18;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnAddEmail, this.btnEditEmail, this.btnRemoveEmail
            });
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(530, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddEmail
            // 
            this.btnAddEmail.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnAddEmail.Image = ((Image)(resources.GetObject("btnAddEmail.Image")));
            this.btnAddEmail.ImageTransparentColor = Color.Magenta;
            this.btnAddEmail.Name = "btnAddEmail";
            this.btnAddEmail.Size = new System.Drawing.Size(23, 22);
            this.btnAddEmail.Text = "Adicionar notificação";
            this.btnAddEmail.Click += new System.EventHandler(this.btnAddEmail_Click);
            // 
            // btnEditEmail
            // 
            this.btnEditEmail.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnEditEmail.Image = ((Image)(resources.GetObject("btnEditEmail.Image")));
            this.btnEditEmail.ImageTransparentColor = Color.Magenta;
            this.btnEditEmail.Name = "btnEditEmail";
            this.btnEditEmail.Size = new System.Drawing.Size(23, 22);
            this.btnEditEmail.Text = "Editar notificação";
            this.btnEditEmail.Click += new System.EventHandler(this.btnEditEmail_Click);
            // 
            // btnRemoveEmail
            // 
            this.btnRemoveEmail.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRemoveEmail.Image = ((Image)(resources.GetObject("btnRemoveEmail.Image")));
            this.btnRemoveEmail.ImageTransparentColor = Color.Magenta;
            this.btnRemoveEmail.Name = "btnRemoveEmail";
            this.btnRemoveEmail.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveEmail.Text = "Remover notificação";
            this.btnRemoveEmail.Click += new System.EventHandler(this.btnRemoveEmail_Click);
            // 
            // btnClearEmail
            // 
            this.btnClearEmail.Location = new System.Drawing.Point(438, 19);
            this.btnClearEmail.Name = "btnClearEmail";
            this.btnClearEmail.Size = new System.Drawing.Size(55, 21);
            this.btnClearEmail.TabIndex = 17;
            this.btnClearEmail.Text = "Limpar";
            this.btnClearEmail.Click += new System.EventHandler(this.btnClearEmail_Click);
            // 
            // btnFindEmail
            // 
            this.btnFindEmail.Location = new System.Drawing.Point(408, 19);
            this.btnFindEmail.Name = "btnFindEmail";
            this.btnFindEmail.Size = new System.Drawing.Size(24, 21);
            this.btnFindEmail.TabIndex = 16;
            this.btnFindEmail.Text = "...";
            this.btnFindEmail.Click += new System.EventHandler(this.btnFindEmail_Click);
            // 
            // txtEmailRemetente
            // 
            this.txtEmailRemetente.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtEmailRemetente.Appearance.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtEmailRemetente.Appearance.ForeColorDisabled = System.Drawing.Color.White;
            this.txtEmailRemetente.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtEmailRemetente.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtEmailRemetente.Enabled = false;
            this.txtEmailRemetente.Location = new System.Drawing.Point(99, 19);
            this.txtEmailRemetente.Name = "txtEmailRemetente";
            this.txtEmailRemetente.ReadOnly = true;
            this.txtEmailRemetente.Size = new System.Drawing.Size(303, 21);
            this.txtEmailRemetente.TabIndex = 15;
            this.txtEmailRemetente.TabStop = false;
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Location = new System.Drawing.Point(4, 23);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(101, 17);
            this.ultraLabel9.TabIndex = 0;
            this.ultraLabel9.Text = "E-mail remetente:";
            // 
            // txtCertificatesDests
            // 
            this.txtCertificatesDests.Appearance.BackColor = System.Drawing.Color.White;
            this.txtCertificatesDests.BackColor = System.Drawing.Color.White;
            this.txtCertificatesDests.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtCertificatesDests.Location = new System.Drawing.Point(6, 27);
            this.txtCertificatesDests.MaxLength = 1000;
            this.txtCertificatesDests.Name = "txtCertificatesDests";
            this.txtCertificatesDests.Size = new System.Drawing.Size(489, 21);
            this.txtCertificatesDests.TabIndex = 111;
            this.txtCertificatesDests.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel61
            // 
            this.ultraLabel61.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel61.AutoSize = true;
            this.ultraLabel61.ImeMode = ImeMode.NoControl;
            this.ultraLabel61.Location = new System.Drawing.Point(4, 7);
            this.ultraLabel61.Name = "ultraLabel61";
            this.ultraLabel61.Size = new System.Drawing.Size(352, 14);
            this.ultraLabel61.TabIndex = 112;
            this.ultraLabel61.Text = "Destinatários separados por \";\" (alertas de expiração de certificados):";
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.panel4);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(535, 310);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblJobKeyEntry);
            this.panel4.Controls.Add(this.txtJobKeyEntry);
            this.panel4.Controls.Add(this.cmbEncodeCompactType);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.lblJobKey);
            this.panel4.Controls.Add(this.txtJobKey);
            this.panel4.Controls.Add(this.ultraLabel16);
            this.panel4.Controls.Add(this.cmbEncodeType);
            this.panel4.Dock = DockStyle.Fill;
        }
    }
}
