/*
 * Builds the job dialog's portrait and landscape form tabs, option checkboxes and grids, routing
 * most edits to ValueChangedControl.
 */
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class FormDialog : Form
    {
        /// <summary>
        /// Property settings sit between BeginInit/SuspendLayout and EndInit/ResumeLayout, so
        /// layout is applied once.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDialog));
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbAutomaticFields", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            Infragistics.Win.Appearance appearance150 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance180 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance149 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance152 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance188 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance182 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance186 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance183 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance151 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbColdConnection", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance181 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance155 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance153 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance154 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance158 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance157 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance156 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance159 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance160 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance161 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance162 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance163 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance164 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance165 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance166 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance167 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance168 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance169 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance170 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance171 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance172 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance173 = new Infragistics.Win.Appearance();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.chkDanfe = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNOrder = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.formFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.dsForm = new System.Data.DataSet();
            this.tbAutomaticFields = new System.Data.DataTable();
            this.dcName = new System.Data.DataColumn();
            this.dcAutoValue = new System.Data.DataColumn();
            this.tbColdConnection = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dcValue = new System.Data.DataColumn();
            this.chkRemoveSpacesEmpty = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkRuntimeChoiced = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.chkNotPrint = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCold = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.automaticFieldsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddAutomaticFields = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveAutomaticFields = new System.Windows.Forms.ToolStripButton();
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.txtPJLFooter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPJLHeader = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.tForms = new System.Windows.Forms.TabControl();
            this.formulary = new System.Windows.Forms.TabPage();
            this.txtPathWithoutDeliveryOrWithdraw = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtItensWithoutDeliveryOrWithdraw = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraButton3 = new Infragistics.Win.Misc.UltraButton();
            this.txtPrinter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnCleanPathVerso = new Infragistics.Win.Misc.UltraButton();
            this.groupContingencyForm = new Infragistics.Win.Misc.UltraGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCleanContPathVerso = new Infragistics.Win.Misc.UltraButton();
            this.txtContingencyNItemsVerso = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.btnFindContingencyPathVerso = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.txtContingencyPathVerso = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnCleanContPath = new Infragistics.Win.Misc.UltraButton();
            this.txtNItemsContingency = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.btnFindContingencyPath = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.txtContingencyPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNItemsVerso = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.lblNItemsVerso = new Infragistics.Win.Misc.UltraLabel();
            this.txtInitialTag = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnPathVerso = new Infragistics.Win.Misc.UltraButton();
            this.txtPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPathVerso = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.lblPathVerso = new Infragistics.Win.Misc.UltraLabel();
            this.txtFinalTag = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbColdConnection = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.txtRawData = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.btnFindParent = new Infragistics.Win.Misc.UltraButton();
            this.txtNPrint = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNItems = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.txtParentPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtRawDataContingency = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.btnFindPrinter = new Infragistics.Win.Misc.UltraButton();
            this.txtPrinterContingency = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnFindMapper = new Infragistics.Win.Misc.UltraButton();
            this.btnFindPrinterContingencia = new Infragistics.Win.Misc.UltraButton();
            this.txtMapper = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.formularyLandscape = new System.Windows.Forms.TabPage();
            this.txtPathWithoutDeliveryOrWithdrawLandscape = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtItensWithoutDeliveryOrWithdrawLandscape = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraButton7 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraButton5 = new Infragistics.Win.Misc.UltraButton();
            this.txtNItemsContingencyLandscape = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraButton6 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
            this.txtContingencyPathLandscape = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel25 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.txtPathLandscape = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNPrintLandscape = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNItemsLandscape = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDanfe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAutomaticFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbColdConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoveSpacesEmpty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRuntimeChoiced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkNotPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCold)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticFieldsGrid)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLHeader)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tForms.SuspendLayout();
            this.formulary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathWithoutDeliveryOrWithdraw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtItensWithoutDeliveryOrWithdraw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupContingencyForm)).BeginInit();
            this.groupContingencyForm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyNItemsVerso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyPathVerso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItemsContingency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItemsVerso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInitialTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathVerso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFinalTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColdConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtParentPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawDataContingency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinterContingency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMapper)).BeginInit();
            this.formularyLandscape.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathWithoutDeliveryOrWithdrawLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtItensWithoutDeliveryOrWithdrawLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItemsContingencyLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyPathLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNPrintLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItemsLandscape)).BeginInit();
            this.SuspendLayout();
            // 
            // txtId
            // 
            appearance11.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance11.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance11.ForeColorDisabled = System.Drawing.Color.White;
            appearance11.TextHAlignAsString = "Right";
            appearance11.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance11;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(26, 5);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(55, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            this.txtId.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(6, 9);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 8;
            this.ultraLabel1.Text = "Id:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(287, 705);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 25;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(368, 705);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 26;
            this.btnSave.Text = "Aplicar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // chkDanfe
            // 
            this.chkDanfe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDanfe.Location = new System.Drawing.Point(3, 29);
            this.chkDanfe.Name = "chkDanfe";
            this.chkDanfe.Size = new System.Drawing.Size(97, 20);
            this.chkDanfe.TabIndex = 2;
            this.chkDanfe.Text = "DANFE";
            this.chkDanfe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(347, 11);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(42, 14);
            this.ultraLabel6.TabIndex = 23;
            this.ultraLabel6.Text = "Ordem:";
            // 
            // txtNOrder
            // 
            this.txtNOrder.AlwaysInEditMode = true;
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNOrder.Appearance = appearance1;
            this.txtNOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNOrder.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNOrder.Location = new System.Drawing.Point(395, 8);
            this.txtNOrder.MaskInput = "nn";
            this.txtNOrder.MaxValue = 50;
            this.txtNOrder.MinValue = 0;
            this.txtNOrder.Name = "txtNOrder";
            this.txtNOrder.PromptChar = ' ';
            this.txtNOrder.Size = new System.Drawing.Size(55, 21);
            this.txtNOrder.TabIndex = 1;
            this.txtNOrder.Value = 1;
            this.txtNOrder.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtNOrder.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // formFileDialog
            // 
            this.formFileDialog.Filter = "PDF (*.pdf)|*.pdf|Todos os arquivos (*.*)|*.*";
            // 
            // dsForm
            // 
            this.dsForm.DataSetName = "dsForm";
            this.dsForm.Tables.AddRange(new System.Data.DataTable[] {
            this.tbAutomaticFields,
            this.tbColdConnection});
            // 
            // tbAutomaticFields
            // 
            this.tbAutomaticFields.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcName,
            this.dcAutoValue});
            this.tbAutomaticFields.TableName = "tbAutomaticFields";
            // 
            // dcName
            // 
            this.dcName.Caption = "Nome";
            this.dcName.ColumnName = "name";
            // 
            // dcAutoValue
            // 
            this.dcAutoValue.Caption = "Valor";
            this.dcAutoValue.ColumnName = "value";
            // 
            // tbColdConnection
            // 
            this.tbColdConnection.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.tbColdConnection.TableName = "tbColdConnection";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome";
            this.dataColumn2.ColumnName = "name";
            // 
            // dcValue
            // 
            this.dcValue.Caption = "Valor";
            this.dcValue.ColumnName = "value";
            // 
            // chkRemoveSpacesEmpty
            // 
            this.chkRemoveSpacesEmpty.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRemoveSpacesEmpty.Location = new System.Drawing.Point(209, 3);
            this.chkRemoveSpacesEmpty.Name = "chkRemoveSpacesEmpty";
            this.chkRemoveSpacesEmpty.Size = new System.Drawing.Size(169, 20);
            this.chkRemoveSpacesEmpty.TabIndex = 1;
            this.chkRemoveSpacesEmpty.Text = "Remover espaços em branco";
            this.chkRemoveSpacesEmpty.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkRuntimeChoiced
            // 
            this.chkRuntimeChoiced.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRuntimeChoiced.Location = new System.Drawing.Point(3, 3);
            this.chkRuntimeChoiced.Name = "chkRuntimeChoiced";
            this.chkRuntimeChoiced.Size = new System.Drawing.Size(200, 20);
            this.chkRuntimeChoiced.TabIndex = 0;
            this.chkRuntimeChoiced.Text = "Selecionar em tempo de execução";
            this.chkRuntimeChoiced.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox3.Controls.Add(this.flowLayoutPanel1);
            this.ultraGroupBox3.Location = new System.Drawing.Point(6, 31);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(452, 77);
            this.ultraGroupBox3.TabIndex = 2;
            this.ultraGroupBox3.Text = "Parâmetros de seleção";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.chkRuntimeChoiced);
            this.flowLayoutPanel1.Controls.Add(this.chkRemoveSpacesEmpty);
            this.flowLayoutPanel1.Controls.Add(this.chkDanfe);
            this.flowLayoutPanel1.Controls.Add(this.chkNotPrint);
            this.flowLayoutPanel1.Controls.Add(this.chkCold);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(1, 19);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(451, 54);
            this.flowLayoutPanel1.TabIndex = 70;
            // 
            // chkNotPrint
            // 
            this.chkNotPrint.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkNotPrint.Location = new System.Drawing.Point(106, 29);
            this.chkNotPrint.Name = "chkNotPrint";
            this.chkNotPrint.Size = new System.Drawing.Size(97, 20);
            this.chkNotPrint.TabIndex = 3;
            this.chkNotPrint.Text = "Não imprimir";
            this.chkNotPrint.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkCold
            // 
            this.chkCold.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCold.Location = new System.Drawing.Point(209, 29);
            this.chkCold.Name = "chkCold";
            this.chkCold.Size = new System.Drawing.Size(97, 20);
            this.chkCold.TabIndex = 4;
            this.chkCold.Text = "Inserir no Cold";
            this.chkCold.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.automaticFieldsGrid);
            this.tabPage4.Controls.Add(this.toolStrip1);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(432, 102);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Campos Automáticos";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // automaticFieldsGrid
            // 
            this.automaticFieldsGrid.DataMember = "tbAutomaticFields";
            this.automaticFieldsGrid.DataSource = this.dsForm;
            appearance12.Image = ((object)(resources.GetObject("appearance11.Image")));
            this.automaticFieldsGrid.DisplayLayout.AddNewBox.ButtonAppearance = appearance12;
            this.automaticFieldsGrid.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.automaticFieldsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand3.AddButtonCaption = "Campos automáticos";
            ultraGridBand3.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn13.Header.VisiblePosition = 0;
            ultraGridColumn13.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridColumn14.Header.VisiblePosition = 1;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn13,
            ultraGridColumn14});
            this.automaticFieldsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.automaticFieldsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.automaticFieldsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.automaticFieldsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.automaticFieldsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automaticFieldsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.automaticFieldsGrid.Location = new System.Drawing.Point(3, 28);
            this.automaticFieldsGrid.Name = "automaticFieldsGrid";
            this.automaticFieldsGrid.Size = new System.Drawing.Size(426, 71);
            this.automaticFieldsGrid.TabIndex = 1;
            this.automaticFieldsGrid.Text = "ultraGrid1";
            this.automaticFieldsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.automaticFieldsGrid_BeforeCellUpdate);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAutomaticFields,
            this.btnRemoveAutomaticFields});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(426, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddAutomaticFields
            // 
            this.btnAddAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAutomaticFields.Image")));
            this.btnAddAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAutomaticFields.Name = "btnAddAutomaticFields";
            this.btnAddAutomaticFields.Size = new System.Drawing.Size(23, 22);
            this.btnAddAutomaticFields.Text = "Adicionar formulário";
            this.btnAddAutomaticFields.ToolTipText = "Adicionar";
            this.btnAddAutomaticFields.Click += new System.EventHandler(this.btnAddAutomaticFields_Click);
            // 
            // btnRemoveAutomaticFields
            // 
            this.btnRemoveAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAutomaticFields.Image")));
            this.btnRemoveAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveAutomaticFields.Name = "btnRemoveAutomaticFields";
            this.btnRemoveAutomaticFields.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveAutomaticFields.Text = "Remover";
            this.btnRemoveAutomaticFields.Click += new System.EventHandler(this.btnRemoveAutomaticFields_Click);
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(0, 0);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new System.Drawing.Size(434, 25);
            this.miniToolStrip.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.txtPJLFooter);
            this.tabPage3.Controls.Add(this.txtPJLHeader);
            this.tabPage3.Controls.Add(this.ultraLabel16);
            this.tabPage3.Controls.Add(this.ultraLabel17);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(432, 102);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Comandos PJL";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // txtPJLFooter
            // 
            appearance150.BackColor = System.Drawing.Color.White;
            this.txtPJLFooter.Appearance = appearance150;
            this.txtPJLFooter.BackColor = System.Drawing.Color.White;
            this.txtPJLFooter.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPJLFooter.Location = new System.Drawing.Point(219, 30);
            this.txtPJLFooter.MaxLength = 255;
            this.txtPJLFooter.Multiline = true;
            this.txtPJLFooter.Name = "txtPJLFooter";
            this.txtPJLFooter.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLFooter.Size = new System.Drawing.Size(209, 52);
            this.txtPJLFooter.TabIndex = 4;
            this.txtPJLFooter.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtPJLHeader
            // 
            appearance180.BackColor = System.Drawing.Color.White;
            this.txtPJLHeader.Appearance = appearance180;
            this.txtPJLHeader.BackColor = System.Drawing.Color.White;
            this.txtPJLHeader.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPJLHeader.Location = new System.Drawing.Point(4, 30);
            this.txtPJLHeader.MaxLength = 255;
            this.txtPJLHeader.Multiline = true;
            this.txtPJLHeader.Name = "txtPJLHeader";
            this.txtPJLHeader.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtPJLHeader.Size = new System.Drawing.Size(209, 52);
            this.txtPJLHeader.TabIndex = 2;
            this.txtPJLHeader.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(221, 10);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel16.TabIndex = 5;
            this.ultraLabel16.Text = "Rodapé:";
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(3, 10);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel17.TabIndex = 3;
            this.ultraLabel17.Text = "Cabeçalho:";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(7, 575);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(440, 128);
            this.tabControl1.TabIndex = 63;
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(153, 8);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(71, 17);
            this.rbLandscape.TabIndex = 74;
            this.rbLandscape.Text = "Paisagem";
            this.rbLandscape.UseVisualStyleBackColor = true;
            this.rbLandscape.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new System.Drawing.Point(91, 8);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(60, 17);
            this.rbPortrait.TabIndex = 73;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Retrato";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Location = new System.Drawing.Point(231, 8);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(111, 17);
            this.rbAll.TabIndex = 75;
            this.rbAll.Text = "Retrato/Paisagem";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // tForms
            // 
            this.tForms.Controls.Add(this.formulary);
            this.tForms.Controls.Add(this.formularyLandscape);
            this.tForms.Location = new System.Drawing.Point(1, 105);
            this.tForms.Name = "tForms";
            this.tForms.SelectedIndex = 0;
            this.tForms.Size = new System.Drawing.Size(457, 469);
            this.tForms.TabIndex = 76;
            // 
            // formulary
            // 
            this.formulary.BackColor = System.Drawing.SystemColors.Control;
            this.formulary.Controls.Add(this.txtPathWithoutDeliveryOrWithdraw);
            this.formulary.Controls.Add(this.txtItensWithoutDeliveryOrWithdraw);
            this.formulary.Controls.Add(this.ultraButton3);
            this.formulary.Controls.Add(this.txtPrinter);
            this.formulary.Controls.Add(this.btnCleanPathVerso);
            this.formulary.Controls.Add(this.groupContingencyForm);
            this.formulary.Controls.Add(this.ultraLabel2);
            this.formulary.Controls.Add(this.lblNItemsVerso);
            this.formulary.Controls.Add(this.btnPathVerso);
            this.formulary.Controls.Add(this.ultraLabel3);
            this.formulary.Controls.Add(this.lblPathVerso);
            this.formulary.Controls.Add(this.txtFinalTag);
            this.formulary.Controls.Add(this.ultraLabel4);
            this.formulary.Controls.Add(this.ultraLabel5);
            this.formulary.Controls.Add(this.cmbColdConnection);
            this.formulary.Controls.Add(this.txtRawData);
            this.formulary.Controls.Add(this.ultraLabel15);
            this.formulary.Controls.Add(this.btnFindParent);
            this.formulary.Controls.Add(this.txtNPrint);
            this.formulary.Controls.Add(this.ultraLabel7);
            this.formulary.Controls.Add(this.ultraLabel14);
            this.formulary.Controls.Add(this.ultraLabel8);
            this.formulary.Controls.Add(this.ultraLabel9);
            this.formulary.Controls.Add(this.ultraLabel13);
            this.formulary.Controls.Add(this.txtRawDataContingency);
            this.formulary.Controls.Add(this.ultraButton1);
            this.formulary.Controls.Add(this.ultraLabel12);
            this.formulary.Controls.Add(this.btnFindPrinter);
            this.formulary.Controls.Add(this.txtPrinterContingency);
            this.formulary.Controls.Add(this.btnFindMapper);
            this.formulary.Controls.Add(this.btnFindPrinterContingencia);
            this.formulary.Controls.Add(this.txtMapper);
            this.formulary.Controls.Add(this.ultraLabel11);
            this.formulary.Controls.Add(this.txtPath);
            this.formulary.Controls.Add(this.txtNItems);
            this.formulary.Controls.Add(this.txtPathVerso);
            this.formulary.Controls.Add(this.txtNItemsVerso);
            this.formulary.Controls.Add(this.txtParentPath);
            this.formulary.Controls.Add(this.txtInitialTag);
            this.formulary.Location = new System.Drawing.Point(4, 22);
            this.formulary.Name = "formulary";
            this.formulary.Padding = new System.Windows.Forms.Padding(3);
            this.formulary.Size = new System.Drawing.Size(449, 443);
            this.formulary.TabIndex = 0;
            this.formulary.Text = "Formulário Retrato";
            // 
            // txtPathWithoutDeliveryOrWithdraw
            // 
            appearance13.BackColor = System.Drawing.Color.White;
            this.txtPathWithoutDeliveryOrWithdraw.Appearance = appearance13;
            this.txtPathWithoutDeliveryOrWithdraw.BackColor = System.Drawing.Color.White;
            this.txtPathWithoutDeliveryOrWithdraw.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPathWithoutDeliveryOrWithdraw.Location = new System.Drawing.Point(153, 152);
            this.txtPathWithoutDeliveryOrWithdraw.Name = "txtPathWithoutDeliveryOrWithdraw";
            this.txtPathWithoutDeliveryOrWithdraw.Size = new System.Drawing.Size(258, 21);
            this.txtPathWithoutDeliveryOrWithdraw.TabIndex = 74;
            this.txtPathWithoutDeliveryOrWithdraw.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtItensWithoutDeliveryOrWithdraw
            // 
            appearance149.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtItensWithoutDeliveryOrWithdraw.Appearance = appearance149;
            this.txtItensWithoutDeliveryOrWithdraw.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtItensWithoutDeliveryOrWithdraw.Location = new System.Drawing.Point(153, 177);
            this.txtItensWithoutDeliveryOrWithdraw.Name = "txtItensWithoutDeliveryOrWithdraw";
            this.txtItensWithoutDeliveryOrWithdraw.PromptChar = ' ';
            this.txtItensWithoutDeliveryOrWithdraw.Size = new System.Drawing.Size(100, 21);
            this.txtItensWithoutDeliveryOrWithdraw.TabIndex = 73;
            this.txtItensWithoutDeliveryOrWithdraw.Visible = false;
            this.txtItensWithoutDeliveryOrWithdraw.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraButton3
            // 
            this.ultraButton3.AutoSize = true;
            this.ultraButton3.Location = new System.Drawing.Point(418, 150);
            this.ultraButton3.Name = "ultraButton3";
            this.ultraButton3.Size = new System.Drawing.Size(24, 24);
            this.ultraButton3.TabIndex = 71;
            this.ultraButton3.Text = "...";
            this.ultraButton3.Visible = false;
            this.ultraButton3.Click += new System.EventHandler(this.ultraButton3_Click);
            // 
            // txtPrinter
            // 
            appearance152.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance152.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinter.Appearance = appearance152;
            this.txtPrinter.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinter.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPrinter.Location = new System.Drawing.Point(153, 205);
            this.txtPrinter.Name = "txtPrinter";
            this.txtPrinter.ReadOnly = true;
            this.txtPrinter.Size = new System.Drawing.Size(258, 21);
            this.txtPrinter.TabIndex = 15;
            this.txtPrinter.TabStop = false;
            this.txtPrinter.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnCleanPathVerso
            // 
            this.btnCleanPathVerso.AutoSize = true;
            this.btnCleanPathVerso.Location = new System.Drawing.Point(392, 53);
            this.btnCleanPathVerso.Name = "btnCleanPathVerso";
            this.btnCleanPathVerso.Size = new System.Drawing.Size(49, 24);
            this.btnCleanPathVerso.TabIndex = 69;
            this.btnCleanPathVerso.Text = "Limpar";
            this.btnCleanPathVerso.Click += new System.EventHandler(this.btnCleanPathVerso_Click);
            // 
            // groupContingencyForm
            // 
            this.groupContingencyForm.Controls.Add(this.label1);
            this.groupContingencyForm.Controls.Add(this.btnCleanContPathVerso);
            this.groupContingencyForm.Controls.Add(this.txtContingencyNItemsVerso);
            this.groupContingencyForm.Controls.Add(this.btnFindContingencyPathVerso);
            this.groupContingencyForm.Controls.Add(this.ultraLabel18);
            this.groupContingencyForm.Controls.Add(this.txtContingencyPathVerso);
            this.groupContingencyForm.Controls.Add(this.btnCleanContPath);
            this.groupContingencyForm.Controls.Add(this.txtNItemsContingency);
            this.groupContingencyForm.Controls.Add(this.btnFindContingencyPath);
            this.groupContingencyForm.Controls.Add(this.ultraLabel19);
            this.groupContingencyForm.Controls.Add(this.txtContingencyPath);
            this.groupContingencyForm.Controls.Add(this.ultraLabel10);
            this.groupContingencyForm.Location = new System.Drawing.Point(4, 312);
            this.groupContingencyForm.Name = "groupContingencyForm";
            this.groupContingencyForm.Size = new System.Drawing.Size(440, 125);
            this.groupContingencyForm.TabIndex = 22;
            this.groupContingencyForm.Text = "Formulário de contingência";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 13);
            this.label1.TabIndex = 71;
            this.label1.Text = "Caminho formulário verso:";
            // 
            // btnCleanContPathVerso
            // 
            this.btnCleanContPathVerso.AutoSize = true;
            this.btnCleanContPathVerso.Enabled = false;
            this.btnCleanContPathVerso.Location = new System.Drawing.Point(385, 70);
            this.btnCleanContPathVerso.Name = "btnCleanContPathVerso";
            this.btnCleanContPathVerso.Size = new System.Drawing.Size(49, 24);
            this.btnCleanContPathVerso.TabIndex = 68;
            this.btnCleanContPathVerso.Text = "Limpar";
            this.btnCleanContPathVerso.Click += new System.EventHandler(this.btnCleanContPathVerso_Click);
            // 
            // txtContingencyNItemsVerso
            // 
            this.txtContingencyNItemsVerso.AlwaysInEditMode = true;
            appearance14.BackColor = System.Drawing.Color.White;
            this.txtContingencyNItemsVerso.Appearance = appearance14;
            this.txtContingencyNItemsVerso.BackColor = System.Drawing.Color.White;
            this.txtContingencyNItemsVerso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtContingencyNItemsVerso.Enabled = false;
            this.txtContingencyNItemsVerso.Location = new System.Drawing.Point(149, 96);
            this.txtContingencyNItemsVerso.MaskInput = "nnn";
            this.txtContingencyNItemsVerso.MaxValue = 990;
            this.txtContingencyNItemsVerso.MinValue = 0;
            this.txtContingencyNItemsVerso.Name = "txtContingencyNItemsVerso";
            this.txtContingencyNItemsVerso.Nullable = true;
            this.txtContingencyNItemsVerso.PromptChar = ' ';
            this.txtContingencyNItemsVerso.Size = new System.Drawing.Size(59, 21);
            this.txtContingencyNItemsVerso.TabIndex = 69;
            this.txtContingencyNItemsVerso.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtContingencyNItemsVerso.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // btnFindContingencyPathVerso
            // 
            this.btnFindContingencyPathVerso.AutoSize = true;
            this.btnFindContingencyPathVerso.Enabled = false;
            this.btnFindContingencyPathVerso.Location = new System.Drawing.Point(358, 70);
            this.btnFindContingencyPathVerso.Name = "btnFindContingencyPathVerso";
            this.btnFindContingencyPathVerso.Size = new System.Drawing.Size(24, 24);
            this.btnFindContingencyPathVerso.TabIndex = 67;
            this.btnFindContingencyPathVerso.Text = "...";
            this.btnFindContingencyPathVerso.Click += new System.EventHandler(this.btnFindContingencyPathVerso_Click);
            // 
            // ultraLabel18
            // 
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel18.Location = new System.Drawing.Point(10, 100);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(109, 14);
            this.ultraLabel18.TabIndex = 70;
            this.ultraLabel18.Text = "Nº de itens no verso:";
            // 
            // txtContingencyPathVerso
            // 
            appearance15.BackColor = System.Drawing.Color.White;
            this.txtContingencyPathVerso.Appearance = appearance15;
            this.txtContingencyPathVerso.BackColor = System.Drawing.Color.White;
            this.txtContingencyPathVerso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtContingencyPathVerso.Enabled = false;
            this.txtContingencyPathVerso.Location = new System.Drawing.Point(149, 71);
            this.txtContingencyPathVerso.Name = "txtContingencyPathVerso";
            this.txtContingencyPathVerso.Size = new System.Drawing.Size(203, 21);
            this.txtContingencyPathVerso.TabIndex = 66;
            this.txtContingencyPathVerso.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnCleanContPath
            // 
            this.btnCleanContPath.AutoSize = true;
            this.btnCleanContPath.Location = new System.Drawing.Point(385, 18);
            this.btnCleanContPath.Name = "btnCleanContPath";
            this.btnCleanContPath.Size = new System.Drawing.Size(49, 24);
            this.btnCleanContPath.TabIndex = 2;
            this.btnCleanContPath.Text = "Limpar";
            this.btnCleanContPath.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // txtNItemsContingency
            // 
            this.txtNItemsContingency.AlwaysInEditMode = true;
            appearance5.BackColor = System.Drawing.Color.White;
            this.txtNItemsContingency.Appearance = appearance5;
            this.txtNItemsContingency.BackColor = System.Drawing.Color.White;
            this.txtNItemsContingency.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNItemsContingency.Location = new System.Drawing.Point(149, 44);
            this.txtNItemsContingency.MaskInput = "nnn";
            this.txtNItemsContingency.MaxValue = 990;
            this.txtNItemsContingency.MinValue = 0;
            this.txtNItemsContingency.Name = "txtNItemsContingency";
            this.txtNItemsContingency.Nullable = true;
            this.txtNItemsContingency.PromptChar = ' ';
            this.txtNItemsContingency.Size = new System.Drawing.Size(55, 21);
            this.txtNItemsContingency.TabIndex = 3;
            this.txtNItemsContingency.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtNItemsContingency.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // btnFindContingencyPath
            // 
            this.btnFindContingencyPath.AutoSize = true;
            this.btnFindContingencyPath.Location = new System.Drawing.Point(358, 17);
            this.btnFindContingencyPath.Name = "btnFindContingencyPath";
            this.btnFindContingencyPath.Size = new System.Drawing.Size(24, 24);
            this.btnFindContingencyPath.TabIndex = 1;
            this.btnFindContingencyPath.Text = "...";
            this.btnFindContingencyPath.Click += new System.EventHandler(this.btnFindContingencyPath_Click);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(10, 48);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(131, 14);
            this.ultraLabel19.TabIndex = 64;
            this.ultraLabel19.Text = "Nº de itens no formulário:";
            // 
            // txtContingencyPath
            // 
            appearance85.BackColor = System.Drawing.Color.White;
            this.txtContingencyPath.Appearance = appearance85;
            this.txtContingencyPath.BackColor = System.Drawing.Color.White;
            this.txtContingencyPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtContingencyPath.Location = new System.Drawing.Point(149, 19);
            this.txtContingencyPath.Name = "txtContingencyPath";
            this.txtContingencyPath.Size = new System.Drawing.Size(203, 21);
            this.txtContingencyPath.TabIndex = 0;
            this.txtContingencyPath.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(10, 22);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(106, 14);
            this.ultraLabel10.TabIndex = 65;
            this.ultraLabel10.Text = "Caminho formulário:";
            // 
            // txtNItemsVerso
            // 
            this.txtNItemsVerso.AlwaysInEditMode = true;
            appearance2.BackColor = System.Drawing.Color.White;
            this.txtNItemsVerso.Appearance = appearance2;
            this.txtNItemsVerso.BackColor = System.Drawing.Color.White;
            this.txtNItemsVerso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNItemsVerso.Enabled = false;
            this.txtNItemsVerso.Location = new System.Drawing.Point(153, 78);
            this.txtNItemsVerso.MaskInput = "nnn";
            this.txtNItemsVerso.MaxValue = 990;
            this.txtNItemsVerso.MinValue = 0;
            this.txtNItemsVerso.Name = "txtNItemsVerso";
            this.txtNItemsVerso.PromptChar = ' ';
            this.txtNItemsVerso.Size = new System.Drawing.Size(66, 21);
            this.txtNItemsVerso.TabIndex = 67;
            this.txtNItemsVerso.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtNItemsVerso.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(4, 8);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(106, 14);
            this.ultraLabel2.TabIndex = 15;
            this.ultraLabel2.Text = "Caminho formulário:";
            // 
            // lblNItemsVerso
            // 
            this.lblNItemsVerso.AutoSize = true;
            this.lblNItemsVerso.Location = new System.Drawing.Point(4, 82);
            this.lblNItemsVerso.Name = "lblNItemsVerso";
            this.lblNItemsVerso.Size = new System.Drawing.Size(109, 14);
            this.lblNItemsVerso.TabIndex = 68;
            this.lblNItemsVerso.Text = "Nº de itens no verso:";
            // 
            // txtInitialTag
            // 
            appearance188.BackColor = System.Drawing.Color.White;
            this.txtInitialTag.Appearance = appearance188;
            this.txtInitialTag.BackColor = System.Drawing.Color.White;
            this.txtInitialTag.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInitialTag.Location = new System.Drawing.Point(153, 127);
            this.txtInitialTag.MaxLength = 20;
            this.txtInitialTag.Name = "txtInitialTag";
            this.txtInitialTag.Size = new System.Drawing.Size(93, 21);
            this.txtInitialTag.TabIndex = 10;
            this.txtInitialTag.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnPathVerso
            // 
            this.btnPathVerso.AutoSize = true;
            this.btnPathVerso.Location = new System.Drawing.Point(362, 53);
            this.btnPathVerso.Name = "btnPathVerso";
            this.btnPathVerso.Size = new System.Drawing.Size(24, 24);
            this.btnPathVerso.TabIndex = 65;
            this.btnPathVerso.Text = "...";
            this.btnPathVerso.Click += new System.EventHandler(this.btnPathVerso_Click);
            // 
            // txtPath
            // 
            appearance182.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPath.Appearance = appearance182;
            this.txtPath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPath.Location = new System.Drawing.Point(153, 5);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(258, 21);
            this.txtPath.TabIndex = 3;
            this.txtPath.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtPathVerso
            // 
            appearance186.BackColor = System.Drawing.Color.White;
            this.txtPathVerso.Appearance = appearance186;
            this.txtPathVerso.BackColor = System.Drawing.Color.White;
            this.txtPathVerso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPathVerso.Location = new System.Drawing.Point(153, 54);
            this.txtPathVerso.Name = "txtPathVerso";
            this.txtPathVerso.Size = new System.Drawing.Size(203, 21);
            this.txtPathVerso.TabIndex = 64;
            this.txtPathVerso.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(4, 130);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(58, 14);
            this.ultraLabel3.TabIndex = 18;
            this.ultraLabel3.Text = "Tag inicial:";
            // 
            // lblPathVerso
            // 
            this.lblPathVerso.AutoSize = true;
            this.lblPathVerso.Location = new System.Drawing.Point(3, 57);
            this.lblPathVerso.Name = "lblPathVerso";
            this.lblPathVerso.Size = new System.Drawing.Size(137, 14);
            this.lblPathVerso.TabIndex = 66;
            this.lblPathVerso.Text = "Caminho formulário verso:";
            // 
            // txtFinalTag
            // 
            appearance183.BackColor = System.Drawing.Color.White;
            this.txtFinalTag.Appearance = appearance183;
            this.txtFinalTag.BackColor = System.Drawing.Color.White;
            this.txtFinalTag.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFinalTag.Location = new System.Drawing.Point(318, 127);
            this.txtFinalTag.MaxLength = 20;
            this.txtFinalTag.Name = "txtFinalTag";
            this.txtFinalTag.Size = new System.Drawing.Size(93, 21);
            this.txtFinalTag.TabIndex = 11;
            this.txtFinalTag.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(263, 130);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(51, 14);
            this.ultraLabel4.TabIndex = 20;
            this.ultraLabel4.Text = "Tag final:";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(4, 234);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(133, 14);
            this.ultraLabel5.TabIndex = 21;
            this.ultraLabel5.Text = "Comandos de impressão:";
            // 
            // cmbColdConnection
            // 
            appearance151.BackColor = System.Drawing.Color.White;
            this.cmbColdConnection.Appearance = appearance151;
            this.cmbColdConnection.CheckedListSettings.CheckStateMember = "";
            this.cmbColdConnection.DataMember = "tbColdConnection";
            this.cmbColdConnection.DataSource = this.dsForm;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbColdConnection.DisplayLayout.Appearance = appearance3;
            this.cmbColdConnection.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn16.Header.VisiblePosition = 0;
            ultraGridColumn16.Width = 112;
            ultraGridColumn17.Header.VisiblePosition = 1;
            ultraGridColumn17.Width = 126;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn16,
            ultraGridColumn17});
            this.cmbColdConnection.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.cmbColdConnection.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbColdConnection.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbColdConnection.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbColdConnection.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
            this.cmbColdConnection.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance81.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance81.BackColor2 = System.Drawing.SystemColors.Control;
            appearance81.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance81.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbColdConnection.DisplayLayout.GroupByBox.PromptAppearance = appearance81;
            this.cmbColdConnection.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbColdConnection.DisplayLayout.MaxRowScrollRegions = 1;
            appearance181.BackColor = System.Drawing.SystemColors.Window;
            appearance181.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbColdConnection.DisplayLayout.Override.ActiveCellAppearance = appearance181;
            appearance155.BackColor = System.Drawing.SystemColors.Highlight;
            appearance155.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbColdConnection.DisplayLayout.Override.ActiveRowAppearance = appearance155;
            this.cmbColdConnection.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbColdConnection.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance153.BackColor = System.Drawing.SystemColors.Window;
            this.cmbColdConnection.DisplayLayout.Override.CardAreaAppearance = appearance153;
            appearance154.BorderColor = System.Drawing.Color.Silver;
            appearance154.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbColdConnection.DisplayLayout.Override.CellAppearance = appearance154;
            this.cmbColdConnection.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbColdConnection.DisplayLayout.Override.CellPadding = 0;
            appearance158.BackColor = System.Drawing.SystemColors.Control;
            appearance158.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance158.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance158.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance158.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbColdConnection.DisplayLayout.Override.GroupByRowAppearance = appearance158;
            appearance157.TextHAlignAsString = "Left";
            this.cmbColdConnection.DisplayLayout.Override.HeaderAppearance = appearance157;
            this.cmbColdConnection.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbColdConnection.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance156.BackColor = System.Drawing.SystemColors.Window;
            appearance156.BorderColor = System.Drawing.Color.Silver;
            this.cmbColdConnection.DisplayLayout.Override.RowAppearance = appearance156;
            this.cmbColdConnection.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance159.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbColdConnection.DisplayLayout.Override.TemplateAddRowAppearance = appearance159;
            this.cmbColdConnection.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbColdConnection.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbColdConnection.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbColdConnection.DisplayMember = "name";
            this.cmbColdConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbColdConnection.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbColdConnection.Enabled = false;
            this.cmbColdConnection.Location = new System.Drawing.Point(153, 177);
            this.cmbColdConnection.Name = "cmbColdConnection";
            this.cmbColdConnection.Size = new System.Drawing.Size(257, 22);
            this.cmbColdConnection.TabIndex = 14;
            this.cmbColdConnection.ValueMember = "id";
            this.cmbColdConnection.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtRawData
            // 
            appearance160.BackColor = System.Drawing.Color.White;
            this.txtRawData.Appearance = appearance160;
            this.txtRawData.BackColor = System.Drawing.Color.White;
            this.txtRawData.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRawData.Location = new System.Drawing.Point(153, 231);
            this.txtRawData.MaxLength = 256;
            this.txtRawData.Name = "txtRawData";
            this.txtRawData.Size = new System.Drawing.Size(258, 21);
            this.txtRawData.TabIndex = 17;
            this.txtRawData.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel15
            // 
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(5, 181);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(79, 14);
            this.ultraLabel15.TabIndex = 53;
            this.ultraLabel15.Text = "Conexão Cold:";
            // 
            // btnFindParent
            // 
            this.btnFindParent.AutoSize = true;
            this.btnFindParent.Location = new System.Drawing.Point(417, 99);
            this.btnFindParent.Name = "btnFindParent";
            this.btnFindParent.Size = new System.Drawing.Size(24, 24);
            this.btnFindParent.TabIndex = 9;
            this.btnFindParent.Text = "...";
            this.btnFindParent.Click += new System.EventHandler(this.btnFindParent_Click);
            // 
            // txtNPrint
            // 
            this.txtNPrint.AlwaysInEditMode = true;
            appearance161.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNPrint.Appearance = appearance161;
            this.txtNPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNPrint.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNPrint.Location = new System.Drawing.Point(355, 30);
            this.txtNPrint.MaskInput = "nnn";
            this.txtNPrint.MaxValue = 990;
            this.txtNPrint.MinValue = 0;
            this.txtNPrint.Name = "txtNPrint";
            this.txtNPrint.PromptChar = ' ';
            this.txtNPrint.Size = new System.Drawing.Size(55, 21);
            this.txtNPrint.TabIndex = 6;
            this.txtNPrint.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtNPrint.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(4, 105);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(80, 14);
            this.ultraLabel7.TabIndex = 26;
            this.ultraLabel7.Text = "Formulário pai:";
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(254, 34);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(99, 14);
            this.ultraLabel14.TabIndex = 50;
            this.ultraLabel14.Text = "Número de cópias:";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(5, 155);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(58, 14);
            this.ultraLabel8.TabIndex = 27;
            this.ultraLabel8.Text = "Mapeador:";
            // 
            // txtNItems
            // 
            this.txtNItems.AlwaysInEditMode = true;
            appearance162.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNItems.Appearance = appearance162;
            this.txtNItems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNItems.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNItems.Enabled = false;
            this.txtNItems.Location = new System.Drawing.Point(153, 30);
            this.txtNItems.MaskInput = "nnn";
            this.txtNItems.MaxValue = 990;
            this.txtNItems.MinValue = 0;
            this.txtNItems.Name = "txtNItems";
            this.txtNItems.PromptChar = ' ';
            this.txtNItems.Size = new System.Drawing.Size(66, 21);
            this.txtNItems.TabIndex = 5;
            this.txtNItems.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtNItems.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(4, 208);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(104, 14);
            this.ultraLabel9.TabIndex = 28;
            this.ultraLabel9.Text = "Impressora destino:";
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(4, 34);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(131, 14);
            this.ultraLabel13.TabIndex = 48;
            this.ultraLabel13.Text = "Nº de itens no formulário:";
            // 
            // txtParentPath
            // 
            appearance163.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtParentPath.Appearance = appearance163;
            this.txtParentPath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtParentPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtParentPath.Location = new System.Drawing.Point(153, 102);
            this.txtParentPath.Name = "txtParentPath";
            this.txtParentPath.ReadOnly = true;
            this.txtParentPath.Size = new System.Drawing.Size(258, 21);
            this.txtParentPath.TabIndex = 8;
            this.txtParentPath.TabStop = false;
            this.txtParentPath.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtRawDataContingency
            // 
            appearance164.BackColor = System.Drawing.Color.White;
            this.txtRawDataContingency.Appearance = appearance164;
            this.txtRawDataContingency.BackColor = System.Drawing.Color.White;
            this.txtRawDataContingency.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRawDataContingency.Location = new System.Drawing.Point(215, 283);
            this.txtRawDataContingency.MaxLength = 256;
            this.txtRawDataContingency.Name = "txtRawDataContingency";
            this.txtRawDataContingency.Size = new System.Drawing.Size(196, 21);
            this.txtRawDataContingency.TabIndex = 20;
            this.txtRawDataContingency.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraButton1
            // 
            this.ultraButton1.AutoSize = true;
            this.ultraButton1.Location = new System.Drawing.Point(417, 2);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(24, 24);
            this.ultraButton1.TabIndex = 4;
            this.ultraButton1.Text = "...";
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(4, 286);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(207, 14);
            this.ultraLabel12.TabIndex = 46;
            this.ultraLabel12.Text = "Comandos de impressão - contingência:";
            // 
            // btnFindPrinter
            // 
            this.btnFindPrinter.AutoSize = true;
            this.btnFindPrinter.Location = new System.Drawing.Point(417, 202);
            this.btnFindPrinter.Name = "btnFindPrinter";
            this.btnFindPrinter.Size = new System.Drawing.Size(24, 24);
            this.btnFindPrinter.TabIndex = 16;
            this.btnFindPrinter.Text = "...";
            this.btnFindPrinter.Click += new System.EventHandler(this.btnFindPrinter_Click);
            // 
            // txtPrinterContingency
            // 
            appearance165.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance165.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinterContingency.Appearance = appearance165;
            this.txtPrinterContingency.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPrinterContingency.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPrinterContingency.Location = new System.Drawing.Point(153, 257);
            this.txtPrinterContingency.Name = "txtPrinterContingency";
            this.txtPrinterContingency.ReadOnly = true;
            this.txtPrinterContingency.Size = new System.Drawing.Size(258, 21);
            this.txtPrinterContingency.TabIndex = 18;
            this.txtPrinterContingency.TabStop = false;
            // 
            // btnFindMapper
            // 
            this.btnFindMapper.AutoSize = true;
            this.btnFindMapper.Location = new System.Drawing.Point(418, 150);
            this.btnFindMapper.Name = "btnFindMapper";
            this.btnFindMapper.Size = new System.Drawing.Size(24, 24);
            this.btnFindMapper.TabIndex = 13;
            this.btnFindMapper.Text = "...";
            // 
            // btnFindPrinterContingencia
            // 
            this.btnFindPrinterContingencia.AutoSize = true;
            this.btnFindPrinterContingencia.Location = new System.Drawing.Point(417, 254);
            this.btnFindPrinterContingencia.Name = "btnFindPrinterContingencia";
            this.btnFindPrinterContingencia.Size = new System.Drawing.Size(24, 24);
            this.btnFindPrinterContingencia.TabIndex = 19;
            this.btnFindPrinterContingencia.Text = "...";
            this.btnFindPrinterContingencia.Click += new System.EventHandler(this.btnFindPrinterContingencia_Click);
            // 
            // txtMapper
            // 
            appearance166.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance166.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtMapper.Appearance = appearance166;
            this.txtMapper.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtMapper.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtMapper.Location = new System.Drawing.Point(153, 152);
            this.txtMapper.Name = "txtMapper";
            this.txtMapper.ReadOnly = true;
            this.txtMapper.Size = new System.Drawing.Size(257, 21);
            this.txtMapper.TabIndex = 12;
            this.txtMapper.TabStop = false;
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(4, 260);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(146, 14);
            this.ultraLabel11.TabIndex = 41;
            this.ultraLabel11.Text = "Impressora de contingência:";
            // 
            // formularyLandscape
            // 
            this.formularyLandscape.BackColor = System.Drawing.SystemColors.Control;
            this.formularyLandscape.Controls.Add(this.txtItensWithoutDeliveryOrWithdrawLandscape);
            this.formularyLandscape.Controls.Add(this.ultraButton7);
            this.formularyLandscape.Controls.Add(this.ultraLabel26);
            this.formularyLandscape.Controls.Add(this.ultraLabel23);
            this.formularyLandscape.Controls.Add(this.ultraGroupBox1);
            this.formularyLandscape.Controls.Add(this.ultraLabel20);
            this.formularyLandscape.Controls.Add(this.ultraLabel21);
            this.formularyLandscape.Controls.Add(this.ultraLabel22);
            this.formularyLandscape.Controls.Add(this.ultraButton2);
            this.formularyLandscape.Controls.Add(this.txtPathLandscape);
            this.formularyLandscape.Controls.Add(this.txtNItemsLandscape);
            this.formularyLandscape.Controls.Add(this.txtPathWithoutDeliveryOrWithdrawLandscape);
            this.formularyLandscape.Controls.Add(this.txtNPrintLandscape);
            this.formularyLandscape.Location = new System.Drawing.Point(4, 22);
            this.formularyLandscape.Name = "formularyLandscape";
            this.formularyLandscape.Padding = new System.Windows.Forms.Padding(3);
            this.formularyLandscape.Size = new System.Drawing.Size(449, 443);
            this.formularyLandscape.TabIndex = 1;
            this.formularyLandscape.Text = "Formulário Paisagem";
            // 
            // txtPathWithoutDeliveryOrWithdrawLandscape
            // 
            appearance167.BackColor = System.Drawing.Color.White;
            this.txtPathWithoutDeliveryOrWithdrawLandscape.Appearance = appearance167;
            this.txtPathWithoutDeliveryOrWithdrawLandscape.BackColor = System.Drawing.Color.White;
            this.txtPathWithoutDeliveryOrWithdrawLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPathWithoutDeliveryOrWithdrawLandscape.Location = new System.Drawing.Point(155, 57);
            this.txtPathWithoutDeliveryOrWithdrawLandscape.Name = "txtPathWithoutDeliveryOrWithdrawLandscape";
            this.txtPathWithoutDeliveryOrWithdrawLandscape.Size = new System.Drawing.Size(258, 21);
            this.txtPathWithoutDeliveryOrWithdrawLandscape.TabIndex = 81;
            this.txtPathWithoutDeliveryOrWithdrawLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtItensWithoutDeliveryOrWithdrawLandscape
            // 
            appearance168.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtItensWithoutDeliveryOrWithdrawLandscape.Appearance = appearance168;
            this.txtItensWithoutDeliveryOrWithdrawLandscape.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtItensWithoutDeliveryOrWithdrawLandscape.Location = new System.Drawing.Point(155, 82);
            this.txtItensWithoutDeliveryOrWithdrawLandscape.Name = "txtItensWithoutDeliveryOrWithdrawLandscape";
            this.txtItensWithoutDeliveryOrWithdrawLandscape.PromptChar = ' ';
            this.txtItensWithoutDeliveryOrWithdrawLandscape.Size = new System.Drawing.Size(100, 21);
            this.txtItensWithoutDeliveryOrWithdrawLandscape.TabIndex = 80;
            this.txtItensWithoutDeliveryOrWithdrawLandscape.Visible = false;
            this.txtItensWithoutDeliveryOrWithdrawLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraButton7
            // 
            this.ultraButton7.AutoSize = true;
            this.ultraButton7.Location = new System.Drawing.Point(420, 55);
            this.ultraButton7.Name = "ultraButton7";
            this.ultraButton7.Size = new System.Drawing.Size(24, 24);
            this.ultraButton7.TabIndex = 79;
            this.ultraButton7.Text = "...";
            this.ultraButton7.Visible = false;
            this.ultraButton7.Click += new System.EventHandler(this.ultraButton7_Click);
            // 
            // ultraLabel26
            // 
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(4, 87);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(131, 14);
            this.ultraLabel26.TabIndex = 78;
            this.ultraLabel26.Text = "Nº de itens no formulário:";
            // 
            // ultraLabel23
            // 
            this.ultraLabel23.AutoSize = true;
            this.ultraLabel23.Location = new System.Drawing.Point(3, 60);
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Size = new System.Drawing.Size(123, 14);
            this.ultraLabel23.TabIndex = 77;
            this.ultraLabel23.Text = "Sem entrega e retirada:";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.ultraButton5);
            this.ultraGroupBox1.Controls.Add(this.txtNItemsContingencyLandscape);
            this.ultraGroupBox1.Controls.Add(this.ultraButton6);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel24);
            this.ultraGroupBox1.Controls.Add(this.txtContingencyPathLandscape);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel25);
            this.ultraGroupBox1.Location = new System.Drawing.Point(4, 114);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(440, 79);
            this.ultraGroupBox1.TabIndex = 58;
            this.ultraGroupBox1.Text = "Formulário de contingência";
            // 
            // ultraButton5
            // 
            this.ultraButton5.AutoSize = true;
            this.ultraButton5.Location = new System.Drawing.Point(387, 18);
            this.ultraButton5.Name = "ultraButton5";
            this.ultraButton5.Size = new System.Drawing.Size(49, 24);
            this.ultraButton5.TabIndex = 2;
            this.ultraButton5.Text = "Limpar";
            this.ultraButton5.Click += new System.EventHandler(this.ultraButton5_Click);
            // 
            // txtNItemsContingencyLandscape
            // 
            this.txtNItemsContingencyLandscape.AlwaysInEditMode = true;
            appearance169.BackColor = System.Drawing.Color.White;
            this.txtNItemsContingencyLandscape.Appearance = appearance169;
            this.txtNItemsContingencyLandscape.BackColor = System.Drawing.Color.White;
            this.txtNItemsContingencyLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNItemsContingencyLandscape.Location = new System.Drawing.Point(151, 44);
            this.txtNItemsContingencyLandscape.MaskInput = "nnn";
            this.txtNItemsContingencyLandscape.MaxValue = 990;
            this.txtNItemsContingencyLandscape.MinValue = 0;
            this.txtNItemsContingencyLandscape.Name = "txtNItemsContingencyLandscape";
            this.txtNItemsContingencyLandscape.Nullable = true;
            this.txtNItemsContingencyLandscape.PromptChar = ' ';
            this.txtNItemsContingencyLandscape.Size = new System.Drawing.Size(55, 21);
            this.txtNItemsContingencyLandscape.TabIndex = 3;
            this.txtNItemsContingencyLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraButton6
            // 
            this.ultraButton6.AutoSize = true;
            this.ultraButton6.Location = new System.Drawing.Point(360, 17);
            this.ultraButton6.Name = "ultraButton6";
            this.ultraButton6.Size = new System.Drawing.Size(24, 24);
            this.ultraButton6.TabIndex = 1;
            this.ultraButton6.Text = "...";
            this.ultraButton6.Click += new System.EventHandler(this.ultraButton6_Click);
            // 
            // ultraLabel24
            // 
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(10, 48);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(131, 14);
            this.ultraLabel24.TabIndex = 64;
            this.ultraLabel24.Text = "Nº de itens no formulário:";
            // 
            // txtContingencyPathLandscape
            // 
            appearance170.BackColor = System.Drawing.Color.White;
            this.txtContingencyPathLandscape.Appearance = appearance170;
            this.txtContingencyPathLandscape.BackColor = System.Drawing.Color.White;
            this.txtContingencyPathLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtContingencyPathLandscape.Location = new System.Drawing.Point(151, 19);
            this.txtContingencyPathLandscape.Name = "txtContingencyPathLandscape";
            this.txtContingencyPathLandscape.Size = new System.Drawing.Size(203, 21);
            this.txtContingencyPathLandscape.TabIndex = 0;
            this.txtContingencyPathLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel25
            // 
            this.ultraLabel25.AutoSize = true;
            this.ultraLabel25.Location = new System.Drawing.Point(10, 22);
            this.ultraLabel25.Name = "ultraLabel25";
            this.ultraLabel25.Size = new System.Drawing.Size(106, 14);
            this.ultraLabel25.TabIndex = 65;
            this.ultraLabel25.Text = "Caminho formulário:";
            // 
            // ultraLabel20
            // 
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel20.Location = new System.Drawing.Point(4, 8);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(106, 14);
            this.ultraLabel20.TabIndex = 55;
            this.ultraLabel20.Text = "Caminho formulário:";
            // 
            // txtPathLandscape
            // 
            appearance171.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPathLandscape.Appearance = appearance171;
            this.txtPathLandscape.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPathLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPathLandscape.Location = new System.Drawing.Point(155, 5);
            this.txtPathLandscape.Name = "txtPathLandscape";
            this.txtPathLandscape.Size = new System.Drawing.Size(258, 21);
            this.txtPathLandscape.TabIndex = 51;
            this.txtPathLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtNPrintLandscape
            // 
            this.txtNPrintLandscape.AlwaysInEditMode = true;
            appearance172.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNPrintLandscape.Appearance = appearance172;
            this.txtNPrintLandscape.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNPrintLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNPrintLandscape.Location = new System.Drawing.Point(357, 30);
            this.txtNPrintLandscape.MaskInput = "nnn";
            this.txtNPrintLandscape.MaxValue = 990;
            this.txtNPrintLandscape.MinValue = 0;
            this.txtNPrintLandscape.Name = "txtNPrintLandscape";
            this.txtNPrintLandscape.PromptChar = ' ';
            this.txtNPrintLandscape.Size = new System.Drawing.Size(55, 21);
            this.txtNPrintLandscape.TabIndex = 54;
            this.txtNPrintLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.AutoSize = true;
            this.ultraLabel21.Location = new System.Drawing.Point(256, 34);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(99, 14);
            this.ultraLabel21.TabIndex = 57;
            this.ultraLabel21.Text = "Número de cópias:";
            // 
            // txtNItemsLandscape
            // 
            this.txtNItemsLandscape.AlwaysInEditMode = true;
            appearance173.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNItemsLandscape.Appearance = appearance173;
            this.txtNItemsLandscape.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNItemsLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNItemsLandscape.Enabled = false;
            this.txtNItemsLandscape.Location = new System.Drawing.Point(155, 30);
            this.txtNItemsLandscape.MaskInput = "nnn";
            this.txtNItemsLandscape.MaxValue = 990;
            this.txtNItemsLandscape.MinValue = 0;
            this.txtNItemsLandscape.Name = "txtNItemsLandscape";
            this.txtNItemsLandscape.PromptChar = ' ';
            this.txtNItemsLandscape.Size = new System.Drawing.Size(66, 21);
            this.txtNItemsLandscape.TabIndex = 53;
            this.txtNItemsLandscape.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel22
            // 
            this.ultraLabel22.AutoSize = true;
            this.ultraLabel22.Location = new System.Drawing.Point(4, 34);
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Size = new System.Drawing.Size(131, 14);
            this.ultraLabel22.TabIndex = 56;
            this.ultraLabel22.Text = "Nº de itens no formulário:";
            // 
            // ultraButton2
            // 
            this.ultraButton2.AutoSize = true;
            this.ultraButton2.Location = new System.Drawing.Point(419, 2);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(24, 24);
            this.ultraButton2.TabIndex = 52;
            this.ultraButton2.Text = "...";
            this.ultraButton2.Click += new System.EventHandler(this.OpenLandscapeFormsRepository);
            // 
            // FormDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 734);
            this.Controls.Add(this.tForms);
            this.Controls.Add(this.rbLandscape);
            this.Controls.Add(this.rbPortrait);
            this.Controls.Add(this.rbAll);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.ultraGroupBox3);
            this.Controls.Add(this.txtNOrder);
            this.Controls.Add(this.ultraLabel6);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Formulário";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDanfe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAutomaticFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbColdConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoveSpacesEmpty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRuntimeChoiced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkNotPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCold)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticFieldsGrid)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLHeader)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tForms.ResumeLayout(false);
            this.formulary.ResumeLayout(false);
            this.formulary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathWithoutDeliveryOrWithdraw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtItensWithoutDeliveryOrWithdraw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupContingencyForm)).EndInit();
            this.groupContingencyForm.ResumeLayout(false);
            this.groupContingencyForm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyNItemsVerso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyPathVerso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItemsContingency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItemsVerso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInitialTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathVerso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFinalTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColdConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtParentPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawDataContingency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinterContingency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMapper)).EndInit();
            this.formularyLandscape.ResumeLayout(false);
            this.formularyLandscape.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathWithoutDeliveryOrWithdrawLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtItensWithoutDeliveryOrWithdrawLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItemsContingencyLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContingencyPathLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNPrintLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNItemsLandscape)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
