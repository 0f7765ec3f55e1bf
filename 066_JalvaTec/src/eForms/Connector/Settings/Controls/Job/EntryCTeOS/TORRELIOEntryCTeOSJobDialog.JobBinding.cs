/*
 * Binds a TorrelioEntryCTeOSJobVO to the dialog's controls in both directions. Assigning Job fills
 * the controls while the setting flag is raised, then calls DoOperation once. DoOperation also
 * runs on control edits, tree selection and added outputs. It copies the controls back into the
 * same _job through FillJobVO, updates the output buttons and CT-e panels, and enables Save only
 * when Validation passes. The methods share _job, setting, _coldConnectionlist, the selected email
 * accounts and the _confirmFormClosing flag, so the load-then-refresh order in the setter matters.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Mapper;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.DfeConsult;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.ConnectionAll;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Email;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Job.ThreadJob;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.Security;
using JalvaTec.Services;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS
{
    public partial class TORRELIOEntryCTeOSJobDialog : Form
    {
        public TorrelioEntryCTeOSJobVO Job
        {
            get => _job;
            set
            {
                // Raising setting makes DoOperation return at once and keeps ValueChangedControl
                // from marking the dialog dirty while controls are filled here. It is cleared only
                // at the end of this setter.
                setting = true;
                _job = value;
                // These three flags are forced to true on every assignment, whatever the stored
                // job held.
                _job.ProcessEvents = true;
                _job.XMLConfig.SendImmediatelyToCold = true;
                _job.XMLConfig.SendImmediatelyToERP = true;
                // Keeps the certificate name and a separate copy of the CNPJ list as they were
                // before editing. The new List means later changes to the job's list do not alter
                // this snapshot.
                _oldCertiticate = _job.CertName;
                _oldDfeCnpjList = new List<string>(_job.XMLConfig.CnpjList);

                // An id of -1 is shown as an empty field; any other id is shown as its number.
                txtId.Value = (_job.id == -1) ? string.Empty : _job.id.ToString();
                txtName.Value = _job.jobName;

                // The format is selected by Id, but only when its Name is among the combo items
                // loaded by GetNomenclatureConfig.
                if (_job.ExportFileFormat is not null && cmbNomenclature.IsItemInList(_job.ExportFileFormat.Name))
                    cmbNomenclature.Value = _job.ExportFileFormat.Id;

                X509Certificate2 certificate = null;
                // Any lookup failure is swallowed and leaves certificate null. The else branch
                // below then clears CertName, so a certificate that cannot be found is dropped
                // from the job.
                try
                {
                    if (!String.IsNullOrEmpty(_job.CertName))
                        certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(_job.CertName, false);
                }
                catch (Exception) { }

                if (certificate is not null)
                {
                    // Only the CNPJ and original name are kept. FillJobVO later writes this Cnpj
                    // back as the job's CertName.
                    _certificate = new CertificadoSdk
                    {
                        Cnpj = certificate.GetCnpjCertificate(),
                        Nome = certificate.GetCertificateOriginalName()
                    };
                    txtCertificateName.Text = _certificate.Nome;
                }
                else
                    _job.CertName = null;

                if (_job.Logo is not null)
                {
                    txtLogoName.Text = _job.Logo.Name;
                }

                // The checkbox caption depends on the central ambient, but the same IgnoreCstat217
                // setting is bound in both cases.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    chkIgnoreCstat217.Text = "Ignorar cStat 731 (Consulta a uma Chave de Acesso muito antiga)";
                else
                    chkIgnoreCstat217.Text = "Ignorar cStat 217/731 (Documento não consta na base de dados da Sefaz)";

                cmbAmbientKind.Value = _job.XMLConfig.AmbientKind;

                #region Input Connection
                // Without an input connection the job reads from an email account. A positive
                // exclusive account id wins over a positive shared id. The found account is kept
                // in emailExclusive or emailShared for FillJobVO to read back.
                if (_job.InputConnection is null)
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
                        txtInputConn.Value = string.Empty;
                }
                else if (_job.InputConnection.kind == (int)JalvaTec.eForms.VO.Connection.InputConnection.InputConnectionType.DataBaseInput)
                {
                    // A database input connection switches the radio selection from file to
                    // database. Both remaining branches store the connection id and show its name.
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
                #endregion Input Connection

                #region Input Connection to ERP Events
                // A missing ERP events connection shows an empty name and id 0.
                txtInputEventsConn.Value = (_job.InputConnectionToERPFiles == null) ? String.Empty : ((ConnectionVO)_job.InputConnectionToERPFiles).name;
                _currentEventConnectionId = (_job.InputConnectionToERPFiles == null) ? 0 : ((ConnectionVO)_job.InputConnectionToERPFiles).id;
                #endregion Input Connection to ERP Events

                txtSVCRSCTeConnection.Value = _job.SVCRSConnection is null ? string.Empty : ((JalvaTec.eForms.VO.Connection.ConnectionVO)_job.SVCRSConnection).name;
                txtSVCSPCTeConnection.Value = _job.SVCSPConnection is null ? string.Empty : ((JalvaTec.eForms.VO.Connection.ConnectionVO)_job.SVCSPConnection).name;

                #region Integration
                // Without an integration DLL, the integration field and its search button are
                // disabled.
                if (_job.FileIntegration != null)
                    txtDll.Text = _job.FileIntegration;
                if (string.IsNullOrEmpty(txtDll.Text))
                {
                    txtIntegration.Enabled = false;
                    btnFindIntegration.Enabled = false;
                }
                if (_job.Integration != null)
                    txtIntegration.Text = _job.Integration.Name;

                chkGenerateErrorIntegration.Checked = _job.UseErrorIntegration;
                chkReplaceSemicolon.Checked = _job.XMLConfig.ReplaceSemicolon;
                #region XMLConfig
                chkIgnoreCstat217.Checked = _job.XMLConfig.IgnoreCstat217;
                chkIgnoreDigestValueValidation.Checked = _job.XMLConfig.IgnoreDigestValueValidation;
                chkDontValidateDocumentOnSefaz.Checked = _job.XMLConfig.DontValidateDocumentOnSefaz;
                chkValidateContent.Checked = _job.XMLConfig.ValidateContent;
                chxBlockDocumentsDuplicate.Checked = _job.XMLConfig.BlockDocumentsDuplicate;
                #endregion

                chkDFeConsultNotReceivedDocuments.Checked = _job.DFeConsultNotReceivedDocuments;

                chkProcessForbiddenDocuments.Checked = _job.XMLConfig.ProcessForbiddenDocuments;
                
                chkUtilizeManualDfe.Checked = _job.UtilizeManualDfe;
                chkValidateDocuments.Checked = _job.XMLConfig.ValidateReceivedDocuments;

                // Config para aceitar cteOSdistDFe
                chkProcCTeOSDistDFeLayout.Checked = _job.XMLConfig.ProcCTeOSDistDFeLayout;
                #endregion

                // The cold connections are keyed by kind. The CT-e OS formulary name is shown only
                // when a CTEOS entry exists and the formulary has a positive Id.
                _coldConnectionlist = GetColdConnections();

                if (_coldConnectionlist.Count > 0)
                {
                    LoadNodeSubTree(_coldConnectionlist);


                    if (_coldConnectionlist.ContainsKey(CTEOS))
                    {
                        if (_job.FormularyCTeOS is not null && _job.FormularyCTeOS.Id > 0)
                            txtFormularyCTe.Text = _job.FormularyCTeOS.Config.SettingsName;
                    }
                }

                // Both CNPJ controls receive the same job instance, so their edits land on _job
                // directly.
                _cnpjControl.SetJob(_job);
                _cnpjBlockedControl.SetJob(_job);

                txtJobKey.Text = _job.JobKey;
                txtJobKeyEntry.Text = _job.JobKeyEntry;
                chkIgnoreAccessKeyChanges.Checked = _job.IgnoreAccessKeyChanges;

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    _centralFormularyControl.Set(_job.XMLConfig);
                }
                dtEncodeType.Rows.Clear();
                // The first row is left blank so the combo can show "no encoding", which maps to
                // JobEncodeType.None. The compressed encoding list has no blank row because
                // it always falls back to Unicode.
                dtEncodeType.Rows.Add(new object[2]);
                dtEncodeType.Rows.Add(new object[] { ((int)JobEncodeType.UTF8).ToString(), "UTF-8" });
                dtEncodeType.Rows.Add(new object[] { ((int)JobEncodeType.Default).ToString(), JobEncodeType.Default.ToString() });
                dtEncodeType.Rows.Add(new object[] { ((int)JobEncodeType.Unicode).ToString(), JobEncodeType.Unicode.ToString() });

                dtEncodeCompactType.Rows.Clear();
                dtEncodeCompactType.Rows.Add(new object[] { ((int)JobEncodeType.Unicode).ToString(), JobEncodeType.Unicode.ToString() });
                dtEncodeCompactType.Rows.Add(new object[] { ((int)JobEncodeType.UTF8).ToString(), "UTF-8" });

                // Each known EncodeType selects the matching combo value, and None clears the
                // selection so the blank row shows. An unlisted value leaves the combo as it was.
                switch (_job.EncodeType)
                {
                    case JobEncodeType.None:
                        cmbEncodeType.Value = null;
                        break;
                    case JobEncodeType.UTF8:
                        cmbEncodeType.Value = ((int)JobEncodeType.UTF8);
                        break;
                    case JobEncodeType.Default:
                        cmbEncodeType.Value = ((int)JobEncodeType.Default);
                        break;
                    case JobEncodeType.Unicode:
                        cmbEncodeType.Value = (int)(JobEncodeType.Unicode);
                        break;
                    default:
                        break;
                }

                // Only UTF8 and Unicode map to the compressed-encoding combo. Any other value
                // leaves it unchanged.
                switch (_job.EncodeCompressType)
                {
                    case JobEncodeType.UTF8:
                        cmbEncodeCompactType.Value = (int)(JobEncodeType.UTF8);
                        break;
                    case JobEncodeType.Unicode:
                        cmbEncodeCompactType.Value = (int)(JobEncodeType.Unicode);
                        break;
                    default:
                        break;
                }

                // A positive stored DFe id is resolved to the connection object and kept on the
                // job, and its name is displayed.
                if (_job.XMLConfig.CTeConnectionDFeID > 0)
                {
                    _job.CTeDfeConnection = _outputConnectionService.FindCteByCode(Convert.ToInt32(_job.XMLConfig.CTeConnectionDFeID));
                    txtDFeOutput.Text = _job.CTeDfeConnection.name;
                }

                // setting must be cleared before DoOperation, otherwise DoOperation would return
                // without filling or validating the loaded job.
                setting = false;
                DoOperation();
            }
        }

        /// <summary>
        /// Row 0 holds Id 0 with an empty name as the "no nomenclature" choice, followed by every
        /// export format returned by the service.
        /// </summary>
        private void GetNomenclatureConfig()
        {
            dtNomenclature.Rows.Add(new object[] { 0, string.Empty });
            _exportFileFormatList = _exportFileFormatService.GetAll();
            foreach (var exportFileFormat in _exportFileFormatList)
            {
                dtNomenclature.Rows.Add(new object[] { exportFileFormat.Id, exportFileFormat.Name });
            }
        }

        /// <summary>
        /// Null dictionary entries are skipped. The node key joins the connection id with its
        /// runtime type name, so connections of different types sharing an id get different keys.
        /// DataKey keeps the dictionary key for later lookups.
        /// </summary>
        private void LoadNodeSubTree(Dictionary<string, ColdConnectionVO> coldConnections)
        {
            if (coldConnections != null)
            {
                foreach (string key in coldConnections.Keys)
                {
                    if (coldConnections[key] is not null)
                    {
                        UltraTreeNode node = new(coldConnections[key].id.ToString() + coldConnections[key].GetType().ToString(), coldConnections[key].name)
                        {
                            DataKey = key
                        };
                        treeOutputConn.Nodes.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after each change, once setting is cleared. It writes controls into _job, then sets
        /// the buttons: adding stays enabled with up to two selected nodes, and edit and remove
        /// need a selection. It refreshes the CT-e panels, then enables Save from the validation
        /// result.
        /// </summary>
        public void DoOperation()
        {
            if (setting) return;
            setting = false;

            FillJobVO();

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
            VerifyColdConnections();
            btnSave.Enabled = Validation();
        }

        /// <summary>
        /// Scans every entry executor and its list of job ids and returns the first executor id
        /// containing jobId, or -1 if none does. It makes one service call per executor.
        /// </summary>
        private int FindExecutorByJobId(int jobId)
        {
            var entryExecutorVOs = _entryExecService.GetEntryExecutors();
            foreach (EntryExecutorVO entryExecutorVO in entryExecutorVOs)
            {
                var entryExecutorList = _entryExecService.GetTorrelioEntryJobIdList(entryExecutorVO.id);
                foreach (long entryId in entryExecutorList)
                {
                    if (jobId == entryId)
                        return entryExecutorVO.id;
                }
            }
            return -1;
        }

        /// <summary>
        /// In the central ambient both CT-e panels are always enabled. Otherwise they are enabled
        /// only when a CTEOS cold connection exists and its metadataFile, lowercased, contains the
        /// CTEOS key text.
        /// </summary>
        private void VerifyColdConnections()
        {
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                formPanelCTe.Enabled = true;
                logoPanelCTe.Enabled = true;
            }
            else
            {
                bool verify = false;
                if (_coldConnectionlist == null || _coldConnectionlist.Count == 0)
                {
                    verify = false;
                }

                if (_coldConnectionlist.ContainsKey(CTEOS) && _coldConnectionlist[CTEOS].metadataFile.ToLower().IndexOf(CTEOS) != -1)
                {
                    verify = true;
                }

                formPanelCTe.Enabled = verify;
                logoPanelCTe.Enabled = verify;
            }
        }

        /// <summary>
        /// In the central ambient, the central formulary values are first copied into XMLConfig so
        /// the service check sees them. The service check reports problems by throwing
        /// BusinessException, whose message is shown and turns the result false. Exceptions of any
        /// other type are not caught here.
        /// </summary>
        private bool Validation()
        {
            try
            {
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    _job.XMLConfig = _centralFormularyControl.Get(_job.XMLConfig);
                    _centralFormularyControl.Validation();
                }

                _service.CheckTorrelioEntryCTeOSJob(_job);
                ConnectorMain.Instance.ShowMessage("O Job já pode ser gravado", MessageEnum.Information);
                return true;
            }
            catch (JalvaTec.eForms.VO.BusinessException e)
            {
                ConnectorMain.Instance.ShowMessage(e.Message, MessageEnum.Error);
                return false;
            }
        }

        /// <summary>
        /// Copies the control values into _job. It runs on every DoOperation, so _job always
        /// reflects the current screen before validation.
        /// </summary>
        private void FillJobVO()
        {
            _job.jobName = (string)txtName.Value;
            _job.FileIntegration = txtDll.Text;
            _job.ExportFileFormat = cmbNomenclature.Value == null ? null : _exportFileFormatService.GetById(Convert.ToInt64(cmbNomenclature.Value));
            // The CNPJ is left-padded with zeros to 14 characters, so "1234567000189" becomes
            // "01234567000189". With no certificate selected CertName becomes null.
            _job.CertName = _certificate?.Cnpj.PadLeft(14, '0');

            // VerifyColdCTe must run first because it sets UseFormularyCTe, which is copied on the
            // next line.
            VerifyColdCTe();
            _job.haveOutputConnectionFormsAndCold = _job.XMLConfig.UseFormularyCTe;

            // The CTEEntrada cold connection takes precedence over CTEOS. With neither present the
            // id is 0.
            _job.XMLConfig.CTeColdConnectionID = _coldConnectionlist.ContainsKey(CTEEntrada) ? _coldConnectionlist[CTEEntrada].id :
                                                     (_coldConnectionlist.ContainsKey(CTEOS) ? _coldConnectionlist[CTEOS].id : 0);

            _job.UseErrorIntegration = chkGenerateErrorIntegration.Checked;
            _job.XMLConfig.ReplaceSemicolon = chkReplaceSemicolon.Checked;
            _job.DFeConsultNotReceivedDocuments = chkDFeConsultNotReceivedDocuments.Checked;
            _job.XMLConfig.AmbientKind = Convert.ToInt16(cmbAmbientKind.Value);

            // The consult kind is fixed to FirstNSU whatever was stored.
            _job.DFeConsultKind = DFeConsultKindEnum.FirstNSU;
            _job.XMLConfig.ProcCTeOSDistDFeLayout = chkProcCTeOSDistDFeLayout.Checked;

            // Email precedence mirrors the setter: an exclusive account, then a shared account,
            // each clearing InputConnection. A remaining input connection zeroes both email ids,
            // and with nothing chosen all three are cleared.
            if (emailExclusive != null)
            {
                _job.XMLConfig.EmailAccount = emailExclusive.Id;
                _job.InputConnection = null;
            }
            else if (emailShared != null)
            {
                _job.XMLConfig.SharedEmailAccountId = emailShared.Id;
                _job.InputConnection = null;
            }
            else if (_job.InputConnection != null)
            {
                _job.XMLConfig.EmailAccount = 0;
                _job.XMLConfig.SharedEmailAccountId = 0;
            }
            else
            {
                _job.XMLConfig.EmailAccount = 0;
                _job.XMLConfig.SharedEmailAccountId = 0;
                _job.InputConnection = null;
            }

            // A blank combo row yields null or DBNull. Both map to None.
            if (cmbEncodeType.Value != null && cmbEncodeType.Value != DBNull.Value)
            {
                var value = Convert.ToInt32(cmbEncodeType.Value);
                _job.EncodeType = (JobEncodeType)value;
            }
            else
            {
                _job.EncodeType = JobEncodeType.None;
            }

            // An empty compressed-encoding combo falls back to Unicode rather than None.
            if (cmbEncodeCompactType.Value != null && cmbEncodeCompactType.Value != DBNull.Value)
            {
                var value = Convert.ToInt32(cmbEncodeCompactType.Value);
                _job.EncodeCompressType = (JobEncodeType)value;
            }
            else
            {
                _job.EncodeCompressType = JobEncodeType.Unicode;
            }

            // Each conditional resolves to the same constant either way, so FileSize is always
            // 500, lotSize 1 and TimeOutEvents 30 after every fill.
            _job.FileSize = _job.FileSize != 500 ? 500 : _job.FileSize;
            _job.lotSize = _job.lotSize != 1 ? 1 : _job.lotSize;
            _job.TimeOutEvents = _job.TimeOutEvents != 30 ? 30 : _job.TimeOutEvents;
            _job.JobKey = Convert.ToString(txtJobKey.Value);
            _job.JobKeyEntry = Convert.ToString(txtJobKeyEntry.Value);
            _job.IgnoreAccessKeyChanges = chkIgnoreAccessKeyChanges.Checked;
            _job.XMLConfig.IgnoreCstat217 = chkIgnoreCstat217.Checked;
            _job.XMLConfig.IgnoreDigestValueValidation = chkIgnoreDigestValueValidation.Checked;
            _job.XMLConfig.DontValidateDocumentOnSefaz = chkDontValidateDocumentOnSefaz.Checked;
            _job.XMLConfig.ValidateContent = chkValidateContent.Checked;

            _job.XMLConfig.BlockDocumentsDuplicate = chxBlockDocumentsDuplicate.Checked;

            // These three settings are written back only in the central ambient; elsewhere the
            // stored values stay as loaded.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                _job.XMLConfig.ValidateReceivedDocuments = chkValidateDocuments.Checked;
                _job.XMLConfig.ProcessForbiddenDocuments = chkProcessForbiddenDocuments.Checked;

                _job.UtilizeManualDfe = chkUtilizeManualDfe.Checked;
            }
        }

        /// <summary>
        /// Applies only outside the central ambient. A CTEOS cold connection turns the CT-e
        /// formulary on. Without one, the formulary flag is turned off and the formulary, the logo
        /// and both of their text boxes are cleared.
        /// </summary>
        private void VerifyColdCTe()
        {
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                if (_coldConnectionlist.ContainsKey(CTEOS))
                {
                    _job.XMLConfig.UseFormularyCTe = true;
                }
                else
                {
                    _job.XMLConfig.UseFormularyCTe = false;
                    _job.FormularyCTeOS = null;

                    txtFormularyCTe.Text = string.Empty;
                    _job.Logo = null;
                    txtLogoName.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Reruns DoOperation so the add, edit and remove buttons follow the new selection.
        /// </summary>
        private void treeOutputConn_AfterSelect(object sender, SelectEventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// Confirmation is requested only when the dialog is not closing with OK and the user
        /// changed something; otherwise the main window's status message is cleared.
        /// </summary>
        private void TORRELIOEntryCTeJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        /// <summary>
        /// Edits made while the setter is loading do not count as user changes for the closing
        /// confirmation.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!setting)
                _confirmFormClosing = true;
            DoOperation();
        }

        /// <summary>
        /// An output is added only when the selection dialog returns OK with a cold connection
        /// chosen. DoOperation then refreshes the job and the buttons.
        /// </summary>
        private void btnAddOutput_Click(object sender, EventArgs e)
        {
            var form = new ColdSelectionDialog();
            if (form.ShowDialog() == DialogResult.OK && form.Cold is not null)
            {
                AddOutputConnection(form.Cold);
                DoOperation();
            }
        }
    }
}
