namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl
    {
        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponentPart2()
        {
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton3 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton4 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo13 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Selecionar jobs", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand8 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbEvents", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tipo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sequencial");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Data");
            Infragistics.Win.UltraWinGrid.UltraGridColumn tbEvents_Status = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LogDocId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProcessDataId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EventKind");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance145 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand9 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbMessages", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Select");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Mensagem");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn172 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Data", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn174 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.Appearance appearance146 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessorManagerControl));
            ((System.ComponentModel.ISupportInitialize)(this.chkRecDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdCancDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFormsDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdAutDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkImprControlDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRetRecDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDeferredProcess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsDeferredProcess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
            this.tabPendingProcessInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeLimitAlertEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).BeginInit();
            this.ultraGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountEventIntegrationEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEventIntegrationEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountColdSendEventEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdSendEventEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountEventSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEventSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateReject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateReject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateCanc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateCanc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountProcCancCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCancCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountProcCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountProcCancNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCancNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateAuth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountColdCancEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountColdAuthEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountProcNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateAuth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdCancEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdAuthEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPendingProcessEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPendingProcessEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable3)).BeginInit();
            this.tabDeferredProcessInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDeferredProcessEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsDeferredProcessEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).BeginInit();
            this.ultraGroupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountEventIntegrationEntryDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEventIntegrationEntryDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountColdSendEventEntryDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdSendEventEntryDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountEventSearchDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEventSearchDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateRejectDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateRejectDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateCancDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateCancDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountProcCancCTeDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCancCTeDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountProcCTeDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCTeDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountProcCancNFeDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcCancNFeDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountIntegrateAuthDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountColdCancEntryDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountColdAuthEntryDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountProcNFeDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateAuthDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdCancEntryDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColdAuthEntryDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcNFeDef)).BeginInit();
            this.tabPending.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).BeginInit();
            this.ultraGroupBox8.SuspendLayout();
            this.tabAdvancedProcedures.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).BeginInit();
            this.ultraTabControl2.SuspendLayout();
            this.tabColdRequestOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColdRequest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColdRequestEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable5)).BeginInit();
            this.tabFinishPendingDocuments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFinishPendingDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.panel2);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(2, 21);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(1242, 674);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.ultraGroupBox15);
            this.panel2.Controls.Add(this.ultraGroupBox13);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1242, 674);
            this.panel2.TabIndex = 24;
            // 
            // ultraGroupBox15
            // 
            this.ultraGroupBox15.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.SquareSolid;
            this.ultraGroupBox15.Controls.Add(this.cmbProcessEndDate);
            this.ultraGroupBox15.Controls.Add(this.lbToProcessDate);
            this.ultraGroupBox15.Controls.Add(this.cmbProcessStartDate);
            this.ultraGroupBox15.Controls.Add(this.lbFromProcessDate);
            this.ultraGroupBox15.Controls.Add(this.cmbEmissionEndDate);
            this.ultraGroupBox15.Controls.Add(this.lbToEmissionDate);
            this.ultraGroupBox15.Controls.Add(this.cmbEmissionStartDate);
            this.ultraGroupBox15.Controls.Add(this.lbFromEmissionDate);
            this.ultraGroupBox15.Controls.Add(this.chkFilterProcessDate);
            this.ultraGroupBox15.Controls.Add(this.chkFilterEmissionDate);
            this.ultraGroupBox15.Controls.Add(this.btnSearchDocsAdvanced);
            this.ultraGroupBox15.Controls.Add(this.txtJobsAdvanced);
            this.ultraGroupBox15.Controls.Add(this.btnSelectJobsAdvanced);
            this.ultraGroupBox15.Controls.Add(this.ultraLabel16);
            this.ultraGroupBox15.Controls.Add(this.lbFilterErrorAdvanced);
            this.ultraGroupBox15.Controls.Add(this.ultraLabel15);
            this.ultraGroupBox15.Controls.Add(this.txtDocumentKeyAdvanced);
            this.ultraGroupBox15.Controls.Add(this.ultraLabel13);
            this.ultraGroupBox15.Controls.Add(this.txtNDocAdvanced);
            this.ultraGroupBox15.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox15.Name = "ultraGroupBox15";
            this.ultraGroupBox15.Size = new System.Drawing.Size(865, 181);
            this.ultraGroupBox15.TabIndex = 23;
            this.ultraGroupBox15.Text = "Filtros";
            // 
            // cmbProcessEndDate
            // 
            this.cmbProcessEndDate.AllowNull = false;
            this.cmbProcessEndDate.CalendarLook = this.ultraCalendarLook1;
            this.cmbProcessEndDate.DateButtons.Add(dateButton1);
            this.cmbProcessEndDate.Format = "dd/MM/yyyy";
            this.cmbProcessEndDate.Location = new System.Drawing.Point(346, 126);
            this.cmbProcessEndDate.Name = "cmbProcessEndDate";
            this.cmbProcessEndDate.NonAutoSizeHeight = 21;
            this.cmbProcessEndDate.NullDateLabel = "";
            this.cmbProcessEndDate.Size = new System.Drawing.Size(95, 21);
            this.cmbProcessEndDate.TabIndex = 9;
            this.cmbProcessEndDate.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbProcessEndDate.ValueChanged += new System.EventHandler(this.AdvancedFilterCompoentValueChanged);
            // 
            // ultraCalendarLook1
            // 
            this.ultraCalendarLook1.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;
            // 
            // lbToProcessDate
            // 
            this.lbToProcessDate.AutoSize = true;
            this.lbToProcessDate.Location = new System.Drawing.Point(317, 131);
            this.lbToProcessDate.Name = "lbToProcessDate";
            this.lbToProcessDate.Size = new System.Drawing.Size(23, 14);
            this.lbToProcessDate.TabIndex = 40;
            this.lbToProcessDate.Text = "até:";
            // 
            // cmbProcessStartDate
            // 
            this.cmbProcessStartDate.AllowNull = false;
            this.cmbProcessStartDate.CalendarLook = this.ultraCalendarLook1;
            this.cmbProcessStartDate.DateButtons.Add(dateButton2);
            this.cmbProcessStartDate.Format = "dd/MM/yyyy";
            this.cmbProcessStartDate.Location = new System.Drawing.Point(208, 126);
            this.cmbProcessStartDate.Name = "cmbProcessStartDate";
            this.cmbProcessStartDate.NonAutoSizeHeight = 21;
            this.cmbProcessStartDate.NullDateLabel = "";
            this.cmbProcessStartDate.Size = new System.Drawing.Size(100, 21);
            this.cmbProcessStartDate.TabIndex = 8;
            this.cmbProcessStartDate.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbProcessStartDate.ValueChanged += new System.EventHandler(this.AdvancedFilterCompoentValueChanged);
            // 
            // lbFromProcessDate
            // 
            this.lbFromProcessDate.AutoSize = true;
            this.lbFromProcessDate.Location = new System.Drawing.Point(180, 131);
            this.lbFromProcessDate.Name = "lbFromProcessDate";
            this.lbFromProcessDate.Size = new System.Drawing.Size(22, 14);
            this.lbFromProcessDate.TabIndex = 39;
            this.lbFromProcessDate.Text = "De:";
            // 
            // cmbEmissionEndDate
            // 
            this.cmbEmissionEndDate.AllowNull = false;
            this.cmbEmissionEndDate.CalendarLook = this.ultraCalendarLook1;
            this.cmbEmissionEndDate.DateButtons.Add(dateButton3);
            this.cmbEmissionEndDate.Format = "dd/MM/yyyy";
            this.cmbEmissionEndDate.Location = new System.Drawing.Point(346, 99);
            this.cmbEmissionEndDate.Name = "cmbEmissionEndDate";
            this.cmbEmissionEndDate.NonAutoSizeHeight = 21;
            this.cmbEmissionEndDate.NullDateLabel = "";
            this.cmbEmissionEndDate.Size = new System.Drawing.Size(95, 21);
            this.cmbEmissionEndDate.TabIndex = 6;
            this.cmbEmissionEndDate.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbEmissionEndDate.ValueChanged += new System.EventHandler(this.AdvancedFilterCompoentValueChanged);
            // 
            // lbToEmissionDate
            // 
            this.lbToEmissionDate.AutoSize = true;
            this.lbToEmissionDate.Location = new System.Drawing.Point(317, 104);
            this.lbToEmissionDate.Name = "lbToEmissionDate";
            this.lbToEmissionDate.Size = new System.Drawing.Size(23, 14);
            this.lbToEmissionDate.TabIndex = 35;
            this.lbToEmissionDate.Text = "até:";
            // 
            // cmbEmissionStartDate
            // 
            this.cmbEmissionStartDate.AllowNull = false;
            this.cmbEmissionStartDate.CalendarLook = this.ultraCalendarLook1;
            this.cmbEmissionStartDate.DateButtons.Add(dateButton4);
            this.cmbEmissionStartDate.Format = "dd/MM/yyyy";
            this.cmbEmissionStartDate.Location = new System.Drawing.Point(208, 99);
            this.cmbEmissionStartDate.Name = "cmbEmissionStartDate";
            this.cmbEmissionStartDate.NonAutoSizeHeight = 21;
            this.cmbEmissionStartDate.NullDateLabel = "";
            this.cmbEmissionStartDate.Size = new System.Drawing.Size(100, 21);
            this.cmbEmissionStartDate.TabIndex = 5;
            this.cmbEmissionStartDate.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbEmissionStartDate.ValueChanged += new System.EventHandler(this.AdvancedFilterCompoentValueChanged);
            // 
            // lbFromEmissionDate
            // 
            this.lbFromEmissionDate.AutoSize = true;
            this.lbFromEmissionDate.Location = new System.Drawing.Point(180, 104);
            this.lbFromEmissionDate.Name = "lbFromEmissionDate";
            this.lbFromEmissionDate.Size = new System.Drawing.Size(22, 14);
            this.lbFromEmissionDate.TabIndex = 34;
            this.lbFromEmissionDate.Text = "De:";
            // 
            // chkFilterProcessDate
            // 
            this.chkFilterProcessDate.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkFilterProcessDate.Location = new System.Drawing.Point(10, 128);
            this.chkFilterProcessDate.Name = "chkFilterProcessDate";
            this.chkFilterProcessDate.Size = new System.Drawing.Size(175, 20);
            this.chkFilterProcessDate.TabIndex = 7;
            this.chkFilterProcessDate.Text = "Filtrar data de processamento";
            this.chkFilterProcessDate.CheckedChanged += new System.EventHandler(this.AdvancedFilterCompoentValueChanged);
            // 
            // chkFilterEmissionDate
            // 
            this.chkFilterEmissionDate.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkFilterEmissionDate.Location = new System.Drawing.Point(10, 101);
            this.chkFilterEmissionDate.Name = "chkFilterEmissionDate";
            this.chkFilterEmissionDate.Size = new System.Drawing.Size(145, 20);
            this.chkFilterEmissionDate.TabIndex = 4;
            this.chkFilterEmissionDate.Text = "Filtrar data de emissão";
            this.chkFilterEmissionDate.CheckedChanged += new System.EventHandler(this.AdvancedFilterCompoentValueChanged);
            // 
            // btnSearchDocsAdvanced
            // 
            this.btnSearchDocsAdvanced.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnSearchDocsAdvanced.Location = new System.Drawing.Point(8, 154);
            this.btnSearchDocsAdvanced.Name = "btnSearchDocsAdvanced";
            this.btnSearchDocsAdvanced.Size = new System.Drawing.Size(90, 23);
            this.btnSearchDocsAdvanced.TabIndex = 10;
            this.btnSearchDocsAdvanced.Text = "Pesquisar";
            this.btnSearchDocsAdvanced.Click += new System.EventHandler(this.btnSearchDocsAdvanced_Click);
            // 
            // txtJobsAdvanced
            // 
            appearance9.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance9.ForeColor = System.Drawing.Color.White;
            this.txtJobsAdvanced.Appearance = appearance9;
            this.txtJobsAdvanced.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtJobsAdvanced.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtJobsAdvanced.Location = new System.Drawing.Point(100, 18);
            this.txtJobsAdvanced.Name = "txtJobsAdvanced";
            this.txtJobsAdvanced.ReadOnly = true;
            this.txtJobsAdvanced.Size = new System.Drawing.Size(304, 21);
            this.txtJobsAdvanced.TabIndex = 0;
            this.txtJobsAdvanced.ValueChanged += new System.EventHandler(this.AdvancedFilterCompoentValueChanged);
            // 
            // btnSelectJobsAdvanced
            // 
            this.btnSelectJobsAdvanced.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnSelectJobsAdvanced.Location = new System.Drawing.Point(410, 18);
            this.btnSelectJobsAdvanced.Name = "btnSelectJobsAdvanced";
            this.btnSelectJobsAdvanced.Size = new System.Drawing.Size(31, 21);
            this.btnSelectJobsAdvanced.TabIndex = 1;
            this.btnSelectJobsAdvanced.Text = "...";
            ultraToolTipInfo13.ToolTipText = "Selecionar jobs";
            this.ultraToolTipManager1.SetUltraToolTip(this.btnSelectJobsAdvanced, ultraToolTipInfo13);
            this.btnSelectJobsAdvanced.Click += new System.EventHandler(this.btnSelectJobsAdvanced_Click);
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(8, 25);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(31, 14);
            this.ultraLabel16.TabIndex = 0;
            this.ultraLabel16.Text = "Jobs:";
            // 
            // lbFilterErrorAdvanced
            // 
            appearance12.FontData.BoldAsString = "False";
            appearance12.ForeColor = System.Drawing.Color.Red;
            this.lbFilterErrorAdvanced.Appearance = appearance12;
            this.lbFilterErrorAdvanced.Location = new System.Drawing.Point(104, 159);
            this.lbFilterErrorAdvanced.Name = "lbFilterErrorAdvanced";
            this.lbFilterErrorAdvanced.Size = new System.Drawing.Size(953, 14);
            this.lbFilterErrorAdvanced.TabIndex = 22;
            this.lbFilterErrorAdvanced.Text = "Erros encontrados no filtro:";
            this.lbFilterErrorAdvanced.Visible = false;
            // 
            // ultraLabel15
            // 
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(8, 52);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(79, 14);
            this.ultraLabel15.TabIndex = 1;
            this.ultraLabel15.Text = "Nº documento:";
            // 
            // txtDocumentKeyAdvanced
            // 
            appearance13.BackColor = System.Drawing.Color.White;
            this.txtDocumentKeyAdvanced.Appearance = appearance13;
            this.txtDocumentKeyAdvanced.BackColor = System.Drawing.Color.White;
            this.txtDocumentKeyAdvanced.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocumentKeyAdvanced.Location = new System.Drawing.Point(100, 72);
            this.txtDocumentKeyAdvanced.MaxLength = 48;
            this.txtDocumentKeyAdvanced.Name = "txtDocumentKeyAdvanced";
            this.txtDocumentKeyAdvanced.Size = new System.Drawing.Size(341, 21);
            this.txtDocumentKeyAdvanced.TabIndex = 3;
            this.txtDocumentKeyAdvanced.ValueChanged += new System.EventHandler(this.AdvancedFilterCompoentValueChanged);
            this.txtDocumentKeyAdvanced.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDocumentKey_KeyPress);
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(8, 79);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(95, 14);
            this.ultraLabel13.TabIndex = 3;
            this.ultraLabel13.Text = "Chave de acesso:";
            // 
            // txtNDocAdvanced
            // 
            appearance14.BackColor = System.Drawing.Color.White;
            this.txtNDocAdvanced.Appearance = appearance14;
            this.txtNDocAdvanced.BackColor = System.Drawing.Color.White;
            this.txtNDocAdvanced.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNDocAdvanced.Location = new System.Drawing.Point(100, 45);
            this.txtNDocAdvanced.Name = "txtNDocAdvanced";
            this.txtNDocAdvanced.Size = new System.Drawing.Size(341, 21);
            this.txtNDocAdvanced.TabIndex = 2;
            this.txtNDocAdvanced.ValueChanged += new System.EventHandler(this.AdvancedFilterCompoentValueChanged);
            // 
            // ultraGroupBox13
            // 
            this.ultraGroupBox13.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.SquareSolid;
            this.ultraGroupBox13.Controls.Add(this.ultraGroupBox3);
            this.ultraGroupBox13.Controls.Add(this.ultraGroupBox20);
            this.ultraGroupBox13.Controls.Add(this.ultraGroupBox17);
            this.ultraGroupBox13.Controls.Add(this.ultraGroupBox19);
            this.ultraGroupBox13.Controls.Add(this.ultraGroupBox18);
            this.ultraGroupBox13.Controls.Add(this.ultraGroupBox16);
            this.ultraGroupBox13.Location = new System.Drawing.Point(0, 179);
            this.ultraGroupBox13.Name = "ultraGroupBox13";
            this.ultraGroupBox13.Size = new System.Drawing.Size(865, 1000);
            this.ultraGroupBox13.TabIndex = 1;
            this.ultraGroupBox13.Text = "Informações de processamento";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox3.Controls.Add(this.btnReprocessB2B);
            this.ultraGroupBox3.Controls.Add(this.btnReprocess);
            this.ultraGroupBox3.Controls.Add(this.gridEvents);
            this.ultraGroupBox3.Controls.Add(this.btnTriggerIntegration);
            this.ultraGroupBox3.Location = new System.Drawing.Point(8, 840);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(853, 156);
            this.ultraGroupBox3.TabIndex = 20;
            this.ultraGroupBox3.Text = "Eventos";
            // 
            // btnReprocessB2B
            // 
            this.btnReprocessB2B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReprocessB2B.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnReprocessB2B.Location = new System.Drawing.Point(740, 127);
            this.btnReprocessB2B.Name = "btnReprocessB2B";
            this.btnReprocessB2B.Size = new System.Drawing.Size(107, 23);
            this.btnReprocessB2B.TabIndex = 15;
            this.btnReprocessB2B.Text = "Reprocessar B2B";
            this.btnReprocessB2B.Click += new System.EventHandler(this.btnReprocessB2B_Click);
            // 
            // btnReprocess
            // 
            this.btnReprocess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReprocess.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnReprocess.Location = new System.Drawing.Point(627, 127);
            this.btnReprocess.Name = "btnReprocess";
            this.btnReprocess.Size = new System.Drawing.Size(107, 23);
            this.btnReprocess.TabIndex = 5;
            this.btnReprocess.Text = "Reprocessar";
            this.btnReprocess.Click += new System.EventHandler(this.btnReprocess_Click);
            // 
            // gridEvents
            // 
            this.gridEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridEvents.DataMember = "tbEvents";
            this.gridEvents.DataSource = this.dsAdvanced;
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            appearance15.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridEvents.DisplayLayout.Appearance = appearance15;
            this.gridEvents.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn40.Header.VisiblePosition = 0;
            ultraGridColumn40.Width = 167;
            ultraGridColumn41.Header.VisiblePosition = 1;
            ultraGridColumn41.Width = 312;
            ultraGridColumn42.Header.VisiblePosition = 2;
            ultraGridColumn42.Width = 124;
            tbEvents_Status.Header.VisiblePosition = 3;
            tbEvents_Status.Width = 239;
            ultraGridColumn44.Header.VisiblePosition = 4;
            ultraGridColumn44.Hidden = true;
            ultraGridColumn44.Width = 148;
            ultraGridColumn47.Header.VisiblePosition = 5;
            ultraGridColumn47.Hidden = true;
            ultraGridColumn47.Width = 122;
            ultraGridColumn48.Header.VisiblePosition = 6;
            ultraGridColumn48.Hidden = true;
            ultraGridColumn48.Width = 105;
            ultraGridBand8.Columns.AddRange(new object[] {
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            tbEvents_Status,
            ultraGridColumn44,
            ultraGridColumn47,
            ultraGridColumn48});
            ultraGridBand8.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
            this.gridEvents.DisplayLayout.BandsSerializer.Add(ultraGridBand8);
            this.gridEvents.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridEvents.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance26.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance26.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance26.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance26.BorderColor = System.Drawing.SystemColors.Window;
            this.gridEvents.DisplayLayout.GroupByBox.Appearance = appearance26;
            appearance27.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridEvents.DisplayLayout.GroupByBox.BandLabelAppearance = appearance27;
            this.gridEvents.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridEvents.DisplayLayout.GroupByBox.Hidden = true;
            this.gridEvents.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance28.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance28.BackColor2 = System.Drawing.SystemColors.Control;
            appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance28.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridEvents.DisplayLayout.GroupByBox.PromptAppearance = appearance28;
            this.gridEvents.DisplayLayout.MaxColScrollRegions = 1;
            this.gridEvents.DisplayLayout.MaxRowScrollRegions = 1;
            appearance29.BackColor = System.Drawing.SystemColors.Window;
            appearance29.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridEvents.DisplayLayout.Override.ActiveCellAppearance = appearance29;
            appearance30.BackColor = System.Drawing.SystemColors.Highlight;
            appearance30.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEvents.DisplayLayout.Override.ActiveRowAppearance = appearance30;
            this.gridEvents.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gridEvents.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridEvents.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridEvents.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridEvents.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridEvents.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridEvents.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridEvents.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridEvents.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridEvents.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridEvents.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridEvents.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridEvents.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridEvents.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridEvents.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridEvents.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridEvents.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridEvents.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance33.BackColor = System.Drawing.SystemColors.Window;
            this.gridEvents.DisplayLayout.Override.CardAreaAppearance = appearance33;
            appearance34.BorderColor = System.Drawing.Color.Silver;
            appearance34.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridEvents.DisplayLayout.Override.CellAppearance = appearance34;
            this.gridEvents.DisplayLayout.Override.CellPadding = 0;
            appearance35.BackColor = System.Drawing.SystemColors.Control;
            appearance35.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance35.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance35.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance35.BorderColor = System.Drawing.SystemColors.Window;
            this.gridEvents.DisplayLayout.Override.GroupByRowAppearance = appearance35;
            appearance36.TextHAlignAsString = "Center";
            this.gridEvents.DisplayLayout.Override.HeaderAppearance = appearance36;
            this.gridEvents.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridEvents.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance37.BackColor = System.Drawing.SystemColors.Window;
            appearance37.BorderColor = System.Drawing.Color.Silver;
            this.gridEvents.DisplayLayout.Override.RowAppearance = appearance37;
            this.gridEvents.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridEvents.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridEvents.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridEvents.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridEvents.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance40.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridEvents.DisplayLayout.Override.TemplateAddRowAppearance = appearance40;
            this.gridEvents.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridEvents.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridEvents.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridEvents.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridEvents.Location = new System.Drawing.Point(3, 16);
            this.gridEvents.Name = "gridEvents";
            this.gridEvents.Size = new System.Drawing.Size(844, 107);
            this.gridEvents.TabIndex = 14;
            this.gridEvents.Text = "ultraGrid1";
            this.gridEvents.Click += new System.EventHandler(this.gridEvents_Click);
            // 
            // dsAdvanced
            // 
            this.dsAdvanced.DataSetName = "dsDeferredProcessEntry";
            this.dsAdvanced.Tables.AddRange(new System.Data.DataTable[] {
            this.tbDocuments,
            this.tbStatus,
            this.tbMessages,
            this.tbProcess,
            this.tbLot,
            this.dataTable6,
            this.tbOfflineConnectionsConfig,
            this.tbOfflineConnectionsAutomatic,
            this.tbEvents,
            this.tbCacheInstances});
            // 
            // tbDocuments
            // 
            this.tbDocuments.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn27,
            this.dataColumn35,
            this.dataColumn36,
            this.dataColumn37,
            this.dataColumn38,
            this.dataColumn39,
            this.dataColumn40});
            this.tbDocuments.TableName = "tbDocuments";
            // 
            // dataColumn27
            // 
            this.dataColumn27.Caption = "";
            this.dataColumn27.ColumnName = "Select";
            this.dataColumn27.DataType = typeof(bool);
            // 
            // dataColumn35
            // 
            this.dataColumn35.ColumnName = "LogDocId";
            this.dataColumn35.DataType = typeof(long);
            // 
            // dataColumn36
            // 
            this.dataColumn36.ColumnName = "Número";
            this.dataColumn36.DataType = typeof(int);
            // 
            // dataColumn37
            // 
            this.dataColumn37.ColumnName = "Série";
            this.dataColumn37.DataType = typeof(short);
            // 
            // dataColumn38
            // 
            this.dataColumn38.ColumnName = "Emissão";
            this.dataColumn38.DataType = typeof(System.DateTime);
            // 
            // dataColumn39
            // 
            this.dataColumn39.ColumnName = "Job";
            // 
            // dataColumn40
            // 
            this.dataColumn40.ColumnName = "Sincronizado";
            // 
            // tbStatus
            // 
            this.tbStatus.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn43,
            this.dataColumn56,
            this.dataColumn61,
            this.dataColumn91});
            this.tbStatus.TableName = "tbStatus";
            // 
            // dataColumn43
            // 
            this.dataColumn43.Caption = "";
            this.dataColumn43.ColumnName = "Select";
            this.dataColumn43.DataType = typeof(bool);
            // 
            // dataColumn56
            // 
            this.dataColumn56.ColumnName = "Status";
            // 
            // dataColumn61
            // 
            this.dataColumn61.ColumnName = "Data";
            this.dataColumn61.DataType = typeof(System.DateTime);
            // 
            // dataColumn91
            // 
            this.dataColumn91.ColumnName = "ID";
            // 
            // tbMessages
            // 
            this.tbMessages.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn64,
            this.dataColumn65,
            this.dataColumn71,
            this.dataColumn92});
            this.tbMessages.TableName = "tbMessages";
            // 
            // dataColumn64
            // 
            this.dataColumn64.Caption = "";
            this.dataColumn64.ColumnName = "Select";
            this.dataColumn64.DataType = typeof(bool);
            // 
            // dataColumn65
            // 
            this.dataColumn65.ColumnName = "Mensagem";
            // 
            // dataColumn71
            // 
            this.dataColumn71.ColumnName = "Data";
            this.dataColumn71.DataType = typeof(System.DateTime);
            // 
            // dataColumn92
            // 
            this.dataColumn92.ColumnName = "ID";
            // 
            // tbProcess
            // 
            this.tbProcess.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn72,
            this.dataColumn73,
            this.dataColumn74,
            this.dataColumn75,
            this.dataColumn76});
            this.tbProcess.TableName = "tbProcess";
            // 
            // dataColumn72
            // 
            this.dataColumn72.ColumnName = "ProcessID";
            this.dataColumn72.DataType = typeof(long);
            // 
            // dataColumn73
            // 
            this.dataColumn73.ColumnName = "Tipo";
            // 
            // dataColumn74
            // 
            this.dataColumn74.ColumnName = "Status";
            // 
            // dataColumn75
            // 
            this.dataColumn75.ColumnName = "Data criação";
            this.dataColumn75.DataType = typeof(System.DateTime);
            // 
            // dataColumn76
            // 
            this.dataColumn76.ColumnName = "Data finalização";
            this.dataColumn76.DataType = typeof(System.DateTime);
            // 
            // tbLot
            // 
            this.tbLot.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn77,
            this.dataColumn78,
            this.dataColumn79});
            this.tbLot.TableName = "tbLot";
            // 
            // dataColumn77
            // 
            this.dataColumn77.ColumnName = "LotID";
            this.dataColumn77.DataType = typeof(long);
            // 
            // dataColumn78
            // 
            this.dataColumn78.ColumnName = "Status";
            // 
            // dataColumn79
            // 
            this.dataColumn79.ColumnName = "Data criação";
            this.dataColumn79.DataType = typeof(System.DateTime);
            // 
            // dataTable6
            // 
            this.dataTable6.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn88,
            this.dataColumn89,
            this.dataColumn90});
            this.dataTable6.TableName = "tbColdConnections";
            // 
            // dataColumn88
            // 
            this.dataColumn88.ColumnName = "ID";
            // 
            // dataColumn89
            // 
            this.dataColumn89.ColumnName = "Name";
            // 
            // dataColumn90
            // 
            this.dataColumn90.ColumnName = "Compiled";
            this.dataColumn90.DataType = typeof(bool);
            // 
            // tbOfflineConnectionsConfig
            // 
            this.tbOfflineConnectionsConfig.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn97,
            this.dataColumn98,
            this.dataColumn99});
            this.tbOfflineConnectionsConfig.TableName = "tbOfflineConnectionsConfig";
            // 
            // dataColumn97
            // 
            this.dataColumn97.ColumnName = "ID";
            this.dataColumn97.DataType = typeof(long);
            // 
            // dataColumn98
            // 
            this.dataColumn98.ColumnName = "Conexão";
            // 
            // dataColumn99
            // 
            this.dataColumn99.ColumnName = "Tipo";
            // 
            // tbOfflineConnectionsAutomatic
            // 
            this.tbOfflineConnectionsAutomatic.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn100,
            this.dataColumn101,
            this.dataColumn102,
            this.dataColumn103,
            this.dataColumn104,
            this.dataColumn105});
            this.tbOfflineConnectionsAutomatic.TableName = "tbOfflineConnectionsAutomatic";
            // 
            // dataColumn100
            // 
            this.dataColumn100.ColumnName = "ID";
            this.dataColumn100.DataType = typeof(long);
            // 
            // dataColumn101
            // 
            this.dataColumn101.ColumnName = "Conexão";
            // 
            // dataColumn102
            // 
            this.dataColumn102.ColumnName = "Tipo";
            // 
            // dataColumn103
            // 
            this.dataColumn103.ColumnName = "Instancia";
            // 
            // dataColumn104
            // 
            this.dataColumn104.ColumnName = "Job";
            // 
            // dataColumn105
            // 
            this.dataColumn105.ColumnName = "ID do lote";
            this.dataColumn105.DataType = typeof(long);
            // 
            // tbEvents
            // 
            this.tbEvents.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn133,
            this.dataColumn134,
            this.dataColumn135,
            this.dataColumn136,
            this.dataColumn137,
            this.dataColumn138,
            this.dataColumn139});
            this.tbEvents.TableName = "tbEvents";
            // 
            // dataColumn133
            // 
            this.dataColumn133.ColumnName = "Tipo";
            // 
            // dataColumn134
            // 
            this.dataColumn134.ColumnName = "Sequencial";
            this.dataColumn134.DataType = typeof(int);
            // 
            // dataColumn135
            // 
            this.dataColumn135.ColumnName = "Data";
            this.dataColumn135.DataType = typeof(System.DateTime);
            // 
            // dataColumn136
            // 
            this.dataColumn136.ColumnName = "Status";
            // 
            // dataColumn137
            // 
            this.dataColumn137.ColumnName = "LogDocId";
            this.dataColumn137.DataType = typeof(long);
            // 
            // dataColumn138
            // 
            this.dataColumn138.ColumnName = "ProcessDataId";
            this.dataColumn138.DataType = typeof(long);
            // 
            // dataColumn139
            // 
            this.dataColumn139.ColumnName = "EventKind";
            this.dataColumn139.DataType = typeof(int);
            // 
            // tbCacheInstances
            // 
            this.tbCacheInstances.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn145,
            this.dataColumn146});
            this.tbCacheInstances.TableName = "tbCacheInstances";
            // 
            // dataColumn145
            // 
            this.dataColumn145.ColumnName = "Id";
            this.dataColumn145.DataType = typeof(long);
            // 
            // dataColumn146
            // 
            this.dataColumn146.ColumnName = "Name";
            // 
            // btnTriggerIntegration
            // 
            this.btnTriggerIntegration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTriggerIntegration.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnTriggerIntegration.Location = new System.Drawing.Point(498, 127);
            this.btnTriggerIntegration.Name = "btnTriggerIntegration";
            this.btnTriggerIntegration.Size = new System.Drawing.Size(123, 23);
            this.btnTriggerIntegration.TabIndex = 4;
            this.btnTriggerIntegration.Text = "Disparar Integração";
            this.btnTriggerIntegration.Click += new System.EventHandler(this.btnTriggerIntegration_Click);
            // 
            // ultraGroupBox20
            // 
            this.ultraGroupBox20.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox20.Controls.Add(this.toolStrip4);
            this.ultraGroupBox20.Controls.Add(this.gridMessages);
            this.ultraGroupBox20.Controls.Add(this.toolStrip2);
            this.ultraGroupBox20.Location = new System.Drawing.Point(8, 234);
            this.ultraGroupBox20.Name = "ultraGroupBox20";
            this.ultraGroupBox20.Size = new System.Drawing.Size(853, 174);
            this.ultraGroupBox20.TabIndex = 19;
            this.ultraGroupBox20.Text = "Mensagens";
            // 
            // toolStrip4
            // 
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnMessagesCheckAll,
            this.btnMessagesUncheckAll});
            this.toolStrip4.Location = new System.Drawing.Point(60, 16);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(193, 25);
            this.toolStrip4.TabIndex = 22;
            this.toolStrip4.TabStop = true;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // btnMessagesCheckAll
            // 
            this.btnMessagesCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMessagesCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnMessagesCheckAll.Image")));
            this.btnMessagesCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMessagesCheckAll.Name = "btnMessagesCheckAll";
            this.btnMessagesCheckAll.Size = new System.Drawing.Size(81, 22);
            this.btnMessagesCheckAll.Text = "Marcar todos";
            this.btnMessagesCheckAll.Click += new System.EventHandler(this.btnMessagesCheckAll_Click);
            // 
            // btnMessagesUncheckAll
            // 
            this.btnMessagesUncheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMessagesUncheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnMessagesUncheckAll.Image")));
            this.btnMessagesUncheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMessagesUncheckAll.Name = "btnMessagesUncheckAll";
            this.btnMessagesUncheckAll.Size = new System.Drawing.Size(100, 22);
            this.btnMessagesUncheckAll.Text = "Desmarcar todos";
            this.btnMessagesUncheckAll.Click += new System.EventHandler(this.btnMessagesUnCheckAll_Click);
            // 
            // gridMessages
            // 
            this.gridMessages.DataMember = "tbMessages";
            this.gridMessages.DataSource = this.dsAdvanced;
            appearance145.BackColor = System.Drawing.SystemColors.Control;
            appearance145.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridMessages.DisplayLayout.Appearance = appearance145;
            this.gridMessages.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn49.Header.VisiblePosition = 0;
            ultraGridColumn49.Tag = "allowedit";
            ultraGridColumn49.Width = 45;
            ultraGridColumn52.Header.VisiblePosition = 1;
            ultraGridColumn52.Width = 603;
            ultraGridColumn172.Format = "dd/MM/yyyy HH:mm:ss";
            ultraGridColumn172.Header.VisiblePosition = 2;
            ultraGridColumn172.Width = 197;
            ultraGridColumn174.Header.VisiblePosition = 3;
            ultraGridColumn174.Hidden = true;
            ultraGridColumn174.Width = 97;
            ultraGridBand9.Columns.AddRange(new object[] {
            ultraGridColumn49,
            ultraGridColumn52,
            ultraGridColumn172,
            ultraGridColumn174});
            this.gridMessages.DisplayLayout.BandsSerializer.Add(ultraGridBand9);
            this.gridMessages.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridMessages.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance146.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance146.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance146.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance146.BorderColor = System.Drawing.SystemColors.Window;
            this.gridMessages.DisplayLayout.GroupByBox.Appearance = appearance146;
        }
    }
}
