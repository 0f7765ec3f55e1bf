/*
 * Fills the CTe job dialog from a job object and builds the output-connection tree shown in it.
 * Assigning the Job property copies the job's settings into the dialog's controls, resolves the
 * forms, printers, e-mail account, message templates and certificate it refers to through the
 * dialog's services, and then calls LoadNodeSubTree to rebuild the output-connection tree. That
 * tree walk can switch the FSDA option on or off depending on the state of each CTe connection.
 * The _setting flag is held true for the whole fill and cleared just before DoOperation runs.
 * GetNomenclatureConfig loads the export file formats into the nomenclature table that the setter
 * later matches by name.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.eForms.DataServices.DAO.Connection;
using JalvaTec.eForms.DataServices.DAO.ExportFileFormat;
using JalvaTec.eForms.DataServices.DAO.OutputConnection;
using JalvaTec.eForms.DataServices.DAO.TagForPrintFail;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Custom;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.Formulary;
using JalvaTec.eForms.Services.Business.Printer;
using JalvaTec.eForms.Services.Security;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Job;
using JalvaTec.License.SupportComponent;
using JalvaTec.Security;
using JalvaTec.Services.Business.Connection;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.Job;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;

using JalvaTec.License.VO;

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    public partial class CTeJobDialog : Form
    {

        #region Populate CTe x Job
        /// <summary>
        /// Assigning a job repopulates every control; the setter reads the job as a
        /// TorrelioCteJobVO, so any other job type throws an InvalidCastException at the cast
        /// below.
        /// </summary>
        public TorrelioJobVO Job
        {
            get
            {
                return _job;
            }
            set
            {
                // The flag stays true while the controls below are filled and is set back to false
                // at the end of the setter, so DoOperation runs with it false. The value must not
                // be null, because _job.id is read on the next lines.
                _setting = true;
                _job = value;
                // An id of -1 marks a job that has not been saved yet, and it is shown as an empty
                // Id box. A saved job with id 12 shows "12".
                txtId.Value = (_job.id != -1) ? _job.id.ToString() : string.Empty;
                txtName.Value = _job.jobName;
                // A lot size of -1 is shown as 0, so the numeric editor never receives -1.
                txtLotSize.Value = ((_job.lotSize == -1) ? 0 : _job.lotSize);
                // _torrelioCteJob and _job are the same object. A change made through _job, such
                // as clearing CertName further down, is also visible through _torrelioCteJob.
                var _torrelioCteJob = (TorrelioCteJobVO)_job;
                chkUseOffline.Checked = _torrelioCteJob.UseOffline;
                chkUseEPEC.Checked = _torrelioCteJob.UseEPEC;
                txtEpecContingencySeries.Text = _torrelioCteJob.EpecContingencySeries;
                // The three EPEC sub-options are copied only when EPEC is on. When EPEC is off,
                // those check boxes keep whatever state they already had.
                if (chkUseEPEC.Checked)
                {
                    chkAutomateAlternativeDocumentGenEPEC.Checked = _torrelioCteJob.AutomateAlternativeContingencyDocumentsGeneration;
                    chkAutomateNullifyEPEC.Checked = _torrelioCteJob.AutomateNullifyEPEC;
                    chkReuseSerieNDocEPEC.Checked = _torrelioCteJob.ReuseSerieNDocEPEC;
                }
                // FSDA can be checked only on a saved job. Its Enabled state follows Checked here,
                // but LoadNodeSubTree can enable it again or turn it off, depending on the state
                // of each CTe output connection.
                chkUseFSDA.Checked = _job.id != -1 && _torrelioCteJob.UseFSDA;
                chkUseFSDA.Enabled = chkUseFSDA.Checked;
                // These three ids are only captured here. They are resolved through the e-mail
                // service further down, where a lookup that finds nothing leaves its text box
                // untouched.
                int _b2bEmailId = _torrelioCteJob.B2BEmailAccountId;
                int _b2bBodySubjectId = _torrelioCteJob.B2BBodySubjectId;
                int _b2bCancelBodySubjectId = _torrelioCteJob.B2BCancBodySubjectId;
                txtFileSize.Value = _torrelioCteJob.FileSize;
                chkNotPrintDetVag.Checked = _torrelioCteJob.NotPrintDetVag;
                chkAddValueQRCode.Checked = _torrelioCteJob.AddQRCodeValue;
                chkHideRemDocuments.Checked = _torrelioCteJob.HideRemDocuments;
                chkUseDirectPrintConfigFromOutputConn.Checked = _torrelioCteJob.UseDirectPrintConfigFromOutputConn;
                chkAnaliseDeDados.Checked = _torrelioCteJob.TORRELIOSpaceDataAnalysis;

                txtInfCteComplxObsLineBreakerCharacters.Text = _torrelioCteJob.InfCteComplxObsLineBreakerCharacters;
                txtXObsPrintBreaker.Value = _torrelioCteJob.InfCteComplxObsPrintBreaker;

                if (_torrelioCteJob.Logo != null)
                {
                    txtLogoName.Text = _torrelioCteJob.Logo.Name;
                }
                // In a central environment the stored FormularyType decides which forms are
                // loaded. Portrait and landscape each load only the main and contingency pair. Any
                // other value selects the combined option and also loads the landscape pair.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // FormularyCTe and ContingencyFormularyCTe are read without a null check, so
                    // both must be present. The landscape forms may be null, which is why their
                    // ids are nullable.
                    int formularyId = _torrelioCteJob.FormularyCTe.Id;
                    int contingencyFormularyId = _torrelioCteJob.ContingencyFormularyCTe.Id;
                    int? formularyLandscapeId = _torrelioCteJob.FormularyCTeLandscape?.Id;
                    int? contingencyFormularyLandscapeId = _torrelioCteJob.ContingencyFormularyCTeLandscape?.Id;
                    if (_torrelioCteJob.FormularyType == (int)JalvaTec.eForms.VO.FormularyType.PORTRAIT)
                    {
                        rbPortrait.Checked = true;
                        if (formularyId > 0)
                        {
                            // A form is looked up only when its id is positive. Because of the
                            // null-conditional access, a lookup that returns null sets the box
                            // text to null rather than throwing.
                            _formularyCTe = _serviceFormulary.FindCTeFormularyByCode(formularyId);
                            txtFormularyCTe.Text = _formularyCTe?.Config.SettingsName;
                        }
                        if (contingencyFormularyId > 0)
                        {
                            _contingencyFormularyCTe = _serviceFormulary.FindCTeFormularyByCode(contingencyFormularyId);
                            txtContingencyFormularyCTe.Text = _contingencyFormularyCTe?.Config.SettingsName;
                        }
                    }
                    else if (_torrelioCteJob.FormularyType == (int)JalvaTec.eForms.VO.FormularyType.LANDSCAPE)
                    {
                        rbLandscape.Checked = true;
                        if (formularyId > 0)
                        {
                            _formularyCTe = _serviceFormulary.FindCTeFormularyByCode(formularyId);
                            txtFormularyCTe.Text = _formularyCTe?.Config.SettingsName;
                        }
                        if (contingencyFormularyId > 0)
                        {
                            _contingencyFormularyCTe = _serviceFormulary.FindCTeFormularyByCode(contingencyFormularyId);
                            txtContingencyFormularyCTe.Text = _contingencyFormularyCTe?.Config.SettingsName;
                        }
                    }
                    else
                    {
                        rbPortraitLandscape.Checked = true;
                        if (formularyId > 0)
                        {
                            _formularyCTe = _serviceFormulary.FindCTeFormularyByCode(formularyId);
                            txtFormularyCTe.Text = _formularyCTe?.Config.SettingsName;
                        }
                        if (contingencyFormularyId > 0)
                        {
                            _contingencyFormularyCTe = _serviceFormulary.FindCTeFormularyByCode(contingencyFormularyId);
                            txtContingencyFormularyCTe.Text = _contingencyFormularyCTe?.Config.SettingsName;
                        }
                        // A null id compares as false with > 0, so a job without a landscape form
                        // skips this lookup and the cast to int below never sees null.
                        if (formularyLandscapeId > 0)
                        {
                            _formularyCTeLandscape = _serviceFormulary.FindCTeFormularyByCode((int)formularyLandscapeId);
                            txtFormularyCTeLandscape.Text = _formularyCTeLandscape?.Config.SettingsName;
                        }
                        if (contingencyFormularyLandscapeId > 0)
                        {
                            _contingencyFormularyCTeLandscape = _serviceFormulary.FindCTeFormularyByCode((int)contingencyFormularyLandscapeId);
                            txtContingencyFormularyCTeLandscape.Text = _contingencyFormularyCTeLandscape?.Config.SettingsName;
                        }
                    }
                }
                else
                {
                    // Outside a central environment only the portrait pair of forms is loaded.
                    int formularyId = _torrelioCteJob.FormularyCTe.Id;
                    if (formularyId > 0)
                    {
                        _formularyCTe = _serviceFormulary.FindCTeFormularyByCode(formularyId);
                        txtFormularyCTe.Text = _formularyCTe?.Config.SettingsName;
                    }
                    int contingencyFormularyId = _torrelioCteJob.ContingencyFormularyCTe.Id;
                    if (contingencyFormularyId > 0)
                    {
                        _contingencyFormularyCTe = _serviceFormulary.FindCTeFormularyByCode(contingencyFormularyId);
                        txtContingencyFormularyCTe.Text = _contingencyFormularyCTe?.Config.SettingsName;
                    }
                }

                txtNPrint.Value = _torrelioCteJob.TotalPrint;
                txtInitialTag.Text = _torrelioCteJob.InitialTag;
                txtFinalTag.Text = _torrelioCteJob.FinalTag;
                txtPJLHeaderCTe.Text = _torrelioCteJob.PjlHeaderCTe;
                txtPJLFooterCTe.Text = _torrelioCteJob.PjlFooterCTe;

                // A missing printer gives id 0, which skips the lookup. An existing printer is
                // fetched again by id, and its current name fills the box.
                int _printerId = ((_torrelioCteJob.Printer != null) ? _torrelioCteJob.Printer.id : 0);
                if (_printerId > 0)
                {
                    _printer = _servicePrinter.GetPrinter(_printerId, string.Empty);
                    txtPrinter.Text = _printer.name;
                }
                txtRawData.Text = _torrelioCteJob.RawData;

                // Same rule as the main printer: a null contingency printer gives id 0, and no
                // lookup is made.
                int _printerContingencyId = (_torrelioCteJob.PrinterContingency != null) ? _torrelioCteJob.PrinterContingency.id
                                                                                                   : 0;
                if (_printerContingencyId > 0)
                {
                    _printerContingency = _servicePrinter.GetPrinter(_printerContingencyId, string.Empty);
                    txtPrinterContingency.Text = _printerContingency.name;
                }
                txtRawDataContingency.Text = _torrelioCteJob.RawDataContingency;
                chkValidateDocuments.Checked = _torrelioCteJob.ValidateDocumentsBeforeSend;
                chkCalculateContingencyDate.Checked = _torrelioCteJob.CalculateContingencyDate;
                chkChangeHourOnDhEmi.Checked = _torrelioCteJob.UpdateHourOnDhEmiForEpec;
                chkAlwaysWaitReceptionTime.Checked = _torrelioCteJob.AlwaysWaitReceptionTime;
                chkIntegrateSubWhenAuthorizeOrForbidContingency.Checked = _torrelioCteJob.IntegrateSubWhenAuthorizeOrForbidContingency;
                chkEnableSefazUnstableControl.Checked = _torrelioCteJob.EnableSefazUnstableControl;
                chkValidateSchemasBeforeSend.Checked = _torrelioCteJob.ValidateSchemasDocumentsBeforeSend;
                chkValidateUFBeforeSend.Checked = _torrelioCteJob.ValidateUFBeforeSend;
                chkCreateUserForRem.Checked = _torrelioCteJob.CreateUserForRem;
                chkCreateUserForExped.Checked = _torrelioCteJob.CreateUserForExped;
                chkCreateUserForReceb.Checked = _torrelioCteJob.CreateUserForReceb;
                chkCreateUserForDest.Checked = _torrelioCteJob.CreateUserForDest;
                chkUseSVC.Checked = _torrelioCteJob.UseSVC;
                // Any SvcKind other than SVCSP selects the SVCRS button.
                if (_torrelioCteJob.SvcKind == SVCKindEnum.SVCSP)
                    rbSVCSP.Checked = true;
                else
                    rbSVCRS.Checked = true;
                txtSVC.Text = _torrelioCteJob.SVCConnection == null ? String.Empty : _torrelioCteJob.SVCConnection.name;
                chkAutomateContingencyDocumentsGenerationSendSVC.Checked = _torrelioCteJob.AutomateContingencyDocumentsGenerationSendSVC;
                chkAutomateNullifySVC.Checked = _torrelioCteJob.AutomateNullifySVC;
                chkReuseSerieNDocSVC.Checked = _torrelioCteJob.ReuseSerieAndNDocSVC;
                chkPrintCCe.Checked = _torrelioCteJob.PrintCCe;
                chkSearchColdDoc.Checked = _torrelioCteJob.SearchColdDoc;
                // The timeout is written only when it is positive. A value of 0 leaves the editor
                // at its current or designer value.
                if (_torrelioCteJob.SVCReturnTimeOut > 0)
                    txtSVCReceiveTimeout.Value = _torrelioCteJob.SVCReturnTimeOut;
                chkAutomateCanInuCSV.Checked = _torrelioCteJob.AutomateCanInuSVC;
                chkAutomateContingencyDocumentsGenerationReturnSVC.Checked = _torrelioCteJob.AutomateContingencyDocumentsGenerationReturnSVC;
                txtEventsJobKey.Value = _torrelioCteJob.EventsJobKey;
                chkUseADe.Checked = _torrelioCteJob.UseADe;
                chkIntegrateADe.Checked = _torrelioCteJob.GenerateADeIntegration;
                txtADeToken.Text = _torrelioCteJob.ADeToken;
                // Each radio button is set by comparing with one enum value. An option matching
                // none of the three leaves all of them unchecked.
                rbWaitADe.Checked = (_torrelioCteJob.ADeContingencyOption == ADeContingencyOptionEnum.WaitADe);
                rbRejectDocuments.Checked = (_torrelioCteJob.ADeContingencyOption == ADeContingencyOptionEnum.RejectDocuments);
                rbIgnoreADe.Checked = (_torrelioCteJob.ADeContingencyOption == ADeContingencyOptionEnum.IgnoreADe);
                txtReconsultInterval.Value = _torrelioCteJob.ReconsultInterval;
                txtResendInterval.Value = _torrelioCteJob.ResendInterval;

                // The clearable-fields and format-fields boxes are filled only when their
                // collections exist. Otherwise they keep their previous text.
                if (_torrelioCteJob.ClearableFieldsCollection != null)
                {
                    txtClearableFields.Text = _torrelioCteJob.ClearableFieldsCollection.Name;
                }

                if (_torrelioCteJob.FormatFieldsCollection != null)
                    txtFormatFields.Text = _torrelioCteJob.FormatFieldsCollection.Name;

                // The resend-handling options are filled only when the job is also a
                // TORRELIOEletronicJobVO.
                if (_job is TORRELIOEletronicJobVO)
                {
                    chkHandleResentDocumentAsReprint.Checked = _torrelioCteJob.HandleResentDocumentAsReprint;
                    chkHandleResentDocumentAsIntegration.Checked = _torrelioCteJob.HandleResentDocumentAsStatusFinalIntegration;
                }

                txtDll.Text = _torrelioCteJob.FileIntegration;
                // Without an integration file, both the integration box and its search button are
                // disabled. This code does not enable them again when a file is present.
                if (string.IsNullOrEmpty(txtDll.Text))
                {
                    txtIntegration.Enabled = false;
                    btnFindIntegration.Enabled = false;
                }
                if (_torrelioCteJob.Integration != null)
                {
                    txtIntegration.Text = _torrelioCteJob.Integration.Name;
                }
                txtETimeOut.Value = _torrelioCteJob.ETimeOut;
                // Each lookup uses the id captured above. Only results that are not null write to
                // their boxes.
                EmailAccountVO _account = _emailService.FindEmailAccountById(_b2bEmailId);
                BodySubjectVO _bodyObj = _emailService.FindBodySubjectById(_b2bBodySubjectId);
                BodySubjectVO _bodyObjCancel = _emailService.FindBodySubjectById(_b2bCancelBodySubjectId);
                if (_account != null)
                {
                    txtB2BEmail.Text = _account.Email;
                }
                if (_bodyObj != null)
                {
                    txtB2BBodySubject.Text = _bodyObj.Name;
                }
                if (_bodyObjCancel != null)
                {
                    txtB2BCancBodySubject.Text = _bodyObjCancel.Name;
                }
                chkGrouped.Checked = _torrelioCteJob.Grouped;
                chkUseOnlyFormsOutput.Checked = _job.UseOnlyFormsOutput;
                chkSendPDFWithXML.Checked = _torrelioCteJob.SendPDFWithXML;
                chkSendOtherDocumentsWithDacte.Checked = _torrelioCteJob.SendOtherDocumentsWithPDF;
                chkGenerateErrorIntegration.Checked = _torrelioCteJob.GenerateErrorIntegration;
                // A receipt timeout of 0 leaves the text box as it is. For example, 30 is written
                // as "30".
                if (_torrelioCteJob.ReturnReceiptTimeout != 0)
                    txtReceiveTimeout.Text = _torrelioCteJob.ReturnReceiptTimeout.ToString();
                // The combo value is the format id, but the match is made by name against the rows
                // that GetNomenclatureConfig added. A format whose name is not in the list is not
                // selected.
                if (_job.ExportFileFormat != null && cmbNomenclature.IsItemInList(_job.ExportFileFormat.Name))
                {
                    cmbNomenclature.Value = _job.ExportFileFormat.Id;
                }
                X509Certificate2 _cert = null;
                // Any exception from the certificate lookup is swallowed, so a failed lookup is
                // handled the same way as a certificate that was not found.
                try
                {
                    if (!string.IsNullOrEmpty(_job.CertName))
                    {
                        _cert = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(_job.CertName, false);
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
                // When the certificate is found, its CNPJ and original name are kept in
                // _certificate and the name is shown. When it is not found, CertName is cleared on
                // the job object itself.
                if (_cert != null)
                {
                    _certificate = new CertificadoSdk
                    {
                        Cnpj = _cert.GetCnpjCertificate(),
                        Nome = _cert.GetCertificateOriginalName()
                    };
                    txtCertificateName.Text = _certificate.Nome;

                }
                else
                    _job.CertName = null;
                chkAutomateNullify.Checked = _torrelioCteJob.AutomateNullifyNormal;
                chkAutomateCanInu.Checked = _torrelioCteJob.AutomateCanInu;
                chkAutomateContingDocGenSend.Checked = _torrelioCteJob.AutomateContingencyDocumentsGenerationSend;
                chkReuseSerieNDoc.Checked = _torrelioCteJob.ReuseSerieAndNDocNormal;
                // As with the SVC timeout, the send timeout is copied only when it is positive.
                if (_torrelioCteJob.SendTimeout > 0)
                    txtSendTimeout.Value = _torrelioCteJob.SendTimeout;
                chkAutomateContingDocGenReturn.Checked = _torrelioCteJob.AutomateContingencyDocumentsGenerationReturn;
                chkSequentialPrint.Checked = _torrelioCteJob.SequentialPrint;
                chkIgnoreAccessKeyChanges.Checked = _torrelioCteJob.IgnoreAccessKeyChanges;
                txtCertificatesDests.Text = _job.CertificatesAlertsEmails;
                txtB2bCopyDests.Text = _job.B2BCopyEmails;
                chkGenerateErrorIntegrationOnSchemaFail.Checked = _torrelioCteJob.GenerateErrorIntegrationOnSchemaFail;
                chkSimplifiedHeader.Checked = _torrelioCteJob.SimplifiedHeader;
                chkSendB2BOneToOne.Checked = _torrelioCteJob.SendB2BOneToOne;
                chkSendPdfB2bShortName.Checked = _torrelioCteJob.SendPdfB2bShortName;
                chkIntegrateCancEventsAsCanc.Checked = _torrelioCteJob.IntegrateCancEventsAsCanc;
                chkDontIntegrateEventsCstats.Checked = _torrelioCteJob.DontIntegrateEventsCstats;
                chkSearchAutomaticallyB2BForCancel.Checked = _torrelioCteJob.SearchAutomaticallyB2BForCancel;
                chkSearchAutomaticallyB2BForCCe.Checked = _torrelioCteJob.SearchAutomaticallyB2BForCCe;
                chkUseB2BLegacyDefaultName.Checked = _torrelioCteJob.UseB2BLegacyDefaultName;
                chkSendDeliveryReceiptImageByB2B.Checked = _torrelioCteJob.SendDeliveryReceiptImageByB2B;
                chkIntegrateProc.Checked = _torrelioCteJob.IntegrateProc;
                chkRemoveSpecialAndAccentedCharacters.Checked = _torrelioCteJob.RemoveSpecialAndAccentedCharacters;
                chkIntegrateCodeBarFsda.Checked = _torrelioCteJob.IntegrateCodeBarFsda;
                chkAddvICMSSTOnEPEC.Checked = _torrelioCteJob.AddvICMSSTOnEPEC;


                // Rows are appended. Neither grid table is cleared in this setter, so any rows
                // already present stay in front of the job's rows.
                foreach (AutomaticField item in _job.AutomaticFields)
                {
                    tbAutomaticFields.Rows.Add(new object[] { item.Name, item.Value });
                }
                foreach (DadosAdicionaisVO item in _job.DadosAdicionais)
                {
                    tbDadosAdic.Rows.Add(new object[] { item.Name, item.Value });
                }
                txtPJLHeader.Value = _job.PjlHeaderData;
                txtPJLFooter.Value = _job.pjlFooterData;
                // This reads InputConnection.name only when the job has a connection; otherwise
                // the box is left empty.
                txtInputConn.Value = _job.InputConnection == null ? string.Empty : _job.InputConnection.name;
                _currentInputConnection = _job.InputConnection == null ? 0 : _job.InputConnection.id;
                // The job object is passed on to the form control, which shares it with this
                // dialog.
                _formControl.TORRELIOJob = _job;
                // The tree is emptied first because LoadNodeSubTree skips keys that already exist.
                // Without this, nodes from a job shown earlier would remain.
                treeOutputConn.Nodes.Clear();
                // Both encoding tables are cleared and rebuilt on each assignment, so assigning
                // the job again does not duplicate rows. The compact list offers only Unicode and
                // UTF-8.
                dtEncodeType.Rows.Clear();
                dtEncodeType.Rows.Add(new object[] { "1", "UTF-8" });
                dtEncodeType.Rows.Add(new object[] { "2", "Default" });
                dtEncodeType.Rows.Add(new object[] { "3", "Unicode" });
                dtEncodeCompactType.Rows.Clear();
                dtEncodeCompactType.Rows.Add(new object[] { "3", "Unicode" });
                dtEncodeCompactType.Rows.Add(new object[] { "1", "UTF-8" });

                // The row keys are the enum values the save stores. None and UTF8NON also pick
                // row "1" (UTF-8). Any case not listed leaves the combo unchanged.
                switch (_job.EncodeType)
                {
                    case JobEncodeType.None:
                    case JobEncodeType.UTF8NON:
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
                // The compact list has only keys "3" and "1". Every encoding except UTF8 maps to
                // "3" (Unicode).
                switch (_job.EncodeCompressType)
                {
                    case JobEncodeType.UTF8:
                        cmbEncodeCompactType.Value = 1;
                        break;
                    case JobEncodeType.Unicode:
                        cmbEncodeCompactType.Value = 3;
                        break;
                    default:
                        cmbEncodeCompactType.Value = 3;
                        break;
                }
                txtJobKey.Value = _job.JobKey;
                txtFileFinalTag.Value = _job.FileFinalTag;

                // A stored offline time of 0 or less leaves the editor unchanged.
                if (_torrelioCteJob.ConnectionOfflineTime > 0)
                {
                    txtConnectionOfflineTime.Value = _torrelioCteJob.ConnectionOfflineTime;
                }
                // Rebuilds the output-connection tree from the job's root link. This call can also
                // change the FSDA check box, according to the CTe connections it visits.
                LoadNodeSubTree(_job.TORRELIOLinkComponent, null);
                // The SVC-only automation is available only when EPEC is off and SVC is on. For
                // example, with EPEC off and SVC on, that option takes the job's value, and both
                // EPEC and the send timeout are disabled. With EPEC on, the option stays disabled,
                // and EPEC and the send timeout stay enabled.
                chkAutomateIfOnlySvcIsActive.Enabled = !chkUseEPEC.Checked && chkUseSVC.Checked;
                if (chkAutomateIfOnlySvcIsActive.Enabled)
                {
                    chkAutomateIfOnlySvcIsActive.Checked = _torrelioCteJob.AutomateIfOnlySvcIsActive;
                    chkUseEPEC.Checked = false;
                }
                chkUseEPEC.Enabled = !chkAutomateIfOnlySvcIsActive.Enabled;
                txtSendTimeout.Enabled = !chkAutomateIfOnlySvcIsActive.Enabled;

                // The client id and secret are filled only when a PowerBI configuration exists.
                // Otherwise the boxes keep their text.
                if (_torrelioCteJob.PowerBIConfig != null)
                {
                    txtClientId.Text = _torrelioCteJob.PowerBIConfig.ClientId;
                    txtClientSecret.Text = _torrelioCteJob.PowerBIConfig.ClientSecret;
                }
                _setting = false;

                // Runs once all controls, including the tree, hold the new job's values.
                DoOperation();
            }
        }

        /// <summary>
        /// Adds a first row with id 0 and an empty name, then one row per export file format in the
        /// order the service returns them. Rows are appended, and the table is not cleared here.
        /// The list is also kept in _exportFileFormatList.
        /// </summary>
        private void GetNomenclatureConfig()
        {
            this.dtNomenclature.Rows.Add(new object[] { 0, string.Empty });
            _exportFileFormatList = _exportFileFormatService.GetAll();
            foreach (ExportFileFormatVO tmp in _exportFileFormatList)
            {
                this.dtNomenclature.Rows.Add(new object[] { tmp.Id, tmp.Name });
            }
        }

        /// <summary>
        /// Walks a link and, recursively, the children of any group, adding one tree node per link
        /// under parentNode, or at the root when parentNode is null. Each link must have an
        /// OutputConnection, since it is read without a check.
        /// </summary>
        private void LoadNodeSubTree(TORRELIOLinkComponentVO link, UltraTreeNode parentNode)
        {
            if (link != null)
            {
                // The key joins the connection id with the link's runtime type name, so a group
                // and a plain link over the same connection get different keys. The node carries
                // the link itself as its DataKey.
                UltraTreeNode node = new UltraTreeNode(link.OutputConnection.id + link.GetType().ToString(), link.OutputConnection.name);
                node.DataKey = link;

                // A node whose key already exists among its siblings is not added again.
                if (parentNode != null)
                {
                    if (!parentNode.Nodes.Exists(node.Key))
                        parentNode.Nodes.Add(node);
                }
                else if (!treeOutputConn.Nodes.Exists(node.Key))
                    treeOutputConn.Nodes.Add(node);

                // Each CTe connection visited overrides the FSDA state. A connection in MG enables
                // the option, and any other state disables and unchecks it. With an MG connection
                // followed by an SP connection in depth-first order, FSDA ends disabled and
                // unchecked.
                if (link.OutputConnection.ConnectionType == JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType.CTe)
                {
                    // The cast is valid only because ConnectionType was checked as CTe first.
                    if (((CteConnectionVO)link.OutputConnection).uf == (int)JalvaTec.eForms.VO.Connection.OutputConnection.NFeStatesEnum.MG)
                        chkUseFSDA.Enabled = true;
                    else
                    {
                        chkUseFSDA.Enabled = false;
                        chkUseFSDA.Checked = false;
                    }
                }

                // Only groups have children. Each child is placed under the node just created, and
                // the walk is depth first, in the group's own order.
                if (link is TORRELIOLinkGroupVO)
                {
                    foreach (TORRELIOLinkComponentVO child in (link as TORRELIOLinkGroupVO).TORRELIOLinkComponent)
                    {
                        LoadNodeSubTree(child, node);
                    }
                }
            }
        }
        #endregion
    }
}
