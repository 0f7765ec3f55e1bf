/*
 * Lets the user pick a log-document message kind, a message code, a status and a date/time, and
 * writes those choices into a LogDocumentMessageVO. The constructor fills the kind and status
 * lookup tables from enums. Picking a kind loads that kind's message codes from its message
 * factory into the code combo. Every value change calls FillInstance, which enables the save
 * button only once kind, code and status are all chosen. Callers read the result through Instance
 * after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public class SelectLogDocumentMessageDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private UltraLabel ultraLabel1;
        private UltraButton btnClose;
        private UltraButton btnSave;
        private UltraLabel ultraLabel2;
        private UltraDateTimeEditor dtMessageDateTime;
        private UltraLabel ultraLabel3;
        private UltraLabel ultraLabel4;
        private DataSet dsMessages;
        private UltraCombo cmbMessageCode;
        private DataTable tbMessageCode;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataTable tbMessageKind;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private UltraCombo cmbMessageKind;
        private DataTable tbStatus;
        private DataColumn dataColumn5;
        private DataColumn dataColumn6;
        private UltraCombo cmbStatus;

        /// <summary>
        /// FillInstance writes into this object field by field, so a replacement set through
        /// Instance is the one that gets updated.
        /// </summary>
        private LogDocumentMessageVO _instance = new LogDocumentMessageVO();

        public SelectLogDocumentMessageDialog()
        {
            InitializeComponent();

            // Each row holds the value's hash code as its key. FillInstance casts that key
            // straight back to the enum, so the hash code must equal the numeric value.
            Array messageFactoryTypes = Enum.GetValues(typeof(MessageFactoryType));
            for (int i = 0; i < messageFactoryTypes.Length; i++)
            {
                tbMessageKind.Rows.Add(new object[] { messageFactoryTypes.GetValue(i).GetHashCode().ToString(), JalvaTec.Util.uUtil.GetEnumDescription((MessageFactoryType)Convert.ToInt32(messageFactoryTypes.GetValue(i))) });
            }

            // GetNames and GetValues list members in the same value order, so enumStatusValues[i]
            // is the name of enumValues.GetValue(i).
            string[] enumStatusValues = Enum.GetNames(typeof(StatusMessages));
            Array enumValues = Enum.GetValues(typeof(StatusMessages));
            for (int i = 0; i < enumValues.Length; i++)
            {
                tbStatus.Rows.Add(new object[] { enumValues.GetValue(i).GetHashCode().ToString(), enumStatusValues[i] });
            }

        }

        public LogDocumentMessageVO Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            DoOperation();
        }

        private void DoOperation()
        {
            FillInstance();
        }

        /// <summary>
        /// Stops at the first combo with no selected row and leaves save disabled. Fields set
        /// before that point stay on _instance. For example, with only a kind chosen, Kind is
        /// updated but MessageCode, Status and MessageDate are not.
        /// </summary>
        private void FillInstance()
        {
            btnSave.Enabled = false;

            if (cmbMessageKind.SelectedRow == null)
                return;
            _instance.Kind = (MessageFactoryType)Convert.ToInt32(cmbMessageKind.Value);

            if (cmbMessageCode.SelectedRow == null)
                return;
            _instance.MessageCode = Convert.ToInt32(cmbMessageCode.Value);

            if (cmbStatus.SelectedRow == null)
                return;
            _instance.Status = (StatusMessages)Convert.ToInt32(cmbStatus.Value);

            _instance.MessageDate = (DateTime)dtMessageDateTime.Value;

            btnSave.DialogResult = DialogResult.OK;
            btnSave.Enabled = true;
        }

        private void cmbMessageKind_ValueChanged(object sender, EventArgs e)
        {
            // The old code belongs to the previous kind. Clearing it first lets DoOperation
            // disable save until a new code is chosen.
            cmbMessageCode.Value = null;
            DoOperation();

            AbstractMessageContentFactory messageContentFactory = (AbstractMessageContentFactory)MessageFactory.MessageFactories[(MessageFactoryType)Convert.ToInt32(cmbMessageKind.Value)];

            // The factory's messages are read right after RegisterMessages. Rows are cleared first
            // so codes from the previously chosen kind do not remain in the list.
            messageContentFactory.RegisterMessages();
            tbMessageCode.Rows.Clear();
            foreach (KeyValuePair<int, string> message in messageContentFactory.messages)
            {
                tbMessageCode.Rows.Add(new object[] { message.Key, message.Value });
            }

            cmbMessageCode.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The code combo and save button start disabled. A kind must be chosen before codes load,
        /// and all three selections are needed before save is enabled.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UltraGridBand ultraGridBand1 = new UltraGridBand("tbMessageCode", -1);
            UltraGridColumn ultraGridColumn1 = new UltraGridColumn("MessageCode");
            UltraGridColumn ultraGridColumn2 = new UltraGridColumn("Message");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            UltraGridBand ultraGridBand2 = new UltraGridBand("tbMessageKind", -1);
            UltraGridColumn ultraGridColumn3 = new UltraGridColumn("HashCode");
            UltraGridColumn ultraGridColumn4 = new UltraGridColumn("Kind");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            UltraGridBand ultraGridBand3 = new UltraGridBand("tbStatus", -1);
            UltraGridColumn ultraGridColumn5 = new UltraGridColumn("HashCode");
            UltraGridColumn ultraGridColumn6 = new UltraGridColumn("Status");
            this.ultraLabel1 = new UltraLabel();
            this.btnClose = new UltraButton();
            this.btnSave = new UltraButton();
            this.ultraLabel2 = new UltraLabel();
            this.dtMessageDateTime = new UltraDateTimeEditor();
            this.ultraLabel3 = new UltraLabel();
            this.ultraLabel4 = new UltraLabel();
            this.dsMessages = new DataSet();
            this.tbMessageCode = new DataTable();
            this.dataColumn1 = new DataColumn();
            this.dataColumn2 = new DataColumn();
            this.tbMessageKind = new DataTable();
            this.dataColumn3 = new DataColumn();
            this.dataColumn4 = new DataColumn();
            this.tbStatus = new DataTable();
            this.dataColumn5 = new DataColumn();
            this.dataColumn6 = new DataColumn();
            this.cmbMessageCode = new UltraCombo();
            this.cmbMessageKind = new UltraCombo();
            this.cmbStatus = new UltraCombo();
            ((System.ComponentModel.ISupportInitialize)(this.dtMessageDateTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMessageCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMessageKind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMessageCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMessageKind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(10, 13);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(29, 14);
            this.ultraLabel1.TabIndex = 23;
            this.ultraLabel1.Text = "Tipo:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(289, 125);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(203, 125);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Gravar";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(10, 95);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(31, 14);
            this.ultraLabel2.TabIndex = 25;
            this.ultraLabel2.Text = "Data:";
            // 
            // dtMessageDateTime
            // 
            this.dtMessageDateTime.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.dtMessageDateTime.Location = new System.Drawing.Point(71, 91);
            this.dtMessageDateTime.MaskInput = "{date} {longtime}";
            this.dtMessageDateTime.Name = "dtMessageDateTime";
            this.dtMessageDateTime.Size = new System.Drawing.Size(129, 21);
            this.dtMessageDateTime.TabIndex = 28;
            this.dtMessageDateTime.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(10, 40);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(63, 14);
            this.ultraLabel3.TabIndex = 29;
            this.ultraLabel3.Text = "Mensagem:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(10, 67);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(39, 14);
            this.ultraLabel4.TabIndex = 31;
            this.ultraLabel4.Text = "Status:";
            // 
            // dsMessages
            // 
            this.dsMessages.DataSetName = "NewDataSet";
            this.dsMessages.Tables.AddRange(new DataTable[] { this.tbMessageCode, this.tbMessageKind, this.tbStatus });
            // 
            // tbMessageCode
            // 
            this.tbMessageCode.Columns.AddRange(new DataColumn[] { this.dataColumn1, this.dataColumn2 });
            this.tbMessageCode.TableName = "tbMessageCode";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "MessageCode";
            this.dataColumn1.DataType = typeof(int);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Message";
            // 
            // tbMessageKind
            // 
            this.tbMessageKind.Columns.AddRange(new DataColumn[] { this.dataColumn3, this.dataColumn4 });
            this.tbMessageKind.TableName = "tbMessageKind";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Hashcode";
            this.dataColumn3.ColumnName = "HashCode";
            this.dataColumn3.DataType = typeof(int);
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Kind";
            this.dataColumn4.ColumnName = "Kind";
            // 
            // tbStatus
            // 
            this.tbStatus.Columns.AddRange(new DataColumn[] { this.dataColumn5, this.dataColumn6 });
            this.tbStatus.TableName = "tbStatus";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "HashCode";
            this.dataColumn5.ColumnName = "HashCode";
            this.dataColumn5.DataType = typeof(int);
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Status";
            this.dataColumn6.ColumnName = "Status";
            // 
            // cmbMessageCode
            // 
            this.cmbMessageCode.AllowNull = DefaultableBoolean.True;
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.cmbMessageCode.Appearance = appearance1;
            this.cmbMessageCode.CharacterCasing = CharacterCasing.Normal;
            this.cmbMessageCode.DataMember = "tbMessageCode";
            this.cmbMessageCode.DataSource = this.dsMessages;
            this.cmbMessageCode.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.Caption = "";
            ultraGridColumn1.Header.Enabled = false;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.Caption = "";
            ultraGridColumn2.Header.Enabled = false;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] { ultraGridColumn1, ultraGridColumn2 });
            this.cmbMessageCode.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbMessageCode.DisplayLayout.Override.ColumnSizingArea = ColumnSizingArea.EntireColumn;
            this.cmbMessageCode.DisplayMember = "Message";
            this.cmbMessageCode.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.cmbMessageCode.DropDownStyle = UltraComboStyle.DropDownList;
            this.cmbMessageCode.DropDownWidth = 500;
            this.cmbMessageCode.Enabled = false;
            this.cmbMessageCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbMessageCode.LimitToList = true;
            this.cmbMessageCode.Location = new System.Drawing.Point(71, 36);
            this.cmbMessageCode.Name = "cmbMessageCode";
            this.cmbMessageCode.Size = new System.Drawing.Size(298, 22);
            this.cmbMessageCode.TabIndex = 33;
            this.cmbMessageCode.ValueMember = "MessageCode";
            this.cmbMessageCode.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // cmbMessageKind
            // 
            this.cmbMessageKind.AllowNull = DefaultableBoolean.True;
            appearance2.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.cmbMessageKind.Appearance = appearance2;
            this.cmbMessageKind.CharacterCasing = CharacterCasing.Normal;
            this.cmbMessageKind.DataMember = "tbMessageKind";
            this.cmbMessageKind.DataSource = this.dsMessages;
            this.cmbMessageKind.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ultraGridColumn3.Header.Caption = "";
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn4.Header.Caption = "";
            ultraGridColumn4.Header.Enabled = false;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] { ultraGridColumn3, ultraGridColumn4 });
            this.cmbMessageKind.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmbMessageKind.DisplayMember = "Kind";
            this.cmbMessageKind.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.cmbMessageKind.DropDownStyle = UltraComboStyle.DropDownList;
            this.cmbMessageKind.DropDownWidth = 500;
            this.cmbMessageKind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbMessageKind.LimitToList = true;
            this.cmbMessageKind.Location = new System.Drawing.Point(71, 8);
            this.cmbMessageKind.Name = "cmbMessageKind";
            this.cmbMessageKind.Size = new System.Drawing.Size(298, 22);
            this.cmbMessageKind.TabIndex = 34;
            this.cmbMessageKind.ValueMember = "HashCode";
            this.cmbMessageKind.ValueChanged += new EventHandler(this.cmbMessageKind_ValueChanged);
            // 
            // cmbStatus
            // 
            this.cmbStatus.AllowNull = DefaultableBoolean.True;
            appearance3.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.cmbStatus.Appearance = appearance3;
            this.cmbStatus.CharacterCasing = CharacterCasing.Normal;
            this.cmbStatus.DataMember = "tbStatus";
            this.cmbStatus.DataSource = this.dsMessages;
            this.cmbStatus.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ultraGridColumn5.Header.Caption = "";
            ultraGridColumn5.Header.Enabled = false;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.Header.Caption = "";
            ultraGridColumn6.Header.Enabled = false;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridBand3.Columns.AddRange(new object[] { ultraGridColumn5, ultraGridColumn6 });
            this.cmbStatus.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.cmbStatus.DisplayLayout.Override.ColumnSizingArea = ColumnSizingArea.EntireColumn;
            this.cmbStatus.DisplayMember = "Status";
            this.cmbStatus.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.cmbStatus.DropDownStyle = UltraComboStyle.DropDownList;
            this.cmbStatus.DropDownWidth = 500;
            this.cmbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbStatus.LimitToList = true;
            this.cmbStatus.Location = new System.Drawing.Point(71, 63);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new System.Drawing.Size(298, 22);
            this.cmbStatus.TabIndex = 35;
            this.cmbStatus.ValueMember = "HashCode";
            this.cmbStatus.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // SelectLogDocumentMessageDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 160);
            this.Controls.Add(this.cmbStatus);
            this.Controls.Add(this.cmbMessageKind);
            this.Controls.Add(this.cmbMessageCode);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.dtMessageDateTime);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectLogDocumentMessageDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Selecionar Mensagem";
            ((System.ComponentModel.ISupportInitialize)(this.dtMessageDateTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMessageCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMessageKind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMessageCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMessageKind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
