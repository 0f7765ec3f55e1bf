/*
 * Builds a modal picker whose status list holds every LogDocumentStatusEnum value and whose date
 * field shows seconds, and copies both controls into the shared Instance through FillInstance each
 * time either one changes. Save starts disabled with no DialogResult, so the dialog can only close
 * with OK once a status has been picked.
 */
using System;
using System.Data;
using System.Windows.Forms;

using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Picks a document status and its date for the advanced procedures tab, which fills
    /// DocumentId and ProcessId and saves Instance when the dialog returns OK.
    /// </summary>
    public class SelectLogDocumentStatusDialog : Form
    {
        private Label lblStatus;
        private ComboBox cmbStatus;
        private Label lblDate;
        private DateTimePicker dtStatusDateTime;
        private Button btnSave;
        private Button btnClose;

        private LogDocumentStatusVO _instance = new LogDocumentStatusVO();

        public SelectLogDocumentStatusDialog()
        {
            InitializeComponent();

            var tbStatus = new DataTable("tbStatus");
            tbStatus.Columns.Add("HashCode", typeof(int));
            tbStatus.Columns.Add("Status");
            foreach (LogDocumentStatusEnum status in Enum.GetValues(typeof(LogDocumentStatusEnum)))
                tbStatus.Rows.Add(status.GetHashCode(), JalvaTec.Util.uUtil.GetEnumDescription(status));

            cmbStatus.DisplayMember = "Status";
            cmbStatus.ValueMember = "HashCode";
            cmbStatus.DataSource = tbStatus;
            // Clears any selection left by data binding, so no status is preselected.
            cmbStatus.SelectedIndex = -1;
            // Handlers are attached after the reset to -1, so binding and reset never run
            // FillInstance.
            cmbStatus.SelectedIndexChanged += ValueChangedControl;
            dtStatusDateTime.ValueChanged += ValueChangedControl;
        }

        public LogDocumentStatusVO Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            FillInstance();
        }

        /// <summary>
        /// Save is enabled only once a status is picked.
        /// </summary>
        private void FillInstance()
        {
            if (cmbStatus.SelectedIndex < 0)
                return;
            // SelectedValue is the bound row's HashCode column; converting it to int and casting
            // recovers the status stored by the constructor.
            _instance.Kind = (LogDocumentStatusEnum)Convert.ToInt32(cmbStatus.SelectedValue);
            _instance.StatusDate = dtStatusDateTime.Value;

            btnSave.DialogResult = DialogResult.OK;
            btnSave.Enabled = true;
        }

        private void InitializeComponent()
        {
            this.lblStatus = new Label();
            this.cmbStatus = new ComboBox();
            this.lblDate = new Label();
            this.dtStatusDateTime = new DateTimePicker();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(10, 13);
            this.lblStatus.Text = "Status:";
            this.cmbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStatus.Location = new System.Drawing.Point(71, 9);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new System.Drawing.Size(298, 21);
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(10, 41);
            this.lblDate.Text = "Data:";
            this.dtStatusDateTime.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dtStatusDateTime.Format = DateTimePickerFormat.Custom;
            this.dtStatusDateTime.Location = new System.Drawing.Point(71, 37);
            this.dtStatusDateTime.Name = "dtStatusDateTime";
            this.dtStatusDateTime.Size = new System.Drawing.Size(150, 20);
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(203, 70);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.Text = "Gravar";
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(289, 70);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.Text = "Fechar";
            this.ClientSize = new System.Drawing.Size(381, 105);
            this.Controls.AddRange(new Control[] { this.lblStatus, this.cmbStatus, this.lblDate, this.dtStatusDateTime, this.btnSave, this.btnClose });
            this.CancelButton = this.btnClose;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectLogDocumentStatusDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Selecionar Status";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
