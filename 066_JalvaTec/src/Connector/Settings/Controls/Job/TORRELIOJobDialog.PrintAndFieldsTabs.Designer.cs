using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIOJobDialog : Form
    {
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOJobDialog));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbAutomaticFields", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            this.txtContingencyEPECTotalPrint.PromptChar = ' ';
            this.txtContingencyEPECTotalPrint.Size = new System.Drawing.Size(116, 21);
            this.txtContingencyEPECTotalPrint.TabIndex = 6;
            this.txtContingencyEPECTotalPrint.Value = null;
            this.txtContingencyEPECTotalPrint.ValueChanged += new EventHandler(ValueChangedControl);
            this.txtContingencyEPECTotalPrint.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            //
            // ultraLabel11
            //
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(225, 14);
            this.ultraLabel11.TabIndex = 40;
            this.ultraLabel11.Text = "Número de cópias para contingência EPEC:";

            //
            // gbLogotipo
            //
            this.gbLogotipo.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.gbLogotipo.Controls.Add(this.txtLogoName);
            this.gbLogotipo.Controls.Add(this.btnClearLogo);
            this.gbLogotipo.Controls.Add(this.btnSelectLogo);
            this.gbLogotipo.Controls.Add(this.ultraLabel10);
            this.gbLogotipo.Location = new System.Drawing.Point(6, 700);
            this.gbLogotipo.Name = "gbLogotipo";
            this.gbLogotipo.Size = new System.Drawing.Size(559, 54);
            this.gbLogotipo.TabIndex = 96;
            this.gbLogotipo.Text = "Logotipo usado nos formulários";
            //
            // txtLogoName
            //
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance3.BackColor2 = System.Drawing.Color.Transparent;
            appearance3.ForeColor = System.Drawing.Color.White;
            this.txtLogoName.Appearance = appearance3;
            this.txtLogoName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLogoName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLogoName.Location = new System.Drawing.Point(196, 20);
            this.txtLogoName.Name = "txtLogoName";
            this.txtLogoName.ReadOnly = true;
            this.txtLogoName.Size = new System.Drawing.Size(257, 21);
            this.txtLogoName.TabIndex = 0;
            //
            // btnClearLogo
            //
            this.btnClearLogo.Location = new System.Drawing.Point(501, 19);
            this.btnClearLogo.Name = "btnClearLogo";
            this.btnClearLogo.Size = new System.Drawing.Size(51, 23);
            this.btnClearLogo.TabIndex = 2;
            this.btnClearLogo.Text = "Limpar";
            this.btnClearLogo.Click += new EventHandler(this.btnClearLogo_Click);
            //
            // btnSelectLogo
            //
            this.btnSelectLogo.Location = new System.Drawing.Point(459, 19);
            this.btnSelectLogo.Name = "btnSelectLogo";
            this.btnSelectLogo.Size = new System.Drawing.Size(36, 23);
            this.btnSelectLogo.TabIndex = 1;
            this.btnSelectLogo.Text = "...";
            this.btnSelectLogo.Click += new EventHandler(this.btnSelectLogo_Click);
            //
            // ultraLabel10
            //
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(51, 14);
            this.ultraLabel10.TabIndex = 69;
            this.ultraLabel10.Text = "Logotipo:";
            //
            // chkAddRastroToInfAdProd
            //
            this.chkAddRastroToInfAdProd.AutoSize = true;
            this.chkAddRastroToInfAdProd.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAddRastroToInfAdProd.Location = new System.Drawing.Point(12, 188);
            this.chkAddRastroToInfAdProd.Name = "chkAddRastroToInfAdProd";
            this.chkAddRastroToInfAdProd.Size = new System.Drawing.Size(304, 17);
            this.chkAddRastroToInfAdProd.TabIndex = 95;
            this.chkAddRastroToInfAdProd.Text = "Adicionar informações do grupo Rastro na tag infAdProd";
            this.chkAddRastroToInfAdProd.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // ultraGroupBox3
            //
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox3.Controls.Add(this.txtInfAdicPrintBreakerLandscape);
            this.ultraGroupBox3.Controls.Add(this.txtInfAdicPrintBreaker);
            this.ultraGroupBox3.Controls.Add(this.lbinfAdic);
            this.ultraGroupBox3.Controls.Add(this.txtInfAdicInfCplLineBreakerCharacters);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel9);
            this.ultraGroupBox3.Controls.Add(this.lbInfAdicLandscape);
            this.ultraGroupBox3.Location = new System.Drawing.Point(6, 338);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(559, 122);
            this.ultraGroupBox3.TabIndex = 94;
            this.ultraGroupBox3.Text = "Quebras";

            this.txtInfAdicPrintBreakerLandscape.AlwaysInEditMode = true;
            appearance11.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfAdicPrintBreakerLandscape.Appearance = appearance11;
            this.txtInfAdicPrintBreakerLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfAdicPrintBreakerLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInfAdicPrintBreakerLandscape.Location = new System.Drawing.Point(439, 89);
            this.txtInfAdicPrintBreakerLandscape.MaskInput = "nnnnn";
            this.txtInfAdicPrintBreakerLandscape.MaxValue = 99999;
            this.txtInfAdicPrintBreakerLandscape.MinValue = 0;
            this.txtInfAdicPrintBreakerLandscape.Name = "txtInfAdicPrintBreakerLandscape";
            this.txtInfAdicPrintBreakerLandscape.PromptChar = ' ';
            this.txtInfAdicPrintBreakerLandscape.Size = new System.Drawing.Size(55, 21);
            this.txtInfAdicPrintBreakerLandscape.TabIndex = 106;
            this.txtInfAdicPrintBreakerLandscape.Visible = false;

            this.txtInfAdicPrintBreaker.AlwaysInEditMode = true;
            appearance10.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfAdicPrintBreaker.Appearance = appearance10;
            this.txtInfAdicPrintBreaker.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfAdicPrintBreaker.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInfAdicPrintBreaker.Location = new System.Drawing.Point(440, 53);
            this.txtInfAdicPrintBreaker.MaskInput = "nnnnn";
            this.txtInfAdicPrintBreaker.MaxValue = 99999;
            this.txtInfAdicPrintBreaker.MinValue = 0;
            this.txtInfAdicPrintBreaker.Name = "txtInfAdicPrintBreaker";
            this.txtInfAdicPrintBreaker.PromptChar = ' ';
            this.txtInfAdicPrintBreaker.Size = new System.Drawing.Size(55, 21);
            this.txtInfAdicPrintBreaker.TabIndex = 74;
            this.txtInfAdicPrintBreaker.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // lbinfAdic
            //
            this.lbinfAdic.AutoSize = true;
            this.lbinfAdic.Location = new System.Drawing.Point(12, 60);
            this.lbinfAdic.Name = "lbinfAdic";
            this.lbinfAdic.Size = new System.Drawing.Size(385, 14);
            this.lbinfAdic.TabIndex = 73;
            this.lbinfAdic.Text = "Quantidade para quebra do PDF no campo de informação complementares:";
            //
            // txtInfAdicInfCplLineBreakerCharacters
            //
            appearance9.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance9.BackColor2 = System.Drawing.Color.Transparent;
            appearance9.ForeColor = System.Drawing.Color.White;
            this.txtInfAdicInfCplLineBreakerCharacters.Appearance = appearance9;
            this.txtInfAdicInfCplLineBreakerCharacters.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInfAdicInfCplLineBreakerCharacters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInfAdicInfCplLineBreakerCharacters.Location = new System.Drawing.Point(439, 19);
            this.txtInfAdicInfCplLineBreakerCharacters.MaxLength = 5;
            this.txtInfAdicInfCplLineBreakerCharacters.Name = "txtInfAdicInfCplLineBreakerCharacters";
            this.txtInfAdicInfCplLineBreakerCharacters.Size = new System.Drawing.Size(112, 21);
            this.txtInfAdicInfCplLineBreakerCharacters.TabIndex = 0;
            this.txtInfAdicInfCplLineBreakerCharacters.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // ultraLabel9
            //
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(400, 14);
            this.ultraLabel9.TabIndex = 69;
            this.ultraLabel9.Text = "Caractere(s) de quebra de linha para o campo de informação complementares:";

            this.lbInfAdicLandscape.AutoSize = true;
            this.lbInfAdicLandscape.Location = new System.Drawing.Point(12, 93);
            this.lbInfAdicLandscape.Name = "lbInfAdicLandscape";
            this.lbInfAdicLandscape.Size = new System.Drawing.Size(438, 14);
            this.lbInfAdicLandscape.TabIndex = 105;
            this.lbInfAdicLandscape.Text = "Quantidade para quebra do PDF no campo de informação complementares paisagem:";
            this.lbInfAdicLandscape.Visible = false;

            //
            // chkGrouped
            //
            this.chkGrouped.AutoSize = true;
            this.chkGrouped.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGrouped.Location = new System.Drawing.Point(12, 6);
            this.chkGrouped.Name = "chkGrouped";
            this.chkGrouped.Size = new System.Drawing.Size(192, 17);
            this.chkGrouped.TabIndex = 6;
            this.chkGrouped.Text = "Agrupar formulários na impressão";
            this.chkGrouped.Visible = false;
            this.chkGrouped.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // ultraGroupBox4
            //
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox4.Controls.Add(this.btnClearFormatFields);
            this.ultraGroupBox4.Controls.Add(this.txtFormatFields);
            this.ultraGroupBox4.Controls.Add(this.btnFindFormatFields);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel22);
            this.ultraGroupBox4.Location = new System.Drawing.Point(5, 558);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(559, 51);
            this.ultraGroupBox4.TabIndex = 41;
            this.ultraGroupBox4.Text = "Formatação de campos";
            //
            // btnClearFormatFields
            //
            this.btnClearFormatFields.Location = new System.Drawing.Point(501, 19);
            this.btnClearFormatFields.Name = "btnClearFormatFields";
            this.btnClearFormatFields.Size = new System.Drawing.Size(50, 23);
            this.btnClearFormatFields.TabIndex = 2;
            this.btnClearFormatFields.Text = "Limpar";
            this.btnClearFormatFields.Click += new EventHandler(this.btnClearFormatFields_Click);
            //
            // txtFormatFields
            //
            appearance14.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance14.BackColor2 = System.Drawing.Color.Transparent;
            appearance14.ForeColor = System.Drawing.Color.White;
            this.txtFormatFields.Appearance = appearance14;
            this.txtFormatFields.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormatFields.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFormatFields.Location = new System.Drawing.Point(196, 20);
            this.txtFormatFields.Name = "txtFormatFields";
            this.txtFormatFields.ReadOnly = true;
            this.txtFormatFields.Size = new System.Drawing.Size(257, 21);
            this.txtFormatFields.TabIndex = 0;
            this.txtFormatFields.ValueChanged += new EventHandler(this.ValueChangedControl1);
            //
            // btnFindFormatFields
            //
            this.btnFindFormatFields.Location = new System.Drawing.Point(459, 18);
            this.btnFindFormatFields.Name = "btnFindFormatFields";
            this.btnFindFormatFields.Size = new System.Drawing.Size(36, 23);
            this.btnFindFormatFields.TabIndex = 1;
            this.btnFindFormatFields.Text = "...";
            this.btnFindFormatFields.Click += new EventHandler(this.btnFindFormatFields_Click);
            //
            // ultraLabel22
            //
            this.ultraLabel22.AutoSize = true;
            this.ultraLabel22.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Size = new System.Drawing.Size(188, 14);
            this.ultraLabel22.TabIndex = 40;
            this.ultraLabel22.Text = "Definição de formatação de campos:";

            this.chkUseDirectPrintConfigFromOutputConn.AutoSize = true;
            this.chkUseDirectPrintConfigFromOutputConn.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseDirectPrintConfigFromOutputConn.Location = new System.Drawing.Point(12, 165);
            this.chkUseDirectPrintConfigFromOutputConn.Name = "chkUseDirectPrintConfigFromOutputConn";
            this.chkUseDirectPrintConfigFromOutputConn.Size = new System.Drawing.Size(535, 17);
            this.chkUseDirectPrintConfigFromOutputConn.TabIndex = 93;
            this.chkUseDirectPrintConfigFromOutputConn.Text = "Considerar configuração de impressão direta da saída Forms para disparar impressão de contingência";
            this.chkUseDirectPrintConfigFromOutputConn.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // grpClearableFields
            //
            this.grpClearableFields.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.grpClearableFields.Controls.Add(this.chkIgnoreFirstMedicalLine);
            this.grpClearableFields.Controls.Add(this.txtClearableFields);
            this.grpClearableFields.Controls.Add(this.btnClearClearableFields);
            this.grpClearableFields.Controls.Add(this.btnFindClearableFields);
            this.grpClearableFields.Controls.Add(this.ultraLabel25);
            this.grpClearableFields.Location = new System.Drawing.Point(6, 480);
            this.grpClearableFields.Name = "grpClearableFields";
            this.grpClearableFields.Size = new System.Drawing.Size(559, 72);
            this.grpClearableFields.TabIndex = 7;
            this.grpClearableFields.Text = "Limpeza de campos";
            //
            // chkIgnoreFirstMedicalLine
            //
            this.chkIgnoreFirstMedicalLine.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreFirstMedicalLine.Location = new System.Drawing.Point(15, 45);
            this.chkIgnoreFirstMedicalLine.Name = "chkIgnoreFirstMedicalLine";
            this.chkIgnoreFirstMedicalLine.Size = new System.Drawing.Size(511, 20);
            this.chkIgnoreFirstMedicalLine.TabIndex = 3;
            this.chkIgnoreFirstMedicalLine.Text = "Ignorar limpeza da primeira linha para lotes de medicamentos " +
"(informações do produto)";
            this.chkIgnoreFirstMedicalLine.Visible = false;
            this.chkIgnoreFirstMedicalLine.CheckedChanged += new EventHandler(ValueChangedControl);
            //
            // txtClearableFields
            //
            appearance16.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance16.BackColor2 = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.White;
            this.txtClearableFields.Appearance = appearance16;
            this.txtClearableFields.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtClearableFields.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtClearableFields.Location = new System.Drawing.Point(196, 20);
            this.txtClearableFields.Name = "txtClearableFields";
            this.txtClearableFields.ReadOnly = true;
            this.txtClearableFields.Size = new System.Drawing.Size(257, 21);
            this.txtClearableFields.TabIndex = 0;
            this.txtClearableFields.ValueChanged += new EventHandler(this.ValueChangedControl1);
            //
            // btnClearClearableFields
            //
            this.btnClearClearableFields.Location = new System.Drawing.Point(501, 19);
            this.btnClearClearableFields.Name = "btnClearClearableFields";
            this.btnClearClearableFields.Size = new System.Drawing.Size(51, 23);
            this.btnClearClearableFields.TabIndex = 2;
            this.btnClearClearableFields.Text = "Limpar";
            this.btnClearClearableFields.Click += new EventHandler(this.btnClearClearableFields_Click);
            //
            // btnFindClearableFields
            //
            this.btnFindClearableFields.Location = new System.Drawing.Point(459, 19);
            this.btnFindClearableFields.Name = "btnFindClearableFields";
            this.btnFindClearableFields.Size = new System.Drawing.Size(36, 23);
            this.btnFindClearableFields.TabIndex = 1;
            this.btnFindClearableFields.Text = "...";
            this.btnFindClearableFields.Click += new EventHandler(this.btnFindClearableFields_Click);
            //
            // ultraLabel25
            //
            this.ultraLabel25.AutoSize = true;
            this.ultraLabel25.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel25.Name = "ultraLabel25";
            this.ultraLabel25.Size = new System.Drawing.Size(171, 14);
            this.ultraLabel25.TabIndex = 69;
            this.ultraLabel25.Text = "Definição de limpeza de campos:";
            //
            // grpDynamicFields
            //
            this.grpDynamicFields.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.grpDynamicFields.Controls.Add(this.btnClearDefinitionLandscape);
            this.grpDynamicFields.Controls.Add(this.ultraLabel26);
            this.grpDynamicFields.Controls.Add(this.txtDynDefinitionLandscape);
            this.grpDynamicFields.Controls.Add(this.btnFindDefinitionLandscape);
            this.grpDynamicFields.Controls.Add(this.btnClearDefinition);
            this.grpDynamicFields.Controls.Add(this.txtDynDefinition);
            this.grpDynamicFields.Controls.Add(this.lblDefinitionLandscape);
            this.grpDynamicFields.Controls.Add(this.btnFindDefinition);
            this.grpDynamicFields.Location = new System.Drawing.Point(5, 618);
            this.grpDynamicFields.Name = "grpDynamicFields";
            this.grpDynamicFields.Size = new System.Drawing.Size(559, 82);
            this.grpDynamicFields.TabIndex = 8;
            this.grpDynamicFields.Text = "Campos dinâmicos";
            //
            // btnClearDefinitionLandscape
            //
            this.btnClearDefinitionLandscape.Location = new System.Drawing.Point(503, 49);
            this.btnClearDefinitionLandscape.Name = "btnClearDefinitionLandscape";
            this.btnClearDefinitionLandscape.Size = new System.Drawing.Size(50, 23);
            this.btnClearDefinitionLandscape.TabIndex = 109;
            this.btnClearDefinitionLandscape.Text = "Limpar";
            this.btnClearDefinitionLandscape.Click += new EventHandler(this.btnClearDefinitionLandscape_Click);

            //
            // ultraLabel26
            //
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(15, 27);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(151, 14);
            this.ultraLabel26.TabIndex = 41;
            this.ultraLabel26.Text = "Campos dinâmicos (Retrato):";
            //
            // txtDynDefinitionLandscape
            //
            appearance17.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance17.BackColor2 = System.Drawing.Color.Transparent;
            appearance17.ForeColor = System.Drawing.Color.White;
            this.txtDynDefinitionLandscape.Appearance = appearance17;
            this.txtDynDefinitionLandscape.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDynDefinitionLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDynDefinitionLandscape.Location = new System.Drawing.Point(196, 51);
            this.txtDynDefinitionLandscape.Name = "txtDynDefinitionLandscape";
            this.txtDynDefinitionLandscape.ReadOnly = true;
            this.txtDynDefinitionLandscape.Size = new System.Drawing.Size(258, 21);
            this.txtDynDefinitionLandscape.TabIndex = 107;

            this.btnFindDefinitionLandscape.Location = new System.Drawing.Point(460, 49);
            this.btnFindDefinitionLandscape.Name = "btnFindDefinitionLandscape";
            this.btnFindDefinitionLandscape.Size = new System.Drawing.Size(36, 23);
            this.btnFindDefinitionLandscape.TabIndex = 108;
            this.btnFindDefinitionLandscape.Text = "...";
            this.btnFindDefinitionLandscape.Click += new EventHandler(this.btnFindDefinitionLandscape_Click);
            //
            // btnClearDefinition
            //
            this.btnClearDefinition.Location = new System.Drawing.Point(502, 18);
            this.btnClearDefinition.Name = "btnClearDefinition";
            this.btnClearDefinition.Size = new System.Drawing.Size(50, 23);
            this.btnClearDefinition.TabIndex = 2;
            this.btnClearDefinition.Text = "Limpar";
            this.btnClearDefinition.Click += new EventHandler(this.btnClearDefinition_Click);
            //
            // txtDynDefinition
            //
            appearance18.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance18.BackColor2 = System.Drawing.Color.Transparent;
            appearance18.ForeColor = System.Drawing.Color.White;
            this.txtDynDefinition.Appearance = appearance18;
            this.txtDynDefinition.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDynDefinition.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDynDefinition.Location = new System.Drawing.Point(195, 20);
            this.txtDynDefinition.Name = "txtDynDefinition";
            this.txtDynDefinition.ReadOnly = true;
            this.txtDynDefinition.Size = new System.Drawing.Size(258, 21);
            this.txtDynDefinition.TabIndex = 0;
            this.txtDynDefinition.ValueChanged += new EventHandler(this.ValueChangedControl1);
            //
            // lblDefinitionLandscape
            //
            this.lblDefinitionLandscape.AutoSize = true;
            this.lblDefinitionLandscape.Location = new System.Drawing.Point(15, 55);
            this.lblDefinitionLandscape.Name = "lblDefinitionLandscape";
            this.lblDefinitionLandscape.Size = new System.Drawing.Size(165, 14);
            this.lblDefinitionLandscape.TabIndex = 110;
            this.lblDefinitionLandscape.Text = "Campos dinâmicos (Paisagem):";
            //
            // btnFindDefinition
            //
            this.btnFindDefinition.Location = new System.Drawing.Point(459, 18);
            this.btnFindDefinition.Name = "btnFindDefinition";
            this.btnFindDefinition.Size = new System.Drawing.Size(36, 23);
            this.btnFindDefinition.TabIndex = 1;
            this.btnFindDefinition.Text = "...";
            this.btnFindDefinition.Click += new EventHandler(this.btnFindDefinition_Click);

            this.chkUseMedicalSummaryLine.AutoSize = true;
            this.chkUseMedicalSummaryLine.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseMedicalSummaryLine.Location = new System.Drawing.Point(12, 30);
            this.chkUseMedicalSummaryLine.Name = "chkUseMedicalSummaryLine";
            this.chkUseMedicalSummaryLine.Size = new System.Drawing.Size(280, 17);
            this.chkUseMedicalSummaryLine.TabIndex = 2;
            this.chkUseMedicalSummaryLine.Text = "Criar linha sumarizada para lotes de medicamentos";
            this.chkUseMedicalSummaryLine.Visible = false;
            this.chkUseMedicalSummaryLine.CheckedChanged += new EventHandler(ValueChangedControl);

            //
            // chkReplicateNfciToInfAdProd
            //
            this.chkReplicateNfciToInfAdProd.AutoSize = true;
            this.chkReplicateNfciToInfAdProd.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReplicateNfciToInfAdProd.Location = new System.Drawing.Point(12, 142);
            this.chkReplicateNfciToInfAdProd.Name = "chkReplicateNfciToInfAdProd";
            this.chkReplicateNfciToInfAdProd.Size = new System.Drawing.Size(429, 17);
            this.chkReplicateNfciToInfAdProd.TabIndex = 90;
            this.chkReplicateNfciToInfAdProd.Text = "Replicar o valor da tag infNFe/det/prod/nFCI para infNFe/infAdProd na impressão";
            this.chkReplicateNfciToInfAdProd.Visible = false;
            this.chkReplicateNfciToInfAdProd.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // chkAgroupProductLots
            //
            this.chkAgroupProductLots.AutoSize = true;
            this.chkAgroupProductLots.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAgroupProductLots.Location = new System.Drawing.Point(235, 74);
            this.chkAgroupProductLots.Name = "chkAgroupProductLots";
            this.chkAgroupProductLots.Size = new System.Drawing.Size(273, 17);
            this.chkAgroupProductLots.TabIndex = 3;
            this.chkAgroupProductLots.Text = "Agrupar lote de produtos na impressão do DANFE";
            this.chkAgroupProductLots.Visible = false;
            this.chkAgroupProductLots.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // chkNotPrintDetVag
            //
            this.chkNotPrintDetVag.AutoSize = true;
            this.chkNotPrintDetVag.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkNotPrintDetVag.Location = new System.Drawing.Point(12, 74);
            this.chkNotPrintDetVag.Name = "chkNotPrintDetVag";
            this.chkNotPrintDetVag.Size = new System.Drawing.Size(327, 17);
            this.chkNotPrintDetVag.TabIndex = 3;
            this.chkNotPrintDetVag.Text = "Não imprimir informações da tag detVag do modal ferroviário";
            this.chkNotPrintDetVag.Visible = false;
            this.chkNotPrintDetVag.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // chkFileEnvAsPrintBatch
            //
            this.chkFileEnvAsPrintBatch.AutoSize = true;
            this.chkFileEnvAsPrintBatch.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkFileEnvAsPrintBatch.Location = new System.Drawing.Point(12, 119);
            this.chkFileEnvAsPrintBatch.Name = "chkFileEnvAsPrintBatch";
            this.chkFileEnvAsPrintBatch.Size = new System.Drawing.Size(446, 17);
            this.chkFileEnvAsPrintBatch.TabIndex = 88;
            this.chkFileEnvAsPrintBatch.Text = "Considerar um lote de impressão para cada arquivo de impressão comandada (.env)";
            this.chkFileEnvAsPrintBatch.Visible = false;
            this.chkFileEnvAsPrintBatch.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // chkHideRemDocuments
            //
            this.chkHideRemDocuments.AutoSize = true;
            this.chkHideRemDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkHideRemDocuments.Location = new System.Drawing.Point(79, 30);
            this.chkHideRemDocuments.Name = "chkHideRemDocuments";
            this.chkHideRemDocuments.Size = new System.Drawing.Size(452, 17);
            this.chkHideRemDocuments.TabIndex = 5;
            this.chkHideRemDocuments.Text = "Não imprimir informações dos documentos do remetente para CTe de subcontratação";
            this.chkHideRemDocuments.Visible = false;
            this.chkHideRemDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // chkHandleResentDocumentAsReprint
            //
            this.chkHandleResentDocumentAsReprint.AutoSize = true;
            this.chkHandleResentDocumentAsReprint.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkHandleResentDocumentAsReprint.Location = new System.Drawing.Point(235, 6);
            this.chkHandleResentDocumentAsReprint.Name = "chkHandleResentDocumentAsReprint";
            this.chkHandleResentDocumentAsReprint.Size = new System.Drawing.Size(259, 17);
            this.chkHandleResentDocumentAsReprint.TabIndex = 87;
            this.chkHandleResentDocumentAsReprint.Text = "Tratar documento reenviado como reimpressão";
            this.chkHandleResentDocumentAsReprint.Visible = false;
            this.chkHandleResentDocumentAsReprint.CheckedChanged += new System.EventHandler(this.chkIntegrarReenvios_CheckedChanged);
            //
            // chkIgnoreMedicalData
            //
            this.chkIgnoreMedicalData.AutoSize = true;
            this.chkIgnoreMedicalData.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreMedicalData.Location = new System.Drawing.Point(12, 74);
            this.chkIgnoreMedicalData.Name = "chkIgnoreMedicalData";
            this.chkIgnoreMedicalData.Size = new System.Drawing.Size(209, 17);
            this.chkIgnoreMedicalData.TabIndex = 1;
            this.chkIgnoreMedicalData.Text = "Ignorar lotes de medicamentos/rastro";
            this.chkIgnoreMedicalData.Visible = false;
            this.chkIgnoreMedicalData.CheckedChanged += new System.EventHandler(this.ValueChangedControl);

            //
            // chkPrintCCe
            //
            this.chkPrintCCe.AutoSize = true;
            this.chkPrintCCe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkPrintCCe.Location = new System.Drawing.Point(235, 49);
            this.chkPrintCCe.Name = "chkPrintCCe";
            this.chkPrintCCe.Size = new System.Drawing.Size(92, 17);
            this.chkPrintCCe.TabIndex = 86;
            this.chkPrintCCe.Text = "Imprimir CC-e";
            this.chkPrintCCe.Visible = false;
            this.chkPrintCCe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // chkSequentialPrint
            //
            this.chkSequentialPrint.AutoSize = true;
            this.chkSequentialPrint.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSequentialPrint.Location = new System.Drawing.Point(12, 51);
            this.chkSequentialPrint.Name = "chkSequentialPrint";
            this.chkSequentialPrint.Size = new System.Drawing.Size(210, 17);
            this.chkSequentialPrint.TabIndex = 84;
            this.chkSequentialPrint.Text = "Impressão sequencial por documento";
            this.chkSequentialPrint.CheckedChanged += new System.EventHandler(this.ValueChangedControl);

            //
            // chkCreateProductLine
            //
            this.chkCreateProductLine.AutoSize = true;
            this.chkCreateProductLine.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCreateProductLine.Location = new System.Drawing.Point(12, 97);
            this.chkCreateProductLine.Name = "chkCreateProductLine";
            this.chkCreateProductLine.Size = new System.Drawing.Size(505, 17);
            this.chkCreateProductLine.TabIndex = 85;
            this.chkCreateProductLine.Text = "Gerar linha tracejada apenas para produtos com informações adicionais ou descrição" +
                " excedente";
            this.chkCreateProductLine.Visible = false;
            this.chkCreateProductLine.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // chkOrderItemsAlphabetically
            //
            this.chkOrderItemsAlphabetically.AutoSize = true;
            this.chkOrderItemsAlphabetically.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkOrderItemsAlphabetically.Location = new System.Drawing.Point(12, 212);
            this.chkOrderItemsAlphabetically.Name = "chkOrderItemsAlphabetically";
            this.chkOrderItemsAlphabetically.Size = new System.Drawing.Size(385, 17);
            this.chkOrderItemsAlphabetically.TabIndex = 100;
            this.chkOrderItemsAlphabetically.Text = "Ordenar os itens da nota fiscal alfabeticamente na impressão do DANFE";
            this.chkOrderItemsAlphabetically.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // ultraTabPageControl3
            //
            this.ultraTabPageControl3.Controls.Add(this.toolStrip1);
            this.ultraTabPageControl3.Controls.Add(this.automaticFieldsGrid);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(585, 253);
            //
            // toolStrip1
            //
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.btnAddAutomaticFields,
                this.btnRemoveAutomaticFields});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(585, 27);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            this.btnAddAutomaticFields.Click += new EventHandler(btnAddAutomaticFields_Click);
            this.btnAddAutomaticFields.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnAddAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAutomaticFields.Image")));
            this.btnAddAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAutomaticFields.Name = "btnAddAutomaticFields";
            this.btnAddAutomaticFields.Size = new System.Drawing.Size(24, 24);
            this.btnAddAutomaticFields.Text = "Adicionar formulário";
            this.btnAddAutomaticFields.ToolTipText = "Adicionar";

            this.btnRemoveAutomaticFields.Click += new EventHandler(btnRemoveAutomaticFields_Click);
            this.btnRemoveAutomaticFields.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRemoveAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAutomaticFields.Image")));
            this.btnRemoveAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveAutomaticFields.Name = "btnRemoveAutomaticFields";
            this.btnRemoveAutomaticFields.ToolTipText = "Remover";
            this.btnRemoveAutomaticFields.Size = new System.Drawing.Size(24, 24);
            this.btnRemoveAutomaticFields.Text = "Remover formulário";

            this.automaticFieldsGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.automaticFieldsGrid.DataMember = "tbAutomaticFields";
            this.automaticFieldsGrid.DataSource = this.dsTorrelioJob;
            this.automaticFieldsGrid.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.automaticFieldsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.AddButtonCaption = "Campos automáticos";
            ultraGridBand1.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.automaticFieldsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.automaticFieldsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.automaticFieldsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.automaticFieldsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.automaticFieldsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.automaticFieldsGrid.Location = new System.Drawing.Point(0, 28);
            this.automaticFieldsGrid.Name = "automaticFieldsGrid";
            this.automaticFieldsGrid.Size = new System.Drawing.Size(585, 235);
            this.automaticFieldsGrid.TabIndex = 0;
            this.automaticFieldsGrid.Text = "ultraGrid1";
            this.automaticFieldsGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.automaticFieldsGrid_AfterCellUpdate);
            this.automaticFieldsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.automaticFieldsGrid_BeforeCellUpdate);
            this.automaticFieldsGrid.TextChanged += new EventHandler(ValueChangedControl);
            //
            // ultraTabPageControl5
            //
            this.ultraTabPageControl5.Controls.Add(this.panel3);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(585, 253);
            //
            // panel3
            //
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.chkSearchAutomaticallyB2BForCCe);
            this.panel3.Controls.Add(this.chkUseB2BLegacyDefaultName);
            this.panel3.Controls.Add(this.btnClearBoletoBodySubject);
            this.panel3.Controls.Add(this.btnFindBoletoBodySubject);
            this.panel3.Controls.Add(this.txtB2BBoletoBodySubject);
            this.panel3.Controls.Add(this.ultraLabel38);
            this.panel3.Controls.Add(this.chkUsedEmailDestForSendB2B);
            this.panel3.Controls.Add(this.btnClearCancBodySubject);
            this.panel3.Controls.Add(this.btnFindCancBodySubject);
            this.panel3.Controls.Add(this.txtB2BCancBodySubject);
            this.panel3.Controls.Add(this.ultraLabel37);
            this.panel3.Controls.Add(this.chkSearchAutomaticallyB2BForCancel);
            this.panel3.Controls.Add(this.chkSendPdfB2bShortName);
            this.panel3.Controls.Add(this.txtB2bCopyDests);
            this.panel3.Controls.Add(this.ultraLabel34);
            this.panel3.Controls.Add(this.chkSendB2BOneToOne);
            this.panel3.Controls.Add(this.txtCertificatesDests);
            this.panel3.Controls.Add(this.ultraLabel61);
            this.panel3.Controls.Add(this.chkSendOtherDocumentsWithDanfe);
            this.panel3.Controls.Add(this.chkSendPDFWithXML);
            this.panel3.Controls.Add(this.btnClearBodySubject);
            this.panel3.Controls.Add(this.btnClearEmail);
            this.panel3.Controls.Add(this.txtB2BEmail);
            this.panel3.Controls.Add(this.ultraLabel17);
            this.panel3.Controls.Add(this.btnFindBodySubject);
            this.panel3.Controls.Add(this.btnFindEmail);
            this.panel3.Controls.Add(this.txtB2BBodySubject);
            this.panel3.Controls.Add(this.ultraLabel19);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(585, 253);
            this.panel3.TabIndex = 1;
            //
            // chkSearchAutomaticallyB2BForCCe
            //
            this.chkSearchAutomaticallyB2BForCCe.AutoSize = true;
            this.chkSearchAutomaticallyB2BForCCe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSearchAutomaticallyB2BForCCe.Location = new System.Drawing.Point(14, 238);
            this.chkSearchAutomaticallyB2BForCCe.Name = "chkSearchAutomaticallyB2BForCCe";
            this.chkSearchAutomaticallyB2BForCCe.Size = new System.Drawing.Size(350, 17);
            this.chkSearchAutomaticallyB2BForCCe.TabIndex = 129;
            this.chkSearchAutomaticallyB2BForCCe.Text = "Procurar automaticamente dados de B2B para Carta de Correção";
            this.chkSearchAutomaticallyB2BForCCe.Visible = false;
            this.chkSearchAutomaticallyB2BForCCe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //
            // chkUseB2BLegacyDefaultName
            //
            this.chkUseB2BLegacyDefaultName.AutoSize = true;
            this.chkUseB2BLegacyDefaultName.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseB2BLegacyDefaultName.Location = new System.Drawing.Point(14, 282);
            this.chkUseB2BLegacyDefaultName.Name = "chkUseB2BLegacyDefaultName";
            this.chkUseB2BLegacyDefaultName.Size = new System.Drawing.Size(345, 17);
            this.chkUseB2BLegacyDefaultName.TabIndex = 127;
            this.chkUseB2BLegacyDefaultName.Text = "Usar nomenclatura padrão antiga (legado) para os arquivos B2B";
            this.chkUseB2BLegacyDefaultName.CheckedChanged += new EventHandler(ValueChangedControl);
            //
            // btnClearBoletoBodySubject
            //
            this.btnClearBoletoBodySubject.Location = new System.Drawing.Point(455, 95);
            this.btnClearBoletoBodySubject.Name = "btnClearBoletoBodySubject";
            this.btnClearBoletoBodySubject.Size = new System.Drawing.Size(50, 23);
            this.btnClearBoletoBodySubject.TabIndex = 122;
            this.btnClearBoletoBodySubject.Text = "Limpar";
            this.btnClearBoletoBodySubject.Click += new EventHandler(this.btnClearBoletoBodySubject_Click);
            //
            // btnFindBoletoBodySubject
            //
            this.btnFindBoletoBodySubject.Location = new System.Drawing.Point(412, 95);
            this.btnFindBoletoBodySubject.Name = "btnFindBoletoBodySubject";
            this.btnFindBoletoBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindBoletoBodySubject.TabIndex = 121;
            this.btnFindBoletoBodySubject.Text = "...";
            this.btnFindBoletoBodySubject.Click += new EventHandler(this.btnFindBoletoBodySubject_Click);
        }
    }
}
