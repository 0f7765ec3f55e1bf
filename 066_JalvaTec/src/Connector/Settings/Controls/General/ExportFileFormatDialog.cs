/*
 * Lets the user enter an export file format's name and the name patterns for authorization,
 * cancellation, nullification, event and other document files. The caller assigns
 * ExportFileFormat, and the setter loads its values into six text boxes built by AddField. OK
 * requires only a name and copies the texts back into the same object and its Config. It then has
 * the export file format service check the object and closes with DialogResult.OK when no
 * exception is thrown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.Services.Business;

namespace JalvaTec.Connector.Settings.Controls.General
{
    /// <summary>
    /// Edits an export file name format: its name and the file name patterns for authorizations,
    /// cancellations, nullifications, events and other documents. The format is checked by the
    /// service before the dialog closes with OK; the caller saves it.
    /// </summary>
    public class ExportFileFormatDialog : Form
    {
        private ExportFileFormatVO _exportFileFormat;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblAuthorization;
        private UltraTextEditor txtAuthorization;
        private UltraLabel lblCancellation;
        private UltraTextEditor txtCancellation;
        private UltraLabel lblNullify;
        private UltraTextEditor txtNullify;
        private UltraLabel lblEvent;
        private UltraTextEditor txtEvent;
        private UltraLabel lblDocs;
        private UltraTextEditor txtDocs;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public ExportFileFormatDialog()
        {
            InitializeComponent();
        }

        public ExportFileFormatVO ExportFileFormat
        {
            get { return _exportFileFormat; }
            set
            {
                _exportFileFormat = value;
                // Gives a format without settings an empty Config before any field is read, so
                // both the loading below and the writes in btnOk_Click can use Config without a
                // null check; this changes the caller's object.
                if (_exportFileFormat.Config == null)
                    _exportFileFormat.Config = new ExportFileFormatConfigXmlVO();
                txtName.Text = value.Name;
                txtAuthorization.Text = value.Config.AuthorizationName;
                txtCancellation.Text = value.Config.CancellationName;
                txtNullify.Text = value.Config.NullifyName;
                txtEvent.Text = value.Config.EventName;
                txtDocs.Text = value.Config.DocsName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome da configuração.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            // Only the name is required and trimmed; the patterns are copied as typed and may be
            // empty, leaving any further rules to the service's Check.
            _exportFileFormat.Name = txtName.Text.Trim();
            _exportFileFormat.Config.AuthorizationName = txtAuthorization.Text;
            _exportFileFormat.Config.CancellationName = txtCancellation.Text;
            _exportFileFormat.Config.NullifyName = txtNullify.Text;
            _exportFileFormat.Config.EventName = txtEvent.Text;
            _exportFileFormat.Config.DocsName = txtDocs.Text;

            try
            {
                // A Check failure shows the exception message and keeps the dialog open, with the
                // texts already written into the object.
                var service = (IExportFileFormatService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.ExportFileFormatService);
                service.Check(_exportFileFormat);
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

        /// <summary>
        /// Builds one labelled row at height y. The label sits 3 pixels below the top of the
        /// 21-pixel editor and is handed back through lbl, while the editor is the return value.
        /// Nothing is added to the form here, so the caller must add both to Controls.
        /// </summary>
        private UltraTextEditor AddField(string label, string name, int y, int tabIndex, out UltraLabel lbl)
        {
            lbl = new UltraLabel { Text = label, Location = new Point(12, y + 3), AutoSize = true };
            return new UltraTextEditor { Name = name, Location = new Point(130, y), Size = new Size(300, 21), TabIndex = tabIndex };
        }

        private void InitializeComponent()
        {
            txtName = AddField("Nome:", "txtName", 12, 0, out lblName);
            txtAuthorization = AddField("Autorização:", "txtAuthorization", 42, 1, out lblAuthorization);
            txtCancellation = AddField("Cancelamento:", "txtCancellation", 72, 2, out lblCancellation);
            txtNullify = AddField("Inutilização:", "txtNullify", 102, 3, out lblNullify);
            txtEvent = AddField("Evento:", "txtEvent", 132, 4, out lblEvent);
            txtDocs = AddField("Demais documentos:", "txtDocs", 162, 5, out lblDocs);
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(274, 198), Size = new Size(75, 23), TabIndex = 6 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(355, 198), Size = new Size(75, 23), TabIndex = 7, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblAuthorization, txtAuthorization, lblCancellation, txtCancellation, lblNullify, txtNullify, lblEvent, txtEvent, lblDocs, txtDocs, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(444, 233);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Nomenclatura de exportação";
        }
    }
}
