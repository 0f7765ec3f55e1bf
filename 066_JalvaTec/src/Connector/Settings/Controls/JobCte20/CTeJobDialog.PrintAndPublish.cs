/*
 * Provides the CT-e job dialog's actions for generating a remote print package, for publishing to
 * the Datacenter, and for reacting to option, certificate, logo and landscape form changes. Form
 * publishing works in three stages: FillFormsList and VerifyFormularyToAdd gather distinct file
 * paths from the job's CT-e formularies, ValidateActiveForms rejects the whole batch if any file
 * is missing, and then each file is uploaded. Config publishing first needs a Datacenter config
 * and a passing TestDatacenterConnection, then serializes the job's print parameters to XML. Every
 * handler reads or changes the shared _job, and most of them end by calling DoOperation.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using JalvaTec.eForms.Connector.Settings.Controls.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using Infragistics.Win.UltraWinTree;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.Connector.Settings.Controls.General.ExportFileFormat;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.Connector.Settings.DataServices.JobBuilder.V3.SettingFile.FormularyBuilder;
using JalvaTec.Connector.Settings.DataServices.JobBuilder.V3.SettingFile;
using JalvaTec.Connector.Settings.Controls.LinkOutput;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Services.Business.Cold;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.CTeFormulary;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.Connector.Settings.Controls.General.Certificates;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Connector.Settings.Controls.Logos;

#endregion

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    public partial class CTeJobDialog : Form
    {
        /// <summary>
        /// Shows the remote print dialog modally. Only a successful run refreshes the formulary
        /// documents, marks the package as generated and sets _confirmFormClosing, so a cancelled
        /// or failed run leaves the job unchanged.
        /// </summary>
        private void RunOldPrintServiceAction()
        {
            // The first argument depends on the input kind. A database input passes _job.JobKey,
            // and any other kind passes jobName, so in that case the job name is given twice.
            RemotePrintDialog f = new RemotePrintDialog(_job.InputConnection.kind 
                == (int)JalvaTec.eForms.VO.Connection.InputConnection.InputConnectionType.DataBaseInput ? _job.JobKey : this.Job.jobName, this.Job.jobName);
            f.ShowDialog();
            if (f != null && f.TaskSucessfulyCompleted)
            {
                // The formulary documents are updated first, and only then is the job flagged as
                // having a generated package.
                _service.UpdateFormulariesDocs(_job);
                ((TORRELIOEletronicJobVO)_job).RemotePrintPackageGenerated = true;
                _confirmFormClosing = true;
            }
        }

        /// <summary>
        /// Checks the job in a fixed order and stops at the first failure, showing its message. The
        /// order is: job name, input connection, job key for database inputs, a SEFAZ output
        /// connection with "Grupo" enabled, and a chosen CT-e formulary. It returns true only when
        /// every check passes.
        /// </summary>
        private bool ValidateBasicJobInfoToRemtoPrint()
        {
            if (string.IsNullOrWhiteSpace(_job.jobName))
            {
                MessageBox.Show("Antes de executar esta ação informe o nome para o job.");
                return false;
            }
            // A missing input connection goes to the else branch, so the JobKey check never reads
            // the kind of a null connection.
            if(_job.InputConnection != null)
            {
                if (_job.InputConnection.kind ==
                    (int)JalvaTec.eForms.VO.Connection.InputConnection.InputConnectionType.DataBaseInput &&
                    string.IsNullOrWhiteSpace(_job.JobKey))
                {
                    MessageBox.Show("Por favor, preencha o campo “chave do job” na aba “Conversão” antes de seguir.");
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Antes de executar esta ação selecione uma conexão de entrada");
                return false;
            }
            if (!JalvaTec.Connector.Settings.Util.Utility.LinkContainsSefazGroupConnection(this.Job.TORRELIOLinkComponent))
            {
                MessageBox.Show("Antes de executar esta ação adicione uma conexão de saída SEFAZ com a opção “Grupo” habilitada.");
                return false;
            }
            // An Id below 1 counts as no formulary chosen. For example, an Id of 0 fails here and
            // an Id of 1 passes.
            if (((TorrelioCteJobVO)_job).FormularyCTe.Id < 1)
            {
                MessageBox.Show("Antes de executar esta ação informe o formulário CTe");
                return false;
            }
            return true;
        }

        private void btnPublishForms_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a TorrelioCteJobVO adds paths here. Any other job type leaves the list
                // empty, so ValidateActiveForms rejects it before the upload loop runs.
                List<string> forms = new List<string>();

                if (_job is TorrelioCteJobVO)
                {
                    // Both the normal and the contingency formularies are collected. A path that
                    // both of them use is added only once.
                    FillFormsList(forms, ((TorrelioCteJobVO)_job).FormularyCTe);
                    FillFormsList(forms, ((TorrelioCteJobVO)_job).ContingencyFormularyCTe);
                }

                // Throws BusinessException when the list is empty or any file is missing. All
                // paths are checked before any upload, so one missing file stops the whole batch.
                ValidateActiveForms(forms);

                // A null JobKey is sent as an empty string.
                string jobKey = ((TorrelioJobVO)(_job as TorrelioCteJobVO)).JobKey ?? string.Empty;
                foreach (string path in forms)
                {
                    // Each file is read fully into memory. A failure partway through the loop
                    // leaves the earlier files already published, and the error is reported by the
                    // general handler below.
                    byte[] bFormu = File.ReadAllBytes(path);
                    // Uploads as PDF under the bare file name with its directory removed, tagged
                    // with the job key and the name of the current connector user.
                    _datacenterService.PublishDatacenterFile(
                        (ConfigDatabaseConnectionVO)JalvaTec.Services.Util.GeneralSettings.Instance.DatacenterConnectionConfig,
                        Path.GetFileName(path),
                        bFormu,
                        DatacenterFileType.PDF,
                        jobKey,
                        ConnectorMain.Instance.User.Name);
                }

                Utility.ShowInformation("Publicação de formulários finalizada com sucesso.");
            }
            catch (BusinessException ex)
            {
                // Validation failures appear as a warning and are not logged. Any other exception
                // is written to the event viewer and shown as an error.
                Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
            }
            catch (Exception ex)
            {
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                Utility.ShowError("Erro no processamento: " + ex.Message);
            }
        }

        private void btnPublishConfigs_Click(object sender, EventArgs e)
        {
            // Without Datacenter access data, the connection test and serialization are skipped
            // entirely.
            if(JalvaTec.Services.Util.GeneralSettings.Instance.DatacenterConnectionConfig == null)
            {
                Utility.ShowMessageBox("Não é possível processar esta operação pois não há dados de acesso à base do Datacenter cadastrados nas configurações gerais.\nRealize este cadastro e tente novamente.", MessageEnum.Warning);
                return;
            }

            // TestDatacenterConnection shows its own error messages, so a false result just ends
            // the handler quietly.
            if (TestDatacenterConnection())
            {
                try
                {
                	string xmlData = null;
                	CTeXmlDataParameters parameters = new CTeXmlDataParameters();
                	// Fills the parameters from the current CT-e job. VerifyNotPrintFormulary is
                	// then forced to true for the published configuration.
                	XMLDataUtil.FillConvertCTeXmlDataVO(parameters, ((TorrelioCteJobVO)_job));
                	parameters.VerifyNotPrintFormulary = true;
                	parameters.FormatFields.FormatFieldsCollection = parameters.FormatFields.FormatFieldsCollection;
                	xmlData = JalvaTec.eForms.Services.Util.XMLDataUtil.SerializeXmlData(parameters);
                	
                	// The serialized XML is uploaded as UTF-8 bytes.
                	byte[] bXmldata = System.Text.Encoding.UTF8.GetBytes(xmlData);
                	
                	// No file name is sent here, unlike form publishing; the content is marked as
                	// XMLConfigPrint and tagged with the job key and the user name.
                	_datacenterService.PublishDatacenterFile(
                		(ConfigDatabaseConnectionVO)Services.Util.GeneralSettings.Instance.DatacenterConnectionConfig,
                		null,
                		bXmldata,
                		DatacenterFileType.XMLConfigPrint,
                		((TorrelioJobVO)(_job as TorrelioCteJobVO)).JobKey ?? string.Empty,
                    	JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.User.Name);
                    
                    Utility.ShowInformation("Publicação de configurações finalizada com sucesso.");
                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
                catch (Exception ex)
                {
                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                    Utility.ShowError("Erro no processamento: " + ex.Message);
                }
            }

        }

        /// <summary>
        /// Returns true only if the connection test raises no exception and the TBPUBLISHING table
        /// exists. Any exception is shown as a connection failure and yields false instead of
        /// propagating.
        /// </summary>
        private bool TestDatacenterConnection()
        {
            try
            {
                _outputConnectionService.TestDatabaseConnection((ConfigDatabaseConnectionVO)Services.Util.GeneralSettings.Instance.DatacenterConnectionConfig);
                ((ConfigDatabaseConnectionVO)Services.Util.GeneralSettings.Instance.DatacenterConnectionConfig).TableName = "TBPUBLISHING";
                // TableName is set to TBPUBLISHING just before this check, so TableExists looks
                // for that table on the Datacenter config.
                if (!_coldService.TableExists((ConfigDatabaseConnectionVO)Services.Util.GeneralSettings.Instance.DatacenterConnectionConfig))
                {
                    MessageBox.Show("A tabela TBPUBLISHING não existe no banco de dados do Datacenter", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Falha de conexão base Datacenter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Throws BusinessException instead of returning a result, and btnPublishForms_Click
        /// catches it. Every missing path is collected before throwing, so one message lists them
        /// all.
        /// </summary>
        private void ValidateActiveForms(List<string> forms)
        {
            if (forms == null || forms.Count == 0)
            {
                throw new BusinessException("Não foram encontrados formulários configurados");
            }

            List<string> invalidForms = new List<string>();
            foreach (string form in forms)
            {
                if (!File.Exists(form))
                {
                    invalidForms.Add(form);
                }
            }

            if (invalidForms.Count > 0)
            {
                // The header is singular for exactly one missing file and plural otherwise. For
                // example, two missing files give the plural header followed by each path on its
                // own line.
                string msg = invalidForms.Count == 1 ? "Não é possível processar a publicação, pois não foi encontrado o seguinte arquivo:" : "Não é possível processar a publicação, pois não foram encontrados os seguintes arquivos:";
                foreach (string form in invalidForms)
                {
                    msg += Environment.NewLine + form;
                }
                throw new BusinessException(msg);
            }
        }

        /// <summary>
        /// A null formulary adds nothing. Otherwise the first-page and second-page file names are
        /// read in a fixed order from every modal and its burden and vehicle variants, so the
        /// upload order follows this sequence.
        /// </summary>
        private void FillFormsList(List<string> forms, FormularyCTe fc)
        {
            if (fc != null)
            {
                VerifyFormularyToAdd(forms, fc.SupplementedModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.SupplementedModal.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.PlaneRoadModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.PlaneRoadModal.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.PlaneRoadModal.DangerousBurden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.PlaneRoadModal.DangerousBurden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RailRoadModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RailRoadModal.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.ClosedBurden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.ClosedBurden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.DangerousBurden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.DangerousBurden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FractionedBurden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FractionedBurden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FractionedDangerousBurden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FractionedDangerousBurden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.NewVehiclesClosed.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.NewVehiclesClosed.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.NewVehiclesFractioned.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.NewVehiclesFractioned.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal300.Burden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal300.Burden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal300.NewVehicles.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal300.NewVehicles.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.WaySewerModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.WaySewerModal.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.WayWaterModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.WayWaterModal.FileNameSecondPage);
            }
        }

        /// <summary>
        /// Skips null or empty names and any name already in the list. The comparison is exact and
        /// case-sensitive, so two paths that differ only in letter case are both kept.
        /// </summary>
        private void VerifyFormularyToAdd(List<string> forms, string formToAdd)
        {
            if (!string.IsNullOrEmpty(formToAdd) && !forms.Contains(formToAdd))
            {
                forms.Add(formToAdd);
            }
        }

        /// <summary>
        /// Text typed into the combo that matches no known export file format name resets Value to
        /// 0. For example, "abc" with no format named "abc" resets it, while blank text is left
        /// alone. DoOperation runs in both cases.
        /// </summary>
        private void cmbNomenclature_Leave(object sender, EventArgs e)
        {
            string value = (cmbNomenclature.Text == null) ? string.Empty : cmbNomenclature.Text;
            if (!_exportFileFormatList.Select(x => x.Name).ToList().Contains(value) && !string.IsNullOrWhiteSpace(value))
            {
                cmbNomenclature.Value = 0;
            }
            DoOperation();
        }

        private void tabCtrlJob_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {

        }

        /// <summary>
        /// The certificate name and _certificate change only when the dialog returns OK.
        /// </summary>
        private void btnSelecJobCertificate_Click(object sender, EventArgs e)
        {
            var csd = new CertificatesSelectDialog();
            if(csd.ShowDialog() == DialogResult.OK)
            {
                txtCertificateName.Text = csd.Certificate.Nome;
                _certificate = csd.Certificate;
                DoOperation();
            }
        }

        /// <summary>
        /// On OK, the selected logo is stored directly on _job and its name is shown. Cancelling
        /// changes nothing and skips DoOperation.
        /// </summary>
        private void btnSelectLogo_Click(object sender, EventArgs e)
        {
            var lsd = new LogoSelectDialog();
            if (lsd.ShowDialog() == DialogResult.OK)
            {
                this.txtLogoName.Text = lsd.Logo.Name;
                _job.Logo = lsd.Logo;
                DoOperation();
            }
        }

        /// <summary>
        /// Clears both the displayed name and the job's logo.
        /// </summary>
        private void btnClearLogo_Click(object sender, EventArgs e)
        {
            this.txtLogoName.Text = string.Empty;
            _job.Logo = null;
            DoOperation();
        }

        /// <summary>
        /// Runs on every change of the integration checkbox, checked or unchecked.
        /// ValidateAsReprint may uncheck and disable the reprint checkbox, and the next line
        /// enables it again, so the reprint option ends up unchecked but still enabled.
        /// </summary>
        private void chkHandleResentDocumentAsIntegration_CheckedChanged_1(object sender, EventArgs e)
        {
            ValidateAsReprint();
            chkHandleResentDocumentAsReprint.Enabled = true;
            DoOperation();
        }

        /// <summary>
        /// Acts only when the reprint option is checked. The warning is suppressed while _setting
        /// is true; the option is disabled and unchecked either way.
        /// </summary>
        private void ValidateAsReprint()
        {
            if (chkHandleResentDocumentAsReprint.Checked)
            {
                if (!_setting)
                    Utility.ShowMessageBox("As opções 'Gerar integrações de status final para reenvios' e 'Tratar documento reenviado como reimpressão'  estão ativas e com isto a opção 'Tratar documento reenviado como reimpressão'  perde a sua validade", MessageEnum.Warning);
                chkHandleResentDocumentAsReprint.Enabled = false;
                chkHandleResentDocumentAsReprint.Checked = false;
            }
        }
        

        /// <summary>
        /// The dialog starts with a new, empty FormularyCTe. On OK, its settings name is shown and
        /// it becomes the job's landscape formulary. DoOperation runs even when the dialog is
        /// cancelled.
        /// </summary>
        private void btnCTeFormLandscape_Click(object sender, EventArgs e)
        {
            var csd = new SelectCTeFormularyDialog();
            csd.FormularyCTe = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyCTe();

            if (csd.ShowDialog(this) == DialogResult.OK)
            {
                txtFormularyCTeLandscape.Text = csd.FormularyCTe.Config.SettingsName;
                (_job as TorrelioCteJobVO).FormularyCTeLandscape = csd.FormularyCTe;
            }

            this.DoOperation();
        }

        /// <summary>
        /// Same flow as the landscape button above, but for the contingency landscape formulary and
        /// its text box.
        /// </summary>
        private void btnCTeFormContingencyLandscape_Click(object sender, EventArgs e)
        {
            var csd = new SelectCTeFormularyDialog();
            csd.FormularyCTe = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyCTe();

            if (csd.ShowDialog(this) == DialogResult.OK)
            {
                txtContingencyFormularyCTeLandscape.Text = csd.FormularyCTe.Config.SettingsName;
                (_job as TorrelioCteJobVO).ContingencyFormularyCTeLandscape = csd.FormularyCTe;
            }

            this.DoOperation();
        }

        /// <summary>
        /// Components are released only on an explicit dispose. Base disposal runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
