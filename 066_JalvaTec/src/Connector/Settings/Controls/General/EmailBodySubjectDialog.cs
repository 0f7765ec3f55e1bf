/*
 * Lets the user enter an e-mail model's name, subject and body, and preview the body in a separate
 * HTML view dialog. The caller must assign BodySubject before showing the form. OK copies the
 * fields into that same object, asks the e-mail service to check it, and closes with
 * DialogResult.OK only if the check passes; saving is left to the caller. Cancel closes through
 * the form's CancelButton without touching the object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;

namespace JalvaTec.Connector.Settings.Controls.General
{
    /// <summary>
    /// Adds or edits an e-mail model: its name, subject and (HTML) body, which the preview button
    /// shows through EmailBodySubjectHtmlViewDialog. Checked by the e-mail service before the dialog
    /// closes with OK; the caller saves it.
    /// </summary>
    public class EmailBodySubjectDialog : Form
    {
        /// <summary>
        /// Object passed in through BodySubject and edited in place; it is null until the setter
        /// runs.
        /// </summary>
        private BodySubjectVO _bodySubject;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblSubject;
        private UltraTextEditor txtSubject;
        private UltraLabel lblBody;
        private TextBox txtBody;
        private UltraButton btnPreview;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public EmailBodySubjectDialog()
        {
            InitializeComponent();
        }

        public BodySubjectVO BodySubject
        {
            get { return _bodySubject; }
            // Reads value straight away, so assigning null throws; the editors then show the
            // object's current text.
            set
            {
                _bodySubject = value;
                txtName.Text = value.Name;
                txtSubject.Text = value.Subject;
                txtBody.Text = value.Body;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome do modelo.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(txtSubject.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o assunto.", MessageEnum.Error);
                txtSubject.Focus();
                return;
            }

            // Only the name is trimmed; the subject and body are kept exactly as typed, including
            // leading or trailing spaces and line breaks.
            _bodySubject.Name = txtName.Text.Trim();
            _bodySubject.Subject = txtSubject.Text;
            _bodySubject.Body = txtBody.Text;

            // The fields are already written into the shared object at this point, so it carries
            // the edits even when the check throws and the dialog stays open.
            try
            {
                var service = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
                service.CheckBodySubject(_bodySubject);
            }
            catch (Exception ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            // Previews the text still in the editor rather than the object, so unconfirmed edits
            // show; the preview form is disposed when it closes.
            using (var preview = new EmailBodySubjectHtmlViewDialog(txtBody.Text))
            {
                preview.ShowDialog(this);
            }
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(80, 12), Size = new Size(480, 21), TabIndex = 0 };
            lblSubject = new UltraLabel { Text = "Assunto:", Location = new Point(12, 45), AutoSize = true };
            txtSubject = new UltraTextEditor { Name = "txtSubject", Location = new Point(80, 42), Size = new Size(480, 21), TabIndex = 1 };
            lblBody = new UltraLabel { Text = "Corpo:", Location = new Point(12, 75), AutoSize = true };
            txtBody = new TextBox { Name = "txtBody", Location = new Point(80, 72), Size = new Size(480, 220), Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, TabIndex = 2 };
            btnPreview = new UltraButton { Name = "btnPreview", Text = "Visualizar", Location = new Point(80, 305), Size = new Size(75, 23), TabIndex = 3 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(404, 305), Size = new Size(75, 23), TabIndex = 4 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(485, 305), Size = new Size(75, 23), TabIndex = 5, DialogResult = DialogResult.Cancel };
            btnPreview.Click += btnPreview_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblSubject, txtSubject, lblBody, txtBody, btnPreview, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(574, 340);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Modelo de e-mail";
        }
    }
}
