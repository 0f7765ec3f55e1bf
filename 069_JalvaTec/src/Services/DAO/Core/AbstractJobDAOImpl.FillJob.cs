/*
 * Turns one database row describing a job into a typed job object, and a whole result set into a
 * list of them. FillTORRELIOJob reads the "kind" column to choose the job subtype, copies that
 * kind's columns, and resolves referenced ids into full objects through services taken from
 * ConnectorServiceFactory.Instance. The entry kinds are built and returned inside the switch. The
 * other kinds then go through a shared block that fills the base columns, decodes CONFIGXML, loads
 * formularies, the input connection, the link component, the export format and the logo, and
 * attaches a thread or events executor when asked. GetTorrelioJobList runs the job query and
 * passes each row through FillTORRELIOJob with no executor and executor loading turned on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ClearableField;
using JalvaTec.Services.Business.DynamicField;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Events;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.Services.Business.Logos;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.FormatFields;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.Services.Business.PowerBI;
using Newtonsoft.Json;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, JalvaTec.Core.DAO.IDatabaseDAO
    {
       
        
        /// <summary>
        /// Builds the job for one row. When getExecutor is true, the executor is either loaded from
        /// the row's THREADID (executor null) or taken from the caller (executor non-null). An
        /// EventsExecutorVO is stored as the events executor of an NFe, CTe or MDFe job. Any other
        /// executor becomes the ThreadTORRELIOJob. Returns null when "kind" matches no case.
        /// Columns read without a null check must hold a value, because Convert.ToInt32 and
        /// Convert.ToBoolean throw InvalidCastException on DBNull.
        /// </summary>
        public JalvaTec.eForms.VO.Job.TorrelioJobVO FillTORRELIOJob(DataRow row, ThreadTORRELIOJobVO executor, bool getExecutor)
        {
            // Every service is resolved and cast on each call, whatever the kind. An entry of the
            // wrong type in the factory fails here with InvalidCastException, before any column is
            // read.
            IClearableFieldService dClearableField = (IClearableFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ClearableFields);
            IFormatFieldsService formatFields = (IFormatFieldsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.FormatFields);
            IIntegrationService dIntegration = (IIntegrationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Integration);
            IFormularyService dFormulary = (IFormularyService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Formulary);
            IInputConnectionService dInputConnection = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            IThreadTORRELIOJobService dThreadTORRELIOJob = (IThreadTORRELIOJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ThreadTORRELIOJob);
            IColdInstanceService dColdInstance = (IColdInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdInstance);
            IConnectorInstanceService dConnectorInstance = (IConnectorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ConnectorInstance);
            IDynamicFieldService dDynamicFields = (IDynamicFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DynamicField);
            INDDLinkComponentService dTORRELIOLinkComponent = (INDDLinkComponentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TORRELIOLinkComponent);
            IExportFileFormatService dExportFileFormat = (IExportFileFormatService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ExportFileFormatService);

            // Stays null unless one of the non-entry cases assigns it. The entry cases return
            // directly, and an unrecognised kind leaves it null through to the final return.
            JalvaTec.eForms.VO.Job.TorrelioJobVO job = null;

            // The numeric "kind" column is cast straight to the enum. A value with no matching
            // case falls out of the switch without an error.
            switch ((JalvaTec.eForms.VO.Job.TorrelioJobType)Convert.ToInt32(row["kind"]))
            {
                case TorrelioJobType.Forms:
                    job = new TorrelioFormJobVO();
                    break;
                case TorrelioJobType.DPS:
                    job = new TorrelioDPSJobVO();
                    break;
                case TorrelioJobType.FPS:
                    job = new TorrelioFPSJobVO();
                    break;
                case TorrelioJobType.Filter:
                    TorrelioFilterJobVO filterJob = new TorrelioFilterJobVO();
                    // A Filter job gets only its file-integration text here. Everything else comes
                    // from the shared block after the switch.
                    filterJob.FileIntegration = Convert.ToString(row["fileintegration"]);
                    // INTEGRATIONID is optional. When it is null, Integration keeps the value the
                    // new object starts with.
                    if (!row.IsNull("INTEGRATIONID")) filterJob.Integration = dIntegration.GetIntegration(Convert.ToInt64(row["INTEGRATIONID"]));
                    job = filterJob;
                    break;
                // CTe jobs copy their flags and limits column by column. These columns are
                // required, and a DBNull in any of them throws during conversion.
                case TorrelioJobType.CTe:
                    TorrelioCteJobVO cteJob = new TorrelioCteJobVO();
                    cteJob.FileSize = Convert.ToInt32(row["filesize"]);
                    cteJob.FileIntegration = Convert.ToString(row["fileintegration"]);
                    cteJob.ETimeOut = Convert.ToInt32(row["etimeout"]);
                    cteJob.ValidateDocumentsBeforeSend = Convert.ToBoolean(row["VALIDATEDOCUMENTSBEFORESEND"]);
                    cteJob.NotPrintDetVag = Convert.ToBoolean(row["NOTPRINTDETVAG"]);
                    cteJob.HideRemDocuments = Convert.ToBoolean(row["HIDEREMDOCUMENTS"]);
                    cteJob.SendPDFWithXML = Convert.ToBoolean(row["SENDPDFWITHXML"]);
                    cteJob.SendOtherDocumentsWithPDF = Convert.ToBoolean(row["SENDOTHERDOCSWITHPDF"]);
                    cteJob.GenerateErrorIntegration = Convert.ToBoolean(row["USEERRORINTEGRATION"]);
                    // For CTe these three settings are fixed values, not read from columns. The
                    // MDFe case reads RETURNRECEIPTTIMEOUT, AUTOMATECANINU and
                    // AUTOMATECONTINGDOCGENRET instead.
                    cteJob.ReturnReceiptTimeout = 0;
                    cteJob.CertName = Convert.ToString(row["CERTNAME"]);
                    cteJob.AutomateNullifyNormal = Convert.ToBoolean(row["AUTOMATENULLIFY"]);
                    cteJob.AutomateCanInu = false;
                    cteJob.AutomateContingencyDocumentsGenerationSend = Convert.ToBoolean(row["AUTOMATECONTINGDOCGEN"]);
                    cteJob.AutomateContingencyDocumentsGenerationReturn = false;
                    cteJob.ReuseSerieAndNDocNormal = Convert.ToBoolean(row["REUSESERIENDOC"]);
                    cteJob.SequentialPrint = Convert.ToBoolean(row["SEQUENTIALPRINT"]);
                    cteJob.IgnoreAccessKeyChanges = Convert.ToBoolean(row["IGNOREKEYCHANGES"]);
                    // POWERBICONFIG holds JSON that Json.NET turns into a PowerBIConfig. Malformed
                    // JSON throws here and aborts the whole fill.
                    cteJob.PowerBIConfig = JsonConvert.DeserializeObject<PowerBIConfig>(Convert.ToString(row["POWERBICONFIG"]));
                    // The CTe formulary XML is decoded onto cteJob before the optional ids below
                    // are applied, so the FormularyCTe lookup further down is assigned after the
                    // decode.
                    DecodeCTeFormulary(Convert.ToString(row["CTEFORMULARYXML"]), cteJob);
                    cteJob.EventsJobKey = Convert.ToString(row["JOBKEYEVENTS"]);
                    // Each optional id is resolved to a full object only when the column is
                    // non-null. Otherwise the property is left as the new object has it.
                    if (!row.IsNull("grouped")) cteJob.Grouped = Convert.ToBoolean(row["grouped"]);
                    if (!row.IsNull("INTEGRATIONID")) cteJob.Integration = dIntegration.GetIntegration(Convert.ToInt64(row["INTEGRATIONID"]));
                    if (!row.IsNull("FORMULARYSETTINGSID")) cteJob.FormularyCTe = dFormulary.FindCTeFormularyByCode(Convert.ToInt32(row["FORMULARYSETTINGSID"]));
                    if (!row.IsNull("CLEARABLEFIELDSID")) cteJob.ClearableFieldsCollection = dClearableField.FindClearableFieldsById(Convert.ToInt32(row["CLEARABLEFIELDSID"]));
                    if (!row.IsNull("SENDTIMEOUT")) cteJob.SendTimeout = Convert.ToInt32(row["SENDTIMEOUT"]);
                    if (!row.IsNull("FORMATFIELDSID")) cteJob.FormatFieldsCollection = formatFields.FindFormatFieldsById(Convert.ToInt64(row["FORMATFIELDSID"]));
                    // These columns may be absent from the result set. Indexing a missing column
                    // throws ArgumentException, so Columns.Contains is checked before IsNull.
                    if (row.Table.Columns.Contains("B2BEMAILACCOUNTID") && !row.IsNull("B2BEMAILACCOUNTID")) cteJob.B2BEmailAccountId = Convert.ToInt32(row["B2BEMAILACCOUNTID"]);
                    if (row.Table.Columns.Contains("B2BBODYSUBJECTID") && !row.IsNull("B2BBODYSUBJECTID")) cteJob.B2BBodySubjectId = Convert.ToInt32(row["B2BBODYSUBJECTID"]);
                    // The output connection is cast explicitly to CteConnectionVO. An id that
                    // points at another connection type throws InvalidCastException.
                    if (row.Table.Columns.Contains("SVCCONNECTIONID") && !row.IsNull("SVCCONNECTIONID")) cteJob.SVCConnection = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt64(row["SVCCONNECTIONID"]));
                    if (row.Table.Columns.Contains("FORMULARYLANDSCAPESETTINGSID") && !row.IsNull("FORMULARYLANDSCAPESETTINGSID")) cteJob.FormularyCTeLandscape = dFormulary.FindCTeFormularyByCode(Convert.ToInt32(row["FORMULARYLANDSCAPESETTINGSID"]));
                    // FormularyType is only overwritten when the column has a value, and the next
                    // line depends on it.
                    if (!row.IsNull("FORMULARYTYPE")) cteJob.FormularyType = Convert.ToInt16(row["FORMULARYTYPE"]);
                    // The landscape formulary XML is decoded only when FormularyType equals 3. For
                    // any other value, CTELANDSCAPEFORMULARYXML is not read at all.
                    if(cteJob.FormularyType == 3) DecodeCTeLandscapeFormulary(Convert.ToString(row["CTELANDSCAPEFORMULARYXML"]), cteJob);
                    // The row's own events executor is loaded only when the caller did not pass an
                    // EventsExecutorVO. In that case the shared block assigns the caller's object
                    // instead, so the row is not queried for a second one.
                    if (!(executor is JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO) && row.Table.Columns.Contains("EVENTEXECUTORID") && !row.IsNull("EVENTEXECUTORID"))
                    {
                        int eventExecutorId = Convert.ToInt32(row["EVENTEXECUTORID"]);
                        // FindEventsExecutorById may return null. The connector and cold instances
                        // are then skipped, and EventsExecutor stays null.
                        cteJob.EventsExecutor = FindEventsExecutorById(eventExecutorId);
                        if (cteJob.EventsExecutor != null)
                        {
                            // Both instances are looked up by the events executor id through newly
                            // created service objects, not the ones resolved at the top.
                            cteJob.EventsExecutor.ConnectorInstance = new ConnectorInstanceServiceImpl().FindConnectorInstanceByThreadJobId(eventExecutorId);
                            cteJob.EventsExecutor.ColdInstance = new ColdInstanceServiceImpl().FindColdInstanceByThreadJobId(eventExecutorId);
                        }
                    }

                    job = cteJob;
                    break;
                // NFe mirrors the CTe case with the medical-line and product-line flags added. It
                // has no CTe formulary XML or formulary-type handling.
                case TorrelioJobType.NFe:
                    TorrelioNfeJobVO nfeJob = new TorrelioNfeJobVO();
                    nfeJob.FileSize = Convert.ToInt32(row["filesize"]);
                    nfeJob.FileIntegration = Convert.ToString(row["fileintegration"]);
                    nfeJob.ETimeOut = Convert.ToInt32(row["etimeout"]);
                    nfeJob.ValidateDocumentsBeforeSend = Convert.ToBoolean(row["VALIDATEDOCUMENTSBEFORESEND"]);
                    nfeJob.UseMedicalSummaryLine = Convert.ToBoolean(row["USEMEDICALSUMMARYLINE"]);
                    nfeJob.IgnoreFirstMedicalLine = Convert.ToBoolean(row["IGNOREFIRSTMEDICALLINE"]);
                    // AUTOMATICPRINTFORCANCEL tolerates DBNull and reads it as false. The
                    // comparison short-circuits, so Convert.ToBoolean is never called on DBNull.
                    nfeJob.AutomaticPrintForCancel = row["AUTOMATICPRINTFORCANCEL"] != DBNull.Value && Convert.ToBoolean(row["AUTOMATICPRINTFORCANCEL"]);
                    // A null CONTINGENCYTYPE becomes 0, so the property always gets a value.
                    nfeJob.ContingencyType = row.IsNull("CONTINGENCYTYPE") ? 0 : Convert.ToInt32(row["CONTINGENCYTYPE"]);
                    nfeJob.SendPDFWithXML = Convert.ToBoolean(row["SENDPDFWITHXML"]);
                    nfeJob.SendOtherDocumentsWithPDF = Convert.ToBoolean(row["SENDOTHERDOCSWITHPDF"]);
                    nfeJob.GenerateErrorIntegration = Convert.ToBoolean(row["USEERRORINTEGRATION"]);
                    // As for CTe, ReturnReceiptTimeout, AutomateCanInu and the return-side
                    // contingency generation are fixed, not taken from the row.
                    nfeJob.ReturnReceiptTimeout = 0;
                    nfeJob.CertName = Convert.ToString(row["CERTNAME"]);
                    nfeJob.AutomateNullifyNormal = Convert.ToBoolean(row["AUTOMATENULLIFY"]);
                    nfeJob.AutomateCanInu = false;
                    nfeJob.AutomateContingencyDocumentsGenerationSend = Convert.ToBoolean(row["AUTOMATECONTINGDOCGEN"]);
                    nfeJob.AutomateContingencyDocumentsGenerationReturn = false;
                    nfeJob.ReuseSerieAndNDocNormal = Convert.ToBoolean(row["REUSESERIENDOC"]);
                    nfeJob.IgnoreMedicalData = Convert.ToBoolean(row["IGNOREMEDICAL"]);
                    nfeJob.SequentialPrint = Convert.ToBoolean(row["SEQUENTIALPRINT"]);
                    nfeJob.IgnoreAccessKeyChanges = Convert.ToBoolean(row["IGNOREKEYCHANGES"]);
                    nfeJob.CreateAllProductsLine = Convert.ToBoolean(row["CREATEALLPRODUCTSLINE"]);
                    nfeJob.EventsJobKey = Convert.ToString(row["JOBKEYEVENTS"]);
                    nfeJob.PowerBIConfig = JsonConvert.DeserializeObject<PowerBIConfig>(Convert.ToString(row["POWERBICONFIG"]));
                    
                    if (!row.IsNull("INTEGRATIONID")) nfeJob.Integration = dIntegration.GetIntegration(Convert.ToInt64(row["INTEGRATIONID"]));
                    if (!row.IsNull("CLEARABLEFIELDSID")) nfeJob.ClearableFieldsCollection = dClearableField.FindClearableFieldsById(Convert.ToInt32(row["CLEARABLEFIELDSID"]));
                    if (!row.IsNull("SENDTIMEOUT")) nfeJob.SendTimeout = Convert.ToInt32(row["SENDTIMEOUT"]);
                    if (!row.IsNull("grouped")) nfeJob.Grouped = Convert.ToBoolean(row["grouped"]);
                    if (!row.IsNull("FORMATFIELDSID")) nfeJob.FormatFieldsCollection = formatFields.FindFormatFieldsById(Convert.ToInt64(row["FORMATFIELDSID"]));
                    if (row.Table.Columns.Contains("B2BEMAILACCOUNTID") && !row.IsNull("B2BEMAILACCOUNTID")) nfeJob.B2BEmailAccountId = Convert.ToInt32(row["B2BEMAILACCOUNTID"]);
                    if (row.Table.Columns.Contains("B2BBODYSUBJECTID") && !row.IsNull("B2BBODYSUBJECTID")) nfeJob.B2BBodySubjectId = Convert.ToInt32(row["B2BBODYSUBJECTID"]);
                    // The SVC connection must be an NfeConnectionVO. Any other type fails the
                    // cast.
                    if (row.Table.Columns.Contains("SVCCONNECTIONID") && !row.IsNull("SVCCONNECTIONID")) nfeJob.SVCConnection = (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt64(row["SVCCONNECTIONID"]));

                    if (!(executor is JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO) && row.Table.Columns.Contains("EVENTEXECUTORID") && !row.IsNull("EVENTEXECUTORID"))
                    {
                        int eventExecutorId = Convert.ToInt32(row["EVENTEXECUTORID"]);
                        nfeJob.EventsExecutor = FindEventsExecutorById(eventExecutorId);
                        if (nfeJob.EventsExecutor != null)
                        {
                            nfeJob.EventsExecutor.ConnectorInstance = new ConnectorInstanceServiceImpl().FindConnectorInstanceByThreadJobId(eventExecutorId);
                            nfeJob.EventsExecutor.ColdInstance = new ColdInstanceServiceImpl().FindColdInstanceByThreadJobId(eventExecutorId);
                        }
                    }
                    job = nfeJob;
                    break;
                // MDFe reads its receipt timeout and both automation flags from the row. It also
                // sets JobKey here; the shared block later assigns it again from the same column.
                case TorrelioJobType.MDFe:
                    TorrelioMDFeJobVO mdfeJob = new TorrelioMDFeJobVO();
                    mdfeJob.FileSize = Convert.ToInt32(row["filesize"]);
                    mdfeJob.FileIntegration = Convert.ToString(row["fileintegration"]);
                    mdfeJob.ETimeOut = Convert.ToInt32(row["etimeout"]);
                    mdfeJob.ValidateDocumentsBeforeSend = Convert.ToBoolean(row["VALIDATEDOCUMENTSBEFORESEND"]);
                    mdfeJob.SendPDFWithXML = Convert.ToBoolean(row["SENDPDFWITHXML"]);
                    mdfeJob.SendOtherDocumentsWithPDF = Convert.ToBoolean(row["SENDOTHERDOCSWITHPDF"]);
                    mdfeJob.GenerateErrorIntegration = Convert.ToBoolean(row["USEERRORINTEGRATION"]);
                    // RETURNRECEIPTTIMEOUT is converted to Int16, so a stored value outside
                    // -32768..32767 throws OverflowException.
                    mdfeJob.ReturnReceiptTimeout = Convert.ToInt16(row["RETURNRECEIPTTIMEOUT"]);
                    mdfeJob.CertName = Convert.ToString(row["CERTNAME"]);
                    mdfeJob.JobKey = Convert.ToString(row["JOBKEY"]);
                    mdfeJob.AutomateNullifyNormal = Convert.ToBoolean(row["AUTOMATENULLIFY"]);
                    mdfeJob.AutomateCanInu = Convert.ToBoolean(row["AUTOMATECANINU"]);
                    mdfeJob.AutomateContingencyDocumentsGenerationSend = Convert.ToBoolean(row["AUTOMATECONTINGDOCGEN"]);
                    mdfeJob.AutomateContingencyDocumentsGenerationReturn = Convert.ToBoolean(row["AUTOMATECONTINGDOCGENRET"]);
                    mdfeJob.ReuseSerieAndNDocNormal = Convert.ToBoolean(row["REUSESERIENDOC"]);
                    mdfeJob.SequentialPrint = Convert.ToBoolean(row["SEQUENTIALPRINT"]);
                    mdfeJob.IgnoreAccessKeyChanges = Convert.ToBoolean(row["IGNOREKEYCHANGES"]);
                    mdfeJob.EventsJobKey = Convert.ToString(row["JOBKEYEVENTS"]);
                    // The MDFe formulary XML is decoded before the optional ids are applied.
                    DecodeMDFeFormulary(Convert.ToString(row["MDFEFORMULARYXML"]), ((TorrelioMDFeJobVO)mdfeJob));
                    if (!row.IsNull("INTEGRATIONID")) mdfeJob.Integration = dIntegration.GetIntegration(Convert.ToInt64(row["INTEGRATIONID"]));
                    if (!row.IsNull("CLEARABLEFIELDSID")) mdfeJob.ClearableFieldsCollection = dClearableField.FindClearableFieldsById(Convert.ToInt32(row["CLEARABLEFIELDSID"]));
                    if (!row.IsNull("SENDTIMEOUT")) mdfeJob.SendTimeout = Convert.ToInt32(row["SENDTIMEOUT"]);
                    if (!row.IsNull("grouped")) mdfeJob.Grouped = Convert.ToBoolean(row["grouped"]);
                    if (!row.IsNull("FORMATFIELDSID")) mdfeJob.FormatFieldsCollection = formatFields.FindFormatFieldsById(Convert.ToInt64(row["FORMATFIELDSID"]));                    
                    if (row.Table.Columns.Contains("B2BEMAILACCOUNTID") && !row.IsNull("B2BEMAILACCOUNTID")) mdfeJob.B2BEmailAccountId = Convert.ToInt32(row["B2BEMAILACCOUNTID"]);
                    if (row.Table.Columns.Contains("B2BBODYSUBJECTID") && !row.IsNull("B2BBODYSUBJECTID")) mdfeJob.B2BBodySubjectId = Convert.ToInt32(row["B2BBODYSUBJECTID"]);
                    // Same events executor rule as for CTe and NFe: the row's executor is loaded
                    // only when the caller's executor is not an EventsExecutorVO.
                    if (!(executor is JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO) && row.Table.Columns.Contains("EVENTEXECUTORID") && !row.IsNull("EVENTEXECUTORID"))
                    {
                        int eventExecutorId = Convert.ToInt32(row["EVENTEXECUTORID"]);
                        mdfeJob.EventsExecutor = FindEventsExecutorById(eventExecutorId);
                        if (mdfeJob.EventsExecutor != null)
                        {
                            mdfeJob.EventsExecutor.ConnectorInstance = new ConnectorInstanceServiceImpl().FindConnectorInstanceByThreadJobId(eventExecutorId);
                            mdfeJob.EventsExecutor.ColdInstance = new ColdInstanceServiceImpl().FindColdInstanceByThreadJobId(eventExecutorId);
                        }
                    }
                    job = mdfeJob;
                    break;
                // Entry NFe jobs set id, EncodeType, kind and CertName themselves, because they
                // return before the shared block. They also never get the lot-size,
                // formulary-list, executor or link-component handling.
                case TorrelioJobType.EntryNFe:
                    TorrelioEntryNFeJobVO nfceEntryJob = new TorrelioEntryNFeJobVO
                    {
                        id = Convert.ToInt32(row["id"]),
                        EncodeType = (JobEncodeType)Convert.ToInt16(row["ENCODETYPEID"]),
                        kind = Convert.ToInt32(row["kind"]),
                        CertName = Convert.ToString(row["CERTNAME"])
                    };

                    // CONFIGXML is decoded first, then the ENTRYXML document settings. The logo
                    // and landscape dynamic-field checks below rely on what these two calls leave
                    // on the object.
                    DecodeJobConfigXml(Convert.ToString(row["CONFIGXML"]), nfceEntryJob);

                    DecodeEntryNFeDocumentsConfigFields(nfceEntryJob, Convert.ToString(row["ENTRYXML"]));

                    nfceEntryJob.PjlHeaderData = Convert.ToString(row["PJLHEADERDATA"]);

                    nfceEntryJob.pjlFooterData = Convert.ToString(row["PJLFOOTERDATA"]);
                    // Unlike the shared block, the input connection is optional for entry jobs and
                    // is skipped when the column is null.
                    if (!row.IsNull("inputconnectionid")) nfceEntryJob.InputConnection = dInputConnection.GetInputConnection(Convert.ToInt32(row["inputconnectionid"]));
                    // If decoding left a Logo with a positive Id, it is replaced by the logo
                    // fetched through _logoService. A Logo with Id 0 or less is kept as decoded.
                    if (nfceEntryJob.Logo != null && nfceEntryJob.Logo.Id > 0)
                        nfceEntryJob.Logo = _logoService.GetLogoById(nfceEntryJob.Logo.Id);

                    if (!row.IsNull("DYNAMICFIELDID")) nfceEntryJob.DynamicField = dDynamicFields.FindDynamicFieldByCode(Convert.ToInt32(row["DYNAMICFIELDID"]));
                    // DynamicFieldLandscapeId comes from the decoded data, not from a column. It
                    // is resolved only when positive.
                    if (nfceEntryJob.DynamicFieldLandscapeId > 0) nfceEntryJob.DynamicFieldLandscape = dDynamicFields.FindDynamicFieldByCode(nfceEntryJob.DynamicFieldLandscapeId);

                    return nfceEntryJob;
                // Entry CTe jobs follow the entry NFe pattern with the CTe formulary added, and
                // they do not read CERTNAME.
                case TorrelioJobType.EntryCTe:
                    TorrelioEntryCTeJobVO cteEntryJob = new TorrelioEntryCTeJobVO();
                    cteEntryJob.id = Convert.ToInt32(row["id"]);
                    cteEntryJob.EncodeType = (JobEncodeType)Convert.ToInt16(row["ENCODETYPEID"]);
                    cteEntryJob.kind = Convert.ToInt32(row["kind"]);

                    DecodeJobConfigXml(Convert.ToString(row["CONFIGXML"]), cteEntryJob);

                    DecodeEntryCTeDocumentsConfigFields(cteEntryJob, Convert.ToString(row["ENTRYXML"]));

                    if (cteEntryJob.Logo != null && cteEntryJob.Logo.Id > 0)
                        cteEntryJob.Logo = _logoService.GetLogoById(cteEntryJob.Logo.Id);


                    // Formulary lookups here go through the FormularyService member rather than
                    // the dFormulary local resolved above.
                    if (!row.IsNull("FORMULARYSETTINGSID")) cteEntryJob.FormularyCTe = FormularyService.FindCTeFormularyByCode(Convert.ToInt32(row["FORMULARYSETTINGSID"]));
                    // XMLConfig is null-checked because DecodeJobConfigXml may leave it unset.
                    // Only a positive landscape id triggers the extra lookup.
                    if (cteEntryJob.XMLConfig != null && cteEntryJob.XMLConfig.FormularyCTeLandscapeID > 0)
                        cteEntryJob.FormularyCTeLandscape = FormularyService.FindCTeFormularyByCode(cteEntryJob.XMLConfig.FormularyCTeLandscapeID);
                    
                    // The input connection is read after the formulary lookups and only when the
                    // column is non-null.
                    if (!row.IsNull("inputconnectionid")) cteEntryJob.InputConnection = dInputConnection.GetInputConnection(Convert.ToInt32(row["inputconnectionid"]));

                    return cteEntryJob;
                // Entry CTeOS jobs repeat the entry CTe steps with the CTeOS formulary lookups.
                case TorrelioJobType.EntryCTeOS:
                    TorrelioEntryCTeOSJobVO cteOSEntryJob = new TorrelioEntryCTeOSJobVO();
                    cteOSEntryJob.id = Convert.ToInt32(row["id"]);
                    cteOSEntryJob.EncodeType = (JobEncodeType)Convert.ToInt16(row["ENCODETYPEID"]);
                    cteOSEntryJob.kind = Convert.ToInt32(row["kind"]);

                    DecodeJobConfigXml(Convert.ToString(row["CONFIGXML"]), cteOSEntryJob);

                    DecodeEntryCTeOSDocumentsConfigFields(cteOSEntryJob, Convert.ToString(row["ENTRYXML"]));

                    if (cteOSEntryJob.Logo != null && cteOSEntryJob.Logo.Id > 0)
                        cteOSEntryJob.Logo = _logoService.GetLogoById(cteOSEntryJob.Logo.Id);


                    // The portrait formulary comes from FORMULARYSETTINGSID. The landscape one
                    // comes from the decoded XMLConfig, when its id is positive.
                    if (!row.IsNull("FORMULARYSETTINGSID")) cteOSEntryJob.FormularyCTeOS = FormularyService.FindCTeOSFormularyByCode(Convert.ToInt32(row["FORMULARYSETTINGSID"]));
                    if (cteOSEntryJob.XMLConfig != null && cteOSEntryJob.XMLConfig.FormularyCTeOSLandscapeID > 0)
                        cteOSEntryJob.FormularyCTeOSLandscape = FormularyService.FindCTeOSFormularyByCode(cteOSEntryJob.XMLConfig.FormularyCTeOSLandscapeID);

                    if (!row.IsNull("inputconnectionid")) cteOSEntryJob.InputConnection = dInputConnection.GetInputConnection(Convert.ToInt32(row["inputconnectionid"]));

                    return cteOSEntryJob;
                case TorrelioJobType.EntryMDFe:
                    // MDFe entry rows are built entirely by FillTORRELIOEntryMDFeJob, and executor
                    // and getExecutor are ignored for them.
                    return FillTORRELIOEntryMDFeJob(row);
                    
            }

            // Only Forms, DPS, FPS, Filter, CTe, NFe and MDFe jobs reach this block, since the
            // entry kinds have already returned.
            if (job != null)
            {
                // These base columns are required for every non-entry kind. A null in any of them
                // throws during conversion.
                job.EncodeType = (JobEncodeType)Convert.ToInt16(row["ENCODETYPEID"]);
                job.id = Convert.ToInt32(row["id"]);
                job.jobName = Convert.ToString(row["jobname"]);
                job.kind = Convert.ToInt32(row["kind"]);
                // lotsize is stored as Int16. It may be replaced by 1 at the end when UseSyncWS is
                // set.
                job.lotSize = Convert.ToInt16(row["lotsize"]);
                job.sequentialControl = Convert.ToInt16(row["sequentialcontrol"]);
                job.UseOnlyFormsOutput = Convert.ToBoolean(row["USEONLYFORMSOUTPUT"]);
                job.JobKey = Convert.ToString(row["JOBKEY"]);
                job.FileFinalTag = Convert.ToString(row["FILEFINALTAG"]);
                job.UseSyncWS = Convert.ToBoolean(row["USESYNCWS"]);

                // CONFIGXML is decoded after the base columns and before the dynamic-field,
                // formulary and logo steps, which read values it may have set.
                DecodeJobConfigXml(Convert.ToString(row["CONFIGXML"]), job);

                // These three text columns are optional. When a column is null, the property keeps
                // the value the object already has.
                if (!row.IsNull("VERSIONDLL")) job.VersionDll = Convert.ToString(row["VERSIONDLL"]);
                if (!row.IsNull("pjlHeaderData")) job.PjlHeaderData = Convert.ToString(row["pjlHeaderData"]);
                if (!row.IsNull("pjlFooterData")) job.pjlFooterData = Convert.ToString(row["pjlFooterData"]);
                if (!row.IsNull("DYNAMICFIELDID")) job.DynamicField = dDynamicFields.FindDynamicFieldByCode(Convert.ToInt32(row["DYNAMICFIELDID"]));
                // The landscape dynamic field is resolved only when the decoded id is positive.
                if (job.DynamicFieldLandscapeId > 0) job.DynamicFieldLandscape = dDynamicFields.FindDynamicFieldByCode(job.DynamicFieldLandscapeId);

                // Automatic fields are decoded from their text column and appended to the job's
                // existing list, not assigned over it.
                if (!row.IsNull("automaticfields"))
                {
                    List<AutomaticField> automaticFields = DecodeAutomaticFields(Convert.ToString(row["automaticfields"]));
                    job.AutomaticFields.AddRange(automaticFields);
                }

                // Additional-data automatic fields are handled the same way, appended to
                // DadosAdicionais.
                if (!row.IsNull("additionaldataautomaticfields"))
                {
                    var additionalDataFields = DecodeAddicionalData(Convert.ToString(row["additionaldataautomaticfields"]));
                    job.DadosAdicionais.AddRange(additionalDataFields);
                }

                // GetFormularys receives the fully filled job, so this call has to come after the
                // columns and CONFIGXML are applied.
                job.Formulary = dFormulary.GetFormularys(job);

                // Each returned formulary is linked back to this job, so code holding a formulary
                // can reach its job.
                foreach (var form in job.Formulary)
                {
                    form.TorrelioJob = job;
                }

                // Here inputconnectionid is read without a null check. A null value throws
                // InvalidCastException, unlike the optional handling in the entry cases.
                job.InputConnection = dInputConnection.GetInputConnection(Convert.ToInt32(row["inputconnectionid"]));
                // With getExecutor false, no thread or events executor is attached, and the
                // caller's executor is left untouched.
                if (getExecutor)
                {
                    // With no executor supplied, the thread job is loaded from the row's THREADID
                    // when that column is present.
                    if (executor == null)
                    {
                        if (!row.IsNull("THREADID"))
                        {
                            job.ThreadTORRELIOJob = dThreadTORRELIOJob.FindThreadTORRELIOJobById(Convert.ToInt32(row["THREADID"]));
                            // The connector and cold instances are loaded by the loaded thread
                            // job's id, and only if the lookup returned an object.
                            if (job.ThreadTORRELIOJob != null)
                            {
                                job.ThreadTORRELIOJob.ConnectorInstance = dConnectorInstance.FindConnectorInstanceByThreadJobId(job.ThreadTORRELIOJob.id);
                                job.ThreadTORRELIOJob.ColdInstance = dColdInstance.FindColdInstanceByThreadJobId(job.ThreadTORRELIOJob.id);
                            }
                        }
                    }
                    else
                    {
                        // The caller's executor object is modified in place: its ColdInstance is
                        // reloaded by its own id before it is attached to the job.
                        executor.ColdInstance = dColdInstance.FindColdInstanceByThreadJobId(executor.id);
                        // An events executor is attached only to NFE, CTE and MDFE jobs. Any other
                        // kind gets neither an events executor nor a ThreadTORRELIOJob.
                        if (executor is JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO)
                        {
                            if (job is TorrelioNfeJobVO)
                                ((TorrelioNfeJobVO)job).EventsExecutor = (JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO)executor;
                            else if (job is TorrelioCteJobVO)
                                ((TorrelioCteJobVO)job).EventsExecutor = (JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO)executor;
                            else if (job is TorrelioMDFeJobVO)
                                ((TorrelioMDFeJobVO)job).EventsExecutor = (JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO)executor;
                        }
                        else
                            job.ThreadTORRELIOJob = executor;
                    }
                }
                // nddlinkcomponentid is required. A null value throws during conversion.
                job.TORRELIOLinkComponent = dTORRELIOLinkComponent.GetTORRELIOLinkComponent(Convert.ToInt32(row["nddlinkcomponentid"]));
                // The export file format is optional and is loaded by its Int64 id only when the
                // column is non-null.
                if (!row.IsNull("EXPORTFILEFORMATID")) job.ExportFileFormat = dExportFileFormat.GetById(Convert.ToInt64(row["EXPORTFILEFORMATID"]));

                // As in the entry cases, a Logo with a positive Id left by the decoded config is
                // replaced by the full logo from _logoService.
                if (job.Logo != null && job.Logo.Id > 0)
                {
                    job.Logo = _logoService.GetLogoById(job.Logo.Id);
                }
            }
            // Synchronous web-service jobs always end with a lot size of 1, whatever lotsize held.
            // For example, lotsize 50 with USESYNCWS true gives lotSize 1.
            if (job != null && job.UseSyncWS) job.lotSize = 1;

            return job;
        }

        /// <summary>
        /// Returns one job per row of the first table from GetTorrelioJob, in row order. executorId
        /// and events only shape the query.
        /// </summary>
        public List<JalvaTec.eForms.VO.Job.TorrelioJobVO> GetTorrelioJobList(int executorId, bool events)
        {
            // The query result is expected to hold its rows in Tables[0].
            DataSet ds = GetTorrelioJob(InitField.iNumberOpt, executorId, events);
            List<JalvaTec.eForms.VO.Job.TorrelioJobVO> jobList = new List<JalvaTec.eForms.VO.Job.TorrelioJobVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Each row is filled with no executor and getExecutor true, so every job's thread
                // is loaded from its own THREADID. A row whose kind matches no case yields null,
                // and that null is added to the list as is.
                JalvaTec.eForms.VO.Job.TorrelioJobVO newJob = FillTORRELIOJob(row, null, true);
                jobList.Add(newJob);
            }
            return jobList;
        }
    }
}
