/*
 * Loads a TorrelioEntryCTeJobVO into the job dialog's controls and recomputes control states and
 * validation whenever DoOperation runs. The Job setter fills the controls from the job while the
 * shared setting flag is true, so any DoOperation call made during the load returns at once. At
 * the end it clears the flag and runs DoOperation a single time. DoOperation enables or disables
 * dependent controls, calls FillJobVO, updates the output-connection buttons and the CTe panels,
 * and enables Save only when Validation succeeds. Validation runs the local checks and then the
 * service check, and shows either the first BusinessException message or a ready-to-save message.
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.eForms.Core.Job.Entry.CTe.Power;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.EmailsAlerts;
using JalvaTec.eForms.Core.Battery;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.License.VO;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.Empresa;
using JalvaTec.Services.Business.EntryExecutor;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Core.Protocol;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Services.Util.Exceptions;
using JalvaTec.Services.Versioning;
using JalvaTec.Services.Versioning.Core;
using JalvaTec.Services.Versioning.Job;
using JalvaTec.Services.Versioning.Releases;
using JalvaTec.Services.VO.Config;
using JalvaTec.Services.VO.License;
using JalvaTec.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Windows.Forms;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.WindowsClient.Controls.Job.Entry.PowerBI;
using DFeConsultKindEnum = JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe
{
    public partial class TORRELIOEntryCTeJobDialog : Form
    {
        #region Properties
        public TorrelioEntryCTeJobVO Job
        {
            get => _job;
            set
            {
                // Raising setting first makes every DoOperation call triggered while controls are
                // assigned below return immediately; it is lowered just before the single
                // DoOperation call at the end of the setter.
                setting = true;
                _job = value;
                // A new List is built from the job's CNPJ list, so later additions or removals on
                // _job.XMLConfig.CnpjList do not change this snapshot. A null CnpjList makes the
                // List constructor throw.
                _oldDfeCnpjList = new List<string>(_job.XMLConfig.CnpjList);
                // An id of -1 is shown as an empty box, while any other id is shown as its number.
                txtId.Value = _job.id == -1 ? string.Empty : _job.id.ToString();
                txtName.Value = _job.jobName;

                if (_job.ExportFileFormat != null)
                {
                    // The list check uses the format's Name but the value assigned is its Id. A
                    // format whose name is not listed leaves the combo unchanged.
                    if (cmbNomenclature.IsItemInList(_job.ExportFileFormat.Name))
                    {
                        cmbNomenclature.Value = _job.ExportFileFormat.Id;
                    }
                }

                X509Certificate2 certificate = null;

                // Any exception from the certificate lookup is swallowed and leaves certificate
                // null. That null then takes the else branch below.
                try
                {
                    if (!string.IsNullOrEmpty(_job.CertName))
                    {
                        certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(_job.CertName, false);
                    }
                }
                catch (Exception) { }


                if (certificate != null)
                {
                    // Only the CNPJ and the original name are taken from the found certificate
                    // into _certificate, and that name is what the text box shows.
                    _certificate = new CertificadoSdk
                    {
                        Cnpj = SecurityHelper.GetCnpjCertificate(certificate),
                        Nome = SecurityHelper.GetCertificateOriginalName(certificate)
                    };

                    txtCertificateName.Text = _certificate.Nome;
                }
                else
                {
                    // When the stored name cannot be resolved, or the lookup failed, the job's
                    // CertName is cleared, so the job keeps no certificate reference.
                    _job.CertName = null;
                }

                cmbAmbientKind.Value = _job.XMLConfig.AmbientKind;

                if (_job.Logo != null)
                {
                    txtLogoName.Text = _job.Logo.Name;
                }

                txtXObsPrintBreaker.Value = _job.XMLConfig.InfCteComplxObsPrintBreaker;
                txtXobsPrintBreakerLandscape.Value = _job.XMLConfig.InfCteComplxObsPrintBreakerLandscape;

                // With no input connection the source is an email account. An exclusive account id
                // above 0 wins over a shared one, and with neither the text is emptied and
                // _currentConnectionId stays 0.
                if (_job.InputConnection == null)
                {
                    _currentConnectionId = 0;
                    if (_job.XMLConfig.EmailAccount > 0)
                    {
                        emailExclusive = _emailService.FindEmailAccountById(_job.XMLConfig.EmailAccount);
                        txtInputConn.Value = emailExclusive.Email;
                        rbEmailExclusive.Checked = true;
                    }
                    else if (_job.XMLConfig.SharedEmailAccountId > 0)
                    {
                        emailShared = _emailService.FindEmailAccountById(_job.XMLConfig.SharedEmailAccountId);
                        txtInputConn.Value = emailShared.Email;
                        rbEmailShared.Checked = true;
                    }
                    else
                    {
                        txtInputConn.Value = string.Empty;
                    }
                }
                else if (_job.InputConnection.kind == 2)
                {
                    rbFile.Checked = false;
                    rbDatabase.Checked = true;
                    _currentConnectionId = _job.InputConnection.id;
                    txtInputConn.Value = _job.InputConnection.name;
                }
                else
                {
                    _currentConnectionId = _job.InputConnection.id;
                    txtInputConn.Value = _job.InputConnection.name;
                }

                // A missing ERP-files connection gives an empty text here and an id of 0 on the
                // next line.
                txtInputEventsConn.Value = _job.InputConnectionToERPFiles == null ? string.Empty : _job.InputConnectionToERPFiles.name;

                _currentEventConnectionId = _job.InputConnectionToERPFiles == null ? 0 : _job.InputConnectionToERPFiles.id;

                txtSVCRSCTeConnection.Value = _job.SVCRSConnection == null ? string.Empty : _job.SVCRSConnection.name;
                txtSVCSPCTeConnection.Value = _job.SVCSPConnection == null ? string.Empty : _job.SVCSPConnection.name;

                if (_job.FileIntegration != null)
                {
                    txtDll.Text = _job.FileIntegration;
                }

                // When the DLL box is empty, the integration picker is disabled. Otherwise its
                // enabled state is left as it was.
                if (string.IsNullOrEmpty(txtDll.Text))
                {
                    txtIntegration.Enabled = false;
                    btnFindIntegration.Enabled = false;
                }

                if (_job.Integration != null)
                {
                    txtIntegration.Text = _job.Integration.Name;
                }

                txtConfirmationErpDirectory.Text = _job.XMLConfig.ConfirmationERPDirectory;
                chkSendImmediatelyToErp.Checked = _job.XMLConfig.SendImmediatelyToERP;
                chkSendImmediatelyToCold.Checked = _job.XMLConfig.SendImmediatelyToCold;
                chkGenerateErrorIntegration.Checked = _job.UseErrorIntegration;
                chkNoteConfirmationERP.Checked = _job.XMLConfig.SendConfirmationToColdByERP;
                chkReplaceSemicolon.Checked = _job.XMLConfig.ReplaceSemicolon;
                chkProcessEvents.Checked = this.Job.ProcessEvents;
                chkValidateDocuments.Checked = _job.XMLConfig.ValidateReceivedDocuments;
                chkIntegrateEventCanc.Checked = _job.XMLConfig.IntegrateCancelEventAsProcCanc;
                chkIntegrateProcEvt.Checked = _job.XMLConfig.IntegrateProcEvt;
                chkDontIntegrateVTotTrib.Checked = _job.XMLConfig.DontIntegrateVTotTrib;
                chkIgnoreCstat217.Checked = _job.XMLConfig.IgnoreCstat217;
                chkIgnoreDigestValueValidation.Checked = _job.XMLConfig.IgnoreDigestValueValidation;
                chkDontValidateDocumentOnSefaz.Checked = _job.XMLConfig.DontValidateDocumentOnSefaz;
                chkValidateContent.Checked = _job.XMLConfig.ValidateContent;
                chkDontInsertColdTransferDocuments.Checked = _job.XMLConfig.DontInsertColdTransferDocuments;
                chkDontIntegrateTransferDocuments.Checked = _job.XMLConfig.DontIntegrateTransferDocuments;
                chxBlockDocumentsDuplicate.Checked = Job.XMLConfig.BlockDocumentsDuplicate;
                chkUtilizeManualDfe.Checked = _job.UtilizeManualDfe;
                chkAnaliseDeDados.Checked = Job.XMLConfig.TORRELIOSpaceDataAnalysis;
                chkProcCTeDistDFeLayout.Checked = _job.XMLConfig.ProcCTeDistDFeLayout;

                _coldConnectionlist = GetColdConnections();

                // The tree is filled only when cold connections exist. The CTe formulary name is
                // shown only when a CTE entry exists and the job's formulary has an Id above 0.
                if (_coldConnectionlist.Count > 0)
                {
                    LoadNodeSubTree(_coldConnectionlist);

                    if (_coldConnectionlist.ContainsKey(CTE) && _job.FormularyCTe != null && _job.FormularyCTe.Id > 0)
                    {
                        txtFormularyCTe.Text = _job.FormularyCTe.Config.SettingsName;
                    }
                }

                txtCertificatesDests.Text = _job.CertificatesAlertsEmails;

                // The CNPJ, blocked-CNPJ and event controls receive the same job instance that
                // this dialog edits.
                _cnpjControl.SetJob(_job);
                _cnpjBlockedControl.SetJob(_job);
                _eventControl.SetJob(_job);

                // An events notification account id above 0 shows that account's address and
                // enables eventPanel. Otherwise eventPanel's enabled state is not changed here.
                if (Job.XMLConfig.EventsNotificationsEmailAccountId > 0)
                {
                    txtEmailRemetente.Text = _emailService.FindEmailAccountById(Job.XMLConfig.EventsNotificationsEmailAccountId).Email;
                    eventPanel.Enabled = true;
                }

                txtJobKey.Text = _job.JobKey;
                txtJobKeyEntry.Text = _job.JobKeyEntry;
                chkIgnoreAccessKeyChanges.Checked = _job.IgnoreAccessKeyChanges;
                chkDFeConsultNotReceivedDocuments.Checked = _job.DFeConsultNotReceivedDocuments;
                chkDontIntegrateEventsCstats.Checked = _job.DontIntegrateEventsCstats;
                chkProcessForbiddenDocuments.Checked = _job.XMLConfig.ProcessForbiddenDocuments;

                // The central formulary control is loaded only in a central ambient, matching the
                // branch Validation takes.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    _centralFormularyControl.Set(_job.XMLConfig);
                }

                dtEncodeType.Rows.Clear();
                // The first row is all nulls, so the encoding combo can show no selection. That
                // row pairs with JobEncodeType.None, which sets the value to null below.
                dtEncodeType.Rows.Add(new object[2]);
                dtEncodeType.Rows.Add(new object[] { "1", "UTF-8" });
                dtEncodeType.Rows.Add(new object[] { "2", "Default" });
                dtEncodeType.Rows.Add(new object[] { "3", "Unicode" });

                dtEncodeCompactType.Rows.Clear();
                // The compressed-encoding list has no blank row and only ids 3 and 1.
                dtEncodeCompactType.Rows.Add(new object[] { "3", "Unicode" });
                dtEncodeCompactType.Rows.Add(new object[] { "1", "UTF-8" });

                chkUseADe.Checked = _job.XMLConfig.UseADe;
                chkIntegrateADeRejections.Checked = _job.XMLConfig.IntegrateADeReject;
                txtADeToken.Text = _job.XMLConfig.ADeToken;

                // Enum values map to the row ids added above: UTF8 to 1, Default to 2 and Unicode
                // to 3.
                switch (_job.EncodeType)
                {
                    case JobEncodeType.None:
                        cmbEncodeType.Value = null;
                        break;
                    case JobEncodeType.UTF8:
                        cmbEncodeType.Value = 1;
                        break;
                    case JobEncodeType.Default:
                        cmbEncodeType.Value = 2;
                        break;
                    case JobEncodeType.Unicode:
                        cmbEncodeType.Value = 3;
                        break;
                }

                // Only UTF8 and Unicode are mapped for compression, so any other value leaves
                // cmbEncodeCompactType as it was.
                switch (_job.EncodeCompressType)
                {
                    case JobEncodeType.UTF8:
                        cmbEncodeCompactType.Value = 1;
                        break;
                    case JobEncodeType.Unicode:
                        cmbEncodeCompactType.Value = 3;
                        break;
                }

                // FirstNSU and ConsultByAuthDate both check rdbFirstNSU; LastNSU checks rdbLastNSU.
                switch (_job.DFeConsultKind)
                {
                    case DFeConsultKindEnum.FirstNSU:
                        rdbFirstNSU.Checked = true;
                        break;
                    case DFeConsultKindEnum.LastNSU:
                        rdbLastNSU.Checked = true;
                        break;
                    case DFeConsultKindEnum.ConsultByAuthDate:
                        rdbFirstNSU.Checked = true;
                        break;
                }

                // The stored date is clamped into the picker's MinDate..MaxDate range. A date
                // later than MaxDate shows MaxDate, one earlier than MinDate shows MinDate, and
                // only an in-range date is shown unchanged.
                if (_job.AuthDateDFeConsult > dateAuth.MaxDate)
                {
                    dateAuth.Value = dateAuth.MaxDate;
                }
                else if (_job.AuthDateDFeConsult < dateAuth.MinDate)
                {
                    dateAuth.Value = dateAuth.MinDate;
                }
                else
                {
                    dateAuth.Value = _job.AuthDateDFeConsult;
                }

                // When a DFe output id above 0 is set, the connection is looked up and stored on
                // the job's CTeDfeConnection, and its name is shown.
                if (_job.XMLConfig.CTeConnectionDFeID > 0)
                {
                    _job.CTeDfeConnection = _outputConnectionService.FindCteByCode(Convert.ToInt32(_job.XMLConfig.CTeConnectionDFeID));
                    txtDFeOutput.Text = _job.CTeDfeConnection.name;
                }

                // Both B2B lookups run even when the ids are unset. A null result is shown as an
                // empty text.
                var b2bEmailAccountVo = _emailService.FindEmailAccountById(_job.B2BEmailAccountId);
                var b2BBodySubjectVo = _emailService.FindBodySubjectById(_job.B2BBodySubjectId);
                txtB2BEmail.Text = b2bEmailAccountVo != null ? b2bEmailAccountVo.Email : string.Empty;
                txtB2BBodySubject.Text = b2BBodySubjectVo != null ? b2BBodySubjectVo.Name : string.Empty;

                if (_job.PowerBIConfig != null)
                {
                    txtClientId.Text = _job.PowerBIConfig.ClientId;
                    txtClientSecret.Text = _job.PowerBIConfig.ClientSecret;
                }

                // Clearing the flag before DoOperation is required, because DoOperation returns at
                // once while setting is true.
                setting = false;

                DoOperation();
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// An id 0 row with an empty name is added first so the combo can show no format, followed
        /// by one row per export file format. Rows are appended, so earlier rows in dtNomenclature
        /// are kept.
        /// </summary>
        private void GetNomenclatureConfig()
        {
            dtNomenclature.Rows.Add(0, string.Empty);

            _exportFileFormatList = _exportFileFormatService.GetAll();

            foreach (var exportFileFormat in _exportFileFormatList)
            {
                dtNomenclature.Rows.Add(exportFileFormat.Id, exportFileFormat.Name);
            }
        }

        /// <summary>
        /// A null dictionary adds nothing, and null entries are skipped. Each node's key is the
        /// connection id followed by its runtime type name, for example id 5 gives "5" plus that
        /// full type name. DataKey keeps the dictionary key, such as CTE. Existing nodes are not
        /// cleared.
        /// </summary>
        private void LoadNodeSubTree(Dictionary<string, ColdConnectionVO> coldConnections)
        {
            if (coldConnections != null)
            {
                foreach (var key in coldConnections.Keys)
                {
                    if (coldConnections[key] != null)
                    {
                        var node = new UltraTreeNode(coldConnections[key].id + coldConnections[key].GetType().ToString(), coldConnections[key].name);
                        node.DataKey = key;
                        treeOutputConn.Nodes.Add(node);
                    }
                }
            }
        }

        public void DoOperation()
        {
            // This guard stops re-entry, both during the Job setter and while this method changes
            // control states below.
            if (setting)
            {
                return;
            }

            setting = true;

            // The note-confirmation box is disabled and unchecked only when both immediate sends
            // are checked. For example, ERP checked and Cold unchecked keeps it enabled.
            // grpErpReturn is enabled only when the box is both enabled and checked.
            bool enableNoteConfirmationERP = !(chkSendImmediatelyToErp.Checked && chkSendImmediatelyToCold.Checked);
            chkNoteConfirmationERP.Enabled = enableNoteConfirmationERP;

            if (!chkNoteConfirmationERP.Enabled)
            {
                chkNoteConfirmationERP.Checked = false;
            }

            grpErpReturn.Enabled = chkNoteConfirmationERP.Checked && chkNoteConfirmationERP.Enabled;

            // While the consult option is checked, the download group is enabled and the checkbox
            // stays enabled. When it is unchecked, the checkbox is enabled only if no entry in the
            // job's CNPJ list is 8 characters long. For example, {"12345678", "12345678000199"}
            // disables it, and an empty list enables it.
            if (chkDFeConsultNotReceivedDocuments.Checked)
            {
                gboxDownloadDFe.Enabled = true;
            }
            else
            {
                bool isCNPJ = true;

                foreach (string cnpj in _job.XMLConfig.CnpjList)
                {
                    if (cnpj.Length == 8)
                    {
                        isCNPJ = false;
                        break;
                    }
                }

                chkDFeConsultNotReceivedDocuments.Enabled = isCNPJ;
                gboxDownloadDFe.Enabled = false;
            }

            // The authorization date can be edited only while rdbAuthDate is selected.
            dateAuth.Enabled = rdbAuthDate.Checked;

            if (chkUseADe.Checked)
            {
                chkIntegrateADeRejections.Enabled = true;
                txtADeToken.Enabled = true;
            }
            else
            {
                // Turning ADe off clears the rejections flag and the token text before disabling
                // them, so turning it back on does not bring the old values back.
                chkIntegrateADeRejections.Checked = false;
                txtADeToken.Text = string.Empty;
                chkIntegrateADeRejections.Enabled = false;
                txtADeToken.Enabled = false;
            }

            // The flag is lowered before FillJobVO and the remaining steps run.
            setting = false;

            FillJobVO();

            // With one or two tree nodes selected, Add stays enabled, and more than two disables
            // it. Edit and Remove need at least one selected node.
            if (treeOutputConn.SelectedNodes.Count > 0)
            {
                btnAddOutput.Enabled = treeOutputConn.SelectedNodes.Count <= 2;
                editButton.Enabled = true;
                removeButton.Enabled = true;
            }
            else
            {
                btnAddOutput.Enabled = true;
                editButton.Enabled = false;
                removeButton.Enabled = false;
            }

            // These steps run after FillJobVO. VerifyColdConnections reads
            // _job.XMLConfig.CTeColdConnectionID, and Validation sets whether Save is enabled.
            createAlertCheckBoxDisabled();
            VerifyColdConnections();
            btnSave.Enabled = Validation();
        }

        private void createAlertCheckBoxDisabled()
        {
            // The alert label is visible exactly when the consult checkbox is disabled, which
            // DoOperation decides from the CNPJ list lengths.
            if (chkDFeConsultNotReceivedDocuments.Enabled)
            {
                labelAlertConsultDocuments.Visible = false;

                return;
            }

            labelAlertConsultDocuments.Visible = true;
        }

        /// <summary>
        /// Returns the id of the first executor whose Torrelio entry job list holds jobId, or -1
        /// when none does. This calls the service once per executor.
        /// </summary>
        private int FindExecutorByJobId(int jobId)
        {
            var lst = _entryExecService.GetEntryExecutors();
            foreach (var it in lst)
            {
                var dt = _entryExecService.GetTorrelioEntryJobIdList(it.id);
                foreach (var id in dt)
                {
                    if (jobId == id)
                    {
                        return it.id;
                    }
                }
            }
            // -1 is also the result when there are no executors at all.
            return -1;
        }

        private void VerifyColdConnections()
        {
            // The CTe formulary and logo panels are enabled in a central ambient or when a CTe
            // cold connection id above 0 is set, and disabled otherwise.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                formPanelCTe.Enabled = true;
                logoPanelCTe.Enabled = true;

                return;
            }

            if (_job.XMLConfig.CTeColdConnectionID > 0)
            {
                formPanelCTe.Enabled = true;
                logoPanelCTe.Enabled = true;

                return;
            }

            formPanelCTe.Enabled = false;
            logoPanelCTe.Enabled = false;
        }

        private bool Validation()
        {
            try
            {
                // The checks run in this order, and the first BusinessException stops the rest,
                // shows its message and returns false. Other exception types are not caught here.
                // Because DoOperation calls this method, every DoOperation shows either an error
                // or the ready message.
                ValidateDestEmail();

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // In a central ambient, the job's XMLConfig is replaced with the control's
                    // result before the control validates, so the later service check sees that
                    // configuration.
                    _job.XMLConfig = _centralFormularyControl.Get(_job.XMLConfig);
                    _centralFormularyControl.Validation();
                }
                else
                {
                    ValidateFormData();
                }

                _service.CheckTorrelioEntryCTeJob(_job);

                ConnectorMain.Instance.ShowMessage("O Job já pode ser gravado", MessageEnum.Information);

                return true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return false;
            }
        }

        private void ValidateFormData()
        {
            // An empty formulary box is first refilled from the job's formulary settings name.
            if (_job.FormularyCTe != null && string.IsNullOrEmpty(txtFormularyCTe.Text))
            {
                txtFormularyCTe.Text = _job.FormularyCTe.Config.SettingsName;
            }

            // Outside a central ambient, a CTe cold connection id of exactly 0 drops the formulary
            // from both the job and the box.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient &&
                _job.XMLConfig.CTeColdConnectionID == 0 && !string.IsNullOrEmpty(txtFormularyCTe.Text))
            {
                _job.FormularyCTe = null;
                txtFormularyCTe.Text = string.Empty;
            }
        }

        private void ValidateDestEmail()
        {
            // The certificate email configuration is checked only when the recipients text has
            // non-whitespace content. Empty or blank text skips the check.
            if (!string.IsNullOrWhiteSpace(txtCertificatesDests.Text))
            {
                var configCertificatesVo = _configService.GetConfig<ConfigCertificatesVO>(ParametersType.ParametersCertificates);
                _configService.CheckEmailConfigCertificates(configCertificatesVo);
            }
        }
        #endregion
    }
}
