/*
 * Turns a download request for a received fiscal document into file content and a file name. The
 * request's FormatKey picks which stored XML to read. Authorization and cancellation read the
 * document's own process record by status. Every event kind reads the latest event of one type,
 * then that event's own process data. DownloadType "1" hands back the stored XML, named from the
 * job's export-format template or from a fixed prefix plus the key. DownloadType "2" passes the
 * XML to the job's ERP integration handler, which produces both the content and the name.
 */
using System;
using System.Web;
using System.Web.Mvc;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Monitor;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using eMonitor.Models;
using eMonitor.Helpers;
using JalvaTec.Services.Business.LogDocument;
using System.Xml.Serialization;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {
        /// <summary>
        /// Resolves one stored record of a received document and returns its content as a string,
        /// setting fileName for the download. DownloadType "1" returns the stored XML as-is.
        /// DownloadType "2" returns the record converted by the job's ERP integration handler.
        /// Every return path inside the switch assigns fileName, because C# requires an out
        /// parameter to be set before any return.
        /// </summary>
        private string GetDownloadContent(EntryDocumentsDownloadModel downloadDocument, out string fileName)
        {
            // Services come from two different factories: process and events from ServiceFactory,
            // job and export format from ConnectorServiceFactory. The "as" casts yield null if a
            // factory returns another type, and the first use of that service would then throw
            // NullReferenceException.
            IProcessService processService = ServiceFactory.Instance.Factory.GetService(ServiceConst.Process) as IProcessService;
            // The job service comes from ConnectorServiceFactory, like the export-format service,
            // and not from ServiceFactory. Only "2" requests need the job's FindSimpleJobById
            // result. The call is unconditional, though, so if that lookup throws, "1" downloads
            // fail as well.
            ITorrelioJobService torrelioJobService = (ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob) as ITorrelioJobService);
            // Only the event cases use the events service. The ProcAuthorization and ProcCancel
            // cases read through processService alone, so a failed cast here affects event
            // downloads only.
            IEventService eventsServices = (ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService) as IEventService);
            // The export-format lookup runs for every request, but its result names "1" downloads
            // only. In "2" branches the integration handler supplies the name through its own out
            // parameter.
            IExportFileFormatService torrelioExportFileFormatService = ConnectorServiceFactory.Instance.GetService(ServiceConst.ExportFileFormatService) as IExportFileFormatService;

            // The job is read for both download types, but only the "2" branches use it: for its
            // FileIntegration setting when choosing the handler, and for its Id when converting.
            // The lookup still runs for "1" requests.
            var job = torrelioJobService.FindSimpleJobById(downloadDocument.JobId);
            // A null export format means no naming configuration exists for this job. Each "1"
            // branch then falls back to a fixed prefix plus the document key.
            var exportFileFormat = torrelioExportFileFormatService.GetByJobId(downloadDocument.JobId);
            // This initial value is overwritten in every "2" branch before use. The call type a
            // branch passes is what the integration handler receives: Authorization, Cancellation
            // or Event.
            var typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.Send;
            // Declared outside the switch so that each case's "2" branch uses one handler, built
            // once from job.FileIntegration. For "2" requests a null job makes that factory call
            // throw before the switch is reached. For "1" requests the job is never dereferenced,
            // so a null job is harmless there.
            AbstractEntryDocuments abstractEntryDocument = null;
            // The integration handler is built only for DownloadType "2", so it stays null for
            // "1". Every GetIntegrationData call below sits inside a "2" branch, which is why that
            // null is never dereferenced. Keep it that way if a new branch is added.
            if (downloadDocument.DownloadType == "2")
                abstractEntryDocument = JalvaTec.eForms.EntryDocuments.ERPIntegration.EntryDocumentFactory.GetEletroniEntryAbstract(job.FileIntegration);

            // Enum.Parse is case-sensitive here and throws ArgumentException for a FormatKey that
            // matches no EntryDownloadKindEnum name. It also throws ArgumentNullException for a
            // null key. So a bad key surfaces as an exception, not as an empty download.
            switch ((EntryDownloadKindEnum)Enum.Parse(typeof(EntryDownloadKindEnum), downloadDocument.FormatKey))
            {
                // Authorization content is the document's own process record, not an event. The
                // lookup uses DocumentId with the EntryAuthorized status. If it returns null, both
                // branches below throw NullReferenceException on entryData.Document, and no file
                // name is produced.
                case EntryDownloadKindEnum.ProcAuthorization:
                    {
                        // The authorization XML is the process record logged with status
                        // AUTORIZACAO_ENVIO for this document. The "1" and "2" branches both read
                        // its Document property.
                        var entryData = processService.GetProcess(downloadDocument.DocumentId, LogDocumentStatusEnum.EntryAuthorized);

                        // String == is ordinal and case-sensitive and does not throw on null. A
                        // DownloadType such as " 1", "01" or null therefore skips both branches
                        // and reaches the break, not an exception.
                        if (downloadDocument.DownloadType == "1")
                        {
                            // A configured name template is filled from the authorization XML
                            // itself. Without a configuration the name is "Proc-Autorizacao-" plus
                            // the key: key "ABC" gives "Proc-Autorizacao-ABC". No extension is
                            // added here.
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicData(exportFileFormat.Config.AuthorizationName, entryData.Document);
                            else
                                fileName = "Proc-Autorizacao-" + downloadDocument.DocumentKey;

                            // The raw XML is returned unchanged, so the download matches the
                            // stored record byte for byte as a string.
                            return entryData.Document;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            // Authorization is the only case that passes CallType.Send. The value
                            // equals the one typeCall starts with, so the branch sends the same
                            // call type either way.
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.Send;
                            // The handler fills fileName itself through its out parameter, so the
                            // export-format templates above do not apply to integration downloads.
                            return abstractEntryDocument.GetIntegrationData(entryData.Document,
                                                                            job.Id,
                                                                            out fileName, typeCall);
                        }
                    }
                    // Reached only when DownloadType matched neither branch. GetProcess has
                    // already run by then. Control leaves the switch and falls to the empty-result
                    // return at the end of the method.
                    break;

                // Document cancellation mirrors authorization, but reads the process record stored
                // under EntryCancelled for the same DocumentId. A document with no cancellation
                // record gives whatever GetProcess returns for that status. If that is null, the
                // .Document reads below throw.
                case EntryDownloadKindEnum.ProcCancel:
                    {
                        // Same pattern as authorization, but reads the record logged with status
                        // CANCELAMENTO_ENVIO, and names a configured file with the
                        // CancellationName template.
                        var cancelData = processService.GetProcess(downloadDocument.DocumentId, LogDocumentStatusEnum.EntryCancelled);
                        // With a configured format, the CancellationName template is filled from
                        // the cancellation XML. The name then depends on data inside that record,
                        // not on DocumentKey. Without a format, key "ABC" gives
                        // "Proc-Cancelamento-ABC", with no extension.
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Default name example: key "ABC" gives "Proc-Cancelamento-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicData(exportFileFormat.Config.CancellationName, cancelData.Document);
                            else
                                fileName = "Proc-Cancelamento-" + downloadDocument.DocumentKey;
                            // Returned unchanged, as in the authorization case. No wrapper or
                            // extension is added to the stored cancellation XML.
                            return cancelData.Document;

                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            // Cancellation is the only case passing CallType.Canc. Every
                            // event case passes CallType.ProcEvent.
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.Canc;

                            // The handler gets the cancellation XML, the job's Id and
                            // CallType.Canc, and sets fileName itself. The CancellationName
                            // template therefore plays no part in integration downloads.
                            return abstractEntryDocument.GetIntegrationData(cancelData.Document, job.Id, out fileName, typeCall);
                        }
                    }
                    // Same exit as the other cases when DownloadType is neither "1" nor "2". The
                    // cancellation record has been read, but nothing is returned from it.
                    break;

                // Unlike ProcCancel above, this case serves the cancellation event, not the
                // document's cancellation record. A null DocumentKey throws NullReferenceException
                // at the first ToLower call, before any lookup runs. A key such as "ABC", which
                // starts with none of the tested prefixes, keeps the default EventsVO and still
                // goes on to the process-data lookup.
                case EntryDownloadKindEnum.ProcEventCancel:
                    {
                        // Starts as a fresh EventsVO instead of null. If the document key begins
                        // with none of the prefixes tested below, the lookup further on reads
                        // ProcessDataID from this default object instead of throwing on null.
                        EventsVO lastEvent = new EventsVO();

                        // The document model is chosen from the key's prefix, compared in lower
                        // case, so "MDFe...", "NFe..." and "CTe..." keys all match. For example, a
                        // key "CTe123" becomes "cte123" and selects the CT-e cancel event.
                        if (downloadDocument.DocumentKey.ToLower().StartsWith("mdfe"))
                            lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.MDFeCancel);
                        else if (downloadDocument.DocumentKey.ToLower().StartsWith("nfe"))
                            lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCanc);
                        else if (downloadDocument.DocumentKey.ToLower().StartsWith("cte"))
                            lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCanc);

                        // Cancellation events are read from the event's own process data, not from
                        // the document's process record. The "Event" call type in the "2" branch
                        // reflects that.
                        var cancelationEventData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);

                        // Fallback example: with no export format and key "NFe123", the name
                        // becomes "Proc-Evento-Cancelamento-NFe123". The key keeps its original
                        // case, because only the prefix test lower-cases a copy. With a format
                        // configured, this case still uses CancellationName rather than EventName,
                        // so one template names both kinds of cancellation.
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Event files use ReplaceDynamicDataForEvent, which takes the event
                            // XML, and not ReplaceDynamicData, which the authorization and
                            // cancellation cases give the document XML.
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.CancellationName, cancelationEventData);
                            else
                                fileName = "Proc-Evento-Cancelamento-" + downloadDocument.DocumentKey;
                            // The event's process-data XML is returned as stored. It is not the
                            // document's cancellation record, which only the ProcCancel case
                            // serves.
                            return cancelationEventData;

                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            // Although this is a cancellation, the event path passes
                            // CallType.ProcEvent like the other event cases. Only ProcCancel sends
                            // CallType.Canc.
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;
                            // The handler fills fileName through its own out parameter, so the
                            // CancellationName template above has no effect on this branch.
                            return abstractEntryDocument.GetIntegrationData(cancelationEventData, job.Id, out fileName, typeCall);
                        }
                    }
                    // Both the event lookup and the process-data lookup have run by this point,
                    // even when DownloadType matched neither branch.
                    break;

                // MDF-e closing event. The event type is fixed, so no key-prefix test runs here.
                // The document's model does not change which event type is requested. If
                // GetLastEventByEventType returns null, reading lastEvent.ProcessDataID throws
                // NullReferenceException before DownloadType is even checked.
                case EntryDownloadKindEnum.ProcEventClose:
                    {
                        // From here on, each case looks up the most recent event of one fixed type
                        // for the document. It then loads that event's XML through its
                        // ProcessDataID. Only the event type, the variable name and the default
                        // file prefix differ between cases.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.MDFeClosing);

                        // The content served is the event's legacy document, so the "1" and "2"
                        // branches both work on the event XML and not on the document XML.
                        var cancelationEventData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);

                        // Fallback example: with no export format, key "ABC" gives
                        // "Proc-Evento-Encerramento-ABC". With a format,
                        // ReplaceDynamicDataForEvent fills the EventName template from the closing
                        // event's XML.
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Every event case from here uses the shared EventName template when a
                            // format is configured. Only the fallback prefix tells the event kinds
                            // apart.
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, cancelationEventData);
                            else
                                fileName = "Proc-Evento-Encerramento-" + downloadDocument.DocumentKey;

                            // Returns the closing event's stored XML unchanged.
                            return cancelationEventData;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            // Every case from here to the end of the switch passes
                            // CallType.ProcEvent. Only the event XML handed to the handler
                            // differs.
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            // The handler built before the switch converts the closing event,
                            // using the job's Id, and also chooses the file name.
                            return abstractEntryDocument.GetIntegrationData(cancelationEventData, job.Id, out fileName, typeCall);
                        }
                    }
                    // Reached with a DownloadType other than "1" or "2", after both lookups have
                    // run.
                    break;

                // Each case body sits in its own braces. A C# switch block forms one declaration
                // space, so without the braces the repeated names lastEvent and
                // cancelationEventData would fail to compile.
                case EntryDownloadKindEnum.ProcEventConductorInclusion:
                    {
                        // Driver-inclusion event of an MDF-e. The type is fixed, so no key-prefix
                        // check is done here.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.MDFeConductorInclusion);
                        // The latest driver-inclusion event links to its stored XML through
                        // ProcessDataID. GetDocumentLegacyFromProcessData loads that XML as the
                        // string served below.
                        var cancelationEventData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        // Fallback example: with no export format, key "ABC" gives
                        // "Proc-Evento-InclusaoDoCondutor-ABC". Otherwise the shared EventName
                        // template is filled from the driver-inclusion XML.
                        if (downloadDocument.DownloadType == "1")
                        {
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, cancelationEventData);
                            else
                                fileName = "Proc-Evento-InclusaoDoCondutor-" + downloadDocument.DocumentKey;

                            // The driver-inclusion XML is returned exactly as loaded.
                            return cancelationEventData;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            // The handler receives the driver-inclusion event XML and the job's
                            // Id, and sets the name itself.
                            return abstractEntryDocument.GetIntegrationData(cancelationEventData, job.Id, out fileName, typeCall);
                        }

                    }
                    // Exit for unmatched DownloadType values. The empty result is produced after
                    // the switch.
                    break;

                case EntryDownloadKindEnum.ProcEventDFeInclusion:
                    {
                        // DF-e inclusion event of an MDF-e. Its fallback name starts with
                        // "Evento-" rather than "Proc-Evento-".
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.MDFeDFeInclusion);
                        // Loads the XML of the latest MDFeDFeInclusion event through its
                        // ProcessDataID. It is not the MDF-e's own XML.
                        var cancelationEventData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-InclusaoDeDFe-ABC". A
                            // configured format uses the same EventName template as the other
                            // event cases.
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, cancelationEventData);
                            else
                                fileName = "Evento-InclusaoDeDFe-" + downloadDocument.DocumentKey;

                            // The DF-e inclusion event XML is returned unchanged.
                            return cancelationEventData;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            // Conversion runs through the same handler and job Id as every other
                            // "2" branch.
                            return abstractEntryDocument.GetIntegrationData(cancelationEventData, job.Id, out fileName, typeCall);
                        }

                    }
                    break;

                // The correction-letter case chooses its lookup from the key prefix, like the
                // event-cancellation case, but it tests only two prefixes. Keys of any other
                // model, or a key shorter than the prefixes, skip the events service entirely and
                // read process data from the default EventsVO.
                case EntryDownloadKindEnum.ProcEventCCe:
                    {
                        // Same default-object approach as the cancellation event case. Only NF-e
                        // and CT-e keys select a correction-letter event type; any other prefix
                        // keeps this fresh object.
                        var lastEvent = new EventsVO();
                        // Keys are lower-cased before the prefix test, so "NFe" and "nfe" keys
                        // behave the same.
                        if (downloadDocument.DocumentKey.ToLower().StartsWith("nfe"))
                            lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCCe);
                        else if (downloadDocument.DocumentKey.ToLower().StartsWith("cte"))
                            lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCCe);

                        // The event XML is loaded from whatever ProcessDataID the chosen event
                        // carries.
                        var CCeEventData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        // Fallback example: with no export format, key "NFe9" gives
                        // "Proc-Evento-CCe-NFe9". A configured format fills EventName from the
                        // correction-letter XML.
                        if (downloadDocument.DownloadType == "1")
                        {
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, CCeEventData);
                            else
                                fileName = "Proc-Evento-CCe-" + downloadDocument.DocumentKey;

                            // The correction-letter XML is returned as loaded.
                            return CCeEventData;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            // The handler converts the correction-letter XML with
                            // CallType.ProcEvent and names the file itself.
                            return abstractEntryDocument.GetIntegrationData(CCeEventData, job.Id, out fileName, typeCall);
                        }
                    }
                    // Both lookups have run even when this break is reached without a matching
                    // DownloadType.
                    break;

                case EntryDownloadKindEnum.ProcEventMultimodal:
                    {
                        // Multimodal event of a CT-e. Its lookup is fixed to the CT-e event type
                        // whatever the key prefix.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.CTeMultimodal);
                        // Loads the XML of the latest CTeMultimodal event for this document
                        // through the event's ProcessDataID.
                        var multiModalData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Proc-Evento-MultiModal-ABC". It
                            // uses the "Proc-Evento-" prefix rather than the plain "Evento-" used
                            // by most later cases.
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, multiModalData);
                            else
                                fileName = "Proc-Evento-MultiModal-" + downloadDocument.DocumentKey;

                            // The multimodal event XML is returned unchanged.
                            return multiModalData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            // The handler receives the multimodal event XML and the job's Id, and
                            // returns both the content and the name.
                            return abstractEntryDocument.GetIntegrationData(multiModalData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;

                case EntryDownloadKindEnum.ProcEventServiceDeliveryInDisagreement:
                    {
                        // From here the cases read events by fixed NF-e or CT-e event types, never
                        // by key prefix.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.CTeServiceDeliveryInDisagreement);
                        // Loads the XML of the latest CTeServiceDeliveryInDisagreement event. Only
                        // the most recent event of that type is served, even if several exist.
                        var prestacaoServicoDesacordoData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-PrestacaoDoServicoEmDesacordo-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, prestacaoServicoDesacordoData);
                            else
                                fileName = "Evento-PrestacaoDoServicoEmDesacordo-" + downloadDocument.DocumentKey;

                            // The disagreement event XML is returned as stored.
                            return prestacaoServicoDesacordoData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(prestacaoServicoDesacordoData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventCancelServiceDeliveryInDisagreement:
                    {
                        // The cancellation of a disagreement is its own event type,
                        // CTeCancelServiceDeliveryInDisagreement. The latest disagreement and the
                        // latest cancellation of it can therefore be downloaded separately. Braces
                        // scope the reused variable names to this case.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.CTeCancelServiceDeliveryInDisagreement);
                        var prestacaoServicoDesacordoData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-CancPrestacaoDoServicoEmDesacordo-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, prestacaoServicoDesacordoData);
                            else
                                fileName = "Evento-CancPrestacaoDoServicoEmDesacordo-" + downloadDocument.DocumentKey;

                            return prestacaoServicoDesacordoData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            // Converted through the shared handler with CallType.ProcEvent, like
                            // the disagreement event itself.
                            return abstractEntryDocument.GetIntegrationData(prestacaoServicoDesacordoData, job.Id, out fileName, typeCall);
                        }

                    }
                    break;
                case EntryDownloadKindEnum.ProcEventInsuccess:
                    {
                        // Reads the latest NFeInsuccess event. The local variable keeps the name
                        // used in the disagreement cases but holds the delivery-failure XML.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeInsuccess);
                        var prestacaoServicoDesacordoData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-InsucessoDeEntrega-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, prestacaoServicoDesacordoData);
                            else
                                fileName = "Evento-InsucessoDeEntrega-" + downloadDocument.DocumentKey;

                            return prestacaoServicoDesacordoData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(prestacaoServicoDesacordoData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventCancelInsuccess:
                    {
                        // The cancellation of a delivery failure is looked up as
                        // NFeCancelInsuccess, separately from the failure event in the previous
                        // case.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCancelInsuccess);
                        var prestacaoServicoDesacordoData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-CancInsucessoDeEntrega-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, prestacaoServicoDesacordoData);
                            else
                                fileName = "Evento-CancInsucessoDeEntrega-" + downloadDocument.DocumentKey;

                            return prestacaoServicoDesacordoData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(prestacaoServicoDesacordoData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventOperationConfirmed:
                    {
                        // NF-e recipient manifestation events (confirmation, awareness, not
                        // performed, unawareness) each map to their own event type. Each has its
                        // own fallback prefix.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationConfirm);
                        // Loads the XML of the latest NFeOperationConfirm event through its
                        // ProcessDataID.
                        var operacaoConfirmadaData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-OperacaoConfirmada-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, operacaoConfirmadaData);
                            else
                                fileName = "Evento-OperacaoConfirmada-" + downloadDocument.DocumentKey;

                            return operacaoConfirmadaData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(operacaoConfirmadaData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventOperationKnowledge:
                    {
                        // Awareness of the operation is read as the latest NFeOperationKnowledge
                        // event.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationKnowledge);
                        var cienciaOperacaoData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-CienciaDaOperacao-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, cienciaOperacaoData);
                            else
                                fileName = "Evento-CienciaDaOperacao-" + downloadDocument.DocumentKey;

                            return cienciaOperacaoData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(cienciaOperacaoData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;

                case EntryDownloadKindEnum.ProcEventOperationNotRealized:
                    {
                        // The "not realized" download reads the NFeOperationNotConfirmed event
                        // type.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationNotConfirmed);
                        var operacaoNaoRealizadaData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-OperacaoNaoRealizada-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, operacaoNaoRealizadaData);
                            else
                                fileName = "Evento-OperacaoNaoRealizada-" + downloadDocument.DocumentKey;

                            return operacaoNaoRealizadaData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(operacaoNaoRealizadaData, job.Id, out fileName, typeCall);
                        }

                    }
                    break;

                case EntryDownloadKindEnum.ProcEventOperationUnknown:
                    {
                        // Unawareness of the operation is read as the latest NFeOperationUnknown
                        // event.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationUnknown);
                        var desconhecimentoOperacaoData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-DesconhecimentoDaOperacao-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, desconhecimentoOperacaoData);
                            else
                                fileName = "Evento-DesconhecimentoDaOperacao-" + downloadDocument.DocumentKey;

                            return desconhecimentoOperacaoData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(desconhecimentoOperacaoData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;

                case EntryDownloadKindEnum.ProcEventAverbationForExport:
                    {
                        // Reads the latest NFeAverbationForExport event and then its stored XML.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeAverbationForExport);
                        var averbacaoParaExportacaoData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-AverbacaoParaExportacao-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, averbacaoParaExportacaoData);
                            else
                                fileName = "Evento-AverbacaoParaExportacao-" + downloadDocument.DocumentKey;

                            return averbacaoParaExportacaoData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(averbacaoParaExportacaoData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventDeliveryReceipt:
                    {
                        // Delivery-proof events use "Proc-Evento-" defaults like the
                        // authorization-style names, while most other events use plain "Evento-".
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeDeliveryReceipt);
                        // Loads the XML of the latest NFeDeliveryReceipt event through the event's
                        // ProcessDataID.
                        var confirmacaoComprovanteEntregaData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Proc-Evento-ComprovanteEntrega-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, confirmacaoComprovanteEntregaData);
                            else
                                fileName = "Proc-Evento-ComprovanteEntrega-" + downloadDocument.DocumentKey;

                            return confirmacaoComprovanteEntregaData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(confirmacaoComprovanteEntregaData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventCancDeliveryReceipt:
                    {
                        // Cancellation of the delivery proof is a separate type,
                        // NFeCancDeliveryReceipt, so this case never returns the delivery-proof
                        // XML itself.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCancDeliveryReceipt);
                        var cancelamentoComprovanteEntregaData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Proc-Evento-CancComprovanteEntrega-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, cancelamentoComprovanteEntregaData);
                            else
                                fileName = "Proc-Evento-CancComprovanteEntrega-" + downloadDocument.DocumentKey;

                            return cancelamentoComprovanteEntregaData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(cancelamentoComprovanteEntregaData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventSuframaSurvey:
                    {
                        // Reads the latest NFeSuframaSurvey event for the document.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeSuframaSurvey);
                        var suframaData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-Suframa-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, suframaData);
                            else
                                fileName = "Evento-Suframa-" + downloadDocument.DocumentKey;

                            return suframaData;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(suframaData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;

                case EntryDownloadKindEnum.ProcEventSuframaInternalization:
                    {
                        // Internalization is read as its own type, NFeSuframaInternalization,
                        // separately from the survey case above.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeSuframaInternalization);
                        var internalizacaoSuframaData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-InternalizacaoSuframa-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, internalizacaoSuframaData);
                            else
                                fileName = "Evento-InternalizacaoSuframa-" + downloadDocument.DocumentKey;

                            return internalizacaoSuframaData;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(internalizacaoSuframaData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;

                case EntryDownloadKindEnum.ProcEventTransportOperationConfirm:
                    {
                        // Reads the MDF-e type MDFeOperationConfirm. This is not the NF-e type
                        // NFeOperationConfirm used by ProcEventOperationConfirmed, so the two
                        // kinds look up different events.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.MDFeOperationConfirm);
                        var enviConfirmacaoServicoData = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-ConfirmacaoServTransporte-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, enviConfirmacaoServicoData);
                            else
                                fileName = "Evento-ConfirmacaoServTransporte-" + downloadDocument.DocumentKey;

                            return enviConfirmacaoServicoData;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(enviConfirmacaoServicoData, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeEffectivePayment:
                    {
                        // Reads the latest NFeEffectivePayment event and loads its XML.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeEffectivePayment);
                        var pagamentoIntegral = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-EfetivoPagamentoIntegral-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, pagamentoIntegral);
                            else
                                fileName = "Evento-EfetivoPagamentoIntegral-" + downloadDocument.DocumentKey;

                            return pagamentoIntegral;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(pagamentoIntegral, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeImportALCZFM:
                    {
                        // Reads the latest NFeImportALCZFM event. The local variable name is used
                        // as it stands.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeImportALCZFM);
                        var ImportacaoNMFCZF = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-ImportacaoALCZFM-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, ImportacaoNMFCZF);
                            else
                                fileName = "Evento-ImportacaoALCZFM-" + downloadDocument.DocumentKey;

                            return ImportacaoNMFCZF;
                        }

                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(ImportacaoNMFCZF, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeLossOrTheftEventBySupplier:
                    {
                        // Loss or theft reported by the supplier is read as
                        // NFeLossOrTheftEventBySupplier.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeLossOrTheftEventBySupplier);
                        var PerdaRouboDuranteTransporte = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-PerdaRouboDuranteTransporte-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, PerdaRouboDuranteTransporte);
                            else
                                fileName = "Evento-PerdaRouboDuranteTransporte-" + downloadDocument.DocumentKey;

                            return PerdaRouboDuranteTransporte;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(PerdaRouboDuranteTransporte, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeNoSupplyWithAdvancePayment:
                    {
                        // Reads the latest NFeNoSupplyWithAdvancePayment event. The local variable
                        // keeps the name from the loss-or-theft case, which the case braces allow.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeNoSupplyWithAdvancePayment);
                        var PerdaRouboDuranteTransporte = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-NaoOcorrenciaFornecimento-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, PerdaRouboDuranteTransporte);
                            else
                                fileName = "Evento-NaoOcorrenciaFornecimento-" + downloadDocument.DocumentKey;

                            return PerdaRouboDuranteTransporte;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(PerdaRouboDuranteTransporte, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                // General event cancellation reads the CT-e cancellation-of-event type, not the
                // document cancellation handled in the earlier cases.
                case EntryDownloadKindEnum.ProcEventNFeGenericCancellationEvent:
                    {
                        // Reads the latest NFeCanc event, the same type the NF-e branch of
                        // ProcEventCancel requests. For such a key both kinds serve the same event
                        // XML. In "1" downloads they differ in naming: EventName with a
                        // "Evento-CancelamentoEvento-" fallback here, CancellationName with
                        // "Proc-Evento-Cancelamento-" there.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCanc);
                        var Cancelamento = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-CancelamentoEvento-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, Cancelamento);
                            else
                                fileName = "Evento-CancelamentoEvento-" + downloadDocument.DocumentKey;

                            return Cancelamento;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(Cancelamento, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                // The CBS and IBS transfer requests are separate event types, with distinct
                // fallback prefixes "Evento-TransferenciaCBS-" and "Evento-TransferenciaIBS-".
                case EntryDownloadKindEnum.ProcEventNFeCBSTransfer:
                    {
                        // Reads the latest NFeCBSTransfer event and loads its XML.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCBSTransfer);
                        var TransferenciaCBS = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-TransferenciaCBS-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, TransferenciaCBS);
                            else
                                fileName = "Evento-TransferenciaCBS-" + downloadDocument.DocumentKey;

                            return TransferenciaCBS;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(TransferenciaCBS, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeIBSTransfer:
                    {
                        // Reads the latest NFeIBSTransfer event. The local variable keeps the name
                        // TransferenciaCBS but holds the IBS transfer XML.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeIBSTransfer);
                        var TransferenciaCBS = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-TransferenciaIBS-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, TransferenciaCBS);
                            else
                                fileName = "Evento-TransferenciaIBS-" + downloadDocument.DocumentKey;

                            return TransferenciaCBS;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(TransferenciaCBS, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFePresumedCreditAppropriation:
                    {
                        // Reads the latest NFePresumedCreditAppropriation event for the document.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePresumedCreditAppropriation);
                        var ApropriacaoCreditoPresumido = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-ApropriacaoCreditoPresumido-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, ApropriacaoCreditoPresumido);
                            else
                                fileName = "Evento-ApropriacaoCreditoPresumido-" + downloadDocument.DocumentKey;

                            return ApropriacaoCreditoPresumido;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(ApropriacaoCreditoPresumido, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeLossOrTheftEventByAcquirer:
                    {
                        // Loss or theft reported by the acquirer is its own type,
                        // NFeLossOrTheftEventByAcquirer. Without a format, its fallback name is
                        // the same as the supplier case's name for the same key.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeLossOrTheftEventByAcquirer);
                        var PerdaRouboDuranteTransporte = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, PerdaRouboDuranteTransporte);
                            else
                                fileName = "Evento-PerdaRouboDuranteTransporte-" + downloadDocument.DocumentKey;

                            return PerdaRouboDuranteTransporte;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(PerdaRouboDuranteTransporte, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeDebitAcceptanceByCreditNote:
                    {
                        // Reads the latest NFeDebitAcceptanceByCreditNote event.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeDebitAcceptanceByCreditNote);
                        var aceiteDebito = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-AceiteDebito-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, aceiteDebito);
                            else
                                fileName = "Evento-AceiteDebito-" + downloadDocument.DocumentKey;

                            return aceiteDebito;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(aceiteDebito, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeItemImmobilization:
                    {
                        // Reads the latest NFeItemImmobilization event and loads its XML.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeItemImmobilization);
                        var imobilizacaoItem = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-ImobilizacaoItem-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, imobilizacaoItem);
                            else
                                fileName = "Evento-ImobilizacaoItem-" + downloadDocument.DocumentKey;

                            return imobilizacaoItem;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(imobilizacaoItem, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeFuelCreditAppropriation:
                    {
                        // Reads the latest NFeFuelCreditAppropriation event for the document.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeFuelCreditAppropriation);
                        var apropriacaoCreditoCombustivel = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-ApropriacaoCreditoCombustivel-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, apropriacaoCreditoCombustivel);
                            else
                                fileName = "Evento-ApropriacaoCreditoCombustivel-" + downloadDocument.DocumentKey;

                            return apropriacaoCreditoCombustivel;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(apropriacaoCreditoCombustivel, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeDependentActivityCreditAppropriation:
                    {
                        // Reads the latest NFeDependentActivityCreditAppropriation event.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeDependentActivityCreditAppropriation);
                        var apropriacaoCreditoAtividadeAdquirente = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-ApropriacaoCreditoAtividadeAdquirente-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, apropriacaoCreditoAtividadeAdquirente);
                            else
                                fileName = "Evento-ApropriacaoCreditoAtividadeAdquirente-" + downloadDocument.DocumentKey;

                            return apropriacaoCreditoAtividadeAdquirente;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(apropriacaoCreditoAtividadeAdquirente, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                // The IBS and CBS origin-tax-authority transfers are separate event types from the
                // plain transfer requests above. Each has its own fallback prefix.
                case EntryDownloadKindEnum.ProcEventNFeIBSTransferFisco:
                    {
                        // Reads the latest NFeIBSTransferFisco event. This type differs from
                        // NFeIBSTransfer in the plain IBS transfer case.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeIBSTransferFisco);
                        var TransferenciaIBSFisco = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-TrasnferenciaIBSFisco-ABC", spelled exactly as in the
                            // literal.
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, TransferenciaIBSFisco);
                            else
                                fileName = "Evento-TrasnferenciaIBSFisco-" + downloadDocument.DocumentKey;

                            return TransferenciaIBSFisco;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(TransferenciaIBSFisco, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventNFeCBSTransferFisco:
                    {
                        // Reads the latest NFeCBSTransferFisco event. This type differs from
                        // NFeCBSTransfer in the plain CBS transfer case.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCBSTransferFisco);
                        var TransferenciaCBSFisco = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-TrasnferenciaCBSFisco-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, TransferenciaCBSFisco);
                            else
                                fileName = "Evento-TrasnferenciaCBSFisco-" + downloadDocument.DocumentKey;

                            return TransferenciaCBSFisco;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(TransferenciaCBSFisco, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                // Payment linking and its cancellation are distinct event types. Each case reads
                // only the latest event of its own type.
                case EntryDownloadKindEnum.ProcEventCTePaymentLink:
                    {
                        // Reads the latest CTePaymentLink event and loads its XML through
                        // ProcessDataID.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.CTePaymentLink);
                        var VinculacaoPagamento = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives "Evento-VinculacaoPagamento-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, VinculacaoPagamento);
                            else
                                fileName = "Evento-VinculacaoPagamento-" + downloadDocument.DocumentKey;

                            return VinculacaoPagamento;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(VinculacaoPagamento, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.ProcEventCTeCancelPaymentLink:
                    {
                        // Reads the latest CTeCancelPaymentLink event. The local variable name is
                        // reused from the payment-link case and scoped by these braces.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.CTeCancelPaymentLink);
                        var VinculacaoPagamento = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // Fallback example: key "ABC" gives
                            // "Evento-CancelamentoVinculacaoPagamento-ABC".
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, VinculacaoPagamento);
                            else
                                fileName = "Evento-CancelamentoVinculacaoPagamento-" + downloadDocument.DocumentKey;

                            return VinculacaoPagamento;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            return abstractEntryDocument.GetIntegrationData(VinculacaoPagamento, job.Id, out fileName, typeCall);
                        }
                    }
                    break;
                case EntryDownloadKindEnum.XmlAceiteDebitoFiscoOrigem:
                    {
                        // Reads the latest event of type CT_E_EVENT_ACEITE_DEBITO_FISCO_ORIGEM and
                        // loads its XML in the same two steps as the other event cases.
                        var lastEvent = eventsServices.GetLastEventByEventType(downloadDocument.DocumentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.CT_E_EVENT_ACEITE_DEBITO_FISCO_ORIGEM);
                        var VinculacaoPagamento = processService.GetDocumentLegacyFromProcessData(lastEvent.ProcessDataID);
                        if (downloadDocument.DownloadType == "1")
                        {
                            // A configured format fills the shared EventName template from this
                            // event's XML through ReplaceDynamicDataForEvent.
                            if (exportFileFormat != null)
                                fileName = B2BHelper.ReplaceDynamicDataForEvent(exportFileFormat.Config.EventName, VinculacaoPagamento);
                            else
                                fileName = "Evento-VinculacaoPagamento-" + downloadDocument.DocumentKey;

                            return VinculacaoPagamento;
                        }
                        else if (downloadDocument.DownloadType == "2")
                        {
                            typeCall = JalvaTec.eForms.EntryDocuments.ERPIntegration.CallType.ProcEvent;

                            // Like every event case after ProcEventCancel, the "2" branch passes
                            // CallType.ProcEvent and lets the handler set fileName.
                            return abstractEntryDocument.GetIntegrationData(VinculacaoPagamento, job.Id, out fileName, typeCall);
                        }
                    }
                    // The last case's exit for a DownloadType that is neither "1" nor "2". Both
                    // lookups have already run.
                    break;
            }

            // Reached when the format kind has no case below, or when DownloadType is neither "1"
            // nor "2". The caller then gets an empty body and an empty file name, and has to
            // handle that itself.
            fileName = "";
            return "";
        }

    }
}
