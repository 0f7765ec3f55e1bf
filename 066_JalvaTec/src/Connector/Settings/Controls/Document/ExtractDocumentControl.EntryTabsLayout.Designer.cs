using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using System.Data;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinExplorerBar;
using Ionic.Zip;
using System.Collections.Generic;
using System.Drawing;
using JalvaTec.eForms.Core.Configuration;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using TORRELIO.Certificado.Sdk.Gerenciamento.Certificates;
using TORRELIO.Certificado.Sdk.Units;
using JalvaTec.eForms.Services;
using JalvaTec.Connector.Settings.Images;

namespace JalvaTec.Connector.Settings.Controls.Document
{
    partial class ExtractDocumentControl
    {     
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractDocumentControl));
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbEntryDocuments", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Select");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PROCESSFILENAME", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("STARTDATE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JOBNAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PROCESSID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DOCUMENTLEGACY");
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbInvalidEntry", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Select");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FILENAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ENTRYDATE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JobName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FILEPATH", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            this.detailsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.detailsList.Location = new System.Drawing.Point(347, 18);
            this.detailsList.Name = "detailsList";
            this.detailsList.Size = new System.Drawing.Size(490, 453);
            this.detailsList.TabIndex = 6;
            this.detailsList.TileSize = new System.Drawing.Size(168, 34);
            this.detailsList.UseCompatibleStateImageBehavior = false;
            this.detailsList.View = System.Windows.Forms.View.Details;
            this.columnHeader1.Text = "Documentos";
            this.columnHeader1.Width = 300;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(343, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Detalhes do lote:";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.toolStripLot);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(1, 16);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(839, 31);
            this.panel6.TabIndex = 1;
            // 
            // toolStripLot
            // 
            this.toolStripLot.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCheckAllLot,
            this.btnUnCheckAllLot,
            this.btnExtractLot});
            this.toolStripLot.Location = new System.Drawing.Point(0, 0);
            this.toolStripLot.Name = "toolStripLot";
            this.toolStripLot.Size = new System.Drawing.Size(839, 25);
            this.toolStripLot.TabIndex = 0;
            this.toolStripLot.TabStop = true;
            this.toolStripLot.Text = "toolStrip2";
            // 
            // btnCheckAllLot
            // 
            this.btnCheckAllLot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCheckAllLot.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAllLot.Image")));
            this.btnCheckAllLot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckAllLot.Name = "btnCheckAllLot";
            this.btnCheckAllLot.Size = new System.Drawing.Size(81, 22);
            this.btnCheckAllLot.Text = "Marcar todos";
            this.btnCheckAllLot.Click += new System.EventHandler(this.btnCheckAllLot_Click);
            // 
            // btnUnCheckAllLot
            // 
            this.btnUnCheckAllLot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnUnCheckAllLot.Image = ((System.Drawing.Image)(resources.GetObject("btnUnCheckAllLot.Image")));
            this.btnUnCheckAllLot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnCheckAllLot.Name = "btnUnCheckAllLot";
            this.btnUnCheckAllLot.Size = new System.Drawing.Size(100, 22);
            this.btnUnCheckAllLot.Text = "Desmarcar todos";
            this.btnUnCheckAllLot.Click += new System.EventHandler(this.btnUnCheckAllLot_Click);
            // 
            // btnExtractLot
            // 
            this.btnExtractLot.Image = ((System.Drawing.Image)(resources.GetObject("btnExtractLot.Image")));
            this.btnExtractLot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExtractLot.Name = "btnExtractLot";
            this.btnExtractLot.Size = new System.Drawing.Size(59, 22);
            this.btnExtractLot.Text = "Extrair";
            this.btnExtractLot.ToolTipText = "Extrair documento(s) marcado(s)";
            this.btnExtractLot.Click += new System.EventHandler(this.btnExtractLot_Click);
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded1;
            this.ultraGroupBox6.Controls.Add(this.cmbDateStartLot);
            this.ultraGroupBox6.Controls.Add(this.txtLotID);
            this.ultraGroupBox6.Controls.Add(this.ultraLabel16);
            this.ultraGroupBox6.Controls.Add(this.cmbJob);
            this.ultraGroupBox6.Controls.Add(this.label6);
            this.ultraGroupBox6.Controls.Add(this.label4);
            this.ultraGroupBox6.Controls.Add(this.txtLotContent);
            this.ultraGroupBox6.Controls.Add(this.btnSearchLot);
            this.ultraGroupBox6.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox6.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBox6.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(841, 128);
            this.ultraGroupBox6.TabIndex = 0;
            this.ultraGroupBox6.Text = "Filtros";
            // 
            // cmbDateStartLot
            // 
            this.cmbDateStartLot.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartLot.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.cmbDateStartLot.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateStartLot.Location = new System.Drawing.Point(157, 48);
            this.cmbDateStartLot.Name = "cmbDateStartLot";
            this.cmbDateStartLot.Size = new System.Drawing.Size(102, 21);
            this.cmbDateStartLot.TabIndex = 22;
            this.cmbDateStartLot.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartLot.ValueChanged += new System.EventHandler(this.ValideFilterLot_Data);
            // 
            // txtLotID
            // 
            this.txtLotID.AlwaysInEditMode = true;
            appearance64.BackColor = System.Drawing.Color.White;
            this.txtLotID.Appearance = appearance64;
            this.txtLotID.BackColor = System.Drawing.Color.White;
            this.txtLotID.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.txtLotID.Location = new System.Drawing.Point(67, 19);
            this.txtLotID.MaskInput = "nnnnnnnnnnnnnnnnnnn";
            this.txtLotID.MaxValue = 9.2233720368547758E+18D;
            this.txtLotID.MinValue = 1;
            this.txtLotID.Name = "txtLotID";
            this.txtLotID.Nullable = true;
            this.txtLotID.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtLotID.PromptChar = ' ';
            this.txtLotID.Size = new System.Drawing.Size(192, 21);
            this.txtLotID.TabIndex = 0;
            this.txtLotID.Value = null;
            this.txtLotID.ValueChanged += new System.EventHandler(ValueChangedControlLot);
            this.txtLotID.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(5, 23);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel16.TabIndex = 10;
            this.ultraLabel16.Text = "ID do lote:";
            // 
            // cmbJob
            // 
            this.cmbJob.DisplayMember = "jobname";
            this.cmbJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJob.FormattingEnabled = true;
            this.cmbJob.Location = new System.Drawing.Point(317, 48);
            this.cmbJob.Name = "cmbJob";
            this.cmbJob.Size = new System.Drawing.Size(200, 21);
            this.cmbJob.TabIndex = 2;
            this.cmbJob.ValueMember = "id";
            this.cmbJob.SelectedIndexChanged += new System.EventHandler(ValueChangedControlLot);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 51);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(147, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Lotes criados a partir da data:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 79);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(133, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Parte do conteúdo do lote:";
            // 
            // txtLotContent
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.txtLotContent.Appearance = appearance3;
            this.txtLotContent.BackColor = System.Drawing.Color.White;
            this.txtLotContent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.txtLotContent.Location = new System.Drawing.Point(6, 95);
            this.txtLotContent.Name = "txtLotContent";
            this.txtLotContent.Size = new System.Drawing.Size(510, 21);
            this.txtLotContent.TabIndex = 3;
            this.txtLotContent.ValueChanged += new System.EventHandler(ValueChangedControlLot);
            // 
            // btnSearchLot
            // 
            this.btnSearchLot.Location = new System.Drawing.Point(541, 95);
            this.btnSearchLot.Name = "btnSearchLot";
            this.btnSearchLot.Size = new System.Drawing.Size(93, 23);
            this.btnSearchLot.TabIndex = 4;
            this.btnSearchLot.Text = "Pesquisar";
            this.btnSearchLot.Click += new System.EventHandler(this.btnSearchLot_Click);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(282, 51);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(29, 23);
            this.ultraLabel6.TabIndex = 0;
            this.ultraLabel6.Text = "Job:";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.ultraGroupBox8);
            this.ultraTabPageControl4.Controls.Add(this.ultraGroupBox7);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(841, 647);
            // 
            // ultraGroupBox8
            // 
            this.ultraGroupBox8.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded1;
            this.ultraGroupBox8.Controls.Add(this.panel7);
            this.ultraGroupBox8.Controls.Add(this.panel8);
            this.ultraGroupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox8.Location = new System.Drawing.Point(0, 132);
            this.ultraGroupBox8.Name = "ultraGroupBox8";
            this.ultraGroupBox8.Size = new System.Drawing.Size(841, 515);
            this.ultraGroupBox8.TabIndex = 1;
            this.ultraGroupBox8.Text = "Documentos";

            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.gridEntryDocuments);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(1, 47);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(839, 467);
            this.panel7.TabIndex = 2;
            // 
            // gridEntryDocuments
            // 

            this.gridEntryDocuments.DataMember = "tbEntryDocuments";
            this.gridEntryDocuments.DataSource = this.dsEntryDocuments;
            appearance44.BackColor = System.Drawing.SystemColors.Window;
            appearance44.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridEntryDocuments.DisplayLayout.Appearance = appearance44;
            this.gridEntryDocuments.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn11.Header.VisiblePosition = 0;
            ultraGridColumn11.Width = 106;
            ultraGridColumn15.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn15.Header.VisiblePosition = 1;
            ultraGridColumn15.Width = 148;
            ultraGridColumn16.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn16.Format = "dd/MM/yyyy";
            ultraGridColumn16.Header.VisiblePosition = 2;
            ultraGridColumn16.Width = 102;
            ultraGridColumn19.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn19.Header.VisiblePosition = 3;
            ultraGridColumn19.Width = 481;
            ultraGridColumn9.Header.VisiblePosition = 4;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn9.Width = 97;
            ultraGridColumn14.Header.VisiblePosition = 5;
            ultraGridColumn14.Hidden = true;
            ultraGridColumn14.Width = 128;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn11,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn19,
            ultraGridColumn9,
            ultraGridColumn14});
            this.gridEntryDocuments.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridEntryDocuments.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridEntryDocuments.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance65.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance65.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance65.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance65.BorderColor = System.Drawing.SystemColors.Window;
            this.gridEntryDocuments.DisplayLayout.GroupByBox.Appearance = appearance65;
            appearance45.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridEntryDocuments.DisplayLayout.GroupByBox.BandLabelAppearance = appearance45;
            this.gridEntryDocuments.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridEntryDocuments.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance47.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance47.BackColor2 = System.Drawing.SystemColors.Control;
            appearance47.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance47.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridEntryDocuments.DisplayLayout.GroupByBox.PromptAppearance = appearance47;
            this.gridEntryDocuments.DisplayLayout.MaxColScrollRegions = 1;
            this.gridEntryDocuments.DisplayLayout.MaxRowScrollRegions = 1;
            appearance46.BackColor = System.Drawing.SystemColors.Window;
            appearance46.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridEntryDocuments.DisplayLayout.Override.ActiveCellAppearance = appearance46;
            appearance57.BackColor = System.Drawing.SystemColors.Highlight;
            appearance57.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEntryDocuments.DisplayLayout.Override.ActiveRowAppearance = appearance57;
            this.gridEntryDocuments.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridEntryDocuments.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridEntryDocuments.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridEntryDocuments.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridEntryDocuments.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.gridEntryDocuments.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridEntryDocuments.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridEntryDocuments.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridEntryDocuments.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridEntryDocuments.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridEntryDocuments.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridEntryDocuments.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridEntryDocuments.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridEntryDocuments.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridEntryDocuments.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridEntryDocuments.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridEntryDocuments.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridEntryDocuments.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance48.BackColor = System.Drawing.SystemColors.Window;
            this.gridEntryDocuments.DisplayLayout.Override.CardAreaAppearance = appearance48;
            appearance43.BorderColor = System.Drawing.Color.Silver;
            appearance43.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridEntryDocuments.DisplayLayout.Override.CellAppearance = appearance43;
            this.gridEntryDocuments.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridEntryDocuments.DisplayLayout.Override.CellPadding = 0;
            appearance50.BackColor = System.Drawing.SystemColors.Control;
            appearance50.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance50.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance50.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance50.BorderColor = System.Drawing.SystemColors.Window;
            this.gridEntryDocuments.DisplayLayout.Override.GroupByRowAppearance = appearance50;
            appearance53.TextHAlignAsString = "Left";
            this.gridEntryDocuments.DisplayLayout.Override.HeaderAppearance = appearance53;
            this.gridEntryDocuments.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridEntryDocuments.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance60.BackColor = System.Drawing.SystemColors.Window;
            appearance60.BorderColor = System.Drawing.Color.Silver;
            this.gridEntryDocuments.DisplayLayout.Override.RowAppearance = appearance60;
            this.gridEntryDocuments.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridEntryDocuments.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance59.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridEntryDocuments.DisplayLayout.Override.TemplateAddRowAppearance = appearance59;
            this.gridEntryDocuments.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridEntryDocuments.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridEntryDocuments.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridEntryDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEntryDocuments.Location = new System.Drawing.Point(0, 0);
            this.gridEntryDocuments.Name = "gridEntryDocuments";
            this.gridEntryDocuments.Size = new System.Drawing.Size(839, 467);
            this.gridEntryDocuments.TabIndex = 0;
            this.gridEntryDocuments.Text = "ultraGrid1";
            // 
            // dsEntryDocuments
            // 
            this.dsEntryDocuments.DataSetName = "dsDocument";
            this.dsEntryDocuments.Tables.AddRange(new System.Data.DataTable[] {
            this.tbEntryDocuments});
            // 
            // tbEntryDocuments
            // 
            this.tbEntryDocuments.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn17,
            this.dataColumn18});
            this.tbEntryDocuments.TableName = "tbEntryDocuments";
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Marcar";
            this.dataColumn9.ColumnName = "Select";
            this.dataColumn9.DataType = typeof(bool);
            this.dataColumn9.DefaultValue = false;
            // 
            // dataColumn10
            // 
            this.dataColumn10.Caption = "Arquivo";
            this.dataColumn10.ColumnName = "PROCESSFILENAME";
            // 
            // dataColumn11
            // 
            this.dataColumn11.Caption = "Data";
            this.dataColumn11.ColumnName = "STARTDATE";
            this.dataColumn11.DataType = typeof(System.DateTime);
            // 
            // dataColumn12
            // 
            this.dataColumn12.Caption = "Nome do Job";
            this.dataColumn12.ColumnName = "JOBNAME";
            // 
            // dataColumn17
            // 
            this.dataColumn17.ColumnName = "PROCESSID";
            // 
            // dataColumn18
            // 
            this.dataColumn18.ColumnName = "DOCUMENTLEGACY";
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.toolStrip1);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(1, 16);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(839, 31);
            this.panel8.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCheckAllEntry,
            this.btnUncheckAllEntry,
            this.btnExtractEntry});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(839, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.TabStop = true;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnCheckAllEntry
            // 
            this.btnCheckAllEntry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCheckAllEntry.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAllEntry.Image")));
            this.btnCheckAllEntry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckAllEntry.Name = "btnCheckAllEntry";
            this.btnCheckAllEntry.Size = new System.Drawing.Size(81, 22);
            this.btnCheckAllEntry.Text = "Marcar todos";
            this.btnCheckAllEntry.Click += new System.EventHandler(this.btnCheckAllEntry_Click);
            // 
            // btnUncheckAllEntry
            // 
            this.btnUncheckAllEntry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnUncheckAllEntry.Image = ((System.Drawing.Image)(resources.GetObject("btnUncheckAllEntry.Image")));
            this.btnUncheckAllEntry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUncheckAllEntry.Name = "btnUncheckAllEntry";
            this.btnUncheckAllEntry.Size = new System.Drawing.Size(100, 22);
            this.btnUncheckAllEntry.Text = "Desmarcar todos";
            this.btnUncheckAllEntry.Click += new System.EventHandler(this.btnUnCheckAllEntry_Click);
            // 
            // btnExtractEntry
            // 
            this.btnExtractEntry.Enabled = false;
            this.btnExtractEntry.Image = ((System.Drawing.Image)(resources.GetObject("btnExtractEntry.Image")));
            this.btnExtractEntry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExtractEntry.Name = "btnExtractEntry";
            this.btnExtractEntry.Size = new System.Drawing.Size(59, 22);
            this.btnExtractEntry.Text = "Extrair";
            this.btnExtractEntry.ToolTipText = "Extrair documento(s) marcado(s)";
            this.btnExtractEntry.Click += new System.EventHandler(this.btnExtractEntry_Click);
            // 
            // ultraGroupBox7
            // 
            this.ultraGroupBox7.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded1;
            this.ultraGroupBox7.Controls.Add(this.cmbDateEndEntry);
            this.ultraGroupBox7.Controls.Add(this.cmbDateStartEntry);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel24);
            this.ultraGroupBox7.Controls.Add(this.txtEntryJobs);
            this.ultraGroupBox7.Controls.Add(this.btnSelectEntryJobs);
            this.ultraGroupBox7.Controls.Add(this.txtSerieEntry);
            this.ultraGroupBox7.Controls.Add(this.txtDocumentKeyEntry);
            this.ultraGroupBox7.Controls.Add(this.txtNrDocEntry);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel25);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel26);
            this.ultraGroupBox7.Controls.Add(this.label11);
            this.ultraGroupBox7.Controls.Add(this.txtFileNameEntry);
            this.ultraGroupBox7.Controls.Add(this.btnSearchEntry);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel10);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel11);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel12);
            this.ultraGroupBox7.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBox7.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Size = new System.Drawing.Size(841, 132);
            this.ultraGroupBox7.TabIndex = 0;
            this.ultraGroupBox7.Text = "Filtros";
            // 
            // cmbDateEndEntry
            // 
            this.cmbDateEndEntry.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateEndEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.cmbDateEndEntry.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateEndEntry.Location = new System.Drawing.Point(569, 43);
            this.cmbDateEndEntry.Name = "cmbDateEndEntry";
            this.cmbDateEndEntry.Size = new System.Drawing.Size(87, 21);
            this.cmbDateEndEntry.TabIndex = 30;
            this.cmbDateEndEntry.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateEndEntry.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            // 
            // cmbDateStartEntry
            // 
            this.cmbDateStartEntry.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.cmbDateStartEntry.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.cmbDateStartEntry.Location = new System.Drawing.Point(569, 16);
            this.cmbDateStartEntry.Name = "cmbDateStartEntry";
            this.cmbDateStartEntry.Size = new System.Drawing.Size(87, 21);
            this.cmbDateStartEntry.TabIndex = 29;
            this.cmbDateStartEntry.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.cmbDateStartEntry.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            // 
            // ultraLabel24
            // 
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(341, 50);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(34, 14);
            this.ultraLabel24.TabIndex = 27;
            this.ultraLabel24.Text = "Série:";
            // 
            // txtEntryJobs
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColor = System.Drawing.Color.White;
            this.txtEntryJobs.Appearance = appearance1;
            this.txtEntryJobs.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtEntryJobs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.txtEntryJobs.Location = new System.Drawing.Point(108, 20);
            this.txtEntryJobs.Name = "txtEntryJobs";
            this.txtEntryJobs.ReadOnly = true;
            this.txtEntryJobs.Size = new System.Drawing.Size(284, 21);
            this.txtEntryJobs.TabIndex = 0;
            // 
            // btnSelectEntryJobs
            // 
            this.btnSelectEntryJobs.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnSelectEntryJobs.Location = new System.Drawing.Point(398, 20);
            this.btnSelectEntryJobs.Name = "btnSelectEntryJobs";
            this.btnSelectEntryJobs.Size = new System.Drawing.Size(31, 21);
            this.btnSelectEntryJobs.TabIndex = 1;
            this.btnSelectEntryJobs.Text = "...";
            this.btnSelectEntryJobs.Click += new System.EventHandler(this.btnSelectJobs_Click);
            // 
            // txtSerieEntry
            // 
            this.txtSerieEntry.AlwaysInEditMode = true;
            appearance2.BackColor = System.Drawing.Color.White;
            this.txtSerieEntry.Appearance = appearance2;
            this.txtSerieEntry.BackColor = System.Drawing.Color.White;
            this.txtSerieEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.txtSerieEntry.Location = new System.Drawing.Point(381, 47);
            this.txtSerieEntry.MaskInput = "nnn";
            this.txtSerieEntry.MaxValue = 999;
            this.txtSerieEntry.MinValue = 0;
            this.txtSerieEntry.Name = "txtSerieEntry";
            this.txtSerieEntry.Nullable = true;
            this.txtSerieEntry.PromptChar = ' ';
            this.txtSerieEntry.Size = new System.Drawing.Size(48, 21);
            this.txtSerieEntry.TabIndex = 3;
            this.txtSerieEntry.Value = null;
            this.txtSerieEntry.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            this.txtSerieEntry.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // txtDocumentKeyEntry
            // 
            appearance5.BackColor = System.Drawing.Color.White;
            this.txtDocumentKeyEntry.Appearance = appearance5;
            this.txtDocumentKeyEntry.BackColor = System.Drawing.Color.White;
            this.txtDocumentKeyEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.txtDocumentKeyEntry.Location = new System.Drawing.Point(108, 72);
            this.txtDocumentKeyEntry.MaxLength = 48;
            this.txtDocumentKeyEntry.Name = "txtDocumentKeyEntry";
            this.txtDocumentKeyEntry.Size = new System.Drawing.Size(321, 21);
            this.txtDocumentKeyEntry.TabIndex = 4;
            this.txtDocumentKeyEntry.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            this.txtDocumentKeyEntry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DocumentKey_KeyPress);
            // 
            // txtNrDocEntry
            // 
            appearance6.BackColor = System.Drawing.Color.White;
            this.txtNrDocEntry.Appearance = appearance6;
            this.txtNrDocEntry.BackColor = System.Drawing.Color.White;
            this.txtNrDocEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.txtNrDocEntry.Location = new System.Drawing.Point(108, 47);
            this.txtNrDocEntry.Name = "txtNrDocEntry";
            this.txtNrDocEntry.Size = new System.Drawing.Size(227, 21);
            this.txtNrDocEntry.TabIndex = 2;
            this.txtNrDocEntry.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            // 
            // ultraLabel25
            // 
            this.ultraLabel25.AutoSize = true;
            this.ultraLabel25.Location = new System.Drawing.Point(7, 77);
            this.ultraLabel25.Name = "ultraLabel25";
            this.ultraLabel25.Size = new System.Drawing.Size(95, 14);
            this.ultraLabel25.TabIndex = 23;
            this.ultraLabel25.Text = "Chave de acesso:";
            // 
            // ultraLabel26
            // 
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(7, 50);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(79, 14);
            this.ultraLabel26.TabIndex = 20;
            this.ultraLabel26.Text = "Nº documento:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(4, 102);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(189, 13);
            this.label11.TabIndex = 7;
            this.label11.Text = "Nome completo ou parcial do arquivo: ";
            // 
            // txtFileNameEntry
            // 
            appearance7.BackColor = System.Drawing.Color.White;
            this.txtFileNameEntry.Appearance = appearance7;
            this.txtFileNameEntry.BackColor = System.Drawing.Color.White;
            this.txtFileNameEntry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.txtFileNameEntry.Location = new System.Drawing.Point(199, 99);
            this.txtFileNameEntry.Name = "txtFileNameEntry";
            this.txtFileNameEntry.Size = new System.Drawing.Size(376, 21);
            this.txtFileNameEntry.TabIndex = 5;
            this.txtFileNameEntry.ValueChanged += new System.EventHandler(this.ValidateFilter_Text);
            // 
            // btnSearchEntry
            // 
            this.btnSearchEntry.Location = new System.Drawing.Point(581, 97);
            this.btnSearchEntry.Name = "btnSearchEntry";
            this.btnSearchEntry.Size = new System.Drawing.Size(93, 23);
            this.btnSearchEntry.TabIndex = 8;
            this.btnSearchEntry.Text = "Pesquisar";
            this.btnSearchEntry.Click += new System.EventHandler(this.btnSearchEntry_Click);
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(500, 50);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel10.TabIndex = 1;
            this.ultraLabel10.Text = "Data final:";
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(500, 23);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(63, 14);
            this.ultraLabel11.TabIndex = 0;
            this.ultraLabel11.Text = "Data inicial:";
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(7, 23);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(31, 14);
            this.ultraLabel12.TabIndex = 9;
            this.ultraLabel12.Text = "Jobs:";
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.ultraGroupBox10);
            this.ultraTabPageControl5.Controls.Add(this.ultraGroupBox9);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(841, 647);
            // 
            // ultraGroupBox10
            // 
            this.ultraGroupBox10.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded1;
            this.ultraGroupBox10.Controls.Add(this.panel11);
            this.ultraGroupBox10.Controls.Add(this.panel12);
            this.ultraGroupBox10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox10.Location = new System.Drawing.Point(0, 68);
            this.ultraGroupBox10.Name = "ultraGroupBox10";
            this.ultraGroupBox10.Size = new System.Drawing.Size(841, 579);
            this.ultraGroupBox10.TabIndex = 2;
            this.ultraGroupBox10.Text = "Documentos";
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.gridInvalidEntry);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(1, 47);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(839, 531);
            this.panel11.TabIndex = 2;
            // 
            // gridInvalidEntry
            // 
            this.gridInvalidEntry.DataMember = "tbInvalidEntry";
            this.gridInvalidEntry.DataSource = this.dsInvalidEntry;
            appearance41.BackColor = System.Drawing.SystemColors.Window;
            appearance41.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridInvalidEntry.DisplayLayout.Appearance = appearance41;
            this.gridInvalidEntry.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn12.Header.VisiblePosition = 0;
            ultraGridColumn12.Tag = false;
            ultraGridColumn12.Width = 99;
            ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridColumn6.Width = 169;
            ultraGridColumn5.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn5.Format = "dd/MM/yyyy";
            ultraGridColumn5.Header.VisiblePosition = 2;
            ultraGridColumn5.Width = 84;
            ultraGridColumn10.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn10.Header.VisiblePosition = 3;
            ultraGridColumn10.Width = 165;
            ultraGridColumn7.Header.VisiblePosition = 4;
            ultraGridColumn7.Width = 320;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn12,
            ultraGridColumn6,
            ultraGridColumn5,
            ultraGridColumn10,
            ultraGridColumn7});
            this.gridInvalidEntry.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.gridInvalidEntry.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridInvalidEntry.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance68.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance68.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance68.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance68.BorderColor = System.Drawing.SystemColors.Window;
            this.gridInvalidEntry.DisplayLayout.GroupByBox.Appearance = appearance68;
            appearance52.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridInvalidEntry.DisplayLayout.GroupByBox.BandLabelAppearance = appearance52;
            this.gridInvalidEntry.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridInvalidEntry.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridInvalidEntry.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridInvalidEntry.DisplayLayout.MaxColScrollRegions = 1;
            this.gridInvalidEntry.DisplayLayout.MaxRowScrollRegions = 1;
            appearance55.BackColor = System.Drawing.SystemColors.Window;
            appearance55.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridInvalidEntry.DisplayLayout.Override.ActiveCellAppearance = appearance55;
            appearance56.BackColor = System.Drawing.SystemColors.Highlight;
            appearance56.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridInvalidEntry.DisplayLayout.Override.ActiveRowAppearance = appearance56;
            this.gridInvalidEntry.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridInvalidEntry.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridInvalidEntry.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridInvalidEntry.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridInvalidEntry.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.gridInvalidEntry.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridInvalidEntry.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridInvalidEntry.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridInvalidEntry.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridInvalidEntry.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridInvalidEntry.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridInvalidEntry.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridInvalidEntry.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridInvalidEntry.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridInvalidEntry.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridInvalidEntry.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridInvalidEntry.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridInvalidEntry.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance49.BackColor = System.Drawing.SystemColors.Window;
            this.gridInvalidEntry.DisplayLayout.Override.CardAreaAppearance = appearance49;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridInvalidEntry.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridInvalidEntry.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridInvalidEntry.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridInvalidEntry.DisplayLayout.Override.GroupByRowAppearance = appearance9;
        }
    }
}
