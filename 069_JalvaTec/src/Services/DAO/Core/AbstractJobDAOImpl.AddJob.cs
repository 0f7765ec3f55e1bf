/*
 * Inserts a job row into TBNDDJOB from a TorrelioJobVO, and converts a job's additional-data list
 * to and from XML. AddTorrelioJob first gathers settings that depend on the job's subtype into
 * locals that start at fixed defaults. It then binds them as named parameters, runs one INSERT on
 * the instance's dbConnection and dbTransaction, and reads back the identity. Last, it stores the
 * job's top-level formularies and their children through AddFormulary. The additional data goes
 * into the ADDITIONALDATAAUTOMATICFIELDS column as XML written by EncodeAddicionalData, and
 * DecodeAddicionalData reads that same layout back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using Newtonsoft.Json;
using System.Data;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, JalvaTec.Core.DAO.IDatabaseDAO
    {
        /// <summary>
        /// Adds the TORRELIO job.
        /// </summary>
        /// <param name="objTorrelioJob">The obj TORRELIO job.</param>
        public virtual int AddTorrelioJob(TorrelioJobVO objTorrelioJob)
        {
            // Each local below holds one column value and starts at the value written for job
            // types that never set it. For example, a form job leaves fileSize at 0 and eTimeOut
            // at 1.
            int fileSize = 0;
            string fileIntegration = string.Empty;
            int eTimeOut = 1;
            int? encodeIn = 1;
            string jobKeyRecepcao = string.Empty;
            int? formularyCTeOut = null;
            int? formularyCTeLandscape = null;
            int? formularyMDFeOut = null;
            string mdfeXmlFormulary = string.Empty;
            bool grouped = false;
            // Optional ids start at InitField.iNumberOpt. When the parameters are bound, each one
            // is sent only if it is greater than zero and becomes DBNull otherwise.
            int b2bEmailAccountId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            int b2bBodySubjectId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            int dynamicId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            int clearingId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            int portraitFormularyMDFeId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            bool onlyFormsOutput = false;
            long integrationId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            bool validateDocs = false;
            bool generateMedicalSummaryLine = false;
            bool ignoreFirstMedicalLine = false;
            int contingencyType = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            bool niirn = false;
            bool hrd = false;
            bool sendPDFWithXML = false;
            bool sendOtherDocumentsWithPDF = false;
            bool generateErrorIntegration = false;
            int returnReceiptTimeout = 0;
            bool automateNullify = false;
            bool automateCanInu = false;
            bool automateContingencyDocumentsGenerationSend = false;
            bool reuseSerieAndNDocNormal = false;
            int sendTimeout = 0;
            bool ignoreMedical = false;
            bool automaticPrintForCancel = false;
            long formatFieldsCollectionId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            bool automateContingencyDocumentsGenerationReturn = false;
            bool sequentialPrint = false;
            bool ignoreAccessKeyChanges = false;
            // createAllProductsLine is the only flag that starts true, so every non-NFe job stores
            // CREATEALLPRODUCTSLINE as 1.
            bool createAllProductsLine = true;
            string eventsJobKey = null;
            long connId = 0;
            string versionDll = string.Empty;
            int eventsExecutorId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            bool useSyncWS = false;
            string powerBIConfig = string.Empty;
            string cteLandscapeFormularyXml = string.Empty;
            int blockPrintFSDA = 0;
            // Nothing in this method changes these three, so every new job gets BLOCKPRINTFSDA 0
            // and the default enum values for print status and alert.
            BlockPrintStatusEnum printStatus = default(BlockPrintStatusEnum);
            BlockPrintAlertStatusEnum blockPrintAlert = default(BlockPrintAlertStatusEnum);

            // Sets the KIND code from the runtime type: form 0, NFe 1, DPS 2, FPS 3, CTe 4, filter
            // 5. The checks form an else-if chain, so the first matching type wins. NFe and CTe
            // get their codes inside the electronic branch below, and an MDFe job's kind is not
            // changed here.
            if (objTorrelioJob is TorrelioFormJobVO)
            {
                objTorrelioJob.kind = 0;
            }
            else if (objTorrelioJob is TorrelioDPSJobVO)
            {
                objTorrelioJob.kind = 2;
            }
            else if (objTorrelioJob is TorrelioFPSJobVO)
            {
                objTorrelioJob.kind = 3;
            }
            else if (objTorrelioJob is TorrelioFilterJobVO)
            {
                objTorrelioJob.kind = 5;
                // A filter job supplies only the integration file and the integration id; a null
                // Integration leaves the id at its unset start value.
                fileIntegration = ((TorrelioFilterJobVO)objTorrelioJob).FileIntegration;
                integrationId = ((TorrelioFilterJobVO)objTorrelioJob).Integration != null ? ((TorrelioFilterJobVO)objTorrelioJob).Integration.Id : JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            }
            else if (objTorrelioJob is TorrelioNfeJobVO || objTorrelioJob is TorrelioCteJobVO || objTorrelioJob is TorrelioMDFeJobVO)
            {
                // NFe, CTe and MDFe jobs are cast to TORRELIOEletronicJobVO, so all three must
                // derive from it. Jobs of other types keep the initial value of every setting read
                // in this block.
                fileSize = ((TORRELIOEletronicJobVO)objTorrelioJob).FileSize;
                fileIntegration = ((TORRELIOEletronicJobVO)objTorrelioJob).FileIntegration;
                eTimeOut = ((TORRELIOEletronicJobVO)objTorrelioJob).ETimeOut;

                clearingId = ((TORRELIOEletronicJobVO)objTorrelioJob).ClearableFieldsCollection != null ? ((TORRELIOEletronicJobVO)objTorrelioJob).ClearableFieldsCollection.Id : JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
                grouped = ((TORRELIOEletronicJobVO)objTorrelioJob).Grouped;
                integrationId = ((TORRELIOEletronicJobVO)objTorrelioJob).Integration != null ? ((TORRELIOEletronicJobVO)objTorrelioJob).Integration.Id : JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
                sendPDFWithXML = ((TORRELIOEletronicJobVO)objTorrelioJob).SendPDFWithXML;
                sendOtherDocumentsWithPDF = ((TORRELIOEletronicJobVO)objTorrelioJob).SendOtherDocumentsWithPDF;
                generateErrorIntegration = ((TORRELIOEletronicJobVO)objTorrelioJob).GenerateErrorIntegration;
                // These two settings are read from the base job type, so they need no cast.
                onlyFormsOutput = objTorrelioJob.UseOnlyFormsOutput;
                useSyncWS = objTorrelioJob.UseSyncWS;
                // An MDFe job always stores USESYNCWS as 1, whatever its own UseSyncWS holds.
                if (objTorrelioJob is TorrelioMDFeJobVO)
                    useSyncWS = true;
                validateDocs = ((TORRELIOEletronicJobVO)objTorrelioJob).ValidateDocumentsBeforeSend;
                returnReceiptTimeout = ((TORRELIOEletronicJobVO)objTorrelioJob).ReturnReceiptTimeout;
                automateNullify = ((TORRELIOEletronicJobVO)objTorrelioJob).AutomateNullifyNormal;
                automateCanInu = ((TORRELIOEletronicJobVO)objTorrelioJob).AutomateCanInu;
                automateContingencyDocumentsGenerationSend = ((TORRELIOEletronicJobVO)objTorrelioJob).AutomateContingencyDocumentsGenerationSend;
                automateContingencyDocumentsGenerationReturn = ((TORRELIOEletronicJobVO)objTorrelioJob).AutomateContingencyDocumentsGenerationReturn;
                reuseSerieAndNDocNormal = ((TORRELIOEletronicJobVO)objTorrelioJob).ReuseSerieAndNDocNormal;
                sendTimeout = ((TORRELIOEletronicJobVO)objTorrelioJob).SendTimeout;
                versionDll = objTorrelioJob.VersionDll;
                formatFieldsCollectionId = ((TORRELIOEletronicJobVO)objTorrelioJob).FormatFieldsCollection != null ? ((TORRELIOEletronicJobVO)objTorrelioJob).FormatFieldsCollection.Id : JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
                sequentialPrint = ((TORRELIOEletronicJobVO)objTorrelioJob).SequentialPrint;
                ignoreAccessKeyChanges = ((TORRELIOEletronicJobVO)objTorrelioJob).IgnoreAccessKeyChanges;
                dynamicId = objTorrelioJob.DynamicField != null ? objTorrelioJob.DynamicField.ID : JalvaTec.eForms.VO.Util.InitField.iNumberOpt;

                // Each electronic type then adds its own settings: NFe adds B2B, medical-line,
                // contingency and events values, while CTe and MDFe depend on the central ambient
                // flag.
                if (objTorrelioJob is TorrelioNfeJobVO)
                {
                    objTorrelioJob.kind = 1;
                    b2bEmailAccountId = ((TorrelioNfeJobVO)objTorrelioJob).B2BEmailAccountId;
                    b2bBodySubjectId = ((TorrelioNfeJobVO)objTorrelioJob).B2BBodySubjectId;
                    generateMedicalSummaryLine = ((TorrelioNfeJobVO)objTorrelioJob).UseMedicalSummaryLine;
                    ignoreFirstMedicalLine = ((TorrelioNfeJobVO)objTorrelioJob).IgnoreFirstMedicalLine;
                    contingencyType = ((TorrelioNfeJobVO)objTorrelioJob).ContingencyType;
                    ignoreMedical = ((TorrelioNfeJobVO)objTorrelioJob).IgnoreMedicalData;
                    automaticPrintForCancel = ((TorrelioNfeJobVO)objTorrelioJob).AutomaticPrintForCancel;
                    createAllProductsLine = ((TorrelioNfeJobVO)objTorrelioJob).CreateAllProductsLine;
                    eventsJobKey = ((TorrelioNfeJobVO)objTorrelioJob).EventsJobKey;
                    // Without an SVC connection, connId stays 0 and is later written as DBNull.
                    if (((TorrelioNfeJobVO)objTorrelioJob).SVCConnection != null)
                        connId = ((TorrelioNfeJobVO)objTorrelioJob).SVCConnection.id;
                }
                else if (objTorrelioJob is TorrelioCteJobVO Cte)
                {
                    Cte.kind = 4;
                    // In the central ambient a formulary id of zero or less becomes null, and a
                    // landscape formulary id is also taken when FormularyType is 3. Example:
                    // FormularyCTe.Id 7, FormularyType 3 and landscape Id 0 give
                    // FORMULARYSETTINGSID 7 and FORMULARYLANDSCAPESETTINGSID DBNull. FormularyCTe
                    // is dereferenced in both ambients, so it must be set.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        formularyCTeOut = Cte.FormularyCTe.Id > 0 ? Cte.FormularyCTe.Id : (int?)null;
                        if (Cte.FormularyType == 3)
                        {
                            formularyCTeLandscape = Cte.FormularyCTeLandscape.Id > 0 ? Cte.FormularyCTeLandscape.Id : (int?)null;
                        }
                    }
                    else
                    {
                        if (Cte.FormularyCTe.Id > 0)
                        {
                            formularyCTeOut = Cte.FormularyCTe.Id;
                        }
                        else
                            formularyCTeOut = null;
                    }
                    // encodeIn stays 1 for every non-CTe job. It reaches the database only through
                    // FORMULARYTYPE, which is written only in the central ambient.
                    encodeIn = (int)Cte.FormularyType;
                    b2bEmailAccountId = Cte.B2BEmailAccountId;
                    b2bBodySubjectId = Cte.B2BBodySubjectId;
                    niirn = Cte.NotPrintDetVag;
                    hrd = Cte.HideRemDocuments;
                    if (Cte.SVCConnection != null)
                        connId = Cte.SVCConnection.id;
                    eventsJobKey = Cte.EventsJobKey;
                }
                else if (objTorrelioJob is TorrelioMDFeJobVO)
                {
                    // In the central ambient formularyMDFeOut is not assigned, so
                    // MDFEFORMULARYSETTINGSID is written as DBNull. The events key and B2B ids are
                    // read in both ambients.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        mdfeXmlFormulary = EncodeMDFeFormulary((TorrelioMDFeJobVO)objTorrelioJob);
                        portraitFormularyMDFeId = ((TorrelioMDFeJobVO)objTorrelioJob).PortraitFormularyMDFe.Id;
                        eventsJobKey = ((TorrelioMDFeJobVO)objTorrelioJob).EventsJobKey;
                        b2bEmailAccountId = ((TorrelioMDFeJobVO)objTorrelioJob).B2BEmailAccountId;
                        b2bBodySubjectId = ((TorrelioMDFeJobVO)objTorrelioJob).B2BBodySubjectId;
                    }
                    else
                    {
                        // Outside the central ambient, a positive portrait formulary id is stored
                        // in MDFEFORMULARYSETTINGSID, and zero or less gives DBNull.
                        if (((TorrelioMDFeJobVO)objTorrelioJob).PortraitFormularyMDFe.Id > 0)
                        {
                            formularyMDFeOut = ((TorrelioMDFeJobVO)objTorrelioJob).PortraitFormularyMDFe.Id;
                        }
                        else
                            formularyMDFeOut = null;

                        eventsJobKey = ((TorrelioMDFeJobVO)objTorrelioJob).EventsJobKey;
                        b2bEmailAccountId = ((TorrelioMDFeJobVO)objTorrelioJob).B2BEmailAccountId;
                        b2bBodySubjectId = ((TorrelioMDFeJobVO)objTorrelioJob).B2BBodySubjectId;

                    }
                }
            }

            // A second type dispatch reads the events executor for NFe, CTe and MDFe jobs, and
            // serializes PowerBIConfig to JSON for NFe and CTe only. As a result, an MDFe job
            // always stores POWERBICONFIG as DBNull.
            if (objTorrelioJob is TorrelioNfeJobVO)
            {
                if (((TorrelioNfeJobVO)objTorrelioJob).EventsExecutor != null)
                    eventsExecutorId = ((TorrelioNfeJobVO)objTorrelioJob).EventsExecutor.id;

                if (((TorrelioNfeJobVO)objTorrelioJob).PowerBIConfig != null)
                {
                    powerBIConfig = JsonConvert.SerializeObject(((TorrelioNfeJobVO)objTorrelioJob).PowerBIConfig);
                }
            }
            else if (objTorrelioJob is TorrelioCteJobVO)
            {
                if (((TorrelioCteJobVO)objTorrelioJob).EventsExecutor != null)
                    eventsExecutorId = ((TorrelioCteJobVO)objTorrelioJob).EventsExecutor.id;

                if (((TorrelioCteJobVO)objTorrelioJob).PowerBIConfig != null)
                {
                    powerBIConfig = JsonConvert.SerializeObject(((TorrelioCteJobVO)objTorrelioJob).PowerBIConfig);
                }
            }
            else if (objTorrelioJob is TorrelioMDFeJobVO)
            {
                if (((TorrelioMDFeJobVO)objTorrelioJob).EventsExecutor != null)
                    eventsExecutorId = ((TorrelioMDFeJobVO)objTorrelioJob).EventsExecutor.id;
            }

            string sql = string.Empty;
            // Each column here needs a placeholder at the same position in sqlValues and a
            // parms.Add under the same name below; a mismatch leaves the INSERT and its parameters
            // out of step.
            string sqlFields = @"
    JOBNAME, SEQUENTIALCONTROL, LOTSIZE, KIND, FILESIZE, ETIMEOUT, PJLHEADERDATA,
    PJLFOOTERDATA, INPUTCONNECTIONID, FILEINTEGRATION, NDDLINKCOMPONENTID, AUTOMATICFIELDS, 
    FORMULARYSETTINGSID, CTEFORMULARYXML, MDFEFORMULARYXML, MDFEFORMULARYSETTINGSID, ENCODETYPEID, GROUPED,
    B2BEMAILACCOUNTID, B2BBODYSUBJECTID, DYNAMICFIELDID, CLEARABLEFIELDSID, USEONLYFORMSOUTPUT, 
    INTEGRATIONID, VALIDATEDOCUMENTSBEFORESEND, USEMEDICALSUMMARYLINE, IGNOREFIRSTMEDICALLINE, CONTINGENCYTYPE, 
    NOTPRINTDETVAG, HIDEREMDOCUMENTS, SENDPDFWITHXML, SENDOTHERDOCSWITHPDF, USEERRORINTEGRATION, RETURNRECEIPTTIMEOUT, 
    CERTNAME, AUTOMATENULLIFY, AUTOMATECANINU, AUTOMATECONTINGDOCGEN, REUSESERIENDOC, SENDTIMEOUT, IGNOREMEDICAL, 
    FORMATFIELDSID, AUTOMATECONTINGDOCGENRET, JOBKEY, ADDITIONALDATAAUTOMATICFIELDS, FILEFINALTAG, SEQUENTIALPRINT, 
    IGNOREKEYCHANGES, CREATEALLPRODUCTSLINE, CONFIGXML, JOBKEYEVENTS, SVCCONNECTIONID, VERSIONDLL, BLOCKPRINTFSDA, 
    PRINTSTATUS, BLOCKPRINTFSDAALERT, THREADID, EVENTEXECUTORID, EXPORTFILEFORMATID, AUTOMATICPRINTFORCANCEL, USESYNCWS, 
    POWERBICONFIG";

            string sqlValues = @"
    {0}JOBNAME, {0}SEQUENTIALCONTROL, {0}LOTSIZE, {0}KIND, {0}FILESIZE, {0}ETIMEOUT, {0}PJLHEADERDATA,
    {0}PJLFOOTERDATA, {0}INPUTCONNECTIONID, {0}FILEINTEGRATION, {0}NDDLINKCOMPONENTID, {0}AUTOMATICFIELDS, 
    {0}FORMULARYSETTINGSID, {0}CTEFORMULARYXML, {0}MDFEFORMULARYXML, {0}MDFEFORMULARYSETTINGSID, {0}ENCODETYPEID, {0}GROUPED,
    {0}B2BEMAILACCOUNTID, {0}B2BBODYSUBJECTID, {0}DYNAMICFIELDID, {0}CLEARABLEFIELDSID, {0}USEONLYFORMSOUTPUT, 
    {0}INTEGRATIONID, {0}VALIDATEDOCUMENTSBEFORESEND, {0}USEMEDICALSUMMARYLINE, {0}IGNOREFIRSTMEDICALLINE, {0}CONTINGENCYTYPE, 
    {0}NOTPRINTDETVAG, {0}HIDEREMDOCUMENTS, {0}SENDPDFWITHXML, {0}SENDOTHERDOCSWITHPDF, {0}USEERRORINTEGRATION, {0}RETURNRECEIPTTIMEOUT, 
    {0}CERTNAME, {0}AUTOMATENULLIFY, {0}AUTOMATECANINU, {0}AUTOMATECONTINGDOCGEN, {0}REUSESERIENDOC, {0}SENDTIMEOUT, {0}IGNOREMEDICAL, 
    {0}FORMATFIELDSID, {0}AUTOMATECONTINGDOCGENRET, {0}JOBKEY, {0}ADDITIONALDATAAUTOMATICFIELDS, {0}FILEFINALTAG, {0}SEQUENTIALPRINT, 
    {0}IGNOREKEYCHANGES, {0}CREATEALLPRODUCTSLINE, {0}CONFIGXML, {0}JOBKEYEVENTS, {0}SVCCONNECTIONID, {0}VERSIONDLL, {0}BLOCKPRINTFSDA, 
    {0}PRINTSTATUS, {0}BLOCKPRINTFSDAALERT, {0}THREADID, {0}EVENTEXECUTORID, {0}EXPORTFILEFORMATID, {0}AUTOMATICPRINTFORCANCEL, {0}USESYNCWS, 
    {0}POWERBICONFIG";
            // The five extra columns are appended under the same flag that adds their parameters
            // after the main list. Both checks must stay in step, or the statement names
            // parameters that were never bound.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                sqlFields += ", JOBKEYRECEPCAO, CTELANDSCAPEFORMULARYXML,  FORMULARYTYPE, FORMULARYLANDSCAPESETTINGSID,  CONTINGENCYJUSTIFICATION";
                sqlValues += ", {0}JOBKEYRECEPCAO, {0}CTELANDSCAPEFORMULARYXML, {0}FORMULARYTYPE, {0}FORMULARYLANDSCAPESETTINGSID, {0}CONTINGENCYJUSTIFICATION ";
            }

            sql = $"INSERT INTO TBNDDJOB ({sqlFields}) VALUES ({sqlValues})";
            // Fills every {0} with the provider's parameter prefix; for example, a prefix of '@'
            // turns {0}JOBNAME into @JOBNAME. string.Format reads every brace in the text, so the
            // SQL must contain no other braces.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parms = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parms.Add("JOBNAME", objTorrelioJob.jobName);
            parms.Add("SEQUENTIALCONTROL", objTorrelioJob.sequentialControl);
            parms.Add("LOTSIZE", objTorrelioJob.lotSize);
            parms.Add("KIND", objTorrelioJob.kind);
            parms.Add("FILESIZE", fileSize);
            parms.Add("ETIMEOUT", eTimeOut);
            // PJL header or footer text that is blank or only whitespace is stored as DBNull
            // rather than as an empty string.
            parms.Add("PJLHEADERDATA", !string.IsNullOrWhiteSpace(objTorrelioJob.PjlHeaderData) ? (object)objTorrelioJob.PjlHeaderData : DBNull.Value);
            parms.Add("PJLFOOTERDATA", !string.IsNullOrWhiteSpace(objTorrelioJob.pjlFooterData) ? (object)objTorrelioJob.pjlFooterData : DBNull.Value);
            // InputConnection is dereferenced without a check, so every job must have one.
            parms.Add("INPUTCONNECTIONID", objTorrelioJob.InputConnection.id);
            parms.Add("FILEINTEGRATION", fileIntegration);
            // When a link component is present, ADDNDDLinkComponent is called while the parameters
            // are being built, which is before the job INSERT runs. Its return value is stored in
            // this column.
            parms.Add("NDDLINKCOMPONENTID", objTorrelioJob.TORRELIOLinkComponent != null ? (object)ADDNDDLinkComponent(objTorrelioJob.TORRELIOLinkComponent, true, InitField.iNumberOpt) : DBNull.Value);
            parms.Add("AUTOMATICFIELDS", EncodeAutomaticFields(objTorrelioJob.AutomaticFields));
            parms.Add("FORMULARYSETTINGSID", formularyCTeOut.HasValue ? (object)formularyCTeOut : DBNull.Value);
            // Jobs that are not CTe or MDFe pass null for these two XML columns.
            parms.Add("CTEFORMULARYXML", objTorrelioJob is TorrelioCteJobVO ? EncodeCTeFormulary((TorrelioCteJobVO)objTorrelioJob) : null);
            parms.Add("MDFEFORMULARYXML", (objTorrelioJob is TorrelioMDFeJobVO ? EncodeMDFeFormulary((TorrelioMDFeJobVO)objTorrelioJob) : null));
            parms.Add("MDFEFORMULARYSETTINGSID", formularyMDFeOut.HasValue ? (object)formularyMDFeOut : DBNull.Value);
            // Enum values are stored through GetHashCode, which for an int-based enum returns its
            // numeric value.
            parms.Add("ENCODETYPEID", objTorrelioJob.EncodeType.GetHashCode());
            parms.Add("GROUPED", grouped ? 1 : 0);
            // The optional ids all follow one rule: a value greater than zero is stored, and
            // anything else becomes DBNull.
            parms.Add("B2BEMAILACCOUNTID", b2bEmailAccountId > 0 ? (object)b2bEmailAccountId : DBNull.Value);
            parms.Add("B2BBODYSUBJECTID", b2bBodySubjectId > 0 ? (object)b2bBodySubjectId : DBNull.Value);
            parms.Add("DYNAMICFIELDID", dynamicId > 0 ? (object)dynamicId : DBNull.Value);
            parms.Add("CLEARABLEFIELDSID", clearingId > 0 ? (object)clearingId : DBNull.Value);
            parms.Add("USEONLYFORMSOUTPUT", onlyFormsOutput ? 1 : 0);
            parms.Add("INTEGRATIONID", integrationId > 0 ? (object)integrationId : DBNull.Value);
            parms.Add("VALIDATEDOCUMENTSBEFORESEND", validateDocs ? 1 : 0);
            parms.Add("USEMEDICALSUMMARYLINE", generateMedicalSummaryLine ? 1 : 0);
            parms.Add("IGNOREFIRSTMEDICALLINE", ignoreFirstMedicalLine ? 1 : 0);
            parms.Add("CONTINGENCYTYPE", contingencyType > 0 ? (object)contingencyType : DBNull.Value);
            parms.Add("NOTPRINTDETVAG", niirn ? 1 : 0);
            parms.Add("HIDEREMDOCUMENTS", hrd ? 1 : 0);
            parms.Add("SENDPDFWITHXML", sendPDFWithXML ? 1 : 0);
            parms.Add("SENDOTHERDOCSWITHPDF", sendOtherDocumentsWithPDF ? 1 : 0);
            parms.Add("USEERRORINTEGRATION", generateErrorIntegration ? 1 : 0);
            parms.Add("RETURNRECEIPTTIMEOUT", returnReceiptTimeout);
            parms.Add("CERTNAME", objTorrelioJob.CertName);
            parms.Add("AUTOMATENULLIFY", automateNullify ? 1 : 0);
            parms.Add("AUTOMATECANINU", automateCanInu ? 1 : 0);
            parms.Add("AUTOMATECONTINGDOCGEN", automateContingencyDocumentsGenerationSend ? 1 : 0);
            parms.Add("REUSESERIENDOC", reuseSerieAndNDocNormal ? 1 : 0);
            parms.Add("SENDTIMEOUT", sendTimeout);
            parms.Add("IGNOREMEDICAL", ignoreMedical ? 1 : 0);
            parms.Add("FORMATFIELDSID", formatFieldsCollectionId > 0 ? (object)formatFieldsCollectionId : DBNull.Value);
            parms.Add("AUTOMATECONTINGDOCGENRET", automateContingencyDocumentsGenerationReturn ? 1 : 0);
            // JOBKEY is trimmed before it is saved, and a blank key becomes DBNull.
            parms.Add("JOBKEY", !string.IsNullOrWhiteSpace(objTorrelioJob.JobKey) ? (object)objTorrelioJob.JobKey.Trim() : DBNull.Value);
            // Serializes the additional data into the layout that DecodeAddicionalData expects. A
            // null DadosAdicionais list throws inside the encoder.
            parms.Add("ADDITIONALDATAAUTOMATICFIELDS", EncodeAddicionalData(objTorrelioJob.DadosAdicionais));
            parms.Add("FILEFINALTAG", !string.IsNullOrWhiteSpace(objTorrelioJob.FileFinalTag) ? (object)objTorrelioJob.FileFinalTag : DBNull.Value);
            parms.Add("SEQUENTIALPRINT", sequentialPrint ? 1 : 0);
            parms.Add("IGNOREKEYCHANGES", ignoreAccessKeyChanges ? 1 : 0);
            parms.Add("CREATEALLPRODUCTSLINE", createAllProductsLine ? 1 : 0);
            parms.Add("CONFIGXML", EncodeJobConfigXml(objTorrelioJob));
            // Unlike JOBKEY, a null events key is passed as null, and a whitespace-only key
            // becomes an empty string after trimming.
            parms.Add("JOBKEYEVENTS", eventsJobKey?.Trim());
            parms.Add("SVCCONNECTIONID", connId > 0 ? (object)connId : DBNull.Value);
            // A blank DLL version falls back to "1.0".
            parms.Add("VERSIONDLL", string.IsNullOrWhiteSpace(versionDll) ? "1.0" : versionDll);
            parms.Add("BLOCKPRINTFSDA", blockPrintFSDA);
            parms.Add("PRINTSTATUS", printStatus.GetHashCode());
            parms.Add("BLOCKPRINTFSDAALERT", blockPrintAlert.GetHashCode());
            // THREADID is set only when a thread job with a positive id is attached.
            parms.Add("THREADID", objTorrelioJob.ThreadTORRELIOJob != null && objTorrelioJob.ThreadTORRELIOJob.id > 0 ? (object)objTorrelioJob.ThreadTORRELIOJob.id : DBNull.Value);
            parms.Add("EVENTEXECUTORID", eventsExecutorId > 0 ? (object)eventsExecutorId : DBNull.Value);
            parms.Add("EXPORTFILEFORMATID", (objTorrelioJob.ExportFileFormat != null) ? (object)objTorrelioJob.ExportFileFormat.Id : DBNull.Value);
            parms.Add("AUTOMATICPRINTFORCANCEL", automaticPrintForCancel ? 1 : 0);
            parms.Add("USESYNCWS", useSyncWS ? 1 : 0);
            // powerBIConfig stays empty unless an NFe or CTe job carried a PowerBIConfig, and an
            // empty value is stored as DBNull.
            parms.Add("POWERBICONFIG", (powerBIConfig != string.Empty) ? (object)powerBIConfig : DBNull.Value);

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // Nothing in this method assigns jobKeyRecepcao or cteLandscapeFormularyXml, so
                // these columns and CONTINGENCYJUSTIFICATION receive empty strings. FORMULARYTYPE
                // gets the CTe formulary type, or 1 for other job types.
                parms.Add("JOBKEYRECEPCAO", jobKeyRecepcao);
                parms.Add("CTELANDSCAPEFORMULARYXML", cteLandscapeFormularyXml);
                parms.Add("FORMULARYTYPE", encodeIn);
                parms.Add("FORMULARYLANDSCAPESETTINGSID", formularyCTeLandscape.HasValue ? (object)formularyCTeLandscape : DBNull.Value);
                parms.Add("CONTINGENCYJUSTIFICATION", string.Empty);
            }

            // The INSERT runs on the instance's current connection and transaction, which must
            // already be open.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parms, false);

            // The identity is read on the same connection and transaction straight after the
            // insert, and the new id is written back onto the job before the formularies are
            // stored.
            objTorrelioJob.id = (int)dbProvider.GetIdentity("TBNDDJOB", dbConnection, dbTransaction);

            // Each entry must be a FormularyDefault, or the cast throws. Only formularies without
            // a parent are inserted directly, and the children in each one's Formularies list are
            // inserted right after it. Every generated id is written back onto its object.
            // Example: one main formulary with two children makes three AddFormulary calls.
            foreach (FormularyVO f in objTorrelioJob.Formulary)
            {
                if (((FormularyDefault)f).ParentFormulary == null)
                {
                    ((FormularyDefault)f).Id = this.AddFormulary(f);
                    foreach (FormularyVO fExtra in ((FormularyDefault)f).Formularies)
                    {
                        ((FormularyDefault)fExtra).Id = this.AddFormulary(fExtra);
                    }
                }
            }

            return objTorrelioJob.id;
        }

        /// <summary>
        /// Encodes the addicional data.
        /// </summary>
        /// <param name="list">The list.</param>
        protected string EncodeAddicionalData(List<DadosAdicionaisVO> list)
        {
            // Builds an additionaldataautomaticfields root around one fields element, which holds
            // one field element per entry with name and then value. The output is indented.
            StringWriter sw = new StringWriter();
            XmlTextWriter xmlTextWriter = new XmlTextWriter(sw);
            xmlTextWriter.Formatting = System.Xml.Formatting.Indented;

            xmlTextWriter.WriteStartElement("additionaldataautomaticfields");

            xmlTextWriter.WriteStartElement("fields");
            // total tells DecodeAddicionalData how many field elements to read, so it must equal
            // the number written. Example: two entries give total="2" and two field elements.
            xmlTextWriter.WriteAttributeString("total", list.Count.ToString());

            foreach (DadosAdicionaisVO campo in list)
            {
                xmlTextWriter.WriteStartElement("field");
                xmlTextWriter.WriteElementString("name", campo.Name);
                xmlTextWriter.WriteElementString("value", campo.Value);
                xmlTextWriter.WriteEndElement();
            }

            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteEndElement();

            // Close flushes the writer before the StringWriter's text is taken.
            xmlTextWriter.Close();

            return sw.ToString();
        }

        /// <summary>
        /// Decodes the addicional data.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public List<DadosAdicionaisVO> DecodeAddicionalData(string xml)
        {
            // Reads the layout that EncodeAddicionalData writes, in the exact element order. A
            // missing or reordered element makes the reader throw.
            List<DadosAdicionaisVO> list = new List<DadosAdicionaisVO>();

            StringReader sr = new StringReader(xml);
            using (XmlTextReader xmlFormDocument = new XmlTextReader(sr))
            {
                // With no resolver, external references in the text are not fetched, and
                // whitespace nodes from the indented output are skipped.
                xmlFormDocument.XmlResolver = null;
                xmlFormDocument.WhitespaceHandling = WhitespaceHandling.None;
                xmlFormDocument.ReadStartElement("additionaldataautomaticfields");

                // After the root start tag is consumed, the reader is on the fields element, so
                // this reads that element's total attribute. int.Parse throws if the attribute is
                // missing or not a number.
                int total = int.Parse(xmlFormDocument["total"]);

                xmlFormDocument.ReadStartElement("fields");

                // The loop count comes from total, not from the field elements actually present.
                // If total is larger than that count, ReadStartElement throws. If it is smaller,
                // the field elements left over make the following ReadEndElement throw.
                for (int i = 0; i < total; i++)
                {
                    DadosAdicionaisVO campo = new DadosAdicionaisVO();

                    xmlFormDocument.ReadStartElement("field");

                    // Name is read before value, matching the order in which the encoder writes
                    // them.
                    campo.Name = xmlFormDocument.ReadElementContentAsString();
                    campo.Value = xmlFormDocument.ReadElementContentAsString();

                    xmlFormDocument.ReadEndElement();

                    list.Add(campo);
                }

                xmlFormDocument.ReadEndElement();

                // An error while closing the root element is caught and ignored, so the parsed
                // list is still returned.
                try
                {
                    xmlFormDocument.ReadEndElement();
                }
                catch { }
            }

            return list;
        }
    }
}
