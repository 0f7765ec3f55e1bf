/*
 * Lays out the contingency, file-encoding, event-batch and AD-e tab pages with their editors and
 * combos. Most inputs report edits to ValueChangedControl, the job-key boxes use
 * BeforeExitEditMode handlers, and numeric editors send range errors to NumericTxtValidationError.
 */
#region NameSpaces

using System;
using System.Drawing;
using System.Web.UI;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using JalvaTec.eForms.Remoting.ConnectorEformsServices;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.VO;
using Telerik.WinControls.UI;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.eForms.Utilities;
using JalvaTec.Connector.Settings.Common;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;

#endregion

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIOJobDialog : Form
    {
        /// <summary>
        /// No control field is created here, only configured, so the fields must already be
        /// instantiated before this runs.
        /// </summary>
        private void InitializeComponentPart5()
        {
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo45 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Realiza criação do PDF em diretório para documentos com tipo de emissão FSDA antes de autorizá-los na SEFAZ ou EPEC logo após autorizá-lo na SEFAZ nacional", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeCompactType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo46 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Codificação usada para compactar o texto que será salvo no banco de dados.", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo47 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Codificação usada para compactar o texto que será salvo no banco de dados.", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();

            //-
            //chkProcessB2BInContingency
            //-
            this.chkProcessB2BInContingency.AutoSize = true;
            this.chkProcessB2BInContingency.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcessB2BInContingency.Location = new System.Drawing.Point(17, 209);
            this.chkProcessB2BInContingency.Name = "chkProcessB2BInContingency";
            this.chkProcessB2BInContingency.Size = new System.Drawing.Size(463, 17);
            this.chkProcessB2BInContingency.TabIndex = 1033;
            this.chkProcessB2BInContingency.Text = "Realizar processos B2B em diretório para documentos com contingência EPEC e FSDA";
            ultraToolTipInfo45.ToolTipText = "Realiza criação do PDF em diretório para documentos com tipo de emissão FSDA antes" + " de autorizá-los na SEFAZ ou EPEC logo após autorizá-lo na SEFAZ nacional";
            this.toolTipManager.SetUltraToolTip(this.chkProcessB2BInContingency, ultraToolTipInfo45);
            this.chkProcessB2BInContingency.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //ultraGroupBox12
            //-
            this.ultraGroupBox12.Controls.Add(this.chkIntegrateSubWhenAuthorizeOrForbidContingency);
            this.ultraGroupBox12.Location = new System.Drawing.Point(2, 164);
            this.ultraGroupBox12.Name = "ultraGroupBox12";
            this.ultraGroupBox12.Size = new System.Drawing.Size(561, 52);
            this.ultraGroupBox12.TabIndex = 1032;
            this.ultraGroupBox12.Text = "Outras configurações";
            //-
            //chkIntegrateSubWhenAuthorizeOrForbidContingency
            //-
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.AutoSize = true;
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Location = new System.Drawing.Point(15, 22);
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Name = "chkIntegrateSubWhenAuthorizeOrForbidContingency";
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Size = new System.Drawing.Size(442, 17);
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.TabIndex = 1032;
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.Text = "Integrar troca de chave apenas em caso de autorização/denegação da contingência";
            this.chkIntegrateSubWhenAuthorizeOrForbidContingency.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //ultraGroupBox11
            //-
            this.ultraGroupBox11.Controls.Add(this.chkChangeHourOnDhEmi);
            this.ultraGroupBox11.Location = new System.Drawing.Point(2, 108);
            this.ultraGroupBox11.Name = "ultraGroupBox11";
            this.ultraGroupBox11.Size = new System.Drawing.Size(561, 53);
            this.ultraGroupBox11.TabIndex = 1032;
            this.ultraGroupBox11.Text = "Configurações relacionadas à contingência EPEC";
            //-
            //chkChangeHourOnDhEmi
            //-
            this.chkChangeHourOnDhEmi.AutoSize = true;
            this.chkChangeHourOnDhEmi.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkChangeHourOnDhEmi.Location = new System.Drawing.Point(15, 23);
            this.chkChangeHourOnDhEmi.Name = "chkChangeHourOnDhEmi";
            this.chkChangeHourOnDhEmi.Size = new System.Drawing.Size(466, 17);
            this.chkChangeHourOnDhEmi.TabIndex = 1032;
            this.chkChangeHourOnDhEmi.Text = "Caso a data de emissão (dia) do documento seja inferior, usar a hora 23:59:59 no dh" + "Emi";
            this.chkChangeHourOnDhEmi.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //ultraGroupBox7
            //-
            this.ultraGroupBox7.Controls.Add(this.chkEnableSefazUnstableControl);
            this.ultraGroupBox7.Controls.Add(this.chkAlwaysWaitReceptionTime);
            this.ultraGroupBox7.Controls.Add(this.txtConnectionOfflineTime);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel36);
            this.ultraGroupBox7.Location = new System.Drawing.Point(3, 3);
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Size = new System.Drawing.Size(560, 99);
            this.ultraGroupBox7.TabIndex = 15;
            this.ultraGroupBox7.Text = "Configurações relacionadas à conexão off-line ou instável";
            //-
            //chkEnableSefazUnstableControl
            //-
            this.chkEnableSefazUnstableControl.AutoSize = true;
            this.chkEnableSefazUnstableControl.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkEnableSefazUnstableControl.Location = new System.Drawing.Point(15, 72);
            this.chkEnableSefazUnstableControl.Name = "chkEnableSefazUnstableControl";
            this.chkEnableSefazUnstableControl.Size = new System.Drawing.Size(203, 17);
            this.chkEnableSefazUnstableControl.TabIndex = 1032;
            this.chkEnableSefazUnstableControl.Text = "Habilitar controle de SEFAZ instável";
            this.chkEnableSefazUnstableControl.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //chkAlwaysWaitReceptionTime
            //-
            this.chkAlwaysWaitReceptionTime.AutoSize = true;
            this.chkAlwaysWaitReceptionTime.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAlwaysWaitReceptionTime.Location = new System.Drawing.Point(15, 49);
            this.chkAlwaysWaitReceptionTime.Name = "chkAlwaysWaitReceptionTime";
            this.chkAlwaysWaitReceptionTime.Size = new System.Drawing.Size(467, 17);
            this.chkAlwaysWaitReceptionTime.TabIndex = 1032;
            this.chkAlwaysWaitReceptionTime.Text = "Sempre esperar o tempo limite para recepção antes de automatizar/abortar o document" +
    "o";
            this.chkAlwaysWaitReceptionTime.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //txtConnectionOfflineTime
            //-
            this.txtConnectionOfflineTime.AlwaysInEditMode = true;
            appearance14.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineTime.Appearance = appearance14;
            this.txtConnectionOfflineTime.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtConnectionOfflineTime.Location = new System.Drawing.Point(258, 22);
            this.txtConnectionOfflineTime.MaskInput = "nn";
            this.txtConnectionOfflineTime.MaxValue = 60;
            this.txtConnectionOfflineTime.MinValue = 0;
            this.txtConnectionOfflineTime.Name = "txtConnectionOfflineTime";
            this.txtConnectionOfflineTime.Nullable = true;
            this.txtConnectionOfflineTime.PromptChar = ' ';
            this.txtConnectionOfflineTime.Size = new System.Drawing.Size(36, 21);
            this.txtConnectionOfflineTime.TabIndex = 1030;
            this.txtConnectionOfflineTime.Value = null;
            this.txtConnectionOfflineTime.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtConnectionOfflineTime.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            //-
            //ultraLabel36
            //-
            this.ultraLabel36.AutoSize = true;
            this.ultraLabel36.Location = new System.Drawing.Point(15, 26);
            this.ultraLabel36.Name = "ultraLabel36";
            this.ultraLabel36.Size = new System.Drawing.Size(240, 14);
            this.ultraLabel36.TabIndex = 1031;
            this.ultraLabel36.Text = "Tempo para conexão off-line ou instável (min) : ";
            //-
            //ultraTabPageControl7
            //-
            this.ultraTabPageControl7.Controls.Add(this.panel5);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(585, 253);
            //-
            //panel5
            //-
            this.panel5.AutoScroll = true;
            this.panel5.Controls.Add(this.chkRemoveSpecialAndAccentedCharacters);
            this.panel5.Controls.Add(this.chkReduceInfAdFiscoTag);
            this.panel5.Controls.Add(this.cmbEncodeCompactType);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Controls.Add(this.txtEventsJobKey);
            this.panel5.Controls.Add(this.lblEventsJobKey);
            this.panel5.Controls.Add(this.txtFileFinalTag);
            this.panel5.Controls.Add(this.chkGenerateErrorIntegration);
            this.panel5.Controls.Add(this.lblJobKey);
            this.panel5.Controls.Add(this.txtJobKey);
            this.panel5.Controls.Add(this.chkValidateDocuments);
            this.panel5.Controls.Add(this.ultraLabel23);
            this.panel5.Controls.Add(this.ultraLabel16);
            this.panel5.Controls.Add(this.cmbEncodeType);
            this.panel5.Dock = DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(585, 253);
            this.panel5.TabIndex = 60;
            //-
            //chkRemoveSpecialAndAccentedCharacters
            //-
            this.chkRemoveSpecialAndAccentedCharacters.AutoSize = true;
            this.chkRemoveSpecialAndAccentedCharacters.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRemoveSpecialAndAccentedCharacters.Location = new System.Drawing.Point(10, 223);
            this.chkRemoveSpecialAndAccentedCharacters.Name = "chkRemoveSpecialAndAccentedCharacters";
            this.chkRemoveSpecialAndAccentedCharacters.Size = new System.Drawing.Size(244, 17);
            this.chkRemoveSpecialAndAccentedCharacters.TabIndex = 73;
            this.chkRemoveSpecialAndAccentedCharacters.Text = "Remover caracteres especiais e acentuados";
            this.chkRemoveSpecialAndAccentedCharacters.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //chkReduceInfAdFiscoTag
            //-
            this.chkReduceInfAdFiscoTag.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReduceInfAdFiscoTag.Location = new System.Drawing.Point(10, 197);
            this.chkReduceInfAdFiscoTag.Name = "chkReduceInfAdFiscoTag";
            this.chkReduceInfAdFiscoTag.Size = new System.Drawing.Size(370, 20);
            this.chkReduceInfAdFiscoTag.TabIndex = 72;
            this.chkReduceInfAdFiscoTag.Text = "Remover caracteres excedentes do campo infAdFisco";
            this.chkReduceInfAdFiscoTag.Visible = false;
            this.chkReduceInfAdFiscoTag.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //cmbEncodeCompactType
            //-
            appearance15.BackColor = System.Drawing.Color.White;
            this.cmbEncodeCompactType.Appearance = appearance15;
            this.cmbEncodeCompactType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeCompactType.DataMember = "dtEncodeCompactType";
            this.cmbEncodeCompactType.DataSource = this.dsTorrelioJob;
            appearance16.BackColor = System.Drawing.Color.White;
            appearance16.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeCompactType.DisplayLayout.Appearance = appearance16;
            this.cmbEncodeCompactType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn5.Width = 76;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridColumn6.Width = 240;
            ultraGridBand3.Columns.AddRange(new object[] {ultraGridColumn5,ultraGridColumn6});
            this.cmbEncodeCompactType.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.cmbEncodeCompactType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeCompactType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance17.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.Appearance = appearance17;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance18;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance19.BackColor2 = System.Drawing.SystemColors.Control;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeCompactType.DisplayLayout.GroupByBox.PromptAppearance = appearance19;
            this.cmbEncodeCompactType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeCompactType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveCellAppearance = appearance20;
            appearance21.BackColor = System.Drawing.SystemColors.Highlight;
            appearance21.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeCompactType.DisplayLayout.Override.ActiveRowAppearance = appearance21;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeCompactType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance22.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.CardAreaAppearance = appearance22;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            appearance23.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellAppearance = appearance23;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbEncodeCompactType.DisplayLayout.Override.CellPadding = 0;
            appearance24.BackColor = System.Drawing.SystemColors.Control;
            appearance24.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance24.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeCompactType.DisplayLayout.Override.GroupByRowAppearance = appearance24;
            appearance25.TextHAlignAsString = "Left";
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderAppearance = appearance25;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeCompactType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowAppearance = appearance26;
            this.cmbEncodeCompactType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeCompactType.DisplayLayout.Override.TemplateAddRowAppearance = appearance27;
            this.cmbEncodeCompactType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeCompactType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeCompactType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeCompactType.DisplayMember = "name";
            this.cmbEncodeCompactType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEncodeCompactType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeCompactType.Location = new System.Drawing.Point(214, 38);
            this.cmbEncodeCompactType.Name = "cmbEncodeCompactType";
            this.cmbEncodeCompactType.Size = new System.Drawing.Size(259, 22);
            this.cmbEncodeCompactType.TabIndex = 71;
            ultraToolTipInfo46.ToolTipText = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            ultraToolTipInfo46.ToolTipTextFormatted = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            this.toolTipManager.SetUltraToolTip(this.cmbEncodeCompactType, ultraToolTipInfo46);
            this.cmbEncodeCompactType.ValueMember = "id";
            this.cmbEncodeCompactType.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //label1
            //-
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 13);
            this.label1.TabIndex = 70;
            this.label1.Text = "Codificação da compactação:";
            ultraToolTipInfo47.ToolTipText = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            ultraToolTipInfo47.ToolTipTextFormatted = "Codificação usada para compactar o texto que será salvo no banco de dados.";
            this.toolTipManager.SetUltraToolTip(this.label1, ultraToolTipInfo47);
            //-
            //txtEventsJobKey
            //-
            appearance28.BackColor = System.Drawing.Color.White;
            this.txtEventsJobKey.Appearance = appearance28;
            this.txtEventsJobKey.BackColor = System.Drawing.Color.White;
            this.txtEventsJobKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtEventsJobKey.Location = new System.Drawing.Point(214, 114);
            this.txtEventsJobKey.MaxLength = 60;
            this.txtEventsJobKey.Name = "txtEventsJobKey";
            this.txtEventsJobKey.Size = new System.Drawing.Size(259, 21);
            this.txtEventsJobKey.TabIndex = 68;
            this.txtEventsJobKey.Visible = false;
            this.txtEventsJobKey.BeforeExitEditMode += new Infragistics.Win.BeforeExitEditModeEventHandler(this.ValueChangedJobKeyEvents);
            //-
            //lblEventsJobKey
            //-
            this.lblEventsJobKey.AutoSize = true;
            this.lblEventsJobKey.Location = new System.Drawing.Point(10, 118);
            this.lblEventsJobKey.Name = "lblEventsJobKey";
            this.lblEventsJobKey.Size = new System.Drawing.Size(203, 14);
            this.lblEventsJobKey.TabIndex = 69;
            this.lblEventsJobKey.Text = "Chave do Job (exclusiva para eventos):";
            this.lblEventsJobKey.Visible = false;
            //-
            //txtFileFinalTag
            //-
            appearance29.BackColor = System.Drawing.Color.White;
            this.txtFileFinalTag.Appearance = appearance29;
            this.txtFileFinalTag.BackColor = System.Drawing.Color.White;
            this.txtFileFinalTag.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFileFinalTag.Location = new System.Drawing.Point(214, 89);
            this.txtFileFinalTag.Name = "txtFileFinalTag";
            this.txtFileFinalTag.Size = new System.Drawing.Size(259, 21);
            this.txtFileFinalTag.TabIndex = 64;
            this.txtFileFinalTag.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //chkGenerateErrorIntegration
            //-
            this.chkGenerateErrorIntegration.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGenerateErrorIntegration.Location = new System.Drawing.Point(10, 148);
            this.chkGenerateErrorIntegration.Name = "chkGenerateErrorIntegration";
            this.chkGenerateErrorIntegration.Size = new System.Drawing.Size(247, 20);
            this.chkGenerateErrorIntegration.TabIndex = 62;
            this.chkGenerateErrorIntegration.Text = "Gerar integração de erros de conversão";
            this.chkGenerateErrorIntegration.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //lblJobKey
            //-
            this.lblJobKey.AutoSize = true;
            this.lblJobKey.Location = new System.Drawing.Point(10, 68);
            this.lblJobKey.Name = "lblJobKey";
            this.lblJobKey.Size = new System.Drawing.Size(77, 14);
            this.lblJobKey.TabIndex = 65;
            this.lblJobKey.Text = "Chave do Job:";
            //-
            //txtJobKey
            //-
            appearance30.BackColor = System.Drawing.Color.White;
            this.txtJobKey.Appearance = appearance30;
            this.txtJobKey.BackColor = System.Drawing.Color.White;
            this.txtJobKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobKey.Location = new System.Drawing.Point(214, 64);
            this.txtJobKey.MaxLength = 60;
            this.txtJobKey.Name = "txtJobKey";
            this.txtJobKey.Size = new System.Drawing.Size(259, 21);
            this.txtJobKey.TabIndex = 63;
            this.txtJobKey.BeforeExitEditMode += new Infragistics.Win.BeforeExitEditModeEventHandler(this.ValueChangedJobKey);
            //-
            //chkValidateDocuments
            //-
            this.chkValidateDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkValidateDocuments.Location = new System.Drawing.Point(10, 171);
            this.chkValidateDocuments.Name = "chkValidateDocuments";
            this.chkValidateDocuments.Size = new System.Drawing.Size(228, 20);
            this.chkValidateDocuments.TabIndex = 61;
            this.chkValidateDocuments.Text = "Validar conversão do documento TXT";
            this.chkValidateDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //ultraLabel23
            //-
            this.ultraLabel23.AutoSize = true;
            this.ultraLabel23.Location = new System.Drawing.Point(10, 94);
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Size = new System.Drawing.Size(155, 14);
            this.ultraLabel23.TabIndex = 66;
            this.ultraLabel23.Text = "Tag de finalização de arquivo:";
            //-
            //ultraLabel16
            //-
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(10, 16);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(183, 14);
            this.ultraLabel16.TabIndex = 67;
            this.ultraLabel16.Text = "Codificação de leitura dos arquivos:";
            //-
            //cmbEncodeType
            //-
            appearance31.BackColor = System.Drawing.Color.White;
            this.cmbEncodeType.Appearance = appearance31;
            this.cmbEncodeType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeType.DataMember = "dtEncodeType";
            this.cmbEncodeType.DataSource = this.dsTorrelioJob;
            appearance32.BackColor = System.Drawing.Color.White;
            appearance32.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeType.DisplayLayout.Appearance = appearance32;
            this.cmbEncodeType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn7.Header.VisiblePosition = 0;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn7.Width = 76;
            ultraGridColumn8.Header.VisiblePosition = 1;
            ultraGridColumn8.Width = 240;
            ultraGridBand4.Columns.AddRange(new object[] {ultraGridColumn7,ultraGridColumn8});
            this.cmbEncodeType.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.cmbEncodeType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance33.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance33.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance33.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.GroupByBox.Appearance = appearance33;
            appearance34.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance34;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance35.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance35.BackColor2 = System.Drawing.SystemColors.Control;
            appearance35.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance35.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.PromptAppearance = appearance35;
            this.cmbEncodeType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance36.BackColor = System.Drawing.SystemColors.Window;
            appearance36.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveCellAppearance = appearance36;
            appearance37.BackColor = System.Drawing.SystemColors.Highlight;
            appearance37.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveRowAppearance = appearance37;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance38.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.CardAreaAppearance = appearance38;
            appearance39.BorderColor = System.Drawing.Color.Silver;
            appearance39.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeType.DisplayLayout.Override.CellAppearance = appearance39;
            this.cmbEncodeType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbEncodeType.DisplayLayout.Override.CellPadding = 0;
            appearance40.BackColor = System.Drawing.SystemColors.Control;
            appearance40.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance40.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance40.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance40.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.GroupByRowAppearance = appearance40;
            appearance41.TextHAlignAsString = "Left";
            this.cmbEncodeType.DisplayLayout.Override.HeaderAppearance = appearance41;
            this.cmbEncodeType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance42.BackColor = System.Drawing.SystemColors.Window;
            appearance42.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeType.DisplayLayout.Override.RowAppearance = appearance42;
            this.cmbEncodeType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance43.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeType.DisplayLayout.Override.TemplateAddRowAppearance = appearance43;
            this.cmbEncodeType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeType.DisplayMember = "name";
            this.cmbEncodeType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEncodeType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeType.Location = new System.Drawing.Point(214, 12);
            this.cmbEncodeType.Name = "cmbEncodeType";
            this.cmbEncodeType.Size = new System.Drawing.Size(259, 22);
            this.cmbEncodeType.TabIndex = 60;
            this.cmbEncodeType.ValueMember = "id";
            this.cmbEncodeType.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //ultraTabPageControl11
            //-
            this.ultraTabPageControl11.Controls.Add(this.panel9);
            this.ultraTabPageControl11.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl11.Name = "ultraTabPageControl11";
            this.ultraTabPageControl11.Size = new System.Drawing.Size(585, 253);
            //-
            //panel9
            //-
            this.panel9.AutoScroll = true;
            this.panel9.Controls.Add(this.txtLotSizeEvents);
            this.panel9.Controls.Add(this.ultraLabel29);
            this.panel9.Controls.Add(this.txtTimeoutEvents);
            this.panel9.Controls.Add(this.txtFileSizeEvents);
            this.panel9.Controls.Add(this.ultraLabel30);
            this.panel9.Controls.Add(this.ultraLabel28);
            this.panel9.Dock = DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(585, 253);
            this.panel9.TabIndex = 75;
            //-
            //txtLotSizeEvents
            //-
            this.txtLotSizeEvents.AlwaysInEditMode = true;
            appearance46.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.txtLotSizeEvents.Appearance = appearance46;
            this.txtLotSizeEvents.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.txtLotSizeEvents.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLotSizeEvents.Location = new System.Drawing.Point(172, 11);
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
            //-
            //ultraLabel29
            //-
            this.ultraLabel29.AutoSize = true;
            this.ultraLabel29.Location = new System.Drawing.Point(10, 42);
            this.ultraLabel29.Name = "ultraLabel29";
            this.ultraLabel29.Size = new System.Drawing.Size(157, 14);
            this.ultraLabel29.TabIndex = 73;
            this.ultraLabel29.Text = "Tamanho do arquivo (KBytes):";
            //-
            //txtTimeoutEvents
            //-
            appearance47.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.txtTimeoutEvents.Appearance = appearance47;
            this.txtTimeoutEvents.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.txtTimeoutEvents.Location = new System.Drawing.Point(172, 65);
            this.txtTimeoutEvents.MaskInput = "nnnn";
            this.txtTimeoutEvents.MaxValue = 3600;
            this.txtTimeoutEvents.MinValue = 1;
            this.txtTimeoutEvents.Name = "txtTimeoutEvents";
            this.txtTimeoutEvents.PromptChar = ' ';
            this.txtTimeoutEvents.Size = new System.Drawing.Size(72, 21);
            this.txtTimeoutEvents.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.txtTimeoutEvents.TabIndex = 71;
            this.txtTimeoutEvents.Value = 30;
            this.txtTimeoutEvents.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtTimeoutEvents.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            //-
            //txtFileSizeEvents
            //-
            this.txtFileSizeEvents.AlwaysInEditMode = true;
            appearance48.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.txtFileSizeEvents.Appearance = appearance48;
            this.txtFileSizeEvents.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.txtFileSizeEvents.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFileSizeEvents.Location = new System.Drawing.Point(172, 38);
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
            //-
            //ultraLabel30
            //-
            this.ultraLabel30.AutoSize = true;
            this.ultraLabel30.Location = new System.Drawing.Point(10, 15);
            this.ultraLabel30.Name = "ultraLabel30";
            this.ultraLabel30.Size = new System.Drawing.Size(165, 14);
            this.ultraLabel30.TabIndex = 72;
            this.ultraLabel30.Text = "Quantidade de eventos por lote:";
            //-
            //ultraLabel28
            //-
            this.ultraLabel28.AutoSize = true;
            this.ultraLabel28.Location = new System.Drawing.Point(10, 69);
            this.ultraLabel28.Name = "ultraLabel28";
            this.ultraLabel28.Size = new System.Drawing.Size(125, 14);
            this.ultraLabel28.TabIndex = 74;
            this.ultraLabel28.Text = "Tempo de espera (seg):";
            //-
            //ultraTabPageControl12
            //-
            this.ultraTabPageControl12.Controls.Add(this.panel10);
            this.ultraTabPageControl12.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl12.Name = "ultraTabPageControl12";
            this.ultraTabPageControl12.Size = new System.Drawing.Size(585, 253);
            //-
            //panel10
            //-
            this.panel10.AutoScroll = true;
            this.panel10.Controls.Add(this.chkUseADe);
            this.panel10.Controls.Add(this.grpContingencyADe);
            this.panel10.Controls.Add(this.chkIntegrateADe);
            this.panel10.Controls.Add(this.lblADeToken);
            this.panel10.Controls.Add(this.txtADeToken);
            this.panel10.Dock = DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(0, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(585, 253);
            this.panel10.TabIndex = 81;
            //-
            //chkUseADe
            //-
            appearance49.BackColor = System.Drawing.Color.Transparent;
            this.chkUseADe.Appearance = appearance49;
            this.chkUseADe.BackColor = System.Drawing.Color.Transparent;
            this.chkUseADe.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkUseADe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseADe.Location = new System.Drawing.Point(9, 11);
            this.chkUseADe.Name = "chkUseADe";
            this.chkUseADe.Size = new System.Drawing.Size(511, 20);
            this.chkUseADe.TabIndex = 76;
            this.chkUseADe.Text = "Utilizar o auditor de documentos eletrônicos";
            this.chkUseADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //grpContingencyADe
            //-
            appearance50.BackColor = System.Drawing.Color.Transparent;
            this.grpContingencyADe.Appearance = appearance50;
            this.grpContingencyADe.Controls.Add(this.rbIgnoreADe);
            this.grpContingencyADe.Controls.Add(this.rbRejectDocuments);
            this.grpContingencyADe.Controls.Add(this.rbWaitADe);
            this.grpContingencyADe.Location = new System.Drawing.Point(9, 104);
            this.grpContingencyADe.Name = "grpContingencyADe";
            this.grpContingencyADe.Size = new System.Drawing.Size(559, 95);
            this.grpContingencyADe.TabIndex = 80;
            this.grpContingencyADe.Text = "Contingência AD-e";
            //-
            //rbIgnoreADe
            //-
            this.rbIgnoreADe.AutoSize = true;
            this.rbIgnoreADe.Location = new System.Drawing.Point(14, 68);
            this.rbIgnoreADe.Name = "rbIgnoreADe";
            this.rbIgnoreADe.Size = new System.Drawing.Size(237, 17);
            this.rbIgnoreADe.TabIndex = 74;
            this.rbIgnoreADe.Text = "Realizar o envio para a SEFAZ sem o auditor";
            this.rbIgnoreADe.UseVisualStyleBackColor = true;
            this.rbIgnoreADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //rbRejectDocuments
            //-
            this.rbRejectDocuments.AutoSize = true;
            this.rbRejectDocuments.Location = new System.Drawing.Point(14, 45);
            this.rbRejectDocuments.Name = "rbRejectDocuments";
            this.rbRejectDocuments.Size = new System.Drawing.Size(136, 17);
            this.rbRejectDocuments.TabIndex = 73;
            this.rbRejectDocuments.Text = "Rejeitar os documentos";
            this.rbRejectDocuments.UseVisualStyleBackColor = true;
            this.rbRejectDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //rbWaitADe
            //-
            this.rbWaitADe.AutoSize = true;
            this.rbWaitADe.Checked = true;
            this.rbWaitADe.Location = new System.Drawing.Point(14, 22);
            this.rbWaitADe.Name = "rbWaitADe";
            this.rbWaitADe.Size = new System.Drawing.Size(338, 17);
            this.rbWaitADe.TabIndex = 72;
            this.rbWaitADe.TabStop = true;
            this.rbWaitADe.Text = "Aguardar até que a comunicação com o auditor seja restabelecida";
            this.rbWaitADe.UseVisualStyleBackColor = true;
            this.rbWaitADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //chkIntegrateADe
            //-
            appearance51.BackColor = System.Drawing.Color.Transparent;
            this.chkIntegrateADe.Appearance = appearance51;
            this.chkIntegrateADe.BackColor = System.Drawing.Color.Transparent;
            this.chkIntegrateADe.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkIntegrateADe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateADe.Location = new System.Drawing.Point(9, 37);
            this.chkIntegrateADe.Name = "chkIntegrateADe";
            this.chkIntegrateADe.Size = new System.Drawing.Size(511, 20);
            this.chkIntegrateADe.TabIndex = 77;
            this.chkIntegrateADe.Text = "Gerar integração de rejeições AD-e";
            this.chkIntegrateADe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //lblADeToken
            //-
            appearance52.BackColor = System.Drawing.Color.Transparent;
            this.lblADeToken.Appearance = appearance52;
            this.lblADeToken.AutoSize = true;
            this.lblADeToken.Location = new System.Drawing.Point(9, 71);
            this.lblADeToken.Name = "lblADeToken";
            this.lblADeToken.Size = new System.Drawing.Size(93, 14);
            this.lblADeToken.TabIndex = 79;
            this.lblADeToken.Text = "Token de acesso:";
            //-
            //txtADeToken
            //-
            appearance54.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.txtADeToken.Appearance = appearance54;
            this.txtADeToken.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.txtADeToken.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtADeToken.Location = new System.Drawing.Point(108, 67);
            this.txtADeToken.MaxLength = 30;
            this.txtADeToken.Name = "txtADeToken";
            this.txtADeToken.Size = new System.Drawing.Size(343, 21);
            this.txtADeToken.TabIndex = 78;
            this.txtADeToken.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            //-
            //ultraTabPageControl13
            //-
            this.ultraTabPageControl13.Controls.Add(this.panel11);
            this.ultraTabPageControl13.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl13.Name = "ultraTabPageControl13";
            this.ultraTabPageControl13.Size = new System.Drawing.Size(585, 253);
            //-
            //panel11
            //-
            this.panel11.AutoScroll = true;
            this.panel11.Controls.Add(this.chkIntegrateCancEventsAsCanc);
        }
    }
}
