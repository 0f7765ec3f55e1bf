/*
 * Builds the list of download formats offered for one received document, and checks whether a list
 * action may run on the current status filter. GetDownloadKinds asks the log-document service
 * whether the document reached the entry authorized and entry cancelled statuses. It picks the
 * cancel event from the key's prefix and then walks the DownloadKindEvents table, asking the event
 * service for a last event of each type. Each kind found becomes a SelectListItem appended to
 * model.ListFormat. ValidateActionDocumentEntry records its error through AddModelStateError, so a
 * false return always comes with a ModelState message.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using eMonitor.App_GlobalResources;
using eMonitor.Models;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.VO.Monitor;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Manager;
using JalvaTec.Util;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {
        /// <summary>
        /// The events GetDownloadContent serves for each download kind (the cancel event is the key's own: MDF-e or NF-e/CT-e).
        /// </summary>
        private static readonly Dictionary<EntryDownloadKindEnum, EventEnum> DownloadKindEvents = new Dictionary<EntryDownloadKindEnum, EventEnum>
        {
            { EntryDownloadKindEnum.ProcEventClose, EventEnum.MDFeClosing },
            { EntryDownloadKindEnum.ProcEventConductorInclusion, EventEnum.MDFeConductorInclusion },
            { EntryDownloadKindEnum.ProcEventDFeInclusion, EventEnum.MDFeDFeInclusion },
            { EntryDownloadKindEnum.ProcEventCCe, EventEnum.NFeCCe },
            { EntryDownloadKindEnum.ProcEventMultimodal, EventEnum.CTeMultimodal },
            { EntryDownloadKindEnum.ProcEventServiceDeliveryInDisagreement, EventEnum.CTeServiceDeliveryInDisagreement },
            { EntryDownloadKindEnum.ProcEventCancelServiceDeliveryInDisagreement, EventEnum.CTeCancelServiceDeliveryInDisagreement },
            { EntryDownloadKindEnum.ProcEventInsuccess, EventEnum.NFeInsuccess },
            { EntryDownloadKindEnum.ProcEventCancelInsuccess, EventEnum.NFeCancelInsuccess },
            { EntryDownloadKindEnum.ProcEventOperationConfirmed, EventEnum.NFeOperationConfirm },
            { EntryDownloadKindEnum.ProcEventOperationKnowledge, EventEnum.NFeOperationKnowledge },
            { EntryDownloadKindEnum.ProcEventOperationNotRealized, EventEnum.NFeOperationNotConfirmed },
            { EntryDownloadKindEnum.ProcEventOperationUnknown, EventEnum.NFeOperationUnknown },
            { EntryDownloadKindEnum.ProcEventAverbationForExport, EventEnum.NFeAverbationForExport },
            { EntryDownloadKindEnum.ProcEventDeliveryReceipt, EventEnum.NFeDeliveryReceipt },
            { EntryDownloadKindEnum.ProcEventCancDeliveryReceipt, EventEnum.NFeCancDeliveryReceipt },
            { EntryDownloadKindEnum.ProcEventSuframaSurvey, EventEnum.NFeSuframaSurvey },
            { EntryDownloadKindEnum.ProcEventSuframaInternalization, EventEnum.NFeSuframaInternalization },
            { EntryDownloadKindEnum.ProcEventTransportOperationConfirm, EventEnum.MDFeOperationConfirm },
            { EntryDownloadKindEnum.ProcEventNFeEffectivePayment, EventEnum.NFeEffectivePayment },
            { EntryDownloadKindEnum.ProcEventNFeImportALCZFM, EventEnum.NFeImportALCZFM },
            { EntryDownloadKindEnum.ProcEventNFeLossOrTheftEventBySupplier, EventEnum.NFeLossOrTheftEventBySupplier },
            { EntryDownloadKindEnum.ProcEventNFeNoSupplyWithAdvancePayment, EventEnum.NFeNoSupplyWithAdvancePayment },
            { EntryDownloadKindEnum.ProcEventNFeCBSTransfer, EventEnum.NFeCBSTransfer },
            { EntryDownloadKindEnum.ProcEventNFeIBSTransfer, EventEnum.NFeIBSTransfer },
            { EntryDownloadKindEnum.ProcEventNFePresumedCreditAppropriation, EventEnum.NFePresumedCreditAppropriation },
            { EntryDownloadKindEnum.ProcEventNFeLossOrTheftEventByAcquirer, EventEnum.NFeLossOrTheftEventByAcquirer },
            { EntryDownloadKindEnum.ProcEventNFeDebitAcceptanceByCreditNote, EventEnum.NFeDebitAcceptanceByCreditNote },
            { EntryDownloadKindEnum.ProcEventNFeItemImmobilization, EventEnum.NFeItemImmobilization },
            { EntryDownloadKindEnum.ProcEventNFeFuelCreditAppropriation, EventEnum.NFeFuelCreditAppropriation },
            { EntryDownloadKindEnum.ProcEventNFeDependentActivityCreditAppropriation, EventEnum.NFeDependentActivityCreditAppropriation },
            { EntryDownloadKindEnum.ProcEventNFeIBSTransferFisco, EventEnum.NFeIBSTransferFisco },
            { EntryDownloadKindEnum.ProcEventNFeCBSTransferFisco, EventEnum.NFeCBSTransferFisco },
            { EntryDownloadKindEnum.ProcEventCTePaymentLink, EventEnum.CTePaymentLink },
            { EntryDownloadKindEnum.ProcEventCTeCancelPaymentLink, EventEnum.CTeCancelPaymentLink },
            { EntryDownloadKindEnum.XmlAceiteDebitoFiscoOrigem, EventEnum.CT_E_EVENT_ACEITE_DEBITO_FISCO_ORIGEM },
        };

        /// <summary>
        /// The download kinds the received document has (as GetConsultDFeFormat lists the DFe consult's): its authorization and
        /// cancellation when it has those statuses, and each event kind whose last event of that type it has.
        /// </summary>
        private void GetDownloadKinds(EntryDocumentsDownloadModel model)
        {
            // The two services come from different factories: the log-document service from
            // ConnectorServiceFactory and the event service from ServiceFactory.
            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var eventsService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);

            // Kinds are collected first in a fixed order: authorization, cancellation, the cancel
            // event, then the table entries in the order the dictionary enumerates them.
            var kinds = new List<EntryDownloadKindEnum>();
            if (logDocumentService.HasStatus(model.DocumentId, LogDocumentStatusEnum.EntryAuthorized))
                kinds.Add(EntryDownloadKindEnum.ProcAuthorization);
            if (logDocumentService.HasStatus(model.DocumentId, LogDocumentStatusEnum.EntryCancelled))
                kinds.Add(EntryDownloadKindEnum.ProcCancel);

            // The comparison lowercases the key first, so "MDFe..." and "mdfe..." both select
            // MDFeCancel; every other key, NF-e or CT-e, gets NFeCanc. A null DocumentKey throws
            // here.
            var cancelEvent = model.DocumentKey.ToLower().StartsWith("mdfe") ? EventEnum.MDFeCancel : EventEnum.NFeCanc;
            // Only the existence of a last event of that type counts; its sequence number and
            // outcome are not looked at.
            if (eventsService.GetLastEventByEventType(model.DocumentId, cancelEvent) != null)
                kinds.Add(EntryDownloadKindEnum.ProcEventCancel);
            // One service call per table entry, so adding a pair to DownloadKindEvents is enough
            // to offer a new download kind here.
            foreach (var kind in DownloadKindEvents)
                if (eventsService.GetLastEventByEventType(model.DocumentId, kind.Value) != null)
                    kinds.Add(kind.Key);

            // Text is the enum's description and Value is the member name, e.g. "ProcCancel";
            // items are appended, so anything already in ListFormat stays ahead of them.
            foreach (var kind in kinds)
                model.ListFormat.Add(new SelectListItem { Text = kind.GetDescription(), Value = kind.ToString() });
        }

        /// <summary>
        /// An action on the listed received documents runs only on the list of its status: reprocessing (which acts on
        /// failed documents alone) on a search of the failed ones.
        /// </summary>
        private bool ValidateActionDocumentEntry(string action, int statusId)
        {
            // The check is an exact, case-sensitive match on "reprocess"; any other action string
            // passes whatever the status, and AddModelStateError supplies the false result.
            if (action == "reprocess" && statusId != (int)LogDocumentStatusEnum.EntryFailed)
                return AddModelStateError(string.Empty, Language.EntryDocumentsValidateActionError_001);

            return true;
        }
    }
}
