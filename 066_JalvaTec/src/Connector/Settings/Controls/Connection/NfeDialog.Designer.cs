namespace JalvaTec.Connector.Settings.Controls.Connection
{
    partial class NfeDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtUf", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtTypeAmb", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbRemoveTags", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Caminho da Tag");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NfeDialog));
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.dllFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbUf = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.dataSet1 = new System.Data.DataSet();
            this.dtTypeAmb = new System.Data.DataTable();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dtUf = new System.Data.DataTable();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.tbRemoveTags = new System.Data.DataTable();
            this.tagPathColumn = new System.Data.DataColumn();
            this.cmbTypeAmb = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtLotsToOffline = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.txtTimeLimitCanc = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtTimeZone = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkUseOnlyDefaultNamespace = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkFillDestFieldsNT = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDontUseSOAPHeader = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkUseEPECAuthorizationDate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtConnectionOfflineDelayTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.txtCabCancelCheckOut = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCancelCheckOut = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.txtCabCheckOut = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCheckOut = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.txtRecopi = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.txtStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtConnectionOfflineTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
            this.chkChangeToOffline = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtChangeToOfflineEnd = new System.Windows.Forms.DateTimePicker();
            this.dtChangeToOfflineStart = new System.Windows.Forms.DateTimePicker();
            this.txtCabDFeConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDFeConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCabRegisterConsult = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
            this.txtRegisterConsult = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.chkCompactedSending = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtOfflineMsg = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCabEvent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtEvent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.rbCurrentStatus = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.lbTimeZone = new Infragistics.Win.Misc.UltraLabel();
            this.lbTimeLimitCanc = new Infragistics.Win.Misc.UltraLabel();
            this.chkControlCancTime = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtCabStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCabNullify = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCabConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCabRegress = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCabReceipt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNullify = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtRegress = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtReceipt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtTagPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnRemoveTag = new Infragistics.Win.Misc.UltraButton();
            this.btnAddTag = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.removeTagsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtCstatTolerated = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lbCstatTolerated = new Infragistics.Win.Misc.UltraLabel();
            this.chkDisableSendSyncOnlyOneDoc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkActiveDsvrs = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTypeAmb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRemoveTags)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTypeAmb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotsToOffline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeLimitCanc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeZone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseOnlyDefaultNamespace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFillDestFieldsNT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontUseSOAPHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseEPECAuthorizationDate)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineDelayTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabCancelCheckOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCancelCheckOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabCheckOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCheckOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRecopi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabDFeConsultation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeConsultation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabRegisterConsult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegisterConsult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCompactedSending)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOfflineMsg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabEvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCurrentStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkControlCancTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabNullify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabConsultation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabRegress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabReceipt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNullify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConsultation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceipt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTagPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeTagsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCstatTolerated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisableSendSyncOnlyOneDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkActiveDsvrs)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(13, 13);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(13, 40);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "Nome:";
            // 
            // txtId
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            appearance1.TextHAlignAsString = "Right";
            appearance1.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance1;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(107, 6);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(57, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // txtName
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.Appearance = appearance2;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(107, 33);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(450, 21);
            this.txtName.TabIndex = 1;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(1047, 534);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "Gravar";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(966, 534);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "Fechar";
            // 
            // dllFileDialog
            // 
            this.dllFileDialog.DefaultExt = "dll";
            this.dllFileDialog.Filter = "Arquivos Dll  (*.dll)|*.dll";
            this.dllFileDialog.ShowHelp = true;
            this.dllFileDialog.Title = "Dll WebService";
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(11, 68);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(95, 14);
            this.ultraLabel13.TabIndex = 12;
            this.ultraLabel13.Text = "Tipo de ambiente:";
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(232, 68);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(43, 14);
            this.ultraLabel14.TabIndex = 14;
            this.ultraLabel14.Text = "Estado:";
            // 
            // cmbUf
            // 
            this.cmbUf.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance3.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.cmbUf.Appearance = appearance3;
            this.cmbUf.CheckedListSettings.CheckStateMember = "";
            this.cmbUf.DataMember = "dtUf";
            this.cmbUf.DataSource = this.dataSet1;
            this.cmbUf.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmbUf.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbUf.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbUf.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbUf.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.cmbUf.DisplayMember = "name";
            this.cmbUf.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbUf.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbUf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbUf.LimitToList = true;
            this.cmbUf.Location = new System.Drawing.Point(281, 60);
            this.cmbUf.Name = "cmbUf";
            this.cmbUf.Size = new System.Drawing.Size(276, 22);
            this.cmbUf.TabIndex = 3;
            this.cmbUf.ValueMember = "id";
            this.cmbUf.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dtTypeAmb,
            this.dtUf,
            this.tbRemoveTags});
            // 
            // dtTypeAmb
            // 
            this.dtTypeAmb.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn2,
            this.dataColumn3});
            this.dtTypeAmb.TableName = "dtTypeAmb";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Tipo";
            this.dataColumn2.ColumnName = "id";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Descrição";
            this.dataColumn3.ColumnName = "name";
            // 
            // dtUf
            // 
            this.dtUf.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn4,
            this.dataColumn5});
            this.dtUf.TableName = "dtUf";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Cód. UF";
            this.dataColumn4.ColumnName = "id";
            this.dataColumn4.DataType = typeof(short);
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Nome do estado";
            this.dataColumn5.ColumnName = "name";
            // 
            // tbRemoveTags
            // 
            this.tbRemoveTags.Columns.AddRange(new System.Data.DataColumn[] {
            this.tagPathColumn});
            this.tbRemoveTags.TableName = "tbRemoveTags";
            // 
            // tagPathColumn
            // 
            this.tagPathColumn.ColumnName = "Caminho da Tag";
            // 
            // cmbTypeAmb
            // 
            this.cmbTypeAmb.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance4.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.cmbTypeAmb.Appearance = appearance4;
            this.cmbTypeAmb.CheckedListSettings.CheckStateMember = "";
            this.cmbTypeAmb.DataMember = "dtTypeAmb";
            this.cmbTypeAmb.DataSource = this.dataSet1;
            this.cmbTypeAmb.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn4.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.SiblingRowsOnly;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            this.cmbTypeAmb.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmbTypeAmb.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbTypeAmb.DisplayMember = "name";
            this.cmbTypeAmb.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbTypeAmb.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbTypeAmb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbTypeAmb.LimitToList = true;
            this.cmbTypeAmb.Location = new System.Drawing.Point(107, 60);
            this.cmbTypeAmb.Name = "cmbTypeAmb";
            this.cmbTypeAmb.Size = new System.Drawing.Size(119, 22);
            this.cmbTypeAmb.TabIndex = 2;
            this.cmbTypeAmb.ValueMember = "id";
            this.cmbTypeAmb.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(11, 95);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(415, 14);
            this.ultraLabel3.TabIndex = 1000;
            this.ultraLabel3.Text = "Quantidade limite de lotes pendentes de retorno para determinar conexão off-line:";
            // 
            // txtLotsToOffline
            // 
            this.txtLotsToOffline.AlwaysInEditMode = true;
            appearance5.BackColor = System.Drawing.Color.White;
            this.txtLotsToOffline.Appearance = appearance5;
            this.txtLotsToOffline.BackColor = System.Drawing.Color.White;
            this.txtLotsToOffline.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLotsToOffline.Location = new System.Drawing.Point(419, 91);
            this.txtLotsToOffline.MaskInput = "nn";
            this.txtLotsToOffline.MaxValue = 50;
            this.txtLotsToOffline.MinValue = 0;
            this.txtLotsToOffline.Name = "txtLotsToOffline";
            this.txtLotsToOffline.Nullable = true;
            this.txtLotsToOffline.PromptChar = ' ';
            this.txtLotsToOffline.Size = new System.Drawing.Size(36, 21);
            this.txtLotsToOffline.TabIndex = 4;
            this.txtLotsToOffline.Value = null;
            this.txtLotsToOffline.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtLotsToOffline.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // toolTipManager
            // 
            this.toolTipManager.ContainingControl = this;
            // 
            // txtTimeLimitCanc
            // 
            this.txtTimeLimitCanc.AlwaysInEditMode = true;
            appearance6.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtTimeLimitCanc.Appearance = appearance6;
            this.txtTimeLimitCanc.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtTimeLimitCanc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtTimeLimitCanc.Location = new System.Drawing.Point(386, 225);
            this.txtTimeLimitCanc.MaskInput = "nnnnn";
            this.txtTimeLimitCanc.MaxValue = 43200;
            this.txtTimeLimitCanc.MinValue = 30;
            this.txtTimeLimitCanc.Name = "txtTimeLimitCanc";
            this.txtTimeLimitCanc.PromptChar = ' ';
            this.txtTimeLimitCanc.Size = new System.Drawing.Size(43, 21);
            this.txtTimeLimitCanc.TabIndex = 14;
            ultraToolTipInfo1.ToolTipTextFormatted = "Tempo limite para o cancelamento de um documento após a autorização na SEFAZ.&edsp;<br/>Mínimo: 30 minutos. Máximo: 43200 minutos.";
            this.toolTipManager.SetUltraToolTip(this.txtTimeLimitCanc, ultraToolTipInfo1);
            this.txtTimeLimitCanc.Value = 1440;
            this.txtTimeLimitCanc.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtTimeZone
            // 
            this.txtTimeZone.AlwaysInEditMode = true;
            appearance7.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtTimeZone.Appearance = appearance7;
            this.txtTimeZone.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtTimeZone.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtTimeZone.Location = new System.Drawing.Point(512, 225);
            this.txtTimeZone.MaskInput = "-nnn";
            this.txtTimeZone.MaxValue = 120;
            this.txtTimeZone.MinValue = -120;
            this.txtTimeZone.Name = "txtTimeZone";
            this.txtTimeZone.PromptChar = ' ';
            this.txtTimeZone.Size = new System.Drawing.Size(38, 21);
            this.txtTimeZone.TabIndex = 15;
            this.txtTimeZone.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // chkUseOnlyDefaultNamespace
            // 
            this.chkUseOnlyDefaultNamespace.AutoSize = true;
            this.chkUseOnlyDefaultNamespace.Location = new System.Drawing.Point(13, 113);
            this.chkUseOnlyDefaultNamespace.Name = "chkUseOnlyDefaultNamespace";
            this.chkUseOnlyDefaultNamespace.Size = new System.Drawing.Size(245, 17);
            this.chkUseOnlyDefaultNamespace.TabIndex = 5;
            this.chkUseOnlyDefaultNamespace.Text = "Usar somente o namespace padrão da NF-e";
            this.chkUseOnlyDefaultNamespace.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // chkFillDestFieldsNT
            // 
            this.chkFillDestFieldsNT.AutoSize = true;
            this.chkFillDestFieldsNT.Enabled = false;
            this.chkFillDestFieldsNT.Location = new System.Drawing.Point(13, 133);
            this.chkFillDestFieldsNT.Name = "chkFillDestFieldsNT";
            this.chkFillDestFieldsNT.Size = new System.Drawing.Size(428, 17);
            this.chkFillDestFieldsNT.TabIndex = 6;
            this.chkFillDestFieldsNT.Text = "Inserir automaticamente a razão social de destinatário exigida pela NT 2011_004";
            this.chkFillDestFieldsNT.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // chkDontUseSOAPHeader
            // 
            this.chkDontUseSOAPHeader.AutoSize = true;
            this.chkDontUseSOAPHeader.Location = new System.Drawing.Point(258, 113);
            this.chkDontUseSOAPHeader.Name = "chkDontUseSOAPHeader";
            this.chkDontUseSOAPHeader.Size = new System.Drawing.Size(308, 17);
            this.chkDontUseSOAPHeader.TabIndex = 7;
            this.chkDontUseSOAPHeader.Text = "Não usar o SOAP Header ao se conectar no WebService";
            this.chkDontUseSOAPHeader.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // chkUseEPECAuthorizationDate
            // 
            this.chkUseEPECAuthorizationDate.AutoSize = true;
            this.chkUseEPECAuthorizationDate.Location = new System.Drawing.Point(13, 153);
            this.chkUseEPECAuthorizationDate.Name = "chkUseEPECAuthorizationDate";
            this.chkUseEPECAuthorizationDate.Size = new System.Drawing.Size(398, 17);
            this.chkUseEPECAuthorizationDate.TabIndex = 8;
            this.chkUseEPECAuthorizationDate.Text = "Considerar a data de autorização do EPEC como data de emissão do NF-e";
            this.chkUseEPECAuthorizationDate.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.ultraGroupBox1);
            this.panel1.Location = new System.Drawing.Point(564, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(561, 520);
            this.panel1.TabIndex = 1002;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.txtConnectionOfflineDelayTime);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel19);
            this.ultraGroupBox1.Controls.Add(this.txtCabCancelCheckOut);
            this.ultraGroupBox1.Controls.Add(this.txtCancelCheckOut);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel18);
            this.ultraGroupBox1.Controls.Add(this.txtCabCheckOut);
            this.ultraGroupBox1.Controls.Add(this.txtCheckOut);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel16);
            this.ultraGroupBox1.Controls.Add(this.txtRecopi);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel15);
            this.ultraGroupBox1.Controls.Add(this.txtStatus);
            this.ultraGroupBox1.Controls.Add(this.txtConnectionOfflineTime);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel23);
            this.ultraGroupBox1.Controls.Add(this.chkChangeToOffline);
            this.ultraGroupBox1.Controls.Add(this.label4);
            this.ultraGroupBox1.Controls.Add(this.label3);
            this.ultraGroupBox1.Controls.Add(this.label2);
            this.ultraGroupBox1.Controls.Add(this.dtChangeToOfflineEnd);
            this.ultraGroupBox1.Controls.Add(this.dtChangeToOfflineStart);
            this.ultraGroupBox1.Controls.Add(this.txtCabDFeConsultation);
            this.ultraGroupBox1.Controls.Add(this.txtDFeConsultation);
            this.ultraGroupBox1.Controls.Add(this.txtCabRegisterConsult);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel22);
            this.ultraGroupBox1.Controls.Add(this.txtRegisterConsult);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel21);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel20);
            this.ultraGroupBox1.Controls.Add(this.chkCompactedSending);
            this.ultraGroupBox1.Controls.Add(this.txtOfflineMsg);
            this.ultraGroupBox1.Controls.Add(this.txtCabEvent);
            this.ultraGroupBox1.Controls.Add(this.txtEvent);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel12);
            this.ultraGroupBox1.Controls.Add(this.rbCurrentStatus);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel17);
            this.ultraGroupBox1.Controls.Add(this.txtTimeZone);
            this.ultraGroupBox1.Controls.Add(this.lbTimeZone);
            this.ultraGroupBox1.Controls.Add(this.txtTimeLimitCanc);
            this.ultraGroupBox1.Controls.Add(this.lbTimeLimitCanc);
            this.ultraGroupBox1.Controls.Add(this.chkControlCancTime);
            this.ultraGroupBox1.Controls.Add(this.txtCabStatus);
            this.ultraGroupBox1.Controls.Add(this.txtCabNullify);
            this.ultraGroupBox1.Controls.Add(this.txtCabConsultation);
            this.ultraGroupBox1.Controls.Add(this.txtCabRegress);
            this.ultraGroupBox1.Controls.Add(this.txtCabReceipt);
            this.ultraGroupBox1.Controls.Add(this.txtNullify);
            this.ultraGroupBox1.Controls.Add(this.txtConsultation);
            this.ultraGroupBox1.Controls.Add(this.txtRegress);
            this.ultraGroupBox1.Controls.Add(this.txtReceipt);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel11);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel10);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel9);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox1.Location = new System.Drawing.Point(3, 8);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(555, 511);
            this.ultraGroupBox1.TabIndex = 11;
            this.ultraGroupBox1.Text = "Serviços de conexão c/ SEFAZ";
            // 
            // txtConnectionOfflineDelayTime
            // 
            this.txtConnectionOfflineDelayTime.AlwaysInEditMode = true;
            appearance8.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineDelayTime.Appearance = appearance8;
            this.txtConnectionOfflineDelayTime.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineDelayTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtConnectionOfflineDelayTime.Location = new System.Drawing.Point(417, 143);
            this.txtConnectionOfflineDelayTime.MaskInput = "nnnnn";
            this.txtConnectionOfflineDelayTime.MaxValue = 60000;
            this.txtConnectionOfflineDelayTime.MinValue = 0;
            this.txtConnectionOfflineDelayTime.Name = "txtConnectionOfflineDelayTime";
            this.txtConnectionOfflineDelayTime.Nullable = true;
            this.txtConnectionOfflineDelayTime.PromptChar = ' ';
            this.txtConnectionOfflineDelayTime.Size = new System.Drawing.Size(74, 21);
            this.txtConnectionOfflineDelayTime.TabIndex = 1049;
            this.txtConnectionOfflineDelayTime.Value = null;
            this.txtConnectionOfflineDelayTime.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(6, 150);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(402, 14);
            this.ultraLabel19.TabIndex = 1050;
            this.ultraLabel19.Text = "Tempo de tolerância para determinar a conexão como off-line ou instável (ms) : ";
            // 
            // txtCabCancelCheckOut
            // 
            appearance9.BackColor = System.Drawing.Color.White;
            this.txtCabCancelCheckOut.Appearance = appearance9;
            this.txtCabCancelCheckOut.BackColor = System.Drawing.Color.White;
            this.txtCabCancelCheckOut.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabCancelCheckOut.Enabled = false;
            this.txtCabCancelCheckOut.Location = new System.Drawing.Point(461, 471);
            this.txtCabCancelCheckOut.MaxLength = 20;
            this.txtCabCancelCheckOut.Name = "txtCabCancelCheckOut";
            this.txtCabCancelCheckOut.Size = new System.Drawing.Size(91, 21);
            this.txtCabCancelCheckOut.TabIndex = 1047;
            this.txtCabCancelCheckOut.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCancelCheckOut
            // 
            appearance10.BackColor = System.Drawing.Color.White;
            this.txtCancelCheckOut.Appearance = appearance10;
            this.txtCancelCheckOut.BackColor = System.Drawing.Color.White;
            this.txtCancelCheckOut.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCancelCheckOut.Enabled = false;
            this.txtCancelCheckOut.Location = new System.Drawing.Point(123, 471);
            this.txtCancelCheckOut.MaxLength = 255;
            this.txtCancelCheckOut.Name = "txtCancelCheckOut";
            this.txtCancelCheckOut.Size = new System.Drawing.Size(332, 21);
            this.txtCancelCheckOut.TabIndex = 1046;
            this.txtCancelCheckOut.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel18
            // 
            this.ultraLabel18.Location = new System.Drawing.Point(7, 471);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(116, 30);
            this.ultraLabel18.TabIndex = 1048;
            this.ultraLabel18.Text = "Cancelamento do registro de saída";
            // 
            // txtCabCheckOut
            // 
            appearance11.BackColor = System.Drawing.Color.White;
            this.txtCabCheckOut.Appearance = appearance11;
            this.txtCabCheckOut.BackColor = System.Drawing.Color.White;
            this.txtCabCheckOut.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabCheckOut.Enabled = false;
            this.txtCabCheckOut.Location = new System.Drawing.Point(461, 444);
            this.txtCabCheckOut.MaxLength = 20;
            this.txtCabCheckOut.Name = "txtCabCheckOut";
            this.txtCabCheckOut.Size = new System.Drawing.Size(91, 21);
            this.txtCabCheckOut.TabIndex = 1044;
            this.txtCabCheckOut.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCheckOut
            // 
            appearance12.BackColor = System.Drawing.Color.White;
            this.txtCheckOut.Appearance = appearance12;
            this.txtCheckOut.BackColor = System.Drawing.Color.White;
            this.txtCheckOut.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCheckOut.Enabled = false;
            this.txtCheckOut.Location = new System.Drawing.Point(123, 444);
            this.txtCheckOut.MaxLength = 255;
            this.txtCheckOut.Name = "txtCheckOut";
            this.txtCheckOut.Size = new System.Drawing.Size(332, 21);
            this.txtCheckOut.TabIndex = 1043;
            this.txtCheckOut.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.Location = new System.Drawing.Point(7, 448);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(104, 17);
            this.ultraLabel16.TabIndex = 1045;
            this.ultraLabel16.Text = "Registro de saída";
            // 
            // txtRecopi
            // 
            appearance13.BackColor = System.Drawing.Color.White;
            this.txtRecopi.Appearance = appearance13;
            this.txtRecopi.BackColor = System.Drawing.Color.White;
            this.txtRecopi.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRecopi.Location = new System.Drawing.Point(122, 416);
            this.txtRecopi.MaxLength = 255;
            this.txtRecopi.Name = "txtRecopi";
            this.txtRecopi.Size = new System.Drawing.Size(429, 21);
            this.txtRecopi.TabIndex = 1040;
            this.txtRecopi.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel15
            // 
            this.ultraLabel15.Location = new System.Drawing.Point(6, 420);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(104, 17);
            this.ultraLabel15.TabIndex = 1042;
            this.ultraLabel15.Text = "WS Recopi:";
            // 
            // txtStatus
            // 
            appearance14.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtStatus.Appearance = appearance14;
            this.txtStatus.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtStatus.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtStatus.Location = new System.Drawing.Point(122, 308);
            this.txtStatus.MaxLength = 255;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(332, 21);
            this.txtStatus.TabIndex = 20;
            this.txtStatus.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtConnectionOfflineTime
            // 
            this.txtConnectionOfflineTime.AlwaysInEditMode = true;
            appearance15.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineTime.Appearance = appearance15;
            this.txtConnectionOfflineTime.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtConnectionOfflineTime.Location = new System.Drawing.Point(417, 168);
            this.txtConnectionOfflineTime.MaskInput = "nnnn";
            this.txtConnectionOfflineTime.MaxValue = 60;
            this.txtConnectionOfflineTime.MinValue = 0;
            this.txtConnectionOfflineTime.Name = "txtConnectionOfflineTime";
            this.txtConnectionOfflineTime.Nullable = true;
            this.txtConnectionOfflineTime.PromptChar = ' ';
            this.txtConnectionOfflineTime.Size = new System.Drawing.Size(74, 21);
            this.txtConnectionOfflineTime.TabIndex = 1031;
            this.txtConnectionOfflineTime.Value = null;
            this.txtConnectionOfflineTime.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel23
            // 
            this.ultraLabel23.AutoSize = true;
            this.ultraLabel23.Location = new System.Drawing.Point(6, 175);
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Size = new System.Drawing.Size(405, 14);
            this.ultraLabel23.TabIndex = 1032;
            this.ultraLabel23.Text = "Intervalo de tempo que a conexão permanecerá como off-line ou instável (min) : ";
            // 
            // chkChangeToOffline
            // 
            this.chkChangeToOffline.AutoSize = true;
            this.chkChangeToOffline.Location = new System.Drawing.Point(6, 204);
            this.chkChangeToOffline.Name = "chkChangeToOffline";
            this.chkChangeToOffline.Size = new System.Drawing.Size(154, 17);
            this.chkChangeToOffline.TabIndex = 7;
            this.chkChangeToOffline.Text = "Alterar o status para off-line";
            this.chkChangeToOffline.UseVisualStyleBackColor = true;
            this.chkChangeToOffline.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(481, 205);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 1039;
            this.label4.Text = "Horário da UF";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(325, 205);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 1035;
            this.label3.Text = "Fim";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(159, 205);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 1037;
            this.label2.Text = "Início";
            // 
            // dtChangeToOfflineEnd
            // 
            this.dtChangeToOfflineEnd.CustomFormat = "dd/MM/yyyy HH:mm ";
            this.dtChangeToOfflineEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtChangeToOfflineEnd.Location = new System.Drawing.Point(352, 201);
            this.dtChangeToOfflineEnd.Name = "dtChangeToOfflineEnd";
            this.dtChangeToOfflineEnd.Size = new System.Drawing.Size(125, 20);
            this.dtChangeToOfflineEnd.TabIndex = 9;
            this.dtChangeToOfflineEnd.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // dtChangeToOfflineStart
            // 
            this.dtChangeToOfflineStart.CustomFormat = "dd/MM/yyyy HH:mm ";
            this.dtChangeToOfflineStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtChangeToOfflineStart.Location = new System.Drawing.Point(197, 201);
            this.dtChangeToOfflineStart.Name = "dtChangeToOfflineStart";
            this.dtChangeToOfflineStart.Size = new System.Drawing.Size(125, 20);
            this.dtChangeToOfflineStart.TabIndex = 8;
            this.dtChangeToOfflineStart.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCabDFeConsultation
            // 
            appearance16.BackColor = System.Drawing.Color.White;
            this.txtCabDFeConsultation.Appearance = appearance16;
            this.txtCabDFeConsultation.BackColor = System.Drawing.Color.White;
            this.txtCabDFeConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabDFeConsultation.Location = new System.Drawing.Point(460, 389);
            this.txtCabDFeConsultation.MaxLength = 20;
            this.txtCabDFeConsultation.Name = "txtCabDFeConsultation";
            this.txtCabDFeConsultation.Size = new System.Drawing.Size(91, 21);
            this.txtCabDFeConsultation.TabIndex = 35;
            this.txtCabDFeConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtDFeConsultation
            // 
            appearance17.BackColor = System.Drawing.Color.White;
            this.txtDFeConsultation.Appearance = appearance17;
            this.txtDFeConsultation.BackColor = System.Drawing.Color.White;
            this.txtDFeConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDFeConsultation.Location = new System.Drawing.Point(122, 389);
            this.txtDFeConsultation.MaxLength = 255;
            this.txtDFeConsultation.Name = "txtDFeConsultation";
            this.txtDFeConsultation.Size = new System.Drawing.Size(332, 21);
            this.txtDFeConsultation.TabIndex = 34;
            this.txtDFeConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCabRegisterConsult
            // 
            appearance18.BackColor = System.Drawing.Color.White;
            this.txtCabRegisterConsult.Appearance = appearance18;
            this.txtCabRegisterConsult.BackColor = System.Drawing.Color.White;
            this.txtCabRegisterConsult.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabRegisterConsult.Location = new System.Drawing.Point(460, 362);
            this.txtCabRegisterConsult.MaxLength = 20;
            this.txtCabRegisterConsult.Name = "txtCabRegisterConsult";
            this.txtCabRegisterConsult.Size = new System.Drawing.Size(91, 21);
            this.txtCabRegisterConsult.TabIndex = 33;
            this.txtCabRegisterConsult.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel22
            // 
            this.ultraLabel22.Location = new System.Drawing.Point(6, 393);
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Size = new System.Drawing.Size(104, 17);
            this.ultraLabel22.TabIndex = 1020;
            this.ultraLabel22.Text = "Consulta DF-e:";
            // 
            // txtRegisterConsult
            // 
            appearance19.BackColor = System.Drawing.Color.White;
            this.txtRegisterConsult.Appearance = appearance19;
            this.txtRegisterConsult.BackColor = System.Drawing.Color.White;
            this.txtRegisterConsult.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRegisterConsult.Location = new System.Drawing.Point(122, 362);
            this.txtRegisterConsult.MaxLength = 255;
            this.txtRegisterConsult.Name = "txtRegisterConsult";
            this.txtRegisterConsult.Size = new System.Drawing.Size(332, 21);
            this.txtRegisterConsult.TabIndex = 32;
            this.txtRegisterConsult.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.Location = new System.Drawing.Point(6, 366);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(104, 17);
            this.ultraLabel21.TabIndex = 1020;
            this.ultraLabel21.Text = "Consulta Cadastro:";
            // 
            // ultraLabel20
            // 
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel20.Location = new System.Drawing.Point(7, 119);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(265, 14);
            this.ultraLabel20.TabIndex = 1017;
            this.ultraLabel20.Text = "Mensagem para WebService off-line (e-Integration):";
            // 
            // chkCompactedSending
            // 
            this.chkCompactedSending.AutoSize = true;
            this.chkCompactedSending.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCompactedSending.Location = new System.Drawing.Point(400, 93);
            this.chkCompactedSending.Name = "chkCompactedSending";
            this.chkCompactedSending.Size = new System.Drawing.Size(151, 17);
            this.chkCompactedSending.TabIndex = 5;
            this.chkCompactedSending.Text = "Envio do lote compactado";
            this.chkCompactedSending.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtOfflineMsg
            // 
            appearance20.BackColor = System.Drawing.Color.White;
            this.txtOfflineMsg.Appearance = appearance20;
            this.txtOfflineMsg.BackColor = System.Drawing.Color.White;
            this.txtOfflineMsg.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtOfflineMsg.Location = new System.Drawing.Point(274, 115);
            this.txtOfflineMsg.MaxLength = 255;
            this.txtOfflineMsg.Name = "txtOfflineMsg";
            this.txtOfflineMsg.Size = new System.Drawing.Size(268, 21);
            this.txtOfflineMsg.TabIndex = 6;
            this.txtOfflineMsg.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCabEvent
            // 
            appearance21.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabEvent.Appearance = appearance21;
            this.txtCabEvent.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabEvent.Location = new System.Drawing.Point(460, 335);
            this.txtCabEvent.MaxLength = 20;
            this.txtCabEvent.Name = "txtCabEvent";
            this.txtCabEvent.Size = new System.Drawing.Size(91, 21);
            this.txtCabEvent.TabIndex = 27;
            this.txtCabEvent.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtEvent
            // 
            appearance22.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtEvent.Appearance = appearance22;
            this.txtEvent.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtEvent.Location = new System.Drawing.Point(122, 335);
            this.txtEvent.MaxLength = 255;
            this.txtEvent.Name = "txtEvent";
            this.txtEvent.Size = new System.Drawing.Size(332, 21);
            this.txtEvent.TabIndex = 26;
            this.txtEvent.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(6, 339);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(117, 14);
            this.ultraLabel12.TabIndex = 1007;
            this.ultraLabel12.Text = "Recepção de eventos:";
            // 
            // rbCurrentStatus
            // 
            this.rbCurrentStatus.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbCurrentStatus.CheckedIndex = 1;
            valueListItem1.DataValue = "Default Item";
            valueListItem1.DisplayText = "Off-line";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "On-line";
            this.rbCurrentStatus.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.rbCurrentStatus.Location = new System.Drawing.Point(186, 94);
            this.rbCurrentStatus.Name = "rbCurrentStatus";
            this.rbCurrentStatus.Size = new System.Drawing.Size(118, 14);
            this.rbCurrentStatus.TabIndex = 4;
            this.rbCurrentStatus.Text = "On-line";
            this.rbCurrentStatus.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(6, 94);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(174, 14);
            this.ultraLabel17.TabIndex = 1004;
            this.ultraLabel17.Text = "Status atual Recepção e Retorno:";
            // 
            // lbTimeZone
            // 
            this.lbTimeZone.AutoSize = true;
            this.lbTimeZone.Location = new System.Drawing.Point(435, 229);
            this.lbTimeZone.Name = "lbTimeZone";
            this.lbTimeZone.Size = new System.Drawing.Size(71, 14);
            this.lbTimeZone.TabIndex = 1002;
            this.lbTimeZone.Text = "Fuso horário:";
            // 
            // lbTimeLimitCanc
            // 
            this.lbTimeLimitCanc.AutoSize = true;
            this.lbTimeLimitCanc.Location = new System.Drawing.Point(279, 229);
            this.lbTimeLimitCanc.Name = "lbTimeLimitCanc";
            this.lbTimeLimitCanc.Size = new System.Drawing.Size(101, 14);
            this.lbTimeLimitCanc.TabIndex = 1001;
            this.lbTimeLimitCanc.Text = "Tempo limite (min):";
            // 
            // chkControlCancTime
            // 
            this.chkControlCancTime.AutoSize = true;
            this.chkControlCancTime.Location = new System.Drawing.Point(6, 228);
            this.chkControlCancTime.Name = "chkControlCancTime";
            this.chkControlCancTime.Size = new System.Drawing.Size(231, 17);
            this.chkControlCancTime.TabIndex = 13;
            this.chkControlCancTime.Text = "Controlar tempo limite para cancelamento";
            this.chkControlCancTime.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCabStatus
            // 
            appearance23.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabStatus.Appearance = appearance23;
            this.txtCabStatus.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabStatus.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabStatus.Location = new System.Drawing.Point(460, 308);
            this.txtCabStatus.MaxLength = 20;
            this.txtCabStatus.Name = "txtCabStatus";
            this.txtCabStatus.Size = new System.Drawing.Size(91, 21);
            this.txtCabStatus.TabIndex = 21;
            this.txtCabStatus.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCabNullify
            // 
            appearance24.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabNullify.Appearance = appearance24;
            this.txtCabNullify.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabNullify.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabNullify.Location = new System.Drawing.Point(460, 281);
            this.txtCabNullify.MaxLength = 20;
            this.txtCabNullify.Name = "txtCabNullify";
            this.txtCabNullify.Size = new System.Drawing.Size(91, 21);
            this.txtCabNullify.TabIndex = 19;
            this.txtCabNullify.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCabConsultation
            // 
            appearance25.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabConsultation.Appearance = appearance25;
            this.txtCabConsultation.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabConsultation.Location = new System.Drawing.Point(460, 254);
            this.txtCabConsultation.MaxLength = 20;
            this.txtCabConsultation.Name = "txtCabConsultation";
            this.txtCabConsultation.Size = new System.Drawing.Size(91, 21);
            this.txtCabConsultation.TabIndex = 17;
            this.txtCabConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCabRegress
            // 
            appearance26.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabRegress.Appearance = appearance26;
            this.txtCabRegress.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabRegress.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabRegress.Location = new System.Drawing.Point(460, 66);
            this.txtCabRegress.MaxLength = 20;
            this.txtCabRegress.Name = "txtCabRegress";
            this.txtCabRegress.Size = new System.Drawing.Size(91, 21);
            this.txtCabRegress.TabIndex = 3;
            this.txtCabRegress.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCabReceipt
            // 
            appearance27.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabReceipt.Appearance = appearance27;
            this.txtCabReceipt.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabReceipt.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCabReceipt.Location = new System.Drawing.Point(460, 39);
            this.txtCabReceipt.MaxLength = 20;
            this.txtCabReceipt.Name = "txtCabReceipt";
            this.txtCabReceipt.Size = new System.Drawing.Size(91, 21);
            this.txtCabReceipt.TabIndex = 1;
            this.txtCabReceipt.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtNullify
            // 
            appearance28.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtNullify.Appearance = appearance28;
            this.txtNullify.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtNullify.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNullify.Location = new System.Drawing.Point(122, 281);
            this.txtNullify.MaxLength = 255;
            this.txtNullify.Name = "txtNullify";
            this.txtNullify.Size = new System.Drawing.Size(332, 21);
            this.txtNullify.TabIndex = 18;
            this.txtNullify.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtConsultation
            // 
            appearance29.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtConsultation.Appearance = appearance29;
            this.txtConsultation.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtConsultation.Location = new System.Drawing.Point(122, 254);
            this.txtConsultation.MaxLength = 255;
            this.txtConsultation.Name = "txtConsultation";
            this.txtConsultation.Size = new System.Drawing.Size(332, 21);
            this.txtConsultation.TabIndex = 16;
            this.txtConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtRegress
            // 
            appearance30.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtRegress.Appearance = appearance30;
            this.txtRegress.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtRegress.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRegress.Location = new System.Drawing.Point(122, 65);
            this.txtRegress.MaxLength = 255;
            this.txtRegress.Name = "txtRegress";
            this.txtRegress.Size = new System.Drawing.Size(332, 21);
            this.txtRegress.TabIndex = 2;
            this.txtRegress.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtReceipt
            // 
            appearance31.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtReceipt.Appearance = appearance31;
            this.txtReceipt.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtReceipt.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtReceipt.Location = new System.Drawing.Point(122, 39);
            this.txtReceipt.MaxLength = 255;
            this.txtReceipt.Name = "txtReceipt";
            this.txtReceipt.Size = new System.Drawing.Size(332, 21);
            this.txtReceipt.TabIndex = 0;
            this.txtReceipt.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(456, 19);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(95, 14);
            this.ultraLabel11.TabIndex = 10;
            this.ultraLabel11.Text = "Versão cabeçalho";
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(122, 19);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(65, 14);
            this.ultraLabel10.TabIndex = 9;
            this.ultraLabel10.Text = "WebService";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(7, 312);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(39, 14);
            this.ultraLabel9.TabIndex = 8;
            this.ultraLabel9.Text = "Status:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(6, 43);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(58, 14);
            this.ultraLabel4.TabIndex = 3;
            this.ultraLabel4.Text = "Recepção:";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(6, 69);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(48, 14);
            this.ultraLabel5.TabIndex = 4;
            this.ultraLabel5.Text = "Retorno:";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(6, 258);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(52, 14);
            this.ultraLabel7.TabIndex = 6;
            this.ultraLabel7.Text = "Consulta:";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(6, 285);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(64, 14);
            this.ultraLabel8.TabIndex = 7;
            this.ultraLabel8.Text = "Inutilização:";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox2.Controls.Add(this.txtTagPath);
            this.ultraGroupBox2.Controls.Add(this.btnRemoveTag);
            this.ultraGroupBox2.Controls.Add(this.btnAddTag);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox2.Controls.Add(this.removeTagsGrid);
            this.ultraGroupBox2.Location = new System.Drawing.Point(11, 243);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(546, 282);
            this.ultraGroupBox2.TabIndex = 1037;
            this.ultraGroupBox2.Text = "Tags a serem removidas em XML de Autorização";
            // 
            // txtTagPath
            // 
            appearance32.BackColor = System.Drawing.Color.White;
            this.txtTagPath.Appearance = appearance32;
            this.txtTagPath.BackColor = System.Drawing.Color.White;
            this.txtTagPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtTagPath.Location = new System.Drawing.Point(185, 20);
            this.txtTagPath.MaxLength = 255;
            this.txtTagPath.Name = "txtTagPath";
            this.txtTagPath.Size = new System.Drawing.Size(271, 21);
            this.txtTagPath.TabIndex = 1035;
            this.txtTagPath.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnRemoveTag
            // 
            this.btnRemoveTag.Location = new System.Drawing.Point(465, 53);
            this.btnRemoveTag.Name = "btnRemoveTag";
            this.btnRemoveTag.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveTag.TabIndex = 1037;
            this.btnRemoveTag.Text = "Remover";
            this.btnRemoveTag.Click += new System.EventHandler(this.btnRemoveTag_Click);
            // 
            // btnAddTag
            // 
            this.btnAddTag.Enabled = false;
            this.btnAddTag.Location = new System.Drawing.Point(465, 18);
            this.btnAddTag.Name = "btnAddTag";
            this.btnAddTag.Size = new System.Drawing.Size(75, 23);
            this.btnAddTag.TabIndex = 1036;
            this.btnAddTag.Text = "Adicionar";
            this.btnAddTag.Click += new System.EventHandler(this.btnAddTag_Click);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(6, 23);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(185, 14);
            this.ultraLabel6.TabIndex = 1036;
            this.ultraLabel6.Text = "Caminho da Tag (separado por ' / '):";
            // 
            // removeTagsGrid
            // 
            this.removeTagsGrid.DataMember = "tbRemoveTags";
            this.removeTagsGrid.DataSource = this.dataSet1;
            this.removeTagsGrid.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.removeTagsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand3.AddButtonCaption = "Campos automáticos";
            ultraGridBand3.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn5});
            this.removeTagsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.removeTagsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.removeTagsGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.removeTagsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.removeTagsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.removeTagsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.removeTagsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.removeTagsGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.removeTagsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.removeTagsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.removeTagsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.removeTagsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.removeTagsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.removeTagsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.removeTagsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            this.removeTagsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.removeTagsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.removeTagsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.removeTagsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.removeTagsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.removeTagsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.removeTagsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.removeTagsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.removeTagsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.removeTagsGrid.Location = new System.Drawing.Point(1, 53);
            this.removeTagsGrid.Name = "removeTagsGrid";
            this.removeTagsGrid.Size = new System.Drawing.Size(455, 234);
            this.removeTagsGrid.TabIndex = 1;
            this.removeTagsGrid.Text = "ultraGrid1";
            this.removeTagsGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.removeTagsGrid_AfterCellUpdate);
            this.removeTagsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.removeTagsGrid_BeforeCellUpdate);
            // 
            // txtCstatTolerated
            // 
            this.txtCstatTolerated.AlwaysInEditMode = true;
            appearance33.BackColor = System.Drawing.Color.White;
            this.txtCstatTolerated.Appearance = appearance33;
            this.txtCstatTolerated.BackColor = System.Drawing.Color.White;
            this.txtCstatTolerated.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCstatTolerated.Location = new System.Drawing.Point(275, 219);
            this.txtCstatTolerated.MaskInput = "nn";
            this.txtCstatTolerated.MaxValue = 50;
            this.txtCstatTolerated.MinValue = 0;
            this.txtCstatTolerated.Name = "txtCstatTolerated";
            this.txtCstatTolerated.Nullable = true;
            this.txtCstatTolerated.PromptChar = ' ';
            this.txtCstatTolerated.Size = new System.Drawing.Size(36, 21);
            this.txtCstatTolerated.TabIndex = 1038;
            this.txtCstatTolerated.Value = null;
            this.txtCstatTolerated.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // lbCstatTolerated
            // 
            this.lbCstatTolerated.AutoSize = true;
            this.lbCstatTolerated.Location = new System.Drawing.Point(11, 223);
            this.lbCstatTolerated.Name = "lbCstatTolerated";
            this.lbCstatTolerated.Size = new System.Drawing.Size(258, 14);
            this.lbCstatTolerated.TabIndex = 1039;
            this.lbCstatTolerated.Text = "Quantidade limite de tentativas para cStat tolerado";
            // 
            // chkDisableSendSyncOnlyOneDoc
            // 
            this.chkDisableSendSyncOnlyOneDoc.AutoSize = true;
            this.chkDisableSendSyncOnlyOneDoc.Location = new System.Drawing.Point(13, 173);
            this.chkDisableSendSyncOnlyOneDoc.Name = "chkDisableSendSyncOnlyOneDoc";
            this.chkDisableSendSyncOnlyOneDoc.Size = new System.Drawing.Size(380, 17);
            this.chkDisableSendSyncOnlyOneDoc.TabIndex = 1040;
            this.chkDisableSendSyncOnlyOneDoc.Text = "Ignorar envio síncrono obrigatório para lotes com 1 NF-e (NT 2025.001)";
            this.chkDisableSendSyncOnlyOneDoc.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // chkActiveDsvrs
            // 
            this.chkActiveDsvrs.AutoSize = true;
            this.chkActiveDsvrs.Location = new System.Drawing.Point(13, 196);
            this.chkActiveDsvrs.Name = "chkActiveDsvrs";
            this.chkActiveDsvrs.Size = new System.Drawing.Size(152, 17);
            this.chkActiveDsvrs.TabIndex = 1041;
            this.chkActiveDsvrs.Text = "Conexão IBS/CBS sem IE";
            this.chkActiveDsvrs.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // NfeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1129, 561);
            this.Controls.Add(this.chkDisableSendSyncOnlyOneDoc);
            this.Controls.Add(this.chkActiveDsvrs);
            this.Controls.Add(this.txtCstatTolerated);
            this.Controls.Add(this.lbCstatTolerated);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkUseEPECAuthorizationDate);
            this.Controls.Add(this.chkDontUseSOAPHeader);
            this.Controls.Add(this.chkFillDestFieldsNT);
            this.Controls.Add(this.chkUseOnlyDefaultNamespace);
            this.Controls.Add(this.txtLotsToOffline);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.cmbUf);
            this.Controls.Add(this.cmbTypeAmb);
            this.Controls.Add(this.ultraLabel14);
            this.Controls.Add(this.ultraLabel13);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NfeDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NFe";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NfeDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTypeAmb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRemoveTags)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTypeAmb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotsToOffline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeLimitCanc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeZone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseOnlyDefaultNamespace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFillDestFieldsNT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontUseSOAPHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseEPECAuthorizationDate)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineDelayTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabCancelCheckOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCancelCheckOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabCheckOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCheckOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRecopi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabDFeConsultation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeConsultation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabRegisterConsult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegisterConsult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCompactedSending)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOfflineMsg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabEvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCurrentStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkControlCancTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabNullify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabConsultation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabRegress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCabReceipt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNullify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConsultation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceipt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTagPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeTagsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCstatTolerated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisableSendSyncOnlyOneDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkActiveDsvrs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private System.Windows.Forms.OpenFileDialog dllFileDialog;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbUf;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbTypeAmb;
        private System.Data.DataSet dataSet1;
        private System.Data.DataTable dtTypeAmb;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataTable dtUf;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLotsToOffline;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUseOnlyDefaultNamespace;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFillDestFieldsNT;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontUseSOAPHeader;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUseEPECAuthorizationDate;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtConnectionOfflineTime;
        private Infragistics.Win.Misc.UltraLabel ultraLabel23;
        private System.Windows.Forms.CheckBox chkChangeToOffline;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtChangeToOfflineEnd;
        private System.Windows.Forms.DateTimePicker dtChangeToOfflineStart;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabDFeConsultation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDFeConsultation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabRegisterConsult;
        private Infragistics.Win.Misc.UltraLabel ultraLabel22;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRegisterConsult;
        private Infragistics.Win.Misc.UltraLabel ultraLabel21;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCompactedSending;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOfflineMsg;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabEvent;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEvent;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbCurrentStatus;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeZone;
        private Infragistics.Win.Misc.UltraLabel lbTimeZone;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeLimitCanc;
        private Infragistics.Win.Misc.UltraLabel lbTimeLimitCanc;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkControlCancTime;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabStatus;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabNullify;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabConsultation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabRegress;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabReceipt;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStatus;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNullify;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConsultation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRegress;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtReceipt;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private System.Data.DataTable tbRemoveTags;
        private System.Data.DataColumn tagPathColumn;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTagPath;
        private Infragistics.Win.Misc.UltraButton btnRemoveTag;
        private Infragistics.Win.Misc.UltraButton btnAddTag;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinGrid.UltraGrid removeTagsGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRecopi;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtCstatTolerated;
        private Infragistics.Win.Misc.UltraLabel lbCstatTolerated;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabCancelCheckOut;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCancelCheckOut;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabCheckOut;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCheckOut;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtConnectionOfflineDelayTime;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisableSendSyncOnlyOneDoc;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkActiveDsvrs;
    }
}
