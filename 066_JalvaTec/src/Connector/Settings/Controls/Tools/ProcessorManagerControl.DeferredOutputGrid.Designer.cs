using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl
    {
        private void InitializeComponentPart9()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbDeferredProcess", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn53 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JOBID");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn54 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JOBNAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn55 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Envio");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn56 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AutCold");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn59 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Forms");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn60 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ImpressionControl");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn69 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Retorno da recepção");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn71 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Recepção");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn84 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CancCold", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn85 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Cancelamento");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn86 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Inutilização");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn87 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Canc-Inut");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn98 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ColdUpdateVoided");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn99 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ColdUpdateReplaced");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn100 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Canc-Inut CTe");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn139 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Cold - Relacionamento");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn141 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("B2B");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn142 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Doc. original");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn144 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Ajuste");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn145 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DocOriginalEvento");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn146 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Evento");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn148 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LoteDeEvento");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn149 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ColdSendEvent");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn150 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("B2BEvento");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn151 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("B2BDirectory");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn152 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("B2BEventoDirectory");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            this.txtCountColdCancDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdCancDef.Location = new System.Drawing.Point(145, 151);
            this.txtCountColdCancDef.MinValue = 1;
            this.txtCountColdCancDef.Name = "txtCountColdCancDef";
            this.txtCountColdCancDef.PromptChar = ' ';
            this.txtCountColdCancDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdCancDef.TabIndex = 13;
            this.txtCountColdCancDef.Value = 1;
            this.txtCountColdCancDef.Visible = false;
            this.txtCountColdCancDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            this.lbOfColdAutDef.AutoSize = true;
            this.lbOfColdAutDef.Location = new System.Drawing.Point(191, 133);
            this.lbOfColdAutDef.Name = "lbOfColdAutDef";
            this.lbOfColdAutDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdAutDef.TabIndex = 23;
            this.lbOfColdAutDef.Text = "de XX";
            this.lbOfColdAutDef.Visible = false;
            this.txtCountColdAutDef.AlwaysInEditMode = true;
            this.txtCountColdAutDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdAutDef.Location = new System.Drawing.Point(145, 129);
            this.txtCountColdAutDef.MinValue = 1;
            this.txtCountColdAutDef.Name = "txtCountColdAutDef";
            this.txtCountColdAutDef.PromptChar = ' ';
            this.txtCountColdAutDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdAutDef.TabIndex = 11;
            this.txtCountColdAutDef.Value = 1;
            this.txtCountColdAutDef.Visible = false;
            this.txtCountColdAutDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            this.lbOfSendDef.AutoSize = true;
            this.lbOfSendDef.Location = new System.Drawing.Point(191, 23);
            this.lbOfSendDef.Name = "lbOfSendDef";
            this.lbOfSendDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfSendDef.TabIndex = 21;
            this.lbOfSendDef.Text = "de XX";
            this.lbOfSendDef.Visible = false;
            this.txtCountSendDef.AlwaysInEditMode = true;
            this.txtCountSendDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountSendDef.Location = new System.Drawing.Point(145, 19);
            this.txtCountSendDef.MinValue = 1;
            this.txtCountSendDef.Name = "txtCountSendDef";
            this.txtCountSendDef.PromptChar = ' ';
            this.txtCountSendDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountSendDef.TabIndex = 1;
            this.txtCountSendDef.Value = 1;
            this.txtCountSendDef.Visible = false;
            this.txtCountSendDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            this.btnCancelDefer.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnCancelDefer.Enabled = false;
            this.btnCancelDefer.Location = new System.Drawing.Point(9, 228);
            this.btnCancelDefer.Name = "btnCancelDefer";
            this.btnCancelDefer.Size = new System.Drawing.Size(171, 35);
            this.btnCancelDefer.TabIndex = 44;
            this.btnCancelDefer.Text = "Colocar processos marcados em processamento";
            this.btnCancelDefer.Click += new System.EventHandler(this.btnCancelDefer_Click);
            this.chkRecDef.Enabled = false;
            this.chkRecDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRecDef.Location = new System.Drawing.Point(241, 86);
            this.chkRecDef.Name = "chkRecDef";
            this.chkRecDef.Size = new System.Drawing.Size(162, 20);
            this.chkRecDef.TabIndex = 24;
            this.chkRecDef.Text = "Recepção";
            this.chkRecDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            this.chkColdCancDef.Enabled = false;
            this.chkColdCancDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdCancDef.Location = new System.Drawing.Point(9, 152);
            this.chkColdCancDef.Name = "chkColdCancDef";
            this.chkColdCancDef.Size = new System.Drawing.Size(130, 20);
            this.chkColdCancDef.TabIndex = 12;
            this.chkColdCancDef.Text = "Cold - Cancelamento";
            this.chkColdCancDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            this.chkFormsDef.Enabled = false;
            this.chkFormsDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkFormsDef.Location = new System.Drawing.Point(241, 42);
            this.chkFormsDef.Name = "chkFormsDef";
            this.chkFormsDef.Size = new System.Drawing.Size(162, 20);
            this.chkFormsDef.TabIndex = 20;
            this.chkFormsDef.Text = "Forms";
            this.chkFormsDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            this.chkColdAutDef.Enabled = false;
            this.chkColdAutDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdAutDef.Location = new System.Drawing.Point(9, 130);
            this.chkColdAutDef.Name = "chkColdAutDef";
            this.chkColdAutDef.Size = new System.Drawing.Size(130, 20);
            this.chkColdAutDef.TabIndex = 10;
            this.chkColdAutDef.Text = "Cold - Autorização";
            this.chkColdAutDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            this.chkImprControlDef.Enabled = false;
            this.chkImprControlDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkImprControlDef.Location = new System.Drawing.Point(241, 64);
            this.chkImprControlDef.Name = "chkImprControlDef";
            this.chkImprControlDef.Size = new System.Drawing.Size(158, 20);
            this.chkImprControlDef.TabIndex = 22;
            this.chkImprControlDef.Text = "Confirmação de impressão";
            this.chkImprControlDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            this.chkRetRecDef.Enabled = false;
            this.chkRetRecDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRetRecDef.Location = new System.Drawing.Point(241, 108);
            this.chkRetRecDef.Name = "chkRetRecDef";
            this.chkRetRecDef.Size = new System.Drawing.Size(162, 20);
            this.chkRetRecDef.TabIndex = 26;
            this.chkRetRecDef.Text = "Retorno da recepção";
            this.chkRetRecDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            this.chkSendDef.Enabled = false;
            this.chkSendDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendDef.Location = new System.Drawing.Point(9, 20);
            this.chkSendDef.Name = "chkSendDef";
            this.chkSendDef.Size = new System.Drawing.Size(130, 20);
            this.chkSendDef.TabIndex = 0;
            this.chkSendDef.Text = "Envio";
            this.chkSendDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            this.gridDeferredProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDeferredProcess.DataMember = "tbDeferredProcess";
            this.gridDeferredProcess.DataSource = this.dsDeferredProcess;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridDeferredProcess.DisplayLayout.Appearance = appearance1;
            appearance2.TextHAlignAsString = "Right";
            ultraGridColumn53.CellAppearance = appearance2;
            ultraGridColumn53.Header.VisiblePosition = 0;
            ultraGridColumn54.Header.VisiblePosition = 1;
            ultraGridColumn54.Width = 167;
            appearance3.TextHAlignAsString = "Right";
            ultraGridColumn55.CellAppearance = appearance3;
            ultraGridColumn55.Header.VisiblePosition = 3;
            ultraGridColumn55.Width = 42;
            appearance4.TextHAlignAsString = "Right";
            ultraGridColumn56.CellAppearance = appearance4;
            ultraGridColumn56.Header.VisiblePosition = 8;
            ultraGridColumn56.Width = 103;
            appearance5.TextHAlignAsString = "Right";
            ultraGridColumn59.CellAppearance = appearance5;
            ultraGridColumn59.Header.VisiblePosition = 13;
            ultraGridColumn59.Width = 53;
            appearance6.TextHAlignAsString = "Right";
            ultraGridColumn60.CellAppearance = appearance6;
            ultraGridColumn60.Header.VisiblePosition = 14;
            ultraGridColumn60.Width = 151;
            appearance7.TextHAlignAsString = "Right";
            ultraGridColumn69.CellAppearance = appearance7;
            ultraGridColumn69.Header.VisiblePosition = 15;
            ultraGridColumn69.Width = 123;
            appearance8.TextHAlignAsString = "Right";
            ultraGridColumn71.CellAppearance = appearance8;
            ultraGridColumn71.Header.VisiblePosition = 16;
            ultraGridColumn71.Width = 67;
            appearance9.TextHAlignAsString = "Right";
            ultraGridColumn84.CellAppearance = appearance9;
            ultraGridColumn84.Header.VisiblePosition = 9;
            ultraGridColumn84.Width = 120;
            appearance10.TextHAlignAsString = "Right";
            ultraGridColumn85.CellAppearance = appearance10;
            ultraGridColumn85.Header.VisiblePosition = 4;
            ultraGridColumn85.Width = 90;
            appearance11.TextHAlignAsString = "Right";
            ultraGridColumn86.CellAppearance = appearance11;
            ultraGridColumn86.Header.VisiblePosition = 5;
            ultraGridColumn86.Width = 74;
            appearance12.TextHAlignAsString = "Right";
            ultraGridColumn87.CellAppearance = appearance12;
            ultraGridColumn87.Header.VisiblePosition = 6;
            ultraGridColumn87.Width = 93;
            appearance13.TextHAlignAsString = "Right";
            ultraGridColumn98.CellAppearance = appearance13;
            ultraGridColumn98.Header.VisiblePosition = 10;
            ultraGridColumn98.Width = 101;
            appearance14.TextHAlignAsString = "Right";
            ultraGridColumn99.CellAppearance = appearance14;
            ultraGridColumn99.Header.VisiblePosition = 11;
            ultraGridColumn99.Width = 107;
            appearance15.TextHAlignAsString = "Right";
            ultraGridColumn100.CellAppearance = appearance15;
            ultraGridColumn100.Header.VisiblePosition = 7;
            ultraGridColumn100.Width = 86;
            appearance16.TextHAlignAsString = "Right";
            ultraGridColumn139.CellAppearance = appearance16;
            ultraGridColumn139.Header.VisiblePosition = 12;
            ultraGridColumn139.Width = 128;
            appearance17.TextHAlignAsString = "Right";
            ultraGridColumn141.CellAppearance = appearance17;
            ultraGridColumn141.Header.VisiblePosition = 17;
            ultraGridColumn141.Width = 61;
            appearance18.TextHAlignAsString = "Right";
            ultraGridColumn142.CellAppearance = appearance18;
            ultraGridColumn142.Header.VisiblePosition = 2;
            ultraGridColumn142.Width = 83;
            appearance19.TextHAlignAsString = "Right";
            ultraGridColumn144.CellAppearance = appearance19;
            ultraGridColumn144.Header.VisiblePosition = 18;
            appearance20.TextHAlignAsString = "Right";
            ultraGridColumn145.CellAppearance = appearance20;
            ultraGridColumn145.Header.VisiblePosition = 19;
            ultraGridColumn146.Header.VisiblePosition = 20;
            appearance21.TextHAlignAsString = "Right";
            ultraGridColumn148.CellAppearance = appearance21;
            ultraGridColumn148.Header.VisiblePosition = 21;
            appearance22.TextHAlignAsString = "Right";
            ultraGridColumn149.CellAppearance = appearance22;
            ultraGridColumn149.Header.VisiblePosition = 22;
            appearance23.TextHAlignAsString = "Right";
            ultraGridColumn150.CellAppearance = appearance23;
            ultraGridColumn150.Header.VisiblePosition = 23;
            ultraGridColumn151.Header.VisiblePosition = 24;
            ultraGridColumn152.Header.VisiblePosition = 25;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn53,
            ultraGridColumn54,
            ultraGridColumn55,
            ultraGridColumn56,
            ultraGridColumn59,
            ultraGridColumn60,
            ultraGridColumn69,
            ultraGridColumn71,
            ultraGridColumn84,
            ultraGridColumn85,
            ultraGridColumn86,
            ultraGridColumn87,
            ultraGridColumn98,
            ultraGridColumn99,
            ultraGridColumn100,
            ultraGridColumn139,
            ultraGridColumn141,
            ultraGridColumn142,
            ultraGridColumn144,
            ultraGridColumn145,
            ultraGridColumn146,
            ultraGridColumn148,
            ultraGridColumn149,
            ultraGridColumn150,
            ultraGridColumn151,
            ultraGridColumn152});
            ultraGridBand1.SummaryFooterCaption = "Totais";
            this.gridDeferredProcess.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridDeferredProcess.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridDeferredProcess.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance24.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance24.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance24.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDeferredProcess.DisplayLayout.GroupByBox.Appearance = appearance24;
            appearance25.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridDeferredProcess.DisplayLayout.GroupByBox.BandLabelAppearance = appearance25;
            this.gridDeferredProcess.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridDeferredProcess.DisplayLayout.GroupByBox.Hidden = true;
            appearance26.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance26.BackColor2 = System.Drawing.SystemColors.Control;
            appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance26.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridDeferredProcess.DisplayLayout.GroupByBox.PromptAppearance = appearance26;
            this.gridDeferredProcess.DisplayLayout.MaxColScrollRegions = 1;
            this.gridDeferredProcess.DisplayLayout.MaxRowScrollRegions = 1;
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            appearance27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDeferredProcess.DisplayLayout.Override.ActiveCellAppearance = appearance27;
            this.gridDeferredProcess.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gridDeferredProcess.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridDeferredProcess.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridDeferredProcess.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridDeferredProcess.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridDeferredProcess.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridDeferredProcess.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridDeferredProcess.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridDeferredProcess.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridDeferredProcess.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridDeferredProcess.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridDeferredProcess.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridDeferredProcess.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridDeferredProcess.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridDeferredProcess.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.gridDeferredProcess.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridDeferredProcess.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            this.gridDeferredProcess.DisplayLayout.Override.CardAreaAppearance = appearance28;
            appearance29.BorderColor = System.Drawing.Color.Silver;
            appearance29.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridDeferredProcess.DisplayLayout.Override.CellAppearance = appearance29;
            this.gridDeferredProcess.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridDeferredProcess.DisplayLayout.Override.CellPadding = 0;
            appearance30.BackColor = System.Drawing.SystemColors.Control;
            appearance30.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance30.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance30.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance30.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDeferredProcess.DisplayLayout.Override.GroupByRowAppearance = appearance30;
            appearance31.TextHAlignAsString = "Left";
            this.gridDeferredProcess.DisplayLayout.Override.HeaderAppearance = appearance31;
            this.gridDeferredProcess.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridDeferredProcess.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            appearance32.BorderColor = System.Drawing.Color.Silver;
            this.gridDeferredProcess.DisplayLayout.Override.RowAppearance = appearance32;
            this.gridDeferredProcess.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridDeferredProcess.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridDeferredProcess.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridDeferredProcess.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridDeferredProcess.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridDeferredProcess.DisplayLayout.Override.SummaryDisplayArea = Infragistics.Win.UltraWinGrid.SummaryDisplayAreas.BottomFixed;
            this.gridDeferredProcess.DisplayLayout.Override.SummaryFooterCaptionVisible = Infragistics.Win.DefaultableBoolean.True;
            appearance33.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridDeferredProcess.DisplayLayout.Override.TemplateAddRowAppearance = appearance33;
            this.gridDeferredProcess.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridDeferredProcess.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridDeferredProcess.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridDeferredProcess.Location = new System.Drawing.Point(-2, 32);
            this.gridDeferredProcess.Name = "gridDeferredProcess";
            this.gridDeferredProcess.Size = new System.Drawing.Size(1248, 398);
            this.gridDeferredProcess.TabIndex = 0;
            this.gridDeferredProcess.Text = "ultraGrid1";
            this.gridDeferredProcess.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridDeferredProcess_AfterSelectChange);
            this.gridDeferredProcess.Click += new System.EventHandler(this.gridDeferredProcess_Click);
            // 
            // dsDeferredProcess
            // 
            this.dsDeferredProcess.DataSetName = "dsDeferredProcess";
            this.dsDeferredProcess.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable2});
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn13,
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn19,
            this.dataColumn20,
            this.dataColumn21,
            this.dataColumn23,
            this.dataColumn24,
            this.dataColumn28,
            this.dataColumn31,
            this.dataColumn32,
            this.dataColumn34,
            this.dataColumn42,
            this.dataColumn44,
            this.dataColumn25,
            this.dataColumn115,
            this.dataColumn122,
            this.dataColumn123,
            this.dataColumn124,
            this.dataColumn125,
            this.dataColumn126,
            this.dataColumn143,
            this.dataColumn144});
            this.dataTable2.TableName = "tbDeferredProcess";
            // 
            // dataColumn13
            // 
            this.dataColumn13.Caption = "Id";
            this.dataColumn13.ColumnName = "JOBID";
            this.dataColumn13.DataType = typeof(int);
            // 
            // dataColumn14
            // 
            this.dataColumn14.Caption = "Job";
            this.dataColumn14.ColumnName = "JOBNAME";
            // 
            // dataColumn15
            // 
            this.dataColumn15.Caption = "Envio";
            this.dataColumn15.ColumnName = "Envio";
            this.dataColumn15.DataType = typeof(int);
            // 
            // dataColumn16
            // 
            this.dataColumn16.Caption = "Cold - Autorização";
            this.dataColumn16.ColumnName = "AutCold";
            this.dataColumn16.DataType = typeof(int);
            // 
            // dataColumn17
            // 
            this.dataColumn17.ColumnName = "Forms";
            this.dataColumn17.DataType = typeof(int);
            // 
            // dataColumn18
            // 
            this.dataColumn18.Caption = "Confirmação de impressão";
            this.dataColumn18.ColumnName = "ImpressionControl";
            this.dataColumn18.DataType = typeof(int);
            // 
            // dataColumn19
            // 
            this.dataColumn19.ColumnName = "Retorno da recepção";
            this.dataColumn19.DataType = typeof(int);
            // 
            // dataColumn20
            // 
            this.dataColumn20.ColumnName = "Recepção";
            this.dataColumn20.DataType = typeof(int);
            // 
            // dataColumn21
            // 
            this.dataColumn21.Caption = "Cold - Cancelamento";
            this.dataColumn21.ColumnName = "CancCold";
            this.dataColumn21.DataType = typeof(int);
            // 
            // dataColumn23
            // 
            this.dataColumn23.ColumnName = "Cancelamento";
            this.dataColumn23.DataType = typeof(int);
            // 
            // dataColumn24
            // 
            this.dataColumn24.ColumnName = "Inutilização";
            this.dataColumn24.DataType = typeof(int);
            // 
            // dataColumn28
            // 
            this.dataColumn28.Caption = "Canc-Inut NFe";
            this.dataColumn28.ColumnName = "Canc-Inut";
            this.dataColumn28.DataType = typeof(int);
            // 
            // dataColumn31
            // 
            this.dataColumn31.Caption = "Cold - Anulação";
            this.dataColumn31.ColumnName = "ColdUpdateVoided";
            this.dataColumn31.DataType = typeof(int);
            // 
            // dataColumn32
            // 
            this.dataColumn32.Caption = "Cold - Substituição";
            this.dataColumn32.ColumnName = "ColdUpdateReplaced";
            this.dataColumn32.DataType = typeof(int);
            // 
            // dataColumn34
            // 
            this.dataColumn34.ColumnName = "Canc-Inut CTe";
            this.dataColumn34.DataType = typeof(int);
            // 
            // dataColumn42
            // 
            this.dataColumn42.ColumnName = "Cold - Relacionamento";
            this.dataColumn42.DataType = typeof(int);
            // 
            // dataColumn44
            // 
            this.dataColumn44.ColumnName = "B2B";
            this.dataColumn44.DataType = typeof(int);
            // 
            // dataColumn25
            // 
            this.dataColumn25.ColumnName = "Doc. original";
            this.dataColumn25.DataType = typeof(int);
            // 
            // dataColumn115
            // 
            this.dataColumn115.ColumnName = "Ajuste";
            this.dataColumn115.DataType = typeof(int);
            // 
            // dataColumn122
            // 
            this.dataColumn122.Caption = "Doc. Original Evento";
            this.dataColumn122.ColumnName = "DocOriginalEvento";
            this.dataColumn122.DataType = typeof(int);
            // 
            // dataColumn123
            // 
            this.dataColumn123.Caption = "Evento";
            this.dataColumn123.ColumnName = "Evento";
            this.dataColumn123.DataType = typeof(int);
            // 
            // dataColumn124
            // 
            this.dataColumn124.Caption = "Lote de Evento";
            this.dataColumn124.ColumnName = "LoteDeEvento";
            this.dataColumn124.DataType = typeof(int);
            // 
            // dataColumn125
            // 
            this.dataColumn125.Caption = "Envio Event Cold";
            this.dataColumn125.ColumnName = "ColdSendEvent";
            this.dataColumn125.DataType = typeof(int);
            // 
            // dataColumn126
            // 
            this.dataColumn126.Caption = "B2B Evento";
            this.dataColumn126.ColumnName = "B2BEvento";
            this.dataColumn126.DataType = typeof(int);
            // 
            // dataColumn143
            // 
            this.dataColumn143.Caption = "B2B Diretório";
            this.dataColumn143.ColumnName = "B2BDirectory";
            this.dataColumn143.DataType = typeof(int);
            // 
            // dataColumn144
            // 
            this.dataColumn144.Caption = "B2B Evento Diretório";
            this.dataColumn144.ColumnName = "B2BEventoDirectory";
            this.dataColumn144.DataType = typeof(int);
            // 
            // btnRefreshDeferredProcess
            // 
            this.btnRefreshDeferredProcess.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnRefreshDeferredProcess.Location = new System.Drawing.Point(4, 4);
            this.btnRefreshDeferredProcess.Name = "btnRefreshDeferredProcess";
            this.btnRefreshDeferredProcess.Size = new System.Drawing.Size(94, 23);
            this.btnRefreshDeferredProcess.TabIndex = 13;
            this.btnRefreshDeferredProcess.Text = "Atualizar";
            this.btnRefreshDeferredProcess.Click += new System.EventHandler(this.btnRefreshDeferredProcess_Click);
            this.tabPendingProcessInput.Controls.Add(this.txtTimeLimitAlertEntry);
            this.tabPendingProcessInput.Controls.Add(this.ultraLabel14);
            this.tabPendingProcessInput.Controls.Add(this.ultraGroupBox9);
            this.tabPendingProcessInput.Controls.Add(this.gridPendingProcessEntry);
            this.tabPendingProcessInput.Controls.Add(this.btnRefreshPendingGridEntry);
            this.tabPendingProcessInput.Location = new System.Drawing.Point(-10000, -10000);
            this.tabPendingProcessInput.Name = "tabPendingProcessInput";
            this.tabPendingProcessInput.Size = new System.Drawing.Size(1246, 697);
            // 
            // txtTimeLimitAlertEntry
            // 
            this.txtTimeLimitAlertEntry.AlwaysInEditMode = true;
            appearance34.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtTimeLimitAlertEntry.Appearance = appearance34;
            this.txtTimeLimitAlertEntry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtTimeLimitAlertEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtTimeLimitAlertEntry.Location = new System.Drawing.Point(402, 6);
            this.txtTimeLimitAlertEntry.MaxValue = 480;
            this.txtTimeLimitAlertEntry.MinValue = 1;
            this.txtTimeLimitAlertEntry.Name = "txtTimeLimitAlertEntry";
            this.txtTimeLimitAlertEntry.PromptChar = ' ';
            this.txtTimeLimitAlertEntry.Size = new System.Drawing.Size(40, 21);
            this.txtTimeLimitAlertEntry.TabIndex = 91;
            this.txtTimeLimitAlertEntry.Value = 5;
            this.txtTimeLimitAlertEntry.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(112, 10);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(294, 14);
            this.ultraLabel14.TabIndex = 90;
            this.ultraLabel14.Text = "Tempo limite para alerta de processos parados (minutos):";
            // 
            // ultraGroupBox9
            // 
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox9.Controls.Add(this.lblOfEventIntegrationEntry);
            this.ultraGroupBox9.Controls.Add(this.txtCountEventIntegrationEntry);
            this.ultraGroupBox9.Controls.Add(this.chkEventIntegrationEntry);
            this.ultraGroupBox9.Controls.Add(this.lblOfColdSendEventEntry);
            this.ultraGroupBox9.Controls.Add(this.txtCountColdSendEventEntry);
            this.ultraGroupBox9.Controls.Add(this.chkColdSendEventEntry);
            this.ultraGroupBox9.Controls.Add(this.lblOfEventSearch);
            this.ultraGroupBox9.Controls.Add(this.txtCountEventSearch);
            this.ultraGroupBox9.Controls.Add(this.chkEventSearch);
            this.ultraGroupBox9.Controls.Add(this.lbOfIntegrateReject);
            this.ultraGroupBox9.Controls.Add(this.txtCountIntegrateReject);
            this.ultraGroupBox9.Controls.Add(this.chkIntegrateReject);
            this.ultraGroupBox9.Controls.Add(this.lbOfIntegrateCanc);
            this.ultraGroupBox9.Controls.Add(this.txtCountIntegrateCanc);
            this.ultraGroupBox9.Controls.Add(this.chkIntegrateCanc);
            this.ultraGroupBox9.Controls.Add(this.lbOfProcCancCTe);
            this.ultraGroupBox9.Controls.Add(this.txtCountProcCancCTe);
            this.ultraGroupBox9.Controls.Add(this.chkProcCancCTe);
            this.ultraGroupBox9.Controls.Add(this.lbOfProcCTe);
            this.ultraGroupBox9.Controls.Add(this.txtCountProcCTe);
            this.ultraGroupBox9.Controls.Add(this.chkProcCTe);
            this.ultraGroupBox9.Controls.Add(this.lbOfProcCancNFe);
            this.ultraGroupBox9.Controls.Add(this.txtCountProcCancNFe);
            this.ultraGroupBox9.Controls.Add(this.chkProcCancNFe);
            this.ultraGroupBox9.Controls.Add(this.lbOfIntegrateAuth);
            this.ultraGroupBox9.Controls.Add(this.txtCountIntegrateAuth);
            this.ultraGroupBox9.Controls.Add(this.lbOfColdCancEntry);
            this.ultraGroupBox9.Controls.Add(this.txtCountColdCancEntry);
            this.ultraGroupBox9.Controls.Add(this.lbOfColdAuthEntry);
            this.ultraGroupBox9.Controls.Add(this.txtCountColdAuthEntry);
            this.ultraGroupBox9.Controls.Add(this.lbOfProcNFe);
            this.ultraGroupBox9.Controls.Add(this.txtCountProcNFe);
            this.ultraGroupBox9.Controls.Add(this.btnDeferEntry);
            this.ultraGroupBox9.Controls.Add(this.chkIntegrateAuth);
            this.ultraGroupBox9.Controls.Add(this.chkColdCancEntry);
            this.ultraGroupBox9.Controls.Add(this.chkColdAuthEntry);
            this.ultraGroupBox9.Controls.Add(this.chkProcNFe);
            this.ultraGroupBox9.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraGroupBox9.Location = new System.Drawing.Point(0, 533);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(1246, 164);
            this.ultraGroupBox9.TabIndex = 15;
            this.ultraGroupBox9.Text = "Ações";
            // 
            // lblOfEventIntegrationEntry
            // 
            this.lblOfEventIntegrationEntry.AutoSize = true;
            this.lblOfEventIntegrationEntry.Location = new System.Drawing.Point(444, 133);
            this.lblOfEventIntegrationEntry.Name = "lblOfEventIntegrationEntry";
            this.lblOfEventIntegrationEntry.Size = new System.Drawing.Size(35, 14);
            this.lblOfEventIntegrationEntry.TabIndex = 83;
            this.lblOfEventIntegrationEntry.Text = "de XX";
            this.lblOfEventIntegrationEntry.Visible = false;
            // 
            // txtCountEventIntegrationEntry
            // 
            this.txtCountEventIntegrationEntry.AlwaysInEditMode = true;
            this.txtCountEventIntegrationEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountEventIntegrationEntry.Location = new System.Drawing.Point(398, 129);
            this.txtCountEventIntegrationEntry.MinValue = 1;
            this.txtCountEventIntegrationEntry.Name = "txtCountEventIntegrationEntry";
            this.txtCountEventIntegrationEntry.PromptChar = ' ';
            this.txtCountEventIntegrationEntry.Size = new System.Drawing.Size(40, 21);
            this.txtCountEventIntegrationEntry.TabIndex = 23;
            this.txtCountEventIntegrationEntry.Value = 1;
            this.txtCountEventIntegrationEntry.Visible = false;
            this.txtCountEventIntegrationEntry.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkEventIntegrationEntry
            // 
            this.chkEventIntegrationEntry.Enabled = false;
            this.chkEventIntegrationEntry.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkEventIntegrationEntry.Location = new System.Drawing.Point(233, 130);
            this.chkEventIntegrationEntry.Name = "chkEventIntegrationEntry";
            this.chkEventIntegrationEntry.Size = new System.Drawing.Size(159, 20);
            this.chkEventIntegrationEntry.TabIndex = 22;
            this.chkEventIntegrationEntry.Text = "Integração de Evento";
            this.chkEventIntegrationEntry.CheckedChanged += new System.EventHandler(this.PendingProcessEntryCheckBoxChanged);
            // 
            // lblOfColdSendEventEntry
            // 
            this.lblOfColdSendEventEntry.AutoSize = true;
            this.lblOfColdSendEventEntry.Location = new System.Drawing.Point(444, 111);
            this.lblOfColdSendEventEntry.Name = "lblOfColdSendEventEntry";
            this.lblOfColdSendEventEntry.Size = new System.Drawing.Size(35, 14);
            this.lblOfColdSendEventEntry.TabIndex = 80;
            this.lblOfColdSendEventEntry.Text = "de XX";
            this.lblOfColdSendEventEntry.Visible = false;
            // 
            // txtCountColdSendEventEntry
            // 
            this.txtCountColdSendEventEntry.AlwaysInEditMode = true;
            this.txtCountColdSendEventEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdSendEventEntry.Location = new System.Drawing.Point(398, 107);
            this.txtCountColdSendEventEntry.MinValue = 1;
            this.txtCountColdSendEventEntry.Name = "txtCountColdSendEventEntry";
            this.txtCountColdSendEventEntry.PromptChar = ' ';
            this.txtCountColdSendEventEntry.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdSendEventEntry.TabIndex = 21;
            this.txtCountColdSendEventEntry.Value = 1;
            this.txtCountColdSendEventEntry.Visible = false;
            this.txtCountColdSendEventEntry.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdSendEventEntry
            // 
            this.chkColdSendEventEntry.Enabled = false;
            this.chkColdSendEventEntry.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdSendEventEntry.Location = new System.Drawing.Point(233, 108);
            this.chkColdSendEventEntry.Name = "chkColdSendEventEntry";
            this.chkColdSendEventEntry.Size = new System.Drawing.Size(159, 20);
            this.chkColdSendEventEntry.TabIndex = 20;
            this.chkColdSendEventEntry.Text = "Envio de Evento Cold";
            this.chkColdSendEventEntry.CheckedChanged += new System.EventHandler(this.PendingProcessEntryCheckBoxChanged);
            // 
            // lblOfEventSearch
            // 
            this.lblOfEventSearch.AutoSize = true;
            this.lblOfEventSearch.Location = new System.Drawing.Point(444, 89);
            this.lblOfEventSearch.Name = "lblOfEventSearch";
            this.lblOfEventSearch.Size = new System.Drawing.Size(35, 14);
            this.lblOfEventSearch.TabIndex = 77;
            this.lblOfEventSearch.Text = "de XX";
            this.lblOfEventSearch.Visible = false;
            // 
            // txtCountEventSearch
            // 
            this.txtCountEventSearch.AlwaysInEditMode = true;
            this.txtCountEventSearch.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountEventSearch.Location = new System.Drawing.Point(398, 85);
            this.txtCountEventSearch.MinValue = 1;
            this.txtCountEventSearch.Name = "txtCountEventSearch";
            this.txtCountEventSearch.PromptChar = ' ';
            this.txtCountEventSearch.Size = new System.Drawing.Size(40, 21);
            this.txtCountEventSearch.TabIndex = 19;
            this.txtCountEventSearch.Value = 1;
            this.txtCountEventSearch.Visible = false;
            this.txtCountEventSearch.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkEventSearch
            // 
            this.chkEventSearch.Enabled = false;
            this.chkEventSearch.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkEventSearch.Location = new System.Drawing.Point(233, 86);
            this.chkEventSearch.Name = "chkEventSearch";
            this.chkEventSearch.Size = new System.Drawing.Size(159, 20);
            this.chkEventSearch.TabIndex = 18;
            this.chkEventSearch.Text = "Busca de Eventos";
            this.chkEventSearch.CheckedChanged += new System.EventHandler(this.PendingProcessEntryCheckBoxChanged);
            // 
            // lbOfIntegrateReject
            // 
            this.lbOfIntegrateReject.AutoSize = true;
            this.lbOfIntegrateReject.Location = new System.Drawing.Point(444, 67);
            this.lbOfIntegrateReject.Name = "lbOfIntegrateReject";
            this.lbOfIntegrateReject.Size = new System.Drawing.Size(35, 14);
            this.lbOfIntegrateReject.TabIndex = 74;
            this.lbOfIntegrateReject.Text = "de XX";
            this.lbOfIntegrateReject.Visible = false;
            // 
            // txtCountIntegrateReject
            // 
            this.txtCountIntegrateReject.AlwaysInEditMode = true;
            this.txtCountIntegrateReject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountIntegrateReject.Location = new System.Drawing.Point(398, 63);
            this.txtCountIntegrateReject.MinValue = 1;
            this.txtCountIntegrateReject.Name = "txtCountIntegrateReject";
            this.txtCountIntegrateReject.PromptChar = ' ';
            this.txtCountIntegrateReject.Size = new System.Drawing.Size(40, 21);
            this.txtCountIntegrateReject.TabIndex = 17;
            this.txtCountIntegrateReject.Value = 1;
            this.txtCountIntegrateReject.Visible = false;
            this.txtCountIntegrateReject.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkIntegrateReject
            // 
            this.chkIntegrateReject.Enabled = false;
            this.chkIntegrateReject.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateReject.Location = new System.Drawing.Point(233, 64);
            this.chkIntegrateReject.Name = "chkIntegrateReject";
            this.chkIntegrateReject.Size = new System.Drawing.Size(159, 20);
            this.chkIntegrateReject.TabIndex = 16;
            this.chkIntegrateReject.Text = "Integração - Rejeição";
            this.chkIntegrateReject.CheckedChanged += new System.EventHandler(this.PendingProcessEntryCheckBoxChanged);
            // 
            // lbOfIntegrateCanc
            // 
            this.lbOfIntegrateCanc.AutoSize = true;
            this.lbOfIntegrateCanc.Location = new System.Drawing.Point(444, 45);
        }
    }
}
