/*
 * Lays out the Cold request grid and pending-documents tab, registers nine tabs, then ends
 * initialization.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
	private void InitializeComponentPart12()
        {
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand12 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbColdRequest", -1);
			Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn74 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Cold");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn75 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Username");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn76 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
			Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn77 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Request");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn78 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.None, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn79 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Percentage");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn80 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DateRequest");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn81 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Docs");
			Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn82 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Type");
			Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab10 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabControl2.Click += new System.EventHandler(this.ultraTabControl2_Click);
			// 
			// ultraTabSharedControlsPage2
			// 
			this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
			this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(1242, 674);
			// 
			// tabColdRequestOutput
			// 
			this.tabColdRequestOutput.Controls.Add(this.btnRefreshColdRequestsGrid);
			this.tabColdRequestOutput.Controls.Add(this.btnCancelColdRequest);
			this.tabColdRequestOutput.Controls.Add(this.gridColdRequest);
			this.tabColdRequestOutput.Location = new System.Drawing.Point(-10000, -10000);
			this.tabColdRequestOutput.Name = "tabColdRequestOutput";
			this.tabColdRequestOutput.Size = new System.Drawing.Size(1246, 697);
			// 
			// btnRefreshColdRequestsGrid
			// 
			this.btnRefreshColdRequestsGrid.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			this.btnRefreshColdRequestsGrid.Location = new System.Drawing.Point(3, 4);
			this.btnRefreshColdRequestsGrid.Name = "btnRefreshColdRequestsGrid";
			this.btnRefreshColdRequestsGrid.Size = new System.Drawing.Size(94, 23);
			this.btnRefreshColdRequestsGrid.TabIndex = 14;
			this.btnRefreshColdRequestsGrid.Text = "Atualizar";
			this.btnRefreshColdRequestsGrid.Click += new System.EventHandler(this.btnRefreshColdRequestsGrid_Click);
			// 
			// btnCancelColdRequest
			// 
			this.btnCancelColdRequest.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			this.btnCancelColdRequest.Location = new System.Drawing.Point(102, 4);
			this.btnCancelColdRequest.Name = "btnCancelColdRequest";
			this.btnCancelColdRequest.Size = new System.Drawing.Size(94, 23);
			this.btnCancelColdRequest.TabIndex = 4;
			this.btnCancelColdRequest.Text = "Cancelar";
			this.btnCancelColdRequest.Click += new System.EventHandler(this.btnCancelColdRequest_Click);
			// 
			// gridColdRequest
			// 
			this.gridColdRequest.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridColdRequest.DataMember = "tbColdRequest";
			this.gridColdRequest.DataSource = this.dsColdRequestEntry;
			appearance74.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.gridColdRequest.DisplayLayout.Appearance = appearance74;
			this.gridColdRequest.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn74.Header.VisiblePosition = 0;
			ultraGridColumn74.Width = 152;
			ultraGridColumn75.Header.VisiblePosition = 1;
			ultraGridColumn75.Width = 168;
			appearance75.TextHAlignAsString = "Right";
			ultraGridColumn76.CellAppearance = appearance75;
			ultraGridColumn76.Header.VisiblePosition = 2;
			ultraGridColumn76.Width = 95;
			ultraGridColumn77.Header.VisiblePosition = 3;
			ultraGridColumn77.Width = 155;
			ultraGridColumn78.Header.VisiblePosition = 5;
			ultraGridColumn78.Width = 155;
			ultraGridColumn79.Header.VisiblePosition = 6;
			ultraGridColumn79.Width = 155;
			ultraGridColumn80.Header.VisiblePosition = 7;
			ultraGridColumn80.Width = 167;
			appearance76.TextHAlignAsString = "Right";
			ultraGridColumn81.CellAppearance = appearance76;
			ultraGridColumn81.Header.VisiblePosition = 8;
			ultraGridColumn81.Width = 91;
			ultraGridColumn82.Header.VisiblePosition = 4;
			ultraGridColumn82.Width = 107;
			ultraGridBand12.Columns.AddRange(new object[] {
            ultraGridColumn74,
            ultraGridColumn75,
            ultraGridColumn76,
            ultraGridColumn77,
            ultraGridColumn78,
            ultraGridColumn79,
            ultraGridColumn80,
            ultraGridColumn81,
            ultraGridColumn82});
			this.gridColdRequest.DisplayLayout.BandsSerializer.Add(ultraGridBand12);
			this.gridColdRequest.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridColdRequest.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance77.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance77.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance77.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance77.BorderColor = System.Drawing.SystemColors.Window;
			this.gridColdRequest.DisplayLayout.GroupByBox.Appearance = appearance77;
			appearance78.ForeColor = System.Drawing.SystemColors.GrayText;
			this.gridColdRequest.DisplayLayout.GroupByBox.BandLabelAppearance = appearance78;
			this.gridColdRequest.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridColdRequest.DisplayLayout.GroupByBox.Hidden = true;
			appearance79.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance79.BackColor2 = System.Drawing.SystemColors.Control;
			appearance79.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance79.ForeColor = System.Drawing.SystemColors.GrayText;
			this.gridColdRequest.DisplayLayout.GroupByBox.PromptAppearance = appearance79;
			this.gridColdRequest.DisplayLayout.MaxColScrollRegions = 1;
			this.gridColdRequest.DisplayLayout.MaxRowScrollRegions = 1;
			appearance80.BackColor = System.Drawing.SystemColors.Window;
			appearance80.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gridColdRequest.DisplayLayout.Override.ActiveCellAppearance = appearance80;
			this.gridColdRequest.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.gridColdRequest.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.gridColdRequest.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.gridColdRequest.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.gridColdRequest.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.gridColdRequest.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.gridColdRequest.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.gridColdRequest.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
			this.gridColdRequest.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridColdRequest.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.gridColdRequest.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.gridColdRequest.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.gridColdRequest.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.gridColdRequest.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.gridColdRequest.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.gridColdRequest.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.gridColdRequest.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.gridColdRequest.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance81.BackColor = System.Drawing.SystemColors.Window;
			this.gridColdRequest.DisplayLayout.Override.CardAreaAppearance = appearance81;
			appearance82.BorderColor = System.Drawing.Color.Silver;
			appearance82.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.gridColdRequest.DisplayLayout.Override.CellAppearance = appearance82;
			this.gridColdRequest.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.gridColdRequest.DisplayLayout.Override.CellPadding = 0;
			appearance83.BackColor = System.Drawing.SystemColors.Control;
			appearance83.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance83.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance83.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance83.BorderColor = System.Drawing.SystemColors.Window;
			this.gridColdRequest.DisplayLayout.Override.GroupByRowAppearance = appearance83;
			appearance84.TextHAlignAsString = "Left";
			this.gridColdRequest.DisplayLayout.Override.HeaderAppearance = appearance84;
			this.gridColdRequest.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.gridColdRequest.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance85.BackColor = System.Drawing.SystemColors.Window;
			appearance85.BorderColor = System.Drawing.Color.Silver;
			this.gridColdRequest.DisplayLayout.Override.RowAppearance = appearance85;
			this.gridColdRequest.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.gridColdRequest.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.gridColdRequest.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.gridColdRequest.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.gridColdRequest.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			appearance86.BackColor = System.Drawing.SystemColors.ControlLight;
			this.gridColdRequest.DisplayLayout.Override.TemplateAddRowAppearance = appearance86;
			this.gridColdRequest.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.gridColdRequest.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.gridColdRequest.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.gridColdRequest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridColdRequest.Location = new System.Drawing.Point(-2, 32);
			this.gridColdRequest.Name = "gridColdRequest";
			this.gridColdRequest.Size = new System.Drawing.Size(1247, 667);
			this.gridColdRequest.TabIndex = 2;
			this.gridColdRequest.Text = "ultraGrid1";
			this.gridColdRequest.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridColdRequest_InitializeRow);
			// 
			// dsColdRequestEntry
			// 
			this.dsColdRequestEntry.DataSetName = "dsColdRequestEntry";
			this.dsColdRequestEntry.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable5});
			// 
			// dataTable5
			// 
			this.dataTable5.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn81,
            this.dataColumn80,
            this.dataColumn82,
            this.dataColumn83,
            this.dataColumn84,
            this.dataColumn85,
            this.dataColumn86,
            this.dataColumn87,
            this.dataColumn140});
			this.dataTable5.TableName = "tbColdRequest";
			// 
			// dataColumn81
			// 
			this.dataColumn81.Caption = "Cold";
			this.dataColumn81.ColumnName = "Cold";
			// 
			// dataColumn80
			// 
			this.dataColumn80.Caption = "Usuário";
			this.dataColumn80.ColumnName = "Username";
			// 
			// dataColumn82
			// 
			this.dataColumn82.ColumnName = "ID";
			this.dataColumn82.DataType = typeof(int);
			// 
			// dataColumn83
			// 
			this.dataColumn83.Caption = "Solicitação";
			this.dataColumn83.ColumnName = "Request";
			// 
			// dataColumn84
			// 
			this.dataColumn84.ColumnName = "Status";
			// 
			// dataColumn85
			// 
			this.dataColumn85.Caption = "%";
			this.dataColumn85.ColumnName = "Percentage";
			// 
			// dataColumn86
			// 
			this.dataColumn86.Caption = "Data Solicitação";
			this.dataColumn86.ColumnName = "DateRequest";
			// 
			// dataColumn87
			// 
			this.dataColumn87.ColumnName = "Docs";
			this.dataColumn87.DataType = typeof(int);
			// 
			// dataColumn140
			// 
			this.dataColumn140.Caption = "Tipo";
			this.dataColumn140.ColumnName = "Type";
			// 
			// tabFinishPendingDocuments
			// 
			this.tabFinishPendingDocuments.Controls.Add(this.btnSaveCSVPendingDocuments);
			this.tabFinishPendingDocuments.Controls.Add(this.btnProcessPendingDocuments);
			this.tabFinishPendingDocuments.Controls.Add(this.prgBar);
			this.tabFinishPendingDocuments.Controls.Add(this.gridFinishPendingDocuments);
			this.tabFinishPendingDocuments.Controls.Add(this.btnSearchPendingDocuments);
			this.tabFinishPendingDocuments.Location = new System.Drawing.Point(-10000, -10000);
			this.tabFinishPendingDocuments.Name = "tabFinishPendingDocuments";
			this.tabFinishPendingDocuments.Size = new System.Drawing.Size(1246, 697);
			// 
			// btnSaveCSVPendingDocuments
			// 
			this.btnSaveCSVPendingDocuments.Enabled = false;
			this.btnSaveCSVPendingDocuments.Location = new System.Drawing.Point(11, 545);
			this.btnSaveCSVPendingDocuments.Name = "btnSaveCSVPendingDocuments";
			this.btnSaveCSVPendingDocuments.Size = new System.Drawing.Size(145, 23);
			this.btnSaveCSVPendingDocuments.TabIndex = 7;
			this.btnSaveCSVPendingDocuments.Text = "Salvar CSV";
			this.btnSaveCSVPendingDocuments.UseVisualStyleBackColor = true;
			this.btnSaveCSVPendingDocuments.Click += new System.EventHandler(this.btnSaveCSVPendingDocuments_Click);
			// 
			// btnProcessPendingDocuments
			// 
			this.btnProcessPendingDocuments.Enabled = false;
			this.btnProcessPendingDocuments.Location = new System.Drawing.Point(162, 545);
			this.btnProcessPendingDocuments.Name = "btnProcessPendingDocuments";
			this.btnProcessPendingDocuments.Size = new System.Drawing.Size(146, 23);
			this.btnProcessPendingDocuments.TabIndex = 8;
			this.btnProcessPendingDocuments.Text = "Processar";
			this.btnProcessPendingDocuments.UseVisualStyleBackColor = true;
			this.btnProcessPendingDocuments.Click += new System.EventHandler(this.btnProcessPendingDocuments_Click);
			// 
			// prgBar
			// 
			this.prgBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.prgBar.Location = new System.Drawing.Point(11, 574);
			this.prgBar.Name = "prgBar";
			this.prgBar.Size = new System.Drawing.Size(1221, 23);
			this.prgBar.TabIndex = 6;
			// 
			// gridFinishPendingDocuments
			// 
			this.gridFinishPendingDocuments.AllowUserToAddRows = false;
			this.gridFinishPendingDocuments.AllowUserToDeleteRows = false;
			this.gridFinishPendingDocuments.AllowUserToResizeRows = false;
			this.gridFinishPendingDocuments.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridFinishPendingDocuments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.gridFinishPendingDocuments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Job,
            this.LogDocId,
            this.DocumentKey,
            this.EmissionDate});
			this.gridFinishPendingDocuments.Location = new System.Drawing.Point(10, 41);
			this.gridFinishPendingDocuments.MultiSelect = false;
			this.gridFinishPendingDocuments.Name = "gridFinishPendingDocuments";
			this.gridFinishPendingDocuments.RowHeadersVisible = false;
			this.gridFinishPendingDocuments.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.gridFinishPendingDocuments.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridFinishPendingDocuments.Size = new System.Drawing.Size(1222, 498);
			this.gridFinishPendingDocuments.TabIndex = 5;
			// 
			// Job
			// 
			this.Job.FillWeight = 78.94147F;
			this.Job.HeaderText = "Job";
			this.Job.Name = "Job";
			this.Job.ReadOnly = true;
			this.Job.Width = 150;
			// 
			// LogDocId
			// 
			this.LogDocId.FillWeight = 304.5685F;
			this.LogDocId.HeaderText = "Id do Documento";
			this.LogDocId.Name = "LogDocId";
			this.LogDocId.ReadOnly = true;
			this.LogDocId.Width = 150;
			// 
			// DocumentKey
			// 
			this.DocumentKey.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.DocumentKey.FillWeight = 8.244996F;
			this.DocumentKey.HeaderText = "Chave do Documento";
			this.DocumentKey.Name = "DocumentKey";
			this.DocumentKey.ReadOnly = true;
			// 
			// EmissionDate
			// 
			this.EmissionDate.FillWeight = 8.244996F;
			this.EmissionDate.HeaderText = "Data de Emissão";
			this.EmissionDate.Name = "EmissionDate";
			this.EmissionDate.ReadOnly = true;
			this.EmissionDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.EmissionDate.Width = 150;
			// 
			// btnSearchPendingDocuments
			// 
			this.btnSearchPendingDocuments.Location = new System.Drawing.Point(11, 12);
			this.btnSearchPendingDocuments.Name = "btnSearchPendingDocuments";
			this.btnSearchPendingDocuments.Size = new System.Drawing.Size(146, 23);
			this.btnSearchPendingDocuments.TabIndex = 4;
			this.btnSearchPendingDocuments.Text = "Pesquisar";
			this.btnSearchPendingDocuments.UseVisualStyleBackColor = true;
			this.btnSearchPendingDocuments.Click += new System.EventHandler(this.btnSearchPendingDocuments_Click);
			// 
			// ultraLabel7
			// 
			this.ultraLabel7.AutoSize = true;
			this.ultraLabel7.Location = new System.Drawing.Point(8, 25);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(31, 14);
			this.ultraLabel7.TabIndex = 1;
			this.ultraLabel7.Text = "Cold:";
			// 
			// btnRefreshColdRequestGrid
			// 
			this.btnRefreshColdRequestGrid.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			this.btnRefreshColdRequestGrid.Location = new System.Drawing.Point(4, 4);
			this.btnRefreshColdRequestGrid.Name = "btnRefreshColdRequestGrid";
			this.btnRefreshColdRequestGrid.Size = new System.Drawing.Size(94, 23);
			this.btnRefreshColdRequestGrid.TabIndex = 3;
			this.btnRefreshColdRequestGrid.Text = "Atualizar";
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.tabPendingProcessOutput);
			this.ultraTabControl1.Controls.Add(this.tabDeferredProcessOutput);
			this.ultraTabControl1.Controls.Add(this.tabPending);
			this.ultraTabControl1.Controls.Add(this.tabPendingProcessInput);
			this.ultraTabControl1.Controls.Add(this.tabDeferredProcessInput);
			this.ultraTabControl1.Controls.Add(this.tabAdvancedProcedures);
			this.ultraTabControl1.Controls.Add(this.tabColdRequestOutput);
			this.ultraTabControl1.Controls.Add(this.tabFinishPendingDocuments);
			this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Size = new System.Drawing.Size(1250, 720);
			this.ultraTabControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
			this.ultraTabControl1.TabIndex = 0;
			ultraTab2.TabPage = this.ultraTabPageControl1;
			ultraTab2.Text = "Procedimentos comuns";
			ultraTab3.TabPage = this.tabPendingProcessOutput;
			ultraTab3.Text = "Processos pendentes";
			ultraTab4.TabPage = this.tabDeferredProcessOutput;
			ultraTab4.Text = "Processos adiados";
			ultraTab5.TabPage = this.tabPendingProcessInput;
			ultraTab5.Text = "Processos pendentes";
			ultraTab6.TabPage = this.tabDeferredProcessInput;
			ultraTab6.Text = "Processos adiados";
			ultraTab7.TabPage = this.tabPending;
			ultraTab7.Text = "Pendências";
			ultraTab8.TabPage = this.tabAdvancedProcedures;
			ultraTab8.Text = "Procedimentos avançados";
			ultraTab9.TabPage = this.tabColdRequestOutput;
			ultraTab9.Text = "Solicitações Cold";
			ultraTab10.TabPage = this.tabFinishPendingDocuments;
			ultraTab10.Text = "Finalizar Documentos Pendentes";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab8,
            ultraTab9,
            ultraTab10});
			this.ultraTabControl1.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Standard;
			this.ultraTabControl1.Click += new System.EventHandler(this.ultraTabControl1_Click);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(1246, 697);
			// 
			// ultraToolTipManager1
			// 
			this.ultraToolTipManager1.ContainingControl = this;
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.Filter = "Arquivos CSV (Excel)|*.csv";
			this.saveFileDialog.Title = "Salvar pendências";
			// 
			// ultraToolTipManager2
			// 
			this.ultraToolTipManager2.ContainingControl = this;
			// 
			// sfdFinishPendingDocuments
			// 
			this.sfdFinishPendingDocuments.Filter = "Arquivos CSV (Excel)|*.csv";
			this.sfdFinishPendingDocuments.Title = "Salvar resultados";
			// 
			// ProcessorManagerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ultraTabControl1);
			this.Name = "ProcessorManagerControl";
			this.Size = new System.Drawing.Size(1250, 720);
			this.ultraTabPageControl2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox15)).EndInit();
			this.ultraGroupBox15.ResumeLayout(false);
			this.ultraGroupBox15.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbProcessEndDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbProcessStartDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbEmissionEndDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbEmissionStartDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFilterProcessDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFilterEmissionDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtJobsAdvanced)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDocumentKeyAdvanced)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNDocAdvanced)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox13)).EndInit();
			this.ultraGroupBox13.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
			this.ultraGroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridEvents)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsAdvanced)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbDocuments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbMessages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbProcess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbLot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbOfflineConnectionsConfig)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbOfflineConnectionsAutomatic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbEvents)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbCacheInstances)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox20)).EndInit();
			this.ultraGroupBox20.ResumeLayout(false);
			this.ultraGroupBox20.PerformLayout();
			this.toolStrip4.ResumeLayout(false);
			this.toolStrip4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridMessages)).EndInit();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox17)).EndInit();
			this.ultraGroupBox17.ResumeLayout(false);
			this.ultraGroupBox17.PerformLayout();
			this.toolStrip5.ResumeLayout(false);
			this.toolStrip5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridStatus)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox19)).EndInit();
			this.ultraGroupBox19.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridLots)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox18)).EndInit();
			this.ultraGroupBox18.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridProcess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox16)).EndInit();
			this.ultraGroupBox16.ResumeLayout(false);
			this.ultraGroupBox16.PerformLayout();
			this.toolStrip3.ResumeLayout(false);
			this.toolStrip3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridDocuments)).EndInit();
			this.tabAdvancedCadastre.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox21)).EndInit();
			this.ultraGroupBox21.ResumeLayout(false);
			this.ultraGroupBox21.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbColdConnections)).EndInit();
			this.ultraTabPageControl4.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox23)).EndInit();
			this.ultraGroupBox23.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridOfflineConnectionsAutomatic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox22)).EndInit();
			this.ultraGroupBox22.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridOfflineConnectionsConfig)).EndInit();
			this.ultraTabPageControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox24)).EndInit();
			this.ultraGroupBox24.ResumeLayout(false);
			this.ultraGroupBox24.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbCacheInstances)).EndInit();
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupInputDocuments)).EndInit();
			this.groupInputDocuments.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).EndInit();
			this.ultraGroupBox10.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox12)).EndInit();
			this.ultraGroupBox12.ResumeLayout(false);
			this.panInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupOutputDocuments)).EndInit();
			this.groupOutputDocuments.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
			this.ultraGroupBox5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupDocuments)).EndInit();
			this.groupDocuments.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupLots)).EndInit();
			this.groupLots.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
			this.ultraGroupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox14)).EndInit();
			this.ultraGroupBox14.ResumeLayout(false);
			this.ultraGroupBox14.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtJobs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSerie)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDocumentKey)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNrDoc)).EndInit();
			this.tabPendingProcessOutput.ResumeLayout(false);
			this.tabPendingProcessOutput.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtTimeLimitAlert)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
			this.ultraGroupBox6.ResumeLayout(false);
			this.ultraGroupBox6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtCountB2BEventDirectory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkB2BEventDirectory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountB2BDirectory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountB2BEvent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkB2BDirectory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkB2BEvent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdSendEvent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdSendEvent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountLoteEvento)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkLoteEvento)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountEvento)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEvento)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountDocEvento)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDocEvento)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountAdjust)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAdjust)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountRegistry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkRegistry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdRelated)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdRelated)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountB2B)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkB2B)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountCancInutCTe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCancInutCTe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdUpdateReplaced)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdUpdateReplaced)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdUpdateVoided)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdUpdateVoided)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountCancInut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCancInut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountInut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkInut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountRec)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountRetRec)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountImprControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountForms)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdCanc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdAut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountSend)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkRec)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdCanc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkForms)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdAut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkImprControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkRetRec)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSend)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridPendingProcess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsPendingProcess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
			this.tabDeferredProcessOutput.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).EndInit();
			this.ultraGroupBox7.ResumeLayout(false);
			this.ultraGroupBox7.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtCountB2BEventDirectoryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountB2BDirectoryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkB2BEventDirectoryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountB2BEventDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkB2BDirectoryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkB2BEventDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdSendEventDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdSendEventDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountLoteEventoDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkLoteEventoDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountEventoDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEventoDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountDocEventoDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDocEventoDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountAdjustDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAdjustDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountRegistryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkRegistryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdRelatedDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdRelatedDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountB2BDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkB2BDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountCancInutCTeDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCancInutCTeDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdUpdateReplacedDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdUpdateReplacedDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdUpdateVoidedDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdUpdateVoidedDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountCancInutDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCancInutDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountInutDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkInutDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountCancelDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCancelDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountRecDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountRetRecDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountImprControlDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountFormsDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdCancDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdAutDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountSendDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkRecDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdCancDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFormsDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdAutDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkImprControlDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkRetRecDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSendDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDeferredProcess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsDeferredProcess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
			this.tabPendingProcessInput.ResumeLayout(false);
			this.tabPendingProcessInput.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtTimeLimitAlertEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).EndInit();
			this.ultraGroupBox9.ResumeLayout(false);
			this.ultraGroupBox9.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtCountEventIntegrationEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEventIntegrationEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdSendEventEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdSendEventEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountEventSearch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEventSearch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateReject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIntegrateReject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateCanc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIntegrateCanc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountProcCancCTe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProcCancCTe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountProcCTe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProcCTe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountProcCancNFe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProcCancNFe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateAuth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdCancEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdAuthEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountProcNFe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIntegrateAuth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdCancEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdAuthEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProcNFe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridPendingProcessEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsPendingProcessEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable3)).EndInit();
			this.tabDeferredProcessInput.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridDeferredProcessEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsDeferredProcessEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).EndInit();
			this.ultraGroupBox11.ResumeLayout(false);
			this.ultraGroupBox11.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtCountEventIntegrationEntryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEventIntegrationEntryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdSendEventEntryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdSendEventEntryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountEventSearchDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEventSearchDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateRejectDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIntegrateRejectDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateCancDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIntegrateCancDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountProcCancCTeDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProcCancCTeDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountProcCTeDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProcCTeDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountProcCancNFeDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProcCancNFeDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateAuthDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdCancEntryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountColdAuthEntryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCountProcNFeDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIntegrateAuthDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdCancEntryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkColdAuthEntryDef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProcNFeDef)).EndInit();
			this.tabPending.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).EndInit();
			this.ultraGroupBox8.ResumeLayout(false);
			this.ultraGroupBox8.PerformLayout();
			this.tabAdvancedProcedures.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).EndInit();
			this.ultraTabControl2.ResumeLayout(false);
			this.tabColdRequestOutput.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridColdRequest)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsColdRequestEntry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable5)).EndInit();
			this.tabFinishPendingDocuments.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridFinishPendingDocuments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

        }
    }
}
