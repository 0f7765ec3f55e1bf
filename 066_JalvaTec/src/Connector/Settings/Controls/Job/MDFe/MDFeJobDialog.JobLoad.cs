/*
 * Loads an MDF-e job value object into the job dialog's controls and keeps the dialog's enabled
 * states consistent with them. Assigning Job first raises the _setting flag. It then copies each
 * job setting into text boxes, check boxes and combos, and resolves formularies, printers, e-mail
 * records and the certificate through services. It adapts the layout to whether the central
 * ambient is active and rebuilds the output-connection tree through LoadNodeSubTree. Finally it
 * clears the flag and calls DoOperation, which applies rules between check boxes, calls FillJobVO
 * and sets the tree and save buttons. GetNomenclatureConfig fills the nomenclature table that the
 * Job setter matches against, and the closing handler defers to Utility.ConfirmFormClosing unless
 * the dialog was accepted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Controls;
using JalvaTec.Services;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Facade.TorrelioJob;
using JalvaTec.Services.Business.LayoutFormFooter;
using JalvaTec.Services.Facade.DocumentCatalog;
using JalvaTec.Services.Facade.Printer;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.DocumentCatalog;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Facade.Connection;
using JalvaTec.Services.Business.Connection;
using JalvaTec.Services.Business.Connection.Automation;
using JalvaTec.Services.Facade.TORRELIOLinkComponent;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Services.Business;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.License.SupportComponent.LicenseStructure.WinForms;
using JalvaTec.Security;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using Ionic.Zip;

namespace JalvaTec.Connector.Settings.Controls.Job.MDFe
{
    public partial class MDFeJobDialog : Form
    {
        /// <summary>
        /// Define uma VO TorrelioJobVO
        /// </summary>
        /// <value>TorrelioJobVO</value>
        public JalvaTec.eForms.VO.Job.TorrelioJobVO Job
        {
            get
            {
                return _job;
            }
            // The MDF-e block below runs only when the value is a TorrelioMDFeJobVO, but later
            // parts read members through as casts to TORRELIOEletronicJobVO and TorrelioMDFeJobVO
            // without checks, so the assigned value must be an MDF-e job and not null.
            set
            {
                // DoOperation returns at once while _setting is true, so raising it here keeps
                // that method from acting on half-filled controls until the explicit call at the
                // end of this setter.
                _setting = true;

                _job = value;
                // An id of -1 marks a job not yet saved and shows an empty id box; any other id,
                // such as 12, is shown as "12".
                this.txtId.Value = ( _job.id == -1 ) ? string.Empty: Convert.ToString(  _job.id  );
                this.txtName.Value		= _job.jobName;
                // A lot size of -1 is shown as 1; every other value passes through unchanged.
                this.txtLotSize.Value   = (_job.lotSize == -1) ? 1 : _job.lotSize;

                //Mantém o valor anterior do certificado da job
                _oldCertiticate = _job.CertName;

                #region DFE

                // This block reads MDF-e settings only; for other job types these controls keep
                // whatever they held before.
                if( this._job is TorrelioMDFeJobVO )
                {
                    TorrelioMDFeJobVO job = ( TorrelioMDFeJobVO )this._job;

                    if( _job.DynamicField != null )
                        this.txtDynDefinition.Text = this._job.DynamicField.Name;

                    this.txtFileSize.Value			= job.FileSize;
                    this.txtNPrint.Value			= job.TotalPrint;
                    this.txtInitialTag.Text			= job.InitialTag;
                    this.txtFinalTag.Text			= job.FinalTag;
                    this.txtPJLHeaderMDFe.Text      = job.PjlHeaderMDFe;
                    this.txtPJLFooterMDFe.Text      = job.PjlFooterMDFe;
                    this.chkOrginaryDoc.Checked     = job.PrintOriginaryDoc;
                    this.chkConstrastCNPJCPFSerieNumberDoc.Checked = job.ConstrastCNPJCPFSerieNumberDoc;

                    // The formulary references are read without a null check, so the job must
                    // carry formulary objects even when none is chosen; an Id of 0 or less skips
                    // the lookup and leaves the text box as it was.
                    int codePortraiMDFe = job.PortraitFormularyMDFe.Id;
                    if(codePortraiMDFe > 0)
                    {
                        this._formularyMDFe = this._serviceFormulary.FindMDFeFormularyByCode(codePortraiMDFe);
                        this.txtPortraitFormularyMDFe.Text = this._formularyMDFe.SettingsName;
                    }

                    int codePortraitContingencyMDFe = job.PortraitContingencyFormularyMDFe.Id;
                    if(codePortraitContingencyMDFe > 0)
                    {
                        this._contingencyFormularyMDFe = this._serviceFormulary.FindMDFeFormularyByCode(codePortraitContingencyMDFe);
                        this.txtPortraitContingencyFormularyMDFe.Text = this._contingencyFormularyMDFe.SettingsName;
                    }

                    // Landscape formularies are loaded only in the central ambient, the same
                    // condition under which the orientation radio buttons are shown further down.
                    if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {

                        int codeLandscapteMDFe = job.LandscapeFormularyMDFe.Id;
                        if (codeLandscapteMDFe > 0)
                        {
                            // This lookup reuses _formularyMDFe, so when both the portrait and
                            // landscape codes are positive the field ends up holding the landscape
                            // formulary; _contingencyFormularyMDFe below behaves the same way.
                            this._formularyMDFe = this._serviceFormulary.FindMDFeFormularyByCode(codeLandscapteMDFe);
                            this.txtLandscapeFormularyMDFe.Text = this._formularyMDFe.SettingsName;
                        }

                        int codeLandscapteContingencyMDFe = job.LandscapeContingencyFormularyMDFe.Id;
                        if (codeLandscapteContingencyMDFe > 0)
                        {
                            this._contingencyFormularyMDFe = this._serviceFormulary.FindMDFeFormularyByCode(codeLandscapteContingencyMDFe);
                            this.txtLandscapeContingencyFormularyMDFe.Text = this._contingencyFormularyMDFe.SettingsName;
                        }

                    }


                    // A missing printer counts as id 0, which skips the lookup and leaves
                    // txtPrinter unchanged; the contingency printer below follows the same rule.
                    int code = job.Printer != null ? job.Printer.id : 0;
                    if( code > 0 )
                    {
                        this._printer = this._servicePrinter.GetPrinter( code , string.Empty );
                        this.txtPrinter.Text = this._printer.name;
                    }

                    this.txtRawData.Text = job.RawData;

                    int codeRawDataContingency = job.PrinterContingency != null ? job.PrinterContingency.id : 0;
                    if (codeRawDataContingency > 0)
                    {
                        this._printerContingency = this._servicePrinter.GetPrinter(codeRawDataContingency, string.Empty);
                        this.txtPrinterContingency.Text = this._printerContingency.name;
                    }

                    if( this._job.Logo != null )
                        this.txtLogoName.Text = this._job.Logo.Name;
                    this.txtRawDataContingency.Text = job.RawDataContingency;

                    //Validar Documentos
                    this.chkValidateDocuments.Checked = ( this._job as TORRELIOEletronicJobVO ).ValidateDocumentsBeforeSend;
                    //Calcular data de contingência
                    this.chkCalculateContingencyDate.Checked = job.CalculateContingencyDate;

                    this.chkAlwaysWaitReceptionTime.Checked = job.AlwaysWaitReceptionTime;

                    // The three B2B records are looked up by their stored ids; each box is filled
                    // only when its lookup returns a record, otherwise it keeps its current text.
                    var mailAccount = _emailService.FindEmailAccountById(job.B2BEmailAccountId);
                    var bodySubject = _emailService.FindBodySubjectById(job.B2BBodySubjectId);
                    var cancBodySubject = _emailService.FindBodySubjectById(job.B2BCancBodySubjectId);

                    if (mailAccount != null)
                    {
                        this.txtB2BEmail.Text = mailAccount.Email;
                    }
                    if (bodySubject != null)
                    {
                        this.txtB2BBodySubject.Text = bodySubject.Name;
                    }
                    if (cancBodySubject != null)
                    {
                        this.txtB2BCancBodySubject.Text = cancBodySubject.Name;
                    }

                    // An offline time of 0 or less leaves the control's existing value in place.
                    if (job.ConnectionOfflineTime > 0)
                    {
                        this.txtConnectionOfflineTime.Value = job.ConnectionOfflineTime;
                    }

                    //Tempo de Reconexão (Ambiente Autônomo)
                    if (job.SyncParalelism < 10)
                    {
                        // Parallelism below 10 is raised to 10, so a stored 4 shows as 10 while a
                        // stored 25 shows as 25.
                        this.txtSyncParalelism.Value = 10;
                    }
                    else
                    {
                        this.txtSyncParalelism.Value = job.SyncParalelism;
                    }

                    if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        // A separate copy of the CNPJ list is kept, with null turned into an empty
                        // list, so later edits to job.DFeCNPJs do not change this snapshot.
                        _oldDfeCnpjList = new List<string>(job.DFeCNPJs ?? new List<string>());

                        //MDFe é sempre SV
                        if (job.TORRELIOLinkComponent != null && job.TORRELIOLinkComponent.OutputConnection != null)
                        {
                            // The UF snapshot is taken only when the link, its output connection
                            // and the looked-up connection all exist; otherwise _oldUf keeps its
                            // previous value.
                            var conn = _outputConnectionService.FindNfeByCode(job.TORRELIOLinkComponent.OutputConnection.id);

                            if (conn != null)
                            {
                                _oldUf = (short)conn.uf;
                            }
                        }

                        LoadCNPJsDFe(job.DFeCNPJs);
                    }

                    // The same loader is called for the CNPJ list with true and for the CPF list
                    // with false.
                    LoadCNPJsCPFs(job.CNPJs, true);
                    LoadCNPJsCPFs(job.CPFs, false);

                }
                #endregion

                this.txtCertificatesDests.Text          = _job.CertificatesAlertsEmails;
                this.txtB2bCopyDests.Text               = _job.B2BCopyEmails;

                // The as cast yields null for a job that is not a TORRELIOEletronicJobVO, and its
                // members are read here without a check; the is test just below is the only
                // guarded read.
                if( ( this._job as TORRELIOEletronicJobVO ).FormatFieldsCollection != null )
                    this.txtFormatFields.Text = ( this._job as TORRELIOEletronicJobVO ).FormatFieldsCollection.Name;

                if( this._job is TORRELIOEletronicJobVO )
                {
                    this.chkHandleResentDocumentAsReprint.Checked      = ( this._job as TORRELIOEletronicJobVO ).HandleResentDocumentAsReprint;
                    this.chkUseDirectPrintConfigFromOutputConn.Checked = ( this._job as TORRELIOEletronicJobVO ).UseDirectPrintConfigFromOutputConn;
                }


                // With no integration file, the integration name box and its search button are
                // disabled; nothing in this setter enables them again when a file is present.
                this.txtDll.Text = ( this._job as TORRELIOEletronicJobVO ).FileIntegration;
                if ( string.IsNullOrEmpty( this.txtDll.Text ) )
                {
                    this.txtIntegration.Enabled = false;
                    this.btnFindIntegration.Enabled = false;
                }

                if( ( this._job as TORRELIOEletronicJobVO ).Integration != null )
                    this.txtIntegration.Text = ( this._job as TORRELIOEletronicJobVO ).Integration.Name;

                this.txtETimeOut.Value = ( this._job as TORRELIOEletronicJobVO ).ETimeOut;

                this.chkGrouped.Checked = (this._job as TORRELIOEletronicJobVO).Grouped;
                this.chkGenerateErrorIntegration.Checked  = ( this._job as TORRELIOEletronicJobVO ).GenerateErrorIntegration;

                // A receipt timeout of 0 leaves the text box unchanged instead of showing 0.
                if(  ( this._job as TORRELIOEletronicJobVO ).ReturnReceiptTimeout != 0 )
                    this.txtReceiveTimeout.Text = ( this._job as TORRELIOEletronicJobVO ).ReturnReceiptTimeout.ToString();

                // The stored export format is selected by Id only when its Name appears in the
                // combo, whose rows come from GetNomenclatureConfig; a format missing from the
                // list leaves the combo as it was.
                if (this._job.ExportFileFormat != null && this.cmbNomenclature.IsItemInList(this._job.ExportFileFormat.Name))
                    this.cmbNomenclature.Value = this._job.ExportFileFormat.Id;

                #region Certificado

                X509Certificate2 tempCert = null;

                // Lookup exceptions are swallowed, so a missing or unreadable certificate ends in
                // the same branch as an empty name, with tempCert still null.
                try
                {
                    if (!string.IsNullOrEmpty(_job.CertName))
                        tempCert = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(_job.CertName, false);
                }
                catch (Exception)
                {
                    //suprime possíveis erros ao pegar o certificado
                    //pois o certificado pode nao existir
                }

                if (tempCert != null)
                {
                    // Only the CNPJ and the original name of the installed certificate are carried
                    // into _certificate.
                    _certificate = new CertificadoSdk()
                    {
                        Cnpj = SecurityHelper.GetCnpjCertificate(tempCert),
                        Nome = SecurityHelper.GetCertificateOriginalName(tempCert)
                    };

                    this.txtCertificateName.Text = _certificate.Nome;

                    // The previous-certificate value becomes the certificate's CNPJ left-padded
                    // with zeros to 14 characters, so "1234567000189" becomes "01234567000189";
                    // without a certificate it keeps the raw CertName read earlier.
                    _oldCertiticate = _certificate.Cnpj.PadLeft(14, '0');
                }
                else
                {
                    //job nao passa mais no select para criar um novo certificado, faz essa gambi para apagar o valor da job
                    _job.CertName = null;
                }

                #endregion

                this.chkAutomateCanInu.Checked = (this._job as TORRELIOEletronicJobVO).AutomateCanInu;
                this.chkAutomateContingDocGenSend.Checked = (this._job as TORRELIOEletronicJobVO).AutomateContingencyDocumentsGenerationSend;
                this.chkReuseSerieNDoc.Checked = (this._job as TORRELIOEletronicJobVO).ReuseSerieAndNDocNormal;
                if ((this._job as TORRELIOEletronicJobVO).SendTimeout > 0)
                    this.txtSendTimeout.Value = (this._job as TORRELIOEletronicJobVO).SendTimeout;
                this.chkAutomateContingDocGenReturn.Checked = (this._job as TORRELIOEletronicJobVO).AutomateContingencyDocumentsGenerationReturn;
                this.chkSequentialPrint.Checked = (this._job as TORRELIOEletronicJobVO).SequentialPrint;
                this.chkIgnoreAccessKeyChanges.Checked = (this._job as TORRELIOEletronicJobVO).IgnoreAccessKeyChanges;

                // These five reads go through an unchecked as cast to TorrelioMDFeJobVO, so they
                // need the job to be an MDF-e job.
                this.chkWaitPendingCancOrCloseEvents.Checked = (this._job as TorrelioMDFeJobVO).WaitPendingCancOrCloseEvents;
                this.chkWaitCancOrCloseEvents.Checked = (this._job as TorrelioMDFeJobVO).WaitCancOrCloseEvents;
                this.chkCreateUserForVeicProp.Checked = (this._job as TorrelioMDFeJobVO).CreateUserForVeicProp;
                this.chkAddRenavamToPlate.Checked = (this._job as TorrelioMDFeJobVO).AddRenavamToPlate;
                this.chkAddValueQRCode.Checked = (this._job as TorrelioMDFeJobVO).AddValueQRCode;

                //Exibe o tab DFe somente se o cnpj for central
                int index = -1;
                // The DFe tab is located by its exact caption, so the caption must stay "DFe" for
                // the visibility switch below to reach it.
                for (int t = 0; t < this.tabCtrlJob.Tabs.Count; t++)
                {
                    if (this.tabCtrlJob.Tabs[t].Text == "DFe")
                    {
                        index = t;
                        break;
                    }
                }

                // In the central ambient, the DFe tab, the synchronous web service option and the
                // orientation radios are shown, and the parallelism label and box move to the
                // right-hand column.
                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    this.tabCtrlJob.Tabs[index].Visible = true;

                    this.chkUseSyncWS.Visible = true;
                    // chkUseSyncWS is checked on every load in this branch, whatever the job
                    // holds.
                    this.chkUseSyncWS.Checked = true;
                    this.chkUseSyncWS.Enabled = true;

                    this.label5.Location = new Point(501, 138);
                    this.label5.Size = new Size(60, 13);
                    this.label5.TabIndex = 93;
                    this.label5.Text = "Paralelismo";
                    this.txtSyncParalelism.Location = new Point(468, 134);
                    // MinValue 0 lets the user type values under 10, even though a loaded value
                    // under 10 is shown as 10.
                    this.txtSyncParalelism.MinValue = 0;
                    this.txtSyncParalelism.TabIndex = 94;
                    this.txtSyncParalelism.Visible = true;
                    this.label5.Visible = true;
                    this.rbPortrait.Visible = true;
                    this.rbLandscape.Visible = true;
                    // Both radios mirror one flag: PrintDAMDFeInPortrait true checks Portrait, and
                    // false checks Landscape.
                    this.rbLandscape.Checked = !(this._job as TorrelioMDFeJobVO).PrintDAMDFeInPortrait;
                    this.rbPortrait.Checked = (this._job as TorrelioMDFeJobVO).PrintDAMDFeInPortrait;
                }
                else
                {
                    // Outside the central ambient, the layout is compacted: the DFe tab, the sync
                    // option and the landscape formulary fields are hidden, portrait is forced,
                    // and the remaining controls are moved up to fill the gaps.
                    this.tabCtrlJob.Tabs[index].Visible = false;
                    this.chkUseSyncWS.Visible = false;
                    this.label5.Location = new Point(39, 138);
                    this.label5.Size = new Size(125, 138);
                    this.label5.TabIndex = 95;
                    this.label5.Text = "Paralelismo para emissão";
                    this.txtSyncParalelism.Location = new Point(6, 134);
                    this.txtSyncParalelism.MinValue = 0;
                    this.txtSyncParalelism.TabIndex = 96;
                    this.rbPortrait.Visible = false;
                    this.rbLandscape.Visible = false;
                    this.rbPortrait.Checked = true;
                    this.rbLandscape.Checked = false;
                    this.ultraLabel31.Text = "Retrato (contingência):";
                    this.ultraLabel9.Text = "Retrato:";
                    // These texts replace the two assigned just above, so the labels end with the
                    // MDF-e formulary captions.
                    this.ultraLabel31.Text = "Formulário MDF-e (contingência):";
                    this.ultraLabel9.Text = "Formulário MDF-e:";

                    //Retira os formulários landscape
                    this.rbLandscape.Visible = false;
                    this.btnLandscapeContingencyFormulary.Visible = false;
                    this.btnLandscapeFormulary.Visible = false;
                    this.txtLandscapeContingencyFormularyMDFe.Visible = false;
                    this.ultraLabel30.Visible = false;
                    this.txtLandscapeFormularyMDFe.Visible = false;
                    this.ultraLabel32.Visible = false;
                    this.rbPortrait.Visible = false;
                    this.rbLandscape.Visible = false;

                    //Reescreve os itens 
                    this.ultraLabel9.Location = new Point( 9, 16 );
                    this.ultraLabel9.Size     = new Size( 44, 14 );
                    // The portrait formulary box takes the first row and the contingency box the
                    // second, both 281 pixels wide.
                    this.txtPortraitFormularyMDFe.Location = new Point( 189, 13 );
                    this.txtPortraitFormularyMDFe.Size     = new Size( 281, 21 );
                    this.ultraButton2.Location = new Point( 477, 38 );

                    this.ultraLabel31.Location = new Point( 9, 43 );
                    this.ultraLabel31.Size     = new Size( 119, 14 );
                    this.txtPortraitContingencyFormularyMDFe.Location = new Point( 189, 40 );
                    this.txtPortraitContingencyFormularyMDFe.Size     = new Size( 281, 21 );
                    this.ultraButton1.Location = new Point( 477, 11 );

                    this.ultraLabel18.Location = new Point( 9, 76 );
                    this.txtNPrint.Location    = new Point( 136, 73 );
                    this.ultraLabel15.Location = new Point( 194, 76 );
                    this.txtInitialTag.Location = new Point( 259, 73 );
                    this.ultraLabel10.Location = new Point( 387, 76 );
                    this.txtFinalTag.Location  = new Point( 440, 73 );
                    // The three group boxes are shifted up to follow the compacted formulary rows.
                    this.ultraGroupBox8.Location = new Point(-1, 99);
                    this.ultraGroupBox9.Location = new Point(-1, 177);
                    this.ultraGroupBox3.Location = new Point(9, 249);
                }

                this.txtInfAdicInfCplLineBreakerCharacters.Text = (this._job as TorrelioMDFeJobVO).InfAdicInfCplLineBreakerCharacters;
                // Both print breaker numbers are shown as plain text through ToString.
                this.txtInfAdicPrintBreakermdfe.Text = (this._job as TorrelioMDFeJobVO).InfAdicPrintBreaker.ToString();
                this.txtInfAdicPrintBreakerLandscapeMdfe.Text = (this._job as TorrelioMDFeJobVO).InfAdicPrintBreakerLandscape.ToString();

                //Check que define se irá incluir nomenclatura no nome do arquivo de integração TXT em caso de erro de schema
                this.chkGenerateErrorIntegrationOnSchemaFail.Checked = (this._job as TORRELIOEletronicJobVO).GenerateErrorIntegrationOnSchemaFail;

                //Check para tratar novos chegando de forma diferenciada que a perda ja fora informada
                this.chkHandleResentDocumentAsIntegration.Checked = (this._job as TORRELIOEletronicJobVO).HandleResentDocumentAsStatusFinalIntegration;

                //Check para buscar automaticamente os canceladoe no B2B
                this.chkSearchAutomaticallyB2BForCancel.Checked = (this._job as TORRELIOEletronicJobVO).SearchAutomaticallyB2BForCancel;

                //Check para utilizar PDF convencional, de acordo com a v4.2 (20180419)
                this.chkUseB2BLegacyDefaultName.Checked = (this._job as TORRELIOEletronicJobVO).UseB2BLegacyDefaultName;

                //Check para enviar PDF com o XML
                this.chkSendPDFWithXML.Checked = (this._job as TORRELIOEletronicJobVO).SendPDFWithXML;

                //Check para enviar B2B 1-1
                this.chkSendB2BOneToOne.Checked = (this._job as TORRELIOEletronicJobVO).SendB2BOneToOne;

                //Check para utilizar somente o nome do arquivo sem a chave no PDF de contingencia
                this.chkSendPdfB2bShortName.Checked = (this._job as TORRELIOEletronicJobVO).SendPdfB2bShortName;

                //Check que valida os Schemas antes de enviar o documento
                this.chkValidateSchemasBeforeSend.Checked = (this._job as TORRELIOEletronicJobVO).ValidateSchemasDocumentsBeforeSend;

                this.chkValidateUFBeforeSend.Checked = (this._job as TORRELIOEletronicJobVO).ValidateUFBeforeSend;

                //Remove caracteres especiais e acentuados
                this.chkRemoveSpecialAndAccentedCharacters.Checked = _job.RemoveSpecialAndAccentedCharacters;

                this.chkIntegrateProc.Checked = ((TORRELIOEletronicJobVO)this._job).IntegrateProc;

                // Automatic fields are appended as name and value rows; this table is not cleared
                // in the setter, unlike the output tree and the encode tables below.
                foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AutomaticField @field in this._job.AutomaticFields)
                {
                    this.tbAutomaticFields.Rows.Add(new object[] { @field.Name, @field.Value });
                }

                this.txtPJLHeader.Value = _job.PjlHeaderData;
                this.txtPJLFooter.Value = _job.PjlFooterData;

                // The connection box is blank only for a new job with no input connection; for any
                // other job InputConnection.name is read, so a saved job needs an input
                // connection.
                this.txtInputConn.Value = this._job.id == -1 &&
                                                this._job.InputConnection == null ?
                                                    string.Empty :
                                                    this._job.InputConnection.name;
                // The tree is cleared before LoadNodeSubTree rebuilds it, so a repeated assignment
                // does not stack old nodes.
                this.treeOutputConn.Nodes.Clear();

                // The encode tables are rebuilt on every assignment; their first column holds the
                // codes that the switches below put into the combos.
                this.dtEncodeType.Rows.Clear();
                this.dtEncodeType.Rows.Add(new object[] { "1", "UTF-8" });
                this.dtEncodeType.Rows.Add(new object[] { "2", "Default" });
                this.dtEncodeType.Rows.Add(new object[] { "3", "Unicode" });

                this.dtEncodeCompactType.Rows.Clear();
                // The compressed list offers only Unicode and UTF-8, matching the two cases of the
                // compressed switch.
                this.dtEncodeCompactType.Rows.Add(new object[] { "3", "Unicode" });
                this.dtEncodeCompactType.Rows.Add(new object[] { "1", "UTF-8" });

                //Codificações de arquivo TORRELIO API
                switch (_job.EncodeType)
                {
                    case JobEncodeType.None:
                    case JobEncodeType.UTF8:
                        this.cmbEncodeType.Value = 1;
                        break;
                    case JobEncodeType.Default:
                        this.cmbEncodeType.Value = 2;
                        break;
                    case JobEncodeType.Unicode:
                        this.cmbEncodeType.Value = 3;
                        break;
                }

                //Compactar codificações de arquivo TORRELIO API
                switch (_job.EncodeCompressType)
                {
                    // Other compress types, such as None or Default, leave the compressed combo
                    // unchanged.
                    case JobEncodeType.UTF8:
                        this.cmbEncodeCompactType.Value = 1;
                        break;
                    case JobEncodeType.Unicode:
                        this.cmbEncodeCompactType.Value = 3;
                        break;
                }

                this.txtJobKey.Value = _job.JobKey;
                this.txtEventsJobKey.Value = (this._job as TorrelioMDFeJobVO).EventsJobKey;
                this.txtFileFinalTag.Value = _job.FileFinalTag;

                // A null parent makes the job's root link a top-level node; group links add their
                // children recursively.
                this.LoadNodeSubTree(_job.TORRELIOLinkComponent, null);

                // The flag is cleared before DoOperation, otherwise that method would return
                // without doing anything.
                _setting = false;

                DoOperation();
            }
        }

        /// <summary>
        /// Confirmar fechamento do formulário
        /// </summary>
        private void TORRELIOJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing without an OK result hands the event args to Utility.ConfirmFormClosing, but
            // only when _confirmFormClosing is set; every other close clears the main window's
            // message.
            if ( this.DialogResult != DialogResult.OK && _confirmFormClosing )
            {
                Utility.ConfirmFormClosing( e );
            }
            else
            {
                ConnectorMain.Instance.ShowMessage( string.Empty , MessageEnum.None );
            }
        }

        /// <summary>
        /// Configura as nomenclaturas
        /// </summary>
        private void GetNomenclatureConfig()
        {
            // The first row, id 0 with an empty name, is the no-nomenclature choice; DoOperation
            // treats blank combo text as that case.
            this.dtNomenclature.Rows.Add(new object[] { 0, string.Empty });

            // The fetched list is kept in _exportFileFormatList, and each format becomes an id and
            // name row; the table is not cleared first, so a second call adds the rows again.
            this._exportFileFormatList = this._exportFileFormatService.GetAll();
            foreach (var exportFormat in this._exportFileFormatList)
            {
                this.dtNomenclature.Rows.Add(new object[] { exportFormat.Id, exportFormat.Name });
            }
        }

        /// <summary>
        /// Adds one tree node per link and recurses into groups, so a group holding two single
        /// links and a nested group produces a tree of the same shape.
        /// </summary>
        private void LoadNodeSubTree( JalvaTec.eForms.VO.Connection.OutputConnection.TORRELIOLinkComponentVO link , Infragistics.Win.UltraWinTree.UltraTreeNode parentNode )
        {
            if( link != null )
            {
                //recupera informações de conexão de saída
                Infragistics.Win.UltraWinTree.UltraTreeNode node = new Infragistics.Win.UltraWinTree.UltraTreeNode( (link.OutputConnection.id.ToString() + link.GetType().ToString() ), link.OutputConnection.name );
                // DataKey holds the link itself, which DoOperation inspects to tell group nodes
                // from single outputs.
                node.DataKey = link;

                if( parentNode != null )
                {
                    // A key already present under the same parent is not added again.
                    if( !parentNode.Nodes.Exists( node.Key ) )
                        parentNode.Nodes.Add( node );
                }
                else
                {
                    if( !this.treeOutputConn.Nodes.Exists( node.Key ) )
                        this.treeOutputConn.Nodes.Add( node );
                }

                // Only group links have children, and each child is loaded with the new node as
                // its parent.
                if( link is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO )
                {
                    foreach( JalvaTec.eForms.VO.Connection.OutputConnection.TORRELIOLinkComponentVO subLink in ( link as JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO ).TORRELIOLinkComponent )
                    {
                        this.LoadNodeSubTree( subLink , node );
                    }
                }
            }
        }

        /// <summary>
        /// Metodo que habilita e desabilita os controles na dialog
        /// </summary>
        private void DoOperation()
        {
            // While _setting is true the method exits, which skips it during Job loading and makes
            // any call arriving while it changes the check boxes below return at once.
            if( this._setting )
                return;

            this._setting = true;

            // Reusing the series and number is allowed only with automatic contingency sending,
            // and the option is unchecked whenever it becomes unavailable.
            this.chkReuseSerieNDoc.Enabled = this.chkAutomateContingDocGenSend.Checked;
            if (!this.chkReuseSerieNDoc.Enabled)
                this.chkReuseSerieNDoc.Checked = false;

            // The short PDF name option can be used only when no nomenclature is chosen, and it is
            // unchecked once one is.
            this.chkSendPdfB2bShortName.Enabled = string.IsNullOrWhiteSpace(this.cmbNomenclature.Text);

            if (!string.IsNullOrWhiteSpace(this.cmbNomenclature.Text))
                this.chkSendPdfB2bShortName.Checked = false;

            // Treating resent documents as integration disables the reprint option; this method
            // does not enable it again when the box is unchecked.
            if (this.chkHandleResentDocumentAsIntegration.Checked)
                this.chkHandleResentDocumentAsReprint.Enabled = false;

            this._setting = false;

            // FillJobVO runs after the flag is cleared and before the button states, which read
            // _job.InputConnection.
            this.FillJobVO();

            // Output buttons follow the tree: with no input connection all are off; a selected
            // group allows add and remove; a selected single output allows edit and remove; a tree
            // with nodes but no selection allows nothing; an empty tree allows only add.
            if (this._job.InputConnection != null)
            {
                if (this.treeOutputConn.SelectedNodes.Count > 0)
                {
                    if (this.treeOutputConn.SelectedNodes[0].DataKey is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO)
                    {
                        this.btnAddOutput.Enabled = true;
                        this.editButton.Enabled = false;
                        this.removeButton.Enabled = true;
                    }
                    else
                    {
                        this.btnAddOutput.Enabled = false;
                        this.editButton.Enabled = true;
                        this.removeButton.Enabled = true;
                    }
                }
                else if (this.treeOutputConn.Nodes.Count > 0)
                {
                    this.btnAddOutput.Enabled = false;
                    this.editButton.Enabled = false;
                    this.removeButton.Enabled = false;
                }
                else
                {
                    this.btnAddOutput.Enabled = true;
                    this.editButton.Enabled = false;
                    this.removeButton.Enabled = false;
                }
            }
            else
            {
                this.btnAddOutput.Enabled = false;
                this.editButton.Enabled = false;
                this.removeButton.Enabled = false;
            }

            // Save is enabled exactly when Validation returns true.
            this.btnSave.Enabled = this.Validation();
        }
    }
}
