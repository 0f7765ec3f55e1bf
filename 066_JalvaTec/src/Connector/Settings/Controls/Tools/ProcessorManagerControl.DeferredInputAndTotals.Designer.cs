using System.Windows.Forms;
using System;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    partial class ProcessorManagerControl
    {
        #region [Controles]

        private void InitializeComponentPart11()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();

            // 
            // gridDeferredProcessEntry
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDeferredProcessEntry.DisplayLayout.Override.GroupByRowAppearance = appearance1;
            appearance3.TextHAlignAsString = "Left";
            this.gridDeferredProcessEntry.DisplayLayout.Override.HeaderAppearance = appearance3;
            this.gridDeferredProcessEntry.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridDeferredProcessEntry.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.BorderColor = System.Drawing.Color.Silver;
            this.gridDeferredProcessEntry.DisplayLayout.Override.RowAppearance = appearance5;
            this.gridDeferredProcessEntry.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridDeferredProcessEntry.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridDeferredProcessEntry.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridDeferredProcessEntry.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridDeferredProcessEntry.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance7.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridDeferredProcessEntry.DisplayLayout.Override.TemplateAddRowAppearance = appearance7;
            this.gridDeferredProcessEntry.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridDeferredProcessEntry.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridDeferredProcessEntry.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridDeferredProcessEntry.Location = new System.Drawing.Point(-2, 32);
            this.gridDeferredProcessEntry.Name = "gridDeferredProcessEntry";
            this.gridDeferredProcessEntry.Size = new System.Drawing.Size(1248, 500);
            this.gridDeferredProcessEntry.TabIndex = 17;
            this.gridDeferredProcessEntry.Text = "ultraGrid1";
            this.gridDeferredProcessEntry.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(gridDeferredProcessEntry_AfterSelectChange);
            this.gridDeferredProcessEntry.Click += new System.EventHandler(this.gridDeferredProcessEntry_Click);
            // 
            // dsDeferredProcessEntry
            // 
            this.dsDeferredProcessEntry.DataSetName = "dsDeferredProcessEntry";
            this.dsDeferredProcessEntry.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable4});
            // 
            // dataTable4
            // 
            this.dataTable4.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn53,
            this.dataColumn54,
            this.dataColumn55,
            this.dataColumn57,
            this.dataColumn58,
            this.dataColumn59,
            this.dataColumn60,
            this.dataColumn63,
            this.dataColumn66,
            this.dataColumn69,
            this.dataColumn70,
            this.dataColumn130,
            this.dataColumn131,
            this.dataColumn132});
            this.dataTable4.TableName = "tbDeferredProcessEntry";
            // 
            // dataColumn53
            // 
            this.dataColumn53.Caption = "Id";
            this.dataColumn53.ColumnName = "JOBID";
            this.dataColumn53.DataType = typeof(int);
            // 
            // dataColumn54
            // 
            this.dataColumn54.Caption = "Job";
            this.dataColumn54.ColumnName = "JOBNAME";
            // 
            // dataColumn55
            // 
            this.dataColumn55.Caption = "ProcNFe";
            this.dataColumn55.ColumnName = "ProcNFe";
            this.dataColumn55.DataType = typeof(int);
            // 
            // dataColumn57
            // 
            this.dataColumn57.Caption = "ProcCancNFe";
            this.dataColumn57.ColumnName = "ProcCancNFe";
            this.dataColumn57.DataType = typeof(int);
            // 
            // dataColumn58
            // 
            this.dataColumn58.ColumnName = "ProcCTe";
            this.dataColumn58.DataType = typeof(int);
            // 
            // dataColumn59
            // 
            this.dataColumn59.Caption = "ProcCancCTe";
            this.dataColumn59.ColumnName = "ProcCancCTe";
            this.dataColumn59.DataType = typeof(int);
            // 
            // dataColumn60
            // 
            this.dataColumn60.ColumnName = "Cold - Autorização";
            this.dataColumn60.DataType = typeof(int);
            // 
            // dataColumn63
            // 
            this.dataColumn63.ColumnName = "Cold - Cancelamento";
            this.dataColumn63.DataType = typeof(int);
            // 
            // dataColumn66
            // 
            this.dataColumn66.ColumnName = "Integração - Autorização";
            this.dataColumn66.DataType = typeof(int);
            // 
            // dataColumn69
            // 
            this.dataColumn69.ColumnName = "Integração - Cancelamento";
            this.dataColumn69.DataType = typeof(int);
            // 
            // dataColumn70
            // 
            this.dataColumn70.ColumnName = "Integração - Rejeição";
            this.dataColumn70.DataType = typeof(int);
            // 
            // dataColumn130
            // 
            this.dataColumn130.Caption = "Busca de Evento";
            this.dataColumn130.ColumnName = "EventSearch";
            this.dataColumn130.DataType = typeof(int);
            // 
            // dataColumn131
            // 
            this.dataColumn131.Caption = "Envio de Evento Cold";
            this.dataColumn131.ColumnName = "ColdSendEventEntry";
            this.dataColumn131.DataType = typeof(int);
            // 
            // dataColumn132
            // 
            this.dataColumn132.Caption = "Integração de Evento";
            this.dataColumn132.ColumnName = "EventIntegrationEntry";
            this.dataColumn132.DataType = typeof(int);
            // 
            // btnRefreshDeferredProcessEntry
            // 
            this.btnRefreshDeferredProcessEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnRefreshDeferredProcessEntry.Location = new System.Drawing.Point(4, 4);
            this.btnRefreshDeferredProcessEntry.Name = "btnRefreshDeferredProcessEntry";
            this.btnRefreshDeferredProcessEntry.Size = new System.Drawing.Size(94, 23);
            this.btnRefreshDeferredProcessEntry.TabIndex = 16;
            this.btnRefreshDeferredProcessEntry.Text = "Atualizar";
            this.btnRefreshDeferredProcessEntry.Click += new System.EventHandler(this.btnRefreshDeferredProcessEntry_Click);
            ultraGroupBox11.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.ultraGroupBox11.Controls.Add(this.lblOfEventIntegrationEntryDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountEventIntegrationEntryDef);
            this.ultraGroupBox11.Controls.Add(this.chkEventIntegrationEntryDef);
            this.ultraGroupBox11.Controls.Add(this.lblOfColdSendEventEntryDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountColdSendEventEntryDef);
            this.ultraGroupBox11.Controls.Add(this.chkColdSendEventEntryDef);
            this.ultraGroupBox11.Controls.Add(this.lblOfEventSearchDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountEventSearchDef);
            this.ultraGroupBox11.Controls.Add(this.chkEventSearchDef);
            this.ultraGroupBox11.Controls.Add(this.lbOfIntegrateRejectDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountIntegrateRejectDef);
            this.ultraGroupBox11.Controls.Add(this.chkIntegrateRejectDef);
            this.ultraGroupBox11.Controls.Add(this.lbOfIntegrateCancDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountIntegrateCancDef);
            this.ultraGroupBox11.Controls.Add(this.chkIntegrateCancDef);
            this.ultraGroupBox11.Controls.Add(this.lbOfProcCancCTeDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountProcCancCTeDef);
            this.ultraGroupBox11.Controls.Add(this.chkProcCancCTeDef);
            this.ultraGroupBox11.Controls.Add(this.lbOfProcCTeDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountProcCTeDef);
            this.ultraGroupBox11.Controls.Add(this.chkProcCTeDef);
            this.ultraGroupBox11.Controls.Add(this.lbOfProcCancNFeDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountProcCancNFeDef);
            this.ultraGroupBox11.Controls.Add(this.chkProcCancNFeDef);
            this.ultraGroupBox11.Controls.Add(this.lbOfIntegrateAuthDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountIntegrateAuthDef);
            this.ultraGroupBox11.Controls.Add(this.lbOfColdCancEntryDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountColdCancEntryDef);
            this.ultraGroupBox11.Controls.Add(this.lbOfColdAuthEntryDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountColdAuthEntryDef);
            this.ultraGroupBox11.Controls.Add(this.lbOfProcNFeDef);
            this.ultraGroupBox11.Controls.Add(this.txtCountProcNFeDef);
            this.ultraGroupBox11.Controls.Add(this.btnCancelDeferEntry);
            this.ultraGroupBox11.Controls.Add(this.btnAbortEntry);
            this.ultraGroupBox11.Controls.Add(this.chkIntegrateAuthDef);
            this.ultraGroupBox11.Controls.Add(this.chkColdCancEntryDef);
            this.ultraGroupBox11.Controls.Add(this.chkColdAuthEntryDef);
            this.ultraGroupBox11.Controls.Add(this.chkProcNFeDef);
            this.ultraGroupBox11.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraGroupBox11.Location = new System.Drawing.Point(0, 533);
            this.ultraGroupBox11.Name = "ultraGroupBox11";
            this.ultraGroupBox11.Size = new System.Drawing.Size(1246, 164);
            this.ultraGroupBox11.TabIndex = 18;
            this.ultraGroupBox11.Text = "Ações";
            // 
            // lblOfEventIntegrationEntryDef
            // 
            this.lblOfEventIntegrationEntryDef.AutoSize = true;
            this.lblOfEventIntegrationEntryDef.Location = new System.Drawing.Point(443, 133);
            this.lblOfEventIntegrationEntryDef.Name = "lblOfEventIntegrationEntryDef";
            this.lblOfEventIntegrationEntryDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfEventIntegrationEntryDef.TabIndex = 92;
            this.lblOfEventIntegrationEntryDef.Text = "de XX";
            this.lblOfEventIntegrationEntryDef.Visible = false;
            // 
            // txtCountEventIntegrationEntryDef
            // 
            this.txtCountEventIntegrationEntryDef.AlwaysInEditMode = true;
            this.txtCountEventIntegrationEntryDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountEventIntegrationEntryDef.Location = new System.Drawing.Point(397, 129);
            this.txtCountEventIntegrationEntryDef.MinValue = 1;
            this.txtCountEventIntegrationEntryDef.Name = "txtCountEventIntegrationEntryDef";
            this.txtCountEventIntegrationEntryDef.PromptChar = ' ';
            this.txtCountEventIntegrationEntryDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountEventIntegrationEntryDef.TabIndex = 23;
            this.txtCountEventIntegrationEntryDef.Value = 1;
            this.txtCountEventIntegrationEntryDef.Visible = false;
            this.txtCountEventIntegrationEntryDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkEventIntegrationEntryDef
            // 
            this.chkEventIntegrationEntryDef.Enabled = false;
            this.chkEventIntegrationEntryDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkEventIntegrationEntryDef.Location = new System.Drawing.Point(231, 130);
            this.chkEventIntegrationEntryDef.Name = "chkEventIntegrationEntryDef";
            this.chkEventIntegrationEntryDef.Size = new System.Drawing.Size(160, 20);
            this.chkEventIntegrationEntryDef.TabIndex = 22;
            this.chkEventIntegrationEntryDef.Text = "Integração de Evento";
            this.chkEventIntegrationEntryDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // lblOfColdSendEventEntryDef
            // 
            this.lblOfColdSendEventEntryDef.AutoSize = true;
            this.lblOfColdSendEventEntryDef.Location = new System.Drawing.Point(443, 111);
            this.lblOfColdSendEventEntryDef.Name = "lblOfColdSendEventEntryDef";
            this.lblOfColdSendEventEntryDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfColdSendEventEntryDef.TabIndex = 89;
            this.lblOfColdSendEventEntryDef.Text = "de XX";
            this.lblOfColdSendEventEntryDef.Visible = false;
            // 
            // txtCountColdSendEventEntryDef
            // 
            this.txtCountColdSendEventEntryDef.AlwaysInEditMode = true;
            this.txtCountColdSendEventEntryDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountColdSendEventEntryDef.Location = new System.Drawing.Point(397, 107);
            this.txtCountColdSendEventEntryDef.MinValue = 1;
            this.txtCountColdSendEventEntryDef.Name = "txtCountColdSendEventEntryDef";
            this.txtCountColdSendEventEntryDef.PromptChar = ' ';
            this.txtCountColdSendEventEntryDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdSendEventEntryDef.TabIndex = 21;
            this.txtCountColdSendEventEntryDef.Value = 1;
            this.txtCountColdSendEventEntryDef.Visible = false;
            this.txtCountColdSendEventEntryDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdSendEventEntryDef
            // 
            this.chkColdSendEventEntryDef.Enabled = false;
            this.chkColdSendEventEntryDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdSendEventEntryDef.Location = new System.Drawing.Point(231, 108);
            this.chkColdSendEventEntryDef.Name = "chkColdSendEventEntryDef";
            this.chkColdSendEventEntryDef.Size = new System.Drawing.Size(160, 20);
            this.chkColdSendEventEntryDef.TabIndex = 20;
            this.chkColdSendEventEntryDef.Text = "Envio de Evento Cold";
            this.chkColdSendEventEntryDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // lblOfEventSearchDef
            // 
            this.lblOfEventSearchDef.AutoSize = true;
            this.lblOfEventSearchDef.Location = new System.Drawing.Point(443, 89);
            this.lblOfEventSearchDef.Name = "lblOfEventSearchDef";
            this.lblOfEventSearchDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfEventSearchDef.TabIndex = 86;
            this.lblOfEventSearchDef.Text = "de XX";
            this.lblOfEventSearchDef.Visible = false;
            // 
            // txtCountEventSearchDef
            // 
            this.txtCountEventSearchDef.AlwaysInEditMode = true;
            this.txtCountEventSearchDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountEventSearchDef.Location = new System.Drawing.Point(397, 85);
            this.txtCountEventSearchDef.MinValue = 1;
            this.txtCountEventSearchDef.Name = "txtCountEventSearchDef";
            this.txtCountEventSearchDef.PromptChar = ' ';
            this.txtCountEventSearchDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountEventSearchDef.TabIndex = 19;
            this.txtCountEventSearchDef.Value = 1;
            this.txtCountEventSearchDef.Visible = false;
            this.txtCountEventSearchDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkEventSearchDef
            // 
            this.chkEventSearchDef.Enabled = false;
            this.chkEventSearchDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkEventSearchDef.Location = new System.Drawing.Point(231, 86);
            this.chkEventSearchDef.Name = "chkEventSearchDef";
            this.chkEventSearchDef.Size = new System.Drawing.Size(160, 20);
            this.chkEventSearchDef.TabIndex = 18;
            this.chkEventSearchDef.Text = "Busca de Eventos";
            this.chkEventSearchDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // lbOfIntegrateRejectDef
            // 
            this.lbOfIntegrateRejectDef.AutoSize = true;
            this.lbOfIntegrateRejectDef.Location = new System.Drawing.Point(443, 67);
            this.lbOfIntegrateRejectDef.Name = "lbOfIntegrateRejectDef";
            this.lbOfIntegrateRejectDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfIntegrateRejectDef.TabIndex = 80;
            this.lbOfIntegrateRejectDef.Text = "de XX";
            this.lbOfIntegrateRejectDef.Visible = false;
            // 
            // txtCountIntegrateRejectDef
            // 
            this.txtCountIntegrateRejectDef.AlwaysInEditMode = true;
            this.txtCountIntegrateRejectDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountIntegrateRejectDef.Location = new System.Drawing.Point(397, 63);
            this.txtCountIntegrateRejectDef.MinValue = 1;
            this.txtCountIntegrateRejectDef.Name = "txtCountIntegrateRejectDef";
            this.txtCountIntegrateRejectDef.PromptChar = ' ';
            this.txtCountIntegrateRejectDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountIntegrateRejectDef.TabIndex = 17;
            this.txtCountIntegrateRejectDef.Value = 1;
            this.txtCountIntegrateRejectDef.Visible = false;
            this.txtCountIntegrateRejectDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkIntegrateRejectDef
            // 
            this.chkIntegrateRejectDef.Enabled = false;
            this.chkIntegrateRejectDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateRejectDef.Location = new System.Drawing.Point(231, 64);
            this.chkIntegrateRejectDef.Name = "chkIntegrateRejectDef";
            this.chkIntegrateRejectDef.Size = new System.Drawing.Size(160, 20);
            this.chkIntegrateRejectDef.TabIndex = 16;
            this.chkIntegrateRejectDef.Text = "Integração - Rejeição";
            this.chkIntegrateRejectDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // lbOfIntegrateCancDef
            // 
            this.lbOfIntegrateCancDef.AutoSize = true;
            this.lbOfIntegrateCancDef.Location = new System.Drawing.Point(443, 45);
            this.lbOfIntegrateCancDef.Name = "lbOfIntegrateCancDef";
            this.lbOfIntegrateCancDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfIntegrateCancDef.TabIndex = 77;
            this.lbOfIntegrateCancDef.Text = "de XX";
            this.lbOfIntegrateCancDef.Visible = false;
            // 
            // txtCountIntegrateCancDef
            // 
            this.txtCountIntegrateCancDef.AlwaysInEditMode = true;
            this.txtCountIntegrateCancDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountIntegrateCancDef.Location = new System.Drawing.Point(397, 41);
            this.txtCountIntegrateCancDef.MinValue = 1;
            this.txtCountIntegrateCancDef.Name = "txtCountIntegrateCancDef";
            this.txtCountIntegrateCancDef.PromptChar = ' ';
            this.txtCountIntegrateCancDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountIntegrateCancDef.TabIndex = 15;
            this.txtCountIntegrateCancDef.Value = 1;
            this.txtCountIntegrateCancDef.Visible = false;
            this.txtCountIntegrateCancDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkIntegrateCancDef
            // 
            this.chkIntegrateCancDef.Enabled = false;
            this.chkIntegrateCancDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateCancDef.Location = new System.Drawing.Point(231, 42);
            this.chkIntegrateCancDef.Name = "chkIntegrateCancDef";
            this.chkIntegrateCancDef.Size = new System.Drawing.Size(160, 20);
            this.chkIntegrateCancDef.TabIndex = 14;
            this.chkIntegrateCancDef.Text = "Integração - Cancelamento";
            this.chkIntegrateCancDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // lbOfProcCancCTeDef
            // 
            this.lbOfProcCancCTeDef.AutoSize = true;
            this.lbOfProcCancCTeDef.Location = new System.Drawing.Point(190, 89);
            this.lbOfProcCancCTeDef.Name = "lbOfProcCancCTeDef";
            this.lbOfProcCancCTeDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfProcCancCTeDef.TabIndex = 69;
            this.lbOfProcCancCTeDef.Text = "de XX";
            this.lbOfProcCancCTeDef.Visible = false;
            // 
            // txtCountProcCancCTeDef
            // 
            this.txtCountProcCancCTeDef.AlwaysInEditMode = true;
            this.txtCountProcCancCTeDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountProcCancCTeDef.Location = new System.Drawing.Point(144, 85);
            this.txtCountProcCancCTeDef.MinValue = 1;
            this.txtCountProcCancCTeDef.Name = "txtCountProcCancCTeDef";
            this.txtCountProcCancCTeDef.PromptChar = ' ';
            this.txtCountProcCancCTeDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountProcCancCTeDef.TabIndex = 7;
            this.txtCountProcCancCTeDef.Value = 1;
            this.txtCountProcCancCTeDef.Visible = false;
            this.txtCountProcCancCTeDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkProcCancCTeDef
            // 
            this.chkProcCancCTeDef.Enabled = false;
            this.chkProcCancCTeDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcCancCTeDef.Location = new System.Drawing.Point(9, 86);
            this.chkProcCancCTeDef.Name = "chkProcCancCTeDef";
            this.chkProcCancCTeDef.Size = new System.Drawing.Size(129, 20);
            this.chkProcCancCTeDef.TabIndex = 6;
            this.chkProcCancCTeDef.Text = "ProcCancCTe";
            this.chkProcCancCTeDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // lbOfProcCTeDef
            // 
            this.lbOfProcCTeDef.AutoSize = true;
            this.lbOfProcCTeDef.Location = new System.Drawing.Point(190, 67);
            this.lbOfProcCTeDef.Name = "lbOfProcCTeDef";
            this.lbOfProcCTeDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfProcCTeDef.TabIndex = 68;
            this.lbOfProcCTeDef.Text = "de XX";
            this.lbOfProcCTeDef.Visible = false;
            // 
            // txtCountProcCTeDef
            // 
            this.txtCountProcCTeDef.AlwaysInEditMode = true;
            this.txtCountProcCTeDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountProcCTeDef.Location = new System.Drawing.Point(144, 63);
            this.txtCountProcCTeDef.MinValue = 1;
            this.txtCountProcCTeDef.Name = "txtCountProcCTeDef";
            this.txtCountProcCTeDef.PromptChar = ' ';
            this.txtCountProcCTeDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountProcCTeDef.TabIndex = 5;
            this.txtCountProcCTeDef.Value = 1;
            this.txtCountProcCTeDef.Visible = false;
            this.txtCountProcCTeDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkProcCTeDef
            // 
            this.chkProcCTeDef.Enabled = false;
            this.chkProcCTeDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcCTeDef.Location = new System.Drawing.Point(9, 64);
            this.chkProcCTeDef.Name = "chkProcCTeDef";
            this.chkProcCTeDef.Size = new System.Drawing.Size(129, 20);
            this.chkProcCTeDef.TabIndex = 4;
            this.chkProcCTeDef.Text = "ProcCTe";
            this.chkProcCTeDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // lbOfProcCancNFeDef
            // 
            this.lbOfProcCancNFeDef.AutoSize = true;
            this.lbOfProcCancNFeDef.Location = new System.Drawing.Point(190, 45);
            this.lbOfProcCancNFeDef.Name = "lbOfProcCancNFeDef";
            this.lbOfProcCancNFeDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfProcCancNFeDef.TabIndex = 36;
            this.lbOfProcCancNFeDef.Text = "de XX";
            this.lbOfProcCancNFeDef.Visible = false;
            // 
            // txtCountProcCancNFeDef
            // 
            this.txtCountProcCancNFeDef.AlwaysInEditMode = true;
            this.txtCountProcCancNFeDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountProcCancNFeDef.Location = new System.Drawing.Point(144, 41);
            this.txtCountProcCancNFeDef.MinValue = 1;
            this.txtCountProcCancNFeDef.Name = "txtCountProcCancNFeDef";
            this.txtCountProcCancNFeDef.PromptChar = ' ';
            this.txtCountProcCancNFeDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountProcCancNFeDef.TabIndex = 3;
            this.txtCountProcCancNFeDef.Value = 1;
            this.txtCountProcCancNFeDef.Visible = false;
            this.txtCountProcCancNFeDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkProcCancNFeDef
            // 
            this.chkProcCancNFeDef.Enabled = false;
            this.chkProcCancNFeDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcCancNFeDef.Location = new System.Drawing.Point(9, 42);
            this.chkProcCancNFeDef.Name = "chkProcCancNFeDef";
            this.chkProcCancNFeDef.Size = new System.Drawing.Size(129, 20);
            this.chkProcCancNFeDef.TabIndex = 2;
            this.chkProcCancNFeDef.Text = "ProcCancNFe";
            this.chkProcCancNFeDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // lbOfIntegrateAuthDef
            // 
            this.lbOfIntegrateAuthDef.AutoSize = true;
            this.lbOfIntegrateAuthDef.Location = new System.Drawing.Point(443, 23);
            this.lbOfIntegrateAuthDef.Name = "lbOfIntegrateAuthDef";
            this.lbOfIntegrateAuthDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfIntegrateAuthDef.TabIndex = 33;
            this.lbOfIntegrateAuthDef.Text = "de XX";
            this.lbOfIntegrateAuthDef.Visible = false;
            // 
            // txtCountIntegrateAuthDef
            // 
            this.txtCountIntegrateAuthDef.AlwaysInEditMode = true;
            this.txtCountIntegrateAuthDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountIntegrateAuthDef.Location = new System.Drawing.Point(397, 19);
            this.txtCountIntegrateAuthDef.MinValue = 1;
            this.txtCountIntegrateAuthDef.Name = "txtCountIntegrateAuthDef";
            this.txtCountIntegrateAuthDef.PromptChar = ' ';
            this.txtCountIntegrateAuthDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountIntegrateAuthDef.TabIndex = 13;
            this.txtCountIntegrateAuthDef.Value = 1;
            this.txtCountIntegrateAuthDef.Visible = false;
            this.txtCountIntegrateAuthDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // lbOfColdCancEntryDef
            // 
            this.lbOfColdCancEntryDef.AutoSize = true;
            this.lbOfColdCancEntryDef.Location = new System.Drawing.Point(190, 133);
            this.lbOfColdCancEntryDef.Name = "lbOfColdCancEntryDef";
            this.lbOfColdCancEntryDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdCancEntryDef.TabIndex = 25;
            this.lbOfColdCancEntryDef.Text = "de XX";
            this.lbOfColdCancEntryDef.Visible = false;
            // 
            // txtCountColdCancEntryDef
            // 
            this.txtCountColdCancEntryDef.AlwaysInEditMode = true;
            this.txtCountColdCancEntryDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountColdCancEntryDef.Location = new System.Drawing.Point(144, 129);
            this.txtCountColdCancEntryDef.MinValue = 1;
            this.txtCountColdCancEntryDef.Name = "txtCountColdCancEntryDef";
            this.txtCountColdCancEntryDef.PromptChar = ' ';
            this.txtCountColdCancEntryDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdCancEntryDef.TabIndex = 11;
            this.txtCountColdCancEntryDef.Value = 1;
            this.txtCountColdCancEntryDef.Visible = false;
            this.txtCountColdCancEntryDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // lbOfColdAuthEntryDef
            // 
            this.lbOfColdAuthEntryDef.AutoSize = true;
            this.lbOfColdAuthEntryDef.Location = new System.Drawing.Point(190, 111);
            this.lbOfColdAuthEntryDef.Name = "lbOfColdAuthEntryDef";
            this.lbOfColdAuthEntryDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdAuthEntryDef.TabIndex = 23;
            this.lbOfColdAuthEntryDef.Text = "de XX";
            this.lbOfColdAuthEntryDef.Visible = false;
            // 
            // txtCountColdAuthEntryDef
            // 
            this.txtCountColdAuthEntryDef.AlwaysInEditMode = true;
            this.txtCountColdAuthEntryDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountColdAuthEntryDef.Location = new System.Drawing.Point(144, 107);
            this.txtCountColdAuthEntryDef.MinValue = 1;
            this.txtCountColdAuthEntryDef.Name = "txtCountColdAuthEntryDef";
            this.txtCountColdAuthEntryDef.PromptChar = ' ';
            this.txtCountColdAuthEntryDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdAuthEntryDef.TabIndex = 9;
            this.txtCountColdAuthEntryDef.Value = 1;
            this.txtCountColdAuthEntryDef.Visible = false;
            this.txtCountColdAuthEntryDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // lbOfProcNFeDef
            // 
            this.lbOfProcNFeDef.AutoSize = true;
            this.lbOfProcNFeDef.Location = new System.Drawing.Point(190, 23);
            this.lbOfProcNFeDef.Name = "lbOfProcNFeDef";
            this.lbOfProcNFeDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfProcNFeDef.TabIndex = 21;
            this.lbOfProcNFeDef.Text = "de XX";
            this.lbOfProcNFeDef.Visible = false;
            // 
            // txtCountProcNFeDef
            // 
            this.txtCountProcNFeDef.AlwaysInEditMode = true;
            this.txtCountProcNFeDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountProcNFeDef.Location = new System.Drawing.Point(144, 19);
            this.txtCountProcNFeDef.MinValue = 1;
            this.txtCountProcNFeDef.Name = "txtCountProcNFeDef";
            this.txtCountProcNFeDef.PromptChar = ' ';
            this.txtCountProcNFeDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountProcNFeDef.TabIndex = 1;
            this.txtCountProcNFeDef.Value = 1;
            this.txtCountProcNFeDef.Visible = false;
            this.txtCountProcNFeDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // btnCancelDeferEntry
            // 
            this.btnCancelDeferEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnCancelDeferEntry.Enabled = false;
            this.btnCancelDeferEntry.Location = new System.Drawing.Point(528, 18);
            this.btnCancelDeferEntry.Name = "btnCancelDeferEntry";
            this.btnCancelDeferEntry.Size = new System.Drawing.Size(161, 35);
            this.btnCancelDeferEntry.TabIndex = 24;
            this.btnCancelDeferEntry.Text = "Colocar processos marcados em processamento";
            this.btnCancelDeferEntry.Click += new System.EventHandler(this.btnCancelDeferEntry_Click);
            // 
            // btnAbortEntry
            // 
            this.btnAbortEntry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnAbortEntry.Enabled = false;
            this.btnAbortEntry.Location = new System.Drawing.Point(528, 59);
            this.btnAbortEntry.Name = "btnAbortEntry";
            this.btnAbortEntry.Size = new System.Drawing.Size(161, 23);
            this.btnAbortEntry.TabIndex = 25;
            this.btnAbortEntry.Text = "Abortar processos marcados";
            this.btnAbortEntry.Click += new System.EventHandler(this.btnAbortEntry_Click);
            // 
            // chkIntegrateAuthDef
            // 
            this.chkIntegrateAuthDef.Enabled = false;
            this.chkIntegrateAuthDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrateAuthDef.Location = new System.Drawing.Point(231, 20);
            this.chkIntegrateAuthDef.Name = "chkIntegrateAuthDef";
            this.chkIntegrateAuthDef.Size = new System.Drawing.Size(160, 20);
            this.chkIntegrateAuthDef.TabIndex = 12;
            this.chkIntegrateAuthDef.Text = "Integração - Autorização";
            this.chkIntegrateAuthDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // chkColdCancEntryDef
            // 
            this.chkColdCancEntryDef.Enabled = false;
            this.chkColdCancEntryDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdCancEntryDef.Location = new System.Drawing.Point(9, 130);
            this.chkColdCancEntryDef.Name = "chkColdCancEntryDef";
            this.chkColdCancEntryDef.Size = new System.Drawing.Size(129, 20);
            this.chkColdCancEntryDef.TabIndex = 10;
            this.chkColdCancEntryDef.Text = "Cold - Cancelamento";
            this.chkColdCancEntryDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // chkColdAuthEntryDef
            // 
            this.chkColdAuthEntryDef.Enabled = false;
            this.chkColdAuthEntryDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdAuthEntryDef.Location = new System.Drawing.Point(9, 108);
            this.chkColdAuthEntryDef.Name = "chkColdAuthEntryDef";
            this.chkColdAuthEntryDef.Size = new System.Drawing.Size(129, 20);
            this.chkColdAuthEntryDef.TabIndex = 8;
            this.chkColdAuthEntryDef.Text = "Cold - Autorização";
            this.chkColdAuthEntryDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // chkProcNFeDef
            // 
            this.chkProcNFeDef.Enabled = false;
            this.chkProcNFeDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcNFeDef.Location = new System.Drawing.Point(9, 20);
            this.chkProcNFeDef.Name = "chkProcNFeDef";
            this.chkProcNFeDef.Size = new System.Drawing.Size(129, 20);
            this.chkProcNFeDef.TabIndex = 0;
            this.chkProcNFeDef.Text = "ProcNFe";
            this.chkProcNFeDef.CheckedChanged += new System.EventHandler(this.DeferredProcessEntryCheckBoxChanged);
            // 
            // tabPending
            // 
            this.tabPending.Controls.Add(this.ultraGroupBox8);
            this.tabPending.Location = new System.Drawing.Point(-10000, -10000);
            this.tabPending.Name = "tabPending";
            this.tabPending.Size = new System.Drawing.Size(1246, 697);
            // 
            // ultraGroupBox8
            // 
            this.ultraGroupBox8.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.ultraGroupBox8.Controls.Add(this.btnRefreshPending);
            this.ultraGroupBox8.Controls.Add(this.lblTotRejected);
            this.ultraGroupBox8.Controls.Add(this.lblTotForbidden);
            this.ultraGroupBox8.Controls.Add(this.lblTotPending);
            this.ultraGroupBox8.Controls.Add(this.lblTotDeferred);
            this.ultraGroupBox8.Controls.Add(this.lblTotNotSync);
            this.ultraGroupBox8.Controls.Add(this.btnSavePending);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel9);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel10);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel11);
            this.ultraGroupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox8.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox8.Name = "ultraGroupBox8";
            this.ultraGroupBox8.Size = new System.Drawing.Size(1246, 697);
            this.ultraGroupBox8.TabIndex = 1;
            this.ultraGroupBox8.Text = "Totais";
            // 
            // btnRefreshPending
            // 
            this.btnRefreshPending.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnRefreshPending.Location = new System.Drawing.Point(15, 161);
            this.btnRefreshPending.Name = "btnRefreshPending";
            this.btnRefreshPending.Size = new System.Drawing.Size(130, 23);
            this.btnRefreshPending.TabIndex = 30;
            this.btnRefreshPending.Text = "Atualizar";
            this.btnRefreshPending.Click += new System.EventHandler(this.btnRefreshPending_Click);
            // 
            // lblTotRejected
            // 
            this.lblTotRejected.AutoSize = true;
            this.lblTotRejected.Location = new System.Drawing.Point(264, 50);
            this.lblTotRejected.Name = "lblTotRejected";
            this.lblTotRejected.Size = new System.Drawing.Size(27, 14);
            this.lblTotRejected.TabIndex = 29;
            this.lblTotRejected.Text = "XXX";
            // 
            // lblTotForbidden
            // 
            this.lblTotForbidden.AutoSize = true;
            this.lblTotForbidden.Location = new System.Drawing.Point(270, 77);
            this.lblTotForbidden.Name = "lblTotForbidden";
            this.lblTotForbidden.Size = new System.Drawing.Size(27, 14);
            this.lblTotForbidden.TabIndex = 28;
            this.lblTotForbidden.Text = "XXX";
            // 
            // lblTotPending
            // 
            this.lblTotPending.AutoSize = true;
            this.lblTotPending.Location = new System.Drawing.Point(231, 104);
            this.lblTotPending.Name = "lblTotPending";
            this.lblTotPending.Size = new System.Drawing.Size(27, 14);
            this.lblTotPending.TabIndex = 27;
            this.lblTotPending.Text = "XXX";
            // 
            // lblTotDeferred
            // 
            this.lblTotDeferred.AutoSize = true;
            this.lblTotDeferred.Location = new System.Drawing.Point(118, 131);
            this.lblTotDeferred.Name = "lblTotDeferred";
            this.lblTotDeferred.Size = new System.Drawing.Size(27, 14);
            this.lblTotDeferred.TabIndex = 26;
            this.lblTotDeferred.Text = "XXX";
            // 
            // lblTotNotSync
            // 
            this.lblTotNotSync.AutoSize = true;
            this.lblTotNotSync.Location = new System.Drawing.Point(176, 25);
            this.lblTotNotSync.Name = "lblTotNotSync";
            this.lblTotNotSync.Size = new System.Drawing.Size(27, 14);
            this.lblTotNotSync.TabIndex = 25;
            this.lblTotNotSync.Text = "XXX";
            // 
            // btnSavePending
            // 
            this.btnSavePending.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnSavePending.Enabled = false;
            this.btnSavePending.Location = new System.Drawing.Point(151, 161);
            this.btnSavePending.Name = "btnSavePending";
            this.btnSavePending.Size = new System.Drawing.Size(130, 23);
            this.btnSavePending.TabIndex = 24;
            this.btnSavePending.Text = "Salvar pendências";
            this.btnSavePending.Click += new System.EventHandler(this.btnSavePending_Click);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(15, 25);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(165, 14);
            this.ultraLabel6.TabIndex = 23;
            this.ultraLabel6.Text = "Documentos não sincronizados:";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(15, 131);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel8.TabIndex = 3;
            this.ultraLabel8.Text = "Processos adiados:";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(15, 104);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(219, 14);
            this.ultraLabel9.TabIndex = 2;
            this.ultraLabel9.Text = "Documentos pendentes a mais de 6 horas:";
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(15, 77);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(261, 14);
            this.ultraLabel10.TabIndex = 1;
            this.ultraLabel10.Text = "Documentos denegados emitidos em contingência:";
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(15, 50);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(254, 14);
            this.ultraLabel11.TabIndex = 0;
            this.ultraLabel11.Text = "Documentos rejeitados emitidos em contingência:";
            // 
            // tabAdvancedProcedures
            // 
            this.tabAdvancedProcedures.Controls.Add(this.ultraTabControl2);
            this.tabAdvancedProcedures.Location = new System.Drawing.Point(2, 21);
            this.tabAdvancedProcedures.Name = "tabAdvancedProcedures";
            this.tabAdvancedProcedures.Size = new System.Drawing.Size(1246, 697);
            // 
            // ultraTabControl2
            // 
            this.ultraTabControl2.Controls.Add(this.ultraTabSharedControlsPage2);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl2.Controls.Add(this.tabAdvancedCadastre);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl2.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl2.Name = "ultraTabControl2";
            this.ultraTabControl2.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.ultraTabControl2.Size = new System.Drawing.Size(1246, 697);
            this.ultraTabControl2.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2010;
            this.ultraTabControl2.TabIndex = 24;
            ultraTab1.TabPage = this.ultraTabPageControl2;
            ultraTab1.Text = "Processamento";
            ultraTab2.TabPage = this.tabAdvancedCadastre;
            ultraTab2.Text = "Cadastros";
            ultraTab3.TabPage = this.ultraTabPageControl4;
            ultraTab3.Text = "Conexões de saída off-line";
            ultraTab4.TabPage = this.ultraTabPageControl3;
            ultraTab4.Text = "Outros";
            this.ultraTabControl2.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            this.ultraTabControl2.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2010;
            this.ultraTabControl2.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl2_SelectedTabChanged);
        }

        #endregion        
    }
}
