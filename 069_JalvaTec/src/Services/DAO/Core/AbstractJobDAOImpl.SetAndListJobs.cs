/*
 * Reads, updates and deletes job rows in TBNDDJOB together with their link components, formularies
 * and per-type settings. SetTorrelioJob reads settings from whichever job value object it is given
 * into locals with defaults, points the job at the link component id returned by
 * ADDNDDLinkComponent, and writes everything in one parameterized UPDATE. It then removes the
 * previous link component hierarchy and calls UpdateJobForms. RemoveTorrelioJob deletes the
 * dependent rows first, then the job row, then its link component hierarchy. The FindAll methods
 * return job rows filtered by KIND; all except FindAllSimpleJobs pass the DAO's shared
 * dbTransaction along with dbConnection.
 */
using JalvaTec.eForms.Remoting;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Security;
using JalvaTec.Services.Business.TorrelioJob;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Linq.Expressions;
using JalvaTec.eForms.EPrint.Core;
using Newtonsoft.Json;
using JalvaTec.eForms.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO
    {
        #region Métodos

        /// <summary>
        /// Altera um objeto Job
        /// </summary>
        /// <param name="objTorrelioJob">Job a ser alterado.</param>
        public void SetTorrelioJob(JalvaTec.eForms.VO.Job.TorrelioJobVO objTorrelioJob)
        {
            // Every value written by the UPDATE starts with a default, so a job type that never
            // sets a field still writes that default; the id parameters below write DBNull for any
            // value that is 0 or less.
            string costumerName = string.Empty;
            string cteFormularyXml = string.Empty;
            string cteLandscapeFormularyXml = string.Empty;
            string mdfeFormularyXml = string.Empty;
            string eventsJobKey = null;
            string fPowerBIConfig = string.Empty;
            string versionConfig = string.Empty;
            int FileSize = 0;
            int B2BEmailAccountId = InitField.iNumberOpt;
            int B2BBodySubjectId = InitField.iNumberOpt;
            int cteFormularyId = InitField.iNumberOpt;
            int cteLandscapeFormularyId = InitField.iNumberOpt;
            int portraitFormularyMDFe = InitField.iNumberOpt;
            int ClearableFieldsId = InitField.iNumberOpt;
            int dynamicFieldId = InitField.iNumberOpt;
            // Jobs outside the NFe/CTe/MDFe branch keep ETIMEOUT 1, FORMULARYTYPE 1 and, further
            // down, CREATEALLPRODUCTSLINE true (1), because only the NFe branch overwrites that
            // last one.
            int ETimeOut = 1;
            int ContingencyType = InitField.iNumberOpt;
            int SendTimeout = 0;
            int ReturnReceiptTimeOut = 0;
            int ContingencyEpecTotalPrint = InitField.iNumberOpt;
            short FormularyType = 1;
            bool grouped = false;
            bool useOnlyFormsOutput = false;
            bool validateDocumentsBeforeSend = false;
            bool useMedicalSummaryLine = false;
            bool ignoreFirstMedicalLine = false;
            bool automaticPrintForCancel = false;
            bool NotPrintDetVag = false;
            bool HideREMDocuments = false;
            bool SendPDFWithXML = false;
            bool SendOtherDocsWithPDF = false;
            bool useErrorIntegration = false;
            bool AutomateNullify = false;
            bool AutomateCanInu = false;
            bool AutomateContingDocGen = false;
            bool AutomateContingDocGenRet = false;
            bool reuseSerieNDocNormal = false;
            bool ignoreMedicalData = false;
            bool SequentialPrint = false;
            bool IgnoreKeyChanges = false;
            bool addvICMSSTOnEPEC = false;
            bool processB2BInContingency = false;
            bool UseSyncWS = false;
            bool CreateAllProductsLine = true;
            long integrationId = InitField.iNumberOpt;
            long FormatFieldsId = InitField.iNumberOpt;
            // Zero here means no SVC connection; the > 0 test when the parameter is added turns it
            // into DBNull.
            long svcConnectionId = 0;

            /* -------------------------------- */
            /* formulário NFe, CTe e MDFe       */
            /* -------------------------------- */
            if (objTorrelioJob is TorrelioNfeJobVO || objTorrelioJob is TorrelioCteJobVO || objTorrelioJob is TorrelioMDFeJobVO)
            {
                // All three accepted types are cast to TORRELIOEletronicJobVO, so each must derive
                // from it or this cast throws InvalidCastException.
                TORRELIOEletronicJobVO cte = (TORRELIOEletronicJobVO)objTorrelioJob;

                // These shared electronic-document settings are copied for NFe, CTe and MDFe jobs
                // alike, before the type-specific branches below add their own values.
                FileSize = cte.FileSize;
                costumerName = cte.FileIntegration;
                ETimeOut = cte.ETimeOut;

                grouped = cte.Grouped;
                SendPDFWithXML = cte.SendPDFWithXML;
                SendOtherDocsWithPDF = cte.SendOtherDocumentsWithPDF;
                useErrorIntegration = cte.GenerateErrorIntegration;
                useOnlyFormsOutput = objTorrelioJob.UseOnlyFormsOutput;
                UseSyncWS = objTorrelioJob.UseSyncWS;

                // For MDFe jobs, USESYNCWS is always written as 1, whatever UseSyncWS holds on the
                // value object.
                if (objTorrelioJob is TorrelioMDFeJobVO) UseSyncWS = true;

                validateDocumentsBeforeSend = cte.ValidateDocumentsBeforeSend;
                ReturnReceiptTimeOut = cte.ReturnReceiptTimeout;
                AutomateNullify = cte.AutomateNullifyNormal;
                AutomateCanInu = cte.AutomateCanInu;
                AutomateContingDocGen = cte.AutomateContingencyDocumentsGenerationSend;
                AutomateContingDocGenRet = cte.AutomateContingencyDocumentsGenerationReturn;
                reuseSerieNDocNormal = cte.ReuseSerieAndNDocNormal;
                SendTimeout = cte.SendTimeout;
                SequentialPrint = cte.SequentialPrint;
                IgnoreKeyChanges = cte.IgnoreAccessKeyChanges;
                // versionConfig is set only here, so every other job type falls back to "1.0" when
                // VERSIONDLL is written.
                versionConfig = cte.VersionDll;
                // Each linked collection is optional; when it is null, its id keeps the default
                // and is written as DBNull.
                if (cte.ClearableFieldsCollection != null)
                    ClearableFieldsId = cte.ClearableFieldsCollection.Id;

                if (cte.Integration != null)
                    integrationId = cte.Integration.Id;

                if (cte.FormatFieldsCollection != null)
                    FormatFieldsId = cte.FormatFieldsCollection.Id;
                /* -------------------------------- */
                /* formulário NFe               */
                /* -------------------------------- */
                TorrelioNfeJobVO nfe = objTorrelioJob as TorrelioNfeJobVO;
                // The NFe, MDFe and CTe branches are tried in turn with "as" casts, so exactly one
                // of them fills the type-specific locals.
                if (nfe != null)
                {
                    B2BEmailAccountId = nfe.B2BEmailAccountId;
                    B2BBodySubjectId = nfe.B2BBodySubjectId;
                    useMedicalSummaryLine = nfe.UseMedicalSummaryLine;
                    ignoreFirstMedicalLine = nfe.IgnoreFirstMedicalLine;
                    automaticPrintForCancel = nfe.AutomaticPrintForCancel;
                    ContingencyType = nfe.ContingencyType;
                    ignoreMedicalData = nfe.IgnoreMedicalData;
                    CreateAllProductsLine = nfe.CreateAllProductsLine;
                    eventsJobKey = nfe.EventsJobKey;
                    ContingencyEpecTotalPrint = nfe.ContingencyEPECTotalPrint;
                    processB2BInContingency = nfe.ProcessB2BInContingency;

                    // Only the NFe and MDFe branches read DynamicField, so CTe and filter jobs
                    // write DYNAMICFIELDID as DBNull whenever the default is not positive.
                    if (objTorrelioJob.DynamicField != null)
                        dynamicFieldId = objTorrelioJob.DynamicField.ID;

                    // SVCConnection is cast to ConnectionVO to read its id; an object of any other
                    // type would throw InvalidCastException here.
                    if (nfe.SVCConnection != null)
                        svcConnectionId = ((ConnectionVO)nfe.SVCConnection).id;
                    
                    if (nfe.PowerBIConfig != null)
                        {
                            // The Power BI settings are stored as a JSON string produced by
                            // Json.NET; when there is none, the empty string is written as DBNull.
                            fPowerBIConfig = Newtonsoft.Json.JsonConvert.SerializeObject(nfe.PowerBIConfig);
                        }
                }
                else
                {
                    /* MDFe */
                    TorrelioMDFeJobVO mdfe = objTorrelioJob as TorrelioMDFeJobVO;
                    if (mdfe != null)
                    {
                        // MDFe jobs store their formulary both as encoded XML and as the portrait
                        // formulary id in MDFEFORMULARYSETTINGSID. PortraitFormularyMDFe must be
                        // set, or reading its Id throws.
                        mdfeFormularyXml = EncodeMDFeFormulary(mdfe);
                        portraitFormularyMDFe = mdfe.PortraitFormularyMDFe.Id;
                        eventsJobKey = mdfe.EventsJobKey;
                        B2BEmailAccountId = mdfe.B2BEmailAccountId;
                        B2BBodySubjectId = mdfe.B2BBodySubjectId;
                        if (objTorrelioJob.DynamicField != null)
                            dynamicFieldId = objTorrelioJob.DynamicField.ID;
                    }
                    else
                    {
                        /* CTe */
                        TorrelioCteJobVO cteJob = objTorrelioJob as TorrelioCteJobVO;
                        if (cteJob != null)
                        {
                            // CTe jobs store the formulary as encoded XML and its id in
                            // FORMULARYSETTINGSID; FormularyCTe must not be null.
                            cteFormularyXml = EncodeCTeFormulary(cteJob);
                            cteFormularyId = cteJob.FormularyCTe.Id;

                            // verifica se ambiente central
                            if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            {
                                // FormularyType and the landscape formulary are read only in a
                                // central environment, matching the extra columns added to the
                                // UPDATE under the same test. Type 3 is the only value that also
                                // encodes FormularyCTeLandscape, which must then be non-null.
                                FormularyType = cteJob.FormularyType;
                                if (cteJob.FormularyType == 3)
                                {
                                    cteLandscapeFormularyXml = EncodeCTeLandscapeFormulary(cteJob);
                                    cteLandscapeFormularyId = cteJob.FormularyCTeLandscape.Id;
                                }
                            }
                            B2BEmailAccountId = cteJob.B2BEmailAccountId;
                            B2BBodySubjectId = cteJob.B2BBodySubjectId;
                            NotPrintDetVag = cteJob.NotPrintDetVag;
                            HideREMDocuments = cteJob.HideRemDocuments;
                            ContingencyEpecTotalPrint = cteJob.ContingencyEPECTotalPrint;
                            addvICMSSTOnEPEC = cteJob.AddvICMSSTOnEPEC;
                            eventsJobKey = cteJob.EventsJobKey;
                            if (cteJob.SVCConnection != null)
                                svcConnectionId = ((ConnectionVO)cteJob.SVCConnection).id;

                            if (cteJob.PowerBIConfig != null)
                            {
                                fPowerBIConfig = Newtonsoft.Json.JsonConvert.SerializeObject(cteJob.PowerBIConfig);
                            }
                        }
                    }
                }
            }
            else if (objTorrelioJob is TorrelioFilterJobVO)
            {
                // Filter jobs contribute only their file integration name and integration id.
                // Every other electronic setting keeps its default.
                costumerName = ((TorrelioFilterJobVO)objTorrelioJob).FileIntegration;

                if (((TorrelioFilterJobVO)objTorrelioJob).Integration != null)
                    integrationId = ((TorrelioFilterJobVO)objTorrelioJob).Integration.Id;
            }

            /* -------------------------------------------------------------- */
            /* Verifica se o jobs possui um componente de Link.               */
            /* -------------------------------------------------------------- */
            string qu = "SELECT JOB.NDDLINKCOMPONENTID FROM TBNDDJOB JOB WHERE ID = " + objTorrelioJob.id.ToString();
            // The current NDDLINKCOMPONENTID is read before the UPDATE overwrites it, so the old
            // hierarchy can still be found and removed afterwards.
            DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, qu);
            int previousTorrelioLinkComponentId = InitField.iNumberOpt;
            int oldTorrelioLinkComponentId = InitField.iNumberOpt;
            if (data.Tables[0].Rows.Count > 0)
            {
                try
                {
                    // A NULL column makes Convert.ToInt32 throw InvalidCastException. The empty
                    // catch then leaves the default, so no previous hierarchy is removed.
                    previousTorrelioLinkComponentId = Convert.ToInt32(data.Tables[0].Rows[0]["NDDLINKCOMPONENTID"]);
                }
                catch { }
                // The id returned here becomes the job's NDDLINKCOMPONENTID. When no job row
                // matches, this call is skipped and the default id is written, which becomes
                // DBNull if it is -1 or less.
                oldTorrelioLinkComponentId = ADDNDDLinkComponent(objTorrelioJob.TORRELIOLinkComponent, true,
                    InitField.iNumberOpt);
            }

            // Each {0} becomes the provider's parameter prefix, and every placeholder must have a
            // matching paramsSet.Add with the same name, or the command fails for the unbound
            // parameter.
            string FieldsList = @"
                JOBNAME = {0}JOBNAME,
                SEQUENTIALCONTROL = {0}SEQUENTIALCONTROL,
                LOTSIZE = {0}LOTSIZE,
                KIND = {0}KIND,
                GROUPED = {0}GROUPED,
                FILESIZE = {0}FILESIZE,
                ETIMEOUT = {0}ETIMEOUT,
                FORMULARYSETTINGSID = {0}FORMULARYSETTINGSID,
                MDFEFORMULARYSETTINGSID = {0}MDFEFORMULARYSETTINGSID,
                CTEFORMULARYXML = {0}CTEFORMULARYXML,
                MDFEFORMULARYXML = {0}MDFEFORMULARYXML,
                FILEINTEGRATION = {0}FILEINTEGRATION,
                PJLHEADERDATA = {0}PJLHEADERDATA,
                PJLFOOTERDATA = {0}PJLFOOTERDATA,
                INPUTCONNECTIONID = {0}INPUTCONNECTIONID,
                NDDLINKCOMPONENTID = {0}NDDLINKCOMPONENTID,
                AUTOMATICFIELDS = {0}AUTOMATICFIELDS,
                ADDITIONALDATAAUTOMATICFIELDS = {0}ADDITIONALDATAAUTOMATICFIELDS,
                ENCODETYPEID = {0}ENCODETYPEID,
                B2BEMAILACCOUNTID = {0}B2BEMAILACCOUNTID,
                B2BBODYSUBJECTID = {0}B2BBODYSUBJECTID,
                DYNAMICFIELDID = {0}DYNAMICFIELDID,
                CLEARABLEFIELDSID = {0}CLEARABLEFIELDSID,
                USEONLYFORMSOUTPUT = {0}USEONLYFORMSOUTPUT,
                INTEGRATIONID = {0}INTEGRATIONID,
                VALIDATEDOCUMENTSBEFORESEND = {0}VALIDATEDOCUMENTSBEFORESEND,
                USEMEDICALSUMMARYLINE = {0}USEMEDICALSUMMARYLINE,
                IGNOREFIRSTMEDICALLINE = {0}IGNOREFIRSTMEDICALLINE,
                AUTOMATICPRINTFORCANCEL = {0}AUTOMATICPRINTFORCANCEL,
                CONTINGENCYTYPE = {0}CONTINGENCYTYPE,
                NOTPRINTDETVAG = {0}NOTPRINTDETVAG,
                HIDEREMDOCUMENTS = {0}HIDEREMDOCUMENTS,
                SENDPDFWITHXML = {0}SENDPDFWITHXML,
                SENDOTHERDOCSWITHPDF = {0}SENDOTHERDOCSWITHPDF,
                USEERRORINTEGRATION = {0}USEERRORINTEGRATION,
                RETURNRECEIPTTIMEOUT = {0}RETURNRECEIPTTIMEOUT,
                CERTNAME = {0}CERTNAME,
                AUTOMATENULLIFY = {0}AUTOMATENULLIFY,
                AUTOMATECANINU = {0}AUTOMATECANINU,
                AUTOMATECONTINGDOCGEN = {0}AUTOMATECONTINGDOCGEN,
                REUSESERIENDOC = {0}REUSESERIENDOC,
                SENDTIMEOUT = {0}SENDTIMEOUT,
                IGNOREMEDICAL = {0}IGNOREMEDICAL,
                FORMATFIELDSID = {0}FORMATFIELDSID,
                AUTOMATECONTINGDOCGENRET = {0}AUTOMATECONTINGDOCGENRET,
                JOBKEY = {0}JOBKEY,
                FILEFINALTAG = {0}FILEFINALTAG,
                SEQUENTIALPRINT = {0}SEQUENTIALPRINT,
                IGNOREKEYCHANGES = {0}IGNOREKEYCHANGES,
                CREATEALLPRODUCTSLINE = {0}CREATEALLPRODUCTSLINE,
                CONFIGXML = {0}CONFIGXML,
                JOBKEYEVENTS = {0}JOBKEYEVENTS,
                SVCCONNECTIONID = {0}SVCCONNECTIONID,
                VERSIONDLL = {0}VERSIONDLL,
                EXPORTFILEFORMATID = {0}EXPORTFILEFORMATID,
                USESYNCWS = {0}USESYNCWS,
                POWERBICONFIG = {0}POWERBICONFIG";
            /* -------------------------------- */
            // se ambiente central, verifica se formulario paisagem
            if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // These three columns are appended only in a central environment; the parameters
                // for them are added under the same test further down, so the two conditions must
                // stay in step.
                FieldsList += @",
                FORMULARYLANDSCAPESETTINGSID = {0}FORMULARYLANDSCAPESETTINGSID,
                FORMULARYTYPE = {0}FORMULARYTYPE,
                CTELANDSCAPEFORMULARYXML = {0}CTELANDSCAPEFORMULARYXML";
            }
            /* -------------------------------- */
            string query = @"
                UPDATE TBNDDJOB SET
                " + FieldsList + @"
                WHERE ID = {0}ID";
            // For a prefix such as "@", "JOBNAME = {0}JOBNAME" becomes "JOBNAME = @JOBNAME" and
            // the final clause becomes "WHERE ID = @ID".
            query = string.Format(query, dbProvider.DBParameterPrefix());
            /* -------------------------------- */
            DataBaseParameters paramsSet = new DataBaseParameters(DatabaseContext.Instance.Provider);
            paramsSet.Add("JOBNAME", objTorrelioJob.jobName);
            paramsSet.Add("SEQUENTIALCONTROL", objTorrelioJob.sequentialControl);
            paramsSet.Add("LOTSIZE", objTorrelioJob.lotSize);
            // KIND is written as DBNull unless it is 0 or greater. For example, a kind of -1
            // stores NULL, while 0 and 5 are stored as they are.
            paramsSet.Add("KIND", objTorrelioJob.kind > -1 ? objTorrelioJob.kind : (object)DBNull.Value);
            // Booleans are stored as 1 or 0 throughout this parameter list.
            paramsSet.Add("GROUPED", grouped ? 1 : 0);
            paramsSet.Add("FILESIZE", FileSize);
            paramsSet.Add("ETIMEOUT", ETimeOut);
            paramsSet.Add("FORMULARYSETTINGSID", cteFormularyId > 0 ? cteFormularyId : (object)DBNull.Value);
            paramsSet.Add("MDFEFORMULARYSETTINGSID", portraitFormularyMDFe > 0 ? portraitFormularyMDFe : (object)DBNull.Value);
            paramsSet.Add("CTEFORMULARYXML", cteFormularyXml);
            paramsSet.Add("MDFEFORMULARYXML", mdfeFormularyXml);
            // Only an exact empty string becomes DBNull. A null name is passed on as null, and a
            // name of only spaces is kept.
            paramsSet.Add("FILEINTEGRATION", costumerName != string.Empty ? costumerName : (object)DBNull.Value);
            paramsSet.Add("PJLHEADERDATA", objTorrelioJob.PjlHeaderData != string.Empty ? objTorrelioJob.PjlHeaderData : (object)DBNull.Value);
            paramsSet.Add("PJLFOOTERDATA", objTorrelioJob.pjlFooterData != string.Empty ? objTorrelioJob.pjlFooterData : (object)DBNull.Value);
            // InputConnection is required: it is cast to ConnectionVO and its id is read with no
            // null check.
            paramsSet.Add("INPUTCONNECTIONID", ((ConnectionVO)objTorrelioJob.InputConnection).id);
            // The test here is > -1 rather than > 0, so a link component id of 0 would be stored.
            paramsSet.Add("NDDLINKCOMPONENTID", oldTorrelioLinkComponentId > -1 ? oldTorrelioLinkComponentId : (object)DBNull.Value);
            paramsSet.Add("AUTOMATICFIELDS", EncodeAutomaticFields(objTorrelioJob.AutomaticFields));
            paramsSet.Add("ADDITIONALDATAAUTOMATICFIELDS", EncodeAddicionalData(objTorrelioJob.DadosAdicionais));
            // The encode type enum is stored through GetHashCode rather than an explicit cast.
            paramsSet.Add("ENCODETYPEID", objTorrelioJob.EncodeType.GetHashCode());
            paramsSet.Add("B2BEMAILACCOUNTID", B2BEmailAccountId > 0 ? B2BEmailAccountId : (object)DBNull.Value);
            paramsSet.Add("B2BBODYSUBJECTID", B2BBodySubjectId > 0 ? B2BBodySubjectId : (object)DBNull.Value);
            paramsSet.Add("DYNAMICFIELDID", dynamicFieldId > 0 ? dynamicFieldId : (object)DBNull.Value);
            paramsSet.Add("CLEARABLEFIELDSID", ClearableFieldsId > 0 ? ClearableFieldsId : (object)DBNull.Value);
            paramsSet.Add("USEONLYFORMSOUTPUT", useOnlyFormsOutput ? 1 : 0);
            paramsSet.Add("INTEGRATIONID", integrationId > 0 ? integrationId : (object)DBNull.Value);
            paramsSet.Add("VALIDATEDOCUMENTSBEFORESEND", validateDocumentsBeforeSend ? 1 : 0);
            paramsSet.Add("USEMEDICALSUMMARYLINE", useMedicalSummaryLine ? 1 : 0);
            paramsSet.Add("IGNOREFIRSTMEDICALLINE", ignoreFirstMedicalLine ? 1 : 0);
            paramsSet.Add("AUTOMATICPRINTFORCANCEL", automaticPrintForCancel ? 1 : 0);
            paramsSet.Add("CONTINGENCYTYPE", ContingencyType > 0 ? ContingencyType : (object)DBNull.Value);
            paramsSet.Add("NOTPRINTDETVAG", NotPrintDetVag ? 1 : 0);
            paramsSet.Add("HIDEREMDOCUMENTS", HideREMDocuments ? 1 : 0);
            paramsSet.Add("SENDPDFWITHXML", SendPDFWithXML ? 1 : 0);
            paramsSet.Add("SENDOTHERDOCSWITHPDF", SendOtherDocsWithPDF ? 1 : 0);
            paramsSet.Add("USEERRORINTEGRATION", useErrorIntegration ? 1 : 0);
            paramsSet.Add("RETURNRECEIPTTIMEOUT", ReturnReceiptTimeOut);
            paramsSet.Add("CERTNAME", objTorrelioJob.CertName);
            paramsSet.Add("AUTOMATENULLIFY", AutomateNullify ? 1 : 0);
            paramsSet.Add("AUTOMATECANINU", AutomateCanInu ? 1 : 0);
            paramsSet.Add("AUTOMATECONTINGDOCGEN", AutomateContingDocGen ? 1 : 0);
            paramsSet.Add("REUSESERIENDOC", reuseSerieNDocNormal ? 1 : 0);
            paramsSet.Add("SENDTIMEOUT", SendTimeout);
            paramsSet.Add("IGNOREMEDICAL", ignoreMedicalData ? 1 : 0);
            paramsSet.Add("FORMATFIELDSID", FormatFieldsId > 0 ? FormatFieldsId : (object)DBNull.Value);
            paramsSet.Add("AUTOMATECONTINGDOCGENRET", AutomateContingDocGenRet ? 1 : 0);
            // Leading and trailing spaces are trimmed from the job key, so " ABC " is stored as
            // "ABC". A null key stays null.
            paramsSet.Add("JOBKEY", objTorrelioJob.JobKey?.Trim());
            paramsSet.Add("FILEFINALTAG", objTorrelioJob.FileFinalTag);
            paramsSet.Add("SEQUENTIALPRINT", SequentialPrint ? 1 : 0);
            paramsSet.Add("IGNOREKEYCHANGES", IgnoreKeyChanges ? 1 : 0);
            paramsSet.Add("CREATEALLPRODUCTSLINE", CreateAllProductsLine ? 1 : 0);
            paramsSet.Add("CONFIGXML", EncodeJobConfigXml(objTorrelioJob));
            paramsSet.Add("JOBKEYEVENTS", eventsJobKey?.Trim());
            paramsSet.Add("SVCCONNECTIONID", svcConnectionId > 0 ? svcConnectionId : (object)DBNull.Value);
            // A missing or blank DLL version is stored as "1.0".
            paramsSet.Add("VERSIONDLL", !string.IsNullOrWhiteSpace(versionConfig) ? versionConfig : "1.0");
            // With no export file format, DBNull is written; otherwise its Id is written.
            paramsSet.Add("EXPORTFILEFORMATID", objTorrelioJob.ExportFileFormat == null ? DBNull.Value : (object)objTorrelioJob.ExportFileFormat.Id);
            paramsSet.Add("USESYNCWS", UseSyncWS ? 1 : 0);
            paramsSet.Add("POWERBICONFIG", fPowerBIConfig != string.Empty ? fPowerBIConfig : (object)DBNull.Value);
            /* -------------------------------- */
            // se ambiente central, verifica se formulario paisagem
            if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // These values are added only under the same central-environment test that adds
                // the three columns to FieldsList.
                paramsSet.Add("FORMULARYLANDSCAPESETTINGSID", cteLandscapeFormularyId > 0 ? cteLandscapeFormularyId : (object)DBNull.Value);
                paramsSet.Add("FORMULARYTYPE", FormularyType);
                paramsSet.Add("CTELANDSCAPEFORMULARYXML", cteLandscapeFormularyXml);
            }
            /* -------------------------------- */
            paramsSet.Add("ID", objTorrelioJob.id);
            // The UPDATE runs inside the DAO's current dbTransaction, alongside the link component
            // work above and the cleanup below.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, paramsSet, false);

            // This cleanup runs after the UPDATE, so the job row already holds the id from
            // ADDNDDLinkComponent when the previous component's hierarchy is removed.
            if (previousTorrelioLinkComponentId > 0)
            {
                // If it's changing the Job's TORRELIOLinkComponent Information... delete
                // the old information in DB
                RemoveTORRELIOLinkComponentHierarchy(previousTorrelioLinkComponentId);
            }
            // Job forms are updated last, after the job row itself has been saved.
            this.UpdateJobForms(objTorrelioJob);
        }

        /// <summary>
        /// Deletes one job and its dependents by id. Formulary and destination-consultation rows go
        /// first, then the job row, then the link component hierarchy. All statements share
        /// dbConnection and dbTransaction.
        /// </summary>
        public void RemoveTorrelioJob(int id)
        {
            string query = "DELETE FROM TBFORMULARY WHERE NDDJOBID = " + id.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);

            query = "DELETE FROM TBDESTCONSULTATION WHERE JOBID = " + id.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);

            /* -------------------------------------------------------------- */
            /* Verifica se o jobs possui um componente de Link.               */
            /* -------------------------------------------------------------- */
            query = "SELECT JOB.NDDLINKCOMPONENTID FROM TBNDDJOB JOB WHERE ID = " + id.ToString();
            // The link component id must be read before the job row is deleted, because afterwards
            // there is no row to read it from.
            DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            int TORRELIOLinkComponentId = InitField.iNumberOpt;
            if (data.Tables[0].Rows.Count > 0)
            {
                // A NULL column is checked for explicitly, so the id keeps the default instead of
                // throwing. The same applies when no row matches.
                if (!data.Tables[0].Rows[0].IsNull("NDDLINKCOMPONENTID")) TORRELIOLinkComponentId = Convert.ToInt32(data.Tables[0].Rows[0]["NDDLINKCOMPONENTID"]);
            }
            query = "DELETE FROM TBNDDJOB WHERE ID = " + id.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);

            // This call is made even when the id is still the default, meaning no row or a NULL
            // column was found.
            RemoveTORRELIOLinkComponentHierarchy(TORRELIOLinkComponentId);
        }

        /// <summary>
        /// Pesquisa todos os jobs de NFe
        /// </summary>
        /// <returns>DataSet com jobs de NFe</returns>       
        public DataSet FindAllNfeJobs()
        {
            // Returns KIND 1 rows ordered by ID. The inner joins to TBNDDLINKCOMPONENT and
            // TBNFECONNECTION drop any job that lacks a link component or whose component has no
            // matching output. The left joins keep jobs with no executor thread or instance, and
            // those names come back null.
            string query = @"
                SELECT JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID, JOB.FILEINTEGRATION, NFEC.ID AS OUTPUTCONN,
                INP.NAME AS INPINPUTCONNECTIONNAME, JOB.AUTOMATICFIELDS, JOB.ENCODETYPEID, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM TBNDDJOB JOB INNER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                LEFT OUTER JOIN TBTHREADJOB EXE ON JOB.THREADID = EXE.ID
                INNER JOIN TBNDDLINKCOMPONENT LC ON JOB.NDDLINKCOMPONENTID = LC.ID
                INNER JOIN TBNFECONNECTION NFEC ON LC.OUTPUTID = NFEC.ID
                LEFT OUTER JOIN TBINSTANCE INST ON INST.ID = EXE.INSTANCEID
                WHERE JOB.KIND = 1 ORDER BY JOB.ID ASC";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }


        /// <summary>
        /// Pesquisa todos os jobs de CTe
        /// </summary>
        /// <returns>DataSet com jobs de CTe</returns>       
        public DataSet FindAllCteJobs(string dllVersion)
        {
            // Returns KIND 4 rows whose VERSIONDLL equals dllVersion. Single quotes are doubled so
            // the value stays one literal; for example, 1'2 becomes '1''2'. A null dllVersion
            // matches an empty string.
            string query = @"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID, JOB.FILEINTEGRATION,
                    INP.NAME AS INPINPUTCONNECTIONNAME, JOB.AUTOMATICFIELDS, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME, JOB.VERSIONDLL
                FROM
                    TBNDDJOB JOB
                    INNER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBTHREADJOB EXE ON JOB.THREADID = EXE.ID
                    LEFT OUTER JOIN TBINSTANCE INST ON INST.ID = EXE.INSTANCEID
                WHERE
                    JOB.KIND = 4 AND JOB.VERSIONDLL = '" + (dllVersion ?? string.Empty).Replace("'", "''") + @"'";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Pesquisa todos os jobs de MDFe
        /// </summary>
        /// <returns>DataSet com jobs de MDFe</returns>       
        public DataSet FindAllMDFeJobs()
        {
            // Returns KIND 7 rows. The inner join to TBCONNECTION drops jobs whose input
            // connection row is missing, while the left joins keep jobs with no executor or
            // instance.
            string query = @"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID, JOB.FILEINTEGRATION,
                    INP.NAME AS INPINPUTCONNECTIONNAME, JOB.AUTOMATICFIELDS, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    INNER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBTHREADJOB EXE ON JOB.THREADID = EXE.ID
                    LEFT OUTER JOIN TBINSTANCE INST ON INST.ID = EXE.INSTANCEID
                WHERE
                    JOB.KIND = 7";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Pesquisa todos os jobs de impressão
        /// </summary>
        /// <returns>DataSet com jobs de Forms</returns>       
        public DataSet FindAllFormsJobs()
        {
            // Returns KIND 0 rows using the same joins as the other lists, and also selects
            // ENCODETYPEID.
            string query = @"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID,
                    INP.NAME AS INPINPUTCONNECTIONNAME, JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, JOB.ENCODETYPEID, EXE.NAME AS EXECUTORNAME,
                    INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    INNER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBTHREADJOB EXE ON JOB.THREADID = EXE.ID
                    LEFT OUTER JOIN TBINSTANCE INST ON INST.ID = EXE.INSTANCEID
                WHERE
                    JOB.KIND = 0";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Pesquisa todos os jobs de DPS
        /// </summary>
        /// <returns>DataSet com jobs de DPS</returns>       
        public DataSet FindAllDPSJobs()
        {
            // Returns KIND 2 rows. Jobs without an executor thread still appear, with EXECUTORNAME
            // and INSTANCENAME as null.
            string query = @"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID, INP.NAME AS INPINPUTCONNECTIONNAME,
                    JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    INNER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBTHREADJOB EXE ON JOB.THREADID = EXE.ID
                    LEFT OUTER JOIN TBINSTANCE INST ON INST.ID = EXE.INSTANCEID
                WHERE
                    JOB.KIND = 2";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Pesquisa todos os jobs de FPS
        /// </summary>
        /// <returns>DataSet com jobs de FPS</returns>       
        public DataSet FindAllFPSJobs()
        {
            // Returns KIND 3 rows, joined to the input connection, executor thread and instance.
            string query = @"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID,
                    INP.NAME AS INPINPUTCONNECTIONNAME, JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    INNER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBTHREADJOB EXE ON JOB.THREADID = EXE.ID
                    LEFT OUTER JOIN TBINSTANCE INST ON INST.ID = EXE.INSTANCEID
                WHERE
                    JOB.KIND = 3";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Pesquisa todos os jobs de Filtros
        /// </summary>
        /// <returns>DataSet com jobs de Filtro</returns>       
        public DataSet FindAllFilterJobs()
        {
            // Returns KIND 5 rows and also selects ENCODETYPEID.
            string query = @"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID, JOB.FILEINTEGRATION,
                    INP.NAME AS INPINPUTCONNECTIONNAME, JOB.AUTOMATICFIELDS, JOB.ENCODETYPEID, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    INNER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBTHREADJOB EXE ON JOB.THREADID = EXE.ID
                    LEFT OUTER JOIN TBINSTANCE INST ON INST.ID = EXE.INSTANCEID
                WHERE
                    JOB.KIND = 5";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Pesquisa todos os jobs de CTe e NFe
        /// </summary>
        /// <returns>DataSet com jobs de CTe e NFe</returns>       
        public List<SimpleJobVO> FindAllSimpleJobs()
        {
            // The NFe and CTe enum members are turned into numbers with GetHashCode and joined
            // into the IN list.
            string query = "SELECT ID, JOBNAME FROM TBNDDJOB WHERE KIND IN (" + TorrelioJobType.NFe.GetHashCode().ToString() + "," + TorrelioJobType.CTe.GetHashCode().ToString() + ")";
            // This call passes only dbConnection and no dbTransaction, unlike the other queries
            // here.
            DataSet dataJobs = DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, query);
            List<SimpleJobVO> objListSimpleJob = new List<SimpleJobVO>();
            // Each row becomes one SimpleJobVO holding just the id and name. When no rows match,
            // the list is returned empty rather than null.
            foreach (DataRow row in dataJobs.Tables[0].Rows)
            {
                SimpleJobVO objSimpleJob = new SimpleJobVO();
                objSimpleJob.Id = Convert.ToInt32(row["ID"]);
                objSimpleJob.JobName = Convert.ToString(row["JOBNAME"]);
                objListSimpleJob.Add(objSimpleJob);
            }
            return objListSimpleJob;
        }
        #endregion Métodos
    }
}
