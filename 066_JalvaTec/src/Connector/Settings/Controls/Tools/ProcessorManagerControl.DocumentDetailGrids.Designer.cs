using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win;
using Appearance = Infragistics.Win.Appearance;
using System.ComponentModel;
using Telerik.WinControls.UI;
using System.Drawing;
using Infragistics.Win.UltraWinMaskedEdit;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
        #region "Initialize methods"
        private void InitializeComponentPart3()
        {
            Appearance appearance = new Appearance();
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
            Appearance appearance10 = new Appearance();
            Appearance appearance11 = new Appearance();
            UltraGridBand band = new UltraGridBand("tbStatus", -1);
            UltraGridColumn ultraGridColumn1 = new UltraGridColumn("Select");
            UltraGridColumn ultraGridColumn2 = new UltraGridColumn("Status");
            UltraGridColumn ultraGridColumn3 = new UltraGridColumn("Data", -1, null, 0, SortIndicator.Ascending, false);
            UltraGridColumn ultraGridColumn4 = new UltraGridColumn("ID");
            Appearance appearance12 = new Appearance();
            Appearance appearance13 = new Appearance();
            Appearance appearance14 = new Appearance();
            Appearance appearance15 = new Appearance();
            Appearance appearance16 = new Appearance();
            Appearance appearance17 = new Appearance();
            Appearance appearance18 = new Appearance();
            Appearance appearance19 = new Appearance();
            Appearance appearance20 = new Appearance();
            Appearance appearance21 = new Appearance();
            Appearance appearance22 = new Appearance();
            Appearance appearance23 = new Appearance();
            UltraGridBand band2 = new UltraGridBand("tbLot", -1);
            UltraGridColumn ultraGridColumn5 = new UltraGridColumn("LotID", -1, null, 0, SortIndicator.Ascending, false);
            UltraGridColumn ultraGridColumn6 = new UltraGridColumn("Status");
            UltraGridColumn ultraGridColumn7 = new UltraGridColumn("Data criação");
            Appearance appearance24 = new Appearance();
            Appearance appearance25 = new Appearance();
            Appearance appearance26 = new Appearance();
            Appearance appearance27 = new Appearance();
            Appearance appearance28 = new Appearance();
            Appearance appearance29 = new Appearance();
            Appearance appearance30 = new Appearance();
            Appearance appearance31 = new Appearance();
            Appearance appearance32 = new Appearance();
            Appearance appearance33 = new Appearance();
            Appearance appearance34 = new Appearance();
            Appearance appearance35 = new Appearance();
            UltraGridBand band3 = new UltraGridBand("tbProcess", -1);
            UltraGridColumn ultraGridColumn8 = new UltraGridColumn("ProcessID");
            UltraGridColumn ultraGridColumn9 = new UltraGridColumn("Tipo", -1, null, 0, SortIndicator.Ascending, false);
            UltraGridColumn ultraGridColumn10 = new UltraGridColumn("Status");
            UltraGridColumn ultraGridColumn11 = new UltraGridColumn("Data criação");
            UltraGridColumn ultraGridColumn12 = new UltraGridColumn("Data finalização");
            Appearance appearance36 = new Appearance();
            Appearance appearance37 = new Appearance();
            Appearance appearance38 = new Appearance();
            Appearance appearance39 = new Appearance();
            Appearance appearance40 = new Appearance();
            Appearance appearance41 = new Appearance();
            Appearance appearance42 = new Appearance();
            Appearance appearance43 = new Appearance();
            Appearance appearance44 = new Appearance();
            Appearance appearance45 = new Appearance();
            Appearance appearance46 = new Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessorManagerControl));
            appearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridMessages.DisplayLayout.GroupByBox.BandLabelAppearance = appearance;
            this.gridMessages.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridMessages.DisplayLayout.GroupByBox.Hidden = true;
            this.gridMessages.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance2.BackColor2 = System.Drawing.SystemColors.Control;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridMessages.DisplayLayout.GroupByBox.PromptAppearance = appearance2;
            this.gridMessages.DisplayLayout.MaxColScrollRegions = 1;
            this.gridMessages.DisplayLayout.MaxRowScrollRegions = 1;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridMessages.DisplayLayout.Override.ActiveCellAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.Highlight;
            appearance4.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridMessages.DisplayLayout.Override.ActiveRowAppearance = appearance4;
            this.gridMessages.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridMessages.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridMessages.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridMessages.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridMessages.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridMessages.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridMessages.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridMessages.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridMessages.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridMessages.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridMessages.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridMessages.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridMessages.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridMessages.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridMessages.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridMessages.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridMessages.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridMessages.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this.gridMessages.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridMessages.DisplayLayout.Override.CellAppearance = appearance6;
            this.gridMessages.DisplayLayout.Override.CellPadding = 0;
            appearance7.BackColor = System.Drawing.SystemColors.Control;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.gridMessages.DisplayLayout.Override.GroupByRowAppearance = appearance7;
            appearance8.TextHAlignAsString = "Center";
            this.gridMessages.DisplayLayout.Override.HeaderAppearance = appearance8;
            this.gridMessages.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridMessages.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            this.gridMessages.DisplayLayout.Override.RowAppearance = appearance9;
            this.gridMessages.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridMessages.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance10.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridMessages.DisplayLayout.Override.TemplateAddRowAppearance = appearance10;
            this.gridMessages.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridMessages.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridMessages.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridMessages.Location = new System.Drawing.Point(3, 41);
            this.gridMessages.Name = "gridMessages";
            this.gridMessages.Size = new System.Drawing.Size(847, 130);
            this.gridMessages.TabIndex = 18;
            this.gridMessages.Text = "ultraGrid2";
            //
            // toolStrip2
            //
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddDocMessage,
            this.btnRemoveDocMessage});
            this.toolStrip2.Location = new System.Drawing.Point(3, 16);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(847, 25);
            this.toolStrip2.TabIndex = 17;
            this.toolStrip2.Text = "toolStrip2";
            //
            // btnAddDocMessage
            //
            this.btnAddDocMessage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddDocMessage.Image = ((System.Drawing.Image)(resources.GetObject("btnAddDocMessage.Image")));
            this.btnAddDocMessage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddDocMessage.Name = "btnAddDocMessage";
            this.btnAddDocMessage.Size = new System.Drawing.Size(23, 22);
            this.btnAddDocMessage.Text = "Adicionar formulário";
            this.btnAddDocMessage.ToolTipText = "Adicionar mensagem";
            this.btnAddDocMessage.Click += new System.EventHandler(this.btnAddDocMessage_Click);
            //
            // btnRemoveDocMessage
            //
            this.btnRemoveDocMessage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveDocMessage.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveDocMessage.Image")));
            this.btnRemoveDocMessage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveDocMessage.Name = "btnRemoveDocMessage";
            this.btnRemoveDocMessage.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveDocMessage.Text = "Remover";
            this.btnRemoveDocMessage.ToolTipText = "Remover mensagem";
            this.btnRemoveDocMessage.Click += new System.EventHandler(this.btnRemoveDocMessage_Click);
            //
            // ultraGroupBox17
            //
            this.ultraGroupBox17.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox17.Controls.Add(this.toolStrip5);
            this.ultraGroupBox17.Controls.Add(this.gridStatus);
            this.ultraGroupBox17.Controls.Add(this.toolStrip1);
            this.ultraGroupBox17.Location = new System.Drawing.Point(8, 411);
            this.ultraGroupBox17.Name = "ultraGroupBox17";
            this.ultraGroupBox17.Size = new System.Drawing.Size(853, 176);
            this.ultraGroupBox17.TabIndex = 17;
            this.ultraGroupBox17.Text = "Status";
            //
            // toolStrip5
            //
            this.toolStrip5.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnStatsCheckAll,
            this.btnStatsUncheckAll});
            this.toolStrip5.Location = new System.Drawing.Point(60, 16);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Size = new System.Drawing.Size(193, 25);
            this.toolStrip5.TabIndex = 22;
            this.toolStrip5.TabStop = true;
            this.toolStrip5.Text = "toolStrip5";
            //
            // btnStatsCheckAll
            //
            this.btnStatsCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnStatsCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnStatsCheckAll.Image")));
            this.btnStatsCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnStatsCheckAll.Name = "btnStatsCheckAll";
            this.btnStatsCheckAll.Size = new System.Drawing.Size(81, 22);
            this.btnStatsCheckAll.Text = "Marcar todos";
            this.btnStatsCheckAll.Click += new System.EventHandler(this.btnStatsCheckAll_Click);
            //
            // btnStatsUncheckAll
            //
            this.btnStatsUncheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnStatsUncheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnStatsUncheckAll.Image")));
            this.btnStatsUncheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnStatsUncheckAll.Name = "btnStatsUncheckAll";
            this.btnStatsUncheckAll.Size = new System.Drawing.Size(100, 22);
            this.btnStatsUncheckAll.Text = "Desmarcar todos";
            this.btnStatsUncheckAll.Click += new System.EventHandler(this.btnStatsUnCheckAll_Click);
            //
            // gridStatus
            //
            this.gridStatus.DataMember = "tbStatus";
            this.gridStatus.DataSource = this.dsAdvanced;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridStatus.DisplayLayout.Appearance = appearance11;
            this.gridStatus.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Tag = "allowedit";
            ultraGridColumn1.Width = 46;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 401;
            ultraGridColumn3.Format = "dd/MM/yyyy HH:mm:ss";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 398;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn4.Width = 92;
            band.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.gridStatus.DisplayLayout.BandsSerializer.Add(band);
            this.gridStatus.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridStatus.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.gridStatus.DisplayLayout.GroupByBox.Appearance = appearance12;
            appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridStatus.DisplayLayout.GroupByBox.BandLabelAppearance = appearance13;
            this.gridStatus.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridStatus.DisplayLayout.GroupByBox.Hidden = true;
            this.gridStatus.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance14.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance14.BackColor2 = System.Drawing.SystemColors.Control;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridStatus.DisplayLayout.GroupByBox.PromptAppearance = appearance14;
            this.gridStatus.DisplayLayout.MaxColScrollRegions = 1;
            this.gridStatus.DisplayLayout.MaxRowScrollRegions = 1;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridStatus.DisplayLayout.Override.ActiveCellAppearance = appearance15;
            appearance16.BackColor = System.Drawing.SystemColors.Highlight;
            appearance16.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridStatus.DisplayLayout.Override.ActiveRowAppearance = appearance16;
            this.gridStatus.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridStatus.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridStatus.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridStatus.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridStatus.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridStatus.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridStatus.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridStatus.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridStatus.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridStatus.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridStatus.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridStatus.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridStatus.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridStatus.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridStatus.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridStatus.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridStatus.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridStatus.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            this.gridStatus.DisplayLayout.Override.CardAreaAppearance = appearance17;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            appearance18.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridStatus.DisplayLayout.Override.CellAppearance = appearance18;
            this.gridStatus.DisplayLayout.Override.CellPadding = 0;
            appearance19.BackColor = System.Drawing.SystemColors.Control;
            appearance19.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance19.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance19.BorderColor = System.Drawing.SystemColors.Window;
            this.gridStatus.DisplayLayout.Override.GroupByRowAppearance = appearance19;
            appearance20.TextHAlignAsString = "Center";
            this.gridStatus.DisplayLayout.Override.HeaderAppearance = appearance20;
            this.gridStatus.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridStatus.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            appearance21.BorderColor = System.Drawing.Color.Silver;
            this.gridStatus.DisplayLayout.Override.RowAppearance = appearance21;
            this.gridStatus.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridStatus.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance22.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridStatus.DisplayLayout.Override.TemplateAddRowAppearance = appearance22;
            this.gridStatus.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridStatus.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridStatus.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridStatus.Location = new System.Drawing.Point(3, 41);
            this.gridStatus.Name = "gridStatus";
            this.gridStatus.Size = new System.Drawing.Size(847, 132);
            this.gridStatus.TabIndex = 18;
            this.gridStatus.Text = "ultraGrid1";
            //
            // toolStrip1
            //
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddDocStatus,
            this.btnRemoveDocStatus});
            this.toolStrip1.Location = new System.Drawing.Point(3, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(847, 25);
            this.toolStrip1.TabIndex = 17;
            this.toolStrip1.Text = "toolStrip1";
            //
            // btnAddDocStatus
            //
            this.btnAddDocStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddDocStatus.Image = ((System.Drawing.Image)(resources.GetObject("btnAddDocStatus.Image")));
            this.btnAddDocStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddDocStatus.Name = "btnAddDocStatus";
            this.btnAddDocStatus.Size = new System.Drawing.Size(23, 22);
            this.btnAddDocStatus.Text = "Adicionar status";
            this.btnAddDocStatus.ToolTipText = "Adicionar status";
            this.btnAddDocStatus.Click += new System.EventHandler(this.btnAddDocStatus_Click);
            //
            // btnRemoveDocStatus
            //
            this.btnRemoveDocStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveDocStatus.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveDocStatus.Image")));
            this.btnRemoveDocStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveDocStatus.Name = "btnRemoveDocStatus";
            this.btnRemoveDocStatus.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveDocStatus.Text = "Remover status";
            this.btnRemoveDocStatus.ToolTipText = "Remover status";
            this.btnRemoveDocStatus.Click += new System.EventHandler(this.btnRemoveDocStatus_Click);
            //
            // ultraGroupBox19
            //
            this.ultraGroupBox19.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox19.Controls.Add(this.gridLots);
            this.ultraGroupBox19.Location = new System.Drawing.Point(8, 721);
            this.ultraGroupBox19.Name = "ultraGroupBox19";
            this.ultraGroupBox19.Size = new System.Drawing.Size(853, 116);
            this.ultraGroupBox19.TabIndex = 3;
            this.ultraGroupBox19.Text = "Lotes";
            //
            // gridLots
            //
            this.gridLots.DataMember = "tbLot";
            this.gridLots.DataSource = this.dsAdvanced;
            appearance23.BackColor = System.Drawing.SystemColors.Control;
            appearance23.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridLots.DisplayLayout.Appearance = appearance23;
            this.gridLots.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Width = 148;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridColumn6.Width = 411;
            ultraGridColumn7.Format = "dd/MM/yyyy HH:mm:ss";
            ultraGridColumn7.Header.VisiblePosition = 2;
            ultraGridColumn7.Width = 286;
            band2.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7});
            this.gridLots.DisplayLayout.BandsSerializer.Add(band2);
            this.gridLots.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridLots.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance24.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance24.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.BorderColor = System.Drawing.SystemColors.Window;
            this.gridLots.DisplayLayout.GroupByBox.Appearance = appearance24;
            appearance25.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridLots.DisplayLayout.GroupByBox.BandLabelAppearance = appearance25;
            this.gridLots.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridLots.DisplayLayout.GroupByBox.Hidden = true;
            this.gridLots.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance26.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance26.BackColor2 = System.Drawing.SystemColors.Control;
            appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance26.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridLots.DisplayLayout.GroupByBox.PromptAppearance = appearance26;
            this.gridLots.DisplayLayout.MaxColScrollRegions = 1;
            this.gridLots.DisplayLayout.MaxRowScrollRegions = 1;
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            appearance27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridLots.DisplayLayout.Override.ActiveCellAppearance = appearance27;
            appearance28.BackColor = System.Drawing.SystemColors.Highlight;
            appearance28.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridLots.DisplayLayout.Override.ActiveRowAppearance = appearance28;
            this.gridLots.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridLots.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridLots.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridLots.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridLots.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridLots.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridLots.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridLots.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridLots.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridLots.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridLots.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridLots.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridLots.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridLots.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridLots.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridLots.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridLots.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridLots.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance29.BackColor = System.Drawing.SystemColors.Window;
            this.gridLots.DisplayLayout.Override.CardAreaAppearance = appearance29;
            appearance30.BorderColor = System.Drawing.Color.Silver;
            appearance30.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridLots.DisplayLayout.Override.CellAppearance = appearance30;
            this.gridLots.DisplayLayout.Override.CellPadding = 0;
            appearance31.BackColor = System.Drawing.SystemColors.Control;
            appearance31.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance31.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance31.BorderColor = System.Drawing.SystemColors.Window;
            this.gridLots.DisplayLayout.Override.GroupByRowAppearance = appearance31;
            appearance32.TextHAlignAsString = "Center";
            this.gridLots.DisplayLayout.Override.HeaderAppearance = appearance32;
            this.gridLots.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridLots.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance33.BackColor = System.Drawing.SystemColors.Window;
            appearance33.BorderColor = System.Drawing.Color.Silver;
            this.gridLots.DisplayLayout.Override.RowAppearance = appearance33;
            this.gridLots.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridLots.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance34.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridLots.DisplayLayout.Override.TemplateAddRowAppearance = appearance34;
            this.gridLots.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridLots.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridLots.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridLots.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLots.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridLots.Location = new System.Drawing.Point(3, 16);
            this.gridLots.Name = "gridLots";
            this.gridLots.Size = new System.Drawing.Size(847, 97);
            this.gridLots.TabIndex = 17;
            this.gridLots.Text = "ultraGrid4";
            //
            // ultraGroupBox18
            //
            this.ultraGroupBox18.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox18.Controls.Add(this.gridProcess);
            this.ultraGroupBox18.Location = new System.Drawing.Point(8, 590);
            this.ultraGroupBox18.Name = "ultraGroupBox18";
            this.ultraGroupBox18.Size = new System.Drawing.Size(853, 128);
            this.ultraGroupBox18.TabIndex = 3;
            this.ultraGroupBox18.Text = "Processos";
            //
            // gridProcess
            //
            this.gridProcess.DataMember = "tbProcess";
            this.gridProcess.DataSource = this.dsAdvanced;
            appearance35.BackColor = System.Drawing.SystemColors.Control;
            appearance35.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridProcess.DisplayLayout.Appearance = appearance35;
            this.gridProcess.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn8.Header.VisiblePosition = 0;
            ultraGridColumn8.Width = 14;
            ultraGridColumn9.Header.VisiblePosition = 1;
            ultraGridColumn9.Width = 366;
            ultraGridColumn10.Header.VisiblePosition = 2;
            ultraGridColumn10.Width = 169;
            ultraGridColumn11.Format = "dd/MM/yyyy HH:mm:ss";
            ultraGridColumn11.Header.VisiblePosition = 3;
            ultraGridColumn11.Width = 147;
            ultraGridColumn12.Format = "dd/MM/yyyy HH:mm:ss";
            ultraGridColumn12.Header.VisiblePosition = 4;
            ultraGridColumn12.Width = 149;
            band3.Columns.AddRange(new object[] {
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12});
            this.gridProcess.DisplayLayout.BandsSerializer.Add(band3);
            this.gridProcess.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridProcess.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance36.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance36.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance36.BorderColor = System.Drawing.SystemColors.Window;
            this.gridProcess.DisplayLayout.GroupByBox.Appearance = appearance36;
            appearance37.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridProcess.DisplayLayout.GroupByBox.BandLabelAppearance = appearance37;
            this.gridProcess.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridProcess.DisplayLayout.GroupByBox.Hidden = true;
            this.gridProcess.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance38.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance38.BackColor2 = System.Drawing.SystemColors.Control;
            appearance38.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance38.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridProcess.DisplayLayout.GroupByBox.PromptAppearance = appearance38;
            this.gridProcess.DisplayLayout.MaxColScrollRegions = 1;
            this.gridProcess.DisplayLayout.MaxRowScrollRegions = 1;
            appearance39.BackColor = System.Drawing.SystemColors.Window;
            appearance39.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridProcess.DisplayLayout.Override.ActiveCellAppearance = appearance39;
            appearance40.BackColor = System.Drawing.SystemColors.Highlight;
            appearance40.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridProcess.DisplayLayout.Override.ActiveRowAppearance = appearance40;
            this.gridProcess.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridProcess.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridProcess.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridProcess.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridProcess.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridProcess.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridProcess.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridProcess.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridProcess.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridProcess.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridProcess.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridProcess.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridProcess.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridProcess.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridProcess.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridProcess.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridProcess.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridProcess.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance41.BackColor = System.Drawing.SystemColors.Window;
            this.gridProcess.DisplayLayout.Override.CardAreaAppearance = appearance41;
            appearance42.BorderColor = System.Drawing.Color.Silver;
            appearance42.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridProcess.DisplayLayout.Override.CellAppearance = appearance42;
            this.gridProcess.DisplayLayout.Override.CellPadding = 0;
            appearance43.BackColor = System.Drawing.SystemColors.Control;
            appearance43.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance43.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance43.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance43.BorderColor = System.Drawing.SystemColors.Window;
            this.gridProcess.DisplayLayout.Override.GroupByRowAppearance = appearance43;
            appearance44.TextHAlignAsString = "Center";
            this.gridProcess.DisplayLayout.Override.HeaderAppearance = appearance44;
            this.gridProcess.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridProcess.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance45.BackColor = System.Drawing.SystemColors.Window;
            appearance45.BorderColor = System.Drawing.Color.Silver;
            this.gridProcess.DisplayLayout.Override.RowAppearance = appearance45;
            this.gridProcess.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridProcess.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance46.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridProcess.DisplayLayout.Override.TemplateAddRowAppearance = appearance46;
            this.gridProcess.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridProcess.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridProcess.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridProcess.Location = new System.Drawing.Point(3, 16);
            this.gridProcess.Name = "gridProcess";
            this.gridProcess.Size = new System.Drawing.Size(847, 109);
            this.gridProcess.TabIndex = 16;
            this.gridProcess.Text = "ultraGrid3";
            //
            // ultraGroupBox16
            //
            this.ultraGroupBox16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox16.Controls.Add(this.toolStrip3);
            this.ultraGroupBox16.Controls.Add(this.btnValidateDocument);
            this.ultraGroupBox16.Controls.Add(this.btnNotSync);
            this.ultraGroupBox16.Controls.Add(this.gridDocuments);
            this.ultraGroupBox16.Controls.Add(this.btnDeleteLog);
            this.ultraGroupBox16.Location = new System.Drawing.Point(8, 19);
            this.ultraGroupBox16.Name = "ultraGroupBox16";
            this.ultraGroupBox16.Size = new System.Drawing.Size(853, 209);
            this.ultraGroupBox16.TabIndex = 2;
            this.ultraGroupBox16.Text = "Documentos encontrados";
            //
            // toolStrip3
            //
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDocSeachCheckAll,
            this.btnDocSeachUncheckAll});
            this.toolStrip3.Location = new System.Drawing.Point(3, 18);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(193, 25);
            this.toolStrip3.TabIndex = 21;
            this.toolStrip3.TabStop = true;
            this.toolStrip3.Text = "toolStrip3";
            //
            // btnDocSeachCheckAll
            //
            this.btnDocSeachCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDocSeachCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnDocSeachCheckAll.Image")));
            this.btnDocSeachCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDocSeachCheckAll.Name = "btnDocSeachCheckAll";
            this.btnDocSeachCheckAll.Size = new System.Drawing.Size(81, 22);
        }
        #endregion
    }
}
