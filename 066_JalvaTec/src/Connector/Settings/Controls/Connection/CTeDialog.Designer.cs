namespace JalvaTec.Connector.Settings.Controls.Connection
{
    partial class CTeDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
         this.components = new System.ComponentModel.Container();
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
         Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
         Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo3 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
         Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
         Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
         Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
         Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtTypeAmb", -1);
         Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
         Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
         Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtUf", -1);
         Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
         Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
         Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbRemoveTags", -1);
         Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Caminho da Tag");
         Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeDialog));
         this.btnClose = new Infragistics.Win.Misc.UltraButton();
         this.btnSave = new Infragistics.Win.Misc.UltraButton();
         this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
         this.txtConnectionOfflineDelayTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
         this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
         this.txtConnectionOfflineTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
         this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
         this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
         this.txtSynchronous = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtCabSynchronous = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtCabQrCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtQRcode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
         this.txtCabDFeConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtDFeConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
         this.label2 = new System.Windows.Forms.Label();
         this.chkChangeToOffline = new System.Windows.Forms.CheckBox();
         this.label4 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         this.dtChangeToOfflineEnd = new System.Windows.Forms.DateTimePicker();
         this.dtChangeToOfflineStart = new System.Windows.Forms.DateTimePicker();
         this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
         this.txtOfflineMsg = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtTimeZoneEpec = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
         this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
         this.txtCabEpec = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtEpec = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
         this.txtTimeZone = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
         this.lbTimeZone = new Infragistics.Win.Misc.UltraLabel();
         this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
         this.txtTimeLimitCanc = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
         this.txtCabEvents = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.lbTimeLimitCanc = new Infragistics.Win.Misc.UltraLabel();
         this.chkControlCancTime = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
         this.txtReceiptEvents = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.rbCurrentStatus = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
         this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
         this.txtCabStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtCabNullify = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtCabConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtNullify = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtConsultation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
         this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
         this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
         this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
         this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
         this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
         this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
         this.dllFileDialog = new System.Windows.Forms.OpenFileDialog();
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
         this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
         this.cmbUf = new Infragistics.Win.UltraWinGrid.UltraCombo();
         this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
         this.txtLotsToOffline = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
         this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
         this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
         this.chkUseOnlyDefaultNamespace = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
         this.chkUseEPECAuthorizationDate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
         this.chkRemoveEventNamespaces = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
         this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
         this.txtTagPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.btnRemoveTag = new Infragistics.Win.Misc.UltraButton();
         this.btnAddTag = new Infragistics.Win.Misc.UltraButton();
         this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
         this.removeTagsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
         this.txtCstatTolerated = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
         this.lbCstatTolerated = new Infragistics.Win.Misc.UltraLabel();
         this.chkConnectionCte400 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
         this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
         this.txtCTeSimpReceipt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.txtCabCTeSimp = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
         this.ultraGroupBox1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineDelayTime)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineTime)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtSynchronous)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabSynchronous)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabQrCode)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtQRcode)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabDFeConsultation)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtDFeConsultation)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtOfflineMsg)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtTimeZoneEpec)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabEpec)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtEpec)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtTimeZone)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtTimeLimitCanc)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabEvents)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkControlCancTime)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtReceiptEvents)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.rbCurrentStatus)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabStatus)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabNullify)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabConsultation)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtStatus)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtNullify)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtConsultation)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.dtTypeAmb)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.dtUf)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.tbRemoveTags)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmbTypeAmb)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmbUf)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtLotsToOffline)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkUseOnlyDefaultNamespace)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkUseEPECAuthorizationDate)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkRemoveEventNamespaces)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
         this.ultraGroupBox2.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.txtTagPath)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.removeTagsGrid)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCstatTolerated)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkConnectionCte400)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCTeSimpReceipt)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabCTeSimp)).BeginInit();
         this.SuspendLayout();
         // 
         // btnClose
         // 
         this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.btnClose.Location = new System.Drawing.Point(963, 539);
         this.btnClose.Name = "btnClose";
         this.btnClose.Size = new System.Drawing.Size(75, 23);
         this.btnClose.TabIndex = 10;
         this.btnClose.Text = "Fechar";
         // 
         // btnSave
         // 
         this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.btnSave.Location = new System.Drawing.Point(1047, 539);
         this.btnSave.Name = "btnSave";
         this.btnSave.Size = new System.Drawing.Size(75, 23);
         this.btnSave.TabIndex = 9;
         this.btnSave.Text = "Gravar";
         // 
         // ultraGroupBox1
         // 
         this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.ultraGroupBox1.Controls.Add(this.txtCabCTeSimp);
         this.ultraGroupBox1.Controls.Add(this.txtCTeSimpReceipt);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
         this.ultraGroupBox1.Controls.Add(this.txtConnectionOfflineDelayTime);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel21);
         this.ultraGroupBox1.Controls.Add(this.txtConnectionOfflineTime);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel23);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel19);
         this.ultraGroupBox1.Controls.Add(this.txtSynchronous);
         this.ultraGroupBox1.Controls.Add(this.txtCabSynchronous);
         this.ultraGroupBox1.Controls.Add(this.txtCabQrCode);
         this.ultraGroupBox1.Controls.Add(this.txtQRcode);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel18);
         this.ultraGroupBox1.Controls.Add(this.txtCabDFeConsultation);
         this.ultraGroupBox1.Controls.Add(this.txtDFeConsultation);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel22);
         this.ultraGroupBox1.Controls.Add(this.label2);
         this.ultraGroupBox1.Controls.Add(this.chkChangeToOffline);
         this.ultraGroupBox1.Controls.Add(this.label4);
         this.ultraGroupBox1.Controls.Add(this.label3);
         this.ultraGroupBox1.Controls.Add(this.dtChangeToOfflineEnd);
         this.ultraGroupBox1.Controls.Add(this.dtChangeToOfflineStart);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel20);
         this.ultraGroupBox1.Controls.Add(this.txtOfflineMsg);
         this.ultraGroupBox1.Controls.Add(this.txtTimeZoneEpec);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel16);
         this.ultraGroupBox1.Controls.Add(this.txtCabEpec);
         this.ultraGroupBox1.Controls.Add(this.txtEpec);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel13);
         this.ultraGroupBox1.Controls.Add(this.txtTimeZone);
         this.ultraGroupBox1.Controls.Add(this.lbTimeZone);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel12);
         this.ultraGroupBox1.Controls.Add(this.txtTimeLimitCanc);
         this.ultraGroupBox1.Controls.Add(this.txtCabEvents);
         this.ultraGroupBox1.Controls.Add(this.lbTimeLimitCanc);
         this.ultraGroupBox1.Controls.Add(this.chkControlCancTime);
         this.ultraGroupBox1.Controls.Add(this.txtReceiptEvents);
         this.ultraGroupBox1.Controls.Add(this.rbCurrentStatus);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel17);
         this.ultraGroupBox1.Controls.Add(this.txtCabStatus);
         this.ultraGroupBox1.Controls.Add(this.txtCabNullify);
         this.ultraGroupBox1.Controls.Add(this.txtCabConsultation);
         this.ultraGroupBox1.Controls.Add(this.txtStatus);
         this.ultraGroupBox1.Controls.Add(this.txtNullify);
         this.ultraGroupBox1.Controls.Add(this.txtConsultation);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel11);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel10);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel9);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel7);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel8);
         this.ultraGroupBox1.Location = new System.Drawing.Point(561, 12);
         this.ultraGroupBox1.Name = "ultraGroupBox1";
         this.ultraGroupBox1.Size = new System.Drawing.Size(561, 520);
         this.ultraGroupBox1.TabIndex = 8;
         this.ultraGroupBox1.Text = "Serviços de conexão c/ SEFAZ";
         // 
         // txtConnectionOfflineDelayTime
         // 
         this.txtConnectionOfflineDelayTime.AlwaysInEditMode = true;
         appearance1.BackColor = System.Drawing.Color.White;
         this.txtConnectionOfflineDelayTime.Appearance = appearance1;
         this.txtConnectionOfflineDelayTime.BackColor = System.Drawing.Color.White;
         this.txtConnectionOfflineDelayTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtConnectionOfflineDelayTime.Location = new System.Drawing.Point(446, 153);
         this.txtConnectionOfflineDelayTime.MaskInput = "nnnnn";
         this.txtConnectionOfflineDelayTime.MaxValue = 60000;
         this.txtConnectionOfflineDelayTime.MinValue = 0;
         this.txtConnectionOfflineDelayTime.Name = "txtConnectionOfflineDelayTime";
         this.txtConnectionOfflineDelayTime.Nullable = true;
         this.txtConnectionOfflineDelayTime.PromptChar = ' ';
         this.txtConnectionOfflineDelayTime.Size = new System.Drawing.Size(104, 21);
         this.txtConnectionOfflineDelayTime.TabIndex = 8;
         this.txtConnectionOfflineDelayTime.Value = null;
         this.txtConnectionOfflineDelayTime.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         this.txtConnectionOfflineDelayTime.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
         // 
         // ultraLabel21
         // 
         this.ultraLabel21.AutoSize = true;
         this.ultraLabel21.Location = new System.Drawing.Point(6, 157);
         this.ultraLabel21.Name = "ultraLabel21";
         this.ultraLabel21.Size = new System.Drawing.Size(402, 14);
         this.ultraLabel21.TabIndex = 1056;
         this.ultraLabel21.Text = "Tempo de tolerância para determinar a conexão como off-line ou instável (ms) : ";
         // 
         // txtConnectionOfflineTime
         // 
         this.txtConnectionOfflineTime.AlwaysInEditMode = true;
         appearance12.BackColor = System.Drawing.Color.White;
         this.txtConnectionOfflineTime.Appearance = appearance12;
         this.txtConnectionOfflineTime.BackColor = System.Drawing.Color.White;
         this.txtConnectionOfflineTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtConnectionOfflineTime.Location = new System.Drawing.Point(446, 179);
         this.txtConnectionOfflineTime.MaskInput = "nn";
         this.txtConnectionOfflineTime.MaxValue = 60;
         this.txtConnectionOfflineTime.MinValue = 0;
         this.txtConnectionOfflineTime.Name = "txtConnectionOfflineTime";
         this.txtConnectionOfflineTime.Nullable = true;
         this.txtConnectionOfflineTime.PromptChar = ' ';
         this.txtConnectionOfflineTime.Size = new System.Drawing.Size(104, 21);
         this.txtConnectionOfflineTime.TabIndex = 9;
         this.txtConnectionOfflineTime.Value = null;
         this.txtConnectionOfflineTime.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         this.txtConnectionOfflineTime.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
         // 
         // ultraLabel23
         // 
         this.ultraLabel23.AutoSize = true;
         this.ultraLabel23.Location = new System.Drawing.Point(8, 183);
         this.ultraLabel23.Name = "ultraLabel23";
         this.ultraLabel23.Size = new System.Drawing.Size(405, 14);
         this.ultraLabel23.TabIndex = 1054;
         this.ultraLabel23.Text = "Intervalo de tempo que a conexão permanecerá como off-line ou instável (min) : ";
         // 
         // ultraLabel19
         // 
         this.ultraLabel19.AutoSize = true;
         this.ultraLabel19.Location = new System.Drawing.Point(7, 45);
         this.ultraLabel19.Name = "ultraLabel19";
         this.ultraLabel19.Size = new System.Drawing.Size(72, 14);
         this.ultraLabel19.TabIndex = 1043;
         this.ultraLabel19.Text = "CT-e Normal:";
         // 
         // txtSynchronous
         // 
         appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtSynchronous.Appearance = appearance2;
         this.txtSynchronous.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtSynchronous.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtSynchronous.Location = new System.Drawing.Point(106, 41);
         this.txtSynchronous.MaxLength = 255;
         this.txtSynchronous.Name = "txtSynchronous";
         this.txtSynchronous.Size = new System.Drawing.Size(332, 21);
         this.txtSynchronous.TabIndex = 4;
         this.txtSynchronous.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtCabSynchronous
         // 
         appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabSynchronous.Appearance = appearance3;
         this.txtCabSynchronous.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabSynchronous.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCabSynchronous.Location = new System.Drawing.Point(444, 41);
         this.txtCabSynchronous.MaxLength = 20;
         this.txtCabSynchronous.Name = "txtCabSynchronous";
         this.txtCabSynchronous.Size = new System.Drawing.Size(106, 21);
         this.txtCabSynchronous.TabIndex = 5;
         this.txtCabSynchronous.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtCabQrCode
         // 
         appearance4.BackColor = System.Drawing.Color.White;
         this.txtCabQrCode.Appearance = appearance4;
         this.txtCabQrCode.BackColor = System.Drawing.Color.White;
         this.txtCabQrCode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCabQrCode.Location = new System.Drawing.Point(444, 376);
         this.txtCabQrCode.MaxLength = 20;
         this.txtCabQrCode.Name = "txtCabQrCode";
         this.txtCabQrCode.Size = new System.Drawing.Size(106, 21);
         this.txtCabQrCode.TabIndex = 23;
         this.txtCabQrCode.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtQRcode
         // 
         appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtQRcode.Appearance = appearance5;
         this.txtQRcode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtQRcode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtQRcode.Location = new System.Drawing.Point(107, 376);
         this.txtQRcode.MaxLength = 255;
         this.txtQRcode.Name = "txtQRcode";
         this.txtQRcode.Size = new System.Drawing.Size(332, 21);
         this.txtQRcode.TabIndex = 22;
         this.txtQRcode.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel18
         // 
         this.ultraLabel18.AutoSize = true;
         this.ultraLabel18.Location = new System.Drawing.Point(6, 380);
         this.ultraLabel18.Name = "ultraLabel18";
         this.ultraLabel18.Size = new System.Drawing.Size(44, 14);
         this.ultraLabel18.TabIndex = 1038;
         this.ultraLabel18.Text = "QrCode";
         // 
         // txtCabDFeConsultation
         // 
         appearance13.BackColor = System.Drawing.Color.White;
         this.txtCabDFeConsultation.Appearance = appearance13;
         this.txtCabDFeConsultation.BackColor = System.Drawing.Color.White;
         this.txtCabDFeConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCabDFeConsultation.Location = new System.Drawing.Point(445, 433);
         this.txtCabDFeConsultation.MaxLength = 20;
         this.txtCabDFeConsultation.Name = "txtCabDFeConsultation";
         this.txtCabDFeConsultation.Size = new System.Drawing.Size(106, 21);
         this.txtCabDFeConsultation.TabIndex = 27;
         this.txtCabDFeConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtDFeConsultation
         // 
         appearance11.BackColor = System.Drawing.Color.White;
         this.txtDFeConsultation.Appearance = appearance11;
         this.txtDFeConsultation.BackColor = System.Drawing.Color.White;
         this.txtDFeConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtDFeConsultation.Location = new System.Drawing.Point(107, 433);
         this.txtDFeConsultation.MaxLength = 255;
         this.txtDFeConsultation.Name = "txtDFeConsultation";
         this.txtDFeConsultation.Size = new System.Drawing.Size(332, 21);
         this.txtDFeConsultation.TabIndex = 26;
         this.txtDFeConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel22
         // 
         this.ultraLabel22.Location = new System.Drawing.Point(6, 437);
         this.ultraLabel22.Name = "ultraLabel22";
         this.ultraLabel22.Size = new System.Drawing.Size(96, 17);
         this.ultraLabel22.TabIndex = 1037;
         this.ultraLabel22.Text = "Consulta DF-e:";
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.label2.Location = new System.Drawing.Point(161, 210);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(34, 13);
         this.label2.TabIndex = 1029;
         this.label2.Text = "Início";
         // 
         // chkChangeToOffline
         // 
         this.chkChangeToOffline.AutoSize = true;
         this.chkChangeToOffline.Location = new System.Drawing.Point(8, 209);
         this.chkChangeToOffline.Name = "chkChangeToOffline";
         this.chkChangeToOffline.Size = new System.Drawing.Size(154, 17);
         this.chkChangeToOffline.TabIndex = 10;
         this.chkChangeToOffline.Text = "Alterar o status para off-line";
         this.chkChangeToOffline.UseVisualStyleBackColor = true;
         this.chkChangeToOffline.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // label4
         // 
         this.label4.AutoSize = true;
         this.label4.Location = new System.Drawing.Point(481, 210);
         this.label4.Name = "label4";
         this.label4.Size = new System.Drawing.Size(73, 13);
         this.label4.TabIndex = 1027;
         this.label4.Text = "Horário da UF";
         // 
         // label3
         // 
         this.label3.AutoSize = true;
         this.label3.Location = new System.Drawing.Point(326, 210);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(23, 13);
         this.label3.TabIndex = 1026;
         this.label3.Text = "Fim";
         // 
         // dtChangeToOfflineEnd
         // 
         this.dtChangeToOfflineEnd.CustomFormat = "dd/MM/yyyy HH:mm ";
         this.dtChangeToOfflineEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
         this.dtChangeToOfflineEnd.Location = new System.Drawing.Point(352, 206);
         this.dtChangeToOfflineEnd.Name = "dtChangeToOfflineEnd";
         this.dtChangeToOfflineEnd.Size = new System.Drawing.Size(125, 20);
         this.dtChangeToOfflineEnd.TabIndex = 8;
         this.dtChangeToOfflineEnd.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // dtChangeToOfflineStart
         // 
         this.dtChangeToOfflineStart.CustomFormat = "dd/MM/yyyy HH:mm ";
         this.dtChangeToOfflineStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
         this.dtChangeToOfflineStart.Location = new System.Drawing.Point(197, 206);
         this.dtChangeToOfflineStart.Name = "dtChangeToOfflineStart";
         this.dtChangeToOfflineStart.Size = new System.Drawing.Size(125, 20);
         this.dtChangeToOfflineStart.TabIndex = 7;
         this.dtChangeToOfflineStart.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel20
         // 
         this.ultraLabel20.AutoSize = true;
         this.ultraLabel20.Location = new System.Drawing.Point(6, 130);
         this.ultraLabel20.Name = "ultraLabel20";
         this.ultraLabel20.Size = new System.Drawing.Size(265, 14);
         this.ultraLabel20.TabIndex = 1023;
         this.ultraLabel20.Text = "Mensagem para WebService off-line (e-Integration):";
         // 
         // txtOfflineMsg
         // 
         appearance6.BackColor = System.Drawing.Color.White;
         this.txtOfflineMsg.Appearance = appearance6;
         this.txtOfflineMsg.BackColor = System.Drawing.Color.White;
         this.txtOfflineMsg.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtOfflineMsg.Location = new System.Drawing.Point(275, 126);
         this.txtOfflineMsg.MaxLength = 255;
         this.txtOfflineMsg.Name = "txtOfflineMsg";
         this.txtOfflineMsg.Size = new System.Drawing.Size(275, 21);
         this.txtOfflineMsg.TabIndex = 7;
         this.txtOfflineMsg.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtTimeZoneEpec
         // 
         this.txtTimeZoneEpec.AlwaysInEditMode = true;
         appearance7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtTimeZoneEpec.Appearance = appearance7;
         this.txtTimeZoneEpec.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtTimeZoneEpec.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtTimeZoneEpec.Location = new System.Drawing.Point(515, 461);
         this.txtTimeZoneEpec.MaskInput = "-nnn";
         this.txtTimeZoneEpec.MaxValue = 120;
         this.txtTimeZoneEpec.MinValue = -120;
         this.txtTimeZoneEpec.Name = "txtTimeZoneEpec";
         this.txtTimeZoneEpec.Nullable = true;
         this.txtTimeZoneEpec.PromptChar = ' ';
         this.txtTimeZoneEpec.Size = new System.Drawing.Size(35, 21);
         this.txtTimeZoneEpec.TabIndex = 28;
         ultraToolTipInfo1.ToolTipTextFormatted = resources.GetString("ultraToolTipInfo1.ToolTipTextFormatted");
         this.toolTipManager.SetUltraToolTip(this.txtTimeZoneEpec, ultraToolTipInfo1);
         // 
         // ultraLabel16
         // 
         this.ultraLabel16.AutoSize = true;
         this.ultraLabel16.Location = new System.Drawing.Point(342, 465);
         this.ultraLabel16.Name = "ultraLabel16";
         this.ultraLabel16.Size = new System.Drawing.Size(167, 14);
         this.ultraLabel16.TabIndex = 1021;
         this.ultraLabel16.Text = "Fuso horário para WS de EPEC:";
         // 
         // txtCabEpec
         // 
         appearance8.BackColor = System.Drawing.Color.White;
         this.txtCabEpec.Appearance = appearance8;
         this.txtCabEpec.BackColor = System.Drawing.Color.White;
         this.txtCabEpec.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCabEpec.Location = new System.Drawing.Point(445, 406);
         this.txtCabEpec.MaxLength = 20;
         this.txtCabEpec.Name = "txtCabEpec";
         this.txtCabEpec.Size = new System.Drawing.Size(106, 21);
         this.txtCabEpec.TabIndex = 25;
         this.txtCabEpec.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtEpec
         // 
         appearance9.BackColor = System.Drawing.Color.White;
         this.txtEpec.Appearance = appearance9;
         this.txtEpec.BackColor = System.Drawing.Color.White;
         this.txtEpec.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtEpec.Location = new System.Drawing.Point(107, 406);
         this.txtEpec.MaxLength = 255;
         this.txtEpec.Name = "txtEpec";
         this.txtEpec.Size = new System.Drawing.Size(332, 21);
         this.txtEpec.TabIndex = 24;
         this.txtEpec.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel13
         // 
         this.ultraLabel13.AutoSize = true;
         this.ultraLabel13.Location = new System.Drawing.Point(6, 410);
         this.ultraLabel13.Name = "ultraLabel13";
         this.ultraLabel13.Size = new System.Drawing.Size(92, 14);
         this.ultraLabel13.TabIndex = 1019;
         this.ultraLabel13.Text = "Recepção EPEC:";
         // 
         // txtTimeZone
         // 
         this.txtTimeZone.AlwaysInEditMode = true;
         appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtTimeZone.Appearance = appearance10;
         this.txtTimeZone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtTimeZone.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtTimeZone.Location = new System.Drawing.Point(515, 231);
         this.txtTimeZone.MaskInput = "-nnn";
         this.txtTimeZone.MaxValue = 120;
         this.txtTimeZone.MinValue = -120;
         this.txtTimeZone.Name = "txtTimeZone";
         this.txtTimeZone.Nullable = true;
         this.txtTimeZone.PromptChar = ' ';
         this.txtTimeZone.Size = new System.Drawing.Size(35, 21);
         this.txtTimeZone.TabIndex = 13;
         ultraToolTipInfo2.ToolTipTextFormatted = resources.GetString("ultraToolTipInfo2.ToolTipTextFormatted");
         this.toolTipManager.SetUltraToolTip(this.txtTimeZone, ultraToolTipInfo2);
         this.txtTimeZone.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         this.txtTimeZone.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
         // 
         // lbTimeZone
         // 
         this.lbTimeZone.AutoSize = true;
         this.lbTimeZone.Location = new System.Drawing.Point(440, 236);
         this.lbTimeZone.Name = "lbTimeZone";
         this.lbTimeZone.Size = new System.Drawing.Size(71, 14);
         this.lbTimeZone.TabIndex = 1011;
         this.lbTimeZone.Text = "Fuso horário:";
         // 
         // ultraLabel12
         // 
         this.ultraLabel12.AutoSize = true;
         this.ultraLabel12.Location = new System.Drawing.Point(4, 352);
         this.ultraLabel12.Name = "ultraLabel12";
         this.ultraLabel12.Size = new System.Drawing.Size(102, 14);
         this.ultraLabel12.TabIndex = 1014;
         this.ultraLabel12.Text = "Recepção Eventos:";
         // 
         // txtTimeLimitCanc
         // 
         this.txtTimeLimitCanc.AlwaysInEditMode = true;
         appearance14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtTimeLimitCanc.Appearance = appearance14;
         this.txtTimeLimitCanc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtTimeLimitCanc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtTimeLimitCanc.Location = new System.Drawing.Point(389, 232);
         this.txtTimeLimitCanc.MaskInput = "nnnnn";
         this.txtTimeLimitCanc.MaxValue = 43200;
         this.txtTimeLimitCanc.MinValue = 30;
         this.txtTimeLimitCanc.Name = "txtTimeLimitCanc";
         this.txtTimeLimitCanc.Nullable = true;
         this.txtTimeLimitCanc.PromptChar = ' ';
         this.txtTimeLimitCanc.Size = new System.Drawing.Size(43, 21);
         this.txtTimeLimitCanc.TabIndex = 12;
         ultraToolTipInfo3.ToolTipTextFormatted = "Tempo limite para o cancelamento de um documento após a autorização na SEFAZ.<br" +
    "/>Mínimo: 30 minutos. Máximo: 43200 minutos.";
         this.toolTipManager.SetUltraToolTip(this.txtTimeLimitCanc, ultraToolTipInfo3);
         this.txtTimeLimitCanc.Value = 1440;
         this.txtTimeLimitCanc.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         this.txtTimeLimitCanc.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
         // 
         // txtCabEvents
         // 
         appearance15.BackColor = System.Drawing.Color.White;
         this.txtCabEvents.Appearance = appearance15;
         this.txtCabEvents.BackColor = System.Drawing.Color.White;
         this.txtCabEvents.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCabEvents.Location = new System.Drawing.Point(445, 348);
         this.txtCabEvents.MaxLength = 20;
         this.txtCabEvents.Name = "txtCabEvents";
         this.txtCabEvents.Size = new System.Drawing.Size(106, 21);
         this.txtCabEvents.TabIndex = 21;
         this.txtCabEvents.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // lbTimeLimitCanc
         // 
         this.lbTimeLimitCanc.AutoSize = true;
         this.lbTimeLimitCanc.Location = new System.Drawing.Point(284, 236);
         this.lbTimeLimitCanc.Name = "lbTimeLimitCanc";
         this.lbTimeLimitCanc.Size = new System.Drawing.Size(101, 14);
         this.lbTimeLimitCanc.TabIndex = 1010;
         this.lbTimeLimitCanc.Text = "Tempo limite (min):";
         // 
         // chkControlCancTime
         // 
         this.chkControlCancTime.AutoSize = true;
         this.chkControlCancTime.Location = new System.Drawing.Point(8, 232);
         this.chkControlCancTime.Name = "chkControlCancTime";
         this.chkControlCancTime.Size = new System.Drawing.Size(231, 17);
         this.chkControlCancTime.TabIndex = 11;
         this.chkControlCancTime.Text = "Controlar tempo limite para cancelamento";
         this.chkControlCancTime.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtReceiptEvents
         // 
         appearance16.BackColor = System.Drawing.Color.White;
         this.txtReceiptEvents.Appearance = appearance16;
         this.txtReceiptEvents.BackColor = System.Drawing.Color.White;
         this.txtReceiptEvents.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtReceiptEvents.Location = new System.Drawing.Point(107, 348);
         this.txtReceiptEvents.MaxLength = 255;
         this.txtReceiptEvents.Name = "txtReceiptEvents";
         this.txtReceiptEvents.Size = new System.Drawing.Size(332, 21);
         this.txtReceiptEvents.TabIndex = 20;
         this.txtReceiptEvents.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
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
         this.rbCurrentStatus.Location = new System.Drawing.Point(185, 106);
         this.rbCurrentStatus.Name = "rbCurrentStatus";
         this.rbCurrentStatus.Size = new System.Drawing.Size(118, 14);
         this.rbCurrentStatus.TabIndex = 6;
         this.rbCurrentStatus.Text = "On-line";
         this.rbCurrentStatus.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel17
         // 
         this.ultraLabel17.AutoSize = true;
         this.ultraLabel17.Location = new System.Drawing.Point(7, 107);
         this.ultraLabel17.Name = "ultraLabel17";
         this.ultraLabel17.Size = new System.Drawing.Size(174, 14);
         this.ultraLabel17.TabIndex = 4;
         this.ultraLabel17.Text = "Status atual Recepção e Retorno:";
         // 
         // txtCabStatus
         // 
         appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabStatus.Appearance = appearance17;
         this.txtCabStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabStatus.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCabStatus.Location = new System.Drawing.Point(444, 320);
         this.txtCabStatus.MaxLength = 20;
         this.txtCabStatus.Name = "txtCabStatus";
         this.txtCabStatus.Size = new System.Drawing.Size(106, 21);
         this.txtCabStatus.TabIndex = 19;
         this.txtCabStatus.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtCabNullify
         // 
         appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabNullify.Appearance = appearance18;
         this.txtCabNullify.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabNullify.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCabNullify.Location = new System.Drawing.Point(444, 293);
         this.txtCabNullify.MaxLength = 20;
         this.txtCabNullify.Name = "txtCabNullify";
         this.txtCabNullify.Size = new System.Drawing.Size(106, 21);
         this.txtCabNullify.TabIndex = 17;
         this.txtCabNullify.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtCabConsultation
         // 
         appearance19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabConsultation.Appearance = appearance19;
         this.txtCabConsultation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCabConsultation.Location = new System.Drawing.Point(444, 266);
         this.txtCabConsultation.MaxLength = 20;
         this.txtCabConsultation.Name = "txtCabConsultation";
         this.txtCabConsultation.Size = new System.Drawing.Size(106, 21);
         this.txtCabConsultation.TabIndex = 15;
         this.txtCabConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtStatus
         // 
         appearance20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtStatus.Appearance = appearance20;
         this.txtStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtStatus.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtStatus.Location = new System.Drawing.Point(106, 320);
         this.txtStatus.MaxLength = 255;
         this.txtStatus.Name = "txtStatus";
         this.txtStatus.Size = new System.Drawing.Size(332, 21);
         this.txtStatus.TabIndex = 18;
         this.txtStatus.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtNullify
         // 
         appearance21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtNullify.Appearance = appearance21;
         this.txtNullify.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtNullify.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtNullify.Location = new System.Drawing.Point(106, 293);
         this.txtNullify.MaxLength = 255;
         this.txtNullify.Name = "txtNullify";
         this.txtNullify.Size = new System.Drawing.Size(332, 21);
         this.txtNullify.TabIndex = 16;
         this.txtNullify.TabStop = false;
         this.txtNullify.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtConsultation
         // 
         appearance22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtConsultation.Appearance = appearance22;
         this.txtConsultation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtConsultation.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtConsultation.Location = new System.Drawing.Point(106, 266);
         this.txtConsultation.MaxLength = 255;
         this.txtConsultation.Name = "txtConsultation";
         this.txtConsultation.Size = new System.Drawing.Size(332, 21);
         this.txtConsultation.TabIndex = 14;
         this.txtConsultation.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel11
         // 
         this.ultraLabel11.AutoSize = true;
         this.ultraLabel11.Location = new System.Drawing.Point(446, 21);
         this.ultraLabel11.Name = "ultraLabel11";
         this.ultraLabel11.Size = new System.Drawing.Size(95, 14);
         this.ultraLabel11.TabIndex = 10;
         this.ultraLabel11.Text = "Versão cabeçalho";
         // 
         // ultraLabel10
         // 
         this.ultraLabel10.AutoSize = true;
         this.ultraLabel10.Location = new System.Drawing.Point(106, 21);
         this.ultraLabel10.Name = "ultraLabel10";
         this.ultraLabel10.Size = new System.Drawing.Size(113, 14);
         this.ultraLabel10.TabIndex = 9;
         this.ultraLabel10.Text = "WebService Síncrono";
         // 
         // ultraLabel9
         // 
         this.ultraLabel9.AutoSize = true;
         this.ultraLabel9.Location = new System.Drawing.Point(6, 324);
         this.ultraLabel9.Name = "ultraLabel9";
         this.ultraLabel9.Size = new System.Drawing.Size(39, 14);
         this.ultraLabel9.TabIndex = 8;
         this.ultraLabel9.Text = "Status:";
         // 
         // ultraLabel7
         // 
         this.ultraLabel7.AutoSize = true;
         this.ultraLabel7.Location = new System.Drawing.Point(6, 270);
         this.ultraLabel7.Name = "ultraLabel7";
         this.ultraLabel7.Size = new System.Drawing.Size(52, 14);
         this.ultraLabel7.TabIndex = 6;
         this.ultraLabel7.Text = "Consulta:";
         // 
         // ultraLabel8
         // 
         this.ultraLabel8.AutoSize = true;
         this.ultraLabel8.Location = new System.Drawing.Point(6, 297);
         this.ultraLabel8.Name = "ultraLabel8";
         this.ultraLabel8.Size = new System.Drawing.Size(64, 14);
         this.ultraLabel8.TabIndex = 7;
         this.ultraLabel8.Text = "Inutilização:";
         // 
         // txtName
         // 
         appearance23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtName.Appearance = appearance23;
         this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtName.Location = new System.Drawing.Point(114, 34);
         this.txtName.MaxLength = 50;
         this.txtName.Name = "txtName";
         this.txtName.Size = new System.Drawing.Size(441, 21);
         this.txtName.TabIndex = 1;
         this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtId
         // 
         appearance24.BackColor = System.Drawing.Color.DarkSeaGreen;
         appearance24.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
         appearance24.ForeColorDisabled = System.Drawing.Color.White;
         appearance24.TextHAlignAsString = "Right";
         appearance24.TextVAlignAsString = "Middle";
         this.txtId.Appearance = appearance24;
         this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtId.Enabled = false;
         this.txtId.Location = new System.Drawing.Point(114, 6);
         this.txtId.Name = "txtId";
         this.txtId.ReadOnly = true;
         this.txtId.Size = new System.Drawing.Size(64, 21);
         this.txtId.TabIndex = 0;
         this.txtId.TabStop = false;
         // 
         // ultraLabel2
         // 
         this.ultraLabel2.AutoSize = true;
         this.ultraLabel2.Location = new System.Drawing.Point(11, 37);
         this.ultraLabel2.Name = "ultraLabel2";
         this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
         this.ultraLabel2.TabIndex = 13;
         this.ultraLabel2.Text = "Nome:";
         // 
         // ultraLabel1
         // 
         this.ultraLabel1.AutoSize = true;
         this.ultraLabel1.Location = new System.Drawing.Point(11, 10);
         this.ultraLabel1.Name = "ultraLabel1";
         this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
         this.ultraLabel1.TabIndex = 12;
         this.ultraLabel1.Text = "Id:";
         // 
         // dllFileDialog
         // 
         this.dllFileDialog.DefaultExt = "dll";
         this.dllFileDialog.Filter = "Arquivos Dll  (*.dll)|*.dll";
         this.dllFileDialog.ShowHelp = true;
         this.dllFileDialog.Title = "Dll WebService";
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
         this.dataColumn2.MaxLength = 5;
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
         appearance25.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.cmbTypeAmb.Appearance = appearance25;
         this.cmbTypeAmb.CheckedListSettings.CheckStateMember = "";
         this.cmbTypeAmb.DataMember = "dtTypeAmb";
         this.cmbTypeAmb.DataSource = this.dataSet1;
         this.cmbTypeAmb.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
         ultraGridColumn1.Header.VisiblePosition = 0;
         ultraGridColumn1.Width = 50;
         ultraGridColumn2.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.SiblingRowsOnly;
         ultraGridColumn2.Header.VisiblePosition = 1;
         ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
         this.cmbTypeAmb.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
         this.cmbTypeAmb.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
         this.cmbTypeAmb.DisplayMember = "name";
         this.cmbTypeAmb.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.cmbTypeAmb.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
         this.cmbTypeAmb.DropDownWidth = 180;
         this.cmbTypeAmb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmbTypeAmb.LimitToList = true;
         this.cmbTypeAmb.Location = new System.Drawing.Point(114, 61);
         this.cmbTypeAmb.Name = "cmbTypeAmb";
         this.cmbTypeAmb.Size = new System.Drawing.Size(180, 22);
         this.cmbTypeAmb.TabIndex = 2;
         this.cmbTypeAmb.ValueMember = "id";
         this.cmbTypeAmb.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel14
         // 
         this.ultraLabel14.AutoSize = true;
         this.ultraLabel14.Location = new System.Drawing.Point(12, 67);
         this.ultraLabel14.Name = "ultraLabel14";
         this.ultraLabel14.Size = new System.Drawing.Size(95, 14);
         this.ultraLabel14.TabIndex = 24;
         this.ultraLabel14.Text = "Tipo de ambiente:";
         // 
         // cmbUf
         // 
         this.cmbUf.AllowNull = Infragistics.Win.DefaultableBoolean.True;
         appearance28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.cmbUf.Appearance = appearance28;
         this.cmbUf.CheckedListSettings.CheckStateMember = "";
         this.cmbUf.DataMember = "dtUf";
         this.cmbUf.DataSource = this.dataSet1;
         this.cmbUf.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
         ultraGridColumn3.Header.VisiblePosition = 0;
         ultraGridColumn4.Header.VisiblePosition = 1;
         ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
         this.cmbUf.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
         this.cmbUf.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
         this.cmbUf.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
         this.cmbUf.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
         this.cmbUf.DisplayMember = "name";
         this.cmbUf.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.cmbUf.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
         this.cmbUf.DropDownWidth = 197;
         this.cmbUf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmbUf.Location = new System.Drawing.Point(358, 61);
         this.cmbUf.Name = "cmbUf";
         this.cmbUf.Size = new System.Drawing.Size(197, 22);
         this.cmbUf.TabIndex = 3;
         this.cmbUf.ValueMember = "id";
         this.cmbUf.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel15
         // 
         this.ultraLabel15.AutoSize = true;
         this.ultraLabel15.Location = new System.Drawing.Point(309, 67);
         this.ultraLabel15.Name = "ultraLabel15";
         this.ultraLabel15.Size = new System.Drawing.Size(43, 14);
         this.ultraLabel15.TabIndex = 26;
         this.ultraLabel15.Text = "Estado:";
         // 
         // txtLotsToOffline
         // 
         this.txtLotsToOffline.AlwaysInEditMode = true;
         appearance26.BackColor = System.Drawing.Color.White;
         this.txtLotsToOffline.Appearance = appearance26;
         this.txtLotsToOffline.BackColor = System.Drawing.Color.White;
         this.txtLotsToOffline.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtLotsToOffline.Location = new System.Drawing.Point(427, 89);
         this.txtLotsToOffline.MaskInput = "nn";
         this.txtLotsToOffline.MaxValue = 50;
         this.txtLotsToOffline.MinValue = 0;
         this.txtLotsToOffline.Name = "txtLotsToOffline";
         this.txtLotsToOffline.Nullable = true;
         this.txtLotsToOffline.PromptChar = ' ';
         this.txtLotsToOffline.Size = new System.Drawing.Size(128, 21);
         this.txtLotsToOffline.TabIndex = 4;
         this.txtLotsToOffline.Value = null;
         this.txtLotsToOffline.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel3
         // 
         this.ultraLabel3.AutoSize = true;
         this.ultraLabel3.Location = new System.Drawing.Point(11, 93);
         this.ultraLabel3.Name = "ultraLabel3";
         this.ultraLabel3.Size = new System.Drawing.Size(415, 14);
         this.ultraLabel3.TabIndex = 1002;
         this.ultraLabel3.Text = "Quantidade limite de lotes pendentes de retorno para determinar conexão off-line:";
         // 
         // toolTipManager
         // 
         this.toolTipManager.ContainingControl = this;
         // 
         // chkUseOnlyDefaultNamespace
         // 
         this.chkUseOnlyDefaultNamespace.AutoSize = true;
         this.chkUseOnlyDefaultNamespace.Location = new System.Drawing.Point(12, 112);
         this.chkUseOnlyDefaultNamespace.Name = "chkUseOnlyDefaultNamespace";
         this.chkUseOnlyDefaultNamespace.Size = new System.Drawing.Size(245, 17);
         this.chkUseOnlyDefaultNamespace.TabIndex = 5;
         this.chkUseOnlyDefaultNamespace.Text = "Usar somente o namespace padrão do CT-e";
         this.chkUseOnlyDefaultNamespace.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // chkUseEPECAuthorizationDate
         // 
         this.chkUseEPECAuthorizationDate.AutoSize = true;
         this.chkUseEPECAuthorizationDate.Location = new System.Drawing.Point(12, 132);
         this.chkUseEPECAuthorizationDate.Name = "chkUseEPECAuthorizationDate";
         this.chkUseEPECAuthorizationDate.Size = new System.Drawing.Size(398, 17);
         this.chkUseEPECAuthorizationDate.TabIndex = 6;
         this.chkUseEPECAuthorizationDate.Text = "Considerar a data de autorização do EPEC como data de emissão do CT-e";
         this.chkUseEPECAuthorizationDate.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // chkRemoveEventNamespaces
         // 
         this.chkRemoveEventNamespaces.AutoSize = true;
         this.chkRemoveEventNamespaces.Location = new System.Drawing.Point(12, 152);
         this.chkRemoveEventNamespaces.Name = "chkRemoveEventNamespaces";
         this.chkRemoveEventNamespaces.Size = new System.Drawing.Size(258, 17);
         this.chkRemoveEventNamespaces.TabIndex = 1006;
         this.chkRemoveEventNamespaces.Text = "Remover namespaces dos eventos específicos";
         this.chkRemoveEventNamespaces.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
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
         this.ultraGroupBox2.Location = new System.Drawing.Point(12, 205);
         this.ultraGroupBox2.Name = "ultraGroupBox2";
         this.ultraGroupBox2.Size = new System.Drawing.Size(541, 327);
         this.ultraGroupBox2.TabIndex = 1035;
         this.ultraGroupBox2.Text = "Tags a serem removidas em XML de Autorização";
         // 
         // txtTagPath
         // 
         appearance30.BackColor = System.Drawing.Color.White;
         this.txtTagPath.Appearance = appearance30;
         this.txtTagPath.BackColor = System.Drawing.Color.White;
         this.txtTagPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtTagPath.Location = new System.Drawing.Point(185, 20);
         this.txtTagPath.MaxLength = 255;
         this.txtTagPath.Name = "txtTagPath";
         this.txtTagPath.Size = new System.Drawing.Size(271, 21);
         this.txtTagPath.TabIndex = 1035;
         this.txtTagPath.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // btnRemoveTag
         // 
         this.btnRemoveTag.Location = new System.Drawing.Point(462, 53);
         this.btnRemoveTag.Name = "btnRemoveTag";
         this.btnRemoveTag.Size = new System.Drawing.Size(75, 23);
         this.btnRemoveTag.TabIndex = 1037;
         this.btnRemoveTag.Text = "Remover";
         this.btnRemoveTag.Click += new System.EventHandler(this.btnRemoveTag_Click);
         // 
         // btnAddTag
         // 
         this.btnAddTag.Enabled = false;
         this.btnAddTag.Location = new System.Drawing.Point(462, 20);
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
         this.ultraLabel6.Text = "Caminho da Tag (separado por \' / \'):";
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
         this.removeTagsGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.AutoEdit;
         this.removeTagsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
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
         this.removeTagsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
         this.removeTagsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
         this.removeTagsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
         this.removeTagsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
         this.removeTagsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
         this.removeTagsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
         this.removeTagsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
         this.removeTagsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.removeTagsGrid.Location = new System.Drawing.Point(1, 53);
         this.removeTagsGrid.Name = "removeTagsGrid";
         this.removeTagsGrid.Size = new System.Drawing.Size(455, 226);
         this.removeTagsGrid.TabIndex = 1;
         this.removeTagsGrid.Text = "ultraGrid1";
         this.removeTagsGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.removeTagsGrid_AfterCellUpdate);
         this.removeTagsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.removeTagsGrid_BeforeCellUpdate);
         // 
         // txtCstatTolerated
         // 
         this.txtCstatTolerated.AlwaysInEditMode = true;
         appearance31.BackColor = System.Drawing.Color.White;
         this.txtCstatTolerated.Appearance = appearance31;
         this.txtCstatTolerated.BackColor = System.Drawing.Color.White;
         this.txtCstatTolerated.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCstatTolerated.Location = new System.Drawing.Point(276, 171);
         this.txtCstatTolerated.MaskInput = "nn";
         this.txtCstatTolerated.MaxValue = 50;
         this.txtCstatTolerated.MinValue = 0;
         this.txtCstatTolerated.Name = "txtCstatTolerated";
         this.txtCstatTolerated.Nullable = true;
         this.txtCstatTolerated.PromptChar = ' ';
         this.txtCstatTolerated.Size = new System.Drawing.Size(36, 21);
         this.txtCstatTolerated.TabIndex = 1040;
         this.txtCstatTolerated.Value = null;
         this.txtCstatTolerated.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // lbCstatTolerated
         // 
         this.lbCstatTolerated.AutoSize = true;
         this.lbCstatTolerated.Location = new System.Drawing.Point(12, 175);
         this.lbCstatTolerated.Name = "lbCstatTolerated";
         this.lbCstatTolerated.Size = new System.Drawing.Size(258, 14);
         this.lbCstatTolerated.TabIndex = 1041;
         this.lbCstatTolerated.Text = "Quantidade limite de tentativas para cStat tolerado";
         // 
         // chkConnectionCte400
         // 
         this.chkConnectionCte400.AutoSize = true;
         this.chkConnectionCte400.Location = new System.Drawing.Point(470, 7);
         this.chkConnectionCte400.Name = "chkConnectionCte400";
         this.chkConnectionCte400.Size = new System.Drawing.Size(83, 17);
         this.chkConnectionCte400.TabIndex = 1042;
         this.chkConnectionCte400.Text = "Modelo 4.00";
         this.chkConnectionCte400.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // ultraLabel4
         // 
         this.ultraLabel4.AutoSize = true;
         this.ultraLabel4.Location = new System.Drawing.Point(7, 77);
         this.ultraLabel4.Name = "ultraLabel4";
         this.ultraLabel4.Size = new System.Drawing.Size(97, 14);
         this.ultraLabel4.TabIndex = 1057;
         this.ultraLabel4.Text = "CT-e Simplificado:";
         // 
         // txtCTeSimpReceipt
         // 
         appearance33.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCTeSimpReceipt.Appearance = appearance33;
         this.txtCTeSimpReceipt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCTeSimpReceipt.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCTeSimpReceipt.Location = new System.Drawing.Point(106, 73);
         this.txtCTeSimpReceipt.MaxLength = 255;
         this.txtCTeSimpReceipt.Name = "txtCTeSimpReceipt";
         this.txtCTeSimpReceipt.Size = new System.Drawing.Size(332, 21);
         this.txtCTeSimpReceipt.TabIndex = 5;
         this.txtCTeSimpReceipt.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // txtCabCTeSimp
         // 
         appearance29.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabCTeSimp.Appearance = appearance29;
         this.txtCabCTeSimp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
         this.txtCabCTeSimp.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
         this.txtCabCTeSimp.Location = new System.Drawing.Point(444, 74);
         this.txtCabCTeSimp.MaxLength = 20;
         this.txtCabCTeSimp.Name = "txtCabCTeSimp";
         this.txtCabCTeSimp.Size = new System.Drawing.Size(106, 21);
         this.txtCabCTeSimp.TabIndex = 6;
         this.txtCabCTeSimp.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
         // 
         // CTeDialog
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(1134, 573);
         this.Controls.Add(this.chkConnectionCte400);
         this.Controls.Add(this.txtCstatTolerated);
         this.Controls.Add(this.lbCstatTolerated);
         this.Controls.Add(this.ultraGroupBox2);
         this.Controls.Add(this.chkRemoveEventNamespaces);
         this.Controls.Add(this.chkUseEPECAuthorizationDate);
         this.Controls.Add(this.chkUseOnlyDefaultNamespace);
         this.Controls.Add(this.txtLotsToOffline);
         this.Controls.Add(this.ultraLabel3);
         this.Controls.Add(this.cmbUf);
         this.Controls.Add(this.ultraLabel15);
         this.Controls.Add(this.cmbTypeAmb);
         this.Controls.Add(this.ultraLabel14);
         this.Controls.Add(this.btnClose);
         this.Controls.Add(this.btnSave);
         this.Controls.Add(this.ultraGroupBox1);
         this.Controls.Add(this.txtName);
         this.Controls.Add(this.txtId);
         this.Controls.Add(this.ultraLabel2);
         this.Controls.Add(this.ultraLabel1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "CTeDialog";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "CTe";
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CTeDialog_FormClosing);
         ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
         this.ultraGroupBox1.ResumeLayout(false);
         this.ultraGroupBox1.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineDelayTime)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtConnectionOfflineTime)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtSynchronous)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabSynchronous)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabQrCode)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtQRcode)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabDFeConsultation)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtDFeConsultation)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtOfflineMsg)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtTimeZoneEpec)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabEpec)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtEpec)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtTimeZone)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtTimeLimitCanc)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabEvents)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkControlCancTime)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtReceiptEvents)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.rbCurrentStatus)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabStatus)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabNullify)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabConsultation)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtStatus)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtNullify)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtConsultation)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.dtTypeAmb)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.dtUf)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.tbRemoveTags)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmbTypeAmb)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmbUf)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtLotsToOffline)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkUseOnlyDefaultNamespace)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkUseEPECAuthorizationDate)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkRemoveEventNamespaces)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
         this.ultraGroupBox2.ResumeLayout(false);
         this.ultraGroupBox2.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.txtTagPath)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.removeTagsGrid)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCstatTolerated)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkConnectionCte400)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCTeSimpReceipt)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.txtCabCTeSimp)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

        }
        #endregion

      private Infragistics.Win.Misc.UltraButton btnClose;
      private Infragistics.Win.Misc.UltraButton btnSave;
      private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabStatus;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabNullify;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabConsultation;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStatus;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNullify;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConsultation;
      private Infragistics.Win.Misc.UltraLabel ultraLabel11;
      private Infragistics.Win.Misc.UltraLabel ultraLabel10;
      private Infragistics.Win.Misc.UltraLabel ultraLabel9;
      private Infragistics.Win.Misc.UltraLabel ultraLabel7;
      private Infragistics.Win.Misc.UltraLabel ultraLabel8;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
      private Infragistics.Win.Misc.UltraLabel ultraLabel2;
      private Infragistics.Win.Misc.UltraLabel ultraLabel1;
      private System.Windows.Forms.OpenFileDialog dllFileDialog;
      private System.Data.DataSet dataSet1;
      private Infragistics.Win.UltraWinGrid.UltraCombo cmbTypeAmb;
      private Infragistics.Win.Misc.UltraLabel ultraLabel14;
      private Infragistics.Win.UltraWinGrid.UltraCombo cmbUf;
      private Infragistics.Win.Misc.UltraLabel ultraLabel15;
      private System.Data.DataTable dtTypeAmb;
      private System.Data.DataColumn dataColumn2;
      private System.Data.DataColumn dataColumn3;
      private System.Data.DataTable dtUf;
      private System.Data.DataColumn dataColumn4;
      private System.Data.DataColumn dataColumn5;
      private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLotsToOffline;
      private Infragistics.Win.Misc.UltraLabel ultraLabel3;
      private Infragistics.Win.UltraWinEditors.UltraOptionSet rbCurrentStatus;
      private Infragistics.Win.Misc.UltraLabel ultraLabel17;
      private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeZone;
      private Infragistics.Win.Misc.UltraLabel lbTimeZone;
      private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeLimitCanc;
      private Infragistics.Win.Misc.UltraLabel lbTimeLimitCanc;
      private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkControlCancTime;
      private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;
      private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUseOnlyDefaultNamespace;
      private Infragistics.Win.Misc.UltraLabel ultraLabel12;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabEvents;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtReceiptEvents;
      private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeZoneEpec;
      private Infragistics.Win.Misc.UltraLabel ultraLabel16;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabEpec;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEpec;
      private Infragistics.Win.Misc.UltraLabel ultraLabel13;
      private Infragistics.Win.Misc.UltraLabel ultraLabel20;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOfflineMsg;
      private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUseEPECAuthorizationDate;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.DateTimePicker dtChangeToOfflineEnd;
      private System.Windows.Forms.DateTimePicker dtChangeToOfflineStart;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.CheckBox chkChangeToOffline;
      private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkRemoveEventNamespaces;
      private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
      private Infragistics.Win.Misc.UltraButton btnAddTag;
      private Infragistics.Win.Misc.UltraLabel ultraLabel6;
      private Infragistics.Win.UltraWinGrid.UltraGrid removeTagsGrid;
      private Infragistics.Win.Misc.UltraButton btnRemoveTag;
      private System.Data.DataTable tbRemoveTags;
      private System.Data.DataColumn tagPathColumn;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTagPath;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabDFeConsultation;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDFeConsultation;
      private Infragistics.Win.Misc.UltraLabel ultraLabel22;
      private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtCstatTolerated;
      private Infragistics.Win.Misc.UltraLabel lbCstatTolerated;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabQrCode;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtQRcode;
      private Infragistics.Win.Misc.UltraLabel ultraLabel18;
      private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkConnectionCte400;
      private Infragistics.Win.Misc.UltraLabel ultraLabel19;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSynchronous;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabSynchronous;
      private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtConnectionOfflineDelayTime;
      private Infragistics.Win.Misc.UltraLabel ultraLabel21;
      private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtConnectionOfflineTime;
      private Infragistics.Win.Misc.UltraLabel ultraLabel23;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabCTeSimp;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCTeSimpReceipt;
      private Infragistics.Win.Misc.UltraLabel ultraLabel4;
    }
}
