/*
 * Builds the MDF-e job dialog's job object from its controls, validates and saves it, publishes
 * its print configuration to the Datacenter database, and manages the tree of output connections.
 * FillJobVO copies control values onto _job, and Validation and btnSave_Click check and commit
 * that object. The output tree holds at most one root link, which can be a group with child links;
 * each node's DataKey is the link object, and FillJobVO reads the job's link back from the first
 * root. While _setting is true, control changes do not set _confirmFormClosing, the flag that asks
 * for confirmation before closing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using log4net;
using JalvaTec.eForms.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.EEIntegration;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Util;

namespace JalvaTec.Connector.Settings.Controls.Job.MDFe
{
    /// <summary />
    public partial class MDFeJobDialog : Form
    {
        /// <summary />
        /// <exception cref="ValidationException" />
        private void FillJobVO()
        {
            // Copies every control onto _job. The direct casts assume the controls always hold
            // values of these types. The MDF-e specific block runs only when _job is a
            // TorrelioMDFeJobVO, but later lines cast to that type without checking.
            this._job.jobName = (string) this.txtName.Value;
            this._job.lotSize = (int) this.txtLotSize.Value;
            this._job.VersionDll = "1.0";
            if (this._job is TorrelioMDFeJobVO)
            {
                TORRELIOEletronicJobVO torrelioJob = (TORRELIOEletronicJobVO) this._job;
                TorrelioMDFeJobVO     mdfeJob = (TorrelioMDFeJobVO) this._job;
                mdfeJob.CalculateContingencyDate     = this.chkCalculateContingencyDate.Checked;
                mdfeJob.AlwaysWaitReceptionTime      = this.chkAlwaysWaitReceptionTime.Checked;
                // An empty print count is stored as -1. DBNull marks an empty editor.
                mdfeJob.TotalPrint                   = this.txtNPrint.Value == DBNull.Value ? -1 : (int) this.txtNPrint.Value;
                mdfeJob.InitialTag                   = this.txtInitialTag.Text;
                mdfeJob.FinalTag                     = this.txtFinalTag.Text;
                mdfeJob.RawData                      = this.txtRawData.Text;
                mdfeJob.RawDataContingency           = this.txtRawDataContingency.Text;
                mdfeJob.PjlHeaderMDFe                = this.txtPJLHeaderMDFe.Text;
                mdfeJob.PjlFooterMDFe                = this.txtPJLFooterMDFe.Text;
                // When printing the originary document is off, the CNPJ/CPF, series and number
                // contrast option is enabled again, so the user can still set it.
                if (!this.chkOrginaryDoc.Checked && !this.chkConstrastCNPJCPFSerieNumberDoc.Enabled)
                    this.chkConstrastCNPJCPFSerieNumberDoc.Enabled = true;
                mdfeJob.PrintOriginaryDoc                = this.chkOrginaryDoc.Checked;
                mdfeJob.ConstrastCNPJCPFSerieNumberDoc   = this.chkConstrastCNPJCPFSerieNumberDoc.Checked;
                // A blank offline time is stored as -1. Otherwise the text is parsed as an
                // integer, so "30" becomes 30.
                mdfeJob.ConnectionOfflineTime            = this.txtConnectionOfflineTime.Value == null || string.IsNullOrEmpty(this.txtConnectionOfflineTime.Value.ToString()) ? -1 : Convert.ToInt32(this.txtConnectionOfflineTime.Value);
                // Synchronous web services are forced on here. In the central ambient this value
                // is replaced further down by the checkbox state.
                this._job.UseSyncWS                      = true;
                // A blank parallelism field defaults to 10 concurrent requests.
                mdfeJob.SyncParalelism                   = this.txtSyncParalelism.Value == null || string.IsNullOrEmpty(this.txtSyncParalelism.Value.ToString()) ? 10 : Convert.ToInt32(this.txtSyncParalelism.Value);
                // The nomenclature combo holds the export format id, and the full format object is
                // loaded through the service.
                this._job.ExportFileFormat               = this.cmbNomenclature.Value == null ? null : this._exportFileFormatService.GetById(Convert.ToInt64(this.cmbNomenclature.Value));
                // Left-pads the certificate CNPJ with zeros to 14 digits, so "1234567000189"
                // becomes "01234567000189". With no certificate selected, the result is null.
                torrelioJob.CertName                          = this._certificate?.Cnpj.PadLeft(14, '0');
                torrelioJob.FileSize                          = (int) this.txtFileSize.Value;
                torrelioJob.FileIntegration                   = this.txtDll.Text;
                torrelioJob.ETimeOut                          = (int) this.txtETimeOut.Value;
                torrelioJob.Grouped                           = this.chkGrouped.Checked;
                torrelioJob.ValidateDocumentsBeforeSend       = this.chkValidateDocuments.Checked;
                torrelioJob.GenerateErrorIntegration          = this.chkGenerateErrorIntegration.Checked;
                // A blank receive timeout is stored as 0. The text is trimmed first, so only
                // spaces also counts as blank.
                torrelioJob.ReturnReceiptTimeout              = !string.IsNullOrEmpty(this.txtReceiveTimeout.Text.Trim()) ? (int) this.txtReceiveTimeout.Value : 0;
                torrelioJob.AutomateCanInu                    = this.chkAutomateCanInu.Checked;
                torrelioJob.AutomateContingencyDocumentsGenerationSend   = this.chkAutomateContingDocGenSend.Checked;
                torrelioJob.AutomateContingencyDocumentsGenerationReturn = this.chkAutomateContingDocGenReturn.Checked;
                torrelioJob.ReuseSerieAndNDocNormal           = this.chkReuseSerieNDoc.Checked;
                // Same rule as the receive timeout: blank text gives 0.
                torrelioJob.SendTimeout                       = !string.IsNullOrEmpty(this.txtSendTimeout.Text.Trim()) ? (int) this.txtSendTimeout.Value : 0;
                torrelioJob.SequentialPrint                   = this.chkSequentialPrint.Checked;
                torrelioJob.IgnoreAccessKeyChanges            = this.chkIgnoreAccessKeyChanges.Checked;
                torrelioJob.GenerateErrorIntegrationOnSchemaFail = this.chkGenerateErrorIntegrationOnSchemaFail.Checked;
                torrelioJob.HandleResentDocumentAsReprint     = this.chkHandleResentDocumentAsReprint.Checked;
                torrelioJob.HandleResentDocumentAsStatusFinalIntegration = this.chkHandleResentDocumentAsIntegration.Checked;
                torrelioJob.SearchAutomaticallyB2BForCancel   = this.chkSearchAutomaticallyB2BForCancel.Checked;
                torrelioJob.UseB2BLegacyDefaultName           = this.chkUseB2BLegacyDefaultName.Checked;
                torrelioJob.SendPDFWithXML                    = this.chkSendPDFWithXML.Checked;
                torrelioJob.SendB2BOneToOne                   = this.chkSendB2BOneToOne.Checked;
                torrelioJob.SendPdfB2bShortName               = this.chkSendPdfB2bShortName.Checked;
                torrelioJob.UseDirectPrintConfigFromOutputConn= this.chkUseDirectPrintConfigFromOutputConn.Checked;
                torrelioJob.ValidateSchemasDocumentsBeforeSend= this.chkValidateSchemasBeforeSend.Checked;
                torrelioJob.ValidateUFBeforeSend              = this.chkValidateUFBeforeSend.Checked;
                torrelioJob.RemoveSpecialAndAccentedCharacters= this.chkRemoveSpecialAndAccentedCharacters.Checked;
                torrelioJob.IntegrateProc                     = this.chkIntegrateProc.Checked;
            }

            this._job.CertificatesAlertsEmails           = this.txtCertificatesDests.Text;
            this._job.B2BCopyEmails                      = this.txtB2bCopyDests.Text;
            this._job.PjlHeaderData                      = (string) this.txtPJLHeader.Value;
            this._job.PjlFooterData                      = (string) this.txtPJLFooter.Value;
            ((TorrelioMDFeJobVO) this._job).WaitPendingCancOrCloseEvents = this.chkWaitPendingCancOrCloseEvents.Checked;
            ((TorrelioMDFeJobVO) this._job).WaitCancOrCloseEvents        = this.chkWaitCancOrCloseEvents.Checked;
            ((TorrelioMDFeJobVO) this._job).CreateUserForVeicProp        = this.chkCreateUserForVeicProp.Checked;
            ((TorrelioMDFeJobVO) this._job).AddRenavamToPlate            = this.chkAddRenavamToPlate.Checked;
            ((TorrelioMDFeJobVO) this._job).AddValueQRCode               = this.chkAddValueQRCode.Checked;
            ((TorrelioMDFeJobVO) this._job).InfAdicInfCplLineBreakerCharacters = this.txtInfAdicInfCplLineBreakerCharacters.Text;
            ((TorrelioMDFeJobVO) this._job).InfAdicPrintBreaker          = string.IsNullOrWhiteSpace(this.txtInfAdicPrintBreakermdfe.Value.ToString()) ? 0 : (int) this.txtInfAdicPrintBreakermdfe.Value;
            // Tamanho da tarja de impressão da informação adicional - Paisagem
            ((TorrelioMDFeJobVO) this._job).InfAdicPrintBreakerLandscape = string.IsNullOrWhiteSpace(this.txtInfAdicPrintBreakerLandscapeMdfe.Value.ToString()) ? 0 : (int) this.txtInfAdicPrintBreakerLandscapeMdfe.Value;
            // Only the central ambient exposes the sync checkbox and the portrait or landscape
            // choice. Outside it, UseSyncWS keeps the true set above, and the orientation is left
            // unchanged.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                this._job.UseSyncWS                                 = this.chkUseSyncWS.Checked;
                ((TorrelioMDFeJobVO) this._job).PrintDAMDFeInPortrait    = this.rbPortrait.Checked;
            }
            // The combo value is the numeric value of JobEncodeType. An empty selection falls back
            // to UTF8.
            if (this.cmbEncodeType.Value != null && this.cmbEncodeType.Value != DBNull.Value)
            {
                // Converts the stored combo value to its int code so it can be cast to the enum.
                int value = Convert.ToInt32(this.cmbEncodeType.Value);
                this._job.EncodeType = (JobEncodeType) value;
            }
            else
            {
                this._job.EncodeType = JobEncodeType.UTF8;
            }

            // When no compression encoding is chosen, Unicode is used.
            if (this.cmbEncodeCompactType.Value != null && this.cmbEncodeCompactType.Value != DBNull.Value)
            {
                // The compression encoding combo stores the numeric JobEncodeType value in the
                // same way.
                int value = Convert.ToInt32(this.cmbEncodeCompactType.Value);
                this._job.EncodeCompressType = (JobEncodeType) value;
            }
            else
            {
                this._job.EncodeCompressType = JobEncodeType.Unicode;
            }

            this._job.JobKey                             = (string) this.txtJobKey.Value;
            ((TorrelioMDFeJobVO) this._job).EventsJobKey                = (string) this.txtEventsJobKey.Value;
            this._job.FileFinalTag                       = (string) this.txtFileFinalTag.Value;

            // The job's output link is always the first root node of the tree, because
            // AddOutputConnection allows only one root.
            try
            {
                this._job.TORRELIOLinkComponent = (this.treeOutputConn.Nodes[0].DataKey as TORRELIOLinkComponentVO);
            }
            catch (ArgumentOutOfRangeException)
            {
                // An empty tree makes Nodes[0] throw, which means the job has no output link.
                this._job.TORRELIOLinkComponent = null;
            }

            // Reset first, so a connection type removed since the last fill does not leave the
            // flag set.
            this._job.haveOutputConnectionFormsAndCold = false;
            if (this._job.TORRELIOLinkComponent != null)
                if (this._job.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
                {
                    // For a group, the flag is set if any direct child's connection is Cold or
                    // Form. Nested groups are not searched.
                    foreach (TORRELIOLinkComponentVO torrelio in ((TORRELIOLinkGroupVO) this._job.TORRELIOLinkComponent).TORRELIOLinkComponent)
                    {
                        if (torrelio.OutputConnection.ConnectionType == OutputConnectionType.Cold || torrelio.OutputConnection.ConnectionType == OutputConnectionType.Form)
                        {
                            this._job.haveOutputConnectionFormsAndCold = true;
                            // One match is enough, so the scan stops early.
                            break;
                        }
                    }
                }
                else
                {
                    // A single link sets the flag only when its own connection is Cold or Form.
                    if (this._job.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Cold || this._job.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
                    {
                        this._job.haveOutputConnectionFormsAndCold = true;
                    }
                }
        }

        /// <summary />
        /// <returns />
        private bool Validation()
        {
            // Automatic fields must be rebuilt before the business check, because CheckTORRELIOJob
            // inspects the job as it stands. Only BusinessException is caught; any other exception
            // reaches the caller.
            try
            {
                this.FillAutomaticFields();
                this._service.CheckTORRELIOJob(this._job);
                // The success message is shown even when this is called from Save, just before the
                // dialog closes.
                ConnectorMain.Instance.ShowMessage("O Job já pode ser gravado", MessageEnum.Information);
                return true;
            }
            catch (BusinessException e)
            {
                ConnectorMain.Instance.ShowMessage(e.Message, MessageEnum.Error);
                return false;
            }
        }

        /// <summary />
        /// <exception cref="BusinessException" />
        private void FillAutomaticFields()
        {
            // The list is cleared and rebuilt from the grid table each time, so rows deleted in
            // the grid disappear from the job.
            this._job.AutomaticFields.Clear();
            foreach (DataRow row in this.tbAutomaticFields.Rows)
            {
                // Convert.ToString turns DBNull into an empty string, so an unfilled cell counts
                // as missing.
                string campo = Convert.ToString(row["name"]);
                string valor = Convert.ToString(row["value"]);
                if (!string.IsNullOrEmpty(campo) && !string.IsNullOrEmpty(valor))
                {
                    this._job.AutomaticFields.Add(new AutomaticField(campo, valor));
                }
                else
                {
                    // Stops at the first incomplete row, leaving AutomaticFields holding only the
                    // rows before it. Validation turns this into an error message.
                    throw new BusinessException("Todos os campos automáticos adicionados devem possuir 'Nome' e 'Valor'");
                }
            }
        }

        /// <summary />
        private void ValueChangedControl(object sender, EventArgs e)
        {
            // While the form is being filled in code, changes do not mark it dirty. DoOperation
            // still runs, so control states stay in sync.
            if (!this._setting)
            {
                if (sender is UltraNumericEditor)
                {
                    // Changing the print count does not, by itself, require confirmation when
                    // closing.
                    if (((UltraNumericEditor) sender).Name != "txtNPrint")
                        this._confirmFormClosing = true;
                }
                else
                {
                    this._confirmFormClosing = true;
                }
            }

            this.DoOperation();
        }

        /// <summary />
        private void ValueChangedControl1(object sender, EventArgs e)
        {
            // Only marks the form dirty and, unlike ValueChangedControl, does not call
            // DoOperation.
            if (!this._setting)
            {
                this._confirmFormClosing = true;
            }
        }

        /// <summary />
        private void NumericTxtValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Lets the user leave the editor and puts back its last valid value, so FillJobVO
            // never reads an invalid number from it.
            e.RetainFocus = false;
            ((UltraNumericEditor) sender).Value = e.LastValidValue;
        }

        /// <summary />
        private void txtETimeOut_ValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Lets focus leave but, unlike NumericTxtValidationError, does not restore the
            // previous value. It only refreshes the control states.
            e.RetainFocus = false;

            this.DoOperation();
        }

        /// <summary />
        private void txtDll_ValueChanged(object sender, EventArgs e)
        {
            if (!this._setting)
            {
                this._confirmFormClosing = true;
            }

            // The integration can be chosen or cleared only once an integration DLL path is set.
            bool enabled = !string.IsNullOrEmpty(this.txtDll.Text);
            this.txtIntegration.Enabled       = enabled;
            this.btnFindIntegration.Enabled   = enabled;
        }

        /// <summary />
        private void txtIntegration_ValueChanged(object sender, EventArgs e)
        {
            if (!this._setting)
            {
                this._confirmFormClosing = true;
            }

            // Clear is enabled only when an integration is shown. Find is enabled only while a DLL
            // path exists.
            this.btnCleanIntegration.Enabled = !string.IsNullOrEmpty(this.txtIntegration.Text);
            this.btnFindIntegration.Enabled = !string.IsNullOrEmpty(this.txtDll.Text);
        }

        /// <summary />
        private void btnDllFind_Click(object sender, EventArgs e)
        {
            // Cancelling the file dialog leaves the current DLL path unchanged.
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDll.Text = this.openFileDialog.FileName;
                this.DoOperation();
            }
        }

        /// <summary />
        private void btnCleanDLL_Click(object sender, EventArgs e)
        {
            // Clears both the text box and the job's stored value, so the path is gone even before
            // FillJobVO runs again.
            this.txtDll.Text = string.Empty;
            ((TORRELIOEletronicJobVO) this._job).FileIntegration = null;
            this.DoOperation();
        }

        /// <summary />
        private void btnFindIntegration_Click(object sender, EventArgs e)
        {
            // Picks the integration kind from fragments of the DLL path, using a case-sensitive
            // Contains. A path ending in "DatabaseIntegration.dll" gives Database, either Default
            // fragment gives Default, and anything else stays Custom.
            string assemblyName = this.txtDll.Text;

            if (!string.IsNullOrEmpty(assemblyName))
            {
                IntegrationType integrationType = IntegrationType.Custom;

                if (assemblyName.Contains("DefaultIntegration") || assemblyName.Contains("RennefenIntegration"))
                {
                    integrationType = IntegrationType.Default;
                }
                else if (assemblyName.Contains("DatabaseIntegration"))
                {
                    integrationType = IntegrationType.Database;
                }

                // The selection dialog lists integrations of the kind picked above. Only OK
                // changes the job and the text box.
                IntegrationSelectionDialog dialog = new IntegrationSelectionDialog(integrationType);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ((TORRELIOEletronicJobVO) this._job).Integration = dialog.Integration;
                    // The text box shows the name of the integration just stored on the job.
                    this.txtIntegration.Text = ((TORRELIOEletronicJobVO) this._job).Integration.Name;
                    this.DoOperation();
                }
            }
        }

        /// <summary />
        private void btnCleanIntegration_Click(object sender, EventArgs e)
        {
            // Removes the integration from both the text box and the job, then moves focus to Find
            // so another one can be picked.
            this.txtIntegration.Text = string.Empty;
            ((TORRELIOEletronicJobVO) this._job).Integration = null;
            this.btnFindIntegration.Focus();
            this.DoOperation();
        }

        /// <summary />
        private void btnSave_Click(object sender, EventArgs e)
        {
            // DialogResult.None keeps the form open when validation fails. A valid job may still
            // have its result changed by the Cold-connection check.
            this.DialogResult = this.Validation() ? DialogResult.OK : DialogResult.None;
            if (this.DialogResult == DialogResult.OK)
            {
                // The returned value replaces OK, so whether the dialog closes as saved depends on
                // the result for this link.
                this.DialogResult = JalvaTec.Connector.Settings.Util.Utility.JobContainsColdConnection(this._job.TORRELIOLinkComponent);
            }

            // This block runs only when the save succeeded and the job has an output link. It
            // expects that link's connection to exist, because a null value here would throw.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && this.DialogResult == DialogResult.OK && this._job.TORRELIOLinkComponent != null)
            {
                // Loads the MDF-e connection behind the root link to get its UF.
                TorrelioMDFeJobVO  job        = (TorrelioMDFeJobVO) this._job;
                var           connection = this._outputConnectionService.FindMdfeByCode(((TorrelioJobVO) job).TORRELIOLinkComponent.OutputConnection.id);
                int           newUf      = connection.Uf;
                // The DF-e channels are recreated when the certificate or the UF differs from the
                // values kept when the dialog opened. For example, UF 35 changed to 41 with the
                // same certificate still recreates them.
                bool          recreate   = !this._oldCertiticate.Equals(this.Job.CertName) || this._oldUf != newUf;

                // Describes the DF-e consult channel for this job: MDF-e documents, consulted from
                // the first NSU, with the job's certificate and the connection's UF.
                DFeConfigVO   channelsDfe = new DFeConfigVO
                {
                    Certificate = this._job.CertName,
                    ConsultKind = DFeConsultKindEnum.FirstNSU,
                    DocumentKind = DFeDocumentKindEnum.MDFe,
                    UF = newUf
                };

                // Passes the current and previous CNPJ lists so the helper can reconcile the
                // channels, with the recreate flag deciding whether existing ones are rebuilt.
                DFeHelper.UpdateCnpjsDFe(job.DFeCNPJs,this._oldDfeCnpjList,channelsDfe,recreate);
            }

        }

        /// <summary />
        /// <exception cref="BusinessException" />
        /// <exception cref="Exception" />
        private void btnPublishConfigs_Click(object sender, EventArgs e)
        {
            // Publishing needs the Datacenter access data from the general settings. Without it, a
            // warning is shown and nothing else happens.
            if (GeneralSettings.Instance.DatacenterConnectionConfig == null)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Não é possível processar esta operação pois não há dados de acesso à base do Datacenter cadastrados nas configurações gerais.\nRealize este cadastro e tente novamente.", MessageEnum.Warning);
                return;
            }

            // The connection and the TBPUBLISHING table are checked first.
            // TestDatacenterConnection shows its own error message when either check fails.
            if (this.TestDatacenterConnection())
            {
                try
                {
                    string  xmlData             = null;
                    // Converts the job into MDF-e XML data parameters, which are serialized below.
                    var     parameters          = new MDFeXmlDataParameters();
                    JalvaTec.eForms.Services.Util.XMLDataUtil.FillConvertMDFeXmlDataVO(parameters, (TorrelioMDFeJobVO) this._job);

                    // Forces this flag on for every published configuration, whatever the job
                    // holds.
                    parameters.VerifyNotPrintFormulary = true;
                    // Makes sure FormatFields is never null before serialization. A missing one is
                    // replaced with an empty FormatFields.
                    if (parameters.FormatFields != null)
                        parameters.FormatFields.FormatFieldsCollection = parameters.FormatFields.FormatFieldsCollection;
                    else
                        parameters.FormatFields = new FormatFields();

                    xmlData = JalvaTec.eForms.Services.Util.XMLDataUtil.SerializeXmlData(parameters);
                    
                    // The serialized XML is published as UTF-8 bytes.
                    Byte[]  data        = Encoding.UTF8.GetBytes(xmlData);
                    // A job without a key is published under an empty key instead of null.
                    string  jobKey      = this._job.JobKey ?? string.Empty;

                    // Stored as an XMLConfigPrint file under the job key and tagged with the
                    // logged-in user's name.
                    this._datacenterService.PublishDatacenterFile(GeneralSettings.Instance.DatacenterConnectionConfig, null, data, DatacenterFileType.XMLConfigPrint, jobKey, ConnectorMain.Instance.User.Name);
                    JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Publicação de configurações finalizada com sucesso.");
                }
                catch (BusinessException ex)
                {
                    // A business error is shown as a warning.
                    JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
                catch (Exception ex)
                {
                    // Any other error is written to the Windows event log and then shown to the
                    // user.
                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                    JalvaTec.Connector.Settings.Util.Utility.ShowError("Erro no processamento: " + ex.Message);
                }
            }
        }

        /// <summary />
        /// <returns />
        private bool TestDatacenterConnection()
        {
            try
            {
                // Throws if the database cannot be reached, and the catch below reports that.
                this._outputConnectionService.TestDatabaseConnection(GeneralSettings.Instance.DatacenterConnectionConfig);
                // The table name is set on the shared settings instance, so TableExists checks
                // TBPUBLISHING. The value stays on that instance afterwards.
                GeneralSettings.Instance.DatacenterConnectionConfig.TableName = "TBPUBLISHING";

                if (!this._coldService.TableExists(GeneralSettings.Instance.DatacenterConnectionConfig))
                {
                    MessageBox.Show("A tabela TBPUBLISHING não existe no banco de dados do Datacenter", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Falha de conexão base Datacenter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary />
        private void btnInput_Click(object sender, EventArgs e)
        {
            // Passes the current input connection id, or 0 when there is none, so the dialog can
            // preselect it.
            SelectInputConnectionDialog dialog = new SelectInputConnectionDialog(this._typeConnection, (this._job.InputConnection == null) ? 0 : this._job.InputConnection.id);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this._job.InputConnection = dialog.Connection;
                // The text box is emptied if the dialog returns no connection.
                this.txtInputConn.Value = ((this._job.InputConnection == null) ? string.Empty : this._job.InputConnection.name);
                this.DoOperation();
            }
        }

        /// <summary />
        private void btnAddOutput_Click(object sender, EventArgs e)
        {
            // Adds a link to the output tree unless its output connection id is already used by
            // the job's link.
            TORRELIOLinkComponentDialog dialog = new TORRELIOLinkComponentDialog(this._typeConnection);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // Duplicates are found by output connection id, comparing against the job's root
                // link and its direct children.
                if (!this.ConnectionAlredyExist(dialog.Link))
                {
                    TORRELIOLinkComponentVO link = dialog.Link;
                    this.AddOutputConnection(link);
                    this.DoOperation();
                    this._confirmFormClosing = true;
                }
                else
                {
                    JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Conexão já adicionada.", MessageEnum.Warning);
                }
            }
            else
            {
                // DoOperation runs even on cancel, so control states are refreshed either way.
                this.DoOperation();
            }
        }

        /// <summary />
        /// <param name="link" />
        private void AddOutputConnection(TORRELIOLinkComponentVO link)
        {
            // The node key joins the connection id and the link's full type name. For example, id
            // 7 followed by the type name keeps a group and a plain link on the same connection
            // distinct.
            UltraTreeNode node = new UltraTreeNode($"{link.OutputConnection.id}{((object)link).GetType()}", link.OutputConnection.name);
            node.DataKey = link;
            // If the tree has nodes but none is selected, the first root is selected, so a new
            // link goes under it.
            if (this.treeOutputConn.Nodes.Count > 0 && this.treeOutputConn.SelectedNodes.Count == 0)
            {
                this.treeOutputConn.ActiveNode = treeOutputConn.Nodes[0];
                this.treeOutputConn.ActiveNode.Selected = true;
            }

            if (this.treeOutputConn.SelectedNodes.Count > 0)
            {
                // Under a selected group, the link is added to both the tree node and the group's
                // list, keeping the two in step. If the selected node is not a group, nothing is
                // added.
                if (this.treeOutputConn.SelectedNodes[0].DataKey is TORRELIOLinkGroupVO)
                {
                    try
                    {
                        TORRELIOLinkGroupVO group = this.treeOutputConn.SelectedNodes[0].DataKey as TORRELIOLinkGroupVO;
                        this.treeOutputConn.SelectedNodes[0].Nodes.Add(node);
                        group.TORRELIOLinkComponent.Add(link);
                        // Returns after the group is updated. An exception in this block is
                        // swallowed and the method ends without further changes.
                        return;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                // An empty tree takes the link as its only root. Adding is then disabled, so the
                // tree keeps a single root.
                this.treeOutputConn.Nodes.Add(node);
                this.btnAddOutput.Enabled = false;
            }
        }

        /// <summary />
        /// <returns />
        private bool ConnectionAlredyExist(TORRELIOLinkComponentVO conn)
        {
            // With no link on the job yet, nothing can be a duplicate.
            if (this._job.TORRELIOLinkComponent == null)
            {
                return false;
            }
            else if (conn.OutputConnection.id == this._job.TORRELIOLinkComponent.OutputConnection.id)
            {
                // A match on the root link's connection id is a duplicate.
                return true;
            }
            else
            {
                // Otherwise the root is treated as a group and its direct children are compared by
                // connection id.
                foreach (TORRELIOLinkComponentVO torrelio in ((TORRELIOLinkGroupVO)this._job.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (torrelio.OutputConnection.id == conn.OutputConnection.id)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary />
        private void editButton_Click(object sender, EventArgs e)
        {
            // Edits the selected node's link in the same link dialog and keeps the node and its
            // parent group in step.
            TORRELIOLinkComponentDialog dialog = new TORRELIOLinkComponentDialog(this._typeConnection);
            TORRELIOLinkComponentVO link = (TORRELIOLinkComponentVO) this.treeOutputConn.SelectedNodes[0].DataKey;
            dialog.Link = link;
            // Remembers the link's current connection, so EditConnectionNode can restore it if the
            // new one is a duplicate.
            this.oldOutput = link.OutputConnection;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this.EditConnectionNode(link, dialog.Link);
            }

            // The dirty flag and DoOperation are applied even when the edit dialog is cancelled.
            this.DoOperation();
            this._confirmFormClosing = true;
        }

        /// <summary />
        /// <param name="oldValue" />
        /// <param name="newValue" />
        private void EditConnectionNode(TORRELIOLinkComponentVO oldValue, TORRELIOLinkComponentVO newValue)
        {
            // The key is assigned first. Assigning a key already used in the tree throws, and the
            // catch treats that as a duplicate connection before the data key or text are touched.
            try
            {
                // Uses the same id-plus-type key format as AddOutputConnection.
                this.treeOutputConn.SelectedNodes[0].Key = $"{newValue.OutputConnection.id}{((object)newValue).GetType()}";
                this.treeOutputConn.SelectedNodes[0].DataKey = newValue;
                this.treeOutputConn.SelectedNodes[0].Text = newValue.OutputConnection.name;
            }
            catch
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Esta conexão já está selecionada para este Job", MessageEnum.Information);
                // On a duplicate, the node's link gets its old connection back and stays the
                // node's DataKey.
                oldValue.OutputConnection = this.oldOutput;
                this.treeOutputConn.SelectedNodes[0].DataKey = oldValue;
                return;
            }

            // When a group is replaced by a group, the new group takes the old group's children,
            // so the child nodes still match its list.
            if (newValue is TORRELIOLinkGroupVO)
            {
                if (oldValue is TORRELIOLinkGroupVO)
                {
                    TORRELIOLinkGroupVO novo = (newValue as TORRELIOLinkGroupVO);
                    TORRELIOLinkGroupVO antigo = (oldValue as TORRELIOLinkGroupVO);

                    novo.TORRELIOLinkComponent = antigo.TORRELIOLinkComponent;
                    newValue = novo;
                }
            }
            else
            {
                // A plain link cannot have children, so any child nodes left from a former group
                // are removed.
                this.treeOutputConn.SelectedNodes[0].Nodes.Clear();
            }

            // Only nodes inside a group need the parent's list updated. A root needs no update
            // because FillJobVO reads its DataKey straight from the tree.
            if (this.treeOutputConn.SelectedNodes[0].Parent != null)
            {
                this.SearchAndUpdateConnectionNode(this.treeOutputConn.SelectedNodes[0].Parent.DataKey as TORRELIOLinkComponentVO, oldValue, newValue);
            }
        }

        /// <summary />
        /// <param name="parent" />
        /// <param name="oldValue" />
        /// <param name="newValue" />
        private void SearchAndUpdateConnectionNode(TORRELIOLinkComponentVO parent, TORRELIOLinkComponentVO oldValue, TORRELIOLinkComponentVO newValue)
        {
            // Replaces oldValue with newValue at the same position in the group's list, so the
            // order is kept. IndexOf compares with Equals.
            if (parent is TORRELIOLinkGroupVO)
            {
                TORRELIOLinkGroupVO group = (parent as TORRELIOLinkGroupVO);
                if (group.TORRELIOLinkComponent.IndexOf(oldValue) > -1)
                {
                    group.TORRELIOLinkComponent[group.TORRELIOLinkComponent.IndexOf(oldValue)] = newValue;
                }
            }
        }

        /// <summary />
        private void removeButton_Click(object sender, EventArgs e)
        {
            // Only a Yes answer removes anything.
            if (JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Deseja remover este item da lista de conexões de saída selecionadas para este Job?", MessageEnum.Question) == DialogResult.Yes)
            {
                // For a child, the link is removed from the parent group's list first, so the
                // group does not keep a link whose node is gone.
                TORRELIOLinkComponentVO link = this.treeOutputConn.SelectedNodes[0].DataKey as TORRELIOLinkComponentVO;
                if (this.treeOutputConn.SelectedNodes[0].Parent != null)
                {
                    (this.treeOutputConn.SelectedNodes[0].Parent.DataKey as TORRELIOLinkGroupVO).TORRELIOLinkComponent.Remove(link);
                }

                // Removing a node also removes its child nodes from the tree.
                this.treeOutputConn.SelectedNodes[0].Remove();
                this.DoOperation();
                this._confirmFormClosing = true;
            }
        }
    }
}
