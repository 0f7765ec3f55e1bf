/*
 * Lets the user create or edit a cleaning schedule for one database input connection, kept in the
 * Connection property that the caller reads after the dialog closes. The constructors fill the
 * controls. Each control's ValueChanged event runs Configuration_Changed, which copies the editor
 * values back into Connection and enables Save only while a connection row is selected. When the
 * form is shown modally, Save and Close end it with DialogResult OK and Cancel.
 */
using Infragistics.Win.Misc;
using JalvaTec.eForms.Services.Business.DbMaintenance;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.Services.Business.InputConnection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;


namespace JalvaTec.eForms.Connector.Settings.Controls.Tools.DbMaintenance
{
    public class InputCleaningConfigDialog : Form
    {
        /// <summary>
        /// While true, Configuration_Changed returns at once, so the edit constructor can fill the
        /// controls without their ValueChanged events overwriting Connection.
        /// </summary>
        private bool _editionMode;
        private IDbMaintenanceService _dbCleaningService = new DbMaintenanceServiceImpl();
        private IInputConnectionService _inputService = (IInputConnectionService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.InputConnection);
        public InputConnectionCleaningVO Connection { get; set; }

        private IContainer components;
        private UltraButton btnClose;
        private UltraButton btnSave;
        private UltraLabel ultraLabel6;
        private UltraLabel ultraLabel4;
        private UltraGroupBox ultraGroupBox3;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit txtStartTime;
        private UltraLabel ultraLabel14;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtExclusionLimit;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtRetentionDays;
        private DataSet dsCleaningInput;
        private DataTable dtInputConnections;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtDuration;
        private UltraLabel ultraLabel5;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbInputConnections;



        /// <summary>
        /// Create mode: the combo lists only database input connections whose ID is not already in
        /// configuredConnections, so a connection cannot be scheduled twice.
        /// </summary>
        public InputCleaningConfigDialog(List<long> configuredConnections)
        {
            InitializeComponent();
            Connection = new InputConnectionCleaningVO();

            LoadConnections(configuredConnections);

        }

        /// <summary>
        /// Edit mode: the combo holds only the given connection and is read-only, and Save starts
        /// enabled.
        /// </summary>
        public InputCleaningConfigDialog(InputConnectionCleaningVO conn)
        {
            InitializeComponent();
            _editionMode = true;
            Connection = conn;
            InputConnectionVO inputConn = _inputService.GetInputConnection((int)conn.ConnectionId);
            dtInputConnections.Rows.Add(new object[] { conn.ConnectionId, inputConn.name });
            cmbInputConnections.SelectedRow = cmbInputConnections.Rows[0];
            cmbInputConnections.ReadOnly = true;
            txtDuration.Value = conn.Duration;
            txtExclusionLimit.Value = conn.LimitOfExclusion;
            txtRetentionDays.Value = conn.RetentionDays;
            // The mask expects hh:mm, so 2:30 AM is shown as "02:30".
            txtStartTime.Value = conn.StartTime.ToString("HH:mm");
            btnSave.Enabled = true;
            // Cleared after the controls are filled, so later user edits flow into Connection
            // again.
            _editionMode = false;
        }

        private void LoadConnections(List<long> configuredConnections)
        {
            // The designer creates the combo disabled, so create mode turns it on here.
            cmbInputConnections.Enabled = true;
            dtInputConnections.Rows.Clear();
            DataSet dsInputCon = _inputService.FindAllDataBaseInputConnection();
            foreach (DataRow row in dsInputCon.Tables[0].Rows)
            {
                // IDs are compared as Int64. For example, a row with ID 7 is skipped when
                // configuredConnections contains 7.
                if (!configuredConnections.Contains(Convert.ToInt64(row["ID"])))
                    dtInputConnections.Rows.Add(new object[] { row["ID"].ToString(), row["NAME"].ToString() });
            }


        }

        private void Configuration_Changed(object sender, EventArgs e)
        {
            if (_editionMode) return;


            if (cmbInputConnections.SelectedRow != null)
            {

                // Cell 0 is the hidden Id column, and a blank value maps to 0.
                Connection.ConnectionId = string.IsNullOrWhiteSpace(cmbInputConnections.SelectedRow.Cells[0].Value.ToString()) ? 0 : Convert.ToInt64(cmbInputConnections.SelectedRow.Cells[0].Value);
                btnSave.Enabled = true;
            }
            else
            {
                btnSave.Enabled = false;
            }


            // Every field is copied on each change, so selecting a connection also stores the
            // editors' current values. Blank editors give 0.
            Connection.RetentionDays = string.IsNullOrWhiteSpace(txtRetentionDays.Value.ToString()) ? 0 : Convert.ToInt64(txtRetentionDays.Value);
            Connection.LimitOfExclusion = string.IsNullOrWhiteSpace(txtExclusionLimit.Value.ToString()) ? 0 : Convert.ToInt64(txtExclusionLimit.Value);
            Connection.Duration = string.IsNullOrWhiteSpace(txtDuration.Value.ToString()) ? 0 : Convert.ToInt32(txtDuration.Value);
            try
            {

                // Builds the start time from the "hh:mm" text on today's date, so "02:30" becomes
                // today at 02:30. A parse failure is swallowed and keeps whatever value was
                // assigned before it.
                string[] time = txtStartTime.Text.Split(':');
                Connection.StartTime = DateTime.Now.Date;
                Connection.StartTime = Connection.StartTime.AddHours(Convert.ToInt32(time[0]));
                Connection.StartTime = Connection.StartTime.AddMinutes(Convert.ToInt32(time[1]));
            }
            catch
            {

            }


        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shared by all three numeric editors. An out-of-range entry is replaced by the last valid
        /// value, and focus may leave the editor. The ranges are 1–1000 for duration and retention
        /// days and 1000–1000000 for the exclusion limit.
        /// </summary>
        private void txtDuration_ValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            e.RetainFocus = false;
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("InputConnections", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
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
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtDuration = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.txtExclusionLimit = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtRetentionDays = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtStartTime = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.dsCleaningInput = new System.Data.DataSet();
            this.dtInputConnections = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.cmbInputConnections = new Infragistics.Win.UltraWinGrid.UltraCombo();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExclusionLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRetentionDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCleaningInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtInputConnections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInputConnections)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(303, 198);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(384, 198);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Salvar";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(69, 83);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel6.TabIndex = 1048;
            this.ultraLabel6.Text = "Nome:";
            // 
            // ultraLabel4
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel4.Appearance = appearance1;
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel4.Location = new System.Drawing.Point(30, 30);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(110, 14);
            this.ultraLabel4.TabIndex = 1053;
            this.ultraLabel4.Text = "Conexão de entrada:";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox3.Controls.Add(this.txtDuration);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox3.Controls.Add(this.txtExclusionLimit);
            this.ultraGroupBox3.Controls.Add(this.txtRetentionDays);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox3.Controls.Add(this.txtStartTime);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel14);
            this.ultraGroupBox3.Location = new System.Drawing.Point(15, 71);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(457, 114);
            this.ultraGroupBox3.TabIndex = 1055;
            this.ultraGroupBox3.Text = "Definições de execução";
            // 
            // txtDuration
            // 
            this.txtDuration.AlwaysInEditMode = true;
            appearance2.BackColor = System.Drawing.Color.White;
            this.txtDuration.Appearance = appearance2;
            this.txtDuration.BackColor = System.Drawing.Color.White;
            this.txtDuration.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDuration.Location = new System.Drawing.Point(384, 27);
            this.txtDuration.MaskInput = "nnn";
            this.txtDuration.MaxValue = 1000;
            this.txtDuration.MinValue = 1;
            this.txtDuration.Name = "txtDuration";
            this.txtDuration.PromptChar = ' ';
            this.txtDuration.Size = new System.Drawing.Size(60, 21);
            this.txtDuration.TabIndex = 1062;
            this.txtDuration.Value = 24;
            this.txtDuration.ValueChanged += new System.EventHandler(this.Configuration_Changed);
            this.txtDuration.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.txtDuration_ValidationError);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(228, 30);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(150, 14);
            this.ultraLabel5.TabIndex = 1063;
            this.ultraLabel5.Text = "Duração máxima (em horas):";
            // 
            // txtExclusionLimit
            // 
            this.txtExclusionLimit.AlwaysInEditMode = true;
            appearance3.BackColor = System.Drawing.Color.White;
            this.txtExclusionLimit.Appearance = appearance3;
            this.txtExclusionLimit.BackColor = System.Drawing.Color.White;
            this.txtExclusionLimit.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtExclusionLimit.Location = new System.Drawing.Point(131, 80);
            this.txtExclusionLimit.MaskInput = "nnnnnnn";
            this.txtExclusionLimit.MaxValue = 1000000;
            this.txtExclusionLimit.MinValue = 1000;
            this.txtExclusionLimit.Name = "txtExclusionLimit";
            this.txtExclusionLimit.PromptChar = ' ';
            this.txtExclusionLimit.Size = new System.Drawing.Size(70, 21);
            this.txtExclusionLimit.TabIndex = 1061;
            this.txtExclusionLimit.Value = 50000;
            this.txtExclusionLimit.ValueChanged += new System.EventHandler(this.Configuration_Changed);
            this.txtExclusionLimit.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.txtDuration_ValidationError);
            // 
            // txtRetentionDays
            // 
            this.txtRetentionDays.AlwaysInEditMode = true;
            appearance4.BackColor = System.Drawing.Color.White;
            this.txtRetentionDays.Appearance = appearance4;
            this.txtRetentionDays.BackColor = System.Drawing.Color.White;
            this.txtRetentionDays.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRetentionDays.Location = new System.Drawing.Point(131, 53);
            this.txtRetentionDays.MaskInput = "nnn";
            this.txtRetentionDays.MaxValue = 1000;
            this.txtRetentionDays.MinValue = 1;
            this.txtRetentionDays.Name = "txtRetentionDays";
            this.txtRetentionDays.PromptChar = ' ';
            this.txtRetentionDays.Size = new System.Drawing.Size(70, 21);
            this.txtRetentionDays.TabIndex = 1060;
            this.txtRetentionDays.Value = 30;
            this.txtRetentionDays.ValueChanged += new System.EventHandler(this.Configuration_Changed);
            this.txtRetentionDays.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.txtDuration_ValidationError);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(14, 84);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(107, 14);
            this.ultraLabel2.TabIndex = 1059;
            this.ultraLabel2.Text = "Limite de exclusões:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(14, 57);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel3.TabIndex = 1054;
            this.ultraLabel3.Text = "Dias de retenção:";
            // 
            // txtStartTime
            // 
            appearance5.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            appearance5.TextHAlignAsString = "Right";
            this.txtStartTime.Appearance = appearance5;
            this.txtStartTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtStartTime.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Time;
            this.txtStartTime.InputMask = "{LOC}hh:mm";
            this.txtStartTime.Location = new System.Drawing.Point(131, 27);
            this.txtStartTime.Name = "txtStartTime";
            this.txtStartTime.Nullable = false;
            this.txtStartTime.PromptChar = ' ';
            this.txtStartTime.Size = new System.Drawing.Size(70, 20);
            this.txtStartTime.TabIndex = 1053;
            this.txtStartTime.Text = "00:00";
            this.txtStartTime.ValueChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(14, 30);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel14.TabIndex = 1055;
            this.ultraLabel14.Text = "Horário de início:";
            // 
            // dsCleaningInput
            // 
            this.dsCleaningInput.DataSetName = "NewDataSet";
            this.dsCleaningInput.Tables.AddRange(new System.Data.DataTable[] {
            this.dtInputConnections});
            // 
            // dtInputConnections
            // 
            this.dtInputConnections.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtInputConnections.TableName = "InputConnections";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Id";
            this.dataColumn1.DataType = typeof(long);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Name";
            // 
            // cmbInputConnections
            // 
            appearance6.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.cmbInputConnections.Appearance = appearance6;
            this.cmbInputConnections.CheckedListSettings.CheckStateMember = "";
            this.cmbInputConnections.DataMember = "InputConnections";
            this.cmbInputConnections.DataSource = this.dsCleaningInput;
            appearance7.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            appearance7.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbInputConnections.DisplayLayout.Appearance = appearance7;
            this.cmbInputConnections.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn1.Width = 132;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 294;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmbInputConnections.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbInputConnections.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbInputConnections.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance8.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbInputConnections.DisplayLayout.GroupByBox.Appearance = appearance8;
            appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbInputConnections.DisplayLayout.GroupByBox.BandLabelAppearance = appearance9;
            this.cmbInputConnections.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance10.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance10.BackColor2 = System.Drawing.SystemColors.Control;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbInputConnections.DisplayLayout.GroupByBox.PromptAppearance = appearance10;
            this.cmbInputConnections.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbInputConnections.DisplayLayout.MaxRowScrollRegions = 1;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbInputConnections.DisplayLayout.Override.ActiveCellAppearance = appearance11;
            appearance12.BackColor = System.Drawing.SystemColors.Highlight;
            appearance12.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbInputConnections.DisplayLayout.Override.ActiveRowAppearance = appearance12;
            this.cmbInputConnections.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbInputConnections.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            this.cmbInputConnections.DisplayLayout.Override.CardAreaAppearance = appearance13;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbInputConnections.DisplayLayout.Override.CellAppearance = appearance14;
            this.cmbInputConnections.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbInputConnections.DisplayLayout.Override.CellPadding = 0;
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbInputConnections.DisplayLayout.Override.GroupByRowAppearance = appearance15;
            appearance16.TextHAlignAsString = "Left";
            this.cmbInputConnections.DisplayLayout.Override.HeaderAppearance = appearance16;
            this.cmbInputConnections.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbInputConnections.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.BorderColor = System.Drawing.Color.Silver;
            this.cmbInputConnections.DisplayLayout.Override.RowAppearance = appearance17;
            this.cmbInputConnections.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance18.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbInputConnections.DisplayLayout.Override.TemplateAddRowAppearance = appearance18;
            this.cmbInputConnections.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbInputConnections.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbInputConnections.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbInputConnections.DisplayMember = "Name";
            this.cmbInputConnections.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbInputConnections.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbInputConnections.Enabled = false;
            this.cmbInputConnections.Location = new System.Drawing.Point(146, 25);
            this.cmbInputConnections.Name = "cmbInputConnections";
            this.cmbInputConnections.Size = new System.Drawing.Size(313, 22);
            this.cmbInputConnections.TabIndex = 1056;
            this.cmbInputConnections.ValueMember = "Id";
            this.cmbInputConnections.ValueChanged += new System.EventHandler(this.Configuration_Changed);
            // 
            // InputCleaningConfigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 233);
            this.Controls.Add(this.cmbInputConnections);
            this.Controls.Add(this.ultraGroupBox3);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.ultraLabel6);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputCleaningConfigDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Novo agendamento";
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExclusionLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRetentionDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCleaningInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtInputConnections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbInputConnections)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
