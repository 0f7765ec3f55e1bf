/*
 * Edits a form's name and definition text, either typed in or loaded whole from a file. Save
 * writes both values into the FormVO given through Form and then asks the form service to check
 * it. A BusinessException keeps the dialog open and shows its message, and a passing check closes
 * the dialog with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Form;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Adds or edits a form: its name and its data (the form definition, typed or read from a
    /// file). Checked by the form service before the dialog closes with OK; the caller saves it.
    /// </summary>
    public class FormDataDialog : Form
    {
        private FormVO _form;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblData;
        private TextBox txtData;
        private UltraButton btnLoadFile;
        private UltraButton btnSave;
        private UltraButton btnClose;

        public FormDataDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This must be set before the user can click Save, because btnSave_Click writes into
        /// _form. Setting it to null throws when value.name is read.
        /// </summary>
        public FormVO Form
        {
            get { return _form; }
            set
            {
                _form = value;
                txtName.Text = value.name;
                txtData.Text = value.FormData;
            }
        }

        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            using (var fileDialog = new OpenFileDialog())
            {
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The whole file replaces the data text. The name is filled from the file name
                    // only when it is blank, so "C:\forms\invoice.xml" gives "invoice".
                    txtData.Text = File.ReadAllText(fileDialog.FileName);
                    if (string.IsNullOrWhiteSpace(txtName.Text))
                        txtName.Text = Path.GetFileNameWithoutExtension(fileDialog.FileName);
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // _form is updated before the check runs, so a rejected entry still leaves these
            // values in the caller's object.
            _form.name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            _form.FormData = txtData.Text;

            try
            {
                var service = (IFormService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Form);
                service.CheckForm(_form);
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            // The status message is cleared once the check passes.
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(70, 12), Size = new Size(400, 21), TabIndex = 0 };
            lblData = new UltraLabel { Text = "Dados:", Location = new Point(12, 45), AutoSize = true };
            txtData = new TextBox { Name = "txtData", Location = new Point(70, 42), Size = new Size(400, 220), Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, TabIndex = 1 };
            btnLoadFile = new UltraButton { Name = "btnLoadFile", Text = "Arquivo...", Location = new Point(70, 272), Size = new Size(75, 23), TabIndex = 2 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(314, 272), Size = new Size(75, 23), TabIndex = 3 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(395, 272), Size = new Size(75, 23), TabIndex = 4, DialogResult = DialogResult.Cancel };
            btnLoadFile.Click += btnLoadFile_Click;
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblData, txtData, btnLoadFile, btnSave, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(484, 307);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Formulário";
        }
    }
}
