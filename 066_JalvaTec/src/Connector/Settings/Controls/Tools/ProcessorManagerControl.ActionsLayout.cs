/*
 * Lays out part of the processor manager's controls: a cache-instance picker and an actions tab
 * whose filter fields and mostly disabled reprocess and integration buttons are wired to click and
 * value-change handlers.
 */
using ICSharpCode.SharpZipLib.Zip;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using JalvaTec.eForms.Business;
using JalvaTec.eForms.Business.B2B;
using JalvaTec.eForms.Business.Impl.JOB;
using JalvaTec.eForms.Core.Consts;
using JalvaTec.eForms.Core.Utils;
using JalvaTec.eForms.Services.Security;
using JalvaTec.eForms.VO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Controle para gerenciamento de processadores de envio e recepção
    /// </summary>
    public partial class ProcessorManagerControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The cache combo shows each row's Name but returns the hidden Id column as its value, and
        /// as a drop-down list it accepts only rows from tbCacheInstances.
        /// </summary>
        private void InitializeComponentPart5()
        {
            Infragistics.Win.Appearance appearance130 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance131 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand7 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbCacheInstances", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ugcGlobalID7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ugcGlobalGroup9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance132 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance134 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance135 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance136 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance137 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance138 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance139 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance140 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ultraGridColumnGroup521 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance141 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance142 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessorManagerControl));
            Infragistics.Win.Appearance appearance143 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance144 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Selecionar jobs", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            this.cmbCacheInstances.AllowNull = Infragistics.Win.DefaultableBoolean.False;
            appearance130.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.cmbCacheInstances.Appearance = appearance130;
            this.cmbCacheInstances.CheckedListSettings.CheckStateMember = "";
            this.cmbCacheInstances.DataMember = "tbCacheInstances";
            this.cmbCacheInstances.DataSource = this.dsAdvanced;
            appearance131.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            appearance131.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbCacheInstances.DisplayLayout.Appearance = appearance131;
            this.cmbCacheInstances.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ugcGlobalID7.Header.VisiblePosition = 0;
            ugcGlobalID7.Hidden = true;
            ugcGlobalID7.Width = 76;
            ugcGlobalGroup9.Header.VisiblePosition = 1;
            ugcGlobalGroup9.Width = 235;
            ultraGridBand7.Columns.AddRange(new object[] {
            ugcGlobalID7,
            ugcGlobalGroup9});
            this.cmbCacheInstances.DisplayLayout.BandsSerializer.Add(ultraGridBand7);
            this.cmbCacheInstances.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbCacheInstances.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance132.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance132.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance132.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance132.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbCacheInstances.DisplayLayout.GroupByBox.Appearance = appearance132;
            appearance133.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbCacheInstances.DisplayLayout.GroupByBox.BandLabelAppearance = appearance133;
            this.cmbCacheInstances.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance134.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance134.BackColor2 = System.Drawing.SystemColors.Control;
            appearance134.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance134.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbCacheInstances.DisplayLayout.GroupByBox.PromptAppearance = appearance134;
            this.cmbCacheInstances.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbCacheInstances.DisplayLayout.MaxRowScrollRegions = 1;
            appearance135.BackColor = System.Drawing.SystemColors.Window;
            appearance135.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbCacheInstances.DisplayLayout.Override.ActiveCellAppearance = appearance135;
            appearance136.BackColor = System.Drawing.SystemColors.Highlight;
            appearance136.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbCacheInstances.DisplayLayout.Override.ActiveRowAppearance = appearance136;
            this.cmbCacheInstances.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbCacheInstances.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance137.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCacheInstances.DisplayLayout.Override.CardAreaAppearance = appearance137;
            appearance138.BorderColor = System.Drawing.Color.Silver;
            appearance138.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbCacheInstances.DisplayLayout.Override.CellAppearance = appearance138;
            this.cmbCacheInstances.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbCacheInstances.DisplayLayout.Override.CellPadding = 0;
            appearance139.BackColor = System.Drawing.SystemColors.Control;
            appearance139.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance139.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance139.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance139.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbCacheInstances.DisplayLayout.Override.GroupByRowAppearance = appearance139;
            appearance140.TextHAlignAsString = "Left";
            this.cmbCacheInstances.DisplayLayout.Override.HeaderAppearance = appearance140;
            this.cmbCacheInstances.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbCacheInstances.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            ultraGridColumnGroup521.BackColor = System.Drawing.SystemColors.Window;
            ultraGridColumnGroup521.BorderColor = System.Drawing.Color.Silver;
            this.cmbCacheInstances.DisplayLayout.Override.RowAppearance = ultraGridColumnGroup521;
            this.cmbCacheInstances.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance141.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbCacheInstances.DisplayLayout.Override.TemplateAddRowAppearance = appearance141;
            this.cmbCacheInstances.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbCacheInstances.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbCacheInstances.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbCacheInstances.DisplayMember = "Name";
            this.cmbCacheInstances.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbCacheInstances.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbCacheInstances.Location = new System.Drawing.Point(80, 61);
            this.cmbCacheInstances.Name = "cmbCacheInstances";
            this.cmbCacheInstances.Size = new System.Drawing.Size(254, 22);
            this.cmbCacheInstances.TabIndex = 107;
            this.cmbCacheInstances.ValueMember = "Id";
            appearance142.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel136.Appearance = appearance142;
            this.ultraLabel136.AutoSize = true;
            this.ultraLabel136.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel136.Location = new System.Drawing.Point(21, 64);
            this.ultraLabel136.Name = "ultraLabel136";
            this.ultraLabel136.Size = new System.Drawing.Size(53, 14);
            this.ultraLabel136.TabIndex = 108;
            this.ultraLabel136.Text = "Instância:";
            this.ultraButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.ultraButton1.Location = new System.Drawing.Point(21, 103);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(106, 23);
            this.ultraButton1.TabIndex = 10;
            this.ultraButton1.Text = "Limpar cache";
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            //
            // panel3
            //
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1242, 674);
            this.panel3.TabIndex = 25;
            this.panel3.Visible = false;
            //
            // ultraTabPageControl1
            //
            this.ultraTabPageControl1.Controls.Add(this.ultraGroupBox2);
            this.ultraTabPageControl1.Controls.Add(this.ultraGroupBox1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(1246, 697);
            //
            // ultraGroupBox2
            //
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Formset;
            this.ultraGroupBox2.Controls.Add(this.groupInputDocuments);
            this.ultraGroupBox2.Controls.Add(this.panInfo);
            this.ultraGroupBox2.Controls.Add(this.groupOutputDocuments);
            this.ultraGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 182);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(1246, 515);
            this.ultraGroupBox2.TabIndex = 10;
            this.ultraGroupBox2.Text = "Ações";
            //
            // groupInputDocuments
            //
            this.groupInputDocuments.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Division;
            this.groupInputDocuments.Controls.Add(this.ultraGroupBox10);
            this.groupInputDocuments.Location = new System.Drawing.Point(734, 18);
            this.groupInputDocuments.Name = "groupInputDocuments";
            this.groupInputDocuments.Size = new System.Drawing.Size(509, 229);
            this.groupInputDocuments.TabIndex = 3;
            //
            // ultraGroupBox10
            //
            this.ultraGroupBox10.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox10.Controls.Add(this.ultraGroupBox12);
            this.ultraGroupBox10.Controls.Add(this.btnIntegrateRejectionEntry);
            this.ultraGroupBox10.Controls.Add(this.btnReprocessColdCancEntry);
            this.ultraGroupBox10.Controls.Add(this.btnReprocessColdEntry);
            this.ultraGroupBox10.Controls.Add(this.btnReprocessReceptionCancEntry);
            this.ultraGroupBox10.Controls.Add(this.btnReprocessReceptionAutEntry);
            this.ultraGroupBox10.Controls.Add(this.btnIntegrateCancelEntry);
            this.ultraGroupBox10.Controls.Add(this.btnIntegrateAuthEntry);
            this.ultraGroupBox10.Controls.Add(this.btnIntegrateEntryForbidden);
            this.ultraGroupBox10.Controls.Add(this.btnIntegrateEntryEvents);
            this.ultraGroupBox10.Location = new System.Drawing.Point(15, 3);
            this.ultraGroupBox10.Name = "ultraGroupBox10";
            this.ultraGroupBox10.Size = new System.Drawing.Size(488, 237);
            this.ultraGroupBox10.TabIndex = 2;
            this.ultraGroupBox10.Text = "Documentos";
            //
            // ultraGroupBox12
            //
            this.ultraGroupBox12.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox12.Controls.Add(this.btnReprocessManifestationEntry);
            this.ultraGroupBox12.Location = new System.Drawing.Point(13, 163);
            this.ultraGroupBox12.Name = "ultraGroupBox12";
            this.ultraGroupBox12.Size = new System.Drawing.Size(458, 59);
            this.ultraGroupBox12.TabIndex = 15;
            this.ultraGroupBox12.Text = "Eventos";
            //
            // btnReprocessManifestationEntry
            //
            this.btnReprocessManifestationEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessManifestationEntry.Enabled = false;
            this.btnReprocessManifestationEntry.Location = new System.Drawing.Point(0, 19);
            this.btnReprocessManifestationEntry.Name = "btnReprocessManifestationEntry";
            this.btnReprocessManifestationEntry.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessManifestationEntry.TabIndex = 2;
            this.btnReprocessManifestationEntry.Text = "Reprocessar manifestação";
            this.btnReprocessManifestationEntry.Click += new System.EventHandler(this.btnReprocessManifestation_Click);
            //
            // btnIntegrateRejectionEntry
            //
            this.btnIntegrateRejectionEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateRejectionEntry.Enabled = false;
            this.btnIntegrateRejectionEntry.Location = new System.Drawing.Point(249, 75);
            this.btnIntegrateRejectionEntry.Name = "btnIntegrateRejectionEntry";
            this.btnIntegrateRejectionEntry.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateRejectionEntry.TabIndex = 5;
            this.btnIntegrateRejectionEntry.Text = "Disparar integração de rejeição";
            this.btnIntegrateRejectionEntry.Click += new System.EventHandler(this.btnIntegrateRejectionEntry_Click);
            //
            // btnReprocessColdCancEntry
            //
            this.btnReprocessColdCancEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessColdCancEntry.Enabled = false;
            this.btnReprocessColdCancEntry.Location = new System.Drawing.Point(13, 105);
            this.btnReprocessColdCancEntry.Name = "btnReprocessColdCancEntry";
            this.btnReprocessColdCancEntry.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessColdCancEntry.TabIndex = 4;
            this.btnReprocessColdCancEntry.Text = "Reprocessar Cold cancelamento";
            this.btnReprocessColdCancEntry.Click += new System.EventHandler(this.btnReprocessColdCancEntry_Click);
            //
            // btnReprocessColdEntry
            //
            this.btnReprocessColdEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessColdEntry.Enabled = false;
            this.btnReprocessColdEntry.Location = new System.Drawing.Point(13, 76);
            this.btnReprocessColdEntry.Name = "btnReprocessColdEntry";
            this.btnReprocessColdEntry.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessColdEntry.TabIndex = 0;
            this.btnReprocessColdEntry.Text = "Reprocessar Cold autorização";
            this.btnReprocessColdEntry.Click += new System.EventHandler(this.btnReprocessColdEntry_Click);
            //
            // btnReprocessReceptionCancEntry
            //
            this.btnReprocessReceptionCancEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessReceptionCancEntry.Enabled = false;
            this.btnReprocessReceptionCancEntry.Location = new System.Drawing.Point(13, 48);
            this.btnReprocessReceptionCancEntry.Name = "btnReprocessReceptionCancEntry";
            this.btnReprocessReceptionCancEntry.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessReceptionCancEntry.TabIndex = 1;
            this.btnReprocessReceptionCancEntry.Text = "Reprocessar recepção do cancelamento";
            this.btnReprocessReceptionCancEntry.Click += new System.EventHandler(this.btnReprocessReceptionCancEntry_Click);
            //
            // btnReprocessReceptionAutEntry
            //
            this.btnReprocessReceptionAutEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessReceptionAutEntry.Enabled = false;
            this.btnReprocessReceptionAutEntry.Location = new System.Drawing.Point(13, 19);
            this.btnReprocessReceptionAutEntry.Name = "btnReprocessReceptionAutEntry";
            this.btnReprocessReceptionAutEntry.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessReceptionAutEntry.TabIndex = 0;
            this.btnReprocessReceptionAutEntry.Text = "Reprocessar recepção da autorização";
            this.btnReprocessReceptionAutEntry.Click += new System.EventHandler(this.btnReprocessReceptionProcEntry_Click);
            //
            // btnIntegrateCancelEntry
            //
            this.btnIntegrateCancelEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateCancelEntry.Enabled = false;
            this.btnIntegrateCancelEntry.Location = new System.Drawing.Point(249, 48);
            this.btnIntegrateCancelEntry.Name = "btnIntegrateCancelEntry";
            this.btnIntegrateCancelEntry.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateCancelEntry.TabIndex = 3;
            this.btnIntegrateCancelEntry.Text = "Disparar integração de cancelamentos";
            this.btnIntegrateCancelEntry.Click += new System.EventHandler(this.btnIntegrateCancelEntry_Click);
            //
            // btnIntegrateAuthEntry
            //
            this.btnIntegrateAuthEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateAuthEntry.Enabled = false;
            this.btnIntegrateAuthEntry.Location = new System.Drawing.Point(249, 19);
            this.btnIntegrateAuthEntry.Name = "btnIntegrateAuthEntry";
            this.btnIntegrateAuthEntry.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateAuthEntry.TabIndex = 2;
            this.btnIntegrateAuthEntry.Text = "Disparar integração de autorizações";
            this.btnIntegrateAuthEntry.Click += new System.EventHandler(this.btnIntegrateAuthEntry_Click);
            //
            // btnIntegrateEntryForbidden
            //
            this.btnIntegrateEntryForbidden.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateEntryForbidden.Enabled = false;
            this.btnIntegrateEntryForbidden.Location = new System.Drawing.Point(13, 134);
            this.btnIntegrateEntryForbidden.Name = "btnIntegrateEntryForbidden";
            this.btnIntegrateEntryForbidden.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateEntryForbidden.TabIndex = 9;
            this.btnIntegrateEntryForbidden.Text = "Disparar integração de denegados";
            this.btnIntegrateEntryForbidden.Click += new System.EventHandler(this.btnIntegrateForbidden_Click);
            //
            // btnIntegrateEntryEvents
            //
            this.btnIntegrateEntryEvents.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateEntryEvents.Enabled = false;
            this.btnIntegrateEntryEvents.Location = new System.Drawing.Point(249, 105);
            this.btnIntegrateEntryEvents.Name = "btnIntegrateEntryEvents";
            this.btnIntegrateEntryEvents.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateEntryEvents.TabIndex = 9;
            this.btnIntegrateEntryEvents.Text = "Disparar integração de eventos";
            this.btnIntegrateEntryEvents.Click += new System.EventHandler(this.btnIntegrateEvents_Click);
            //
            // panInfo
            //
            this.panInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panInfo.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(192)))));
            this.panInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panInfo.Controls.Add(this.pictureBox1);
            this.panInfo.Controls.Add(this.lbInfo);
            this.panInfo.Location = new System.Drawing.Point(8, 383);
            this.panInfo.Name = "panInfo";
            this.panInfo.Size = new System.Drawing.Size(1229, 124);
            this.panInfo.TabIndex = 23;
            //
            // pictureBox1
            //
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(19, 45);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(28, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            //
            // lbInfo
            //
            this.lbInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance143.TextVAlignAsString = "Middle";
            this.lbInfo.Appearance = appearance143;
            this.lbInfo.Location = new System.Drawing.Point(65, 3);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(1146, 116);
            this.lbInfo.TabIndex = 1;
            this.lbInfo.Text = "Campos de filtro: ";
            //
            // groupOutputDocuments
            //
            this.groupOutputDocuments.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Division;
            this.groupOutputDocuments.Controls.Add(this.ultraGroupBox5);
            this.groupOutputDocuments.Controls.Add(this.groupDocuments);
            this.groupOutputDocuments.Controls.Add(this.groupLots);
            this.groupOutputDocuments.Controls.Add(this.ultraGroupBox4);
            this.groupOutputDocuments.Location = new System.Drawing.Point(1, 17);
            this.groupOutputDocuments.Name = "groupOutputDocuments";
            this.groupOutputDocuments.Size = new System.Drawing.Size(727, 365);
            this.groupOutputDocuments.TabIndex = 2;
            //
            // ultraGroupBox5
            //
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox5.Controls.Add(this.btnReprocessLetterCorrection);
            this.ultraGroupBox5.Controls.Add(this.btnReprocessCancellation);
            this.ultraGroupBox5.Location = new System.Drawing.Point(12, 303);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(715, 57);
            this.ultraGroupBox5.TabIndex = 14;
            this.ultraGroupBox5.Text = "Eventos";
            //
            // btnReprocessLetterCorrection
            //
            this.btnReprocessLetterCorrection.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessLetterCorrection.Enabled = false;
            this.btnReprocessLetterCorrection.Location = new System.Drawing.Point(249, 19);
            this.btnReprocessLetterCorrection.Name = "btnReprocessLetterCorrection";
            this.btnReprocessLetterCorrection.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessLetterCorrection.TabIndex = 1;
            this.btnReprocessLetterCorrection.Text = "Reprocessar carta de correção";
            this.btnReprocessLetterCorrection.Click += new System.EventHandler(this.btnReprocessLetterCorrection_Click);
            //
            // btnReprocessCancellation
            //
            this.btnReprocessCancellation.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessCancellation.Enabled = false;
            this.btnReprocessCancellation.Location = new System.Drawing.Point(13, 19);
            this.btnReprocessCancellation.Name = "btnReprocessCancellation";
            this.btnReprocessCancellation.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessCancellation.TabIndex = 0;
            this.btnReprocessCancellation.Text = "Reprocessar cancelamento";
            this.btnReprocessCancellation.Click += new System.EventHandler(this.btnReprocessCancellation_Click);
            //
            // groupDocuments
            //
            this.groupDocuments.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.groupDocuments.Controls.Add(this.btnIntegrateBol);
            this.groupDocuments.Controls.Add(this.btnCreatePedAdjust);
            this.groupDocuments.Controls.Add(this.btnIntegrateAborts);
            this.groupDocuments.Controls.Add(this.btnSendB2BCancel);
            this.groupDocuments.Controls.Add(this.btnIntegrateRejections);
            this.groupDocuments.Controls.Add(this.btnIntegrateSubstitutions);
            this.groupDocuments.Controls.Add(this.btnIntegrateNullify);
            this.groupDocuments.Controls.Add(this.btnSendB2BAuthorization);
            this.groupDocuments.Controls.Add(this.btnReprocessCancel);
            this.groupDocuments.Controls.Add(this.btnIntegrateForbidden);
            this.groupDocuments.Controls.Add(this.btnIntegrateEvents);
            this.groupDocuments.Controls.Add(this.btnIntegrateImpression);
            this.groupDocuments.Controls.Add(this.btnReprocessSend);
            this.groupDocuments.Controls.Add(this.btnIntegrateCancel);
            this.groupDocuments.Controls.Add(this.btnIntegrateAuthorization);
            this.groupDocuments.Controls.Add(this.btnReprocessForms);
            this.groupDocuments.Controls.Add(this.btnReprocessCold);
            this.groupDocuments.Location = new System.Drawing.Point(12, 105);
            this.groupDocuments.Name = "groupDocuments";
            this.groupDocuments.Size = new System.Drawing.Size(715, 192);
            this.groupDocuments.TabIndex = 2;
            this.groupDocuments.Text = "Documentos";
            //
            // btnIntegrateBol
            //
            this.btnIntegrateBol.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateBol.Enabled = false;
            this.btnIntegrateBol.Location = new System.Drawing.Point(484, 135);
            this.btnIntegrateBol.Name = "btnIntegrateBol";
            this.btnIntegrateBol.Size = new System.Drawing.Size(205, 23);
            this.btnIntegrateBol.TabIndex = 14;
            this.btnIntegrateBol.Text = "Disparar integração de boleto";
            this.btnIntegrateBol.Click += new System.EventHandler(this.btnIntegrateBol_Click);
            //
            // btnCreatePedAdjust
            //
            this.btnCreatePedAdjust.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnCreatePedAdjust.Enabled = false;
            this.btnCreatePedAdjust.Location = new System.Drawing.Point(13, 164);
            this.btnCreatePedAdjust.Name = "btnCreatePedAdjust";
            this.btnCreatePedAdjust.Size = new System.Drawing.Size(224, 23);
            this.btnCreatePedAdjust.TabIndex = 13;
            this.btnCreatePedAdjust.Text = "Criar processo de ajuste";
            this.btnCreatePedAdjust.Click += new System.EventHandler(this.btnCreatePedAdjust_Click);
            //
            // btnIntegrateAborts
            //
            this.btnIntegrateAborts.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateAborts.Enabled = false;
            this.btnIntegrateAborts.Location = new System.Drawing.Point(484, 19);
            this.btnIntegrateAborts.Name = "btnIntegrateAborts";
            this.btnIntegrateAborts.Size = new System.Drawing.Size(205, 23);
            this.btnIntegrateAborts.TabIndex = 11;
            this.btnIntegrateAborts.Text = "Disparar integração de abortes";
            this.btnIntegrateAborts.Click += new System.EventHandler(this.btnIntegrateAborts_Click);
            //
            // btnSendB2BCancel
            //
            this.btnSendB2BCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnSendB2BCancel.Enabled = false;
            this.btnSendB2BCancel.Location = new System.Drawing.Point(249, 19);
            this.btnSendB2BCancel.Name = "btnSendB2BCancel";
            this.btnSendB2BCancel.Size = new System.Drawing.Size(224, 23);
            this.btnSendB2BCancel.TabIndex = 5;
            this.btnSendB2BCancel.Text = "Reprocessar B2B de eventos";
            this.btnSendB2BCancel.Click += new System.EventHandler(this.btnSendB2BCancel_Click);
            //
            // btnIntegrateRejections
            //
            this.btnIntegrateRejections.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateRejections.Enabled = false;
            this.btnIntegrateRejections.Location = new System.Drawing.Point(484, 48);
            this.btnIntegrateRejections.Name = "btnIntegrateRejections";
            this.btnIntegrateRejections.Size = new System.Drawing.Size(205, 23);
            this.btnIntegrateRejections.TabIndex = 12;
            this.btnIntegrateRejections.Text = "Disparar integração de rejeições";
            this.btnIntegrateRejections.Click += new System.EventHandler(this.btnIntegrateRejections_Click);
            //
            // btnIntegrateSubstitutions
            //
            this.btnIntegrateSubstitutions.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateSubstitutions.Enabled = false;
            this.btnIntegrateSubstitutions.Location = new System.Drawing.Point(249, 164);
            this.btnIntegrateSubstitutions.Name = "btnIntegrateSubstitutions";
            this.btnIntegrateSubstitutions.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateSubstitutions.TabIndex = 10;
            this.btnIntegrateSubstitutions.Text = "Disparar integração de substituições";
            this.btnIntegrateSubstitutions.Click += new System.EventHandler(this.btnIntegrateSubstitutions_Click);
            //
            // btnIntegrateNullify
            //
            this.btnIntegrateNullify.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateNullify.Enabled = false;
            this.btnIntegrateNullify.Location = new System.Drawing.Point(249, 106);
            this.btnIntegrateNullify.Name = "btnIntegrateNullify";
            this.btnIntegrateNullify.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateNullify.TabIndex = 8;
            this.btnIntegrateNullify.Text = "Disparar integração de inutilizações";
            this.btnIntegrateNullify.Click += new System.EventHandler(this.btnIntegrateNullify_Click);
            //
            // btnSendB2BAuthorization
            //
            this.btnSendB2BAuthorization.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnSendB2BAuthorization.Enabled = false;
            this.btnSendB2BAuthorization.Location = new System.Drawing.Point(13, 135);
            this.btnSendB2BAuthorization.Name = "btnSendB2BAuthorization";
            this.btnSendB2BAuthorization.Size = new System.Drawing.Size(224, 23);
            this.btnSendB2BAuthorization.TabIndex = 4;
            this.btnSendB2BAuthorization.Text = "Reprocessar B2B de envios";
            this.btnSendB2BAuthorization.Click += new System.EventHandler(this.btnSendB2BAuthorization_Click);
            //
            // btnReprocessCancel
            //
            this.btnReprocessCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessCancel.Enabled = false;
            this.btnReprocessCancel.Location = new System.Drawing.Point(13, 48);
            this.btnReprocessCancel.Name = "btnReprocessCancel";
            this.btnReprocessCancel.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessCancel.TabIndex = 1;
            this.btnReprocessCancel.Text = "Reprocessar cancelamento";
            this.btnReprocessCancel.Click += new System.EventHandler(this.btnReprocessCancel_Click);
            //
            // btnIntegrateForbidden
            //
            this.btnIntegrateForbidden.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateForbidden.Enabled = false;
            this.btnIntegrateForbidden.Location = new System.Drawing.Point(484, 106);
            this.btnIntegrateForbidden.Name = "btnIntegrateForbidden";
            this.btnIntegrateForbidden.Size = new System.Drawing.Size(205, 23);
            this.btnIntegrateForbidden.TabIndex = 9;
            this.btnIntegrateForbidden.Text = "Disparar integração de denegados";
            this.btnIntegrateForbidden.Click += new System.EventHandler(this.btnIntegrateForbidden_Click);
            //
            // btnIntegrateEvents
            //
            this.btnIntegrateEvents.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateEvents.Enabled = false;
            this.btnIntegrateEvents.Location = new System.Drawing.Point(484, 77);
            this.btnIntegrateEvents.Name = "btnIntegrateEvents";
            this.btnIntegrateEvents.Size = new System.Drawing.Size(205, 23);
            this.btnIntegrateEvents.TabIndex = 9;
            this.btnIntegrateEvents.Text = "Disparar integração de eventos";
            this.btnIntegrateEvents.Click += new System.EventHandler(this.btnIntegrateEvents_Click);
            //
            // btnIntegrateImpression
            //
            this.btnIntegrateImpression.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateImpression.Enabled = false;
            this.btnIntegrateImpression.Location = new System.Drawing.Point(249, 135);
            this.btnIntegrateImpression.Name = "btnIntegrateImpression";
            this.btnIntegrateImpression.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateImpression.TabIndex = 9;
            this.btnIntegrateImpression.Text = "Disparar integração de impressões";
            this.btnIntegrateImpression.Click += new System.EventHandler(this.btnIntegrateImpression_Click);
            //
            // btnReprocessSend
            //
            this.btnReprocessSend.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessSend.Enabled = false;
            this.btnReprocessSend.Location = new System.Drawing.Point(13, 19);
            this.btnReprocessSend.Name = "btnReprocessSend";
            this.btnReprocessSend.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessSend.TabIndex = 0;
            this.btnReprocessSend.Text = "Reprocessar envio";
            this.btnReprocessSend.Click += new System.EventHandler(this.btnReprocessSend_Click);
            //
            // btnIntegrateCancel
            //
            this.btnIntegrateCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateCancel.Enabled = false;
            this.btnIntegrateCancel.Location = new System.Drawing.Point(249, 77);
            this.btnIntegrateCancel.Name = "btnIntegrateCancel";
            this.btnIntegrateCancel.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateCancel.TabIndex = 7;
            this.btnIntegrateCancel.Text = "Disparar integração de cancelamentos";
            this.btnIntegrateCancel.Click += new System.EventHandler(this.btnIntegrateCancel_Click);
            //
            // btnIntegrateAuthorization
            //
            this.btnIntegrateAuthorization.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnIntegrateAuthorization.Enabled = false;
            this.btnIntegrateAuthorization.Location = new System.Drawing.Point(249, 48);
            this.btnIntegrateAuthorization.Name = "btnIntegrateAuthorization";
            this.btnIntegrateAuthorization.Size = new System.Drawing.Size(224, 23);
            this.btnIntegrateAuthorization.TabIndex = 6;
            this.btnIntegrateAuthorization.Text = "Disparar integração de autorizações";
            this.btnIntegrateAuthorization.Click += new System.EventHandler(this.btnIntegrate_Click);
            //
            // btnReprocessForms
            //
            this.btnReprocessForms.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessForms.Enabled = false;
            this.btnReprocessForms.Location = new System.Drawing.Point(13, 106);
            this.btnReprocessForms.Name = "btnReprocessForms";
            this.btnReprocessForms.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessForms.TabIndex = 3;
            this.btnReprocessForms.Text = "Reprocessar Forms";
            this.btnReprocessForms.Click += new System.EventHandler(this.btnReprocessForms_Click);
            //
            // btnReprocessCold
            //
            this.btnReprocessCold.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnReprocessCold.Enabled = false;
            this.btnReprocessCold.Location = new System.Drawing.Point(13, 77);
            this.btnReprocessCold.Name = "btnReprocessCold";
            this.btnReprocessCold.Size = new System.Drawing.Size(224, 23);
            this.btnReprocessCold.TabIndex = 2;
            this.btnReprocessCold.Text = "Reprocessar Cold";
            this.btnReprocessCold.Click += new System.EventHandler(this.btnReprocessCold_Click);
            //
            // groupLots
            //
            this.groupLots.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.groupLots.Controls.Add(this.btnRepeatRetRec);
            this.groupLots.Controls.Add(this.btnRepeatRec);
            this.groupLots.Location = new System.Drawing.Point(12, 52);
            this.groupLots.Name = "groupLots";
            this.groupLots.Size = new System.Drawing.Size(488, 57);
            this.groupLots.TabIndex = 1;
            this.groupLots.Text = "Lotes";
            //
            // btnRepeatRetRec
            //
            this.btnRepeatRetRec.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnRepeatRetRec.Enabled = false;
            this.btnRepeatRetRec.Location = new System.Drawing.Point(249, 19);
            this.btnRepeatRetRec.Name = "btnRepeatRetRec";
            this.btnRepeatRetRec.Size = new System.Drawing.Size(224, 23);
            this.btnRepeatRetRec.TabIndex = 1;
            this.btnRepeatRetRec.Text = "Refazer retorno da recepção";
            this.btnRepeatRetRec.Click += new System.EventHandler(this.btnRepeatRetRec_Click);
            //
            // btnRepeatRec
            //
            this.btnRepeatRec.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnRepeatRec.Enabled = false;
            this.btnRepeatRec.Location = new System.Drawing.Point(13, 19);
            this.btnRepeatRec.Name = "btnRepeatRec";
            this.btnRepeatRec.Size = new System.Drawing.Size(224, 23);
            this.btnRepeatRec.TabIndex = 0;
            this.btnRepeatRec.Text = "Refazer recepção";
            this.btnRepeatRec.Click += new System.EventHandler(this.btnRepeatRec_Click);
            //
            // ultraGroupBox4
            //
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox4.Controls.Add(this.btnStartB2BService);
            this.ultraGroupBox4.Controls.Add(this.btnStopB2BService);
            this.ultraGroupBox4.Location = new System.Drawing.Point(12, 0);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(488, 79);
            this.ultraGroupBox4.TabIndex = 0;
            this.ultraGroupBox4.Text = "Serviços";
            //
            // btnStartB2BService
            //
            this.btnStartB2BService.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnStartB2BService.Location = new System.Drawing.Point(249, 21);
            this.btnStartB2BService.Name = "btnStartB2BService";
            this.btnStartB2BService.Size = new System.Drawing.Size(224, 23);
            this.btnStartB2BService.TabIndex = 0;
            this.btnStartB2BService.Text = "Iniciar serviço de B2B";
            this.btnStartB2BService.Click += new System.EventHandler(this.btnStartB2BService_Click);
            //
            // btnStopB2BService
            //
            this.btnStopB2BService.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnStopB2BService.Location = new System.Drawing.Point(13, 21);
            this.btnStopB2BService.Name = "btnStopB2BService";
            this.btnStopB2BService.Size = new System.Drawing.Size(224, 23);
            this.btnStopB2BService.TabIndex = 2;
            this.btnStopB2BService.Text = "Parar serviço de B2B";
            this.btnStopB2BService.Click += new System.EventHandler(this.btnStopB2BService_Click);
            //
            // ultraGroupBox1
            //
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Formset;
            this.ultraGroupBox1.Controls.Add(this.ultraGroupBox14);
            this.ultraGroupBox1.Controls.Add(this.txtJobs);
            this.ultraGroupBox1.Controls.Add(this.btnSelectJobs);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.lbFilterError);
            this.ultraGroupBox1.Controls.Add(this.txtSerie);
            this.ultraGroupBox1.Controls.Add(this.txtDocumentKey);
            this.ultraGroupBox1.Controls.Add(this.txtNrDoc);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(1246, 182);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Filtros";
            //
            // ultraGroupBox14
            //
            this.ultraGroupBox14.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Division;
            this.ultraGroupBox14.Controls.Add(this.rbOutputDocuments);
            this.ultraGroupBox14.Controls.Add(this.rbInputDocuments);
            this.ultraGroupBox14.Location = new System.Drawing.Point(107, 19);
            this.ultraGroupBox14.Name = "ultraGroupBox14";
            this.ultraGroupBox14.Size = new System.Drawing.Size(307, 22);
            this.ultraGroupBox14.TabIndex = 47;
            //
            // rbOutputDocuments
            //
            this.rbOutputDocuments.AutoSize = true;
            this.rbOutputDocuments.Checked = true;
            this.rbOutputDocuments.Location = new System.Drawing.Point(4, 3);
            this.rbOutputDocuments.Name = "rbOutputDocuments";
            this.rbOutputDocuments.Size = new System.Drawing.Size(130, 17);
            this.rbOutputDocuments.TabIndex = 41;
            this.rbOutputDocuments.TabStop = true;
            this.rbOutputDocuments.Text = "Documentos de saída";
            this.rbOutputDocuments.UseVisualStyleBackColor = true;
            this.rbOutputDocuments.CheckedChanged += new System.EventHandler(this.FilterCompoentValueChanged);
            //
            // rbInputDocuments
            //
            this.rbInputDocuments.AutoSize = true;
            this.rbInputDocuments.Location = new System.Drawing.Point(142, 3);
            this.rbInputDocuments.Name = "rbInputDocuments";
            this.rbInputDocuments.Size = new System.Drawing.Size(139, 17);
            this.rbInputDocuments.TabIndex = 43;
            this.rbInputDocuments.Text = "Documentos de entrada";
            this.rbInputDocuments.UseVisualStyleBackColor = true;
            this.rbInputDocuments.CheckedChanged += new System.EventHandler(this.FilterCompoentValueChanged);
            //
            // txtJobs
            //
            appearance144.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance144.ForeColor = System.Drawing.Color.White;
            this.txtJobs.Appearance = appearance144;
            this.txtJobs.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtJobs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobs.Location = new System.Drawing.Point(110, 41);
            this.txtJobs.Name = "txtJobs";
            this.txtJobs.ReadOnly = true;
            this.txtJobs.Size = new System.Drawing.Size(304, 21);
            this.txtJobs.TabIndex = 1;
            this.txtJobs.ValueChanged += new System.EventHandler(this.FilterCompoentValueChanged);
            //
            // btnSelectJobs
            //
            this.btnSelectJobs.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnSelectJobs.Location = new System.Drawing.Point(420, 41);
            this.btnSelectJobs.Name = "btnSelectJobs";
            this.btnSelectJobs.Size = new System.Drawing.Size(31, 21);
            this.btnSelectJobs.TabIndex = 2;
            this.btnSelectJobs.Text = "...";
            ultraToolTipInfo1.ToolTipText = "Selecionar jobs";
            this.ultraToolTipManager1.SetUltraToolTip(this.btnSelectJobs, ultraToolTipInfo1);
            this.btnSelectJobs.Click += new System.EventHandler(this.btnSelectJobs_Click);
            //
            // ultraLabel5
            //
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(13, 23);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(29, 14);
            this.ultraLabel5.TabIndex = 23;
            this.ultraLabel5.Text = "Tipo:";
        }
    }
}
