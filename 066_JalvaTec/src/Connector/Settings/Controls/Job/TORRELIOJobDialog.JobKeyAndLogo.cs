/*
 * Event handlers for a job settings dialog. Each one changes a control and the matching property
 * on the shared _job (or _certificate) and then, in most paths, calls DoOperation so the form can
 * react. Job-key edits are checked through _service before DoOperation runs, and a rejected key
 * disables Save. The two reprint checkboxes are kept from both staying checked.
 */
namespace JalvaTec.Connector.Settings.Controls.Job
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using JalvaTec.Connector.Settings.Controls.General;
    using JalvaTec.Connector.Settings.Controls.General.Certificates;
    using JalvaTec.Connector.Settings.Controls.Logos;
    using JalvaTec.Connector.Settings.Main;
    using JalvaTec.Connector.Settings.Util;
    using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
    using JalvaTec.eForms.VO.Util;
    using JalvaTec.Services.Business.TorrelioJob;

    public partial class TORRELIOJobDialog : Form
    {
        private void btnClearBoletoBodySubject_Click(object sender, EventArgs e)
        {
            this.txtB2BBoletoBodySubject.Text = string.Empty;
            // Only NF-e jobs carry this subject id, so other job types just have the text box
            // cleared.
            if (this._job is TorrelioNfeJobVO torrelioNfeJobVO)
            {
                torrelioNfeJobVO.B2BTicketBodySubjectId = InitField.iNumberOpt;
            }
        }

        private void cmbNomenclature_Leave(object sender, EventArgs e)
        {
            // The combo can hold free text, so what the user typed is checked against the names in
            // _exportFileFormatList when focus leaves.
            var inputExportFileFormat = this.cmbNomenclature.Text ?? string.Empty;

            var listValue = this._exportFileFormatList.Select(x => x.Name).ToList();

            // Text that is not a known name, such as a typed "ABC", resets the selection to value
            // 0. Empty or whitespace text is left as is.
            if (!listValue.Contains(inputExportFileFormat) && !string.IsNullOrWhiteSpace(inputExportFileFormat))
            {
                this.cmbNomenclature.Value = 0;
            }

            this.DoOperation();
        }

        /// <summary>
        /// CheckJobKey signals a rejected key by throwing BusinessException. In that case
        /// DoOperation is skipped, an error message is shown and Save is disabled. isEvent tells
        /// the service which of the two key fields is being checked.
        /// </summary>
        private void ValidationJobKey(bool isEvent = false)
        {
            try
            {
                this._service.CheckJobKey(this._job, isEvent);
                this.DoOperation();
            }
            catch (JalvaTec.eForms.VO.BusinessException exece)
            {
                ConnectorMain.Instance.ShowMessage(exece.Message, MessageEnum.Error);
                this.btnSave.Enabled = false;
            }
        }

        private void ValueChangedJobKey(object sender, Infragistics.Win.BeforeExitEditModeEventArgs e)
        {
            // Both key editors write to the same _job.JobKey, so whichever editor was left last
            // decides the value that gets validated.
            this._job.JobKey = (string)this.txtJobKey.Value;
            this.ValidationJobKey();
        }

        private void ValueChangedJobKeyEvents(object sender, Infragistics.Win.BeforeExitEditModeEventArgs e)
        {
            this._job.JobKey = (string)this.txtEventsJobKey.Value;
            this.ValidationJobKey(true);
        }

        private void btnSelecJobCertificate_Click(object sender, EventArgs e)
        {
            CertificatesSelectDialog dialog = new CertificatesSelectDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.txtCertificateName.Text = dialog.Certificate.Nome;
                // The certificate is held in the dialog's _certificate field rather than on _job.
                this._certificate = dialog.Certificate;

                this.DoOperation();
            }
        }

        private void btnSelectLogo_Click(object sender, EventArgs e)
        {
            LogoSelectDialog dialog = new LogoSelectDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.txtLogoName.Text = dialog.Logo.Name;
                this._job.Logo = dialog.Logo;

                this.DoOperation();
            }
        }

        private void btnClearLogo_Click(object sender, EventArgs e)
        {
            this.txtLogoName.Text = string.Empty;
            // Clearing sets the logo to null, unlike the ZPL clear below, which uses empty
            // strings.
            this._job.Logo = null;
            this.DoOperation();
        }

        private void chkIntegrarReenvios_CheckedChanged_1(object sender, EventArgs e)
        {
            // ValidateAsReprint may uncheck and disable the reprint box. The next line then
            // re-enables it, so the box ends up unchecked but editable.
            this.ValidateAsReprint();
            this.chkHandleResentDocumentAsReprint.Enabled = true;
            this.DoOperation();
        }

        private void ValidateAsReprint()
        {
            // When the reprint box is checked here, it is unchecked and disabled. The warning
            // appears only when _setting is false.
            if (this.chkHandleResentDocumentAsReprint.Checked)
            {
                if (!this._setting)
                {
                    Utility.ShowMessageBox("As opções 'Gerar integrações de status final para reenvios' e 'Tratar documento reenviado como reimpressão'  estão ativas e com isto a opção 'Tratar documento reenviado como reimpressão'  perde a sua validade", JalvaTec.Connector.Settings.Main.MessageEnum.Warning);
                }

                this.chkHandleResentDocumentAsReprint.Enabled = false;
                this.chkHandleResentDocumentAsReprint.Checked = false;
            }
        }

        private void btnSelectZplModel_Click(object sender, EventArgs e)
        {
            this.openFileDialog.Filter = @"Text Files (*.txt)|*.txt";
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Only the path is shown in the editor. The job keeps both the path (ZplFileName)
                // and the file's full text (ZplModel).
                this.zplModelTextEditor.Text = this.openFileDialog.FileName;

                this._job.ZplFileName = this.zplModelTextEditor.Text;
                this._job.ZplModel = File.ReadAllText(this.openFileDialog.FileName);
                this.DoOperation();
            }
        }

        private void btnClearZplModel_Click(object sender, EventArgs e)
        {
            this.zplModelTextEditor.Text = string.Empty;
            this._job.ZplModel = string.Empty;
            this._job.ZplFileName = string.Empty;
            this.DoOperation();
        }

        private void btnClearDefinitionLandscape_Click(object sender, EventArgs e)
        {
            this.txtDynDefinitionLandscape.Text = string.Empty;
            // The object and its id are cleared together, with 0 used as the "no definition" id.
            this._job.DynamicFieldLandscape = null;
            this._job.DynamicFieldLandscapeId = 0;
            this.DoOperation();
        }

        private void btnFindDefinitionLandscape_Click(object sender, EventArgs e)
        {
            DynamicFieldDefinitionSelectionDialog dialog = new DynamicFieldDefinitionSelectionDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Name, object and ID all come from the same selected definition, so the text box,
                // the reference and the id stay consistent.
                DynamicFields dinamycFieldDefinition = dialog.DynamicFieldDefinition;

                this.txtDynDefinitionLandscape.Text = dinamycFieldDefinition.Name;
                this._job.DynamicFieldLandscape = dinamycFieldDefinition;
                this._job.DynamicFieldLandscapeId = dinamycFieldDefinition.ID;
            }

            // This runs whether the dialog was confirmed or cancelled.
            this.DoOperation();
        }

        private void tabCtrlJob_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
