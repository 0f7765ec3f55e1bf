using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Dialogs;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    public partial class CTeJobDialog
    {
        private void InitializeComponentPart4()
        {
            Infragistics.Win.Appearance appearance183 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance184 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance185 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance188 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance186 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand16 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeCompactType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance187 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand17 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            this.chkAutomateIfOnlySvcIsActive.TabIndex = 6;
            this.chkAutomateIfOnlySvcIsActive.Text = "Desconsiderar tempo para automatização e automatizar somente se o SVC estiver habilitado pela SEFAZ";
            this.chkAutomateIfOnlySvcIsActive.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtSendTimeout
            // 
            this.txtSendTimeout.AlwaysInEditMode = true;
            appearance183.BackColor = System.Drawing.Color.White;
            this.txtSendTimeout.Appearance = appearance183;
            this.txtSendTimeout.BackColor = System.Drawing.Color.White;
            this.txtSendTimeout.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSendTimeout.Location = new System.Drawing.Point(212, 22);
            this.txtSendTimeout.MaskInput = "nnnn";
            this.txtSendTimeout.MaxValue = 1440;
            this.txtSendTimeout.MinValue = 1;
            this.txtSendTimeout.Name = "txtSendTimeout";
            this.txtSendTimeout.Nullable = true;
            this.txtSendTimeout.PromptChar = ' ';
            this.txtSendTimeout.Size = new System.Drawing.Size(49, 21);
            this.txtSendTimeout.TabIndex = 0;
            this.txtSendTimeout.Value = null;
            this.txtSendTimeout.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtSendTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel27
            // 
            this.ultraLabel27.AutoSize = true;
            this.ultraLabel27.Location = new System.Drawing.Point(15, 26);
            this.ultraLabel27.Name = "ultraLabel27";
            this.ultraLabel27.Size = new System.Drawing.Size(198, 14);
            this.ultraLabel27.TabIndex = 4;
            this.ultraLabel27.Text = "Tempo limite para recepção (minutos):";
            // 
            // chkAutomateNullify
            // 
            this.chkAutomateNullify.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateNullify.Location = new System.Drawing.Point(15, 49);
            this.chkAutomateNullify.Name = "chkAutomateNullify";
            this.chkAutomateNullify.Size = new System.Drawing.Size(433, 20);
            this.chkAutomateNullify.TabIndex = 1;
            this.chkAutomateNullify.Text = "Automatizar inutilização de documentos pendentes de envio abortados (Normal)";
            this.chkAutomateNullify.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateContingDocGenSend
            // 
            this.chkAutomateContingDocGenSend.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingDocGenSend.Location = new System.Drawing.Point(15, 75);
            this.chkAutomateContingDocGenSend.Name = "chkAutomateContingDocGenSend";
            this.chkAutomateContingDocGenSend.Size = new System.Drawing.Size(481, 20);
            this.chkAutomateContingDocGenSend.TabIndex = 2;
            this.chkAutomateContingDocGenSend.Text = "Automatizar a geração de contingência para documentos pendentes de envio abortados" +
    "";
            this.chkAutomateContingDocGenSend.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkReuseSerieNDoc
            // 
            this.chkReuseSerieNDoc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReuseSerieNDoc.Location = new System.Drawing.Point(15, 101);
            this.chkReuseSerieNDoc.Name = "chkReuseSerieNDoc";
            this.chkReuseSerieNDoc.Size = new System.Drawing.Size(433, 20);
            this.chkReuseSerieNDoc.TabIndex = 3;
            this.chkReuseSerieNDoc.Text = "Reutilizar série e número de documentos pendentes de envio abortados (Normal)";
            this.chkReuseSerieNDoc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // groupBoxSVC
            // 
            this.groupBoxSVC.Controls.Add(this.chkReuseSerieNDocSVC);
            this.groupBoxSVC.Controls.Add(this.chkAutomateNullifySVC);
            this.groupBoxSVC.Controls.Add(this.chkAutomateContingencyDocumentsGenerationSendSVC);
            this.groupBoxSVC.Location = new System.Drawing.Point(0, 295);
            this.groupBoxSVC.Name = "groupBoxSVC";
            this.groupBoxSVC.Size = new System.Drawing.Size(558, 124);
            this.groupBoxSVC.TabIndex = 14;
            this.groupBoxSVC.Text = "Configurações de automatização para documentos pendentes de envio com tipo de emi" +
    "ssão SVC";
            // 
            // chkReuseSerieNDocSVC
            // 
            this.chkReuseSerieNDocSVC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReuseSerieNDocSVC.Location = new System.Drawing.Point(13, 86);
            this.chkReuseSerieNDocSVC.Name = "chkReuseSerieNDocSVC";
            this.chkReuseSerieNDocSVC.Size = new System.Drawing.Size(495, 20);
            this.chkReuseSerieNDocSVC.TabIndex = 10;
            this.chkReuseSerieNDocSVC.Text = "Reutilizar série e número de documentos SVC pendentes de envio abortados";
            this.chkReuseSerieNDocSVC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateNullifySVC
            // 
            this.chkAutomateNullifySVC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateNullifySVC.Location = new System.Drawing.Point(13, 60);
            this.chkAutomateNullifySVC.Name = "chkAutomateNullifySVC";
            this.chkAutomateNullifySVC.Size = new System.Drawing.Size(495, 20);
            this.chkAutomateNullifySVC.TabIndex = 9;
            this.chkAutomateNullifySVC.Text = "Automatizar inutilização de documentos SVC pendentes de envio abortados";
            this.chkAutomateNullifySVC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateContingencyDocumentsGenerationSendSVC
            // 
            this.chkAutomateContingencyDocumentsGenerationSendSVC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingencyDocumentsGenerationSendSVC.Location = new System.Drawing.Point(13, 34);
            this.chkAutomateContingencyDocumentsGenerationSendSVC.Name = "chkAutomateContingencyDocumentsGenerationSendSVC";
            this.chkAutomateContingencyDocumentsGenerationSendSVC.Size = new System.Drawing.Size(495, 20);
            this.chkAutomateContingencyDocumentsGenerationSendSVC.TabIndex = 1;
            this.chkAutomateContingencyDocumentsGenerationSendSVC.Text = "Automatizar a geração de documentos com tipo de emissão em contingência alternati" +
    "va";
            this.chkAutomateContingencyDocumentsGenerationSendSVC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.groupBoxSVCReturn);
            this.ultraTabPageControl9.Controls.Add(this.groupBoxReturn);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(600, 297);
            // 
            // groupBoxSVCReturn
            // 
            this.groupBoxSVCReturn.Controls.Add(this.chkAutomateContingencyDocumentsGenerationReturnSVC);
            this.groupBoxSVCReturn.Controls.Add(this.chkAutomateCanInuCSV);
            this.groupBoxSVCReturn.Controls.Add(this.txtSVCReceiveTimeout);
            this.groupBoxSVCReturn.Controls.Add(this.ultraLabel33);
            this.groupBoxSVCReturn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxSVCReturn.Location = new System.Drawing.Point(0, 106);
            this.groupBoxSVCReturn.Name = "groupBoxSVCReturn";
            this.groupBoxSVCReturn.Size = new System.Drawing.Size(600, 191);
            this.groupBoxSVCReturn.TabIndex = 1;
            this.groupBoxSVCReturn.Text = "Configurações de automatização para documentos pendentes de retorno com tipo de e" +
    "missão SVC";
            // 
            // chkAutomateContingencyDocumentsGenerationReturnSVC
            // 
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.Location = new System.Drawing.Point(13, 80);
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.Name = "chkAutomateContingencyDocumentsGenerationReturnSVC";
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.Size = new System.Drawing.Size(543, 20);
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.TabIndex = 2;
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.Text = "Automatizar a geração de contingência alternativa de documentos SVC pendentes de " +
    "retorno abortados";
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateCanInuCSV
            // 
            this.chkAutomateCanInuCSV.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateCanInuCSV.Location = new System.Drawing.Point(13, 54);
            this.chkAutomateCanInuCSV.Name = "chkAutomateCanInuCSV";
            this.chkAutomateCanInuCSV.Size = new System.Drawing.Size(485, 20);
            this.chkAutomateCanInuCSV.TabIndex = 1;
            this.chkAutomateCanInuCSV.Text = "Automatizar cancelamento/inutilização de documentos SVC pendentes de retorno abor" +
    "tados";
            this.chkAutomateCanInuCSV.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtSVCReceiveTimeout
            // 
            this.txtSVCReceiveTimeout.AlwaysInEditMode = true;
            appearance184.BackColor = System.Drawing.Color.White;
            this.txtSVCReceiveTimeout.Appearance = appearance184;
            this.txtSVCReceiveTimeout.BackColor = System.Drawing.Color.White;
            this.txtSVCReceiveTimeout.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSVCReceiveTimeout.Location = new System.Drawing.Point(295, 27);
            this.txtSVCReceiveTimeout.MaskInput = "nnnn";
            this.txtSVCReceiveTimeout.MaxValue = 1440;
            this.txtSVCReceiveTimeout.MinValue = 1;
            this.txtSVCReceiveTimeout.Name = "txtSVCReceiveTimeout";
            this.txtSVCReceiveTimeout.Nullable = true;
            this.txtSVCReceiveTimeout.PromptChar = ' ';
            this.txtSVCReceiveTimeout.Size = new System.Drawing.Size(49, 21);
            this.txtSVCReceiveTimeout.TabIndex = 0;
            this.txtSVCReceiveTimeout.Value = null;
            this.txtSVCReceiveTimeout.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtSVCReceiveTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel33
            // 
            this.ultraLabel33.AutoSize = true;
            this.ultraLabel33.Location = new System.Drawing.Point(15, 31);
            this.ultraLabel33.Name = "ultraLabel33";
            this.ultraLabel33.Size = new System.Drawing.Size(279, 14);
            this.ultraLabel33.TabIndex = 7;
            this.ultraLabel33.Text = "Tempo limite para retorno da recepção SVC (minutos): ";
            // 
            // groupBoxReturn
            // 
            this.groupBoxReturn.Controls.Add(this.chkAutomateContingDocGenReturn);
            this.groupBoxReturn.Controls.Add(this.chkAutomateCanInu);
            this.groupBoxReturn.Controls.Add(this.txtReceiveTimeout);
            this.groupBoxReturn.Controls.Add(this.lblReceiveTimeout);
            this.groupBoxReturn.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxReturn.Location = new System.Drawing.Point(0, 0);
            this.groupBoxReturn.Name = "groupBoxReturn";
            this.groupBoxReturn.Size = new System.Drawing.Size(600, 111);
            this.groupBoxReturn.TabIndex = 0;
            this.groupBoxReturn.Text = "Configurações de automatização para documentos pendentes de retorno com tipo de e" +
    "missão Normal";
            // 
            // chkAutomateContingDocGenReturn
            // 
            this.chkAutomateContingDocGenReturn.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingDocGenReturn.Location = new System.Drawing.Point(13, 80);
            this.chkAutomateContingDocGenReturn.Name = "chkAutomateContingDocGenReturn";
            this.chkAutomateContingDocGenReturn.Size = new System.Drawing.Size(481, 20);
            this.chkAutomateContingDocGenReturn.TabIndex = 2;
            this.chkAutomateContingDocGenReturn.Text = "Automatizar a geração de contingência para documentos pendentes de retorno abortad" +
    "os";
            this.chkAutomateContingDocGenReturn.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateCanInu
            // 
            this.chkAutomateCanInu.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateCanInu.Location = new System.Drawing.Point(13, 54);
            this.chkAutomateCanInu.Name = "chkAutomateCanInu";
            this.chkAutomateCanInu.Size = new System.Drawing.Size(485, 20);
            this.chkAutomateCanInu.TabIndex = 1;
            this.chkAutomateCanInu.Text = "Automatizar cancelamento/inutilização de documentos pendentes de retorno abortado" +
    "s";
            this.chkAutomateCanInu.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtReceiveTimeout
            // 
            this.txtReceiveTimeout.AlwaysInEditMode = true;
            appearance185.BackColor = System.Drawing.Color.White;
            this.txtReceiveTimeout.Appearance = appearance185;
            this.txtReceiveTimeout.BackColor = System.Drawing.Color.White;
            this.txtReceiveTimeout.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtReceiveTimeout.Location = new System.Drawing.Point(261, 27);
            this.txtReceiveTimeout.MaskInput = "nnnn";
            this.txtReceiveTimeout.MaxValue = 1440;
            this.txtReceiveTimeout.MinValue = 1;
            this.txtReceiveTimeout.Name = "txtReceiveTimeout";
            this.txtReceiveTimeout.Nullable = true;
            this.txtReceiveTimeout.PromptChar = ' ';
            this.txtReceiveTimeout.Size = new System.Drawing.Size(49, 21);
            this.txtReceiveTimeout.TabIndex = 0;
            this.txtReceiveTimeout.Value = null;
            this.txtReceiveTimeout.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtReceiveTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // lblReceiveTimeout
            // 
            this.lblReceiveTimeout.AutoSize = true;
            this.lblReceiveTimeout.Location = new System.Drawing.Point(15, 31);
            this.lblReceiveTimeout.Name = "lblReceiveTimeout";
            this.lblReceiveTimeout.Size = new System.Drawing.Size(252, 14);
            this.lblReceiveTimeout.TabIndex = 7;
            this.lblReceiveTimeout.Text = "Tempo limite para retorno da recepção (minutos):";
            // 
            // ultraTabPageControl10
            // 
            this.ultraTabPageControl10.Controls.Add(this.panel4);
            this.ultraTabPageControl10.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl10.Name = "ultraTabPageControl10";
            this.ultraTabPageControl10.Size = new System.Drawing.Size(600, 297);
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.Controls.Add(this.ultraGroupBoxCTe11);
            this.panel4.Controls.Add(this.ultraGroupBox12);
            this.panel4.Controls.Add(this.ultraGroupBox7);
            this.panel4.Controls.Add(this.ultraGroupBox6);
            this.panel4.Controls.Add(this.grpEpecContingencySeries);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(600, 297);
            this.panel4.TabIndex = 2;
            // 
            // ultraGroupBoxCTe11
            // 
            this.ultraGroupBoxCTe11.Controls.Add(this.chkAddvICMSSTOnEPEC);
            this.ultraGroupBoxCTe11.Controls.Add(this.chkChangeHourOnDhEmi);
            this.ultraGroupBoxCTe11.Location = new System.Drawing.Point(3, 141);
            this.ultraGroupBoxCTe11.Name = "ultraGroupBoxCTe11";
            this.ultraGroupBoxCTe11.Size = new System.Drawing.Size(576, 77);
            this.ultraGroupBoxCTe11.TabIndex = 1035;
            this.ultraGroupBoxCTe11.Text = "Configurações relacionadas à contingência EPEC";
            // 
            // chkAddvICMSSTOnEPEC
            // 
            this.chkAddvICMSSTOnEPEC.AutoSize = true;
            this.chkAddvICMSSTOnEPEC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAddvICMSSTOnEPEC.Location = new System.Drawing.Point(12, 46);
            this.chkAddvICMSSTOnEPEC.Name = "chkAddvICMSSTOnEPEC";
            this.chkAddvICMSSTOnEPEC.Size = new System.Drawing.Size(259, 17);
            this.chkAddvICMSSTOnEPEC.TabIndex = 1033;
            this.chkAddvICMSSTOnEPEC.Text = "Adicionar campo vICMSST no evento de EPEC";
            this.chkAddvICMSSTOnEPEC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkChangeHourOnDhEmi
            // 
            this.chkChangeHourOnDhEmi.AutoSize = true;
            this.chkChangeHourOnDhEmi.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkChangeHourOnDhEmi.Location = new System.Drawing.Point(12, 23);
            this.chkChangeHourOnDhEmi.Name = "chkChangeHourOnDhEmi";
            this.chkChangeHourOnDhEmi.Size = new System.Drawing.Size(466, 17);
            this.chkChangeHourOnDhEmi.TabIndex = 1032;
            this.chkChangeHourOnDhEmi.Text = "Caso a data de emissão (dia) do documento seja inferior, usar a hora 23:59:59 no " +
    "dhEmi";
            this.chkChangeHourOnDhEmi.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox12
            // 
            this.ultraGroupBox12.Controls.Add(this.chkIntegrateSubWhenAuthorizeOrForbidContingency);
            this.ultraGroupBox12.Location = new System.Drawing.Point(3, 222);
            this.ultraGroupBox12.Name = "ultraGroupBox12";
            this.ultraGroupBox12.Size = new System.Drawing.Size(576, 57);
            this.ultraGroupBox12.TabIndex = 1033;
            this.ultraGroupBox12.Text = "Outras configurações";
            // 
            // chkIntegrateSubWhenAuthorizeOrForbidContingency
            // 
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.AutoSize = true;
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Location = new System.Drawing.Point(13, 26);
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Name = "chkIntegrateSubWhenAuthorizeOrForbidContingency";
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Size = new System.Drawing.Size(442, 17);
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.TabIndex = 1032;
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Text = "Integrar troca de chave apenas em caso de autorização/denegação da contingência";
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox7
            // 
            this.ultraGroupBox7.Controls.Add(this.chkEnableSefazUnstableControl);
            this.ultraGroupBox7.Controls.Add(this.chkAlwaysWaitReceptionTime);
            this.ultraGroupBox7.Controls.Add(this.txtConnectionOfflineTime);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel36);
            this.ultraGroupBox7.Location = new System.Drawing.Point(2, 52);
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Size = new System.Drawing.Size(577, 86);
            this.ultraGroupBox7.TabIndex = 15;
            this.ultraGroupBox7.Text = "Configurações relacionadas à conexão off-line ou instável";
            // 
            // chkEnableSefazUnstableControl
            // 
            this.chkEnableSefazUnstableControl.AutoSize = true;
            this.chkEnableSefazUnstableControl.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkEnableSefazUnstableControl.Location = new System.Drawing.Point(13, 63);
            this.chkEnableSefazUnstableControl.Name = "chkEnableSefazUnstableControl";
            this.chkEnableSefazUnstableControl.Size = new System.Drawing.Size(203, 17);
            this.chkEnableSefazUnstableControl.TabIndex = 1034;
            this.chkEnableSefazUnstableControl.Text = "Habilitar controle de SEFAZ instável";
            this.chkEnableSefazUnstableControl.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAlwaysWaitReceptionTime
            // 
            this.chkAlwaysWaitReceptionTime.AutoSize = true;
            this.chkAlwaysWaitReceptionTime.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAlwaysWaitReceptionTime.Location = new System.Drawing.Point(13, 42);
            this.chkAlwaysWaitReceptionTime.Name = "chkAlwaysWaitReceptionTime";
            this.chkAlwaysWaitReceptionTime.Size = new System.Drawing.Size(467, 17);
            this.chkAlwaysWaitReceptionTime.TabIndex = 1034;
            this.chkAlwaysWaitReceptionTime.Text = "Sempre esperar o tempo limite para recepção antes de automatizar/abortar o docume" +
    "nto";
            this.chkAlwaysWaitReceptionTime.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtConnectionOfflineTime
            // 
            this.txtConnectionOfflineTime.AlwaysInEditMode = true;
            appearance188.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineTime.Appearance = appearance188;
            this.txtConnectionOfflineTime.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtConnectionOfflineTime.Location = new System.Drawing.Point(254, 18);
            this.txtConnectionOfflineTime.MaskInput = "nn";
            this.txtConnectionOfflineTime.MaxValue = 60;
            this.txtConnectionOfflineTime.MinValue = 0;
            this.txtConnectionOfflineTime.Name = "txtConnectionOfflineTime";
            this.txtConnectionOfflineTime.Nullable = true;
            this.txtConnectionOfflineTime.PromptChar = ' ';
            this.txtConnectionOfflineTime.Size = new System.Drawing.Size(36, 21);
            this.txtConnectionOfflineTime.TabIndex = 1026;
            this.txtConnectionOfflineTime.Value = null;
            this.txtConnectionOfflineTime.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtConnectionOfflineTime.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel36
            // 
            this.ultraLabel36.AutoSize = true;
            this.ultraLabel36.Location = new System.Drawing.Point(11, 22);
            this.ultraLabel36.Name = "ultraLabel36";
            this.ultraLabel36.Size = new System.Drawing.Size(240, 14);
            this.ultraLabel36.TabIndex = 1027;
            this.ultraLabel36.Text = "Tempo para conexão off-line ou instável (min) : ";
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.Controls.Add(this.chkCalculateContingencyDate);
            this.ultraGroupBox6.Location = new System.Drawing.Point(2, 3);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(565, 47);
            this.ultraGroupBox6.TabIndex = 1;
            this.ultraGroupBox6.Text = "Configurações relacionadas à geração de novos documentos";
            // 
            // chkCalculateContingencyDate
            // 
            this.chkCalculateContingencyDate.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCalculateContingencyDate.Location = new System.Drawing.Point(13, 20);
            this.chkCalculateContingencyDate.Name = "chkCalculateContingencyDate";
            this.chkCalculateContingencyDate.Size = new System.Drawing.Size(433, 20);
            this.chkCalculateContingencyDate.TabIndex = 13;
            this.chkCalculateContingencyDate.Text = "Calcular data e hora de entrada em contingência com base na data do servidor";
            this.chkCalculateContingencyDate.Visible = false;
            this.chkCalculateContingencyDate.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // grpEpecContingencySeries
            // 
            this.grpEpecContingencySeries.Controls.Add(this.txtEpecContingencySeries);
            this.grpEpecContingencySeries.Controls.Add(this.ultraLabel90);
            this.grpEpecContingencySeries.Location = new System.Drawing.Point(3, 285);
            this.grpEpecContingencySeries.Margin = new System.Windows.Forms.Padding(3, 3, 3, 500);
            this.grpEpecContingencySeries.Name = "grpEpecContingencySeries";
            this.grpEpecContingencySeries.Size = new System.Drawing.Size(564, 77);
            this.grpEpecContingencySeries.TabIndex = 1036;
            this.grpEpecContingencySeries.Text = "Contingência EPEC - Séries";
            // 
            // txtEpecContingencySeries
            // 
            appearance186.BackColor = System.Drawing.Color.White;
            this.txtEpecContingencySeries.Appearance = appearance186;
            this.txtEpecContingencySeries.BackColor = System.Drawing.Color.White;
            this.txtEpecContingencySeries.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtEpecContingencySeries.Location = new System.Drawing.Point(17, 25);
            this.txtEpecContingencySeries.MaxLength = 60;
            this.txtEpecContingencySeries.Name = "txtEpecContingencySeries";
            this.txtEpecContingencySeries.Size = new System.Drawing.Size(392, 21);
            this.txtEpecContingencySeries.TabIndex = 96;
            this.txtEpecContingencySeries.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel90
            // 
            this.ultraLabel90.AutoSize = true;
            this.ultraLabel90.Location = new System.Drawing.Point(415, 29);
            this.ultraLabel90.Name = "ultraLabel90";
            this.ultraLabel90.Size = new System.Drawing.Size(118, 14);
            this.ultraLabel90.TabIndex = 95;
            this.ultraLabel90.Text = "Séries separadas por ,";
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.chkRemoveSpecialAndAccentedCharacters);
            this.ultraTabPageControl7.Controls.Add(this.ultraLabel26);
            this.ultraTabPageControl7.Controls.Add(this.cmbEncodeCompactType);
            this.ultraTabPageControl7.Controls.Add(this.txtEventsJobKey);
            this.ultraTabPageControl7.Controls.Add(this.lblEventsJobKey);
            this.ultraTabPageControl7.Controls.Add(this.txtFileFinalTag);
            this.ultraTabPageControl7.Controls.Add(this.chkGenerateErrorIntegration);
            this.ultraTabPageControl7.Controls.Add(this.lblJobKey);
            this.ultraTabPageControl7.Controls.Add(this.txtJobKey);
            this.ultraTabPageControl7.Controls.Add(this.chkValidateDocuments);
            this.ultraTabPageControl7.Controls.Add(this.ultraLabel23);
            this.ultraTabPageControl7.Controls.Add(this.ultraLabel16);
            this.ultraTabPageControl7.Controls.Add(this.cmbEncodeType);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(600, 297);
            // 
            // chkRemoveSpecialAndAccentedCharacters
            // 
            this.chkRemoveSpecialAndAccentedCharacters.AutoSize = true;
            this.chkRemoveSpecialAndAccentedCharacters.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRemoveSpecialAndAccentedCharacters.Location = new System.Drawing.Point(13, 220);
            this.chkRemoveSpecialAndAccentedCharacters.Name = "chkRemoveSpecialAndAccentedCharacters";
            this.chkRemoveSpecialAndAccentedCharacters.Size = new System.Drawing.Size(244, 17);
            this.chkRemoveSpecialAndAccentedCharacters.TabIndex = 60;
            this.chkRemoveSpecialAndAccentedCharacters.Text = "Remover caracteres especiais e acentuados";
            this.chkRemoveSpecialAndAccentedCharacters.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel26
            // 
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(13, 47);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(153, 14);
            this.ultraLabel26.TabIndex = 59;
            this.ultraLabel26.Text = "Codificação da compactação:";
            // 
            // cmbEncodeCompactType
            // 
            appearance8.BackColor = System.Drawing.Color.White;
            this.cmbEncodeCompactType.Appearance = appearance8;
            this.cmbEncodeCompactType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeCompactType.DataMember = "dtEncodeCompactType";
            this.cmbEncodeCompactType.DataSource = this.dsTorrelioJob;
            appearance9.BackColor = System.Drawing.Color.White;
            appearance9.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeCompactType.DisplayLayout.Appearance = appearance9;
            this.cmbEncodeCompactType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn29.Header.VisiblePosition = 0;
            ultraGridColumn29.Hidden = true;
            ultraGridColumn29.Width = 76;
            ultraGridColumn30.Header.VisiblePosition = 1;
            ultraGridColumn30.Width = 224;
            ultraGridBand16.Columns.AddRange(new object[] {
            ultraGridColumn29,
            ultraGridColumn30});
            this.cmbEncodeCompactType.DisplayLayout.BandsSerializer.Add(ultraGridBand16);
            this.cmbEncodeCompactType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeCompactType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance10.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance10.BackColor2 = System.Drawing.SystemColors.Control;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.PromptAppearance = appearance10;
            this.cmbEncodeCompactType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeCompactType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveCellAppearance = appearance11;
            appearance1.BackColor = System.Drawing.SystemColors.Highlight;
            appearance1.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveRowAppearance = appearance1;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.CardAreaAppearance = appearance4;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            appearance18.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellAppearance = appearance18;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellPadding = 0;
            appearance5.BackColor = System.Drawing.SystemColors.Control;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.GroupByRowAppearance = appearance5;
            appearance17.TextHAlignAsString = "Left";
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderAppearance = appearance17;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowAppearance = appearance7;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeCompactType.DisplayLayout.Override.TemplateAddRowAppearance = appearance6;
            this.cmbEncodeCompactType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeCompactType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeCompactType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeCompactType.DisplayMember = "name";
            this.cmbEncodeCompactType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEncodeCompactType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeCompactType.Location = new System.Drawing.Point(221, 40);
            this.cmbEncodeCompactType.Name = "cmbEncodeCompactType";
            this.cmbEncodeCompactType.Size = new System.Drawing.Size(247, 22);
            this.cmbEncodeCompactType.TabIndex = 58;
            this.cmbEncodeCompactType.ValueMember = "id";
            this.cmbEncodeCompactType.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtEventsJobKey
            // 
            appearance187.BackColor = System.Drawing.Color.White;
            this.txtEventsJobKey.Appearance = appearance187;
            this.txtEventsJobKey.BackColor = System.Drawing.Color.White;
            this.txtEventsJobKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtEventsJobKey.Location = new System.Drawing.Point(221, 126);
            this.txtEventsJobKey.MaxLength = 60;
            this.txtEventsJobKey.Name = "txtEventsJobKey";
            this.txtEventsJobKey.Size = new System.Drawing.Size(247, 21);
            this.txtEventsJobKey.TabIndex = 56;
            this.txtEventsJobKey.Visible = false;
            this.txtEventsJobKey.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblEventsJobKey
            // 
            this.lblEventsJobKey.AutoSize = true;
            this.lblEventsJobKey.Location = new System.Drawing.Point(13, 131);
            this.lblEventsJobKey.Name = "lblEventsJobKey";
            this.lblEventsJobKey.Size = new System.Drawing.Size(203, 14);
            this.lblEventsJobKey.TabIndex = 57;
            this.lblEventsJobKey.Text = "Chave do Job (exclusiva para eventos):";
            this.lblEventsJobKey.Visible = false;
            // 
            // txtFileFinalTag
            // 
            appearance12.BackColor = System.Drawing.Color.White;
            this.txtFileFinalTag.Appearance = appearance12;
            this.txtFileFinalTag.BackColor = System.Drawing.Color.White;
            this.txtFileFinalTag.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFileFinalTag.Location = new System.Drawing.Point(221, 98);
            this.txtFileFinalTag.Name = "txtFileFinalTag";
            this.txtFileFinalTag.Size = new System.Drawing.Size(247, 21);
            this.txtFileFinalTag.TabIndex = 31;
            this.txtFileFinalTag.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkGenerateErrorIntegration
            // 
            this.chkGenerateErrorIntegration.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGenerateErrorIntegration.Location = new System.Drawing.Point(13, 164);
            this.chkGenerateErrorIntegration.Name = "chkGenerateErrorIntegration";
            this.chkGenerateErrorIntegration.Size = new System.Drawing.Size(253, 20);
            this.chkGenerateErrorIntegration.TabIndex = 16;
            this.chkGenerateErrorIntegration.Text = "Gerar integração de erros de conversão";
            this.chkGenerateErrorIntegration.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lblJobKey
            // 
            this.lblJobKey.AutoSize = true;
            this.lblJobKey.Location = new System.Drawing.Point(13, 78);
            this.lblJobKey.Name = "lblJobKey";
            this.lblJobKey.Size = new System.Drawing.Size(77, 14);
            this.lblJobKey.TabIndex = 32;
            this.lblJobKey.Text = "Chave do Job:";
            // 
            // txtJobKey
            // 
            appearance13.BackColor = System.Drawing.Color.White;
            this.txtJobKey.Appearance = appearance13;
            this.txtJobKey.BackColor = System.Drawing.Color.White;
            this.txtJobKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobKey.Location = new System.Drawing.Point(221, 69);
            this.txtJobKey.MaxLength = 60;
            this.txtJobKey.Name = "txtJobKey";
            this.txtJobKey.Size = new System.Drawing.Size(247, 21);
            this.txtJobKey.TabIndex = 30;
            this.txtJobKey.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkValidateDocuments
            // 
            this.chkValidateDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateDocuments.Location = new System.Drawing.Point(13, 191);
            this.chkValidateDocuments.Name = "chkValidateDocuments";
            this.chkValidateDocuments.Size = new System.Drawing.Size(214, 20);
            this.chkValidateDocuments.TabIndex = 15;
            this.chkValidateDocuments.Text = "Validar conversão do documento TXT";
            this.chkValidateDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel23
            // 
            this.ultraLabel23.AutoSize = true;
            this.ultraLabel23.Location = new System.Drawing.Point(13, 104);
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Size = new System.Drawing.Size(155, 14);
            this.ultraLabel23.TabIndex = 33;
            this.ultraLabel23.Text = "Tag de finalização de arquivo:";
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(13, 19);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(183, 14);
            this.ultraLabel16.TabIndex = 55;
            this.ultraLabel16.Text = "Codificação de leitura dos arquivos:";
            // 
            // cmbEncodeType
            // 
            appearance14.BackColor = System.Drawing.Color.White;
            this.cmbEncodeType.Appearance = appearance14;
            this.cmbEncodeType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeType.DataMember = "dtEncodeType";
            this.cmbEncodeType.DataSource = this.dsTorrelioJob;
            appearance15.BackColor = System.Drawing.Color.White;
            appearance15.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeType.DisplayLayout.Appearance = appearance15;
            this.cmbEncodeType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn31.Header.VisiblePosition = 0;
            ultraGridColumn31.Hidden = true;
            ultraGridColumn31.Width = 76;
            ultraGridColumn32.Header.VisiblePosition = 1;
            ultraGridColumn32.Width = 223;
            ultraGridBand17.Columns.AddRange(new object[] {
            ultraGridColumn31,
            ultraGridColumn32});
            this.cmbEncodeType.DisplayLayout.BandsSerializer.Add(ultraGridBand17);
            this.cmbEncodeType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance16.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance16.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.GroupByBox.Appearance = appearance16;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance19;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance24.BackColor2 = System.Drawing.SystemColors.Control;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.PromptAppearance = appearance24;
            this.cmbEncodeType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeType.DisplayLayout.MaxRowScrollRegions = 1;
        }
    }
}
