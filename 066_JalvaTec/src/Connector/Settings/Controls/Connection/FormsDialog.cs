/*
 * Loads every field of a FormConnectionVO into the controls when FormConn is set. On Save it
 * writes all of them back into the same object before the output connection service checks it. A
 * BusinessException is shown and keeps the dialog open; otherwise the dialog closes with OK. The
 * sort combo lists each FormsSortEnum value in declaration order and starts on the first one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Adds or edits a Forms (print server) output connection: name, destination address, direct
    /// print or local directory, batch size and timeout, and the document sort. Checked by the
    /// output connection service before the dialog closes with OK; the caller saves it.
    /// </summary>
    public class FormsDialog : Form
    {
        private FormConnectionVO _formConn;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblDestAddress;
        private UltraTextEditor txtDestAddress;
        private CheckBox chkPrintDirect;
        private UltraLabel lblLocalDirectory;
        private UltraTextEditor txtLocalDirectory;
        private UltraLabel lblMaxDocuments;
        private NumericUpDown numMaxDocuments;
        private UltraLabel lblBatchTimeout;
        private NumericUpDown numBatchTimeout;
        private CheckBox chkSortDocuments;
        private ComboBox cmbSortKind;
        private UltraButton btnSave;
        private UltraButton btnClose;

        public FormsDialog()
        {
            InitializeComponent();
        }

        public FormConnectionVO FormConn
        {
            get { return _formConn; }
            set
            {
                _formConn = value;
                txtName.Text = value.name;
                txtDestAddress.Text = value.DestAddress;
                chkPrintDirect.Checked = value.PrintDirect;
                txtLocalDirectory.Text = value.LocalDirectory;
                // Clamped because NumericUpDown.Value throws outside Minimum and Maximum, which
                // here are 0 and 100000. A stored 150000 shows as 100000 and a negative value as
                // 0, and Save writes that clamped value back.
                numMaxDocuments.Value = Math.Max(numMaxDocuments.Minimum, Math.Min(numMaxDocuments.Maximum, value.MaxDocumentsOnBatch));
                numBatchTimeout.Value = Math.Max(numBatchTimeout.Minimum, Math.Min(numBatchTimeout.Maximum, value.BatchTimeout));
                chkSortDocuments.Checked = value.SortDocuments;
                // A sort kind that is not a defined member leaves the combo on its previous item,
                // which is the first value on a fresh dialog.
                if (Enum.IsDefined(typeof(FormsSortEnum), value.SortKind))
                    cmbSortKind.SelectedItem = value.SortKind;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            _formConn.name = txtName.Text;
            _formConn.DestAddress = txtDestAddress.Text;
            _formConn.PrintDirect = chkPrintDirect.Checked;
            _formConn.LocalDirectory = txtLocalDirectory.Text;
            _formConn.MaxDocumentsOnBatch = (int)numMaxDocuments.Value;
            _formConn.BatchTimeout = (int)numBatchTimeout.Value;
            _formConn.SortDocuments = chkSortDocuments.Checked;
            // SelectedItem holds a boxed FormsSortEnum, so the cast unboxes it. A cleared
            // selection falls back to None.
            _formConn.SortKind = cmbSortKind.SelectedItem == null ? FormsSortEnum.None : (FormsSortEnum)cmbSortKind.SelectedItem;

            try
            {
                var service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
                // The check sees the object already updated. On failure the edits stay in it while
                // the dialog remains open.
                service.CheckFormsConnections(_formConn);
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(140, 12), Size = new Size(250, 21), TabIndex = 0 };
            lblDestAddress = new UltraLabel { Text = "Endereço destino:", Location = new Point(12, 45), AutoSize = true };
            txtDestAddress = new UltraTextEditor { Name = "txtDestAddress", Location = new Point(140, 42), Size = new Size(250, 21), TabIndex = 1 };
            chkPrintDirect = new CheckBox { Name = "chkPrintDirect", Text = "Impressão direta", Location = new Point(140, 72), AutoSize = true, TabIndex = 2 };
            lblLocalDirectory = new UltraLabel { Text = "Diretório local:", Location = new Point(12, 102), AutoSize = true };
            txtLocalDirectory = new UltraTextEditor { Name = "txtLocalDirectory", Location = new Point(140, 99), Size = new Size(250, 21), TabIndex = 3 };
            lblMaxDocuments = new UltraLabel { Text = "Documentos por lote:", Location = new Point(12, 132), AutoSize = true };
            numMaxDocuments = new NumericUpDown { Name = "numMaxDocuments", Location = new Point(140, 129), Size = new Size(80, 21), Maximum = 100000, TabIndex = 4 };
            lblBatchTimeout = new UltraLabel { Text = "Tempo do lote (s):", Location = new Point(12, 162), AutoSize = true };
            numBatchTimeout = new NumericUpDown { Name = "numBatchTimeout", Location = new Point(140, 159), Size = new Size(80, 21), Maximum = 100000, TabIndex = 5 };
            chkSortDocuments = new CheckBox { Name = "chkSortDocuments", Text = "Ordenar documentos", Location = new Point(140, 189), AutoSize = true, TabIndex = 6 };
            cmbSortKind = new ComboBox { Name = "cmbSortKind", Location = new Point(140, 214), Size = new Size(250, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 7 };
            foreach (FormsSortEnum kind in Enum.GetValues(typeof(FormsSortEnum)))
                cmbSortKind.Items.Add(kind);
            cmbSortKind.SelectedIndex = 0;
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(234, 250), Size = new Size(75, 23), TabIndex = 8 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(315, 250), Size = new Size(75, 23), TabIndex = 9, DialogResult = DialogResult.Cancel };
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblDestAddress, txtDestAddress, chkPrintDirect, lblLocalDirectory, txtLocalDirectory, lblMaxDocuments, numMaxDocuments, lblBatchTimeout, numBatchTimeout, chkSortDocuments, cmbSortKind, btnSave, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(404, 285);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Conexão Forms";
        }
    }
}
